/*
 * Edits how long one selected program item plays, either as a play count or in seconds, by reading
 * and writing attributes on its XML element. SetMatterData loads the element into the radio
 * buttons and number box while bLoad is set, so the change handlers ignore those programmatic
 * updates. After loading, a radio change rewrites the unit bit in a hex options string, and a
 * number edit rewrites the length attributes. Both then call DataCenter.RefreshXmml. The element's
 * _designer tag decides where values live: document and table kinds keep them on the element
 * itself, others on its source child. In seconds mode lengths are stored in milliseconds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using elvelia.FunctionClass;

namespace elvelia.UIForm
{
    public class ucCount : UserControl
    {
        #region variable
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblCount;
        private System.Windows.Forms.RadioButton rbtnCount;
        private System.Windows.Forms.RadioButton rbtnSecond;
        private elvelia.CControl.ccNumTxt cnTxtCount;
        private DataCenter dataMain;
        /// <summary>
        /// The element being edited; SetMatterData replaces it, and both handlers do nothing while
        /// it is null.
        /// </summary>
        private XmlElement xeMatter;
        /// <summary>
        /// The child found by name "source" at index 0 when loading; the radio handler does nothing
        /// while it is null, and its options attribute is the default place for the unit flag.
        /// </summary>
        private XmlElement xeSource;
        /// <summary>
        /// True while SetMatterData is pushing stored values into the controls, so the
        /// CheckedChanged and text-modify handlers skip writing them back to the XML.
        /// </summary>
        private bool bLoad;
        /// <summary>
        /// The current element's _designer attribute, which selects where options and lengths are
        /// read and written.
        /// </summary>
        private string sTag;
        #endregion variable
        #region construct
        public ucCount()
        {
            InitializeComponent();
        }
        #endregion construct
        #region public
        /// <summary>
        /// Stores the data center reference and applies the localized captions.
        /// </summary>
        public void SetData(DataCenter dc)
        {
            dataMain = dc;

            RefreshFace();
        }
        public void RefreshFace()
        {
            // Each caption is looked up by key, so calling this again relabels the controls.
            this.lblCount.Text=DataCenter.GetValueByKey("playcout",3);
            this.rbtnCount.Text = DataCenter.GetValueByKey("numtime",3);
            this.rbtnSecond.Text = DataCenter.GetValueByKey("second",3);
        }
        public void SetMatterUI(XmlElement xematter)
        {
            // Only visibility changes here; the control values are left as they were.
            Boolean bVisible = xematter != null;
            this.Visible = bVisible;
        }
        public void SetMatterData(XmlElement xematter)
        {
            if (xeMatter != xematter) //当前数据发生变化时
            {
                xeMatter = xematter;//存储数据
            }

            // A null element leaves the controls showing their previous values, and bLoad is never
            // set.
            if (xeMatter == null) return;

            bLoad = true;

            // Both buttons are cleared so that the one checked below reflects only this element's
            // options.
            rbtnCount.Checked = false;
            rbtnSecond.Checked = false;
            cnTxtCount.Text = "0";//保证数值事件能够触发


            sTag = xematter.GetAttribute("_designer");
            // Time-only kinds disable the count button; every other kind can use either unit.
            switch (sTag)//这几个节目不能选择播放次数，只能选择秒数 sensor clock dclock avcap web timer
            {                       //包括weather
                case "sensor":
                case "clock":
                case "dclock":
                case "avcap":
                case "web":
                case "timer"://目前用当作定时器
                case "weather":
                    rbtnCount.Enabled = false;
                    break;
                default:
                    rbtnCount.Enabled = true;
                    break;
            }


            xeSource = XmlOperate.GetXmlByName(xematter, "source", 0);
            // Without a source child the unit and length cannot be read, so loading stops with
            // both buttons cleared and the box at 0, and bLoad is reset before returning.
            if (xeSource == null)
            {
                bLoad = false;
                return;
            }

            int iData = 0;
            uint iOps = 0;
            string sNode = xeSource.GetAttribute("options");
            // Document and table kinds take their flags from the element's own _ops attribute when
            // it exists, in place of the source's options.
            if ((sTag == "msword" || sTag == "msexcel" || sTag == "mspowerpoint" || sTag == "table") && xeMatter.HasAttribute("_ops")) sNode = xeMatter.GetAttribute("_ops");
            // The value is hex after a two-character prefix: "0x00000011" parses from "00000011"
            // to 0x11. A string of two characters or fewer, or one that fails to parse, leaves
            // iOps at 0, which means count mode.
            if (sNode != null && sNode.Length > 2) uint.TryParse(sNode.Substring(2), System.Globalization.NumberStyles.HexNumber, null, out iOps);            //0x23156

            // Bit 0 picks the unit: 0x11 has it set and gives seconds, while 0x10 does not and
            // gives count.
            Boolean bSecond = (iOps & 0x01) == 0x01;//秒数控制
            if (bSecond)
            {
                rbtnSecond.Checked = true;
            }
            else
            {
                rbtnCount.Checked = true;
            }



            // For these kinds the length is read from the source's parent element rather than from
            // the source itself.
            switch (sTag)//文档和表格节目的播放长度保存在父节目中
            {
                case "msword":
                case "msexcel":
                case "mspowerpoint":
                case "table":
                    sNode = (xeSource.ParentNode as XmlElement).GetAttribute("length");
                    break;
                default:
                    sNode = xeSource.GetAttribute("length");
                    break;
            }

            // A missing or empty length shows as 1; a non-numeric one leaves iData at 0 because
            // TryParse fails.
            if (sNode == null || sNode.Length < 1) iData = 1;
            else int.TryParse(sNode, out iData);

            // In seconds mode stored lengths are milliseconds: 1500 becomes (1500 + 999) / 1000 =
            // 2, and 2000 stays 2.
            if (rbtnSecond.Checked)
            {
                //将毫秒向上取整为秒
                iData += 999;
                iData /= 1000;
            }

            // Any modify event this raises is ignored by the handler, since bLoad is still true.
            cnTxtCount.Text = iData.ToString();

            bLoad = false;


        }
        #endregion public
        #region button


        /// <summary>
        /// Both radio buttons share this handler, and the button being unchecked returns early, so
        /// only the newly checked one writes. It rewrites bit 0 of the options value, converts the
        /// box's number to a stored length and then refreshes.
        /// </summary>
        private void rbtnPlay_CheckedChanged(object sender, EventArgs e)//播放方式发生改变
        {
            if (xeSource == null || bLoad) return;

            RadioButton rbtn = sender as RadioButton;
            if (!rbtn.Checked) return;

            // Starting from the existing options keeps every bit other than the unit flag.
            string sOps = xeSource.GetAttribute("options");


            switch (sTag)
            {
                case "rtext":
                case "msword":
                case "msexcel":
                case "mspowerpoint":
                    // For these kinds the existing flags are taken from the element's _ops
                    // attribute instead.
                    sOps = xeMatter.GetAttribute("_ops");//图片处理 将播放方式设置到父节目中
                    break;
            }




            UInt32 iOps = 0;
            // Parsed the same way as on load; a short or unparsable string gives 0.
            if (sOps != null && sOps.Length > 2) UInt32.TryParse(sOps.Substring(2), System.Globalization.NumberStyles.HexNumber, null, out iOps);

            // Only bit 0 is cleared before the chosen unit is set: 0x00010011 becomes 0x00010010.
            iOps &= 0xFFFFFFFE;//清除长度单位类型

            int iLeng = 0;
            // Text that does not parse gives a length of 0.
            int.TryParse(cnTxtCount.Text, out iLeng);

            // Switches on the button's Tag, which InitializeComponent sets to "count" or "second".
            switch (rbtn.Tag.ToString())
            {
                case "count":
                    iOps |= 0;//设置为次数
                    string xmltag = sTag;


                    switch (xmltag)//图文混排和图片处理 将播放方式设置到父节目中
                    {
                        case "rtext"://图文混排 将播放方式设置到父节目中
                            // X8 pads to eight hex digits, so 0x10 is written as "0x00000010".
                            // rtext keeps the flags without bit 16 on itself and writes them with
                            // bit 16 onto each source child, along with the length.
                            xeMatter.SetAttribute("_ops", String.Format("0x{0}", iOps.ToString("X8")));
                            xeMatter.SetAttribute("_leng", iLeng.ToString());//增加自定义属性，给播放时长上传时使用，不影响实际内容
                            iOps |= 0x00010000;//图片要用到这为数为了区分是次数还是秒数  2011.11.28

                            foreach (XmlElement x in xeMatter.ChildNodes)
                            {
                                if (x.Name == "source")
                                {
                                    x.SetAttribute("options", String.Format("0x{0}", iOps.ToString("X8")));
                                    x.SetAttribute("length", iLeng.ToString());////增加自定义属性，给播放时长上传时使用，不影响实际内容
                                }
                            }
                            break;

                        case "msword":
                        case "msexcel":
                        case "mspowerpoint":
                        case "table":
                            // These kinds store flags and length on the element itself and write
                            // nothing to its children.
                            xeMatter.SetAttribute("_ops", String.Format("0x{0}", iOps.ToString("X8")));
                            xeMatter.SetAttribute("_leng", iLeng.ToString());//增加自定义属性，给播放时长上传时使用，不影响实际内容
                            xeMatter.SetAttribute("length", iLeng.ToString());//增加自定义属性，给播放时长上传时使用，不影响实际内容
                            iOps |= 0x00010000;//图片要用到这为数为了区分是次数还是秒数  2011.11.28
                            break;

                        default:
                            // Only the options and length of source children change; a count is
                            // stored as entered.
                            foreach (XmlElement x in xeMatter.ChildNodes)//由于已知普通节目全是一个子节点 所以直接这样写了
                            {
                                if (x.Name == "source")
                                {
                                    x.SetAttribute("options", String.Format("0x{0}", iOps.ToString("X8")));
                                    x.SetAttribute("length", iLeng.ToString());
                                }
                            }
                            break;
                    }

                    break;

                case "second":
                    // Seconds are stored as milliseconds, so a box value of 5 is written as 5000.
                    iOps |= 0x01;//设置为秒
                    switch (sTag)//图文混排和图片处理 将播放方式设置到父节目中
                    {
                        case "rtext"://图文混排 将播放方式设置到父节目中
                            xeMatter.SetAttribute("_ops", String.Format("0x{0}", iOps.ToString("X8")));
                            xeMatter.SetAttribute("_leng", (iLeng * 1000).ToString());
                            iOps |= 0x00010000;//图片要用到这为数为了区分是次数还是秒数  2011.11.28


                            foreach (XmlElement x in xeMatter.ChildNodes)
                            {
                                if (x.Name == "source")
                                {
                                    x.SetAttribute("options", String.Format("0x{0}", iOps.ToString("X8")));
                                    x.SetAttribute("length", (iLeng * 1000).ToString());
                                }
                            }
                            break;

                        case "msword":
                        case "msexcel":
                        case "mspowerpoint":
                        case "table":
                            xeMatter.SetAttribute("_ops", String.Format("0x{0}", iOps.ToString("X8")));
                            xeMatter.SetAttribute("_leng", (iLeng * 1000).ToString());
                            xeMatter.SetAttribute("length", (iLeng * 1000).ToString());
                            iOps |= 0x00010000;//图片要用到这为数为了区分是次数还是秒数  2011.11.28
                            break;

                        default:
                            foreach (XmlElement x in xeMatter.ChildNodes)//由于已知普通节目全是一个子节点 所以直接这样写了
                            {
                                if (x.Name == "source")
                                {
                                    x.SetAttribute("options", String.Format("0x{0}", iOps.ToString("X8")));
                                    x.SetAttribute("length", (iLeng * 1000).ToString());
                                }
                            }
                            break;
                    }


                    break;
                default:
                    break;
            }


            // Runs after every branch, including the default Tag case, which writes nothing.
            DataCenter.RefreshXmml();

        }
        #endregion button

        /// <summary>
        /// Writes the box's value back as the length whenever it changes; this is skipped while
        /// loading or when no element is set.
        /// </summary>
        private void cnTxtCount_textModifyEvent(object sender)//播放次数或播放秒数发送修改
        {
            if (xeMatter == null || bLoad) return;

            if (rbtnCount.Checked)//按次数播放
            {
                // In count mode, a selection list from the tree is updated item by item, each item
                // by its own _designer, with the raw count text.
                List<XmlElement> xes = DataCenter.uiTree.GetSelectNodes();

                if (xes != null)//选中多项，批量修改
                {
                    string sCode;
                    foreach (XmlElement xe in xes)
                    {
                        sCode = xe.GetAttribute("_designer");
                        switch (sCode)
                        {
                            case "rtext":
                                xe.SetAttribute("_leng", cnTxtCount.Text);
                                foreach (XmlElement x in xe.ChildNodes)
                                {
                                    if (x.Name == "source")
                                    {
                                        x.SetAttribute("length", cnTxtCount.Text);
                                    }
                                }
                                break;
                            case "msword":
                            case "msexcel":
                            case "mspowerpoint":
                            case "table":

                                xe.SetAttribute("_leng", cnTxtCount.Text);
                                xe.SetAttribute("length", cnTxtCount.Text);

                                break;

                            default:
                                foreach (XmlElement x in xe.ChildNodes)
                                {
                                    if (x.Name == "source")
                                    {
                                        x.SetAttribute("length", cnTxtCount.Text);
                                    }
                                }
                                break;

                        }

                    }
                }
                else
                {
                    // With no selection list, only the current element is updated.
                    switch (sTag)//目前还只有图文和图片节目需要2次设置次数
                    {
                        case "rtext":
                            xeMatter.SetAttribute("_leng", cnTxtCount.Text);
                            foreach (XmlElement x in xeMatter.ChildNodes)
                            {
                                if (x.Name == "source")
                                {
                                    x.SetAttribute("length", cnTxtCount.Text);
                                }
                            }
                            break;

                        case "msword":
                        case "msexcel":
                        case "mspowerpoint":
                        case "table":
                            xeMatter.SetAttribute("_leng", cnTxtCount.Text);
                            xeMatter.SetAttribute("length", cnTxtCount.Text);
                            DataCenter.uiEditPlay.xematter.SetAttribute("length", cnTxtCount.Text);

                            break;

                        default:
                            foreach (XmlElement x in xeMatter.ChildNodes)
                            {
                                if (x.Name == "source")
                                {
                                    x.SetAttribute("length", cnTxtCount.Text);
                                }
                            }
                            break;
                    }
                }
            }
            else
            {
                // Seconds mode updates only the current element and converts to milliseconds: 7 is
                // written as 7000, and text that fails to parse writes 0.
                int iData = 0;
                int.TryParse(cnTxtCount.Text, out iData);

                switch (sTag)//目前还只有图文和图片节目需要2次设置次数
                {
                    case "rtext":
                        xeMatter.SetAttribute("_leng", (iData * 1000).ToString());
                        foreach (XmlElement x in xeMatter.ChildNodes)
                        {
                            if (x.Name == "source")
                            {
                                x.SetAttribute("length", (iData * 1000).ToString());
                            }
                        }
                        break;

                    case "msword":
                    case "msexcel":
                    case "mspowerpoint":
                    case "table":
                        xeMatter.SetAttribute("_leng", (iData * 1000).ToString());
                        xeMatter.SetAttribute("length", (iData * 1000).ToString());
                        break;

                    default:
                        foreach (XmlElement x in xeMatter.ChildNodes)
                        {
                            if (x.Name == "source")
                            {
                                x.SetAttribute("length", (iData * 1000).ToString());
                            }
                        }
                        break;
                }
            }


            DataCenter.RefreshXmml();
        }

        /// <summary>
        /// Releases the designer container when disposing, then the base control.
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
        /// The number box is configured with iMin 1, iMax 99999 and at most five characters. Both
        /// radio buttons are wired to rbtnPlay_CheckedChanged and told apart by their Tag.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblCount = new System.Windows.Forms.Label();
            this.rbtnCount = new System.Windows.Forms.RadioButton();
            this.rbtnSecond = new System.Windows.Forms.RadioButton();
            this.cnTxtCount = new elvelia.CControl.ccNumTxt();
            this.SuspendLayout();
            // 
            // lblCount
            // 
            this.lblCount.AutoSize = true;
            this.lblCount.BackColor = System.Drawing.Color.Transparent;
            this.lblCount.Location = new System.Drawing.Point(7, 8);
            this.lblCount.Name = "lblCount";
            this.lblCount.Size = new System.Drawing.Size(29, 14);
            this.lblCount.TabIndex = 0;
            this.lblCount.Text = "play";
            this.lblCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rbtnCount
            // 
            this.rbtnCount.AutoSize = true;
            this.rbtnCount.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.rbtnCount.Location = new System.Drawing.Point(151, 6);
            this.rbtnCount.Name = "rbtnCount";
            this.rbtnCount.Size = new System.Drawing.Size(55, 18);
            this.rbtnCount.TabIndex = 2;
            this.rbtnCount.Tag = "count";
            this.rbtnCount.Text = "count";
            this.rbtnCount.UseVisualStyleBackColor = true;
            this.rbtnCount.CheckedChanged += new System.EventHandler(this.rbtnPlay_CheckedChanged);
            // 
            // rbtnSecond
            // 
            this.rbtnSecond.AutoSize = true;
            this.rbtnSecond.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.rbtnSecond.Location = new System.Drawing.Point(213, 6);
            this.rbtnSecond.Name = "rbtnSecond";
            this.rbtnSecond.Size = new System.Drawing.Size(62, 18);
            this.rbtnSecond.TabIndex = 3;
            this.rbtnSecond.Tag = "second";
            this.rbtnSecond.Text = "second";
            this.rbtnSecond.UseVisualStyleBackColor = true;
            this.rbtnSecond.CheckedChanged += new System.EventHandler(this.rbtnPlay_CheckedChanged);
            // 
            // cnTxtCount
            // 
            this.cnTxtCount.bNegSign = false;
            this.cnTxtCount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cnTxtCount.Font = new System.Drawing.Font("Tahoma", 8F);
            this.cnTxtCount.iMax = 99999;
            this.cnTxtCount.iMin = 1;
            this.cnTxtCount.Location = new System.Drawing.Point(100, 5);
            this.cnTxtCount.MaximumSize = new System.Drawing.Size(150, 20);
            this.cnTxtCount.MaxLength = 5;
            this.cnTxtCount.MinimumSize = new System.Drawing.Size(25, 17);
            this.cnTxtCount.Name = "cnTxtCount";
            this.cnTxtCount.ShortcutsEnabled = false;
            this.cnTxtCount.Size = new System.Drawing.Size(45, 20);
            this.cnTxtCount.TabIndex = 1;
            this.cnTxtCount.Text = "1";
            this.cnTxtCount.WordWrap = false;
            this.cnTxtCount.textModifyEvent += new elvelia.CControl.ccNumTxt.TextModifyEvent(this.cnTxtCount_textModifyEvent);
            // 
            // ucCount
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(244)))), ((int)(((byte)(243)))));
            this.Controls.Add(this.rbtnSecond);
            this.Controls.Add(this.cnTxtCount);
            this.Controls.Add(this.lblCount);
            this.Controls.Add(this.rbtnCount);
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.Name = "ucCount";
            this.Size = new System.Drawing.Size(305, 28);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
