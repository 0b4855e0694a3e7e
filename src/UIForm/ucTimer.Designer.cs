namespace elvelia.UIForm
{
    partial class ucTimer
    {
        private System.ComponentModel.IContainer components = null;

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
            this.txtWord = new System.Windows.Forms.TextBox();
            this.chbDay = new System.Windows.Forms.CheckBox();
            this.chbHour = new System.Windows.Forms.CheckBox();
            this.chbMinute = new System.Windows.Forms.CheckBox();
            this.chbSecond = new System.Windows.Forms.CheckBox();
            this.chbCustom = new System.Windows.Forms.CheckBox();
            this.lblTips = new System.Windows.Forms.Label();
            this.grpTimer = new System.Windows.Forms.GroupBox();
            this.rbtnCountdown = new System.Windows.Forms.RadioButton();
            this.rbtnTimer = new System.Windows.Forms.RadioButton();
            this.dtDate = new System.Windows.Forms.DateTimePicker();
            this.labTimerStamp = new System.Windows.Forms.Label();
            this.panTxt = new System.Windows.Forms.Panel();
            this.panSelect = new System.Windows.Forms.Panel();
            this.grpTimer.SuspendLayout();
            this.panTxt.SuspendLayout();
            this.panSelect.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtWord
            // 
            this.txtWord.BackColor = System.Drawing.Color.Gray;
            this.txtWord.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtWord.Font = new System.Drawing.Font("Tahoma", 9F);
            this.txtWord.ForeColor = System.Drawing.Color.White;
            this.txtWord.Location = new System.Drawing.Point(3, 3);
            this.txtWord.Multiline = true;
            this.txtWord.Name = "txtWord";
            this.txtWord.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtWord.Size = new System.Drawing.Size(250, 46);
            this.txtWord.TabIndex = 9;
            this.txtWord.TextChanged += new System.EventHandler(this.txtWord_TextChanged);
            // 
            // chbDay
            // 
            this.chbDay.AutoSize = true;
            this.chbDay.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chbDay.Location = new System.Drawing.Point(2, 4);
            this.chbDay.Name = "chbDay";
            this.chbDay.Size = new System.Drawing.Size(48, 18);
            this.chbDay.TabIndex = 5;
            this.chbDay.Tag = "day";
            this.chbDay.Text = "days";
            this.chbDay.UseVisualStyleBackColor = true;
            this.chbDay.CheckedChanged += new System.EventHandler(this.chbVal_CheckedChanged);
            // 
            // chbHour
            // 
            this.chbHour.AutoSize = true;
            this.chbHour.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chbHour.Location = new System.Drawing.Point(64, 4);
            this.chbHour.Name = "chbHour";
            this.chbHour.Size = new System.Drawing.Size(49, 18);
            this.chbHour.TabIndex = 6;
            this.chbHour.Tag = "hour";
            this.chbHour.Text = "hour";
            this.chbHour.UseVisualStyleBackColor = true;
            this.chbHour.CheckedChanged += new System.EventHandler(this.chbVal_CheckedChanged);
            // 
            // chbMinute
            // 
            this.chbMinute.AutoSize = true;
            this.chbMinute.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chbMinute.Location = new System.Drawing.Point(128, 4);
            this.chbMinute.Name = "chbMinute";
            this.chbMinute.Size = new System.Drawing.Size(62, 18);
            this.chbMinute.TabIndex = 7;
            this.chbMinute.Tag = "minute";
            this.chbMinute.Text = "minute";
            this.chbMinute.UseVisualStyleBackColor = true;
            this.chbMinute.CheckedChanged += new System.EventHandler(this.chbVal_CheckedChanged);
            // 
            // chbSecond
            // 
            this.chbSecond.AutoSize = true;
            this.chbSecond.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chbSecond.Location = new System.Drawing.Point(200, 4);
            this.chbSecond.Name = "chbSecond";
            this.chbSecond.Size = new System.Drawing.Size(63, 18);
            this.chbSecond.TabIndex = 8;
            this.chbSecond.Tag = "second";
            this.chbSecond.Text = "second";
            this.chbSecond.UseVisualStyleBackColor = true;
            this.chbSecond.CheckedChanged += new System.EventHandler(this.chbVal_CheckedChanged);
            // 
            // chbCustom
            // 
            this.chbCustom.AutoSize = true;
            this.chbCustom.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chbCustom.Location = new System.Drawing.Point(10, 63);
            this.chbCustom.Name = "chbCustom";
            this.chbCustom.Size = new System.Drawing.Size(64, 18);
            this.chbCustom.TabIndex = 4;
            this.chbCustom.Tag = "";
            this.chbCustom.Text = "custom";
            this.chbCustom.UseVisualStyleBackColor = true;
            this.chbCustom.CheckedChanged += new System.EventHandler(this.chbCustom_CheckedChanged);
            // 
            // lblTips
            // 
            this.lblTips.AutoSize = true;
            this.lblTips.Location = new System.Drawing.Point(5, 56);
            this.lblTips.Name = "lblTips";
            this.lblTips.Size = new System.Drawing.Size(27, 14);
            this.lblTips.TabIndex = 0;
            this.lblTips.Text = "info";
            // 
            // grpTimer
            // 
            this.grpTimer.Controls.Add(this.rbtnCountdown);
            this.grpTimer.Controls.Add(this.rbtnTimer);
            this.grpTimer.Controls.Add(this.dtDate);
            this.grpTimer.Controls.Add(this.labTimerStamp);
            this.grpTimer.Controls.Add(this.panTxt);
            this.grpTimer.Controls.Add(this.panSelect);
            this.grpTimer.Controls.Add(this.chbCustom);
            this.grpTimer.Location = new System.Drawing.Point(3, 0);
            this.grpTimer.Name = "grpTimer";
            this.grpTimer.Size = new System.Drawing.Size(292, 119);
            this.grpTimer.TabIndex = 0;
            this.grpTimer.TabStop = false;
            // 
            // rbtnCountdown
            // 
            this.rbtnCountdown.AutoSize = true;
            this.rbtnCountdown.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.rbtnCountdown.Location = new System.Drawing.Point(147, 12);
            this.rbtnCountdown.Name = "rbtnCountdown";
            this.rbtnCountdown.Size = new System.Drawing.Size(87, 18);
            this.rbtnCountdown.TabIndex = 2;
            this.rbtnCountdown.Tag = "down";
            this.rbtnCountdown.Text = "countdown";
            this.rbtnCountdown.UseVisualStyleBackColor = true;
            this.rbtnCountdown.CheckedChanged += new System.EventHandler(this.rbtnTimer_CheckedChanged);
            // 
            // rbtnTimer
            // 
            this.rbtnTimer.AutoSize = true;
            this.rbtnTimer.Cursor = System.Windows.Forms.Cursors.Default;
            this.rbtnTimer.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.rbtnTimer.Location = new System.Drawing.Point(9, 12);
            this.rbtnTimer.Name = "rbtnTimer";
            this.rbtnTimer.Size = new System.Drawing.Size(52, 18);
            this.rbtnTimer.TabIndex = 1;
            this.rbtnTimer.Tag = "timer";
            this.rbtnTimer.Text = "timer";
            this.rbtnTimer.UseVisualStyleBackColor = true;
            this.rbtnTimer.CheckedChanged += new System.EventHandler(this.rbtnTimer_CheckedChanged);
            // 
            // dtDate
            // 
            this.dtDate.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.dtDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtDate.Location = new System.Drawing.Point(129, 34);
            this.dtDate.Name = "dtDate";
            this.dtDate.ShowUpDown = true;
            this.dtDate.Size = new System.Drawing.Size(150, 22);
            this.dtDate.TabIndex = 3;
            this.dtDate.ValueChanged += new System.EventHandler(this.timerstampedit_ValueChanged);
            // 
            // labTimerStamp
            // 
            this.labTimerStamp.AutoSize = true;
            this.labTimerStamp.Location = new System.Drawing.Point(8, 37);
            this.labTimerStamp.Name = "labTimerStamp";
            this.labTimerStamp.Size = new System.Drawing.Size(69, 14);
            this.labTimerStamp.TabIndex = 0;
            this.labTimerStamp.Text = "target time";
            // 
            // panTxt
            // 
            this.panTxt.Controls.Add(this.txtWord);
            this.panTxt.Controls.Add(this.lblTips);
            this.panTxt.Location = new System.Drawing.Point(4, 83);
            this.panTxt.Name = "panTxt";
            this.panTxt.Size = new System.Drawing.Size(270, 78);
            this.panTxt.TabIndex = 0;
            this.panTxt.Visible = false;
            // 
            // panSelect
            // 
            this.panSelect.Controls.Add(this.chbSecond);
            this.panSelect.Controls.Add(this.chbDay);
            this.panSelect.Controls.Add(this.chbHour);
            this.panSelect.Controls.Add(this.chbMinute);
            this.panSelect.Location = new System.Drawing.Point(8, 84);
            this.panSelect.Name = "panSelect";
            this.panSelect.Size = new System.Drawing.Size(279, 27);
            this.panSelect.TabIndex = 0;
            // 
            // ucTimer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(222, 244, 243);
            this.Controls.Add(this.grpTimer);
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.Name = "ucTimer";
            this.Size = new System.Drawing.Size(302, 133);
            this.grpTimer.ResumeLayout(false);
            this.grpTimer.PerformLayout();
            this.panTxt.ResumeLayout(false);
            this.panTxt.PerformLayout();
            this.panSelect.ResumeLayout(false);
            this.panSelect.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TextBox txtWord;
        private System.Windows.Forms.CheckBox chbDay;
        private System.Windows.Forms.CheckBox chbHour;
        private System.Windows.Forms.CheckBox chbMinute;
        private System.Windows.Forms.CheckBox chbSecond;
        private System.Windows.Forms.CheckBox chbCustom;
        private System.Windows.Forms.Label lblTips;
        private System.Windows.Forms.GroupBox grpTimer;
        private System.Windows.Forms.Panel panSelect;
        private System.Windows.Forms.Panel panTxt;
        private System.Windows.Forms.RadioButton rbtnCountdown;
        private System.Windows.Forms.RadioButton rbtnTimer;
        private System.Windows.Forms.DateTimePicker dtDate;
        private System.Windows.Forms.Label labTimerStamp;
    }
}
