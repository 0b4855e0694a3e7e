/*
 * A small modal dialog asks for a password and checks it against DataCenter.sRunPass, with its
 * texts read from DataCenter by key. The byte given to the constructor sets bmode. In mode 1 a
 * wrong entry costs one of the three tries in isum, and a right one clears the stored password and
 * BRunTime. In mode 0 a wrong entry only shows an error. The dialog closes with OK on a match,
 * when no password is stored, or for any other mode value.
 */
using System;
using System.Windows.Forms;


namespace elvelia
{
    namespace PopForm
    {
        public class GuidePass : Form
        {
            private System.ComponentModel.IContainer components = null;
            private System.Windows.Forms.Label lblPass;
            private System.Windows.Forms.TextBox txtPass;
            private System.Windows.Forms.Button btnSure;
            private System.Windows.Forms.Button btnCancel;
            private System.Windows.Forms.Label lblTIp;
            byte bmode;
            int isum;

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
                this.lblPass = new System.Windows.Forms.Label();
                this.txtPass = new System.Windows.Forms.TextBox();
                this.btnSure = new System.Windows.Forms.Button();
                this.btnCancel = new System.Windows.Forms.Button();
                this.lblTIp = new System.Windows.Forms.Label();
                this.SuspendLayout();
                // 
                // lblPass
                // 
                this.lblPass.AutoSize = true;
                this.lblPass.Location = new System.Drawing.Point(13, 44);
                this.lblPass.Name = "lblPass";
                this.lblPass.Size = new System.Drawing.Size(29, 13);
                this.lblPass.TabIndex = 0;
                this.lblPass.Text = "pass";
                // 
                // txtPass
                // 
                this.txtPass.Location = new System.Drawing.Point(81, 40);
                this.txtPass.Name = "txtPass";
                this.txtPass.PasswordChar = '*';
                this.txtPass.Size = new System.Drawing.Size(115, 20);
                this.txtPass.TabIndex = 1;
                // 
                // btnSure
                // 
                this.btnSure.Location = new System.Drawing.Point(22, 76);
                this.btnSure.Name = "btnSure";
                this.btnSure.Size = new System.Drawing.Size(75, 25);
                this.btnSure.TabIndex = 2;
                this.btnSure.Text = "sure";
                this.btnSure.UseVisualStyleBackColor = true;
                this.btnSure.Click += new System.EventHandler(this.btnSure_Click);
                // 
                // btnCancel
                // 
                this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                this.btnCancel.Location = new System.Drawing.Point(179, 76);
                this.btnCancel.Name = "btnCancel";
                this.btnCancel.Size = new System.Drawing.Size(75, 25);
                this.btnCancel.TabIndex = 3;
                this.btnCancel.Text = "cancel";
                this.btnCancel.UseVisualStyleBackColor = true;
                // 
                // lblTIp
                // 
                this.lblTIp.AutoSize = true;
                this.lblTIp.Location = new System.Drawing.Point(14, 9);
                this.lblTIp.Name = "lblTIp";
                this.lblTIp.Size = new System.Drawing.Size(0, 13);
                this.lblTIp.TabIndex = 4;
                // 
                // GuidePass
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.BackColor = System.Drawing.Color.FromArgb(168, 213, 235);
                this.ClientSize = new System.Drawing.Size(278, 110);
                this.Controls.Add(this.lblTIp);
                this.Controls.Add(this.btnCancel);
                this.Controls.Add(this.btnSure);
                this.Controls.Add(this.txtPass);
                this.Controls.Add(this.lblPass);
                this.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
                this.MaximizeBox = false;
                this.MinimizeBox = false;
                this.Name = "GuidePass";
                this.ShowIcon = false;
                this.ShowInTaskbar = false;
                this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                this.Text = "Guide";
                this.ResumeLayout(false);
                this.PerformLayout();
            }

            public GuidePass(byte b)
            {
                InitializeComponent();
                this.Text = DataCenter.GetValueByKey("softusertime", 3);
                lblPass.Text = DataCenter.GetValueByKey("newpwd", 3);
                btnSure.Text = DataCenter.GetValueByKey("ok", 3);
                btnCancel.Text = DataCenter.GetValueByKey("cancel", 3);
                isum = 3; bmode = b;
                if (bmode == 1) { lblTIp.Text = DataCenter.GetValueByKey("softtimeend", 3);}
            }

            private void btnSure_Click(object sender, EventArgs e)
            {
                Compare(txtPass.Text);
                // Example in mode 1: isum goes 3, 2, 1, 0 over three wrong entries, and the third
                // one ends the whole process with exit code 0.
                if (isum <= 0)
                {
                    System.Environment.Exit(0);
                }
            }

            void Compare(string sval)
            {
                if(DataCenter.sRunPass != null && DataCenter.sRunPass.Length >= 1)
                {
                switch (bmode)
                {
                    case 0:
                    if (sval != DataCenter.sRunPass)
                    {
                        DataCenter.ShowDig(null, DataCenter.GetValueByKey("error", 3),3,1,this);
                        return;
                    }
                     break;
                    case 1:
                    if (sval != DataCenter.sRunPass)
                    {
                        DataCenter.ShowDig(null, DataCenter.GetValueByKey("error", 3),3,1,this);
                        txtPass.Text = null; isum--;
                        return;
                    }
                    else//解密
                    { DataCenter.sRunPass = null; DataCenter.BRunTime = false;}
                     break;
                    }
                }
                // Reached only on a match, on a null or empty stored password, or on a mode other
                // than 0 and 1.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }
    }
}
