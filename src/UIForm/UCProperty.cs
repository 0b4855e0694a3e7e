/*
 * Hosts the property editors for scenes, windows and matters in a fixed stack of seven top-docked
 * panels, and decides which editor child fills which panel. A DataCenter handed to SetData reaches
 * the children only when the language timer fires, so the fill is deferred until the message loop
 * runs. The SetSceneData, SetWindowData and SetMatterData methods read the "_designer" attribute
 * of the selected XML element and call AddControls once per panel to mount an editor or collapse
 * the panel. Each editor child is created once in InitControls and moved between panels as the
 * selection changes.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;

namespace elvelia.UIForm
{
    /// <summary>
    /// Property side panel whose visible content depends only on which AddControls code each of
    /// panel1 to panel7 last received.
    /// </summary>
    public class UCProperty : UserControl
    {
        #region "members"
        /// <summary>
        /// Shared data source; it is null until SetData runs, and SetSonData and uiSelect_lvSelect
        /// pass it on as it stands.
        /// </summary>
        private DataCenter dataMain;
        #endregion

        #region "children UI controls"
        // program children
        private ucCount uiCount;
        /// <summary>
        /// Each editor below is a single instance created in InitControls. A WinForms control has
        /// one parent, so mounting an editor in one panel detaches it from any panel that held it
        /// before.
        /// </summary>
        private ucText uiText;
        private ucFont uiFont;
        private ucEffect uiEffect;
        private ucTimer uiTimer;
        private ucDclock uiDclock;
        private ucClock uiClock;
        private ucOffice uiOffice;
        private ucPublish uiPublish;
        private ucSensor uiSensor;
        private ucVideo uiVideo;
        private ucWeather uiWeather;
        private ucAdjustTime uiAdjust;
        private ucSubtitle uiSubt;
        private ucFile uiFile;
        private elvelia.UiForm.uiWeb uiWeb;

        // match window creator children
        private ucCreateWindow uiCreateWindow;

        // matter creator children
        private ucCreateMatter uiCreateMatter;

        // complex window creator children
        private ucComplexMatter uiCompMatter;

        /// <summary>
        /// Public, unlike its siblings, so it can be reached from outside this control.
        /// </summary>
        public ucSubtitles uiSubtitles;

        // mixed children
        private static ucScene uiScene;
        /// <summary>
        /// Static, so every UCProperty instance shares these two editors and the newest instance's
        /// InitControls replaces them. GetSceneUI and GetWindowUI return whatever was last stored.
        /// </summary>
        private static ucWindow uiWindow;
        #endregion

        /// <summary>
        /// Container that owns timerLang and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The seven slots. Each starts at height 0, and AddControls sets a height per editor so
        /// empty slots take no vertical space in the stack.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel panel7;
        /// <summary>
        /// One-shot timer: RefreshUILang enables it and timer_Tick disables it on its first tick.
        /// </summary>
        private System.Windows.Forms.Timer timerLang;

        /// <summary>
        /// Returns the shared static scene editor. It is null before any UCProperty has been
        /// constructed.
        /// </summary>
        public static ucScene GetSceneUI()
        {
            return uiScene;
        }
        /// <summary>
        /// Returns the shared static window editor. Like the scene editor, it is null before the
        /// first construction.
        /// </summary>
        public static ucWindow GetWindowUI()
        {
            return uiWindow;
        }

        // constructor
        public UCProperty()
        {
            // Panels and the timer must exist before InitControls and any later AddControls call
            // touches them.
            InitializeComponent();
            LoadIcon();
            // Creates the editors but parents none of them. They appear only when AddControls
            // mounts them.
            InitControls();
        }

        void LoadIcon()
        {
        }

        /// <summary>
        /// Stores the data source and queues mode 0, so the children's SetData calls run on the
        /// next timer tick rather than here.
        /// </summary>
        public void SetData(DataCenter dc)
        {
            dataMain = dc;
            RefreshUILang(0);
        }

        /// <summary>
        /// Hands the shared DataCenter to each editor. It runs from timer_Tick in mode 0 and needs
        /// InitControls to have created the children first. uiCreateMatter's SetData takes no
        /// argument.
        /// </summary>
        void SetSonData()
        {
            uiScene.SetData(dataMain);
            uiWindow.SetData(dataMain);
            uiCount.SetData(dataMain);
            uiText.SetData(dataMain);
            uiFont.SetData(dataMain);
            uiEffect.SetData(dataMain);
            uiTimer.SetData(dataMain);
            uiDclock.SetData(dataMain);
            uiClock.SetData(dataMain);
            uiOffice.SetData(dataMain);
            uiPublish.SetData(dataMain);
            uiSensor.SetData(dataMain);
            uiVideo.SetData(dataMain);
            uiWeather.SetData(dataMain);
            uiSubt.SetData(dataMain);
            uiAdjust.SetData(dataMain);
            uiSubtitles.SetData(dataMain);

            uiCreateWindow.SetData(dataMain);
            uiCompMatter.SetData(dataMain);
            uiCreateMatter.SetData();
            uiFile.SetData(dataMain);
        }

        /// <summary>
        /// Asks the editors to redraw their faces. It runs from timer_Tick when RefreshUILang was
        /// given mode 1.
        /// </summary>
        void RefreshFace()
        {
            uiCount.RefreshFace();
            uiText.RefreshFace();
            uiFont.RefreshFace();
            uiEffect.RefreshFace();
            uiTimer.RefreshFace();
            uiDclock.RefreshFace();
            uiClock.RefreshFace();
            uiOffice.RefreshFace();
            uiPublish.RefreshFace();
            uiSensor.RefreshFace();
            uiVideo.RefreshFace();
            uiWeather.RefreshFace();
            uiCreateWindow.RefreshFace();
            uiCreateMatter.RefreshFace();
            uiCompMatter.RefreshFace();
            uiFile.RefreshFace();
            uiWindow.RefreshFace();
            uiScene.RefreshFace();
            uiAdjust.RefreshFace();
            uiSubtitles.RefreshFace();
            uiSubt.RefreshFace();
        }

        /// <summary>
        /// Every editor is docked Fill, so its real height is the height AddControls gives the
        /// hosting panel. The Size values here only hold until it is mounted.
        /// </summary>
        void InitControls()
        {
            uiWindow = new ucWindow();
            uiWindow.Dock = System.Windows.Forms.DockStyle.Fill;
            uiWindow.Location = new System.Drawing.Point(0, 0);
            uiWindow.Name = "uiWindow";
            uiWindow.Size = new System.Drawing.Size(300, 137);
            uiWindow.TabIndex = 0;
            uiWindow.TabStop = false;

            uiScene = new ucScene();
            uiScene.Dock = System.Windows.Forms.DockStyle.Fill;
            uiScene.Location = new System.Drawing.Point(0, 0);
            uiScene.Name = "uiScene";
            uiScene.Size = new System.Drawing.Size(300, 81);
            uiScene.TabIndex = 0;
            uiScene.TabStop = false;

            uiCount = new ucCount();
            uiCount.Dock = System.Windows.Forms.DockStyle.Fill;
            uiCount.Location = new System.Drawing.Point(0, 0);
            uiCount.Name = "uiCount";
            uiCount.Size = new System.Drawing.Size(305, 141);
            uiCount.TabIndex = 0;
            uiCount.TabStop = false;

            uiText = new ucText();
            uiText.Dock = System.Windows.Forms.DockStyle.Fill;
            uiText.Location = new System.Drawing.Point(0, 0);
            uiText.Name = "uiText";
            uiText.Size = new System.Drawing.Size(305, 141);
            uiText.TabIndex = 0;
            uiText.TabStop = false;

            uiFont = new ucFont();
            uiFont.Dock = System.Windows.Forms.DockStyle.Fill;
            uiFont.Location = new System.Drawing.Point(0, 0);
            uiFont.Name = "uiFont";
            uiFont.Size = new System.Drawing.Size(305, 141);
            uiFont.TabIndex = 0;
            uiFont.TabStop = false;

            uiEffect = new ucEffect();
            uiEffect.Dock = System.Windows.Forms.DockStyle.Fill;
            uiEffect.Location = new System.Drawing.Point(0, 0);
            uiEffect.Name = "uiEffect";
            uiEffect.Size = new System.Drawing.Size(305, 141);
            uiEffect.TabIndex = 0;
            uiEffect.TabStop = false;

            uiTimer = new ucTimer();
            uiTimer.Dock = System.Windows.Forms.DockStyle.Fill;
            uiTimer.Location = new System.Drawing.Point(0, 0);
            uiTimer.Name = "uiTimer";
            uiTimer.Size = new System.Drawing.Size(305, 141);
            uiTimer.TabIndex = 0;
            uiTimer.TabStop = false;

            uiDclock = new ucDclock();
            uiDclock.Dock = System.Windows.Forms.DockStyle.Fill;
            uiDclock.Location = new System.Drawing.Point(0, 0);
            uiDclock.Name = "uiDclock";
            uiDclock.Size = new System.Drawing.Size(305, 141);
            uiDclock.TabIndex = 0;
            uiDclock.TabStop = false;

            uiClock = new ucClock();
            uiClock.Dock = System.Windows.Forms.DockStyle.Fill;
            uiClock.Location = new System.Drawing.Point(0, 0);
            uiClock.Name = "uiClock";
            uiClock.Size = new System.Drawing.Size(305, 141);
            uiClock.TabIndex = 0;
            uiClock.TabStop = false;

            uiOffice = new ucOffice();
            uiOffice.Dock = System.Windows.Forms.DockStyle.Fill;
            uiOffice.Location = new System.Drawing.Point(0, 0);
            uiOffice.Name = "uiOffice";
            uiOffice.Size = new System.Drawing.Size(305, 141);
            uiOffice.TabIndex = 0;
            uiOffice.TabStop = false;

            uiPublish = new ucPublish();
            uiPublish.Dock = System.Windows.Forms.DockStyle.Fill;
            uiPublish.Location = new System.Drawing.Point(0, 0);
            uiPublish.Name = "uiPublish";
            uiPublish.Size = new System.Drawing.Size(305, 141);
            uiPublish.TabIndex = 0;
            uiPublish.TabStop = false;

            uiSensor = new ucSensor();
            uiSensor.Dock = System.Windows.Forms.DockStyle.Fill;
            uiSensor.Location = new System.Drawing.Point(0, 0);
            uiSensor.Name = "uiSensor";
            uiSensor.Size = new System.Drawing.Size(305, 141);
            uiSensor.TabIndex = 0;
            uiSensor.TabStop = false;

            uiVideo = new ucVideo();
            uiVideo.Dock = System.Windows.Forms.DockStyle.Fill;
            uiVideo.Location = new System.Drawing.Point(0, 0);
            uiVideo.Name = "uiVideo";
            uiVideo.Size = new System.Drawing.Size(305, 141);
            uiVideo.TabIndex = 0;
            uiVideo.TabStop = false;

            uiWeather = new ucWeather();
            uiWeather.Dock = System.Windows.Forms.DockStyle.Fill;
            uiWeather.Location = new System.Drawing.Point(0, 0);
            uiWeather.Name = "uiWeather";
            uiWeather.Size = new System.Drawing.Size(305, 141);
            uiWeather.TabIndex = 0;
            uiWeather.TabStop = false;

            uiAdjust = new ucAdjustTime();
            uiAdjust.Dock = System.Windows.Forms.DockStyle.Fill;
            uiAdjust.Location = new System.Drawing.Point(0, 0);
            uiAdjust.Name = "uiAdjust";
            uiAdjust.Size = new System.Drawing.Size(305, 141);
            uiAdjust.TabIndex = 0;
            uiAdjust.TabStop = false;

            uiSubt = new ucSubtitle();
            uiSubt.Dock = System.Windows.Forms.DockStyle.Fill;
            uiSubt.Location = new System.Drawing.Point(0, 0);
            uiSubt.Name = "uiSubt";
            uiSubt.Size = new System.Drawing.Size(305, 141);
            uiSubt.TabIndex = 0;
            uiSubt.TabStop = false;

            uiSubtitles = new ucSubtitles();
            uiSubtitles.Dock = System.Windows.Forms.DockStyle.Fill;
            uiSubtitles.Location = new System.Drawing.Point(0, 0);
            uiSubtitles.Name = "uiSubt";
            uiSubtitles.Size = new System.Drawing.Size(305, 141);
            uiSubtitles.TabIndex = 0;
            uiSubtitles.TabStop = false;

            uiCreateWindow = new ucCreateWindow();
            uiCreateWindow.Dock = System.Windows.Forms.DockStyle.Fill;
            uiCreateWindow.Location = new System.Drawing.Point(0, 0);
            uiCreateWindow.Name = "uiCraeteWindow";
            uiCreateWindow.Size = new System.Drawing.Size(305, 141);
            uiCreateWindow.TabIndex = 0;
            uiCreateWindow.TabStop = false;

            uiCreateMatter = new ucCreateMatter();
            uiCreateMatter.Dock = System.Windows.Forms.DockStyle.Fill;
            uiCreateMatter.Location = new System.Drawing.Point(0, 0);
            uiCreateMatter.Name = "uiCraeteMatter";
            uiCreateMatter.Size = new System.Drawing.Size(305, 141);
            uiCreateMatter.TabIndex = 0;
            uiCreateMatter.TabStop = false;

            uiCompMatter = new ucComplexMatter();
            uiCompMatter.Dock = System.Windows.Forms.DockStyle.Fill;
            uiCompMatter.Location = new System.Drawing.Point(0, 0);
            uiCompMatter.Name = "uiCompMatter";
            uiCompMatter.Size = new System.Drawing.Size(305, 141);
            uiCompMatter.TabIndex = 0;
            uiCompMatter.TabStop = false;

            uiFile = new ucFile();
            uiFile.Dock = System.Windows.Forms.DockStyle.Fill;
            uiFile.Location = new System.Drawing.Point(0, 0);
            uiFile.Name = "uiFile";
            uiFile.Size = new System.Drawing.Size(305, 141);
            uiFile.TabIndex = 0;
            uiFile.TabStop = false;

            this.uiWeb = new elvelia.UiForm.uiWeb();
            this.uiWeb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiWeb.Location = new System.Drawing.Point(0, 0);
            this.uiWeb.Name = "uiWeb";
            this.uiWeb.Size = new System.Drawing.Size(305, 141);
            this.uiWeb.TabIndex = 0;
            this.uiWeb.TabStop = false;
        }

        /// <summary>
        /// Records the mode for timer_Tick and starts the timer. Calling it twice before a tick
        /// keeps only the last mode, and the work runs once.
        /// </summary>
        public void RefreshUILang(byte bmode)
        {
            bModeLang = bmode;
            timerLang.Enabled = true;
        }

        /// <summary>
        /// Collapses all seven panels, leaving the property area empty.
        /// </summary>
        public void SetProgramUI()
        {
            AddControls(0, panel1);
            AddControls(0, panel2);
            AddControls(0, panel3);
            AddControls(0, panel4);
            AddControls(0, panel5);
            AddControls(0, panel6);
            AddControls(0, panel7);
        }

        /// <summary>
        /// Enables the control, gives the scene to the scene editor and sets the window editor to
        /// mode 3. Panels 2 to 7 are always cleared, while panel1 is cleared only when no scene is
        /// given.
        /// </summary>
        public void SetSceneUI(XmlElement xescene)
        {
            this.Enabled = true;
            uiScene.SetSceneUI(xescene);
            SetWindowSize(3);
            // With a scene present, panel1 keeps whatever it already holds.
            if (xescene == null)
            {
                AddControls(0, panel1);
            }

            AddControls(0, panel2);
            AddControls(0, panel3);
            AddControls(0, panel4);
            AddControls(0, panel5);
            AddControls(0, panel6);
            AddControls(0, panel7);
        }

        /// <summary>
        /// Forwards the mode byte to the shared window editor's SetSceneUI. Callers here pass 3
        /// from SetSceneUI and 4 from SetSceneSize.
        /// </summary>
        public void SetWindowSize(byte bmode)
        {
            uiWindow.SetSceneUI(bmode);
        }
        /// <summary>
        /// set data of the specified scene
        /// </summary>
        /// <param name="xescene">the specified scene's xmltag</param>
        public void SetSceneData(XmlElement xescene)
        {
            // A null scene leaves every panel and editor untouched.
            if (xescene == null)
            {
                return;
            }

            // Order matters little here: the lower panels are emptied, then panel1 gets the scene
            // editor (code 14, 146 px) and panel2 the window creator (code 17, 265 px), and each
            // editor is mounted before it receives the scene.
            AddControls(0, panel3);
            AddControls(0, panel4);
            AddControls(0, panel5);
            AddControls(0, panel6);
            AddControls(0, panel7);

            AddControls(14, panel1);
            uiScene.SetSceneData(xescene);
            AddControls(17, panel2);
            uiCreateWindow.SetSceneData(xescene);
        }

        /// <summary>
        /// Updates the scene and window editors for the given window. When the window is null,
        /// panel1 is collapsed while panels 2 to 7 keep their content.
        /// </summary>
        public void SetWindowUI(XmlElement xewindow)
        {
            uiScene.SetWindowUI();
            uiWindow.SetWindowUI(xewindow);
            if (xewindow == null)
            {
                AddControls(0, panel1);
            }
        }

        /// <summary>
        /// set data of the specified window
        /// </summary>
        public void SetWindowData(XmlElement xewindow)
        {
            // A null window leaves the layout as it was.
            if (xewindow == null)
            {
                return;
            }
            // Panel1 always shows the window editor (code 15, 140 px) for a non-null window.
            AddControls(15, panel1);
            uiWindow.SetWindowData(xewindow);

            // GetAttribute returns an empty string when the attribute is missing, and that empty
            // value falls to the default branch.
            string sdesign = xewindow.GetAttribute("_designer");
            switch (sdesign)
            {
                #region "complex"
                // Complex windows use panel2 for the complex matter editor (code 21, 234 px) and
                // clear panels 3 to 7.
                case "complex":
                    AddControls(0, panel3);
                    AddControls(0, panel4);
                    AddControls(0, panel5);
                    AddControls(0, panel6);
                    AddControls(0, panel7);
                    AddControls(21, panel2);
                    uiCompMatter.SetComplexWindowData(xewindow);
                    break;
                #endregion
                #region "program"
                // These five designers share the matter creator in panel2 (code 18, 98 px).
                case "files":
                case "rtexts":
                case "texts":
                case "tables":
                case "webs":
                    AddControls(0, panel3);
                    AddControls(0, panel4);
                    AddControls(0, panel5);
                    AddControls(0, panel6);
                    AddControls(0, panel7);
                    AddControls(18, panel2);
                    uiCreateMatter.SetWindowData(xewindow);
                    break;
                #endregion

                // Any other designer leaves only the window editor in panel1 and collapses panels
                // 2 to 7.
                default: AddControls(0, panel2);
                    AddControls(0, panel3);
                    AddControls(0, panel4);
                    AddControls(0, panel5);
                    AddControls(0, panel6);
                    AddControls(0, panel7); break;
            }

        }

        public void SetMatterUI()
        {
        }

        /// <summary>
        /// set data of the specified matter
        /// </summary>
        /// <param name="xematter">the specified matter's xmltag</param>
        public void SetMatterData(XmlElement xematter)
        {
            // A null matter changes nothing.
            if (xematter == null)
            {
                return;
            }

            // True when the currently selected window is one of the multi-matter designers. It
            // decides whether the count editor appears for the single-matter kinds below.
            bool bmulti = false;
            string sdesign = xematter.GetAttribute("_designer");
            // The window comes from DataCenter's static accessor, not from the matter, and panel1
            // shows the window editor for it before the matter-specific panels are set.
            XmlElement xewindow = DataCenter.GetXmlWindow();
            AddControls(15, panel1);
            uiWindow.SetWindowData(xewindow);
            // With no current window, bmulti stays false and the count panel is hidden for the
            // kinds that test it.
            if (xewindow != null)
            {
                string sdesigner = xewindow.GetAttribute("_designer");
                switch (sdesigner)
                {
                    case "complex":
                    case "files":
                    case "texts":
                    case "rtexts":
                    case "tables":
                    case "webs":
                        bmulti = true;
                        break;
                    default:
                        break;
                }
            }

            // Each case fills panels 2 to 7 top to bottom and hands the matter to each editor it
            // mounts. Example: for "clock" inside a "texts" window, panel2 gets count (30 px),
            // panel3 clock (242 px), panel4 adjust-time (26 px), and panels 5 to 7 go to 0.
            switch (sdesign)
            {
                #region subtitle
                // Subtitle matters use the subtitles editor (200 px) and the subtitle editor (60
                // px) below it.
                case "subtitle":
                    if (bmulti)
                    {
                        AddControls(1, panel2);
                        uiCount.SetMatterData(xematter);
                    }
                    else
                    {
                        AddControls(0, panel2);
                    }
                    // Panel3 is filled after panel2 is settled, whether panel2 was mounted or
                    // cleared.
                    AddControls(22, panel3);
                    uiSubtitles.SetMatterData(xematter);

                    AddControls(5, panel4);
                    uiSubt.SetMatterData(xematter);

                    AddControls(0, panel5);
                    AddControls(0, panel6);
                    AddControls(0, panel7);
                    break;
                #endregion

                #region static font text
                // Static text shares the subtitles editor with the subtitle case but adds the
                // effect editor in panel5, leaving panel4 empty.
                case "static":
                    if (bmulti)
                    {
                        AddControls(1, panel2);
                        uiCount.SetMatterData(xematter);
                    }
                    else
                    {
                        AddControls(0, panel2);
                    }
                    AddControls(22, panel3);
                    uiSubtitles.SetMatterData(xematter);

                    AddControls(0, panel4);
                    AddControls(3, panel5);
                    uiEffect.SetMatterData(xematter);
                  
                    AddControls(0, panel6);
                    AddControls(0, panel7);
                    break;
                #endregion

                #region sensor
                // Sensor matters show the font editor (92 px) and the sensor editor (145 px).
                case "sensor":
                    if (bmulti)
                    {
                        AddControls(1, panel2);
                        uiCount.SetMatterData(xematter);
                    }
                    else
                    {
                        AddControls(0, panel2);
                    }
                    AddControls(4, panel3);
                    uiFont.SetMatterData(xematter);

                    AddControls(7, panel4);
                    uiSensor.SetMatterData(xematter);

                    AddControls(0, panel5);
                    AddControls(0, panel6);
                    AddControls(0, panel7);
                    break;
                #endregion

                #region clock
                // Clock matters show the clock editor and the time adjuster, with no font editor.
                case "clock":
                    if (bmulti)
                    {
                        AddControls(1, panel2);
                        uiCount.SetMatterData(xematter);
                    }
                    else
                    {
                        AddControls(0, panel2);
                    }
                    AddControls(8, panel3);
                    uiClock.SetMatterData(xematter);

                    AddControls(12, panel4);
                    uiAdjust.SetMatterData(xematter);

                    AddControls(0, panel5);
                    AddControls(0, panel6);
                    AddControls(0, panel7);
                    break;
                #endregion

                #region dclock
                // Digital clocks add the font editor above the dclock editor (180 px), pushing the
                // adjuster to panel5.
                case "dclock":
                    if (bmulti)
                    {
                        AddControls(1, panel2);
                        uiCount.SetMatterData(xematter);
                    }
                    else
                    {
                        AddControls(0, panel2);
                    }
                    AddControls(4, panel3);
                    uiFont.SetMatterData(xematter);

                    AddControls(13, panel4);
                    uiDclock.SetMatterData(xematter);

                    AddControls(12, panel5);
                    uiAdjust.SetMatterData(xematter);

                    AddControls(0, panel6);
                    AddControls(0, panel7);
                    break;
                #endregion

                #region timer
                // Same layout as dclock but with the timer editor (120 px) in panel4.
                case "timer":
                    if (bmulti)
                    {
                        AddControls(1, panel2);
                        uiCount.SetMatterData(xematter);
                    }
                    else
                    {
                        AddControls(0, panel2);
                    }
                    AddControls(4, panel3);
                    uiFont.SetMatterData(xematter);

                    AddControls(11, panel4);
                    uiTimer.SetMatterData(xematter);

                    AddControls(12, panel5);
                    uiAdjust.SetMatterData(xematter);

                    AddControls(0, panel6);
                    AddControls(0, panel7);
                    break;
                #endregion

                #region avcap
                // Capture matters need only the video editor (155 px) after the optional count
                // panel.
                case "avcap":
                    if (bmulti)
                    {
                        AddControls(1, panel2);
                        uiCount.SetMatterData(xematter);
                    }
                    else
                    {
                        AddControls(0, panel2);
                    }
                    AddControls(9, panel3);
                    uiVideo.SetMatterData(xematter);

                    AddControls(0, panel4);
                    AddControls(0, panel5);
                    AddControls(0, panel6);
                    AddControls(0, panel7);
                    break;
                #endregion

                #region weather
                // Weather matters show the font editor over the weather editor (210 px).
                case "weather":
                    if (bmulti)
                    {
                        AddControls(1, panel2);
                        uiCount.SetMatterData(xematter);
                    }
                    else
                    {
                        AddControls(0, panel2);
                    }
                    AddControls(4, panel3);
                    uiFont.SetMatterData(xematter);

                    AddControls(10, panel4);
                    uiWeather.SetMatterData(xematter);

                    AddControls(0, panel5);
                    AddControls(0, panel6);
                    AddControls(0, panel7);
                    break;
                #endregion

                #region text
                // From here on the count editor is shown whatever bmulti is, followed by the file
                // editor (60 px).
                case "text":
                    AddControls(1, panel2);
                    uiCount.SetMatterData(xematter);

                    AddControls(20, panel3);
                    uiFile.SetMatterData(xematter);

                    AddControls(4, panel4);
                    uiFont.SetMatterData(xematter);

                    AddControls(3, panel5);
                    uiEffect.SetMatterData(xematter);

                    AddControls(0, panel6);
                    AddControls(0, panel7);
                    break;
                #endregion

                #region media
                // Media matters show count, file and effect editors, and the publish editor
                // appears in panel5 only for some player values.
                case "media":
                    AddControls(1, panel2);
                    uiCount.SetMatterData(xematter);

                    AddControls(20, panel3);
                    uiFile.SetMatterData(xematter);

                    AddControls(3, panel4);
                    uiEffect.SetMatterData(xematter);

                    // Falls back to the "decoder" attribute when "player" is missing or empty.
                    string sPlayer = xematter.GetAttribute("player");
                    if (sPlayer.Length < 1)
                    {
                        sPlayer = xematter.GetAttribute("decoder");
                    }
                    // Only when the player value equals this exact string is panel5 collapsed; any
                    // other value, including an empty one, shows the publish editor (138 px).
                    if (sPlayer != "0x00464947")
                    {
                        AddControls(19, panel5);//19
                        uiPublish.SetMatterData(xematter);
                    }
                    else
                    {
                        AddControls(0, panel5);
                    }
                    AddControls(0, panel6);
                    AddControls(0, panel7);
                    break;
                #endregion

                #region rtext picture table
                // These three kinds share one layout: count, file and effect editors.
                case "rtext":
                case "picture":
                case "table":

                    AddControls(1, panel2);
                    uiCount.SetMatterData(xematter);

                    AddControls(20, panel3);
                    uiFile.SetMatterData(xematter);

                    AddControls(3, panel4);
                    uiEffect.SetMatterData(xematter);

                    AddControls(0, panel5);
                    AddControls(0, panel6);
                    AddControls(0, panel7);
                    break;
                #endregion

                #region office ms
                // Office documents put the office editor (code 16, 57 px) in panel4 and the effect
                // editor (code 3, 130 px) in panel5. The matter is passed to both.
                case "msword":
                case "mspowerpoint":
                case "msexcel":
                    AddControls(1, panel2);
                    uiCount.SetMatterData(xematter);

                    AddControls(20, panel3);
                    uiFile.SetMatterData(xematter);

                    AddControls(16, panel4);
                    uiEffect.SetMatterData(xematter);

                    AddControls(3, panel5);
                    uiOffice.SetMatterData(xematter);

                    AddControls(0, panel6);
                    AddControls(0, panel7);
                    break;
                #endregion

                #region web html htm
                // Web matters show count and the web editor (code 23, 53 px) only.
                case "web":
                    AddControls(1, panel2);
                    uiCount.SetMatterData(xematter);

                    AddControls(23, panel3);
                    uiWeb.SetMatterData(xematter);

                    AddControls(0, panel4);
                    AddControls(0, panel5);
                    AddControls(0, panel6);
                    AddControls(0, panel7);
                    break;
                #endregion

                // An unrecognised designer leaves panels 2 to 7 as the previous selection left
                // them, while panel1 has already been reset to the window editor.
                default:
                    break;
            }
        }

        /// <summary>
        /// Passes a selected matter and mode byte to the DataCenter, ignoring null selections. It
        /// needs SetData to have stored dataMain.
        /// </summary>
        void uiSelect_lvSelect(XmlElement xematter, byte bmode)
        {
            if (xematter == null)
            {
                return;
            }
            dataMain.SetMatterData(xematter, bmode);
        }

        /// <summary>
        /// Mode read by timer_Tick: 0 pushes data to the children, 1 refreshes their faces, and any
        /// other value does nothing.
        /// </summary>
        byte bModeLang;
        /// <summary>
        /// Disabling the timer first makes the handler run once per RefreshUILang call.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            timerLang.Enabled = false;
            switch (bModeLang)
            {
                case 0: LoadIcon(); SetSonData(); break;
                case 1: RefreshFace(); break;
                default: break;
            }
        }

        /// <summary>
        /// Maps a code to an editor and a fixed pixel height, then mounts that editor in the panel.
        /// Code 0 empties the panel and sets its height to 0. Example: AddControls(4, panel3) sets
        /// panel3 to 92 px and makes uiFont its only child.
        /// </summary>
        void AddControls(byte bx, Panel pan)
        {
            int iheight = 0;
            Control ctrl = null;

            switch (bx)
            {
                // Clearing only detaches the editor from the panel; the editor object stays in its
                // field for later reuse.
                case 0:
                    if (pan.HasChildren)
                    {
                        pan.Controls.Clear();
                    }
                    pan.Height = 0;
                    return;
                case 1:
                    iheight = 30;
                    ctrl = uiCount;
                    break;
                case 3:
                    iheight = 130;
                    ctrl = uiEffect;
                    break;
                case 4:
                    iheight = 92;
                    ctrl = uiFont;
                    break;
                case 5:
                    iheight = 60;
                    ctrl = uiSubt;
                    break;
                case 6:
                    iheight = 105;
                    ctrl = uiText;
                    break;
                case 7:
                    iheight = 145;
                    ctrl = uiSensor;
                    break;
                case 8:
                    iheight = 242;
                    ctrl = uiClock;
                    break;
                case 9:
                    iheight = 155;
                    ctrl = uiVideo;
                    break;
                case 10:
                    iheight = 210;
                    ctrl = uiWeather;
                    break;
                case 11:
                    iheight = 120;
                    ctrl = uiTimer;
                    break;
                case 12:
                    iheight = 26;
                    ctrl = uiAdjust;
                    break;
                case 13:
                    iheight = 180;
                    ctrl = uiDclock;
                    break;

                case 14:
                    iheight = 146;
                    ctrl = uiScene;
                    break;
                case 15:
                    iheight = 140;
                    ctrl = uiWindow;
                    break;

                case 16:
                    iheight = 57;
                    ctrl = uiOffice;
                    break;

                case 17:
                    iheight = 265;
                    ctrl = uiCreateWindow;
                    break;

                case 18:
                    iheight = 98;
                    ctrl = uiCreateMatter;
                    break;

                case 19:
                    iheight = 138;
                    ctrl = uiPublish;
                    break;

                case 20:
                    iheight = 60;
                    ctrl = uiFile;
                    break;

                case 21:
                    iheight = 234;
                    ctrl = uiCompMatter;
                    break;
                case 22:
                    iheight = 200;
                    ctrl = uiSubtitles;
                    break;
                case 23:
                    iheight = 53;
                    ctrl = uiWeb;
                    break;
                default: break;
            }

            // The height is applied before the early return below, so re-mounting the same editor
            // still resizes the panel.
            pan.Height = iheight;
            if (!ctrl.Visible)
            {
                ctrl.Visible = true;
            }

            // A panel holds at most one editor, always at index 0.
            if (pan.HasChildren)
            {
                // The editor is already here, so nothing needs to be reparented.
                if (pan.Controls[0] == ctrl)
                {
                    return;
                }
                // Drops the old editor before adding the new one, keeping the single-child rule.
                pan.Controls.RemoveAt(0);
            }
            pan.Controls.Add(ctrl);

        }

        /// <summary>
        /// Passes a font size limit to the font editor.
        /// </summary>
        public void SetFontMaxSize(int ih)
        {
            uiFont.SetFontMaxSize(ih);
        }

        /// <summary>
        /// Passes a subtitle font size to the font editor.
        /// </summary>
        public void SetSubtitleSize(int ih)
        {
            uiFont.SetSubtitleFontSize(ih);
        }

        /// <summary>
        /// Derives the clock's second-hand size from half the shorter side minus 10, with a floor
        /// of 0.
        /// </summary>
        public void SetClockSecondSize(Size size)
        {
            int ih = 0;
            if (size.Width >= size.Height)
            {
                ih = size.Height;
            }
            else
            {
                ih = size.Width;
            }
            // Integer arithmetic: for 200x120 the shorter side 120 gives 120/2-10 = 50, and for
            // 15x30 the shorter side 15 gives 7-10 = -3, which becomes 0.
            ih = ih / 2 - 10;
            if (ih < 1)
            {
                ih = 0;
            }
            uiClock.SetSecondSize(ih);
        }

        /// <summary>
        /// Hands a background index to the file editor.
        /// </summary>
        public void SetMatterBackColDis(int index)
        {
            uiFile.SetBackIndex(index);
        }

        /// <summary>
        /// Asks the office editor to reset its colour replacement.
        /// </summary>
        public void ResetOfficeCol()
        {
            uiOffice.ResetColReplace();
        }

        /// <summary>
        /// Forwards the mute flag to the publish editor.
        /// </summary>
        public void SetMute(bool bmute)
        {
            uiPublish.SetMute(bmute);
        }

        /// <summary>
        /// Updates the scene size, then sets the window editor to mode 4. SetSceneSizeOnly skips
        /// that second step.
        /// </summary>
        public void SetSceneSize()
        {
            uiScene.SetSceneSize();
            uiWindow.SetSceneUI(4);
        }
        public void SetSceneSizeOnly()
        {
            uiScene.SetSceneSize();
        }

        /// <summary>
        /// Forwards to the shared scene editor.
        /// </summary>
        public void SetScreenEnable()
        {
            uiScene.SetScreenEnable();
        }

        /// <summary>
        /// Returns the font names that the font editor provides.
        /// </summary>
        public string[] GetFontsName()
        {
            return uiFont.GetFontsName();
        }

        /// <summary>
        /// Forwards the mode and colour to the text editor, which this control itself never mounts
        /// in a panel.
        /// </summary>
        public void SetTextBoxColor(int mode, Color col)
        {
            uiText.SetTextBoxColor(mode, col);
        }

        /// <summary>
        /// Opens the file editor's RTF editing.
        /// </summary>
        public void ShowRtfEdit()
        {
            uiFile.RtfEdit();
        }

        /// <summary>
        /// Forwards the multi-subtitle flag to the text editor.
        /// </summary>
        public void MultSubtitle(bool mult)
        {
            uiText.MultSubtitle(mult);
        }

        public void SubsAsSub(XmlElement xematter)
        {

        }

        /// <summary>
        /// Calls the subtitles editor's GetRtfBmp with -1.
        /// </summary>
        public void refreshStaticPic()
        {
            uiSubtitles.GetRtfBmp(-1);
        }

        /// <summary>
        /// Renames through the shared scene editor.
        /// </summary>
        internal void setSceneName(string newName)
        {
            uiScene.setFileName(newName);
        }

        /// <summary>
        /// Renames through the shared window editor.
        /// </summary>
        internal void setWindowName(string newName)
        {
            uiWindow.setFileName(newName);
        }

        /// <summary>
        /// Disposing the container disposes timerLang. Editors that are not currently parented in a
        /// panel are not reached through this control's Controls collection.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Panels are added from panel7 down to panel1, so with top docking panel1 sits at the top
        /// of the stack. Every panel starts at height 0, the timer ticks after 6 ms, and
        /// AutoScaleMode None keeps the fixed pixel heights used in AddControls unscaled.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.timerLang = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();

            this.panel1.BackColor = System.Drawing.Color.FromArgb(222, 244, 243);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(305, 0);
            this.panel1.TabIndex = 1;

            this.panel2.BackColor = System.Drawing.Color.FromArgb(222, 244, 243);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(305, 0);
            this.panel2.TabIndex = 2;

            this.panel3.BackColor = System.Drawing.Color.FromArgb(222, 244, 243);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(305, 0);
            this.panel3.TabIndex = 3;

            this.panel4.BackColor = System.Drawing.Color.FromArgb(222, 244, 243);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(305, 0);
            this.panel4.TabIndex = 4;

            this.panel5.BackColor = System.Drawing.Color.FromArgb(222, 244, 243);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(305, 0);
            this.panel5.TabIndex = 5;

            this.panel6.BackColor = System.Drawing.Color.FromArgb(222, 244, 243);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel6.Location = new System.Drawing.Point(0, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(305, 0);
            this.panel6.TabIndex = 6;

            this.panel7.BackColor = System.Drawing.Color.FromArgb(222, 244, 243);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel7.Location = new System.Drawing.Point(0, 0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(305, 0);
            this.panel7.TabIndex = 7;

            this.timerLang.Interval = 6;
            this.timerLang.Tick += new System.EventHandler(this.timer_Tick);

            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(222, 244, 243);
            this.Controls.Add(this.panel7);
            this.Controls.Add(this.panel6);
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Tahoma", 8F);
            this.Name = "UCProperty";
            this.Size = new System.Drawing.Size(305, 214);
            this.ResumeLayout(false);
        }
    }
}
