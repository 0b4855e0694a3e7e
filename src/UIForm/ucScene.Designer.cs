using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using elvelia.CControl;
using elvelia.FunctionClass;
using elvelia.SetupForm;

namespace elvelia.UIForm
{
    public partial class ucScene : UserControl
    {
        System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.grpScene = new System.Windows.Forms.GroupBox();
            this.lblLeft = new System.Windows.Forms.Label();
            this.lblWidth = new System.Windows.Forms.Label();
            this.lblHeight = new System.Windows.Forms.Label();
            this.lblTop = new System.Windows.Forms.Label();
            this.btnMusic = new System.Windows.Forms.Button();
            this.txtName = new System.Windows.Forms.TextBox();
            this.chbMusic = new System.Windows.Forms.CheckBox();
            this.lblScene = new System.Windows.Forms.Label();
            this.rbtnSecond = new System.Windows.Forms.RadioButton();
            this.rbtnCount = new System.Windows.Forms.RadioButton();
            this.lblCount = new System.Windows.Forms.Label();
            this.chbHand = new System.Windows.Forms.CheckBox();
            this.cntxtH = new elvelia.CControl.ccNumTxt();
            this.cntxtY = new elvelia.CControl.ccNumTxt();
            this.cntxtW = new elvelia.CControl.ccNumTxt();
            this.cntxtX = new elvelia.CControl.ccNumTxt();
            this.cnTxtCount = new elvelia.CControl.ccNumTxt();
            this.grpScene.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpScene
            // 
            this.grpScene.Controls.Add(this.chbHand);
            this.grpScene.Controls.Add(this.cntxtH);
            this.grpScene.Controls.Add(this.cntxtY);
            this.grpScene.Controls.Add(this.cntxtW);
            this.grpScene.Controls.Add(this.cntxtX);
            this.grpScene.Controls.Add(this.lblLeft);
            this.grpScene.Controls.Add(this.lblWidth);
            this.grpScene.Controls.Add(this.lblHeight);
            this.grpScene.Controls.Add(this.lblTop);
            this.grpScene.Controls.Add(this.btnMusic);
            this.grpScene.Controls.Add(this.cnTxtCount);
            this.grpScene.Controls.Add(this.txtName);
            this.grpScene.Controls.Add(this.chbMusic);
            this.grpScene.Controls.Add(this.lblScene);
            this.grpScene.Controls.Add(this.rbtnSecond);
            this.grpScene.Controls.Add(this.rbtnCount);
            this.grpScene.Controls.Add(this.lblCount);
            this.grpScene.Location = new System.Drawing.Point(2, 0);
            this.grpScene.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.grpScene.Name = "grpScene";
            this.grpScene.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.grpScene.Size = new System.Drawing.Size(292, 145);
            this.grpScene.TabIndex = 0;
            this.grpScene.TabStop = false;
            // 
            // lblLeft
            // 
            this.lblLeft.AutoSize = true;
            this.lblLeft.BackColor = System.Drawing.Color.Transparent;
            this.lblLeft.Location = new System.Drawing.Point(9, 70);
            this.lblLeft.Name = "lblLeft";
            this.lblLeft.Size = new System.Drawing.Size(25, 14);
            this.lblLeft.TabIndex = 9;
            this.lblLeft.Text = "left";
            this.lblLeft.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblWidth
            // 
            this.lblWidth.AutoSize = true;
            this.lblWidth.BackColor = System.Drawing.Color.Transparent;
            this.lblWidth.Location = new System.Drawing.Point(152, 69);
            this.lblWidth.Name = "lblWidth";
            this.lblWidth.Size = new System.Drawing.Size(38, 14);
            this.lblWidth.TabIndex = 8;
            this.lblWidth.Text = "width";
            this.lblWidth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblHeight
            // 
            this.lblHeight.AutoSize = true;
            this.lblHeight.BackColor = System.Drawing.Color.Transparent;
            this.lblHeight.Location = new System.Drawing.Point(152, 95);
            this.lblHeight.Name = "lblHeight";
            this.lblHeight.Size = new System.Drawing.Size(42, 14);
            this.lblHeight.TabIndex = 11;
            this.lblHeight.Text = "height";
            this.lblHeight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTop
            // 
            this.lblTop.AutoSize = true;
            this.lblTop.BackColor = System.Drawing.Color.Transparent;
            this.lblTop.Location = new System.Drawing.Point(9, 94);
            this.lblTop.Name = "lblTop";
            this.lblTop.Size = new System.Drawing.Size(26, 14);
            this.lblTop.TabIndex = 10;
            this.lblTop.Text = "top";
            this.lblTop.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnMusic
            // 
            this.btnMusic.Enabled = false;
            this.btnMusic.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnMusic.Location = new System.Drawing.Point(155, 120);
            this.btnMusic.Name = "btnMusic";
            this.btnMusic.Size = new System.Drawing.Size(39, 22);
            this.btnMusic.TabIndex = 6;
            this.btnMusic.Text = "0";
            this.btnMusic.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnMusic.UseVisualStyleBackColor = true;
            this.btnMusic.Click += new System.EventHandler(this.btnMusic_Click);
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(129, 11);
            this.txtName.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(143, 22);
            this.txtName.TabIndex = 1;
            this.txtName.TextChanged += new System.EventHandler(this.txtName_TextChanged);
            // 
            // chbMusic
            // 
            this.chbMusic.AutoSize = true;
            this.chbMusic.FlatAppearance.BorderSize = 0;
            this.chbMusic.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chbMusic.Location = new System.Drawing.Point(10, 122);
            this.chbMusic.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.chbMusic.Name = "chbMusic";
            this.chbMusic.Size = new System.Drawing.Size(53, 18);
            this.chbMusic.TabIndex = 5;
            this.chbMusic.Text = "music";
            this.chbMusic.UseVisualStyleBackColor = true;
            this.chbMusic.CheckedChanged += new System.EventHandler(this.chbMusic_CheckedChanged);
            // 
            // lblScene
            // 
            this.lblScene.AutoSize = true;
            this.lblScene.Location = new System.Drawing.Point(7, 16);
            this.lblScene.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblScene.Name = "lblScene";
            this.lblScene.Size = new System.Drawing.Size(73, 14);
            this.lblScene.TabIndex = 0;
            this.lblScene.Text = "scene name";
            // 
            // rbtnSecond
            // 
            this.rbtnSecond.AutoSize = true;
            this.rbtnSecond.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.rbtnSecond.Location = new System.Drawing.Point(211, 43);
            this.rbtnSecond.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.rbtnSecond.Name = "rbtnSecond";
            this.rbtnSecond.Size = new System.Drawing.Size(63, 18);
            this.rbtnSecond.TabIndex = 4;
            this.rbtnSecond.Tag = "second";
            this.rbtnSecond.Text = "second";
            this.rbtnSecond.UseVisualStyleBackColor = true;
            this.rbtnSecond.CheckedChanged += new System.EventHandler(this.rbtn_CheckedChanged);
            // 
            // rbtnCount
            // 
            this.rbtnCount.AutoSize = true;
            this.rbtnCount.Checked = true;
            this.rbtnCount.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.rbtnCount.Location = new System.Drawing.Point(155, 43);
            this.rbtnCount.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.rbtnCount.Name = "rbtnCount";
            this.rbtnCount.Size = new System.Drawing.Size(56, 18);
            this.rbtnCount.TabIndex = 3;
            this.rbtnCount.TabStop = true;
            this.rbtnCount.Tag = "count";
            this.rbtnCount.Text = "count";
            this.rbtnCount.UseVisualStyleBackColor = true;
            this.rbtnCount.CheckedChanged += new System.EventHandler(this.rbtn_CheckedChanged);
            // 
            // lblCount
            // 
            this.lblCount.AutoSize = true;
            this.lblCount.BackColor = System.Drawing.Color.Transparent;
            this.lblCount.Location = new System.Drawing.Point(8, 45);
            this.lblCount.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblCount.Name = "lblCount";
            this.lblCount.Size = new System.Drawing.Size(61, 14);
            this.lblCount.TabIndex = 0;
            this.lblCount.Text = "play times";
            this.lblCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chbHand
            // 
            this.chbHand.AutoSize = true;
            this.chbHand.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chbHand.Location = new System.Drawing.Point(211, 122);
            this.chbHand.Name = "chbHand";
            this.chbHand.Size = new System.Drawing.Size(61, 18);
            this.chbHand.TabIndex = 16;
            this.chbHand.Text = "manual";
            this.chbHand.UseVisualStyleBackColor = true;
            this.chbHand.Visible = false;
            this.chbHand.CheckedChanged += new System.EventHandler(this.chbHand_CheckedChanged);
            // 
            // cntxtH
            // 
            this.cntxtH.bNegSign = false;
            this.cntxtH.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cntxtH.Font = new System.Drawing.Font("Tahoma", 8F);
            this.cntxtH.iMax = 0;
            this.cntxtH.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.cntxtH.iMin = 0;
            this.cntxtH.Location = new System.Drawing.Point(209, 92);
            this.cntxtH.MaximumSize = new System.Drawing.Size(150, 20);
            this.cntxtH.MaxLength = 6;
            this.cntxtH.MinimumSize = new System.Drawing.Size(25, 17);
            this.cntxtH.Name = "cntxtH";
            this.cntxtH.ShortcutsEnabled = false;
            this.cntxtH.Size = new System.Drawing.Size(50, 20);
            this.cntxtH.TabIndex = 15;
            this.cntxtH.Tag = "h";
            this.cntxtH.WordWrap = false;
            this.cntxtH.textModifyEvent += new elvelia.CControl.ccNumTxt.TextModifyEvent(this.cntxt_textModifyEvent);
            // 
            // cntxtY
            // 
            this.cntxtY.bNegSign = true;
            this.cntxtY.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cntxtY.Font = new System.Drawing.Font("Tahoma", 8F);
            this.cntxtY.iMax = 0;
            this.cntxtY.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.cntxtY.iMin = 0;
            this.cntxtY.Location = new System.Drawing.Point(61, 92);
            this.cntxtY.MaximumSize = new System.Drawing.Size(150, 20);
            this.cntxtY.MaxLength = 6;
            this.cntxtY.MinimumSize = new System.Drawing.Size(25, 17);
            this.cntxtY.Name = "cntxtY";
            this.cntxtY.ShortcutsEnabled = false;
            this.cntxtY.Size = new System.Drawing.Size(50, 20);
            this.cntxtY.TabIndex = 13;
            this.cntxtY.Tag = "y";
            this.cntxtY.WordWrap = false;
            this.cntxtY.textModifyEvent += new elvelia.CControl.ccNumTxt.TextModifyEvent(this.cntxt_textModifyEvent);
            // 
            // cntxtW
            // 
            this.cntxtW.bNegSign = false;
            this.cntxtW.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cntxtW.Font = new System.Drawing.Font("Tahoma", 8F);
            this.cntxtW.iMax = 0;
            this.cntxtW.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.cntxtW.iMin = 0;
            this.cntxtW.Location = new System.Drawing.Point(209, 66);
            this.cntxtW.MaximumSize = new System.Drawing.Size(150, 20);
            this.cntxtW.MaxLength = 6;
            this.cntxtW.MinimumSize = new System.Drawing.Size(25, 17);
            this.cntxtW.Name = "cntxtW";
            this.cntxtW.ShortcutsEnabled = false;
            this.cntxtW.Size = new System.Drawing.Size(50, 20);
            this.cntxtW.TabIndex = 14;
            this.cntxtW.Tag = "w";
            this.cntxtW.WordWrap = false;
            this.cntxtW.textModifyEvent += new elvelia.CControl.ccNumTxt.TextModifyEvent(this.cntxt_textModifyEvent);
            // 
            // cntxtX
            // 
            this.cntxtX.bNegSign = true;
            this.cntxtX.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cntxtX.Font = new System.Drawing.Font("Tahoma", 8F);
            this.cntxtX.iMax = 0;
            this.cntxtX.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.cntxtX.iMin = 0;
            this.cntxtX.Location = new System.Drawing.Point(61, 67);
            this.cntxtX.MaximumSize = new System.Drawing.Size(150, 20);
            this.cntxtX.MaxLength = 6;
            this.cntxtX.MinimumSize = new System.Drawing.Size(25, 17);
            this.cntxtX.Name = "cntxtX";
            this.cntxtX.ShortcutsEnabled = false;
            this.cntxtX.Size = new System.Drawing.Size(50, 20);
            this.cntxtX.TabIndex = 12;
            this.cntxtX.Tag = "x";
            this.cntxtX.WordWrap = false;
            this.cntxtX.textModifyEvent += new elvelia.CControl.ccNumTxt.TextModifyEvent(this.cntxt_textModifyEvent);
            // 
            // cnTxtCount
            // 
            this.cnTxtCount.bNegSign = false;
            this.cnTxtCount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cnTxtCount.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cnTxtCount.iMax = 0;
            this.cnTxtCount.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.cnTxtCount.iMin = 0;
            this.cnTxtCount.Location = new System.Drawing.Point(103, 40);
            this.cnTxtCount.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.cnTxtCount.MaximumSize = new System.Drawing.Size(150, 20);
            this.cnTxtCount.MaxLength = 3;
            this.cnTxtCount.MinimumSize = new System.Drawing.Size(25, 17);
            this.cnTxtCount.Name = "cnTxtCount";
            this.cnTxtCount.ShortcutsEnabled = false;
            this.cnTxtCount.Size = new System.Drawing.Size(45, 20);
            this.cnTxtCount.TabIndex = 2;
            this.cnTxtCount.Text = "0";
            this.cnTxtCount.WordWrap = false;
            this.cnTxtCount.TextChanged += new System.EventHandler(this.cnTxtCount_TextChanged);
            // 
            // ucScene
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(222, 244, 243);
            this.Controls.Add(this.grpScene);
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ucScene";
            this.Size = new System.Drawing.Size(304, 160);
            this.grpScene.ResumeLayout(false);
            this.grpScene.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private GroupBox grpScene;
        private RadioButton rbtnSecond;
        private RadioButton rbtnCount;
        private CheckBox chbMusic;
        private Label lblCount;
        private TextBox txtName;
        private Label lblScene;
        elvelia.CControl.ccNumTxt cnTxtCount;
        private Button btnMusic;
        private ccNumTxt cntxtH;
        private ccNumTxt cntxtY;
        private ccNumTxt cntxtW;
        private ccNumTxt cntxtX;
        private Label lblLeft;
        private Label lblWidth;
        private Label lblHeight;
        private Label lblTop;
        private CheckBox chbHand;
    }
}
