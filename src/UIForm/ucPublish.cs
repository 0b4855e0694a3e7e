/*
 * Edits the publish and playback settings of one matter XML element. SetMatterData loads the
 * element's property and source children into the controls, and each control's change handler
 * writes the new value back into that same element and calls DataCenter.RefreshXmml. All handlers
 * except the play-quality one also set _parpid="1" on the matter. The blLoad flag is raised around
 * every programmatic fill, and every handler checks it, so half-loaded values are not written
 * back. RefreshFace fills the labels and both lists from DataCenter text keys; SetData should come
 * before SetMatterData, because SetMatterData selects index 0 in both lists. Source settings are
 * hex bit flags in the options attribute of a source child, while publish quality, free play and
 * auto skip are property children.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using elvelia.FunctionClass;

namespace elvelia.UIForm
{
    public partial class ucPublish : UserControl
    {
        /// <summary>
        /// Data center given by SetData; only fbtnSame_Click uses it, to apply settings to the
        /// matter's parent element.
        /// </summary>
        private DataCenter dataMain = null;
        /// <summary>
        /// The matter element being edited; every handler returns early while it is null.
        /// </summary>
        private XmlElement xmlMatter = null;
        private XmlElement xeProperty = null;
        /// <summary>
        /// The freeplay property of the current matter, or null until LoadPropPublish finds one or
        /// chb_CheckedChanged creates it; SetMatterData resets it so a new matter never writes into
        /// the previous matter's element.
        /// </summary>
        private XmlElement xeFree = null;
        private XmlElement xeAuto = null;
        //标记是否正在加载数据
        private bool blLoad = false;
        /// <summary>
        /// Tooltip text of fbtnSame, reused as the prefix of the confirmation message in
        /// fbtnSame_Click.
        /// </summary>
        private string spubtip = null;

        /// <summary>
        /// Rearranges the designer rows at runtime: free play and auto skip move down to y 91,
        /// where the publish label stood, and the publish label and list move up to y 67 and 63.
        /// </summary>
        public ucPublish()
        {
            InitializeComponent();
            fbtnSame.BackgroundImage = ImgClass.GetImg(DataCenter.sRunDll + @"images\other\ewin.bmp");
            lblPublish.Visible = cboPublish.Visible = true;
            chbFree.Location = lblPublish.Location;
            chbAutoSkip.Location = new System.Drawing.Point(cboPublish.Location.X, chbFree.Location.Y);
            lblPublish.Location = new System.Drawing.Point(10, 67);
            cboPublish.Location = new System.Drawing.Point(124, 63);
        }

        /// <summary>
        /// 设置数据中心
        /// </summary>
        /// <param name="dc"></param>
        public void SetData(DataCenter dc)
        {
            dataMain = dc;
            // Refreshing here means the lists are filled as soon as a data center arrives.
            RefreshFace();
        }

        /// <summary>
        /// 根据配置文件刷新界面
        /// </summary>
        public void RefreshFace()
        {
            string str;
            string[] sql;
            //不能将值不全的数据传给文件夹
            blLoad = true;
            lblPlay.Text = DataCenter.GetValueByKey("playquality", 3);
            lblPublish.Text = DataCenter.GetValueByKey("publishquality", 3);
            cbRever.Text = DataCenter.GetValueByKey("videoreverse", 3);
            chbAutoSkip.Text = DataCenter.GetValueByKey("autoskip", 3);
            chbFree.Text = DataCenter.GetValueByKey("freeplay", 3);
            chbMute.Text = DataCenter.GetValueByKey("mute", 3);
            spubtip = DataCenter.GetValueByKey("publishsame", 3);
            tool.SetToolTip(fbtnSame, spubtip);
            // The selection is remembered before Clear and clamped into the new item range
            // afterwards, so refilling keeps the same position where possible. Example: index 4
            // with a new list of 3 items becomes 2; with an empty list it becomes -1, which leaves
            // nothing selected.
            int itemindex = cboPublish.SelectedIndex;
            cboPublish.Items.Clear();
            sql = DataCenter.GetValuesByKey("publishqualities", 3);
            if (sql != null)
            {
                foreach (string sItem in sql)
                {
                    // Blank entries are skipped, so item positions count only the non-empty
                    // entries.
                    str = sItem.Trim();
                    if (str.Length > 0)
                        cboPublish.Items.Add(str);
                }
            }
            if (itemindex < 0)
                itemindex = 0;
            if (itemindex >= cboPublish.Items.Count)
                itemindex = cboPublish.Items.Count - 1;
            cboPublish.SelectedIndex = itemindex;

            lblInfo.Text = DataCenter.GetValueByKey("flasherrortime", 3);
            // Same remember-and-clamp step as for the publish list above.
            itemindex = cboQuitly.SelectedIndex;
            cboQuitly.Items.Clear();
            sql = DataCenter.GetValuesByKey("qualitylevel", 3);
            if (sql != null)
            {
                foreach (string sItem in sql)
                {
                    str = sItem.Trim();
                    if (str.Length > 0)
                        cboQuitly.Items.Add(str);
                }
            }
            if (itemindex < 0)
                itemindex = 0;
            if (itemindex >= cboQuitly.Items.Count)
                itemindex = cboQuitly.Items.Count - 1;
            cboQuitly.SelectedIndex = itemindex;
            // Lowered only after both lists are settled, so later user selections are written
            // back.
            blLoad = false;
        }

        /// <summary>
        /// Resets every control to its default before loading, so settings absent from the new
        /// matter do not carry over from the previous one.
        /// </summary>
        public void SetMatterData(XmlElement matter)
        {
            if (xmlMatter != matter)
                xmlMatter = matter;
            // A null matter leaves the controls as they are, and the handlers then do nothing.
            if (xmlMatter == null)
                return;
            blLoad = true;
            xeFree = null;
            xeAuto = null;
            chbMute.Checked = false;
            chbAutoSkip.Checked = false;
            chbFree.Checked = false;
            cbRever.Checked = false;
            // Index 0 needs both lists already filled by RefreshFace; an empty list would make
            // this assignment throw.
            cboPublish.SelectedIndex = 0;
            cboQuitly.SelectedIndex = 0;
            LoadSourceMatter();
            blLoad = false;
        }

        /// <summary>
        /// Reads the player code once and hands each property child to LoadPropPublish, while
        /// source children set control visibility and the mute, play-quality and reverse states.
        /// </summary>
        private void LoadSourceMatter()
        {
            //加载媒体控件类型
            string player = xmlMatter.GetAttribute("player");

            // GetAttribute returns an empty string for a missing attribute, so the length test is
            // what triggers the fallback to decoder.
            if (player == null || player.Length < 1)
            {
                player = xmlMatter.GetAttribute("decoder");
            }
            foreach (XmlElement matterNode in xmlMatter.ChildNodes)
            {
                switch (matterNode.Name)
                {
                    case "property":
                        {
                            LoadPropPublish(matterNode, player);
                        }
                        break;
                    case "source":
                        {
                            // Only this one player code shows free play, auto skip and lblInfo;
                            // every other code hides them, while mute and reverse are shown in
                            // both cases.
                            if (player == "0x00465753")
                            {
                                chbFree.Visible = chbAutoSkip.Visible = true;
                                chbMute.Visible = cbRever.Visible = true;
                                lblInfo.Visible = true;
                            }
                            else
                            {
                                chbFree.Visible = chbAutoSkip.Visible = false;
                                cbRever.Visible = chbMute.Visible = true;
                                lblInfo.Visible = false;
                            }
                            // options is hex text with a two-character prefix, e.g. "0x00000030";
                            // Substring(2) drops the prefix, and a failed parse leaves 0. Bit 0x10
                            // set means sound on, so mute is checked when that bit is clear: 0x30
                            // leaves it unchecked and 0x20 checks it.
                            string soption = matterNode.GetAttribute("options");
                            uint uloption = 0;
                            if (soption != null && soption.Length > 2)
                                uint.TryParse(soption.Substring(2), System.Globalization.NumberStyles.HexNumber, null, out uloption);
                            chbMute.Checked = ((uloption & 0x10) == 0);

                            // Bit 0x20 selects play quality 1 and bit 0x40 quality 2, with 0x20
                            // winning when both are set; each needs the list to be long enough,
                            // otherwise index 0 is used. Example: 0x60 with three items gives
                            // index 1.
                            if ((uloption & 0x20) != 0 && cboQuitly.Items.Count >= 2)
                                cboQuitly.SelectedIndex = 1;
                            else if ((uloption & 0x40) != 0 && cboQuitly.Items.Count >= 3)
                                cboQuitly.SelectedIndex = 2;
                            else if (cboQuitly.Items.Count >= 1)
                                cboQuitly.SelectedIndex = 0;
                            if (soption.Contains("0x0002"))
                                cbRever.Checked = true;
                            else
                                cbRever.Checked = false;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Dispatches on the property's name attribute; names other than the three below are
        /// ignored.
        /// </summary>
        private void LoadPropPublish(System.Xml.XmlElement xmlProp, string scode)
        {
            string sname = xmlProp.GetAttribute("name");
            switch (sname)
            {
                case "_quality":
                    {
                        xeProperty = xmlProp;
                        if (xeProperty == null)
                            return;
                        string sType = xmlProp.InnerText;
                        // Quality defaults to 2 only when the text is empty; unparsable text gives
                        // 0, because TryParse writes 0 on failure. The value is clamped to the
                        // last item, so text 7 with four items selects index 3.
                        uint uiquality = 2;
                        if (sType != null && sType.Length > 0)
                            uint.TryParse(sType, out uiquality);
                        if (uiquality >= cboPublish.Items.Count)
                            uiquality = (uint)(cboPublish.Items.Count - 1);
                        cboPublish.SelectedIndex = (int)uiquality;
                    }
                    break;
                case "autoskip":
                    {
                        // Only the exact text "1" checks the box; the element is kept so that
                        // chb_CheckedChanged updates it in place instead of appending another.
                        chbAutoSkip.Checked = xmlProp.InnerText == "1";
                        xeAuto = xmlProp;
                    }
                    break;
                case "freeplay":
                    {
                        chbFree.Checked = xmlProp.InnerText == "1";
                        xeFree = xmlProp;
                    }
                    break;
            }
        }

        private void cboPublish_SelectedIndexChanged(object sender, EventArgs e)
        {
            XmlElement xmlProValue;
            uint uiquality = 0;
            if (xmlMatter == null || blLoad == true)
                return;

            // A selection of -1 removes the _quality property instead of writing one.
            if (cboPublish.SelectedIndex < 0)//删除属性
            {
                XmlOperate.RemoveProperty(xmlMatter, "_quality");
            }
            else
            {
                uiquality = (uint)cboPublish.SelectedIndex;
                // SetProperty returns the _quality element that is then written: type "2" and the
                // index as text, so index 1 gives "1".
                xmlProValue = XmlOperate.SetProperty(xmlMatter, "_quality");
                xmlProValue.SetAttribute("type", "2");
                xmlProValue.InnerText = string.Format("{0}", uiquality);
            }
            // A quality change removes _prepare from the matter and _publish from each source
            // child.
            xmlMatter.RemoveAttribute("_prepare");

            foreach (XmlNode xmlNode in xmlMatter.ChildNodes)
            {
                // Non-element children such as text or comments are skipped before the cast.
                if (xmlNode.GetType() != typeof(XmlElement))
                    continue;
                if (xmlNode.Name != "source")//查找媒体节点
                    continue;
                ((XmlElement)xmlNode).RemoveAttribute("_publish");
            }
            xmlMatter.SetAttribute("_parpid", "1");
            DataCenter.RefreshXmml();
        }

        /// <summary>
        /// Reverse is kept as bit 0x20000 of the first source's options, rewritten as "0x" plus
        /// eight uppercase hex digits, e.g. 0x10 becomes "0x00020010".
        /// </summary>
        private void cbInvMedia_CheckedChanged(object sender, EventArgs e)
        {
            if (xmlMatter == null || blLoad == true)
                return;
            if (!xmlMatter.HasChildNodes)
                return;
            string soption;
            uint uloption;
            foreach (XmlElement xmlNode in xmlMatter.ChildNodes)
            {
                if (xmlNode.Name != "source")//查找媒体节点
                    continue;
                soption = xmlNode.GetAttribute("options");
                uloption = 0;
                if (soption != null && soption.Length > 2)
                    uint.TryParse(soption.Substring(2), System.Globalization.NumberStyles.HexNumber, null, out uloption);
                if (cbRever.Checked)
                {
                    uloption |= 0x20000;
                    soption = string.Format("0x{0}", uloption.ToString("X8"));
                    xmlNode.SetAttribute("options", soption);
                }
                else
                {
                    uloption ^= 0x20000;
                    soption = string.Format("0x{0}", uloption.ToString("X8"));
                    xmlNode.SetAttribute("options", soption);
                }
                // Only the first source child is updated.
                break;
            }
            xmlMatter.SetAttribute("_parpid", "1");
            DataCenter.RefreshXmml();
        }

        /// <summary>
        /// Shared by free play and auto skip, which are told apart by their Tag text. When the
        /// matter has no matching property yet, a new property element with its name and type "1"
        /// is appended, and its text is then set to "1" or "0".
        /// </summary>
        private void chb_CheckedChanged(object sender, EventArgs e)
        {
            if (blLoad || xmlMatter == null)
                return;
            CheckBox chb = sender as CheckBox;
            string sakey = chb.Tag.ToString();
            switch (sakey)
            {
                case "free":
                    {
                        if (xeFree == null)
                        {
                            xeFree = xmlMatter.OwnerDocument.CreateElement("property");
                            xmlMatter.AppendChild(xeFree);
                            xeFree.SetAttribute("name", "freeplay");
                            xeFree.InnerText = "0";
                            xeFree.SetAttribute("type", "1");
                        }
                        xeFree.InnerText = chb.Checked ? "1" : "0";
                    }
                    break;
                case "auto":
                    {
                        if (xeAuto == null)
                        {
                            xeAuto = xmlMatter.OwnerDocument.CreateElement("property");
                            xmlMatter.AppendChild(xeAuto);
                            xeAuto.SetAttribute("name", "autoskip");
                            xeAuto.InnerText = "0";
                            xeAuto.SetAttribute("type", "1");
                        }
                        xeAuto.InnerText = chb.Checked ? "1" : "0";
                    }
                    break;
            }
            xmlMatter.SetAttribute("_parpid", "1");
            DataCenter.RefreshXmml();
        }

        /// <summary>
        /// Changes bit 0x10 of the first source's options and writes the result back in the same
        /// "0x" plus eight-digit form.
        /// </summary>
        private void chbMute_CheckedChanged(object sender, EventArgs e)
        {
            if (blLoad || xmlMatter == null)
                return;
            string soption;
            uint uloption;
            foreach (XmlElement xmlNode in xmlMatter.ChildNodes)
            {
                if (xmlNode.Name != "source")//查找媒体节点
                    continue;
                soption = xmlNode.GetAttribute("options");
                uloption = 0;
                if (soption != null && soption.Length > 2)
                    uint.TryParse(soption.Substring(2), System.Globalization.NumberStyles.HexNumber, null, out uloption);
                if (chbMute.Checked)
                    uloption ^= 0x10;
                else
                    uloption |= 0x10;
                soption = string.Format("0x{0}", uloption.ToString("X8"));
                xmlNode.SetAttribute("options", soption);
                break;
            }
            xmlMatter.SetAttribute("_parpid", "1");
            DataCenter.RefreshXmml();
        }

        /// <summary>
        /// 同步到整篇文章中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fbtnSame_Click(object sender, EventArgs e)
        {
            // Asks for confirmation using the tooltip text and the text uiTree returns for node 1.
            // It then passes the first source's parsed options and the matter's _quality property
            // to the data center, to apply them to the matter's parent element.
            if (xmlMatter == null)
                return;
            XmlElement xeFolder = null;
            XmlElement xeMedia = null;

            string sFolder = string.Empty;
            xeFolder = (XmlElement)xmlMatter.ParentNode;
            if (xeFolder == null)
                return;
            sFolder = DataCenter.uiTree.GetNodeTxt(1);

            if (DataCenter.ShowDig(null, spubtip + " - " + sFolder, 4, 4, null) != DialogResult.OK)
                return;

            XmlElement xeSource = XmlOperate.GetXmlByName(xmlMatter, "source", (byte)0);
            string soption = null;
            string sQuality = null;
            uint uiop=0;
            // Without a source child nothing is applied, not even the publish quality.
            if (xeSource == null)
                return;
            soption = xeSource.GetAttribute("options");
            // Options of three characters or fewer leave uiop at 0.
            if (soption != null && soption.Length > 2)
            {
                sQuality = soption;
                if (sQuality != null && sQuality.Length > 2)
                    uint.TryParse(sQuality.Substring(2), System.Globalization.NumberStyles.HexNumber, null, out uiop);
            }
            dataMain.ApplySynMediaPublish(xeFolder, uiop );
            xeMedia = XmlOperate.GetXmlByName(xmlMatter, "property", "_quality");
            dataMain.ApplyWindowMediaPublish(xeFolder, xeMedia);
        }

        /// <summary>
        /// Clears both quality bits before setting the one for the new index, so the two are never
        /// left set together: options 0x00000030 with index 2 becomes 0x00000050, and index 0
        /// leaves both bits clear.
        /// </summary>
        private void cboQuitly_SelectedIndexChanged(object sender, EventArgs e)
        {
            uint uloption = 0;
            if (xmlMatter == null || blLoad == true)
                return;
            string soption;
            foreach (XmlElement xmlNode in xmlMatter.ChildNodes)
            {
                if (xmlNode.Name != "source")//查找媒体节点
                    continue;
                soption = xmlNode.GetAttribute("options");
                if (soption != null && soption.Length > 2)
                    uint.TryParse(soption.Substring(2), System.Globalization.NumberStyles.HexNumber, null, out uloption);
                if ((uloption & 0x20) == 0x20) uloption ^= 0x20;
                if ((uloption & 0x40) == 0x40) uloption ^= 0x40;
                switch (cboQuitly.SelectedIndex)
                {
                    case 1:
                        uloption |= 0x20;
                        break;
                    case 2:
                        uloption |= 0x40;
                        break;
                    case 0:
                        break;
                }
                soption = string.Format("0x{0}", uloption.ToString("X8"));
                xmlNode.SetAttribute("options", soption);
                break;
            }
            DataCenter.RefreshXmml();
        }

        /// <summary>
        /// 设置静音勾选状态，不写回媒体数据
        /// </summary>
        /// <param name="bmute"></param>
        public void SetMute(bool bmute)
        {
            // Saves and restores the previous blLoad value instead of clearing it, so a call made
            // during a load keeps the load guard up.
            bool bload = blLoad;
            blLoad = true;
            chbMute.Checked = bmute;
            blLoad = bload;
        }
    }
}
