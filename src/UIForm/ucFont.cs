/*
 * Keeps a text-formatting panel in step with one matter element of the project XML. SetData binds
 * it, and SetMatterData loads the matter's format children (font, fill, text) into the controls.
 * Each control's handler then writes its change back into those elements and calls
 * DataCenter.RefreshXmml. The bload flag is raised while values are being loaded, so the change
 * events fired by those programmatic updates do not write back; bszefont does the same for a
 * single size change made by SetFontMaxSize. Cached element references are checked before each
 * write and recreated through XmlOperate when they no longer hang two levels below the current
 * matter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;
using System.Drawing.Text;
using elvelia.CControl;
using elvelia.FunctionClass;
using elvelia.UIForm;
using System.Globalization;
using System.IO;



namespace elvelia.UIForm
{
    /// <summary>
    /// 属性栏：字体设置
    /// </summary>
    public partial class ucFont : UserControl
    {
        /// <summary>
        /// Stored by SetData; the rest of the class works through the static DataCenter members
        /// instead.
        /// </summary>
        private DataCenter dataMain;
        /// <summary>
        /// The matter element being edited; a null value makes every write handler return early.
        /// </summary>
        private XmlElement xeMatter;
        /// <summary>
        /// Cached format/font, format/fill and format/text children of xeMatter, found by
        /// LoadTextMatter or created on first write; SetMatterData clears them before each reload.
        /// </summary>
        private XmlElement xeFont;
        private XmlElement xeFill;
        private XmlElement xmlText;
        /// <summary>
        /// True while SetMatterData or a handler changes controls programmatically, so that the
        /// change events of those controls skip writing to the XML.
        /// </summary>
        private bool bload;
        /// <summary>
        /// One-shot flag: while set, the size handlers write width and height but clear the flag
        /// and skip RefreshXmml.
        /// </summary>
        private bool bszefont;
        /// <summary>
        /// Horizontal and vertical text offsets mirroring the format/text "left" and "top"
        /// attributes; fbtnDirect_Click moves them by iM and writes them back.
        /// </summary>
        private int iXW;
        private int iYH;
        /// <summary>
        /// Step size for the offset buttons, taken from cuTxtMove and saved in the text element's
        /// "_m" attribute.
        /// </summary>
        private int iM = 10;   //默认的移动幅度
        public ucFont()
        {
            // The designer must build the controls first, because the font list and icons below
            // are loaded into them.
            InitializeComponent();
            // 遍历系统字体库并加载
            cboFont.Items.Add("..?......?..");
            InstalledFontCollection myFont = new InstalledFontCollection();
            FontFamily[] ff = myFont.Families;
            string sname;
            foreach (FontFamily ife in ff)
            {
                // 1033 is the US English language ID, so this gets the English family name; Name
                // gives the name in the current UI culture.
                sname = ife.GetName(1033);
                // When the two names differ, the entry becomes "local/English", for example a
                // family with a localized name; LoadFMTFont and the selection handler split on the
                // first '/'.
                if (sname != ife.Name)
                {
                    sname = ife.Name + "/" + sname;
                }
                cboFont.Items.Add(sname);
            }            
            // The family names have already been copied into the list as strings, so the
            // collection can be released here.
            myFont.Dispose();
            LoadAllIcon();
        }
        /// <summary>
        /// 获取字体名称列表
        /// </summary>
        /// <returns></returns>
        public string[] GetFontsName()
        {
            // Holds the placeholder at index 0, every installed family string and any "name:path"
            // entries added for font files; every entry is a string, so copying into a string[]
            // works.
            string[] sfs = new string[this.cboFont.Items.Count];
            this.cboFont.Items.CopyTo(sfs, 0);
            return sfs;
        }

        /// <summary>
        /// 加载工具栏图片，以及各种附属数据
        /// </summary>
        private void LoadAllIcon()
        {
            // Icons come from images\other\ under DataCenter.sRunDll; ImgClass.GetImg does the
            // loading.
            string selfpath = DataCenter.sRunDll + "images\\other\\";
            this.fbtn1.BackgroundImage = ImgClass.GetImg(selfpath + "ltod.png");
            this.fbtn2.BackgroundImage = ImgClass.GetImg(selfpath + "ltor.png");
            this.fbtn3.BackgroundImage = ImgClass.GetImg(selfpath + "utod.png");
            this.fbtnVLeft.BackgroundImage = ImgClass.GetImg(selfpath + "fleft.png");
            this.fbtnVMid.BackgroundImage = ImgClass.GetImg(selfpath + "fmid.png");
            this.fbtnVRight.BackgroundImage = ImgClass.GetImg(selfpath + "fright.png");
            this.fbtnLeft.BackgroundImage = ImgClass.GetImg(selfpath + "wleft.png");
            this.fbtnRight.BackgroundImage = ImgClass.GetImg(selfpath + "wright.png");
            this.fbtnTop.BackgroundImage = ImgClass.GetImg(selfpath + "up.png");
            this.fbtnBottom.BackgroundImage = ImgClass.GetImg(selfpath + "down.png");
        }


        /// 设置数据控制权
        public void SetData(DataCenter dc)
        {
            dataMain = dc;
            RefreshFace();
        }
        /// <summary>
        /// 刷新当前界面字符串
        /// </summary>
        public void RefreshFace()
        {
            // Every caption and tooltip is looked up by key through DataCenter.GetValueByKey, so
            // calling this again after a language change relabels the panel.
            this.chkMul.Text = DataCenter.GetValueByKey("multiline", 3);
            this.lblKern.Text = DataCenter.GetValueByKey("kerning", 3);
            this.lblLSpace.Text = DataCenter.GetValueByKey("linespace", 3);
            this.toolTip.SetToolTip(this.btnForeColor, DataCenter.GetValueByKey("fontcolor", 3));
            this.toolTip.SetToolTip(this.fbtnBackColor, DataCenter.GetValueByKey("backcolor", 3));
            this.toolTip.SetToolTip(this.cboSize, DataCenter.GetValueByKey("size", 3));
            this.toolTip.SetToolTip(this.cuTxtMove, DataCenter.GetValueByKey("moveunit", 3));
            this.toolTip.SetToolTip(this.fbtn1, DataCenter.GetValueByKey("leftbyuptodown", 3));
            this.toolTip.SetToolTip(this.fbtn2, DataCenter.GetValueByKey("LtoR", 3));
            this.toolTip.SetToolTip(this.fbtn3, DataCenter.GetValueByKey("rightbyuptodown", 3));
            this.toolTip.SetToolTip(this.fbtnLeft, DataCenter.GetValueByKey("byleft", 3));
            this.toolTip.SetToolTip(this.fbtnRight, DataCenter.GetValueByKey("byright", 3));
            this.toolTip.SetToolTip(this.fbtnTop, DataCenter.GetValueByKey("byup", 3));
            this.toolTip.SetToolTip(this.fbtnBottom, DataCenter.GetValueByKey("bydown", 3));
            this.toolTip.SetToolTip(this.fbtnAlign, DataCenter.GetValueByKey("alignapply", 3));
        }

        /// <summary>
        /// 设置素材属性，一定要在SetData之后使用
        /// </summary>
        /// <param name="matter"></param>
        public void SetMatterData(XmlElement matter)
        {
            // After this block, xeMatter always equals matter.
            if (this.xeMatter != matter)
            {
                this.xeMatter = matter;
            }
            // Drops the cached children of the previous matter so that no handler can write into
            // elements of another matter.
            this.xmlText = this.xeFont = this.xeFill = null;
            this.iXW = this.iYH = 0;
            if (this.xeMatter == null)
            {
                return;
            }
            // Everything from here until bload is cleared changes controls without writing back to
            // the XML.
            bload = true;
            this.fbtn1.Visible = true;
            this.fbtn2.Visible = true;
            this.fbtn3.Visible = true;
            this.fbtnLeft.Visible = true;
            this.fbtnTop.Visible = true;
            this.fbtnRight.Visible = true;
            this.fbtnBottom.Visible = true;
            this.cuTxtMove.Visible = true;
            //初始化控件数据
            this.btnForeColor.BackColor = Color.Red;
            this.fbtnBackColor.BackColor = Color.Black;
            this.chkMul.Checked = true;
            this.chkMul.Enabled = true;
            this.lblLSpace.Enabled = true;
            this.nupdLSpace.Enabled = true;
            this.fbtnVRight.Enabled = true;
            this.fbtnVMid.Enabled = true;
            this.fbtnVLeft.Enabled = true;
            this.fbtn1.Enabled = true;
            this.fbtn2.Enabled = true;
            this.fbtn3.Enabled = true;

            this.fbtnLeft.Enabled = true;
            this.fbtnTop.Enabled = true;
            this.fbtnRight.Enabled = true;
            this.fbtnBottom.Enabled = true;
            this.cuTxtMove.Enabled = true;

            this.chkMul.Enabled = true;
            this.fbtnAlign.Visible = false;
            
            string sdeiv = this.xeMatter.GetAttribute("_designer");
            byte bmode = 0; //0-普通，1-文本
            // The "_designer" attribute picks the editable features: subtitle disables spacing,
            // direction and offset controls; text forces single line and enables source fix-up
            // (bmode 1); weather disables the offset buttons; timer forces single line.
            switch (sdeiv)
            {
                case "subtitle":
                    this.lblLSpace.Enabled = false;
                    this.nupdLSpace.Enabled = false;
                    this.fbtnVRight.Enabled = false;
                    this.fbtnVMid.Enabled = false;
                    this.fbtnVLeft.Enabled = false;
                    this.fbtn1.Enabled = false;
                    this.fbtn2.Enabled = false;
                    this.fbtn3.Enabled = false;

                    this.fbtnLeft.Enabled = false;
                    this.fbtnTop.Enabled = false;
                    this.fbtnRight.Enabled = false;
                    this.fbtnBottom.Enabled = false;
                    this.cuTxtMove.Enabled = false;
                    break;
                case "text":
                    this.chkMul.Checked = false;
                    this.chkMul.Enabled = false;
                    bmode = 1;
                    break;
                case "weather":
                    this.chkMul.Checked = true;
                    this.chkMul.Enabled = true;
                    this.lblLSpace.Enabled = true;
                    this.nupdLSpace.Enabled = true;

                    this.fbtnLeft.Enabled = false;
                    this.fbtnTop.Enabled = false;
                    this.fbtnRight.Enabled = false;
                    this.fbtnBottom.Enabled = false;
                    this.cuTxtMove.Enabled = false;
                    break;
                case "timer":
                    this.chkMul.Checked = false;
                    this.chkMul.Enabled = false;
                    this.lblLSpace.Enabled = true;
                    this.nupdLSpace.Enabled = true;                    
                    break;
                default:
                    this.chkMul.Checked = true;
                    this.chkMul.Enabled = true;
                    this.lblLSpace.Enabled = true;
                    this.nupdLSpace.Enabled = true;
                    break;
            }
            // The values loaded from the XML override the defaults set above; for example, a
            // "text" matter whose options clear bit 0 ends up with chkMul checked again.
            LoadTextMatter(bmode);
            //处理空问题
            InitMatterNull();
            bload = false;
        }
        private void LoadTextMatter(byte bmode)
        {
            XmlElement xe, xmlsrc;
            string sencode, stmp1, stmp2;
            // Only direct "format" and "source" children are handled; the font, fill and text
            // elements must sit inside "format" to be found.
            foreach (XmlNode xn in xeMatter.ChildNodes)
            {
                xe = xn as XmlElement;
                switch (xe.Name)
                {
                    case "format":
                        foreach (XmlNode xnf in xe.ChildNodes)
                        {
                            switch (xnf.Name)
                            {
                                case "font":
                                    xeFont = xnf as XmlElement;
                                    // Passing -1 makes SetFontMaxSize take the limit from the
                                    // window's height attribute instead of from an explicit value.
                                    SetFontMaxSize(-1);     // 加载或者刷新最大限制字体值
                                    LoadFMTFont();
                                    break;
                                case "fill":
                                    xeFill = xnf as XmlElement;
                                    LoadFMTFillFore();
                                    break;
                                case "text":
                                    xmlText = xnf as XmlElement;
                                    LoadFMTText();
                                    break;
                                default:
                                    break;
                            }
                        }
                        break;
                    case "source":
                        // Source fix-up runs only for plain "text" matters (bmode 1), and only
                        // when the encode attribute is the all-zero form.
                        if (bmode == 1)
                        {
                            // 判断是否是文本字符串，或原形字符串
                            sencode = xe.GetAttribute("encode");
                            switch (sencode)
                            {
                                case "0x00000000":
                                    stmp1 = xe.InnerText;
                                    // If the stored path is missing, the text is rebuilt from the
                                    // "_source" file through StringOperate.ToUtf8Change, keyed by
                                    // the old file name, and the result replaces the source's
                                    // inner text.
                                    if (!File.Exists(stmp1))
                                    {
                                        stmp2 = xeMatter.GetAttribute("_source");
                                        if (!File.Exists(stmp2))
                                        {
                                            // Returning here ends the whole child scan, so format
                                            // children that come after this source are not loaded
                                            // for this matter.
                                            return;
                                        }
                                        stmp1 = StringOperate.ToUtf8Change(stmp2, Path.GetFileName(stmp1));
                                        xe.InnerText = stmp1;
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// 加载字体栏信息
        /// </summary>
        private void LoadFMTFont()
        {
            string sf;
            // 先加载原始字体名称
            sf = xeFont.GetAttribute("font");
            if (sf == null || sf.Length <= 0)
            {
                // 兼容原格式
                sf = xeFont.GetAttribute("index");
                int iindex = 0;
                if (sf != null && sf.Length > 0)
                {
                    // A missing or non-numeric index stays 0, meaning the first face in the font
                    // file.
                    int.TryParse(sf,out iindex);                    
                }
                sf = xeFont.GetAttribute("original");
                if (sf == null || sf.Length <= 0)
                {
                    sf = xeFont.GetAttribute("file");
                }
                if(sf!=null && sf.Length > 0)
                {
                    // Only the file name part is passed to DataCenter.GetFontName, together with
                    // the face index, to resolve the family name.
                    sf = Path.GetFileName(sf);
                    DataCenter.GetFontName(sf, iindex, out sf);
                }
            }

            int ir = 0;
            uint ui;
            string sname1 = null, sname2 = null;
            int ibs = 0;
            // ir counts entries; on a match the loop breaks with ir at the matching index,
            // otherwise ir ends equal to Items.Count.
            foreach (string citem in cboFont.Items)
            {
                sname1 = sname2 = citem;
                // Splits "local/English" entries only when they contain sf, so either half can
                // match; for example sf "Arial" matches "Arial" directly, and the English half of
                // a two-part entry matches its own name.
                if (citem.Contains("/") && citem.Contains(sf))
                {
                    ibs = citem.IndexOf('/');
                    sname1 = citem.Substring(0, ibs);
                    sname2 = citem.Substring(ibs + 1);
                }                
                if (sname1 == sf || sname2 == sf)
                {
                    // The handler fired by this selection returns at once because bload is still
                    // set by SetMatterData.
                    cboFont.SelectedIndex = ir;
                    break;
                }
                ir++;
            }
            // No entry matched, so the list falls back to entry 0; bload keeps this from opening
            // the font-file dialog.
            if (ir >= cboFont.Items.Count)
            {
                cboFont.SelectedIndex = 0;
                cboFont.Items[0] = "..?......?..";
            }
            ir = 0;
            sf = xeFont.GetAttribute("height");
            // The stored height becomes the size text; cboSize_TextChanged ignores this change
            // while bload is set.
            cboSize.Text = sf;

            sf = xeFont.GetAttribute("style");
            ui = 0;
            if (sf != null && sf.Length > 2)
            {
                // Styles are stored as "0x" followed by hex digits; Substring(2) strips the prefix
                // before parsing.
                UInt32.TryParse(sf.Substring(2), NumberStyles.HexNumber, null, out ui);
            }
        }

        /// <summary>
        /// 加载字体颜色

        /// </summary>
        private void LoadFMTFillFore()
        {
            if (this.xeFill == null)
            {
                return;
            }
            string sf = xeFill.GetAttribute("forecolor");
            // A missing or too-short colour leaves 0xFFFFFF (white); a value that does not parse
            // makes TryParse set 0 (black).
            uint dwc = 0xFFFFFF;
            if (sf != null && sf.Length > 2)
            {
                UInt32.TryParse(sf.Substring(2), NumberStyles.HexNumber, null, out dwc);
            }
            // Forces the alpha byte to opaque, since the stored value may lack it; for example
            // "0x00FF0000" parses to 0x00FF0000 and becomes 0xFFFF0000, which is red.
            dwc |= 0xFF000000;
            this.btnForeColor.BackColor = Color.FromArgb((int)dwc);
            sf = xeFill.GetAttribute("backcolor");
            // Same parse as the fore colour, with the same white default and opaque alpha.
            dwc = 0xFFFFFF;
            if (sf != null && sf.Length > 2)
            {
                UInt32.TryParse(sf.Substring(2), NumberStyles.HexNumber, null, out dwc);
            }
            dwc |= 0xFF000000;
            this.fbtnBackColor.BackColor = Color.FromArgb((int)dwc);            
        }

        /// <summary>
        /// 加载文本相关属性
        /// </summary>
        private void LoadFMTText()
        {
            string sf = xmlText.GetAttribute("options");
            uint dwflag = 0;
            if (sf != null && sf.Length > 2)
            {
                UInt32.TryParse(sf.Substring(2), NumberStyles.HexNumber, null, out dwflag);
            }
            // Bit 0 of "options" set means no line wrap, so the box is checked only when bit 0 is
            // clear; textmultilinechk_CheckedChanged writes the same bit.
            this.chkMul.Checked = ((dwflag & 1) == 0);

            sf = xmlText.GetAttribute("enter");
            dwflag = 0;
            if (sf != null && sf.Length > 2)
            {
                UInt32.TryParse(sf.Substring(2), NumberStyles.HexNumber, null, out dwflag);
            }

            sf = xmlText.GetAttribute("align");
            dwflag = 0;
            if (sf != null && sf.Length > 2)
            {
                UInt32.TryParse(sf.Substring(2), NumberStyles.HexNumber, null, out dwflag);
            }

            sf = xmlText.GetAttribute("kerning");
            // GetAttribute returns an empty string for a missing attribute, so absent kerning or
            // line spacing shows as "0".
            if (sf.Length < 1)
            {
                sf = "0";
            }
            this.nupdKern.Text = sf;
            sf = xmlText.GetAttribute("linespacing");
            if (sf.Length < 1)
            {
                sf = "0";
            }
            this.nupdLSpace.Text = sf;

            // "_m" is written by fbtnDirect_Click with the step that was in use; a missing value
            // restores the default step of 10.
            sf = xmlText.GetAttribute("_m");
            if (sf == null || sf.Length < 1)
            {
                sf = "10";
            }
            this.cuTxtMove.Text = sf;
            sf = xmlText.GetAttribute("left");
            // A missing or non-numeric "left" or "top" leaves the offset at 0, which
            // fbtnDirect_Click treats as the lower bound.
            Int32.TryParse(sf, out iXW);
            sf = xmlText.GetAttribute("top");
            Int32.TryParse(sf, out iYH);
        }
        /// <summary>
        /// 阻止置空，在无效时设置为默认数据
        /// </summary>
        private void InitMatterNull()
        {
            // A matter with no font element shows no font selected and size "0".
            if (this.xeFont == null)
            {
                this.cboFont.SelectedIndex = -1;
                this.cboSize.Text = "0";
            }
            if (this.xeFill == null)
            {
                this.btnForeColor.BackColor = Color.White;
            }
            if (this.xmlText == null)
            {
                this.nupdKern.Text = "0";
                this.nupdLSpace.Text = "0";
            }
        }

        /// <summary>
        /// 根据场源设置字体最大值
        /// <param name="iwinh">>0:表示按场源计算;(-1)表示按场源原始值计算</param>
        /// </summary>
        public void SetFontMaxSize(int iwinh)
        {
            // Both SetMatterData (with -1) and outside callers (with a window height) reach here;
            // matters outside the designer list below keep whatever limit they have.
            if (this.xeMatter == null)
            {
                return;
            }
            string sdesigner = xeMatter.GetAttribute("_designer"), stmp;        // 判断素材是否可调整最大高度
            switch (sdesigner)
            {
                case "text":
                case "sensor":
                case "timer":
                case "dclock":
                case "weather":
                    break;
                default:
                    return;
            }
            
            // The limit is derived from the window element that DataCenter returns; without one
            // nothing changes.
            XmlElement xwin = DataCenter.GetXmlWindow();
            if (xwin == null)
            {
                return;
            }
            // Set before any change to cboSize, so the TextChanged handler that fires
            // synchronously writes width and height but skips RefreshXmml and clears the flag.
            this.bszefont = true;
            if (iwinh == -1)
            {
                int iv = 0;
                int.TryParse(xwin.GetAttribute("height"), out iv);
                // The window height is stored as the global maximum only when it differs from the
                // current value.
                if (iv != DataCenter.iFontMaxSize)
                {
                    DataCenter.iFontMaxSize = iv;
                    if (iv > 255)
                    {
                        iv = 255;
                    }
                }
            }
            else
            {
                // For example, iwinh 300 stores 300 as the maximum, and a matter with
                // _only="subtitle" then shows size 255, the cap applied on the next lines.
                DataCenter.iFontMaxSize = iwinh;
                if (iwinh > 255)
                {
                    iwinh = 255;
                }
                if (this.xeMatter.HasAttributes && this.xeMatter.Attributes["_only"] != null
                    && this.xeMatter.Attributes["_only"].Value=="subtitle")
                {
                    this.cboSize.Text = iwinh.ToString();
                }
            }
            // Clears the flag in case no TextChanged event consumed it, such as when the text was
            // already equal or no subtitle update ran.
            this.bszefont = false;
        }

        public void SetSubtitleFontSize(int ih)
        {
        }
        #region 相应属性调节的按钮函数
        private void fontnamesel_SelectedIndexChanged(object sender, EventArgs e)
        {
            string sfile = null, sname = null;
            int iface = 0;
            bool bcheck = true;

            // Ignores selections made while loading, so that SetMatterData and LoadFMTFont can
            // select entries without writing the font.
            if (this.xeMatter == null || this.bload || this.cboFont.SelectedItem == null)
            {
                return;
            }
            // Entry 0 asks the user for a .ttf or .ttc file instead of naming an installed font.
            if (this.cboFont.SelectedIndex == 0)
            {
                // 加载用户自定义字体文件
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.InitialDirectory = DataCenter.m_matterDir;
                ofd.Multiselect = false;
                ofd.Filter = "*.ttf,*.ttc|*.ttf;*.TTF;*.ttc;*.TTC";
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    // Remembers the folder so that the next dialog opens in the same place.
                    DataCenter.m_matterDir = Path.GetDirectoryName(ofd.FileName);
                    sfile = ofd.FileName;
                    sname = Path.GetFileNameWithoutExtension(sfile);
                    bool ba = bload;
                    // bload is raised around the list update so that selecting the new entry does
                    // not re-enter this handler; the earlier value is restored afterwards.
                    bload = true;
                    bcheck = false;
                    foreach (string citem in this.cboFont.Items)
                    {
                        // 避免名称冲突
                        if (citem == sname)
                        {
                            // The chosen file's name equals an installed entry, so the file path
                            // is later replaced by DataCenter.GetFontFile's lookup for that name.
                            bcheck = true;
                            break;
                        }
                    }
                    // bcheck stays false only for a file whose name is not already listed; it is
                    // then listed once as "name:path" and its path is used directly, with no lookup.
                    if (!bcheck)
                    {
                        // Reuses an entry for the same name and path when one exists, so picking
                        // the same file twice does not add duplicates.
                        int idup = this.cboFont.Items.IndexOf(sname + ":" + sfile);
                        if (idup < 0) idup = this.cboFont.Items.Add(sname + ":" + sfile);
                        this.cboFont.SelectedIndex = idup;
                    }
                    bload = ba;
                }
                ofd.Dispose();
                // A cancelled dialog leaves sfile null, and nothing is written.
                if (sfile == null)
                {
                    return;
                }
            }
            else
            {
                sname = this.cboFont.SelectedItem.ToString();
                // A "name:path" entry from an earlier file pick gives its path directly and needs
                // no lookup; the first ':' splits it.
                if (sname.Contains(":"))
                {
                    int ic = sname.IndexOf(':');
                    sfile = sname.Substring(ic + 1);
                    sname = sname.Substring(0, ic);
                    bcheck = false;
                }
                else if (sname.Contains("/"))
                {
                    // For "local/English" entries only the English half after the first '/' is
                    // used to look up the file.
                    int ibs = sname.IndexOf('/') + 1;
                    sname = sname.Substring(ibs);
                }
            }
            if (bcheck)
            {
                // Fills in the font file and face index for installed fonts; a custom file keeps
                // its path and face 0.
                DataCenter.GetFontFile(sname, out sfile, out iface);
            }
            // The cached font element counts as current only while it still sits under a child of
            // this matter; otherwise XmlOperate.SetMatterFont creates one with the current size as
            // both width and height.
            if (this.xeFont == null || this.xeFont.ParentNode == null
                || this.xeFont.ParentNode.ParentNode != this.xeMatter)
            {
                int ix = 0;
                Int32.TryParse(this.cboSize.Text, out ix);
                this.xeFont = XmlOperate.SetMatterFont(this.xeMatter, sname, sfile, iface,ix,ix);
            }
            else
            {
                // Removes the name-only and legacy attributes, so LoadFMTFont next time resolves
                // the font from "index" with "original" or "file" rather than from a stale "font"
                // value.
                xeFont.RemoveAttribute("font");
                xeFont.RemoveAttribute("original");
                xeFont.SetAttribute("face", sname);
                xeFont.SetAttribute("file", sfile);
                xeFont.SetAttribute("index", string.Format("{0}", iface));
            }
            DataCenter.RefreshXmml();
        }
        private void btnForeColor_Click(object sender, EventArgs e)
        {
            if (this.xeMatter == null)
            {
                return;
            }
            ColorDialog cd = new ColorDialog();
            // The dialog opens on the current colour, and a cancel leaves both the button and the
            // XML unchanged.
            cd.Color = btnForeColor.BackColor;
            if (cd.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            btnForeColor.BackColor = cd.Color;
            // Index 0 marks the fore colour in DataCenter.uiProperty.SetTextBoxColor; the
            // background handler passes 1.
            DataCenter.uiProperty.SetTextBoxColor(0, btnForeColor.BackColor);
            // ToArgb includes the alpha byte, so for example pure red is written as "0xFFFF0000".
            uint dw = (uint)cd.Color.ToArgb();
            if (this.xeFill == null || this.xeFill.ParentNode == null
                || this.xeFill.ParentNode.ParentNode != this.xeMatter)
            {
                // Creates or finds the fill element (format kind 2) when the cached one no longer
                // belongs to this matter.
                this.xeFill = XmlOperate.SetMatterFormat(this.xeMatter, 2);
            }
            string s = string.Format("0x{0}", (dw.ToString("X8")));
            xeFill.SetAttribute("forecolor", s);
            DataCenter.RefreshXmml();
        }

        /// <summary>
        /// 设置字体的背景颜色
        /// </summary>
        private void fbtnBackColor_Click(object sender, EventArgs e)
        {
            if (this.xeMatter == null)
            {
                return;
            }
            ColorDialog cd = new ColorDialog();
            cd.Color = fbtnBackColor.BackColor;
            if (cd.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            fbtnBackColor.BackColor = cd.Color;
            // Same flow as the fore colour handler, but it writes "backcolor" and passes index 1.
            DataCenter.uiProperty.SetTextBoxColor(1, fbtnBackColor.BackColor);
            uint dw = (uint)cd.Color.ToArgb();
            if (this.xeFill == null || this.xeFill.ParentNode == null
                || this.xeFill.ParentNode.ParentNode != this.xeMatter)
            {
                this.xeFill = XmlOperate.SetMatterFormat(this.xeMatter, 2);
            }
            string s = string.Format("0x{0}", (dw.ToString("X8")));
            xeFill.SetAttribute("backcolor", s);
            DataCenter.RefreshXmml();
        }
        private void textmultilinechk_CheckedChanged(object sender, EventArgs e)
        {
            // Skipped while loading, because SetMatterData sets Checked several times before the
            // real value is known.
            if (this.xeMatter == null || this.bload)
            {
                return;
            }
            // The text element (format kind 3) is made sure to exist before "options" is read, so
            // the other option bits survive the update below.
            if (this.xmlText == null || this.xmlText.ParentNode == null
               || this.xmlText.ParentNode.ParentNode != this.xeMatter)
            {
                this.xmlText = XmlOperate.SetMatterFormat(this.xeMatter, 3);
            }
            string stmp = this.xmlText.GetAttribute("options");
            uint ui = 0;
            if (stmp != null && stmp.Length > 2)
            {
                UInt32.TryParse(stmp.Substring(2), NumberStyles.HexNumber, null, out ui);
            }
            //先处理字幕特别要求

            string sdesing = xeMatter.GetAttribute("_designer");
            switch (sdesing)
            {
                // Subtitles keep the wrap choice only in the matter's "_subMul" attribute and
                // return before "options" is touched.
                case "subtitle":
                    if (this.chkMul.Checked)
                    {
                        xeMatter.SetAttribute("_subMul", "1");
                    }
                    else
                    {
                        xeMatter.RemoveAttribute("_subMul");
                    }
                    return;
                // For digital clocks the source text is rebuilt: the "_txt" label and the "_dt"
                // text are removed, and the rest is re-joined one item per line or on a single
                // line.
                case "dclock":
                    {
                        string s1, s2, s3;
                        // 根据选择更改换行方式
                        foreach (XmlNode xn in this.xeMatter.ChildNodes)
                        {
                            if (xn.Name != "source")
                                continue;
                            s1 = (xn as XmlElement).GetAttribute("_txt");
                            s2 = xn.InnerText;
                            if (!string.IsNullOrEmpty(s1))
                            {
                                s2 = s2.Replace(s1, "");
                            }
                            s2 = s2.Trim();
                            s3 = xeMatter.GetAttribute("_dt");
                            if (s3 != null && s3.Length > 0)
                            {
                                s2 = s2.Replace(s3, "");
                            }
                            // Checked example with "_txt" "Time", no "_dt", and source "Time 12:00
                            // Mon": removing the label gives "12:00 Mon", which becomes
                            // "Time\n12:00\nMon\n".
                            if (this.chkMul.Checked)
                            {                                
                                string[] sarr = s2.Split(' ');
                                s2 = string.Empty;
                                if (!string.IsNullOrEmpty(s1))
                                {
                                    s2 = s1 + "\n";
                                }
                                if (s3 != null && s3.Length > 0)
                                {
                                    s2 = s2 + s3 + "\n";
                                }
                                foreach (string sitem in sarr)
                                {
                                    if (sitem.Trim().Length < 1)
                                    {
                                        continue;
                                    }
                                    s2 = s2 + sitem + "\n";
                                }
                            }
                            else
                            {
                                // Unchecked example with source "Time\n12:00\nMon\n": after the
                                // label is removed and the text trimmed, the lines re-join as
                                // "Time12:00 Mon ", with no space after the label.
                                string[] sarr = s2.Split('\n');
                                s2 = string.Empty;
                                if (!string.IsNullOrEmpty(s1))
                                {
                                    s2 = s1;
                                }
                                if (s3 != null && s3.Length > 0)
                                {
                                    s2 = s2 + s3 + " ";
                                }
                                foreach (string sitem in sarr)
                                {
                                    if (sitem.Trim().Length < 1)
                                    {
                                        continue;
                                    }
                                    s2 = s2 + sitem + " ";
                                }
                            }
                            xn.InnerText = s2;
                            // Only the first source child is rewritten.
                            break;
                        }
                    }
                    break;

                case "sensor":
                    {
                    // Slot 0 holds the temperature "_mode", slots 1 to 3 the temperature, humidity
                    // and brightness values; a slot stays null when its property is absent.
                    string[] pa = new string[4];    //温，湿，光，模式
                    string s2;
                    foreach (XmlNode xn in this.xeMatter.ChildNodes)
                    {
                        if (xn.Name != "property")
                            continue;
                        switch ((xn as XmlElement).GetAttribute("name"))
                        {
                            case "temperature":
                                pa[0] = (xn as XmlElement).GetAttribute("_mode").Trim();
                                pa[1] = xn.InnerText;
                                break;
                            case "humidity":
                                pa[2] = xn.InnerText;
                                break;
                            case "brightness":
                                pa[3] = xn.InnerText;
                                break;
                            default:
                                break;
                        }
                    }
                    foreach (XmlNode xn in this.xeMatter.ChildNodes)
                    {
                        if (xn.Name != "source")
                            continue;
                        string[] sp = { 
                                      (xn as XmlElement).GetAttribute("_temptxt"),
                                      (xn as XmlElement).GetAttribute("_humitxt"),
                                      (xn as XmlElement).GetAttribute("_brigtxt")
                                  };
                        // Each label ("_temptxt", "_humitxt", "_brigtxt") is included only when
                        // its property value is non-empty; the temperature label also needs mode
                        // "10" or "11". Labels are joined with "\r\n" when checked and with a
                        // space otherwise.
                        if (this.chkMul.Checked)
                        {
                            s2 = string.Empty;
                            if (!string.IsNullOrEmpty(pa[1]))
                            {
                                switch (pa[0])
                                {
                                    case "10":
                                        s2 = sp[0];
                                        break;
                                    case "11":
                                        s2 = sp[0];
                                        break;
                                }
                            }
                            if (!string.IsNullOrEmpty(pa[2]))
                            {
                                if (!string.IsNullOrEmpty(s2))
                                {
                                    s2 = s2 + "\r\n" + sp[1];
                                }
                                else
                                {
                                    s2 = sp[1];
                                }
                            }
                            if (!string.IsNullOrEmpty(pa[3]))
                            {
                                if (!string.IsNullOrEmpty(s2))
                                {
                                    s2 = s2 + "\r\n" + sp[2];
                                }
                                else
                                {
                                    s2 = sp[2];
                                }
                            }
                            xn.InnerText = s2;
                        }
                        else
                        {
                            s2 = string.Empty;
                            if (!string.IsNullOrEmpty(pa[1]))
                            {
                                switch (pa[0])
                                {
                                    case "10":
                                        s2 = sp[0];
                                        break;
                                    case "11":
                                        s2 = sp[0];
                                        break;
                                }
                            }
                            if (!string.IsNullOrEmpty(pa[2]))
                            {
                                if (!string.IsNullOrEmpty(s2))
                                {
                                    s2 = s2 + " " + sp[1];
                                }
                                else
                                {
                                    s2 = sp[1];
                                }
                            }
                            if (!string.IsNullOrEmpty(pa[3]))
                            {
                                if (!string.IsNullOrEmpty(s2))
                                {
                                    s2 = s2 + " " + sp[2];
                                }
                                else
                                {
                                    s2 = sp[2];
                                }
                            }
                            xn.InnerText = s2;
                        }
                        break;
                    }
                    }
                    break;
                // Timers leave both the source and the options bit unchanged.
                case "timer":
                    return;
                default:
                    break;
            }


            // Sets or clears only bit 0; for example "0x00000004" becomes "0x00000005" when the
            // box is cleared, and back to "0x00000004" when it is checked.
            if (!this.chkMul.Checked)
            {
                //不换行
                ui |= 1;
            }
            else
            {
                ui &= 0xFFFFFFFE;
            }
            this.xmlText.SetAttribute("options", string.Format("0x{0}", (ui.ToString("X8"))));
            DataCenter.RefreshXmml();
        }

        private void tsbLocation_Click(object sender, EventArgs e)
        {
            uint dwflag = 0x00000000;
            if (this.xeMatter == null || this.bload)
            {
                return;
            }
            if (this.xmlText == null || this.xmlText.ParentNode == null
                || this.xmlText.ParentNode.ParentNode != this.xeMatter)
            {
                this.xmlText = XmlOperate.SetMatterFormat(this.xeMatter, 3);
            }
            // Only a ToolStripButton sender sets the code from its tag; any other sender, or an
            // unlisted tag, writes alignment 0.
            ToolStripButton b = sender as ToolStripButton;            
            if (b != null)
            {
                // Tags map to alignment codes: left 0, topmid 1, right 2, leftmid 4, mid 5,
                // rightmid 6.
                switch (b.Tag.ToString())
                {
                    case "left":
                        dwflag = 0x00000000;
                        break;
                    case "topmid":
                        dwflag = 0x00000001;
                        break;
                    case "right":
                        dwflag = 0x00000002;
                        break;
                    case "leftmid":
                        dwflag = 0x00000004;
                        break;
                    case "mid":
                        dwflag = 0x00000005;
                        break;
                    case "rightmid":
                        dwflag = 0x00000006;
                        break;
                }
            }
            this.xmlText.SetAttribute("align", string.Format("0x{0}", (dwflag.ToString("X8"))));
            DataCenter.RefreshXmml();
        }

        private void fbtnEnter_Click(object sender, EventArgs e)
        {
            if (this.xeMatter == null)
            {
                return;
            }
            Control b = sender as Control;
            int iflag = 0;
            // Tag "1" writes enter mode 1, "2" writes 0, "3" writes 3; any other tag writes 0.
            switch (b.Tag.ToString())
            {
                case "1":           // 上到下
                    iflag = 1;
                    break;
                case "2":           //左到右
                    iflag = 0;
                    break;
                case "3":           //右上到下
                    iflag = 3;
                    break;
                default:
                    break;
            }
            if (this.xmlText == null || this.xmlText.ParentNode == null
                || this.xmlText.ParentNode.ParentNode != this.xeMatter)
            {
                this.xmlText = XmlOperate.SetMatterFormat(this.xeMatter, 3);
            }
            if (this.xmlText == null)
            {
                return;
            }
            // Stored as an eight-digit hex string with the "0x" prefix, for example "0x00000003"
            // for tag "3".
            this.xmlText.SetAttribute("enter", string.Format("0x{0}", (iflag.ToString("X8"))));
            DataCenter.RefreshXmml();
        }

        private void fbtnVAlign_Click(object sender, EventArgs e)
        {
            if (this.xeMatter == null)
            {
                return;
            }
            uint dwalign = 0;
            Control b = sender as Control;
            // Tags vl, vm and vr map to alignment 0, 1 and 2; an unknown tag leaves 0.
            switch (b.Tag.ToString())
            {
                case "vl":
                    dwalign = 0x00000000;
                    break;
                case "vm":
                    dwalign = 0x00000001;
                    break;
                case "vr":
                    dwalign = 0x00000002;
                    break;
            }
            if (this.xmlText == null || this.xmlText.ParentNode == null
                || this.xmlText.ParentNode.ParentNode != this.xeMatter)
            {
                this.xmlText = XmlOperate.SetMatterFormat(this.xeMatter, 3);
            }
            if (this.xmlText == null)
            {
                return;
            }
            this.xmlText.SetAttribute("align", string.Format("0x{0}", (dwalign.ToString("X8"))));
            // Removing the explicit offsets lets the chosen alignment place the text; LoadFMTText
            // reads a missing offset back as 0.
            this.xmlText.RemoveAttribute("top");
            this.xmlText.RemoveAttribute("left");
            DataCenter.RefreshXmml();
        }
        private void fbtnDirect_Click(object sender, EventArgs e)
        {
            int ir = 0, ires2 = 0;
            if (xeMatter == null)
            {
                return;
            }
            if (this.xmlText == null || this.xmlText.ParentNode == null
                || this.xmlText.ParentNode.ParentNode != this.xeMatter)
            {
                this.xmlText = XmlOperate.SetMatterFormat(this.xeMatter, 3);
            }
            if (this.xmlText == null)
            {
                return;
            }
            // Records the step in use, so LoadFMTText can restore it in cuTxtMove.
            this.xmlText.SetAttribute("_m", this.iM.ToString());
            Control cuser = sender as Control;
            string swhich = cuser.Tag.ToString(), sins = null;
            // Tags "left" and "top" increase iXW or iYH by iM up to a limit; "right" and "bottom"
            // decrease them down to 0. The result is always written under "left" or "top".
            switch (swhich)
            {
                case "left":

                    if (this.xeMatter.ParentNode != null)
                    {
                        // The limit is the parent's width minus the font size; for example width
                        // 128 and size 16 give 112, so iXW 105 with step 10 becomes 115, which is
                        // clamped to 112.
                        int.TryParse(this.xeMatter.ParentNode.Attributes["width"].Value, out ir);
                        ires2 = 0;
                        Int32.TryParse(this.cboSize.Text.Trim(), out ires2);
                        ir = ir - ires2;
                    }
                    // At or beyond the limit nothing is written.
                    if (this.iXW >= ir)
                    {
                        return;
                    }
                    this.iXW += this.iM;
                    if (this.iXW > ir)
                    {
                        this.iXW = ir;
                    }
                    sins = this.iXW.ToString();
                    break;
                case "top":
                    if (this.xeMatter.ParentNode != null)
                    {
                        int.TryParse(this.xeMatter.ParentNode.Attributes["height"].Value, out ires2);
                        int isize = 0;
                        Int32.TryParse(this.cboSize.Text.Trim(), out isize);
                        // The vertical limit is the parent's height minus the font size, computed
                        // the same way as the horizontal one.
                        ires2 = ires2 - isize;
                    }
                    if (this.iYH >= ires2)
                    {
                        return;
                    }
                    this.iYH += this.iM;
                    if (this.iYH > ires2)
                    {
                        this.iYH = ires2;
                    }
                    sins = this.iYH.ToString();
                    break;
                case "right":
                    swhich = "left";
                    // When the offset is already 0, a further step resets "align" to 0x00000000,
                    // writing only if it differs, and no offset is written.
                    if (this.iXW == 0)
                    {
                        if (this.xmlText.GetAttribute("align") != "0x00000000")
                        {
                            this.xmlText.SetAttribute("align", "0x00000000");
                            DataCenter.RefreshXmml();
                        }
                        return;
                    }
                    this.iXW -= this.iM;
                    // Clamps at 0, so a step of 10 from offset 4 gives 0 rather than -6.
                    if (this.iXW <= 0)
                    {
                        this.iXW = 0;
                    }
                    sins = this.iXW.ToString();
                    break;
                case "bottom":
                    swhich = "top";
                    // At 0 nothing changes; otherwise the vertical offset steps down and is
                    // written as "top".
                    if (this.iYH == 0)
                    {
                        return;
                    }
                    this.iYH -= this.iM;
                    if (this.iYH <= 0)
                    {
                        this.iYH = 0;
                    }
                    sins = this.iYH.ToString();
                    break;
            }
            this.xmlText.SetAttribute(swhich, sins);
            DataCenter.RefreshXmml();
        }
        #endregion


        public int GetFontSize()
        {
            int ir = 0;
            // A non-numeric size text returns 0.
            Int32.TryParse(this.cboSize.Text, out ir);
            return ir;
        }
        private void nupd_KeyUp(object sender, KeyEventArgs e)
        {
            DataCenter.XmmlUpdate();
        }
        private void nupdSize_textModifyEvent(object sender)
        {
            if (this.xeMatter == null || this.bload)
            {
                return;
            }
            int ix = 0;
            Int32.TryParse(this.cboSize.Text, out ix);
            if (this.xeFont == null || this.xeFont.ParentNode == null
                || this.xeFont.ParentNode.ParentNode != this.xeMatter)
            {
                this.xeFont = XmlOperate.SetMatterFont(this.xeMatter, null, null, 0, ix, ix);
            }
            else
            {
                xeFont.SetAttribute("width", ix.ToString());
                xeFont.SetAttribute("height", ix.ToString());
            }
            // Consumes the one-shot flag raised by SetFontMaxSize: the size is still written, but
            // no refresh follows.
            if (this.bszefont)
            {
                this.bszefont = false;
                return;
            }
            DataCenter.RefreshXmml();
        }

        private void cuTxtMove_textModifyEvent(object sender)
        {
            // The step comes straight from the text; a non-numeric value makes TryParse set the
            // step to 0.
            Int32.TryParse(cuTxtMove.Text.Trim(), out this.iM);
        }

        private void nupdKern_textModifyEvent(object sender)
        {
            if (this.xeMatter == null || this.bload)
            {
                return;
            }
            if (this.xmlText == null || this.xmlText.ParentNode == null
                || this.xmlText.ParentNode.ParentNode != this.xeMatter)
            {
                this.xmlText = XmlOperate.SetMatterFormat(this.xeMatter, 3);
            }
            int ir = 0;
            // Non-numeric kerning is stored as "0"; the control accepts values from -100 to 256.
            Int32.TryParse(this.nupdKern.Text, out ir);
            this.xmlText.SetAttribute("kerning", ir.ToString());
            DataCenter.RefreshXmml();
        }

        private void nupdLSpace_textModifyEvent(object sender)
        {
            if (this.xeMatter == null || this.bload)
            {
                return;
            }
            if (this.xmlText == null || this.xmlText.ParentNode == null
                || this.xmlText.ParentNode.ParentNode != this.xeMatter)
            {
                this.xmlText = XmlOperate.SetMatterFormat(this.xeMatter, 3);
            }
            int ir = 0;
            Int32.TryParse(this.nupdLSpace.Text, out ir);
            // Line spacing is stored as a plain decimal string, with non-numeric text stored as
            // "0".
            this.xmlText.SetAttribute("linespacing", string.Format("{0}", ir));
            DataCenter.RefreshXmml();
        }

        private void fbtnAlign_Click(object sender, EventArgs e)
        {
            string stmp = string.Empty;
        }

        private void cboSize_TextChanged(object sender, EventArgs e)
        {
            // Skipped while loading, so showing a matter's stored height does not rewrite it.
            if (xeMatter == null || bload)
            {
                return;
            }
            int ix = 0;
            Int32.TryParse(this.cboSize.Text, out ix);
            // Writes the size as both width and height, creating the font element through
            // XmlOperate.SetMatterFont with no name or file when none belongs to this matter.
            if (this.xeFont == null || this.xeFont.ParentNode == null
                || this.xeFont.ParentNode.ParentNode != this.xeMatter)
            {
                this.xeFont = XmlOperate.SetMatterFont(this.xeMatter, null, null, 0, ix, ix);
            }
            else
            {
                xeFont.SetAttribute("width", ix.ToString());
                xeFont.SetAttribute("height", ix.ToString());
            }
            // A change made by SetFontMaxSize clears the flag here and skips the refresh, so the
            // next user edit refreshes normally.
            if (this.bszefont)
            {
                this.bszefont = false;
                return;
            }
            DataCenter.RefreshXmml();
        }
    }
}
