/*
 * Edits one window element of an XML layout document through a WinForms panel of text boxes, check
 * boxes, radio buttons and flat buttons. SetWindowData copies the element's name, frame flag,
 * layout, options, bounds and background colour into the controls while bLoad is true, so the
 * change handlers skip writing those values back. After loading, each handler writes its own
 * attribute on xeWindow and then calls DataCenter.RefreshXmml or DataCenter.XmmlUpdate; moves,
 * resizes and clones are also forwarded to DataCenter.uiEditPlay. Width and height edits reach the
 * editor only after a short timer delay, and while one is pending (_sSizeMode set) both
 * SetWindowRect overloads ignore incoming bounds. The Set…UI methods decide whether the panel is
 * shown for the current selection.
 */
using System;

using System.Xml;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace elvelia.UIForm
{
	public class ucWindow : UserControl
	{
		// Form overrides dispose to clean up the component list.
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region - code from IDE -
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.grpWindow = new System.Windows.Forms.GroupBox();
			this.lblWinName = new System.Windows.Forms.Label();
			this.chbMute = new System.Windows.Forms.CheckBox();
			this.lblAlign = new System.Windows.Forms.Label();
			this.lblStyle = new System.Windows.Forms.Label();
			this.chbVis = new System.Windows.Forms.CheckBox();
			this.txtName = new System.Windows.Forms.TextBox();
			this.btnFrame = new System.Windows.Forms.Button();
			this.chbFrame = new System.Windows.Forms.CheckBox();
			this.rbtnPene = new System.Windows.Forms.RadioButton();
			this.rbtnStand = new System.Windows.Forms.RadioButton();
			this.lblX = new System.Windows.Forms.Label();
			this.lblW = new System.Windows.Forms.Label();
			this.lblH = new System.Windows.Forms.Label();
			this.lblY = new System.Windows.Forms.Label();
			this.rbtnTrans = new System.Windows.Forms.RadioButton();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.fbtnBk = new elvelia.CControl.flatButton();
			this.cTxtClone = new elvelia.CControl.ccNumTxt();
			this.fbtnFull = new elvelia.CControl.flatButton();
			this.fbtnDown = new elvelia.CControl.flatButton();
			this.fbtnRight = new elvelia.CControl.flatButton();
			this.fbtnUp = new elvelia.CControl.flatButton();
			this.fbtnLeft = new elvelia.CControl.flatButton();
			this.ccTxtH = new elvelia.CControl.ccNumTxt();
			this.ccTxtW = new elvelia.CControl.ccNumTxt();
			this.ccTxtY = new elvelia.CControl.ccNumTxt();
			this.ccTxtX = new elvelia.CControl.ccNumTxt();
			this.nupdTrans = new elvelia.CControl.ccNumTxt();
			this.grpWindow.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpWindow
			// 
			this.grpWindow.BackColor = System.Drawing.Color.Transparent;
			this.grpWindow.Controls.Add(this.fbtnBk);
			this.grpWindow.Controls.Add(this.lblWinName);
			this.grpWindow.Controls.Add(this.chbMute);
			this.grpWindow.Controls.Add(this.lblAlign);
			this.grpWindow.Controls.Add(this.lblStyle);
			this.grpWindow.Controls.Add(this.chbVis);
			this.grpWindow.Controls.Add(this.cTxtClone);
			this.grpWindow.Controls.Add(this.txtName);
			this.grpWindow.Controls.Add(this.fbtnFull);
			this.grpWindow.Controls.Add(this.fbtnDown);
			this.grpWindow.Controls.Add(this.fbtnRight);
			this.grpWindow.Controls.Add(this.fbtnUp);
			this.grpWindow.Controls.Add(this.fbtnLeft);
			this.grpWindow.Controls.Add(this.ccTxtH);
			this.grpWindow.Controls.Add(this.ccTxtW);
			this.grpWindow.Controls.Add(this.ccTxtY);
			this.grpWindow.Controls.Add(this.ccTxtX);
			this.grpWindow.Controls.Add(this.btnFrame);
			this.grpWindow.Controls.Add(this.chbFrame);
			this.grpWindow.Controls.Add(this.rbtnPene);
			this.grpWindow.Controls.Add(this.rbtnStand);
			this.grpWindow.Controls.Add(this.lblX);
			this.grpWindow.Controls.Add(this.lblW);
			this.grpWindow.Controls.Add(this.lblH);
			this.grpWindow.Controls.Add(this.lblY);
			this.grpWindow.Font = new System.Drawing.Font("Tahoma", 9F);
			this.grpWindow.Location = new System.Drawing.Point(3, 0);
			this.grpWindow.Name = "grpWindow";
			this.grpWindow.Size = new System.Drawing.Size(292, 140);
			this.grpWindow.TabIndex = 0;
			this.grpWindow.TabStop = false;
			// 
			// lblWinName
			// 
			this.lblWinName.AutoSize = true;
			this.lblWinName.Location = new System.Drawing.Point(8, 16);
			this.lblWinName.Name = "lblWinName";
			this.lblWinName.Size = new System.Drawing.Size(37, 14);
			this.lblWinName.TabIndex = 23;
			this.lblWinName.Text = "name";
			this.lblWinName.Visible = false;
			// 
			// chbMute
			// 
			this.chbMute.AutoSize = true;
			this.chbMute.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chbMute.Location = new System.Drawing.Point(189, 64);
			this.chbMute.Name = "chbMute";
			this.chbMute.Size = new System.Drawing.Size(52, 18);
			this.chbMute.TabIndex = 22;
			this.chbMute.Text = "mute";
			this.chbMute.UseVisualStyleBackColor = true;
			this.chbMute.CheckedChanged += new System.EventHandler(this.chbMute_CheckedChanged);
			// 
			// lblAlign
			// 
			this.lblAlign.AutoSize = true;
			this.lblAlign.Location = new System.Drawing.Point(6, 113);
			this.lblAlign.Name = "lblAlign";
			this.lblAlign.Size = new System.Drawing.Size(31, 14);
			this.lblAlign.TabIndex = 0;
			this.lblAlign.Text = "align";
			// 
			// lblStyle
			// 
			this.lblStyle.AutoSize = true;
			this.lblStyle.Location = new System.Drawing.Point(7, 89);
			this.lblStyle.Name = "lblStyle";
			this.lblStyle.Size = new System.Drawing.Size(32, 14);
			this.lblStyle.TabIndex = 0;
			this.lblStyle.Text = "style";
			// 
			// chbVis
			// 
			this.chbVis.AutoSize = true;
			this.chbVis.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chbVis.Location = new System.Drawing.Point(189, 14);
			this.chbVis.Name = "chbVis";
			this.chbVis.Size = new System.Drawing.Size(52, 18);
			this.chbVis.TabIndex = 21;
			this.chbVis.Text = "cloen";
			this.chbVis.UseVisualStyleBackColor = true;
			this.chbVis.Visible = false;
			this.chbVis.CheckedChanged += new System.EventHandler(this.chbVis_CheckedChanged);
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(12, 11);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(172, 22);
			this.txtName.TabIndex = 1;
			this.txtName.TextChanged += new System.EventHandler(this.txtName_TextChanged);
			// 
			// btnFrame
			// 
			this.btnFrame.Enabled = false;
			this.btnFrame.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.btnFrame.Location = new System.Drawing.Point(249, 37);
			this.btnFrame.Name = "btnFrame";
			this.btnFrame.Size = new System.Drawing.Size(33, 22);
			this.btnFrame.TabIndex = 7;
			this.btnFrame.Text = "...";
			this.btnFrame.UseVisualStyleBackColor = true;
			this.btnFrame.Click += new System.EventHandler(this.btnFrame_Click);
			// 
			// chbFrame
			// 
			this.chbFrame.AutoSize = true;
			this.chbFrame.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chbFrame.Location = new System.Drawing.Point(189, 39);
			this.chbFrame.Name = "chbFrame";
			this.chbFrame.Size = new System.Drawing.Size(54, 18);
			this.chbFrame.TabIndex = 6;
			this.chbFrame.Text = "frame";
			this.chbFrame.UseVisualStyleBackColor = true;
			this.chbFrame.CheckedChanged += new System.EventHandler(this.chbFrame_CheckedChanged);
			// 
			// rbtnPene
			// 
			this.rbtnPene.AutoSize = true;
			this.rbtnPene.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.rbtnPene.Location = new System.Drawing.Point(161, 88);
			this.rbtnPene.Name = "rbtnPene";
			this.rbtnPene.Size = new System.Drawing.Size(59, 18);
			this.rbtnPene.TabIndex = 10;
			this.rbtnPene.Tag = "pene";
			this.rbtnPene.Text = "hollow";
			this.rbtnPene.UseVisualStyleBackColor = true;
			this.rbtnPene.CheckedChanged += new System.EventHandler(this.rbtn_CheckedChanged);
			// 
			// rbtnStand
			// 
			this.rbtnStand.AutoSize = true;
			this.rbtnStand.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.rbtnStand.Location = new System.Drawing.Point(75, 88);
			this.rbtnStand.Name = "rbtnStand";
			this.rbtnStand.Size = new System.Drawing.Size(60, 18);
			this.rbtnStand.TabIndex = 9;
			this.rbtnStand.Tag = "stand";
			this.rbtnStand.Text = "normal";
			this.rbtnStand.UseVisualStyleBackColor = true;
			this.rbtnStand.CheckedChanged += new System.EventHandler(this.rbtn_CheckedChanged);
			// 
			// lblX
			// 
			this.lblX.AutoSize = true;
			this.lblX.BackColor = System.Drawing.Color.Transparent;
			this.lblX.Location = new System.Drawing.Point(8, 41);
			this.lblX.Name = "lblX";
			this.lblX.Size = new System.Drawing.Size(25, 14);
			this.lblX.TabIndex = 0;
			this.lblX.Text = "left";
			this.lblX.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblW
			// 
			this.lblW.AutoSize = true;
			this.lblW.BackColor = System.Drawing.Color.Transparent;
			this.lblW.Location = new System.Drawing.Point(93, 41);
			this.lblW.Name = "lblW";
			this.lblW.Size = new System.Drawing.Size(38, 14);
			this.lblW.TabIndex = 0;
			this.lblW.Text = "width";
			this.lblW.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblH
			// 
			this.lblH.AutoSize = true;
			this.lblH.BackColor = System.Drawing.Color.Transparent;
			this.lblH.Location = new System.Drawing.Point(93, 66);
			this.lblH.Name = "lblH";
			this.lblH.Size = new System.Drawing.Size(42, 14);
			this.lblH.TabIndex = 0;
			this.lblH.Text = "height";
			this.lblH.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblY
			// 
			this.lblY.AutoSize = true;
			this.lblY.BackColor = System.Drawing.Color.Transparent;
			this.lblY.Location = new System.Drawing.Point(8, 66);
			this.lblY.Name = "lblY";
			this.lblY.Size = new System.Drawing.Size(26, 14);
			this.lblY.TabIndex = 0;
			this.lblY.Text = "top";
			this.lblY.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// rbtnTrans
			// 
			this.rbtnTrans.AutoSize = true;
			this.rbtnTrans.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.rbtnTrans.Location = new System.Drawing.Point(138, 180);
			this.rbtnTrans.Name = "rbtnTrans";
			this.rbtnTrans.Size = new System.Drawing.Size(51, 18);
			this.rbtnTrans.TabIndex = 11;
			this.rbtnTrans.Tag = "trans";
			this.rbtnTrans.Text = "trans";
			this.rbtnTrans.UseVisualStyleBackColor = true;
			this.rbtnTrans.CheckedChanged += new System.EventHandler(this.rbtn_CheckedChanged);
			// 
			// timer
			// 
			this.timer.Tick += new System.EventHandler(this.timer_Tick);
			// 
			// fbtnBk
			// 
			this.fbtnBk.BackColor = System.Drawing.Color.Black;
			this.fbtnBk.bVisText = false;
			this.fbtnBk.Font = new System.Drawing.Font("Tahoma", 8F);
			this.fbtnBk.Location = new System.Drawing.Point(251, 112);
			this.fbtnBk.Name = "fbtnBk";
			this.fbtnBk.Size = new System.Drawing.Size(30, 20);
			this.fbtnBk.TabIndex = 24;
			this.fbtnBk.Click += new System.EventHandler(this.fbtnBk_Click);
			// 
			// cTxtClone
			// 
			this.cTxtClone.bNegSign = false;
			this.cTxtClone.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.cTxtClone.Font = new System.Drawing.Font("Tahoma", 8F);
			this.cTxtClone.iMax = 255;
			this.cTxtClone.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.cTxtClone.iMin = 0;
			this.cTxtClone.Location = new System.Drawing.Point(249, 13);
			this.cTxtClone.MaximumSize = new System.Drawing.Size(150, 20);
			this.cTxtClone.MaxLength = 3;
			this.cTxtClone.MinimumSize = new System.Drawing.Size(25, 17);
			this.cTxtClone.Name = "cTxtClone";
			this.cTxtClone.ShortcutsEnabled = false;
			this.cTxtClone.Size = new System.Drawing.Size(30, 20);
			this.cTxtClone.TabIndex = 20;
			this.cTxtClone.Text = "0";
			this.cTxtClone.WordWrap = false;
			this.cTxtClone.TextChanged += new System.EventHandler(this.cTxtClone_TextChanged);
			// 
			// fbtnFull
			// 
			this.fbtnFull.BackColor = System.Drawing.Color.Transparent;
			this.fbtnFull.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.fbtnFull.bVisText = false;
			this.fbtnFull.Font = new System.Drawing.Font("Tahoma", 8F);
			this.fbtnFull.Location = new System.Drawing.Point(192, 110);
			this.fbtnFull.Name = "fbtnFull";
			this.fbtnFull.Size = new System.Drawing.Size(22, 22);
			this.fbtnFull.TabIndex = 17;
			this.fbtnFull.Tag = "full";
			this.fbtnFull.Click += new System.EventHandler(this.fbtnFull_Click);
			// 
			// fbtnDown
			// 
			this.fbtnDown.BackColor = System.Drawing.Color.Transparent;
			this.fbtnDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.fbtnDown.bVisText = false;
			this.fbtnDown.Font = new System.Drawing.Font("Tahoma", 8F);
			this.fbtnDown.Location = new System.Drawing.Point(161, 110);
			this.fbtnDown.Name = "fbtnDown";
			this.fbtnDown.Size = new System.Drawing.Size(22, 22);
			this.fbtnDown.TabIndex = 16;
			this.fbtnDown.Tag = "down";
			this.fbtnDown.Click += new System.EventHandler(this.fbtn_Click);
			// 
			// fbtnRight
			// 
			this.fbtnRight.BackColor = System.Drawing.Color.Transparent;
			this.fbtnRight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.fbtnRight.bVisText = false;
			this.fbtnRight.Font = new System.Drawing.Font("Tahoma", 8F);
			this.fbtnRight.Location = new System.Drawing.Point(133, 110);
			this.fbtnRight.Name = "fbtnRight";
			this.fbtnRight.Size = new System.Drawing.Size(22, 22);
			this.fbtnRight.TabIndex = 15;
			this.fbtnRight.Tag = "right";
			this.fbtnRight.Click += new System.EventHandler(this.fbtn_Click);
			// 
			// fbtnUp
			// 
			this.fbtnUp.BackColor = System.Drawing.Color.Transparent;
			this.fbtnUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.fbtnUp.bVisText = false;
			this.fbtnUp.Font = new System.Drawing.Font("Tahoma", 8F);
			this.fbtnUp.Location = new System.Drawing.Point(105, 110);
			this.fbtnUp.Name = "fbtnUp";
			this.fbtnUp.Size = new System.Drawing.Size(22, 22);
			this.fbtnUp.TabIndex = 14;
			this.fbtnUp.Tag = "up";
			this.fbtnUp.Click += new System.EventHandler(this.fbtn_Click);
			// 
			// fbtnLeft
			// 
			this.fbtnLeft.BackColor = System.Drawing.Color.Transparent;
			this.fbtnLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.fbtnLeft.bVisText = false;
			this.fbtnLeft.Font = new System.Drawing.Font("Tahoma", 8F);
			this.fbtnLeft.Location = new System.Drawing.Point(76, 110);
			this.fbtnLeft.Name = "fbtnLeft";
			this.fbtnLeft.Size = new System.Drawing.Size(22, 22);
			this.fbtnLeft.TabIndex = 13;
			this.fbtnLeft.Tag = "left";
			this.fbtnLeft.Click += new System.EventHandler(this.fbtn_Click);
			// 
			// ccTxtH
			// 
			this.ccTxtH.bNegSign = false;
			this.ccTxtH.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ccTxtH.Font = new System.Drawing.Font("Tahoma", 8F);
			this.ccTxtH.iMax = 0;
			this.ccTxtH.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.ccTxtH.iMin = 0;
			this.ccTxtH.Location = new System.Drawing.Point(142, 63);
			this.ccTxtH.MaximumSize = new System.Drawing.Size(150, 20);
			this.ccTxtH.MaxLength = 5;
			this.ccTxtH.MinimumSize = new System.Drawing.Size(40, 17);
			this.ccTxtH.Name = "ccTxtH";
			this.ccTxtH.ShortcutsEnabled = false;
			this.ccTxtH.Size = new System.Drawing.Size(42, 20);
			this.ccTxtH.TabIndex = 5;
			this.ccTxtH.Tag = "h";
			this.ccTxtH.Text = "0";
			this.ccTxtH.WordWrap = false;
			this.ccTxtH.textModifyEvent += new elvelia.CControl.ccNumTxt.TextModifyEvent(this.ccTxt_textModifyEvent);
			// 
			// ccTxtW
			// 
			this.ccTxtW.bNegSign = false;
			this.ccTxtW.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ccTxtW.Font = new System.Drawing.Font("Tahoma", 8F);
			this.ccTxtW.iMax = 0;
			this.ccTxtW.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.ccTxtW.iMin = 0;
			this.ccTxtW.Location = new System.Drawing.Point(142, 37);
			this.ccTxtW.MaximumSize = new System.Drawing.Size(150, 20);
			this.ccTxtW.MaxLength = 5;
			this.ccTxtW.MinimumSize = new System.Drawing.Size(40, 17);
			this.ccTxtW.Name = "ccTxtW";
			this.ccTxtW.ShortcutsEnabled = false;
			this.ccTxtW.Size = new System.Drawing.Size(42, 20);
			this.ccTxtW.TabIndex = 4;
			this.ccTxtW.Tag = "w";
			this.ccTxtW.Text = "0";
			this.ccTxtW.WordWrap = false;
			this.ccTxtW.textModifyEvent += new elvelia.CControl.ccNumTxt.TextModifyEvent(this.ccTxt_textModifyEvent);
			// 
			// ccTxtY
			// 
			this.ccTxtY.bNegSign = true;
			this.ccTxtY.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ccTxtY.Font = new System.Drawing.Font("Tahoma", 8F);
			this.ccTxtY.iMax = 0;
			this.ccTxtY.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.ccTxtY.iMin = 0;
			this.ccTxtY.Location = new System.Drawing.Point(44, 63);
			this.ccTxtY.MaximumSize = new System.Drawing.Size(150, 20);
			this.ccTxtY.MaxLength = 6;
			this.ccTxtY.MinimumSize = new System.Drawing.Size(40, 17);
			this.ccTxtY.Name = "ccTxtY";
			this.ccTxtY.ShortcutsEnabled = false;
			this.ccTxtY.Size = new System.Drawing.Size(42, 20);
			this.ccTxtY.TabIndex = 3;
			this.ccTxtY.Tag = "y";
			this.ccTxtY.Text = "0";
			this.ccTxtY.WordWrap = false;
			this.ccTxtY.textModifyEvent += new elvelia.CControl.ccNumTxt.TextModifyEvent(this.ccTxt_textModifyEvent);
			// 
			// ccTxtX
			// 
			this.ccTxtX.bNegSign = true;
			this.ccTxtX.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ccTxtX.Font = new System.Drawing.Font("Tahoma", 8F);
			this.ccTxtX.iMax = 0;
			this.ccTxtX.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.ccTxtX.iMin = 0;
			this.ccTxtX.Location = new System.Drawing.Point(44, 37);
			this.ccTxtX.MaximumSize = new System.Drawing.Size(150, 20);
			this.ccTxtX.MaxLength = 6;
			this.ccTxtX.MinimumSize = new System.Drawing.Size(40, 17);
			this.ccTxtX.Name = "ccTxtX";
			this.ccTxtX.ShortcutsEnabled = false;
			this.ccTxtX.Size = new System.Drawing.Size(42, 20);
			this.ccTxtX.TabIndex = 2;
			this.ccTxtX.Tag = "x";
			this.ccTxtX.Text = "0";
			this.ccTxtX.WordWrap = false;
			this.ccTxtX.textModifyEvent += new elvelia.CControl.ccNumTxt.TextModifyEvent(this.ccTxt_textModifyEvent);
			// 
			// nupdTrans
			// 
			this.nupdTrans.bNegSign = false;
			this.nupdTrans.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.nupdTrans.Font = new System.Drawing.Font("Tahoma", 8F);
			this.nupdTrans.iMax = 99;
			this.nupdTrans.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.nupdTrans.iMin = 1;
			this.nupdTrans.Location = new System.Drawing.Point(208, 180);
			this.nupdTrans.MaximumSize = new System.Drawing.Size(150, 20);
			this.nupdTrans.MaxLength = 2;
			this.nupdTrans.MinimumSize = new System.Drawing.Size(30, 17);
			this.nupdTrans.Name = "nupdTrans";
			this.nupdTrans.ShortcutsEnabled = false;
			this.nupdTrans.Size = new System.Drawing.Size(30, 20);
			this.nupdTrans.TabIndex = 19;
			this.nupdTrans.Text = "50";
			this.nupdTrans.WordWrap = false;
			this.nupdTrans.TextChanged += new System.EventHandler(this.nupdTrans_TextChanged);
			// 
			// ucWindow
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(244)))), ((int)(((byte)(243)))));
			this.Controls.Add(this.grpWindow);
			this.Controls.Add(this.nupdTrans);
			this.Controls.Add(this.rbtnTrans);
			this.Font = new System.Drawing.Font("Tahoma", 9F);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "ucWindow";
			this.Size = new System.Drawing.Size(303, 210);
			this.grpWindow.ResumeLayout(false);
			this.grpWindow.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#region - UI参数 -
        private System.ComponentModel.IContainer components;
        private GroupBox grpWindow;
        private Button btnFrame;
        private CheckBox chbFrame;
        private RadioButton rbtnTrans;
        private RadioButton rbtnPene;
        private RadioButton rbtnStand;
        private Label lblX;
        private Label lblW;
        private Label lblH;
        private Label lblY;
        private elvelia.CControl.ccNumTxt ccTxtH;
        private elvelia.CControl.ccNumTxt ccTxtW;
        private elvelia.CControl.ccNumTxt ccTxtY;
        private elvelia.CControl.ccNumTxt ccTxtX;
        private elvelia.CControl.flatButton fbtnLeft;
        private elvelia.CControl.flatButton fbtnFull;
        private elvelia.CControl.flatButton fbtnDown;
        private elvelia.CControl.flatButton fbtnRight;
        private elvelia.CControl.flatButton fbtnUp;
        private ToolTip toolTip;
        private TextBox txtName;
        private elvelia.CControl.ccNumTxt nupdTrans;
        private elvelia.CControl.ccNumTxt cTxtClone;
        private CheckBox chbVis;
        private Label lblStyle;
        private Label lblAlign;
        private CheckBox chbMute;
        /// <summary>
        /// Used to delay forwarding of width and height edits; its Interval is not set, so the
        /// WinForms default of 100 ms applies.
        /// </summary>
        private Timer timer;
        private Label lblWinName;
        private elvelia.CControl.flatButton fbtnBk;

        #endregion

		private DataCenter dataMain;	//所接收的数据中心
		private bool bLoad;				//自身将要生成或正在移动

        /// <summary>
        /// Element currently being edited; every handler returns early while it is null.
        /// </summary>
        private XmlElement xeWindow;

        /// <summary>
        /// Set to "w" or "h" while a size edit waits for timer_Tick, and null otherwise; while it
        /// is set, SetWindowRect leaves the boxes alone so typing is not overwritten.
        /// </summary>
        private string _sSizeMode = null;
        /// <summary>
        /// Last width or height typed, handed to SetUIDesgRect when the timer fires.
        /// </summary>
        private int _iLeng;
        /// <summary>
        /// Countdown of remaining ticks before that hand-off; each new size edit resets it to 2.
        /// </summary>
        private int _iTimeCount;

		public ucWindow()
		{
			InitializeComponent();

			LoadIcon();

			// The clone count box and its visibility check box stay hidden, so
			// cTxtClone_TextChanged and chbVis_CheckedChanged run only if other code shows them or
			// sets their values.
			cTxtClone.Visible = false;
			chbVis.Visible = false;
			grpWindow.Height = 140;

			// The name label is shown and txtName is moved right to leave room for it.
			lblWinName.Visible = true;
			txtName.Left = 105;
		}

		#region - 加载外部图片 -
		/// <summary>  加载按钮图标 </summary>
		private void LoadIcon()
		{
			// Icons are loaded from images\window\ under DataCenter.sRunDll, which must therefore
			// end with a path separator.
			string spath = DataCenter.sRunDll + "images\\window\\";

			fbtnLeft.BackgroundImage = FunctionClass.ImgClass.GetImg(spath + "left.bmp");
			fbtnUp.BackgroundImage = FunctionClass.ImgClass.GetImg(spath + "up.bmp");
			fbtnRight.BackgroundImage = FunctionClass.ImgClass.GetImg(spath + "right.bmp");
			fbtnDown.BackgroundImage = FunctionClass.ImgClass.GetImg(spath + "down.bmp");
			fbtnFull.BackgroundImage = FunctionClass.ImgClass.GetImg(spath + "full.bmp");
		}
		#endregion

        #region ==公开方法==
		/// <summary> 从主窗体 设置数据中心 </summary>
		public void SetData(DataCenter dc)
		{
			// The data centre is stored before RefreshFace relabels the controls from it.
			dataMain = dc;

			RefreshFace();
		}

        /// <summary> 刷新UI文本 </summary>
        public void RefreshFace()
        {
            // Every caption and tooltip comes from DataCenter.GetValueByKey with the same second
            // argument, so calling this again relabels the whole panel.
            lblWinName.Text = DataCenter.GetValueByKey("name", 3);
            lblX.Text = DataCenter.GetValueByKey("leftx", 3);
            lblY.Text = DataCenter.GetValueByKey("topy", 3);
            lblW.Text = DataCenter.GetValueByKey("width", 3);
            lblH.Text = DataCenter.GetValueByKey("height", 3);

            chbFrame.Text = DataCenter.GetValueByKey("frame", 3);
            rbtnStand.Text = DataCenter.GetValueByKey("winstandarted", 3);
            rbtnPene.Text = DataCenter.GetValueByKey("wintranslate", 3);
            rbtnTrans.Text = DataCenter.GetValueByKey("translucent", 3);
            chbVis.Text = DataCenter.GetValueByKey("clone", 3);
            chbMute.Text = DataCenter.GetValueByKey("mute", 3);
            lblStyle.Text = DataCenter.GetValueByKey("winstyle", 3);
            lblAlign.Text = DataCenter.GetValueByKey("aligement", 3);

            toolTip.SetToolTip(fbtnFull, DataCenter.GetValueByKey("fullscreen", 3));
            toolTip.SetToolTip(fbtnLeft, DataCenter.GetValueByKey("snaptoleft", 3));
            toolTip.SetToolTip(fbtnUp, DataCenter.GetValueByKey("snaptotop", 3));
            toolTip.SetToolTip(fbtnRight, DataCenter.GetValueByKey("snaptoright", 3));
            toolTip.SetToolTip(fbtnDown, DataCenter.GetValueByKey("snaptobottom", 3));
            toolTip.SetToolTip(cTxtClone, DataCenter.GetValueByKey("clonenum", 3));
            toolTip.SetToolTip(chbVis, DataCenter.GetValueByKey("clonedis", 3));
            toolTip.SetToolTip(fbtnBk, DataCenter.GetValueByKey("backcolor", 3));
        }

		/// <summary> 根据选择节点 设置UI存在 </summary>
		public void SetProgramUI()
		{
			this.Visible = false;
		}

		/// <summary> 根据选择节点 设置UI存在 </summary>
		/// <param name="bmode">0:all;1:w;2:h</param>
		public void SetSceneUI(byte bmode)
		{
			// Case 1 caps only the width box and case 2 caps only the height box at the screen
			// size; case 3 hides the panel but still caps both; any other value caps both.
			switch (bmode)
			{
				case 1:
					ccTxtW.iMax = DataCenter.iScreenWidth;
					break;
				case 2:
					ccTxtH.iMax = DataCenter.iScreenHeight;
					break;
				case 3:
					this.Visible = false;
					ccTxtW.iMax = DataCenter.iScreenWidth;
					ccTxtH.iMax = DataCenter.iScreenHeight;
					break;
				default:
					ccTxtW.iMax = DataCenter.iScreenWidth;
					ccTxtH.iMax = DataCenter.iScreenHeight;
					break;
			}
		}

		/// <summary> 根据选择节点 设置UI存在 </summary>
		public void SetWindowUI(XmlElement xewindow)
		{
			// The panel is shown only when an element is given.
			this.Visible = (xewindow != null);
		}

		/// <summary> 根据选择节点 设置窗体UI数据 </summary>
		public void SetWindowData(XmlElement xewindow)
		{
            // A null element is stored as well, so the later handlers return early until a real
            // element is set.
            if (xeWindow != xewindow) { xeWindow = xewindow; }
			if (xeWindow == null) { return; }

            // bLoad stays true until the end so the handlers fired by these assignments leave the
            // XML untouched.
            bLoad = true;
            chbFrame.Checked = false;
            chbMute.Checked = false;
            rbtnStand.Checked = false;
            rbtnPene.Checked = false;
            rbtnTrans.Checked = false;
            nupdTrans.Enabled = false;
            btnFrame.Enabled = false;
            chbVis.Checked = false;

            string stmp = string.Empty;
			uint uitmp = 0;
            txtName.Text = xeWindow.GetAttribute("_name");

			stmp = xeWindow.GetAttribute("_frame");
            chbFrame.Checked = stmp == "1";

			//属性
			stmp = xeWindow.GetAttribute("layout");
			// GetAttribute returns an empty string for a missing attribute, so the length test
			// also covers absence; Substring(2) drops a two-character prefix such as "0x" before
			// the hex parse.
			if (stmp != null && stmp.Length > 2)
			{
                uint.TryParse(stmp.Substring(2), System.Globalization.NumberStyles.HexNumber,
				System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out uitmp);
			}
			// A layout of 0, whether missing or unparsable, means the normal style; 0xFF000000 or
			// above means hollow; anything else is translucent.
			if (uitmp == 0)
			{
                rbtnStand.Checked = true;
			}
			else if (uitmp >= 0xff000000)	//镂空
			{
                rbtnPene.Checked = true;
			}
			else
			{
				// The low byte becomes a percentage rounded up: 0x7F gives (127*100+99)/255 = 50,
				// so writing 50 (stored as 0x7F) reads back as 50.
				uitmp &= 0x000000ff;
				uitmp *= 100;
				uitmp += 99;
				uitmp /= 255;

                rbtnTrans.Checked = true;
                nupdTrans.Enabled = true;
                nupdTrans.Text = uitmp.ToString();          
            }

			//标准
			stmp = xeWindow.GetAttribute("options");
			if (stmp != null && stmp.Length > 2)
			{
                uint.TryParse(stmp.Substring(2), System.Globalization.NumberStyles.HexNumber,
				System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out uitmp);
			}
            // The mute box is checked when bit 0x08000000 is clear; a set bit means sound is on.
            chbMute.Checked = ((uitmp & 0x08000000) != 0x08000000);
			stmp = xeWindow.GetAttribute("_designer");
			// Only the "complex", "files" and "avcap" designer types can change the mute setting.
			switch (stmp)
			{
				case "complex":
				case "files":
				case "avcap":
					chbMute.Enabled = true;
					break;		
				default:
                    chbMute.Enabled = false;
					break;
			}

			//范围
			SetWindowRect(xeWindow);

            //背景色
            fbtnBk.BackColor = Color.Black;
            stmp = xeWindow.GetAttribute("backcolor");
            // A missing backcolor falls back to white, and the alpha byte is forced to 0xFF so the
            // button colour is always opaque.
            uitmp = 0x00ffffff;
            if (stmp != null && stmp.Length > 2)
            {
                uint.TryParse(stmp.Substring(2), System.Globalization.NumberStyles.HexNumber,
                System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out uitmp);
            }
            uitmp |= 0xff000000;
            fbtnBk.BackColor = Color.FromArgb((int)uitmp);

			bLoad = false;
		}

        /// <summary>  根据焦点对象 设置UI数据 -场景 </summary>
        public void SetWindowRect(Rectangle rect)
        {
            // Skipped while a width or height edit is pending.
            if (_sSizeMode != null) { return; }

            // bLoad is raised for the four writes so ccTxt_textModifyEvent does not send the same
            // bounds back, then the caller's value is restored.
            bool b = bLoad;
            bLoad = true;
            ccTxtX.Text = rect.Left.ToString();
            ccTxtY.Text = rect.Top.ToString();
            ccTxtW.Text = rect.Width.ToString();
            ccTxtH.Text = rect.Height.ToString();
            bLoad = b;
        }
		/// <summary>  根据焦点对象 设置UI数据 </summary>
		public void SetWindowRect(XmlElement xewindow)
		{
			// Unlike the Rectangle overload, this one leaves bLoad as the caller set it;
			// SetWindowData calls it with bLoad already true.
			if (xewindow == null || _sSizeMode != null) { return; }

            bool b = bLoad;
            ccTxtX.Text = xewindow.GetAttribute("left");
            ccTxtY.Text = xewindow.GetAttribute("top");
            ccTxtW.Text = xewindow.GetAttribute("width");
            ccTxtH.Text = xewindow.GetAttribute("height");
            bLoad = b;
		}

        /// <summary> 设置素材属性UI可写状态 </summary>
        public void SetMatterUI(XmlElement xemater, XmlElement xewindow)
        {
            // With no matter selected, the panel is shown only for windows whose designer type is
            // "files" or "complex".
            if (xemater == null)
            {
                if (xewindow == null) { this.Visible = false; return; }
                string stype = xewindow.GetAttribute("_designer");
                if (stype == "files" || stype == "complex") { this.Visible = true; return; }
                this.Visible = false;
                return;
            }
            this.Visible = true;
        }
        #endregion

        #region ==私有方法==
		private void chbFrame_CheckedChanged(object sender, EventArgs e)
		{
            // The frame settings button follows the check box even during loading; only the
            // attribute write waits for bLoad to be false.
            btnFrame.Enabled = chbFrame.Checked;
            if (bLoad || xeWindow == null) { return; }
            xeWindow.SetAttribute("_frame", (chbFrame.Checked ? "1" : "0"));
            DataCenter.RefreshXmml();
		}

        private void btnFrame_Click(object sender, EventArgs e)
        {
            if (xeWindow == null) { return; }

            PopForm.FrameSet frm = new PopForm.FrameSet(xeWindow);
            // FrameSet receives the element itself, and the document is refreshed only when the
            // dialog returns OK.
            if (frm.ShowDialog() != DialogResult.OK) { return; }
            DataCenter.RefreshXmml();
        }

		private void chbMute_CheckedChanged(object sender, EventArgs e)
		{
			if (bLoad || xeWindow == null) { return; }
			string stmp = string.Empty;
            // If options is missing or too short, editing starts from 0x78000000, so unchecking
            // mute leaves the value unchanged.
            uint uitmp = 0x78000000;

			stmp = xeWindow.GetAttribute("options");
			if (stmp != null && stmp.Length > 2)
			{
                uint.TryParse(stmp.Substring(2), System.Globalization.NumberStyles.HexNumber,
				System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out uitmp);
			}

			// Checking mute clears bit 0x08000000 and unchecking sets it; other bits are kept, and
			// the value is written back as "0x" plus eight upper-case hex digits.
			if (chbMute.Checked)
            { uitmp &= 0xf7ffffff; }
            else
            { uitmp |= 0x08000000; }

			xeWindow.SetAttribute("options", string.Format("0x{0}", uitmp.ToString("X8")));

            DataCenter.RefreshXmml();
		}

        private void rbtn_CheckedChanged(object sender, EventArgs e)
        {
            if (bLoad || xeWindow == null) { return; }
            RadioButton rbtn = sender as RadioButton;
            // Both the old and new radio buttons raise this event, so only the one becoming
            // checked does any work.
            if (!rbtn.Checked) { return; }

            nupdTrans.Enabled = false;
            uint uitmp = 0;

            switch (rbtn.Tag.ToString())
            {
                case "stand":
                    xeWindow.SetAttribute("layout", "0x00000000");
                    break;
                case "pene":
                    uitmp = 0xff000000;
                    xeWindow.SetAttribute("layout", string.Format("0x{0}", uitmp.ToString("X8")));
                    break;
                case "trans":
                    uitmp = 0;
                    // The percentage is scaled to a byte and repeated three times: 50 gives
                    // 50*255/100 = 127 and the layout "0x007F7F7F".
                    uint.TryParse(nupdTrans.Text, out uitmp);
                    uitmp *= 255;
                    uitmp /= 100;
                    xeWindow.SetAttribute("layout", string.Format("0x00{0}{0}{0}", uitmp.ToString("X2")));
                    nupdTrans.Enabled = true;
                    break;
            }

            //镂空 | 非镂空
            foreach (XmlElement xematter in xeWindow.ChildNodes)
            {
                if (xematter.Name != "matter") { continue; }
                foreach (XmlElement xeformat in xematter.ChildNodes)
                {
                    if (xeformat.Name != "format") { continue; }
                    foreach (XmlElement xefont in xeformat.ChildNodes)
                    {
                        if (xefont.Name != "font") { continue; }
                        if (rbtnPene.Checked) { xefont.SetAttribute("gray", "255"); break; }
                        xefont.SetAttribute("gray", "0");
                        break;
                    }
                    break;
                }
                break;
            }
            DataCenter.XmmlUpdate();
        }

        private void nupdTrans_TextChanged(object sender, EventArgs e)
        {
            if (bLoad || xeWindow == null) { return; }
            // Percentage edits are stored only while the translucent style is selected, using the
            // same scaling as rbtn_CheckedChanged.
            if (!rbtnTrans.Checked) { return; }
            
            uint uitmp = 0;
            uint.TryParse(nupdTrans.Text, out uitmp);
            uitmp *= 255;
            uitmp /= 100;
            xeWindow.SetAttribute("layout", string.Format("0x00{0}{0}{0}", uitmp.ToString("X2")));

            DataCenter.XmmlUpdate();
        }

        private void fbtn_Click(object sender, EventArgs e)
        {
            if (xeWindow == null) { return; }
            Control con = sender as Control;
            // The button's Tag ("left", "up", "right" or "down") names the edge to snap to.
            DataCenter.uiEditPlay.MoveByNear(con.Tag.ToString());
            DataCenter.XmmlUpdate();
        }

        private void fbtnFull_Click(object sender, EventArgs e)
        {
            if (xeWindow == null) { return; }

            DataCenter.uiEditPlay.FullScreen();
            DataCenter.XmmlUpdate();
        }

        /// <summary>
        /// 三级(6) Top 最大: 999999
        /// 三级(5) Top 最大: 99999
        /// 三级(6) Left... 同上
        /// 数字最大: 2147483647, 2147483648(负)
        /// </summary>
        /// <param name="sender"></param>
        private void ccTxt_textModifyEvent(object sender)
        {
            if (bLoad || xeWindow == null) { return; }
            int iTemp = 0;
            Control con = sender as Control;
            // Empty text is ignored so a box being cleared does not write 0.
            if (con.Text == "") { return; }
            int.TryParse(con.Text.Trim(), out iTemp);
            // Left and top are stored and forwarded at once; width and height must be positive and
            // are forwarded later by timer_Tick.
            switch (con.Tag.ToString())
            {
                case "x":
                    xeWindow.SetAttribute("left", string.Format("{0}", iTemp.ToString()));
                    DataCenter.uiEditPlay.SetUIDesgRect(iTemp, "x");
                    break;
                case "y":
                    xeWindow.SetAttribute("top", string.Format("{0}", iTemp.ToString()));
                    DataCenter.uiEditPlay.SetUIDesgRect(iTemp, "y");
                    break;
                case "w":
                    if (iTemp <= 0) { return; }
                    xeWindow.SetAttribute("width", string.Format("{0}", iTemp.ToString()));
                    // Restarting the countdown on each keystroke means typing 1280 forwards only
                    // the final value once typing pauses.
                    timer.Enabled = true;
                    _sSizeMode = "w";
                    _iTimeCount = 2;
                    _iLeng = iTemp;
                    break;
                case "h":
                    if (iTemp <= 0) { return; }
                    xeWindow.SetAttribute("height", string.Format("{0}", iTemp.ToString()));
                    timer.Enabled = true;
                    _sSizeMode = "h";
                    _iTimeCount = 2;
                    _iLeng = iTemp;
                    break;
            }
        }

        private void timer_Tick(object sender, EventArgs e)
        {                            
            // With the count set to 2, the first two ticks bring it to 0 and the third forwards
            // the size, clears _sSizeMode and stops the timer, about 300 ms after the last edit.
            if (_iTimeCount <= 0) 
            { 
                _iTimeCount = 0;
                timer.Enabled = false;
                DataCenter.uiEditPlay.SetUIDesgRect(_iLeng, _sSizeMode);
                _sSizeMode = null;
            }
            _iTimeCount -= 1;
        }

        private void txtName_TextChanged(object sender, EventArgs e)
        {
            // The new name is stored on the element and shown in the tree.
            if (bLoad || xeWindow == null) { return; }
            xeWindow.SetAttribute("_name", txtName.Text);
            DataCenter.uiTree.SetTreeName(txtName.Text, 1);
        }

        private void cTxtClone_TextChanged(object sender, EventArgs e)
        {
            if (bLoad || xeWindow == null) { return; }
            int count = 0;
            int icount = 0;
            int icha = 0;
            List<string> list = new List<string>();
            int.TryParse(cTxtClone.Text, out icount);
            //检查属性
            if (xeWindow.HasAttribute("_clone"))
            {
                string stmp = xeWindow.GetAttribute("_clone");
                if (stmp.Length > 0)
                {
                    string[] sArray1 = stmp.Split(new char[] { ';' });
                    foreach (string s in sArray1)
                    {
                        if (s.Length < 1) { continue; }
                        string[] sArray2 = s.Split(new char[] { ',' });
                        if (sArray2.Length < 4) { continue; }
                        list.Add(s + ";");
                    }
                }
            }
            count = list.Count;
            icha = Math.Abs(count - icount);
            if (icha == 0) { return; }

            // Surplus clones are removed from the end of the list.
            if (count > icount)
            {
                int index = 0;
                for (int i = 1; i <= icha; i++)
                {
                    index = count - i;
                    list.RemoveAt(index);
                }
            }
            else
            {
                int left = 0;
                int top = 0;
                int width = 0;
                int height = 0;
                int.TryParse(xeWindow.GetAttribute("left"), out left);
                int.TryParse(xeWindow.GetAttribute("top"), out top);
                int.TryParse(xeWindow.GetAttribute("width"), out width);
                int.TryParse(xeWindow.GetAttribute("height"), out height);
                // Each added clone keeps the window's size and is offset by 5 more pixels from the
                // window's own position: left 100 and top 50 with two new clones give
                // "105,55,w,h;110,60,w,h;". Offsets start from the window, not from the last
                // existing clone.
                for (int i = 0; i < icha; i++)
                {
                    left += 5;
                    top += 5;
                    list.Add(left + "," + top + "," + width + "," + height + ";");
                }
            }

            // An empty list removes the attribute entirely rather than storing an empty string.
            if (list.Count == 0)
            {
                xeWindow.RemoveAttribute("_clone");
            }
            else
            {
                System.Text.StringBuilder ss = new System.Text.StringBuilder();
                foreach (string s in list)
                {
                    ss.Append(s);
                }
                xeWindow.SetAttribute("_clone", ss.ToString());
            }
            // The editor receives the full rebuilt list together with the current clone
            // visibility.
            DataCenter.uiEditPlay.SetWindowClone(list, chbVis.Checked);
            DataCenter.XmmlUpdate();
        }

        private void chbVis_CheckedChanged(object sender, EventArgs e)
        {
            if (bLoad || xeWindow == null) { return; }
            // Stored as "1" or "0" and also passed straight to the editor.
            xeWindow.SetAttribute("_clonevis", (chbVis.Checked ? "1" : "0"));
            DataCenter.uiEditPlay.SetCloneVis(chbVis.Checked);
            DataCenter.XmmlUpdate();
        }

        private void fbtnBk_Click(object sender, EventArgs e)
        {
            if (xeWindow == null) { return; }

            ColorDialog cd = new ColorDialog();
            cd.Color = fbtnBk.BackColor;
            if (cd.ShowDialog() != DialogResult.OK) { return; }
            fbtnBk.BackColor = cd.Color;
            // ToArgb includes the alpha byte, so a pure red choice is stored as "0xFFFF0000".
            uint uitmp = (uint)cd.Color.ToArgb();
            string stmp = string.Format("0x{0}", uitmp.ToString("X8"));
            xeWindow.SetAttribute("backcolor", stmp);
            DataCenter.RefreshXmml();
        }
        #endregion

        internal void setFileName(String newName)
        {
            // Setting the text raises txtName_TextChanged, which writes _name and renames the tree
            // node unless loading is in progress.
            this.txtName.Text = newName;
        }
    }
}
