/*
 * Edits the "effect" child element of a selected XML item: the enter and leave effect choices, the
 * enter, leave and stay times in whole seconds, and a smooth flag held in bit 0 of an options
 * value. SetData stores the DataCenter and fills the drop-downs with localized texts.
 * SetMatterData then binds an item and loads its effect into the controls. Each change handler
 * finds or creates the effect element, writes one attribute and calls DataCenter.RefreshXmml. The
 * shared bload flag is raised while controls are filled by code, so those handlers skip writing
 * back, and the three apply buttons copy the current effect to an ancestor after confirmation.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;
using elvelia.CControl;
using elvelia.SetupForm;

namespace elvelia.UIForm
{
    /// <summary>
    /// 项目特技
    /// </summary>
    public partial class ucEffect : UserControl
    {
        #region 私有数据
        /// <summary>
        /// Set by SetData; it is used to create a missing effect element and to apply effects to
        /// ancestors, so SetData must run before any edit or apply.
        /// </summary>
        private DataCenter dataMain;

        /// <summary>
        /// The item being edited; while it is null every change handler returns without writing.
        /// </summary>
        private XmlElement xmlMatter = null;
        /// <summary>
        /// The item's effect child once found or created; SetMatterData resets it to null before
        /// searching.
        /// </summary>
        private XmlElement xmlEffect = null;
        // 控制，是否设置元素的特技
        private bool bload = false;
        #endregion

        public ucEffect()
        {
            InitializeComponent();

            LoadAllIcon();
        }

        /// <summary>
        /// The images come from the images\other folder under DataCenter.sRunDll, and the buttons
        /// show only these images because their text is hidden.
        /// </summary>
        private void LoadAllIcon()
        {
            string strpath = DataCenter.sRunDll + "\\images\\other\\";

            btnWindow.BackgroundImage = FunctionClass.ImgClass.GetImg(strpath + "ewin.bmp");
            btnScene.BackgroundImage = FunctionClass.ImgClass.GetImg(strpath + "escene.bmp");
            btnProgram.BackgroundImage = FunctionClass.ImgClass.GetImg(strpath + "eprogram.bmp");
        }

        #region property 属性界面
        public void SetData(DataCenter dc)
        {
            dataMain = dc;
            // Fills the drop-downs right away, so the lists exist before SetMatterData selects
            // indices in them.
            RefreshFace();
        }

        // 重载语言
        public void RefreshFace()
        {
            string sType, sVal;
            string[] strSub;
            int index = 0; int tmpwid = 0;
            int wid = 0;
            // The caller's bload value is saved and put back at the end, so a call made during
            // loading keeps the handlers suppressed afterwards, while the list rebuild below never
            // writes to the XML.
            bool bReload = bload;
            
            this.grpEffect.Text = DataCenter.GetValueByKey("effect", 3);
            this.effectenterlbl.Text = DataCenter.GetValueByKey("ineffect", 3);
            this.effectleavelbl.Text = DataCenter.GetValueByKey("outeffect", 3);
            this.effectdelaytimelbl.Text = DataCenter.GetValueByKey("staytime", 3);
            this.effectsmoothchk.Text = DataCenter.GetValueByKey("smootheffect", 3);

            this.toolTip.SetToolTip(this.btnWindow, DataCenter.GetValueByKey("applytowin", 3));
            this.toolTip.SetToolTip(this.btnScene, DataCenter.GetValueByKey("applytoscene", 3));
            this.toolTip.SetToolTip(this.btnProgram, DataCenter.GetValueByKey("applytoprogram", 3));
            this.lblUnit.Text = DataCenter.GetValueByKey("secunit", 3);

            // Clearing and refilling the lists raises SelectedIndexChanged, and with bload set the
            // handlers return at once.
            bload = true;
            #region enter effect
            // The previous selection is kept so a language reload leaves the same effect selected;
            // with no prior selection (-1) it defaults to index 1, and an index past the new end
            // is clamped to the last item, or to -1 for an empty list.
            index = effectentersel.SelectedIndex;
            effectentersel.Items.Clear();     // 某些，可以不载入某语言的标签

            strSub = DataCenter.GetValuesByKey("entereffects", 3);
            if (strSub != null)
            {
                foreach (string iter in strSub)
                {
                    sVal = iter.Trim();
                    // Blank entries are skipped, so list positions count only non-blank texts, and
                    // those positions are what get stored as enterid.
                    if (sVal.Length < 1) continue;
                    effectentersel.Items.Add(sVal); sType = sVal;
                    tmpwid = TextRenderer.MeasureText(sType, effectentersel.Font).Width;
                    if (tmpwid > wid) wid = tmpwid;
                }

                // The drop-down width is the widest measured text plus 15 pixels.
                effectentersel.DropDownWidth = wid + 15;
            }

            if (index < 0) index = 1;
            if (index >= effectentersel.Items.Count) index = effectentersel.Items.Count - 1;
            effectentersel.SelectedIndex = index;
            #endregion
            // -------------------------------
            #region leave effect
            index = effectleavesel.SelectedIndex;
            effectleavesel.Items.Clear();

            // wid is not reset, so the leave list's drop-down is at least as wide as the enter
            // list's.
            strSub = DataCenter.GetValuesByKey("leaveeffects", 3);
            if (strSub != null)
            {
                foreach (string iter in strSub)
                {
                    sVal = iter.Trim();
                    if (sVal.Length < 1) continue;
                    effectleavesel.Items.Add(sVal); sType = sVal;
                    tmpwid = TextRenderer.MeasureText(sType, effectleavesel.Font).Width;
                    if (tmpwid > wid) wid = tmpwid;
                }

                effectleavesel.DropDownWidth = wid + 15;
            }

            // Unlike the enter list, no prior leave selection defaults to index 0.
            if (index < 0) index = 0;
            if (index >= effectleavesel.Items.Count) index = effectleavesel.Items.Count - 1;
            effectleavesel.SelectedIndex = index;
            #endregion
            // -------------------------------
            bload = bReload;
        }

        /// <summary>
        /// Needs xmlEffect and xmlMatter to be set; callers raise bload first so the control
        /// updates below do not write back.
        /// </summary>
        private void LoadEffect()
        {
            String sv; int ival = 0;
            UInt32 uianim = 0;
            #region 平滑特技处理
            sv = xmlEffect.GetAttribute("options");
            // Hex values are stored with a 0x prefix, which Substring(2) skips; an absent or
            // unparsable value leaves uianim at 0, so smooth ends up unchecked.
            if (sv != null && sv.Length > 2) UInt32.TryParse(sv.Substring(2), System.Globalization.NumberStyles.HexNumber, null, out uianim);
            if ((uianim & 1) == 0) effectsmoothchk.Checked = false;
            else effectsmoothchk.Checked = true;
            #endregion 平滑特技处理

            #region 进入特技
            sv = xmlEffect.GetAttribute("enterid");
            ival = 0;
            // enterid holds the list index minus 2 as 8 hex digits. "0xFFFFFFFE" parses to -2 as a
            // signed Int32 and gives index 0, and "0x00000003" gives index 5. A missing or
            // unparsable value leaves index 0.
            if (sv != null && sv.Length > 2 && Int32.TryParse(sv.Substring(2), System.Globalization.NumberStyles.HexNumber, null, out ival)) ival += 2;
            if (ival >= this.effectentersel.Items.Count) ival = this.effectentersel.Items.Count - 1;
            // For media items the raw index saved in _mei wins over enterid; GetAttribute returns
            // an empty string when the attribute is absent, so the length check skips the
            // override.
            if (xmlMatter.GetAttribute("_designer") == "media")
            {
                sv = xmlEffect.GetAttribute("_mei");
                if (sv.Length > 0)
                {
                    int index = 0;
                    int.TryParse(sv, out index);
                    if (index >= effectentersel.Items.Count) index = effectentersel.Items.Count - 1;
                    ival = index;
                }
            }
            this.effectentersel.SelectedIndex = ival;
            sv = xmlEffect.GetAttribute("entertime");
            ival = 0;
            if (sv != null && sv.Length > 0) Int32.TryParse(sv, out ival);
            // Times are stored in milliseconds and shown in whole seconds: 2000 gives
            // (2000+99)/1000 = 2, 1950 gives 2 and 900 gives 0, and a negative result becomes 1.
            ival = (ival + 99) / 1000; ival = (ival >= 0 ? ival : 1);        // 进入时间
            this.effectentertimenum.Text = ival.ToString();
            #endregion 进入特技
            #region 离开特技
            sv = xmlEffect.GetAttribute("leaveid");
            ival = 0;
            // leaveid is offset by 3 instead of 2, so "0xFFFFFFFD" maps back to index 0.
            if (sv != null && sv.Length > 2 && Int32.TryParse(sv.Substring(2), System.Globalization.NumberStyles.HexNumber, null, out ival)) ival += 3;
            if (ival >= this.effectleavesel.Items.Count) ival = this.effectleavesel.Items.Count - 1;
            this.effectleavesel.SelectedIndex = ival;
            sv = xmlEffect.GetAttribute("leavetime");
            ival = 0;
            if (sv != null && sv.Length > 0) Int32.TryParse(sv, out ival);
            ival = (ival + 99) / 1000; ival = (ival >= 0 ? ival : 1);        // 离开时间
            this.effectleavetimenum.Text = ival.ToString();
            #endregion 离开特技
            #region 保持时间
            sv = xmlEffect.GetAttribute("delaytime");
            ival = 0;
            if (sv != null && sv.Length > 0) Int32.TryParse(sv, out ival);
            ival = (ival + 99) / 1000; ival = (ival >= 0 ? ival : 1);        // 保持时间
            this.effectdelaytimenum.Text = ival.ToString();
            #endregion 保持时间
        }

        /// <summary>
        /// Applies defaults only when no effect child exists: enter index 1, leave index 2, all
        /// times 0 and smooth off. It runs while bload is still set, so these values are not
        /// written to the XML.
        /// </summary>
        private void InitMatterNull()
        {
            if (xmlEffect == null)
            {
                effectentersel.SelectedIndex = 1;
                effectleavetimenum.Text = "0";
                effectleavesel.SelectedIndex = 2;
                effectentertimenum.Text = "0";
                effectdelaytimenum.Text = "0";
                effectsmoothchk.Checked = false;
            }
        }

        // 设置管理对象类型
        public void SetMatterData(XmlElement matter)
        {
            if (xmlMatter != matter) xmlMatter = matter;
            // 特技
            xmlEffect = null;
            // With a null item the controls keep their current values and bload is left unchanged.
            if (xmlMatter == null) return;      // 是这样处理的

            // Raised so that the control updates in LoadEffect do not trigger the write-back
            // handlers.
            bload = true;
            // 找到子元素
            foreach (XmlElement subitem in xmlMatter.ChildNodes)
            {
                // If there are several effect children, each is loaded in turn, and the last one
                // ends up in xmlEffect and in the controls.
                switch (subitem.Name)
                {
                    case "effect" ://特技
                        xmlEffect = subitem;
                        LoadEffect();
                        break ;
                }
            }

            InitMatterNull();
            bload = false;
        }
        #endregion 属性界面

        #region 特技设计窗口
        private void effectentersel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Returns when no item is bound or when the controls are being filled by code.
            if (xmlMatter == null || bload) return;
            // 找到子元素
            foreach (XmlElement subitem in xmlMatter)
            {
                // The child is looked up again on each change and the first effect child wins; if
                // none is found, xmlEffect keeps its earlier value.
                if (subitem.Name == "effect")//特技
                {
                    xmlEffect = subitem;
                    break;
                }
            }
            string dtype = xmlMatter.GetAttribute("_designer");
            // A new effect element is created through DataCenter only when xmlEffect is still
            // null.
            if (xmlEffect == null) xmlEffect = dataMain.SetMatterSubitem(xmlMatter, "effect");
            #region 保存到xmlEffect
            // The previous enterid is kept so that changes to or from the value checked below can
            // be detected.
            string sType = xmlEffect.GetAttribute("enterid");
            string val = null ;
            if (dtype == "media")
            {
                // Media accepts only indices 6 and up, stored as index minus 6, or 0 and 1, stored
                // as index minus 2 (0 gives 0xFFFFFFFE); either choice drops leaveid and
                // leavetime. Indices 2 to 5 show the message and reload the stored choice.
                if (effectentersel.SelectedIndex >= 6)
                {
                    xmlEffect.SetAttribute("_mei", effectentersel.SelectedIndex.ToString());
                    // For example, index 7 stores "0x00000001" and sets _mei to "7", which
                    // LoadEffect later prefers over enterid.
                    val = string.Format("0x{0}", (effectentersel.SelectedIndex - 6).ToString("X8"));
                    xmlEffect.RemoveAttribute("leaveid");
                    xmlEffect.RemoveAttribute("leavetime");
                }
                else if (effectentersel.SelectedIndex <= 1)
                {
                    xmlEffect.SetAttribute("_mei", effectentersel.SelectedIndex.ToString());
                    val = string.Format("0x{0}", (effectentersel.SelectedIndex - 2).ToString("X8"));
                    xmlEffect.RemoveAttribute("leaveid");
                    xmlEffect.RemoveAttribute("leavetime");
                }
                else
                {
                    // After the message, the stored choice is reloaded under bload, so the list
                    // snaps back without another write.
                    MessageBox.Show("此特技对视频文件无效");
                    bload = true;
                    LoadEffect();
                    bload = false;
                    return;
                }
            }
            else val = string.Format("0x{0}", (effectentersel.SelectedIndex - 2).ToString("X8"));

            // Outside media items the value is the index minus 2, so index 4 gives "0x00000002"
            // and index 0 gives "0xFFFFFFFE".
            xmlEffect.SetAttribute("enterid", val);
            // 如果是Word，需要清除图元的再编辑信息
            if (dtype == "msword" || dtype == "rtext")
            {
                // _parpid is removed only when enterid crosses to or from "0x00000002" (list index
                // 4); changes between other values keep it.
                if ((sType != "0x00000002" && val == "0x00000002") ||
                    (sType == "0x00000002" && val != "0x00000002"))
                {
                    xmlMatter.RemoveAttribute("_parpid");
                }
            }
            #endregion

            // Each handler calls RefreshXmml after storing its change.
            DataCenter.RefreshXmml();
        }

        private void effectleavesel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (xmlMatter == null || bload) return;
            // 找到子元素
            foreach (XmlElement subitem in xmlMatter)
            {
                if (subitem.Name == "effect")//特技
                {
                    xmlEffect = subitem;
                    break;
                }
            }
            // Once found or created, the element gets leaveid set to the list index minus 3, so
            // index 0 stores "0xFFFFFFFD" and index 5 stores "0x00000002".
            if (xmlEffect == null) xmlEffect = dataMain.SetMatterSubitem(xmlMatter, "effect");
            // 保存到xmlEffect
            xmlEffect.SetAttribute("leaveid", string.Format("0x{0}", (effectleavesel.SelectedIndex - 3).ToString("X8")));
            DataCenter.RefreshXmml();
        }

        private void effectsmoothchk_CheckedChanged(object sender, EventArgs e)
        {
            if (xmlMatter == null || bload) return;

            // 找到子元素
            foreach (XmlElement subitem in xmlMatter)
            {
                if (subitem.Name == "effect")//特技
                {
                    xmlEffect = subitem;
                    break;
                }
            }
            if (xmlEffect == null) xmlEffect = dataMain.SetMatterSubitem(xmlMatter, "effect");
            // 保存到xmlEffect
            string sv = xmlEffect.GetAttribute("options");
            uint uiEffect = 0;
            if (sv != null && sv.Length > 2) UInt32.TryParse(sv.Substring(2), System.Globalization.NumberStyles.HexNumber, null, out uiEffect);
            // Other bits of options are kept: "0x00000006" becomes "0x00000007" when checked and
            // stays "0x00000006" when unchecked.
            if (effectsmoothchk.Checked) uiEffect |= (uint)1;
            else uiEffect &= (uint)0xfffffffe;
            string val = string.Format("0x{0}", uiEffect.ToString("X8"));
            xmlEffect.SetAttribute("options", val);
            DataCenter.RefreshXmml();
        }

        // 应用效果
        private void applyEffect_Click(object sender, EventArgs e)
        {
            flatButton btn = sender as flatButton;
            XmlElement target = null;
            String sTarget = String.Empty;
            // The button's Tag picks the target: the item's parent for win, its grandparent for
            // scene and its great-grandparent for program; the label comes from the tree node
            // texts or from a localized key.
            switch (btn.Tag.ToString())
            {
                case "win":
                    target = (XmlElement)xmlMatter.ParentNode;
                    sTarget = DataCenter.uiTree.GetNodeTxt(1);
                    break;
                case "scene":
                    target = (XmlElement)xmlMatter.ParentNode.ParentNode;
                    sTarget = DataCenter.uiTree.GetNodeTxt(0);
                    break;
                case "program":
                    target = (XmlElement)xmlMatter.ParentNode.ParentNode.ParentNode;
                    sTarget = DataCenter.GetValueByKey("currentxmml", 3);
                    break;
            }

            // Nothing is applied unless the confirmation dialog returns OK.
            if (DataCenter.ShowDig(null,
                DataCenter.GetValueByKey("applyeffectto", 3) + "-" + sTarget,
                4, 4, null) !=
                DialogResult.OK)
                return;
            // The same Tag picks which DataCenter apply method receives the target and the current
            // effect element, and XmmlUpdate runs afterwards.
            switch (btn.Tag.ToString())
            {
                case "win":
                    dataMain.ApplyWindowEffect(target, xmlEffect);
                    break;
                case "scene":
                    dataMain.ApplySceneEffect(target, xmlEffect);
                    break;
                case "program":
                    dataMain.ApplyProgramEffect(target, xmlEffect);
                    break;
            }
            
            DataCenter.XmmlUpdate();
        }

        private void effect_KeyUp(object sender, KeyEventArgs e)
        {
            DataCenter.XmmlUpdate();
        }

        // 进入时间
        private void effectentertimenum_textModifyEvent(object sender)
        {
            if (xmlMatter == null || bload) return;
            // 找到子元素
            foreach (XmlElement subitem in xmlMatter)
            {
                if (subitem.Name == "effect")//特技
                {
                    xmlEffect = subitem;
                    break;
                }
            }
            if (xmlEffect == null) xmlEffect = dataMain.SetMatterSubitem(xmlMatter, "effect");
            // 保存到xmlEffect
            int tival = 0;
            // The box shows whole seconds and the attribute holds milliseconds, so 3 becomes
            // "3000"; text that does not parse stores "0".
            Int32.TryParse(effectentertimenum.Text, out tival);
            xmlEffect.SetAttribute("entertime", string.Format("{0}", tival * 1000));
            DataCenter.RefreshXmml();
        }

        // 离开时间
        private void effectleavetimenum_textModifyEvent(object sender)
        {
            if (xmlMatter == null || bload) return;
            // 找到子元素
            foreach (XmlElement subitem in xmlMatter)
            {
                if (subitem.Name == "effect")//特技
                {
                    xmlEffect = subitem;
                    break;
                }
            }
            if (xmlEffect == null) xmlEffect = dataMain.SetMatterSubitem(xmlMatter, "effect");
            // 保存到xmlEffect
            int tival = 0;
            // Uses the same seconds-to-milliseconds conversion as the enter time, written to
            // leavetime.
            Int32.TryParse(effectleavetimenum.Text, out tival);
            xmlEffect.SetAttribute("leavetime", string.Format("{0}", tival * 1000));
            DataCenter.RefreshXmml();
        }

        // 保持时间
        private void effectdelaytimenum_textModifyEvent(object sender)
        {
            if (xmlMatter == null || bload) return;
            // 找到子元素
            foreach (XmlElement subitem in xmlMatter)
            {
                if (subitem.Name == "effect")//特技
                {
                    xmlEffect = subitem;
                    break;
                }
            }
            if (xmlEffect == null) xmlEffect = dataMain.SetMatterSubitem(xmlMatter, "effect");
            // 保存到xmlEffect
            int tival = 0;
            // The stay time uses the same conversion, written to delaytime.
            Int32.TryParse(effectdelaytimenum.Text, out tival);
            xmlEffect.SetAttribute("delaytime", string.Format("{0}", tival * 1000));
            DataCenter.RefreshXmml();
        }
        #endregion 特技设计窗口
    }
}
