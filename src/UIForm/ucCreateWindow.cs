/*
 * Shows a panel of image links for adding windows, with each link's Tag naming a window kind. A
 * click passes that Tag and the link's current caption to CreateWindow on the data center stored
 * by SetData, then calls DataCenter.XmmlUpdate, logging before and after. SetData must therefore
 * run before any link is clicked. RefreshFace relabels every link from localized keys and decides
 * whether the weather link shows.
 */
using System.Windows.Forms;
using System.Xml;
using System.Drawing;
using elvelia.FunctionClass;

namespace elvelia.UIForm
{
    public class ucCreateWindow : UserControl
    {
        /// <summary>
        /// Set by SetData; uic_click calls CreateWindow on it.
        /// </summary>
        private DataCenter dataMain;
        /// <summary>
        /// Stored by SetSceneData; nothing else here reads it.
        /// </summary>
        private XmlElement xeScene;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblWindow;
        private elvelia.UIForm.uiImgLink uicFiles;
        private elvelia.UIForm.uiImgLink uicRtf;
        private elvelia.UIForm.uiImgLink uicTable;
        private elvelia.UIForm.uiImgLink uicStatic;
        private elvelia.UIForm.uiImgLink uicSubtitle;
        private elvelia.UIForm.uiImgLink uicDclock;
        private elvelia.UIForm.uiImgLink uicSensor;
        private elvelia.UIForm.uiImgLink uicTimer;
        private elvelia.UIForm.uiImgLink uicClock;
        private elvelia.UIForm.uiImgLink uicWeather;
        private elvelia.UIForm.uiImgLink uicAvcap;
        private elvelia.UIForm.uiImgLink uicWeb;
        private elvelia.UIForm.uiImgLink uicComplex;

        #region construct

        public ucCreateWindow()
        {
            InitializeComponent();
            //网页和摄像头暂时隐藏
            uicAvcap.Visible = false;
            uicWeb.Visible = false;

            uicWeather.Location = uicWeb.Location;

            LoadAllIcon();
        }
        private void LoadAllIcon()
        {
            // Icons load from images\other under DataCenter.sRunDll, and one gray and one light
            // image are shared across all links.
            string sImgPath = DataCenter.sRunDll + "images\\other\\";//\images\other\oto1.png

            Image imgGray = ImgClass.GetImg(sImgPath + "oto0.png");
            Image imgLight = ImgClass.GetImg(sImgPath + "oto1.png");



            uicStatic.ImgBack = imgGray;
            uicSubtitle.ImgBack = imgGray;
            uicSensor.ImgBack = imgGray;
            uicDclock.ImgBack = imgGray;
            uicTimer.ImgBack = imgGray;
            uicAvcap.ImgBack = imgGray;

            uicComplex.ImgBack = imgLight;
            uicFiles.ImgBack = imgLight;
            uicRtf.ImgBack = imgLight;
            uicTable.ImgBack = imgLight;
            uicClock.ImgBack = imgLight;
            uicWeb.ImgBack = imgLight;
            uicWeather.ImgBack = imgLight;


        }
        #endregion construct

        #region public
        public void SetData(DataCenter dc)
        {
            dataMain = dc;

            RefreshFace();

        }
        public void RefreshFace()
        {

            lblWindow.Text = DataCenter.GetValueByKey("addother",3);
            uicComplex.sText = DataCenter.GetValueByKey("complex",3);//"综合";
            uicFiles.sText = DataCenter.GetValueByKey("files", 3);//"文件";
            uicRtf.sText = DataCenter.GetValueByKey("rtext", 3);//"图文混排";
            uicTable.sText = DataCenter.GetValueByKey("table", 3);//"表格";

            uicClock.sText = DataCenter.GetValueByKey("clock", 3);//"普通时钟";
            uicWeather.sText = DataCenter.GetValueByKey("weather", 3);//"天气预报";

            uicAvcap.sText = DataCenter.GetValueByKey("avcap", 3);//"摄像头";

            uicStatic.sText = DataCenter.GetValueByKey("static", 3);//"静态文字";
            uicSubtitle.sText = DataCenter.GetValueByKey("subtitle", 3);//"字幕";
            uicSensor.sText = DataCenter.GetValueByKey("sensor", 3);//"感应器";
            uicDclock.sText = DataCenter.GetValueByKey("dclock", 3);//"数字时钟";

            uicTimer.sText = DataCenter.GetValueByKey("timer", 3);//"倒计时间";

            uicWeb.sText = DataCenter.GetValueByKey("web", 3);//"网页窗口";


            // This can hide the weather link again after the constructor placed it; it shows only
            // when the language ID equals 2052.
            uicWeather.Visible = DataCenter.GetLangID() == 2052;

        }
        public void SetSceneData(XmlElement xescene)
        {
            if (xeScene != xescene)//当前数据发生变化时
            {
                xeScene = xescene;//存储数据
            }
            if (xeScene == null) return;

        }
        #endregion public

        #region button

        /// <summary>
        /// Some Tags differ from the caption keys: the rich text, table and web links pass
        /// "rtexts", "tables" and "webs".
        /// </summary>
        private void uic_click(uiImgLink obj, System.EventArgs e)
        {
            if (obj == null) return;
            string sTag = obj.Tag.ToString();

            ProgramLog.OutputString("创建窗口开始:"+sTag.ToString());

            // The caption passed along is the localized sText that RefreshFace set.
            dataMain.CreateWindow(sTag, obj.sText);
            DataCenter.XmmlUpdate();

            ProgramLog.OutputString("创建窗口完成:" + sTag.ToString());


        }

        #endregion button

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the links in two columns, at x 8 and x 164, with every link wired to uic_click.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblWindow = new System.Windows.Forms.Label();
            this.uicSensor = new elvelia.UIForm.uiImgLink();
            this.uicSubtitle = new elvelia.UIForm.uiImgLink();
            this.uicClock = new elvelia.UIForm.uiImgLink();
            this.uicAvcap = new elvelia.UIForm.uiImgLink();
            this.uicWeb = new elvelia.UIForm.uiImgLink();
            this.uicWeather = new elvelia.UIForm.uiImgLink();
            this.uicTimer = new elvelia.UIForm.uiImgLink();
            this.uicDclock = new elvelia.UIForm.uiImgLink();
            this.uicTable = new elvelia.UIForm.uiImgLink();
            this.uicStatic = new elvelia.UIForm.uiImgLink();
            this.uicRtf = new elvelia.UIForm.uiImgLink();
            this.uicComplex = new elvelia.UIForm.uiImgLink();
            this.uicFiles = new elvelia.UIForm.uiImgLink();
            this.SuspendLayout();
            // 
            // lblWindow
            // 
            this.lblWindow.AutoSize = true;
            this.lblWindow.ForeColor = System.Drawing.Color.Blue;
            this.lblWindow.Location = new System.Drawing.Point(10, 7);
            this.lblWindow.Name = "lblWindow";
            this.lblWindow.Size = new System.Drawing.Size(77, 13);
            this.lblWindow.TabIndex = 0;
            this.lblWindow.Text = "create window";
            // 
            // uicSensor
            // 
            this.uicSensor.Font = new System.Drawing.Font("Tahoma", 8F);
            this.uicSensor.ImgBack = null;
            this.uicSensor.Location = new System.Drawing.Point(164, 101);
            this.uicSensor.Name = "uicSensor";
            this.uicSensor.Size = new System.Drawing.Size(85, 22);
            this.uicSensor.sText = "sensor";
            this.uicSensor.TabIndex = 3;
            this.uicSensor.Tag = "sensor";
            this.uicSensor.click += new elvelia.UIForm.uiImgLink.DelClick(this.uic_click);
            // 
            // uicSubtitle
            // 
            this.uicSubtitle.Font = new System.Drawing.Font("Tahoma", 8F);
            this.uicSubtitle.ImgBack = null;
            this.uicSubtitle.Location = new System.Drawing.Point(164, 67);
            this.uicSubtitle.Name = "uicSubtitle";
            this.uicSubtitle.Size = new System.Drawing.Size(90, 22);
            this.uicSubtitle.sText = "subtitle";
            this.uicSubtitle.TabIndex = 2;
            this.uicSubtitle.Tag = "subtitle";
            this.uicSubtitle.click += new elvelia.UIForm.uiImgLink.DelClick(this.uic_click);
            // 
            // uicClock
            // 
            this.uicClock.Font = new System.Drawing.Font("Tahoma", 8F);
            this.uicClock.ImgBack = null;
            this.uicClock.Location = new System.Drawing.Point(8, 169);
            this.uicClock.Name = "uicClock";
            this.uicClock.Size = new System.Drawing.Size(76, 22);
            this.uicClock.sText = "clock";
            this.uicClock.TabIndex = 13;
            this.uicClock.Tag = "clock";
            this.uicClock.click += new elvelia.UIForm.uiImgLink.DelClick(this.uic_click);
            // 
            // uicAvcap
            // 
            this.uicAvcap.Font = new System.Drawing.Font("Tahoma", 8F);
            this.uicAvcap.ImgBack = null;
            this.uicAvcap.Location = new System.Drawing.Point(164, 203);
            this.uicAvcap.Name = "uicAvcap";
            this.uicAvcap.Size = new System.Drawing.Size(81, 22);
            this.uicAvcap.sText = "avcap";
            this.uicAvcap.TabIndex = 6;
            this.uicAvcap.Tag = "avcap";
            this.uicAvcap.click += new elvelia.UIForm.uiImgLink.DelClick(this.uic_click);
            // 
            // uicWeb
            // 
            this.uicWeb.Font = new System.Drawing.Font("Tahoma", 8F);
            this.uicWeb.ImgBack = null;
            this.uicWeb.Location = new System.Drawing.Point(8, 203);
            this.uicWeb.Name = "uicWeb";
            this.uicWeb.Size = new System.Drawing.Size(70, 22);
            this.uicWeb.sText = "web";
            this.uicWeb.TabIndex = 14;
            this.uicWeb.Tag = "webs";
            this.uicWeb.click += new elvelia.UIForm.uiImgLink.DelClick(this.uic_click);
            // 
            // uicWeather
            // 
            this.uicWeather.Font = new System.Drawing.Font("Tahoma", 8F);
            this.uicWeather.ImgBack = null;
            this.uicWeather.Location = new System.Drawing.Point(8, 237);
            this.uicWeather.Name = "uicWeather";
            this.uicWeather.Size = new System.Drawing.Size(94, 22);
            this.uicWeather.sText = "weather";
            this.uicWeather.TabIndex = 7;
            this.uicWeather.Tag = "weather";
            this.uicWeather.click += new elvelia.UIForm.uiImgLink.DelClick(this.uic_click);
            // 
            // uicTimer
            // 
            this.uicTimer.Font = new System.Drawing.Font("Tahoma", 8F);
            this.uicTimer.ImgBack = null;
            this.uicTimer.Location = new System.Drawing.Point(164, 135);
            this.uicTimer.Name = "uicTimer";
            this.uicTimer.Size = new System.Drawing.Size(78, 22);
            this.uicTimer.sText = "timer";
            this.uicTimer.TabIndex = 5;
            this.uicTimer.Tag = "timer";
            this.uicTimer.click += new elvelia.UIForm.uiImgLink.DelClick(this.uic_click);
            // 
            // uicDclock
            // 
            this.uicDclock.Font = new System.Drawing.Font("Tahoma", 8F);
            this.uicDclock.ImgBack = null;
            this.uicDclock.Location = new System.Drawing.Point(164, 169);
            this.uicDclock.Name = "uicDclock";
            this.uicDclock.Size = new System.Drawing.Size(83, 22);
            this.uicDclock.sText = "dclock";
            this.uicDclock.TabIndex = 4;
            this.uicDclock.Tag = "dclock";
            this.uicDclock.click += new elvelia.UIForm.uiImgLink.DelClick(this.uic_click);
            // 
            // uicTable
            // 
            this.uicTable.Font = new System.Drawing.Font("Tahoma", 8F);
            this.uicTable.ImgBack = null;
            this.uicTable.Location = new System.Drawing.Point(8, 135);
            this.uicTable.Name = "uicTable";
            this.uicTable.Size = new System.Drawing.Size(76, 22);
            this.uicTable.sText = "table";
            this.uicTable.TabIndex = 12;
            this.uicTable.Tag = "tables";
            this.uicTable.click += new elvelia.UIForm.uiImgLink.DelClick(this.uic_click);
            // 
            // uicStatic
            // 
            this.uicStatic.Font = new System.Drawing.Font("Tahoma", 8F);
            this.uicStatic.ImgBack = null;
            this.uicStatic.Location = new System.Drawing.Point(164, 33);
            this.uicStatic.Name = "uicStatic";
            this.uicStatic.Size = new System.Drawing.Size(79, 22);
            this.uicStatic.sText = "static";
            this.uicStatic.TabIndex = 1;
            this.uicStatic.Tag = "static";
            this.uicStatic.click += new elvelia.UIForm.uiImgLink.DelClick(this.uic_click);
            // 
            // uicRtf
            // 
            this.uicRtf.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(244)))), ((int)(((byte)(243)))));
            this.uicRtf.Font = new System.Drawing.Font("Tahoma", 8F);
            this.uicRtf.ImgBack = null;
            this.uicRtf.Location = new System.Drawing.Point(8, 101);
            this.uicRtf.Name = "uicRtf";
            this.uicRtf.Size = new System.Drawing.Size(95, 22);
            this.uicRtf.sText = "rich text";
            this.uicRtf.TabIndex = 10;
            this.uicRtf.Tag = "rtexts";
            this.uicRtf.click += new elvelia.UIForm.uiImgLink.DelClick(this.uic_click);
            // 
            // uicComplex
            // 
            this.uicComplex.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(244)))), ((int)(((byte)(243)))));
            this.uicComplex.Font = new System.Drawing.Font("Tahoma", 8F);
            this.uicComplex.ImgBack = null;
            this.uicComplex.Location = new System.Drawing.Point(8, 33);
            this.uicComplex.Name = "uicComplex";
            this.uicComplex.Size = new System.Drawing.Size(95, 22);
            this.uicComplex.sText = "complex";
            this.uicComplex.TabIndex = 8;
            this.uicComplex.Tag = "complex";
            this.uicComplex.click += new elvelia.UIForm.uiImgLink.DelClick(this.uic_click);
            // 
            // uicFiles
            // 
            this.uicFiles.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(244)))), ((int)(((byte)(243)))));
            this.uicFiles.Font = new System.Drawing.Font("Tahoma", 8F);
            this.uicFiles.ImgBack = null;
            this.uicFiles.Location = new System.Drawing.Point(8, 67);
            this.uicFiles.Name = "uicFiles";
            this.uicFiles.Size = new System.Drawing.Size(70, 22);
            this.uicFiles.sText = "files";
            this.uicFiles.TabIndex = 9;
            this.uicFiles.Tag = "files";
            this.uicFiles.click += new elvelia.UIForm.uiImgLink.DelClick(this.uic_click);
            // 
            // ucCreateWindow
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(244)))), ((int)(((byte)(243)))));
            this.Controls.Add(this.uicSensor);
            this.Controls.Add(this.uicSubtitle);
            this.Controls.Add(this.uicClock);
            this.Controls.Add(this.uicAvcap);
            this.Controls.Add(this.uicWeb);
            this.Controls.Add(this.uicWeather);
            this.Controls.Add(this.uicTimer);
            this.Controls.Add(this.uicDclock);
            this.Controls.Add(this.uicTable);
            this.Controls.Add(this.uicStatic);
            this.Controls.Add(this.uicRtf);
            this.Controls.Add(this.uicComplex);
            this.Controls.Add(this.uicFiles);
            this.Controls.Add(this.lblWindow);
            this.Font = new System.Drawing.Font("Tahoma", 8F);
            this.Name = "ucCreateWindow";
            this.Size = new System.Drawing.Size(302, 265);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
