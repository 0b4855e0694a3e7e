/*
 * Edits a clock caption held in an XML matter element. Check boxes, radio groups and two combo
 * boxes become percent-prefixed tokens such as %YA or %HC, which are written into the element's
 * source child before DataCenter.RefreshXmml is called. SetMatterData loads an element by parsing
 * those tokens back into the controls while bLoad is set, so the change handlers stay quiet. After
 * that, the handlers keep sclocklst (tokens by fixed slot) and _lstShow (tokens in the order they
 * were ticked) in step. GetClockValueString puts the date first and then the time, in an order
 * chosen by the style combo, while ShowList, used in manual mode, follows list order. Typing in
 * the extra-text box rewrites the source directly and schedules a delayed refresh through a short
 * countdown timer.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using elvelia.FunctionClass;

namespace elvelia.UIForm
{
    /// <summary>
    /// 时钟toastmatter
    /// </summary>
    public class ucDclock : UserControl
    {
        #region 控件区
        /// <summary>
        /// Separator placed between date parts. An empty string (dot combo index 4) means no
        /// separator; each value is then followed by a unit label, taken from the check box
        /// captions or the letters Y, M and D.
        /// </summary>
        private string sdotshow = "-";
        /// <summary>
        /// Pairs a field key (year, month, day, week, hour, minute, second, midday) with its token.
        /// Being a struct, a list entry can only be changed by writing the whole element back, as
        /// SetShowList does.
        /// </summary>
        struct _KeyVal_
        {
            public string _key;
            public string _val;
        };
        /// <summary>
        /// Selected clock fields in the order the user turned them on. ShowList walks it in that
        /// order in manual mode, and SetShowList replaces an entry with the same key rather than
        /// adding a second one.
        /// </summary>
        private List<_KeyVal_> _lstShow = new List<_KeyVal_>();
        #endregion

        #region 成员变量
        /// <summary>
        /// 共用
        /// </summary>
        private DataCenter dataMain;
        /// <summary>
        /// toastmatter元素
        /// </summary>
        private XmlElement xeMatter;
        /// <summary>
        /// matter.text.source元素(关联xeMatter)
        /// </summary>
        private XmlElement xeSource;
        /// <summary>
        /// 载入标记
        /// </summary>
        private bool bLoad = false;
        /// <summary>
        /// 在使用时钟下，是否发生任何用户变更。
        /// </summary>
        private bool bchange = false;
        /// <summary>
        /// 支持多行模式
        /// </summary>
        private bool bmul = false;
        /// <summary>
        /// 样式序号关联系统中相关设置.0=年月日，1=月日年，2=日月年，3=显示自由文本
        /// </summary>
        private byte istyle = 0;
        /// <summary>
        /// 点击手动模式
        /// </summary>
        private bool _bSelectHand = false;
        /// <summary>
        /// 时钟等共用显示字段数组
        /// 0:年,1:月,2:日
        /// 6:星期,7:时,8:分,9:秒
        /// 10:第几日,11:上下午,12:第几周
        /// </summary>
        private string[] sclocklst = null;
        /// <summary>
        /// 延迟定时器用于稳定UI操作
        /// </summary>
        Timer timer = null;
        /// <summary>
        /// Countdown for the delay timer. Do resets it to 2, and timer_Tick fires the refresh once
        /// it has counted down to 0.
        /// </summary>
        private byte bcount=0;
        #endregion
        /// <summary>
        ///  默认构造函数
        /// </summary>
        public ucDclock()
        {
            InitializeComponent();
            // sclocklst stays null until this runs, and every change handler indexes it, so the
            // array must exist before any control event reaches the handlers.
            ClearTimeArr();
        }
        #region 控件Dispose
        #region 控件声明
        private System.Windows.Forms.CheckBox chbSec;
        private System.Windows.Forms.CheckBox chbMin;
        private System.Windows.Forms.CheckBox chbMidDay;
        private System.Windows.Forms.CheckBox chbDay;
        private System.Windows.Forms.Label labText;
        private System.Windows.Forms.TextBox txtExtra;
        private System.Windows.Forms.Label lblStyle;
        private System.Windows.Forms.ComboBox cboDot;
        private System.Windows.Forms.CheckBox chbYear;
        private System.Windows.Forms.CheckBox chbMonth;
        private System.Windows.Forms.CheckBox chbWeek;
        private System.Windows.Forms.CheckBox chbHour;
        private System.Windows.Forms.GroupBox grpHour;
        private System.Windows.Forms.RadioButton rbtn12;
        private System.Windows.Forms.RadioButton rbtn24;
        private System.Windows.Forms.GroupBox grpYear;
        private System.Windows.Forms.RadioButton rbtn2dig;
        private System.Windows.Forms.RadioButton rbtn4dig;
        private System.Windows.Forms.Label lblTip;
        private System.Windows.Forms.GroupBox grpMonth;
        private System.Windows.Forms.RadioButton rbtnmDigit;
        private System.Windows.Forms.RadioButton rbtnmText;
        private System.Windows.Forms.GroupBox grpClock;
        private System.Windows.Forms.ComboBox cboStyle;
        
        private System.ComponentModel.IContainer components;
        #endregion
        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Child components are released only on an explicit Dispose(true) call, following the
            // usual disposing pattern.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 创建控件
        /// <summary>
        /// Builds the layout. Every clock check box and both combo boxes carry a Tag string that
        /// the shared handlers switch on, so a Tag changed here must still match the case labels in
        /// cbDt_CheckedChanged or cboStyleDot_SelectedIndexChanged. The default radio buttons
        /// (24-hour, 4-digit, digit month) are checked before their handlers are attached, so those
        /// defaults raise no events. SetVis later moves and resizes txtExtra and grpClock,
        /// overriding the positions set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.chbSec = new System.Windows.Forms.CheckBox();
            this.chbMin = new System.Windows.Forms.CheckBox();
            this.chbMidDay = new System.Windows.Forms.CheckBox();
            this.chbDay = new System.Windows.Forms.CheckBox();
            this.chbHour = new System.Windows.Forms.CheckBox();
            this.chbWeek = new System.Windows.Forms.CheckBox();
            this.chbMonth = new System.Windows.Forms.CheckBox();
            this.chbYear = new System.Windows.Forms.CheckBox();
            this.cboDot = new System.Windows.Forms.ComboBox();
            this.cboStyle = new System.Windows.Forms.ComboBox();
            this.lblStyle = new System.Windows.Forms.Label();
            this.labText = new System.Windows.Forms.Label();
            this.txtExtra = new System.Windows.Forms.TextBox();
            this.grpHour = new System.Windows.Forms.GroupBox();
            this.rbtn12 = new System.Windows.Forms.RadioButton();
            this.rbtn24 = new System.Windows.Forms.RadioButton();
            this.grpYear = new System.Windows.Forms.GroupBox();
            this.rbtn2dig = new System.Windows.Forms.RadioButton();
            this.rbtn4dig = new System.Windows.Forms.RadioButton();
            this.lblTip = new System.Windows.Forms.Label();
            this.grpMonth = new System.Windows.Forms.GroupBox();
            this.rbtnmDigit = new System.Windows.Forms.RadioButton();
            this.rbtnmText = new System.Windows.Forms.RadioButton();
            this.grpClock = new System.Windows.Forms.GroupBox();
            this.grpHour.SuspendLayout();
            this.grpYear.SuspendLayout();
            this.grpMonth.SuspendLayout();
            this.grpClock.SuspendLayout();
            this.SuspendLayout();
            // 
            // chbSec
            // 
            this.chbSec.AutoSize = true;
            this.chbSec.Cursor = System.Windows.Forms.Cursors.Default;
            this.chbSec.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chbSec.Location = new System.Drawing.Point(143, 155);
            this.chbSec.Name = "chbSec";
            this.chbSec.Size = new System.Drawing.Size(63, 18);
            this.chbSec.TabIndex = 16;
            this.chbSec.Tag = "second";
            this.chbSec.Text = "second";
            this.chbSec.UseVisualStyleBackColor = true;
            this.chbSec.CheckedChanged += new System.EventHandler(this.cbDt_CheckedChanged);
            // 
            // chbMin
            // 
            this.chbMin.AutoSize = true;
            this.chbMin.Cursor = System.Windows.Forms.Cursors.Default;
            this.chbMin.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chbMin.Location = new System.Drawing.Point(75, 155);
            this.chbMin.Name = "chbMin";
            this.chbMin.Size = new System.Drawing.Size(62, 18);
            this.chbMin.TabIndex = 15;
            this.chbMin.Tag = "minute";
            this.chbMin.Text = "minute";
            this.chbMin.UseVisualStyleBackColor = true;
            this.chbMin.CheckedChanged += new System.EventHandler(this.cbDt_CheckedChanged);
            // 
            // chbMidDay
            // 
            this.chbMidDay.AutoSize = true;
            this.chbMidDay.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chbMidDay.Location = new System.Drawing.Point(211, 132);
            this.chbMidDay.Name = "chbMidDay";
            this.chbMidDay.Size = new System.Drawing.Size(66, 18);
            this.chbMidDay.TabIndex = 13;
            this.chbMidDay.Tag = "midday";
            this.chbMidDay.Text = "mid day";
            this.chbMidDay.UseVisualStyleBackColor = true;
            this.chbMidDay.CheckedChanged += new System.EventHandler(this.cbDt_CheckedChanged);
            // 
            // chbDay
            // 
            this.chbDay.AutoSize = true;
            this.chbDay.Cursor = System.Windows.Forms.Cursors.Default;
            this.chbDay.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chbDay.Location = new System.Drawing.Point(143, 132);
            this.chbDay.Name = "chbDay";
            this.chbDay.Size = new System.Drawing.Size(43, 18);
            this.chbDay.TabIndex = 12;
            this.chbDay.Tag = "day";
            this.chbDay.Text = "day";
            this.chbDay.UseVisualStyleBackColor = true;
            this.chbDay.CheckedChanged += new System.EventHandler(this.cbDt_CheckedChanged);
            // 
            // chbHour
            // 
            this.chbHour.AutoSize = true;
            this.chbHour.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chbHour.Location = new System.Drawing.Point(12, 155);
            this.chbHour.Name = "chbHour";
            this.chbHour.Size = new System.Drawing.Size(49, 18);
            this.chbHour.TabIndex = 14;
            this.chbHour.Tag = "hour";
            this.chbHour.Text = "hour";
            this.chbHour.UseVisualStyleBackColor = true;
            this.chbHour.CheckedChanged += new System.EventHandler(this.cbDt_CheckedChanged);
            // 
            // chbWeek
            // 
            this.chbWeek.AutoSize = true;
            this.chbWeek.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chbWeek.Location = new System.Drawing.Point(211, 155);
            this.chbWeek.Name = "chbWeek";
            this.chbWeek.Size = new System.Drawing.Size(54, 18);
            this.chbWeek.TabIndex = 17;
            this.chbWeek.Tag = "week";
            this.chbWeek.Text = "week";
            this.chbWeek.UseVisualStyleBackColor = true;
            this.chbWeek.CheckedChanged += new System.EventHandler(this.cbDt_CheckedChanged);
            // 
            // chbMonth
            // 
            this.chbMonth.AutoSize = true;
            this.chbMonth.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chbMonth.Location = new System.Drawing.Point(75, 132);
            this.chbMonth.Name = "chbMonth";
            this.chbMonth.Size = new System.Drawing.Size(60, 18);
            this.chbMonth.TabIndex = 11;
            this.chbMonth.Tag = "month";
            this.chbMonth.Text = "month";
            this.chbMonth.UseVisualStyleBackColor = true;
            this.chbMonth.CheckedChanged += new System.EventHandler(this.cbDt_CheckedChanged);
            // 
            // chbYear
            // 
            this.chbYear.AutoSize = true;
            this.chbYear.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chbYear.Location = new System.Drawing.Point(12, 132);
            this.chbYear.Name = "chbYear";
            this.chbYear.Size = new System.Drawing.Size(47, 18);
            this.chbYear.TabIndex = 10;
            this.chbYear.Tag = "year";
            this.chbYear.Text = "year";
            this.chbYear.UseVisualStyleBackColor = true;
            this.chbYear.CheckedChanged += new System.EventHandler(this.cbDt_CheckedChanged);
            // 
            // cboDot
            // 
            this.cboDot.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDot.FormattingEnabled = true;
            this.cboDot.Location = new System.Drawing.Point(188, 13);
            this.cboDot.Name = "cboDot";
            this.cboDot.Size = new System.Drawing.Size(66, 22);
            this.cboDot.TabIndex = 2;
            this.cboDot.Tag = "dot";
            this.cboDot.SelectedIndexChanged += new System.EventHandler(this.cboStyleDot_SelectedIndexChanged);
            // 
            // cboStyle
            // 
            this.cboStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboStyle.DropDownWidth = 100;
            this.cboStyle.FormattingEnabled = true;
            this.cboStyle.Location = new System.Drawing.Point(83, 13);
            this.cboStyle.Name = "cboStyle";
            this.cboStyle.Size = new System.Drawing.Size(96, 22);
            this.cboStyle.TabIndex = 1;
            this.cboStyle.Tag = "style";
            this.cboStyle.SelectedIndexChanged += new System.EventHandler(this.cboStyleDot_SelectedIndexChanged);
            // 
            // lblStyle
            // 
            this.lblStyle.AutoSize = true;
            this.lblStyle.Location = new System.Drawing.Point(8, 19);
            this.lblStyle.Name = "lblStyle";
            this.lblStyle.Size = new System.Drawing.Size(32, 14);
            this.lblStyle.TabIndex = 0;
            this.lblStyle.Text = "style";
            // 
            // labText
            // 
            this.labText.AutoSize = true;
            this.labText.Location = new System.Drawing.Point(8, 45);
            this.labText.Name = "labText";
            this.labText.Size = new System.Drawing.Size(30, 14);
            this.labText.TabIndex = 0;
            this.labText.Text = "text";
            // 
            // txtExtra
            // 
            this.txtExtra.BackColor = System.Drawing.Color.White;
            this.txtExtra.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtExtra.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtExtra.ForeColor = System.Drawing.Color.Black;
            this.txtExtra.Location = new System.Drawing.Point(83, 37);
            this.txtExtra.Name = "txtExtra";
            this.txtExtra.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtExtra.Size = new System.Drawing.Size(171, 22);
            this.txtExtra.TabIndex = 3;
            this.txtExtra.TextChanged += new System.EventHandler(this.txtExtra_TextChanged);
            // 
            // grpHour
            // 
            this.grpHour.Controls.Add(this.rbtn12);
            this.grpHour.Controls.Add(this.rbtn24);
            this.grpHour.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.grpHour.Location = new System.Drawing.Point(189, 63);
            this.grpHour.Name = "grpHour";
            this.grpHour.Size = new System.Drawing.Size(95, 63);
            this.grpHour.TabIndex = 0;
            this.grpHour.TabStop = false;
            this.grpHour.Text = "hour";
            // 
            // rbtn12
            // 
            this.rbtn12.AutoSize = true;
            this.rbtn12.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.rbtn12.Location = new System.Drawing.Point(5, 41);
            this.rbtn12.Name = "rbtn12";
            this.rbtn12.Size = new System.Drawing.Size(67, 18);
            this.rbtn12.TabIndex = 9;
            this.rbtn12.Tag = "12";
            this.rbtn12.Text = "12-hour";
            this.rbtn12.UseVisualStyleBackColor = true;
            this.rbtn12.CheckedChanged += new System.EventHandler(this.rbtn24or12_CheckedChanged);
            // 
            // rbtn24
            // 
            this.rbtn24.AutoSize = true;
            this.rbtn24.Checked = true;
            this.rbtn24.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.rbtn24.Location = new System.Drawing.Point(5, 19);
            this.rbtn24.Name = "rbtn24";
            this.rbtn24.Size = new System.Drawing.Size(67, 18);
            this.rbtn24.TabIndex = 8;
            this.rbtn24.TabStop = true;
            this.rbtn24.Tag = "24";
            this.rbtn24.Text = "24-hour";
            this.rbtn24.UseVisualStyleBackColor = true;
            this.rbtn24.CheckedChanged += new System.EventHandler(this.rbtn24or12_CheckedChanged);
            // 
            // grpYear
            // 
            this.grpYear.Controls.Add(this.rbtn2dig);
            this.grpYear.Controls.Add(this.rbtn4dig);
            this.grpYear.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.grpYear.Location = new System.Drawing.Point(8, 63);
            this.grpYear.Name = "grpYear";
            this.grpYear.Size = new System.Drawing.Size(85, 63);
            this.grpYear.TabIndex = 0;
            this.grpYear.TabStop = false;
            this.grpYear.Text = "year";
            // 
            // rbtn2dig
            // 
            this.rbtn2dig.AutoSize = true;
            this.rbtn2dig.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.rbtn2dig.Location = new System.Drawing.Point(5, 41);
            this.rbtn2dig.Name = "rbtn2dig";
            this.rbtn2dig.Size = new System.Drawing.Size(58, 18);
            this.rbtn2dig.TabIndex = 5;
            this.rbtn2dig.TabStop = true;
            this.rbtn2dig.Tag = "2";
            this.rbtn2dig.Text = "2-digit";
            this.rbtn2dig.UseVisualStyleBackColor = true;
            this.rbtn2dig.CheckedChanged += new System.EventHandler(this.rbtn4or2dig_CheckedChanged);
            // 
            // rbtn4dig
            // 
            this.rbtn4dig.AutoSize = true;
            this.rbtn4dig.Checked = true;
            this.rbtn4dig.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.rbtn4dig.Location = new System.Drawing.Point(5, 19);
            this.rbtn4dig.Name = "rbtn4dig";
            this.rbtn4dig.Size = new System.Drawing.Size(58, 18);
            this.rbtn4dig.TabIndex = 4;
            this.rbtn4dig.TabStop = true;
            this.rbtn4dig.Tag = "4";
            this.rbtn4dig.Text = "4-digit";
            this.rbtn4dig.UseVisualStyleBackColor = true;
            this.rbtn4dig.CheckedChanged += new System.EventHandler(this.rbtn4or2dig_CheckedChanged);
            // 
            // lblTip
            // 
            this.lblTip.AutoSize = true;
            this.lblTip.Location = new System.Drawing.Point(9, 97);
            this.lblTip.Name = "lblTip";
            this.lblTip.Size = new System.Drawing.Size(27, 14);
            this.lblTip.TabIndex = 29;
            this.lblTip.Text = "info";
            this.lblTip.Visible = false;
            // 
            // grpMonth
            // 
            this.grpMonth.Controls.Add(this.rbtnmDigit);
            this.grpMonth.Controls.Add(this.rbtnmText);
            this.grpMonth.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.grpMonth.Location = new System.Drawing.Point(99, 63);
            this.grpMonth.Name = "grpMonth";
            this.grpMonth.Size = new System.Drawing.Size(85, 63);
            this.grpMonth.TabIndex = 0;
            this.grpMonth.TabStop = false;
            this.grpMonth.Text = "month";
            // 
            // rbtnmDigit
            // 
            this.rbtnmDigit.AutoSize = true;
            this.rbtnmDigit.Checked = true;
            this.rbtnmDigit.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.rbtnmDigit.Location = new System.Drawing.Point(5, 41);
            this.rbtnmDigit.Name = "rbtnmDigit";
            this.rbtnmDigit.Size = new System.Drawing.Size(47, 18);
            this.rbtnmDigit.TabIndex = 7;
            this.rbtnmDigit.TabStop = true;
            this.rbtnmDigit.Tag = "digit";
            this.rbtnmDigit.Text = "digit";
            this.rbtnmDigit.UseVisualStyleBackColor = true;
            this.rbtnmDigit.CheckedChanged += new System.EventHandler(this.rbtnmTextorDigit_CheckedChanged);
            // 
            // rbtnmText
            // 
            this.rbtnmText.AutoSize = true;
            this.rbtnmText.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.rbtnmText.Location = new System.Drawing.Point(5, 19);
            this.rbtnmText.Name = "rbtnmText";
            this.rbtnmText.Size = new System.Drawing.Size(47, 18);
            this.rbtnmText.TabIndex = 6;
            this.rbtnmText.TabStop = true;
            this.rbtnmText.Tag = "text";
            this.rbtnmText.Text = "text";
            this.rbtnmText.UseVisualStyleBackColor = true;
            this.rbtnmText.CheckedChanged += new System.EventHandler(this.rbtnmTextorDigit_CheckedChanged);
            // 
            // grpClock
            // 
            this.grpClock.Controls.Add(this.txtExtra);
            this.grpClock.Controls.Add(this.chbWeek);
            this.grpClock.Controls.Add(this.grpYear);
            this.grpClock.Controls.Add(this.grpMonth);
            this.grpClock.Controls.Add(this.grpHour);
            this.grpClock.Controls.Add(this.lblTip);
            this.grpClock.Controls.Add(this.lblStyle);
            this.grpClock.Controls.Add(this.chbHour);
            this.grpClock.Controls.Add(this.chbMidDay);
            this.grpClock.Controls.Add(this.chbDay);
            this.grpClock.Controls.Add(this.chbMonth);
            this.grpClock.Controls.Add(this.labText);
            this.grpClock.Controls.Add(this.chbMin);
            this.grpClock.Controls.Add(this.cboStyle);
            this.grpClock.Controls.Add(this.chbYear);
            this.grpClock.Controls.Add(this.cboDot);
            this.grpClock.Controls.Add(this.chbSec);
            this.grpClock.Location = new System.Drawing.Point(3, 0);
            this.grpClock.Name = "grpClock";
            this.grpClock.Size = new System.Drawing.Size(292, 178);
            this.grpClock.TabIndex = 0;
            this.grpClock.TabStop = false;
            // 
            // ucDclock
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(244)))), ((int)(((byte)(243)))));
            this.Controls.Add(this.grpClock);
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.Name = "ucDclock";
            this.Size = new System.Drawing.Size(304, 186);
            this.grpHour.ResumeLayout(false);
            this.grpHour.PerformLayout();
            this.grpYear.ResumeLayout(false);
            this.grpYear.PerformLayout();
            this.grpMonth.ResumeLayout(false);
            this.grpMonth.PerformLayout();
            this.grpClock.ResumeLayout(false);
            this.grpClock.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
        #region 方法区
        #region .外部函数
        /// <summary>
        /// 外部设置函数
        /// </summary>
        /// <param name="dc"></param>
        public void SetData(DataCenter dc)
        {
            this.dataMain = dc;
            // Captions and combo contents depend on DataCenter strings, so they are rebuilt
            // whenever a DataCenter is supplied.
            RefreshFace();
        }
        /// <summary>
        /// 刷新界面，非外字
        /// </summary>
        public void RefreshFace()
        {
            // bLoad stays true until the end, so clearing and refilling the combo boxes, which
            // changes SelectedIndex, does not write attributes into the current matter element or
            // rebuild its caption.
            bLoad = true;
            // These captions are not only labels: GetClockValueString and ShowList splice them
            // into the generated text as unit labels when the separator is empty, so changing a
            // caption can change the output.
            this.chbYear.Text = DataCenter.GetValueByKey("year", 3);
            this.chbMonth.Text = DataCenter.GetValueByKey("month", 3);
            this.chbDay.Text = DataCenter.GetValueByKey("days", 3);
            this.chbWeek.Text = DataCenter.GetValueByKey("week", 3);
            this.chbMidDay.Text = DataCenter.GetValueByKey("midday", 3);
            this.chbHour.Text = DataCenter.GetValueByKey("hour", 3);
            this.chbMin.Text = DataCenter.GetValueByKey("minute", 3);
            this.chbSec.Text = DataCenter.GetValueByKey("second", 3);
            this.labText.Text= DataCenter.GetValueByKey("extracontent", 3);
            this.lblStyle.Text = DataCenter.GetValueByKey("format", 3);

            int i = 0;
            // Entries are positional: element 0 captions the group, elements 1 and 2 caption its
            // two radio buttons, and anything past index 2 is ignored. A null array leaves the
            // designer captions in place.
            string[] sc = DataCenter.GetValuesByKey("dclockhour", 3);
            if (sc != null)
            {
                foreach (string s in sc)
                {
                    switch (i)
                    {
                        case 0:
                            this.grpHour.Text = s.Trim();
                            break;
                        case 1:
                            this.rbtn12.Text = s.Trim();
                            break;
                        case 2:
                            this.rbtn24.Text = s.Trim();
                            break;
                    }
                    i++;
                }
            }
            i = 0;
            // Same positional layout as the hour array, with element 1 going to the digit button
            // and element 2 to the text button.
            sc = DataCenter.GetValuesByKey("dclockmonth", 3);//处理month
            if (sc != null)
            {
                foreach (string s in sc)
                {
                    switch (i)
                    {
                        case 0:
                            this.grpMonth.Text = s.Trim();
                            break;
                        case 1:
                            this.rbtnmDigit.Text = s.Trim();
                            break;
                        case 2:
                            this.rbtnmText.Text = s.Trim();
                            break;
                    }
                    i++;
                }
            }
            i = 0;
            // Element 1 captions the 2-digit button and element 2 the 4-digit button.
            sc = DataCenter.GetValuesByKey("dclockyear", 3);//处理year
            if (sc != null)
            {
                foreach (string s in sc)
                {
                    switch (i)
                    {
                        case 0:
                            this.grpYear.Text = s.Trim();
                            break;
                        case 1:
                            this.rbtn2dig.Text = s.Trim();
                            break;
                        case 2:
                            this.rbtn4dig.Text = s.Trim();
                            break;
                    }
                    i++;
                }
            }
            i = 0;
            sc = null;
            // Tip text is rebuilt from scratch. Each non-blank entry becomes one CRLF-terminated
            // line, so two entries give two lines plus a trailing line break.
            this.lblTip.Text = null;
            sc = DataCenter.GetValuesByKey("dclocktip", 3);
            if (sc != null)
            {
                foreach (string s in sc)
                {
                    if (s.Trim().Length > 0)
                        this.lblTip.Text += s.Trim() + "\r\n";
                }
            }
            // The previous index is saved because Items.Clear resets the selection to -1. After
            // refilling it is restored, or 0 is chosen when nothing was selected before.
            i = this.cboDot.SelectedIndex;
            this.cboDot.Items.Clear();
            sc = null;
            // Blank entries are skipped, so item positions count only non-blank strings. The dot
            // handler maps positions 0 to 4 onto '-', '/', '.', a space and an empty string.
            sc = DataCenter.GetValuesByKey("dclockdot", 3);
            if (sc != null)
            {
                foreach (string s in sc)
                {
                    if (!string.IsNullOrEmpty(s.Trim()))
                        this.cboDot.Items.Add(s.Trim());
                }
            }
            if (this.cboDot.Items.Count > 0)
            {
                if (i == -1)
                    this.cboDot.SelectedIndex = 0;
                else
                    this.cboDot.SelectedIndex = i;
            }
            // Same save-and-restore of the selection as for the dot combo.
            i = this.cboStyle.SelectedIndex;
            this.cboStyle.Items.Clear();
            sc = null;
            sc = DataCenter.GetValuesByKey("dclockstyle", 3);
            if (sc != null)
            {
                foreach (string s in sc)
                {
                    if (!string.IsNullOrEmpty(s.Trim()))
                        this.cboStyle.Items.Add(s.Trim());
                }
            }
            // The manual-selection entry is always appended last. The style handler treats index 3
            // as free text and index 4 as manual mode, so this entry lands on index 4 only when
            // exactly four non-blank style strings precede it.
            string str = DataCenter.GetValueByKey("handselect", 3);//手动选择
            this.cboStyle.Items.Add(str);
            if (this.cboStyle.Items.Count > 0)
            {
                if (i == -1)
                    this.cboStyle.SelectedIndex = 0;
                else
                    this.cboStyle.SelectedIndex = i;
            }
            this.bLoad = false;
        }
        #endregion

        #region .内部函数
        /// <summary>
        /// 清理数组数据
        /// </summary>
        private void ClearTimeArr()
        {
            // Thirteen slots, indexed as the field comment lists. Empty strings rather than null
            // mark an unused slot, because GetClockValueString compares slots with "" and calls
            // Trim on slot 1.
            this.sclocklst = new string[13];
            this.sclocklst[0] = "";//0年
            this.sclocklst[1] = "";//1月
            this.sclocklst[2] = "";//2日
            this.sclocklst[3] = "";
            this.sclocklst[4] = "";
            this.sclocklst[5] = "";
            this.sclocklst[6] = "";//6星期
            this.sclocklst[7] = "";//7时
            this.sclocklst[8] = "";//8分
            this.sclocklst[9] = "";//9秒
            this.sclocklst[10] = "";//10第几日
            this.sclocklst[11] = "";//11上下午
            this.sclocklst[12] = "";//12第几周
            // Clearing the ordered list as well keeps it in step with the emptied array.
            this._lstShow.Clear();
        }
        #region .带刷新
        /// <summary>
        /// Stores a token in one slot and mirrors it into _lstShow under the matching key. Slots 3
        /// to 5, 10 and 12 map to an empty key, which SetShowList ignores, so those fields live
        /// only in sclocklst and never appear in manual-mode output. For example, SetClockValue(8,
        /// "%mB") writes slot 8 and adds or replaces the "minute" entry.
        /// </summary>
        private void SetClockValue(int iindex, string sval)
        {
            this.sclocklst[iindex] = sval;//赋值
            _KeyVal_ kv;
            kv._val = sval;
            switch (iindex)
            {
                case 0: kv._key = "year"; break;
                case 1: kv._key = "month"; break;
                case 2: kv._key = "day"; break;
                case 6: kv._key = "week"; break;
                case 7: kv._key = "hour"; break;
                case 8: kv._key = "minute"; break;
                case 9: kv._key = "second"; break;
                case 11: kv._key = "midday"; break;
                default: kv._key = ""; break;
            }
            this.SetShowList(kv, false);
        }
        #endregion
        /// <summary>
        /// 获取时钟数据成字符串 2009年6月13号  3:35:23 下午 星期四    
        /// 参数值=false（不变更），true生成数据到界面
        /// </summary>
        private void GetClockValueString(bool bdelay, bool bcustom)
        {
            // Builds the caption from sclocklst and writes it into the source children. When
            // bcustom is true the rebuild is skipped and only DataCenter.RefreshXmml runs; the
            // delay timer refreshes this way after typing.
            if (this.xeMatter == null)
                return;
            // Manual mode takes precedence: ShowList rebuilds from _lstShow and refreshes, and
            // this method stops there even when bcustom is true.
            if (this._bSelectHand)// 如果选中手动
            {
                this.ShowList();//使用自定义模式
                return;
            }
            // Clearing bchange means the next typed edit in free-text mode does not wipe the
            // source first. Only a style change sets it again.
            bchange = false;//此时钟时刷新数据变动

            if (!bcustom)//如果是非自定义模式
            {
                string sdt = null;//日期串
                string stm = null;//时间串  10:53 am
                // bfst makes the date block below run once, at the first non-empty slot among 0 to
                // 2. That run reads all three slots together, so later date slots add nothing
                // more.
                bool bfst = true;//第一个非空计算
                // Slots are walked in index order, so date parts always come before week, time and
                // count parts, whatever order they were ticked in.
                for (int i = 0; i < 13; i++)
                {
                    string s = sclocklst[i];
                    if (s != null && s.Length > 0)//非空才拼接
                    switch (i)
                    {
                        #region 年月日
                        case 0:
                        case 1:
                        case 2:
                            if (bfst)//如果第一个非空
                            {
                                string sya, sma, smb;
                                // Unit labels are attached only when the separator is empty. Under
                                // language id 2052 they come from the check box captions;
                                // otherwise they are the letters Y, M and D, each followed by a
                                // space.
                                if (DataCenter.iLangID == 2052)
                                {
                                    sya = (this.sdotshow == "") ? this.chbYear.Text.Trim() : string.Empty;//年拼接
                                    sma = (this.sdotshow == "") ? this.chbMonth.Text.Trim() : string.Empty;//月拼接
                                    smb = (this.sdotshow == "") ? this.chbDay.Text.Trim() : string.Empty;//日拼接
                                }
                                else
                                {
                                    sya = (this.sdotshow == "") ? "Y " : string.Empty;//年拼接
                                    sma = (this.sdotshow == "") ? "M " : string.Empty;//月拼接
                                    smb = (this.sdotshow == "") ? "D " : string.Empty;//日拼接
                                }
                                // Example with style 0, separator '-' and slots %YA, %MA, %DA:
                                // syear is "%YA", smonth "%MA" and sday "%DA", so sdt becomes
                                // "%YA-%MA-%DA". With an empty separator under another language
                                // and a digit month, it becomes "%YAY %MAM %DAD ".
                                string syear = sclocklst[0] + (sclocklst[0] != "" ? sya : string.Empty);//年
                                string smonth = string.Empty;
                                if (sclocklst[1].Trim().Length > 0)
                                {
                                    smonth = sclocklst[1];
                                    // Only a digit month gets a unit label; a text-style month
                                    // does not.
                                    if (this.sdotshow == "" && this.rbtnmDigit.Checked)
                                    {
                                        smonth += sma;
                                    }
                                }
                                string sday = sclocklst[2] + ((sclocklst[2] != "") ? smb : string.Empty);//日
                                // Each style orders the same three pieces and inserts the
                                // separator only between non-empty ones, so a missing year never
                                // leaves a leading or doubled separator. istyle values 3 and 4
                                // match no case and leave sdt null here.
                                switch (this.istyle)
                                {
                                    case 0://年月日
                                        sdt = syear;
                                        if (!string.IsNullOrEmpty(smonth))
                                        {
                                            if (!string.IsNullOrEmpty(sdt))
                                            {
                                                sdt += sdotshow + smonth;
                                            }
                                            else
                                                sdt = smonth;
                                        }
                                        if (!string.IsNullOrEmpty(sday))
                                        {
                                            if (!string.IsNullOrEmpty(sdt))
                                            {
                                                sdt += sdotshow + sday;
                                            }
                                            else
                                                sdt = sday;
                                        }
                                        break;
                                    case 1://月日年
                                        sdt = smonth;
                                        if (!string.IsNullOrEmpty(sday))
                                        {
                                            if (!string.IsNullOrEmpty(sdt))
                                            {
                                                sdt += sdotshow + sday;
                                            }
                                            else
                                                sdt = sday;
                                        }
                                        if (!string.IsNullOrEmpty(syear))
                                        {
                                            if (!string.IsNullOrEmpty(sdt))
                                            {
                                                sdt += sdotshow + syear;
                                            }
                                            else
                                                sdt = syear;
                                        }
                                        break;
                                    case 2://日月年
                                        sdt = sday;
                                        if (!string.IsNullOrEmpty(smonth))
                                        {
                                            if (!string.IsNullOrEmpty(sdt))
                                            {
                                                sdt += sdotshow + smonth;
                                            }
                                            else
                                                sdt = smonth;
                                        }
                                        if (!string.IsNullOrEmpty(syear))
                                        {
                                            if (!string.IsNullOrEmpty(sdt))
                                            {
                                                sdt += sdotshow + syear;
                                            }
                                            else
                                                sdt = syear;
                                        }
                                        break;
                                }

                            }
                            bfst = false;
                            break;
                        #endregion
                        #region 周
                        // Slots 3 to 5 and the week slot 6 are appended unchanged, each followed
                        // by a line break in multi-line mode or a space otherwise.
                        case 3:
                        case 4:
                        case 5:
                            sdt += s + (bmul ? "\n" : " ");
                            break;
                        #endregion
                        #region 时分秒
                        case 6://周
                            sdt += s + (bmul ? "\n" : " ");
                            break;
                        case 7://时
                            // stm records that a time part has been written, so a later minute or
                            // second gets a colon in front. The hour label is the hour check box
                            // caption whenever the separator is empty, whatever the language.
                            stm = s;
                            sdt += s + ((this.sdotshow == "") ? this.chbHour.Text.Trim() : string.Empty);
                            break;
                        case 8:// 分
                        case 9:// 秒
                            string smin = string.Empty, ssys = string.Empty;//分钟，秒
                            if (i == 8)
                                smin = (this.sdotshow == "") ? this.chbMin.Text.Trim() : string.Empty;
                            else
                                ssys = (this.sdotshow == "") ? this.chbSec.Text.Trim() : string.Empty;
                            if (stm != null && stm.Length > 0)
                            {
                                // Dot index 4 (empty separator) drops the colon, and the unit
                                // labels then mark the split. Example: hour %HC followed by minute
                                // %mB with separator '-' gives "%HC:%mB".
                                sdt += ((cboDot.SelectedIndex == 4) ? "" : ":") + s + ((i == 8) ? smin : ssys);
                            }
                            else
                            {
                                // Without a preceding hour, a minute or second starts with no
                                // colon.
                                sdt += s + ((i == 8) ? smin : ssys);
                            }
                            stm = s;
                            break;
                        // Day-count and week-count parts are wrapped with the strings returned for
                        // the keys "the" and "days" or "weeks". Under language id 1033 an extra
                        // space goes before the unit.
                        case 10://几日
                            sdt += (bmul ? "\n" : " ") + DataCenter.GetValueByKey("the", 3) + s + ((DataCenter.GetLangID() == 1033) ? " " : "" )
                                + DataCenter.GetValueByKey("days", 3);
                            break;
                        case 11://上下午
                            sdt += (bmul ? "\n" : " ") + ((DataCenter.GetLangID() == 1033) ? " " : "") + s;
                            break;
                        case 12://第几周
                            sdt += (bmul ? "\n" : " ") + DataCenter.GetValueByKey("the", 3) + s + ((DataCenter.GetLangID() == 1033) ? " " : "" )
                                + DataCenter.GetValueByKey("weeks", 3);
                            break;
                        default:
                            break;
                        #endregion
                    }
                    // This runs for slots 0 to 2 whether or not the slot is empty, so _dt ends up
                    // holding the date text as it stood after slot 2, before any separator or time
                    // part is added.
                    if (i < 3 && this.xeMatter != null)//年月日
                    {
                        this.xeMatter.SetAttribute("_dt", sdt);//设置attr日期
                    }
                    // A trailing break or space separates the date from whatever follows; it is
                    // skipped when there is no date text.
                    if (i == 2 && sdt != null && sdt.Length > 0)//年月日后有内容换行
                    {
                        sdt += ((bmul) ? "\n" : " ");
                    }
                }


                //赋值到text.source
                foreach (XmlElement xetxt in this.xeMatter.ChildNodes)
                {
                    // Every child named source receives the text, with the extra text in front
                    // when the box is not empty. _txt records that prefix so txtExtra_TextChanged
                    // can strip it later.
                    if (xetxt.Name != "source")
                        continue;
                    else
                    {
                        if (this.txtExtra.Text.Length > 0)
                        {
                            xetxt.InnerText = this.txtExtra.Text + ((this.bmul) ? "\n" : " ") + sdt;
                            xetxt.SetAttribute("_txt", this.txtExtra.Text);
                        }
                        else
                        {
                            // With no extra text, _txt is left as it was.
                            xetxt.InnerText = sdt;
                        }
                    }
                }
            }
            // Runs in every non-manual call, including calls with bcustom true that rebuild
            // nothing.
            DataCenter.RefreshXmml();//刷新界面
        }
        /// <summary>
        /// 使用集合刷新
        /// </summary>
        private void ShowList()
        {
            // Builds the manual-mode caption from _lstShow in its stored order. s remembers the
            // group written last (dt date, tm time, we week, mi midday). The first part of a new
            // group gets a line break or space; later parts of the same group get the date
            // separator or a colon. Example, single line, separator '-', list [hour %HC, minute
            // %mB, year %YA]: the result is " %HC:%mB %YA".
            string s = string.Empty;//操作标记dt年月日  tm时分秒
            string s2 = string.Empty;//集合合并
            // di, idm and iddy record how a date part begins. 0 continues a date group and takes
            // the separator in front; 1 starts a group on one line; 2 starts it in multi-line
            // mode. Values 1 and 2 both append the bare value.
            byte di,idm,iddy;
            
            foreach (_KeyVal_ kv in this._lstShow)
            {
                switch (kv._key)
                {
                    case "year":
                        di = 0;//无内容
                        // Year, month and day share the "dt" group. Ticking day after year with
                        // separator '-' therefore gives " %YA-%DA".
                        if (s != "dt")//第一个
                        {
                            di=1;
                            s = "dt";//日期
                            if (this.bmul)//是
                            {
                                di=2;
                                // In multi-line mode a break is added only if the text so far is
                                // non-empty and does not already end with one, which avoids blank
                                // lines.
                                if (s2.Length > 0 && s2[s2.Length - 1] != '\n')
                                {
                                    s2 += "\n";
                                }
                            }
                            else
                                s2 += " ";//空格
                        }
                        // Dot index 4 replaces separator handling with a unit label after each
                        // value: the year caption under language id 2052, "Y" otherwise.
                        if (this.cboDot.SelectedIndex == 4)
                        {
                            if (DataCenter.iLangID == 2052)
                                s2 +=kv._val+ this.chbYear.Text.Trim();
                            else
                                s2 += kv._val + "Y";
                        }
                        else
                        {
                            switch (di)
                            {
                                case 0://无内容
                                    s2 +=sdotshow+ kv._val;
                                    break;
                                case 1://是第一值，英文拼
                                    s2 += kv._val;
                                    break;
                                case 2://是第一值，多行
                                    s2 += kv._val ;
                                    break;

                            }
                        }

                        break;
                    case "month":
                        idm = 0;//无内容
                        if (s != "dt")//第一个
                        {
                            idm=1;
                            s = "dt";//日期
                            if (this.bmul)//是
                            {
                                idm=2;
                                if (s2.Length > 0 && s2[s2.Length - 1] != '\n')
                                {
                                    s2 += "\n";
                                }
                            }
                            else
                                s2 += " ";//空格
                        }
                        if (this.cboDot.SelectedIndex == 4)
                        {
                            // Under language id 2052 a text-style month gets no caption label, but
                            // other languages always append "M".
                            if (DataCenter.iLangID == 2052)
                                s2 += kv._val + (this.rbtnmText.Checked ? string.Empty : this.chbMonth.Text.Trim());//英文月，数字月跳过
                            else
                                s2 += kv._val + "M";
                        }
                        else
                        {
                            switch (idm)
                            {
                                case 0://无内容
                                    s2 +=sdotshow+ kv._val;
                                    break;
                                case 1://是第一值，英文拼
                                    s2 += kv._val;
                                    break;
                                case 2://是第一值，多行
                                    s2 += kv._val ;
                                    break;

                            }
                        }
                        break;
                    case "day":
                        iddy = 0;//无内容
                        if (s != "dt")//第一个
                        {
                            s = "dt";//日期
                            iddy=1;
                            if (this.bmul)//是
                            {
                                iddy=2;
                                if (s2.Length > 0 && s2[s2.Length - 1] != '\n')
                                {
                                    s2 += "\n";
                                }
                            }
                            else
                                s2 += " ";//空格
                        }
                        if (this.cboDot.SelectedIndex == 4)
                        {
                            if (DataCenter.iLangID == 2052)
                                s2 += kv._val + this.chbDay.Text.Trim();
                            else
                                s2 += kv._val + "D";
                        }
                        else
                        {
                            switch (iddy)
                            {
                                case 0://无内容
                                    s2 +=sdotshow+ kv._val;
                                    break;
                                case 1://是第一值，英文拼
                                    s2 += kv._val;
                                    break;
                                case 2://是第一值，多行
                                    s2 += kv._val ;
                                    break;

                            }
                        }

                        break;
                    case "hour":
                        // Time parts share the "tm" group: the first gets a break or space, later
                        // ones a colon. A week or midday entry in between changes s, so a time
                        // part after it starts a new group.
                        if (s != "tm")//第一个
                        {
                            s = "tm";//时分秒
                            if (this.bmul)//是
                            {
                                if (s2.Length > 0 && s2[s2.Length - 1] != '\n')
                                {
                                    s2 += "\n";
                                }
                            }
                            else
                                s2 += " ";//空格
                        }
                        else// 非第一个
                            s2 += ":";//冒号
                        // The hour unit is appended only when the separator is empty: the hour
                        // caption under language id 2052, "h" otherwise. Minute and second follow
                        // the same rule with "m" and "s".
                        if (DataCenter.iLangID == 2052)
                            s2 += kv._val + ((this.sdotshow == "") ? this.chbHour.Text.Trim() : string.Empty);
                        else
                            s2 += kv._val + ((this.sdotshow == "") ? "h" : string.Empty);
                        break;
                    case "minute":
                        if (s != "tm")//第一个
                        {
                            s = "tm";//时分秒
                            if (this.bmul)//是
                            {
                                if (s2.Length > 0 && s2[s2.Length - 1] != '\n')
                                {
                                    s2 += "\n";
                                }
                            }
                            else
                                s2 += " ";//空格
                        }
                        else// 非第一个
                            s2 += ":";//冒号
                        if (DataCenter.iLangID == 2052)
                            s2 += kv._val + ((this.sdotshow == "") ? this.chbMin.Text.Trim() : string.Empty);
                        else
                            s2 += kv._val + ((this.sdotshow == "") ? "m" : string.Empty);
                        break;
                    case "second":
                        if (s != "tm")//第一个
                        {
                            s = "tm";//时分秒
                            if (this.bmul)//是
                            {
                                if (s2.Length > 0 && s2[s2.Length - 1] != '\n')
                                {
                                    s2 += "\n";
                                }
                            }
                            else
                                s2 += " ";//空格
                        }
                        else// 非第一个
                            s2 += ":";//冒号
                        if (DataCenter.iLangID == 2052)
                            s2 += kv._val + ((this.sdotshow == "") ? this.chbSec.Text.Trim() : string.Empty);
                        else
                            s2 += kv._val + ((this.sdotshow == "") ? "s" : string.Empty);
                        break;
                    case "week":
                        // Week and midday always start a fresh segment and reset s, so any date or
                        // time part that follows also starts a new group.
                        s = "we";//周
                        if (this.bmul)//是
                        {
                            if (s2.Length > 0 && s2[s2.Length - 1] != '\n')
                            {
                                s2 += "\n";
                            }
                        }
                        else
                            s2 += " ";//空格
                        s2 += kv._val;
                        break;
                    case "midday":
                        s = "mi";//上下午
                        if (this.bmul)//是
                        {
                            if (s2.Length > 0 && s2[s2.Length - 1] != '\n')
                            {
                                s2 += "\n";
                            }
                        }
                        else
                            s2 += " ";//空格
                        // Under language id 1033 an extra space goes before the midday token.
                        s2 += ((DataCenter.GetLangID() == 1033) ? " " : "") + kv._val;
                        break;
                }
            }
            // _dt is dropped because manual mode produces no separate date string.
            this.xeMatter.RemoveAttribute("_dt");//删除日期字串
            //赋值到text.source
            foreach (XmlElement xetxt in this.xeMatter.ChildNodes)
            {
                if (xetxt.Name != "source")
                    continue;
                else
                {
                    // Same source update as the automatic path, including the _txt prefix record.
                    if (this.txtExtra.Text.Length > 0)
                    {
                        xetxt.InnerText = this.txtExtra.Text + ((this.bmul) ? "\n" : " ") + s2;
                        xetxt.SetAttribute("_txt", this.txtExtra.Text);
                    }
                    else
                    {
                        xetxt.InnerText = s2;
                    }
                }
            }
            DataCenter.RefreshXmml();
        }
        #region .数据更新关联
        /// <summary>
        /// 外部数据赋值
        /// </summary>
        public void SetMatterData(XmlElement xematter)
        {
            // Loads the editor from a matter element. Everything after the source lookup runs with
            // bLoad set, so handlers still update fields such as istyle and sdotshow but write
            // nothing back into the XML.
            if (this.xeMatter != xematter)
            {
                this.xeMatter = xematter;
            }
            // A null element is stored before this return, so the builders, which check xeMatter
            // first, do nothing afterwards.
            if (xeMatter == null)
                return;
            this.xeSource = XmlOperate.GetXmlByName(xematter, "source", 0);
            // The style assignment below runs the style handler, which sets _bSelectHand again
            // from the chosen index, so _iformat has the final say.
            _bSelectHand = (xematter.GetAttribute("_hand") == "1");//是手动选择
            if (this.xeSource == null)
                return;
            bLoad = true;
            // Slots and the ordered list are emptied before the tokens are parsed, so nothing from
            // the previously loaded element carries over.
            this.ClearTimeArr();
            this.txtExtra.Text = null;
            this.chbMidDay.Checked =
                this.chbYear.Checked =
                 chbMonth.Checked =
                this.chbDay.Checked =
                this.chbHour.Checked =
                this.chbMin.Checked =
                this.chbSec.Checked =
                 this.chbWeek.Checked = false;//全部不选

            // Resetting both combos to -1 makes the later assignments raise SelectedIndexChanged
            // even when the new index equals the old one. As a result istyle, sdotshow and the
            // layout are always recomputed.
            cboStyle.SelectedIndex = -1;
            cboDot.SelectedIndex = -1;

            this.grpYear.Enabled = this.grpMonth.Enabled = this.grpHour.Enabled=false;
            this.sdotshow = "-";
            // The cboDot assignment at the end runs the dot handler, which replaces this value
            // with the separator for the chosen index.
            this.sdotshow = xeMatter.GetAttribute("_idot");
            // Splitting on '%' leaves any text before the first token in element 0, which is
            // skipped. Example: "Hi %YA-%MA" splits into "Hi ", "YA-" and "MA", and ChageDt reads
            // "YA" and "MA" from the first two characters of each piece.
            string[] sdts = this.xeSource.InnerText.Split('%');
            for (int i = 1; i < sdts.Length; i++)
            {
                this.ChageDt(sdts[i]);
            }
            string iformat = this.xeMatter.GetAttribute("_iformat");
            int ift = 0;
            int.TryParse(iformat, out ift);
            // An index past the end falls back to style 0; a missing or non-numeric attribute also
            // parses as 0.
            if (ift >= this.cboStyle.Items.Count)
            {
                this.cboStyle.SelectedIndex = 0;
            }
            else
            {
                this.cboStyle.SelectedIndex = ift;
            }
            // In free-text style the whole source text is the editable text; otherwise only the
            // _txt prefix is shown.
            if (ift == 3)
            {
                this.txtExtra.Text = this.xeSource.InnerText;
            }
            else
            {
                this.txtExtra.Text = this.xeSource.GetAttribute("_txt");
            }
            iformat = this.xeMatter.GetAttribute("_idot");
            // A missing _idot parses as 0, which selects the '-' separator.
            int.TryParse(iformat, out ift);
            this.cboDot.SelectedIndex = ift;
            this.bLoad = false;
        }

        /// <summary>
        /// 内容转换
        /// </summary>
        /// <param name="stx"></param>
        private void ChageDt(string stx)
        {
            // Pieces shorter than two characters, such as the empty tail after a trailing '%', are
            // ignored. Only the first two characters count, so any separator text after them is
            // dropped.
            if (stx.Length < 2)
                return;
            string stitle = stx.Substring(0, 1);
            string sflag = stx.Substring(1, 1);
            // The token is rebuilt as '%' plus the two characters, the same form the check box
            // handlers write.
            string stg = "%" + stitle + sflag;
            // Matching is case-sensitive: "M" is month but "m" is minute, "D" is day but "d" the
            // day count, "W" the week and "w" the week count.
            switch (stitle)
            {
                case "Y"://Year
                    this.SetClockValue(0, stg);
                    this.chbYear.Checked = true;
                    this.grpYear.Enabled = true;
                    // Only flag A selects 4-digit; any other year flag checks the 2-digit button.
                    if (sflag == "A")//4位
                    {
                        this.rbtn4dig.Checked = true;
                    }
                    else
                        this.rbtn2dig.Checked = true;
                    break;
                case "M"://Month
                    this.SetClockValue(1, stg);
                    this.chbMonth.Checked = true;
                    this.grpMonth.Enabled = true;
                    if (sflag == "C")//文字月
                    {
                        this.rbtnmText.Checked = true;
                    }
                    else
                        this.rbtnmDigit.Checked = true;
                    break;
                case "D"://Day
                    this.chbDay.Checked = true;
                    this.SetClockValue(2, stg);
                    break;
                case "H":
                    // Flag E is the midday token, not an hour. For hours, flags C and D select
                    // 24-hour and any other flag selects 12-hour.
                    if (sflag == "E")
                    {
                        this.chbMidDay.Checked = true;
                        this.SetClockValue(11, stg);
                    }
                    else
                    {
                        this.SetClockValue(7, stg);
                        this.chbHour.Checked = true;
                        this.grpHour.Enabled = true;
                        if (sflag == "C" || sflag == "D")
                            this.rbtn24.Checked = true;
                        else
                            this.rbtn12.Checked = true;
                    }
                    break;
                case "m":
                    this.chbMin.Checked = true;
                    this.SetClockValue(8, stg);
                    break;
                case "S":
                    this.chbSec.Checked = true;
                    this.SetClockValue(9, stg);
                    break;
                case "d":
                    this.SetClockValue(10, stg);
                    break;
                case "W"://周
                    this.SetClockValue(6, stg);
                    this.chbWeek.Checked = true;
                    break;
                case "w"://第几周
                    this.SetClockValue(12, stg);
                    break;
            }
        }

        /// <summary>
        /// Shared handler for both combo boxes, told apart by Tag. Fields are always updated first;
        /// XML attributes are written and the caption rebuilt only when bLoad is clear. The rebuild
        /// at the end is skipped in free-text style because cboDot is hidden there.
        /// </summary>
        private void cboStyleDot_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cbo = sender as ComboBox;
            switch (cbo.Tag.ToString())
            {
                case "style":
                    // Cleared first, so only index 4 turns manual mode back on.
                    _bSelectHand = false;
                    switch (cbo.SelectedIndex)
                    {
                        case 0://年月日
                            this.istyle = 0;
                            this.bchange = true;
                            cboDot.Visible = true;
                            // SetVis(true) is needed only when leaving free-text style, the only
                            // state in which txtExtra is multi-line.
                            if (this.txtExtra.Multiline)
                                this.SetVis(true);
                            break;
                        case 1://月日年
                            this.istyle = 1;
                            bchange = true;
                            cboDot.Visible = true;
                            if (this.txtExtra.Multiline)
                                this.SetVis(true);
                            break;
                        case 2://日月年
                            this.istyle = 2;
                            cboDot.Visible = true;
                            bchange = true;
                            if (this.txtExtra.Multiline)
                                this.SetVis(true);
                            break;
                        case 3://自由文本
                            this.istyle = 3;
                            cboDot.Visible = false;
                            bchange = true;
                            // Switching to free text always re-lays out the control and clears the
                            // extra-text box.
                            this.SetVis(false);
                            break;
                        case 4://手工选择样式
                            _bSelectHand = true;
                            this.istyle = 4;
                            cboDot.Visible = true;
                            bchange = true;
                            if (this.txtExtra.Multiline)
                                this.SetVis(true);
                            break;
                    }
                    // While loading, stop before touching XML or rebuilding the caption.
                    if (bLoad)
                        return;
                    if (this.xeMatter != null)
                    {
                        // istyle is stored as _iformat, so manual mode is saved as 4, which
                        // SetMatterData maps back to combo index 4.
                        this.xeMatter.SetAttribute("_iformat", this.istyle.ToString());

                        if (cbo.SelectedIndex == 4)
                        {
                            this.xeMatter.SetAttribute("_hand", "1");
                        }
                        else
                            this.xeMatter.RemoveAttribute("_hand");
                            
                    }
                    break;
                case "dot":
                    switch (cbo.SelectedIndex)
                    {
                        case 0:
                            // Indices 0 to 4 map to '-', '/', '.', a space and an empty string.
                            // Any other index, including -1 during reloads, keeps the previous
                            // separator.
                            sdotshow = "-";
                            break;
                        case 1:
                            sdotshow = "/";
                            break;
                        case 2:
                            sdotshow = ".";
                            break;
                        case 3:
                            sdotshow = " ";
                            break;
                        case 4:
                            sdotshow = "";
                            break;
                    }
                    if (bLoad)
                        return;
                    if (this.xeMatter != null)
                    {
                        this.xeMatter.SetAttribute("_idot", cbo.SelectedIndex.ToString());
                    }
                    break;
            }
            // A visible cboDot means a clock style rather than free text. SetMul runs first
            // because both builders read bmul.
            if (cboDot.Visible)
            {
                this.SetMul();
                this.GetClockValueString(false, false);
            }
        }

        /// <summary>
        /// Switches between the clock layout (true) and the free-text layout (false). Outside
        /// loading, both directions empty the source children and drop _dt before refreshing, so a
        /// style switch never leaves the old caption behind.
        /// </summary>
        private void SetVis(bool bvis)
        {
            if (bvis)
            {

                this.txtExtra.Size = new System.Drawing.Size(186, 21);
                this.txtExtra.Location = new System.Drawing.Point(72, 41);
                this.txtExtra.BackColor = System.Drawing.Color.White;
                this.txtExtra.ForeColor = System.Drawing.Color.Black;
                this.grpClock.Size = new System.Drawing.Size(291, 178);
                this.Height = 180;
                // The parent's height follows this control's 180. The free-text branch uses 147
                // for the control and 148 for the parent.
                if (this.Parent != null && this.Parent.Height != 180)
                    this.Parent.Height = 180;
                if (!bLoad && this.xeMatter != null)
                {
                    this.xeMatter.RemoveAttribute("_dt");//删除日期字串
                    foreach (XmlElement xe in this.xeMatter.ChildNodes)
                    {
                        if (xe.Name == "source")
                        {
                            xe.InnerText = string.Empty;
                        }
                    }
                    DataCenter.RefreshXmml();//刷新投影
                }
            }
            else
            {
                this.txtExtra.Clear();
                this.txtExtra.Location = new System.Drawing.Point(10, 41);
                this.txtExtra.Size = new System.Drawing.Size(270, 50);
                this.txtExtra.BackColor = System.Drawing.Color.Black;
                this.txtExtra.ForeColor = System.Drawing.Color.White;
                this.grpClock.Size = new System.Drawing.Size(291, 140);
                this.Height = 147;
                if (this.Parent != null && this.Parent.Height != 148)
                    this.Parent.Height = 148;
                if (!bLoad)
                {
                    if (this.xeMatter != null)
                    {
                        this.xeMatter.RemoveAttribute("_dt");//删除日期字串
                        foreach (XmlElement xe in this.xeMatter.ChildNodes)
                        {
                            if (xe.Name == "source")
                            {
                                xe.InnerText = string.Empty;
                            }
                        }
                    }
                    DataCenter.RefreshXmml();//刷新投影
                    
                }
            }
            // txtExtra is cleared with bLoad forced on and then restored. txtExtra_TextChanged
            // therefore ignores this clear, and the source just emptied is not written again.
            bool bOld=bLoad;
            this.bLoad=true;
            this.txtExtra.Clear();
            this.bLoad=bOld;
            this.labText.Visible = bvis;
            this.grpMonth.Visible = this.grpHour.Visible = this.grpYear.Visible = bvis;
            // Multiline is set from bvis here. The style handler and txtExtra_TextChanged both
            // test it to tell free-text mode from clock mode.
            this.txtExtra.Multiline = this.lblTip.Visible = !bvis;
            this.chbYear.Visible = this.chbMonth.Visible = this.chbDay.Visible = bvis;
            this.chbHour.Visible = this.chbMin.Visible = this.chbSec.Visible = bvis;
            this.chbWeek.Visible = this.chbMidDay.Visible = bvis;

        }
        /// <summary>
        /// 设置选中checkbox
        /// </summary>
        /// <param name="bcheck"></param>
        private void SetCheckChb(bool bcheck)
        {
            // Sets every field check box to one state and resets the radio groups to 4-digit,
            // digit month and 24-hour. Outside loading, each change runs the check box or radio
            // handlers, which rewrite slots and the list and rebuild the caption.
            this.chbYear.Checked = this.chbMonth.Checked = this.chbDay.Checked = bcheck;
            this.chbHour.Checked = this.chbMin.Checked = this.chbSec.Checked = bcheck;
            this.chbWeek.Checked = this.chbMidDay.Checked=bcheck;
            this.rbtn4dig.Checked = true ;
            this.rbtnmDigit.Checked = true ;
            this.rbtn24.Checked = true ;
        }
        #region ComobBox
        /// <summary>
        /// Combo-based field picker keyed by Tag. It maps a selection index to a token, stores it
        /// in the slot and the ordered list, then rebuilds. Example: Tag "hour" at index 1 stores
        /// "%HC" in slot 7. An index outside the listed cases leaves the slot unchanged but still
        /// stores its current value in the list again.
        /// </summary>
        private void cboDt_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (bLoad)
                return;
            ComboBox cbo = sender as ComboBox;
            // bmul is refreshed before the rebuild reads it.
            this.SetMul();
            _KeyVal_ kv;
            kv._key = cbo.Tag.ToString();
            switch (cbo.Tag.ToString())
            {
                case "year":
                    switch (cbo.SelectedIndex)
                    {
                        case 0://2位
                            this.sclocklst[0] = "%YB";
                            break;
                        case 1://4位
                            this.sclocklst[0] = "%YA";
                            break;
                    }
                    kv._val = this.sclocklst[0];
                    SetShowList(kv, false);
                    break;
                case "month":
                    switch (cbo.SelectedIndex)
                    {
                        case 0:
                            this.sclocklst[1] = "%MA";
                            break;
                        case 1:
                            this.sclocklst[1] = "%MC";
                            break;
                    }
                    kv._val = this.sclocklst[1];
                    SetShowList(kv, false);
                    break;
                case "hour":
                    switch (cbo.SelectedIndex)
                    {
                        case 0://12
                            this.sclocklst[7] = "%HA";
                            break;
                        case 1://24
                            this.sclocklst[7] = "%HC";
                            break;
                    }
                    kv._val = this.sclocklst[7];
                    SetShowList(kv, false);
                    break;
                case "week":
                    switch (cbo.SelectedIndex)
                    {
                        case 0:
                            this.sclocklst[6] = "%WA";
                            break;
                        case 1:
                            this.sclocklst[6] = "%WB";
                            break;
                    }
                    kv._val = this.sclocklst[6];
                    SetShowList(kv, false);
                    break;
            }
            this.GetClockValueString(false, false);
        }
        /// <summary>
        /// 修改集合
        /// </summary>
        /// <param name="kv">对应值，空为不变更</param>
        /// <param name="del">为true时删除</param>
        private void SetShowList(_KeyVal_ kv,bool del)
        {
            // Updates _lstShow by key. An existing entry is replaced in place, keeping its
            // position and so its place in manual-mode output, or removed when del is true;
            // otherwise kv is appended at the end. Entries with an empty key, from SetClockValue's
            // unmapped slots, are ignored.
            if (kv._key == null || kv._key.Length<1)
                return;
            bool bexist = false;
            int c = this._lstShow.Count;
            _KeyVal_ _kv;
            for (int i = 0; i < c; i++)
            {
                _kv = this._lstShow[i];
                if (_kv._key == kv._key)
                {
                    if (del)
                    {
                        this._lstShow.Remove(_kv);
                    }else
                    this._lstShow[i] = kv;
                    bexist = true;
                    // Stopping at the first match matters because Remove shortens the list while
                    // the count c was taken beforehand.
                    break;
                }
            }
            if (!bexist)
            {
                this._lstShow.Add(kv);
            }
        }
        #endregion
        #region chbox
        /// <summary>
        /// Shared handler for every field check box, switched on Tag. Ticking writes the token for
        /// the current radio choice into the slot and adds or updates the list entry; unticking
        /// empties the slot and removes the entry. Manual-mode order therefore reflects the order
        /// of ticking. The caption is rebuilt afterwards.
        /// </summary>
        private void cbDt_CheckedChanged(object sender, EventArgs e)
        {
            if (bLoad)
                return;
            CheckBox cbo = sender as CheckBox;
            this.SetMul();
            _KeyVal_ kv;
            kv._key = cbo.Tag.ToString();
            switch (cbo.Tag.ToString())
            {
                case "year":
                    // The radio group is usable only while its field is ticked.
                    this.grpYear.Enabled = cbo.Checked;
                    if (cbo.Checked)
                    {
                        this.sclocklst[0] = (this.rbtn4dig.Checked) ? "%YA" : "%YB";
                    }
                    else
                        this.sclocklst[0] = "";
                    kv._val = this.sclocklst[0];
                    SetShowList(kv, !cbo.Checked);
                    break;
                case "month"://月份有中英文
                    this.grpMonth.Enabled = cbo.Checked;//中英文禁用
                    if (cbo.Checked)
                    {
                        this.sclocklst[1] = (this.rbtnmDigit.Checked) ? "%MA" : "%MC";
                    }
                    else
                        this.sclocklst[1] = "";
                    kv._val = this.sclocklst[1];
                    SetShowList(kv, !cbo.Checked);
                    break;
                case "day":
                    if (cbo.Checked)
                    {
                        sclocklst[2] = "%DA";
                    }
                    else
                        this.sclocklst[2] = "";
                    kv._val = this.sclocklst[2];
                    SetShowList(kv, !cbo.Checked);
                    break;
                // The daycount and weekcount cases change only the slot and never the ordered
                // list, so these fields appear only in the automatic caption.
                case "daycount"://共 几日
                    if (cbo.Checked)
                    {
                        sclocklst[10] = "%dA";
                    }
                    else
                        this.sclocklst[10] = "";
                    break;
                case "week":
                    if (cbo.Checked)
                    {
                        sclocklst[6] = "%WB";
                    }
                    else
                        this.sclocklst[6] = "";
                    kv._val = this.sclocklst[6];
                    SetShowList(kv, !cbo.Checked);
                    break;
                case "weekcount"://共第几周
                    if (cbo.Checked)
                    {
                        sclocklst[12] = "%wA";
                    }
                    else
                        this.sclocklst[12] = "";
                    break;
                case "midday":
                    if (cbo.Checked)//上下午
                    {
                        this.sclocklst[11] = "%HE";
                    }
                    else
                        this.sclocklst[11] = "";
                    kv._val = this.sclocklst[11];
                    SetShowList(kv, !cbo.Checked);
                    break;
                case "hour":// 24
                    this.grpHour.Enabled = cbo.Checked;
                    if (cbo.Checked)
                    {
                        this.sclocklst[7] = (this.rbtn24.Checked) ? "%HC" : "%HA";
                    }
                    else
                        sclocklst[7] = "";
                    kv._val = this.sclocklst[7];
                    SetShowList(kv, !cbo.Checked);
                    break;
                case "minute":
                    if (cbo.Checked)
                    {
                        this.sclocklst[8] = "%mB";
                    }
                    else
                        this.sclocklst[8] = "";
                    kv._val = this.sclocklst[8];
                    SetShowList(kv, !cbo.Checked);
                    break;
                case "second":
                    if (cbo.Checked)
                    {
                        this.sclocklst[9] = "%SB";
                    }
                    else
                        this.sclocklst[9] = "";
                    kv._val = this.sclocklst[9];
                    SetShowList(kv, !cbo.Checked);
                    break;
            }
            // With bcustom false, the caption is fully rebuilt.
            this.GetClockValueString(true, false);
        }
        /// <summary>
        /// 设置是否多行
        /// </summary>
        private void SetMul()//多行否
        {
            // Reads the options attribute of each format/text grandchild, skips its first two
            // characters and parses the rest as hex; bit 0 clear means multi-line. Example: a
            // remainder of "0001" gives 1, single line, and "0004" gives 4, multi-line. A short or
            // unparsable attribute yields 0, multi-line. With several text nodes the last one
            // wins; with none, bmul keeps its old value.
            if (this.xeMatter == null)
                return;
            foreach (XmlElement xe1 in this.xeMatter.ChildNodes)
            {
                if (xe1.Name != "format")
                    continue;
                foreach (XmlElement xe2 in xe1.ChildNodes)
                {
                    if (xe2.Name != "text")
                        continue;
                    string soption = xe2.GetAttribute("options");
                    uint iop = 0;
                    if (soption != null && soption.Length > 2)
                    {
                        uint.TryParse(soption.Substring(2), System.Globalization.NumberStyles.HexNumber, null, out iop);//单行
                    }
                    this.bmul = (iop & 1) == 0;//最后以为是多行否
                }
            }
        }
        /// <summary>
        /// Writes the extra text into the source as the user types, then schedules a delayed
        /// refresh. Free-text mode stores the box text as the whole source; clock mode keeps the
        /// clock tokens and swaps only the prefix remembered in _txt.
        /// </summary>
        private void txtExtra_TextChanged(object sender, EventArgs e)
        {
            if (bLoad)
                return;
            if (this.xeSource == null)
                return;
            if (this.txtExtra.Multiline)
            {
                // After a style change, the first user edit clears the source and _txt once before
                // the new text is written. Modified stays false for programmatic Text changes, so
                // only typing triggers this.
                if (txtExtra.Modified && this.bchange)
                {
                    this.bchange = false;
                    bLoad = true;
                    this.xeSource.InnerText = "";
                    bLoad = false;
                    this.xeSource.SetAttribute("_txt", "");
                }
                this.xeSource.InnerText = txtExtra.Text;
            }
            else//单行字幕附带时钟
            {
                string soldtxt = this.xeSource.GetAttribute("_txt");
                if (soldtxt != txtExtra.Text)
                {
                    // Example in multi-line mode: source "Hi %HC:%mB", _txt "Hi", box now "Hey".
                    // The old prefix is removed leaving " %HC:%mB", _txt becomes "Hey", and the
                    // trimmed rest is appended after "Hey\n".
                    if (!string.IsNullOrEmpty(soldtxt) && this.xeSource.InnerText.StartsWith(soldtxt, StringComparison.Ordinal))
                    {
                        // This strips the previous extra text from the front of the source text,
                        // but only while the stored "_txt" attribute is still the prefix of the
                        // inner text.
                        this.xeSource.InnerText = this.xeSource.InnerText.Substring(soldtxt.Length, xeSource.InnerText.Length - soldtxt.Length);
                    }
                    this.xeSource.SetAttribute("_txt", this.txtExtra.Text);
                    this.SetMul();
                    string s = this.txtExtra.Text;
                    if (this.bmul && !string.IsNullOrEmpty(s))
                        s += ((this.bmul) ? "\n" : " ");
                    this.xeSource.InnerText = s + this.xeSource.InnerText.Trim();
                }
            }
            // Every keystroke restarts the countdown, so the refresh waits until typing pauses.
            Do(null, null, null, 2);//延迟定时器
        }
        /// <summary>
        /// A radio switch raises CheckedChanged on both buttons. Only the newly checked one passes
        /// the guard, so the slot, list and caption are updated once per switch.
        /// </summary>
        private void rbtn24or12_CheckedChanged(object sender, EventArgs e)
        {
            if (bLoad)
                return;
            RadioButton rbt = sender as RadioButton;
            if (!rbt.Checked)
                return;
            this.sclocklst[7] = (this.rbtn24.Checked) ? "%HC" : "%HA";
            _KeyVal_ kv;
            kv._key = "hour";
            kv._val = this.sclocklst[7];
            SetShowList(kv, false);
            SetMul();
            this.GetClockValueString(false, false);
        }
        /// <summary>
        /// Same pattern as the hour radios, storing %YA for 4-digit and %YB for 2-digit in slot 0.
        /// </summary>
        private void rbtn4or2dig_CheckedChanged(object sender, EventArgs e)
        {
            if (bLoad)
                return;
            RadioButton rbt = sender as RadioButton;
            if (!rbt.Checked)
                return;
            this.sclocklst[0] = (this.rbtn4dig.Checked) ? "%YA" : "%YB";
            _KeyVal_ kv;
            kv._key = "year";
            kv._val = this.sclocklst[0];
            SetShowList(kv, false);
             SetMul();
            this.GetClockValueString(false, false);
        }
        /// <summary>
        /// Same pattern, storing %MC for a text month and %MA for a digit month in slot 1.
        /// </summary>
        private void rbtnmTextorDigit_CheckedChanged(object sender, EventArgs e)
        {
            if (bLoad)
                return;
            RadioButton rbt = sender as RadioButton;
            if (!rbt.Checked)
                return;
            this.sclocklst[1] = (this.rbtnmText.Checked) ? "%MC" : "%MA";
            _KeyVal_ kv;
            kv._key = "month";
            kv._val = this.sclocklst[1];
            SetShowList(kv, false);
            SetMul();
            this.GetClockValueString(false, false);
        }
        /// <summary>
        /// 延迟执行
        /// </summary>
        /// <param name="xe"></param>
        /// <param name="sval"></param>
        /// <param name="sname"></param>
        /// <param name="bmode">0=innertext,1=attribute,2=noting</param>
        public void Do(XmlElement xe, string sval, string sname, byte bmode)
        {
            // Starts or restarts the delayed refresh and may also write XML at once: mode 0 sets
            // inner text, mode 1 sets attribute sname, and mode 2 writes nothing. xe is used only
            // by modes 0 and 1. The timer is created on the first call; later calls only reset
            // bcount to 2, which postpones the firing tick.
            bcount = 2;
            if (timer == null)
            {
                timer = new Timer();
                // At 350 ms per tick, counting down from 2 takes three ticks, so the refresh comes
                // about a second after the last call.
                timer.Interval = 350;//350
                timer.Tick += new EventHandler(this.timer_Tick);
                timer.Enabled = true;
            }
            switch (bmode)
            {
                case 0://innertext
                    xe.InnerText = sval;
                    break;
                case 1://attribute
                    xe.SetAttribute(sname, sval);
                    break;
            }
        }
        /// <summary>
        /// Counts 2, 1, 0. On the tick that finds 0, the timer is stopped and disposed and
        /// GetClockValueString(true, true) runs; that call refreshes without rebuilding, or
        /// rebuilds through ShowList in manual mode. Setting timer to null lets the next Do create
        /// a fresh timer.
        /// </summary>
        void timer_Tick(object sender, EventArgs e)
        {
            if (bcount == 0)
            {
                timer.Enabled = false;
                GetClockValueString(true, true);
                timer.Dispose();
                timer = null;
            }
            bcount--;
        }
        #endregion
        #endregion
        #endregion
        #endregion
    }
}
