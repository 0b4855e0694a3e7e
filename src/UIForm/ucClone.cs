using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace elvelia.UiControl
{
    /// <summary>
    /// One clone area of the selected window on the screen canvas (EditPlay). A window's
    /// "_clone" attribute lists "left,top,width,height;" areas where the player repeats the
    /// window's content; each area is shown by one ucClone at those canvas coordinates. The
    /// area can be moved by dragging its inside and resized by dragging its 5-pixel edges and
    /// corners; when the user lets go after a change, resetRect is called so the owner writes
    /// all clone rectangles back into "_clone".
    /// </summary>
    public class ucClone : UserControl
    {
        public delegate void ResetRect();

        /// <summary>
        /// Called after the user has moved or resized the area.
        /// </summary>
        public ResetRect resetRect;

        private IContainer components;

        private string sCaption;

        /// <summary>
        /// Edges taken by the current drag: 1 left, 2 top, 4 right, 8 bottom; 15 means move.
        /// </summary>
        private int iHit;

        private Point poDown;

        private Rectangle rcDown;

        private bool bDrag;

        private const int iGrip = 5;

        private const int iMinSize = 8;

        public ucClone(bool bvis)
        {
            this.InitializeComponent();
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            this.sCaption = DataCenter.GetValueByKey("clone", 3);
            this.Visible = bvis;
        }

        /// <summary>
        /// Places the area from one "_clone" entry, "left,top,width,height;" (the ';' may be
        /// missing). An entry with fewer than four numbers leaves the bounds unchanged.
        /// </summary>
        public void SetRect(string srect)
        {
            if (srect == null)
            {
                return;
            }
            string[] ss = srect.Trim().TrimEnd(';').Split(',');
            if (ss.Length < 4)
            {
                return;
            }
            int ileft = 0, itop = 0, iwidth = 0, iheight = 0;
            int.TryParse(ss[0].Trim(), out ileft);
            int.TryParse(ss[1].Trim(), out itop);
            int.TryParse(ss[2].Trim(), out iwidth);
            int.TryParse(ss[3].Trim(), out iheight);
            this.Bounds = new Rectangle(ileft, itop, iwidth, iheight);
            // The canvas holds the player panel as well: the clone is kept in front of it.
            this.BringToFront();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle rc = this.ClientRectangle;
            if (rc.Width < 1 || rc.Height < 1)
            {
                return;
            }
            using (HatchBrush brush = new HatchBrush(HatchStyle.BackwardDiagonal, Color.FromArgb(90, 90, 90), this.BackColor))
            {
                g.FillRectangle(brush, rc);
            }
            using (Pen pen = new Pen(Color.Yellow, 1))
            {
                pen.DashStyle = DashStyle.Dash;
                g.DrawRectangle(pen, 0, 0, rc.Width - 1, rc.Height - 1);
            }
            if (!string.IsNullOrEmpty(this.sCaption))
            {
                TextRenderer.DrawText(g, this.sCaption, this.Font, rc, this.ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
            }
        }

        private int HitTest(Point pt)
        {
            int ihit = 0;
            if (pt.X < iGrip) ihit |= 1;
            if (pt.Y < iGrip) ihit |= 2;
            if (pt.X >= this.Width - iGrip) ihit |= 4;
            if (pt.Y >= this.Height - iGrip) ihit |= 8;
            // A control too small for separate grips is only moved.
            if ((ihit & 5) == 5 || (ihit & 10) == 10) ihit = 0;
            return ihit == 0 ? 15 : ihit;
        }

        private static Cursor HitCursor(int ihit)
        {
            switch (ihit)
            {
                case 1:
                case 4:
                    return Cursors.SizeWE;
                case 2:
                case 8:
                    return Cursors.SizeNS;
                case 3:
                case 12:
                    return Cursors.SizeNWSE;
                case 6:
                case 9:
                    return Cursors.SizeNESW;
                default:
                    return Cursors.SizeAll;
            }
        }

        private void ucClone_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            this.iHit = HitTest(e.Location);
            this.poDown = Control.MousePosition;
            this.rcDown = this.Bounds;
            this.bDrag = true;
            this.Capture = true;
        }

        private void ucClone_MouseMove(object sender, MouseEventArgs e)
        {
            if (!this.bDrag)
            {
                this.Cursor = HitCursor(HitTest(e.Location));
                return;
            }
            Point po = Control.MousePosition;
            int dx = po.X - this.poDown.X;
            int dy = po.Y - this.poDown.Y;
            Rectangle rc = this.rcDown;
            if (this.iHit == 15)
            {
                rc.Offset(dx, dy);
            }
            else
            {
                if ((this.iHit & 1) != 0)
                {
                    dx = Math.Min(dx, rc.Width - iMinSize);
                    rc.X += dx;
                    rc.Width -= dx;
                }
                if ((this.iHit & 4) != 0)
                {
                    rc.Width = Math.Max(iMinSize, rc.Width + dx);
                }
                if ((this.iHit & 2) != 0)
                {
                    dy = Math.Min(dy, rc.Height - iMinSize);
                    rc.Y += dy;
                    rc.Height -= dy;
                }
                if ((this.iHit & 8) != 0)
                {
                    rc.Height = Math.Max(iMinSize, rc.Height + dy);
                }
            }
            if (rc != this.Bounds)
            {
                this.Bounds = rc;
                if (this.Parent != null)
                {
                    this.Parent.Update();
                }
            }
        }

        private void ucClone_MouseUp(object sender, MouseEventArgs e)
        {
            if (!this.bDrag || e.Button != MouseButtons.Left)
            {
                return;
            }
            this.bDrag = false;
            this.Capture = false;
            if (this.Bounds == this.rcDown)
            {
                return;
            }
            if (this.resetRect != null)
            {
                this.resetRect();
            }
            DataCenter.XmmlUpdate();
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
            // 
            // ucClone
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.Font = new System.Drawing.Font("Tahoma", 8F);
            this.ForeColor = System.Drawing.Color.Yellow;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ucClone";
            this.Size = new System.Drawing.Size(100, 60);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ucClone_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ucClone_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ucClone_MouseUp);
            this.ResumeLayout(false);
        }
    }
}
