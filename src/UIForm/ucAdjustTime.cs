/*
 * Edits a signed time offset through three numeric boxes for hours, minutes and seconds; the
 * offset is stored as total seconds in the "timerate" child of a material XML element.
 * SetMatterData splits the stored seconds across the boxes. Each box edit recombines them, writes
 * the total back and calls DataCenter.RefreshXmml. The bLoad flag keeps values set during loading
 * from being written back, and nothing is read or written while no element is set.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using elvelia.FunctionClass;
using elvelia.CControl;

namespace elvelia.UIForm
{
    /// <summary>
    /// 设置时间调整界面
    /// </summary>
    public class ucAdjustTime : UserControl
    {
        private IContainer components;
        private Label lblTimeJust;
        private Label label1;
        private Label label2;
        private ccNumTxt nupdHour;
        private ccNumTxt nupdMinute;
        private ccNumTxt nupdSecond;
        private DataCenter dataMain;
        /// <summary>
        /// True only while SetMatterData fills the boxes; nupd_textModifyEvent returns early while
        /// it is set.
        /// </summary>
        private bool bLoad = false;

        #region 构造函数和初始化
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblTimeJust = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.nupdSecond = new elvelia.CControl.ccNumTxt();
            this.nupdMinute = new elvelia.CControl.ccNumTxt();
            this.nupdHour = new elvelia.CControl.ccNumTxt();
            this.SuspendLayout();
            // 
            // lblTimeJust
            // 
            this.lblTimeJust.AutoSize = true;
            this.lblTimeJust.Location = new System.Drawing.Point(16, 5);
            this.lblTimeJust.Name = "lblTimeJust";
            this.lblTimeJust.Size = new System.Drawing.Size(54, 14);
            this.lblTimeJust.TabIndex = 0;
            this.lblTimeJust.Text = "time rate";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(151, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(11, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = ":";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(195, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(11, 14);
            this.label2.TabIndex = 0;
            this.label2.Text = ":";
            // 
            // nupdSecond
            // 
            this.nupdSecond.bNegSign = true;
            this.nupdSecond.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nupdSecond.Font = new System.Drawing.Font("Tahoma", 9F);
            this.nupdSecond.iMax = 59;
            this.nupdSecond.iMin = -59;
            this.nupdSecond.Location = new System.Drawing.Point(209, 2);
            this.nupdSecond.MaximumSize = new System.Drawing.Size(150, 20);
            this.nupdSecond.MaxLength = 3;
            this.nupdSecond.MinimumSize = new System.Drawing.Size(25, 17);
            this.nupdSecond.Name = "nupdSecond";
            this.nupdSecond.ShortcutsEnabled = false;
            this.nupdSecond.Size = new System.Drawing.Size(30, 20);
            this.nupdSecond.TabIndex = 3;
            this.nupdSecond.Text = "0";
            this.nupdSecond.WordWrap = false;
            this.nupdSecond.textModifyEvent += new elvelia.CControl.ccNumTxt.TextModifyEvent(this.nupd_textModifyEvent);
            // 
            // nupdMinute
            // 
            this.nupdMinute.bNegSign = true;
            this.nupdMinute.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nupdMinute.Font = new System.Drawing.Font("Tahoma", 9F);
            this.nupdMinute.iMax = 59;
            this.nupdMinute.iMin = -59;
            this.nupdMinute.Location = new System.Drawing.Point(165, 2);
            this.nupdMinute.MaximumSize = new System.Drawing.Size(150, 20);
            this.nupdMinute.MaxLength = 3;
            this.nupdMinute.MinimumSize = new System.Drawing.Size(25, 17);
            this.nupdMinute.Name = "nupdMinute";
            this.nupdMinute.ShortcutsEnabled = false;
            this.nupdMinute.Size = new System.Drawing.Size(30, 20);
            this.nupdMinute.TabIndex = 2;
            this.nupdMinute.Text = "0";
            this.nupdMinute.WordWrap = false;
            this.nupdMinute.textModifyEvent += new elvelia.CControl.ccNumTxt.TextModifyEvent(this.nupd_textModifyEvent);
            // 
            // nupdHour
            // 
            this.nupdHour.bNegSign = true;
            this.nupdHour.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nupdHour.Font = new System.Drawing.Font("Tahoma", 9F);
            this.nupdHour.iMax = 24;
            this.nupdHour.iMin = -24;
            this.nupdHour.Location = new System.Drawing.Point(121, 2);
            this.nupdHour.MaximumSize = new System.Drawing.Size(150, 20);
            this.nupdHour.MaxLength = 3;
            this.nupdHour.MinimumSize = new System.Drawing.Size(25, 17);
            this.nupdHour.Name = "nupdHour";
            this.nupdHour.ShortcutsEnabled = false;
            this.nupdHour.Size = new System.Drawing.Size(30, 20);
            this.nupdHour.TabIndex = 1;
            this.nupdHour.Tag = "hour";
            this.nupdHour.Text = "0";
            this.nupdHour.WordWrap = false;
            this.nupdHour.textModifyEvent += new elvelia.CControl.ccNumTxt.TextModifyEvent(this.nupd_textModifyEvent);
            // 
            // ucAdjustTime
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(244)))), ((int)(((byte)(243)))));
            this.Controls.Add(this.nupdSecond);
            this.Controls.Add(this.nupdMinute);
            this.Controls.Add(this.nupdHour);
            this.Controls.Add(this.lblTimeJust);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.Name = "ucAdjustTime";
            this.Size = new System.Drawing.Size(303, 25);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public ucAdjustTime()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 数据存储
        /// </summary>
        public void SetData(DataCenter dc)
        {
            dataMain = dc;
            RefreshFace();
        }

        /// <summary>
        /// 刷新数据
        /// </summary>
        public void RefreshFace()
        {
            this.lblTimeJust.Text = DataCenter.GetValueByKey("timemodify", 3);
        }

        #endregion
        
        /// <summary>
        /// The element both methods work on; while it is null they return without touching the XML.
        /// </summary>
        private XmlElement xeMatter = null;
        /// <summary>
        /// 设置素材
        /// </summary>
        /// <param name="xematter">xml素材节点</param>
        public void SetMatterData(XmlElement xematter)
        {
            if (xeMatter != xematter)
            {
                xeMatter = xematter;
            }
            if (xeMatter == null)
                return;
            bLoad = true;
            nupdHour.Text = "0";
            nupdMinute.Text = "0";
            nupdSecond.Text = "0";
            XmlElement xeTemp = XmlOperate.SetProperty(xeMatter, "timerate");
            if (xeTemp != null)
            {
                string s = null;
                int i = 0;
                s = xeTemp.InnerText;
                // An empty or unparsable value leaves i at 0, so all three boxes show 0.
                if (s != null && s.Length > 0)
                    int.TryParse(s, out i);
                // Integer division truncates toward zero, and each box carries the sign of the
                // total; -3725 gives hours -1, then -2 minutes and -5 seconds.
                nupdHour.Text = (i / 3600).ToString();
                // Minutes and seconds take the sign of the total, so a negative offset under one
                // hour keeps its sign: -125 shows as 0:-2:-5.
                int iSign = i < 0 ? -1 : 1;
                if (i < 0)
                    i = -i;
                // Remainder after whole hours: 7384 leaves 184, which gives 3 minutes and then 4
                // seconds.
                i %= 3600;
                nupdMinute.Text = (iSign * (i / 60)).ToString();
                i %= 60;
                nupdSecond.Text = (iSign * i).ToString();
            }
            bLoad = false;
        }

        /// <summary>
        /// 时间改变
        /// </summary>
        /// <param name="sender"></param>
        private void nupd_textModifyEvent(object sender)
        {
            if (xeMatter == null||bLoad)
                return;
            XmlElement xeTemp = XmlOperate.SetProperty(xeMatter, "timerate");
            int irate;
            int ih=0, im=0, ii=0;
            // A box whose text fails to parse counts as 0.
            int.TryParse(nupdHour.Text, out ih);
            int.TryParse(nupdMinute.Text, out im);
            int.TryParse(nupdSecond.Text, out ii);
            // Boxes may carry different signs and are summed as given, so 1, -30, 0 stores 1800;
            // the box limits bound the total to plus or minus 89999.
            irate = ih * 3600 + im * 60 + ii;
            xeTemp.SetAttribute("type", "1");
            xeTemp.InnerText = string.Format("{0}", irate);
            DataCenter.RefreshXmml();
        }
    }
}
