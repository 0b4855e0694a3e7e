/*
 * Edits one scene element of an XML program. SetSceneData copies the element's attributes into the
 * controls, and the change handlers write edits back to the element, mostly followed by
 * DataCenter.XmmlUpdate. The bLoad flag is raised while controls are filled from code, so their
 * change events do not write the same values back. The position and size boxes work differently:
 * they write to the element from DataCenter.GetXmlProgram, move or resize DataCenter.uiEditPlay
 * and store the new value in DataCenter's screen fields. SetSceneSize and SetScreenEnable read
 * DataCenter.uiEditPlay directly, so it must exist when they run.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using elvelia.CControl;
using elvelia.FunctionClass;
using System.Drawing.Drawing2D;
using elvelia.SetupForm;

namespace elvelia.UIForm
{
    public partial class ucScene : UserControl
    {
        private DataCenter dataMain;
        /// <summary>
        /// Scene element now shown. While it is null, the name, length, music, mode and manual
        /// handlers write nothing.
        /// </summary>
        private XmlElement xeScene;
        /// <summary>
        /// True while controls are filled from code; each edit handler returns at once when it is
        /// set.
        /// </summary>
        private bool bLoad;

        public ucScene()
        {
            this.InitializeComponent();
            this.LoadIcon();
            // InitializeComponent creates the manual checkbox hidden, so it is made visible here.
            this.chbHand.Visible = true;
        }

        private void LoadIcon()
        {
            string sfile = DataCenter.sRunDll + "images\\other\\";

            this.btnMusic.Image = FunctionClass.ImgClass.GetImg(sfile + "back.png");
        }

        public void SetData(DataCenter dc)
        {
            this.dataMain = dc;
            this.RefreshFace();
        }

        public void RefreshFace()
        {
            this.lblScene.Text = DataCenter.GetValueByKey("name", (int)CtrlType.scene);
            this.lblCount.Text = DataCenter.GetValueByKey("playcout", (int)CtrlType.scene);
            this.chbMusic.Text = DataCenter.GetValueByKey("backmusic", (int)CtrlType.scene);
            this.rbtnCount.Text = DataCenter.GetValueByKey("numtime", (int)CtrlType.scene);
            this.rbtnSecond.Text = DataCenter.GetValueByKey("second", (int)CtrlType.scene);
            string[] sTips = DataCenter.GetValuesByKey("playmodes", (int)CtrlType.scene);
            // The manual checkbox caption is the PlayMode.Hand entry of the playmodes list. A null
            // or shorter list keeps the old caption.
            if (sTips != null && sTips.Length > (int)PlayMode.Hand)
            {
                this.chbHand.Text = sTips[(int)PlayMode.Hand];
            }
            this.lblLeft.Text = DataCenter.GetValueByKey("leftx", (int)CtrlType.scene);
            this.lblTop.Text = DataCenter.GetValueByKey("topy", (int)CtrlType.scene);
            this.lblWidth.Text = DataCenter.GetValueByKey("width", (int)CtrlType.scene);
            this.lblHeight.Text = DataCenter.GetValueByKey("height", (int)CtrlType.scene);
        }

        public void SetProgramUI()
        {
            this.Visible = false;
        }

        public void SetSceneUI(XmlElement xescene)
        {
            // Shown only when a scene element is given; SetProgramUI, SetWindowUI and SetMatterUI
            // always hide it.
            this.Visible = (xescene != null);
        }

        public void SetSceneData(XmlElement xescene)
        {
            // The element is stored even when null, and the method then returns, leaving the
            // controls with their previous values.
            if (this.xeScene != xescene)
            {
                this.xeScene = xescene;
            }
            if (this.xeScene == null)
            {
                return;
            }
            this.bLoad = true;
            string sTmp = string.Empty;
            UInt32 uiBt = 0;
            int iTime = 0;

            // Cleared before being set. bLoad blocks the handlers, but chbMusic still updates
            // btnMusic.Enabled because that line runs before its bLoad check.
            this.chbMusic.Checked = false;
            this.rbtnCount.Checked = false;
            this.rbtnSecond.Checked = false;

            this.txtName.Text = xeScene.GetAttribute("_name");
            sTmp = xeScene.GetAttribute("options");

            // options holds a two-character prefix and hex digits, such as "0x00000001".
            // Substring(2) drops the prefix. A missing value or failed parse leaves 0, which
            // selects count mode.
            if (sTmp != null && sTmp.Length > 2)
            {
                UInt32.TryParse(sTmp.Substring(2), System.Globalization.NumberStyles.HexNumber, null, out uiBt);
            }
            if ((uiBt & 0x00000001) == 0)
            {
                this.rbtnCount.Checked = true;
            }
            else
            {
                this.rbtnSecond.Checked = true;
            }
            sTmp = xeScene.GetAttribute("length");
            // A missing length gives 1. Text that does not parse makes TryParse set iTime to 0.
            if (sTmp == null || sTmp.Length < 1)//默认是1
            {
                iTime = 1;
            }
            else if (sTmp.Length > 0)//处理
            {
                Int32.TryParse(sTmp, out iTime);
            }
            this.cnTxtCount.Text = iTime.ToString();
            this.chbMusic.Checked = (xeScene.GetAttribute("music") == "1");
            // The attribute name is used as written here. chbHand_CheckedChanged must use the same
            // spelling.
            this.chbHand.Checked = (xeScene.GetAttribute("_isHnad") == "1");
            this.SetBkNum(xeScene);
            this.SetSceneSize();
            // SetSceneSize restores the bLoad value it found, which is still true, so loading ends
            // only here.
            this.bLoad = false;
        }

        public void SetWindowUI()
        {
            this.Visible = false;
        }

        public void SetMatterUI()
        {
            this.Visible = false;
        }

        private void cnTxtCount_TextChanged(object sender, EventArgs e)
        {
            if (this.bLoad || this.xeScene == null)
            {
                return;
            }
            // The raw box text is stored. Any numeric limit comes from ccNumTxt.
            this.xeScene.SetAttribute("length", this.cnTxtCount.Text);
            DataCenter.XmmlUpdate();
        }

        #region scene位置尺寸
        /// <summary>
        /// Shared by the four position and size boxes, which are told apart by Tag x, y, w or h.
        /// The local xeScene is the program element, not the scene field. Example: the X box is
        /// changed to 100 while the Y box holds 50, so _x becomes "100" and uiEditPlay moves to
        /// (100, 50).
        /// </summary>
        private void cntxt_textModifyEvent(object sender)
        {
            if (this.bLoad || DataCenter.uiEditPlay == null)
            {
                return;
            }
            XmlElement xeScene = DataCenter.GetXmlProgram();
            if (xeScene == null)
            {
                return;
            }
            Control ccTmp = sender as Control;
            int iTmp = 0, iTmp1 = 0;
            // Text that does not parse becomes 0.
            Int32.TryParse(ccTmp.Text, out iTmp);
            switch (ccTmp.Tag.ToString())
            {
                case "x":
                    Int32.TryParse(this.cntxtY.Text.Trim(), out iTmp1);
                    xeScene.SetAttribute("_x", iTmp.ToString());
                    DataCenter.uiEditPlay.Location = new Point(iTmp, iTmp1);
                    DataCenter.iScreenLeft = iTmp;
                    break;
                case "y":
                    Int32.TryParse(this.cntxtX.Text.Trim(), out iTmp1);
                    xeScene.SetAttribute("_y", iTmp.ToString());
                    DataCenter.uiEditPlay.Location = new Point(iTmp1, iTmp);
                    DataCenter.iScreenTop = iTmp;
                    break;
                case "w":
                    // Width and height are applied only when positive. The window keeps its
                    // current left and top, and takes the other size from the partner box.
                    if (iTmp > 0)
                    {
                        Int32.TryParse(this.cntxtH.Text.Trim(), out iTmp1);
                        xeScene.SetAttribute("_w", iTmp.ToString());
                        SysApi.SetWindowPos(DataCenter.uiEditPlay.Handle, IntPtr.Zero, DataCenter.uiEditPlay.Left, DataCenter.uiEditPlay.Top, iTmp, iTmp1, 0x0014);
                        DataCenter.iScreenWidth = iTmp;
                        DataCenter.uiProperty.SetWindowSize(1);
                    }
                    break;
                case "h":
                    if (iTmp > 0)
                    {
                        Int32.TryParse(this.cntxtW.Text.Trim(), out iTmp1);
                        xeScene.SetAttribute("_h", iTmp.ToString());
                        SysApi.SetWindowPos(DataCenter.uiEditPlay.Handle, IntPtr.Zero, DataCenter.uiEditPlay.Left, DataCenter.uiEditPlay.Top, iTmp1, iTmp, 0x0014);
                        DataCenter.iScreenHeight = iTmp;
                        DataCenter.uiProperty.SetWindowSize(2);
                    }
                    break;
            }
            // Runs after every case, including a rejected width or height of 0 or less.
            DataCenter.uiEditPlay.XmmlUpdate(true);
        }
        #endregion

        private void chbMusic_CheckedChanged(object sender, EventArgs e)
        {
            // Set before the bLoad check so the button follows the checkbox during loading too.
            btnMusic.Enabled = chbMusic.Checked;
            if (this.bLoad || this.xeScene == null)
            {
                return;
            }
            this.xeScene.SetAttribute("music", this.chbMusic.Checked ? "1" : "0");
            DataCenter.XmmlUpdate();
        }

        private void rbtn_CheckedChanged(object sender, EventArgs e)
        {
            if (this.bLoad || this.xeScene == null)
            {
                return;
            }
            RadioButton rbtnTmp = sender as RadioButton;
            // Switching modes raises this event for both buttons. The one being cleared returns,
            // so options is written once.
            if (!rbtnTmp.Checked)
            {
                return;
            }
            UInt32 uiBt = 0;
            string sTmp = string.Empty;
            sTmp = this.xeScene.GetAttribute("options");
            if (sTmp != null && sTmp.Length > 2)
            {
                UInt32.TryParse(sTmp.Substring(2), System.Globalization.NumberStyles.HexNumber, null, out uiBt);
            }
            switch (rbtnTmp.Tag.ToString())
            {
                case "count":
                    // Only bit 0 changes; other bits are kept. For example, stored 0x00000002 with
                    // second chosen becomes 3 and is written back as "0x00000003".
                    uiBt &= 0xFFFFFFFE;
                    break;
                case "second":
                    uiBt |= 0x00000001;
                    break;
            }
            this.xeScene.SetAttribute("options", string.Format("0x{0}", uiBt.ToString("X8")));
            DataCenter.XmmlUpdate();
        }

        private void txtName_TextChanged(object sender, EventArgs e)
        {
            if (this.bLoad || this.xeScene == null)
            {
                return;
            }
            this.xeScene.SetAttribute("_name", this.txtName.Text);
            // Besides the attribute, the new name goes to the tree through SetTreeName with index
            // 0.
            DataCenter.uiTree.SetTreeName(this.txtName.Text, 0);
        }

        private void btnMusic_Click(object sender, EventArgs e)
        {
            if (this.xeScene == null)
            {
                return;
            }
            BkMusic dlg = new BkMusic(xeScene);
            dlg.ShowDialog();
            // The count is refreshed after the dialog closes, whatever the dialog returns.
            this.SetBkNum(xeScene);
        }

        /// <summary>
        /// Shows on the button how many non-blank entries the semicolon-separated _mFiles list has.
        /// For example, "a.mp3;;b.mp3; " gives 2. An empty or missing value shows "0".
        /// </summary>
        private void SetBkNum(XmlElement xescene)
        {
            btnMusic.Text = "0";
            if (xescene == null)
            {
                return;
            }
            string bkmusicFile = xescene.GetAttribute("_mFiles");
            if (bkmusicFile != null && bkmusicFile.Length > 0)
            {
                int iCout = 0;
                string[] arr = bkmusicFile.Split(new char[] { ';' });
                foreach (string ss in arr)
                {
                    if (ss.Trim().Length < 1) continue;
                    iCout++;
                }
                btnMusic.Text = iCout.ToString();
            }
        }

        public void SetSceneSize()
        {
            // Saves and restores bLoad so this works both inside SetSceneData and alone. Filling
            // the boxes must not raise writes to the program element or move the window.
            bool bOld = this.bLoad;
            this.bLoad = true;
            this.cntxtX.Text = DataCenter.uiEditPlay.Left + "";
            this.cntxtY.Text = DataCenter.uiEditPlay.Top + "";
            this.cntxtW.Text = DataCenter.uiEditPlay.Width + "";
            this.cntxtH.Text = DataCenter.uiEditPlay.Height + "";
            this.bLoad = bOld;
            this.SetScreenEnable();
        }

        public void SetScreenEnable()
        {
            // bLockMouse disables X and Y. Width and height can be edited only while play state is
            // Stop and the mouse is not locked.
            this.cntxtX.Enabled = this.cntxtY.Enabled = !DataCenter.uiEditPlay.bLockMouse;
            if (DataCenter.uiEditPlay.bPlayState == (int)PlayState.Stop)
            {
                this.cntxtW.Enabled = this.cntxtH.Enabled = !DataCenter.uiEditPlay.bLockMouse;
            }
            else
            {
                this.cntxtW.Enabled = this.cntxtH.Enabled = false;
            }
        }

        private void chbHand_CheckedChanged(object sender, EventArgs e)
        {
            if (this.bLoad || this.xeScene == null)
            {
                return;
            }
            if (this.chbHand.Checked)
            {
                this.xeScene.SetAttribute("_isHnad", "1");
            }
            else
            {
                // Clearing removes the attribute instead of writing "0". SetSceneData treats both
                // the same, as not manual.
                this.xeScene.RemoveAttribute("_isHnad");
            }
        }

        internal void setFileName(string newName)
        {
            // If not loading and a scene is set, the TextChanged handler stores this name in _name
            // and in the tree when the text differs.
            this.txtName.Text = newName;
        }
    }

}
