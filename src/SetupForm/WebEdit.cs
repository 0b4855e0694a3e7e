/*
 * Shows a small dialog for entering a web address and hands back the trimmed text through
 * sWebFile. The constructor sets localized captions and prefills the box. The Sure button and the
 * Enter key both run Sumite, which closes with OK for non-empty text and Cancel otherwise, while
 * the Cancel button closes through its own DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using elvelia;
using elvelia.UIForm;

namespace elvelia.SetupForm
{
    public class WebEdit : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Button btnSure;
        private Button btnCancel;
        private Label lblWeb;
        private TextBox txtWeb;

        /// <summary>
        /// Holds the constructor argument until Sumite replaces it, so after the Cancel button it
        /// still has the original value, and after an empty submit it is an empty string.
        /// </summary>
        public string sWebFile = null;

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
            this.btnSure = new Button();
            this.btnCancel = new Button();
            this.lblWeb = new Label();
            this.txtWeb = new TextBox();
            this.SuspendLayout();
            // 
            // btnSure
            // 
            this.btnSure.Location = new Point(66, 37);
            this.btnSure.Name = "btnSure";
            this.btnSure.Size = new Size(75, 23);
            this.btnSure.TabIndex = 2;
            this.btnSure.Text = "sure";
            this.btnSure.UseVisualStyleBackColor = true;
            this.btnSure.Click += new EventHandler(this.btnSure_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(227, 37);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // lblWeb
            // 
            this.lblWeb.AutoSize = true;
            this.lblWeb.Location = new Point(10, 12);
            this.lblWeb.Name = "lblWeb";
            this.lblWeb.Size = new Size(27, 13);
            this.lblWeb.TabIndex = 0;
            this.lblWeb.Text = "web";
            // 
            // txtWeb
            // 
            this.txtWeb.Location = new Point(66, 8);
            this.txtWeb.Name = "txtWeb";
            this.txtWeb.Size = new Size(275, 20);
            this.txtWeb.TabIndex = 1;
            this.txtWeb.KeyPress += new KeyPressEventHandler(this.txtWeb_KeyPress);
            // 
            // WebEdit
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(168, 213, 235);
            this.ClientSize = new Size(345, 59);
            this.ControlBox = false;
            this.Controls.Add(this.txtWeb);
            this.Controls.Add(this.lblWeb);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSure);
            this.Font = new Font("Tahoma", 8F);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WebEdit";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Web";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public WebEdit(string sfile)
        {
            InitializeComponent();

            this.Text = DataCenter.GetValueByKey("webs", 3);
            this.lblWeb.Text = DataCenter.GetValueByKey("website", 3);
            this.btnSure.Text = DataCenter.GetValueByKey("ok", 3);
            this.btnCancel.Text = DataCenter.GetValueByKey("cancel", 3);
            sWebFile = sfile;

            if (sfile != null && sfile.Length > 0)
            {
                this.txtWeb.Text = sfile;
            }
        }

        private void btnSure_Click(object sender, EventArgs e)
        {
            Sumite();
        }

        private void txtWeb_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r') Sumite();
        }

        private void Sumite()
        {
            sWebFile = txtWeb.Text.Trim();

            // Whitespace-only input also counts as empty because the text is trimmed first.
            if (sWebFile.Length < 1)
                DialogResult = System.Windows.Forms.DialogResult.Cancel;
            else
                DialogResult = System.Windows.Forms.DialogResult.OK;

            Close();
        }
    }
}
