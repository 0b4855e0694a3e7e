/*
 * Shows and edits the caption text of the selected material. SetMatterData reads the material's
 * `isrtf` flag, finds its "source" child for the text, applies font and fill colours from the
 * first "format" child, and stores the measured text width back as `_txtLeng`. Text the user types
 * or loads from a file is written into the source element, capped at 500 characters, and the edit
 * player is asked to refresh. bLoad suppresses that write-back while the control sets its own
 * text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using elvelia.CControl;
using elvelia.FunctionClass;
using elvelia.FunClass;
namespace elvelia.UIForm {
    /// <summary>
    /// 字幕信息窗体控制器
    /// </summary>
    public class ucText : UserControl {
        //------------------------------------------
        DataCenter dataMain;
        /// <summary>指向素材定义的xml区段，代表当前选中的素材</summary>
        XmlElement xeMatter;
        /// <summary>指向素材文本xml区段</summary>
        XmlElement xeSource;
        //-------------------------------------------
        /// <summary>界面加载情况</summary>
        bool bLoad;
        //----------------------------------------
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The caption edit box; for RTF materials it is cleared and disabled.
        /// </summary>
        private TextBox txtWord;
        private flatButton fbtnReplace;
        private flatButton fbtnAppend;

        /// <summary>字幕控制器</summary>
        public ucText() {
            InitializeComponent();
            LoadIcon();
        }

        private void LoadIcon() {
            // Icons are loaded from the images\other folder under DataCenter.sRunDll.
            string icopath = DataCenter.sRunDll + "images\\other\\";
            fbtnAppend.BackgroundImage = ImgClass.GetImg(icopath + "add.png");
            fbtnReplace.BackgroundImage = ImgClass.GetImg(icopath + "open.png");
        }

        /// <summary>
        /// 关联属性数据中心
        /// </summary>
        /// <param name="dc"></param>
        public void SetData(DataCenter dc) {
            dataMain = dc;
            RefreshFace();
        }

        /// <summary>
        /// 显示界面布局
        /// </summary>
        public void RefreshFace() {
        }

        /// <summary>
        /// 设置素材属性序列文档
        /// </summary>
        /// <param name="xematter"></param>
        public void SetMatterData(XmlElement xematter) {
            if (xeMatter != xematter) xeMatter = xematter;//指向当前素材的XML区段
            if (xeMatter == null) return;

            bLoad = true;
            // For an RTF material MultSubtitle clears the box, so Text is empty and the measuring
            // and colour block below is skipped.
            bool blrtf = xeMatter.GetAttribute("isrtf") == "1";
            MultSubtitle(blrtf);
            xeSource = XmlOperate.GetXmlByName(xeMatter, "source", 0);
            if (xeSource == null) return;

            // For non-RTF materials the source text replaces the placeholder set by MultSubtitle.
            if (!blrtf) txtWord.Text = xeSource.InnerText;
            if (txtWord.Text.Length > 0) {
                Graphics g = txtWord.CreateGraphics();
                foreach (XmlElement xefmt in xematter.ChildNodes) {
                    if (xefmt.Name != "format") continue;
                    //索引属性描述子区段
                    foreach (XmlElement xeitem in xefmt.ChildNodes) {
                        switch (xeitem.Name) {
                            case "font"://字体
                                float height;
                                // A missing or unparsable height leaves 0 here; no Font can have
                                // that size, so the caption is not measured.
                                float.TryParse(xeitem.GetAttribute("height"), out height);
                                if (height <= 0) break;
                                // The width is measured with the format's font and written to the
                                // material as `_txtLeng`, e.g. in a form such as "123.5".
                                float wleng = g.MeasureString(txtWord.Text, new Font(xeitem.GetAttribute("font"), height)).Width;
                                xeMatter.SetAttribute("_txtLeng", wleng.ToString());
                                break;
                            case "fill"://填充色索引
                                LoadFMTFillFore(xeitem);
                                break;
                        }
                    }
                    // Only the first "format" child is used.
                    break;
                }
            }

            #region 设置文本框 ScrollBars 属性
            /**
            * 设置文本框 ScrollBars 属性
            * 文本框控制 _designer = static
            */
            switch (xematter.GetAttribute("_designer")) {
                // Only static materials get a vertical scroll bar; every other designer gets none.
                case "static":
                    if (txtWord.ScrollBars != ScrollBars.Vertical) txtWord.ScrollBars = ScrollBars.Vertical;
                    break;
                default:
                    if (txtWord.ScrollBars != ScrollBars.None) txtWord.ScrollBars = ScrollBars.None;
                    break;
            }

            bLoad = false;
            #endregion
        }
        private void LoadFMTFillFore(XmlElement xefill) {
            if (xefill == null) return;
            uint RGB = 0x00ffffff;
            string str = xefill.GetAttribute("forecolor");
            // The first two characters of the value are dropped and the rest is read as hex. For
            // example, "0x00FF00" becomes 0x0000FF00, and OR-ing 0xff000000 gives opaque green.
            if (str != null && str.Length > 2)
                uint.TryParse(str.Substring(2, str.Length - 2), System.Globalization.NumberStyles.HexNumber, null, out RGB);
            RGB |= 0xff000000;
            txtWord.ForeColor = Color.FromArgb((int)RGB);

            str = xefill.GetAttribute("backcolor");
            RGB = 0x00ffffff;
            if (str != null && str.Length > 2)
                uint.TryParse(str.Substring(2, str.Length - 2), System.Globalization.NumberStyles.HexNumber, null, out RGB);
            RGB |= 0xff000000;
            txtWord.BackColor = Color.FromArgb((int)RGB);
        }
        /// <summary>设置文本框颜色</summary>
        /// <param name="mode">0 设置文本框前景色，1 设置文本框背景色</param> 
        public void SetTextBoxColor(int mode, Color col) {
            switch (mode) {
                case 0:
                    txtWord.ForeColor = col;
                    break;
                case 1:
                    txtWord.BackColor = col;
                    break;
            }
        }
        /// <summary>
        /// 设置多字幕选项状态
        /// </summary>
        /// <param name="mult"></param>
        public void MultSubtitle(bool mult) {
            // Editable mode shows the placeholder "hello world"; bLoad hides that text from
            // txtWord_TextChanged, so it is never written to the material.
            if (!mult) {
                txtWord.Enabled = true;
                fbtnReplace.Enabled = true;
                fbtnAppend.Enabled = true;
                bool bldText = bLoad;
                bLoad = true;
                txtWord.Text = "hello world";
                bLoad = bldText;
                return;
            }
            //设置多字幕为真时
            bool bld = bLoad;
            bLoad = true;
            txtWord.Clear();
            bLoad = bld;
            txtWord.Enabled = false;
            fbtnReplace.Enabled = false;
            fbtnAppend.Enabled = false;
        }
        //-------------------------
        private void fbtn_Click(object sender, EventArgs e) {
            // Both buttons share this handler; their Tag values "replace" and "append" choose what
            // is done with the loaded text.
            OpenFileDialog opf = new OpenFileDialog();
            opf.InitialDirectory = DataCenter.m_matterDir;
            opf.Filter = "*.txt;*.text|*.txt;*.text";
            //开启打开文件步骤
            if (opf.ShowDialog() != DialogResult.OK) return;
            // The chosen folder is kept in DataCenter.m_matterDir so the next dialog opens there.
            DataCenter.m_matterDir = System.IO.Path.GetDirectoryName(opf.FileName);
            string filepath = opf.FileName;

            opf.Dispose();
            // The text is loaded through StringOperate.GetUtf8Text. Setting txtWord.Text
            // afterwards fires txtWord_TextChanged, which writes it to the material.
            filepath = StringOperate.GetUtf8Text(filepath);
            Control ctrl = (sender as Control);
            switch (ctrl.Tag.ToString()) {
                case "replace":
                    txtWord.Text = filepath;
                    break;
                case "append":
                    txtWord.Text += filepath;
                    break;
            }
        }

        private void txtWord_TextChanged(object sender, EventArgs e) {
            if (bLoad || xeMatter == null || xeSource == null) return;
            // MaxLength only limits typing, so text loaded or appended from a file can be longer.
            // Reassigning the cut text raises this handler once more; that pass stores the
            // 500-character text.
            if (txtWord.Text.Length > 500) txtWord.Text = txtWord.Text.Substring(0, 500);
            xeSource.InnerText = txtWord.Text;
            // The refresh is only requested when an edit player exists.
            if (DataCenter.uiEditPlay != null) DataCenter.uiEditPlay.ContinueEditToRefresh(300);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the caption box, which is limited to 500 typed characters, above the two small
        /// icon buttons.
        /// </summary>
        private void InitializeComponent() {
            this.txtWord = new TextBox();
            this.fbtnAppend = new flatButton();
            this.fbtnReplace = new flatButton();
            this.SuspendLayout();
            // 
            // txtWord
            // 
            this.txtWord.BackColor = Color.Black;
            this.txtWord.Font = new Font("Tahoma", 9F);
            this.txtWord.ForeColor = Color.Red;
            this.txtWord.Location = new Point(4, 3);
            this.txtWord.MaxLength = 500;
            this.txtWord.Multiline = true;
            this.txtWord.Name = "txtWord";
            this.txtWord.Size = new Size(290, 75);
            this.txtWord.TabIndex = 3;
            this.txtWord.TextChanged += new EventHandler(this.txtWord_TextChanged);
            // 
            // fbtnAppend
            // 
            this.fbtnAppend.BackColor = Color.Transparent;
            this.fbtnAppend.BackgroundImageLayout = ImageLayout.Zoom;
            this.fbtnAppend.bVisText = false;
            this.fbtnAppend.Font = new Font("Tahoma", 8F);
            this.fbtnAppend.Location = new Point(37, 81);
            this.fbtnAppend.Name = "fbtnAppend";
            this.fbtnAppend.Size = new Size(25, 20);
            this.fbtnAppend.TabIndex = 7;
            this.fbtnAppend.TabStop = false;
            this.fbtnAppend.Tag = "append";
            this.fbtnAppend.Click += new EventHandler(this.fbtn_Click);
            // 
            // fbtnReplace
            // 
            this.fbtnReplace.BackColor = Color.Transparent;
            this.fbtnReplace.BackgroundImageLayout = ImageLayout.Center;
            this.fbtnReplace.bVisText = false;
            this.fbtnReplace.Font = new Font("Tahoma", 8F);
            this.fbtnReplace.Location = new Point(10, 81);
            this.fbtnReplace.Name = "fbtnReplace";
            this.fbtnReplace.Size = new Size(25, 20);
            this.fbtnReplace.TabIndex = 6;
            this.fbtnReplace.TabStop = false;
            this.fbtnReplace.Tag = "replace";
            this.fbtnReplace.Click += new EventHandler(this.fbtn_Click);
            // 
            // ucText
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(222, 244, 243);
            this.Controls.Add(this.fbtnAppend);
            this.Controls.Add(this.fbtnReplace);
            this.Controls.Add(this.txtWord);
            this.Font = new Font("Tahoma", 9F);
            this.Name = "ucText";
            this.Size = new Size(303, 105);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
