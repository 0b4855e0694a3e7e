/*
 * Binds one matter XmlElement to a small panel of buttons and keeps that element, the project tree
 * and the rendered document in step. SetData stores the DataCenter and applies localized tooltips.
 * SetMatterData then shows the element's resolved source path and picks controls from its
 * "_designer" attribute. Each button handler opens a dialog, then rewrites attributes or child
 * "source" elements of the bound element. It may also retitle the selected tree node, and it
 * usually finishes with DataCenter.RefreshXmml. Every handler returns at once until SetMatterData
 * has received a non-null element.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using elvelia.FunctionClass;
using System.IO;
using elvelia.SetupForm;
using elvelia.PopForm;
using System.Drawing;
using System.Globalization;
using elvelia.CControl;

namespace elvelia.UIForm
{
    public partial class ucFile : UserControl
    {
        DataCenter dataMain;
        /// <summary>
        /// The element every handler reads and writes. Passing null to SetMatterData clears it, so
        /// the buttons become no-ops while the text box keeps its last path.
        /// </summary>
        XmlElement xeMatter = null;
        string sDesg;
        /// <summary>
        /// True only while SetMatterData fills the controls, so setting chbUpdate.Checked in code
        /// does not write "_fileUpdate" back into the element.
        /// </summary>
        private bool _bLoad; //数据加载               
        public ucFile()
        {
            InitializeComponent();
            // Icons are assigned after InitializeComponent because the buttons must already exist.
            LoacIcon();
           
        }
        private void LoacIcon()
        {
            // The image folder is joined to DataCenter.sRunDll by plain concatenation, so sRunDll
            // must already end with a path separator.
            string sPath = DataCenter.sRunDll + "images\\other\\";
            this.fbtnReplace.BackgroundImage = ImgClass.GetImg(sPath + "open.png");
            this.fbtnEidt.BackgroundImage = ImgClass.GetImg(sPath + "edit.png");
            this.fbtnLook.BackgroundImage = ImgClass.GetImg(sPath + "look.png");
            this.fbtnLoad.BackgroundImage = ImgClass.GetImg(sPath + "go.png");            
        }
        public void SetData(DataCenter dc)
        {
            dataMain = dc;
            RefreshFace();
        }
        /// <summary>
        /// Re-applies the tooltip and checkbox texts from DataCenter.GetValueByKey with category 3,
        /// and can be called again on its own to relabel the control.
        /// </summary>
        public void RefreshFace()
        {
            tip.SetToolTip(fbtnReplace, DataCenter.GetValueByKey("open", 3));
            tip.SetToolTip(fbtnEidt, DataCenter.GetValueByKey("editing", 3));
            tip.SetToolTip(fbtnLook, DataCenter.GetValueByKey("view", 3));
            tip.SetToolTip(btnColor, DataCenter.GetValueByKey("backcolor", 3));
            chbUpdate.Text = DataCenter.GetValueByKey("updatecontent", 3);
        }
        #region 文件元素
        public void SetMatterData(XmlElement xematter)
        {
            if (xeMatter != xematter)
            {
                xeMatter = xematter;
            }
            // A null element stops here, before any control is touched.
            if (xeMatter == null)
                return;
            _bLoad = true;
            sDesg = xeMatter.GetAttribute("_designer");
            string sMatterFile = xeMatter.GetAttribute("_source");
            // A relative "_source" is resolved against DataCenter.GetAbsDir(). The tree node's
            // fore color is then flagged when that file does not exist.
            sMatterFile = StringOperate.GetAbsolutePath(sMatterFile, DataCenter.GetAbsDir());
            DataCenter.uiTree.SetTnForeColor(!File.Exists(sMatterFile));
            txtFile.Text = sMatterFile;
            txtFile.ReadOnly = true;
            this.chbUpdate.Visible = false;
            // Edit, View and Load share one location in the designer layout, so each case leaves
            // at most one of them visible. A "web" matter also gets an editable text box, because
            // its value is an address rather than a file.
            switch (sDesg)
            {
                case "media":
                    this.fbtnEidt.Visible = false;
                    this.fbtnLook.Visible = false;
                    this.fbtnLoad.Visible = false;
                    break;
                case "picture":
                    this.fbtnLook.Visible = true;
                    this.fbtnEidt.Visible = false;
                    this.fbtnLoad.Visible = false;
                    break;
                case "rtext":
                case "text":
                case "table":
                case "msword":
                case "msexcel":
                case "mspowerpoint":
                    this.fbtnEidt.Visible = true;
                    this.fbtnLook.Visible = false;
                    this.fbtnLoad.Visible = false;
                    this.chbUpdate.Visible = true;
                    // This runs while _bLoad is true, so chbUpdate_CheckedChanged ignores the
                    // change.
                    this.chbUpdate.Checked = xeMatter.GetAttribute("_fileUpdate") == "1";
                    break;
                case "web":
                    this.fbtnEidt.Visible = false;
                    this.fbtnLook.Visible = false;
                    this.fbtnLoad.Visible = true;
                    this.txtFile.ReadOnly = false;
                    break;
                default:
                    this.fbtnEidt.Visible = false;
                    this.fbtnLook.Visible = false;
                    this.fbtnLoad.Visible = false;
                    break;
            }
            // This second pass overrides the switch: "text" and "table" were given a visible
            // checkbox above but are hidden again here. Only "rtext" and the three Office
            // designers end with the checkbox and the color button.
            if (sDesg != null)
            {
                if (sDesg == "rtext" || sDesg == "msword" || sDesg == "msexcel" || sDesg == "mspowerpoint")
                {
                    this.chbUpdate.Visible = true;
                    btnColor.Visible = true;
                    string sBack = xeMatter.GetAttribute("backcolor");
                    Color cBack = Color.White;
                    uint uColor = 0U;
                    // An empty "backcolor" leaves white. Otherwise the first two characters are
                    // skipped and the rest is read as hex, and alpha is forced opaque. For
                    // example, "0x00FF0000" gives 0x00FF0000 | 0xFF000000 = 0xFFFF0000, opaque
                    // red. A value too short or not hex leaves uColor at 0, which becomes opaque
                    // black.
                    if (sBack.Length > 0)
                    {
                        if (!string.IsNullOrEmpty(sBack) && sBack.Length > 2)
                        {
                            uint.TryParse(sBack.Substring(2), NumberStyles.HexNumber, null, out uColor);
                        }
                        uColor |= 0xff000000;
                        cBack = Color.FromArgb((int)uColor);
                    }
                    btnColor.BackColor = cBack;                
                }
                else
                {
                    this.btnColor.Visible = false;
                    this.chbUpdate.Visible = false;
                }
            }
            else
            {
                this.btnColor.Visible = false;
                this.chbUpdate.Visible = false;
            }
            
            // Cleared so that later clicks on the checkbox are saved.
            _bLoad = false;
        }
        private void fbtnOpen_Click(object sender, EventArgs e)
        {
            if (xeMatter == null)
                return;
            //xmml父节点
            XmlElement xeXmml = (XmlElement)xeMatter.ParentNode;
            if (xeXmml == null)
            {                
                return;
            }
            string desg = xeXmml.GetAttribute("_designer");
            ofg.InitialDirectory = DataCenter.m_matterDir;
            ofg.Filter = DataCenter.GetFaceFilter(desg);
            if (ofg.ShowDialog() != DialogResult.OK)
                return;
            DataCenter.m_matterDir = Path.GetDirectoryName(ofg.FileName);
            string[] saFiles = ofg.FileNames;
            List<TreeNode> lsTn = null;
            lsTn = XmlOperate.AddMatter(xeXmml, saFiles);
            if (lsTn == null || lsTn.Count < 1)
                return;            
            DataCenter.uiTree.AddTn(null, lsTn);
        }
        /// <summary>
        /// Replaces the bound file with one chosen by the user. The dialog filter comes from the
        /// element's designer, and the chosen folder is remembered in DataCenter.m_matterDir for
        /// the next dialog. If XmlOperate.ReplaceMatter returns false, nothing else changes.
        /// </summary>
        private void fbtnReplace_Click(object sender, EventArgs e)
        {
            if (xeMatter == null)
                return;            
            string desg = xeMatter.GetAttribute("_designer");
            ofg.InitialDirectory = DataCenter.m_matterDir;
            ofg.Filter = DataCenter.GetFaceFilter(desg);
            if (ofg.ShowDialog() != DialogResult.OK)
                return;
            DataCenter.m_matterDir = Path.GetDirectoryName(ofg.FileName);
            string sFile = ofg.FileName;
            if (XmlOperate.ReplaceMatter(sFile, xeMatter) == false)
                return;
            //如是表格,生成图片            
            if (sFile.Substring((sFile.LastIndexOf(".") + 1), (sFile.Length - sFile.LastIndexOf(".") - 1)) == "dtbl")
            {
                // The table editor is shown and closed straight away so that it loads the table.
                // Its results (file, image, name, locks, picture count, guid) are read from its
                // fields after Close.
                elvelia.SetupForm.TableEdit tEdit = new TableEdit(sFile, null, null, null, null);  //加载该表格
                tEdit.Show();
                tEdit.Close();
                xeMatter.SetAttribute("_source", tEdit.sTableFile);
                xeMatter.SetAttribute("_img", tEdit._sImgFile);
                if (!String.IsNullOrEmpty(tEdit.tableName))
                {

                    xeMatter.SetAttribute("_name", tEdit.tableName);
                }
                else
                {
                    xeMatter.SetAttribute("_name", "无标题");

                }
                
                xeMatter.SetAttribute("_lockColumn", tEdit.lockColumn + "");
                xeMatter.SetAttribute("_lockRow", tEdit.lockRow + "");

                int Num = xeMatter.ChildNodes.Count;
                // Walks backwards because RemoveChild shifts the later indexes, and a forward walk
                // would skip a "source" that directly follows a removed one.
                for (int i = Num - 1; i >= 0; i--)  //清空原来的source节点
                {
                    if (xeMatter.ChildNodes[i].Name == "source")
                    {
                        xeMatter.RemoveChild(xeMatter.ChildNodes[i]);
                    }
                }

                // Adds one "source" child per rendered picture, named temp folder + guid + index +
                // ".bmp". With picCount 2 these are guid0.bmp and guid1.bmp.
                for (int i = 0; i < tEdit.picCount; i++)
                {
                    XmlElement xeSource = xeMatter.OwnerDocument.CreateElement("source");
                    xeSource.SetAttribute("type", "0x00000001");
                    xeSource.SetAttribute("options", "0x00010000");
                    xeSource.InnerXml = DataCenter.GetRunTemp() + tEdit.guid + i + ".bmp";
                    xeMatter.AppendChild(xeSource);
                }
                DataCenter.uiTree.ReplaceTnText(null, tEdit.tableName);
            }
            else
            {
                string name = Path.GetFileName(sFile);
                DataCenter.uiTree.ReplaceTnText(null, name);
            }
            
            txtFile.Text = sFile;           
            DataCenter.RefreshXmml();
        }
        /// <summary>
        /// Edits the bound file with the editor for its designer. It needs a selected tree node at
        /// depth 2 or more, otherwise it does nothing.
        /// </summary>
        private void fbtnEidt_Click(object sender, EventArgs e)
        {
            if (xeMatter == null)
                return;            
            TreeNode node = DataCenter.uiTree.GetTn();
            if (node == null || node.Level < 2)
            {                
                return;
            }
            //xmml父节点
            XmlElement pxml = null;
            string desg = null;
            string sFile = null;
            desg = xeMatter.GetAttribute("_designer");
            sFile = xeMatter.GetAttribute("_source");
            sFile = StringOperate.GetAbsolutePath(sFile);
            int iWidth = 0, iHeight = 0;
            switch (desg)
            {
                // Without a "backcolor" longer than two characters, the editor starts on black
                // here, not the white that SetMatterData shows. A stored color is parsed and made
                // opaque the same way as there.
                case "rtext":
                    Color cBack = Color.Black;
                    string sBackGround = xeMatter.GetAttribute("backcolor");
                    uint uColor = 0U;
                    if (sBackGround.Length > 2)
                    {
                        uint.TryParse(sBackGround.Substring(2), NumberStyles.HexNumber, null, out uColor);
                        uColor |= 0xff000000;
                        cBack = Color.FromArgb((int)uColor);
                    }
                    pxml = (XmlElement)xeMatter.ParentNode;

                    if (pxml != null)
                    {
                        // The parent's "width" and "height" size the editor. A missing or
                        // non-numeric value leaves 0.
                        int.TryParse(pxml.GetAttribute("width"), out iWidth);
                        int.TryParse(pxml.GetAttribute("height"), out iHeight);
                    }
                    RTextEdit fRText = new RTextEdit(cBack, sFile, iWidth, iHeight);
                    DialogResult dr = fRText.ShowDialog(DataCenter.uiMain);
                    // The dialog is disposed at once. Only its result fields (sFile, bModefy,
                    // cBack) are used afterwards.
                    fRText.Dispose();
                    if (dr == DialogResult.Abort)
                        return;
                    // The same file and no modification means the element is left untouched.
                    if (fRText.sFile == sFile && !fRText.bModefy)
                        return;
                    if (sFile != fRText.sFile)
                    {
                        xeMatter.SetAttribute("_name", Path.GetFileName(fRText.sFile));
                        DataCenter.XmmlUpdate();
                    }
                    sFile = fRText.sFile;
                    xeMatter.SetAttribute("_source", sFile);
                    // A changed color is saved as eight hex digits with no prefix. For example,
                    // opaque red becomes "FFFF0000". SetMatterData's Substring(2) then drops the
                    // "FF" alpha, which it forces back anyway. "_parpid" and "_state" are removed
                    // along with it, as btnColor_Click also does.
                    if (fRText.cBack != cBack)
                    {
                        DataCenter.XmmlUpdate();
                        cBack = btnColor.BackColor = fRText.cBack;
                        xeMatter.SetAttribute("backcolor", cBack.ToArgb().ToString("X8"));
                        xeMatter.RemoveAttribute("_parpid");
                        xeMatter.RemoveAttribute("_state");
                    }
                    txtFile.Text = sFile;
                    fRText.Close();                    
                    DataCenter.RefreshXmml();
                    break;
                case "text":
                    pxml = (XmlElement)(xeMatter.ParentNode);
                    if (pxml != null)
                    {                                                
                        int.TryParse(pxml.GetAttribute("width"), out iWidth);
                        int.TryParse(pxml.GetAttribute("height"), out iHeight);
                    }
                    // The editor font comes from the "format/font" child. Its size is the "width"
                    // attribute minus 4, and it is used only when positive. For example, "16"
                    // gives a 12-point font, while a missing width gives -4 and the default font.
                    Font font = null;
                    XmlElement xePar = XmlOperate.GetXmlByName(xeMatter, "format");                       
                    if (xePar != null)
                    {
                        XmlElement xeFont = XmlOperate.GetXmlByName(xePar, "font");
                        if (xeFont != null)
                        {
                            string sName = xeFont.GetAttribute("face");
                            float fSize = 0;
                            float.TryParse(xeFont.GetAttribute("width"), out fSize);
                            fSize = fSize-4;
                            if (fSize > 0)
                                font = new Font(sName, fSize);
                        }
                    }
                    TextEdit tEdit = new TextEdit(sFile, iWidth, iHeight,font);
                    if (tEdit.ShowDialog(DataCenter.uiMain) != DialogResult.OK)
                        return;
                    // Nothing is written unless the editor reports a modification. A new file path
                    // replaces the text of every "source" child, and encode "0x20" is set on all
                    // of them either way.
                    if (tEdit.bModefy)
                    {
                        xeMatter.SetAttribute("_name", Path.GetFileName(tEdit.sTextFile));
                        DataCenter.XmmlUpdate();
                        if (sFile!=tEdit.sTextFile)
                        {
                            sFile=tEdit.sTextFile;
                            foreach (XmlElement xeSo in xeMatter.ChildNodes)
                            {
                                if (xeSo.Name != "source")
                                    continue;
                                xeSo.SetAttribute("encode", "0x20");
                                xeSo.InnerText = sFile;
                                
                            }
                            txtFile.Text = sFile;
                        }
                        foreach (XmlElement xeSo in xeMatter.ChildNodes)
                        {
                            if (xeSo.Name != "source")
                                continue;
                            xeSo.SetAttribute("encode", "0x20");
                        }
                        xeMatter.SetAttribute("_source", sFile);
                        txtFile.Text = sFile;
                        DataCenter.RefreshXmml();
                    }
                    tEdit.Close();
                    break;
                case "table":
                    // The editor receives the current file, the element's inner text, its name and
                    // its lock column and lock row attributes.
                    TableEdit tbEdit = new TableEdit(sFile, xeMatter.InnerText, xeMatter.GetAttribute("_name"), xeMatter.GetAttribute("_lockColumn"), xeMatter.GetAttribute("_lockRow"));                  

                    if (tbEdit.ShowDialog(DataCenter.uiMain) != DialogResult.OK)
                        return;
                    if (sFile != tbEdit.sTableFile)
                    {
                        xeMatter.SetAttribute("_name", Path.GetFileName(tbEdit.sTableFile));
                        DataCenter.XmmlUpdate();
                    }
                    sFile = tbEdit.sTableFile;
                    xeMatter.SetAttribute("_source", sFile);
                    xeMatter.SetAttribute("_img", tbEdit._sImgFile);
                    if (!String.IsNullOrEmpty(tbEdit.tableName))
                    {

                        xeMatter.SetAttribute("_name", tbEdit.tableName);
                    }
                    else
                    {
                        xeMatter.SetAttribute("_name", "无标题");
                       
                    }

                    xeMatter.SetAttribute("_lockColumn", tbEdit.lockColumn + "");
                    xeMatter.SetAttribute("_lockRow", tbEdit.lockRow + "");

                    int num = xeMatter.ChildNodes.Count;
                    // As in fbtnReplace_Click, old "source" children are removed backwards and one
                    // is added for each rendered picture.
                    for (int i = num - 1; i >= 0; i--)  //清空原来的source节点
                    {
                        if (xeMatter.ChildNodes[i].Name == "source")
                        {
                            xeMatter.RemoveChild(xeMatter.ChildNodes[i]);
                        }
                    }

                    for (int i = 0; i < tbEdit.picCount; i++)
                    {
                        XmlElement xeSource = xeMatter.OwnerDocument.CreateElement("source");
                        xeSource.SetAttribute("type", "0x00000001");
                        xeSource.SetAttribute("options", "0x00010000");
                        xeSource.InnerXml = DataCenter.GetRunTemp() + tbEdit.guid + i + ".bmp";
                        xeMatter.AppendChild(xeSource);
                    }
                    // The tree node shows the table name, or the same fixed placeholder that was
                    // stored in "_name" when the name is empty.
                    if (!String.IsNullOrEmpty(tbEdit.tableName))
                    {
                        node.Text = tbEdit.tableName;
                    }
                    else
                    {
                        node.Text = "无标题";
                    }
                    tbEdit.Close();
                    DataCenter.RefreshXmml();
                    break;
                case "msword":
                case "msexcel":
                case "mspowerpoint":
                    // Office files are only opened with CmdClass.OpenFile, so the element is not
                    // changed here.
                    CmdClass.OpenFile(sFile);
                    break;
                default:                 
                    break;
            }  
        }
        /// <summary>
        /// Previews the first "source" child, resolved against DataCenter.GetAbsDir(). The dialog
        /// appears only if that file exists, and it is disposed on every path after it is created.
        /// </summary>
        private void fbtnLook_Click(object sender, EventArgs e)
        {
            if (xeMatter == null)
                return;
            ImgLook fLook = new ImgLook();
            string source = string.Empty;
            foreach (XmlNode xnSource in xeMatter.ChildNodes)
            {
                if (xnSource.Name != "source")
                    continue;
                source = xnSource.InnerText;
                source = StringOperate.GetAbsolutePath(source, DataCenter.GetAbsDir());
                break;
            }

            if (!String.IsNullOrEmpty(source) && File.Exists(source))
            {
                fLook.GetImg(source);
                fLook.ShowDialog(this);
            }
            fLook.Dispose();
        }
        private void fbtnLoad_Click(object sender, EventArgs e)
        {
            if (xeMatter == null)
                return;
            TreeNode node = DataCenter.uiTree.GetTn();
            if (node == null || node.Level < 2)
            {
                return;
            }
            
            string webFile = null;

            string encode = "2";
            string fileType = "0x00424557";  //web
            string webVal = null;
            string lastWebVal = xeMatter.GetAttribute("_webval");
            if (lastWebVal.Contains("http://"))
            {
                lastWebVal = lastWebVal.Replace("http://", string.Empty);
            }
            webVal = lastWebVal;
            // An empty stored value falls back to the trimmed text box contents as the editor's
            // starting value.
            if (lastWebVal == null || lastWebVal.Length < 1)
            {
                //如果属性中没有 则加载文本中的数据
                if (txtFile.Text != null && txtFile.Text.Length > 0)
                    webVal = txtFile.Text.Trim();
            }
            WebEdit fWeb = new WebEdit(webVal);
            if (fWeb.ShowDialog() != DialogResult.OK)
                return;
            webFile = fWeb.sWebFile;
            fWeb.Close();
            if (webFile == null || webFile.Length < 1)
                return;
            if (webFile.Contains("http://"))
            {
                webFile = webFile.Replace("http://", string.Empty);
            }
            // An unchanged address returns before any XML is touched.
            if (webFile == lastWebVal)
                return;          
          
            // If XmlOperate.AppendSourceFile returns null, the tree node and the refresh are
            // skipped.
            XmlElement xeSource=XmlOperate.AppendSourceFile(xeMatter, encode, fileType, webFile, 1);
            if (xeSource == null)
                return;
            node.Text = Path.GetFileName(webFile);
            DataCenter.RefreshXmml();
        }
        /// <summary>
        /// Saves the picked color as "0x" plus eight hex digits, for example "0xFFFF0000" for
        /// opaque red. This is the form SetMatterData parses by skipping two characters.
        /// </summary>
        private void btnColor_Click(object sender, EventArgs e)
        {
            if (xeMatter == null)
                return;
            ColorDialog cd = new ColorDialog();
            if (cd.ShowDialog() != DialogResult.OK)
            {                
                return;
            }
            this.btnColor.BackColor = cd.Color;
            uint uColor = (uint)cd.Color.ToArgb();
            string sColor = string.Format("0x{0}", uColor.ToString("X8"));
            cd.Reset();
            xeMatter.SetAttribute("backcolor", sColor);
            // Same attribute removals as a color change in the rich-text editor.
            xeMatter.RemoveAttribute("_state");
            xeMatter.RemoveAttribute("_parpid");
            DataCenter.RefreshXmml();
        }
        /// <summary>
        /// Zero or a negative index shows the color button, and a positive one hides it. This
        /// ignores the designer, so it can override what SetMatterData chose.
        /// </summary>
        public void SetBackIndex(int index)
        {
            if (index <= 0)
                btnColor.Visible = true;
            else
                btnColor.Visible = false;
        }
        #endregion        

        /// <summary>
        /// Stores the checkbox as "1" or "0" in "_fileUpdate", which SetMatterData reads back.
        /// Changes made during loading are skipped.
        /// </summary>
        private void chbUpdate_CheckedChanged(object sender, EventArgs e)
        {
            if (_bLoad || xeMatter == null)
                return;            
            xeMatter.SetAttribute("_fileUpdate", chbUpdate.Checked ? "1" : "0");            
            
        }

        /// <summary>
        /// Runs the same path as the Edit button from outside the control. The handler does not use
        /// its null sender or arguments.
        /// </summary>
        public void RtfEdit()
        {
            fbtnEidt_Click(null,null);
        }
    }
}
