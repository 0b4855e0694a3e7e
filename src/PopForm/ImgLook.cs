using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using elvelia.FunctionClass;

namespace elvelia.PopForm
{
    /// <summary>
    /// Picture viewer: GetImg loads a picture file, and the dialog shows it scaled to fit,
    /// at most its own size and at most the working area of the screen.
    /// </summary>
    public class ImgLook : Form
    {
        private System.ComponentModel.IContainer components = null;
        private PictureBox picbImg;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // The picture belongs to this form, so it is disposed with it.
                if (picbImg.Image != null)
                {
                    picbImg.Image.Dispose();
                    picbImg.Image = null;
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.picbImg = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picbImg)).BeginInit();
            this.SuspendLayout();
            // 
            // picbImg
            // 
            this.picbImg.BackColor = Color.Black;
            this.picbImg.Dock = DockStyle.Fill;
            this.picbImg.Location = new Point(0, 0);
            this.picbImg.Name = "picbImg";
            this.picbImg.Size = new Size(400, 300);
            this.picbImg.SizeMode = PictureBoxSizeMode.Zoom;
            this.picbImg.TabIndex = 0;
            this.picbImg.TabStop = false;
            // 
            // ImgLook
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(168, 213, 235);
            this.ClientSize = new Size(400, 300);
            this.Controls.Add(this.picbImg);
            this.Font = new Font("Tahoma", 8F);
            this.MinimizeBox = false;
            this.Name = "ImgLook";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "ImgLook";
            ((System.ComponentModel.ISupportInitialize)(this.picbImg)).EndInit();
            this.ResumeLayout(false);
        }

        public ImgLook()
        {
            InitializeComponent();
            this.Text = DataCenter.GetValueByKey("picture", 3);
        }

        /// <summary>
        /// Loads the picture; a file that is not a picture leaves the view empty.
        /// </summary>
        public void GetImg(string path)
        {
            Image img = ImgClass.GetImg(path);
            if (picbImg.Image != null)
            {
                // Each call replaces the picture, so the previous one is disposed before the new
                // one is set.
                picbImg.Image.Dispose();
            }
            picbImg.Image = img;
            this.Text = DataCenter.GetValueByKey("picture", 3) + " - " + Path.GetFileName(path);
            // With no picture the window keeps its current size.
            if (img == null)
            {
                return;
            }
            // The limit is 90% of the working area of this form's screen. For example, 1920x1040
            // allows 1728x936, and a 3000x1500 picture scales by min(0.576, 0.624) to 1728x864.
            Rectangle rcWork = Screen.GetWorkingArea(this);
            int imaxw = rcWork.Width * 9 / 10;
            int imaxh = rcWork.Height * 9 / 10;
            int iw = img.Width, ih = img.Height;
            if (iw > imaxw || ih > imaxh)
            {
                // Scaled down by the smaller ratio so the whole picture keeps its shape.
                double dscale = Math.Min((double)imaxw / iw, (double)imaxh / ih);
                iw = (int)(iw * dscale);
                ih = (int)(ih * dscale);
            }
            // A floor of 100x50 keeps the window of a tiny picture usable.
            this.ClientSize = new Size(Math.Max(iw, 100), Math.Max(ih, 50));
        }
    }
}
