/*
 * Edits the clock settings of one XML element: dial shape and back color, hour and minute
 * graduation shape, color and size, hand colors, and the extra text, date, week, date format,
 * separator and line spacing. SetData must run first, because it creates the FontSet dialog that
 * RefreshFace and the font buttons use. RefreshFace then fills the labels and combo lists from
 * DataCenter text. SetMatterData loads an element's attributes and "property" children into the
 * controls while bLoad is set, so the change events it triggers write nothing back. After that,
 * most handlers write the edited value into the element through XmlOperate or SetAttribute and
 * call DataCenter.RefreshXmml.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Xml;

using elvelia;
using elvelia.CControl;
using elvelia.FunctionClass;

namespace elvelia.UIForm
{
    public partial class ucClock : UserControl
    {
        /// <summary>
        /// Stored by SetData.
        /// </summary>
        DataCenter dataMain = null;//数据中心类

        /// <summary>
        /// The element being edited. While it is null, every guarded handler returns at once and no
        /// XML is touched.
        /// </summary>
        XmlElement xmlMatter = null;
        //********************************************************

        elvelia.SetupForm.FontSet ftset = null;

        /// <summary>
        /// Loads the font icon once from the images folder under DataCenter.sRunDll and assigns the
        /// same Image object to both font buttons.
        /// </summary>
        public ucClock()
        {
            InitializeComponent();
            //
            System.Drawing.Image myimage = elvelia.FunctionClass.ImgClass.GetImg(DataCenter.sRunDll + @"images\other\tfont.png");
            fbtnDateFont.BackgroundImage = myimage;
            fbtnWordFont.BackgroundImage = myimage;
        }

        //设置最基础的数据
        public void SetData(DataCenter dc)
        {
            this.dataMain = dc;
            // RefreshFace and both font handlers dereference ftset, so SetData has to be called
            // before either of them.
            ftset = new elvelia.SetupForm.FontSet();

            // Fills the labels and combo lists right away, so the control shows text as soon as it
            // has a DataCenter.
            RefreshFace();

        }
        /// <summary>
        /// Guard flag. While it is true, the change handlers ignore the events that come from code
        /// filling the controls, so loading or relabelling never writes back into the element.
        /// </summary>
        private bool bLoad=false;
        //--刷新界面语言
        public void RefreshFace()
        {
            // Every text lookup below passes 3 as the second argument to GetValueByKey or
            // GetValuesByKey, in the same way each time.
            ftset.RefreshFace();

            grpHandle.Text = DataCenter.GetValueByKey("pointer",3);
            grpPoint.Text = DataCenter.GetValueByKey("graduation",3);
            lblShape.Text = DataCenter.GetValueByKey("exterior",3);
            lblBKC.Text = DataCenter.GetValueByKey("backcolor",3);
            // The chained assignment gives the graduation label and the hand label the same text,
            // followed by a colon.
            lblHour.Text = lblHourBKC.Text = DataCenter.GetValueByKey("hour",3) + ":";
            lblMinute.Text = lblMinuteBKC.Text = DataCenter.GetValueByKey("minute",3) + ":";
            lblSecondBKC.Text = DataCenter.GetValueByKey("second",3) + ":";

            lblWord.Text = DataCenter.GetValueByKey("extracontent",3);
            chbDate.Text = DataCenter.GetValueByKey("date",3);
            chbWeek.Text = DataCenter.GetValueByKey("week",3);

            lblLSpace.Text = DataCenter.GetValueByKey("linespace",3);



            /* 单厢/双厢类型 */
            string astr = string.Empty;
            string[] gsValue;
            int oind;

            // The current flag is saved and restored rather than reset to false. If RefreshFace
            // runs while a load is already in progress, the load keeps its guard. Items.Clear and
            // setting SelectedIndex below both raise SelectedIndexChanged, which must not write to
            // the XML.
            bool oldLoad = bLoad;
            bLoad = true;
            // The previous selection is kept so the same position can be selected again after the
            // list is rebuilt in the new language.
            oind = cboClockShap.SelectedIndex;
            cboClockShap.Items.Clear();
            // The shape list is all non-blank "sidesame" entries followed by all non-blank
            // "sidediff" entries. The index saved as "dialstyle" points into this combined order.
            gsValue = DataCenter.GetValuesByKey("sidesame",3);
            if (gsValue != null)
            {
                foreach (string s in gsValue)
                {
                    astr = s.Trim();
                    if (astr.Length>0)
                    { 
                        cboClockShap.Items.Add(astr);
                    }
                }
            }
            gsValue = DataCenter.GetValuesByKey("sidediff",3);
            if (gsValue != null)
            {
                foreach (string s in gsValue)
                {
                    astr = s.Trim();
                    if (astr.Length > 0)
                    {
                        cboClockShap.Items.Add(astr);
                    }
                }
            }
            // Clamps the old index into the new list. For example, -1 (nothing selected) becomes
            // 0, and 5 with 3 items becomes 2. With an empty list, 0 is then clamped to -1, which
            // just clears the selection.
            if (oind < 0)
            {
                oind = 0;
            }
            if (oind >= cboClockShap.Items.Count)
            {
                oind = cboClockShap.Items.Count - 1;
            }
            cboClockShap.SelectedIndex = oind;

            // Hour and minute graduation shapes use only the "sidesame" entries, rebuilt and
            // clamped the same way as the dial shape.
            oind = cboHourShap.SelectedIndex;
            cboHourShap.Items.Clear();
            gsValue = DataCenter.GetValuesByKey("sidesame",3);
            if (gsValue != null)
            {
                foreach (string s in gsValue)
                {
                    astr = s.Trim();
                    if (astr.Length>0)
                    { 
                        cboHourShap.Items.Add(astr);
                    }
                }
            }
            if (oind < 0)
            {
                oind = 0;
            }
            if (oind >= cboHourShap.Items.Count)
            {
                oind = cboHourShap.Items.Count - 1;
            }
            cboHourShap.SelectedIndex = oind;

            oind = cboMinShap.SelectedIndex;
            cboMinShap.Items.Clear();
            gsValue = DataCenter.GetValuesByKey("sidesame",3);
            if (gsValue != null)
            {
                foreach (string s in gsValue)
                {
                    astr = s.Trim();
                    if (astr.Length>0)
                    {
                        cboMinShap.Items.Add(astr);
                    }
                }
            }
            if (oind < 0)
            {
                oind = 0;
            }
            if (oind >= cboMinShap.Items.Count)
            {
                oind = cboMinShap.Items.Count - 1;
            }
            cboMinShap.SelectedIndex = oind;


            //日期格式
            oind = cboMD.SelectedIndex;
            cboMD.Items.Clear();
            string amonth = DataCenter.GetValueByKey("month",3);
            string adays = DataCenter.GetValueByKey("days",3);
            try
            {
                cboMD.Items.Add(amonth + " " + adays);
                cboMD.Items.Add(adays + " " + amonth);
            }
            catch(Exception)
            {
            }

            if (oind < 0)
            {
                oind = 0;
            }
            if (oind >= cboMD.Items.Count)
            {
                oind = cboMD.Items.Count - 1;
            }
            cboMD.SelectedIndex = oind;
            //--------------------
            bLoad = oldLoad;
        }

        //表征对象变化在界面上的反映
        public void SetMatterData(XmlElement matter)
        {
            // Remembers the element even when it is null. A null element leaves every control
            // showing what it already had.
            if (xmlMatter != matter)
            {
                xmlMatter = matter;
            }
            if (xmlMatter == null)
            {
                return;
            }
            XmlElement oparent = null;
            // Word and date controls are disabled when the parent's "_designer" attribute is
            // "complex" and enabled otherwise. With no parent node, their enabled state is left
            // unchanged.
            if (xmlMatter.ParentNode != null)
            {
                oparent = (XmlElement)xmlMatter.ParentNode;
                if (oparent.GetAttribute("_designer")=="complex")
                {
                    lblWord.Enabled=false;
                    txtWord.Enabled=false;
                    fbtnWordFont.Enabled=false;

                    chbDate.Enabled=false;
                    chbWeek.Enabled=false;
                    fbtnDateFont.Enabled=false;
                }
                else
                {
                    lblWord.Enabled=true;
                    txtWord.Enabled=true;
                    fbtnWordFont.Enabled=true;

                    chbDate.Enabled=true;
                    chbWeek.Enabled=true;
                    fbtnDateFont.Enabled=true;
                }
            }
            string strValue;
            uint nValue;

            // Set before any control is changed. The defaults and loaded values below raise change
            // events, and this keeps those events from writing back into the element.
            bLoad = true;
            // Defaults first. Any property child found below then overwrites the matching default,
            // so a missing property shows its default.
            this.cboClockShap.SelectedIndex = 0;
            this.cboHourShap.SelectedIndex = 0;
            this.cboMinShap.SelectedIndex = 0;

            this.btnBackColor.BackColor = Color.Black;
            this.btnHourDotColor.BackColor = Color.White;
            this.dialhoursizenum.Text = "4";
            this.btnMinDotColor.BackColor = Color.White;
            this.btnHourHandColor.BackColor = Color.FromArgb(0X7F,0X00,0X00);
            this.btnMinHandColor.BackColor = Color.FromArgb(0XCC, 0X00, 0X00);
            this.btnSecHandColor.BackColor = Color.Red;

            // A missing attribute reads as an empty string, so the text box is empty and each box
            // is checked only for the exact value "1".
            txtWord.Text= xmlMatter.GetAttribute("_wrdtxt");
            chbDate.Checked= xmlMatter.GetAttribute("_dt")=="1";
            chbWeek.Checked= xmlMatter.GetAttribute("_week")=="1";

            // An empty "_space" attribute is shown as "0" instead of an empty box.
            strValue = xmlMatter.GetAttribute("_space");
            if (strValue.Length < 1)
            {
                nupdLSpace.Text = "0";
            }
            else
            {
                nupdLSpace.Text = strValue;
            }
            int ai = 0;
            // TryParse leaves 0 when the attribute is missing or not a number, so the first date
            // order is selected. The same variable is reused below, and TryParse resets it, so no
            // old value carries over.
            int.TryParse(xmlMatter.GetAttribute("_md"), out ai);
            if (cboMD.Items.Count > ai)
            {
                cboMD.SelectedIndex = ai;
            }
            else
            {
                cboMD.SelectedIndex = 0;
            }
            // Maps the index to the separator list "-", "/", " " and "text", which is fixed in the
            // designer. Indexes past the end fall back to 0.
            int.TryParse(xmlMatter.GetAttribute("_mdspace"), out ai);
            if (cboSpace.Items.Count > ai)
            {
                cboSpace.SelectedIndex = ai;
            }
            else
            {
                cboSpace.SelectedIndex = 0;
            }


            // Only children named "property" are read, and each is matched on its "name"
            // attribute. Unknown names are skipped.
            foreach (XmlElement xe in xmlMatter.ChildNodes)
            {
                switch(xe.Name)
                {
                    case "property":
                        strValue = null;
                        nValue = 0;

                        switch(xe.GetAttribute("name"))
                        {
                            case "dialstyle":
                                // The text is an index into the combined shape list. Empty text
                                // leaves 0.
                                strValue = xe.InnerText;
                                nValue = 0;
                                if (strValue != null && strValue.Length > 0)
                                {
                                    uint.TryParse(strValue, out nValue);
                                }
                                cboClockShap.SelectedIndex = (int)nValue;
                                break;
                            case "dialcolor":
                                strValue = xe.InnerText;
                                // Colors are stored as the decimal value of an unsigned ARGB. Text
                                // of two characters or fewer keeps 0xFFFFFF, which gives white.
                                // Text that fails to parse becomes 0, which gives black. OR-ing
                                // with 0xFF000000 forces full alpha, so "16711680" (0xFF0000)
                                // becomes 0xFFFF0000, opaque red.
                                nValue = 0XFFFFFF;
                                if (strValue != null && strValue.Length > 2)
                                {
                                    uint.TryParse(strValue, out nValue);
                                }
                                nValue |= 0XFF000000;
                                this.btnBackColor.BackColor =
                                Color.FromArgb((int)nValue);
                                break;
                            case "dialhourstyle":
                                strValue = xe.InnerText;
                                nValue = 0;
                                if (strValue != null && strValue.Length > 0)
                                {
                                    uint.TryParse(strValue, out nValue);
                                }
                                cboHourShap.SelectedIndex = (int)nValue;
                                break;
                            case "dialhourcolor":
                                strValue = xe.InnerText;
                                nValue = 0XFFFFFF;
                                if (strValue != null && strValue.Length > 2)
                                {
                                    uint.TryParse(strValue, out nValue);
                                }
                                nValue |= 0XFF000000;
                                this.btnHourDotColor.BackColor = Color.FromArgb((int)nValue);
                                break;
                            case "dialhoursize":
                                // The text is copied as is. The designer sets iMin 0 and iMax 16
                                // on this box.
                                this.dialhoursizenum.Text = xe.InnerText;
                                break;
                            case "dialminutestyle":
                                strValue = xe.InnerText;
                                nValue = 0;
                                if (strValue != null && strValue.Length > 0)
                                {
                                    uint.TryParse(strValue, out nValue);
                                }
                                // The minute style is passed through DataCenter.GetControlValue
                                // with the combo before it is selected, unlike the hour and dial
                                // styles, which use the index directly.
                                cboMinShap.SelectedIndex = DataCenter.GetControlValue(
                                cboMinShap, (int)nValue);
                                break;
                            case "dialminutecolor":
                                strValue = xe.InnerText;
                                nValue = 0XFFFFFF;
                                if (strValue != null && strValue.Length > 2)
                                {
                                    uint.TryParse(strValue, out nValue);
                                }
                                nValue |= 0XFF000000;
                                this.btnMinDotColor.BackColor = Color.FromArgb((int)nValue);
                                break;
                            case "dialminutesize":
                                this.dialminutesizenum.Text = xe.InnerText;
                                break;
                            case "hourhandcolor":
                                strValue = xe.InnerText;
                                nValue = 0XFFFFFF;
                                if (strValue != null && strValue.Length > 2)
                                {
                                    uint.TryParse(strValue, out nValue);
                                }
                                nValue |= 0XFF000000;
                                this.btnHourHandColor.BackColor = Color.FromArgb((int)nValue);
                                break;
                            case "minutehandcolor":
                                strValue = xe.InnerText;
                                nValue = 0XFFFFFF;
                                if (strValue != null && strValue.Length > 2)
                                {
                                    uint.TryParse(strValue, out nValue);
                                }
                                nValue |= 0XFF000000;
                                this.btnMinHandColor.BackColor = Color.FromArgb((int)nValue);
                                break;
                            case "secondhandcolor":
                                strValue = xe.InnerText;
                                nValue = 0XFFFFFF;
                                if (strValue != null && strValue.Length > 2)
                                {
                                    uint.TryParse(strValue, out nValue);
                                }
                                nValue |= 0XFF000000;
                                this.btnSecHandColor.BackColor = Color.FromArgb((int)nValue);
                                break;
                        }
                        break;
                }
            }
            // The guard is cleared only after the whole element has been loaded, so edits made by
            // the user from here on are written.
            bLoad = false;
        }
        //表盘--形--下拉--改变
        private void dialstylesel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same guard as every handler below: no element, or a load in progress, means nothing
            // is written.
            if (xmlMatter == null || bLoad)
            {
                return;
            }
            // With no selection the property child is removed. Otherwise it is created or updated
            // with type "2" and the index as decimal text, which SetMatterData reads back.
            if (cboClockShap.SelectedIndex < 0)
            {
                XmlOperate.RemoveProperty(xmlMatter, "dialstyle");
            }
            else
            {
                uint nind = (uint)cboClockShap.SelectedIndex;
                XmlElement xeDs = XmlOperate.SetProperty(xmlMatter, "dialstyle");
                xeDs.SetAttribute("type", "2");
                xeDs.InnerText = string.Format("{0}", nind);
            }
            // Called after every change so the rest of the program picks up the edited element.
            DataCenter.RefreshXmml();
        }
        //表底--颜色
        private void dialcolorsel_Click(object sender, EventArgs e)
        {
            if (xmlMatter == null || bLoad)
            {
                return;
            }
            // The dialog opens on the current button color. Cancel returns before the button or
            // the XML is changed.
            cdg.Color=btnBackColor.BackColor;

            if (cdg.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            btnBackColor.BackColor = cdg.Color;
            XmlElement xeDc = XmlOperate.SetProperty(xmlMatter, "dialcolor");
            // The ARGB value is cast to uint so it is stored as an unsigned decimal, the form the
            // loader parses with uint.TryParse. Opaque red 0xFFFF0000 is stored as "4294901760".
            uint pColor = (uint)cdg.Color.ToArgb();
            xeDc.SetAttribute("type", "2");
            xeDc.InnerText = string.Format("{0}", pColor);
            DataCenter.RefreshXmml();
        }
        //表盘--小时--刻度--形状--下拉--改变
        private void dialhourstylesel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (xmlMatter == null || bLoad)
            {
                return;
            }
            if (cboHourShap.SelectedIndex < 0)
            {
                XmlOperate.RemoveProperty(xmlMatter, "dialhourstyle");
            }
            else
            {
                uint nind = (uint)cboHourShap.SelectedIndex;
                XmlElement xeDs = XmlOperate.SetProperty(xmlMatter, "dialhourstyle");
                xeDs.SetAttribute("type", "2");
                xeDs.InnerText = string.Format("{0}", nind);
            }
            DataCenter.RefreshXmml();
        }
        //表盘--小时--刻度--颜色
        private void dialhourcolorsel_Click(object sender, EventArgs e)
        {
            if (xmlMatter == null || bLoad)
            {
                return;
            }
            // Same pick-and-store steps as the back color, for the hour graduation color.
            cdg.Color=btnHourDotColor.BackColor;

            if (cdg.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            btnHourDotColor.BackColor = cdg.Color;

            XmlElement xeDc = XmlOperate.SetProperty(xmlMatter, "dialhourcolor");
            uint pColor = (uint)cdg.Color.ToArgb();
            xeDc.SetAttribute("type", "2");
            xeDc.InnerText = string.Format("{0}", pColor);
            DataCenter.RefreshXmml();
        }
        //表盘--分钟--刻度--形状--下拉--改变
        private void dialminutestylesel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (xmlMatter == null || bLoad)
            {
                return;
            }
            if (cboMinShap.SelectedIndex < 0)
            {
                XmlOperate.RemoveProperty(xmlMatter, "dialminutestyle");
            }
            else
            {
                uint nind = (uint)cboMinShap.SelectedIndex;
                XmlElement xeDs = XmlOperate.SetProperty(xmlMatter, "dialminutestyle");
                xeDs.SetAttribute("type", "2");
                xeDs.InnerText = string.Format("{0}", nind);
            }
            DataCenter.RefreshXmml();
        }
        //表盘--分钟--刻度--颜色
        private void dialminutecolorsel_Click(object sender, EventArgs e)
        {
            if (xmlMatter == null || bLoad)
            {
                return;
            }
            // Same pick-and-store steps, for the minute graduation color.
            cdg.Color=btnMinDotColor.BackColor;

            if (cdg.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            btnMinDotColor.BackColor = cdg.Color;
            XmlElement xeDc = XmlOperate.SetProperty(xmlMatter, "dialminutecolor");
            uint nColor = (uint)cdg.Color.ToArgb();
            xeDc.SetAttribute("type", "2");
            xeDc.InnerText = string.Format("{0}", nColor);
            DataCenter.RefreshXmml();
        }
        //指针--时针--颜色
        private void hourhandcolorsel_Click(object sender, EventArgs e)
        {
            if (xmlMatter == null || bLoad)
            {
                return;
            }
            // Same pick-and-store steps, for the hour hand color.
            cdg.Color=btnHourHandColor.BackColor;

            if (cdg.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            btnHourHandColor.BackColor=cdg.Color;
            XmlElement xeDc = XmlOperate.SetProperty(xmlMatter, "hourhandcolor");
            uint nColor = (uint)cdg.Color.ToArgb();
            xeDc.SetAttribute("type", "2");
            xeDc.InnerText = string.Format("{0}", nColor);
            DataCenter.RefreshXmml();
        }
        //表盘--小时--刻度--尺寸--文本--改变
        private void dialhoursizenum_textModifyEvent(object sender)
        {
            if (this.xmlMatter == null || this.bLoad)
            {
                return;
            }
            // The size property is written with type "1". Text that does not parse, including an
            // empty box, is stored as "0".
            XmlElement xeDs = XmlOperate.SetProperty(this.xmlMatter, "dialhoursize");
            int num;

            int.TryParse(dialhoursizenum.Text, out num);
            xeDs.SetAttribute("type", "1");
            xeDs.InnerText = string.Format("{0}", num);
            DataCenter.RefreshXmml();
        }
        //表盘--分钟--刻度--尺寸--文本--改变
        private void dialminutesizenum_textModifyEvent(object sender)
        {
            if (xmlMatter == null || bLoad)
            {
                return;
            }
            // Same steps as the hour size, for "dialminutesize".
            XmlElement xeDs = XmlOperate.SetProperty(xmlMatter, "dialminutesize");
            int num;

            int.TryParse(dialminutesizenum.Text, out num);
            xeDs.SetAttribute("type", "1");
            xeDs.InnerText = string.Format("{0}", num);
            DataCenter.RefreshXmml();
        }

        //指针--分针--颜色
        private void minutehandcolorsel_Click(object sender, EventArgs e)
        {
            if (xmlMatter == null || bLoad)
            {
                return;
            }
            // Same pick-and-store steps, for the minute hand color.
            this.cdg.Color = this.btnMinHandColor.BackColor;
            if (this.cdg.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            this.btnMinHandColor.BackColor = cdg.Color;
            XmlElement xeDc = XmlOperate.SetProperty(xmlMatter, "minutehandcolor");
            uint nColor = (uint)cdg.Color.ToArgb();
            xeDc.SetAttribute("type", "2");
            xeDc.InnerText = string.Format("{0}", nColor);
            DataCenter.RefreshXmml();
        }
        //指针--秒针--颜色
        private void secondhandcolorsel_Click(object sender, EventArgs e)
        {
            if (xmlMatter == null || bLoad)
            {
                return;
            }
            // Same pick-and-store steps, for the second hand color.
            cdg.Color=btnSecHandColor.BackColor;

            if (cdg.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            btnSecHandColor.BackColor = cdg.Color;
            XmlElement xeDc = XmlOperate.SetProperty(xmlMatter, "secondhandcolor");
            uint nColor = (uint)cdg.Color.ToArgb();
            xeDc.SetAttribute("type", "2");
            xeDc.InnerText = string.Format("{0}", nColor);
            DataCenter.RefreshXmml();
        }



        //选框文本变化
        private void num_KeyUp(object sender, KeyEventArgs e)
        {
            // Calls DataCenter.XmmlUpdate on every key release, without checking xmlMatter or
            // bLoad.
            DataCenter.XmmlUpdate();
        }
        //设置表盘涉及到的秒针长度
        public void SetSecondSize(int ileng)
        {
            // Acts only when the element itself has "_designer" equal to "clock". This differs
            // from SetMatterData, which checks the parent's attribute.
            if (xmlMatter == null)
            {
                return;
            }
            if (xmlMatter.GetAttribute("_designer")!="clock")
            {
                return;
            }
            // Only existing "secondhandshape" property children are rewritten, and none is
            // created. No RefreshXmml call follows. For a length of 40 the text becomes
            // "40,0,0,0,0,0,0,0" with type "5".
            foreach (XmlElement xe in xmlMatter.ChildNodes)
            {
                if (xe.Name != "property")
                {
                    continue;
                }
                if (xe.GetAttribute("name") != "secondhandshape")
                {
                    continue;
                }
                xe.SetAttribute("type", "5");
                xe.InnerText = ileng + ",0,0,0,0,0,0,0";
            }
        }
        //常规标签内容
        private void txtWord_TextChanged(object sender, EventArgs e)
        {
            if (bLoad || xmlMatter == null)
            {
                return;
            }
            // Written on every text change, so each keystroke updates the element and triggers a
            // refresh.
            xmlMatter.SetAttribute("_wrdtxt", txtWord.Text);
            DataCenter.RefreshXmml();
        }
        //日期
        private void chbDate_CheckedChanged(object sender, EventArgs e)
        {
            if (bLoad || xmlMatter == null)
            {
                return;
            }
            // Stores "1" or "0", the same values SetMatterData tests.
            xmlMatter.SetAttribute("_dt", chbDate.Checked?"1":"0");
            DataCenter.RefreshXmml();
        }
        //星期
        private void chbWeek_CheckedChanged(object sender, EventArgs e)
        {
            if (bLoad || xmlMatter == null)
            {
                return;
            }
            // Stores "1" or "0" for the week flag, read back the same way as the date flag.
            xmlMatter.SetAttribute("_week", chbWeek.Checked?"1":"0");
            DataCenter.RefreshXmml();
        }
        //日期--字体
        private void fbtnDateFont_Click(object sender, EventArgs e)
        {
            if (xmlMatter == null || bLoad)
            {
                return;
            }
            // Mode 0 opens the font dialog for the date text. On OK, its four string results are
            // copied into the "_dt" attributes, and Cancel writes nothing.
            this.ftset.SetMatterData(xmlMatter, 0);
            if (this.ftset.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            xmlMatter.SetAttribute("_dtfont", this.ftset._sFont);
            xmlMatter.SetAttribute("_dtsize", this.ftset._sSize);
            xmlMatter.SetAttribute("_dtcol", this.ftset._sColor);
            xmlMatter.SetAttribute("_dtindex", this.ftset._sIndex);
            DataCenter.RefreshXmml();
        }
        //常规标签内容--字体
        private void fbtnWordFont_Click(object sender, EventArgs e)
        {
            if (xmlMatter == null || bLoad)
            {
                return;
            }
            // Mode 1 is the extra-content text. The index attribute is named "_wrindex", and this
            // is the name the loading side must use.
            this.ftset.SetMatterData(xmlMatter, 1);
            if (this.ftset.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            xmlMatter.SetAttribute("_wrdfont", this.ftset._sFont);
            xmlMatter.SetAttribute("_wrdsize", this.ftset._sSize);
            xmlMatter.SetAttribute("_wrdcol", this.ftset._sColor);
            xmlMatter.SetAttribute("_wrindex", this.ftset._sIndex);
            DataCenter.RefreshXmml();
        }
        //日期格式
        private void cboMD_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (bLoad || xmlMatter == null)
            {
                return;
            }
            // Stored as a decimal string that SetMatterData parses and range-checks against the
            // list.
            xmlMatter.SetAttribute("_md", cboMD.SelectedIndex.ToString());
            DataCenter.RefreshXmml();
        }
        //日期分割方式
        private void cboSpace_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (bLoad || xmlMatter == null)
            {
                return;
            }
            // The index refers to the fixed separator list, so reordering those designer items
            // changes what saved elements mean.
            xmlMatter.SetAttribute("_mdspace", cboSpace.SelectedIndex.ToString());
            DataCenter.RefreshXmml();
        }
        //行间距
        private void nupdLSpace_TextChanged(object sender, EventArgs e)
        {
            if (bLoad || xmlMatter == null)
            {
                return;
            }
            // The raw text is stored, so an empty box is saved as an empty attribute, which
            // SetMatterData shows as "0". The designer limits the box to three characters between
            // -100 and 255.
            xmlMatter.SetAttribute("_space", this.nupdLSpace.Text);
            DataCenter.RefreshXmml();
        }
    }
}
