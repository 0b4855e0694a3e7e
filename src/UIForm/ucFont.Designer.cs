namespace elvelia.UIForm
{
    partial class ucFont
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucFont));
            this.chkMul = new System.Windows.Forms.CheckBox();
            this.lblLSpace = new System.Windows.Forms.Label();
            this.lblKern = new System.Windows.Forms.Label();
            this.cboFont = new System.Windows.Forms.ComboBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.fontGroupBox = new System.Windows.Forms.GroupBox();
            this.cboSize = new System.Windows.Forms.ComboBox();
            this.fbtnAlign = new elvelia.CControl.flatButton();
            this.fbtnVRight = new elvelia.CControl.flatButton();
            this.fbtnVMid = new elvelia.CControl.flatButton();
            this.fbtnVLeft = new elvelia.CControl.flatButton();
            this.nupdLSpace = new elvelia.CControl.ccNumTxt();
            this.nupdKern = new elvelia.CControl.ccNumTxt();
            this.cuTxtMove = new elvelia.CControl.ccNumTxt();
            this.fbtnBottom = new elvelia.CControl.flatButton();
            this.fbtnRight = new elvelia.CControl.flatButton();
            this.fbtnTop = new elvelia.CControl.flatButton();
            this.fbtnLeft = new elvelia.CControl.flatButton();
            this.fbtn3 = new elvelia.CControl.flatButton();
            this.fbtn2 = new elvelia.CControl.flatButton();
            this.fbtn1 = new elvelia.CControl.flatButton();
            this.fbtnBackColor = new elvelia.CControl.flatButton();
            this.btnForeColor = new elvelia.CControl.flatButton();
            this.fontGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkMul
            // 
            this.chkMul.AutoSize = true;
            this.chkMul.BackColor = System.Drawing.Color.Transparent;
            this.chkMul.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chkMul.Location = new System.Drawing.Point(203, 67);
            this.chkMul.Name = "chkMul";
            this.chkMul.Size = new System.Drawing.Size(68, 18);
            this.chkMul.TabIndex = 4;
            this.chkMul.Text = "multiline";
            this.chkMul.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkMul.UseVisualStyleBackColor = false;
            this.chkMul.CheckedChanged += new System.EventHandler(this.textmultilinechk_CheckedChanged);
            // 
            // lblLSpace
            // 
            this.lblLSpace.AutoSize = true;
            this.lblLSpace.BackColor = System.Drawing.Color.Transparent;
            this.lblLSpace.Location = new System.Drawing.Point(94, 68);
            this.lblLSpace.Name = "lblLSpace";
            this.lblLSpace.Size = new System.Drawing.Size(60, 14);
            this.lblLSpace.TabIndex = 0;
            this.lblLSpace.Text = "line space";
            this.lblLSpace.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblKern
            // 
            this.lblKern.AutoSize = true;
            this.lblKern.BackColor = System.Drawing.Color.Transparent;
            this.lblKern.Location = new System.Drawing.Point(5, 68);
            this.lblKern.Name = "lblKern";
            this.lblKern.Size = new System.Drawing.Size(47, 14);
            this.lblKern.TabIndex = 0;
            this.lblKern.Text = "kerning";
            this.lblKern.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cboFont
            // 
            this.cboFont.BackColor = System.Drawing.SystemColors.Window;
            this.cboFont.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFont.DropDownWidth = 200;
            this.cboFont.FormattingEnabled = true;
            this.cboFont.Location = new System.Drawing.Point(5, 11);
            this.cboFont.Name = "cboFont";
            this.cboFont.Size = new System.Drawing.Size(143, 22);
            this.cboFont.TabIndex = 1;
            this.cboFont.SelectedIndexChanged += new System.EventHandler(this.fontnamesel_SelectedIndexChanged);
            // 
            // fontGroupBox
            // 
            this.fontGroupBox.Controls.Add(this.cboSize);
            this.fontGroupBox.Controls.Add(this.fbtnAlign);
            this.fontGroupBox.Controls.Add(this.fbtnVRight);
            this.fontGroupBox.Controls.Add(this.fbtnVMid);
            this.fontGroupBox.Controls.Add(this.fbtnVLeft);
            this.fontGroupBox.Controls.Add(this.nupdLSpace);
            this.fontGroupBox.Controls.Add(this.nupdKern);
            this.fontGroupBox.Controls.Add(this.cuTxtMove);
            this.fontGroupBox.Controls.Add(this.fbtnBottom);
            this.fontGroupBox.Controls.Add(this.fbtnRight);
            this.fontGroupBox.Controls.Add(this.fbtnTop);
            this.fontGroupBox.Controls.Add(this.fbtnLeft);
            this.fontGroupBox.Controls.Add(this.lblLSpace);
            this.fontGroupBox.Controls.Add(this.fbtn3);
            this.fontGroupBox.Controls.Add(this.fbtn2);
            this.fontGroupBox.Controls.Add(this.fbtn1);
            this.fontGroupBox.Controls.Add(this.fbtnBackColor);
            this.fontGroupBox.Controls.Add(this.btnForeColor);
            this.fontGroupBox.Controls.Add(this.chkMul);
            this.fontGroupBox.Controls.Add(this.cboFont);
            this.fontGroupBox.Controls.Add(this.lblKern);
            this.fontGroupBox.Location = new System.Drawing.Point(3, 0);
            this.fontGroupBox.Name = "fontGroupBox";
            this.fontGroupBox.Size = new System.Drawing.Size(292, 92);
            this.fontGroupBox.TabIndex = 0;
            this.fontGroupBox.TabStop = false;
            // 
            // cboSize
            // 
            this.cboSize.FormattingEnabled = true;
            this.cboSize.Items.AddRange(new object[] {
            "8",
            "10",
            "12",
            "16",
            "20",
            "24",
            "32",
            "64",
            "128"});
            this.cboSize.Location = new System.Drawing.Point(154, 11);
            this.cboSize.Name = "cboSize";
            this.cboSize.Size = new System.Drawing.Size(43, 22);
            this.cboSize.TabIndex = 18;
            this.cboSize.Text = "16";
            this.cboSize.TextChanged += new System.EventHandler(this.cboSize_TextChanged);
            // 
            // fbtnAlign
            // 
            this.fbtnAlign.BackColor = System.Drawing.Color.Transparent;
            this.fbtnAlign.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("fbtnAlign.BackgroundImage")));
            this.fbtnAlign.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.fbtnAlign.bVisText = false;
            this.fbtnAlign.Font = new System.Drawing.Font("Tahoma", 8F);
            this.fbtnAlign.Location = new System.Drawing.Point(253, 65);
            this.fbtnAlign.Name = "fbtnAlign";
            this.fbtnAlign.Size = new System.Drawing.Size(23, 20);
            this.fbtnAlign.TabIndex = 17;
            this.fbtnAlign.Visible = false;
            this.fbtnAlign.Click += new System.EventHandler(this.fbtnAlign_Click);
            // 
            // fbtnVRight
            // 
            this.fbtnVRight.BackColor = System.Drawing.Color.Transparent;
            this.fbtnVRight.bVisText = false;
            this.fbtnVRight.Font = new System.Drawing.Font("Tahoma", 8F);
            this.fbtnVRight.Location = new System.Drawing.Point(127, 38);
            this.fbtnVRight.Name = "fbtnVRight";
            this.fbtnVRight.Size = new System.Drawing.Size(18, 20);
            this.fbtnVRight.TabIndex = 16;
            this.fbtnVRight.Tag = "vr";
            this.fbtnVRight.Click += new System.EventHandler(this.fbtnVAlign_Click);
            // 
            // fbtnVMid
            // 
            this.fbtnVMid.BackColor = System.Drawing.Color.Transparent;
            this.fbtnVMid.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.fbtnVMid.bVisText = false;
            this.fbtnVMid.Font = new System.Drawing.Font("Tahoma", 8F);
            this.fbtnVMid.Location = new System.Drawing.Point(105, 38);
            this.fbtnVMid.Name = "fbtnVMid";
            this.fbtnVMid.Size = new System.Drawing.Size(18, 20);
            this.fbtnVMid.TabIndex = 16;
            this.fbtnVMid.Tag = "vm";
            this.fbtnVMid.Click += new System.EventHandler(this.fbtnVAlign_Click);
            // 
            // fbtnVLeft
            // 
            this.fbtnVLeft.BackColor = System.Drawing.Color.Transparent;
            this.fbtnVLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.fbtnVLeft.bVisText = false;
            this.fbtnVLeft.Font = new System.Drawing.Font("Tahoma", 8F);
            this.fbtnVLeft.Location = new System.Drawing.Point(83, 38);
            this.fbtnVLeft.Name = "fbtnVLeft";
            this.fbtnVLeft.Size = new System.Drawing.Size(18, 20);
            this.fbtnVLeft.TabIndex = 16;
            this.fbtnVLeft.Tag = "vl";
            this.fbtnVLeft.Click += new System.EventHandler(this.fbtnVAlign_Click);
            // 
            // nupdLSpace
            // 
            this.nupdLSpace.bNegSign = true;
            this.nupdLSpace.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nupdLSpace.Font = new System.Drawing.Font("Tahoma", 8F);
            this.nupdLSpace.iMax = 255;
            this.nupdLSpace.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.nupdLSpace.iMin = -100;
            this.nupdLSpace.Location = new System.Drawing.Point(162, 66);
            this.nupdLSpace.MaximumSize = new System.Drawing.Size(150, 20);
            this.nupdLSpace.MaxLength = 3;
            this.nupdLSpace.MinimumSize = new System.Drawing.Size(25, 17);
            this.nupdLSpace.Name = "nupdLSpace";
            this.nupdLSpace.ShortcutsEnabled = false;
            this.nupdLSpace.Size = new System.Drawing.Size(30, 20);
            this.nupdLSpace.TabIndex = 15;
            this.nupdLSpace.Text = "0";
            this.nupdLSpace.WordWrap = false;
            this.nupdLSpace.textModifyEvent += new elvelia.CControl.ccNumTxt.TextModifyEvent(this.nupdLSpace_textModifyEvent);
            // 
            // nupdKern
            // 
            this.nupdKern.bNegSign = true;
            this.nupdKern.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nupdKern.Font = new System.Drawing.Font("Tahoma", 8F);
            this.nupdKern.iMax = 256;
            this.nupdKern.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.nupdKern.iMin = -100;
            this.nupdKern.Location = new System.Drawing.Point(61, 66);
            this.nupdKern.MaximumSize = new System.Drawing.Size(150, 20);
            this.nupdKern.MaxLength = 3;
            this.nupdKern.MinimumSize = new System.Drawing.Size(25, 17);
            this.nupdKern.Name = "nupdKern";
            this.nupdKern.ShortcutsEnabled = false;
            this.nupdKern.Size = new System.Drawing.Size(30, 20);
            this.nupdKern.TabIndex = 14;
            this.nupdKern.Text = "0";
            this.nupdKern.WordWrap = false;
            this.nupdKern.textModifyEvent += new elvelia.CControl.ccNumTxt.TextModifyEvent(this.nupdKern_textModifyEvent);
            // 
            // cuTxtMove
            // 
            this.cuTxtMove.bNegSign = false;
            this.cuTxtMove.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cuTxtMove.Font = new System.Drawing.Font("Tahoma", 8F);
            this.cuTxtMove.iMax = 100;
            this.cuTxtMove.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.cuTxtMove.iMin = 0;
            this.cuTxtMove.Location = new System.Drawing.Point(253, 37);
            this.cuTxtMove.MaximumSize = new System.Drawing.Size(150, 20);
            this.cuTxtMove.MaxLength = 3;
            this.cuTxtMove.MinimumSize = new System.Drawing.Size(25, 17);
            this.cuTxtMove.Name = "cuTxtMove";
            this.cuTxtMove.ShortcutsEnabled = false;
            this.cuTxtMove.Size = new System.Drawing.Size(30, 20);
            this.cuTxtMove.TabIndex = 12;
            this.cuTxtMove.Text = "10";
            this.cuTxtMove.WordWrap = false;
            this.cuTxtMove.textModifyEvent += new elvelia.CControl.ccNumTxt.TextModifyEvent(this.cuTxtMove_textModifyEvent);
            // 
            // fbtnBottom
            // 
            this.fbtnBottom.BackColor = System.Drawing.Color.Transparent;
            this.fbtnBottom.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.fbtnBottom.bVisText = false;
            this.fbtnBottom.Font = new System.Drawing.Font("Tahoma", 8F);
            this.fbtnBottom.Location = new System.Drawing.Point(226, 37);
            this.fbtnBottom.Name = "fbtnBottom";
            this.fbtnBottom.Size = new System.Drawing.Size(18, 20);
            this.fbtnBottom.TabIndex = 11;
            this.fbtnBottom.Tag = "top";
            this.fbtnBottom.Click += new System.EventHandler(this.fbtnDirect_Click);
            // 
            // fbtnRight
            // 
            this.fbtnRight.BackColor = System.Drawing.Color.Transparent;
            this.fbtnRight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.fbtnRight.bVisText = false;
            this.fbtnRight.Font = new System.Drawing.Font("Tahoma", 8F);
            this.fbtnRight.Location = new System.Drawing.Point(180, 38);
            this.fbtnRight.Name = "fbtnRight";
            this.fbtnRight.Size = new System.Drawing.Size(18, 20);
            this.fbtnRight.TabIndex = 10;
            this.fbtnRight.Tag = "left";
            this.fbtnRight.Click += new System.EventHandler(this.fbtnDirect_Click);
            // 
            // fbtnTop
            // 
            this.fbtnTop.BackColor = System.Drawing.Color.Transparent;
            this.fbtnTop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.fbtnTop.bVisText = false;
            this.fbtnTop.Font = new System.Drawing.Font("Tahoma", 8F);
            this.fbtnTop.Location = new System.Drawing.Point(203, 37);
            this.fbtnTop.Name = "fbtnTop";
            this.fbtnTop.Size = new System.Drawing.Size(18, 20);
            this.fbtnTop.TabIndex = 9;
            this.fbtnTop.Tag = "bottom";
            this.fbtnTop.Click += new System.EventHandler(this.fbtnDirect_Click);
            // 
            // fbtnLeft
            // 
            this.fbtnLeft.BackColor = System.Drawing.Color.Transparent;
            this.fbtnLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.fbtnLeft.bVisText = false;
            this.fbtnLeft.Font = new System.Drawing.Font("Tahoma", 8F);
            this.fbtnLeft.Location = new System.Drawing.Point(157, 37);
            this.fbtnLeft.Name = "fbtnLeft";
            this.fbtnLeft.Size = new System.Drawing.Size(18, 20);
            this.fbtnLeft.TabIndex = 8;
            this.fbtnLeft.Tag = "right";
            this.fbtnLeft.Click += new System.EventHandler(this.fbtnDirect_Click);
            // 
            // fbtn3
            // 
            this.fbtn3.BackColor = System.Drawing.Color.Transparent;
            this.fbtn3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.fbtn3.bVisText = false;
            this.fbtn3.Font = new System.Drawing.Font("Tahoma", 8F);
            this.fbtn3.Location = new System.Drawing.Point(52, 38);
            this.fbtn3.Name = "fbtn3";
            this.fbtn3.Size = new System.Drawing.Size(18, 20);
            this.fbtn3.TabIndex = 7;
            this.fbtn3.Tag = "3";
            this.fbtn3.Click += new System.EventHandler(this.fbtnEnter_Click);
            // 
            // fbtn2
            // 
            this.fbtn2.BackColor = System.Drawing.Color.Transparent;
            this.fbtn2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.fbtn2.bVisText = false;
            this.fbtn2.Font = new System.Drawing.Font("Tahoma", 8F);
            this.fbtn2.Location = new System.Drawing.Point(30, 39);
            this.fbtn2.Name = "fbtn2";
            this.fbtn2.Size = new System.Drawing.Size(18, 20);
            this.fbtn2.TabIndex = 6;
            this.fbtn2.Tag = "2";
            this.fbtn2.Click += new System.EventHandler(this.fbtnEnter_Click);
            // 
            // fbtn1
            // 
            this.fbtn1.BackColor = System.Drawing.Color.Transparent;
            this.fbtn1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.fbtn1.bVisText = false;
            this.fbtn1.Font = new System.Drawing.Font("Tahoma", 8F);
            this.fbtn1.Location = new System.Drawing.Point(8, 39);
            this.fbtn1.Name = "fbtn1";
            this.fbtn1.Size = new System.Drawing.Size(18, 20);
            this.fbtn1.TabIndex = 5;
            this.fbtn1.Tag = "1";
            this.fbtn1.Click += new System.EventHandler(this.fbtnEnter_Click);
            // 
            // fbtnBackColor
            // 
            this.fbtnBackColor.BackColor = System.Drawing.Color.Black;
            this.fbtnBackColor.bVisText = false;
            this.fbtnBackColor.Font = new System.Drawing.Font("Tahoma", 8F);
            this.fbtnBackColor.Location = new System.Drawing.Point(252, 13);
            this.fbtnBackColor.Name = "fbtnBackColor";
            this.fbtnBackColor.Size = new System.Drawing.Size(30, 18);
            this.fbtnBackColor.TabIndex = 4;
            this.fbtnBackColor.Click += new System.EventHandler(this.fbtnBackColor_Click);
            // 
            // btnForeColor
            // 
            this.btnForeColor.BackColor = System.Drawing.Color.Red;
            this.btnForeColor.bVisText = false;
            this.btnForeColor.Font = new System.Drawing.Font("Tahoma", 8F);
            this.btnForeColor.Location = new System.Drawing.Point(203, 13);
            this.btnForeColor.Name = "btnForeColor";
            this.btnForeColor.Size = new System.Drawing.Size(30, 18);
            this.btnForeColor.TabIndex = 3;
            this.btnForeColor.Click += new System.EventHandler(this.btnForeColor_Click);
            // 
            // ucFont
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(222, 244, 243);
            this.Controls.Add(this.fontGroupBox);
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.Name = "ucFont";
            this.Size = new System.Drawing.Size(303, 99);
            this.fontGroupBox.ResumeLayout(false);
            this.fontGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblLSpace;
        private System.Windows.Forms.ComboBox cboFont;
        private System.Windows.Forms.CheckBox chkMul;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.GroupBox fontGroupBox;
        private elvelia.CControl.flatButton btnForeColor;
        private elvelia.CControl.flatButton fbtn1;
        private elvelia.CControl.flatButton fbtn2;
        private elvelia.CControl.flatButton fbtn3;
        private elvelia.CControl.flatButton fbtnLeft;
        private elvelia.CControl.flatButton fbtnBottom;
        private elvelia.CControl.flatButton fbtnRight;
        private elvelia.CControl.flatButton fbtnTop;
        private elvelia.CControl.ccNumTxt cuTxtMove;
        private elvelia.CControl.ccNumTxt nupdKern;
        private elvelia.CControl.ccNumTxt nupdLSpace;
        private elvelia.CControl.flatButton fbtnBackColor;
        private System.Windows.Forms.Label lblKern;
        private elvelia.CControl.flatButton fbtnVRight;
        private elvelia.CControl.flatButton fbtnVMid;
        private elvelia.CControl.flatButton fbtnVLeft;
        private elvelia.CControl.flatButton fbtnAlign;
        private System.Windows.Forms.ComboBox cboSize;
    }
}
