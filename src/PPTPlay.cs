/*
 * Plays a PowerPoint file through Office interop, lets the user place the slide-show window, and
 * steps through the slides. btnChoose_Click picks the file and enables Play. btnPlay_Click starts
 * a fresh PowerPoint instance, opens the file, runs the show and moves its window to the
 * Left/Top/Width/Height values converted from pixels to points. The Previous and Next handlers
 * then drive the running show's view. objApp is the shared handle, and a null value means no
 * session is open. bQuit marks the quits the form makes itself, so that objApp_SlideShowEnd can
 * ignore the show ends they cause.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using Microsoft.Office.Interop.Excel;
using Word = Microsoft.Office.Interop.Word;
using System.IO;


namespace elvelia
{
    namespace PopForm
    {
        public class PPTPlay : Form
        {
            private Microsoft.Office.Interop.PowerPoint._Application objApp = null;
            Microsoft.Office.Interop.PowerPoint._Presentation objPresSet = null;
            Microsoft.Office.Interop.PowerPoint.SlideShowSettings objSSS = null;
            /// <summary>
            /// Assistant state read just before Play switches the Office Assistant off.
            /// </summary>
            bool bAssistantOn;
            /// <summary>
            /// Show window geometry: SetShowSize copies the raw control values here and SlideParams
            /// then overwrites them in points, so after Play they hold points.
            /// </summary>
            float iLeft;
            float iTop;
            float iWidth;
            float iHeight;

            DataCenter dataMain;
            /// <summary>
            /// Slide count of the open presentation, used by ShowUpAndDown to decide whether Next
            /// may be enabled.
            /// </summary>
            int iCount;
            /// <summary>
            /// Set just before the form itself quits PowerPoint, so the slide-show end that follows
            /// is not treated as the user ending the show.
            /// </summary>
            bool bQuit;

            private System.ComponentModel.IContainer components = null;
            private System.Windows.Forms.TextBox tbSource;
            private System.Windows.Forms.NumericUpDown nuLeft;
            private System.Windows.Forms.Button btnPlay;
            private System.Windows.Forms.Button btnStop;
            private System.Windows.Forms.Button btnPrevious;
            private System.Windows.Forms.Button btnNext;
            private System.Windows.Forms.Button btnChoose;
            private System.Windows.Forms.NumericUpDown nuTop;
            private System.Windows.Forms.NumericUpDown nuWidth;
            private System.Windows.Forms.NumericUpDown nuHeight;
            private System.Windows.Forms.GroupBox gbPosition;
            private System.Windows.Forms.Label labHeight;
            private System.Windows.Forms.Label labWidth;
            private System.Windows.Forms.Label labTop;
            private System.Windows.Forms.Label labLeft;
            private System.Windows.Forms.OpenFileDialog openPowerPoint;

            public PPTPlay(DataCenter dataMain)
            {
                InitializeComponent();
                this.dataMain = dataMain;
                SetShowLanguage();
                ShowInit();
            }

            private void SetShowLanguage()
            {
                this.Text = DataCenter.GetValueByKey("ppttitle", 3);
                btnChoose.Text = DataCenter.GetValueByKey("selectfile", 3);
                btnPlay.Text = DataCenter.GetValueByKey("playxmml", 3);
                btnStop.Text = DataCenter.GetValueByKey("stopxmml", 3);
                btnNext.Text = DataCenter.GetValueByKey("updown", 3);
                btnPrevious.Text = DataCenter.GetValueByKey("uppage", 3);
                gbPosition.Text = DataCenter.GetValueByKey("location", 3);
                labLeft.Text = DataCenter.GetValueByKey("leftx", 3);
                labTop.Text = DataCenter.GetValueByKey("topy", 3);
                labWidth.Text = DataCenter.GetValueByKey("width", 3);
                labHeight.Text = DataCenter.GetValueByKey("height", 3);
            }
            /// <summary>
            /// Start state: no file has been chosen yet, so all playback buttons are off; the four
            /// position values come from DataCenter.uiEditPlay through DataCenter.GetControlValue.
            /// </summary>
            private void ShowInit()
            {
                btnPlay.Enabled = false;
                btnStop.Enabled = false;
                btnPrevious.Enabled = false;
                btnNext.Enabled = false;

                nuLeft.Value = DataCenter.GetControlValue(nuLeft, DataCenter.uiEditPlay.Left);
                nuTop.Value = DataCenter.GetControlValue(nuTop, DataCenter.uiEditPlay.Top);
                nuWidth.Value = DataCenter.GetControlValue(nuWidth, DataCenter.uiEditPlay.Width);
                nuHeight.Value = DataCenter.GetControlValue(nuHeight, DataCenter.uiEditPlay.Height);
            }

            private void btnChoose_Click(object sender, EventArgs e)
            {
                // The last used folder is shared through DataCenter.m_matterDir and updated after
                // a pick, so the next dialog opens there.
                openPowerPoint.InitialDirectory = DataCenter.m_matterDir;
                openPowerPoint.Filter = "*.ppt,*.pptx|*.ppt;*.pptx";
                openPowerPoint.Multiselect = false;
                if (openPowerPoint.ShowDialog() == DialogResult.OK)
                {
                    tbSource.Text = openPowerPoint.FileName.ToString();
                    DataCenter.m_matterDir = Path.GetDirectoryName(openPowerPoint.FileName);
                }
                // Runs even when the dialog was cancelled, so an existing path already in tbSource
                // keeps Play enabled; a missing file turns every playback button off.
                if (File.Exists(tbSource.Text))
                    btnPlay.Enabled = true;
                else
                {
                    btnPlay.Enabled = false;
                    btnStop.Enabled = false;
                    btnPrevious.Enabled = false;
                    btnNext.Enabled = false;
                }
            }

            private void SetShowSize()
            {
                if (iLeft != (float)nuLeft.Value)
                {
                    iLeft = (float)nuLeft.Value;
                }
                if (iTop != (float)nuTop.Value)
                {
                    iTop = (float)nuTop.Value;
                }
                if (iWidth != (float)nuWidth.Value)
                {
                    iWidth = (float)nuWidth.Value;
                }
                if (iHeight != (float)nuHeight.Value)
                {
                    iHeight = (float)nuHeight.Value;
                }
            }

            /// <summary>
            /// 转换坐标系，用显示单位转换为磅单位
            /// </summary>
            void SlideParams()
            {
                Graphics graphics = Graphics.FromHwnd(Handle);
                float HorzRes = graphics.DpiX;
                float VertRes = graphics.DpiY;
                // Points are 1/72 inch, so each value is pixels times 72 divided by that axis's
                // DPI; at 96 DPI a width of 800 becomes 600 and a left of 96 becomes 72.
                iLeft = (float)nuLeft.Value * 72 / HorzRes;
                iTop = (float)nuTop.Value * 72 / VertRes;
                iWidth = (float)nuWidth.Value * 72 / HorzRes;
                iHeight = (float)nuHeight.Value * 72 / VertRes;
                graphics.Dispose();
            }
            private void btnPlay_Click(object sender, EventArgs e)
            {
                try
                {
                    // A Play while a session is still open first quits the old instance, with
                    // bQuit set so its show end is ignored, and then always starts a new one.
                    if (objApp != null)
                    {
                        bQuit = true;
                        objApp.Quit();
                        objApp = null;
                    }
                    btnPlay.Enabled = false;
                    btnStop.Enabled = true;
                    btnNext.Enabled = true;
                    SetShowSize();
                    // Cleared only once the old instance is gone, so the end of the new show is
                    // handled again by objApp_SlideShowEnd.
                    bQuit = false;
                    if (objApp == null)
                    {
                        objApp = new Microsoft.Office.Interop.PowerPoint.ApplicationClass();
                    }

                    // The last msoFalse opens the presentation without a document window of its
                    // own, so only the slide-show window appears once Run is called.
                    objPresSet = this.objApp.Presentations.Open(tbSource.Text, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoFalse);
                    try
                    {
                        // Where reading or setting the Assistant throws, the empty catch lets
                        // playback go on.
                        bAssistantOn = objApp.Assistant.On;
                        objApp.Assistant.On = false;
                    }
                    catch
                    {
                    }
                    objSSS = objPresSet.SlideShowSettings;
                    iCount = objPresSet.Slides.Count;

                    // Converted before Run so the point values are ready as soon as the show
                    // window exists.
                    SlideParams();
                    objSSS.Run();

                    // The show window exists only after Run; it is placed first by a native call
                    // on its handle and then through the interop Left, Top, Height and Width
                    // properties, all from the same point values.
                    IntPtr pWnd = (IntPtr)objPresSet.SlideShowWindow.HWND;
                    FunctionClass.SysApi.SetWindowPos(pWnd, IntPtr.Zero, (int)iLeft, (int)iTop, (int)iWidth, (int)iHeight, 0x0001 | 0x0004);
                    objPresSet.SlideShowWindow.Left = iLeft;
                    objPresSet.SlideShowWindow.Top = iTop;
                    objPresSet.SlideShowWindow.Height = iHeight;
                    objPresSet.SlideShowWindow.Width = iWidth;
                }
                catch (Exception )
                {
                    MessageBox.Show("系统没有安装该版本的office，无法打开");
                    btnStop_Click(null,null);
                }
            }

            private void btnStop_Click(object sender, EventArgs e)
            {
                if (objApp != null)
                {
                    try
                    {
                        bQuit = true;
                        btnPlay.Enabled = true;
                        btnStop.Enabled = false;
                        btnNext.Enabled = false;
                        btnPrevious.Enabled = false;
                        objApp.Quit();
                        objApp = null;
                    }
                    catch
                    { }
                }
            }

            private void btnPrevious_Click(object sender, EventArgs e)
            {
                if (objApp == null)
                {
                    return;
                }
                try
                {
                    // If the view call throws, the buttons fall back to the idle state with only
                    // Play enabled, and objApp is left as it was.
                    this.objPresSet.SlideShowWindow.View.Previous();
                    ShowUpAndDown();
                }
                catch
                {
                    btnStop.Enabled = false;
                    btnPrevious.Enabled = false;
                    btnNext.Enabled = false;
                    btnPlay.Enabled = true;
                }

            }

            private void btnNext_Click(object sender, EventArgs e)
            {
                if (objApp == null)
                {
                    return;
                }
                try
                {
                    this.objPresSet.SlideShowWindow.View.Next();
                    // Nothing checks for the last slide here, so Previous is simply enabled after
                    // any step forward.
                    btnPrevious.Enabled = true;
                }
                catch
                {
                    btnStop.Enabled = false;
                    btnPrevious.Enabled = false;
                    btnNext.Enabled = false;
                    btnPlay.Enabled = true;
                }
            }
            void ShowUpAndDown()
            {
                // CurrentShowPosition counts from 1. Example with iCount 5: at position 1 Previous
                // is disabled and Next enabled. At position 5 Previous is enabled and Next keeps
                // its state, because this method only ever turns Next on.
                int i = this.objPresSet.SlideShowWindow.View.CurrentShowPosition;
                if (i > 1)
                    btnPrevious.Enabled = true;
                else
                    btnPrevious.Enabled = false;
                if (i < iCount)
                    btnNext.Enabled = true;
            }
            private void PowerPointForm_FormClosed(object sender, FormClosedEventArgs e)
            {
                // Closing the form quits PowerPoint with bQuit set, and errors from Quit are
                // swallowed so that closing always completes.
                if (objApp != null)
                {
                    bQuit = true;
                    try
                    {
                        objApp.Quit();
                    }
                    catch { }
                }
            }
            /// <summary>
            /// Runs when a show ends. Ends caused by the form's own quits are skipped through
            /// bQuit, and the button updates are marshalled onto the UI thread with Invoke when the
            /// call comes from another thread.
            /// </summary>
            void objApp_SlideShowEnd(Microsoft.Office.Interop.PowerPoint.Presentation Pres)
            {
                if (bQuit)
                {
                    return;
                }
                try
                {
                    // Invoke needs a created window handle, so without one the update falls
                    // through to a direct call.
                    if (this.InvokeRequired && this.IsHandleCreated)
                    {
                        SetPowerPointStateHandler setActiveCallBack = new SetPowerPointStateHandler(SetPowerPointState);
                        this.Invoke(setActiveCallBack, new object[] { false });
                    }
                    else { SetPowerPointState(false); }
                }
                catch { }
            }

            private delegate void SetPowerPointStateHandler(bool bState);
            /// <summary>
            /// Returns the form to the idle state after a show ended outside the form's own quits;
            /// objApp is only dropped here, not quit.
            /// </summary>
            void SetPowerPointState(bool s)
            {
                btnPlay.Enabled = true;
                btnStop.Enabled = false;
                btnNext.Enabled = false;
                btnPrevious.Enabled = false;
                objApp = null;

            }

            private void PPTPlay_Load(object sender, EventArgs e)
            {

            }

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
                this.tbSource = new System.Windows.Forms.TextBox();
                this.nuLeft = new System.Windows.Forms.NumericUpDown();
                this.btnPlay = new System.Windows.Forms.Button();
                this.btnStop = new System.Windows.Forms.Button();
                this.btnPrevious = new System.Windows.Forms.Button();
                this.btnNext = new System.Windows.Forms.Button();
                this.btnChoose = new System.Windows.Forms.Button();
                this.nuTop = new System.Windows.Forms.NumericUpDown();
                this.nuWidth = new System.Windows.Forms.NumericUpDown();
                this.nuHeight = new System.Windows.Forms.NumericUpDown();
                this.gbPosition = new System.Windows.Forms.GroupBox();
                this.labHeight = new System.Windows.Forms.Label();
                this.labWidth = new System.Windows.Forms.Label();
                this.labTop = new System.Windows.Forms.Label();
                this.labLeft = new System.Windows.Forms.Label();
                this.openPowerPoint = new System.Windows.Forms.OpenFileDialog();
                ((System.ComponentModel.ISupportInitialize)(this.nuLeft)).BeginInit();
                ((System.ComponentModel.ISupportInitialize)(this.nuTop)).BeginInit();
                ((System.ComponentModel.ISupportInitialize)(this.nuWidth)).BeginInit();
                ((System.ComponentModel.ISupportInitialize)(this.nuHeight)).BeginInit();
                this.gbPosition.SuspendLayout();
                this.SuspendLayout();
                // 
                // tbSource
                // 
                this.tbSource.Location = new System.Drawing.Point(13, 13);
                this.tbSource.Name = "tbSource";
                this.tbSource.Size = new System.Drawing.Size(287, 20);
                this.tbSource.TabIndex = 0;
                // 
                // nuLeft
                // 
                this.nuLeft.Location = new System.Drawing.Point(38, 27);
                this.nuLeft.Maximum = new decimal(new int[] { 2048, 0, 0, 0 });
                this.nuLeft.Minimum = new decimal(new int[] { 1000, 0, 0, -2147483648 });
                this.nuLeft.Name = "nuLeft";
                this.nuLeft.Size = new System.Drawing.Size(46, 20);
                this.nuLeft.TabIndex = 1;
                // 
                // btnPlay
                // 
                this.btnPlay.Location = new System.Drawing.Point(13, 50);
                this.btnPlay.Name = "btnPlay";
                this.btnPlay.Size = new System.Drawing.Size(84, 23);
                this.btnPlay.TabIndex = 2;
                this.btnPlay.Text = "Play";
                this.btnPlay.UseVisualStyleBackColor = true;
                this.btnPlay.Click += new System.EventHandler(this.btnPlay_Click);
                // 
                // btnStop
                // 
                this.btnStop.Location = new System.Drawing.Point(112, 50);
                this.btnStop.Name = "btnStop";
                this.btnStop.Size = new System.Drawing.Size(84, 23);
                this.btnStop.TabIndex = 2;
                this.btnStop.Text = "Stop";
                this.btnStop.UseVisualStyleBackColor = true;
                this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
                // 
                // btnPrevious
                // 
                this.btnPrevious.Location = new System.Drawing.Point(211, 50);
                this.btnPrevious.Name = "btnPrevious";
                this.btnPrevious.Size = new System.Drawing.Size(84, 23);
                this.btnPrevious.TabIndex = 2;
                this.btnPrevious.Text = "Previous";
                this.btnPrevious.UseVisualStyleBackColor = true;
                this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
                // 
                // btnNext
                // 
                this.btnNext.Location = new System.Drawing.Point(310, 50);
                this.btnNext.Name = "btnNext";
                this.btnNext.Size = new System.Drawing.Size(84, 23);
                this.btnNext.TabIndex = 2;
                this.btnNext.Text = "Next";
                this.btnNext.UseVisualStyleBackColor = true;
                this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
                // 
                // btnChoose
                // 
                this.btnChoose.Location = new System.Drawing.Point(308, 11);
                this.btnChoose.Name = "btnChoose";
                this.btnChoose.Size = new System.Drawing.Size(88, 23);
                this.btnChoose.TabIndex = 2;
                this.btnChoose.Text = "Choose";
                this.btnChoose.UseVisualStyleBackColor = true;
                this.btnChoose.Click += new System.EventHandler(this.btnChoose_Click);
                // 
                // nuTop
                // 
                this.nuTop.Location = new System.Drawing.Point(134, 27);
                this.nuTop.Maximum = new decimal(new int[] { 2048, 0, 0, 0 });
                this.nuTop.Minimum = new decimal(new int[] { 1000, 0, 0, -2147483648 });
                this.nuTop.Name = "nuTop";
                this.nuTop.Size = new System.Drawing.Size(46, 20);
                this.nuTop.TabIndex = 1;
                // 
                // nuWidth
                // 
                this.nuWidth.Location = new System.Drawing.Point(251, 27);
                this.nuWidth.Maximum = new decimal(new int[] { 2048, 0, 0, 0 });
                this.nuWidth.Minimum = new decimal(new int[] { 1000, 0, 0, -2147483648 });
                this.nuWidth.Name = "nuWidth";
                this.nuWidth.Size = new System.Drawing.Size(46, 20);
                this.nuWidth.TabIndex = 1;
                // 
                // nuHeight
                // 
                this.nuHeight.Location = new System.Drawing.Point(355, 27);
                this.nuHeight.Maximum = new decimal(new int[] { 2048, 0, 0, 0 });
                this.nuHeight.Minimum = new decimal(new int[] { 1000, 0, 0, -2147483648 });
                this.nuHeight.Name = "nuHeight";
                this.nuHeight.Size = new System.Drawing.Size(46, 20);
                this.nuHeight.TabIndex = 1;
                // 
                // gbPosition
                // 
                this.gbPosition.Controls.Add(this.labHeight);
                this.gbPosition.Controls.Add(this.labWidth);
                this.gbPosition.Controls.Add(this.labTop);
                this.gbPosition.Controls.Add(this.labLeft);
                this.gbPosition.Controls.Add(this.nuLeft);
                this.gbPosition.Controls.Add(this.nuTop);
                this.gbPosition.Controls.Add(this.nuWidth);
                this.gbPosition.Controls.Add(this.nuHeight);
                this.gbPosition.Location = new System.Drawing.Point(8, 90);
                this.gbPosition.Name = "gbPosition";
                this.gbPosition.Size = new System.Drawing.Size(420, 62);
                this.gbPosition.TabIndex = 3;
                this.gbPosition.TabStop = false;
                this.gbPosition.Text = "Position";
                // 
                // labHeight
                // 
                this.labHeight.AutoSize = true;
                this.labHeight.Location = new System.Drawing.Point(302, 30);
                this.labHeight.Name = "labHeight";
                this.labHeight.Size = new System.Drawing.Size(38, 13);
                this.labHeight.TabIndex = 2;
                this.labHeight.Text = "Height";
                // 
                // labWidth
                // 
                this.labWidth.AutoSize = true;
                this.labWidth.Location = new System.Drawing.Point(194, 30);
                this.labWidth.Name = "labWidth";
                this.labWidth.Size = new System.Drawing.Size(35, 13);
                this.labWidth.TabIndex = 2;
                this.labWidth.Text = "Width";
                // 
                // labTop
                // 
                this.labTop.AutoSize = true;
                this.labTop.Location = new System.Drawing.Point(90, 30);
                this.labTop.Name = "labTop";
                this.labTop.Size = new System.Drawing.Size(25, 13);
                this.labTop.TabIndex = 2;
                this.labTop.Text = "Top";
                // 
                // labLeft
                // 
                this.labLeft.AutoSize = true;
                this.labLeft.Location = new System.Drawing.Point(4, 30);
                this.labLeft.Name = "labLeft";
                this.labLeft.Size = new System.Drawing.Size(26, 13);
                this.labLeft.TabIndex = 2;
                this.labLeft.Text = "Left";
                // 
                // openPowerPoint
                // 
                this.openPowerPoint.FileName = "openFileDialog1";
                // 
                // PPTPlay
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.BackColor = System.Drawing.Color.FromArgb(168, 213, 235);
                this.ClientSize = new System.Drawing.Size(444, 162);
                this.Controls.Add(this.gbPosition);
                this.Controls.Add(this.btnChoose);
                this.Controls.Add(this.btnNext);
                this.Controls.Add(this.btnPrevious);
                this.Controls.Add(this.btnStop);
                this.Controls.Add(this.btnPlay);
                this.Controls.Add(this.tbSource);
                this.Font = new System.Drawing.Font("Tahoma", 8F);
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
                this.Name = "PPTPlay";
                this.ShowIcon = false;
                this.ShowInTaskbar = false;
                this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                this.Text = "PowerPointForm";
                this.Load += new System.EventHandler(this.PPTPlay_Load);
                this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PowerPointForm_FormClosed);
                ((System.ComponentModel.ISupportInitialize)(this.nuLeft)).EndInit();
                ((System.ComponentModel.ISupportInitialize)(this.nuTop)).EndInit();
                ((System.ComponentModel.ISupportInitialize)(this.nuWidth)).EndInit();
                ((System.ComponentModel.ISupportInitialize)(this.nuHeight)).EndInit();
                this.gbPosition.ResumeLayout(false);
                this.gbPosition.PerformLayout();
                this.ResumeLayout(false);
                this.PerformLayout();
            }
      }
    }
}
