namespace elvelia.UIForm
{
    partial class uiImgLink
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
            this.picb = new System.Windows.Forms.PictureBox();
            this.fbtnCreate = new elvelia.CControl.flatButton();
            ((System.ComponentModel.ISupportInitialize)(this.picb)).BeginInit();
            this.SuspendLayout();
            // 
            // picb
            // 
            this.picb.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picb.Dock = System.Windows.Forms.DockStyle.Left;
            this.picb.Location = new System.Drawing.Point(0, 0);
            this.picb.Name = "picb";
            this.picb.Size = new System.Drawing.Size(35, 23);
            this.picb.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picb.TabIndex = 2;
            this.picb.TabStop = false;
            // 
            // fbtnCreate
            // 
            this.fbtnCreate.BackColor = System.Drawing.Color.Transparent;
            this.fbtnCreate.bVisText = true;
            this.fbtnCreate.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.fbtnCreate.Location = new System.Drawing.Point(36, 1);
            this.fbtnCreate.Name = "fbtnCreate";
            this.fbtnCreate.Size = new System.Drawing.Size(49, 22);
            this.fbtnCreate.TabIndex = 1;
            this.fbtnCreate.Text = "create";
            this.fbtnCreate.Click += new System.EventHandler(this.fbtnCreate_Click);
            // 
            // uiImgLink
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.fbtnCreate);
            this.Controls.Add(this.picb);
            this.Font = new System.Drawing.Font("Tahoma", 8F);
            this.Name = "uiImgLink";
            this.Size = new System.Drawing.Size(84, 23);
            ((System.ComponentModel.ISupportInitialize)(this.picb)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.PictureBox picb;
        private elvelia.CControl.flatButton fbtnCreate;
    }
}
