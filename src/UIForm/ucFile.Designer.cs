namespace elvelia.UIForm
{
    partial class ucFile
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
            this.txtFile = new System.Windows.Forms.TextBox();
            this.ofg = new System.Windows.Forms.OpenFileDialog();
            this.btnColor = new System.Windows.Forms.Button();
            this.tip = new System.Windows.Forms.ToolTip(this.components);
            this.grpFile = new System.Windows.Forms.GroupBox();
            this.chbUpdate = new System.Windows.Forms.CheckBox();
            this.fbtnReplace = new elvelia.CControl.flatButton();
            this.fbtnLoad = new elvelia.CControl.flatButton();
            this.fbtnEidt = new elvelia.CControl.flatButton();
            this.fbtnLook = new elvelia.CControl.flatButton();
            this.grpFile.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtFile
            // 
            this.txtFile.Location = new System.Drawing.Point(6, 12);
            this.txtFile.Name = "txtFile";
            this.txtFile.ReadOnly = true;
            this.txtFile.Size = new System.Drawing.Size(277, 22);
            this.txtFile.TabIndex = 1;
            // 
            // btnColor
            // 
            this.btnColor.BackColor = System.Drawing.Color.White;
            this.btnColor.FlatAppearance.BorderSize = 0;
            this.btnColor.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnColor.Location = new System.Drawing.Point(248, 36);
            this.btnColor.Name = "btnColor";
            this.btnColor.Size = new System.Drawing.Size(35, 20);
            this.btnColor.TabIndex = 8;
            this.btnColor.UseVisualStyleBackColor = false;
            this.btnColor.Visible = false;
            this.btnColor.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // grpFile
            // 
            this.grpFile.Controls.Add(this.chbUpdate);
            this.grpFile.Controls.Add(this.txtFile);
            this.grpFile.Controls.Add(this.btnColor);
            this.grpFile.Controls.Add(this.fbtnReplace);
            this.grpFile.Controls.Add(this.fbtnLoad);
            this.grpFile.Controls.Add(this.fbtnEidt);
            this.grpFile.Controls.Add(this.fbtnLook);
            this.grpFile.Location = new System.Drawing.Point(2, 0);
            this.grpFile.Name = "grpFile";
            this.grpFile.Size = new System.Drawing.Size(292, 60);
            this.grpFile.TabIndex = 8;
            this.grpFile.TabStop = false;
            // 
            // chbUpdate
            // 
            this.chbUpdate.AutoSize = true;
            this.chbUpdate.Location = new System.Drawing.Point(79, 38);
            this.chbUpdate.Name = "chbUpdate";
            this.chbUpdate.Size = new System.Drawing.Size(101, 18);
            this.chbUpdate.TabIndex = 7;
            this.chbUpdate.Text = "check update";
            this.chbUpdate.UseVisualStyleBackColor = true;
            this.chbUpdate.Visible = false;
            this.chbUpdate.CheckedChanged += new System.EventHandler(this.chbUpdate_CheckedChanged);
            // 
            // fbtnReplace
            // 
            this.fbtnReplace.BackColor = System.Drawing.Color.Transparent;
            this.fbtnReplace.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.fbtnReplace.bVisText = false;
            this.fbtnReplace.Font = new System.Drawing.Font("Tahoma", 8F);
            this.fbtnReplace.Location = new System.Drawing.Point(11, 37);
            this.fbtnReplace.Name = "fbtnReplace";
            this.fbtnReplace.Size = new System.Drawing.Size(23, 20);
            this.fbtnReplace.TabIndex = 2;
            this.fbtnReplace.Click += new System.EventHandler(this.fbtnReplace_Click);
            // 
            // fbtnLoad
            // 
            this.fbtnLoad.BackColor = System.Drawing.Color.Transparent;
            this.fbtnLoad.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.fbtnLoad.bVisText = false;
            this.fbtnLoad.Font = new System.Drawing.Font("Tahoma", 8F);
            this.fbtnLoad.Location = new System.Drawing.Point(43, 37);
            this.fbtnLoad.Name = "fbtnLoad";
            this.fbtnLoad.Size = new System.Drawing.Size(23, 20);
            this.fbtnLoad.TabIndex = 6;
            this.fbtnLoad.Click += new System.EventHandler(this.fbtnLoad_Click);
            // 
            // fbtnEidt
            // 
            this.fbtnEidt.BackColor = System.Drawing.Color.Transparent;
            this.fbtnEidt.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.fbtnEidt.bVisText = false;
            this.fbtnEidt.Font = new System.Drawing.Font("Tahoma", 8F);
            this.fbtnEidt.Location = new System.Drawing.Point(43, 37);
            this.fbtnEidt.Name = "fbtnEidt";
            this.fbtnEidt.Size = new System.Drawing.Size(23, 20);
            this.fbtnEidt.TabIndex = 4;
            this.fbtnEidt.Click += new System.EventHandler(this.fbtnEidt_Click);
            // 
            // fbtnLook
            // 
            this.fbtnLook.BackColor = System.Drawing.Color.Transparent;
            this.fbtnLook.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.fbtnLook.bVisText = false;
            this.fbtnLook.Font = new System.Drawing.Font("Tahoma", 8F);
            this.fbtnLook.Location = new System.Drawing.Point(43, 37);
            this.fbtnLook.Name = "fbtnLook";
            this.fbtnLook.Size = new System.Drawing.Size(23, 20);
            this.fbtnLook.TabIndex = 5;
            this.fbtnLook.Click += new System.EventHandler(this.fbtnLook_Click);
            // 
            // ucFile
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(222, 244, 243);
            this.Controls.Add(this.grpFile);
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.Name = "ucFile";
            this.Size = new System.Drawing.Size(300, 67);
            this.grpFile.ResumeLayout(false);
            this.grpFile.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TextBox txtFile;
        private elvelia.CControl.flatButton fbtnReplace;
        private elvelia.CControl.flatButton fbtnEidt;
        private elvelia.CControl.flatButton fbtnLook;
        private elvelia.CControl.flatButton fbtnLoad;
        private System.Windows.Forms.OpenFileDialog ofg;
        private System.Windows.Forms.Button btnColor;
        private System.Windows.Forms.ToolTip tip;
        private System.Windows.Forms.GroupBox grpFile;
        private System.Windows.Forms.CheckBox chbUpdate;
    }
}
