/*
 * Small link control that pairs a zoomed picture with a flat button. Clicking the button raises
 * the control's own click event, with the control itself as the sender. sText sets the caption and
 * resizes the control to fit.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using elvelia.CControl;

namespace elvelia.UIForm
{
    public partial class uiImgLink : UserControl
    {
        #region property，event
        public delegate void DelClick(uiImgLink obj,  EventArgs e);
        /// <summary>
        /// The custom accessors keep the handlers in this field, and fbtnCreate_Click invokes it.
        /// </summary>
        private DelClick clickHandler;
        public event DelClick click
        {
            add { clickHandler += value; }
            remove { clickHandler -= value; }
        }
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Appearance")]
        public string sText
        {
            set
            {
                this.fbtnCreate.Invalidate();
                this.fbtnCreate.Text = value;
                // The picture takes 35 pixels on the left, so the width is 35 plus the button's
                // width. An empty caption gives a fixed width of 80.
                if (fbtnCreate.Text.Length < 1) this.Width = 80;
                else this.Width = 35 + fbtnCreate.Width;
            }
            get { return fbtnCreate.Text; }
        }
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Browsable(true)]
        public Image ImgBack
        {
            set
            {
                picb.Image = value;
            }
            get
            {
                return picb.Image;
            }
        }
        #endregion
        public uiImgLink()
        {
            InitializeComponent();
        }
        private void fbtnCreate_Click(object sender, EventArgs e)
        {
            if (clickHandler != null)
            {
                clickHandler(this, e);
            }
        }
    }
}
