/*
 * Message box whose title, text, icon and set of buttons are chosen for each call. The constructor
 * builds the controls, and RefreshFace loads the localized captions into fields. Both SetData
 * overloads then read those fields, so RefreshFace must run before SetData for the captions to
 * appear. Clicking a button turns its Tag into the form's DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using elvelia.CControl;

namespace elvelia.PopForm
{
    public partial class MsgTip : Form
    {
        /// <summary>
        /// Localized captions cached by RefreshFace and reused by both SetData overloads.
        /// </summary>
        string stipTitle = null;
        string sYes = null;
        string sNo = null;
        string sSend = null;
        string sExecute = null;
        string sInexecute = null;
        string sExit = null;
        string sCancel = null;

        public MsgTip()
        {
            InitializeComponent();
            this.RefreshFace();
        }

        /// <summary>
        /// Call this again after the language changes. It reads every caption through
        /// DataCenter.GetValueByKey and rewrites the three button texts.
        /// </summary>
        public void RefreshFace()
        {
            this.stipTitle = DataCenter.GetValueByKey("msgtip", 3);
            this.btnOk.Text = sYes = DataCenter.GetValueByKey("yes", 3);
            this.btnNo.Text = sNo = DataCenter.GetValueByKey("no", 3);
            this.btnCancel.Text = DataCenter.GetValueByKey("cancel", 3);
            sSend = DataCenter.GetValueByKey("send", 3);
            sExit = DataCenter.GetValueByKey("exit", 3);
            sExecute = DataCenter.GetValueByKey("execute", 3);
            sInexecute = DataCenter.GetValueByKey("inexecute", 3);
        }

        /// <summary>
        /// iimg indexes imgLst, whose keys in order are none, warn, error, info and qus, so 1 shows
        /// the warning icon; an index outside 0..4 throws. iishow picks the buttons: 0 all three, 1
        /// OK, 2 No, 3 Cancel, 4 OK and No, 5 OK and Cancel, 6 No and Cancel.
        /// </summary>
        public void SetData(string stitle, string stxt, int iimg, int iishow)
        {
            this.Text = stitle;
            // A null or empty title falls back to the localized default title.
            if (this.Text == null || this.Text.Length < 1) this.Text = stipTitle;
            this.lblTxt.Text = stxt;
            // The captions are reset here because the other overload replaces them with the
            // execute and inexecute texts.
            this.btnOk.Text = sYes;
            this.btnNo.Text = sNo;
            this.picIcon.Image = imgLst.Images[iimg];
            // A single button is centered at x 141, and pairs use the outer slots 44 and 238. Any
            // other value leaves visibility and positions as the previous call left them.
            switch (iishow)
            {
                case (0):
                    this.btnOk.Location = new Point(44, 57);
                    this.btnNo.Location = new Point(141, 57);
                    this.btnCancel.Location = new Point(238, 57);

                    this.btnOk.Visible =
                        this.btnNo.Visible =
                        this.btnCancel.Visible = true;
                    break;
                case (1):
                    this.btnOk.Visible = true;
                    this.btnNo.Visible = this.btnCancel.Visible = false;
                    this.btnOk.Location = new Point(141, 57);
                    break;
                case (2):
                    this.btnNo.Visible = true;
                    this.btnOk.Visible = this.btnCancel.Visible = false;
                    this.btnNo.Location = new Point(141, 57);
                    break;
                case (3):
                    this.btnCancel.Visible = true;
                    this.btnOk.Visible = this.btnNo.Visible = false;
                    btnCancel.Location = new Point(141, 57);
                    break;
                case (4):
                    this.btnOk.Visible = this.btnNo.Visible = true;
                    this.btnCancel.Visible = false;
                    this.btnOk.Location = new Point(44, 57);
                    this.btnNo.Location = new Point(238, 57);
                    break;
                case (5):
                    this.btnOk.Visible = this.btnCancel.Visible = true;
                    this.btnNo.Visible = false;
                    this.btnOk.Location = new Point(44, 57);
                    this.btnCancel.Location = new Point(238, 57);
                    break;
                case (6):
                    this.btnNo.Visible = this.btnCancel.Visible = true;
                    this.btnOk.Visible = false;
                    this.btnNo.Location = this.btnOk.Location;
                    this.btnNo.Location = new Point(44, 57);
                    this.btnCancel.Location = new Point(238, 57);
                    break;
            }
        }
        /// <summary>
        /// This variant always uses the default title and labels OK and No with the execute and
        /// inexecute captions. Only bmode 1 changes the layout, showing all three buttons; other
        /// values keep the previous layout.
        /// </summary>
        public void SetData(byte bmode, string stxt, int iimg, int iishow)
        {
            this.Text = this.stipTitle;
            this.lblTxt.Text = stxt;
            this.btnOk.Text = sExecute;
            this.btnNo.Text = sInexecute;
            this.picIcon.Image = imgLst.Images[iimg];
            switch (bmode)
            {
                case (1):
                    this.btnOk.Location = new Point(44, 57);
                    this.btnNo.Location = new Point(141, 57);
                    this.btnCancel.Location = new Point(238, 57);

                    this.btnOk.Visible =
                        this.btnNo.Visible =
                        this.btnCancel.Visible = true;
                    break;
            }
        }

        /// <summary>
        /// When the form was opened with ShowDialog, setting DialogResult closes it and hands the
        /// choice back to the caller. A Tag other than the three names leaves DialogResult
        /// unchanged.
        /// </summary>
        private void btn_Click(object sender, EventArgs e)
        {
            Button btn = sender as Button;
            switch (btn.Tag.ToString())
            {
                case "Ok":
                    this.DialogResult = System.Windows.Forms.DialogResult.OK;
                    break;
                case "No":
                    this.DialogResult = System.Windows.Forms.DialogResult.No;
                    break;
                case "Cancel":
                    this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    break;
            }
        }
    }
}
