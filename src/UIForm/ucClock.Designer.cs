namespace elvelia.UIForm
{
    partial class ucClock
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
            this.cboMinShap = new System.Windows.Forms.ComboBox();
            this.lblMinuteBKC = new System.Windows.Forms.Label();
            this.cboHourShap = new System.Windows.Forms.ComboBox();
            this.lblHourBKC = new System.Windows.Forms.Label();
            this.cboClockShap = new System.Windows.Forms.ComboBox();
            this.lblShape = new System.Windows.Forms.Label();
            this.clockGroupBox = new System.Windows.Forms.GroupBox();
            this.lblLSpace = new System.Windows.Forms.Label();
            this.cboSpace = new System.Windows.Forms.ComboBox();
            this.cboMD = new System.Windows.Forms.ComboBox();
            this.txtWord = new System.Windows.Forms.TextBox();
            this.lblWord = new System.Windows.Forms.Label();
            this.chbWeek = new System.Windows.Forms.CheckBox();
            this.chbDate = new System.Windows.Forms.CheckBox();
            this.lblBKC = new System.Windows.Forms.Label();
            this.grpPoint = new System.Windows.Forms.GroupBox();
            this.lblHour = new System.Windows.Forms.Label();
            this.lblMinute = new System.Windows.Forms.Label();
            this.grpHandle = new System.Windows.Forms.GroupBox();
            this.lblSecondBKC = new System.Windows.Forms.Label();
            this.cdg = new System.Windows.Forms.ColorDialog();
            this.nupdLSpace = new elvelia.CControl.ccNumTxt();
            this.fbtnWordFont = new elvelia.CControl.flatButton();
            this.fbtnDateFont = new elvelia.CControl.flatButton();
            this.dialminutesizenum = new elvelia.CControl.ccNumTxt();
            this.dialhoursizenum = new elvelia.CControl.ccNumTxt();
            this.btnMinDotColor = new elvelia.CControl.flatButton();
            this.btnHourDotColor = new elvelia.CControl.flatButton();
            this.btnSecHandColor = new elvelia.CControl.flatButton();
            this.btnMinHandColor = new elvelia.CControl.flatButton();
            this.btnHourHandColor = new elvelia.CControl.flatButton();
            this.btnBackColor = new elvelia.CControl.flatButton();
            this.logDataSet1 = new elvelia.PopForm.LogDataSet();
            this.clockGroupBox.SuspendLayout();
            this.grpPoint.SuspendLayout();
            this.grpHandle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logDataSet1)).BeginInit();
            this.SuspendLayout();
            // 
            // cboMinShap
            // 
            this.cboMinShap.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMinShap.DropDownWidth = 200;
            this.cboMinShap.Location = new System.Drawing.Point(110, 44);
            this.cboMinShap.Name = "cboMinShap";
            this.cboMinShap.Size = new System.Drawing.Size(102, 22);
            this.cboMinShap.TabIndex = 10;
            this.cboMinShap.SelectedIndexChanged += new System.EventHandler(this.dialminutestylesel_SelectedIndexChanged);
            // 
            // lblMinuteBKC
            // 
            this.lblMinuteBKC.AutoSize = true;
            this.lblMinuteBKC.BackColor = System.Drawing.Color.Transparent;
            this.lblMinuteBKC.Location = new System.Drawing.Point(95, 20);
            this.lblMinuteBKC.Name = "lblMinuteBKC";
            this.lblMinuteBKC.Size = new System.Drawing.Size(45, 14);
            this.lblMinuteBKC.TabIndex = 0;
            this.lblMinuteBKC.Text = "minute";
            this.lblMinuteBKC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cboHourShap
            // 
            this.cboHourShap.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboHourShap.DropDownWidth = 200;
            this.cboHourShap.FormattingEnabled = true;
            this.cboHourShap.Location = new System.Drawing.Point(110, 17);
            this.cboHourShap.Name = "cboHourShap";
            this.cboHourShap.Size = new System.Drawing.Size(102, 22);
            this.cboHourShap.TabIndex = 7;
            this.cboHourShap.SelectedIndexChanged += new System.EventHandler(this.dialhourstylesel_SelectedIndexChanged);
            // 
            // lblHourBKC
            // 
            this.lblHourBKC.AutoSize = true;
            this.lblHourBKC.BackColor = System.Drawing.Color.Transparent;
            this.lblHourBKC.Location = new System.Drawing.Point(6, 20);
            this.lblHourBKC.Name = "lblHourBKC";
            this.lblHourBKC.Size = new System.Drawing.Size(36, 14);
            this.lblHourBKC.TabIndex = 0;
            this.lblHourBKC.Text = "hour ";
            this.lblHourBKC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cboClockShap
            // 
            this.cboClockShap.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboClockShap.DropDownWidth = 200;
            this.cboClockShap.Location = new System.Drawing.Point(65, 15);
            this.cboClockShap.Name = "cboClockShap";
            this.cboClockShap.Size = new System.Drawing.Size(117, 22);
            this.cboClockShap.TabIndex = 1;
            this.cboClockShap.SelectedIndexChanged += new System.EventHandler(this.dialstylesel_SelectedIndexChanged);
            // 
            // lblShape
            // 
            this.lblShape.AutoSize = true;
            this.lblShape.BackColor = System.Drawing.Color.Transparent;
            this.lblShape.Location = new System.Drawing.Point(10, 19);
            this.lblShape.Name = "lblShape";
            this.lblShape.Size = new System.Drawing.Size(39, 14);
            this.lblShape.TabIndex = 0;
            this.lblShape.Text = "shape";
            this.lblShape.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // clockGroupBox
            // 
            this.clockGroupBox.Controls.Add(this.nupdLSpace);
            this.clockGroupBox.Controls.Add(this.lblLSpace);
            this.clockGroupBox.Controls.Add(this.cboSpace);
            this.clockGroupBox.Controls.Add(this.cboMD);
            this.clockGroupBox.Controls.Add(this.fbtnWordFont);
            this.clockGroupBox.Controls.Add(this.fbtnDateFont);
            this.clockGroupBox.Controls.Add(this.txtWord);
            this.clockGroupBox.Controls.Add(this.lblWord);
            this.clockGroupBox.Controls.Add(this.chbWeek);
            this.clockGroupBox.Controls.Add(this.chbDate);
            this.clockGroupBox.Controls.Add(this.lblBKC);
            this.clockGroupBox.Controls.Add(this.grpPoint);
            this.clockGroupBox.Controls.Add(this.grpHandle);
            this.clockGroupBox.Controls.Add(this.cboClockShap);
            this.clockGroupBox.Controls.Add(this.btnBackColor);
            this.clockGroupBox.Controls.Add(this.lblShape);
            this.clockGroupBox.Location = new System.Drawing.Point(2, 0);
            this.clockGroupBox.Name = "clockGroupBox";
            this.clockGroupBox.Size = new System.Drawing.Size(292, 242);
            this.clockGroupBox.TabIndex = 0;
            this.clockGroupBox.TabStop = false;
            // 
            // lblLSpace
            // 
            this.lblLSpace.AutoSize = true;
            this.lblLSpace.BackColor = System.Drawing.Color.Transparent;
            this.lblLSpace.Location = new System.Drawing.Point(120, 219);
            this.lblLSpace.Name = "lblLSpace";
            this.lblLSpace.Size = new System.Drawing.Size(60, 14);
            this.lblLSpace.TabIndex = 16;
            this.lblLSpace.Text = "line space";
            this.lblLSpace.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cboSpace
            // 
            this.cboSpace.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSpace.FormattingEnabled = true;
            this.cboSpace.Items.AddRange(new object[] {
            "-",
            "/",
            " ",
            "text"});
            this.cboSpace.Location = new System.Drawing.Point(207, 190);
            this.cboSpace.Name = "cboSpace";
            this.cboSpace.Size = new System.Drawing.Size(45, 22);
            this.cboSpace.TabIndex = 8;
            this.cboSpace.SelectedIndexChanged += new System.EventHandler(this.cboSpace_SelectedIndexChanged);
            // 
            // cboMD
            // 
            this.cboMD.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMD.FormattingEnabled = true;
            this.cboMD.Location = new System.Drawing.Point(117, 190);
            this.cboMD.Name = "cboMD";
            this.cboMD.Size = new System.Drawing.Size(87, 22);
            this.cboMD.TabIndex = 7;
            this.cboMD.SelectedIndexChanged += new System.EventHandler(this.cboMD_SelectedIndexChanged);
            // 
            // txtWord
            // 
            this.txtWord.Location = new System.Drawing.Point(116, 161);
            this.txtWord.Name = "txtWord";
            this.txtWord.Size = new System.Drawing.Size(136, 22);
            this.txtWord.TabIndex = 5;
            this.txtWord.TextChanged += new System.EventHandler(this.txtWord_TextChanged);
            // 
            // lblWord
            // 
            this.lblWord.AutoSize = true;
            this.lblWord.Location = new System.Drawing.Point(13, 165);
            this.lblWord.Name = "lblWord";
            this.lblWord.Size = new System.Drawing.Size(35, 14);
            this.lblWord.TabIndex = 4;
            this.lblWord.Text = "word";
            // 
            // chbWeek
            // 
            this.chbWeek.AutoSize = true;
            this.chbWeek.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chbWeek.Location = new System.Drawing.Point(16, 216);
            this.chbWeek.Name = "chbWeek";
            this.chbWeek.Size = new System.Drawing.Size(53, 18);
            this.chbWeek.TabIndex = 3;
            this.chbWeek.Text = "week";
            this.chbWeek.UseVisualStyleBackColor = true;
            this.chbWeek.CheckedChanged += new System.EventHandler(this.chbWeek_CheckedChanged);
            // 
            // chbDate
            // 
            this.chbDate.AutoSize = true;
            this.chbDate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chbDate.Location = new System.Drawing.Point(16, 189);
            this.chbDate.Name = "chbDate";
            this.chbDate.Size = new System.Drawing.Size(48, 18);
            this.chbDate.TabIndex = 3;
            this.chbDate.Text = "date";
            this.chbDate.UseVisualStyleBackColor = true;
            this.chbDate.CheckedChanged += new System.EventHandler(this.chbDate_CheckedChanged);
            // 
            // lblBKC
            // 
            this.lblBKC.AutoSize = true;
            this.lblBKC.BackColor = System.Drawing.Color.Transparent;
            this.lblBKC.Location = new System.Drawing.Point(187, 19);
            this.lblBKC.Name = "lblBKC";
            this.lblBKC.Size = new System.Drawing.Size(58, 14);
            this.lblBKC.TabIndex = 0;
            this.lblBKC.Text = "backcolor";
            this.lblBKC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // grpPoint
            // 
            this.grpPoint.Controls.Add(this.dialminutesizenum);
            this.grpPoint.Controls.Add(this.dialhoursizenum);
            this.grpPoint.Controls.Add(this.btnMinDotColor);
            this.grpPoint.Controls.Add(this.lblHour);
            this.grpPoint.Controls.Add(this.cboMinShap);
            this.grpPoint.Controls.Add(this.btnHourDotColor);
            this.grpPoint.Controls.Add(this.cboHourShap);
            this.grpPoint.Controls.Add(this.lblMinute);
            this.grpPoint.Location = new System.Drawing.Point(6, 86);
            this.grpPoint.Name = "grpPoint";
            this.grpPoint.Size = new System.Drawing.Size(284, 72);
            this.grpPoint.TabIndex = 0;
            this.grpPoint.TabStop = false;
            this.grpPoint.Text = "point";
            // 
            // lblHour
            // 
            this.lblHour.AutoSize = true;
            this.lblHour.BackColor = System.Drawing.Color.Transparent;
            this.lblHour.Location = new System.Drawing.Point(7, 18);
            this.lblHour.Name = "lblHour";
            this.lblHour.Size = new System.Drawing.Size(36, 14);
            this.lblHour.TabIndex = 0;
            this.lblHour.Text = "hour:";
            this.lblHour.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblMinute
            // 
            this.lblMinute.AutoSize = true;
            this.lblMinute.BackColor = System.Drawing.Color.Transparent;
            this.lblMinute.Location = new System.Drawing.Point(7, 48);
            this.lblMinute.Name = "lblMinute";
            this.lblMinute.Size = new System.Drawing.Size(49, 14);
            this.lblMinute.TabIndex = 0;
            this.lblMinute.Text = "minute:";
            this.lblMinute.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // grpHandle
            // 
            this.grpHandle.Controls.Add(this.lblSecondBKC);
            this.grpHandle.Controls.Add(this.btnSecHandColor);
            this.grpHandle.Controls.Add(this.btnMinHandColor);
            this.grpHandle.Controls.Add(this.btnHourHandColor);
            this.grpHandle.Controls.Add(this.lblMinuteBKC);
            this.grpHandle.Controls.Add(this.lblHourBKC);
            this.grpHandle.Location = new System.Drawing.Point(6, 42);
            this.grpHandle.Name = "grpHandle";
            this.grpHandle.Size = new System.Drawing.Size(284, 43);
            this.grpHandle.TabIndex = 0;
            this.grpHandle.TabStop = false;
            this.grpHandle.Text = "handle";
            // 
            // lblSecondBKC
            // 
            this.lblSecondBKC.AutoSize = true;
            this.lblSecondBKC.BackColor = System.Drawing.Color.Transparent;
            this.lblSecondBKC.Location = new System.Drawing.Point(180, 20);
            this.lblSecondBKC.Name = "lblSecondBKC";
            this.lblSecondBKC.Size = new System.Drawing.Size(46, 14);
            this.lblSecondBKC.TabIndex = 0;
            this.lblSecondBKC.Text = "second";
            this.lblSecondBKC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nupdLSpace
            // 
            this.nupdLSpace.bNegSign = true;
            this.nupdLSpace.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nupdLSpace.Font = new System.Drawing.Font("Tahoma", 8F);
            this.nupdLSpace.iMax = 255;
            this.nupdLSpace.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.nupdLSpace.iMin = -100;
            this.nupdLSpace.Location = new System.Drawing.Point(209, 217);
            this.nupdLSpace.MaximumSize = new System.Drawing.Size(150, 20);
            this.nupdLSpace.MaxLength = 3;
            this.nupdLSpace.MinimumSize = new System.Drawing.Size(25, 17);
            this.nupdLSpace.Name = "nupdLSpace";
            this.nupdLSpace.ShortcutsEnabled = false;
            this.nupdLSpace.Size = new System.Drawing.Size(30, 20);
            this.nupdLSpace.TabIndex = 17;
            this.nupdLSpace.Text = "0";
            this.nupdLSpace.WordWrap = false;
            this.nupdLSpace.TextChanged += new System.EventHandler(this.nupdLSpace_TextChanged);
            // 
            // fbtnWordFont
            // 
            this.fbtnWordFont.BackColor = System.Drawing.Color.Transparent;
            this.fbtnWordFont.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.fbtnWordFont.bVisText = false;
            this.fbtnWordFont.Font = new System.Drawing.Font("Tahoma", 8F);
            this.fbtnWordFont.Location = new System.Drawing.Point(261, 161);
            this.fbtnWordFont.Name = "fbtnWordFont";
            this.fbtnWordFont.Size = new System.Drawing.Size(20, 18);
            this.fbtnWordFont.TabIndex = 6;
            this.fbtnWordFont.Click += new System.EventHandler(this.fbtnWordFont_Click);
            // 
            // fbtnDateFont
            // 
            this.fbtnDateFont.BackColor = System.Drawing.Color.Transparent;
            this.fbtnDateFont.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.fbtnDateFont.bVisText = false;
            this.fbtnDateFont.Font = new System.Drawing.Font("Tahoma", 8F);
            this.fbtnDateFont.Location = new System.Drawing.Point(261, 190);
            this.fbtnDateFont.Name = "fbtnDateFont";
            this.fbtnDateFont.Size = new System.Drawing.Size(20, 18);
            this.fbtnDateFont.TabIndex = 6;
            this.fbtnDateFont.Click += new System.EventHandler(this.fbtnDateFont_Click);
            // 
            // dialminutesizenum
            // 
            this.dialminutesizenum.bNegSign = false;
            this.dialminutesizenum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dialminutesizenum.Font = new System.Drawing.Font("Tahoma", 8.5F);
            this.dialminutesizenum.iMax = 16;
            this.dialminutesizenum.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.dialminutesizenum.iMin = 0;
            this.dialminutesizenum.Location = new System.Drawing.Point(243, 44);
            this.dialminutesizenum.MaximumSize = new System.Drawing.Size(150, 20);
            this.dialminutesizenum.MaxLength = 2;
            this.dialminutesizenum.MinimumSize = new System.Drawing.Size(25, 17);
            this.dialminutesizenum.Name = "dialminutesizenum";
            this.dialminutesizenum.ShortcutsEnabled = false;
            this.dialminutesizenum.Size = new System.Drawing.Size(33, 21);
            this.dialminutesizenum.TabIndex = 11;
            this.dialminutesizenum.Text = "0";
            this.dialminutesizenum.WordWrap = false;
            this.dialminutesizenum.textModifyEvent += new elvelia.CControl.ccNumTxt.TextModifyEvent(this.dialminutesizenum_textModifyEvent);
            // 
            // dialhoursizenum
            // 
            this.dialhoursizenum.bNegSign = false;
            this.dialhoursizenum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dialhoursizenum.Font = new System.Drawing.Font("Tahoma", 8.5F);
            this.dialhoursizenum.iMax = 16;
            this.dialhoursizenum.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.dialhoursizenum.iMin = 0;
            this.dialhoursizenum.Location = new System.Drawing.Point(243, 17);
            this.dialhoursizenum.MaximumSize = new System.Drawing.Size(150, 20);
            this.dialhoursizenum.MaxLength = 2;
            this.dialhoursizenum.MinimumSize = new System.Drawing.Size(25, 17);
            this.dialhoursizenum.Name = "dialhoursizenum";
            this.dialhoursizenum.ShortcutsEnabled = false;
            this.dialhoursizenum.Size = new System.Drawing.Size(33, 21);
            this.dialhoursizenum.TabIndex = 8;
            this.dialhoursizenum.Text = "0";
            this.dialhoursizenum.WordWrap = false;
            this.dialhoursizenum.textModifyEvent += new elvelia.CControl.ccNumTxt.TextModifyEvent(this.dialhoursizenum_textModifyEvent);
            // 
            // btnMinDotColor
            // 
            this.btnMinDotColor.BackColor = System.Drawing.Color.Green;
            this.btnMinDotColor.bVisText = false;
            this.btnMinDotColor.Font = new System.Drawing.Font("Tahoma", 8F);
            this.btnMinDotColor.Location = new System.Drawing.Point(58, 46);
            this.btnMinDotColor.Name = "btnMinDotColor";
            this.btnMinDotColor.Size = new System.Drawing.Size(33, 20);
            this.btnMinDotColor.TabIndex = 9;
            this.btnMinDotColor.Click += new System.EventHandler(this.dialminutecolorsel_Click);
            // 
            // btnHourDotColor
            // 
            this.btnHourDotColor.BackColor = System.Drawing.Color.Blue;
            this.btnHourDotColor.bVisText = false;
            this.btnHourDotColor.Font = new System.Drawing.Font("Tahoma", 8F);
            this.btnHourDotColor.Location = new System.Drawing.Point(58, 17);
            this.btnHourDotColor.Name = "btnHourDotColor";
            this.btnHourDotColor.Size = new System.Drawing.Size(33, 20);
            this.btnHourDotColor.TabIndex = 6;
            this.btnHourDotColor.Click += new System.EventHandler(this.dialhourcolorsel_Click);
            // 
            // btnSecHandColor
            // 
            this.btnSecHandColor.BackColor = System.Drawing.Color.Yellow;
            this.btnSecHandColor.bVisText = false;
            this.btnSecHandColor.Font = new System.Drawing.Font("Tahoma", 8F);
            this.btnSecHandColor.Location = new System.Drawing.Point(243, 17);
            this.btnSecHandColor.Name = "btnSecHandColor";
            this.btnSecHandColor.Size = new System.Drawing.Size(33, 20);
            this.btnSecHandColor.TabIndex = 5;
            this.btnSecHandColor.Click += new System.EventHandler(this.secondhandcolorsel_Click);
            // 
            // btnMinHandColor
            // 
            this.btnMinHandColor.BackColor = System.Drawing.Color.Fuchsia;
            this.btnMinHandColor.bVisText = false;
            this.btnMinHandColor.Font = new System.Drawing.Font("Tahoma", 8F);
            this.btnMinHandColor.Location = new System.Drawing.Point(144, 17);
            this.btnMinHandColor.Name = "btnMinHandColor";
            this.btnMinHandColor.Size = new System.Drawing.Size(33, 20);
            this.btnMinHandColor.TabIndex = 4;
            this.btnMinHandColor.Click += new System.EventHandler(this.minutehandcolorsel_Click);
            // 
            // btnHourHandColor
            // 
            this.btnHourHandColor.BackColor = System.Drawing.Color.Red;
            this.btnHourHandColor.bVisText = false;
            this.btnHourHandColor.Font = new System.Drawing.Font("Tahoma", 8F);
            this.btnHourHandColor.Location = new System.Drawing.Point(57, 17);
            this.btnHourHandColor.Name = "btnHourHandColor";
            this.btnHourHandColor.Size = new System.Drawing.Size(33, 20);
            this.btnHourHandColor.TabIndex = 3;
            this.btnHourHandColor.Click += new System.EventHandler(this.hourhandcolorsel_Click);
            // 
            // btnBackColor
            // 
            this.btnBackColor.BackColor = System.Drawing.Color.Black;
            this.btnBackColor.bVisText = false;
            this.btnBackColor.Font = new System.Drawing.Font("Tahoma", 8F);
            this.btnBackColor.Location = new System.Drawing.Point(251, 16);
            this.btnBackColor.Name = "btnBackColor";
            this.btnBackColor.Size = new System.Drawing.Size(33, 20);
            this.btnBackColor.TabIndex = 2;
            this.btnBackColor.Click += new System.EventHandler(this.dialcolorsel_Click);
            // 
            // logDataSet1
            // 
            this.logDataSet1.DataSetName = "LogDataSet";
            this.logDataSet1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // ucClock
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(222, 244, 243);
            this.Controls.Add(this.clockGroupBox);
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.Name = "ucClock";
            this.Size = new System.Drawing.Size(298, 245);
            this.clockGroupBox.ResumeLayout(false);
            this.clockGroupBox.PerformLayout();
            this.grpPoint.ResumeLayout(false);
            this.grpPoint.PerformLayout();
            this.grpHandle.ResumeLayout(false);
            this.grpHandle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logDataSet1)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ComboBox cboMinShap;
        private System.Windows.Forms.Label lblMinuteBKC;
        private System.Windows.Forms.ComboBox cboHourShap;
        private System.Windows.Forms.Label lblHourBKC;
        private System.Windows.Forms.ComboBox cboClockShap;
        private System.Windows.Forms.Label lblShape;
        private System.Windows.Forms.GroupBox clockGroupBox;
        private elvelia.CControl.flatButton btnBackColor;
        private elvelia.CControl.flatButton btnHourDotColor;
        private elvelia.CControl.flatButton btnHourHandColor;
        private elvelia.CControl.flatButton btnMinDotColor;
        private elvelia.CControl.flatButton btnMinHandColor;
        private elvelia.CControl.flatButton btnSecHandColor;
        private System.Windows.Forms.GroupBox grpHandle;
        private System.Windows.Forms.GroupBox grpPoint;
        private System.Windows.Forms.Label lblMinute;
        private System.Windows.Forms.Label lblHour;
        private System.Windows.Forms.Label lblSecondBKC;
        private System.Windows.Forms.Label lblBKC;
        private elvelia.CControl.ccNumTxt dialhoursizenum;
        private elvelia.CControl.ccNumTxt dialminutesizenum;
        private System.Windows.Forms.CheckBox chbDate;
        private System.Windows.Forms.CheckBox chbWeek;
        private System.Windows.Forms.Label lblWord;
        private System.Windows.Forms.TextBox txtWord;
        private elvelia.CControl.flatButton fbtnDateFont;
        private elvelia.CControl.flatButton fbtnWordFont;
        private System.Windows.Forms.ColorDialog cdg;
        private System.Windows.Forms.ComboBox cboMD;
        private System.Windows.Forms.ComboBox cboSpace;
        private elvelia.CControl.ccNumTxt nupdLSpace;
        private System.Windows.Forms.Label lblLSpace;
        private elvelia.PopForm.LogDataSet logDataSet1;
    }
}
