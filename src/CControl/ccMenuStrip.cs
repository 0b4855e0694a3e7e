/*
 * A MenuStrip that paints itself with double buffering and, when window message 0x21 arrives,
 * first takes keyboard focus if it can and lacks it, then passes the message on to the base
 * MenuStrip unchanged.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Security.Permissions;


namespace elvelia.CControl
{
    public class ccMenuStrip : MenuStrip
    {
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Font = new Font("Tahoma", 8f);
            this.ResumeLayout(false);
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case 0x21:
                    // Focus is requested only when needed, so repeated 0x21 messages cause no
                    // extra focus changes, and the message still reaches the base handler below.
                    if (this.CanFocus && !this.Focused)
                    {
                        this.Focus();
                    }
                    break;
                default:
                    break;
            }
            base.WndProc(ref m);
        }

        public ccMenuStrip()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

    }
}
