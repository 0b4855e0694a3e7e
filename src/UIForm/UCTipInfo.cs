/*
 * Shows a one-line status tip whose text and color rotate on a 10-second timer between stored
 * messages and the time elapsed since the control was built. Callers store messages through SetTxt
 * under slots 1 to 3, kept in dirInfo, and each tick steps iCount to pick the slot to show. Slot 3
 * also drives a day counter measured by the shared stopwatch from a baseline day. When that
 * counter reaches the limit in DataCenter, the tick opens a modal dialog. After each tick the
 * process may optionally run a memory cleanup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
namespace elvelia.UIForm
{
    public class UCTipInfo : UserControl
    {
        private string sval;
        private string sday;
        private string shour;
        private string smin;
        /// <summary>
        /// 每隔一段时间显示不通类型提示
        /// </summary>
        private int iCount = 4;
        /// <summary>
        /// Message per slot (1 red, 2 blue, 3 orange). It stays null until the first AddKey, and
        /// entries are never null or empty.
        /// </summary>
        private Dictionary<int,string> dirInfo;
        private System.Windows.Forms.Timer timer;
        private Stopwatch sw = new Stopwatch();
        /// <summary>
        /// Whole elapsed days when slot 3 was last set through SetTxt. GetDay and the limit check
        /// count days from this baseline.
        /// </summary>
        private int iDay;
        /// <summary>
        /// Last day count written into slot 3. It starts at 0, so the first rewrite happens at day
        /// 1.
        /// </summary>
        private int iDayTemp;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblTxt;
        public UCTipInfo()
        {
            InitializeComponent();
            RefreshFace();
            timer = new System.Windows.Forms.Timer();
            timer.Interval = 10000;
            timer.Tick += new EventHandler(timer_Tick);
            timer.Enabled = true;
            sw.Start();
        }
        public void RefreshFace()
        {
            // The label parts used to build the runtime line. This can be called again to reload
            // them.
            sval = DataCenter.GetValueByKey("runtime", 3);
            sday = DataCenter.GetValueByKey("day", 3);
            shour = DataCenter.GetValueByKey("hour", 3);
            smin = DataCenter.GetValueByKey("minute", 3);
        }
        //定时
        private void timer_Tick(object sender, EventArgs e)
        {
            // While no messages exist, iCount stays at 4, which no case handles, so the runtime
            // line shows. Otherwise it cycles 3, 2, 1, 4, showing one message per tick.
            if (dirInfo != null && dirInfo.Count > 0)
            {
                iCount--;
                if(iCount<=0)
                {
                    iCount = 4;
                }
            }
            bool bShown = false;
            switch(iCount)
            {
                case 1:
                    if (dirInfo.ContainsKey(iCount))
                    {
                        lblTxt.ForeColor = Color.Red;
                        lblTxt.Text = dirInfo[iCount];
                        bShown = true;
                    }
                    
                    break;
                case 2:
                    if (dirInfo.ContainsKey(iCount))
                    {
                        lblTxt.ForeColor = Color.Blue;
                        lblTxt.Text = dirInfo[iCount];
                        bShown = true;
                    }
                    break;
                case 3:
                    if (dirInfo.ContainsKey(iCount))
                    {
                        GetNowDays();
                        lblTxt.ForeColor = Color.Orange;
                        lblTxt.Text = dirInfo[iCount];
                        bShown = true;
                        // This compares the days counted since the slot-3 baseline with the limit.
                        // For example, with iDay = 2 and 5.1 days elapsed, 3.1 is compared.
                        if (DataCenter.BRunTime&&DataCenter.iRunTime <= ((sw.Elapsed.TotalDays-iDay)))
                        {
                                // Stopping the timer keeps ticks from firing while the modal
                                // dialog is open.
                                timer.Enabled = false;
                                elvelia.PopForm.GuidePass frmPass = new elvelia.PopForm.GuidePass(1);
                                if (frmPass.ShowDialog(this) == DialogResult.OK)
                                {
                                    // Confirming clears slot 3 and resets the baseline to the
                                    // current elapsed days, which restarts the count.
                                    SetTxt(3, null);
                                }
                                timer.Enabled = true;
                        }
                    }
                    break;
            }
            if (!bShown)
            {
                lblTxt.ForeColor =  Color.Black;
                // Example: after 1 day, 2 hours and 5 minutes, this reads sval + "1" + sday + ":2"
                // + shour + ":5" + smin.
                lblTxt.Text = sval + sw.Elapsed.Days + sday + ":" + sw.Elapsed.Hours + shour + ":" + sw.Elapsed.Minutes + smin;
            }
            ClearRes();
        }

        //设置显示文本
        public void SetTxt(int bmode,string stxt)
        {
            // Modes 1 to 3 store a message, and a null or empty text removes it. Mode 4 writes the
            // label directly until the next tick replaces it. Any other value shows the runtime
            // line at once.
            switch (bmode)
            {
                case 1:
                    AddKey(bmode, stxt);
                    break;
                case 2:
                    AddKey(bmode, stxt);
                    break;
                case 3:
                    iDay = (int)sw.Elapsed.TotalDays;
                    AddKey(bmode, stxt);
                    break;
                case 4:
                    lblTxt.Text = stxt;
                    break;
                default:
                    lblTxt.Text = sval + sw.Elapsed.Days + sday + ":" + sw.Elapsed.Hours + shour + ":" + sw.Elapsed.Minutes + smin;
                    break;
            }

        }
        /// <summary>
        /// The parameter sval hides the field of the same name, so here it is the message text.
        /// </summary>
        private void AddKey(int ikey, string sval)
        {
            if (sval == null || sval.Length < 1)
            {
                RemoveKey(ikey);
                return;
            }
            if(dirInfo==null)
            {
                dirInfo = new Dictionary<int, string>();
            }
            if (dirInfo.ContainsKey(ikey))
            {
                dirInfo[ikey] = sval;
            }
            else
            {
                dirInfo.Add(ikey, sval);
            }
        }
        private void RemoveKey(int ikey)
        {
            if(dirInfo==null)
            {
                return;
             }
            if (dirInfo.ContainsKey(ikey))
            {
                dirInfo.Remove(ikey);
            }
        }
        //天数更替
        private bool GetNowDays()
        {
            // This local holds the day count, not the iDay baseline field.
            int iDay =GetDay();
            if(iDayTemp!=iDay)
            {
                iDayTemp = iDay;
                // The stored slot-3 text is replaced with a rebuilt limit message. This is called
                // only when slot 3 exists.
                dirInfo[3] = DataCenter.GetValueByKey("runtimelimit", 3) + ": " + iDayTemp + " " + DataCenter.GetValueByKey("day", 3);
                return true;
            }
            return false;
        }
        //获取已运行天数
        public int GetDay()
        {
            // Whole days since the baseline, clamped to zero. For example, with iDay = 2 and 3.5
            // days elapsed, the result is 1.
            int iday=(int)(sw.Elapsed.TotalDays - iDay);
            if(iday<0)
            {
                iday = 0;
            }
            return iday;
        }
        //清理内存
        private void ClearRes()
        {
            // This runs only when DataCenter.bClear is set, after every tick.
            if (! DataCenter.bClear)
            {
                return;
            }
            try
            {
                GC.Collect();
                GC.WaitForPendingFinalizers();
                PlatformID myPlatform = System.Environment.OSVersion.Platform;
                if (myPlatform == PlatformID.Win32NT || myPlatform == PlatformID.Xbox)
                {
                    FunctionClass.SysApi.SetProcessWorkingSetSize(System.Diagnostics.Process.GetCurrentProcess().Handle ,-1,-1);
                }
            }
            catch (Exception exp)
            {
                // Errors are logged and not rethrown, so a failed cleanup does not break the tick.
                ProgramLog.OutputString("GC clear:" +exp.Message );
            }

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The label covers the whole control and is anchored on all sides, so it resizes along
        /// with the control.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTxt = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblTxt
            // 
            this.lblTxt.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTxt.BackColor = System.Drawing.Color.White;
            this.lblTxt.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblTxt.ForeColor = System.Drawing.Color.Black;
            this.lblTxt.Location = new System.Drawing.Point(0, 0);
            this.lblTxt.Name = "lblTxt";
            this.lblTxt.Size = new System.Drawing.Size(348, 27);
            this.lblTxt.TabIndex = 0;
            this.lblTxt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // UCTipInfo
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.lblTxt);
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.Name = "UCTipInfo";
            this.Size = new System.Drawing.Size(348, 27);
            this.ResumeLayout(false);
        }
    }
}
