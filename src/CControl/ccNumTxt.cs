/*
 * A single-line TextBox that lets through only digits, backspace and, when bNegSign is set, a
 * leading minus, and keeps the value within iMin..iMax. Name_KeyPress filters each keystroke and
 * asks CheckText whether the text must be clamped. Name_KeyUp checks again after a real edit and
 * raises textModifyEvent, and OnLeave lifts a value below iMin up to iMin. Equal bounds switch the
 * range off, and iMin above iMax refuses every digit and minus keystroke.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace elvelia.CControl
{
    public class ccNumTxt : System.Windows.Forms.TextBox
    {
        private IContainer components;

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
            this.SuspendLayout();
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Font = new System.Drawing.Font("Tahoma", 8F);
            this.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.MaxLength = 6;
            this.ShortcutsEnabled = false;
            this.WordWrap = false;
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(Name_KeyUp);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Name_KeyPress);
            this.ResumeLayout(false);
        }
        private bool bns;
        [Category("vistext")]
        [Browsable(true)]
        public bool bNegSign
        {set { this.bns = value; }get { return this.bns; }}
        private int imin; [Browsable(true)][Category("min")]
        public int iMin {set {imin = value;} get {return imin; }}
        private int imax; [Category("max")] [Browsable(true)]
        public int iMax {set {imax = value;} get { return imax; }}

        public delegate void TextModifyEvent(object sender);
        /// <summary>
        /// Backing event for textModifyEvent; it is null when nobody has subscribed, hence the null
        /// checks before each raise.
        /// </summary>
        private event TextModifyEvent k;
        public event TextModifyEvent textModifyEvent
        {
            add { k += value; }
            remove { k -= value; }
        }

        public ccNumTxt() 
        {
            InitializeComponent();
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.Multiline = false;
            this.WordWrap = false;
            this.MaximumSize = new Size(150, 20);
            this.MinimumSize = new Size(25, 17);
        }

        private void Name_KeyPress(object sender, KeyPressEventArgs e)
        {
            switch (e.KeyChar)
            {
                case '0':
                case '1':
                case '2':
                case '3':
                case '4':
                case '5':
                case '6':
                case '7':
                case '8':
                case '9':
                    // Text here does not yet contain the typed digit, so CheckText judges the
                    // value as it was before this key; a true result from it swallows the key.
                    if (this.Text.Length > this.MaxLength)
                        e.Handled = true;
                    else
                        e.Handled = CheckText();
                    break;
                case '\b':
                    e.Handled = false;//back key
                    break;
                // Enter and '.' move focus forward to the parent's next tab-stop control, nested
                // ones included, without wrapping, and are never inserted into the text.
                case '\r':
                case '.':
                    if (this.Parent != null)
                        this.Parent.SelectNextControl(this, true, true, false, false);
                    e.Handled = true;//ent key
                    break;
                case '-': //neg sign
                    if (bns && this.SelectionStart == 0)
                        e.Handled = CheckText();
                    else
                        e.Handled = true;
                    break;
                default:
                    e.Handled = true;
                    break;
            }
        }

        /// <summary>
        /// Returns true to swallow the pending key and may rewrite Text; unparsable text leaves n
        /// at 0. With iMin 10 and iMax 500, "600" becomes "500" with the caret at the end and the
        /// key is dropped, and "007" becomes "7" and the key passes. A lone "-" is left as it is so
        /// that a negative number can still be typed.
        /// </summary>
        bool CheckText()
        {
            if (imax == imin) return false;
            if (imin > imax) return true;
            int n = 0;
            if (this.Text == string.Empty || this.Text == null)
                return false;
            int.TryParse(this.Text, out n);

            if (n > imax)
            {
                this.Text = imax.ToString();
                this.SelectionStart = this.Text.Length;
                return true;
            }
            // A non-negative value below iMin may still grow into range as digits are added, so it
            // is only raised to iMin when the control loses focus.
            else if (n < imin && n < 0)
            {
                this.Text = imin.ToString();
                this.SelectionStart = this.Text.Length;
                return true;
            }
            string s = string.Format("{0}", n);
            if (this.Text.Length > 0 && this.Text != "-" && this.Text != s)
            {
                this.Text = s;
                this.SelectionStart = this.Text.Length;
            }
            return false;
        }
        protected override void OnLeave(EventArgs e)
        {
            int n;
            // Example: with iMin 10 and iMax 500, leaving with "3" sets "10" and notifies
            // subscribers; empty or unparsable text stays as it is.
            if (imax > imin && int.TryParse(this.Text, out n) && n < imin)
            {
                this.Text = imin.ToString();
                if (k != null)
                    k(this);
            }
            base.OnLeave(e);
        }
        private void Name_KeyUp(object sender, KeyEventArgs e)
        {
            // Modified is set by user edits and cleared at the end, so a key release with no
            // change raises no event.
            if (!this.Modified || this.Text.Length == 0) return;
            this.CheckText();
            if (k != null)
                k(this);
            this.Modified = false;
        }
    }
}
