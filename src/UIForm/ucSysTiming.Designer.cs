namespace elvelia.UiForm
{
    partial class ucSysTiming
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
            this.lblLed = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.panLeds = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // lblLed
            // 
            this.lblLed.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblLed.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblLed.Location = new System.Drawing.Point(0, 0);
            this.lblLed.Name = "lblLed";
            this.lblLed.Size = new System.Drawing.Size(30, 39);
            this.lblLed.TabIndex = 1;
            this.lblLed.Text = "LED";
            this.lblLed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnOK
            // 
            this.btnOK.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnOK.Location = new System.Drawing.Point(0, 39);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(136, 20);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "ok";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // panLeds
            // 
            this.panLeds.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panLeds.Location = new System.Drawing.Point(30, 0);
            this.panLeds.Margin = new System.Windows.Forms.Padding(0);
            this.panLeds.Name = "panLeds";
            this.panLeds.Size = new System.Drawing.Size(106, 39);
            this.panLeds.TabIndex = 4;
            // 
            // ucSysTiming
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panLeds);
            this.Controls.Add(this.lblLed);
            this.Controls.Add(this.btnOK);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ucSysTiming";
            this.Size = new System.Drawing.Size(136, 59);
            this.VisibleChanged += new System.EventHandler(this.ucSysTiming_VisibleChanged);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblLed;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Panel panLeds;
    }
}
