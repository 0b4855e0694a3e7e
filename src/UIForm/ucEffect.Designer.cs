namespace elvelia.UIForm
{
    partial class ucEffect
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

        #region 组件设计器生成的代码
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.effectsmoothchk = new System.Windows.Forms.CheckBox();
            this.effectdelaytimelbl = new System.Windows.Forms.Label();
            this.effectleavesel = new System.Windows.Forms.ComboBox();
            this.effectleavelbl = new System.Windows.Forms.Label();
            this.effectentersel = new System.Windows.Forms.ComboBox();
            this.effectenterlbl = new System.Windows.Forms.Label();
            this.lblUnit = new System.Windows.Forms.Label();
            this.grpEffect = new System.Windows.Forms.GroupBox();
            this.effectdelaytimenum = new elvelia.CControl.ccNumTxt();
            this.effectleavetimenum = new elvelia.CControl.ccNumTxt();
            this.effectentertimenum = new elvelia.CControl.ccNumTxt();
            this.btnWindow = new elvelia.CControl.flatButton();
            this.btnScene = new elvelia.CControl.flatButton();
            this.btnProgram = new elvelia.CControl.flatButton();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.grpEffect.SuspendLayout();
            this.SuspendLayout();
            // 
            // effectsmoothchk
            // 
            this.effectsmoothchk.AutoSize = true;
            this.effectsmoothchk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.effectsmoothchk.Location = new System.Drawing.Point(100, 22);
            this.effectsmoothchk.Name = "effectsmoothchk";
            this.effectsmoothchk.Size = new System.Drawing.Size(102, 18);
            this.effectsmoothchk.TabIndex = 4;
            this.effectsmoothchk.Text = "smooth effect";
            this.effectsmoothchk.UseVisualStyleBackColor = true;
            this.effectsmoothchk.CheckedChanged += new System.EventHandler(this.effectsmoothchk_CheckedChanged);
            // 
            // effectdelaytimelbl
            // 
            this.effectdelaytimelbl.AutoSize = true;
            this.effectdelaytimelbl.Location = new System.Drawing.Point(9, 98);
            this.effectdelaytimelbl.Name = "effectdelaytimelbl";
            this.effectdelaytimelbl.Size = new System.Drawing.Size(35, 14);
            this.effectdelaytimelbl.TabIndex = 0;
            this.effectdelaytimelbl.Text = "delay";
            this.effectdelaytimelbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // effectleavesel
            // 
            this.effectleavesel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.effectleavesel.DropDownWidth = 300;
            this.effectleavesel.FormattingEnabled = true;
            this.effectleavesel.Location = new System.Drawing.Point(153, 73);
            this.effectleavesel.Name = "effectleavesel";
            this.effectleavesel.Size = new System.Drawing.Size(128, 22);
            this.effectleavesel.TabIndex = 9;
            this.effectleavesel.SelectedIndexChanged += new System.EventHandler(this.effectleavesel_SelectedIndexChanged);
            // 
            // effectleavelbl
            // 
            this.effectleavelbl.AutoSize = true;
            this.effectleavelbl.Location = new System.Drawing.Point(9, 73);
            this.effectleavelbl.Name = "effectleavelbl";
            this.effectleavelbl.Size = new System.Drawing.Size(35, 14);
            this.effectleavelbl.TabIndex = 0;
            this.effectleavelbl.Text = "leave";
            this.effectleavelbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // effectentersel
            // 
            this.effectentersel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.effectentersel.DropDownWidth = 300;
            this.effectentersel.FormattingEnabled = true;
            this.effectentersel.Location = new System.Drawing.Point(153, 48);
            this.effectentersel.Name = "effectentersel";
            this.effectentersel.Size = new System.Drawing.Size(128, 22);
            this.effectentersel.TabIndex = 7;
            this.effectentersel.SelectedIndexChanged += new System.EventHandler(this.effectentersel_SelectedIndexChanged);
            // 
            // effectenterlbl
            // 
            this.effectenterlbl.AutoSize = true;
            this.effectenterlbl.Location = new System.Drawing.Point(9, 48);
            this.effectenterlbl.Name = "effectenterlbl";
            this.effectenterlbl.Size = new System.Drawing.Size(37, 14);
            this.effectenterlbl.TabIndex = 0;
            this.effectenterlbl.Text = "enter";
            this.effectenterlbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblUnit
            // 
            this.lblUnit.AutoSize = true;
            this.lblUnit.Location = new System.Drawing.Point(154, 103);
            this.lblUnit.Name = "lblUnit";
            this.lblUnit.Size = new System.Drawing.Size(25, 14);
            this.lblUnit.TabIndex = 0;
            this.lblUnit.Text = "0.1";
            // 
            // grpEffect
            // 
            this.grpEffect.Controls.Add(this.effectdelaytimenum);
            this.grpEffect.Controls.Add(this.effectleavetimenum);
            this.grpEffect.Controls.Add(this.effectentertimenum);
            this.grpEffect.Controls.Add(this.btnWindow);
            this.grpEffect.Controls.Add(this.btnScene);
            this.grpEffect.Controls.Add(this.btnProgram);
            this.grpEffect.Controls.Add(this.effectleavelbl);
            this.grpEffect.Controls.Add(this.lblUnit);
            this.grpEffect.Controls.Add(this.effectleavesel);
            this.grpEffect.Controls.Add(this.effectsmoothchk);
            this.grpEffect.Controls.Add(this.effectentersel);
            this.grpEffect.Controls.Add(this.effectenterlbl);
            this.grpEffect.Controls.Add(this.effectdelaytimelbl);
            this.grpEffect.Location = new System.Drawing.Point(3, 0);
            this.grpEffect.Name = "grpEffect";
            this.grpEffect.Size = new System.Drawing.Size(292, 126);
            this.grpEffect.TabIndex = 0;
            this.grpEffect.TabStop = false;
            this.grpEffect.Text = "effect";
            // 
            // effectdelaytimenum
            // 
            this.effectdelaytimenum.bNegSign = false;
            this.effectdelaytimenum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.effectdelaytimenum.Font = new System.Drawing.Font("Tahoma", 8.5F);
            this.effectdelaytimenum.iMax = 36000;
            this.effectdelaytimenum.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.effectdelaytimenum.iMin = 0;
            this.effectdelaytimenum.Location = new System.Drawing.Point(100, 96);
            this.effectdelaytimenum.MaximumSize = new System.Drawing.Size(150, 20);
            this.effectdelaytimenum.MaxLength = 5;
            this.effectdelaytimenum.MinimumSize = new System.Drawing.Size(25, 17);
            this.effectdelaytimenum.Name = "effectdelaytimenum";
            this.effectdelaytimenum.ShortcutsEnabled = false;
            this.effectdelaytimenum.Size = new System.Drawing.Size(45, 21);
            this.effectdelaytimenum.TabIndex = 10;
            this.effectdelaytimenum.Text = "1";
            this.effectdelaytimenum.WordWrap = false;
            this.effectdelaytimenum.textModifyEvent += new elvelia.CControl.ccNumTxt.TextModifyEvent(this.effectdelaytimenum_textModifyEvent);
            // 
            // effectleavetimenum
            // 
            this.effectleavetimenum.bNegSign = false;
            this.effectleavetimenum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.effectleavetimenum.Font = new System.Drawing.Font("Tahoma", 8.5F);
            this.effectleavetimenum.iMax = 36000;
            this.effectleavetimenum.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.effectleavetimenum.iMin = 0;
            this.effectleavetimenum.Location = new System.Drawing.Point(100, 72);
            this.effectleavetimenum.MaximumSize = new System.Drawing.Size(150, 20);
            this.effectleavetimenum.MaxLength = 5;
            this.effectleavetimenum.MinimumSize = new System.Drawing.Size(25, 17);
            this.effectleavetimenum.Name = "effectleavetimenum";
            this.effectleavetimenum.ShortcutsEnabled = false;
            this.effectleavetimenum.Size = new System.Drawing.Size(45, 21);
            this.effectleavetimenum.TabIndex = 8;
            this.effectleavetimenum.Text = "1";
            this.effectleavetimenum.WordWrap = false;
            this.effectleavetimenum.textModifyEvent += new elvelia.CControl.ccNumTxt.TextModifyEvent(this.effectleavetimenum_textModifyEvent);
            // 
            // effectentertimenum
            // 
            this.effectentertimenum.bNegSign = false;
            this.effectentertimenum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.effectentertimenum.Font = new System.Drawing.Font("Tahoma", 8.5F);
            this.effectentertimenum.iMax = 36000;
            this.effectentertimenum.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.effectentertimenum.iMin = 0;
            this.effectentertimenum.Location = new System.Drawing.Point(100, 46);
            this.effectentertimenum.MaximumSize = new System.Drawing.Size(150, 20);
            this.effectentertimenum.MaxLength = 5;
            this.effectentertimenum.MinimumSize = new System.Drawing.Size(25, 17);
            this.effectentertimenum.Name = "effectentertimenum";
            this.effectentertimenum.ShortcutsEnabled = false;
            this.effectentertimenum.Size = new System.Drawing.Size(45, 21);
            this.effectentertimenum.TabIndex = 6;
            this.effectentertimenum.Text = "1";
            this.effectentertimenum.WordWrap = false;
            this.effectentertimenum.textModifyEvent += new elvelia.CControl.ccNumTxt.TextModifyEvent(this.effectentertimenum_textModifyEvent);
            // 
            // btnWindow
            // 
            this.btnWindow.BackColor = System.Drawing.Color.Transparent;
            this.btnWindow.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnWindow.bVisText = false;
            this.btnWindow.Font = new System.Drawing.Font("Tahoma", 8F);
            this.btnWindow.Location = new System.Drawing.Point(11, 21);
            this.btnWindow.Name = "btnWindow";
            this.btnWindow.Size = new System.Drawing.Size(23, 20);
            this.btnWindow.TabIndex = 1;
            this.btnWindow.Tag = "win";
            this.btnWindow.Click += new System.EventHandler(this.applyEffect_Click);
            // 
            // btnScene
            // 
            this.btnScene.BackColor = System.Drawing.Color.Transparent;
            this.btnScene.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnScene.bVisText = false;
            this.btnScene.Font = new System.Drawing.Font("Tahoma", 8F);
            this.btnScene.Location = new System.Drawing.Point(38, 22);
            this.btnScene.Name = "btnScene";
            this.btnScene.Size = new System.Drawing.Size(23, 20);
            this.btnScene.TabIndex = 2;
            this.btnScene.Tag = "scene";
            this.btnScene.Click += new System.EventHandler(this.applyEffect_Click);
            // 
            // btnProgram
            // 
            this.btnProgram.BackColor = System.Drawing.Color.Transparent;
            this.btnProgram.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnProgram.bVisText = false;
            this.btnProgram.Font = new System.Drawing.Font("Tahoma", 8F);
            this.btnProgram.Location = new System.Drawing.Point(64, 21);
            this.btnProgram.Name = "btnProgram";
            this.btnProgram.Size = new System.Drawing.Size(23, 20);
            this.btnProgram.TabIndex = 3;
            this.btnProgram.Tag = "program";
            this.btnProgram.Click += new System.EventHandler(this.applyEffect_Click);
            // 
            // ucEffect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(222, 244, 243);
            this.Controls.Add(this.grpEffect);
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.Name = "ucEffect";
            this.Size = new System.Drawing.Size(308, 130);
            this.grpEffect.ResumeLayout(false);
            this.grpEffect.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.CheckBox effectsmoothchk;
        private System.Windows.Forms.Label effectdelaytimelbl;
        private System.Windows.Forms.ComboBox effectleavesel;
        private System.Windows.Forms.Label effectleavelbl;
        private System.Windows.Forms.ComboBox effectentersel;
        private System.Windows.Forms.Label effectenterlbl;
        private System.Windows.Forms.Label lblUnit;
        private System.Windows.Forms.GroupBox grpEffect;
        private System.Windows.Forms.ToolTip toolTip;
        private elvelia.CControl.flatButton btnProgram;
        private elvelia.CControl.flatButton btnWindow;
        private elvelia.CControl.flatButton btnScene;
        private elvelia.CControl.ccNumTxt effectentertimenum;
        private elvelia.CControl.ccNumTxt effectleavetimenum;
        private elvelia.CControl.ccNumTxt effectdelaytimenum;
    }
}
