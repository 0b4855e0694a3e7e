namespace elvelia.UIForm
{
    partial class ucSubtitles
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
            this.components = new System.ComponentModel.Container();
            this.fontGroupBox = new System.Windows.Forms.GroupBox();
            this.cnFontSize = new elvelia.CControl.ccNumTxt();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rtxt = new System.Windows.Forms.RichTextBox();
            this.btnForeColor = new elvelia.CControl.flatButton();
            this.fbtnVRight = new elvelia.CControl.flatButton();
            this.fbtnVMid = new elvelia.CControl.flatButton();
            this.fbtnVLeft = new elvelia.CControl.flatButton();
            this.nupdLSpace = new elvelia.CControl.ccNumTxt();
            this.lblLSpace = new System.Windows.Forms.Label();
            this.fbtnBackColor = new elvelia.CControl.flatButton();
            this.cboFont = new System.Windows.Forms.ComboBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.col = new System.Windows.Forms.ColorDialog();
            this.paintTimer = new System.Windows.Forms.Timer(this.components);
            this.fbtnAppend = new elvelia.CControl.flatButton();
            this.fbtnReplace = new elvelia.CControl.flatButton();
            this.fontGroupBox.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // fontGroupBox
            // 
            this.fontGroupBox.Controls.Add(this.cnFontSize);
            this.fontGroupBox.Controls.Add(this.panel1);
            this.fontGroupBox.Controls.Add(this.btnForeColor);
            this.fontGroupBox.Controls.Add(this.fbtnVRight);
            this.fontGroupBox.Controls.Add(this.fbtnVMid);
            this.fontGroupBox.Controls.Add(this.fbtnVLeft);
            this.fontGroupBox.Controls.Add(this.nupdLSpace);
            this.fontGroupBox.Controls.Add(this.lblLSpace);
            this.fontGroupBox.Controls.Add(this.fbtnBackColor);
            this.fontGroupBox.Controls.Add(this.cboFont);
            this.fontGroupBox.Location = new System.Drawing.Point(3, 0);
            this.fontGroupBox.Name = "fontGroupBox";
            this.fontGroupBox.Size = new System.Drawing.Size(297, 175);
            this.fontGroupBox.TabIndex = 1;
            this.fontGroupBox.TabStop = false;
            // 
            // cnFontSize
            // 
            this.cnFontSize.bNegSign = false;
            this.cnFontSize.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cnFontSize.Font = new System.Drawing.Font("Tahoma", 9F);
            this.cnFontSize.iMax = 0;
            this.cnFontSize.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.cnFontSize.iMin = 0;
            this.cnFontSize.Location = new System.Drawing.Point(148, 14);
            this.cnFontSize.MaximumSize = new System.Drawing.Size(150, 20);
            this.cnFontSize.MaxLength = 5;
            this.cnFontSize.MinimumSize = new System.Drawing.Size(25, 17);
            this.cnFontSize.Name = "cnFontSize";
            this.cnFontSize.ShortcutsEnabled = false;
            this.cnFontSize.Size = new System.Drawing.Size(40, 22);
            this.cnFontSize.TabIndex = 19;
            this.cnFontSize.Tag = "time";
            this.cnFontSize.Text = "0";
            this.cnFontSize.WordWrap = false;
            this.cnFontSize.TextChanged += new System.EventHandler(this.cnTxtTime_TextChanged);
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.rtxt);
            this.panel1.Location = new System.Drawing.Point(6, 68);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(285, 105);
            this.panel1.TabIndex = 10;
            // 
            // rtxt
            // 
            this.rtxt.BackColor = System.Drawing.Color.Black;
            this.rtxt.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtxt.DetectUrls = false;
            this.rtxt.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtxt.ForeColor = System.Drawing.Color.Red;
            this.rtxt.HideSelection = false;
            this.rtxt.Location = new System.Drawing.Point(0, 0);
            this.rtxt.Margin = new System.Windows.Forms.Padding(0);
            this.rtxt.Name = "rtxt";
            this.rtxt.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedBoth;
            this.rtxt.Size = new System.Drawing.Size(285, 105);
            this.rtxt.TabIndex = 19;
            this.rtxt.Text = "";
            this.rtxt.WordWrap = false;
            this.rtxt.MouseUp += new System.Windows.Forms.MouseEventHandler(this.rtxt_MouseUp);
            this.rtxt.SelectionChanged += new System.EventHandler(this.rtxt_SelectionChanged);
            this.rtxt.Leave += new System.EventHandler(this.rtxt_Leave);
            this.rtxt.KeyUp += new System.Windows.Forms.KeyEventHandler(this.rtxt_KeyUp);
            this.rtxt.TextChanged += new System.EventHandler(this.rtxt_TextChanged);
            this.rtxt.ContentsResized += new System.Windows.Forms.ContentsResizedEventHandler(this.rtxt_ContentsResized);
            // 
            // btnForeColor
            // 
            this.btnForeColor.BackColor = System.Drawing.Color.Red;
            this.btnForeColor.bVisText = false;
            this.btnForeColor.Font = new System.Drawing.Font("Tahoma", 8F);
            this.btnForeColor.Location = new System.Drawing.Point(209, 14);
            this.btnForeColor.Name = "btnForeColor";
            this.btnForeColor.Size = new System.Drawing.Size(35, 21);
            this.btnForeColor.TabIndex = 3;
            this.btnForeColor.Click += new System.EventHandler(this.btnForeColor_Click);
            // 
            // fbtnVRight
            // 
            this.fbtnVRight.BackColor = System.Drawing.Color.Transparent;
            this.fbtnVRight.bVisText = false;
            this.fbtnVRight.Font = new System.Drawing.Font("Tahoma", 8F);
            this.fbtnVRight.Location = new System.Drawing.Point(85, 42);
            this.fbtnVRight.Name = "fbtnVRight";
            this.fbtnVRight.Size = new System.Drawing.Size(21, 23);
            this.fbtnVRight.TabIndex = 16;
            this.fbtnVRight.Tag = "vr";
            this.fbtnVRight.Click += new System.EventHandler(this.fbtnVRight_Click);
            // 
            // fbtnVMid
            // 
            this.fbtnVMid.BackColor = System.Drawing.Color.Transparent;
            this.fbtnVMid.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.fbtnVMid.bVisText = false;
            this.fbtnVMid.Font = new System.Drawing.Font("Tahoma", 8F);
            this.fbtnVMid.Location = new System.Drawing.Point(49, 42);
            this.fbtnVMid.Name = "fbtnVMid";
            this.fbtnVMid.Size = new System.Drawing.Size(21, 23);
            this.fbtnVMid.TabIndex = 16;
            this.fbtnVMid.Tag = "vm";
            this.fbtnVMid.Click += new System.EventHandler(this.fbtnVMid_Click);
            // 
            // fbtnVLeft
            // 
            this.fbtnVLeft.BackColor = System.Drawing.Color.Transparent;
            this.fbtnVLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.fbtnVLeft.bVisText = false;
            this.fbtnVLeft.Font = new System.Drawing.Font("Tahoma", 8F);
            this.fbtnVLeft.Location = new System.Drawing.Point(13, 42);
            this.fbtnVLeft.Name = "fbtnVLeft";
            this.fbtnVLeft.Size = new System.Drawing.Size(21, 23);
            this.fbtnVLeft.TabIndex = 16;
            this.fbtnVLeft.Tag = "vl";
            this.fbtnVLeft.Click += new System.EventHandler(this.fbtnVLeft_Click);
            // 
            // nupdLSpace
            // 
            this.nupdLSpace.bNegSign = true;
            this.nupdLSpace.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nupdLSpace.Font = new System.Drawing.Font("Tahoma", 8F);
            this.nupdLSpace.iMax = 1000;
            this.nupdLSpace.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.nupdLSpace.iMin = 0;
            this.nupdLSpace.Location = new System.Drawing.Point(253, 43);
            this.nupdLSpace.MaximumSize = new System.Drawing.Size(175, 20);
            this.nupdLSpace.MaxLength = 3;
            this.nupdLSpace.MinimumSize = new System.Drawing.Size(29, 17);
            this.nupdLSpace.Name = "nupdLSpace";
            this.nupdLSpace.ShortcutsEnabled = false;
            this.nupdLSpace.Size = new System.Drawing.Size(35, 20);
            this.nupdLSpace.TabIndex = 15;
            this.nupdLSpace.Text = "5";
            this.nupdLSpace.WordWrap = false;
            this.nupdLSpace.textModifyEvent += new elvelia.CControl.ccNumTxt.TextModifyEvent(this.nupdLSpace_textModifyEvent);
            // 
            // lblLSpace
            // 
            this.lblLSpace.AutoSize = true;
            this.lblLSpace.BackColor = System.Drawing.Color.Transparent;
            this.lblLSpace.Location = new System.Drawing.Point(145, 44);
            this.lblLSpace.Name = "lblLSpace";
            this.lblLSpace.Size = new System.Drawing.Size(60, 14);
            this.lblLSpace.TabIndex = 0;
            this.lblLSpace.Text = "line space";
            this.lblLSpace.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fbtnBackColor
            // 
            this.fbtnBackColor.BackColor = System.Drawing.Color.Black;
            this.fbtnBackColor.bVisText = false;
            this.fbtnBackColor.Font = new System.Drawing.Font("Tahoma", 8F);
            this.fbtnBackColor.Location = new System.Drawing.Point(252, 14);
            this.fbtnBackColor.Name = "fbtnBackColor";
            this.fbtnBackColor.Size = new System.Drawing.Size(35, 21);
            this.fbtnBackColor.TabIndex = 4;
            this.fbtnBackColor.Click += new System.EventHandler(this.fbtnBackColor_Click);
            // 
            // cboFont
            // 
            this.cboFont.BackColor = System.Drawing.SystemColors.Window;
            this.cboFont.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFont.DropDownWidth = 200;
            this.cboFont.FormattingEnabled = true;
            this.cboFont.Location = new System.Drawing.Point(6, 13);
            this.cboFont.Name = "cboFont";
            this.cboFont.Size = new System.Drawing.Size(129, 22);
            this.cboFont.TabIndex = 1;
            this.cboFont.SelectedIndexChanged += new System.EventHandler(this.cboFont_SelectedIndexChanged);
            // 
            // paintTimer
            // 
            this.paintTimer.Interval = 1000;
            this.paintTimer.Tick += new System.EventHandler(this.paintTimer_Tick);
            // 
            // fbtnAppend
            // 
            this.fbtnAppend.BackColor = System.Drawing.Color.Transparent;
            this.fbtnAppend.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.fbtnAppend.bVisText = false;
            this.fbtnAppend.Font = new System.Drawing.Font("Tahoma", 8F);
            this.fbtnAppend.Location = new System.Drawing.Point(40, 177);
            this.fbtnAppend.Name = "fbtnAppend";
            this.fbtnAppend.Size = new System.Drawing.Size(25, 20);
            this.fbtnAppend.TabIndex = 9;
            this.fbtnAppend.TabStop = false;
            this.fbtnAppend.Tag = "append";
            this.fbtnAppend.Click += new System.EventHandler(this.fbtn_Click);
            // 
            // fbtnReplace
            // 
            this.fbtnReplace.BackColor = System.Drawing.Color.Transparent;
            this.fbtnReplace.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.fbtnReplace.bVisText = false;
            this.fbtnReplace.Font = new System.Drawing.Font("Tahoma", 8F);
            this.fbtnReplace.Location = new System.Drawing.Point(13, 177);
            this.fbtnReplace.Name = "fbtnReplace";
            this.fbtnReplace.Size = new System.Drawing.Size(25, 20);
            this.fbtnReplace.TabIndex = 8;
            this.fbtnReplace.TabStop = false;
            this.fbtnReplace.Tag = "replace";
            this.fbtnReplace.Click += new System.EventHandler(this.fbtn_Click);
            // 
            // ucSubtitles
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(244)))), ((int)(((byte)(243)))));
            this.Controls.Add(this.fbtnAppend);
            this.Controls.Add(this.fbtnReplace);
            this.Controls.Add(this.fontGroupBox);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Name = "ucSubtitles";
            this.Size = new System.Drawing.Size(308, 200);
            this.fontGroupBox.ResumeLayout(false);
            this.fontGroupBox.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.GroupBox fontGroupBox;
        private elvelia.CControl.flatButton fbtnVRight;
        private elvelia.CControl.flatButton fbtnVMid;
        private elvelia.CControl.flatButton fbtnVLeft;
        private elvelia.CControl.ccNumTxt nupdLSpace;
        private System.Windows.Forms.Label lblLSpace;
        private elvelia.CControl.flatButton fbtnBackColor;
        private elvelia.CControl.flatButton btnForeColor;
        private System.Windows.Forms.ComboBox cboFont;
        private System.Windows.Forms.RichTextBox rtxt;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.ColorDialog col;
        private elvelia.CControl.flatButton fbtnAppend;
        private elvelia.CControl.flatButton fbtnReplace;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Timer paintTimer;
        private elvelia.CControl.ccNumTxt cnFontSize;
    }
}
