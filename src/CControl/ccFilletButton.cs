/*
 * Draws a push button whose face is a vertical gradient inside a rounded frame, with the control's
 * Region clipped to the same rounded shape. Each resize rebuilds that Region. Painting fills the
 * parent's colour first, then draws the face, the border and the centred text. Colours follow the
 * enabled, pressed and pointer-over state, which come from inherited fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace elvelia.CControl
{
    /// <summary>
    /// Button with rounded ("fillet") corners. Unlike ccButton it keeps its size and draws its
    /// Text: the face is a soft gradient of BackColor inside a rounded frame, clipped to a
    /// rounded Region; lighter while the pointer is over it, darker while pressed, grey when
    /// disabled. The pointer and press states are flatButton's.
    /// </summary>
    public class ccFilletButton : flatButton
    {
        private IContainer components;

        /// <summary>
        /// Radius in pixels shared by the clip Region and the painted frame, so the outline follows
        /// the clipped edge.
        /// </summary>
        private const float cornerRadius = 6f;

        public ccFilletButton()
        {
            this.InitializeComponent();
            // OnPaint draws everything itself, double buffered to avoid flicker; ResizeRedraw
            // repaints fully on resize because the gradient and frame depend on the size.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // A control with no width or height has no shape to clip, so the Region is left as it
            // is.
            if (this.Width < 1 || this.Height < 1)
            {
                return;
            }
            using (GraphicsPath path = ccButton.GetRoundRect(null, new RectangleF(0, 0, this.Width, this.Height), cornerRadius))
            {
                this.Region = new Region(path);
            }
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            Graphics g = pevent.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle rc = this.ClientRectangle;
            if (rc.Width < 2 || rc.Height < 2)
            {
                return;
            }
            // Pixels outside the rounded path take the parent's background (the system control
            // colour without a parent), so the corners blend with the container.
            using (SolidBrush back = new SolidBrush(this.Parent != null ? this.Parent.BackColor : SystemColors.Control))
            {
                g.FillRectangle(back, rc);
            }

            // With UseVisualStyleBackColor the face keeps the system button colour, as a plain
            // Button does, instead of the BackColor it inherits from its parent.
            Color face = this.UseVisualStyleBackColor ? SystemColors.Control : this.BackColor;
            // A fully transparent colour would leave the face invisible, so it falls back to the
            // system colour.
            if (face.A == 0)
            {
                face = SystemColors.Control;
            }
            Color top = ControlPaint.Light(face, 0.6f);
            Color bottom = face;
            // Disabled wins over pressed, and pressed wins over pointer-over; a pressed face
            // darkens toward the bottom, a hovered one is lighter throughout.
            if (!this.Enabled)
            {
                top = bottom = SystemColors.Control;
            }
            else if (this.pressed)
            {
                top = face;
                bottom = ControlPaint.Dark(face, 0.05f);
            }
            else if (this.mouseOver)
            {
                top = ControlPaint.LightLight(face);
                bottom = ControlPaint.Light(face, 0.3f);
            }

            // The half-pixel inset keeps the one-pixel antialiased border inside the client area,
            // e.g. an 80×24 button frames 0.5..79 by 0.5..23.
            RectangleF rf = new RectangleF(0.5f, 0.5f, rc.Width - 1.5f, rc.Height - 1.5f);
            using (GraphicsPath path = ccButton.GetRoundRect(g, rf, cornerRadius))
            {
                using (LinearGradientBrush brush = new LinearGradientBrush(rc, top, bottom, LinearGradientMode.Vertical))
                {
                    g.FillPath(brush, path);
                }
                Color edge = (this.Focused || this.mouseOver) && this.Enabled ? SystemColors.Highlight : SystemColors.ControlDark;
                using (Pen pen = new Pen(edge))
                {
                    g.DrawPath(pen, path);
                }
            }

            Rectangle rtext = rc;
            if (this.pressed)
            {
                // Moving the text one pixel right and down while pressed makes the button look
                // pushed in.
                rtext.Offset(1, 1);
            }
            Color fore = this.Enabled ? this.ForeColor : SystemColors.GrayText;
            TextRenderer.DrawText(g, this.Text, this.Font, rtext, fore,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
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
            this.Font = new System.Drawing.Font("Tahoma", 8F);
            this.ResumeLayout(false);
        }
    }
}
