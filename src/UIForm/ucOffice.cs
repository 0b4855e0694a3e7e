/*
 * Hosts the Office-specific property panel of the material editor: colour replacement for every
 * Office material, paging for Excel, and an RTF switch for Word. SetMatterData binds the control
 * to a material's XML element, shows the controls that fit its `_designer` value and loads the
 * stored choices. The bLoad flag is held true while lists and selections are filled in code, so
 * the change handlers only write back what the user picks. Each write stores a property or
 * attribute on the material, drops its `_parpid` attribute and asks DataCenter to refresh. The RTF
 * switch runs its file work on a background thread behind a modal Waiting form, which receives
 * progress via posted messages.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Threading;

using elvelia.PopForm;
using elvelia.CControl;

using elvelia.FunctionClass;

using Excel = Microsoft.Office.Interop.Excel;
using Word = Microsoft.Office.Interop.Word;
using PPT = Microsoft.Office.Interop.PowerPoint;

namespace elvelia.UIForm {
    /// <summary>
    /// office 文件属性调节控制器
    /// </summary>
    public class ucOffice : UserControl {

        /// <summary>进度消息 (WM_USER + 1)</summary>
        private const int WM_SETPROGRESS = 0x0400 + 1;

        //------------------------------------------
        DataCenter dataMain;
        /// <summary>指向素材定义的xml区段，代表当前选中的素材</summary>
        XmlElement xmlMatter;
        /// <summary>界面加载情况</summary>
        bool bLoad;
        /// <summary>工作线程</summary>
        Thread thrtf;
        /// <summary>等待窗体</summary>
        Waiting waitform;
        //######################################
        IntPtr iHandW = System.IntPtr.Zero;

        /// <summary>
        /// checkbRtf and combPaging are placed at almost the same spot, so SetMatterData shows at
        /// most one of them for any given designer.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ComboBox colorreplacesel;
        private Label colorreplacelbl;
        private ComboBox combPaging;
        private Label labPaging;
        private CheckBox checkbRtf;

        /// <summary>office 属性控制器</summary>
        public ucOffice() {
            InitializeComponent();
        }

        public void SetData(DataCenter dc) {
            dataMain = dc;
            RefreshFace();
        }

        /// <summary>
        /// 显示界面布局
        /// </summary>
        public void RefreshFace() {
            // bLoad stays true until the end, so clearing and refilling the lists cannot run the
            // change handlers and write to the material.
            bLoad = true;
            colorreplacelbl.Text = DataCenter.GetValueByKey("colorreplace", 3);
            labPaging.Text = DataCenter.GetValueByKey("paging", 3);
            checkbRtf.Text = DataCenter.GetValueByKey("isrtf", 3);

            string tem;
            string[] tems;
            // The old selection is kept and clamped to the new list: if index 4 was selected and
            // only 3 entries load, index 2 is chosen. On an empty list Count - 1 gives -1, which
            // clears the selection.
            int sel = this.colorreplacesel.SelectedIndex;
            this.colorreplacesel.Items.Clear();
            tems = DataCenter.GetValuesByKey("colorreplaces", 3);
            if (tems != null) {
                foreach (string str in tems) {
                    tem = str.Trim();
                    if (tem.Length > 0) this.colorreplacesel.Items.Add(tem);
                }
            }
            if (sel < 0) sel = 0;
            if (sel >= this.colorreplacesel.Items.Count) sel = this.colorreplacesel.Items.Count - 1;
            this.colorreplacesel.SelectedIndex = sel;

            sel = this.combPaging.SelectedIndex;
            this.combPaging.Items.Clear();
            tems = DataCenter.GetValuesByKey("pagings", 3);
            if (tems != null) {
                foreach (string str in tems) {
                    tem = str.Trim();
                    if (tem.Length > 0) this.combPaging.Items.Add(tem);
                }
            }
            if (sel < 0) sel = 0;
            if (sel >= this.combPaging.Items.Count) sel = this.combPaging.Items.Count - 1;
            this.combPaging.SelectedIndex = sel;

            bLoad = false;
        }

        /// <summary>
        /// 设置素材属性序列文档
        /// office专用属性：_colorreplace,_paging
        /// </summary>
        /// <param name="matter"></param>
        public void SetMatterData(XmlElement matter) {
            // A null material only records that nothing is selected; the controls keep their
            // current state.
            if (xmlMatter != matter) xmlMatter = matter;//指向当前素材的XML区段
            if (xmlMatter == null) return;

            bLoad = true;
            // Defaults are set first so that a material without stored `_colorreplace` or
            // `_paging` properties shows index 0. A `_designer` value not listed below leaves
            // control visibility as it was.
            checkbRtf.Checked = true;
            colorreplacesel.SelectedIndex = 0;
            combPaging.SelectedIndex = 0;

            switch (matter.GetAttribute("_designer")) {
                case "msword":
                    checkbRtf.Visible = true;
                    labPaging.Visible = false;
                    combPaging.Visible = false;
                    // Only Word materials read `_tortf`; any value other than "1" leaves the box
                    // unchecked.
                    checkbRtf.Checked = xmlMatter.GetAttribute("_tortf") == "1";
                    break;
                case "mspowerpoint":
                    checkbRtf.Visible = false;
                    labPaging.Visible = false;
                    combPaging.Visible = false;
                    break;
                case "msexcel":
                    checkbRtf.Visible = false;
                    labPaging.Visible = true;
                    combPaging.Visible = true;
                    break;
            }

            // Only direct "property" children are read; every other child element is ignored.
            foreach (XmlElement xeitem in xmlMatter.ChildNodes) {
                switch (xeitem.Name) {
                    case "property":
                        //素材属性描述
                        LoadPropOffice(xeitem);
                        break;
                }
            }
            bLoad = false;
        }
        /// <summary>
        /// 装入素材属性序列文档
        /// </summary>
        /// <param name="xmlProp">属性区段</param>
        private void LoadPropOffice(XmlElement xmlProp) {
            switch (xmlProp.GetAttribute("name")) {
                case "_colorreplace":
                    {
                        string str = xmlProp.InnerText;
                        uint uiR = 0;
                        // The stored text is taken as a list index. Empty text keeps 0, and
                        // TryParse also yields 0 for non-numeric text, so "2" selects the third
                        // entry and "abc" selects the first.
                        if (str != null && str.Length > 0) uint.TryParse(str, out uiR);
                        this.colorreplacesel.SelectedIndex = (int)uiR;
                    }
                    break;
                case "_paging":
                    {
                        string str = xmlProp.InnerText;
                        uint uiR = 0;
                        if (str != null && str.Length > 0) uint.TryParse(str, out uiR);
                        this.combPaging.SelectedIndex = (int)uiR;
                    }
                    break;
            }
        }

        //-------------------------------------------
        private void colorreplacesel_SelectedIndexChanged(object sender, EventArgs e) {
            // Writing is skipped while no material is bound or while code is setting the
            // selection.
            if (xmlMatter == null || bLoad) return;
            SetColor(xmlMatter);
            xmlMatter.RemoveAttribute("_parpid");
            DataCenter.RefreshXmml();
        }

        /// <summary>
        /// 写入属性颜色色号
        /// </summary>
        /// <param name="xematter"></param>
        private void SetColor(XmlElement xematter) {
            if (xematter == null) return;
            // A cleared selection removes the stored property instead of writing -1.
            if (colorreplacesel.SelectedIndex < 0) {
                elvelia.FunctionClass.XmlOperate.RemoveProperty(xmlMatter, "_colorreplace");
                return;
            }
            XmlElement xe;
            int uiR = colorreplacesel.SelectedIndex;
            //插入素材属性描述值				
            xe = elvelia.FunctionClass.XmlOperate.SetProperty(xmlMatter, "_colorreplace");
            // The index is stored as text with type "2"; LoadPropOffice reads it back with
            // uint.TryParse.
            xe.SetAttribute("type", "2");
            xe.InnerText = string.Format("{0}", uiR);
            // Besides the XML, the property panel receives the same index.
            DataCenter.uiProperty.SetMatterBackColDis(uiR);
        }

        private void pagingsel_SelectedIndexChanged(object sender, EventArgs e) {
            if (xmlMatter == null || bLoad) return;
            if (combPaging.SelectedIndex < 0) {
                elvelia.FunctionClass.XmlOperate.RemoveProperty(xmlMatter, "_paging");
            } else {
                XmlElement xe;
                // Same storage format as `_colorreplace`: type "2" and the decimal index, read
                // back by LoadPropOffice.
                uint uiR = (uint)combPaging.SelectedIndex;
                //插入素材属性描述值				
                xe = elvelia.FunctionClass.XmlOperate.SetProperty(xmlMatter, "_paging");
                xe.SetAttribute("type", "2");
                xe.InnerText = string.Format("{0}", uiR);
            }
            xmlMatter.RemoveAttribute("_parpid");
            DataCenter.RefreshXmml();
        }

        private void checkbRtf_CheckedChanged(object sender, EventArgs e) {
            if (xmlMatter == null || bLoad) return;
            // The attribute is written before the worker starts, so the choice is recorded even if
            // the conversion is stopped.
            xmlMatter.SetAttribute("_tortf", checkbRtf.Checked ? "1" : "0");
            waitform = new Waiting(3);
            // The handle is taken before the thread starts because ChangeToRtf posts its progress
            // messages to it.
            iHandW = waitform.Handle;
            thrtf = new Thread(ChangeToRtf);
            thrtf.IsBackground = true;
            thrtf.Start();
            // ShowDialog blocks here until the Waiting form closes; an OK result aborts the
            // worker.
            if (waitform.ShowDialog() == DialogResult.OK) {
                thrtf.Abort();
            }
            waitform.Close();
            // XmmlUpdate is called here, whereas the other handlers call RefreshXmml.
            xmlMatter.RemoveAttribute("_parpid");
            DataCenter.XmmlUpdate();
        }

        /// <summary>
        /// Runs on the worker thread started by checkbRtf_CheckedChanged and reports progress to
        /// the Waiting form through PostMessage with values 2, 40 and 100.
        /// </summary>
        public void ChangeToRtf() {
            elvelia.FunctionClass.SysApi.PostMessage(iHandW, WM_SETPROGRESS, 2, 1000);
            string guid, file;
            if (checkbRtf.Checked) {
                // A fresh GUID is passed to WordToRtf.GetRef along with the `_source` path, and
                // the returned path is stored as `_rtfi`.
                guid = System.Guid.NewGuid().ToString();
                if (xmlMatter.HasAttributes && xmlMatter.GetAttribute("_source") != null) {
                    file = elvelia.FunClass.WordToRtf.GetRef(xmlMatter.GetAttribute("_source"), guid);
                    xmlMatter.SetAttribute("_rtfi", file);
                }

                elvelia.FunctionClass.SysApi.PostMessage(iHandW, WM_SETPROGRESS, 100, 1000);
            } else {
                elvelia.FunctionClass.SysApi.PostMessage(iHandW, WM_SETPROGRESS, 40, 1000);
                // Turning RTF off deletes the file named in `_rtfi`. Any exception is caught, and
                // the final progress of 100 is still posted.
                try {
                    file = xmlMatter.GetAttribute("_rtfi");
                    if (System.IO.File.Exists(file)) System.IO.File.Delete(file);
                    elvelia.FunctionClass.SysApi.PostMessage(iHandW, WM_SETPROGRESS, 100, 1000);
                } catch { elvelia.FunctionClass.SysApi.PostMessage(iHandW, WM_SETPROGRESS, 100, 1000); }
            }
        }

        /// <summary>
        /// 重置颜色替换选项
        /// </summary>
        public void ResetColReplace() {
            if (xmlMatter == null) return;
            // The previous bLoad value is restored, so a call made during loading does not end the
            // loading state early.
            bool bld = bLoad;
            bLoad = true;
            this.colorreplacesel.SelectedIndex = 0;
            this.combPaging.SelectedIndex = 0;
            // The selection changes above write nothing because bLoad is true; the colour index is
            // written explicitly here, while paging only changes on screen.
            SetColor(xmlMatter);
            bLoad = bld;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the two labelled drop-down lists and the RTF check box, and wires their change
        /// events to the handlers above.
        /// </summary>
        private void InitializeComponent() {
            this.colorreplacesel = new ComboBox();
            this.colorreplacelbl = new Label();
            this.combPaging = new ComboBox();
            this.labPaging = new Label();
            this.checkbRtf = new CheckBox();
            this.SuspendLayout();
            // 
            // colorreplacesel
            // 
            this.colorreplacesel.DropDownStyle = ComboBoxStyle.DropDownList;
            this.colorreplacesel.DropDownWidth = 200;
            this.colorreplacesel.FormattingEnabled = true;
            this.colorreplacesel.Location = new Point(131, 4);
            this.colorreplacesel.Name = "colorreplacesel";
            this.colorreplacesel.Size = new Size(140, 22);
            this.colorreplacesel.TabIndex = 1;
            this.colorreplacesel.SelectedIndexChanged += new EventHandler(this.colorreplacesel_SelectedIndexChanged);
            // 
            // colorreplacelbl
            // 
            this.colorreplacelbl.AutoSize = true;
            this.colorreplacelbl.BackColor = Color.Transparent;
            this.colorreplacelbl.Location = new Point(13, 8);
            this.colorreplacelbl.Name = "colorreplacelbl";
            this.colorreplacelbl.Size = new Size(76, 14);
            this.colorreplacelbl.TabIndex = 0;
            this.colorreplacelbl.Text = "color replace";
            this.colorreplacelbl.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // combPaging
            // 
            this.combPaging.DropDownStyle = ComboBoxStyle.DropDownList;
            this.combPaging.DropDownWidth = 200;
            this.combPaging.FormattingEnabled = true;
            this.combPaging.Location = new Point(132, 33);
            this.combPaging.Name = "combPaging";
            this.combPaging.Size = new Size(140, 22);
            this.combPaging.TabIndex = 2;
            this.combPaging.SelectedIndexChanged += new EventHandler(this.pagingsel_SelectedIndexChanged);
            // 
            // labPaging
            // 
            this.labPaging.AutoSize = true;
            this.labPaging.BackColor = Color.Transparent;
            this.labPaging.Location = new Point(14, 37);
            this.labPaging.Name = "labPaging";
            this.labPaging.Size = new Size(43, 14);
            this.labPaging.TabIndex = 0;
            this.labPaging.Text = "paging";
            this.labPaging.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // checkbRtf
            // 
            this.checkbRtf.AutoSize = true;
            this.checkbRtf.BackColor = Color.Transparent;
            this.checkbRtf.FlatStyle = FlatStyle.Popup;
            this.checkbRtf.Location = new Point(132, 35);
            this.checkbRtf.Name = "checkbRtf";
            this.checkbRtf.Size = new Size(40, 18);
            this.checkbRtf.TabIndex = 3;
            this.checkbRtf.Text = "Rtf";
            this.checkbRtf.UseVisualStyleBackColor = false;
            this.checkbRtf.CheckedChanged += new EventHandler(this.checkbRtf_CheckedChanged);
            // 
            // ucOffice
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(222, 244, 243);
            this.Controls.Add(this.colorreplacesel);
            this.Controls.Add(this.colorreplacelbl);
            this.Controls.Add(this.checkbRtf);
            this.Controls.Add(this.labPaging);
            this.Controls.Add(this.combPaging);
            this.Font = new Font("Tahoma", 9F);
            this.Name = "ucOffice";
            this.Size = new Size(306, 61);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
