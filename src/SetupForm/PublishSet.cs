/*
 * Dialog for choosing whether to publish as plain files or compressed, with an optional password
 * for the compressed form. The radio-button and checkbox handlers keep the encryption checkbox and
 * password box enabled in step with the chosen mode. On OK, the public fields iType and sPwd carry
 * the choice back to the caller. Cancel closes the dialog through the DialogResult set on its
 * button.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using elvelia.FunctionClass;

namespace elvelia.SetupForm
{
    public class PublishSet : Form
    {
        private System.ComponentModel.IContainer components;
        private RadioButton rbtnFile;
        private RadioButton rbtnZip;
        private CheckBox chbPwd;
        private TextBox txtPwd;
        private Button btnSure;
        private Label lblPwd;
        private Button btnCancel;
        /// <summary>
        /// Set only by btnSure_Click: 1 for file publishing, 2 for compressed.
        /// </summary>
        public int iType;
        /// <summary>
        /// Assigned only when compression and encryption are both checked. Otherwise it keeps its
        /// earlier value, which is null on a new instance.
        /// </summary>
        public string sPwd;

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
            this.rbtnFile = new System.Windows.Forms.RadioButton();
            this.rbtnZip = new System.Windows.Forms.RadioButton();
            this.chbPwd = new System.Windows.Forms.CheckBox();
            this.txtPwd = new System.Windows.Forms.TextBox();
            this.btnSure = new System.Windows.Forms.Button();
            this.lblPwd = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();

            // 
            // rbtnFile
            // 
            this.rbtnFile.AutoSize = true;
            this.rbtnFile.BackColor = System.Drawing.Color.Transparent;
            this.rbtnFile.Checked = true;
            this.rbtnFile.Location = new System.Drawing.Point(20, 10);
            this.rbtnFile.Name = "rbtnFile";
            this.rbtnFile.Size = new System.Drawing.Size(41, 17);
            this.rbtnFile.TabIndex = 8;
            this.rbtnFile.TabStop = true;
            this.rbtnFile.Text = "File";
            this.rbtnFile.UseVisualStyleBackColor = false;
            this.rbtnFile.CheckedChanged += new System.EventHandler(this.rbtnFile_CheckedChanged);
            // 
            // rbtnZip
            // 
            this.rbtnZip.AutoSize = true;
            this.rbtnZip.BackColor = System.Drawing.Color.Transparent;
            this.rbtnZip.Location = new System.Drawing.Point(20, 35);
            this.rbtnZip.Name = "rbtnZip";
            this.rbtnZip.Size = new System.Drawing.Size(86, 17);
            this.rbtnZip.TabIndex = 9;
            this.rbtnZip.Text = "Compression";
            this.rbtnZip.UseVisualStyleBackColor = false;
            this.rbtnZip.CheckedChanged += new System.EventHandler(this.rbtnZip_CheckedChanged);
            // 
            // chbPwd
            // 
            this.chbPwd.AutoSize = true;
            this.chbPwd.BackColor = System.Drawing.Color.Transparent;
            this.chbPwd.Enabled = false;
            this.chbPwd.Location = new System.Drawing.Point(40, 60);
            this.chbPwd.Name = "chbPwd";
            this.chbPwd.Size = new System.Drawing.Size(77, 17);
            this.chbPwd.TabIndex = 10;
            this.chbPwd.Text = "Encryption";
            this.chbPwd.UseVisualStyleBackColor = false;
            this.chbPwd.CheckedChanged += new System.EventHandler(this.chbPwd_CheckedChanged);
            // 
            // txtPwd
            // 
            this.txtPwd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)); 
            this.txtPwd.Enabled = false;
            this.txtPwd.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtPwd.Location = new System.Drawing.Point(111, 85);
            this.txtPwd.Name = "txtPwd";
            this.txtPwd.Size = new System.Drawing.Size(145, 20);
            this.txtPwd.TabIndex = 11;
            // 
            // btnSure
            // 
            this.btnSure.Location = new System.Drawing.Point(20, 115);
            this.btnSure.Name = "btnSure";
            this.btnSure.Size = new System.Drawing.Size(96, 25);
            this.btnSure.TabIndex = 12;
            this.btnSure.Text = "Ok";
            this.btnSure.UseVisualStyleBackColor = true;
            this.btnSure.Click += new System.EventHandler(this.btnSure_Click);
            // 
            // lblPwd
            // 
            this.lblPwd.AutoSize = true;
            this.lblPwd.BackColor = System.Drawing.Color.Transparent;
            this.lblPwd.Location = new System.Drawing.Point(40, 85);
            this.lblPwd.Name = "lblPwd";
            this.lblPwd.Size = new System.Drawing.Size(53, 13);
            this.lblPwd.TabIndex = 7;
            this.lblPwd.Text = "Password";
            this.lblPwd.Click += new System.EventHandler(this.lblPwd_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(180, 115);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(96, 25);
            this.btnCancel.TabIndex = 13;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // PublishSet
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(168)), ((int)(213)), ((int)(235)));
            this.ClientSize = new System.Drawing.Size(294, 147);
            this.Controls.Add(this.rbtnFile);
            this.Controls.Add(this.rbtnZip);
            this.Controls.Add(this.chbPwd);
            this.Controls.Add(this.txtPwd);
            this.Controls.Add(this.btnSure);
            this.Controls.Add(this.lblPwd);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Tahoma", 8F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PublishSet";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Publish Set";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Runs after InitializeComponent so the looked-up captions replace the designer text.
        /// </summary>
        public PublishSet()
        {
            InitializeComponent();
            this.Text = DataCenter.GetValueByKey("publishtype", 3);
            this.rbtnFile.Text = DataCenter.GetValueByKey("filepublish", 3);
            this.rbtnZip.Text = DataCenter.GetValueByKey("zippublish", 3);
            this.btnSure.Text = DataCenter.GetValueByKey("yes", 3);
            this.btnCancel.Text = DataCenter.GetValueByKey("cancel", 3);
            this.chbPwd.Text = DataCenter.GetValueByKey("zippwd", 3);
            this.lblPwd.Text = DataCenter.GetValueByKey("newpwd", 3);
        }

        private void rbtnZip_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.rbtnZip.Checked)
            {
                return;
            }
            this.chbPwd.Enabled = this.rbtnZip.Checked;
        }

        /// <summary>
        /// Clearing chbPwd raises chbPwd_CheckedChanged, which disables txtPwd. The explicit
        /// disable covers the case where chbPwd was already unchecked and no event fires.
        /// </summary>
        private void rbtnFile_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.rbtnFile.Checked)
            {
                return;
            }
            this.chbPwd.Checked = false;
            this.txtPwd.Enabled = false;
        }

        private void chbPwd_CheckedChanged(object sender, EventArgs e)
        {
            this.txtPwd.Enabled = this.chbPwd.Checked;
        }

        /// <summary>
        /// With Compression and Encryption checked and " abc " typed, iType becomes 2 and sPwd
        /// becomes "abc".
        /// </summary>
        private void btnSure_Click(object sender, EventArgs e)
        {
            if (this.rbtnFile.Checked)
            {
                this.iType = 1;
            }
            else if (this.rbtnZip.Checked)
            {
                if (this.chbPwd.Checked)
                {
                    this.sPwd = this.txtPwd.Text.Trim();
                }
                this.iType = 2;
            }
            this.DialogResult = DialogResult.OK;
        }

        private void lblPwd_Click(object sender, EventArgs e)
        {

        }
    }
}
