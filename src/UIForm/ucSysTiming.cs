/*
 * Picker that shows one checkbox per number and reads or writes its selection as a comma-separated
 * string. SetCheck loads a selection and GetCheck builds one. The OK button passes GetCheck's
 * result to the getCheckString callback and then hides the control, which shrinks it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace elvelia.UiForm
{
    public partial class ucSysTiming : UserControl
    {
        public delegate void GetCheckString(string sval);
        public GetCheckString getCheckString;
        public ucSysTiming(List<int> lst)
        {
            InitializeComponent();

            List<int> lstTmp = lst;
            if (lstTmp == null) lstTmp = new List<int>();
            // A null or empty list still yields one box labelled 0.
            if (lstTmp.Count < 1) lstTmp.Add(0);

            panLeds.Controls.Clear();
            CheckBox ckb = null;
            foreach (int val in lstTmp)
            {
                ckb = new CheckBox();
                ckb.Dock = DockStyle.Top;
                ckb.Text = val.ToString();
                panLeds.Controls.Add(ckb);
                // Docking each box to the top and bringing it to the front keeps the boxes in list
                // order from top to bottom.
                ckb.BringToFront();
            }
        }
        /// <summary>
        /// Matching is by exact text after splitting on commas, so "1, 2" matches only 1, because
        /// the second item is " 2". Boxes that are not named end up unchecked.
        /// </summary>
        public void SetCheck(string sval)
        {
            if (sval == null || sval.Trim().Length < 1) return;
            sval = sval.Trim();
            string[] sArray = sval.Split(new char[] { ',' });
            if (sArray.Length < 1) return;
            foreach (CheckBox ckx in panLeds.Controls)
            {
                foreach (string sitem in sArray)
                {
                    if (sitem == ckx.Text)
                    {
                        ckx.Checked = true;
                        break;
                    }
                    else
                        ckx.Checked = false;
                }
            }
        }
        public string GetCheck()
        {
            string sret = null;
            foreach (CheckBox ckx in panLeds.Controls)
            {
                if (ckx.Checked == false) continue;
                if (sret == null) sret = ckx.Text;
                else sret += "," + ckx.Text;
            }
            // With nothing checked the result is "1", not an empty string.
            if (sret == null || sret.Length < 1) sret = "1";
            return sret;
        }
        private void ucSysTiming_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                // The height is 25 per box plus 20 for the button, capped at 116: 3 boxes give 95,
                // and 4 would give 120, which is capped to 116. When hidden, the control keeps a
                // height of 23.
                int iH = panLeds.Controls.Count * 25 + 20;
                if (iH >= 116) iH = 116;
                this.Height = iH;
            }
            else
                this.Height = 23;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (this.getCheckString != null)
                this.getCheckString(this.GetCheck());
            this.Visible = false;
        }
    }
}
