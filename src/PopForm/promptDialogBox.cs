/*
 * Shows a modal prompt with a message and one button for each string in operate. Clicking any of
 * these buttons stores its caption in clickContent and closes the dialog with OK, so callers read
 * clickContent after ShowDialog returns OK.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace elvelia.PopForm
{
    public class promptDialogBox : Form
    {
        private System.ComponentModel.IContainer components;
        private Label tip;

        private string promotContent;
        private string[] operate;
        public string clickContent;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(promptDialogBox));
            this.tip = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // tip
            // 
            this.tip.BackColor = System.Drawing.Color.Transparent;
            this.tip.Font = new System.Drawing.Font("Tahoma", 8F);
            this.tip.ForeColor = Color.Black;
            this.tip.Location = new System.Drawing.Point(47, 21);
            this.tip.Name = "tip";
            this.tip.Size = new System.Drawing.Size(191, 23);
            this.tip.TabIndex = 0;
            this.tip.Text = "请输入密码";
            // 
            // promptDialogBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(168)), ((int)(213)), ((int)(235)));
            this.ClientSize = new System.Drawing.Size(283, 115);
            this.Controls.Add(this.tip);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "promptDialogBox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "提示";
            this.ResumeLayout(false);

        }

        /// <summary>
        /// operate must not be null, because its Length is read without a check. An empty array
        /// gives a dialog with no buttons of its own.
        /// </summary>
        public promptDialogBox(string promotContent, string[] operate)
        {
            this.promotContent = promotContent;
            this.operate = operate;
            this.InitializeComponent();
            this.Text = DataCenter.GetValueByKey("promote", 3);
            // A null or empty promotContent keeps the label text set in InitializeComponent.
            if (!string.IsNullOrEmpty(promotContent))
            {
                this.tip.Text = promotContent;
            }
            Button[] btn = new Button[operate.Length];
            // Buttons sit in one row at y=80, each 75 wide with a gap of 10, so three buttons
            // start at x=10, 95 and 180.
            int x = 10;
            for (int i = 0; i < operate.Length; i++)
            {
                btn[i] = new Button();
                btn[i].Location = new System.Drawing.Point(x, 80);
                btn[i].Name = operate[i];
                btn[i].Size = new System.Drawing.Size(75, 23);
                btn[i].TabIndex = 1;
                btn[i].Text = operate[i];
                btn[i].Click += new EventHandler(button1_Click);
                this.Controls.Add(btn[i]);
                x += btn[i].Width + 10;
            }
        }

        /// <summary>
        /// Every generated button shares this handler, so the caption is taken from sender.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            this.clickContent = ((Button)sender).Text;
            this.DialogResult = DialogResult.OK;
        }
    }
}
