/*
 * Lets the user add content to a window element chosen elsewhere. SetWindowData reads the
 * element's _designer attribute to pick which single import link to show and what caption the
 * create link carries. The click handlers then either import files picked in a dialog or make one
 * new item through XmlOperate, and hand the resulting tree nodes to DataCenter.uiTree. RefreshFace
 * loads the create captions, so it must run before SetWindowData or those captions are null.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Xml;
using elvelia.FunctionClass;

namespace elvelia.UIForm
{
    public class ucCreateMatter : UserControl
    {
        /// <summary>
        /// Window element the links act on; both click handlers do nothing while it is null.
        /// </summary>
        private XmlElement xeWindow;

        /// <summary>
        /// Create-link captions for each designer kind, loaded by RefreshFace and copied onto
        /// uicCreate by SetWindowData.
        /// </summary>
        private string sRtf;
        private string sTable;
        private string sWeb;
        private string sText;
        /// <summary>
        /// Designer kind of the current window; it is passed to GetFaceFilter so the open dialog
        /// filters for that kind.
        /// </summary>
        private string sTag;

        private System.ComponentModel.IContainer components;
        private Label lblMatter;
        private uiImgLink uicTable;
        private uiImgLink uicText;
        private uiImgLink uicRtf;
        private uiImgLink uicFiles;
        private uiImgLink uicWeb;
        private uiImgLink uicCreate;
        private OpenFileDialog ofg;

        public ucCreateMatter()
        {
            this.InitializeComponent();
            // All import links share one position in the layout, so they start hidden and
            // SetWindowData reveals at most one.
            this.uicFiles.Visible = false;
            this.uicRtf.Visible = false;
            this.uicTable.Visible = false;
            this.uicText.Visible = false;
            this.uicWeb.Visible = false;

            this.LoadAllIcon();
        }

        private void LoadAllIcon()
        {
            // One shared background image is given to every link.
            string p = DataCenter.sRunDll + @"images\other\";
            Image img = ImgClass.GetImg(p + "oto0.png");
            this.uicFiles.ImgBack = img;
            this.uicRtf.ImgBack = img;
            this.uicText.ImgBack = img;
            this.uicTable.ImgBack = img;
            this.uicCreate.ImgBack = img;
            this.uicWeb.ImgBack = img;
        }

        public void SetData()
        {
            this.RefreshFace();
        }

        /// <summary>
        /// 公共函数
        /// </summary>
        public void RefreshFace()
        {
            this.lblMatter.Text  = DataCenter.GetValueByKey("addonly", 3);
            this.uicFiles.sText  = DataCenter.GetValueByKey("addfile", 3);
            this.uicRtf.sText    = DataCenter.GetValueByKey("addrtf", 3);
            this.uicText.sText   = DataCenter.GetValueByKey("addtext", 3);
            this.uicTable.sText  = DataCenter.GetValueByKey("addtable", 3);
            this.uicWeb.sText    = DataCenter.GetValueByKey("addweb", 3);

            this.sRtf   = DataCenter.GetValueByKey("newrtf", 3);
            this.sTable = DataCenter.GetValueByKey("newtable", 3);
            this.sWeb   = DataCenter.GetValueByKey("newweb", 3);
            this.sText  = DataCenter.GetValueByKey("newtxt", 3);
        }

        /// <param name="xewindow">窗口</param>
        public void SetWindowData(XmlElement xewindow)
        {
            // Cleared first so that a null window leaves no stale kind behind.
            this.sTag = null;
            if (!object.ReferenceEquals(this.xeWindow, xewindow))
            {
                this.xeWindow = xewindow;
            }

            if (this.xeWindow == null)
            {
                return;
            }
            // Reset before the switch so that only the link matching the new kind stays shown.
            this.uicFiles.Visible = false;
            this.uicRtf.Visible   = false;
            this.uicTable.Visible = false;
            this.uicText.Visible  = false;
            this.uicWeb.Visible   = false;
            this.uicCreate.Visible = true;

            // For example, "tables" shows uicTable and sets the create caption to sTable.
            // "complex" and "files" show uicFiles and hide the create link. Any other value leaves
            // only uicCreate visible, still carrying its previous caption.
            this.sTag = this.xeWindow.GetAttribute("_designer");
            switch (this.sTag)
            {
                case "complex":
                case "files":
                    this.uicFiles.Visible = true;
                    this.uicCreate.Visible = false;
                    break;
                case "rtexts":
                    this.uicRtf.Visible = true;
                    this.uicCreate.sText = this.sRtf;
                    break;
                case "texts":
                    this.uicText.Visible = true;
                    this.uicCreate.sText = this.sText;
                    break;
                case "tables":
                    this.uicTable.Visible = true;
                    this.uicCreate.sText = this.sTable;
                    break;
                case "webs":
                    this.uicWeb.Visible = true;
                    this.uicCreate.sText = this.sWeb;
                    break;
            }
        }

        private void uic_click(uiImgLink obj, EventArgs e)
        {
            if (this.xeWindow == null)
            {
                return;
            }

            // Opens in the folder used last time; after a confirmed pick, the folder of the chosen
            // file is stored for the next call.
            this.ofg.InitialDirectory = DataCenter.m_matterDir;
            this.ofg.Filter = DataCenter.GetFaceFilter(this.sTag);
            if (this.ofg.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            DataCenter.m_matterDir = System.IO.Path.GetDirectoryName(this.ofg.FileName);

            // Multiselect is on, so this can hold several paths, all added in one AddMatter call.
            string[] filenames = this.ofg.FileNames;
            List<TreeNode> tnl = null;
            DataCenter.uiMain.BackMask(false);
            tnl = XmlOperate.AddMatter(this.xeWindow, filenames);
            // A null or empty result means nothing was added, so the tree is left unchanged.
            if (tnl == null || tnl.Count < 1)
            {
                DataCenter.uiMain.BackMask(false);
                return;
            }
            DataCenter.uiTree.AddTn(null, tnl);
            DataCenter.uiMain.BackMask(false);
        }

        private void uicCreate_click(uiImgLink obj, EventArgs e)
        {
            if (this.xeWindow == null)
            {
                return;
            }
            TreeNode node = null;
            // Creates one new item of the window's designer kind. The out parameter receives its
            // tree node, which is added only when an element is returned.
            XmlElement xematter = XmlOperate.NewMatter(this.xeWindow, this.xeWindow.GetAttribute("_designer"), out node);
            if (xematter == null)
            {
                return;
            }
            DataCenter.uiTree.AddTn(null, new TreeNode[] { node });
        }

        /// <summary>
        /// Releases the designer components before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblMatter = new System.Windows.Forms.Label();
            this.ofg = new System.Windows.Forms.OpenFileDialog();
            this.uicCreate = new uiImgLink();
            this.uicWeb = new uiImgLink();
            this.uicTable = new uiImgLink();
            this.uicText = new uiImgLink();
            this.uicRtf = new uiImgLink();
            this.uicFiles = new uiImgLink();
            this.SuspendLayout();
            // 
            // lblMatter
            // 
            this.lblMatter.AutoSize = true;
            this.lblMatter.Location = new System.Drawing.Point(13, 7);
            this.lblMatter.Name = "lblMatter";
            this.lblMatter.Size = new System.Drawing.Size(73, 13);
            this.lblMatter.TabIndex = 2;
            this.lblMatter.Text = "create matter";
            this.lblMatter.Visible = false;
            // 
            // ofg
            // 
            this.ofg.Multiselect = true;
            // 
            // uicCreate
            // 
            this.uicCreate.Font = new System.Drawing.Font("Tahoma", 8F);
            this.uicCreate.ImgBack = null;
            this.uicCreate.Location = new System.Drawing.Point(16, 31);
            this.uicCreate.Name = "uicCreate";
            this.uicCreate.Size = new System.Drawing.Size(84, 23);
            this.uicCreate.sText = "create";
            this.uicCreate.TabIndex = 11;
            this.uicCreate.click += new uiImgLink.DelClick(this.uicCreate_click);
            // 
            // uicWeb
            // 
            this.uicWeb.Font = new System.Drawing.Font("Tahoma", 8F);
            this.uicWeb.ImgBack = null;
            this.uicWeb.Location = new System.Drawing.Point(18, 65);
            this.uicWeb.Name = "uicWeb";
            this.uicWeb.Size = new System.Drawing.Size(70, 22);
            this.uicWeb.sText = "web";
            this.uicWeb.TabIndex = 10;
            this.uicWeb.Tag = "web";
            this.uicWeb.click += new uiImgLink.DelClick(this.uic_click);
            // 
            // uicTable
            // 
            this.uicTable.Font = new System.Drawing.Font("Tahoma", 8F);
            this.uicTable.ImgBack = null;
            this.uicTable.Location = new System.Drawing.Point(18, 65);
            this.uicTable.Name = "uicTable";
            this.uicTable.Size = new System.Drawing.Size(76, 22);
            this.uicTable.sText = "table";
            this.uicTable.TabIndex = 6;
            this.uicTable.Tag = "table";
            this.uicTable.click += new uiImgLink.DelClick(this.uic_click);
            // 
            // uicText
            // 
            this.uicText.Font = new System.Drawing.Font("Tahoma", 8F);
            this.uicText.ImgBack = null;
            this.uicText.Location = new System.Drawing.Point(18, 65);
            this.uicText.Name = "uicText";
            this.uicText.Size = new System.Drawing.Size(77, 22);
            this.uicText.sText = "texts";
            this.uicText.TabIndex = 3;
            this.uicText.Tag = "text";
            this.uicText.click += new uiImgLink.DelClick(this.uic_click);
            // 
            // uicRtf
            // 
            this.uicRtf.Font = new System.Drawing.Font("Tahoma", 8F);
            this.uicRtf.ImgBack = null;
            this.uicRtf.Location = new System.Drawing.Point(18, 65);
            this.uicRtf.Name = "uicRtf";
            this.uicRtf.Size = new System.Drawing.Size(95, 22);
            this.uicRtf.sText = "rich text";
            this.uicRtf.TabIndex = 9;
            this.uicRtf.Tag = "rtext";
            this.uicRtf.click += new uiImgLink.DelClick(this.uic_click);
            // 
            // uicFiles
            // 
            this.uicFiles.Font = new System.Drawing.Font("Tahoma", 8F);
            this.uicFiles.ImgBack = null;
            this.uicFiles.Location = new System.Drawing.Point(18, 65);
            this.uicFiles.Name = "uicFiles";
            this.uicFiles.Size = new System.Drawing.Size(70, 22);
            this.uicFiles.sText = "files";
            this.uicFiles.TabIndex = 5;
            this.uicFiles.Tag = "files";
            this.uicFiles.click += new uiImgLink.DelClick(this.uic_click);
            // 
            // ucCreateMatter
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(222)), ((int)(244)), ((int)(243)));
            this.Controls.Add(this.uicCreate);
            this.Controls.Add(this.uicWeb);
            this.Controls.Add(this.uicTable);
            this.Controls.Add(this.uicText);
            this.Controls.Add(this.uicRtf);
            this.Controls.Add(this.uicFiles);
            this.Controls.Add(this.lblMatter);
            this.Font = new System.Drawing.Font("Tahoma", 8F);
            this.Name = "ucCreateMatter";
            this.Size = new System.Drawing.Size(295, 97);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
