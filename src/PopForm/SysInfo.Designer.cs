using System.Drawing;
using System.Windows.Forms;

namespace elvelia.PopForm
{
    public class SysInfo : Form
    {
        private System.ComponentModel.IContainer components;

        private RichTextBox rtxtInfo;

        public SysInfo(string sval)
        {
            this.InitializeComponent();
            Text = DataCenter.GetValueByKey("hardware", 3);
            rtxtInfo.Text = sval;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SysInfo));
            rtxtInfo = new RichTextBox();
            this.SuspendLayout();
            rtxtInfo.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            rtxtInfo.Font = new Font("Tahoma", 9f);
            rtxtInfo.Location = new Point(12, 13);
            rtxtInfo.Name = "rtxtInfo";
            rtxtInfo.Size = new Size(562, 507);
            rtxtInfo.TabIndex = 0;
            rtxtInfo.Text = "";
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(168, 213, 235);
            this.ClientSize = new Size(586, 533);
            this.Controls.Add(rtxtInfo);
            this.Font = new Font("Tahoma", 8f);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "SysInfo";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
