/*
 * Adds new content items to a window element through a panel of image links, whose labels come
 * from localized lookups. SetComplexWindowData stores the target element, and SetData keeps the
 * data object and relabels the links. Each link's Tag picks a branch in uicCreate_click: "files"
 * imports the chosen files, rtext, table and web go through XmlOperate.NewMatter, and the rest go
 * through DataCenter.CreateMatter. Each resulting tree node is added to the shared
 * DataCenter.uiTree, and clicks do nothing until a window whose _designer attribute is "complex"
 * has been set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using elvelia.FunctionClass;

namespace elvelia.UIForm
{
    public partial class ucComplexMatter : UserControl
    {
        private DataCenter dataMain;//数据类
        private XmlElement xeWindow = null;

        public ucComplexMatter()
        {
            InitializeComponent();

            // Web and avcap stay hidden, and weather takes web's slot at (164,169) so the right
            // column has no gap.
            this.uicWeb.Visible = false;
            this.uicAvcap.Visible = false;
            this.uicWeather.Location = this.uicWeb.Location;

            LoadAllIcon();
        }
        private void LoadAllIcon()
        {
            // imgB backs every link in the right column (x = 164) and imgE every link in the left
            // column (x = 8).
            string sPath=DataCenter.sRunDll+@"images\other\";
            Image imgB = ImgClass.GetImg(sPath+"oto0.png");
            Image imgE = ImgClass.GetImg(sPath + "oto1.png");
            this.uicStatic.ImgBack = imgB;
            this.uicSubtitle.ImgBack = imgB;
            this.uicSensor.ImgBack = imgB;
            this.uicWeb.ImgBack = imgB;
            this.uicTimer.ImgBack = imgB;
            this.uicWeather.ImgBack = imgB;
            this.uicFiles.ImgBack = imgE;
            this.uicRtf.ImgBack = imgE;
            this.uicTable.ImgBack = imgE;
            this.uicClock.ImgBack = imgE;
            this.uicDclock.ImgBack = imgE;
            this.uicAvcap.ImgBack = imgE;
        }
        public void SetData(DataCenter dc)
        {
            this.dataMain = dc;
            RefreshFace();
        }
        public void RefreshFace()
        {
            this.lblMatter.Text = DataCenter.GetValueByKey("addonly", 3);
            this.uicFiles.sText = DataCenter.GetValueByKey("files", 3);
            this.uicRtf.sText = DataCenter.GetValueByKey("rtext", 3);
            this.uicTable.sText = DataCenter.GetValueByKey("table", 3);
            this.uicClock.sText = DataCenter.GetValueByKey("clock", 3);
            this.uicWeather.sText = DataCenter.GetValueByKey("weather", 3);
            this.uicAvcap.sText = DataCenter.GetValueByKey("avcap", 3);
            this.uicStatic.sText = DataCenter.GetValueByKey("static", 3);
            this.uicSubtitle.sText = DataCenter.GetValueByKey("subtitle", 3);
            this.uicSensor.sText = DataCenter.GetValueByKey("sensor", 3);
            this.uicDclock.sText = DataCenter.GetValueByKey("dclock", 3);
            this.uicTimer.sText = DataCenter.GetValueByKey("timer", 3);
            this.uicWeb.sText = DataCenter.GetValueByKey("web", 3);
            // Weather is shown only for language ID 2052; before SetData first runs, it keeps the
            // visibility the constructor left.
            this.uicWeather.Visible = DataCenter.GetLangID() == 2052;
        }
        public void SetComplexWindowData(XmlElement xewindow)
        {
            // Only the reference is kept; no node or label is refreshed when the window changes.
            if (this.xeWindow != xewindow)
            {
                this.xeWindow = xewindow;
            }
        }

        private void uicCreate_click(uiImgLink obj, EventArgs e)
        {
            //如果xml数据为null返回
            if (this.xeWindow == null) { return;}
            //如果窗口不是复合窗口返回
            if (this.xeWindow.GetAttribute("_designer") != "complex") { return; }
            XmlElement xm = null;
            TreeNode tn = null;
            // The Tag, not the displayed text, picks the branch; for example uicRtf has Tag
            // "rtext", so it reaches NewMatter with "rtexts".
            string sType = obj.Tag.ToString();

            switch (sType)
            {
                case "files":
                    ofg.InitialDirectory = DataCenter.m_matterDir;
                    ofg.Filter = DataCenter.GetFaceFilter(sType);
                    if (ofg.ShowDialog() == DialogResult.OK)
                    {
                        // The folder of the first selected file becomes the starting folder for
                        // the next file dialog.
                        DataCenter.m_matterDir = System.IO.Path.GetDirectoryName(ofg.FileName);
                        string[] sPaths = ofg.FileNames;
                        //添加素材
                        List<TreeNode> tNodes = null;
                        tNodes = XmlOperate.AddMatter(this.xeWindow, sPaths);
                        //素材为null返回
                        if (tNodes == null || tNodes.Count < 1) { return; }

                        DataCenter.uiTree.AddTn(null, tNodes);
                    }
                    return;
                case "text":
                case "rtext":
                case "table":
                case "web":
                    xm = XmlOperate.NewMatter(this.xeWindow, sType + "s", out tn);
                    //新建素材道具
                    if (xm == null) { return;}
                    DataCenter.uiTree.AddTn(null, tn);
                    return;
                default:
                    break;
            }
            //新建素材道具
            xm = DataCenter.CreateMatter(this.xeWindow, sType, out tn,obj.sText);
            if (xm == null) { return;}
            DataCenter.uiTree.AddTn(null, tn);
        }
    }
}
