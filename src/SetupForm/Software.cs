using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Xml;
using elvelia.CControl;
using elvelia.FunctionClass;
using elvelia.UIForm;
namespace elvelia.SetupForm
{
	/// <summary>
	/// form of the software set,such as auto start,tip,etc.
	/// 软件设置窗口的方法等,比如：自启动，退出是否提示等。
	/// </summary>
	public class Software : System.Windows.Forms.Form
	{
		#region 字段属性
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.OpenFileDialog openfileDLG;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDLG;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.CheckBox chbAutoStart;
		private System.Windows.Forms.RadioButton rbtnSyn;
		private System.Windows.Forms.RadioButton rbtnAsyn;
		private System.Windows.Forms.GroupBox grpProcess;
        private System.Windows.Forms.RadioButton rbtnHand;
        private System.Windows.Forms.CheckBox chbExitTip;
        private System.Windows.Forms.CheckBox chbAtSameTime;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox chbRemote;
        private System.Windows.Forms.Button btnPlayFile;
        private System.Windows.Forms.TextBox txtPlayFile;
        private System.Windows.Forms.CheckBox chbAutoPlayXmml;
        private System.Windows.Forms.CheckBox chbLoadLast;
        private System.Windows.Forms.CheckBox chbLockDosk;
        private System.Windows.Forms.CheckBox chbLockMouse;
        private System.Windows.Forms.RadioButton rbtnAll;
        private System.Windows.Forms.RadioButton rbtnPlay;
        private System.Windows.Forms.RadioButton rbtnNone;
        private System.Windows.Forms.Label lblTopWay;
        private elvelia.CControl.ccNumTxt cntxth;
        private elvelia.CControl.ccNumTxt cntxty;
        private elvelia.CControl.ccNumTxt cntxtw;
        private elvelia.CControl.ccNumTxt cntxtx;
        private System.Windows.Forms.Label winleftlbl;
        private System.Windows.Forms.Label winwidthlbl;
        private System.Windows.Forms.Label winheightlbl;
        private System.Windows.Forms.Label wintoplbl;
        private TabControl tabcScreen;
        private Label lblNum;
        private NumericUpDown nupdNum;
        private Button btnUpdate;
        private GroupBox grpPlayWinSet;
        private GroupBox grpSystem;
        /// <summary>
        /// Message shown by GetAdmin when the current user is not in the Administrators role; its
        /// text comes from the "needadministrator" key.
        /// </summary>
        private string sneedadmin;
		/// <summary>
		/// Message shown after the process mode changes; it is filled only from the "changetip"
		/// element of GuiddLang.xml and stays null if that file is missing or has no such entry.
		/// </summary>
		private string sTip;
		/// <summary>
		/// Process radio button that was checked when the form opened; SubmitSettings compares the
		/// current choice against it to decide whether the mode changed.
		/// </summary>
		private System.Windows.Forms.RadioButton rbAynOrSyn;
        /// <summary>
        /// Caption prefix for each screen tab; SetScreen appends a 1-based number to it.
        /// </summary>
        private string sscreen;
        /// <summary>
        /// 是否需要重设界面大小
        /// </summary>
        public bool bProgSize = false;
        /// <summary>
        /// Shared data object; its SetScreenNum and SetEditWinTop are called from this form.
        /// </summary>
        private DataCenter dataMain;
        /// <summary>
        /// Play window of the selected tab; the option handlers write straight into it, so changes
        /// apply at once rather than on Ok.
        /// </summary>
        EditPlay Edit;
        /// <summary>
        /// Set to true while a tab's values are copied into the controls, so the CheckedChanged and
        /// text handlers return early and do not write the same values back into Edit.
        /// </summary>
        bool bload = false;
		#endregion

		#region 构造函数
		/// <summary>
		/// 构造函数
		/// </summary>
		public Software(DataCenter dc)
		{ 
			//
			// 必须有对 InitializeComponent() 的调用
			//
			InitializeComponent();
            dataMain = dc;
			
			//
			// 多语言
			//
			this.Text=DataCenter.GetValueByKey("softset",3);
            chbAutoStart.Text = DataCenter.GetValueByKey("autostart",3);
            btnOk.Text = DataCenter.GetValueByKey("ok",3);
            sneedadmin = DataCenter.GetValueByKey("needadministrator",3);
            btnCancel.Text = DataCenter.GetValueByKey("cancel",3);
            chbExitTip.Text = DataCenter.GetValueByKey("softexittip",3);
            grpPlayWinSet.Text = DataCenter.GetValueByKey("playWindowSet",3);
            grpSystem.Text = DataCenter.GetValueByKey("systemSet",3);
            lblNum.Text = DataCenter.GetValueByKey("screennum",3);
            btnUpdate.Text = DataCenter.GetValueByKey("update",3);
            sscreen = DataCenter.GetValueByKey("Window",3);
            chbLoadLast.Text = DataCenter.GetValueByKey("loadlastxmml",3);
            chbAutoPlayXmml.Text = DataCenter.GetValueByKey("autoplayxmml", 3);
            winleftlbl.Text = DataCenter.GetValueByKey("leftpoint", 3);
            wintoplbl.Text = DataCenter.GetValueByKey("toppoint", 3);
            winwidthlbl.Text = DataCenter.GetValueByKey("width", 3);
            winheightlbl.Text = DataCenter.GetValueByKey("height", 3);
            lblTopWay.Text = DataCenter.GetValueByKey("topmode_menu", 3);
            rbtnNone.Text = DataCenter.GetValueByKey("none_menu", 3);
            rbtnPlay.Text = DataCenter.GetValueByKey("playing_menu", 3);
            rbtnAll.Text = DataCenter.GetValueByKey("all_menu", 3);
            chbAtSameTime.Text = DataCenter.GetValueByKey("atSameTime", 3);
            chbLockDosk.Text = DataCenter.GetValueByKey("lockrect_menu", 3);
            chbLockMouse.Text = DataCenter.GetValueByKey("lockmouse_menu", 3);
            chbRemote.Text = DataCenter.GetValueByKey("receiveremotecmd", 3);
			//
			// 初始化
			//
            nupdNum.Value = (decimal)DataCenter.GetControlValue(nupdNum, DataCenter.DirScreens.Count);
            // Builds one tab per screen and loads the first screen's values into the controls.
            SetScreen();            
            chbAutoStart.Checked=DataCenter.bAutoStart;
			chbExitTip.Checked=DataCenter._isExistTip;
			// Sets the form height below the designer's client height of 527; AutoScroll lets the
			// lower controls, including the Ok and Cancel buttons, be reached by scrolling.
			this.Height=410;
		
			// Must run before SubmitSettings can be used, because it is the only place that sets
			// rbAynOrSyn.
			GetProCurr();
		}        
		#endregion

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// In this layout the Tag of each top-mode radio button ("0", "1", "2") is the BTopState
		/// value it stands for. The Tag of each position box ("x", "y", "w", "h") picks the branch
		/// in cntxtx_textModifyEvent, which all four boxes share.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Software));
			this.openfileDLG = new System.Windows.Forms.OpenFileDialog();
			this.folderBrowserDLG = new System.Windows.Forms.FolderBrowserDialog();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.chbAutoStart = new System.Windows.Forms.CheckBox();
			this.rbtnSyn = new System.Windows.Forms.RadioButton();
			this.rbtnAsyn = new System.Windows.Forms.RadioButton();
			this.grpProcess = new System.Windows.Forms.GroupBox();
			this.rbtnHand = new System.Windows.Forms.RadioButton();
			this.chbExitTip = new System.Windows.Forms.CheckBox();
			this.chbAtSameTime = new System.Windows.Forms.CheckBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.chbRemote = new System.Windows.Forms.CheckBox();
			this.btnPlayFile = new System.Windows.Forms.Button();
			this.txtPlayFile = new System.Windows.Forms.TextBox();
			this.chbAutoPlayXmml = new System.Windows.Forms.CheckBox();
			this.chbLoadLast = new System.Windows.Forms.CheckBox();
			this.chbLockDosk = new System.Windows.Forms.CheckBox();
			this.chbLockMouse = new System.Windows.Forms.CheckBox();
			this.rbtnAll = new System.Windows.Forms.RadioButton();
			this.rbtnPlay = new System.Windows.Forms.RadioButton();
			this.rbtnNone = new System.Windows.Forms.RadioButton();
			this.lblTopWay = new System.Windows.Forms.Label();
			this.winleftlbl = new System.Windows.Forms.Label();
			this.winwidthlbl = new System.Windows.Forms.Label();
			this.winheightlbl = new System.Windows.Forms.Label();
			this.wintoplbl = new System.Windows.Forms.Label();
			this.tabcScreen = new System.Windows.Forms.TabControl();
			this.lblNum = new System.Windows.Forms.Label();
			this.nupdNum = new System.Windows.Forms.NumericUpDown();
			this.btnUpdate = new System.Windows.Forms.Button();
			this.grpPlayWinSet = new System.Windows.Forms.GroupBox();
			this.grpSystem = new System.Windows.Forms.GroupBox();
			this.cntxth = new elvelia.CControl.ccNumTxt();
			this.cntxty = new elvelia.CControl.ccNumTxt();
			this.cntxtw = new elvelia.CControl.ccNumTxt();
			this.cntxtx = new elvelia.CControl.ccNumTxt();
			this.grpProcess.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nupdNum)).BeginInit();
			this.grpPlayWinSet.SuspendLayout();
			this.grpSystem.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnOk.Location = new System.Drawing.Point(67, 496);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 6;
			this.btnOk.Text = "Ok";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(248, 496);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 7;
			this.btnCancel.Text = "cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// chbAutoStart
			// 
			this.chbAutoStart.AutoSize = true;
			this.chbAutoStart.Location = new System.Drawing.Point(11, 16);
			this.chbAutoStart.Name = "chbAutoStart";
			this.chbAutoStart.Size = new System.Drawing.Size(80, 18);
			this.chbAutoStart.TabIndex = 1;
			this.chbAutoStart.Text = "auto start";
			this.chbAutoStart.UseVisualStyleBackColor = true;
			// 
			// rbtnSyn
			// 
			this.rbtnSyn.AutoSize = true;
			this.rbtnSyn.Location = new System.Drawing.Point(6, 15);
			this.rbtnSyn.Name = "rbtnSyn";
			this.rbtnSyn.Size = new System.Drawing.Size(88, 18);
			this.rbtnSyn.TabIndex = 4;
			this.rbtnSyn.TabStop = true;
			this.rbtnSyn.Text = "syn process";
			this.rbtnSyn.UseVisualStyleBackColor = true;
			// 
			// rbtnAsyn
			// 
			this.rbtnAsyn.AutoSize = true;
			this.rbtnAsyn.Location = new System.Drawing.Point(6, 42);
			this.rbtnAsyn.Name = "rbtnAsyn";
			this.rbtnAsyn.Size = new System.Drawing.Size(94, 18);
			this.rbtnAsyn.TabIndex = 5;
			this.rbtnAsyn.TabStop = true;
			this.rbtnAsyn.Text = "asyn process";
			this.rbtnAsyn.UseVisualStyleBackColor = true;
			// 
			// grpProcess
			// 
			this.grpProcess.Controls.Add(this.rbtnHand);
			this.grpProcess.Controls.Add(this.rbtnSyn);
			this.grpProcess.Controls.Add(this.rbtnAsyn);
			this.grpProcess.Location = new System.Drawing.Point(276, 3);
			this.grpProcess.Name = "grpProcess";
			this.grpProcess.Size = new System.Drawing.Size(141, 97);
			this.grpProcess.TabIndex = 0;
			this.grpProcess.TabStop = false;
			this.grpProcess.Text = "process use";
			// 
			// rbtnHand
			// 
			this.rbtnHand.AutoSize = true;
			this.rbtnHand.Location = new System.Drawing.Point(6, 69);
			this.rbtnHand.Name = "rbtnHand";
			this.rbtnHand.Size = new System.Drawing.Size(114, 18);
			this.rbtnHand.TabIndex = 9;
			this.rbtnHand.TabStop = true;
			this.rbtnHand.Text = "Manual selection";
			this.rbtnHand.UseVisualStyleBackColor = true;
			// 
			// chbExitTip
			// 
			this.chbExitTip.AutoSize = true;
			this.chbExitTip.Location = new System.Drawing.Point(11, 43);
			this.chbExitTip.Name = "chbExitTip";
			this.chbExitTip.Size = new System.Drawing.Size(64, 18);
			this.chbExitTip.TabIndex = 11;
			this.chbExitTip.Text = "exit tip";
			this.chbExitTip.UseVisualStyleBackColor = true;
			// 
			// chbAtSameTime
			// 
			this.chbAtSameTime.AutoSize = true;
			this.chbAtSameTime.Location = new System.Drawing.Point(11, 70);
			this.chbAtSameTime.Name = "chbAtSameTime";
			this.chbAtSameTime.Size = new System.Drawing.Size(245, 18);
			this.chbAtSameTime.TabIndex = 21;
			this.chbAtSameTime.Text = "All Screen Top,Hide,Back At Same Time";
			this.chbAtSameTime.UseVisualStyleBackColor = true;
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.chbRemote);
			this.panel1.Controls.Add(this.btnPlayFile);
			this.panel1.Controls.Add(this.txtPlayFile);
			this.panel1.Controls.Add(this.chbAutoPlayXmml);
			this.panel1.Controls.Add(this.chbLoadLast);
			this.panel1.Controls.Add(this.chbLockDosk);
			this.panel1.Controls.Add(this.chbLockMouse);
			this.panel1.Controls.Add(this.rbtnAll);
			this.panel1.Controls.Add(this.rbtnPlay);
			this.panel1.Controls.Add(this.rbtnNone);
			this.panel1.Controls.Add(this.lblTopWay);
			this.panel1.Controls.Add(this.cntxth);
			this.panel1.Controls.Add(this.cntxty);
			this.panel1.Controls.Add(this.cntxtw);
			this.panel1.Controls.Add(this.cntxtx);
			this.panel1.Controls.Add(this.winleftlbl);
			this.panel1.Controls.Add(this.winwidthlbl);
			this.panel1.Controls.Add(this.winheightlbl);
			this.panel1.Controls.Add(this.wintoplbl);
			this.panel1.Location = new System.Drawing.Point(18, 77);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(370, 291);
			this.panel1.TabIndex = 26;
			// 
			// chbRemote
			// 
			this.chbRemote.AutoSize = true;
			this.chbRemote.Location = new System.Drawing.Point(14, 165);
			this.chbRemote.Name = "chbRemote";
			this.chbRemote.Size = new System.Drawing.Size(124, 18);
			this.chbRemote.TabIndex = 13;
			this.chbRemote.Text = "load remote xmml";
			this.chbRemote.UseVisualStyleBackColor = true;
			this.chbRemote.CheckedChanged += new System.EventHandler(this.chbRemote_CheckedChanged);
			// 
			// btnPlayFile
			// 
			this.btnPlayFile.Enabled = false;
			this.btnPlayFile.Location = new System.Drawing.Point(267, 251);
			this.btnPlayFile.Name = "btnPlayFile";
			this.btnPlayFile.Size = new System.Drawing.Size(43, 25);
			this.btnPlayFile.TabIndex = 17;
			this.btnPlayFile.Text = "...";
			this.btnPlayFile.UseVisualStyleBackColor = true;
			this.btnPlayFile.Click += new System.EventHandler(this.btnPlayFile_Click);
			// 
			// txtPlayFile
			// 
			this.txtPlayFile.Location = new System.Drawing.Point(14, 253);
			this.txtPlayFile.Name = "txtPlayFile";
			this.txtPlayFile.ReadOnly = true;
			this.txtPlayFile.Size = new System.Drawing.Size(258, 22);
			this.txtPlayFile.TabIndex = 16;
			// 
			// chbAutoPlayXmml
			// 
			this.chbAutoPlayXmml.AutoSize = true;
			this.chbAutoPlayXmml.BackColor = System.Drawing.Color.Transparent;
			this.chbAutoPlayXmml.Location = new System.Drawing.Point(14, 229);
			this.chbAutoPlayXmml.Name = "chbAutoPlayXmml";
			this.chbAutoPlayXmml.Size = new System.Drawing.Size(239, 18);
			this.chbAutoPlayXmml.TabIndex = 15;
			this.chbAutoPlayXmml.Text = "start, automatically broadcast program.";
			this.chbAutoPlayXmml.UseVisualStyleBackColor = false;
			this.chbAutoPlayXmml.CheckedChanged += new System.EventHandler(this.chbAutoPlayXmml_CheckedChanged);
			// 
			// chbLoadLast
			// 
			this.chbLoadLast.AutoSize = true;
			this.chbLoadLast.BackColor = System.Drawing.Color.Transparent;
			this.chbLoadLast.Location = new System.Drawing.Point(14, 197);
			this.chbLoadLast.Name = "chbLoadLast";
			this.chbLoadLast.Size = new System.Drawing.Size(269, 18);
			this.chbLoadLast.TabIndex = 14;
			this.chbLoadLast.Text = "start, open the program from the last open.";
			this.chbLoadLast.UseVisualStyleBackColor = false;
			this.chbLoadLast.CheckedChanged += new System.EventHandler(this.chbLoadLast_CheckedChanged);
			// 
			// chbLockDosk
			// 
			this.chbLockDosk.AutoSize = true;
			this.chbLockDosk.Location = new System.Drawing.Point(14, 102);
			this.chbLockDosk.Name = "chbLockDosk";
			this.chbLockDosk.Size = new System.Drawing.Size(76, 18);
			this.chbLockDosk.TabIndex = 11;
			this.chbLockDosk.Text = "lock dosk";
			this.chbLockDosk.UseVisualStyleBackColor = true;
			this.chbLockDosk.CheckedChanged += new System.EventHandler(this.chbLockDosk_CheckedChanged);
			// 
			// chbLockMouse
			// 
			this.chbLockMouse.AutoSize = true;
			this.chbLockMouse.Location = new System.Drawing.Point(14, 135);
			this.chbLockMouse.Name = "chbLockMouse";
			this.chbLockMouse.Size = new System.Drawing.Size(87, 18);
			this.chbLockMouse.TabIndex = 12;
			this.chbLockMouse.Text = "lock mouse";
			this.chbLockMouse.UseVisualStyleBackColor = true;
			this.chbLockMouse.CheckedChanged += new System.EventHandler(this.chbLockMouse_CheckedChanged);
			// 
			// rbtnAll
			// 
			this.rbtnAll.AutoSize = true;
			this.rbtnAll.Location = new System.Drawing.Point(183, 73);
			this.rbtnAll.Name = "rbtnAll";
			this.rbtnAll.Size = new System.Drawing.Size(35, 18);
			this.rbtnAll.TabIndex = 9;
			this.rbtnAll.Tag = "1";
			this.rbtnAll.Text = "all";
			this.rbtnAll.UseVisualStyleBackColor = true;
			this.rbtnAll.CheckedChanged += new System.EventHandler(this.rbtnNone_CheckedChanged);
			// 
			// rbtnPlay
			// 
			this.rbtnPlay.AutoSize = true;
			this.rbtnPlay.Location = new System.Drawing.Point(282, 73);
			this.rbtnPlay.Name = "rbtnPlay";
			this.rbtnPlay.Size = new System.Drawing.Size(46, 18);
			this.rbtnPlay.TabIndex = 10;
			this.rbtnPlay.Tag = "2";
			this.rbtnPlay.Text = "play";
			this.rbtnPlay.UseVisualStyleBackColor = true;
			this.rbtnPlay.CheckedChanged += new System.EventHandler(this.rbtnNone_CheckedChanged);
			// 
			// rbtnNone
			// 
			this.rbtnNone.AutoSize = true;
			this.rbtnNone.Checked = true;
			this.rbtnNone.Location = new System.Drawing.Point(96, 73);
			this.rbtnNone.Name = "rbtnNone";
			this.rbtnNone.Size = new System.Drawing.Size(53, 18);
			this.rbtnNone.TabIndex = 8;
			this.rbtnNone.TabStop = true;
			this.rbtnNone.Tag = "0";
			this.rbtnNone.Text = "none";
			this.rbtnNone.UseVisualStyleBackColor = true;
			this.rbtnNone.CheckedChanged += new System.EventHandler(this.rbtnNone_CheckedChanged);
			// 
			// lblTopWay
			// 
			this.lblTopWay.AutoSize = true;
			this.lblTopWay.Location = new System.Drawing.Point(12, 75);
			this.lblTopWay.Name = "lblTopWay";
			this.lblTopWay.Size = new System.Drawing.Size(48, 14);
			this.lblTopWay.TabIndex = 0;
			this.lblTopWay.Text = "topway";
			// 
			// winleftlbl
			// 
			this.winleftlbl.AutoSize = true;
			this.winleftlbl.BackColor = System.Drawing.Color.Transparent;
			this.winleftlbl.Location = new System.Drawing.Point(12, 17);
			this.winleftlbl.Name = "winleftlbl";
			this.winleftlbl.Size = new System.Drawing.Size(25, 14);
			this.winleftlbl.TabIndex = 0;
			this.winleftlbl.Text = "left";
			this.winleftlbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// winwidthlbl
			// 
			this.winwidthlbl.AutoSize = true;
			this.winwidthlbl.BackColor = System.Drawing.Color.Transparent;
			this.winwidthlbl.Location = new System.Drawing.Point(179, 17);
			this.winwidthlbl.Name = "winwidthlbl";
			this.winwidthlbl.Size = new System.Drawing.Size(38, 14);
			this.winwidthlbl.TabIndex = 0;
			this.winwidthlbl.Text = "width";
			this.winwidthlbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// winheightlbl
			// 
			this.winheightlbl.AutoSize = true;
			this.winheightlbl.BackColor = System.Drawing.Color.Transparent;
			this.winheightlbl.Location = new System.Drawing.Point(179, 46);
			this.winheightlbl.Name = "winheightlbl";
			this.winheightlbl.Size = new System.Drawing.Size(42, 14);
			this.winheightlbl.TabIndex = 0;
			this.winheightlbl.Text = "height";
			this.winheightlbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// wintoplbl
			// 
			this.wintoplbl.AutoSize = true;
			this.wintoplbl.BackColor = System.Drawing.Color.Transparent;
			this.wintoplbl.Location = new System.Drawing.Point(12, 46);
			this.wintoplbl.Name = "wintoplbl";
			this.wintoplbl.Size = new System.Drawing.Size(26, 14);
			this.wintoplbl.TabIndex = 0;
			this.wintoplbl.Text = "top";
			this.wintoplbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tabcScreen
			// 
			this.tabcScreen.Location = new System.Drawing.Point(18, 55);
			this.tabcScreen.Name = "tabcScreen";
			this.tabcScreen.SelectedIndex = 0;
			this.tabcScreen.Size = new System.Drawing.Size(370, 26);
			this.tabcScreen.TabIndex = 25;
			this.tabcScreen.SelectedIndexChanged += new System.EventHandler(this.tabcScreen_SelectedIndexChanged_1);
			// 
			// lblNum
			// 
			this.lblNum.AutoSize = true;
			this.lblNum.Location = new System.Drawing.Point(16, 33);
			this.lblNum.Name = "lblNum";
			this.lblNum.Size = new System.Drawing.Size(74, 14);
			this.lblNum.TabIndex = 22;
			this.lblNum.Text = "Screen Num";
			// 
			// nupdNum
			// 
			this.nupdNum.Location = new System.Drawing.Point(132, 31);
			this.nupdNum.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.nupdNum.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.nupdNum.Name = "nupdNum";
			this.nupdNum.Size = new System.Drawing.Size(55, 22);
			this.nupdNum.TabIndex = 23;
			this.nupdNum.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.nupdNum.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// btnUpdate
			// 
			this.btnUpdate.Location = new System.Drawing.Point(264, 28);
			this.btnUpdate.Name = "btnUpdate";
			this.btnUpdate.Size = new System.Drawing.Size(75, 25);
			this.btnUpdate.TabIndex = 24;
			this.btnUpdate.Text = "update";
			this.btnUpdate.UseVisualStyleBackColor = true;
			this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
			// 
			// grpPlayWinSet
			// 
			this.grpPlayWinSet.Controls.Add(this.lblNum);
			this.grpPlayWinSet.Controls.Add(this.nupdNum);
			this.grpPlayWinSet.Controls.Add(this.btnUpdate);
			this.grpPlayWinSet.Controls.Add(this.panel1);
			this.grpPlayWinSet.Controls.Add(this.tabcScreen);
			this.grpPlayWinSet.Location = new System.Drawing.Point(12, 106);
			this.grpPlayWinSet.Name = "grpPlayWinSet";
			this.grpPlayWinSet.Size = new System.Drawing.Size(405, 378);
			this.grpPlayWinSet.TabIndex = 10;
			this.grpPlayWinSet.TabStop = false;
			this.grpPlayWinSet.Text = "playWindowSet";
			// 
			// grpSystem
			// 
			this.grpSystem.Controls.Add(this.chbAutoStart);
			this.grpSystem.Controls.Add(this.chbAtSameTime);
			this.grpSystem.Controls.Add(this.chbExitTip);
			this.grpSystem.Location = new System.Drawing.Point(12, 3);
			this.grpSystem.Name = "grpSystem";
			this.grpSystem.Size = new System.Drawing.Size(258, 97);
			this.grpSystem.TabIndex = 10;
			this.grpSystem.TabStop = false;
			this.grpSystem.Text = "systemSet";
			// 
			// cntxth
			// 
			this.cntxth.bNegSign = false;
			this.cntxth.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.cntxth.Font = new System.Drawing.Font("Tahoma", 8F);
			this.cntxth.iMax = 0;
			this.cntxth.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.cntxth.iMin = 0;
			this.cntxth.Location = new System.Drawing.Point(236, 42);
			this.cntxth.MaximumSize = new System.Drawing.Size(150, 20);
			this.cntxth.MaxLength = 6;
			this.cntxth.MinimumSize = new System.Drawing.Size(25, 17);
			this.cntxth.Name = "cntxth";
			this.cntxth.ShortcutsEnabled = false;
			this.cntxth.Size = new System.Drawing.Size(50, 20);
			this.cntxth.TabIndex = 7;
			this.cntxth.Tag = "h";
			this.cntxth.WordWrap = false;
			this.cntxth.textModifyEvent += new elvelia.CControl.ccNumTxt.TextModifyEvent(this.cntxtx_textModifyEvent);
			// 
			// cntxty
			// 
			this.cntxty.bNegSign = true;
			this.cntxty.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.cntxty.Font = new System.Drawing.Font("Tahoma", 8F);
			this.cntxty.iMax = 0;
			this.cntxty.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.cntxty.iMin = 0;
			this.cntxty.Location = new System.Drawing.Point(89, 42);
			this.cntxty.MaximumSize = new System.Drawing.Size(150, 20);
			this.cntxty.MaxLength = 6;
			this.cntxty.MinimumSize = new System.Drawing.Size(25, 17);
			this.cntxty.Name = "cntxty";
			this.cntxty.ShortcutsEnabled = false;
			this.cntxty.Size = new System.Drawing.Size(50, 20);
			this.cntxty.TabIndex = 5;
			this.cntxty.Tag = "y";
			this.cntxty.WordWrap = false;
			this.cntxty.textModifyEvent += new elvelia.CControl.ccNumTxt.TextModifyEvent(this.cntxtx_textModifyEvent);
			// 
			// cntxtw
			// 
			this.cntxtw.bNegSign = false;
			this.cntxtw.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.cntxtw.Font = new System.Drawing.Font("Tahoma", 8F);
			this.cntxtw.iMax = 0;
			this.cntxtw.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.cntxtw.iMin = 0;
			this.cntxtw.Location = new System.Drawing.Point(236, 13);
			this.cntxtw.MaximumSize = new System.Drawing.Size(150, 20);
			this.cntxtw.MaxLength = 6;
			this.cntxtw.MinimumSize = new System.Drawing.Size(25, 17);
			this.cntxtw.Name = "cntxtw";
			this.cntxtw.ShortcutsEnabled = false;
			this.cntxtw.Size = new System.Drawing.Size(50, 20);
			this.cntxtw.TabIndex = 6;
			this.cntxtw.Tag = "w";
			this.cntxtw.WordWrap = false;
			this.cntxtw.textModifyEvent += new elvelia.CControl.ccNumTxt.TextModifyEvent(this.cntxtx_textModifyEvent);
			// 
			// cntxtx
			// 
			this.cntxtx.bNegSign = true;
			this.cntxtx.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.cntxtx.Font = new System.Drawing.Font("Tahoma", 8F);
			this.cntxtx.iMax = 0;
			this.cntxtx.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.cntxtx.iMin = 0;
			this.cntxtx.Location = new System.Drawing.Point(89, 13);
			this.cntxtx.MaximumSize = new System.Drawing.Size(150, 20);
			this.cntxtx.MaxLength = 6;
			this.cntxtx.MinimumSize = new System.Drawing.Size(25, 17);
			this.cntxtx.Name = "cntxtx";
			this.cntxtx.ShortcutsEnabled = false;
			this.cntxtx.Size = new System.Drawing.Size(50, 20);
			this.cntxtx.TabIndex = 4;
			this.cntxtx.Tag = "x";
			this.cntxtx.WordWrap = false;
			this.cntxtx.textModifyEvent += new elvelia.CControl.ccNumTxt.TextModifyEvent(this.cntxtx_textModifyEvent);
			// 
			// Software
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(213)))), ((int)(((byte)(235)))));
			this.ClientSize = new System.Drawing.Size(431, 527);
			this.Controls.Add(this.grpSystem);
			this.Controls.Add(this.grpProcess);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.grpPlayWinSet);
			this.Font = new System.Drawing.Font("Tahoma", 9F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Software";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.grpProcess.ResumeLayout(false);
			this.grpProcess.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nupdNum)).EndInit();
			this.grpPlayWinSet.ResumeLayout(false);
			this.grpPlayWinSet.PerformLayout();
			this.grpSystem.ResumeLayout(false);
			this.grpSystem.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		#region 界面一些初始设置及基本方法
        /// <summary>
        /// 多langID文件
        /// </summary>
        private void GetProCurr()
		{
			// Called with "0", and the result is compared with two executable names; any other
			// result, including null, selects manual mode.
			string synasyn=elvelia.FunctionClass.StringOperate.GetSynAsyn("0");
			switch(synasyn)
			{
				case "asynaldato.exe":
					rbtnAsyn.Checked=true;
					rbAynOrSyn=rbtnAsyn;
					break;
				case "synaldato.exe":
					rbtnSyn.Checked=true;
					rbAynOrSyn=rbtnSyn;
					break;
				default:
					rbtnHand.Checked=true;
					rbAynOrSyn=rbtnHand;
					break;
			}
			#region runxml
			// The file sits in DataCenter.sRunDll; if it is absent the method returns, leaving the
			// designer texts and a null sTip.
			string runxml=DataCenter.sRunDll+"GuiddLang.xml";
			if(!File.Exists(runxml))
				return;
			try
			{
				XmlDocument xdoc=new XmlDocument();
				xdoc.Load(runxml);

				// Only top-level nodes named xguid are read; inside them, only xlang elements
				// whose ilang attribute equals the current language ID, compared as text, are
				// applied.
				foreach(XmlNode xn in xdoc.ChildNodes)
				{
					if(xn.Name!="xguid")
						continue;

					string slangId=DataCenter.GetLangID().ToString();

					// A child that is not an element, such as an XML comment, makes this
					// XmlElement cast throw; the empty catch then ends the scan and keeps whatever
					// texts were already set.
					foreach(XmlElement xl in xn.ChildNodes)
					{
						switch(xl.Name)
						{
							case "xlang":
								// This continue applies to the enclosing foreach, so entries for
								// other languages are skipped.
								if(xl.GetAttribute("ilang")!=slangId)
									continue;
			
								foreach(XmlElement xe in xl.ChildNodes)
								{
									switch(xe.Name)
									{
										case "processcurrent":
											grpProcess.Text=xe.InnerText;
											break;
										case "synprocess":
											rbtnSyn.Text=xe.InnerText;
											break;
										case "asynprocess":
											rbtnAsyn.Text=xe.InnerText;
											break;
                                        case "hand":
                                            rbtnHand.Text = xe.InnerText;
											break;
										case "changetip":
											sTip=xe.InnerText;
											break;
									}
								}
								break;
							default:
								break;
						}
					}
				}
			}
			catch
			{}
			#endregion
		}       
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// The return value of SubmitSettings is ignored here; the form closes whether or not
			// anything changed.
			SubmitSettings();
			this.Close();
		}
      /// <summary>
      /// Returns true only when the exit-tip option changed. A change of process mode or auto start
      /// is applied but does not affect the result.
      /// </summary>
      public  bool SubmitSettings()
		{
			bool isRestart=false;           
			//
			//异同步处理
			//
			if(rbtnAsyn.Checked&&rbAynOrSyn!=rbtnAsyn)
			{
				isRestart=true;
				elvelia.FunctionClass.StringOperate.GetSynAsyn("asynaldato.exe");
			}
			else if(rbtnSyn.Checked&&rbAynOrSyn!=rbtnSyn)
			{
				isRestart=true;
				elvelia.FunctionClass.StringOperate.GetSynAsyn("synaldato.exe");
			}
            else if (rbtnHand.Checked && rbAynOrSyn != rbtnHand)
            {
                isRestart = true;
                elvelia.FunctionClass.StringOperate.GetSynAsyn("");
            }
			
			bool isChanged = false;
			//
			//退出是否提示
			//
			if(DataCenter._isExistTip!= chbExitTip.Checked)
			{
				DataCenter._isExistTip = chbExitTip.Checked;
                isChanged = true;
			}
			//
			//启动时自动运行
			//
			if(chbAutoStart.Checked!=DataCenter.bAutoStart)//删除、复制
			{
				DataCenter.bAutoStart=chbAutoStart.Checked;
				ProgramLog.OutputString("ready boot start :"+DataCenter.bAutoStart);
				string destFile=null;
				#region boot start
                    destFile = Environment.GetFolderPath(Environment.SpecialFolder.Startup) + "\\xmplayAsyn 3.lnk";
					if(DataCenter.bAutoStart)
					{
						// CopyAutoStar returns true only when it creates a new shortcut. For
						// example, checking the box when the shortcut already exists, or without
						// admin rights, leaves bAutoStart false.
						DataCenter.bAutoStart=CopyAutoStar(destFile);
					}
					else
					{
						// DeleteAutoStar returns true when the file is absent or deleted, so
						// negating it gives false (off). If deletion fails, for example without
						// admin rights, it gives true (still on).
						DataCenter.bAutoStart=!DeleteAutoStar(destFile);
					}
				ProgramLog.OutputString("boot start :"+DataCenter.bAutoStart);
				#endregion
			}
			//
			// 是否重启动
			//
			if(isRestart)
			{
				// Shows the sTip message only when the process mode was changed.
				DataCenter.ShowDig(null,sTip,4,1,this);
			}
            return isChanged;
		}
		/// <summary>
		/// 启动软件后自动运行,无法监测到系统的实时开启或是关闭，移至系统控制中
		/// </summary>
		private void SetAutoProce()
		{
			// Writes the executable path as a value under the machine-wide Run key, opened for
			// writing and created if missing. Any exception, such as one caused by missing rights,
			// is shown in a message box.
			try
			{
				string str=Application.ExecutablePath;
                Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);
				if(rk==null)
                    rk = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run");

				rk.SetValue("AldatoXMLPlay3",str);
			}
			catch(Exception exception)
			{
				MessageBox.Show(exception.Message);
			}
		}        
		private void DelAutoProce()
		{
			try
			{
                Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);
				if(rk==null)
                    rk = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run");

				// Passing false means no exception is raised when the value does not exist.
				rk.DeleteValue("AldatoXMLPlay3",false);
			}
			catch(Exception exception)
			{
				MessageBox.Show(exception.Message);
			}
		}       
		#endregion
        /// <summary>
        /// Same body as tabcScreen_SelectedIndexChanged_1, which is the handler the designer wires.
        /// SetScreen calls this copy directly.
        /// </summary>
        private void tabcScreen_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabcScreen.TabCount < 1)
                return;
            if (tabcScreen.SelectedTab == null)
                tabcScreen.SelectedIndex = 0;
            TabPage t = tabcScreen.SelectedTab;
            Edit = t.Tag as EditPlay;
            bload = true;
            chbLockDosk.Checked = Edit.bLockDesk;
            cntxtx.Text = Edit.Left.ToString();
            cntxty.Text = Edit.Top.ToString();
            cntxtw.Text = Edit.Width.ToString();
            cntxth.Text = Edit.Height.ToString();
            // Maps BTopState 0, 1 and 2 to the radio buttons with matching Tags; any other value
            // leaves the current radio selection unchanged.
            switch (Edit.BTopState)
            {
                case 0:
                    rbtnNone.Checked = true;
                    break;
                case 1:
                    rbtnAll.Checked = true;
                    break;
                case 2:
                    rbtnPlay.Checked = true;
                    break;
            }
            chbLockMouse.Checked = Edit.bLockMouse;
            // Width and height can be edited only while bPlayState is 0 and the mouse is not
            // locked. Position can be edited whenever the mouse is not locked.
            if (Edit.bPlayState == 0)  cntxtw.Enabled = cntxth.Enabled = !chbLockMouse.Checked;
            else   cntxtw.Enabled = cntxth.Enabled = false;
            cntxtx.Enabled =cntxty.Enabled =  !chbLockMouse.Checked;

            chbLoadLast.Checked = Edit.bLoadLastXmml;
            chbAutoPlayXmml.Checked = Edit.bPlayTheXmml;
            txtPlayFile.Text =Edit.sPlayTheXmml;
            chbRemote.Checked = (Edit.bRemote == 1);
            bload = false;

        }
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            // If SetScreenNum reports failure, the existing tabs are kept.
            if (!dataMain.SetScreenNum((int)nupdNum.Value))
                return;
            SetScreen();
        }
        /// <summary>
        /// Rebuilds the tabs from DataCenter.DirScreens. For example, three screens give captions
        /// sscreen+"1", sscreen+"2" and sscreen+"3", each tab's Tag holding that screen's EditPlay.
        /// It then loads the selected tab's values. With no screens, the loader returns at once and
        /// Edit keeps its previous value.
        /// </summary>
        private void SetScreen()
        {
            tabcScreen.TabPages.Clear();
            int iIndex = 1;
            foreach (KeyValuePair<EditPlay, XmlElement> kp in DataCenter.DirScreens)
            {
                TabPage t = new TabPage(sscreen + iIndex);
                t.Tag = kp.Key;
                tabcScreen.TabPages.Add(t);
                iIndex++;
            }
            tabcScreen_SelectedIndexChanged(null, null);
        }
        /// <summary>
        /// Loads the selected screen's settings into the controls under the bload guard, so the
        /// change handlers do not write them back.
        /// </summary>
        private void tabcScreen_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            if (tabcScreen.TabCount < 1)
                return;
            if (tabcScreen.SelectedTab == null)
                tabcScreen.SelectedIndex = 0;
            TabPage t = tabcScreen.SelectedTab;
            Edit = t.Tag as EditPlay;
            bload = true;
            chbLockDosk.Checked = Edit.bLockDesk;
            cntxtx.Text = Edit.Left.ToString();
            cntxty.Text = Edit.Top.ToString();
            cntxtw.Text = Edit.Width.ToString();
            cntxth.Text = Edit.Height.ToString();
            switch (Edit.BTopState)
            {
                case 0:
                    rbtnNone.Checked = true;
                    break;
                case 1:
                    rbtnAll.Checked = true;
                    break;
                case 2:
                    rbtnPlay.Checked = true;
                    break;
            }
            chbLockMouse.Checked = Edit.bLockMouse;
            if (Edit.bPlayState == 0) cntxtw.Enabled = cntxth.Enabled = !chbLockMouse.Checked;
            else cntxtw.Enabled = cntxth.Enabled = false;
            cntxtx.Enabled = cntxty.Enabled = !chbLockMouse.Checked;

            chbLoadLast.Checked = Edit.bLoadLastXmml;
            chbAutoPlayXmml.Checked = Edit.bPlayTheXmml;
            txtPlayFile.Text = Edit.sPlayTheXmml;
            chbRemote.Checked = (Edit.bRemote == 1);
            bload = false;
        }

        private void chbLockDosk_CheckedChanged(object sender, EventArgs e)
        {
            // Runs even during loading: negative x and y are allowed only while the desk is not
            // locked.
            cntxtx.bNegSign = cntxty.bNegSign = !chbLockDosk.Checked;
            if (bload)
                return;
            Edit.bLockDesk = chbLockDosk.Checked;
        }

        private void chbLockMouse_CheckedChanged(object sender, EventArgs e)
        {
            if (bload)
                return;
            Edit.bLockMouse = chbLockMouse.Checked;

            // Locking the mouse disables all four position boxes. During loading this handler
            // returns early, and the loader sets the Enabled states itself.
            cntxtx.Enabled = cntxty.Enabled =cntxtw.Enabled = cntxth.Enabled = !Edit.bLockMouse;
        }

        private void chbLoadLast_CheckedChanged(object sender, EventArgs e)
        {
            if (bload || Edit == null)
                return;
            Edit.bLoadLastXmml = chbLoadLast.Checked;
            if (Edit.bLoadLastXmml)
            {
                if (Edit.Tag!=null)
                {
                    // The string form of the play window's Tag is stored as the program to reopen.
                    Edit.sLoadLastXmml = Edit.Tag.ToString();
                }
            }
            else
            {
                Edit.sLoadLastXmml = null;
            }
        }
        /// <summary>
        /// Creates the shortcut only when it does not already exist and the user is an
        /// administrator. It points at the executing assembly, with the current directory as the
        /// working directory. Any failure returns false.
        /// </summary>
        bool CopyAutoStar(string sname)
        {
            if (!File.Exists(sname))
            {
                if (GetAdmin())
                {
                    try
                    {
                        string path = Assembly.GetExecutingAssembly().Location;
                        elvelia.FunctionClass.Shortcut shortcut = new elvelia.FunctionClass.Shortcut();
                        shortcut.Path = path;
                        shortcut.WorkingDirectory = Environment.CurrentDirectory;
                        shortcut.Description = "xmplayer";
                        shortcut.Save(sname);
                        return true;
                    }
                    catch
                    {
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Returns true when the shortcut is absent or was deleted. Returns false when the user is
        /// not an administrator or File.Delete throws.
        /// </summary>
        bool DeleteAutoStar(string sname)
        {
            if (File.Exists(sname))
            {
                if (GetAdmin())
                {
                    try
                    {
                        File.Delete(sname);
                        return true;
                    }
                    catch
                    {
                    }
                    return false;
                }
                return false;
            }
            return true;
        }
        bool GetAdmin()
        {
            System.Security.Principal.WindowsIdentity current = System.Security.Principal.WindowsIdentity.GetCurrent();
            System.Security.Principal.WindowsPrincipal principal = new System.Security.Principal.WindowsPrincipal(current);
            if (principal.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator))
            {
                return true;
            }
            // Shows the needadministrator message before returning false, so both shortcut methods
            // report a rights problem to the user themselves.
            DataCenter.ShowDig(null, sneedadmin, 2, 1, this);
            return false;
        }

        private void chbAutoPlayXmml_CheckedChanged(object sender, EventArgs e)
        {
            // Runs during loading too, so the file box and button follow the checkbox for every
            // screen.
            txtPlayFile.Enabled = btnPlayFile.Enabled = chbAutoPlayXmml.Checked;
            if (bload)
                return;
            // The path is cleared only on a user uncheck, not while a tab is being loaded.
            if (!txtPlayFile.Enabled)
                txtPlayFile.Clear();
            if (Edit == null)
                return;
            Edit.bPlayTheXmml = chbAutoPlayXmml.Checked;
            // The chosen file is kept only when bLoadLastXmml is set; otherwise sPlayTheXmml is
            // set to null.
            if (Edit.bLoadLastXmml)
                Edit.sPlayTheXmml = txtPlayFile.Text;
            else
                Edit.sPlayTheXmml = null;
        }

        private void btnPlayFile_Click(object sender, EventArgs e)
        {
            if (bload)
                return;
            OpenFileDialog pgfileDLG = new OpenFileDialog();
            pgfileDLG.InitialDirectory = DataCenter.m_xmmlDir;
            pgfileDLG.DefaultExt = "xmml";
            // The filter has the form "<localized name>|*.xmml", so only .xmml files are listed.
            pgfileDLG.Filter = DataCenter.GetValueByKey("xmmlfile", 3) + "|*.xmml";
            if (pgfileDLG.ShowDialog() != DialogResult.OK)
                return;
            txtPlayFile.Text = pgfileDLG.FileName;
            pgfileDLG.Reset();
            if (Edit == null)
                return;
            Edit.sPlayTheXmml = txtPlayFile.Text;
        }

        private void cntxtx_textModifyEvent(object sender)
        {
            if (bload || Edit==null)
                return;
            // The Dictionary indexer throws KeyNotFoundException if Edit is not a key; the null
            // check below only catches a key that maps to null.
            XmlElement elmt = DataCenter.DirScreens[Edit];
            if (elmt == null)
                return;
            Control c = sender as Control;
            int val=0, height=0;
            // Text that does not parse gives val = 0, so x and y can be moved to 0, while w and h
            // ignore it.
            int.TryParse(c.Text, out val);
            if(c.Tag!=null)
            {
                switch (c.Tag.ToString())
                {
                    case "x":
                        // height holds the other coordinate here. For example, typing 100 in x
                        // while y shows "50" sets _x to "100" and moves the window to (100, 50).
                        int.TryParse(cntxty.Text.Trim(), out height);
                        elmt.SetAttribute("_x", val.ToString());
                        Edit.Location = new Point(val, height);
                        DataCenter.iScreenLeft = val;
                        break;
                    case "y":
                        int.TryParse(cntxtx.Text.Trim(), out height);
                        elmt.SetAttribute("_y", val.ToString());
                        Edit.Location = new Point(height, val);
                        DataCenter.iScreenTop = val;
                        break;
                    case "w":
                        // A width of 0 or less is not applied to the attribute, the window or
                        // iScreenWidth.
                        if (val > 0)
                        {
                            int.TryParse(cntxth.Text.Trim(), out height);
                            elmt.SetAttribute("_w", val.ToString());
                            SysApi.SetWindowPos(Edit.Handle, IntPtr.Zero, Edit.Left, Edit.Top, val, height, 20);
                            DataCenter.iScreenWidth = val;
                            DataCenter.uiProperty.SetWindowSize(1);
                        }
                        break;
                    case "h":
                        if (val > 0)
                        {
                            int.TryParse(cntxtw.Text.Trim(), out height);
                            elmt.SetAttribute("_h", val.ToString());
                            SysApi.SetWindowPos(Edit.Handle, IntPtr.Zero, Edit.Left, Edit.Top, height, val, 20);
                            DataCenter.iScreenHeight = val;
                            DataCenter.uiProperty.SetWindowSize(2);
                        }
                        break;
                }
            }
            // Runs for every box, even when a width or height was rejected, and sets bProgSize so
            // the caller knows the screen layout was edited.
            Edit.XmmlUpdate(true);
            bProgSize = true;
        }

        /// <summary>
        /// Has no bload guard, so the loader's assignment of Checked also writes bRemote back, as 1
        /// for checked and 0 otherwise.
        /// </summary>
        private void chbRemote_CheckedChanged(object sender, EventArgs e)
        {
            if (chbRemote.Checked)
                Edit.bRemote = 1;
            else
                Edit.bRemote = 0;
        }

        /// <summary>
        /// Shared by all three top-mode radio buttons. The event for the button being unchecked is
        /// ignored, so only the newly checked one acts, and its Tag parsed as a byte becomes the
        /// top state. With no selected screen, the value goes to dataMain.SetEditWinTop instead.
        /// </summary>
        private void rbtnNone_CheckedChanged(object sender, EventArgs e)
        {
            if (bload)
                return;
            RadioButton c = sender as RadioButton;
            if (!c.Checked)
                return;
            byte val = 0;
            byte.TryParse(c.Tag.ToString(), out val);
            if (Edit == null)
            {
                dataMain.SetEditWinTop(val);
                return;
            }
            Edit.BTopState = val;
        }
	}
}
