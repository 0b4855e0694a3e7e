/*
 * A fixed dialog edits three restart settings passed in as unsigned numbers: a failure-restart
 * flag, a daily restart time and a restart interval, both in seconds. On Shown, nonzero values
 * tick their check boxes. Each tick reveals a label and time picker, grows the form by 20 pixels
 * and, through SizeChanged, moves the buttons down. The OK click writes the boxes and pickers back
 * into the public fields, while Cancel leaves them as the constructor set them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace elvelia.PopForm
{
    public class restartSet : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button okBut;
        private System.Windows.Forms.Button cancelBut;
        private System.Windows.Forms.CheckBox cbRestartAfterBreakdown;
        private System.Windows.Forms.CheckBox cbTimingRestart;
        private System.Windows.Forms.CheckBox cbIntervalRestart;
        private System.Windows.Forms.DateTimePicker dtpoInterval;
        private System.Windows.Forms.Label lblInterval;
        private System.Windows.Forms.DateTimePicker dtpoTiming;
        private System.Windows.Forms.Label lblTiming;

        /// <summary>
        /// Values are in seconds (interval, then daily time since midnight) plus a 0/1 failure
        /// flag. A nonzero value ticks its box on Shown, and only okBut_Click changes them
        /// afterwards.
        /// </summary>
        public uint intervalRestart;
        public uint timingRestart;
        public uint breakdownRestart;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(restartSet));
            this.okBut = new System.Windows.Forms.Button();
            this.cancelBut = new System.Windows.Forms.Button();
            this.cbRestartAfterBreakdown = new System.Windows.Forms.CheckBox();
            this.cbTimingRestart = new System.Windows.Forms.CheckBox();
            this.cbIntervalRestart = new System.Windows.Forms.CheckBox();
            this.dtpoInterval = new System.Windows.Forms.DateTimePicker();
            this.lblInterval = new System.Windows.Forms.Label();
            this.dtpoTiming = new System.Windows.Forms.DateTimePicker();
            this.lblTiming = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // okBut
            // 
            this.okBut.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okBut.Font = new System.Drawing.Font("Tahoma", 8F);
            this.okBut.Location = new System.Drawing.Point(25, 125);
            this.okBut.Name = "okBut";
            this.okBut.Size = new System.Drawing.Size(78, 26);
            this.okBut.TabIndex = 4;
            this.okBut.Text = "确认";
            this.okBut.UseVisualStyleBackColor = true;
            this.okBut.Click += new System.EventHandler(this.okBut_Click);
            // 
            // cancelBut
            // 
            this.cancelBut.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBut.Font = new System.Drawing.Font("Tahoma", 8F);
            this.cancelBut.Location = new System.Drawing.Point(177, 125);
            this.cancelBut.Name = "cancelBut";
            this.cancelBut.Size = new System.Drawing.Size(78, 26);
            this.cancelBut.TabIndex = 5;
            this.cancelBut.Text = "取消";
            this.cancelBut.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.cancelBut.UseVisualStyleBackColor = true;
            // 
            // cbRestartAfterBreakdown
            // 
            this.cbRestartAfterBreakdown.AutoSize = true;
            this.cbRestartAfterBreakdown.Location = new System.Drawing.Point(25, 12);
            this.cbRestartAfterBreakdown.Name = "cbRestartAfterBreakdown";
            this.cbRestartAfterBreakdown.Size = new System.Drawing.Size(132, 16);
            this.cbRestartAfterBreakdown.TabIndex = 6;
            this.cbRestartAfterBreakdown.Text = "软件故障时自动重启";
            this.cbRestartAfterBreakdown.UseVisualStyleBackColor = true;
            this.cbRestartAfterBreakdown.CheckedChanged += new System.EventHandler(this.cbRestartAfterBreakdown_CheckedChanged);
            // 
            // cbTimingRestart
            // 
            this.cbTimingRestart.AutoSize = true;
            this.cbTimingRestart.Location = new System.Drawing.Point(25, 45);
            this.cbTimingRestart.Name = "cbTimingRestart";
            this.cbTimingRestart.Size = new System.Drawing.Size(72, 16);
            this.cbTimingRestart.TabIndex = 7;
            this.cbTimingRestart.Text = "定时重启";
            this.cbTimingRestart.UseVisualStyleBackColor = true;
            this.cbTimingRestart.CheckedChanged += new System.EventHandler(this.cbTimingRestart_CheckedChanged);
            // 
            // cbIntervalRestart
            // 
            this.cbIntervalRestart.AutoSize = true;
            this.cbIntervalRestart.Location = new System.Drawing.Point(25, 80);
            this.cbIntervalRestart.Name = "cbIntervalRestart";
            this.cbIntervalRestart.Size = new System.Drawing.Size(72, 16);
            this.cbIntervalRestart.TabIndex = 8;
            this.cbIntervalRestart.Text = "间隔重启";
            this.cbIntervalRestart.UseVisualStyleBackColor = true;
            this.cbIntervalRestart.CheckedChanged += new System.EventHandler(this.cbIntervalRestart_CheckedChanged);
            // 
            // dtpoInterval
            // 
            this.dtpoInterval.Checked = false;
            this.dtpoInterval.CustomFormat = "HH:mm:ss";
            this.dtpoInterval.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpoInterval.Location = new System.Drawing.Point(83, 106);
            this.dtpoInterval.Name = "dtpoInterval";
            this.dtpoInterval.ShowUpDown = true;
            this.dtpoInterval.Size = new System.Drawing.Size(72, 21);
            this.dtpoInterval.TabIndex = 9;
            this.dtpoInterval.Value = new System.DateTime(2014, 9, 15, 0, 0, 0, 0);
            this.dtpoInterval.Visible = false;
            this.dtpoInterval.VisibleChanged += new System.EventHandler(this.dtpoInterval_VisibleChanged);
            // 
            // lblInterval
            // 
            this.lblInterval.AutoSize = true;
            this.lblInterval.Location = new System.Drawing.Point(41, 111);
            this.lblInterval.Name = "lblInterval";
            this.lblInterval.Size = new System.Drawing.Size(203, 12);
            this.lblInterval.TabIndex = 10;
            this.lblInterval.Text = "每隔                 重启一次软件";
            this.lblInterval.Visible = false;
            // 
            // dtpoTiming
            // 
            this.dtpoTiming.Checked = false;
            this.dtpoTiming.CustomFormat = "HH:mm:ss";
            this.dtpoTiming.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpoTiming.Location = new System.Drawing.Point(85, 69);
            this.dtpoTiming.Name = "dtpoTiming";
            this.dtpoTiming.ShowUpDown = true;
            this.dtpoTiming.Size = new System.Drawing.Size(72, 21);
            this.dtpoTiming.TabIndex = 11;
            this.dtpoTiming.Value = new System.DateTime(2014, 9, 16, 0, 0, 0, 0);
            this.dtpoTiming.Visible = false;
            this.dtpoTiming.VisibleChanged += new System.EventHandler(this.dtpoTiming_VisibleChanged);
            // 
            // lblTiming
            // 
            this.lblTiming.AutoSize = true;
            this.lblTiming.Location = new System.Drawing.Point(43, 74);
            this.lblTiming.Name = "lblTiming";
            this.lblTiming.Size = new System.Drawing.Size(179, 12);
            this.lblTiming.TabIndex = 12;
            this.lblTiming.Text = "每天                 重启软件";
            this.lblTiming.Visible = false;
            // 
            // restartSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(168, 213, 235);
            this.ClientSize = new System.Drawing.Size(283, 165);
            this.Controls.Add(this.dtpoTiming);
            this.Controls.Add(this.lblTiming);
            this.Controls.Add(this.dtpoInterval);
            this.Controls.Add(this.lblInterval);
            this.Controls.Add(this.cbIntervalRestart);
            this.Controls.Add(this.cbTimingRestart);
            this.Controls.Add(this.cbRestartAfterBreakdown);
            this.Controls.Add(this.cancelBut);
            this.Controls.Add(this.okBut);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "restartSet";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "软件锁定";
            this.TopMost = true;
            this.SizeChanged += new System.EventHandler(this.restartSet_SizeChanged);
            this.Shown += new System.EventHandler(this.restartSet_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public restartSet(uint intervalRestart, uint timingRestart, uint breakdownRestart)
        {
            // This call must run first so the controls exist before the looked-up strings below
            // overwrite the designer's captions.
            InitializeComponent();
            this.intervalRestart = intervalRestart;
            this.timingRestart = timingRestart;
            this.breakdownRestart = breakdownRestart;
            this.Text = DataCenter.GetValueByKey("restartSet", 3);
            this.cbRestartAfterBreakdown.Text = DataCenter.GetValueByKey("restartAfterError", 3);
            this.cbTimingRestart.Text = DataCenter.GetValueByKey("timingRestart", 3);
            this.cbIntervalRestart.Text = DataCenter.GetValueByKey("intervalRestart", 3);
            this.lblTiming.Text = DataCenter.GetValueByKey("restartEveryday", 3);
            this.lblInterval.Text = DataCenter.GetValueByKey("restartEveryInterval", 3);
            this.okBut.Text = DataCenter.GetValueByKey("sure", 3);
            this.cancelBut.Text = DataCenter.GetValueByKey("cancel", 3);

        }

        private void cbRestartAfterBreakdown_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void cbTimingRestart_CheckedChanged(object sender, EventArgs e)
        {
            if (cbTimingRestart.Checked)
            {
                dtpoTiming.Visible = true;
                lblTiming.Visible = true;
                // Opening the daily row also pushes the interval row below it down by the same 20
                // pixels. The else branch undoes exactly this, so the two branches must stay in
                // step.
                this.Height += 20;
                cbIntervalRestart.Top += 20;
                dtpoInterval.Top += 20;
                lblInterval.Top += 20;
            }
            else
            {
               
                lblTiming.Visible = false;
                dtpoTiming.Visible = false;
                this.Height -= 20;
                cbIntervalRestart.Top -= 20;
                dtpoInterval.Top -= 20;
                lblInterval.Top -= 20;
            }
        }

        private void cbIntervalRestart_CheckedChanged(object sender, EventArgs e)
        {
            if (cbIntervalRestart.Checked)
            {
                dtpoInterval.Visible = true;
                lblInterval.Visible = true;
                // Only the form grows here, since only the buttons sit below the interval row, and
                // SizeChanged moves them.
                this.Height += 20;
            }
            else
            {
                lblInterval.Visible = false;
                dtpoInterval.Visible = false;
                this.Height -= 20;
            }
        }

        private void restartSet_SizeChanged(object sender, EventArgs e)
        {
            // The buttons stay 70 pixels above the form's outer bottom edge, so each 20-pixel
            // growth moves them down 20.
            okBut.Top = this.Height - 70;
            cancelBut.Top = this.Height - 70;
        }



        /// <summary>
        /// The button's DialogResult is OK, so the dialog closes after this handler, and the public
        /// fields carry the result out.
        /// </summary>
        private void okBut_Click(object sender, EventArgs e)
        {
            if (cbRestartAfterBreakdown.Checked)
            {
                breakdownRestart = 1;
            }
            else
            {
                breakdownRestart = 0;
            }
            if (cbIntervalRestart.Checked)
            {
                // Only the time of day is read; the date part of the picker is ignored. Example:
                // 01:30:15 gives 3600 + 1800 + 15 = 5415 seconds.
                // Zero means "off" to the caller, so an interval of 00:00:00 leaves the option off.
                intervalRestart = (uint)(dtpoInterval.Value.Hour * 3600 + dtpoInterval.Value.Minute * 60 + dtpoInterval.Value.Second);
            }
            else
            {
                intervalRestart = 0;
            }
            if (cbTimingRestart.Checked)
            {
                // Seconds since midnight for the daily restart; 00:00:00 is bumped to 1 below, as
                // zero means "off" to the caller.
                timingRestart = (uint)(dtpoTiming.Value.Hour * 3600 + dtpoTiming.Value.Minute * 60 + dtpoTiming.Value.Second);
                if (timingRestart == 0)
                {
                    timingRestart = 1;
                }
            }
            else
            {
                timingRestart = 0;
            }
        }

        private void dtpoTiming_VisibleChanged(object sender, EventArgs e)
        {
            // Stored seconds are split back into a time of day. For example, 5415 gives 1 hour, 30
            // minutes and 15 seconds, so the picker shows 01:30:15. The date is arbitrary because
            // only the time is read back.
            dtpoTiming.Value = new DateTime(2012, 01, 01, (int)timingRestart / 3600 % 60, (int)timingRestart / 60 % 60, (int)timingRestart % 60);
        }

        private void dtpoInterval_VisibleChanged(object sender, EventArgs e)
        {
            // This uses the same split as the daily picker, so the picker shows the interval
            // stored in the field rather than any unsaved edit.
            dtpoInterval.Value = new DateTime(2012, 01, 01, (int)intervalRestart / 3600 % 60, (int)intervalRestart / 60 % 60, (int)intervalRestart % 60);
        }

        private void restartSet_Shown(object sender, EventArgs e)
        {
            // Setting Checked raises CheckedChanged, so a saved value both ticks the box and lays
            // out its row. The interval row may be shifted afterwards by the daily handler; this
            // works in either order because the shifts are relative.
            if (intervalRestart != 0)
            {
                this.cbIntervalRestart.Checked = true;
            }
            if (timingRestart != 0)
            {
                this.cbTimingRestart.Checked = true;
            }
            if (breakdownRestart != 0)
            {
                this.cbRestartAfterBreakdown.Checked = true;
            }
        }
    }
}
