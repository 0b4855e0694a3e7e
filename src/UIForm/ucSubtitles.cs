/*
 * Edits one subtitle as rich text bound to an XML element, keeps that text in an RTF file whose
 * path is stored on the element, and draws it into bitmap files listed as "source" children of the
 * element. SetMatterData must run first: it binds the element, loads the RTF, and sets the panel
 * controls while bLoad keeps their change handlers quiet. Each formatting control applies to the
 * selection when there is one, or else to the whole box, then goes through FormatChanged into
 * rtxt_TextChanged, which saves the RTF and starts a one-second timer. When that timer ticks,
 * GetRtfBmp draws the text, either as one image at the "sub_rtf_bmp" path or as a run of page
 * bitmaps. castRedundancyHeight and castRedundancy trim background margins off those pages before
 * DataCenter.RefreshXmml is called.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;

using elvelia.CControl;
using elvelia.FunctionClass;

namespace elvelia.UIForm
{
    public partial class ucSubtitles : UserControl
    {
        /// <summary>
        /// Sequential mirror of the native paragraph-format struct; the field order and sizes must
        /// stay as they are, because cbSize is computed from this layout and the control reads
        /// fields by offset.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct PARAFORMAT2
        {
            public int cbSize;
            public uint dwMask;
            public short wNumbering;
            public short wReserved;
            public int dxStartIndent;
            public int dxRightIndent;
            public int dxOffset;
            public short wAlignment;
            public short cTabCount;
            /// <summary>
            /// Marshalled as an inline block of exactly 32 ints, so the array must have 32 elements
            /// when the struct is sent.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public int[] rgxTabs;
            public int dySpaceBefore;
            public int dySpaceAfter;
            public int dyLineSpacing;
            public short sStyle;
            public byte bLineSpacingRule;
            public byte bOutlineLevel;
            public short wShadingWeight;
            public short wShadingStyle;
            public short wNumberingStart;
            public short wNumberingStyle;
            public short wNumberingTab;
            public short wBorderSpace;
            public short wBorderWidth;
            public short wBorders;
        }
        /// <summary>
        /// Overload of SendMessage that passes the struct by reference, so the control reads the
        /// caller's fields in place.
        /// </summary>
        [DllImport("user32", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref PARAFORMAT2 lParam);

        public ucSubtitles()
        {
            InitializeComponent();
            // Item 0 is a fixed placeholder entry; SetMatterData selects it again when the loaded
            // font matches no installed family.
            this.cboFont.Items.Add("..?......?..");
            System.Drawing.Text.InstalledFontCollection isf = new System.Drawing.Text.InstalledFontCollection();
            foreach (System.Drawing.FontFamily family in isf.Families)
            {
                // 1033 is the US English language id. Because a different result is replaced with
                // family.Name, every item added here ends up being family.Name.
                string sName = family.GetName(1033);
                if (sName != family.Name)
                    sName = family.Name;
                this.cboFont.Items.Add(sName);
            }
            isf.Dispose();
            LoadAllIcon();

            bLoad = true;            
            bLoad = false;
            this.fbtnBackColor.BackColor = Color.Black;
            this.btnForeColor.BackColor = Color.Red;
            // fmt2 is built once and reused by every line-spacing change. cbSize holds its
            // marshalled size, which the receiving control checks, and only the flags in dwMask
            // are acted on.
            fmt2 = new PARAFORMAT2();
            fmt2.cbSize = Marshal.SizeOf(fmt2);
            fmt2.bLineSpacingRule = 4;
            fmt2.dwMask = 0x00000100;
        }

        //图片
        private void LoadAllIcon()
        {
            // Icons are loaded from the images\other folder under DataCenter.sRunDll.
            string strImagesPath = DataCenter.sRunDll + "images\\other\\";
            this.fbtnVLeft.BackgroundImage = ImgClass.GetImg(strImagesPath + "fleft.png");
            this.fbtnVMid.BackgroundImage = ImgClass.GetImg(strImagesPath + "fmid.png");
            this.fbtnVRight.BackgroundImage = ImgClass.GetImg(strImagesPath + "fright.png");
            this.fbtnAppend.BackgroundImage = ImgClass.GetImg(strImagesPath + "add.png");
            this.fbtnReplace.BackgroundImage = ImgClass.GetImg(strImagesPath + "open.png");
        }

        //字段
        private DataCenter dataMain;
        /// <summary>
        /// Element being edited. Its attributes "sub_rtf_path", "sub_rtf_bmp", "_bk" and
        /// "_designer", and its "source" children, are read and written throughout the control.
        /// </summary>
        private XmlElement xeMatter;//属性数据源

        /// <summary>
        /// True while the control itself is setting values; every change handler returns at once,
        /// so a load does not write back to the element or restart drawing.
        /// </summary>
        private bool bLoad;
        private bool bfsize;
        private string _bmpPath;
        /// <summary>
        /// Absolute path of the RTF file once SetMatterData has run; rtxt_TextChanged saves only
        /// when it is non-empty.
        /// </summary>
        private string _rtfPath ;
        /// <summary>
        /// Set by mouse or key release in the box and cleared when the box loses focus.
        /// </summary>
        private bool rtfChange;
        private RichTxtDraw rtfDraw;
        /// <summary>
        /// Content size last reported by ContentsResized; 0 until the first report arrives.
        /// </summary>
        private int m_iWidth, m_iHeight;
        private PARAFORMAT2 fmt2;

        //设置数据
        public void SetData(DataCenter dc)
        {
            // Stores the data center and refreshes the captions and tool tips.
            this.dataMain = dc;
            RefreshFace();
            return;
        }

        //刷新外观
        public void RefreshFace()
        {
            // Caption and tool tips are looked up by key with DataCenter.GetValueByKey.
            this.lblLSpace.Text = DataCenter.GetValueByKey("linespace", 3);
            this.toolTip.SetToolTip(this.btnForeColor, DataCenter.GetValueByKey("fontcolor", 3));
            this.toolTip.SetToolTip(this.fbtnBackColor, DataCenter.GetValueByKey("backcolor", 3));

        }

        //设置数据
        public void SetMatterData(XmlElement xematter)
        {
            // A null element is stored and then returns before bLoad is set, so the box keeps
            // whatever it showed before.
            if (this.xeMatter != xematter) this.xeMatter = xematter;
            if (xeMatter == null) return;

            bLoad = true;
            //设计
            string sDesigner = xematter.GetAttribute("_designer");
            // "static" turns on word wrap, which sends GetRtfBmp down its paged, height-trimmed
            // branch; any other value draws unwrapped text.
            switch (sDesigner)
            {
                case "static":
                    this.rtxt.WordWrap = true;
                    break;

                default:
                    this.rtxt.WordWrap = false;
                    break;
            }

            string _fontname;
            //字幕
            _fontname = null;
            //主字幕
            this.rtxt.Clear();

            // A missing bitmap path gets a new name in the run temp folder made from a Guid, and
            // the name is written back so later draws reuse the same file.
            _bmpPath = xematter.GetAttribute("sub_rtf_bmp");
            if (_bmpPath.Length < 1)
            {
                Guid guid = Guid.NewGuid();
                _bmpPath = DataCenter.GetRunTemp() + guid.ToString("N") + "sub_bmp.bmp";
                xematter.SetAttribute("sub_rtf_bmp", _bmpPath);
            }            
             // rich text path
            _rtfPath = xematter.GetAttribute("sub_rtf_path");
            if (_rtfPath.Length < 1)
            {
                Guid guid = Guid.NewGuid();
                _rtfPath = DataCenter.GetRunRtf() + guid.ToString("N") + "sub_rtf.rtf";
                xematter.SetAttribute("sub_rtf_path", _rtfPath);
                // Saving the box, which is empty after Clear, creates the file so the open just
                // below can succeed.
                if (!File.Exists(_rtfPath)) rtxt.SaveFile(_rtfPath, RichTextBoxStreamType.RichText);
            }
            // load rich text from file
            try
            {
                if (!System.IO.Path.IsPathRooted(_rtfPath))
                {                    
                    // A relative path is resolved against DataCenter.GetAbsDir, and the absolute
                    // form is kept in _rtfPath for later saves.
                    _rtfPath = StringOperate.GetAbsolutePath(_rtfPath, DataCenter.GetAbsDir());
                }
                using (FileStream fs = new FileStream(_rtfPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    // Any failure to open or parse the file is swallowed and leaves the box empty.
                    rtxt.LoadFile(fs, RichTextBoxStreamType.RichText);
                }
            }
            catch
            {
            }
            //背景
            Color colorBackColor = Color.Black;
            string sIndentification = xeMatter.GetAttribute("_bk");
            uint rgb;
            if (sIndentification.Length > 0)
            {
                rgb = 0xFFFFFF;
                // The first two characters, the "0x" prefix, are skipped. Example: "0x00FF00"
                // parses to 0x00FF00 and becomes 0xFF00FF00, opaque green. A value that does not
                // parse becomes 0 and so opaque black, and a value of one or two characters keeps
                // 0xFFFFFF, so white.
                if (sIndentification != null && sIndentification.Length > 2)
                    uint.TryParse(sIndentification.Substring(2), System.Globalization.NumberStyles.HexNumber, null, out rgb);
                rgb |= 0xFF000000;
                colorBackColor = Color.FromArgb((int)rgb);
            }                  
            // The box and the background swatch share the same colour; GetRtfBmp draws with the
            // swatch colour, and the trimming methods compare against it.
            this.rtxt.BackColor = this.fbtnBackColor.BackColor = colorBackColor;

            // Reset while bLoad is set, so the line-spacing handler does not run and the spacing
            // stored in the loaded RTF stays as it is.
            this.nupdLSpace.Text = "5";
            //文字控件
            if (this.rtxt.TextLength > 0)
            {
                // Font at the caret after loading, which is the start of the text.
                _fontname = this.rtxt.SelectionFont.Name;
                this.cnFontSize.Text = this.rtxt.SelectionFont.Size.ToString();

                int i = 0;
                string str1 = null;
                string str2 = null;
                int j = 0;
                foreach (string sFontName in this.cboFont.Items)
                {
                    str1 = str2 = sFontName;
                    // Items may hold two names joined by '/', and either half may match; for
                    // example, "A/B" matches a font named "A" or "B".
                    if (sFontName.Contains("/") && sFontName.Contains(_fontname))
                    {
                        j = sFontName.IndexOf('/');
                        str1 = sFontName.Substring(0, j);
                        str2 = sFontName.Substring(j + 1);
                    }
                    if (str1 == _fontname || str2 == _fontname)
                    {
                        this.cboFont.SelectedIndex = i;
                        break;
                    }
                    i++;
                }
                // i reaches Count only when the loop ran to the end without a match.
                if (i >= this.cboFont.Items.Count)
                {
                    this.cboFont.SelectedIndex = 0;
                    this.cboFont.Items[0] = "..?......?..";
                }
            }
            else
            {
                // Empty text defaults the size field and the box to 12-point Tahoma.
                this.cnFontSize.Text = "12";
                this.cboFont.Text = this.rtxt.SelectionFont.Name;
                this.rtxt.Font = new Font("Tahoma", 12, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            }

            this.bLoad = false;

            return;
        }


        /// <summary>
        /// Applies the chosen family at the size typed in the size field. A size that does not
        /// parse becomes 0, the Font constructor then throws, the catch drops it, and the font
        /// stays as it was, although FormatChanged still runs.
        /// </summary>
        private void cboFont_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.bLoad) return;

            float iSize = 0;
            float.TryParse(this.cnFontSize.Text, out iSize);
            // For a two-name item only the part before '/' is used as the family name: "A/B" gives
            // "A".
            string str = this.cboFont.SelectedItem.ToString();
            if (str.Contains("/"))
            {
                int i = str.IndexOf('/');
                str = str.Substring(0, i);
            }
            try
            {
                if (this.rtxt.SelectionLength > 0)
                {
                    this.rtxt.SelectionFont = new Font(str, iSize);
                }
                else this.rtxt.Font = new Font(str, iSize);
            }
            catch { }
            this.FormatChanged();
            return;

        }

        /// <summary>
        /// Same steps as cboFont_SelectedIndexChanged, started by typing in the size field and
        /// using the family selected in the list.
        /// </summary>
        private void cnTxtTime_TextChanged(object sender, EventArgs e)
        {
            if (this.bLoad) return;
            bfsize = true;
            
            float iSize = 0;
            float.TryParse(this.cnFontSize.Text, out iSize);
            string str = this.cboFont.SelectedItem.ToString();
            if (str.Contains("/"))
            {
                int i = str.IndexOf('/');
                str = str.Substring(0, i);
            }
            try
            {
                if (this.rtxt.SelectionLength > 0)
                {
                    this.rtxt.SelectionFont = new Font(str, iSize);
                }
                else this.rtxt.Font = new Font(str, iSize);
            }
            catch { }
            bfsize = false;
            this.FormatChanged();
            return;

        }


        /// <summary>
        /// Cancelling the dialog changes nothing. With no selection, the colour becomes the whole
        /// box's fore colour.
        /// </summary>
        private void btnForeColor_Click(object sender, EventArgs e)
        {
            this.col.Color = this.btnForeColor.BackColor;
            DialogResult dr = this.col.ShowDialog();
            if (dr != DialogResult.OK) return;
            if (this.rtxt.SelectionLength > 0)
            {
                this.rtxt.SelectionColor = this.col.Color;
            }
            else this.rtxt.ForeColor = this.col.Color;
            this.FormatChanged();
        }

        private void fbtnBackColor_Click(object sender, EventArgs e)
        {
            this.col.Color = this.fbtnBackColor.BackColor;
            DialogResult dr = this.col.ShowDialog();
            if (dr != DialogResult.OK) return;
            // A selection gets a highlight colour that lives only in the RTF. The whole-box colour
            // is also stored in "_bk" so SetMatterData can restore it.
            if (this.rtxt.SelectionLength > 0)
            {
                this.rtxt.SelectionBackColor = this.col.Color;
            }
            else
            {
                this.rtxt.BackColor = this.col.Color;
                uint rgb = (uint)this.col.Color.ToArgb();
                // Written as "0x" and eight hex digits, for example Color.Navy gives "0xFF000080",
                // which is the form SetMatterData parses back.
                string toHex = String.Format("0x{0}", rgb.ToString("X8"));
                xeMatter.SetAttribute("_bk", toHex);
            }
            this.FormatChanged();
        }

        private void fbtnVLeft_Click(object sender, EventArgs e)
        {
            this.SetAlignment(HorizontalAlignment.Left);
        }

        private void fbtnVMid_Click(object sender, EventArgs e)
        {
            this.SetAlignment(HorizontalAlignment.Center);
        }

        /// <summary>
        /// Shared by the three alignment buttons; it sets the alignment of the selected paragraphs
        /// and then records the change.
        /// </summary>
        private void SetAlignment(HorizontalAlignment align)
        {
            try
            {
                this.rtxt.SelectionAlignment = align;
            }
            catch (NullReferenceException)
            {
                // Mono's RichTextBox cannot set the alignment of a soft-wrapped line: it stays as it was.
            }
            this.FormatChanged();
        }

        private void fbtnVRight_Click(object sender, EventArgs e)
        {
            this.SetAlignment(HorizontalAlignment.Right);
        }

        /// <summary>
        /// get bitmap 
        /// </summary>
        public void GetRtfBmp(int imode)
        {

            // Word wrap is on only for the "static" designer. Its text is cut into pages as wide
            // as the play window, each trimmed in height.
            if (rtxt.WordWrap)
            {
                try
                {
                    // The width comes from the play window's "width" attribute. int.TryParse
                    // writes 0 when that attribute is missing or not a number, so the starting
                    // value is replaced in every case.
                    int imaxWidthi = rtxt.Height + m_iHeight;
                    int.TryParse(DataCenter.uiEditPlay.xeWindow.GetAttribute("width"), out imaxWidthi);
                    rtfDraw = new RichTxtDraw(rtxt.Handle, imaxWidthi, rtxt.Height + m_iHeight);
                    string sfile = string.Empty;
                    int j = 0;
                    List<string> sourcelist = new List<string>();
                    string _source = null;
                    // Collects the old "source" children as absolute paths and removes them. i
                    // advances only when nothing was removed, because each removal moves the next
                    // child to index i.
                    for (int i = 0; i < xeMatter.ChildNodes.Count; )
                    {

                        XmlNode xn = xeMatter.ChildNodes[i];

                        if (xn.Name == "source")
                        {
                            _source = xn.InnerText;
                            if (!System.IO.Path.IsPathRooted(_source))
                            {                               
                                _source = StringOperate.GetAbsolutePath(_source, DataCenter.GetAbsDir());
                            }
                            sourcelist.Add(_source);
                            xeMatter.RemoveChild(xn);
                        }
                        else i++;
                    }
                    j = 0;
                    int ipos = 0;
                    int ioldpos = 0;
                    // ipos is the character where the next page starts. ToFile draws from there
                    // into sfile, and its return value is taken as the start of the page after it.
                    while (ipos >= 0 && ipos < rtxt.TextLength)
                    {
                        // Old paths are reused first. Pages beyond them, or empty recorded paths,
                        // get a fresh temp name made from a new Guid.
                        if (j >= sourcelist.Count)
                        {
                            sfile = DataCenter.GetRunTemp() + Guid.NewGuid().ToString("N") + ".bmp";
                        }
                        else
                        {
                            sfile = sourcelist[j];
                        }
                        if (string.IsNullOrEmpty(sfile))
                        {
                            sfile = DataCenter.GetRunTemp() + Guid.NewGuid().ToString("N") + ".bmp";
                        }
                        j++;
                        XmlElement source = xeMatter.OwnerDocument.CreateElement("source");
                        source.InnerText = sfile;
                        int iprev = ipos;
                        // The brush is made from the background swatch colour, which is the colour
                        // the trimming compares pixels against.
                        ipos = rtfDraw.ToFile(new Pen(this.fbtnBackColor.BackColor).Brush, ipos, -1, sfile);
                        //test for criterion
                        if (castRedundancyHeight(sfile))
                        {
                            // Only a page whose height trimming succeeded is listed as a source
                            // again; the type, options and length attributes are the same on every
                            // entry.
                            xeMatter.AppendChild(source);
                            source.SetAttribute("type", "0x00000001");
                            source.SetAttribute("options", "0x00010000");
                            source.SetAttribute("length", "1");

                        }
                        ioldpos++;
                        // A page that takes no text ends the loop, which would repeat it forever.
                        if (ipos <= iprev)
                        {
                            break;
                        }
                    }

                }
                catch (Exception e)
                {


                }
            }
            else
            {
                try
                {
                    // Short unwrapped text is drawn in one pass to _bmpPath, at the content size
                    // last reported by ContentsResized, or as measured where none was reported.
                    if (rtxt.TextLength < 1000)
                    {
                        Size sz = m_iWidth > 0 ? new Size(m_iWidth, m_iHeight) : TextRenderer.MeasureText(rtxt.Text, rtxt.Font);
                        rtfDraw = new RichTxtDraw(rtxt.Handle, sz.Width, sz.Height);
                        rtfDraw.ToFile(Brushes.Black, 0, -1, _bmpPath);
                    }
                    else
                    {
    
                        int ipos;
                        //原canvas的长度,根据当前选择的字体计算匀速前进的大小
                        float selFsize = (int)rtxt.SelectionFont.Size;
                        int len = (int)selFsize * 5 / 3;
                        float rtxtFsize = rtxt.Font.Size;
                        rtfDraw = new RichTxtDraw(rtxt.Handle, 200000, len);
                        int px = rtxt.Font.Height;
                        string sfile = string.Empty;
                        int j = 0;
                        List<string> sourcelist = new List<string>();
                        string _source = null;

                        //循环找到所有点的source
                        for (int i = 0; i < xeMatter.ChildNodes.Count; )
                        {
                            XmlNode xn = xeMatter.ChildNodes[i];
                            if (xn.Name == "source")
                            {
                                _source = xn.InnerText;

                                if (!System.IO.Path.IsPathRooted(_source))
                                {
                                    _source = StringOperate.GetAbsolutePath(_source, DataCenter.GetAbsDir());
                                }
                                sourcelist.Add(_source);
                                xeMatter.RemoveChild(xn);
                            }
                            else i++;
                        }

                        //循环自动生成source   
                        j = 0;
                        ipos = 0;
                        int ioldpos = 0;
                        while (ipos >= 0 && ipos < rtxt.TextLength)
                        {
                            if (j >= sourcelist.Count)
                            {
                                sfile = DataCenter.GetRunTemp() + Guid.NewGuid().ToString("N") + ".bmp";
                            }
                            else
                            {
                                sfile = sourcelist[j];
                            }
                            if (string.IsNullOrEmpty(sfile))
                            {
                                sfile = DataCenter.GetRunTemp() + Guid.NewGuid().ToString("N") + ".bmp";
                            }
                            j++;
                            XmlElement source = xeMatter.OwnerDocument.CreateElement("source");
                            source.InnerText = sfile;

                            int iprev = ipos;
                            ipos = rtfDraw.ToFile(new Pen(this.fbtnBackColor.BackColor).Brush, ipos, -1, sfile);

                            //test for criterion
                            int space_width = 0;
                            String lineStr = rtxt.Text;
                            // Counts the spaces at the end of the whole text; the count is handed
                            // to castRedundancy.
                            while (lineStr[lineStr.Length-1] == ' ')
                            {
                                lineStr = lineStr.Substring(0, lineStr.Length - 1);
                                space_width++;
                            }

                            castRedundancy(sfile,space_width);
                            // In this branch every drawn page is listed, whatever the trimming
                            // did.
                            xeMatter.AppendChild(source);
                            source.SetAttribute("type", "0x00000001");
                            source.SetAttribute("options", "0x00010000");
                            source.SetAttribute("length", "1");


                            ioldpos++;
                            // A page that takes no text ends the loop, which would repeat it forever.
                            if (ipos <= iprev)
                            {
                                break;
                            }
                        }
                    }
                }
                catch (Exception)
                {            
                }
            }
        }


        /// <summary>
        /// Crops a page bitmap in place so that it ends below its last drawn row. It returns false
        /// with a message box when the file cannot be read or a pixel cannot be read.
        /// </summary>
        private bool castRedundancyHeight(string fileName)
        {
            Bitmap bit2;
            Bitmap bit = null;
            try
            {
                // Reading the bytes into memory leaves the file unlocked, so it can be overwritten
                // further down.
                bit = (Bitmap)Bitmap.FromStream(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(fileName)));
            }catch{
            
                MessageBox.Show("内存不足，建议您使用文本进行编辑");
                return false;
            
            }
            Color thePiexlColor = new Color();
            int tmp = 0;
            int backgorundcolor = fbtnBackColor.BackColor.ToArgb();
            // Scans upward from the bottom row; row 0 is never tested, and tmp == 0 means nothing
            // was found yet.
            for (int i = bit.Height - 1; i > 0; i--)
            {
                for (int j = 0; j < (bit.Width > 30 ? 30 : bit.Width); j++)
                {
                    try
                    {
                        thePiexlColor = bit.GetPixel(j, i);
                    }
                    catch (Exception)//可能因为标签太大而导致获取底层像素错误，故即时在此终止程序
                    {
                        MessageBox.Show("像素点获取有误");
                        return false;
                    }
                    if (thePiexlColor.ToArgb() != backgorundcolor)
                    {
                        tmp = i;
                        i = 0;
                        break;
                    }
                }
                // A hit in the first 30 columns ends the scan. Otherwise the row is sampled from
                // column 3 every Width/100+1 pixels, so a width of 800 gives a step of 9 and
                // columns 3, 12, 21 and so on.
                if (tmp != 0) break;
                //当判断基本只剩行间距时判断栏切段
                for (int x = 3; x < bit.Width - 1; x += bit.Width / 100 + 1)
                {
                    try
                    {
                        thePiexlColor = bit.GetPixel(x, i);
                    }
                    catch
                    {
                        MessageBox.Show("像素点获取有误");
                        return false;
                    }
                    if (thePiexlColor.ToArgb() != backgorundcolor)
                    {
                        tmp = i;
                        i = 0;
                        break;
                    }
                }
            }

            bool flag = false;
            // From just below the hit, walks down to the first row with no pixel that differs from
            // the background across the full width. Example: hit at row 40, content in row 41 and
            // row 42 blank gives tmp 42. If every lower row has content, tmp stays at the hit row.
            // A page that is all background ends with tmp 1.
            for (int i = tmp + 1; i < bit.Height; i++)
            {
                for (int j = 0; j < bit.Width; j++)
                {
                    try
                    {
                        thePiexlColor = bit.GetPixel(j, i);
                    }
                    catch
                    {
                        MessageBox.Show("像素点获取有误");
                        return false;
                    }
                    if (thePiexlColor.ToArgb() != backgorundcolor)
                    {
                        flag = true;
                        break;
                    }
                }
                if (flag == false)
                {
                    tmp = i;
                    break;
                }
                else flag = false;
            }
            // The new height equals tmp, so row tmp and all rows below it are cut off.
            bit2 = new Bitmap(bit.Width, tmp);
            Graphics name = Graphics.FromImage(bit2);
            name.DrawImage(bit, new Point(0, 0));
            bit.Dispose();
            // Overwrites the source file with the cropped image.
            using (System.IO.FileStream fs = System.IO.File.Create(fileName)) bit2.Save(fs, System.Drawing.Imaging.ImageFormat.Bmp);
            bit2.Dispose();
            return true;
        }

        /// <summary>
        /// Crops a page bitmap in width. It finds the rightmost differing pixel on the middle row,
        /// then walks right to the first column that matches the background in full, and keeps only
        /// the columns left of it.
        /// </summary>
        private void castRedundancy(string fileName,int spaceWidth)
        {
            Bitmap bit2;
            Bitmap bit = (Bitmap)Bitmap.FromStream(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(fileName)));

            Color thePiexlColor = new Color();
            int tmp = 0;
            int backgorundcolor = fbtnBackColor.BackColor.ToArgb();
            // Right-to-left scan of the middle row only; a pixel read error shows a message and
            // the scan goes on with the previous colour.
            for (int i = bit.Width - 1; i > 0; i--)
            {
                try
                {
                    thePiexlColor = bit.GetPixel(i, bit.Height / 2);
                }
                catch
                {
                    MessageBox.Show("像素点获取有误");
                }
                if (thePiexlColor.ToArgb() != backgorundcolor)
                {
                    tmp = i;
                    break;
                }
            }
            bool flag = false;
            for (int i = tmp + 1; i < bit.Width; i++)
            {
                for (int j = 0; j < bit.Height; j++)
                {
                    try
                    {
                        thePiexlColor = bit.GetPixel(i, j);
                    }
                    catch
                    {
                        MessageBox.Show("像素点获取有误");
                    }
                    if (thePiexlColor.ToArgb() != backgorundcolor)
                    {
                        flag = true;
                        break;
                    }
                }
                if (flag == false)
                {
                    tmp = i;
                    break;
                }
                else flag = false;
            }
            // As in the height trim, column tmp and all columns right of it are dropped.
            bit2 = new Bitmap(tmp, bit.Height);
            Graphics name = Graphics.FromImage(bit2);
            name.DrawImage(bit, new Point(0, 0));
            bit.Dispose();
            using (System.IO.FileStream fs = System.IO.File.Create(fileName)) bit2.Save(fs, System.Drawing.Imaging.ImageFormat.Bmp);
            bit2.Dispose();
            return;
        }

        private void rtxt_TextChanged(object sender, EventArgs e)
        {
            if (this.bLoad) return;
            
            // Modified is set by user edits and by FormatChanged; the file is rewritten in full on
            // each such change.
            if (this.rtxt.Modified && !string.IsNullOrEmpty(_rtfPath))
            {
                rtxt.SaveFile(_rtfPath, RichTextBoxStreamType.RichText);
                xeMatter.SetAttribute("sub_rtf_path", _rtfPath);
            }

            // Otherwise the timer is started. Its interval is 1000 ms and a running timer is left
            // alone, so a burst of edits gives one redraw about a second after the first of them.
            if (this.rtfChange && string.IsNullOrEmpty(_rtfPath))
            {
                return;
            }
            
            //计时器
            if (!this.paintTimer.Enabled) this.paintTimer.Enabled = true;
            return;
        }

        /// <summary>
        /// A format change made by the panel is an edit of the text: Mono's box raises no
        /// TextChanged for it and leaves Modified unset, so the text is saved and drawn from here.
        /// </summary>
        private void FormatChanged()
        {
            this.rtxt.Modified = true;
            this.rtxt_TextChanged(this.rtxt, EventArgs.Empty);
        }

        private void rtxt_SelectionChanged(object sender, EventArgs e)
        {
            if (this.bLoad) return;
            // bLoad is raised so that writing the size, font and colour controls below does not
            // fire their handlers and apply those values back to the text.
            this.bLoad = true;
            
            Font currFont = rtxt.SelectionFont;
            // SelectionFont is null when the selection spans more than one font; the controls then
            // keep their last values.
            if (currFont == null)
            {
                this.bLoad = false;
                return;
            }
            this.cnFontSize.Text = currFont.Size.ToString();
            this.cboFont.Text = currFont.Name;
            this.btnForeColor.BackColor = rtxt.SelectionColor;
            // Text with no highlight of its own has the box's colour; Mono answers it with the control colour.
            this.fbtnBackColor.BackColor = rtxt.SelectionBackColor == SystemColors.Control ? rtxt.BackColor : rtxt.SelectionBackColor;
            this.bLoad = false;

            return;
        }
        private void rtxt_ContentsResized(object sender, ContentsResizedEventArgs e)
        {
            // Stored for GetRtfBmp, which uses the width and height for unwrapped text and the
            // height to start the paged width.
            m_iWidth = e.NewRectangle.Width;
            m_iHeight = e.NewRectangle.Height;

        }

        private void rtxt_MouseUp(object sender, MouseEventArgs e)
        {
            rtfChange = true;
            // A release that leaves text selected does not start a redraw; a plain click does.
            if (rtxt.SelectedText != null && rtxt.SelectedText.Length > 0) return;

            //计时器
            if (!this.paintTimer.Enabled) this.paintTimer.Enabled = true;

        }

        private void rtxt_KeyUp(object sender, KeyEventArgs e)
        {
            // Every key release starts the redraw timer, even when the key changed nothing.
            rtfChange = true;
            //计时器
            if (!this.paintTimer.Enabled) this.paintTimer.Enabled = true;
        }

        private void rtxt_Leave(object sender, EventArgs e)
        {
            rtfChange = false;
        }


        
        private void nupdKern_textModifyEvent(object sender)
        {
        }

        private void nupdLSpace_textModifyEvent(object sender)
        {
            if (this.bLoad) return;
            int ii = 0;
            int.TryParse(this.nupdLSpace.Text, out ii);
            // Line space field 5 gives 20 * 2 * (5 + 3) = 320; an unparsed value counts as 0,
            // giving 120.
            this.fmt2.dyLineSpacing = 20 * 2 * (ii + 3);
            this.fmt2.bLineSpacingRule = 3;
            try
            {
                // Sends fmt2 to the box; the mask set in the constructor tells the box which
                // fields to apply, and a failed call is ignored.
                SendMessage(this.rtxt.Handle, 1095, IntPtr.Zero, ref fmt2);
            }
            catch { }
            this.FormatChanged();
        }

        /// <summary>
        /// Shared by the replace and append buttons; the button's Tag, "replace" or "append",
        /// chooses the action once an RTF file has been picked.
        /// </summary>
        private void fbtn_Click(object sender, EventArgs e)
        {            
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.InitialDirectory = DataCenter.m_matterDir;            
            ofd.Filter = "*.rtf;*.RTF|*.rtf;*.RTF";
            if (ofd.ShowDialog() != DialogResult.OK) return;
            // The chosen folder is kept in DataCenter.m_matterDir so the next dialog opens there.
            DataCenter.m_matterDir = System.IO.Path.GetDirectoryName(ofd.FileName);
            string sFileName = ofd.FileName;
            ofd.Dispose();

            Control c = sender as Control;
            switch (c.Tag.ToString())
            {
                case "replace":
                    rtxt.Clear();
                    using (FileStream fs = new FileStream(sFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        rtxt.LoadFile(fs, RichTextBoxStreamType.RichText);
                    }
                    break;

                // The file is loaded into a hidden box and its RTF is pasted at the caret, which
                // replaces any selection; this leaves that RTF on the system clipboard.
                case "append":
                    RichTextBox rich = new RichTextBox();
                    using (FileStream fs = new FileStream(sFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        rich.LoadFile(fs, RichTextBoxStreamType.RichText);
                    }
                    rich.SelectAll();
                    Clipboard.SetData(DataFormats.Rtf, rich.SelectedRtf);
                    rtxt.Paste();
                    rich.Dispose();
                    break;
            }
        }

        private void paintTimer_Tick(object sender, EventArgs e)
        {
            // Disabled first so that one tick draws once; only a later edit starts the timer
            // again.
            this.paintTimer.Enabled = false;
            this.GetRtfBmp(-1);
            //刷新
            DataCenter.RefreshXmml();
        }
    }
}
