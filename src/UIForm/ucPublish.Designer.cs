namespace elvelia.UIForm
{
    partial class ucPublish
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cboPublish = new System.Windows.Forms.ComboBox();
            this.lblPublish = new System.Windows.Forms.Label();
            this.cbRever = new System.Windows.Forms.CheckBox();
            this.chbFree = new System.Windows.Forms.CheckBox();
            this.chbAutoSkip = new System.Windows.Forms.CheckBox();
            this.grbPub = new System.Windows.Forms.GroupBox();
            this.lblInfo = new System.Windows.Forms.Label();
            this.lblPlay = new System.Windows.Forms.Label();
            this.cboQuitly = new System.Windows.Forms.ComboBox();
            this.chbMute = new System.Windows.Forms.CheckBox();
            this.tool = new System.Windows.Forms.ToolTip(this.components);
            this.fbtnSame = new elvelia.CControl.flatButton();
            this.grbPub.SuspendLayout();
            this.SuspendLayout();
            // 
            // cboPublish
            // 
            this.cboPublish.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPublish.DropDownWidth = 200;
            this.cboPublish.FormattingEnabled = true;
            this.cboPublish.Location = new System.Drawing.Point(124, 87);
            this.cboPublish.Name = "cboPublish";
            this.cboPublish.Size = new System.Drawing.Size(159, 22);
            this.cboPublish.TabIndex = 1;
            this.cboPublish.SelectedIndexChanged += new System.EventHandler(this.cboPublish_SelectedIndexChanged);
            // 
            // lblPublish
            // 
            this.lblPublish.AutoSize = true;
            this.lblPublish.BackColor = System.Drawing.Color.Transparent;
            this.lblPublish.Location = new System.Drawing.Point(10, 91);
            this.lblPublish.Name = "lblPublish";
            this.lblPublish.Size = new System.Drawing.Size(83, 14);
            this.lblPublish.TabIndex = 0;
            this.lblPublish.Text = "publish quality";
            this.lblPublish.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbRever
            // 
            this.cbRever.AutoSize = true;
            this.cbRever.BackColor = System.Drawing.Color.Transparent;
            this.cbRever.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbRever.Location = new System.Drawing.Point(10, 39);
            this.cbRever.Name = "cbRever";
            this.cbRever.Size = new System.Drawing.Size(101, 18);
            this.cbRever.TabIndex = 3;
            this.cbRever.Text = "Video Reverse";
            this.cbRever.UseVisualStyleBackColor = false;
            this.cbRever.Visible = false;
            this.cbRever.CheckedChanged += new System.EventHandler(this.cbInvMedia_CheckedChanged);
            // 
            // chbFree
            // 
            this.chbFree.AutoSize = true;
            this.chbFree.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chbFree.Location = new System.Drawing.Point(10, 63);
            this.chbFree.Name = "chbFree";
            this.chbFree.Size = new System.Drawing.Size(70, 18);
            this.chbFree.TabIndex = 2;
            this.chbFree.Tag = "free";
            this.chbFree.Text = "free play";
            this.chbFree.UseVisualStyleBackColor = true;
            this.chbFree.Visible = false;
            this.chbFree.CheckedChanged += new System.EventHandler(this.chb_CheckedChanged);
            // 
            // chbAutoSkip
            // 
            this.chbAutoSkip.AutoSize = true;
            this.chbAutoSkip.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chbAutoSkip.Location = new System.Drawing.Point(124, 63);
            this.chbAutoSkip.Name = "chbAutoSkip";
            this.chbAutoSkip.Size = new System.Drawing.Size(72, 18);
            this.chbAutoSkip.TabIndex = 4;
            this.chbAutoSkip.Tag = "auto";
            this.chbAutoSkip.Text = "auto skip";
            this.chbAutoSkip.UseVisualStyleBackColor = true;
            this.chbAutoSkip.Visible = false;
            this.chbAutoSkip.CheckedChanged += new System.EventHandler(this.chb_CheckedChanged);
            // 
            // grbPub
            // 
            this.grbPub.Controls.Add(this.lblInfo);
            this.grbPub.Controls.Add(this.lblPlay);
            this.grbPub.Controls.Add(this.cboQuitly);
            this.grbPub.Controls.Add(this.fbtnSame);
            this.grbPub.Controls.Add(this.chbMute);
            this.grbPub.Controls.Add(this.cboPublish);
            this.grbPub.Controls.Add(this.chbAutoSkip);
            this.grbPub.Controls.Add(this.lblPublish);
            this.grbPub.Controls.Add(this.chbFree);
            this.grbPub.Controls.Add(this.cbRever);
            this.grbPub.Location = new System.Drawing.Point(3, 0);
            this.grbPub.Name = "grbPub";
            this.grbPub.Size = new System.Drawing.Size(292, 138);
            this.grbPub.TabIndex = 0;
            this.grbPub.TabStop = false;
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.Location = new System.Drawing.Point(12, 116);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(0, 14);
            this.lblInfo.TabIndex = 9;
            this.lblInfo.Visible = false;
            // 
            // lblPlay
            // 
            this.lblPlay.AutoSize = true;
            this.lblPlay.Location = new System.Drawing.Point(10, 14);
            this.lblPlay.Name = "lblPlay";
            this.lblPlay.Size = new System.Drawing.Size(61, 14);
            this.lblPlay.TabIndex = 8;
            this.lblPlay.Text = "play quitly";
            // 
            // cboQuitly
            // 
            this.cboQuitly.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboQuitly.DropDownWidth = 200;
            this.cboQuitly.FormattingEnabled = true;
            this.cboQuitly.Location = new System.Drawing.Point(124, 11);
            this.cboQuitly.Name = "cboQuitly";
            this.cboQuitly.Size = new System.Drawing.Size(159, 22);
            this.cboQuitly.TabIndex = 7;
            this.cboQuitly.SelectedIndexChanged += new System.EventHandler(this.cboQuitly_SelectedIndexChanged);
            // 
            // chbMute
            // 
            this.chbMute.AutoSize = true;
            this.chbMute.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chbMute.Location = new System.Drawing.Point(124, 39);
            this.chbMute.Name = "chbMute";
            this.chbMute.Size = new System.Drawing.Size(52, 18);
            this.chbMute.TabIndex = 5;
            this.chbMute.Text = "mute";
            this.chbMute.UseVisualStyleBackColor = true;
            this.chbMute.CheckedChanged += new System.EventHandler(this.chbMute_CheckedChanged);
            // 
            // fbtnSame
            // 
            this.fbtnSame.BackColor = System.Drawing.Color.Transparent;
            this.fbtnSame.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.fbtnSame.bVisText = false;
            this.fbtnSame.Font = new System.Drawing.Font("Tahoma", 8F);
            this.fbtnSame.Location = new System.Drawing.Point(259, 36);
            this.fbtnSame.Name = "fbtnSame";
            this.fbtnSame.Size = new System.Drawing.Size(20, 20);
            this.fbtnSame.TabIndex = 6;
            this.fbtnSame.Click += new System.EventHandler(this.fbtnSame_Click);
            // 
            // ucPublish
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(244)))), ((int)(((byte)(243)))));
            this.Controls.Add(this.grbPub);
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.Name = "ucPublish";
            this.Size = new System.Drawing.Size(302, 141);
            this.grbPub.ResumeLayout(false);
            this.grbPub.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        
        private System.Windows.Forms.ComboBox cboPublish;
        private System.Windows.Forms.Label lblPublish;
        private System.Windows.Forms.CheckBox cbRever;
        private System.Windows.Forms.CheckBox chbFree;
        private System.Windows.Forms.CheckBox chbAutoSkip;
        private System.Windows.Forms.GroupBox grbPub;
        private System.Windows.Forms.CheckBox chbMute;
        private CControl.flatButton fbtnSame;
        private System.Windows.Forms.ToolTip tool;
        private System.Windows.Forms.ComboBox cboQuitly;
        private System.Windows.Forms.Label lblPlay;
        private System.Windows.Forms.Label lblInfo;
    }
}
