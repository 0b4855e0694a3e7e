namespace elvelia
{
    partial class guiMain
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            this.msMain = new elvelia.CControl.ccMenuStrip();
            this.tsmiFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiNew = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRecent = new System.Windows.Forms.ToolStripMenuItem();
            this.tssFile1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiSave = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSaveAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiPublish = new System.Windows.Forms.ToolStripMenuItem();
            this.tssFile2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiSend = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAtonce = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSendOther = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAtonceOther = new System.Windows.Forms.ToolStripMenuItem();
            this.tssFile3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiExit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiPlayMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiPlay = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiPause = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiStop = new System.Windows.Forms.ToolStripMenuItem();
            this.tssPlay1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiResetPlay = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiPrevious = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiNext = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiLstPage = new System.Windows.Forms.ToolStripMenuItem();
            this.tssPlay2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiSubtitle = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSport = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiPPTPlay = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiHostMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiHost = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiLED = new System.Windows.Forms.ToolStripMenuItem();
            this.tssHost1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiRemote = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiTiming = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiTerminal = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiToolMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiStartupSet = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiPCTiming = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRestart = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiLang = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiShortcut = new System.Windows.Forms.ToolStripMenuItem();
            this.tssTool1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiNetLink = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiLog = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiLogSet = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSysInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDisplay = new System.Windows.Forms.ToolStripMenuItem();
            this.tssTool2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiTop = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiHide = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFront = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.tssTool3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiCreateDoc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCreateXls = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCreatePpt = new System.Windows.Forms.ToolStripMenuItem();
            this.splMain = new System.Windows.Forms.SplitContainer();
            this.uiTree = new elvelia.UIForm.UCTreeView();
            this.uiProperty = new elvelia.UIForm.UCProperty();
            this.uiInfo = new elvelia.UIForm.UCTipInfo();
            this.pnlMask = new System.Windows.Forms.Panel();
            this.lblMask = new System.Windows.Forms.Label();
            this.ofdXmml = new System.Windows.Forms.OpenFileDialog();
            this.msMain.SuspendLayout();
            this.splMain.Panel1.SuspendLayout();
            this.splMain.Panel2.SuspendLayout();
            this.splMain.SuspendLayout();
            this.pnlMask.SuspendLayout();
            this.SuspendLayout();
            // 
            // msMain
            // 
            this.msMain.Font = new System.Drawing.Font("Tahoma", 8F);
            this.msMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiFile,
            this.tsmiPlayMenu,
            this.tsmiHostMenu,
            this.tsmiToolMenu});
            this.msMain.Location = new System.Drawing.Point(0, 0);
            this.msMain.Name = "msMain";
            this.msMain.Size = new System.Drawing.Size(527, 24);
            this.msMain.TabIndex = 0;
            // 
            // tsmiFile
            // 
            this.tsmiFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiNew,
            this.tsmiOpen,
            this.tsmiRecent,
            this.tssFile1,
            this.tsmiSave,
            this.tsmiSaveAs,
            this.tsmiSaveAll,
            this.tsmiPublish,
            this.tssFile2,
            this.tsmiSend,
            this.tsmiAtonce,
            this.tsmiSendOther,
            this.tsmiAtonceOther,
            this.tssFile3,
            this.tsmiExit});
            this.tsmiFile.Name = "tsmiFile";
            this.tsmiFile.Text = "File";
            this.tsmiFile.DropDownOpening += new System.EventHandler(this.tsmiFile_DropDownOpening);
            // 
            // tsmiNew
            // 
            this.tsmiNew.Name = "tsmiNew";
            this.tsmiNew.Tag = "new";
            this.tsmiNew.Text = "New";
            this.tsmiNew.Click += new System.EventHandler(this.tsmiNew_Click);
            // 
            // tsmiOpen
            // 
            this.tsmiOpen.Name = "tsmiOpen";
            this.tsmiOpen.Tag = "open";
            this.tsmiOpen.Text = "Open";
            this.tsmiOpen.Click += new System.EventHandler(this.tsmiOpen_Click);
            // 
            // tsmiRecent
            // 
            this.tsmiRecent.Name = "tsmiRecent";
            this.tsmiRecent.Text = "Recent files";
            // 
            // tssFile1
            // 
            this.tssFile1.Name = "tssFile1";
            // 
            // tsmiSave
            // 
            this.tsmiSave.Name = "tsmiSave";
            this.tsmiSave.Tag = "save";
            this.tsmiSave.Text = "Save";
            this.tsmiSave.Click += new System.EventHandler(this.tsmiSave_Click);
            // 
            // tsmiSaveAs
            // 
            this.tsmiSaveAs.Name = "tsmiSaveAs";
            this.tsmiSaveAs.Tag = "saveas";
            this.tsmiSaveAs.Text = "Save as";
            this.tsmiSaveAs.Click += new System.EventHandler(this.tsmiSaveAs_Click);
            // 
            // tsmiSaveAll
            // 
            this.tsmiSaveAll.Name = "tsmiSaveAll";
            this.tsmiSaveAll.Tag = "savewith";
            this.tsmiSaveAll.Text = "Save with media";
            this.tsmiSaveAll.Click += new System.EventHandler(this.tsmiSaveAll_Click);
            // 
            // tsmiPublish
            // 
            this.tsmiPublish.Name = "tsmiPublish";
            this.tsmiPublish.Tag = "publish";
            this.tsmiPublish.Text = "Publish";
            this.tsmiPublish.Click += new System.EventHandler(this.tsmiPublish_Click);
            // 
            // tssFile2
            // 
            this.tssFile2.Name = "tssFile2";
            // 
            // tsmiSend
            // 
            this.tsmiSend.Name = "tsmiSend";
            this.tsmiSend.Tag = "send";
            this.tsmiSend.Text = "Send";
            this.tsmiSend.Click += new System.EventHandler(this.tsmiSend_Click);
            // 
            // tsmiAtonce
            // 
            this.tsmiAtonce.Name = "tsmiAtonce";
            this.tsmiAtonce.Tag = "atonce";
            this.tsmiAtonce.Text = "Insert play";
            this.tsmiAtonce.Click += new System.EventHandler(this.tsmiSend_Click);
            // 
            // tsmiSendOther
            // 
            this.tsmiSendOther.Name = "tsmiSendOther";
            this.tsmiSendOther.Tag = "sendother";
            this.tsmiSendOther.Text = "Send other file";
            this.tsmiSendOther.Click += new System.EventHandler(this.tsmiSendOther_Click);
            // 
            // tsmiAtonceOther
            // 
            this.tsmiAtonceOther.Name = "tsmiAtonceOther";
            this.tsmiAtonceOther.Tag = "atonceother";
            this.tsmiAtonceOther.Text = "Insert play other file";
            this.tsmiAtonceOther.Click += new System.EventHandler(this.tsmiSendOther_Click);
            // 
            // tssFile3
            // 
            this.tssFile3.Name = "tssFile3";
            // 
            // tsmiExit
            // 
            this.tsmiExit.Name = "tsmiExit";
            this.tsmiExit.Text = "Exit";
            this.tsmiExit.Click += new System.EventHandler(this.tsmiExit_Click);
            // 
            // tsmiPlayMenu
            // 
            this.tsmiPlayMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiPlay,
            this.tsmiPause,
            this.tsmiStop,
            this.tssPlay1,
            this.tsmiResetPlay,
            this.tsmiPrevious,
            this.tsmiNext,
            this.tsmiLstPage,
            this.tssPlay2,
            this.tsmiSubtitle,
            this.tsmiSport,
            this.tsmiPPTPlay});
            this.tsmiPlayMenu.Name = "tsmiPlayMenu";
            this.tsmiPlayMenu.Text = "Play";
            // 
            // tsmiPlay
            // 
            this.tsmiPlay.Name = "tsmiPlay";
            this.tsmiPlay.Tag = "start";
            this.tsmiPlay.Text = "Play";
            this.tsmiPlay.Click += new System.EventHandler(this.tsmiPlay_Click);
            // 
            // tsmiPause
            // 
            this.tsmiPause.Name = "tsmiPause";
            this.tsmiPause.Tag = "pause";
            this.tsmiPause.Text = "Pause";
            this.tsmiPause.Click += new System.EventHandler(this.tsmiPause_Click);
            // 
            // tsmiStop
            // 
            this.tsmiStop.Name = "tsmiStop";
            this.tsmiStop.Tag = "stop";
            this.tsmiStop.Text = "Stop";
            this.tsmiStop.Click += new System.EventHandler(this.tsmiStop_Click);
            // 
            // tssPlay1
            // 
            this.tssPlay1.Name = "tssPlay1";
            // 
            // tsmiResetPlay
            // 
            this.tsmiResetPlay.Name = "tsmiResetPlay";
            this.tsmiResetPlay.Tag = "reset";
            this.tsmiResetPlay.Text = "Reset";
            this.tsmiResetPlay.Click += new System.EventHandler(this.tsmiScene_Click);
            // 
            // tsmiPrevious
            // 
            this.tsmiPrevious.Name = "tsmiPrevious";
            this.tsmiPrevious.Tag = "uppage";
            this.tsmiPrevious.Text = "Previous";
            this.tsmiPrevious.Click += new System.EventHandler(this.tsmiScene_Click);
            // 
            // tsmiNext
            // 
            this.tsmiNext.Name = "tsmiNext";
            this.tsmiNext.Tag = "downpage";
            this.tsmiNext.Text = "Next";
            this.tsmiNext.Click += new System.EventHandler(this.tsmiScene_Click);
            // 
            // tsmiLstPage
            // 
            this.tsmiLstPage.Name = "tsmiLstPage";
            this.tsmiLstPage.Tag = "pagelist";
            this.tsmiLstPage.Text = "Page list";
            this.tsmiLstPage.Click += new System.EventHandler(this.tsmiLstPage_Click);
            // 
            // tssPlay2
            // 
            this.tssPlay2.Name = "tssPlay2";
            // 
            // tsmiSubtitle
            // 
            this.tsmiSubtitle.Name = "tsmiSubtitle";
            this.tsmiSubtitle.Tag = "subtitle";
            this.tsmiSubtitle.Text = "Subtitle";
            this.tsmiSubtitle.Click += new System.EventHandler(this.tsmiSubtitle_Click);
            // 
            // tsmiSport
            // 
            this.tsmiSport.Name = "tsmiSport";
            this.tsmiSport.Tag = "sport";
            this.tsmiSport.Text = "Score";
            this.tsmiSport.Click += new System.EventHandler(this.tsmiSport_Click);
            // 
            // tsmiPPTPlay
            // 
            this.tsmiPPTPlay.Name = "tsmiPPTPlay";
            this.tsmiPPTPlay.Tag = "pptplay";
            this.tsmiPPTPlay.Text = "PPT play";
            this.tsmiPPTPlay.Click += new System.EventHandler(this.tsmiPPTPlay_Click);
            // 
            // tsmiHostMenu
            // 
            this.tsmiHostMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiHost,
            this.tsmiSearch,
            this.tsmiLED,
            this.tssHost1,
            this.tsmiRemote,
            this.tsmiTiming,
            this.tsmiTerminal});
            this.tsmiHostMenu.Name = "tsmiHostMenu";
            this.tsmiHostMenu.Text = "Terminal";
            this.tsmiHostMenu.DropDownOpening += new System.EventHandler(this.tsmiHostMenu_DropDownOpening);
            // 
            // tsmiHost
            // 
            this.tsmiHost.Name = "tsmiHost";
            this.tsmiHost.Tag = "listhost";
            this.tsmiHost.Text = "Terminal list";
            this.tsmiHost.Click += new System.EventHandler(this.tsmiHost_Click);
            // 
            // tsmiSearch
            // 
            this.tsmiSearch.Name = "tsmiSearch";
            this.tsmiSearch.Tag = "searchadvice";
            this.tsmiSearch.Text = "Search";
            this.tsmiSearch.Click += new System.EventHandler(this.tsmiSearch_Click);
            // 
            // tsmiLED
            // 
            this.tsmiLED.Name = "tsmiLED";
            this.tsmiLED.Tag = "ledall";
            this.tsmiLED.Text = "LED list";
            this.tsmiLED.Visible = false;
            this.tsmiLED.Click += new System.EventHandler(this.tsmiLED_Click);
            // 
            // tssHost1
            // 
            this.tssHost1.Name = "tssHost1";
            // 
            // tsmiRemote
            // 
            this.tsmiRemote.Name = "tsmiRemote";
            this.tsmiRemote.Tag = "remotecmd";
            this.tsmiRemote.Text = "Remote command";
            this.tsmiRemote.Click += new System.EventHandler(this.tsmiRemote_Click);
            // 
            // tsmiTiming
            // 
            this.tsmiTiming.Name = "tsmiTiming";
            this.tsmiTiming.Tag = "timer";
            this.tsmiTiming.Text = "Schedule";
            // 
            // tsmiTerminal
            // 
            this.tsmiTerminal.Name = "tsmiTerminal";
            this.tsmiTerminal.Text = "Terminal program";
            // 
            // tsmiToolMenu
            // 
            this.tsmiToolMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiStartupSet,
            this.tsmiPCTiming,
            this.tsmiRestart,
            this.tsmiLang,
            this.tsmiShortcut,
            this.tssTool1,
            this.tsmiNetLink,
            this.tsmiLog,
            this.tsmiLogSet,
            this.tsmiSysInfo,
            this.tsmiDisplay,
            this.tssTool2,
            this.tsmiTop,
            this.tsmiHide,
            this.tsmiFront,
            this.tsmiRefresh,
            this.tssTool3,
            this.tsmiCreateDoc,
            this.tsmiCreateXls,
            this.tsmiCreatePpt});
            this.tsmiToolMenu.Name = "tsmiToolMenu";
            this.tsmiToolMenu.Text = "Tools";
            // 
            // tsmiStartupSet
            // 
            this.tsmiStartupSet.Name = "tsmiStartupSet";
            this.tsmiStartupSet.Tag = "softset";
            this.tsmiStartupSet.Text = "Software settings";
            this.tsmiStartupSet.Click += new System.EventHandler(this.tsmiStartupSet_Click);
            // 
            // tsmiPCTiming
            // 
            this.tsmiPCTiming.Name = "tsmiPCTiming";
            this.tsmiPCTiming.Tag = "pctimer";
            this.tsmiPCTiming.Text = "PC timing";
            this.tsmiPCTiming.Click += new System.EventHandler(this.tsmiPCTiming_Click);
            // 
            // tsmiRestart
            // 
            this.tsmiRestart.Name = "tsmiRestart";
            this.tsmiRestart.Tag = "restartadvice";
            this.tsmiRestart.Text = "Restart";
            this.tsmiRestart.Click += new System.EventHandler(this.tsmiRestart_Click);
            // 
            // tsmiLang
            // 
            this.tsmiLang.Name = "tsmiLang";
            this.tsmiLang.Tag = "lang";
            this.tsmiLang.Text = "Language";
            // 
            // tsmiShortcut
            // 
            this.tsmiShortcut.Name = "tsmiShortcut";
            this.tsmiShortcut.Tag = "shortset";
            this.tsmiShortcut.Text = "Shortcut keys";
            this.tsmiShortcut.Click += new System.EventHandler(this.tsmiShortcut_Click);
            // 
            // tssTool1
            // 
            this.tssTool1.Name = "tssTool1";
            // 
            // tsmiNetLink
            // 
            this.tsmiNetLink.Name = "tsmiNetLink";
            this.tsmiNetLink.Tag = "netlink";
            this.tsmiNetLink.Text = "Net link";
            this.tsmiNetLink.Click += new System.EventHandler(this.tsmiNetLink_Click);
            // 
            // tsmiLog
            // 
            this.tsmiLog.Name = "tsmiLog";
            this.tsmiLog.Tag = "logshow";
            this.tsmiLog.Text = "Log";
            this.tsmiLog.Click += new System.EventHandler(this.tsmiLog_Click);
            // 
            // tsmiLogSet
            // 
            this.tsmiLogSet.Name = "tsmiLogSet";
            this.tsmiLogSet.Tag = "logset";
            this.tsmiLogSet.Text = "Log settings";
            this.tsmiLogSet.Click += new System.EventHandler(this.tsmiLogSet_Click);
            // 
            // tsmiSysInfo
            // 
            this.tsmiSysInfo.Name = "tsmiSysInfo";
            this.tsmiSysInfo.Tag = "sysinfo";
            this.tsmiSysInfo.Text = "System information";
            this.tsmiSysInfo.Click += new System.EventHandler(this.tsmiSysInfo_Click);
            // 
            // tsmiDisplay
            // 
            this.tsmiDisplay.Name = "tsmiDisplay";
            this.tsmiDisplay.Tag = "showtest";
            this.tsmiDisplay.Text = "Display test";
            this.tsmiDisplay.Click += new System.EventHandler(this.tsmiDisplay_Click);
            // 
            // tssTool2
            // 
            this.tssTool2.Name = "tssTool2";
            // 
            // tsmiTop
            // 
            this.tsmiTop.Name = "tsmiTop";
            this.tsmiTop.Tag = "top";
            this.tsmiTop.Text = "Top";
            this.tsmiTop.Click += new System.EventHandler(this.tsmiTop_Click);
            // 
            // tsmiHide
            // 
            this.tsmiHide.Name = "tsmiHide";
            this.tsmiHide.Tag = "hide";
            this.tsmiHide.Text = "Hide";
            this.tsmiHide.Click += new System.EventHandler(this.tsmiHide_Click);
            // 
            // tsmiFront
            // 
            this.tsmiFront.Name = "tsmiFront";
            this.tsmiFront.Tag = "back";
            this.tsmiFront.Text = "Show play windows";
            this.tsmiFront.Click += new System.EventHandler(this.tsmiFront_Click);
            // 
            // tsmiRefresh
            // 
            this.tsmiRefresh.Name = "tsmiRefresh";
            this.tsmiRefresh.Tag = "refresh";
            this.tsmiRefresh.Text = "Refresh";
            this.tsmiRefresh.Click += new System.EventHandler(this.tsmiRefresh_Click);
            // 
            // tssTool3
            // 
            this.tssTool3.Name = "tssTool3";
            // 
            // tsmiCreateDoc
            // 
            this.tsmiCreateDoc.Name = "tsmiCreateDoc";
            this.tsmiCreateDoc.Tag = "word";
            this.tsmiCreateDoc.Text = "New Word document";
            this.tsmiCreateDoc.Click += new System.EventHandler(this.tsmiCreateDoc_Click);
            // 
            // tsmiCreateXls
            // 
            this.tsmiCreateXls.Name = "tsmiCreateXls";
            this.tsmiCreateXls.Tag = "excel";
            this.tsmiCreateXls.Text = "New Excel workbook";
            this.tsmiCreateXls.Click += new System.EventHandler(this.tsmiCreateXls_Click);
            // 
            // tsmiCreatePpt
            // 
            this.tsmiCreatePpt.Name = "tsmiCreatePpt";
            this.tsmiCreatePpt.Tag = "ppt";
            this.tsmiCreatePpt.Text = "New PowerPoint presentation";
            this.tsmiCreatePpt.Click += new System.EventHandler(this.tsmiCreatePpt_Click);
            // 
            // splMain
            // 
            this.splMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splMain.Location = new System.Drawing.Point(0, 24);
            this.splMain.Name = "splMain";
            this.splMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splMain.Panel1
            // 
            this.splMain.Panel1.Controls.Add(this.uiTree);
            this.splMain.Panel1MinSize = 120;
            // 
            // splMain.Panel2
            // 
            this.splMain.Panel2.Controls.Add(this.uiProperty);
            this.splMain.Panel2MinSize = 60;
            this.splMain.Size = new System.Drawing.Size(527, 495);
            this.splMain.SplitterDistance = 306;
            this.splMain.SplitterWidth = 3;
            this.splMain.TabIndex = 1;
            this.splMain.TabStop = false;
            // 
            // uiTree
            // 
            this.uiTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiTree.Location = new System.Drawing.Point(0, 0);
            this.uiTree.Margin = new System.Windows.Forms.Padding(0);
            this.uiTree.Name = "uiTree";
            this.uiTree.Size = new System.Drawing.Size(527, 306);
            this.uiTree.TabIndex = 0;
            // 
            // uiProperty
            // 
            this.uiProperty.AutoScroll = true;
            this.uiProperty.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiProperty.Location = new System.Drawing.Point(0, 0);
            this.uiProperty.Name = "uiProperty";
            this.uiProperty.Size = new System.Drawing.Size(527, 186);
            this.uiProperty.TabIndex = 0;
            // 
            // uiInfo
            // 
            this.uiInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.uiInfo.Location = new System.Drawing.Point(0, 519);
            this.uiInfo.Name = "uiInfo";
            this.uiInfo.Size = new System.Drawing.Size(527, 27);
            this.uiInfo.TabIndex = 2;
            // 
            // pnlMask
            // 
            this.pnlMask.BackColor = System.Drawing.Color.FromArgb(222, 244, 243);
            this.pnlMask.Controls.Add(this.lblMask);
            this.pnlMask.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.pnlMask.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMask.Location = new System.Drawing.Point(0, 24);
            this.pnlMask.Name = "pnlMask";
            this.pnlMask.Size = new System.Drawing.Size(527, 495);
            this.pnlMask.TabIndex = 3;
            this.pnlMask.Visible = false;
            // 
            // lblMask
            // 
            this.lblMask.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMask.Font = new System.Drawing.Font("Tahoma", 9F);
            this.lblMask.Location = new System.Drawing.Point(0, 0);
            this.lblMask.Name = "lblMask";
            this.lblMask.Size = new System.Drawing.Size(527, 495);
            this.lblMask.TabIndex = 0;
            this.lblMask.Text = "Processing...";
            this.lblMask.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ofdXmml
            // 
            this.ofdXmml.DefaultExt = "xmml";
            this.ofdXmml.Filter = "*.xmml|*.xmml";
            // 
            // guiMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(527, 546);
            this.Controls.Add(this.pnlMask);
            this.Controls.Add(this.splMain);
            this.Controls.Add(this.uiInfo);
            this.Controls.Add(this.msMain);
            this.Font = new System.Drawing.Font("Tahoma", 8F);
            this.MainMenuStrip = this.msMain;
            this.MinimumSize = new System.Drawing.Size(300, 300);
            this.Name = "guiMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "elvelia";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.guiMain_FormClosing);
            this.Shown += new System.EventHandler(this.guiMain_Shown);
            this.msMain.ResumeLayout(false);
            this.msMain.PerformLayout();
            this.splMain.Panel1.ResumeLayout(false);
            this.splMain.Panel2.ResumeLayout(false);
            this.splMain.ResumeLayout(false);
            this.pnlMask.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private elvelia.CControl.ccMenuStrip msMain;
        private System.Windows.Forms.ToolStripMenuItem tsmiFile;
        private System.Windows.Forms.ToolStripMenuItem tsmiNew;
        private System.Windows.Forms.ToolStripMenuItem tsmiOpen;
        private System.Windows.Forms.ToolStripMenuItem tsmiRecent;
        private System.Windows.Forms.ToolStripSeparator tssFile1;
        private System.Windows.Forms.ToolStripMenuItem tsmiSave;
        private System.Windows.Forms.ToolStripMenuItem tsmiSaveAs;
        private System.Windows.Forms.ToolStripMenuItem tsmiSaveAll;
        private System.Windows.Forms.ToolStripMenuItem tsmiPublish;
        private System.Windows.Forms.ToolStripSeparator tssFile2;
        private System.Windows.Forms.ToolStripMenuItem tsmiSend;
        private System.Windows.Forms.ToolStripMenuItem tsmiAtonce;
        private System.Windows.Forms.ToolStripMenuItem tsmiSendOther;
        private System.Windows.Forms.ToolStripMenuItem tsmiAtonceOther;
        private System.Windows.Forms.ToolStripSeparator tssFile3;
        private System.Windows.Forms.ToolStripMenuItem tsmiExit;
        private System.Windows.Forms.ToolStripMenuItem tsmiPlayMenu;
        private System.Windows.Forms.ToolStripMenuItem tsmiPlay;
        private System.Windows.Forms.ToolStripMenuItem tsmiPause;
        private System.Windows.Forms.ToolStripMenuItem tsmiStop;
        private System.Windows.Forms.ToolStripSeparator tssPlay1;
        private System.Windows.Forms.ToolStripMenuItem tsmiResetPlay;
        private System.Windows.Forms.ToolStripMenuItem tsmiPrevious;
        private System.Windows.Forms.ToolStripMenuItem tsmiNext;
        private System.Windows.Forms.ToolStripMenuItem tsmiLstPage;
        private System.Windows.Forms.ToolStripSeparator tssPlay2;
        private System.Windows.Forms.ToolStripMenuItem tsmiSubtitle;
        private System.Windows.Forms.ToolStripMenuItem tsmiSport;
        private System.Windows.Forms.ToolStripMenuItem tsmiPPTPlay;
        private System.Windows.Forms.ToolStripMenuItem tsmiHostMenu;
        private System.Windows.Forms.ToolStripMenuItem tsmiHost;
        private System.Windows.Forms.ToolStripMenuItem tsmiSearch;
        private System.Windows.Forms.ToolStripMenuItem tsmiLED;
        private System.Windows.Forms.ToolStripSeparator tssHost1;
        private System.Windows.Forms.ToolStripMenuItem tsmiRemote;
        private System.Windows.Forms.ToolStripMenuItem tsmiTiming;
        private System.Windows.Forms.ToolStripMenuItem tsmiTerminal;
        private System.Windows.Forms.ToolStripMenuItem tsmiToolMenu;
        private System.Windows.Forms.ToolStripMenuItem tsmiStartupSet;
        private System.Windows.Forms.ToolStripMenuItem tsmiPCTiming;
        private System.Windows.Forms.ToolStripMenuItem tsmiRestart;
        private System.Windows.Forms.ToolStripMenuItem tsmiLang;
        private System.Windows.Forms.ToolStripMenuItem tsmiShortcut;
        private System.Windows.Forms.ToolStripSeparator tssTool1;
        private System.Windows.Forms.ToolStripMenuItem tsmiNetLink;
        private System.Windows.Forms.ToolStripMenuItem tsmiLog;
        private System.Windows.Forms.ToolStripMenuItem tsmiLogSet;
        private System.Windows.Forms.ToolStripMenuItem tsmiSysInfo;
        private System.Windows.Forms.ToolStripMenuItem tsmiDisplay;
        private System.Windows.Forms.ToolStripSeparator tssTool2;
        private System.Windows.Forms.ToolStripMenuItem tsmiTop;
        private System.Windows.Forms.ToolStripMenuItem tsmiHide;
        private System.Windows.Forms.ToolStripMenuItem tsmiFront;
        private System.Windows.Forms.ToolStripMenuItem tsmiRefresh;
        private System.Windows.Forms.ToolStripSeparator tssTool3;
        private System.Windows.Forms.ToolStripMenuItem tsmiCreateDoc;
        private System.Windows.Forms.ToolStripMenuItem tsmiCreateXls;
        private System.Windows.Forms.ToolStripMenuItem tsmiCreatePpt;
        private System.Windows.Forms.SplitContainer splMain;
        private elvelia.UIForm.UCTreeView uiTree;
        private elvelia.UIForm.UCProperty uiProperty;
        private elvelia.UIForm.UCTipInfo uiInfo;
        private System.Windows.Forms.Panel pnlMask;
        private System.Windows.Forms.Label lblMask;
        private System.Windows.Forms.OpenFileDialog ofdXmml;
    }
}
