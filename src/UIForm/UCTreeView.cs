/*
 * Hosts the program tabs, a hidden filter box, a toolbar and a three-level tree of scenes (level
 * 0), windows (level 1) and matters (level 2), where every node's Tag holds the XmlElement it
 * shows. Toolbar, menu and drag-drop handlers pass the real edits to DataCenter (dataMain and its
 * static members) and then call DataCenter.XmmlUpdate, while public methods such as CreateScene,
 * CreateWindow, AppendMatter, XmlToTree and the Delete and Move methods add, remove or reorder
 * nodes for an element passed in or for the current selection. A new selection is not loaded at
 * once: it arms a 30 ms one-shot timer, and the tick sends the selected element to the data layer,
 * just as RefreshLang defers relabelling to a 5 ms timer. SetData must run before the control is
 * used. F3 is a registered hot key that switches a filter mode, which saves the root nodes and
 * shows flat clones of the matching leaves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Runtime.InteropServices;

using elvelia.FunctionClass;
using elvelia.UiControl;
using System.Data;
using System.Threading;

namespace elvelia.UIForm
{
    /// <summary>
    /// 左侧树列表类
    /// </summary>
    public class UCTreeView : UserControl
    {
        private IContainer components;

        /// <summary>
        /// Each TabPage's Tag holds one program XmlElement. Tabs are labelled "LED n" by
        /// CreateProgram.
        /// </summary>
        public TabControl tabcProgram;

        private ToolStrip tool;

        private ToolStripButton tsbNew;

        private ToolStripSeparator tss1;

        private ToolStripButton tsbCopy;

        private ToolStripButton tsbPaste;

        private ToolStripButton tsbRemove;

        private ToolStripSeparator tss2;

        private ToolStripButton tsbUp;

        private ToolStripButton tsbDown;

        /// <summary>
        /// Node level gives the kind of element: 0 scene, 1 window, 2 matter. Most handlers cast
        /// the selected node's Tag straight to XmlElement.
        /// </summary>
        private ccTreeView tvXml;

        /// <summary>
        /// Images are stored under _designer type names such as "files" or "subtitle", so a node's
        /// ImageKey only needs to be set to its element's _designer attribute.
        /// </summary>
        private ImageList imglst;

        /// <summary>
        /// Context menu for scene nodes. Each item's Tag is the window type passed to
        /// dataMain.CreateWindow, and its localized Text is the default window name.
        /// </summary>
        private ContextMenuStrip cmCreateWindow;

        private ToolStripMenuItem cmFile;

        private ToolStripMenuItem cmRtf;

        private ToolStripMenuItem cmTable;

        private ToolStripMenuItem cmWeb;

        private ToolStripSeparator tss3;

        private ToolStripMenuItem cmSubtitle;

        private ToolStripMenuItem cmStatic;

        private ToolStripMenuItem cmSensor;

        private ToolStripMenuItem cmTimer;

        private ToolStripMenuItem cmDclock;

        private ToolStripMenuItem cmClock;

        private ToolStripMenuItem cmAvcap;

        private ToolStripMenuItem cmWeather;

        /// <summary>
        /// Shared context menu for window and matter nodes. cmCreateMatter_Opening decides which
        /// items are visible for the node's type.
        /// </summary>
        private ContextMenuStrip cmCreateMatter;

        private ToolStripMenuItem cmSelect;

        private ToolStripMenuItem cmCraete;

        private ToolStripSeparator tss4;

        private ToolStripMenuItem cmRemove;

        /// <summary>
        /// Multiselect is on, so one "select" action can add several matter files.
        /// </summary>
        private OpenFileDialog ofg;

        private ToolStripMenuItem cmComplex;

        /// <summary>
        /// One-shot timer with a 5 ms interval. RefreshLang arms it and timerLang_Tick does the
        /// relabelling.
        /// </summary>
        private System.Windows.Forms.Timer timerLang;

        /// <summary>
        /// One-shot timer with a 30 ms interval, armed by tvXml_AfterSelect. Its tick loads
        /// whatever node is selected at that moment.
        /// </summary>
        private System.Windows.Forms.Timer timer;

        private ToolStripButton tsbWins;

        private ToolStripMenuItem cmRename;

        /// <summary>
        /// Localized scene label plus a trailing space. CreateScene builds new scene names from it.
        /// </summary>
        private string sScene;

        /// <summary>
        /// Set by SetData. It is null until then, so any handler that calls it before SetData
        /// fails.
        /// </summary>
        private DataCenter dataMain;

        /// <summary>
        /// 多线程代理
        /// </summary>
        public SetNameText setNameText;

        /// <summary>
        /// 主界面工具栏 快捷键存储器
        /// </summary>
        private Dictionary<ToolStripItem, System.Windows.Forms.Keys> dirKey;

        /// <summary>
        /// 语言方式
        /// </summary>
        private byte bModeLang;

        private ToolStripSeparator toolStripSeparator1;

        private ToolStripMenuItem cmRenameProgram;

        /// <summary>
        /// 加载opt
        /// </summary>
        private bool bLoad = true;

        /// <summary>
        /// Matter nodes picked with Ctrl+click. All of them share tnPerent as their parent and are
        /// marked by their background colour.
        /// </summary>
        private List<TreeNode> lstSelect = new List<TreeNode>();
        /// <summary>
        /// Visible only while filter mode is on. WndProc switches it on and off when F3 is pressed.
        /// </summary>
        private TextBox tbFilter;
        /// <summary>
        /// The window node that owns every entry in lstSelect. It is null when no Ctrl
        /// multi-selection is in progress.
        /// </summary>
        private TreeNode tnPerent = null;
        private bool isFilter;

        /// <summary>
        /// The original root nodes, saved when filter mode starts and put back into the tree when
        /// it ends. Renames and deletes made while filtering are also applied to this snapshot.
        /// </summary>
        private List<TreeNode> treeNodeBeforFilt = new List<TreeNode>();
        /// <summary>
        /// Clones of the leaf nodes whose text contains the filter text. They are rebuilt on every
        /// change to tbFilter.
        /// </summary>
        private List<TreeNode> treeNodeAfterFilt = new List<TreeNode>();

        /// <summary>
        /// 构造函数
        /// </summary>
        public UCTreeView()
        {           
            // The layout must exist before the hot key is registered, because reading Handle
            // forces the window handle to be created.
            this.InitializeComponent();
            // Registers F3 with no modifiers under id 50203 for this control's handle. Windows
            // then posts WM_HOTKEY to WndProc whichever window has focus.
            RegisterHotKey(this.Handle, 50203, 0, Keys.F3);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The Tag strings on toolbar buttons are the keys SetShortKey looks up
        /// for shortcuts, and tsbUp and tsbDown share one handler that tells them apart by Tag. The
        /// Tag on each window menu item is the window type to create. cmRenameProgram and cmRename
        /// share cmRename_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabcProgram = new TabControl();
            this.tool = new ToolStrip();
            this.tsbNew = new ToolStripButton();
            this.tsbWins = new ToolStripButton();
            this.tss1 = new ToolStripSeparator();
            this.tsbCopy = new ToolStripButton();
            this.tsbPaste = new ToolStripButton();
            this.tsbRemove = new ToolStripButton();
            this.tss2 = new ToolStripSeparator();
            this.tsbUp = new ToolStripButton();
            this.tsbDown = new ToolStripButton();
            this.imglst = new ImageList(this.components);
            this.cmCreateWindow = new ContextMenuStrip(this.components);
            this.cmComplex = new ToolStripMenuItem();
            this.cmFile = new ToolStripMenuItem();
            this.cmRtf = new ToolStripMenuItem();
            this.cmTable = new ToolStripMenuItem();
            this.cmWeb = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.cmSubtitle = new ToolStripMenuItem();
            this.cmStatic = new ToolStripMenuItem();
            this.cmSensor = new ToolStripMenuItem();
            this.cmTimer = new ToolStripMenuItem();
            this.cmDclock = new ToolStripMenuItem();
            this.cmClock = new ToolStripMenuItem();
            this.cmAvcap = new ToolStripMenuItem();
            this.cmWeather = new ToolStripMenuItem();
            this.tss3 = new ToolStripSeparator();
            this.cmRenameProgram = new ToolStripMenuItem();
            this.cmCreateMatter = new ContextMenuStrip(this.components);
            this.cmSelect = new ToolStripMenuItem();
            this.cmCraete = new ToolStripMenuItem();
            this.tss4 = new ToolStripSeparator();
            this.cmRemove = new ToolStripMenuItem();
            this.cmRename = new ToolStripMenuItem();
            this.ofg = new OpenFileDialog();
            this.timerLang = new System.Windows.Forms.Timer(this.components);
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.tbFilter = new TextBox();
            this.tvXml = new ccTreeView();
            this.tool.SuspendLayout();
            this.cmCreateWindow.SuspendLayout();
            this.cmCreateMatter.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabcProgram
            // 
            this.tabcProgram.Dock = DockStyle.Top;
            this.tabcProgram.ItemSize = new Size(60, 20);
            this.tabcProgram.Location = new Point(0, 0);
            this.tabcProgram.Margin = new Padding(0);
            this.tabcProgram.Name = "tabcProgram";
            this.tabcProgram.Padding = new Point(6, 1);
            this.tabcProgram.SelectedIndex = 0;
            this.tabcProgram.Size = new Size(269, 24);
            this.tabcProgram.TabIndex = 0;
            this.tabcProgram.TabStop = false;
            this.tabcProgram.SelectedIndexChanged += new EventHandler(this.tabcProgram_SelectedIndexChanged);
            // 
            // tool
            // 
            this.tool.Font = new Font("Tahoma", 9F);
            this.tool.GripStyle = ToolStripGripStyle.Hidden;
            this.tool.ImageScalingSize = new Size(25, 25);
            this.tool.Items.AddRange(new ToolStripItem[] {
            this.tsbNew,
            this.tsbWins,
            this.tss1,
            this.tsbCopy,
            this.tsbPaste,
            this.tsbRemove,
            this.tss2,
            this.tsbUp,
            this.tsbDown});
            this.tool.Location = new Point(0, 44);
            this.tool.Name = "tool";
            this.tool.Size = new Size(269, 25);
            this.tool.TabIndex = 0;
            // 
            // tsbNew
            // 
            this.tsbNew.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbNew.ImageScaling = ToolStripItemImageScaling.None;
            this.tsbNew.ImageTransparentColor = Color.Magenta;
            this.tsbNew.Name = "tsbNew";
            this.tsbNew.Size = new Size(23, 22);
            this.tsbNew.Tag = "pages";
            this.tsbNew.Text = "new scene";
            this.tsbNew.Click += new EventHandler(this.tsbNew_Click);
            // 
            // tsbWins
            // 
            this.tsbWins.AutoSize = false;
            this.tsbWins.AutoToolTip = false;
            this.tsbWins.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbWins.ImageScaling = ToolStripItemImageScaling.None;
            this.tsbWins.ImageTransparentColor = Color.Magenta;
            this.tsbWins.Name = "tsbWins";
            this.tsbWins.Size = new Size(23, 22);
            this.tsbWins.Tag = "program";
            this.tsbWins.Click += new EventHandler(this.tsbWins_Click);
            // 
            // tss1
            // 
            this.tss1.Name = "tss1";
            this.tss1.Size = new Size(6, 25);
            // 
            // tsbCopy
            // 
            this.tsbCopy.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbCopy.ImageScaling = ToolStripItemImageScaling.None;
            this.tsbCopy.ImageTransparentColor = Color.Magenta;
            this.tsbCopy.Name = "tsbCopy";
            this.tsbCopy.Size = new Size(23, 22);
            this.tsbCopy.Tag = "copy";
            this.tsbCopy.Text = "copy";
            this.tsbCopy.Click += new EventHandler(this.tsbCopy_Click);
            // 
            // tsbPaste
            // 
            this.tsbPaste.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbPaste.ImageScaling = ToolStripItemImageScaling.None;
            this.tsbPaste.ImageTransparentColor = Color.Magenta;
            this.tsbPaste.Name = "tsbPaste";
            this.tsbPaste.Padding = new Padding(5, 0, 0, 0);
            this.tsbPaste.Size = new Size(23, 22);
            this.tsbPaste.Tag = "paste";
            this.tsbPaste.Text = "paste";
            this.tsbPaste.Click += new EventHandler(this.tsbPaste_Click);
            // 
            // tsbRemove
            // 
            this.tsbRemove.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbRemove.ImageScaling = ToolStripItemImageScaling.None;
            this.tsbRemove.ImageTransparentColor = Color.Magenta;
            this.tsbRemove.Name = "tsbRemove";
            this.tsbRemove.Size = new Size(23, 22);
            this.tsbRemove.Tag = "remove";
            this.tsbRemove.Text = "remove";
            this.tsbRemove.Click += new EventHandler(this.tsbRemove_Click);
            // 
            // tss2
            // 
            this.tss2.Name = "tss2";
            this.tss2.Size = new Size(6, 25);
            // 
            // tsbUp
            // 
            this.tsbUp.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbUp.ImageScaling = ToolStripItemImageScaling.None;
            this.tsbUp.ImageTransparentColor = Color.Magenta;
            this.tsbUp.Name = "tsbUp";
            this.tsbUp.Padding = new Padding(5, 0, 0, 0);
            this.tsbUp.Size = new Size(23, 22);
            this.tsbUp.Tag = "up";
            this.tsbUp.Text = "up";
            this.tsbUp.Click += new EventHandler(this.tsbUpOrDown_Click);
            // 
            // tsbDown
            // 
            this.tsbDown.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbDown.ImageScaling = ToolStripItemImageScaling.None;
            this.tsbDown.ImageTransparentColor = Color.Magenta;
            this.tsbDown.Name = "tsbDown";
            this.tsbDown.Size = new Size(23, 22);
            this.tsbDown.Tag = "down";
            this.tsbDown.Text = "down";
            this.tsbDown.Click += new EventHandler(this.tsbUpOrDown_Click);
            // 
            // imglst
            // 
            this.imglst.ColorDepth = ColorDepth.Depth24Bit;
            this.imglst.ImageSize = new Size(16, 16);
            this.imglst.TransparentColor = Color.Magenta;
            // 
            // cmCreateWindow
            // 
            this.cmCreateWindow.Items.AddRange(new ToolStripItem[] {
            this.cmComplex,
            this.cmFile,
            this.cmRtf,
            this.cmTable,
            this.cmWeb,
            this.toolStripSeparator1,
            this.cmSubtitle,
            this.cmStatic,
            this.cmSensor,
            this.cmTimer,
            this.cmDclock,
            this.cmClock,
            this.cmAvcap,
            this.cmWeather,
            this.tss3,
            this.cmRenameProgram});
            this.cmCreateWindow.Name = "cmCreateWindow";
            this.cmCreateWindow.Size = new Size(126, 324);
            this.cmCreateWindow.Opening += new CancelEventHandler(this.cmCreateWindow_Opening);
            // 
            // cmComplex
            // 
            this.cmComplex.Name = "cmComplex";
            this.cmComplex.Size = new Size(125, 22);
            this.cmComplex.Tag = "complex";
            this.cmComplex.Text = "complex";
            this.cmComplex.Click += new EventHandler(this.tsmiwindow_Click);
            // 
            // cmFile
            // 
            this.cmFile.Name = "cmFile";
            this.cmFile.Size = new Size(125, 22);
            this.cmFile.Tag = "files";
            this.cmFile.Text = "file";
            this.cmFile.Click += new EventHandler(this.tsmiwindow_Click);
            // 
            // cmRtf
            // 
            this.cmRtf.Name = "cmRtf";
            this.cmRtf.Size = new Size(125, 22);
            this.cmRtf.Tag = "rtexts";
            this.cmRtf.Text = "rich text";
            this.cmRtf.Click += new EventHandler(this.tsmiwindow_Click);
            // 
            // cmTable
            // 
            this.cmTable.Name = "cmTable";
            this.cmTable.Size = new Size(125, 22);
            this.cmTable.Tag = "tables";
            this.cmTable.Text = "table";
            this.cmTable.Click += new EventHandler(this.tsmiwindow_Click);
            // 
            // cmWeb
            // 
            this.cmWeb.Name = "cmWeb";
            this.cmWeb.Size = new Size(125, 22);
            this.cmWeb.Tag = "webs";
            this.cmWeb.Text = "web";
            this.cmWeb.Click += new EventHandler(this.tsmiwindow_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(122, 6);
            // 
            // cmSubtitle
            // 
            this.cmSubtitle.Name = "cmSubtitle";
            this.cmSubtitle.Size = new Size(125, 22);
            this.cmSubtitle.Tag = "subtitle";
            this.cmSubtitle.Text = "subtitle";
            this.cmSubtitle.Click += new EventHandler(this.tsmiwindow_Click);
            // 
            // cmStatic
            // 
            this.cmStatic.Name = "cmStatic";
            this.cmStatic.Size = new Size(125, 22);
            this.cmStatic.Tag = "static";
            this.cmStatic.Text = "static";
            this.cmStatic.Click += new EventHandler(this.tsmiwindow_Click);
            // 
            // cmSensor
            // 
            this.cmSensor.Name = "cmSensor";
            this.cmSensor.Size = new Size(125, 22);
            this.cmSensor.Tag = "sensor";
            this.cmSensor.Text = "sensor";
            this.cmSensor.Click += new EventHandler(this.tsmiwindow_Click);
            // 
            // cmTimer
            // 
            this.cmTimer.Name = "cmTimer";
            this.cmTimer.Size = new Size(125, 22);
            this.cmTimer.Tag = "timer";
            this.cmTimer.Text = "timer";
            this.cmTimer.Click += new EventHandler(this.tsmiwindow_Click);
            // 
            // cmDclock
            // 
            this.cmDclock.Name = "cmDclock";
            this.cmDclock.Size = new Size(125, 22);
            this.cmDclock.Tag = "dclock";
            this.cmDclock.Text = "dclock";
            this.cmDclock.Click += new EventHandler(this.tsmiwindow_Click);
            // 
            // cmClock
            // 
            this.cmClock.Name = "cmClock";
            this.cmClock.Size = new Size(125, 22);
            this.cmClock.Tag = "clock";
            this.cmClock.Text = "clock";
            this.cmClock.Click += new EventHandler(this.tsmiwindow_Click);
            // 
            // cmAvcap
            // 
            this.cmAvcap.Name = "cmAvcap";
            this.cmAvcap.Size = new Size(125, 22);
            this.cmAvcap.Tag = "avcap";
            this.cmAvcap.Text = "avcap";
            this.cmAvcap.Click += new EventHandler(this.tsmiwindow_Click);
            // 
            // cmWeather
            // 
            this.cmWeather.Name = "cmWeather";
            this.cmWeather.Size = new Size(125, 22);
            this.cmWeather.Tag = "weather";
            this.cmWeather.Text = "weather";
            this.cmWeather.Click += new EventHandler(this.tsmiwindow_Click);
            // 
            // tss3
            // 
            this.tss3.Name = "tss3";
            this.tss3.Size = new Size(122, 6);
            // 
            // cmRenameProgram
            // 
            this.cmRenameProgram.Name = "cmRenameProgram";
            this.cmRenameProgram.Size = new Size(125, 22);
            this.cmRenameProgram.Text = "rename";
            this.cmRenameProgram.Click += new EventHandler(this.cmRename_Click);
            // 
            // cmCreateMatter
            // 
            this.cmCreateMatter.Items.AddRange(new ToolStripItem[] {
            this.cmSelect,
            this.cmCraete,
            this.tss4,
            this.cmRemove,
            this.cmRename});
            this.cmCreateMatter.Name = "cmCreateMatter";
            this.cmCreateMatter.Size = new Size(121, 98);
            this.cmCreateMatter.Opening += new CancelEventHandler(this.cmCreateMatter_Opening);
            // 
            // cmSelect
            // 
            this.cmSelect.Name = "cmSelect";
            this.cmSelect.Size = new Size(120, 22);
            this.cmSelect.Tag = "select";
            this.cmSelect.Text = "select";
            this.cmSelect.Click += new EventHandler(this.cmMatter_Click);
            // 
            // cmCraete
            // 
            this.cmCraete.Name = "cmCraete";
            this.cmCraete.Size = new Size(120, 22);
            this.cmCraete.Tag = "create";
            this.cmCraete.Text = "create";
            this.cmCraete.Click += new EventHandler(this.cmMatter_Click);
            // 
            // tss4
            // 
            this.tss4.Name = "tss4";
            this.tss4.Size = new Size(117, 6);
            // 
            // cmRemove
            // 
            this.cmRemove.Name = "cmRemove";
            this.cmRemove.Size = new Size(120, 22);
            this.cmRemove.Tag = "remove";
            this.cmRemove.Text = "remove";
            this.cmRemove.Click += new EventHandler(this.cmMatter_Click);
            // 
            // cmRename
            // 
            this.cmRename.Name = "cmRename";
            this.cmRename.Size = new Size(120, 22);
            this.cmRename.Text = "rename";
            this.cmRename.Click += new EventHandler(this.cmRename_Click);
            // 
            // ofg
            // 
            this.ofg.Multiselect = true;
            // 
            // timerLang
            // 
            this.timerLang.Interval = 5;
            this.timerLang.Tick += new EventHandler(this.timerLang_Tick);
            // 
            // timer
            // 
            this.timer.Interval = 30;
            this.timer.Tick += new EventHandler(this.timer_Tick);
            // 
            // tbFilter
            // 
            this.tbFilter.BorderStyle = BorderStyle.FixedSingle;
            this.tbFilter.Dock = DockStyle.Top;
            this.tbFilter.Location = new Point(0, 24);
            this.tbFilter.Name = "tbFilter";
            this.tbFilter.Size = new Size(269, 20);
            this.tbFilter.TabIndex = 2;
            this.tbFilter.TextChanged += new EventHandler(this.tbFilter_TextChanged);
            // 
            // tvXml
            // 
            this.tvXml.AllowDrop = true;
            this.tvXml.BackColor = SystemColors.Window;
            this.tvXml.Dock = DockStyle.Fill;
            this.tvXml.Font = new Font("Tahoma", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.tvXml.ImageIndex = 0;
            this.tvXml.ImageList = this.imglst;
            this.tvXml.Location = new Point(0, 69);
            this.tvXml.Name = "tvXml";
            this.tvXml.SelectedImageIndex = 0;
            this.tvXml.Size = new Size(269, 237);
            this.tvXml.TabIndex = 0;
            this.tvXml.TabStop = false;
            this.tvXml.MouseDoubleClick += new MouseEventHandler(this.tvXml_MouseDoubleClick);
            this.tvXml.AfterLabelEdit += new NodeLabelEditEventHandler(this.tvXml_AfterLabelEdit);
            this.tvXml.DragDrop += new DragEventHandler(this.tvXml_DragDrop);
            this.tvXml.AfterSelect += new TreeViewEventHandler(this.tvXml_AfterSelect);
            this.tvXml.DragEnter += new DragEventHandler(this.tvXml_DragEnter);
            this.tvXml.KeyUp += new KeyEventHandler(this.tvXml_KeyUp);
            this.tvXml.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.tvXml_NodeMouseClick);
            // 
            // UCTreeView
            // 
            this.AllowDrop = true;
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.tvXml);
            this.Controls.Add(this.tool);
            this.Controls.Add(this.tbFilter);
            this.Controls.Add(this.tabcProgram);
            this.DoubleBuffered = true;
            this.Font = new Font("Tahoma", 8F);
            this.Margin = new Padding(0);
            this.Name = "UCTreeView";
            this.Size = new Size(269, 306);
            this.tool.ResumeLayout(false);
            this.tool.PerformLayout();
            this.cmCreateWindow.ResumeLayout(false);
            this.cmCreateMatter.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// 设置数据 结构类
        /// </summary>
        /// <param name="dc"></param>
        public void SetData(DataCenter dc)
        {
            // Order matters here: dataMain and the rename delegate must exist before any handler
            // runs. RefreshLang(0) only arms timerLang, so the localized texts arrive on a later
            // tick, after LoadIcon has filled the image list.
            this.dataMain = dc;
            tbFilter.Visible = false;
            // SetTreeName posts this delegate with BeginInvoke, so it has to be created before any
            // rename request arrives.
            this.setNameText = new SetNameText(this.SetNodeText);
            this.LoadMainIocn();
            // Set here as well as in RefreshFace, so scenes created before the first language tick
            // already get a localized prefix.
            this.sScene = DataCenter.GetValueByKey("scenexmml", 3) + " ";
            this.RefreshLang(0);
            this.LoadIcon();
        }

        /// <summary>
        /// 刷新语言环境
        /// </summary>
        /// <param name="bmode"></param>
        public void RefreshLang(byte bmode)
        {
            // Stores the mode and defers the work. timerLang_Tick calls RefreshFace for modes 0
            // and 1 and does nothing for any other value.
            this.bModeLang = bmode;           
            this.timerLang.Enabled = true;
        }
        #region 加载图标和刷新界面
        /// <summary>
        /// 加载主菜单图标
        /// </summary>
        private void LoadMainIocn()
        {
            // Icon paths are relative to DataCenter.sRunDll, for example sRunDll +
            // "images\tree\new.png".
            string spath = DataCenter.sRunDll + @"images\tree\";
            this.tsbNew.Image = ImgClass.GetImg(spath + "new.png");
            this.tsbWins.Image= ImgClass.GetImg(spath + "window.png");
            this.tsbCopy.Image = ImgClass.GetImg(spath + "copy.png");
            this.tsbPaste.Image = ImgClass.GetImg(spath + "paste.png");
            // The matter menu's remove item and the toolbar's remove button share one Image
            // object.
            this.cmRemove.Image = this.tsbRemove.Image = ImgClass.GetImg(spath + "delete.png");           
            this.tsbUp.Image = ImgClass.GetImg(spath + "up.png");
            this.tsbDown.Image = ImgClass.GetImg(spath + "down.png");
        }

        /// <summary>
        /// 为右键菜单加载图标
        /// </summary>
        private void LoadIcon()
        {
            // Clears the image list before adding, so a second call does not fail on duplicate
            // keys. Several keys share one Image so that the different designer types map to the
            // same picture.
            cmCraete.Image = ImgClass.GetImg(DataCenter.sRunDll + @"images\other\new.png");
            string spath = DataCenter.sRunDll + @"images\window\";
            this.imglst.Images.Clear();
            Image img = null;
            img = ImgClass.GetImg(spath + "scene.png");
            AddLstImg("scene", img);
            img = ImgClass.GetImg(spath + "led.png");
            AddLstImg("screen", img);

            img = ImgClass.GetImg(spath + "file.png");
            // All six collection-type windows use the same file image under their own keys, so a
            // node with any of these _designer values finds an icon.
            AddLstImg("complex", img);
            AddLstImg("files", img);
            AddLstImg("texts", img);
            AddLstImg("rtexts", img);
            AddLstImg("tables", img);
            AddLstImg("webs", img);
            // The "select file" item reuses the file image.
            this.cmComplex.Image = this.cmSelect.Image= this.cmFile.Image = img;

            img = ImgClass.GetImg(spath + "subtitle.png");
            AddLstImg("subtitle", img);
            this.cmSubtitle.Image =  img;
            img = ImgClass.GetImg(spath + "static.png");
            AddLstImg("static", img);
            this.cmStatic.Image = img;
            img = ImgClass.GetImg(spath + "text.png");
            // "text" gets a tree icon only. No window menu item uses this image.
            AddLstImg("text", img);
            

            img = ImgClass.GetImg(spath + "rtf.png");
            AddLstImg("rtext", img);
            this.cmRtf.Image= img;

            img = ImgClass.GetImg(spath + "sensor.png");
            AddLstImg("sensor", img);
            this.cmSensor.Image = img;

            img = ImgClass.GetImg(spath + "timer.png");
            AddLstImg("timer", img);
            this.cmTimer.Image = img;

            img = ImgClass.GetImg(spath + "clock.png");
            AddLstImg("clock", img);
            this.cmClock.Image = img;

            img = ImgClass.GetImg(spath + "dclock.png");
            AddLstImg("dclock", img);
            this.cmDclock.Image = img;

            img = ImgClass.GetImg(spath + "avcap.png");
            AddLstImg("avcap", img);
            this.cmAvcap.Image = img;

            img = ImgClass.GetImg(spath + "table.png");
            AddLstImg("table", img);
            this.cmTable.Image = img;

            img = ImgClass.GetImg(spath + "weather.png");
            AddLstImg("weather", img);
            this.cmWeather.Image = img;

            img = ImgClass.GetImg(spath + "web.png");
            AddLstImg("web", img);
            this.cmWeb.Image = img;

            // The media, picture and Office keys exist only so that matter nodes of those types
            // have icons.
            img = ImgClass.GetImg(spath + "media.png");
            AddLstImg("media", img);
            img = ImgClass.GetImg(spath + "img.png");
            AddLstImg("picture", img);

            img = ImgClass.GetImg(spath + "word.png");
            AddLstImg("msword", img);
            img = ImgClass.GetImg(spath + "excel.png");
            AddLstImg("msexcel", img);
            img = ImgClass.GetImg(spath + "ppt.png");
            AddLstImg("mspowerpoint", img);
        }

        /// <summary>
        /// Adds nothing when the key is null or empty or the image is null. A node whose ImageKey
        /// is then missing from the list gets no matching image.
        /// </summary>
        private void AddLstImg(string skey, Image img)
        {
            if (skey == null || skey.Length < 1 || img == null)
            {
                return;
            }
            this.imglst.Images.Add(skey, img);
        }

        /// <summary>
        /// 刷新界面字符
        /// </summary>
        private void RefreshFace()
        {           
            // Relabels every toolbar and menu item from language table 3. It then calls
            // SetShortKey, which adds shortcut text to the toolbar tooltips.
            this.tsbNew.Text = DataCenter.GetValueByKey("newscene", 3);
            this.tsbWins.Text = DataCenter.GetValueByKey("newwindow", 3);
            this.tsbCopy.Text = DataCenter.GetValueByKey("copy", 3);
            this.tsbPaste.Text = DataCenter.GetValueByKey("paste", 3);
            this.cmRemove.Text = this.tsbRemove.Text = DataCenter.GetValueByKey("remomecurrent", 3);
            this.cmRename.Text = DataCenter.GetValueByKey("rename", 3);
            this.cmRenameProgram.Text = DataCenter.GetValueByKey("rename", 3);
            this.tsbUp.Text = DataCenter.GetValueByKey("moveup", 3);
            this.tsbDown.Text = DataCenter.GetValueByKey("movedown", 3);
            // Affects only scenes created after this point. Scene nodes that already exist keep
            // their old text.
            this.sScene = DataCenter.GetValueByKey("scenexmml", 3) + " ";

            this.cmSelect.Text = DataCenter.GetValueByKey("selectfile", 3);
            this.cmCraete.Text = DataCenter.GetValueByKey("new", 3);

            this.cmComplex.Text = DataCenter.GetValueByKey("complex", 3);
            this.cmFile.Text = DataCenter.GetValueByKey("files", 3);
            this.cmSubtitle.Text = DataCenter.GetValueByKey("subtitle", 3);
            this.cmStatic.Text = DataCenter.GetValueByKey("static", 3);
            this.cmRtf.Text = DataCenter.GetValueByKey("rtext", 3);
            this.cmSensor.Text = DataCenter.GetValueByKey("sensor", 3);
            this.cmTimer.Text = DataCenter.GetValueByKey("timer", 3);
            this.cmClock.Text = DataCenter.GetValueByKey("clock", 3);
            this.cmDclock.Text = DataCenter.GetValueByKey("dclock", 3);
            this.cmAvcap.Text = DataCenter.GetValueByKey("avcap", 3);
            this.cmTable.Text = DataCenter.GetValueByKey("table", 3);
            this.cmWeather.Text = DataCenter.GetValueByKey("weather", 3);
            this.cmWeb.Text = DataCenter.GetValueByKey("web", 3);

            // SetShortKey runs next and replaces this tooltip when the "program" tag has a
            // shortcut.
            this.tsbWins.ToolTipText = DataCenter.GetValueByKey("newProgram", 3);
            this.SetShortKey();    
        }

        /// <summary>
        /// Walks the toolbar and looks up each item's Tag in table 6. When the lookup returns a
        /// non-empty string S, the key combination parsed from S is stored in dirKey and the
        /// tooltip becomes Text + "(" + S + ")". Separators have no Tag and are skipped.
        /// </summary>
        public void SetShortKey()
        {
            Keys key = Keys.None;
            string stxt=null;
            foreach (ToolStripItem tsi in tool.Items)
            {               
                if (tsi.Tag != null)
                {
                    stxt = tsi.Tag.ToString();
                    stxt = DataCenter.GetValueByKey(stxt, 6);
                    if (stxt != null && stxt.Length >= 1)
                    {
                        key = DataCenter.GetShortKeyByString(stxt);
                        // AddKeyByString keeps the first key stored for an item, so calling this
                        // method again does not change a key that is already registered.
                        this.AddKeyByString(tsi, key);
                        tsi.ToolTipText = tsi.Text + "(" + stxt + ")";
                    }                    
                }
            }
        }

        private void AddKeyByString(ToolStripItem tsi, Keys key)
        {
            // The dictionary is created on first use, so GetToolMenu and tvXml_KeyUp see null
            // until a shortcut has been found.
            if(dirKey==null)
            {
                dirKey = new Dictionary<ToolStripItem, Keys>();
            }
            if(dirKey.ContainsKey(tsi))
            {
                return;
            }
            dirKey.Add(tsi, key);
        }
        #endregion 加载图标和刷新界面

        private void timerLang_Tick(object sender, EventArgs e)
        {
            // The timer is turned off first, so each RefreshLang call causes exactly one tick.
            timerLang.Enabled = false;
            switch(this.bModeLang)
            {
                case 0:              
                case 1:
                    RefreshFace();
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// 建立程序
        /// </summary>
        /// <returns></returns>
        public bool CreateProgram(XmlElement xeprogram)
        {
            // Returns false for a null element and once TabCount exceeds 10. With 10 tabs a new
            // one is still added as "LED 11"; with 11 tabs the call is refused.
            if(xeprogram==null)
            {
                return false;
            }
            if(this.tabcProgram.TabCount>10)
            {
                return false;
            }
            // While bLoad is true, tabcProgram_SelectedIndexChanged and tvXml_AfterSelect return
            // early. This stops the first added tab, which becomes selected, from loading program
            // data during setup.
            this.bLoad = true;
            TabPage tp = new TabPage();
            tp.Padding = new Padding(0);
            // The label counts the existing tabs. With 2 tabs the new one is "LED 3".
            tp.Text = "LED " + (this.tabcProgram.TabCount + 1);
            tp.Tag = xeprogram;
            this.tabcProgram.TabPages.Add(tp);           
            this.bLoad = false;
            return true;
        }

        /// <summary>
        /// 更换程序
        /// </summary>
        /// <returns></returns>
        public bool ReplaceProgram(XmlElement xeprogram)
        {
            if (xeprogram == null)
            {
                return false;
            }
            // Expects a selected tab. It replaces the tab's program element and empties the tree,
            // and the caller must then refill it, for example with XmlToTree.
            TabPage tp = this.tabcProgram.SelectedTab;
            tp.Tag = xeprogram;
            this.tvXml.Nodes.Clear();
            return true;
        }

        /// <summary>
        /// 删除程序
        /// </summary>
        /// <param name="index">程序索引 以0为开始</param>
        /// <returns></returns>
        public bool RemoveProgram(int index)
        {
            // Valid indexes run from 0 to TabCount - 1. The tab's program element goes to
            // dataMain.RemoveProgram before the tab itself is removed.
            if (index < 0 || index >= this.tabcProgram.TabCount||this.tabcProgram.TabCount<0)
            {
                return false;
            }
            TabPage tp = this.tabcProgram.TabPages[index];
            XmlElement xeTemp=null;
            if(tp.Tag!=null)
            {
                xeTemp = (XmlElement)tp.Tag;
                this.dataMain.RemoveProgram(xeTemp);
            }
            // The remaining tabs keep their old "LED n" labels and are not renumbered.
            this.tabcProgram.TabPages.RemoveAt(index);
            tp = null;

            return true;
        }

        /// <summary>
        /// 创建新场景
        /// </summary>
        private void tsbNew_Click(object sender, EventArgs e)
        {
            this.NewScene();
        }

        /// <summary>
        /// 创建新场景
        /// </summary>
        public void NewScene()
        {
            // BackMask(true) covers the main window while the data layer builds scene 0 and
            // XmmlUpdate saves it. BackMask(false) then removes the cover.
            DataCenter.uiMain.BackMask(true);
            this.dataMain.CreateScene(0);
            DataCenter.XmmlUpdate();
            DataCenter.uiMain.BackMask(false);
        }

        /// <summary>
        /// 创建场景 传入xml
        /// </summary>
        /// <returns></returns>
        public bool CreateScene(XmlElement xescene)
        {
            // Builds an empty scene node at the end of the root list. Its name is sScene plus a
            // space plus the new 1-based count; if sScene is S followed by a space and two scenes
            // already exist, the name is S, two spaces and "3". The name is written to _name so
            // the tree and the XML match.
            if (xescene == null)
            {
                return false;
            }
            TreeNode tn = new TreeNode();
            tn.ContextMenuStrip = this.cmCreateWindow;
            tn.Tag = xescene;
            tn.Text = this.sScene + " " + (this.tvXml.Nodes.Count + 1);
            xescene.SetAttribute("_name", tn.Text);
            this.tvXml.Nodes.Add(tn);

            // Selecting the new node fires AfterSelect, which arms the load timer.
            this.tvXml.SelectedNode = tn;
            return true;
        }

        /// <summary>
        /// 注入一个新的场景 xmlnode
        /// </summary>
        /// <param name="xescene"></param>
        /// <returns></returns>
        public bool AppendScene(XmlElement xescene)
        {
            // Builds the node and its whole subtree from an existing scene element, using the
            // element's own _name instead of making up a new one.
            TreeNode tn = this.XmlToTreeNode(xescene, this.tvXml.Nodes.Count);
            if (tn == null)
            {
                return false;
            }
            this.tvXml.Nodes.Add(tn);
            this.tvXml.SelectedNode = tn;
            return true;
        }

        /// <summary>
        /// 删除场景 树节点
        /// </summary>
        public void DeleteSceneNode()
        {
            // Removes the selected node whatever its level, as long as its element is named scene,
            // window or matter. Its element is emptied with XmlElement.RemoveAll, which clears all
            // attributes and children, but the element stays attached to its parent.
            if (this.tvXml.SelectedNode == null || this.tvXml.SelectedNode.Tag == null)
            {
                return;
            }
            XmlElement xeTemp = (XmlElement)this.tvXml.SelectedNode.Tag;
            TreeNode parentNode = null;
            switch (xeTemp.Name)
            {
                case "scene":
                    parentNode = this.tvXml.SelectedNode;
                    break;
                case "window":
                    parentNode = this.tvXml.SelectedNode.Parent;
                    break;
                case "matter":
                    parentNode = this.tvXml.SelectedNode.Parent.Parent;
                    break;
                default:
                    return;
            }
            // RemoveAll works on the element in place, so every other reference to this element
            // now sees it empty.
            if (xeTemp != null)
            {
                xeTemp.RemoveAll();
                xeTemp = null;
            }
            this.tvXml.SelectedNode.Remove();
            // Once the last root node is gone, the data layer is told there is no current scene.
            if (this.tvXml.Nodes.Count < 1)
            {
                this.dataMain.SetSceneData(null);
            }
        }

        /// <summary>
        /// 场景上移一行
        /// </summary>
        public void MoveScenePrevious()
        {
            // Moves the selected scene up by moving its previous sibling to just after it. With A,
            // B, C and C selected, B (index 1) is removed, leaving A, C, and is inserted at 2,
            // giving A, C, B.
            if (this.tvXml.SelectedNode == null)
            {
                return;
            }
            if (this.tvXml.SelectedNode.Level != 0)
            {
                return;
            }
            TreeNode prv = this.tvXml.SelectedNode.PrevNode;
            if (prv == null)
            {
                return;
            }
            int iindex = prv.Index;
            // Only a scene can be selected here, and Nodes.Count is at least prv.Index + 2 while
            // the selected scene follows prv, so this check does not stop a valid move.
            if (iindex + 1 >= this.tvXml.Nodes.Count)
            {
                return;
            }
            this.tvXml.Nodes.Remove(prv);
            this.tvXml.Nodes.Insert(iindex + 1, prv);
            this.RefreshUI();
        }

        /// <summary>
        /// 场景下移一行
        /// </summary>
        public void MoveSceneNext()
        {
            // Mirror of MoveScenePrevious: the next sibling moves to just before the selection.
            // With A, B, C and A selected, B is removed and inserted at 0, giving B, A, C.
            if (this.tvXml.SelectedNode == null)
            {
                return;
            }
            if (this.tvXml.SelectedNode.Level != 0)
            {
                return;
            }
            TreeNode prv = this.tvXml.SelectedNode.NextNode;
            if (prv == null)
            {
                return;
            }
            int iindex = prv.Index;
            if (iindex - 1 < 0)
            {
                return;
            }
            this.tvXml.Nodes.Remove(prv);
            this.tvXml.Nodes.Insert(iindex - 1, prv);
            this.RefreshUI();
        }

        /// <summary>
        /// 菜单:添加新的窗口
        /// </summary>
        private void tsmiwindow_Click(object sender, EventArgs e)
        {
            // The clicked item's Tag is the window type and its localized Text is the default
            // name. Both go to dataMain.CreateWindow while the main window is masked.
            DataCenter.uiMain.BackMask(true);
            ToolStripMenuItem tsi = sender as ToolStripMenuItem;
            string stag = tsi.Tag.ToString();          
            this.dataMain.CreateWindow(stag, tsi.Text);
            DataCenter.XmmlUpdate();
            DataCenter.uiMain.BackMask(false);            
        }

        /// <summary>
        /// 建立一个窗口并加载到场景 传入一个xmlElment
        /// </summary>
        /// <param name="xewindow"></param>
        /// <returns></returns>
        public bool CreateWindow(XmlElement xewindow,string sname)
        {
            // Finds the scene that owns the selection by climbing from its level. It prefixes the
            // name with "(n)", where n is that scene's window count plus 1; with 2 windows and the
            // name "file" the result is "(3)file". An empty name falls back to the localized
            // _designer type.
            if (xewindow == null)
            {
                return false;
            }
            if (this.tvXml.SelectedNode == null || this.tvXml.SelectedNode.Tag == null)
            {
                return false;
            }
            TreeNode tnScene = null;
            switch (this.tvXml.SelectedNode.Level)
            {
                case 0:
                    tnScene = this.tvXml.SelectedNode;
                    break;
                case 1:
                    tnScene = this.tvXml.SelectedNode.Parent;
                    break;
                case 2:
                    tnScene = this.tvXml.SelectedNode.Parent.Parent;
                    break;
                default:
                    return false;
            }
            string sType = xewindow.GetAttribute("_designer");
            if (sname == null || sname.Length < 1)
            {
                sname = DataCenter.GetValueByKey(sType, 3);
            }
            sname = "(" + (tnScene.Nodes.Count + 1) + ")" + sname;
            TreeNode tnWindow = new TreeNode();
            // Window nodes get the matter menu, so their right-click offers select, create, remove
            // and rename.
            tnWindow.ContextMenuStrip = this.cmCreateMatter;
            tnWindow.Tag = xewindow;
            tnWindow.Text = sname;
            xewindow.SetAttribute("_name", sname);
            tnWindow.ImageKey = tnWindow.SelectedImageKey = sType;
            tnScene.Nodes.Add(tnWindow);
            this.tvXml.SelectedNode = tnWindow;
            ProgramLog.OutputString("窗口树添加完成");
            return true;
        }

        /// <summary>
        /// 注入一个窗口 并非新建一个窗口 窗口类型为传入的xmlnode的类型
        /// </summary>
        /// <param name="xewindow"></param>
        /// <returns></returns>
        public bool AppendWindow(XmlElement xewindow)
        {
            // Resolves the owning scene the same way as CreateWindow, but keeps the element's
            // stored _name and its existing child matters.
            if (xewindow == null)
            {
                return false;
            }
            if (this.tvXml.SelectedNode == null || this.tvXml.SelectedNode.Tag == null)
            {
                return false;
            }
            TreeNode tnSceneTemp = null;
            switch (this.tvXml.SelectedNode.Level)
            {
                case 0:
                    tnSceneTemp = this.tvXml.SelectedNode;
                    break;
                case 1:
                    tnSceneTemp = this.tvXml.SelectedNode.Parent;
                    break;
                case 2:
                    tnSceneTemp = this.tvXml.SelectedNode.Parent.Parent;
                    break;
                default:
                    return false;
            }
            if (tnSceneTemp == null)
            {
                return false;
            }
            TreeNode tnWindow = this.XmlToTreeNode(xewindow, tnSceneTemp.Nodes.Count);
            if (tnWindow == null)
            {
                return false;
            }
            tnSceneTemp.Nodes.Add(tnWindow);
            this.tvXml.SelectedNode = tnWindow;
            return true;
        }

        /// <summary>
        /// 删除窗口节点
        /// </summary>
        public void DeleteWindowNode()
        {           
            // Works only when the selected element is a window or a matter. It empties that
            // element with RemoveAll and removes the selected node from the tree.
            if (this.tvXml.SelectedNode == null || this.tvXml.SelectedNode.Tag == null)
            {
                return;
            }
            TreeNode parentNode = null;
            XmlElement xeTemp = (XmlElement)this.tvXml.SelectedNode.Tag;

            switch (xeTemp.Name)
            {
                case "window":
                    parentNode = this.tvXml.SelectedNode;
                    break;
                case "matter":
                    parentNode = this.tvXml.SelectedNode.Parent;
                    break;
                default:
                    return;
            }
            if (parentNode == null)
            {
                return;
            }
            TreeNode parentParentNote = parentNode.Parent;
            if (xeTemp != null)
            {
                xeTemp.RemoveAll();
                xeTemp = null;
            }
            this.tvXml.SelectedNode.Remove();
        }

        /// <summary>
        /// 将选中窗口向上移动一格
        /// </summary>
        public void MoveWindowPrevious()
        {
            // Applies only to a selected window (level 1). It uses the same swap as
            // MoveScenePrevious, moving the previous sibling to just after the selection inside
            // its scene.
            if(this.tvXml.SelectedNode==null)
            {
                return;
            }
            if(this.tvXml.SelectedNode.Level!=1)
            {
                return;
            }
            TreeNode prv = this.tvXml.SelectedNode.PrevNode;
            TreeNode pparent = this.tvXml.SelectedNode.Parent;
            if(prv==null||pparent==null)
            {
                return;
            }
            int iIndex = prv.Index;
            if (iIndex + 1 >= pparent.Nodes.Count)
            {
                return;
            }
            pparent.Nodes.Remove(prv);
            pparent.Nodes.Insert(iIndex + 1, prv);
            this.RefreshUI();
        }

        /// <summary>
        /// 将选中窗口向下移动一格
        /// </summary>
        public void MoveWindowNext()
        {
            // Applies only to a selected window. The next sibling is moved to just before it
            // inside the same scene.
            if (this.tvXml.SelectedNode == null)
            {
                return;
            }
            if (this.tvXml.SelectedNode.Level != 1)
            {
                return;
            }
            TreeNode pparent = this.tvXml.SelectedNode.Parent;
            TreeNode pnext = this.tvXml.SelectedNode.NextNode;
            if (pnext == null || pparent == null)
            {
                return;
            }
            int iindex = pnext.Index;
            if(iindex-1<0)
            {
                return;
            }
            pparent.Nodes.Remove(pnext);
            pparent.Nodes.Insert(iindex - 1, pnext);
            this.RefreshUI();
        }

        /// <summary>
        /// 设置选中的节点 传入场景 窗口的索引
        /// </summary>
        /// <param name="iscene"></param>
        /// <param name="iwindow"></param>
        public void SetTreeNodeSelect(int iscene, int iwindow)
        {
            // Both indexes must be in range, or nothing happens. Selecting a node fires
            // AfterSelect and so schedules a load.
            if (iscene >= this.tvXml.Nodes.Count || iscene < 0)
            {
                return;
            }
            if (iwindow >= this.tvXml.Nodes[iscene].Nodes.Count || iwindow < 0)
            {
                return;
            }
            this.tvXml.SelectedNode = this.tvXml.Nodes[iscene].Nodes[iwindow];
        }

        /// <summary>
        /// 注入新的素材 传入一个xmlElement
        /// </summary>
        /// <param name="xematter"></param>
        /// <returns></returns>
        public bool AppendMatter(XmlElement xematter)
        {
            // Picks the parent node for the new matter from the _designer type of the selected
            // element. Typed collections accept only their own matter type. A null result at any
            // step returns false and adds nothing.
            if (xematter == null)
            {
                return false;
            }
            if (this.tvXml.SelectedNode == null || this.tvXml.SelectedNode.Tag == null)
            {
                return false;
            }
            string stemp = xematter.GetAttribute("_designer");
            TreeNode tnpar = null;
            XmlElement xewindow = (XmlElement)this.tvXml.SelectedNode.Tag;
            if (xewindow == null)
            {
                return false;
            }
            // These window types hold no matter nodes in the tree. A selected window of such a
            // type (level 1) refuses the matter; otherwise the node goes under the selected node's
            // parent.
            switch (xewindow.GetAttribute("_designer"))
            {
                case "subtitle":
                case "static":
                case "sensor":
                case "clock":
                case "dclock":
                case "timer":
                case "weather":
                case "avcap":
                    if (this.tvXml.SelectedNode.Level ==1)
                    {
                        return false;
                    }
                    tnpar = this.tvXml.SelectedNode.Parent;                   
                    break;
                // Complex and files windows accept any matter type directly under the selection.
                case "complex":
                case "files": //如果为复合或者几个文件 
                    tnpar = this.tvXml.SelectedNode;
                    break;
                // Each typed collection takes only its own item type. For example, "texts" accepts
                // "text", and a "picture" matter returns false.
                case "texts"://如果为文本集合
                    if (stemp != "text")
                    {
                        return false;
                    }
                    tnpar = this.tvXml.SelectedNode;
                    break;
                case "rtexts":
                    if (stemp != "rtext")
                    {
                        return false;
                    }
                    tnpar = this.tvXml.SelectedNode;
                    break;
                case "tables":
                    if (stemp != "table")
                    {
                        return false;
                    }
                    tnpar = this.tvXml.SelectedNode;
                    break;
                case "webs":
                    if (stemp != "web")
                    {
                        return false;
                    }
                    tnpar = this.tvXml.SelectedNode;
                    break;
                // Any other type is treated as a matter, so the new node becomes its sibling. A
                // selected scene has no parent and ends in the null check below.
                default:
                    tnpar = this.tvXml.SelectedNode.Parent;
                    break;
            }
            if(tnpar==null)
            {
                return false;
            }
            TreeNode tnMatter = this.XmlToTreeNode(xematter, tnpar.Nodes.Count);
            if (tnMatter == null)
            {
                return false;
            }
            tnpar.Nodes.Add(tnMatter);
            return true;
        }

        /// <summary>
        /// 素材上移一行
        /// </summary>
        public void MoveMatterPrevious()
        {
            // Applies only to a selected matter (level 2). After the swap, both moved nodes are
            // relabelled from their _name attributes so the tree shows whatever names the data
            // layer now holds.
            if (this.tvXml.SelectedNode == null)
            {
                return;
            }
            if (this.tvXml.SelectedNode.Level != 2)
            {
                return;
            }
            TreeNode prv = this.tvXml.SelectedNode.PrevNode;
            TreeNode pparent = this.tvXml.SelectedNode.Parent;
            if (prv == null || pparent == null)
            {
                return;
            }
            int iIndex = prv.Index;
            if (iIndex + 1 >= pparent.Nodes.Count)
            {
                return;
            }
            pparent.Nodes.Remove(prv);
            pparent.Nodes.Insert(iIndex + 1, prv);
            MatterIndexByAB(prv,this.tvXml.SelectedNode);
            this.RefreshUI();
        }

        /// <summary>
        /// 素材下移一行
        /// </summary>
        public void MoveMatterNext()
        {
            // Mirror of MoveMatterPrevious: the next sibling moves to just before the selection,
            // and then both texts are read again from _name.
            if (this.tvXml.SelectedNode == null)
            {
                return;
            }
            if (this.tvXml.SelectedNode.Level != 2)
            {
                return;
            }
            TreeNode pparent = this.tvXml.SelectedNode.Parent;
            TreeNode pnext = this.tvXml.SelectedNode.NextNode;
            if (pnext == null || pparent == null)
            {
                return;
            }
            int iindex = pnext.Index;
            if (iindex - 1 < 0)
            {
                return;
            }
            pparent.Nodes.Remove(pnext);
            pparent.Nodes.Insert(iindex - 1, pnext);
            MatterIndexByAB(pnext,this.tvXml.SelectedNode);
            this.RefreshUI();
        }

        /// <summary>
        /// 删除素材节点
        /// </summary>
        public void DeleteMatterNode()
        {
            // Empties the selected element and removes its node. The parent is captured first,
            // because Parent is null once the node has been removed.
            if (this.tvXml.SelectedNode == null || this.tvXml.SelectedNode.Tag == null)
            {
                return;
            }
            XmlElement xeTemp = null;
            xeTemp = (XmlElement)this.tvXml.SelectedNode.Tag;
            TreeNode node = this.tvXml.SelectedNode.Parent;
            if (xeTemp != null)
            {
                xeTemp.RemoveAll();
                xeTemp = null;
            }
            this.tvXml.SelectedNode.Remove();

            this.RefreshMatterText(node);
            this.RefreshUI();
        }
        private void tabcProgram_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignored while bLoad is set. Otherwise it passes the tab's program element and its
            // 1-based position to SetProgramData, so the first tab is sent as 1.
            if(this.bLoad)
            {
                return;
            }
            TabPage tp = this.tabcProgram.SelectedTab;
            if(tp==null||tp.Tag==null)
            {
                return;
            }
            XmlElement xeprg = (XmlElement)tp.Tag;
            if(xeprg==null)
            {
                return;
            }
            DataCenter.uiMain.BackMask(true);
            this.dataMain.SetProgramData(xeprg,this.tabcProgram.SelectedIndex+1);
            DataCenter.uiMain.BackMask(false);
        }

        /// <summary>
        /// 面板滚动到第几项 0为第一项
        /// </summary>
        /// <param name="index"></param>
        public void SetLedProgramIndex(int index)
        {
            // Clamps the index instead of rejecting it. With 3 tabs, 7 becomes 2 and -1 becomes 0.
            // A changed SelectedIndex raises SelectedIndexChanged, which loads that program.
            if(this.tabcProgram.TabCount<1)
            {
                return;
            }
            if(index<0)
            {
                index = 0;
            }
            else if(index>=this.tabcProgram.TabCount)
            {
                index = this.tabcProgram.TabCount - 1;
            }
            this.tabcProgram.SelectedIndex = index;
        }

        private void tvXml_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Only arms the timer. Setting Enabled to true on a timer that is already running does
            // not restart it, so several selections within the interval lead to one load of
            // whichever node is selected at the tick.
            if (this.bLoad)//如果是加载面板 返回
            {
                return;
            }
            // No load is scheduled while DataCenter.bTimingXmmlSynSend is true.
            if (DataCenter.bTimingXmmlSynSend) // 如果正在更新 返回
            {
                return;
            }
            this.timer.Enabled = true;
        }

       /// <summary>
       /// 设置左侧面板时间 延时执行
       /// </summary>
       /// <param name="sender"></param>
       /// <param name="e"></param>
        private void timer_Tick(object sender, EventArgs e)
        {
            // The timer is one-shot. Nothing loads while uiEditPlay.bPlayState is not 0. Otherwise
            // the element is chosen by its tag name, and a matter is loaded with mode 2.
            this.timer.Enabled = false;
            if (DataCenter.uiEditPlay.bPlayState != 0)
            {
                return;
            }
            if (this.tvXml.SelectedNode == null || this.tvXml.SelectedNode.Tag == null)
            {
                return;
            }
            XmlElement xeTemp = (XmlElement)this.tvXml.SelectedNode.Tag;
            // Recorded before loading. RemoveTreeNode later uses this node's Tag to find matching
            // nodes in the filter snapshot.
            DataCenter.uiEditPlay.selectedNode = tvXml.SelectedNode;
            if (xeTemp == null)
            {
                return;
            }
            DataCenter.uiMain.BackMask(true);
            DataCenter.uiEditPlay.DeletePlayFile();
            switch (xeTemp.Name)
            {
                case "scene":
                    this.dataMain.SetSceneData(xeTemp);
                    break;
                case "window":
                    this.dataMain.SetWindowData(xeTemp);
                    break;
                case "matter":
                    this.dataMain.SetMatterData(xeTemp, 2);
                    break;
                default:
                    break;
            }
            DataCenter.uiMain.BackMask(false);
        }

        #region 节点菜单选择事件

        /// <summary>
        /// Selects the clicked node for either mouse button, so a context menu acts on the node
        /// under the cursor. A click without Ctrl clears the multi-selection. A Ctrl+click toggles
        /// a matter node, but only under the window of the first Ctrl-clicked matter.
        /// </summary>
        private void tvXml_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if(e.Node==null)
            {
                return;
            }
            if(e.Node!=this.tvXml.SelectedNode)
            {
                this.tvXml.SelectedNode = e.Node;
            }

            if (Control.ModifierKeys != Keys.Control)
            {
                tnPerent = null;
                foreach (TreeNode tn in lstSelect)
                {
                    // The default background is taken from the first root node, so at least one
                    // root must exist whenever nodes are highlighted.
                    tn.BackColor = tvXml.Nodes[0].BackColor;
                }
                lstSelect.Clear();
                return;
            }
#region 多选
            

            switch (e.Node.Level)
            {
                case 2:
                    // The first Ctrl-clicked matter fixes the parent. Ctrl-clicks on matters under
                    // other windows are ignored.
                    if (tnPerent == null)
                    {
                        tnPerent = e.Node.Parent;                      
                    }
                    if (e.Node.Parent != tnPerent)
                    {
                        return;
                    }
                    if (lstSelect.Contains(e.Node))
                    {
                        lstSelect.Remove(e.Node);
                        e.Node.BackColor = tvXml.Nodes[0].BackColor; 
                    }
                    else
	                {
                        lstSelect.Add(e.Node);
                        e.Node.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
                    }
                    break;
                default:
                    // A Ctrl+click on a scene or window ends the multi-selection.
                    tnPerent = null;
                    foreach (TreeNode tn in lstSelect)
                    {
                        tn.BackColor = tvXml.Nodes[0].BackColor;   
                    }
                    lstSelect.Clear();
                    break;
            }
#endregion 多选
        }

        private void tvXml_KeyUp(object sender, KeyEventArgs e)
        {
            // Does nothing unless DataCenter.bShortcut is set. It combines KeyCode with the held
            // modifiers, so releasing C with Ctrl down gives Keys.C | Keys.Control. It then clicks
            // the first toolbar item stored under that combination.
            if(!DataCenter.bShortcut)
            {
                return;
            }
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

            // dirKey stays null until SetShortKey finds a shortcut, and then every key is ignored.
            if(this.dirKey==null||!dirKey.ContainsValue(key))
            {
                return;
            }
            ToolStripItem tsi = null;
            foreach(KeyValuePair<ToolStripItem,Keys> kvp in dirKey) 
            {
                if(kvp.Value== key)
                {
                    tsi = kvp.Key;
                    break;
                }
            }
            if(tsi==null)
            {
                return;
            }
            tsi.PerformClick();
        }

        /// <summary>
        /// 复制当前选择的节点及子节点 缓冲
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbCopy_Click(object sender, EventArgs e)
        {
            this.Copy();
        }

        /// <summary>
        /// 复制
        /// </summary>
        public void Copy()
        {
            // Passes the selected element to dataMain.CopyElement and re-checks the paste button
            // when that succeeds. makesureHaveFile runs whether or not the copy succeeded.
            if (this.tvXml.SelectedNode == null || this.tvXml.SelectedNode.Tag == null)
            {
                return;
            }
            XmlElement xeTemp = (XmlElement)this.tvXml.SelectedNode.Tag;
            if (this.dataMain.CopyElement(xeTemp))
            {
                this.RefreshPasteUI();
            }
            dataMain.makesureHaveFile();
        }

        /// <summary>
        /// 粘贴节点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbPaste_Click(object sender, EventArgs e)
        {
            this.Paste();
        }

        public void Paste()
        {
            // An empty tree pastes at level -1. Otherwise the paste level is the selected node's
            // level. With nodes present but none selected, nothing is pasted, though XmmlUpdate
            // still runs.
            DataCenter.uiMain.BackMask(true);
            if (this.tvXml.Nodes.Count == 0)
            {
                this.dataMain.PasteElements(-1);
            }
            else if (this.tvXml.SelectedNode != null)
            {
                this.dataMain.PasteElements(this.tvXml.SelectedNode.Level);
            }
            DataCenter.XmmlUpdate();
            DataCenter.uiMain.BackMask(false);
        }

        /// <summary>
        /// 删除节点
        /// </summary>
        private void tsbRemove_Click(object sender, EventArgs e)
        {
            // -1 removes the selection at any level.
            this.RemoveTreeNode(-1);
        }

        /// <summary>
        /// 删除节点 传入节点层次
        /// </summary>
        /// <param name="level">-1不判断</param>
        public void RemoveTreeNode(int level)
        {
            // Only a level above 0 is checked, so 0 behaves like -1. The element's tag name picks
            // the branch. Each branch needs the matching current element in DataCenter and an OK
            // from the confirmation dialog, then closes the player before the data layer deletes.
            if (this.tvXml.SelectedNode == null || this.tvXml.SelectedNode.Tag == null)
            {
                return;
            }
            if (level>0&&this.tvXml.SelectedNode.Level != level)
            {
                return;
            }
            string stext = string.Empty;
            DialogResult drt = DialogResult.No;
            XmlElement xeTemp = (XmlElement)this.tvXml.SelectedNode.Tag;
            string sText = this.tvXml.SelectedNode.Text;

            // A multi-selection asks one general question. A single node is named in the prompt.
            if (lstSelect.Count > 0) //如果多选
            {
                stext = DataCenter.GetValueByKey("remomecurrent", 3) + " ?";
            }
            else
            {
                stext = DataCenter.GetValueByKey("remove", 3) +" " +
sText + "?";
            }

            switch (xeTemp.Name)
            {
                case "scene":
                    if (DataCenter.GetXmlScene() == null)
                    {
                        return;
                    }
                    // Only DialogResult.OK continues. Any other answer leaves everything
                    // unchanged.
                    drt = DataCenter.ShowDig(null, stext, 1, 4);
                    if (drt != DialogResult.OK)
                    {
                        return;
                    }
                    DataCenter.uiEditPlay.ClosePlayer();
                    this.dataMain.DeleteSceneNode();
                    break;
                case "window":
                    if (DataCenter.GetXmlWindow() == null)
                    {
                        return;
                    }
                    drt = DataCenter.ShowDig(null, stext, 1, 4);
                    if (drt != DialogResult.OK)
                    {
                        return;
                    }
                    DataCenter.uiEditPlay.ClosePlayer();
                    this.dataMain.DeleteWindowNode();
                    break;
                case "matter":
                    if (DataCenter.GetXmlMatter() == null)
                    {
                        return;
                    }
                    drt = DataCenter.ShowDig(null, stext, 1, 4);
                    if (drt != DialogResult.OK)
                    {
                        return;
                    }
                    DataCenter.uiEditPlay.ClosePlayer();                   
                    if (lstSelect.Count>0) //如果多选
                    {
                        // Deletes all Ctrl-selected matters under tnPerent together. Without a
                        // multi-selection, only the selected matter is deleted.
                        this.dataMain.DeleteMatterNodeList(lstSelect,tnPerent);

                        // If the selection is no longer on a matter and the window still has
                        // children, its first child is selected.
                        if(tnPerent.Nodes.Count>0&&this.tvXml.SelectedNode.Level!=2)
                        {
                            this.tvXml.SelectedNode = tnPerent.Nodes[0];
                        }
                        this.RefreshMatterText(tnPerent);
                        this.RefreshUI();

                        tnPerent = null;
                    }
                    else
                    {
                        this.dataMain.DeleteMatterNode();
                    }
                    break;
                default:
                    break;
            }
            DataCenter.XmmlUpdate();
            // Deletes the same node from the filter snapshot by matching Tag references. Roots
            // with children are searched recursively by removeSelectedNode, and a childless root
            // is removed directly. The snapshot holds the roots saved the last time filter mode
            // started.
            foreach (TreeNode tempList in treeNodeBeforFilt)
            {
                if (tempList.Nodes.Count > 0)
                {
                    removeSelectedNode(tempList, DataCenter.uiEditPlay.selectedNode);
                }
                else if (DataCenter.uiEditPlay.selectedNode.Tag == tempList.Tag)
                {
                    tempList.Remove();
                }
            }
        }

        private void removeSelectedNode(TreeNode removeFrom, TreeNode removeAt)
        {
            // The nodes are removed from the same collection the loop is walking, so the loop
            // runs from the last index down and a removal does not shift the nodes still ahead.
            for (int i = removeFrom.Nodes.Count - 1; i >= 0; i--)
            {
                TreeNode nodeInTree = removeFrom.Nodes[i];
                if (nodeInTree.Nodes.Count > 0)
                {
                    removeSelectedNode(nodeInTree, removeAt);
                }
                else if (removeAt.Tag == nodeInTree.Tag)
                {
                    nodeInTree.Remove();
                }
            }
        }

        /// <summary>
        /// 删除场景
        /// </summary>
        public void RemoveSceneByEdit()
        {
            // Deletes the whole scene that owns the selection. The prompt names that scene by
            // climbing to level 0 from a window or matter.
            if (this.tvXml.SelectedNode == null || this.tvXml.SelectedNode.Tag == null)
            {
                return;
            }
            if (DataCenter.GetXmlScene() == null)
            {
                return;
            }
            string stxt = string.Empty;
            switch (this.tvXml.SelectedNode.Level)
            {
                case 0:
                    stxt = this.tvXml.SelectedNode.Text;
                    break;
                case 1:
                    stxt = this.tvXml.SelectedNode.Parent.Text;
                    break;
                case 2:
                    stxt = this.tvXml.SelectedNode.Parent.Parent.Text;
                    break;
                default:
                    return;
            }
            stxt = DataCenter.GetValueByKey("remove", 3) + " " +
stxt + "?";
            DialogResult drt = DialogResult.No;
            drt = DataCenter.ShowDig(null, stxt, 1, 4);
            if (drt != DialogResult.OK)
            {
                return;
            }
            DataCenter.uiMain.BackMask(true);
            DataCenter.uiEditPlay.ClosePlayer();
            this.dataMain.DeleteSceneNode();
            DataCenter.XmmlUpdate();
            DataCenter.uiMain.BackMask(false); 
        }

        /// <summary>
        /// 节点上移动 下移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbUpOrDown_Click(object sender, EventArgs e)
        {
            // The button's Tag ("up" or "down") and the selected level choose which dataMain move
            // runs. XmmlUpdate follows even when the level matches no case.
            if (this.tvXml.SelectedNode == null)
            {
                return;
            }
            ToolStripButton tsb = sender as ToolStripButton;
            switch (tsb.Tag.ToString())
            {
                case "up"://上移动
                    switch (this.tvXml.SelectedNode.Level)
                    {
                        case 0:
                            this.dataMain.MoveScenePrevious();
                            break;
                        case 1:
                            this.dataMain.MoveWindowPrevious();
                            break;
                        case 2:
                            this.dataMain.MoveMatterPrevious();
                            break;
                        default:
                            break;
                    }
                    break;
                case "down"://下移动
                    switch (this.tvXml.SelectedNode.Level)
                    {
                        case 0:
                            this.dataMain.MoveSceneNext();
                            break;
                        case 1:
                            this.dataMain.MoveWindowNext();
                            break;
                        case 2:
                            this.dataMain.MoveMatterNext();
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }
            DataCenter.XmmlUpdate();
        }

        /// <summary>
        /// 菜单打开之前 设置菜单可视 选中窗口菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmCreateWindow_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancels when nothing is selected. The weather item is shown only when GetLangID
            // returns 2052. The capture and web items are hidden every time the menu opens.
            if (this.tvXml.SelectedNode == null || this.tvXml.SelectedNode.Tag == null)
            {
                e.Cancel = true;
                return;
            }
            XmlElement xetemp = (XmlElement)this.tvXml.SelectedNode.Tag;
            if (xetemp == null)
            {
                e.Cancel = true;
                return;
            }
            this.cmWeather.Visible = DataCenter.GetLangID() == 2052 ? true : false;
            this.cmAvcap.Visible = false;
            this.cmWeb.Visible = false;
        }

        /// <summary>
        /// 菜单打开之前 设置菜单可视 选中素材菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmCreateMatter_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The menu never opens in filter mode, because the visible nodes are then clones.
            if (this.tbFilter.Visible) 
            {
                e.Cancel = true; // 如果有右键搜索不出来
                return;
            }
            if (this.tvXml.SelectedNode == null || this.tvXml.SelectedNode.Tag == null)
            {
                e.Cancel = true;
                return;
            }
            XmlElement xetemp = (XmlElement)this.tvXml.SelectedNode.Tag;
            if(xetemp==null)
            {
                e.Cancel = true;
                return;
            }
            // Remove and rename are never hidden. Only "select", "create" and their separator
            // depend on the selected element's type.
            switch (xetemp.GetAttribute("_designer"))
            {
                // Complex and files windows can pick existing files but cannot create a new
                // matter.
                case "complex":
                case "files":
                    this.cmSelect.Visible = true;
                    this.cmCraete.Visible = false;
                    this.tss4.Visible = true;
                    break;
                case "rtexts":
                case "texts":
                case "tables":
                case "webs":
                    this.cmSelect.Visible = true;
                    this.cmCraete.Visible = true;
                    this.tss4.Visible = true;
                    break;
                // All other windows and all matter nodes show only remove and rename.
                default:
                    this.cmSelect.Visible = false;
                    this.cmCraete.Visible = false;
                    this.tss4.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// 素材右键菜单操作事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmMatter_Click(object sender, EventArgs e)
        {
            // "select" opens the file dialog filtered for the collection's item type and adds the
            // chosen files as matter elements and nodes. "create" makes one new matter of the
            // window's type. "remove" goes through RemoveTreeNode and its confirmation.
            ToolStripMenuItem tsi = sender as ToolStripMenuItem;
            switch (tsi.Tag.ToString())
            {
                case "select":
                    if (this.tvXml.SelectedNode == null || this.tvXml.SelectedNode.Tag == null)
                    {
                        return;
                    }
                    XmlElement xeSelect = (XmlElement)this.tvXml.SelectedNode.Tag;
                    if (xeSelect == null)
                    {
                        return;
                    }
                    string sTemp = xeSelect.GetAttribute("_designer");
                    // Maps a collection to the file filter key for its items: "texts" becomes
                    // "text", and complex, files and any other type become "files".
                    switch (sTemp)
                    {
                        case "rtexts":
                            sTemp = "rtext";
                            break;
                        case "texts":
                            sTemp = "text";
                            break;
                        case "webs":
                            sTemp = "web";
                            break;
                        case "tables":
                            sTemp = "table";
                            break;
                        default:
                            sTemp = "files";
                            break;
                    }
                    this.ofg.InitialDirectory = DataCenter.m_matterDir;
                    this.ofg.Filter = DataCenter.GetFaceFilter(sTemp);
                    if (this.ofg.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                    // FileName is the first of the selected files. Its folder becomes the start
                    // folder for the next dialog.
                    DataCenter.m_matterDir = Path.GetDirectoryName(this.ofg.FileName);
                    string[] newText = this.ofg.FileNames;
                    List<TreeNode> lsttn = null;
                    DataCenter.uiMain.BackMask(true);
                    lsttn = XmlOperate.AddMatter(xeSelect, newText);
                    if (lsttn == null || lsttn.Count < 1)
                    {
                        DataCenter.uiMain.BackMask(false);
                        return;
                    }
                    // AddTn appends and selects the new nodes. The break then reaches the
                    // BackMask(false) at the end of the method.
                    this.AddTn(this.tvXml.SelectedNode, lsttn);
                    break;
                case "create":
                    if (this.tvXml.SelectedNode == null || this.tvXml.SelectedNode.Tag == null)
                    {
                        return;
                    }
                    XmlElement xeCreate = (XmlElement)this.tvXml.SelectedNode.Tag;
                    if (xeCreate == null)
                    {
                        return;
                    }                  
                    DataCenter.uiMain.BackMask(true);
                    TreeNode tnNew = null;
                    // NewMatter returns the new element and passes its tree node back through the
                    // out parameter. A null element means nothing was created.
                    XmlElement xeNew = XmlOperate.NewMatter(xeCreate, xeCreate.GetAttribute("_designer"), out tnNew);
                    if (xeNew == null)
                    {
                        DataCenter.uiMain.BackMask(false);
                        return;
                    }
                    this.AddTn(this.tvXml.SelectedNode, new TreeNode[1] { tnNew });
                    break;
                case "remove":
                    this.RemoveTreeNode(-1);
                    break;
                default:
                    break;
            }
            DataCenter.uiMain.BackMask(false);
        }
        #endregion 节点菜单选择事件

        /// <summary>
        /// 传入节点xmlnode 生成一个树节点 包含子节点
        /// </summary>
        /// <param name="xetemp"></param>
        /// <param name="isum">position in parent</param>
        /// <returns></returns>
        internal TreeNode XmlToTreeNode(XmlElement xetemp, int isum)
        {
            // Builds a node and its subtree from an element. The text comes from _name, the Tag is
            // the element itself, and the icon comes from _designer when that is not empty. Scenes
            // and collection windows add every child recursively and are expanded. Each child node
            // is cast to XmlElement, so only element children are expected.
            if (xetemp == null)
            {
                return null;
            }
            string stype = xetemp.GetAttribute("_designer");           
            TreeNode tn = new TreeNode(xetemp.GetAttribute("_name"));
            TreeNode tn1 = null;
            tn.Tag = xetemp;
            if (stype.Length > 0)
            {
                tn.ImageKey = tn.SelectedImageKey = stype;
            }
            switch (xetemp.Name)// 屏蔽窗口下菜单
            {
                case "scene":
                    tn.ContextMenuStrip = this.cmCreateWindow;
                    if (xetemp.HasChildNodes)
                    {
                        foreach (XmlElement xtemp in xetemp.ChildNodes)
                        {
                            tn1 = null;
                            tn1 = this.XmlToTreeNode(xtemp, tn.Nodes.Count);
                            if (tn1 != null)
                            {
                                tn.Nodes.Add(tn1);
                            }
                        }
                    }
                    tn.Expand();
                    break;
                case "window":
                    tn.ContextMenuStrip = this.cmCreateMatter;
                    switch (stype)
                    {
                        // Single-content window types never get child nodes, even when their XML
                        // has children.
                        case "subtitle":
                        case "static":
                        case "sensor":
                        case "clock":
                        case "dclock":
                        case "timer":
                        case "weather":
                        case "avcap":
                            break;
                        default:
                            if (xetemp.HasChildNodes)
                            {
                                foreach (XmlElement xtemp in xetemp.ChildNodes)
                                {
                                    tn1 = null;
                                    tn1 = this.XmlToTreeNode(xtemp, tn.Nodes.Count);
                                    if (tn1 != null)
                                    {
                                        tn.Nodes.Add(tn1);
                                    }
                                }
                            }
                            tn.Expand();
                            break;
                    }
                    break;
                case "matter":
                    tn.ContextMenuStrip = this.cmCreateMatter;
                    tn.Text = tn.Text;
                    break;
                default:
                    break;
            }
            return tn;
        }
        private void RefreshMatterText(TreeNode tWin)
        {
            if (tWin == null)
            {
                return;
            }
            int i = 1;
            string stemp;
            foreach (TreeNode tMatter in tWin.Nodes)
            {
                stemp = tMatter.Text;
                tMatter.Text =stemp;
                i++;
            }
        }

        /// <summary>
        /// 刷新按钮是否可用
        /// </summary>
        public void RefreshUI()
        {
            // Scene creation needs a current program, window creation needs a current scene, and
            // up or down needs a sibling on that side. Filter mode then disables all four of these
            // buttons.
            this.tabcProgram.Enabled = true;
            this.tvXml.Enabled = true;
            this.tsbNew.Enabled = DataCenter.GetXmlProgram() != null;
            this.tsbWins.Enabled = DataCenter.GetXmlScene() != null;
            this.tsbCopy.Enabled = this.tvXml.SelectedNode != null;
            this.tsbRemove.Enabled = this.tvXml.SelectedNode != null;
            this.tsbUp.Enabled = this.tvXml.SelectedNode != null && this.tvXml.SelectedNode.PrevNode!=null;
            this.tsbDown.Enabled = this.tvXml.SelectedNode != null && this.tvXml.SelectedNode.NextNode != null;
            this.RefreshPasteUI();
            if (tbFilter.Visible)
            {
                tsbNew.Enabled = false;
                tsbWins.Enabled = false;
                tsbUp.Enabled = false;
                tsbDown.Enabled = false;
            }
        }

        /// <summary>
        /// 设置粘贴按钮是否可视
        /// </summary>
        public bool RefreshPasteUI()
        {
            // The copied element decides where pasting is allowed. A scene can always be pasted, a
            // window needs any selection (level 0 or more), and a matter needs a window or matter
            // selected (level 1 or more). The result is also returned.
            int ilevel = -1;
            if (this.tvXml.SelectedNode != null)
            {
                ilevel = this.tvXml.SelectedNode.Level;
            }
            XmlElement xetemp = DataCenter.GetXmlCopy();
            if (xetemp == null)
            {
                this.tsbPaste.Enabled = false;
                return false;
            }
            bool baltt = false;
            switch (xetemp.Name)
            {
                case "scene":
                    baltt = true;
                    break;
                case "window":
                    baltt = ilevel >= 0;
                    break;
                case "matter":
                    baltt = ilevel >= 1;
                    break;
                default:
                    break;
            }
            this.tsbPaste.Enabled = baltt;
            return baltt;
        }

        private void GetMatterName(ref string sname)
        {
            if (sname == null || sname.Length < 1)
            {
                return;
            }
            int index = sname.IndexOf(')');
            sname = sname.Substring(index + 1);
        }

        /// <summary>
        /// 获取选中的所有树节点对象 类型-windows //包含selectnode节点 新建集合
        /// </summary>
        /// <returns></returns>
        public List<XmlElement> GetSelectNodes()
        {
            // Returns the elements of the Ctrl-selected nodes, or null when none has a Tag. The
            // ordinary selected node is not included unless it was Ctrl-clicked.
            List<XmlElement> lstxe = null;
            if (this.lstSelect == null)
            {
                return lstxe;
            }
            XmlElement xetemp = null;
            foreach(TreeNode tn in lstSelect)
            {
                if(tn.Tag!=null)
                {
                    xetemp = (XmlElement)tn.Tag;
                    if (lstxe == null)
                    {  
                        lstxe = new List<XmlElement>();
                    }
                    lstxe.Add(xetemp);
               }
            }
            return lstxe;
        }

        // ***刷新函数区***

        #region 获取当前选择的节点文本和语言
        /// <summary>
        /// imode=0 获取父节点文本 imode=1当前节点文本
        /// </summary>
        /// <param name="imode"></param>
        /// <returns></returns>
        public string GetNodeTxt(int imode)
        {
            // Mode 0 returns the owning scene's text and mode 1 the owning window's text. For a
            // matter under "(1)file" in a scene named "S 1", mode 0 gives "S 1" and mode 1 gives
            // "(1)file". A selected scene, no selection or any other mode returns null.
            if (this.tvXml.SelectedNode != null)
            {
                switch (imode)
                {
                    case 0:
                        switch (this.tvXml.SelectedNode.Level)
                        {
                            case 0:
                                break;
                            case 1:
                                return this.tvXml.SelectedNode.Parent.Text;
                            case 2:
                                return this.tvXml.SelectedNode.Parent.Parent.Text;
                            default:
                                break;
                        }
                        break;
                    case 1:
                        switch (this.tvXml.SelectedNode.Level)
                        {
                            case 0:
                                break;
                            case 1:
                                return this.tvXml.SelectedNode.Text;
                            case 2:
                                return this.tvXml.SelectedNode.Parent.Text;
                            default:
                                break;
                        }
                        break;
                    default:
                        break;
                }
            }
            return null;
        }
        #endregion 获取当前选择的节点文本和语言

        /// <summary>
        /// 转换xml结构成树节点 信号交互修改 信号发送修改
        /// </summary>
        /// <param name="lsttn"></param> 如果为空则清空 如果不为空 加载集列
        /// <param name="tnselect"></param> 选中节点
        public void XmlToTree(List<TreeNode> lsttn, bool bplay, TreeNode tnselect)
        {
            // Replaces all root nodes, sets context menus after each node is added so that levels
            // are correct, and expands everything. The selection is restored only when not
            // playing, because selecting a node schedules a load.
            this.tvXml.Nodes.Clear();
            if (lsttn != null)
            {
                foreach (TreeNode tn in lsttn)
                {
                    this.tvXml.Nodes.Add(tn);
                    this.SetContextMenu(tn);
                }
            }
            this.tvXml.ExpandAll();
            if (tnselect != null && !bplay)
            {
                this.tvXml.SelectedNode = tnselect;// 选中节点会自动播放素材
            }
        }

        /// <summary>
        /// 设置树节点关系菜单
        /// </summary>
        /// <param name="tn"></param>
        private void SetContextMenu(TreeNode tn)
        {
            // Level 0 gets the window menu, and levels 1 and 2 get the matter menu. The method
            // recurses through the whole subtree.
            if (tn == null)
            {
                return;
            }
            switch (tn.Level)
            {
                case 0:
                    tn.ContextMenuStrip = this.cmCreateWindow;
                    break;
                case 1:
                    tn.ContextMenuStrip = this.cmCreateMatter;
                    break;
                case 2:
                    tn.ContextMenuStrip = this.cmCreateMatter;
                    break;
                default:
                    break;
            }
            foreach (TreeNode tntemp in tn.Nodes)
            {
                this.SetContextMenu(tntemp);
            }  
        }

        public delegate void SetNameText(string sval,int ilevel);

        /// <summary>
        /// 设置树节点名称 非多线程是需调用
        /// </summary>
        /// <param name="stxt"></param>
        /// <param name="ilevel"></param>
        public void SetTreeName(string stxt, int ilevel)
        {
            // Posts the rename to the UI thread with BeginInvoke, so it can be called from another
            // thread once the handle exists. XmmlUpdate is called right away, without waiting for
            // the posted rename to run.
            this.BeginInvoke(this.setNameText, stxt, ilevel);
            DataCenter.XmmlUpdate();
        }

        /// <summary>
        /// 树节点改名
        /// </summary>
        /// <param name="stxt"></param>
        /// <param name="ilevel"></param>
        private void SetNodeText(string stxt, int ilevel)
        {
            // Level 0 renames the selection only when it is a scene. Level 1 renames the selected
            // window, or the window that owns a selected matter. Any other level leaves nothing to
            // rename.
            if (this.tvXml.SelectedNode == null)
            {
                return;
            }
            TreeNode tnTemp = null;
            switch (ilevel)
            {
                case 0:
                    if (this.tvXml.SelectedNode.Level != 0)
                    {
                        return;
                    }
                    tnTemp = this.tvXml.SelectedNode;
                    break;
                case 1:
                    if (this.tvXml.SelectedNode.Level == 1)
                    {
                        tnTemp = this.tvXml.SelectedNode;
                    }
                    else if (this.tvXml.SelectedNode.Level == 2)
                    {
                        tnTemp = this.tvXml.SelectedNode.Parent;
                    }
                    else
                    {
                        return;
                    }
                    break;
                default:
                    break;
            }
            if (tnTemp == null)
            {
                return;
            }
            this.tvXml.SuspendLayout();
            tnTemp.Text = stxt;
            this.tvXml.EndUpdate();
        }

        /// <summary>
        /// 添加素材树节点 修改素材的index
        /// </summary>
        /// <param name="tnParent"></param>
        /// <param name="tns"></param>
        public void AddTn(TreeNode tnParent, List<TreeNode> tns)
        {
            // With a null parent, a window or matter selection supplies one, and a scene selection
            // adds nothing. The nodes are appended with the matter menu and their type icon. The
            // last node is selected, and then texts are refreshed from _name starting at the old
            // last index. With 3 children and 2 added, indexes 2 to 4 are refreshed and index 4 is
            // selected.
            if (tns == null)
            {
                return;
            }
            if (tnParent == null && this.tvXml.SelectedNode != null)
            {
                switch (this.tvXml.SelectedNode.Level)
                {
                    case 0:
                        return; 
                    case 1:
                        tnParent = this.tvXml.SelectedNode;
                        break;
                    case 2:
                        tnParent = this.tvXml.SelectedNode.Parent;
                        break;
                    default:
                        break;
                }
                
            }           
            bool bTemp = false;
            XmlElement xetemp=null;
            string stemp = null;
            int iindex = 0;
            // The parent must be set by this point, either passed in or taken from a window or
            // matter selection.
            if (tnParent.Nodes.Count > 0)
            {
                iindex = tnParent.Nodes.Count - 1;
            }
            foreach (TreeNode tn in tns)
            {
                // Every added node's Tag must be an XmlElement, because its _designer attribute
                // gives the icon key.
                xetemp = (XmlElement)tn.Tag;
                stemp = xetemp.GetAttribute("_designer");
                tn.ContextMenuStrip = this.cmCreateMatter;
             
                tn.ImageKey = tn.SelectedImageKey = stemp;

                tnParent.Nodes.Add(tn);
                bTemp = true;
            }
            tnParent.Expand();
            if (bTemp)
            {
                this.TnSelectLast(tnParent);
            }
            this.MatterIndexByNodeDownIndex(tnParent, iindex);
            DataCenter.uiEditPlay.XmmlUpdate(true);
        }
        /// <summary>
        /// 添加素材树节点 修改素材的index
        /// </summary>
        /// <param name="tnParent"></param>
        /// <param name="tns"></param>
        public void AddTn(TreeNode tnParent, params TreeNode[] tns)
        {
            // Same steps as the List overload. With a null parent it reads the selection's level
            // directly, so a node must be selected.
            if (tns == null)
            {
                return;
            }
            if (tnParent == null)
            {
                switch (this.tvXml.SelectedNode.Level)
                {
                    case 0:
                        return;
                    case 1:
                        tnParent = this.tvXml.SelectedNode;
                        break;
                    case 2:
                        tnParent = this.tvXml.SelectedNode.Parent;
                        break;
                    default:
                        break;
                }
                
            }
            bool bTemp = false;
            XmlElement xetemp=null;
            string stemp = null;
            int iindex = 0;
            if (tnParent.Nodes.Count > 0)
            {
                iindex = tnParent.Nodes.Count - 1;
            }
            foreach (TreeNode tn in tns)
            {
                xetemp = (XmlElement)tn.Tag;
                stemp = xetemp.GetAttribute("_designer");
                tn.ContextMenuStrip = this.cmCreateMatter;
                tn.ImageKey = tn.SelectedImageKey = stemp;
                tnParent.Nodes.Add(tn);
                bTemp = true;
            }
            tnParent.Expand();
            if (bTemp)
            {
                this.TnSelectLast(tnParent);
            }
            this.MatterIndexByNodeDownIndex(tnParent, iindex);
            DataCenter.uiEditPlay.XmmlUpdate(true);
        }

        /// <summary>
        /// 修改素材add
        /// </summary>
        /// <param name="tnpar"></param>
        private void MatterIndex(TreeNode tnpar)
        {
            if (tnpar == null || tnpar.Nodes.Count < 1)
            {
                return;
            }
            int i=1;
            string stemp = null;
            XmlElement xetemp;
            foreach (TreeNode tn in tnpar.Nodes)
            {
                xetemp = (XmlElement)tn.Tag;
                if (xetemp == null)
                {
                    continue;
                }
                stemp = xetemp.GetAttribute("_name");
                if (tn.Text != stemp)
                {
                    tn.Text =  stemp;
                }
                i++;
            }
        }

        /// <summary>
        /// Resets the text of both nodes from their _name attributes. It does nothing when either
        /// node or either Tag is null.
        /// </summary>
        private void MatterIndexByAB(TreeNode tnprv, TreeNode tnnext)
        {
            if(tnprv==null||tnnext==null)
            {
                return;
            }
            XmlElement xetemp1 = (XmlElement)tnprv.Tag;
            XmlElement xetemp2 =(XmlElement)tnnext.Tag;
            if (xetemp1 == null || xetemp2 == null)
            {
                return;
            }
            tnprv.Text = xetemp1.GetAttribute("_name"); 
            tnnext.Text = xetemp2.GetAttribute("_name");
        }

        /// <summary>
        /// From index iidex to the last child, sets each node's text to its element's _name where
        /// they differ. An index outside 0 to Count - 1 does nothing.
        /// </summary>
        private void MatterIndexByNodeDownIndex(TreeNode tnpar, int iidex)
        {
            if(tnpar==null||tnpar.Nodes.Count<1
                ||iidex<0||iidex>=tnpar.Nodes.Count)
            {
                return;
            }
            TreeNode tn = null;
            XmlElement xe = null;
            string stemp = null;
            for (int i = iidex; i < tnpar.Nodes.Count;i++ )
            {
                tn = tnpar.Nodes[i];
                if(tn==null)
                {
                    continue;
                }
                xe = (XmlElement)tn.Tag;
                if (xe == null)
                {
                    continue;
                }
                stemp = xe.GetAttribute("_name");
                if (tn.Text != stemp)
                {
                    tn.Text = stemp;
                }
            }
        }

        /// <summary>
        /// 重新设置节点文本
        /// </summary>
        /// <param name="tn"></param>
        /// <param name="sname"></param>
        public void ReplaceTnText(TreeNode tn,string sname)
        {
            // A null node means the selected one. In filter mode the visible nodes are clones, so
            // nodes in the saved snapshot that have the same Tag are renamed too, both nested ones
            // and roots.
            if(tn==null)
            {
                if(this.tvXml.SelectedNode!=null)
                {
                    tn = this.tvXml.SelectedNode;
                }
            }
            if(tn == null)
            {
                return;
            }
            tn.Text = sname;
            if (tbFilter.Visible) // 搜索模式激活 更改filter的list属性
            {
                foreach (TreeNode tempList in treeNodeBeforFilt)
                {
                    if (tempList.Nodes.Count > 0)
                    {
                        changeNodeName(tempList, tn);
                    }
                    if (tempList.Tag == tn.Tag)
                    {
                        tempList.Text = tn.Text;
                    }
                }
            }
        }

        /// <summary>
        /// 选择节点内的第一个子节点
        /// </summary>
        /// <param name="tn"></param>
        private void TnSelectFirst(TreeNode tn)
        {
            if (tn == null || tn.Nodes.Count < 1)
            {
                return;
            }
            this.tvXml.SelectedNode = tn.Nodes[0];
        }

        /// <summary>
        /// 选择节点内最后一个子节点
        /// </summary>
        /// <param name="tn"></param>
        private void TnSelectLast(TreeNode tn)
        {
            // Used after adding matters so that the newest node is selected and loaded.
            if (tn == null || tn.Nodes.Count < 1)
            {
                return;
            }
            this.tvXml.SelectedNode = tn.Nodes[tn.Nodes.Count-1];
        }     

        /// <summary>
        /// 如果tv当前选中节点为空 选择头节点
        /// </summary>
        public void SelectTreeNodeByNull()
        {
            // Selects the first root only when the tree has nodes and none is selected.
            if (this.tvXml.Nodes.Count < 1 || this.tvXml.SelectedNode != null)
            {
                return;
            }
            this.tvXml.SelectedNode = this.tvXml.Nodes[0];
        }

        /// <summary>
        /// 获取素材右键菜单
        /// </summary>
        /// <returns></returns>
        public ContextMenuStrip GetMatterMenu()
        {
            // Returns the shared menu instance, so any change to it affects every window and
            // matter node.
            return this.cmCreateMatter;
        }

        /// <summary>
        /// 获得当前选中树节点
        /// </summary>
        /// <returns></returns>
        public TreeNode GetTn()
        {
            if (this.tvXml.SelectedNode == null || this.tvXml.SelectedNode.Tag == null)
            {
                return null;
            }
            return this.tvXml.SelectedNode;
        }

        public void CreateNewPage() 
        {
            this.tsbNew_Click(null, null);
        }

        /// <summary>
        /// 获取工具栏右键菜单键 字典
        /// </summary>
        /// <returns></returns>
        public Dictionary<ToolStripItem, Keys> GetToolMenu()
        {
            // Returns the live dictionary, not a copy. It is null until SetShortKey has stored a
            // shortcut.
            return this.dirKey;
        }

        /// <summary>
        /// (不可用)false tree和工具栏 (可用) true tree和工具栏
        /// </summary>
        /// <param name="benable"></param>
        public void SetEnable(bool benable)
        {
            // Leaves the program tabs and the filter box as they are.
            this.tool.Enabled = benable;
            this.tvXml.Enabled = benable;
        }

        /// <summary>
        /// 改变树节点背景色 true 选中 false 取消 以便区分
        /// </summary>
        /// <param name="bcolor"></param>
        public void SetTnForeColor(bool bcolor)
        {
            // Only matter nodes (level 2 or deeper) with a Tag change colour. Red marks the node,
            // and clearing copies the first root's ForeColor.
            if (this.tvXml.SelectedNode == null || this.tvXml.SelectedNode.Level < 2
                || this.tvXml.SelectedNode.Tag==null)
            {
                return;
            }
            if(bcolor)
            {
                this.tvXml.SelectedNode.ForeColor = Color.Red;
            }
            else
            {
                this.tvXml.SelectedNode.ForeColor = this.tvXml.Nodes[0].ForeColor;
            }
        }

        private void tsbWins_Click(object sender, EventArgs e)
        {
            // Shows the window menu at the cursor. Its Opening handler cancels the menu when
            // nothing is selected.
            cmCreateWindow.Show(Control.MousePosition);
        }

        private void tvXml_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            TreeNode tn = null;
            // Hit-tests the double-click and selects that node. After a 200 ms pause on the UI
            // thread, only an "rtext" matter opens the rich text editor.
            tn = tvXml.GetNodeAt(e.X,e.Y);
            if(tn==null)
            {
                return;
            }
            if(tn.Tag==null)
            {
                return;
            }
            if(this.tvXml.SelectedNode!=tn)
            {
                this.tvXml.SelectedNode = tn;
            }
            Thread.Sleep(200);
            XmlElement xetemp = (XmlElement)tn.Tag;
            if (xetemp.GetAttribute("_designer") != "rtext")
            {
                return;
            }
            DataCenter.uiProperty.ShowRtfEdit();
        }

        private void tvXml_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Compares the new label with the stored _name. An empty label, or a null label while
            // _name is set, cancels the edit. A new name is written to _name, saved, and passed to
            // the property panel for scenes and windows. LabelEdit is then switched off, so
            // editing starts again only from a rename menu item.
            string s = ((XmlElement)e.Node.Tag).GetAttribute("_name");
            if(s==e.Label)
            {
                return;
            }
            if (string.IsNullOrEmpty(e.Label))
            {
                e.CancelEdit = true;
                return;
            }
            ((XmlElement)e.Node.Tag).SetAttribute("_name", e.Label);
            DataCenter.XmmlUpdate();
            if(e.Node.Level==0)
            {
                DataCenter.uiProperty.setSceneName(e.Label);
            }
            else if (e.Node.Level == 1)
            {
                DataCenter.uiProperty.setWindowName(e.Label);
            }
            this.tvXml.LabelEdit = false;
        }

        private void cmRename_Click(object sender, EventArgs e)
        {
            // Both rename items use this handler. Label editing is turned on just for this edit,
            // and AfterLabelEdit turns it off again.
            this.tvXml.LabelEdit = true;
            this.tvXml.SelectedNode.BeginEdit();
        }

        private void tvXml_DragEnter(object sender, DragEventArgs e)
        {
            // Accepts only file-list drags and reports Move as the effect.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))//如果数据为文件形式，允许拖放
            {
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void addDirectoryContentFiles(List<string> filesAddToCurrentWindow, string directoryName)
        {
            // Recursively collects the files under a folder whose extension is on the allowed
            // list. The extension is the text after the last dot, lowercased, so "Clip.MP4"
            // matches "mp4". A missing folder adds nothing.
            if (!Directory.Exists(directoryName))
            {
                return;
            }
            string total = "bmp;jpg;jpeg;png;gif;avi;mpg;mpeg;rm;rmvb;vob;swf;mp3;mp4;flv;mov;wmv;mkv;m2ts;dtbl;htm;html;rtf;doc;docx;ppt;pptx;xls;xlsx;doc;xls;ppt;docx;xlsx;pptx;txt;text";
            // Upper-case copies are added to the list, but the extension is lowercased before the
            // check, so only the lower-case entries can match.
            total = total + ";" + total.ToUpper();
            List<string> TemplateSuffixExtension = new List<string>(total.Split(';'));
            string[] uf = Directory.GetFiles(directoryName);
            for (int i = 0; i < uf.Length; i++)
            {
                if (File.Exists(uf[i]))
                {
                    if (TemplateSuffixExtension.Contains(uf[i].Substring(uf[i].LastIndexOf('.') + 1, uf[i].Length - uf[i].LastIndexOf('.') - 1).ToLower()))
                    {
                        filesAddToCurrentWindow.Add(uf[i]);
                    }
                }        
            }
            uf = Directory.GetDirectories(directoryName);
            for (int i = 0; i < uf.Length; i++)
            {
                addDirectoryContentFiles(filesAddToCurrentWindow, uf[i]);
            }
        }
        private void tvXml_DragDrop(object sender, DragEventArgs e)
        {
            // Dropped files with allowed extensions are kept, and any other path is scanned as a
            // folder. The files go into the current window, or into a new "files" window when
            // there is none. If the current window is neither files nor complex, the drop is
            // dropped without adding anything.
            string total = "bmp;jpg;jpeg;png;gif;avi;mpg;mpeg;rm;rmvb;vob;swf;mp3;mp4;flv;mov;wmv;mkv;m2ts;dtbl;htm;html;rtf;doc;docx;ppt;pptx;xls;xlsx;doc;xls;ppt;docx;xlsx;pptx;txt;text";
            total = total + ";" + total.ToUpper();
            List<string> TemplateSuffixExtension = new List<string>(total.Split(';'));
            string[] uf = (string[])e.Data.GetData(DataFormats.FileDrop);
            List<string> files = new List<string>();
            for (int i = 0; i < uf.Length; i++)
            {
                if (File.Exists(uf[i]))
                {
                    if (TemplateSuffixExtension.Contains(uf[i].Substring(uf[i].LastIndexOf('.') + 1, uf[i].Length - uf[i].LastIndexOf('.') - 1).ToLower()))
                    {
                        files.Add(uf[i]);
                    }
                }
                else
                {
                    addDirectoryContentFiles(files, uf[i]);
                }
            }
            List<TreeNode> lsttn = null;
            DataCenter.uiMain.BackMask(true);
            XmlElement xeTemp = DataCenter.GetXmlWindow();
            if (xeTemp == null)
            {
                // The new window is created and saved before the files are added to it.
                xeTemp = this.dataMain.CreateWindow("files", DataCenter.GetValueByKey("files", 3));
                DataCenter.XmmlUpdate();
            }
            else if (xeTemp.GetAttribute("_designer") != "files" && xeTemp.GetAttribute("_designer") != "complex")
            {
                DataCenter.uiMain.BackMask(false);
                return;
            }
            lsttn = XmlOperate.AddMatter(xeTemp, files.ToArray());
            if (lsttn == null || lsttn.Count < 1)
            {
                DataCenter.uiMain.BackMask(false);
                return;
            }
            // Goes through DataCenter.uiTree with a null parent, so the parent comes from the
            // current selection.
            DataCenter.uiTree.AddTn(null, lsttn);
            DataCenter.uiMain.BackMask(false);
        }

        protected override void WndProc(ref Message m)
        {
            // 0x0312 is WM_HOTKEY. Its LParam holds the modifiers in the low word and the virtual
            // key in the high word, so plain F3 gives (int)Keys.F3 << 16. Each press turns filter
            // mode on or off.
            if (m.Msg == 0x0312 && (int)m.LParam == (int)Keys.F3 << 16)
            {
                if (tbFilter.Visible)
                {
                    // Leaving filter mode puts back the original root nodes, not clones. Up and
                    // down stay disabled until RefreshUI runs again.
                    tvXml.Nodes.Clear();
                    tbFilter.Visible = false;
                    foreach (TreeNode tempList in treeNodeBeforFilt)
                    {
                        tvXml.Nodes.Add(tempList);
                    }
                    tvXml.ExpandAll();
                    tsbNew.Enabled = true;
                    tsbWins.Enabled = true;
                }
                else
                {
                    // Saves the current roots before the tree is replaced by filter results.
                    treeNodeBeforFilt.Clear();
                    foreach (TreeNode tempList in tvXml.Nodes)
                    {
                        treeNodeBeforFilt.Add(tempList);
                    }
                    tbFilter.Visible = true;
                    // Setting "1" and then "" raises TextChanged twice. The last run uses an empty
                    // filter, which every text contains, so the tree first shows clones of all
                    // leaves.
                    tbFilter.Text = "1";
                    tbFilter.Text = "";
                    tbFilter.Focus();
                    tbFilter.Select(0, 0);
                    tsbNew.Enabled = false;
                    tsbWins.Enabled = false;
                    tsbUp.Enabled = false;
                    tsbDown.Enabled = false;
                }
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Win32 imports for registering and releasing the F3 hot key by window handle and id.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool RegisterHotKey(IntPtr hWnd, int id, int fsModifiers, Keys vk);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        /// <summary>
        /// Walks the whole subtree and renames every node whose Tag is the same object as the
        /// changed node's Tag.
        /// </summary>
        private void changeNodeName(TreeNode parentNodeToChange, TreeNode changeToTreeNode)
        {
            foreach (TreeNode nodeInFilteredTree in parentNodeToChange.Nodes)
            {
                if (nodeInFilteredTree.Nodes.Count > 0)
                {
                    changeNodeName(nodeInFilteredTree, changeToTreeNode);
                }
                if (nodeInFilteredTree.Tag == changeToTreeNode.Tag)
                {
                    nodeInFilteredTree.Text = changeToTreeNode.Text;
                }
            }
        }

        /// <summary>
        /// Recurses into nodes that have children and tests only leaves, with a case-sensitive
        /// substring match. Matching leaves are cloned, and the clone keeps the same Tag object, so
        /// selecting it loads the original element.
        /// </summary>
        private void filterNodeList(TreeNode tempTreeNode)
        {
            foreach (TreeNode tempList in tempTreeNode.Nodes)
            {
                if (tempList.Nodes.Count > 0)
                {
                    filterNodeList(tempList);
                }
                else if (tempList.Text.Contains(tbFilter.Text))
                {
                    TreeNode matchedTreeNode = (TreeNode)tempList.Clone();
                    treeNodeAfterFilt.Add(matchedTreeNode);
                }
            }
        }

        /// <summary>
        /// Rebuilds the flat result list on every change. Only roots with children are searched, so
        /// roots are never listed, while a window with no matters counts as a leaf. Typing "log"
        /// shows each matching leaf as a top-level node.
        /// </summary>
        private void tbFilter_TextChanged(object sender, EventArgs e)
        {
            if (!tbFilter.Visible)
            {
                return;
            }
            tvXml.Nodes.Clear();
            treeNodeAfterFilt.Clear();
            foreach (TreeNode tempRootList in treeNodeBeforFilt)
            {
                if (tempRootList.Nodes.Count > 0)
                {
                    filterNodeList(tempRootList);
                }
            }
            foreach (TreeNode filteredTreeNode in treeNodeAfterFilt)
            {
                tvXml.Nodes.Add(filteredTreeNode);
            }
            tvXml.ExpandAll();
        }

        /// <summary>
        /// Follows first children down to at most a matter: first scene, then its first window,
        /// then that window's first matter, stopping at the deepest level that exists. An empty
        /// tree clears the selection.
        /// </summary>
        public void setTreeSelectIndex(int index)
        {
            TreeNode lastWindow=null;
            if (tvXml.Nodes.Count > 0)
            {
                lastWindow = tvXml.Nodes[0];
                if (lastWindow.Nodes.Count > 0)
                {
                    lastWindow = lastWindow.Nodes[0];
                    if (lastWindow.Nodes.Count > 0)
                    {
                        lastWindow = lastWindow.Nodes[0];
                    }
                }
            }
            tvXml.SelectedNode = lastWindow;
        }
    }
}
