/*
 * Provides one screen's borderless editing and playback surface. While stopped, it paints the
 * current scene's windows as filled boxes and lets the user drag or resize the form and the
 * selected window (the uiDesg overlay), writing the bounds back into the XmlElement data that
 * DataCenter holds. While playing, it passes a window handle to PlayClass so the player draws into
 * panPlay or, in transparent mode, onto the form itself. bPlayState (0 stopped, 1 playing, 2
 * paused) gates the mouse handlers, the painting and the context menu layout. Edits pass through
 * uiDesg_mouseEvent, which updates lstRect and the XML and then saves; CreateDemoXmml builds a
 * one-window preview file that LoadXmmlFile loads. Player lifetime is tracked by bPlayerClose and
 * bPlayerClear, and work that must wait for the current UI event is posted through AsyncDoMethod
 * with BeginInvoke.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Xml;
using elvelia.SetupForm;
using elvelia.FunctionClass;
using elvelia.PopForm;
using elvelia.UiControl;

namespace elvelia.UIForm
{
    public class EditPlay : Form
    {
        /// <summary>
        /// Imported for EditPlay_Shown, which reads the window's style value and writes a modified
        /// value back with the same index.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        #region design
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Docked to fill the form, and disabled and hidden by default. PlayStart shows it and
        /// gives its handle to the player when bTrans is 0, so playback draws inside this panel
        /// instead of on the form.
        /// </summary>
        private Panel panPlay;
        private ContextMenuStrip menu;
        private ToolStripMenuItem tsmiStart;
        private ToolStripMenuItem tsmiPause;
        private ToolStripMenuItem tsmiStop;
        private ToolStripSeparator tss1;
        private ToolStripMenuItem tsmiTopMain;
        private ToolStripMenuItem tsmiTop;
        private ToolStripMenuItem tsmiHide;
        /// <summary>
        /// Overlay for the selected window. It raises userEvent with a mode byte that
        /// uiDesg_mouseEvent handles, and its Bounds are the source of every left/top/width/height
        /// value written into the window XML.
        /// </summary>
        private ucDesign uiDesg;
        private Label lblLED1;
        private Label lblLED4;
        private Label lblLED2;
        private ToolStripMenuItem tsmiScene;
        private ToolStripSeparator tss2;
        private ToolStripMenuItem tsmiWindow;
        private ToolStripSeparator tss3;
        private ToolStripMenuItem tsmiComplex;
        private ToolStripMenuItem tsmiFiles;
        private ToolStripMenuItem tsmiRtfs;
        private ToolStripMenuItem tsmiTables;
        private ToolStripMenuItem tsmiWebs;
        private ToolStripSeparator tss4;
        private ToolStripMenuItem tsmiSubtitle;
        private ToolStripMenuItem tsmiStatic;
        private ToolStripMenuItem tsmiSensor;
        private ToolStripMenuItem tsmiTimer;
        private ToolStripMenuItem tsmiClock;
        private ToolStripMenuItem tsmiDclock;
        private ToolStripMenuItem tsmiWeather;
        private ToolStripMenuItem tsmiAvcap;
        private ToolStripMenuItem tsmiRemove;
        private ToolStripSeparator tss5;
        private ToolStripMenuItem tsmiCopy;
        private ToolStripMenuItem tsmiPaste;
        private Label lblLED3;
        /// <summary>
        /// Works as a one-shot deferral: RefreshLang enables it, and the first tick disables it and
        /// then runs RefreshFace.
        /// </summary>
        private System.Windows.Forms.Timer timerLang;
        private ToolStripMenuItem tsmiMainLocation;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Tag strings set here are read at runtime: tsmiWindow_Click passes an item's Tag to
        /// dataMain.CreateWindow as the window type, and tsmiCopyOrPaste_Click switches on "copy"
        /// and "paste". uiDesg is added to Controls first, which puts it at the front of the
        /// z-order, above panPlay and the four corner LED labels.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panPlay = new System.Windows.Forms.Panel();
            this.menu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiScene = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.tss2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiComplex = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRtfs = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiTables = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiWebs = new System.Windows.Forms.ToolStripMenuItem();
            this.tss4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiSubtitle = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiStatic = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSensor = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiTimer = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiClock = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDclock = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAvcap = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiWeather = new System.Windows.Forms.ToolStripMenuItem();
            this.tss3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiStart = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiPause = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiStop = new System.Windows.Forms.ToolStripMenuItem();
            this.tss1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiTopMain = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMainLocation = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiTop = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiHide = new System.Windows.Forms.ToolStripMenuItem();
            this.tss5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.lblLED1 = new System.Windows.Forms.Label();
            this.lblLED2 = new System.Windows.Forms.Label();
            this.lblLED4 = new System.Windows.Forms.Label();
            this.lblLED3 = new System.Windows.Forms.Label();
            this.timerLang = new System.Windows.Forms.Timer(this.components);
            this.uiDesg = new ucDesign();
            this.menu.SuspendLayout();
            this.SuspendLayout();
            // 
            // panPlay
            // 
            this.panPlay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panPlay.Enabled = false;
            this.panPlay.Location = new System.Drawing.Point(0, 0);
            this.panPlay.Margin = new System.Windows.Forms.Padding(0);
            this.panPlay.Name = "panPlay";
            this.panPlay.Size = new System.Drawing.Size(284, 262);
            this.panPlay.TabIndex = 0;
            this.panPlay.Visible = false;
            // 
            // menu
            // 
            this.menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiScene,
            this.tsmiRemove,
            this.tss2,
            this.tsmiWindow,
            this.tss3,
            this.tsmiStart,
            this.tsmiPause,
            this.tsmiStop,
            this.tss1,
            this.tsmiTopMain,
            this.tsmiMainLocation,
            this.tsmiTop,
            this.tsmiHide,
            this.tss5,
            this.tsmiCopy,
            this.tsmiPaste});
            this.menu.Name = "menu";
            this.menu.ShowImageMargin = false;
            this.menu.ShowItemToolTips = false;
            this.menu.Size = new System.Drawing.Size(155, 292);
            // 
            // tsmiScene
            // 
            this.tsmiScene.Name = "tsmiScene";
            this.tsmiScene.Size = new System.Drawing.Size(154, 22);
            this.tsmiScene.Tag = "scene";
            this.tsmiScene.Text = "new scene";
            this.tsmiScene.Click += new System.EventHandler(this.tsmiScene_Click);
            // 
            // tsmiRemove
            // 
            this.tsmiRemove.Name = "tsmiRemove";
            this.tsmiRemove.Size = new System.Drawing.Size(154, 22);
            this.tsmiRemove.Tag = "remove";
            this.tsmiRemove.Text = "remove";
            this.tsmiRemove.Click += new System.EventHandler(this.tsmiRemove_Click);
            // 
            // tss2
            // 
            this.tss2.Name = "tss2";
            this.tss2.Size = new System.Drawing.Size(151, 6);
            // 
            // tsmiWindow
            // 
            this.tsmiWindow.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiComplex,
            this.tsmiFiles,
            this.tsmiRtfs,
            this.tsmiTables,
            this.tsmiWebs,
            this.tss4,
            this.tsmiSubtitle,
            this.tsmiStatic,
            this.tsmiSensor,
            this.tsmiTimer,
            this.tsmiClock,
            this.tsmiDclock,
            this.tsmiAvcap,
            this.tsmiWeather});
            this.tsmiWindow.Name = "tsmiWindow";
            this.tsmiWindow.Size = new System.Drawing.Size(154, 22);
            this.tsmiWindow.Text = "create window";
            // 
            // tsmiComplex
            // 
            this.tsmiComplex.Name = "tsmiComplex";
            this.tsmiComplex.Size = new System.Drawing.Size(125, 22);
            this.tsmiComplex.Tag = "complex";
            this.tsmiComplex.Text = "complex";
            this.tsmiComplex.Click += new System.EventHandler(this.tsmiWindow_Click);
            // 
            // tsmiFiles
            // 
            this.tsmiFiles.Name = "tsmiFiles";
            this.tsmiFiles.Size = new System.Drawing.Size(125, 22);
            this.tsmiFiles.Tag = "files";
            this.tsmiFiles.Text = "files";
            this.tsmiFiles.Click += new System.EventHandler(this.tsmiWindow_Click);
            // 
            // tsmiRtfs
            // 
            this.tsmiRtfs.Name = "tsmiRtfs";
            this.tsmiRtfs.Size = new System.Drawing.Size(125, 22);
            this.tsmiRtfs.Tag = "rtexts";
            this.tsmiRtfs.Text = "rtexts";
            this.tsmiRtfs.Click += new System.EventHandler(this.tsmiWindow_Click);
            // 
            // tsmiTables
            // 
            this.tsmiTables.Name = "tsmiTables";
            this.tsmiTables.Size = new System.Drawing.Size(125, 22);
            this.tsmiTables.Tag = "tables";
            this.tsmiTables.Text = "tables";
            this.tsmiTables.Click += new System.EventHandler(this.tsmiWindow_Click);
            // 
            // tsmiWebs
            // 
            this.tsmiWebs.Name = "tsmiWebs";
            this.tsmiWebs.Size = new System.Drawing.Size(125, 22);
            this.tsmiWebs.Tag = "webs";
            this.tsmiWebs.Text = "webs";
            this.tsmiWebs.Click += new System.EventHandler(this.tsmiWindow_Click);
            // 
            // tss4
            // 
            this.tss4.Name = "tss4";
            this.tss4.Size = new System.Drawing.Size(122, 6);
            // 
            // tsmiSubtitle
            // 
            this.tsmiSubtitle.Name = "tsmiSubtitle";
            this.tsmiSubtitle.Size = new System.Drawing.Size(125, 22);
            this.tsmiSubtitle.Tag = "subtitle";
            this.tsmiSubtitle.Text = "subtitle";
            this.tsmiSubtitle.Click += new System.EventHandler(this.tsmiWindow_Click);
            // 
            // tsmiStatic
            // 
            this.tsmiStatic.Name = "tsmiStatic";
            this.tsmiStatic.Size = new System.Drawing.Size(125, 22);
            this.tsmiStatic.Tag = "static";
            this.tsmiStatic.Text = "static";
            this.tsmiStatic.Click += new System.EventHandler(this.tsmiWindow_Click);
            // 
            // tsmiSensor
            // 
            this.tsmiSensor.Name = "tsmiSensor";
            this.tsmiSensor.Size = new System.Drawing.Size(125, 22);
            this.tsmiSensor.Tag = "sensor";
            this.tsmiSensor.Text = "sensor";
            this.tsmiSensor.Click += new System.EventHandler(this.tsmiWindow_Click);
            // 
            // tsmiTimer
            // 
            this.tsmiTimer.Name = "tsmiTimer";
            this.tsmiTimer.Size = new System.Drawing.Size(125, 22);
            this.tsmiTimer.Tag = "timer";
            this.tsmiTimer.Text = "timer";
            this.tsmiTimer.Click += new System.EventHandler(this.tsmiWindow_Click);
            // 
            // tsmiClock
            // 
            this.tsmiClock.Name = "tsmiClock";
            this.tsmiClock.Size = new System.Drawing.Size(125, 22);
            this.tsmiClock.Tag = "clock";
            this.tsmiClock.Text = "clock";
            this.tsmiClock.Click += new System.EventHandler(this.tsmiWindow_Click);
            // 
            // tsmiDclock
            // 
            this.tsmiDclock.Name = "tsmiDclock";
            this.tsmiDclock.Size = new System.Drawing.Size(125, 22);
            this.tsmiDclock.Tag = "dclock";
            this.tsmiDclock.Text = "dclock";
            this.tsmiDclock.Click += new System.EventHandler(this.tsmiWindow_Click);
            // 
            // tsmiAvcap
            // 
            this.tsmiAvcap.Name = "tsmiAvcap";
            this.tsmiAvcap.Size = new System.Drawing.Size(125, 22);
            this.tsmiAvcap.Tag = "avcap";
            this.tsmiAvcap.Text = "avcap";
            this.tsmiAvcap.Click += new System.EventHandler(this.tsmiWindow_Click);
            // 
            // tsmiWeather
            // 
            this.tsmiWeather.Name = "tsmiWeather";
            this.tsmiWeather.Size = new System.Drawing.Size(125, 22);
            this.tsmiWeather.Tag = "weather";
            this.tsmiWeather.Text = "weather";
            this.tsmiWeather.Click += new System.EventHandler(this.tsmiWindow_Click);
            // 
            // tss3
            // 
            this.tss3.Name = "tss3";
            this.tss3.Size = new System.Drawing.Size(151, 6);
            // 
            // tsmiStart
            // 
            this.tsmiStart.Name = "tsmiStart";
            this.tsmiStart.Size = new System.Drawing.Size(154, 22);
            this.tsmiStart.Text = "start";
            this.tsmiStart.Click += new System.EventHandler(this.tsmiStart_Click);
            // 
            // tsmiPause
            // 
            this.tsmiPause.Name = "tsmiPause";
            this.tsmiPause.Size = new System.Drawing.Size(154, 22);
            this.tsmiPause.Text = "pause";
            this.tsmiPause.Click += new System.EventHandler(this.tsmiPause_Click);
            // 
            // tsmiStop
            // 
            this.tsmiStop.Name = "tsmiStop";
            this.tsmiStop.Size = new System.Drawing.Size(154, 22);
            this.tsmiStop.Text = "stop";
            this.tsmiStop.Click += new System.EventHandler(this.tsmiStop_Click);
            // 
            // tss1
            // 
            this.tss1.Name = "tss1";
            this.tss1.Size = new System.Drawing.Size(151, 6);
            // 
            // tsmiTopMain
            // 
            this.tsmiTopMain.Name = "tsmiTopMain";
            this.tsmiTopMain.Size = new System.Drawing.Size(154, 22);
            this.tsmiTopMain.Text = "top main";
            this.tsmiTopMain.Click += new System.EventHandler(this.tsmiTopMain_Click);
            // 
            // tsmiMainLocation
            // 
            this.tsmiMainLocation.Name = "tsmiMainLocation";
            this.tsmiMainLocation.Size = new System.Drawing.Size(154, 22);
            this.tsmiMainLocation.Text = "set location main ";
            this.tsmiMainLocation.Click += new System.EventHandler(this.tsmiMainLocation_Click);
            // 
            // tsmiTop
            // 
            this.tsmiTop.Name = "tsmiTop";
            this.tsmiTop.Size = new System.Drawing.Size(154, 22);
            this.tsmiTop.Text = "top";
            this.tsmiTop.Click += new System.EventHandler(this.tsmiTop_Click);
            // 
            // tsmiHide
            // 
            this.tsmiHide.Name = "tsmiHide";
            this.tsmiHide.Size = new System.Drawing.Size(154, 22);
            this.tsmiHide.Text = "hide";
            this.tsmiHide.Click += new System.EventHandler(this.tsmiHide_Click);
            // 
            // tss5
            // 
            this.tss5.Name = "tss5";
            this.tss5.Size = new System.Drawing.Size(151, 6);
            // 
            // tsmiCopy
            // 
            this.tsmiCopy.Name = "tsmiCopy";
            this.tsmiCopy.Size = new System.Drawing.Size(154, 22);
            this.tsmiCopy.Tag = "copy";
            this.tsmiCopy.Text = "copy";
            this.tsmiCopy.Click += new System.EventHandler(this.tsmiCopyOrPaste_Click);
            // 
            // tsmiPaste
            // 
            this.tsmiPaste.Name = "tsmiPaste";
            this.tsmiPaste.Size = new System.Drawing.Size(154, 22);
            this.tsmiPaste.Tag = "paste";
            this.tsmiPaste.Text = "paste";
            this.tsmiPaste.Click += new System.EventHandler(this.tsmiCopyOrPaste_Click);
            // 
            // lblLED1
            // 
            this.lblLED1.AutoSize = true;
            this.lblLED1.BackColor = System.Drawing.Color.Transparent;
            this.lblLED1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblLED1.ForeColor = System.Drawing.Color.White;
            this.lblLED1.Location = new System.Drawing.Point(1, 1);
            this.lblLED1.Name = "lblLED1";
            this.lblLED1.Size = new System.Drawing.Size(0, 14);
            this.lblLED1.TabIndex = 0;
            // 
            // lblLED2
            // 
            this.lblLED2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLED2.AutoSize = true;
            this.lblLED2.BackColor = System.Drawing.Color.Transparent;
            this.lblLED2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblLED2.ForeColor = System.Drawing.Color.White;
            this.lblLED2.Location = new System.Drawing.Point(240, 1);
            this.lblLED2.Name = "lblLED2";
            this.lblLED2.Size = new System.Drawing.Size(0, 14);
            this.lblLED2.TabIndex = 0;
            // 
            // lblLED4
            // 
            this.lblLED4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblLED4.AutoSize = true;
            this.lblLED4.BackColor = System.Drawing.Color.Transparent;
            this.lblLED4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblLED4.ForeColor = System.Drawing.Color.White;
            this.lblLED4.Location = new System.Drawing.Point(1, 247);
            this.lblLED4.Name = "lblLED4";
            this.lblLED4.Size = new System.Drawing.Size(0, 14);
            this.lblLED4.TabIndex = 0;
            // 
            // lblLED3
            // 
            this.lblLED3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLED3.AutoSize = true;
            this.lblLED3.BackColor = System.Drawing.Color.Transparent;
            this.lblLED3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblLED3.ForeColor = System.Drawing.Color.White;
            this.lblLED3.Location = new System.Drawing.Point(240, 247);
            this.lblLED3.Name = "lblLED3";
            this.lblLED3.Size = new System.Drawing.Size(0, 14);
            this.lblLED3.TabIndex = 0;
            // 
            // timerLang
            // 
            this.timerLang.Interval = 5;
            this.timerLang.Tick += new System.EventHandler(this.timerLang_Tick);
            // 
            // uiDesg
            // 
            this.uiDesg.BackColor = System.Drawing.Color.Black;
            this.uiDesg.Cursor = System.Windows.Forms.Cursors.Default;
            this.uiDesg.Font = new System.Drawing.Font("Tahoma", 9F);
            this.uiDesg.Location = new System.Drawing.Point(0, 0);
            this.uiDesg.Margin = new System.Windows.Forms.Padding(0);
            this.uiDesg.Name = "uiDesg";
            this.uiDesg.Size = new System.Drawing.Size(0, 0);
            this.uiDesg.TabIndex = 0;
            this.uiDesg.TabStop = false;
            this.uiDesg.Visible = false;
            this.uiDesg.userEvent += new ucDesign.UserEvent(this.uiDesg_mouseEvent);
            // 
            // EditPlay
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.ControlBox = false;
            this.Controls.Add(this.uiDesg);
            this.Controls.Add(this.panPlay);
            this.Controls.Add(this.lblLED3);
            this.Controls.Add(this.lblLED4);
            this.Controls.Add(this.lblLED1);
            this.Controls.Add(this.lblLED2);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditPlay";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Shown += new System.EventHandler(this.EditPlay_Shown);
            this.MouseEnter += new System.EventHandler(this.EditPlay_MouseEnter);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.EditPlayForm_MouseDown);
            this.MouseLeave += new System.EventHandler(this.EditPlay_MouseLeave);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.EditPlayForm_KeyUp);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.EditPlayForm_MouseMove);
            this.menu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region bool
        /// <summary>
        /// 客户端命令模式
        /// </summary>
        public bool bServerCmd = false;//客户端命令模式

        /// <summary>
        /// 客户端计划模式
        /// </summary>
        public bool bServerPlan = false;//客户端计划模式

        /// <summary>
        /// 锁定屏幕
        /// </summary>
        public bool bLockMouse = false;

        /// <summary>
        /// 不让拖出桌面
        /// </summary>
        public bool bLockDesk = false;

        public bool bLoadLastXmml = false;
        public bool bPlayTheXmml = false;

        public bool bPlan = false;
        public bool bBackPlay = false;

        public bool _bNewProgram = false;

        public static bool bSensor = false;

        #endregion

        #region data
        /// <summary>
        /// 当前节目单数据
        /// </summary>
        public XmlElement xeprogram;

        /// <summary>
        /// 当前节目段数据
        /// </summary>
        public XmlElement xescene;

        /// <summary>
        /// 当前分区数据
        /// </summary>
        public XmlElement xewindow;

        /// <summary>
        /// 当前内容数据
        /// </summary>
        public XmlElement xematter;
        /// <summary>
        /// These are plain pass-throughs to the public fields. OnPaint and CreateDemoXmml read the
        /// fields directly, so setting either the field or the property has the same effect.
        /// </summary>
        public XmlElement xeProgram
        {
            get { return xeprogram; }
            set { xeprogram = value; }
        }
        public XmlElement xeScene
        {
            get { return xescene; }
            set { xescene = value; }
        }
        public XmlElement xeWindow
        {
            get { return xewindow; }
            set { xewindow = value; }
        }
        public XmlElement xeMatter
        {
            get { return xematter; }
            set { xematter = value; }
        }

        /// <summary>
        /// 当前选中的树节点
        /// </summary>
        public TreeNode selectedNode;
        #endregion

        #region opera

        /// <summary>
        /// 是否记住上次窗口大小
        /// </summary>
        public bool bRememberRect = true;
        /// <summary>
        /// Set true by XmmlUpdate and when a drag or resize finishes; ClearEdit resets it. Callers
        /// outside this form read it through GetXmmlUpdate.
        /// </summary>
        private bool bXmmlUpdate = false;
        /// <summary>
        /// Every call saves through dataMain.SaveXmmlByError whatever bvis is, so passing false
        /// still saves while marking the document as unchanged.
        /// </summary>
        public void XmmlUpdate(bool bvis)
        {
            this.bXmmlUpdate = bvis;
            dataMain.SaveXmmlByError();
        }
        public bool GetXmmlUpdate()
        {
            return bXmmlUpdate;
        }

        /// <summary>
        /// Both flags start true because no player exists yet. CreatePlayer sets both false and
        /// ClosePlayer sets both true. ClearPlayer sets only bPlayerClear, and ReloadFile sets it
        /// false again. Together they make close and clear run at most once for each opened or
        /// loaded player.
        /// </summary>
        private bool bPlayerClose = true;
        private bool bPlayerClear = true;
        private bool bLedTip = true;
        /// <summary>
        /// All four corner labels change together, and only on a real change. SetLedTip may later
        /// hide the two right-hand labels again if the form is too narrow.
        /// </summary>
        public bool BLedTip
        {
            get { return bLedTip; }
            set
            {
                if (bLedTip != value)
                {
                    bLedTip = value;
                    lblLED1.Visible = lblLED2.Visible = lblLED3.Visible = lblLED4.Visible = bLedTip;
                }
            }
        }


        /// <summary>
        /// 备机播放状态：0-停止状态，1-播放状态
        /// </summary>
        public byte bRemote = 0;

        /// <summary>
        /// 透明播放模式
        /// 0-非透明模式，有底色
        /// 1-透明模式
        /// </summary>
        public byte bTrans = 0;

        /// <summary>
        /// 播放状态：0-停止状态，1-播放状态，2-暂停状态
        /// </summary>
        public byte bPlayState = 0;

        /// <summary>
        /// 设计界面状态
        /// 0-隐藏界面，1-显示界面
        /// </summary>
        private byte bDisState = 1;
        /// <summary>
        /// Top-most mode: 0 never, 1 always, 2 only while playing. The setter applies TopMost only
        /// when the value changes, so mode 2 is evaluated against bPlayState at that moment and is
        /// not re-evaluated when playback starts or stops. PlayerTop writes the field directly and
        /// stores only 0 or 1.
        /// </summary>
        private byte bTopState = 0;
        public byte BTopState
        {
            get { return bTopState; }
            set
            {
                if (bTopState != value)
                {
                    bTopState = value;
                    switch (bTopState)
                    {
                        case 0:
                            TopMost = false;
                            break;
                        case 1:
                            TopMost = true;
                            break;
                        case 2:
                            TopMost = bPlayState != 0;
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Index of the selected window in lstRect, which is also its position among the scene's
        /// children, or -1 when no window is selected. uiDesg_mouseEvent indexes lstRect with it
        /// directly, so it must be a valid index whenever a window is current.
        /// </summary>
        public int iWindowID = -1;
        public int ibackx = 0;
        public int ibacky = 0;

        public int iScreenIndex = 0;
        public string sScreenID = "";

        /// <summary>
        /// Scene stepping cursor. It is -2 until AddSceneFile or ClearSceneFile first runs, -1
        /// while the whole play file is running, and otherwise the index in _lstSceneFile that is
        /// currently loaded.
        /// </summary>
        public int _iScenePlayID = -2;

        public string _sSelectNodeID = null;

        /// <summary>
        /// Rectangles of the current scene's windows, kept in the scene element's child order so
        /// that an index here equals iWindowID. SetSceceData and AddWindowRect fill it,
        /// uiDesg_mouseEvent updates the selected entry, and DeleteWindowRect removes it.
        /// </summary>
        private List<Rectangle> lstRect = new List<Rectangle>();
        public string sTop;
        public string sNoTop;

        /// <summary>
        /// 0-6种预览，1-时间限制播放
        /// </summary>
        public string sPlayFile;
        public string sLoadLastXmml = "";
        public string sPlayTheXmml = "";

        /// <summary>
        /// 系统打开时读取播放分区的节目段列表
        /// </summary>
        private List<string> _lstSceneFile;

        /// <summary>
        /// 本次编辑临时节目单
        /// </summary>
        public string sEditFile = DataCenter.GetRunTemp();

        /// <summary>
        /// poMouse is the client point of the left-button press and poLocal is the form's location
        /// at that moment. A drag subtracts poMouse from the screen cursor position, while a resize
        /// subtracts poLocal. Both return to empty on button release.
        /// </summary>
        private Point poMouse = Point.Empty;
        private Point poLocal = Point.Empty;
        FunctionClass.PlayClass playDll;
        DataCenter dataMain;

        /// <summary>
        /// Clone overlays for the selected window, in the same order as the entries of its _clone
        /// attribute, so that SetWindowCloneRect can write them back by position.
        /// </summary>
        private List<ucClone> lstClone;
        private Rectangle _rectEdit = new Rectangle();
        private string m_strCurrentPlayFileName = "";
        private IntPtr m_IptHand = IntPtr.Zero;

        #endregion

        #region draw
        private delegate void AsyncMethod(int mode);
        AsyncMethod asyncMethod;
        private bool bMouseDown = false;

        /// <summary>
        /// Records what the current left-button gesture did: 1 after a move message, 2 after a size
        /// message, 0 otherwise. The button-up handler uses it to decide whether to store the
        /// location or the size.
        /// </summary>
        byte bSizeMove = 0;
        #endregion

        #region play
        private delegate void ResetUI(byte bmode);
        ResetUI resetUI;
        #endregion

        /// <summary>
        /// The edit file name comes from the screen index, so each screen previews into its own
        /// file; for example, index 2 gives the temp path plus "painter_2.xmml".
        /// </summary>
        public EditPlay(DataCenter dc, int index)
        {
            InitializeComponent();
            this.sEditFile += "painter_" + index + ".xmml";
            dataMain = dc;
            // Keyboard shortcuts start from the global setting. StartShortcut changes them later,
            // and EditPlayForm_KeyUp checks KeyPreview first.
            KeyPreview = DataCenter.bShortcut;
            iScreenIndex = index;
            string sfile = DataCenter.sRunDll + "images\\menu\\paint_1.bmp";
            // paint_1.bmp is preferred and is then stretched and double-buffered; otherwise
            // paint.bmp is used with the default layout.
            if (File.Exists(sfile))
            {
                DoubleBuffered = true;
                BackgroundImageLayout = ImageLayout.Stretch;
            }
            else
            {
                sfile = DataCenter.sRunDll + "images\\menu\\paint.bmp";
            }
            BackgroundImage = ImgClass.GetImg(sfile);
            playDll = new FunctionClass.PlayClass(iScreenIndex);
            lblLED1.Text = lblLED2.Text = lblLED3.Text = lblLED4.Text = "LED " + iScreenIndex;
            asyncMethod = AsyncDoMethod;

            // The localized captions appear only after the timer ticks, so until the message loop
            // runs the menu shows the designer's default texts.
            RefreshLang();

            // Operator logins lose the main-window, top and hide items and their separators.
            // RefreshUI also leaves tss1 and tss5 hidden for them.
            if (DataCenter.operatorLogin)
            {
                tss1.Visible = false;
                tss5.Visible = false;
                tsmiTopMain.Visible = false;
                tsmiMainLocation.Visible = false;
                tsmiTop.Visible = false;
                tsmiHide.Visible = false;
            }
        }
        /// <summary>
        /// Does not update any texts itself. Enabling the timer queues RefreshFace on the UI
        /// thread, and several calls made before the tick collapse into one refresh.
        /// </summary>
        public void RefreshLang()
        {
            timerLang.Enabled = true;
        }
        /// <summary>
        /// Reads every caption from DataCenter.GetValueByKey with group 3 and rebuilds sScreenID,
        /// for example the localized "screen" text plus ":2" for index 2. sTop and sNoTop are only
        /// cached here; RefreshUI later copies one of them into tsmiTop according to bTopState.
        /// </summary>
        private void RefreshFace()
        {
            uiDesg.RefreshFace();
            sScreenID = DataCenter.GetValueByKey("screen", 3) + ":" + iScreenIndex;
            tsmiStart.Text = DataCenter.GetValueByKey("playxmml", 3);
            tsmiPause.Text = DataCenter.GetValueByKey("pausexmml", 3);
            tsmiStop.Text = DataCenter.GetValueByKey("stopxmml", 3);
            tsmiTopMain.Text = DataCenter.GetValueByKey("maintop", 3);
            tsmiMainLocation.Text = DataCenter.GetValueByKey("mainlocaltionset", 3);
            sNoTop = DataCenter.GetValueByKey("notop", 3);
            sTop = DataCenter.GetValueByKey("top", 3);
            tsmiHide.Text = DataCenter.GetValueByKey("hide", 3);

            tsmiScene.Text = DataCenter.GetValueByKey("newscene", 3);
            tsmiRemove.Text = DataCenter.GetValueByKey("remove", 3);
            tsmiWindow.Text = DataCenter.GetValueByKey("newwindow", 3);

            tsmiComplex.Text = DataCenter.GetValueByKey("complex", 3);
            tsmiFiles.Text = DataCenter.GetValueByKey("files", 3);
            tsmiSubtitle.Text = DataCenter.GetValueByKey("subtitle", 3);
            tsmiStatic.Text = DataCenter.GetValueByKey("static", 3);
            tsmiRtfs.Text = DataCenter.GetValueByKey("rtext", 3);
            tsmiSensor.Text = DataCenter.GetValueByKey("sensor", 3);
            tsmiTimer.Text = DataCenter.GetValueByKey("timer", 3);
            tsmiClock.Text = DataCenter.GetValueByKey("clock", 3);
            tsmiDclock.Text = DataCenter.GetValueByKey("dclock", 3);
            tsmiAvcap.Text = DataCenter.GetValueByKey("avcap", 3);
            tsmiTables.Text = DataCenter.GetValueByKey("table", 3);
            tsmiWeather.Text = DataCenter.GetValueByKey("weather", 3);
            tsmiWebs.Text = DataCenter.GetValueByKey("web", 3);

            tsmiCopy.Text = DataCenter.GetValueByKey("copy", 3);
            tsmiPaste.Text = DataCenter.GetValueByKey("paste", 3);
        }
        /// <summary>
        /// Runs once the window has a handle: it first fits the LED labels, then rewrites the
        /// window style. The value is held as a long so that the OR with 0x80000000 cannot
        /// overflow, and unchecked turns it back into the signed int that SetWindowLong takes.
        /// </summary>
        private void EditPlay_Shown(object sender, EventArgs e)
        {
            SetLedTip();

            //声明一个long型变量接受窗体的属性值
            long old= long.Parse(GetWindowLong(Handle, -16).ToString());
            //执行修改
            old = old & -262145 | 0x80000000;
            //最重要的一步，如果不进行下面一步操作那么上面就不会有任何变化 
            SetWindowLong(Handle, -16, unchecked((int)old));
        }

        /// <summary>
        /// Shows the right-hand labels (2 and 3) only when the form is wider than three label
        /// widths and tips are on; for example, with a label width of 40 the form must be wider
        /// than 120. The left labels are not touched. Visibility is written only on a change, and
        /// WndProc calls this on every 0x0005 message.
        /// </summary>
        private void SetLedTip()
        {
            bool bshow = lblLED2.Width * 3 < this.Width;
            bshow = bshow && bLedTip;
            if (lblLED2.Visible != bshow)
            {
                this.lblLED2.Visible = bshow;
                this.lblLED3.Visible = bshow;
            }
        }
        /// <summary>
        /// Active only while stopped and not locked. With no button held, it picks a cursor from a
        /// 7-pixel band along the right and bottom edges: for a 284x262 form, x 278 with y 100
        /// gives SizeWE, y 256 with x 100 gives SizeNS, and both together give SizeNWSE. With the
        /// left button held, that cursor selects move or resize, so the hover cursor decides what a
        /// drag does.
        /// </summary>
        private void EditPlayForm_MouseMove(object sender, MouseEventArgs e)
        {
            if (bPlayState != 0) { return; }
            if (bLockMouse)
            {
                this.Cursor = Cursors.Default;
                return;
            }
            switch (e.Button)
            {
                case MouseButtons.None:
                    // A point exactly on the band boundary, such as x equal to Width - 7, matches
                    // none of the branches and gets the default cursor.
                    if (e.X > this.Width - 7 && e.Y < this.Height - 7)
                    {
                        this.Cursor = Cursors.SizeWE;
                    }
                    else if (e.X < this.Width - 7 && e.Y > this.Height - 7)
                    {
                        this.Cursor = Cursors.SizeNS;
                    }
                    else if (e.X > this.Width - 7 && e.Y > this.Height - 7)
                    {
                        this.Cursor = Cursors.SizeNWSE;
                    }
                    else
                    {
                        this.Cursor = Cursors.Default;
                    }
                    break;
                case MouseButtons.Left:
                    // Drags that did not start on empty form area are ignored; for example, a
                    // press that selected a window never sets bMouseDown.
                    if (!bMouseDown) { return; }
                    Point p = this.PointToScreen(e.Location);
                    if (this.Cursor == Cursors.Default)
                    {
                        // The new position is the cursor minus the press offset, kept between 0
                        // and the screen size minus the form size. For example, on a 1920-wide
                        // screen a 284-wide form computed at x 1700 is placed at 1636.
                        if (bLockDesk)
                        {
                            int x = p.X - poMouse.X;
                            if (x < 0)
                            {
                                x = 0;
                            }
                            int y = p.Y - poMouse.Y;
                            if (y < 0)
                            {
                                y = 0;
                            }
                            _rectEdit = Screen.GetBounds(this);
                            if (x + this.Width > _rectEdit.Width)
                            {
                                x = _rectEdit.Width - this.Width;
                            }
                            if (y + this.Height > _rectEdit.Height)
                            {
                                y = _rectEdit.Height - this.Height;
                            }
                            this.Location = new Point(x, y);
                        }
                        else
                        {
                            // Without the desk lock the form follows the cursor freely.
                            SysApi.SetWindowPos(this.Handle, IntPtr.Zero, p.X - poMouse.X, p.Y - poMouse.Y, this.Width, this.Height, 4);
                        }
                    }
                    else if (this.Cursor == Cursors.SizeWE)
                    {
                        // Width is the cursor's screen X minus the form's left edge at press time;
                        // for example, left 100 and cursor 400 give 300. The result is clamped to
                        // MinimumSize and MaximumSize only where those are non-zero.
                        int width = p.X - poLocal.X;
                        if (width < this.MinimumSize.Width && this.MinimumSize.Width != 0)
                        {
                            width = this.MinimumSize.Width;
                        }
                        if (width > this.MaximumSize.Width && this.MaximumSize.Width != 0)
                        {
                            width = this.MaximumSize.Width;
                        }
                        SysApi.SetWindowPos(this.Handle, IntPtr.Zero, this.Left, this.Top, width, this.Height, 4);
                    }
                    else if (this.Cursor == Cursors.SizeNS)
                    {
                        int height = p.Y - poLocal.Y;
                        if (height <= this.MinimumSize.Height && this.MinimumSize.Height != 0)
                        {
                            height = this.MinimumSize.Height;
                        }
                        if (height > this.MaximumSize.Height && this.MaximumSize.Height != 0)
                        {
                            height = this.MaximumSize.Height;
                        }
                        SysApi.SetWindowPos(this.Handle, IntPtr.Zero, this.Left, this.Top, this.Width, height, 4);
                    }
                    else if (this.Cursor == Cursors.SizeNWSE)
                    {
                        int width = p.X - poLocal.X;
                        if (width < this.MinimumSize.Width && this.MinimumSize.Width != 0)
                        {
                            width = this.MinimumSize.Width;
                        }
                        if (width > this.MaximumSize.Width && this.MaximumSize.Width != 0)
                        {
                            width = this.MaximumSize.Width;
                        }
                        int height = p.Y - poLocal.Y;
                        if (height <= this.MinimumSize.Height && this.MinimumSize.Height != 0)
                        {
                            height = this.MinimumSize.Height;
                        }
                        if (height > this.MaximumSize.Height && this.MaximumSize.Height != 0)
                        {
                            height = this.MaximumSize.Height;
                        }
                        SysApi.SetWindowPos(this.Handle, IntPtr.Zero, this.Left, this.Top, width, height, 4);
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Any button first registers this form through DataCenter.SetLedProgram while stopped. A
        /// left press inside a window box selects that window and does not start a drag. Otherwise,
        /// unless the mouse is locked, the press point and form location are stored for MouseMove
        /// and the button-up handler.
        /// </summary>
        private void EditPlayForm_MouseDown(object sender, MouseEventArgs e)
        {
            if (bPlayState != 0) { return; }
            DataCenter.SetLedProgram(this);
            if (e.Button != MouseButtons.Left) { return; }
            if (SelectWindow(e.X, e.Y)) { return; }
            if (this.bLockMouse) { return; }
            bMouseDown = true;
            poMouse = e.Location;
            poLocal = this.Location;
        }
        /// <summary>
        /// Draws with CreateGraphics, so the boxes last only until the next full repaint; OnPaint
        /// redraws the same boxes from XML. Going from the last index down paints index 0 last, on
        /// top, which matches SelectWindow choosing the first hit. The selected window is skipped
        /// because uiDesg covers it.
        /// </summary>
        private void ThisPaint()
        {
            if (bPlayState != 0 || lstRect.Count < 1) { return; }
            using (Graphics theGraphics = this.CreateGraphics())
            {
                for (int i = lstRect.Count - 1; i >= 0; i--)
                {
                    if (i == iWindowID) { continue; }
                    Rectangle rect = lstRect[i];
                    theGraphics.DrawRectangle(Pens.Gray, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                    rect.Inflate(-1, -1);
                    theGraphics.FillRectangle(Brushes.Sienna, rect);
                }
            }
        }
        /// <summary>
        /// Modifier flags are merged into the key, and every case holds a plain key, so nothing
        /// matches while Ctrl, Alt or Shift is held; Ctrl+E, for example, does nothing. Play state
        /// is read from DataCenter.uiEditPlay, which need not be this instance, while E, W and R
        /// step through this form's own scene list.
        /// </summary>
        private void EditPlayForm_KeyUp(object sender, KeyEventArgs e)
        {
            if (!KeyPreview) { return; }

            Keys key = e.KeyCode;
            if (e.Control)
            {
                key |= Keys.Control;
            }
            if (e.Alt)
            {
                key |= Keys.Alt;
            }
            if (e.Shift)
            {
                key |= Keys.Shift;
            }
            switch (key)
            {
                case Keys.Space:
                    // Space pauses while playing; otherwise it starts play only if
                    // uiMain.GetPlayState allows it.
                    if (DataCenter.uiEditPlay.bPlayState == 1)
                    {
                        DataCenter.uiMain.PlayState("pause", DataCenter.uiEditPlay, false);
                    }
                    else
                    {
                        if (DataCenter.uiMain.GetPlayState())
                        {
                            DataCenter.uiMain.PlayState("play", DataCenter.uiEditPlay, true);
                        }
                    }
                    break;
                case Keys.E:
                    if (DataCenter.uiEditPlay.bPlayState == 0) { return; }
                    NextSceneFile();
                    break;
                case Keys.W:
                    if (DataCenter.uiEditPlay.bPlayState == 0) { return; }
                    PreviewSceneFile();
                    break;
                case Keys.R:
                    if (DataCenter.uiEditPlay.bPlayState == 0) { return; }
                    ResetSceneFile();
                    break;
                case Keys.O:
                    if (DataCenter.uiEditPlay.bPlayState == 0) { return; }
                    DataCenter.uiMain.PlayState("stop", DataCenter.uiEditPlay, false);
                    break;
                case Keys.T:
                    DataCenter.uiMain.SetTopMain();
                    break;
                // Backspace turns the global shortcut flag off. This form's KeyPreview stays as it
                // is until StartShortcut is called.
                case Keys.Back:
                    DataCenter.bShortcut = false;
                    break;
            }
        }
        /// <summary>
        /// Commits a finished resize after mode 2 of uiDesg_mouseEvent posts it. It writes uiDesg's
        /// bounds into DataCenter's current window element and lets the property panel resync
        /// size-dependent settings for subtitle, clock and complex windows and for Office or static
        /// content. It then closes the player and rebuilds the preview with CreateDemoXmml(2).
        /// </summary>
        private void Event()
        {
            XmlElement xewindow = DataCenter.GetXmlWindow();
            XmlElement xematter = DataCenter.GetXmlMatter();

            int iwidth = 0;
            int iheight = 0;
            iwidth = uiDesg.Width;
            iheight = uiDesg.Height;
            xewindow.SetAttribute("width", iwidth.ToString());
            xewindow.SetAttribute("height", iheight.ToString());
            iwidth = uiDesg.Left;
            iheight = uiDesg.Top;
            xewindow.SetAttribute("left", iwidth.ToString());
            xewindow.SetAttribute("top", iheight.ToString());
            string s;
            if ((s = xewindow.GetAttribute("_designer")) != null)
            {
                switch (s)
                {
                    case "subtitle":
                        DataCenter.uiProperty.SetSubtitleSize(uiDesg.Height);
                        break;
                    case "clock":
                    case "complex":
                        DataCenter.uiProperty.SetClockSecondSize(uiDesg.Size);
                        break;
                }
            }
            if (xematter != null)
            {
                string s2;
                if ((s2 = xematter.GetAttribute("_designer")) != null)
                {
                    switch (s2)
                    {
                        case "msword":
                        case "msexcel":
                        case "mspowerpoint":
                            DataCenter.uiProperty.ResetOfficeCol();
                            break;

                        case "static":
                            DataCenter.uiProperty.refreshStaticPic();
                            break;
                    }
                }
            }
            ClosePlayer();
            CreateDemoXmml(2);
        }
        /// <summary>
        /// Paints every child of the xescene field except the element held in the xewindow field,
        /// in the same style as ThisPaint. A missing or unparsable attribute becomes 0 through
        /// TryParse.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            if (xeScene != null)
            {
                Rectangle rc;
                int left = 0;
                int top = 0;
                int width = 0;
                int height = 0;
                foreach (XmlElement xeWindow in xescene)
                {
                    if (xeWindow != xewindow)
                    {
                        Int32.TryParse(xeWindow.GetAttribute("left"), out left);
                        Int32.TryParse(xeWindow.GetAttribute("top"), out top);
                        Int32.TryParse(xeWindow.GetAttribute("width"), out width);
                        Int32.TryParse(xeWindow.GetAttribute("height"), out height);
                        rc = new Rectangle(left, top, width, height);
                        g.DrawRectangle(Pens.Gray, rc.X, rc.Y, rc.Width - 1, rc.Height - 1);
                        rc.Inflate(-1, -1);
                        g.FillRectangle(Brushes.Sienna, rc);
                    }
                }
            }
            base.OnPaint(e);
        }
        /// <summary>
        /// The base handler runs first, so Location and Size already reflect the message when the
        /// cases below read them. The listed messages that only break are left to the base
        /// handling.
        /// </summary>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            switch (m.Msg)
            {
                case 0x04:
                case 0x201:
                case 0x84:
                case 0x20:
                case 0x203:
                case 0x205:
                    break;
                case 0x0003:// 0x03 WM_MOVE
                    #region MOVE
                    // Moves count only during a drag that started on the form. With the desk lock,
                    // the location is clamped back inside the screen.
                    if (!bMouseDown) { return; }
                    bSizeMove = 1;
                    if (bLockDesk)
                    {
                        int x = this.Left;
                        int y = this.Top;
                        if (x < 0)
                        {
                            x = 0;
                        }
                        if (y < 0)
                        {
                            y = 0;
                        }
                        _rectEdit = Screen.GetBounds(this);
                        if (x + this.Width > _rectEdit.Width)
                        {
                            x = _rectEdit.Width - this.Width;
                        }
                        if (y + this.Height > _rectEdit.Height)
                        {
                            y = _rectEdit.Height - this.Height;
                        }
                        this.Location = new Point(x, y);
                    }
                    #endregion
                    break;
                // Every size message refits the LED labels; during a drag it also marks the
                // gesture as a resize.
                case 0x0005:
                    SetLedTip();
                    if (!bMouseDown) { return; }
                    bSizeMove = 2;
                    break;

                case 0x0202:// 0x0202 WM_LBUTTONUP
                    #region LBUTTONUP
                    // On release, a move stores the new location in DataCenter.iScreenLeft and
                    // iScreenTop, while a resize stores the size, saves and repaints the boxes.
                    // The gesture state is then reset, a locked desk clamps negative edges to 0,
                    // and the property panel refreshes its scene size.
                    if (!bMouseDown) { return; }
                    switch (bSizeMove)
                    {
                        case 1:
                            DataCenter.iScreenLeft = this.Left;
                            DataCenter.iScreenTop = this.Top;
                            break;
                        case 2:
                            DataCenter.iScreenWidth = this.Width;
                            DataCenter.iScreenHeight = this.Height;
                            XmmlUpdate(true);
                            ThisPaint();
                            break;
                    }
                    poMouse = Point.Empty;
                    poLocal = Point.Empty;
                    bMouseDown = false;
                    this.Cursor = Cursors.Default;
                    if (bLockDesk)
                    {
                        if (this.Top < 0)
                        {
                            this.Top = 0;
                        }
                        if (this.Left < 0)
                        {
                            this.Left = 0;
                        }
                    }
                    DataCenter.uiProperty.SetSceneSize();
                    bSizeMove = 0;
                    bXmmlUpdate = true;
                    #endregion
                    break;

                case 0x0204:// 0x0204 WM_RBUTTONDOWN
                    #region RBUTTONDOWN
                    // Show does not block, so RefreshUI adjusts the items of the menu that is
                    // already open.
                    this.menu.Show(this, this.PointToClient(Control.MousePosition));
                    RefreshUI();
                    #endregion
                    break;

                default:
                    break;
            }
        }
        /// <summary>
        /// Dispatches edits of the selected window. It returns when DataCenter has no current
        /// window; otherwise it first copies uiDesg's bounds into lstRect and the window UI, so
        /// every mode starts from the overlay's position. Mode 1 writes the position, 2 defers a
        /// full update, and 3 writes all bounds and rebuilds the preview now; 4 starts playback; 5
        /// to 19 run tree, arrange, move and clipboard commands. Every mode except 4 ends with a
        /// save through XmmlUpdate.
        /// </summary>
        public void uiDesg_mouseEvent(byte bmode)
        {
            XmlElement xewindow = DataCenter.GetXmlWindow();
            XmlElement xematter = DataCenter.GetXmlMatter();
            if (xewindow == null)
            {
                return;
            }
            // Requires iWindowID to be a valid lstRect index whenever DataCenter has a current
            // window.
            lstRect[iWindowID] = uiDesg.Bounds;
            DataCenter.GetWindowUI().SetWindowRect(uiDesg.Bounds);
            switch (bmode)
            {
                case 1:
                    xewindow.SetAttribute("left", uiDesg.Left.ToString());
                    xewindow.SetAttribute("top", uiDesg.Top.ToString());
                    break;
                case 2:
                    // The full update is posted so the overlay's resize finishes first. While
                    // playing, only the lstRect and window UI updates happen.
                    if (bPlayState == 0)
                    {
                        this.BeginInvoke(asyncMethod, 3);
                    }
                    break;
                case 3:
                    {
                        xewindow.SetAttribute("left", uiDesg.Left.ToString());
                        xewindow.SetAttribute("top", uiDesg.Top.ToString());
                        xewindow.SetAttribute("width", uiDesg.Width.ToString());
                        xewindow.SetAttribute("height", uiDesg.Height.ToString());
                        string s;
                        if ((s = xewindow.GetAttribute("_designer")) != null)
                        {
                            switch (s)
                            {
                                case "subtitle":
                                    DataCenter.uiProperty.SetSubtitleSize(uiDesg.Height);
                                    break;
                                case "clock":
                                case "complex":
                                    DataCenter.uiProperty.SetClockSecondSize(uiDesg.Size);
                                    break;
                            }
                        }
                        if (xematter != null)
                        {
                            string s2;
                            if ((s2 = xematter.GetAttribute("_designer")) != null)
                            {
                                switch (s2)
                                {
                                    case "msword":
                                    case "msexcel":
                                    case "mspowerpoint":
                                        DataCenter.uiProperty.ResetOfficeCol();
                                        break;

                                    case "static":
                                        DataCenter.uiProperty.refreshStaticPic();
                                        break;
                                }
                            }
                        }
                        ClosePlayer();
                        CreateDemoXmml(2);
                    }
                    break;
                case 4:
                    // Starts synchronized timed programs when there are any, otherwise plays this
                    // screen; this mode skips the trailing save.
                    if (dataMain.TimeXmmlCount() > 0)
                    {
                        dataMain.SetSynTimingXmml();
                    }
                    else
                    {
                        DataCenter.uiMain.PlayState("play", this, true);
                    }
                    break;
                case 5:
                    DataCenter.uiTree.RemoveTreeNode(-1);
                    break;
                case 6:
                    SetRectMid();
                    break;
                case 7:
                    MoveByNear("left");
                    break;
                case 8:
                    MoveByNear("up");
                    break;
                case 9:
                    MoveByNear("right");
                    break;
                case 10:
                    MoveByNear("down");
                    break;
                case 11:
                    ArreyAll(1);
                    break;
                case 12:
                    ArreyAll(2);
                    break;
                case 13:
                    FullScreen();
                    break;
                case 14://内容水平全屏显示
                case 15://内容水平半屏显示
                case 16://内容垂直全屏显示
                case 17://内容垂直半屏显示
                    SetHoriOrVeriFull(bmode);
                    break;
                case 18:
                    DataCenter.uiTree.Copy();
                    break;
                case 19:
                    DataCenter.uiTree.Paste();
                    break;
                default:
                    break;
            }
            if (bmode != 4)
            {
                XmmlUpdate(true);
            }
        }

        private void timerLang_Tick(object sender, EventArgs e)
        {
            timerLang.Enabled = false;
            RefreshFace();
        }

        #region play
        /// <summary>
        /// Picks the render target. In transparent mode (bTrans &gt; 0) the player gets the form's
        /// handle and screen position with mode 2, and the form is hidden; otherwise it gets
        /// panPlay's handle at 0,0 with DataCenter.playMode, and panPlay is shown. A remote screen
        /// adds 0x6000, and the first remote start also turns bServerCmd on and adds 0x80000000.
        /// </summary>
        public void PlayStart(string splayfile, byte bmodeplay)
        {
            sPlayFile = splayfile;
            bPlayState = 1;
            IntPtr ihand = IntPtr.Zero;
            int ix = 0;
            int iy = 0;
            int iw = this.Width;
            int ih = this.Height;
            uint umode = 0;
            if (bTrans > 0)
            {
                umode = 2;
                ihand = this.Handle;
                ix = this.Left;
                iy = this.Top;
                if (this.Visible)
                {
                    this.Visible = false;
                }
            }
            else
            {
                umode = DataCenter.playMode;
                ihand = panPlay.Handle;
                panPlay.Visible = true;
            }
            if (bRemote == 1)
            {
                if (!bServerCmd)
                {
                    bServerCmd = true;
                    umode = umode | 0x80000000;
                }
                umode = umode | 0x6000;
            }
            // The state reads as stopped while the player is recreated; InitEditPlay(1) then sets
            // it to playing and hides the overlay.
            bPlayState = 0;
            try
            {
                ClosePlayer();
                CreatePlayer(ihand, ix, iy, iw, ih, splayfile, umode);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            InitEditPlay(1);

            // Any non-zero top mode, including mode 2, makes PlayerTop pin the form and the new
            // player.
            if (bTopState != 0)
            {
                PlayerTop(true, 0);
            }
        }
        /// <summary>
        /// Recreates the player on sPlayFile with the same target and mode rules as PlayStart,
        /// without changing visibility or bPlayState. In plan mode, mode 1 only reloads the file
        /// into the running player; any other mode is ignored while a command or plan session is
        /// active. Mode 4 turns bServerCmd on and adds 0x80000000 if the remote step has not
        /// already done so. Nothing happens if sPlayFile is missing.
        /// </summary>
        public void ResetPlayer(byte bmode)
        {
            switch (bmode)
            {
                case 1:
                    if (bServerPlan) { ReloadFile(sPlayFile); return; }
                    break;
                case 4:
                default:
                    if (bServerCmd || bServerPlan) { return; }
                    break;
            }
            if (!File.Exists(sPlayFile)) { return; }
            IntPtr ihand = IntPtr.Zero;
            int ix = 0;
            int iy = 0;
            int iw = this.Width;
            int ih = this.Height;
            uint umode = 0;
            if (bTrans > 0)
            {
                umode = 2;
                ihand = this.Handle;
                ix = this.Left;
                iy = this.Top;
            }
            else
            {
                umode = DataCenter.playMode;
                ihand = panPlay.Handle;
            }
            if (bRemote == 1)
            {
                if (!bServerCmd)
                {
                    bServerCmd = true;
                    umode = umode | 0x80000000;
                }
                umode = umode | 0x6000;
            }
            if ((bmode == 4) && !bServerCmd)
            {
                bServerCmd = true;
                umode = umode | 0x80000000;
            }
            ClosePlayer();
            CreatePlayer(ihand, ix, iy, iw, ih, sPlayFile, umode);
        }
        /// <summary>
        /// Like the one-argument overload, but it opens sfile, uses mode 1 instead of
        /// DataCenter.playMode for the panel target, and in plan mode returns instead of reloading.
        /// The existence test is on sPlayFile, and sfile is passed to the player as given.
        /// </summary>
        public void ResetPlayer(byte bmode, string sfile)
        {
            switch (bmode)
            {
                case 1:
                    if (bServerPlan) { return; }
                    break;
                case 4:
                default:
                    if (bServerCmd || bServerPlan) { return; }
                    break;
            }
            if (!File.Exists(sPlayFile)) { return; }
            IntPtr ihand = IntPtr.Zero;
            int ix = 0;
            int iy = 0;
            int iw = this.Width;
            int ih = this.Height;
            uint umode = 0;
            if (bTrans > 0)
            {
                umode = 2;
                ihand = this.Handle;
                ix = this.Left;
                iy = this.Top;
            }
            else
            {
                umode = 1;
                ihand = panPlay.Handle;
            }
            if (bRemote == 1)
            {
                if (!bServerCmd)
                {
                    bServerCmd = true;
                    umode = umode | 0x80000000;
                }
                umode = umode | 0x6000;
            }
            if ((bmode == 4) && !bServerCmd)
            {
                bServerCmd = true;
                umode = umode | 0x80000000;
            }
            ClosePlayer();

            CreatePlayer(ihand, ix, iy, iw, ih, sfile, umode);
        }
        /// <summary>
        /// Can be called from background threads. In that case it re-enters itself through Invoke,
        /// which blocks the caller until the UI thread has run it. Mode 0 returns to editing (panel
        /// hidden, TopMost only for top mode 1), mode 1 marks playing and hides the overlay, and
        /// mode 2 shows the overlay again when a window is selected.
        /// </summary>
        public void InitEditPlay(byte bedit)
        {
            //当父窗体(控制画面显示隐藏的主窗口)在后台线程创建播放画面时,执行异步委托
            if (this.InvokeRequired)
            {
                if (resetUI == null)
                {
                    resetUI = new ResetUI(InitEditPlay);
                }
                this.Invoke(resetUI, new object[] { bedit });
            }
            else
            {
                //当父窗体控制隐藏显示来调用时
                switch (bedit)
                {
                    case 0:
                        bPlayState = 0;
                        panPlay.Visible = false;
                        TopMost = bTopState == 1;
                        break;
                    case 1:
                        SetCloneVis(false);
                        bPlayState = 1;
                        if (uiDesg.Visible)
                        {
                            uiDesg.Visible = false;
                        }
                        break;
                    case 2:
                        if (iWindowID != -1)
                        {
                            if (!uiDesg.Visible)
                            {
                                uiDesg.Visible = true;
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Acts only while playing. The state becomes paused only if the player call did not throw,
        /// and the menu is refreshed either way.
        /// </summary>
        public void PlayPause()
        {
            if (bPlayState != 1) { return; }
            try
            {
                //播放器暂停
                playDll.delPlayerDoWait();
                bPlayState = 2;
            }
            catch
            {
            }
            RefreshUI();
        }
        /// <summary>
        /// Mirror of PlayPause: acts only while paused, and moves back to playing when the player
        /// call succeeds.
        /// </summary>
        public void PlayGoon()
        {
            if (bPlayState != 2) { return; }
            try
            {
                //播放器继续播放
                playDll.delPlayerDoGoon();
                bPlayState = 1;
            }
            catch
            {
            }
            RefreshUI();
        }
        /// <summary>
        /// Clears the command and plan flags even when already stopped. The overlay is restored
        /// before the player closes. After the stop, StopToEditPlay posts a reload of sEditFile so
        /// the edit preview returns, and the scene list is dropped so the next open rebuilds it.
        /// Exceptions inside the try are swallowed, so these later steps still run.
        /// </summary>
        public void PlayStop()
        {
            bServerCmd = false;
            bServerPlan = false;
            if (bPlayState == 0) { return; }
            try
            {
                if (iWindowID != -1)
                {
                    if (!uiDesg.Visible)
                    {
                        uiDesg.Visible = true;
                    }
                }
                ClosePlayer();
                bPlayState = 0;
                panPlay.Visible = false;
                TopMost = ((bTopState == 1));
            }
            catch
            {
            }
            StopToEditPlay();
            if (_lstSceneFile != null)
            {
                _lstSceneFile.Clear();
                _lstSceneFile = null;
            }
        }
        //播放器显示隐藏
        public void PlayerShow(bool bshow, byte bmode)
        {
            // bDisState keeps the choice, so SetSceneUI, SetWindowUI and SetMatterUI do not show a
            // form that was hidden here. While playing, the player also gets window command 1 to
            // show or 2 to hide.
            SysApi.ShowWindow(this.Handle, bshow ? 8 : 0);
            if (bshow)
            {
                bDisState = 1;
            }
            else
            {
                bDisState = 0;
            }
            if (bPlayState != 0)
            {
                if (bshow)
                {
                    playDll.delPlayerWindowCommand(1, 0, 0, -1);// 0x00000001 DISPLAY
                }
                else
                {
                    playDll.delPlayerWindowCommand(2, 0, 0, -1);
                }
            }
            RefreshUI();//对于播放器置顶与隐藏的互斥检查要写在播放器里面而不能在外面写，而置底置顶则没有互斥问题
        }
        public void PlayerTop(bool btop, byte bmode)
        {
            // Pins or unpins the form and sets bTopState to 1 or 0 directly, so mode 2 is replaced
            // here. While playing, the player also gets command 3 or 4.
            IntPtr hwnd = btop ? new IntPtr(-1) : new IntPtr(-2);
            SysApi.SetWindowPos(this.Handle, hwnd, this.Left, this.Top, this.Width, this.Height, 16);
            if (btop)
            {
                bTopState = 1;
            }
            else
            {
                bTopState = 0;
            }
            if (bPlayState != 0)
            {
                if (btop)
                {
                    playDll.delPlayerWindowCommand(3, 0, 0, -1);// 0x00000003 置顶
                }
                else
                {
                    playDll.delPlayerWindowCommand(4, 0, 0, -1);// 0x00000004 取消置顶
                }
            }
            RefreshUI();
        }

        /// <summary>
        /// Mode 0 waits for an open player, sleeping 100 ms up to six times (about 0.6 s) while
        /// bPlayerClose is true, and then loads regardless. Mode 4 uses the player's immediate
        /// load. Other modes go through ReloadFile, which does nothing on a closed player. A
        /// missing file is ignored.
        /// </summary>
        public void PlayMode(string sfile, byte bmode)
        {
            if (!File.Exists(sfile)) { return; }
            int icount = 0;
            switch (bmode)
            {
                case 0:
                    while (bPlayerClose && icount <= 5)
                    {
                        System.Threading.Thread.Sleep(100);
                        icount = icount + 1;
                    }
                    playDll.delPlayerDoLoad(sfile);
                    break;
                case 4:
                    playDll.delPlayerDoLoadAtOnce(sfile);
                    break;
                default:
                    ReloadFile(sfile);
                    break;
            }
        }

        public void SetProgramUI()
        {
            if (!this.Visible)
            {
                this.Visible = true;
            }
        }
        public void ClearCloneByProgram()
        {
            ClearClone();
        }
        public void SetSceneUI()
        {
            // Respects bDisState, so a form hidden through PlayerShow stays hidden.
            if (bDisState != 0 && !this.Visible)
            {
                this.Visible = true;
            }
        }
        /// <summary>
        /// Clears the selection and repaints, which removes the old boxes, then rebuilds lstRect
        /// from the scene's child windows in document order and paints them. A null scene leaves
        /// lstRect empty and clears the selected node id.
        /// </summary>
        public void SetSceceData(XmlElement xescene)
        {
            lstRect.Clear();
            SetCloneVis(false);
            iWindowID = -1;
            if (uiDesg.Visible)
            {
                uiDesg.Visible = false;
            }
            this.Refresh();

            if (xescene == null)
            {
                _sSelectNodeID = null;
                return;
            }
            _sSelectNodeID = xescene.GetAttribute("_id");
            int left = 0;
            int top = 0;
            int width = 0;
            int height = 0;
            foreach (XmlElement xeWindow in xescene)
            {
                Int32.TryParse(xeWindow.GetAttribute("left"), out left);
                Int32.TryParse(xeWindow.GetAttribute("top"), out top);
                Int32.TryParse(xeWindow.GetAttribute("width"), out width);
                Int32.TryParse(xeWindow.GetAttribute("height"), out height);
                lstRect.Add(new Rectangle(left, top, width, height));
            }
            if (lstRect != null && lstRect.Count > 0)
            {
                ThisPaint();
            }
        }
        //从系统打开时候读取播放分区的节目段列表
        public List<string> GetScenePlayFile()
        {
            return _lstSceneFile;
        }
        //记录分区里有哪些节目段
        public void AddSceneFile(string sfile)
        {
            if (_lstSceneFile == null)
            {
                _lstSceneFile = new List<string>();
            }
            _lstSceneFile.Add(sfile);
            // Any change to the list puts the cursor back at -1, the whole program.
            _iScenePlayID = -1;
        }
        //清理分区里面的节目段
        public void ClearSceneFile()
        {
            if (_lstSceneFile != null)
            {
                _lstSceneFile.Clear();
            }
            _iScenePlayID = -1;
        }
        public void ClearCloneByScene()
        {
            ClearClone();
        }
        public void PlaySceneByFile(string sfile, int i)
        {
            // A repeated request for the index already loaded is ignored, so the player is not
            // reloaded for nothing.
            if (_iScenePlayID == i) { return; }
            _iScenePlayID = i;
            ReloadFile(sfile);
        }
        //重新播放该分区有打开之前的节目段
        public void ResetSceneFile()
        {
            // Only -1 counts as already reset; from -2 or from any scene index, sPlayFile is
            // reloaded.
            if (_iScenePlayID == -1) { return; }
            _iScenePlayID = -1;
            ReloadFile(sPlayFile);//sPlayFile表示播放分区有打开之前播放的节目段
        }
        //播放前一节目段
        public void PreviewSceneFile()
        {
            // With three scenes: at index 2 it loads 1, and at 1 it loads 0; at 0, or at -1 (whole
            // program), it does nothing.
            if (_lstSceneFile == null || _lstSceneFile.Count < 1) { return; }
            if (_iScenePlayID <= 0) { return; }
            _iScenePlayID--;
            ReloadFile(_lstSceneFile[_iScenePlayID]);
        }
        //播放下一节目段
        public void NextSceneFile()
        {
            // Stepping forward stops at the last scene. A negative index (the whole program, which
            // opens on the first scene) is raised to 0 before the increment, so Next plays the
            // second scene; with one scene there is none.
            if (_lstSceneFile == null || _lstSceneFile.Count < 2) { return; }
            if (_iScenePlayID >= _lstSceneFile.Count - 1) { return; }
            if (_iScenePlayID < 0) { _iScenePlayID = 0; }//从播放分区打开的时候
            _iScenePlayID++;
            ReloadFile(_lstSceneFile[_iScenePlayID]);
        }
        public void SetWindowUI()
        {
            // Like SetSceneUI it respects bDisState, and it also shows the overlay.
            if (bDisState != 0 && !this.Visible)
            {
                this.Visible = true;
            }
            if (!uiDesg.Visible)
            {
                uiDesg.Visible = true;
            }
        }
        public void SetWindowData(XmlElement xewindow)
        {
            if (iWindowID == -1)
            {
                this.Refresh();
            }
            // Finds the element's index with DataCenter.QueryWindowIndex and sizes the overlay
            // from it. A null or unknown element leaves an empty overlay and no clones.
            iWindowID = DataCenter.QueryWindowIndex(xewindow);
            //播放器界面设置分区的大小
            if (iWindowID < 0) { uiDesg.SetRect(null); }
            else
            {
                uiDesg.SetRect(xewindow);

            }

            if (xewindow == null || iWindowID < 0)
            {
                ClearClone();
            }
            if (xewindow == null)
            {
                _sSelectNodeID = null;
                return;
            }
            _sSelectNodeID = xewindow.GetAttribute("_id");
            if (!xewindow.HasAttribute("_clone"))
            {
                ClearClone();
                return;
            }
            List<string> lstc = new List<string>();
            string[] ss;
            // Parses entries such as "10,20,100,50;30,40,60,60;". Each non-empty segment between
            // ';' separators is kept when it has at least four comma fields, and ';' is appended
            // to it again.
            string sclone = xewindow.GetAttribute("_clone");
            if (sclone.Length > 0)
            {
                string[] ssa = sclone.Split(';');
                foreach (string si in ssa)
                {
                    if (si.Length >= 1)
                    {
                        ss = si.Split(',');
                        if (ss.Length >= 4)
                        {
                            lstc.Add(si + ";");
                        }
                    }
                }
            }
            // Clones are hidden only when _clonevis is exactly "0"; a missing attribute reads as
            // an empty string and shows them.
            bool bvis = xewindow.GetAttribute("_clonevis") != "0";
            SetWindowClone(lstc, bvis);
        }
        /// <summary>
        /// Disposes the tracked clones from the front, then sweeps the form's controls for any
        /// remaining ucClone. If lstClone is null or empty, it returns at once and the sweep is
        /// skipped too.
        /// </summary>
        private void ClearClone()
        {
            if (lstClone == null || lstClone.Count < 1)
            {
                return;
            }
            ucClone clone;
            do
            {
                clone = lstClone[0];
                lstClone.RemoveAt(0);
                if (this.Controls.Contains(clone))
                {
                    this.Controls.Remove(clone);
                }
                clone.Dispose();
            } while (lstClone.Count >= 1);
            List<Control> lstc = GetWindowClone();
            if (lstc.Count < 1)
            {
                return;
            }
            do
            {
                Control ctrl = lstc[0];
                lstc.RemoveAt(0);
                if (this.Controls.Contains(ctrl))
                {
                    this.Controls.Remove(ctrl);
                }
                ctrl.Dispose();
            } while (lstc.Count >= 1);
        }
        private List<Control> GetWindowClone()
        {
            List<Control> lstCtrl = new List<Control>();
            foreach (Control ctrl in this.Controls)
            {
                if (ctrl is ucClone)
                {
                    lstCtrl.Add(ctrl);
                }
            }
            return lstCtrl;
        }
        /// <summary>
        /// Does nothing unless lstClone exists. It resizes the clone list to match lstc without
        /// recreating the clones that remain: with 3 clones and 1 entry, the last two are removed
        /// and disposed; with 1 clone and 3 entries, two new clones take entries 1 and 2. Finally,
        /// every clone is positioned from its own entry and given bvis.
        /// </summary>
        public void SetWindowClone(List<string> lstc, bool bvis)
        {
            if (lstClone == null)
            {
                return;
            }
            if (lstc == null || lstc.Count < 1)
            {
                ClearClone();
                return;
            }
            int len1 = lstClone.Count;
            int len2 = lstc.Count;
            int len = Math.Abs(len1 - len2);
            if (len1 > len2)
            {
                int ia = 0;
                for (int i = 1; i <= len; i++)
                {
                    ia = len1 - i;
                    ucClone clone = lstClone[ia];
                    lstClone.RemoveAt(ia);
                    if (this.Controls.Contains(clone))
                    {
                        this.Controls.Remove(clone);
                    }
                    clone.Dispose();
                }
            }
            else if (len1 < len2)
            {
                for (int i = 0; i < len; i++)
                {
                    ucClone clone = new ucClone(bvis);
                    clone.resetRect = SetWindowCloneRect;
                    lstClone.Add(clone);
                    string sclone = lstc[len1 + i];
                    this.Controls.Add(clone);
                    clone.SetRect(sclone);
                }
            }
            for (int i = 0; i < lstClone.Count; i++)
            {
                ucClone clone = lstClone[i];
                clone.SetRect(lstc[i]);
                clone.Visible = bvis;
            }
        }
        /// <summary>
        /// Reverses the parsing in SetWindowData. Each clone's bounds become
        /// "left,top,width,height;" in list order; for example, two clones give
        /// "0,0,50,40;60,0,50,40;". New clones call this through resetRect.
        /// </summary>
        public void SetWindowCloneRect()
        {
            XmlElement xewindow = DataCenter.GetXmlWindow();
            if (xewindow == null)
            {
                return;
            }
            if (lstClone == null || lstClone.Count < 1)
            {
                return;
            }
            StringBuilder sb = new StringBuilder();
            foreach (ucClone clone in lstClone)
            {
                sb.Append(clone.Left + "," + clone.Top + "," + clone.Width + "," + clone.Height + ";");
            }
            xewindow.SetAttribute("_clone", sb.ToString());
        }
        public void SetCloneVis(bool bvis)
        {
        }
        /// <summary>
        /// Appends at the end, so index alignment holds only when the new window is also the
        /// scene's last child. Missing attributes become 0.
        /// </summary>
        public void AddWindowRect(XmlElement xewindow)
        {
            if (xewindow == null)
            {
                return;
            }
            int left = 0;
            int top = 0;
            int width = 0;
            int height = 0;

            Int32.TryParse(xewindow.GetAttribute("left"), out left);
            Int32.TryParse(xewindow.GetAttribute("top"), out top);
            Int32.TryParse(xewindow.GetAttribute("width"), out width);
            Int32.TryParse(xewindow.GetAttribute("height"), out height);

            lstRect.Add(new Rectangle(left, top, width, height));
        }
        /// <summary>
        /// Removes the selected entry, and later entries shift down one index, matching the removal
        /// of that child from the scene. With no selection, or an out-of-range index, nothing
        /// changes.
        /// </summary>
        public void DeleteWindowRect()
        {
            if (iWindowID < 0 || iWindowID >= lstRect.Count) { return; }
            uiDesg.SetRect(null);
            try
            {
                lstRect.RemoveAt(iWindowID);
                iWindowID = -1;
            }
            catch
            {
            }
            ClearClone();
        }
        public void SetMatterUI()
        {
            if (bDisState != 0 && !this.Visible)
            {
                this.Visible = true;
            }
        }
        /// <summary>
        /// For the listed single-content types, the selected id is that of the parent window, so
        /// the selection refers to the window; any other type selects the content's own id.
        /// </summary>
        public void SetMatterData(XmlElement xematter)
        {
            if (xematter == null)
            {
                _sSelectNodeID = null;
                return;
            }
            switch (xematter.GetAttribute("_designer"))
            {
                case "static":
                case "subtitle":
                case "sensor":
                case "dclock":
                case "clock":
                case "timer":
                case "weather":
                case "avcap":
                    XmlElement xewindow = DataCenter.GetXmlWindow();
                    if (xewindow == null) { break; }
                    _sSelectNodeID = xewindow.GetAttribute("_id");
                    break;
                default:
                    _sSelectNodeID = xematter.GetAttribute("_id");
                    break;
            }
        }
        #endregion

        #region form
        private void tsmiScene_Click(object sender, EventArgs e)
        {
            DataCenter.uiTree.NewScene();
        }
        private void tsmiRemove_Click(object sender, EventArgs e)
        {
            DataCenter.uiTree.RemoveSceneByEdit();
        }
        private void tsmiWindow_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
            // The item's Tag is the window type, such as "clock", and its localized text becomes
            // the display name.
            string stag = tsmi.Tag.ToString();
            dataMain.CreateWindow(stag, tsmi.Text);
            DataCenter.XmmlUpdate();
        }
        private void tsmiStart_Click(object sender, EventArgs e)
        {
            // Timed programs are checked unless play resumes from pause. If playback has started
            // and the software lock is on, the main window is hidden, a password form opens
            // minimized, and this form is disabled.
            DataCenter.uiMain.PlayState("play", this, false);
            if (bPlayState != 2)
            {
                dataMain.CheckTimeXmml();
            }
            if (DataCenter.uiEditPlay.bPlayState == 1 && DataCenter.Softwarelock)
            {
                adminPasswordIn frm = new adminPasswordIn(false, false);
                DataCenter.uiMain.Hide();
                frm.Show();
                frm.WindowState = FormWindowState.Minimized;

                this.Enabled = false;
            }
        }
        private void tsmiPause_Click(object sender, EventArgs e)
        {
            DataCenter.uiMain.PlayState("pause", this, false);
        }
        private void tsmiStop_Click(object sender, EventArgs e)
        {
            DataCenter.uiMain.PlayState("stop", this, false);
        }

        private void tsmiTopMain_Click(object sender, EventArgs e)
        {
            DataCenter.uiMain.SetTopMain();
        }

        private void tsmiMainLocation_Click(object sender, EventArgs e)
        {
            // Places the main window 100 pixels right of and below this form's top-left corner; a
            // form at 0,0, for example, puts it at 100,100.
            DataCenter.uiMain.Location = new Point(this.Left + 100, this.Top + 100);
        }

        private void tsmiTop_Click(object sender, EventArgs e)
        {
            // Modes 0 and 2 both switch to always-on-top, and mode 1 switches it off.
            bool btop = false;
            switch (bTopState)
            {
                case 0:
                case 2:
                    btop = true;
                    break;
                case 1:
                    btop = false;
                    break;
            }
            //3 主窗口 2-10直属于编辑窗口
            //播放器置顶的三种状态全部由这里主动设置为播放窗口置顶状态
            DataCenter.uiMain.SetTopOrNo(btop, 2);
            DataCenter.uiMain.SetTopOrNoByEdit();
        }
        private void tsmiHide_Click(object sender, EventArgs e)
        {
            DataCenter.uiMain.SetHideOrShow(false, 1);
            DataCenter.uiMain.SetHideOrShowByEdit();
        }
        private void tsmiCopyOrPaste_Click(object sender, EventArgs e)
        {
            // Uses the same handling as uiDesg's modes 18 and 19, which also ends in a save.
            ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
            string stag = tsmi.Tag.ToString();
            switch (stag)
            {
                case "copy":
                    uiDesg_mouseEvent(18);
                    break;
                case "paste":
                    uiDesg_mouseEvent(19);
                    break;
            }
        }

        #endregion

        #region player
        //clear播放器
        public void ClearPlayer()
        {
            // Skips when the player is already cleared or not open, because ClosePlayer also sets
            // this flag. After clearing, it sleeps 100 ms on the calling thread.
            if (bPlayerClear)
            {
                return;
            }
            try
            {
                ProgramLog.OutputString("播放清理中");
                playDll.delPlayerDoClear();
                ProgramLog.OutputString("播放已经被清理结束了");
                bPlayerClear = true;
                System.Threading.Thread.Sleep(100);
            }
            catch { }
        }
        //close播放器
        public void ClosePlayer()
        {
            // Returns at once when no player is open. Closing also stops the restart thread, which
            // would otherwise reopen the player. If the close throws, the flags stay false and a
            // later call tries again.
            if (bPlayerClose)
            {
                return;
            }
            try
            {
                ProgramLog.OutputString("播放结束中");

                playDll.delPlayerWindowClose();
                if (m_tempGCCollectThread != null && m_tempGCCollectThread.IsAlive)
                {
                    m_tempGCCollectThread.Abort();
                }
                ProgramLog.OutputString("播放已经被结束了");

                bPlayerClose = true;
                bPlayerClear = true;
            }
            catch
            {
                return;
            }
        }
        /// <summary>
        /// Preview variant: the player draws into uiDesg at the form's full size with
        /// DataCenter.playMode.
        /// </summary>
        private void CreatePlayer(string sfile)
        {
            try
            {
                ClosePlayer();
                CreatePlayer(uiDesg.Handle, 0, 0, this.Width, this.Height, sfile, DataCenter.playMode);
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Background thread running GCCollect; it exists only if restart.txt was present when the
        /// player was created.
        /// </summary>
        Thread m_tempGCCollectThread = null;
        /// <summary>
        /// Copies of the last CreatePlayer arguments, which GCCollect uses to reopen the player the
        /// same way.
        /// </summary>
        int m_ix = 0;// use to recreate player
        int m_iy = 0;
        int m_iw = 0;
        int m_ih = 0;
        uint m_umode = 0;
        /// <summary>
        /// 垃圾回收
        /// </summary>
        private void GCCollect()
        {
            // restart.txt holds "reset:gc" in seconds; "3600:600", for example, reopens the player
            // every hour and collects garbage every ten minutes, checking every 10 s, so timing is
            // accurate only to that step. A value of 0 turns that part off, and a missing second
            // field means no collection. The start counters advance by whole intervals instead of
            // restarting, so a late check does not push later ones back. A parse error or Abort
            // ends the thread.
            int startResetTickCount = Environment.TickCount;
            int startGCTickCount = Environment.TickCount;
            try
            {
                string strGCSetFilename = DataCenter.GetRunDir() + "restart.txt";

                if (!File.Exists(strGCSetFilename))
                {
                    return;
                }
                string num = System.IO.File.ReadAllText(strGCSetFilename, System.Text.Encoding.UTF8);
                string[] strArry = num.Split(':');

                if (strArry.Length < 1)
                {
                    return;
                }
                uint nReset = UInt32.Parse(strArry[0]);
                uint nGC = 0;

                if (strArry.Length > 1)
                {
                    nGC = UInt32.Parse(strArry[1]);
                }
                while (true)
                {
                    if (nReset != 0)
                    {
                        if ((System.Environment.TickCount - startResetTickCount) > (nReset * 1000))
                        {
                            playDll.delPlayerWindowClose();
                            playDll.delPlayerWindowOpen(m_IptHand, m_ix, m_iy, m_iw, m_ih, DataCenter.sRunDll, m_strCurrentPlayFileName, m_umode);
                            startResetTickCount += (int)nReset * 1000;
                        }
                    }
                    if (nGC != 0)
                    {
                        if ((System.Environment.TickCount - startGCTickCount) > (nGC * 1000))
                        {
                            System.GC.Collect();//边播边收集垃圾
                            startGCTickCount += (int)nGC * 1000;
                        }
                    }

                    System.Threading.Thread.Sleep(10000);
                }
            }
            catch
            {
                return;
            }
        }
        //create播放器
        private int CreatePlayer(IntPtr ihand, int ix, int iy, int iw, int ih, string sfile, uint umode)
        {
            // Opens the player. When restart.txt exists, the arguments are stored for GCCollect
            // and any previous helper thread is replaced. The open flags are cleared only after a
            // successful call; on an exception, the message is shown and -1 is returned with the
            // flags unchanged.
            try
            {
                int iRe = playDll.delPlayerWindowOpen(ihand, ix, iy, iw, ih, DataCenter.sRunDll, sfile, umode);
                string strGCSetFilename = DataCenter.GetRunDir() + "restart.txt";

                if (File.Exists(strGCSetFilename))
                {
                    m_strCurrentPlayFileName = sfile;
                    m_ix = ix;
                    m_iy = iy;
                    m_iw = iw;
                    m_ih = ih;
                    m_umode = umode;
                    m_IptHand = ihand;


                    if (m_tempGCCollectThread != null && m_tempGCCollectThread.IsAlive)
                    {
                        m_tempGCCollectThread.Abort();
                    }
                    m_tempGCCollectThread = new Thread(new ThreadStart(GCCollect));
                    m_tempGCCollectThread.Start();
                }
                bPlayerClose = false;
                bPlayerClear = false;
                return iRe;
            }
            catch (System.Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
            return -1;
        }
        //reload播放器
        public void ReloadFile(string sfile)
        {
            // Works only on an open player. It records the file as the one GCCollect reopens and
            // marks the player as holding content, so ClearPlayer will act again.
            if (bPlayerClose) { return; }
            try
            {
                playDll.delPlayerDoLoad(sfile);
                m_strCurrentPlayFileName = sfile;
                bPlayerClear = false;
                ProgramLog.OutputString("加载节目单完成");
            }
            catch { }
        }
        public void RefreshXmml(byte bmode)
        {
            // Mode 10 means the window's content changed, so it is saved first. The player is
            // cleared but left open, so CreateDemoXmml can load into it.
            if (bmode == 10)
            {
                XmmlUpdate(true);//该分区有内容改变
            }
            ClearPlayer();
            CreateDemoXmml(bmode);
        }
        //preview选择分区时调用
        public void CreateDemoXmml(byte bmode)
        {
            ProgramLog.OutputString("分析节目单基本属性");
            // Builds a one-window preview document: it makes sure the temp directory exists,
            // deletes the previous sEditFile, and then copies the current window's attributes and,
            // if content is selected, an imported copy of that content.
            bool bRe = StringOperate.CreateDir(DataCenter.GetRunTemp(), 0);
            if (!bRe)
            {
                ProgramLog.OutputString("CreateDemoXmml:create temp error");
                return;
            }
            bRe = StringOperate.DeleteFile(sEditFile);
            if (!bRe)
            {
                ProgramLog.OutputString("CreateDemoXmml:delete file error");
                return;
            }
            // bautoLoad classifies the selection. 0 means nothing valid is selected: the overlay
            // is hidden, the boxes are repainted and no file is written. 1 means a window without
            // content, and 2 means a window with content. With 1, the file is written and loaded
            // only when the window has a frame that the _fdismode check allows.
            byte bautoLoad = 2;
            if (DataCenter.GetXmlScene() == null || DataCenter.GetXmlWindow() == null || iWindowID < 0 || iWindowID >= lstRect.Count)
            {
                bautoLoad = 0;
                if (uiDesg.Visible)
                {
                    uiDesg.Visible = false;
                }
                ThisPaint();
                return;//播放预览这里没有选中分区
            }
            else if (DataCenter.GetXmlWindow() != null && DataCenter.GetXmlMatter() == null)
            {
                bautoLoad = 1;
                if (!uiDesg.Visible)
                {
                    uiDesg.Visible = true;
                }
            }
            XmlElement xe = null;
            XmlDocument xmlDoc = XmlOperate.CreateMediaOrPlay(out xe, 0);
            if (xe == null || xmlDoc == null)
            {
                return;
            }
            XmlElement xeprogram = xmlDoc.CreateElement("program");
            xe.AppendChild(xeprogram);
            XmlElement xescene = xmlDoc.CreateElement("scene");
            xeprogram.AppendChild(xescene);
            xeprogram = xmlDoc.CreateElement("window");
            foreach (XmlAttribute xa in DataCenter.GetXmlWindow().Attributes)
            {
                xeprogram.SetAttribute(xa.Name, xa.Value);
            }
            // Dropping left and top makes the preview play at the origin of the player area.
            xeprogram.RemoveAttribute("left");
            xeprogram.RemoveAttribute("top");
            XmlOperate.AppendMusic(xescene, false, 0);
            //写入xescene节点
            XmlElement xematter = DataCenter.GetXmlMatter();
            if (xematter != null)
            {
                List<XmlElement> lstdel = null;
                xescene.AppendChild(xeprogram);
                // ImportNode copies the content into the preview document, so the changes below
                // are made on that copy.
                XmlElement xematteri = (XmlElement)xmlDoc.ImportNode(xematter, true);
                xeprogram.AppendChild(xematteri);
                XmlOperate.CheckXmlMatter(xematteri, out lstdel, false);
                switch (xematter.GetAttribute("_designer"))
                {
                    case "subtitle":
                    case "weather":
                    case "web":
                    case "rtext":
                    case "msword":
                    case "msexcel":
                    case "mspowerpoint":
                        XmlOperate.CopyElement(xematteri, xematter, true);
                        break;
                    case "table":
                        {
                            // A _source that does not exist as given is looked up under the
                            // program's _dir attribute. TableEdit is shown and closed at once to
                            // produce the table files. Its results replace _source, _img, _name
                            // (an empty name becomes a fixed default text), the lock settings and
                            // the source children, one for each rendered picture, named temp path
                            // + guid + index + ".bmp".
                            string sfile = xematteri.GetAttribute("_source");
                            if (!File.Exists(sfile))
                            {
                                sfile = this.xeprogram.GetAttribute("_dir") + "\\" + sfile;
                            }
                            TableEdit demoTable = new TableEdit(sfile, xematteri.InnerText, xematteri.GetAttribute("_name"), xematteri.GetAttribute("_lockColumn"), xematteri.GetAttribute("_lockRow"));//使用sEditFile时无法显示
                            demoTable.Show();
                            demoTable.Close();
                            xematteri.SetAttribute("_source", demoTable.sTableFile);
                            xematteri.SetAttribute("_img", demoTable._sImgFile);
                            if (!String.IsNullOrEmpty(demoTable.tableName))
                            {
                                xematteri.SetAttribute("_name", demoTable.tableName);
                            }
                            else
                            {
                                xematteri.SetAttribute("_name", "无标题");
                            }
                            xematteri.SetAttribute("_lockColumn", demoTable.lockColumn + "");
                            xematteri.SetAttribute("_lockRow", demoTable.lockRow + "");
                            // Children are removed from the back so that the remaining indexes
                            // stay valid.
                            int sicount = xematteri.ChildNodes.Count;//删节点要从后向前删除，不能从前到后
                            for (int i = (sicount - 1); i >= 0; i--)
                            {
                                if (xematteri.ChildNodes[i].Name == "source")
                                {
                                    xematteri.RemoveChild(xematteri.ChildNodes[i]);
                                }
                            }
                            for (int i = 0; i < demoTable.picCount; i++)
                            {
                                XmlElement xes = xematteri.OwnerDocument.CreateElement("source");
                                xes.SetAttribute("type", "0x00000001");
                                xes.SetAttribute("options", "0x00010000");
                                xes.InnerXml = DataCenter.GetRunTemp() + demoTable.guid + i + ".bmp";
                                xematteri.AppendChild(xes);
                            }
                            XmlOperate.CopyElement(xematteri, xematter, true);
                        }
                        break;
                    case "clock"://判断preview显示的分区节目的分类为clock
                        XmlOperate.ClockComb(xematteri);
                        break;
                }

                // lstdel holds the elements that CheckXmlMatter marked, and they are removed from
                // the window copy.
                foreach (XmlElement xe2 in lstdel)//大概是删除存在预览这种特殊情况的XmlElement
                {
                    xeprogram.RemoveChild(xe2);
                }
                lstdel.Clear();
            }
            XmlElement xeprogram5 = xeprogram;
            {
                bool bDebug = false;
                {
                    string sDebug;
                    //if bdebug为true，表明选中的分区为可单删的特殊情况
                    if ((sDebug = xeprogram5.GetAttribute("_fdismode")) != null)
                    {
                        switch (sDebug)
                        {
                            case "2":
                            case "3":
                                break;
                            case "0":
                            case "1":
                                bDebug = true;//播放界面预览表面窗口集所选的为单位也可以
                                break;
                            default:
                                bDebug = false;
                                break;
                        }
                    }
                }

                int a = 0;
                int a2 = 0;
                int a3 = 0;
                // The second-hand size is half the smaller inner side minus 10, floored at 0. For
                // example, width 200, height 100 and _fwidth 5 give 190 and 90, so 90 / 2 - 10 =
                // 35 and the text becomes "35,0,0,0,0,0,0,0".
                Int32.TryParse(xewindow.GetAttribute("_fwidth"), out a3);
                Int32.TryParse(xewindow.GetAttribute("width"), out a);
                Int32.TryParse(xewindow.GetAttribute("height"), out a2);
                int a6 = a - a3 * 2;
                int a7 = a2 - a3 * 2;
                int a8 = 0;
                if (a6 >= a7) { a8 = a7; }
                else { a8 = a6; }
                a8 = a8 / 2 - 10;
                if (a8 < 1) { a8 = 0; }

                // This loop walks the children of the xewindow field, not the preview copy, so the
                // setting is written into the edited data.
                foreach (XmlElement xe4 in xewindow.ChildNodes)
                {
                    if (xe4.GetAttribute("_designer") != "clock") { continue; }
                    foreach (XmlElement xe5 in xe4.ChildNodes)
                    {
                        if (xe5.Name != "property") { continue; }
                        if (xe5.GetAttribute("name") != "secondhandshape") { continue; }
                        xe5.SetAttribute("type", "5");
                        xe5.InnerText = a8 + ",0,0,0,0,0,0,0";
                    }
                }

                // When a frame is allowed, AppendFrame adds it to the scene; without one, a
                // selection classed 0 or 1 stops here and no preview file is written.
                if ((xeprogram5.GetAttribute("_frame") == "1") && (bDebug != false))
                {
                    XmlOperate.AppendFrame(xeprogram5, xescene, 0);
                }
                else if (bautoLoad <= 1)
                {
                    return;
                }

                // Clones are appended when the window copy carries _clone. A failed save is
                // ignored, and LoadXmmlFile then returns false because the file was deleted
                // earlier.
                if (xeprogram5.HasAttribute("_clone"))
                {
                    XmlOperate.AppendCone(xeprogram5, 1);
                }

                try
                {
                    xmlDoc.Save(sEditFile);
                }
                catch { }
                ProgramLog.OutputString("正常生成节目单完成，并播放");
                LoadXmmlFile(sEditFile);
            }
        }
        /// <summary>
        /// Shows the overlay, then either creates a player for the file or reloads it into the open
        /// player. Returns false only when the file is missing.
        /// </summary>
        public bool LoadXmmlFile(string sfile)
        {
            if (!File.Exists(sfile)) { return false; }
            if (!uiDesg.Visible)
            {
                uiDesg.Visible = true;
            }
            if (bPlayerClose)
            {
                CreatePlayer(sfile);
            }
            else
            {
                ReloadFile(sfile);
            }
            return true;
        }
        #endregion

        #region sort
        /// <summary>
        /// Snaps the selected window against the other boxes, looking only at edges, not at overlap
        /// on the other axis. "left" takes the largest right edge that lies before its left,
        /// defaulting to 0: with its left at 300 and other right edges at 120 and 250, X becomes
        /// 250. "right" takes the smallest left edge past its right, defaulting to the form width:
        /// with form width 800, a 200-wide box ending at 300 and another box starting at 500, X
        /// becomes 300.
        /// </summary>
        public void MoveByNear(string stag)
        {
            int ivalue = 0;
            if (iWindowID == -1 || iWindowID >= lstRect.Count)
            {
                return;
            }

            Rectangle rc = lstRect[iWindowID];
            switch (stag)
            {
                case "left":
                    foreach (Rectangle rci in lstRect)
                    {
                        if (rci.Right > ivalue && rci.Right < rc.Left)
                        {
                            ivalue = rci.Right;
                        }
                    }
                    rc.X = ivalue;
                    SetUIDesgRect(rc.Left, "x");
                    break;
                case "up":
                    foreach (Rectangle rci in lstRect)
                    {
                        if (rci.Bottom < rc.Top && ivalue < rci.Bottom)
                        {
                            ivalue = rci.Bottom;
                        }
                    }
                    rc.Y = ivalue;
                    SetUIDesgRect(rc.Top, "y");
                    break;
                case "right":
                    ivalue = this.Bounds.Width;
                    foreach (Rectangle rci in lstRect)
                    {
                        if (rc.Right < rci.Left && rci.Left < ivalue)
                        {
                            ivalue = rci.Left;
                        }
                    }
                    rc.X = ivalue - rc.Width;
                    SetUIDesgRect(rc.Left, "x");
                    break;
                case "down":
                    ivalue = this.Height;
                    foreach (Rectangle rci in lstRect)
                    {
                        if (rci.Top > rc.Bottom && rci.Top < ivalue)
                        {
                            ivalue = rci.Top;
                        }
                    }
                    rc.Y = ivalue - rc.Height;
                    SetUIDesgRect(rc.Top, "y");
                    break;
            }
        }

        /// <summary>
        /// Position changes save through mode 1, and size changes go through mode 2, which defers
        /// the full update. An unchanged value returns without saving.
        /// </summary>
        public void SetUIDesgRect(int ival, string smode)
        {
            switch (smode)
            {
                case "x":
                    if (uiDesg.Left == ival) { return; }
                    uiDesg.Left = ival;
                    uiDesg_mouseEvent(1);
                    break;
                case "y":
                    if (uiDesg.Top == ival) { return; }
                    uiDesg.Top = ival;
                    uiDesg_mouseEvent(1);
                    break;
                case "w":
                    if (uiDesg.Width == ival) { return; }
                    uiDesg.Width = ival;
                    uiDesg_mouseEvent(2);
                    break;
                case "h":
                    if (uiDesg.Height == ival) { return; }
                    uiDesg.Height = ival;
                    uiDesg_mouseEvent(2);
                    break;
            }
        }

        //内容全屏显示
        public void FullScreen()
        {
            // If the overlay is already full size, only its origin is corrected, using mode 1;
            // otherwise it fills the form and is committed at once with mode 3.
            if (uiDesg.Size == this.Size)
            {
                if (uiDesg.Location == Point.Empty) { return; }
                uiDesg.Location = Point.Empty;
                uiDesg_mouseEvent(1);
            }
            else
            {
                uiDesg.SetBounds(0, 0, this.Width, this.Height);
                uiDesg_mouseEvent(3);
            }
        }

        //内容水平全屏或内容水平半屏或垂直全屏或垂直半屏
        public void SetHoriOrVeriFull(byte bmode)
        {
            // The full modes also move the edge to 0, while the half modes keep the current left
            // or top; for example, a form width of 800 gives a width of 400 at the existing left.
            // Integer division drops an odd pixel.
            switch (bmode)
            {
                case 14:
                    if (uiDesg.Width == this.Width) { return; }
                    uiDesg.Left = 0;
                    uiDesg.Width = this.Width;
                    break;
                case 15:
                    if (uiDesg.Width == this.Width / 2) { return; }
                    uiDesg.Width = this.Width / 2;
                    break;
                case 16:
                    if (uiDesg.Height == this.Height) { return; }
                    uiDesg.Top = 0;
                    uiDesg.Height = this.Height;
                    break;
                case 17:
                    if (uiDesg.Height == this.Height / 2) { return; }
                    uiDesg.Height = this.Height / 2;
                    break;
            }
            uiDesg_mouseEvent(2);
        }
        /// <summary>
        /// With a form of 800x600 and an overlay of 200x100, the location becomes 300,250; odd
        /// differences round down.
        /// </summary>
        private void SetRectMid()
        {
            int ix = 0;
            int iy = 0;
            ix = (this.Width - uiDesg.Width) / 2;
            iy = (this.Height - uiDesg.Height) / 2;
            Point point = new Point(ix, iy);
            if (point == uiDesg.Location) { return; }
            uiDesg.Location = point;
            uiDesg_mouseEvent(1);
        }
        #endregion

        #region user method

        /// <summary>
        /// Resets the unsaved flag, clears and then closes the player, forgets all boxes and the
        /// selection, and invalidates the form so it repaints.
        /// </summary>
        public void ClearEdit()
        {
            bXmmlUpdate = false;
            ClearPlayer();
            ClosePlayer();
            lstRect.Clear();
            iWindowID = -1;
            if (uiDesg.Visible)
            {
                uiDesg.Visible = false;
            }
            this.Invalidate();
        }

        /// <summary>
        /// Sets the menu layout by play state. When stopped with no scene, it offers only a new
        /// scene. When stopped with a scene, it offers the remove, window creation, start and
        /// clipboard items; paste appears only when the tree has something to paste, and weather
        /// only when GetLangID returns 2052. Playing offers pause and stop; paused offers start and
        /// stop. The top item shows the top or no-top text.
        /// </summary>
        public void RefreshUI()
        {
            switch (bPlayState)
            {
                case 0:
                    if (DataCenter.GetXmlScene() == null)
                    {
                        tsmiRemove.Visible = false;
                        tsmiScene.Visible = true;
                        tsmiStart.Visible = tsmiPause.Visible = tsmiStop.Visible = tss1.Visible = false;
                        tsmiWindow.Visible = false;
                        tss2.Visible = false;
                        tss3.Visible = true;
                        tss5.Visible = false;
                        tsmiCopy.Visible = false;
                        tsmiPaste.Visible = false;
                    }
                    else
                    {
                        tsmiScene.Visible = false;
                        tsmiRemove.Visible = true;
                        tss2.Visible = true;
                        tsmiWindow.Visible = true;
                        tss3.Visible = true;
                        tsmiStart.Visible = true;
                        tsmiPause.Visible = false;
                        tsmiStop.Visible = false;
                        if (!DataCenter.operatorLogin)
                        {
                            tss1.Visible = true;
                            tss5.Visible = true;
                        }
                        tsmiCopy.Visible = true;
                        tsmiPaste.Visible = DataCenter.uiTree.RefreshPasteUI();
                        tsmiWeather.Visible = DataCenter.GetLangID() == 2052;
                        tsmiAvcap.Visible = false;
                        tsmiWebs.Visible = false;
                    }
                    break;
                case 1:
                    tsmiStart.Visible = false;
                    tsmiPause.Visible = true;
                    tsmiStop.Visible = true;
                    tsmiRemove.Visible = false;
                    tsmiScene.Visible = false;
                    tsmiWindow.Visible = false;
                    tss2.Visible = false;
                    tss3.Visible = false;
                    tss5.Visible = false;
                    tsmiCopy.Visible = false;
                    tsmiPaste.Visible = false;
                    break;
                case 2:
                    tsmiStart.Visible = true;
                    tsmiPause.Visible = false;
                    tsmiStop.Visible = true;
                    tsmiRemove.Visible = false;
                    tsmiScene.Visible = false;
                    tsmiWindow.Visible = false;
                    tss2.Visible = false;
                    tss3.Visible = false;
                    tss5.Visible = false;
                    tsmiCopy.Visible = false;
                    tsmiPaste.Visible = false;
                    break;
                default:
                    break;
            }
            switch (bTopState)
            {
                case 0:
                case 2:
                    tsmiTop.Text = sTop;
                    break;
                case 1:
                    tsmiTop.Text = sNoTop;
                    break;
                default:
                    break;
            }
        }

        public void StartShortcut(bool bstart)
        {
            KeyPreview = bstart;
        }

        public void DeletePlayFile()
        {
            StringOperate.DeleteFile(sEditFile);
        }
        /// <summary>
        /// Hit test with inclusive edges over lstRect in order, where the first match is selected
        /// through dataMain. For example, a point on the shared edge of windows 0 and 1 selects
        /// window 0.
        /// </summary>
        private bool SelectWindow(int ix, int iy)
        {
            int i = 0;
            foreach (Rectangle rect1 in lstRect)
            {
                if (rect1.Left <= ix && ix <= rect1.Right && rect1.Top <= iy && iy <= rect1.Bottom)
                {
                    dataMain.SelectWindow(i);
                    uiDesg.Enabled = true;
                    return true;
                }
                i++;
            }
            return false;
        }
        /// <summary>
        /// Splits the form evenly among the scene's windows. With a width of 800 and three windows,
        /// each gets width 266 at lefts 0, 266 and 532, leaving 2 pixels unused. The overlay is
        /// resized from the current window, and mode 3 commits and saves.
        /// </summary>
        private void ArreyAll(byte bmode)
        {
            XmlElement xescene = DataCenter.GetXmlScene();
            if (xescene == null)
            {
                return;
            }
            int icount = xescene.ChildNodes.Count;
            int iw = 0;
            int iy = 0;
            switch (bmode)
            {
                case 1:
                    iw = (this.Width / icount);
                    foreach (XmlElement xewindow in xescene.ChildNodes)
                    {
                        xewindow.SetAttribute("left", iy.ToString());
                        xewindow.SetAttribute("width", iw.ToString());
                        iy += iw;
                    }
                    uiDesg.SetRect(DataCenter.GetXmlWindow());
                    break;
                case 2:
                    iw = (this.Height / icount);
                    foreach (XmlElement xewindow in xescene.ChildNodes)
                    {
                        xewindow.SetAttribute("top", iy.ToString());
                        xewindow.SetAttribute("height", iw.ToString());
                        iy += iw;
                    }
                    uiDesg.SetRect(DataCenter.GetXmlWindow());
                    break;
                default:
                    break;
            }
            uiDesg_mouseEvent(3);
        }
        public int GetEditIndex()
        {
            return iScreenIndex;
        }
        public int GetIndexByDir()
        {
            // Converts a one-based screen index to zero-based; indexes 0 and 1 both map to 0.
            if (iScreenIndex > 0)
            {
                return iScreenIndex - 1;
            }
            return 0;
        }
        public void ShowRtfImg(int imode)
        {
            uiDesg.ShowRtf(imode);
        }
        public void ContinueEditToRefresh(int itime)
        {
            // Posts a content-changed refresh, and only while stopped.
            if (bPlayState == 0)
            {
                this.BeginInvoke(asyncMethod, 0);
            }
        }
        public void PlayEdit(string sfile, bool btime)
        {
            if (!File.Exists(sfile)) { return; }
            sPlayFile = sfile;
            // Timed playback is posted to run after the current event; otherwise playback starts
            // at once.
            if (btime)
            {
                this.BeginInvoke(asyncMethod, 2);
            }
            else
            {
                PlayStart(sPlayFile, 0);
            }
        }
        public void StopToEditPlay()
        {
            this.BeginInvoke(asyncMethod, 1);
        }

        /// <summary>
        /// Target of every BeginInvoke in this form: 0 refreshes after a content change, 1 reloads
        /// the edit preview, 2 starts the play file, and 3 commits a resize through Event.
        /// </summary>
        private void AsyncDoMethod(int mode)
        {
            switch (mode)
            {
                case 0:
                    //该分区有内容改变
                    this.RefreshXmml(10);
                    break;
                case 1:
                    //播放器界面由播放恢复到编辑，界面恢复
                    this.LoadXmmlFile(this.sEditFile);
                    break;
                case 2:
                    //播放单分区的时候调用
                    this.PlayStart(sPlayFile, 0);
                    break;
                case 3:
                    Event();
                    break;
                default:
                    break;
            }
        }
        #endregion

        private void EditPlay_MouseEnter(object sender, EventArgs e)
        {
            // While playing, the cursor is hidden inside the form and shown again on leaving it.
            // Cursor.Hide and Cursor.Show are counted, so these two handlers must stay paired.
            if (bPlayState == 1)
            {
                Cursor.Hide();
            }
        }

        private void EditPlay_MouseLeave(object sender, EventArgs e)
        {
            if (bPlayState == 1)
            {
                Cursor.Show();
            }
        }
    }
}
