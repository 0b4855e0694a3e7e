/*
 * Dialog that asks for one program name. The constructor swaps the designer captions for language
 * strings (mode 3) and can prefill a name. Enter in the text box and the sure button both run
 * Sumite. Sumite either rejects the input with a message and keeps the dialog open, or stores the
 * trimmed name in obligateFilename and closes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace elvelia.SetupForm
{
    /// <summary>
    /// Asks the name of a quick (obligate) program. The name becomes an entry of the device's
    /// ';'-separated obligatelist and part of its folder "media"+name, so it may hold neither ';'
    /// nor a character a file name cannot. Cancel, or an empty name, leaves obligateFilename empty.
    /// </summary>
    public class obligateProgram : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblName;
        private TextBox txtName;
        private Button btnSure;
        private Button btnCancel;

        /// <summary>
        /// The name entered; empty when the dialog was cancelled.
        /// </summary>
        public string obligateFilename = string.Empty;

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
            this.lblName = new Label();
            this.txtName = new TextBox();
            this.btnSure = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new Point(10, 12);
            this.lblName.Name = "lblName";
            this.lblName.Size = new Size(33, 13);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "name";
            // 
            // txtName
            // 
            this.txtName.Location = new Point(96, 8);
            this.txtName.Name = "txtName";
            this.txtName.Size = new Size(245, 20);
            this.txtName.TabIndex = 1;
            this.txtName.KeyPress += new KeyPressEventHandler(this.txtName_KeyPress);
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
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // obligateProgram
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(168, 213, 235);
            this.ClientSize = new Size(350, 68);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSure);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblName);
            this.Font = new Font("Tahoma", 8F);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "obligateProgram";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "obligateProgram";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// brename: the title reads "rename" instead of "new program"; oname: the name shown at
        /// first (null for none). HostSend asks a new name: (false, null).
        /// </summary>
        public obligateProgram(bool brename, object oname)
        {
            InitializeComponent();
            // This must follow InitializeComponent, which would otherwise overwrite these texts
            // with the designer's fixed captions.
            this.Text = DataCenter.GetValueByKey(brename ? "rename" : "newProgram", 3);
            this.lblName.Text = DataCenter.GetValueByKey("enterName", 3);
            this.btnSure.Text = DataCenter.GetValueByKey("ok", 3);
            this.btnCancel.Text = DataCenter.GetValueByKey("cancel", 3);
            if (oname != null)
            {
                this.txtName.Text = oname.ToString();
            }
        }

        private void btnSure_Click(object sender, EventArgs e)
        {
            Sumite();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // btnCancel's DialogResult already closes the dialog as Cancel, so this handler only
            // clears the name.
            obligateFilename = string.Empty;
        }

        private void txtName_KeyPress(object sender, KeyPressEventArgs e)
        {
            // '\r' is the key character of Enter, so pressing Enter submits the same way the sure
            // button does.
            if (e.KeyChar == '\r') Sumite();
        }

        private void Sumite()
        {
            string sname = txtName.Text.Trim();
            // Input such as " a;b " trims to "a;b" and is rejected for its ';'. The dialog then
            // stays open and obligateFilename keeps its previous value.
            if (sname.IndexOf(';') >= 0 || sname.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                DataCenter.ShowDig(null, DataCenter.GetValueByKey("errorinput", 3), 3, 1, this);
                return;
            }
            // A blank entry closes as Cancel with an empty name.
            obligateFilename = sname;
            // Input of "   " trims to "", so the dialog closes as Cancel with an empty name.
            DialogResult = sname.Length < 1 ? DialogResult.Cancel : DialogResult.OK;
            Close();
        }
    }
}
