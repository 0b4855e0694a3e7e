/*
 * Login form for the start-up check, whose visible texts are all replaced at construction by
 * DataCenter.GetValueByKey lookups. Both buttons carry DialogResult.Cancel, so the dialog result
 * never tells OK from cancel; only the DataCenter login flags record which role got in.
 */
using System.Drawing;
using System.Windows.Forms;

namespace elvelia.PopForm
{
    /// <summary>
    /// The login dialog shown at start-up (DataCenter constructor, startWithLogin): user "admin"
    /// with the admin password sets DataCenter.adminLogin, user "operator" with the operator
    /// password sets DataCenter.operatorLogin; anything else leaves both false. OK closes the dialog
    /// either way, and the caller ends the program when neither flag is set.
    /// </summary>
    public class Main : Form
    {
        private System.ComponentModel.IContainer components;

        private TextBox textBox1;

        private Label tip;

        private TextBox textBox2;

        private Label label1;

        private Button cancelBut;

        private Button okBut;

        /// <summary>
        /// imode is the caller's mode; the only caller (start-up login) passes 0.
        /// </summary>
        public Main(int imode)
        {
            // This must come first, because it creates the controls whose texts are set next.
            InitializeComponent();
            this.Text = DataCenter.GetValueByKey("userlogin", 3);
            tip.Text = DataCenter.GetValueByKey("user", 3);
            label1.Text = DataCenter.GetValueByKey("pass", 3);
            okBut.Text = DataCenter.GetValueByKey("ok", 3);
            cancelBut.Text = DataCenter.GetValueByKey("cancel", 3);
        }

        private void okBut_Click(object sender, System.EventArgs e)
        {
            // The role is named by the user box; its password is the one DataCenter keeps for
            // that role (config adminPasswordLogin / operatorPasswordLogin).
            string suser = textBox1.Text.Trim();
            // Only the user name is trimmed, and both comparisons are exact and case-sensitive: "
            // admin " matches, but "Admin" does not.
            if (suser == "admin" && textBox2.Text == DataCenter.m_adminPassword)
            {
                // This handler only sets flags and never clears them, so a failed second try
                // leaves an earlier success in place.
                DataCenter.adminLogin = true;
            }
            else if (suser == "operator" && textBox2.Text == DataCenter.m_operatorPassword)
            {
                DataCenter.operatorLogin = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The captions set here are overwritten by the constructor's lookups.
        /// </summary>
        private void InitializeComponent()
        {
            textBox1 = new TextBox();
            tip = new Label();
            textBox2 = new TextBox();
            label1 = new Label();
            cancelBut = new Button();
            okBut = new Button();
            this.SuspendLayout();
            textBox1.Location = new Point(77, 13);
            textBox1.Name = "textBox1";
            textBox1.PasswordChar = '*';
            textBox1.Size = new Size(196, 21);
            textBox1.TabIndex = 5;
            tip.AutoSize = true;
            tip.BackColor = Color.Transparent;
            tip.Font = new Font("Tahoma", 8f);
            tip.ForeColor = Color.Black;
            tip.Location = new Point(11, 17);
            tip.Name = "tip";
            tip.Size = new Size(43, 13);
            tip.TabIndex = 4;
            tip.Text = "用户名";
            textBox2.Location = new Point(77, 48);
            textBox2.Name = "textBox2";
            textBox2.PasswordChar = '*';
            textBox2.Size = new Size(196, 21);
            textBox2.TabIndex = 7;
            label1.AutoSize = true;
            label1.BackColor = Color.Transparent;
            label1.Font = new Font("Tahoma", 8f);
            label1.ForeColor = Color.Black;
            label1.Location = new Point(16, 52);
            label1.Name = "label1";
            label1.Size = new Size(31, 13);
            label1.TabIndex = 6;
            label1.Text = "密码";
            cancelBut.DialogResult = DialogResult.Cancel;
            cancelBut.Font = new Font("Tahoma", 8f);
            cancelBut.Location = new Point(167, 92);
            cancelBut.Name = "cancelBut";
            cancelBut.Size = new Size(78, 26);
            cancelBut.TabIndex = 9;
            cancelBut.Text = "取消";
            cancelBut.UseVisualStyleBackColor = true;
            okBut.DialogResult = DialogResult.Cancel;
            okBut.Font = new Font("Tahoma", 8f);
            okBut.Location = new Point(25, 92);
            okBut.Name = "okBut";
            okBut.Size = new Size(78, 26);
            okBut.TabIndex = 8;
            okBut.Text = "确认";
            okBut.UseVisualStyleBackColor = true;
            okBut.Click += new System.EventHandler(okBut_Click);
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(168, 213, 235);
            this.ClientSize = new Size(284, 133);
            this.Controls.Add(cancelBut);
            this.Controls.Add(okBut);
            this.Controls.Add(textBox2);
            this.Controls.Add(label1);
            this.Controls.Add(textBox1);
            this.Controls.Add(tip);
            this.Name = "UserLogin";
            this.Text = "UserLogin";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
