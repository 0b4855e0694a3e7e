/*
 * Edits the subtitle timing of one matter element. SetMatterData loads its effect and source
 * children into the boxes and check boxes, and each control's handler writes changes back into the
 * same elements and asks the shared edit view to refresh. Times appear in seconds, while delaytime
 * is stored in milliseconds. entertime is also in milliseconds unless pixel mode is on, where the
 * number is stored as typed. bLoad is raised during loading so the handlers, fired by the loader's
 * own assignments, do not write back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

using elvelia;
using elvelia.FunctionClass;
using elvelia.CControl;

namespace elvelia.UIForm
{
    /// <summary>
    /// 第二页_特效_字幕
    /// </summary>
    public class ucSubtitle : UserControl
    {
        private System.ComponentModel.IContainer components;

        private Label lblDelay;
        private ccNumTxt cnTxtDelay;
        private Label lblTime;
        private ccNumTxt cnTxtTime;
        private Label lblS0;
        private Label lblS1;
        private CheckBox cbPixel;
        private CheckBox cbContinue;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblDelay = new System.Windows.Forms.Label();
            this.lblTime = new System.Windows.Forms.Label();
            this.lblS0 = new System.Windows.Forms.Label();
            this.lblS1 = new System.Windows.Forms.Label();
            this.cbPixel = new System.Windows.Forms.CheckBox();
            this.cbContinue = new System.Windows.Forms.CheckBox();
            this.cnTxtTime = new elvelia.CControl.ccNumTxt();
            this.cnTxtDelay = new elvelia.CControl.ccNumTxt();
            this.SuspendLayout();
            // 
            // lblDelay
            // 
            this.lblDelay.AutoSize = true;
            this.lblDelay.Location = new System.Drawing.Point(7, 8);
            this.lblDelay.Name = "lblDelay";
            this.lblDelay.Size = new System.Drawing.Size(35, 14);
            this.lblDelay.TabIndex = 0;
            this.lblDelay.Text = "delay";
            // 
            // lblTime
            // 
            this.lblTime.AutoSize = true;
            this.lblTime.Location = new System.Drawing.Point(148, 8);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(31, 14);
            this.lblTime.TabIndex = 0;
            this.lblTime.Text = "time";
            // 
            // lblS0
            // 
            this.lblS0.AutoSize = true;
            this.lblS0.Location = new System.Drawing.Point(112, 8);
            this.lblS0.Name = "lblS0";
            this.lblS0.Size = new System.Drawing.Size(12, 14);
            this.lblS0.TabIndex = 0;
            this.lblS0.Text = "s";
            // 
            // lblS1
            // 
            this.lblS1.AutoSize = true;
            this.lblS1.Location = new System.Drawing.Point(266, 7);
            this.lblS1.Name = "lblS1";
            this.lblS1.Size = new System.Drawing.Size(12, 14);
            this.lblS1.TabIndex = 0;
            this.lblS1.Text = "s";
            // 
            // cbPixel
            // 
            this.cbPixel.AutoSize = true;
            this.cbPixel.Checked = true;
            this.cbPixel.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbPixel.Location = new System.Drawing.Point(102, 39);
            this.cbPixel.Name = "cbPixel";
            this.cbPixel.Size = new System.Drawing.Size(50, 18);
            this.cbPixel.TabIndex = 20;
            this.cbPixel.Text = "Pixel";
            this.cbPixel.UseVisualStyleBackColor = true;
            this.cbPixel.CheckedChanged += new System.EventHandler(this.cbPixel_CheckedChanged);
            // 
            // cbContinue
            // 
            this.cbContinue.AutoSize = true;
            this.cbContinue.Location = new System.Drawing.Point(10, 39);
            this.cbContinue.Name = "cbContinue";
            this.cbContinue.Size = new System.Drawing.Size(74, 18);
            this.cbContinue.TabIndex = 21;
            this.cbContinue.Text = "continue";
            this.cbContinue.UseVisualStyleBackColor = true;
            this.cbContinue.CheckedChanged += new System.EventHandler(this.cbContinue_CheckedChanged);
            // 
            // cnTxtTime
            // 
            this.cnTxtTime.bNegSign = false;
            this.cnTxtTime.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cnTxtTime.Font = new System.Drawing.Font("Tahoma", 9F);
            this.cnTxtTime.iMax = 0;
            this.cnTxtTime.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.cnTxtTime.iMin = 0;
            this.cnTxtTime.Location = new System.Drawing.Point(223, 4);
            this.cnTxtTime.MaximumSize = new System.Drawing.Size(150, 20);
            this.cnTxtTime.MaxLength = 5;
            this.cnTxtTime.MinimumSize = new System.Drawing.Size(25, 17);
            this.cnTxtTime.Name = "cnTxtTime";
            this.cnTxtTime.ShortcutsEnabled = false;
            this.cnTxtTime.Size = new System.Drawing.Size(40, 20);
            this.cnTxtTime.TabIndex = 2;
            this.cnTxtTime.Tag = "time";
            this.cnTxtTime.Text = "0";
            this.cnTxtTime.WordWrap = false;
            this.cnTxtTime.TextChanged += new System.EventHandler(this.cnTxt_TextChanged);
            // 
            // cnTxtDelay
            // 
            this.cnTxtDelay.bNegSign = false;
            this.cnTxtDelay.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cnTxtDelay.Font = new System.Drawing.Font("Tahoma", 9F);
            this.cnTxtDelay.iMax = 0;
            this.cnTxtDelay.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.cnTxtDelay.iMin = 0;
            this.cnTxtDelay.Location = new System.Drawing.Point(70, 4);
            this.cnTxtDelay.MaximumSize = new System.Drawing.Size(150, 20);
            this.cnTxtDelay.MaxLength = 5;
            this.cnTxtDelay.MinimumSize = new System.Drawing.Size(25, 17);
            this.cnTxtDelay.Name = "cnTxtDelay";
            this.cnTxtDelay.ShortcutsEnabled = false;
            this.cnTxtDelay.Size = new System.Drawing.Size(40, 20);
            this.cnTxtDelay.TabIndex = 1;
            this.cnTxtDelay.Tag = "delay";
            this.cnTxtDelay.Text = "0";
            this.cnTxtDelay.WordWrap = false;
            this.cnTxtDelay.TextChanged += new System.EventHandler(this.cnTxt_TextChanged);
            // 
            // ucSubtitle
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(244)))), ((int)(((byte)(243)))));
            this.Controls.Add(this.cbContinue);
            this.Controls.Add(this.cbPixel);
            this.Controls.Add(this.lblS1);
            this.Controls.Add(this.lblS0);
            this.Controls.Add(this.cnTxtTime);
            this.Controls.Add(this.lblTime);
            this.Controls.Add(this.cnTxtDelay);
            this.Controls.Add(this.lblDelay);
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.Name = "ucSubtitle";
            this.Size = new System.Drawing.Size(302, 62);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public ucSubtitle()
        {
            InitializeComponent();
        }

        private DataCenter dataMain;
        /// <summary>
        /// 置入数据
        /// </summary>
        public void SetData(DataCenter dc)
        {
            this.dataMain = dc;
            RefreshFace();
        }
        /// <summary>
        /// 刷新面板
        /// </summary>
        public void RefreshFace()
        {
            // Only the label texts are refreshed here; the values come from SetMatterData.
            cbPixel.Text = DataCenter.GetValueByKey("pixel", 3);
            cbContinue.Text = DataCenter.GetValueByKey("continuous", 3);
            lblDelay.Text = DataCenter.GetValueByKey("staytime", 3);
            lblTime.Text = DataCenter.GetValueByKey("movetime", 3);
            lblS0.Text = lblS1.Text = DataCenter.GetValueByKey("sec", 3);
        }

        private bool bLoad = false;
        private XmlElement xeMatter = null;
        /// <summary>
        /// 置入当前元素
        /// </summary>
        public void SetMatterData(XmlElement xematter)
        {
            // A null element is stored too, which makes every handler return without writing.
            if (xeMatter != xematter) { xeMatter = xematter; }
            if (xeMatter == null) { return; }

            // Clearing and filling the controls below fires their change handlers, which see bLoad
            // and return.
            bLoad = true;
            cnTxtDelay.Clear(); cnTxtTime.Clear();
            XmlElement xe; int ival, valtime;
            xe = XmlOperate.GetXmlByName(xeMatter, "effect", 0);
            if (xe != null)
            {
                ival = 0; int.TryParse(xe.GetAttribute("delaytime"), out ival);
                // Adding 99 before the integer division rounds a delay up only within its last 100
                // ms: 4901 ms shows 5, and 4900 shows 4. Writing back multiplies by 1000.
                valtime = (ival + 99) / 1000; cnTxtDelay.Text = valtime.ToString();

                // Skips the first two characters, such as the 0x of values written by
                // cbPixel_CheckedChanged, and parses the next eight as hex. Bit 0x8 sets pixel
                // mode, so 0x00000009 checks the box and 0x00000001 clears it.
                ival = 0; int.TryParse(xe.GetAttribute("options").Substring(2, 8), System.Globalization.NumberStyles.HexNumber, null, out ival);
                cbPixel.Checked = (ival & 0x00000008) == 0x00000008;

                ival = 0; int.TryParse(xe.GetAttribute("entertime"), out ival);
                // Pixel mode shows entertime as stored; otherwise it is cut to whole seconds, so
                // 3500 shows 3. leavetime is not read back.
                if (cbPixel.Checked) { cnTxtTime.Text = string.Format("{0}", ival); }
                else { cnTxtTime.Text = string.Format("{0}", ival / 1000); }
            }
            xe = XmlOperate.GetXmlByName(xeMatter, "source", 0);
            if (xe != null)
            {
                string itag = xe.GetAttribute("length");
                // Any non-empty length attribute checks continue; cbContinue_CheckedChanged writes
                // 1000000 or removes it.
                if (string.IsNullOrEmpty(itag))
                    cbContinue.Checked = false;
                else
                    cbContinue.Checked = true;
            }
            bLoad = false;
        }
        private void cnTxt_TextChanged(object sender, EventArgs e)
        {
            if ((xeMatter == null) || bLoad) { return; }
            XmlElement xe = XmlOperate.GetXmlByName(xeMatter, "effect", 0);
            Control c = sender as Control;
            // Empty or non-numeric text becomes 0.
            int i = 0; int.TryParse(c.Text.Trim(), out i);
            // The Tag set in InitializeComponent picks the field, delay or time.
            switch (c.Tag.ToString())
            {
                case "delay":
                    {
                        if (xe == null) { break; }
                        xe.SetAttribute("delaytime", string.Format("{0}", i * 1000));
                        break;
                    }
                case "time":
                    {
                        if (xe == null) { break; }
                        // entertime and leavetime both take the same value, in the unit of the
                        // current mode: 7 is stored as 7 in pixel mode and as 7000 otherwise.
                        if (cbPixel.Checked)
                        {
                            xe.SetAttribute("entertime", string.Format("{0}", i));
                            xe.SetAttribute("leavetime", string.Format("{0}", i));
                        }
                        else
                        {
                            xe.SetAttribute("entertime", string.Format("{0}", i * 1000));
                            xe.SetAttribute("leavetime", string.Format("{0}", i * 1000));
                        }
                        break;
                    }
                default: break;
            }
            // The refresh request goes through a static editor reference and is skipped when none
            // is set.
            if (DataCenter.uiEditPlay != null) { DataCenter.uiEditPlay.ContinueEditToRefresh(100); }
        }

        private void cbContinue_CheckedChanged(object sender, EventArgs e)
        {
            if ((xeMatter == null) || bLoad) { return; }
            XmlElement xe = XmlOperate.GetXmlByName(xeMatter, "source", 0);
            if (cbContinue.Checked)
            {
                // Checking writes a fixed length; unchecking removes the attribute, which
                // SetMatterData reads back as unchecked.
                xe.SetAttribute("length", "1000000");
            }
            else
            {
                xe.RemoveAttribute("length");
            }
            if (DataCenter.uiEditPlay != null) { DataCenter.uiEditPlay.ContinueEditToRefresh(100); }
        }

        private void cbPixel_CheckedChanged(object sender, EventArgs e)
        {
            // Ignored while loading, since SetMatterData sets Checked from the options bit.
            if ((xeMatter == null) || bLoad) { return; }
            XmlElement xe = XmlOperate.GetXmlByName(xeMatter, "effect", 0);
            int i = 0; int.TryParse(cnTxtTime.Text.Trim(), out i);
            // The whole options value is replaced with 9 or 1. entertime and leavetime are rewritten
            // from the box in the new mode's unit, so 5 becomes 5 in pixel mode and 5000 otherwise.
            if (cbPixel.Checked)
            {
                xe.SetAttribute("options", "0x00000009");
                xe.SetAttribute("entertime", string.Format("{0}", i));
                xe.SetAttribute("leavetime", string.Format("{0}", i));
            }
            else
            {
                xe.SetAttribute("options", "0x00000001");
                xe.SetAttribute("entertime", string.Format("{0}", i * 1000));
                xe.SetAttribute("leavetime", string.Format("{0}", i * 1000));
            }
            if (DataCenter.uiEditPlay != null) { DataCenter.uiEditPlay.ContinueEditToRefresh(100); }
        }
    }
}
