/*
 * A flat button that draws itself entirely in OnPaint, in layers: the parent's background under a
 * see-through BackColor, then the BackColor fill, the icon, the optional text, and last the state
 * overlay. The mouse handlers only set the mouseOver and pressed flags and call Invalidate.
 * OnPaint reads those flags on the next repaint to choose between a disabled veil, a pressed shade
 * and a hover frame.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace elvelia.CControl
{
    /// <summary>
    /// Flat, borderless button of the property panels. It paints its BackColor (Transparent shows
    /// the parent through, a colour-swatch button shows the chosen colour) and its BackgroundImage
    /// as an icon laid out by BackgroundImageLayout. Text is drawn only when bVisText is set, so
    /// icon buttons can carry a Text without showing it. The pointer over it draws a thin frame,
    /// a press darkens it.
    /// </summary>
    public class flatButton : Button
    {
        private IContainer components;

        /// <summary>
        /// Backing field of bVisText. Its setter invalidates, so showing or hiding the text takes
        /// effect at once.
        /// </summary>
        private bool bvis;

        /// <summary>
        /// Set by OnMouseEnter and cleared by OnMouseLeave. It is protected, so derived classes can
        /// read it.
        /// </summary>
        protected bool mouseOver;

        /// <summary>
        /// Set and cleared only for the left button. A leave also clears it.
        /// </summary>
        protected bool pressed;

        [Category("vistext")]
        [Browsable(true)]
        public bool bVisText
        {
            set { this.bvis = value; this.Invalidate(); }
            get { return this.bvis; }
        }

        public flatButton()
        {
            this.InitializeComponent();
            // UserPaint with AllPaintingInWmPaint sends all drawing through OnPaint.
            // SupportsTransparentBackColor permits a BackColor alpha below 255, which OnPaint
            // tests. ResizeRedraw repaints after a resize so the centred icon and text follow the
            // new size.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.SupportsTransparentBackColor, true);
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // Everything is painted in OnPaint.
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            Graphics g = pevent.Graphics;
            Rectangle rc = this.ClientRectangle;
            // A client area with no width or height has nothing to paint.
            if (rc.Width < 1 || rc.Height < 1)
            {
                return;
            }

            // A (partly) transparent BackColor lets the parent's background show through.
            if (this.BackColor.A < 255 && this.Parent != null)
            {
                GraphicsState state = g.Save();
                // Shifting by -Left,-Top puts the parent's coordinates under this control. For a
                // button at (20,5), the parent's point (20,5) lands at (0,0). Restoring the state
                // afterwards returns later drawing to the button's own coordinates.
                g.TranslateTransform(-this.Left, -this.Top);
                PaintEventArgs pe = new PaintEventArgs(g, this.Bounds);
                this.InvokePaintBackground(this.Parent, pe);
                g.Restore(state);
            }
            // Alpha 0 skips the fill. A partial alpha tints the parent background painted just
            // before.
            if (this.BackColor.A > 0)
            {
                using (SolidBrush brush = new SolidBrush(this.BackColor))
                {
                    g.FillRectangle(brush, rc);
                }
            }

            if (this.BackgroundImage != null)
            {
                DrawBackImage(g, this.BackgroundImage, rc);
            }

            if (this.bvis && !string.IsNullOrEmpty(this.Text))
            {
                Color fore = this.Enabled ? this.ForeColor : SystemColors.GrayText;
                TextFormatFlags flags = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter
                    | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis;
                TextRenderer.DrawText(g, this.Text, this.Font, rc, fore, flags);
            }

            // A disabled button gets a veil with alpha 110 over everything and returns early, so
            // it never shows the press shade or the hover frame.
            if (!this.Enabled)
            {
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(110, SystemColors.Control)))
                {
                    g.FillRectangle(brush, rc);
                }
                return;
            }
            if (this.pressed)
            {
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(50, Color.Black)))
                {
                    g.FillRectangle(brush, rc);
                }
            }
            if (this.mouseOver || this.pressed)
            {
                using (Pen pen = new Pen(SystemColors.Highlight))
                {
                    // DrawRectangle with a one-pixel pen covers width+1 by height+1, so one is
                    // subtracted. A 24x24 button gets a frame from 0 to 23.
                    g.DrawRectangle(pen, 0, 0, rc.Width - 1, rc.Height - 1);
                }
            }
        }

        private void DrawBackImage(Graphics g, Image img, Rectangle rc)
        {
            switch (this.BackgroundImageLayout)
            {
                case ImageLayout.None:
                    g.DrawImage(img, new Rectangle(0, 0, img.Width, img.Height));
                    break;
                case ImageLayout.Tile:
                    using (TextureBrush brush = new TextureBrush(img, WrapMode.Tile))
                    {
                        g.FillRectangle(brush, rc);
                    }
                    break;
                case ImageLayout.Center:
                    // An image larger than the client area gets negative offsets and is clipped
                    // evenly. A 40-pixel image in 24 pixels starts at -8.
                    g.DrawImage(img, new Rectangle((rc.Width - img.Width) / 2, (rc.Height - img.Height) / 2, img.Width, img.Height));
                    break;
                case ImageLayout.Stretch:
                    g.DrawImage(img, rc);
                    break;
                case ImageLayout.Zoom:
                    {
                        // The smaller ratio keeps the aspect ratio and fits the whole image. A
                        // 32x16 image in 24x24 gives scale 0.75, size 24x12, placed at (0,6).
                        float scale = Math.Min((float)rc.Width / img.Width, (float)rc.Height / img.Height);
                        int w = (int)(img.Width * scale);
                        int h = (int)(img.Height * scale);
                        g.DrawImage(img, new Rectangle((rc.Width - w) / 2, (rc.Height - h) / 2, w, h));
                    }
                    break;
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            this.mouseOver = true;
            this.Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.mouseOver = false;
            // Clearing pressed here removes the dark shade when the pointer leaves while the
            // button is held down.
            this.pressed = false;
            this.Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            base.OnMouseDown(mevent);
            // Other mouse buttons still reach the base handler but do not change the pressed look.
            if (mevent.Button != MouseButtons.Left) return;
            this.pressed = true;
            this.Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            base.OnMouseUp(mevent);
            if (mevent.Button != MouseButtons.Left) return;
            this.pressed = false;
            this.Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit dispose, not on the finalizer path.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.FlatAppearance.BorderSize = 0;
            this.Font = new System.Drawing.Font("Tahoma", 8F);
            this.UseVisualStyleBackColor = false;
            this.ResumeLayout(false);
        }
    }
}
