using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using elvelia;

namespace elvelia.CControl
{
    public class ccButton : Button
    {
        private int pulseWidth;

        private RectangleF centerRect;

        private bool mouseOver;

        private bool pressed;

        private System.ComponentModel.IContainer components;

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(10)]
        [System.ComponentModel.Category("Appearance")]
        public int CornerRadius { get; set; }
        public ccButton()
        {
            this.InitializeComponent();
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);

            pulseWidth = 7;
            CornerRadius = 10;
            this.Image = null;
            this.Size = new Size(40, 40);
            centerRect = new RectangleF(pulseWidth, pulseWidth, Width - 2 * pulseWidth, Height - 2 * pulseWidth);
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            centerRect = new RectangleF(pulseWidth, pulseWidth, Width - 2 * pulseWidth, Height - 2 * pulseWidth);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaintBackground(pe);
            Graphics g = pe.Graphics;

            DrawCenter(g); 
            if (mouseOver) DrawHighLight(g);
            if(!pressed)
                DrawReflex(g);
        }

        protected virtual void DrawCenter(Graphics g)
        {
            if (this.Image != null)
            {
                //draw a image
                g.DrawImage(this.Image, centerRect);
            }
            using (GraphicsPath path = GetRoundRect(g, centerRect, CornerRadius))
            {
                Region region = new Region(path);
                Region old = this.Region;
                if (old != null && old.Equals(region, g))
                {
                    region.Dispose();
                }
                else
                {
                    this.Region = region;
                    if (old != null) old.Dispose();
                }
            }
        }

        protected virtual void DrawHighLight(Graphics g)
        {
            RectangleF rect = centerRect;
            rect.Inflate(-2, -2);
            using (Pen pen = new Pen(Color.FromArgb(60, Color.White), 4))
            using (GraphicsPath path = GetRoundRect(g, rect, CornerRadius))
            {
                g.DrawPath(pen, path);
            }
        }

        protected virtual void DrawReflex(Graphics g)
        {
            GraphicsPath path = new GraphicsPath();
            RectangleF effectRect = centerRect;
            effectRect.Height = effectRect.Height / 2f;
            effectRect.Height = effectRect.Height + effectRect.Height / 6f;
            path.AddRectangle(effectRect);
            using (LinearGradientBrush brush = new LinearGradientBrush(path.GetBounds(),Color.FromArgb(30, Color.White), 
                Color.FromArgb(60, Color.White), -90))
            {
                g.FillPath(brush, path);
            }
            path.Dispose();
        }

        public static GraphicsPath GetRoundRect(Graphics g, RectangleF rect, float radius)
        {
            GraphicsPath path = new GraphicsPath();
            float diameter = radius * 2;
            path.AddArc(rect.X + rect.Width - diameter, rect.Y, diameter, diameter, 270, 90);
            path.AddArc(rect.X + rect.Width - diameter, rect.Y + rect.Height - diameter, diameter, diameter, 0, 90);
            path.AddArc(rect.X, rect.Y + rect.Height - diameter, diameter, diameter, 90, 90);
            path.AddArc(rect.X, rect.Y, diameter, diameter, 180, 90);
            path.CloseFigure();
            return path;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (e.Button != MouseButtons.Left) return;
            pressed = true;
        }

        protected override void OnMouseMove(MouseEventArgs mevent)
        {
            base.OnMouseMove(mevent);

            mouseOver = centerRect.Contains(mevent.Location);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (e.Button != MouseButtons.Left) return;
            pressed = false;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            mouseOver = false;
            pressed = false;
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
            this.SuspendLayout();
            this.Font = new Font("Tahoma", 8f);
            this.ResumeLayout(false);
        }
    }
}
