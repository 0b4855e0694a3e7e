using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace elvelia.PopForm
{
    /// <summary>
    /// Log settings: the folder whose *.log files LogView loads when it opens
    /// (DataCenter.sLogPath). OK stores the folder; Cancel leaves it unchanged.
    /// </summary>
    public class LogSet : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblDir;
        private TextBox txtDir;
        private Button btnBrowse;
        private Button btnSure;
        private Button btnCancel;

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
            this.lblDir = new Label();
            this.txtDir = new TextBox();
            this.btnBrowse = new Button();
            this.btnSure = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblDir
            // 
            this.lblDir.AutoSize = true;
            this.lblDir.Location = new Point(10, 12);
            this.lblDir.Name = "lblDir";
            this.lblDir.Size = new Size(45, 13);
            this.lblDir.TabIndex = 0;
            this.lblDir.Text = "logdir";
            // 
            // txtDir
            // 
            this.txtDir.Location = new Point(96, 8);
            this.txtDir.Name = "txtDir";
            this.txtDir.Size = new Size(245, 20);
            this.txtDir.TabIndex = 1;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new Point(347, 7);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new Size(30, 22);
            this.btnBrowse.TabIndex = 2;
            this.btnBrowse.Text = "...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            // 
            // btnSure
            // 
            this.btnSure.Location = new Point(96, 40);
            this.btnSure.Name = "btnSure";
            this.btnSure.Size = new Size(75, 23);
            this.btnSure.TabIndex = 3;
            this.btnSure.Text = "ok";
            this.btnSure.UseVisualStyleBackColor = true;
            this.btnSure.Click += new EventHandler(this.btnSure_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(227, 40);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // LogSet
            // 
            this.AcceptButton = this.btnSure;
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(168, 213, 235);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(386, 72);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSure);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.txtDir);
            this.Controls.Add(this.lblDir);
            this.Font = new Font("Tahoma", 8F);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LogSet";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "LogSet";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public LogSet()
        {
            InitializeComponent();
            this.Text = DataCenter.GetValueByKey("logset", 3);
            this.lblDir.Text = DataCenter.GetValueByKey("logdir", 3);
            this.btnSure.Text = DataCenter.GetValueByKey("ok", 3);
            this.btnCancel.Text = DataCenter.GetValueByKey("cancel", 3);
            // The box shows the stored folder, and a null folder shows it empty.
            this.txtDir.Text = DataCenter.sLogPath;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fld = new FolderBrowserDialog();
            // Only an existing folder is preset, so a mistyped path does not reach the browser.
            if (Directory.Exists(txtDir.Text))
            {
                fld.SelectedPath = txtDir.Text;
            }
            // Cancelling the browser keeps whatever was typed.
            if (fld.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            txtDir.Text = fld.SelectedPath;
        }

        private void btnSure_Click(object sender, EventArgs e)
        {
            // An empty entry clears the folder, so LogView loads nothing when it opens.
            string sdir = txtDir.Text.Trim();
            DataCenter.sLogPath = sdir.Length > 0 ? sdir : null;
            // btnSure has no DialogResult of its own, so OK is set here for the caller to see.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
