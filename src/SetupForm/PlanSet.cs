/*
 * Edits a single timed job held in a schedule XML element through a form. The constructor fills
 * every label from localized DataCenter strings and builds the instruction list, then LoadSchedule
 * copies the given element's attributes into the controls; a null element leaves the defaults for
 * a new job. Choosing an instruction changes which controls are visible. The brightness slider and
 * number box keep each other in step through the bscr flag, and the six output boxes and the
 * all-outputs box do the same through bLoad. On OK, bok_Click validates the input and writes the
 * controls back into the element, creating one and appending it under xeTimes when none was given;
 * for the power-management instruction it also writes a configuration file and stores that file's
 * path in the element.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.IO;

namespace elvelia.SetupForm
{
    public partial class PlanSet : Form
    {
        #region 变量定义
        /// <summary>
        /// Element being edited; null means a new job, and bok_Click then creates an element and
        /// appends it to xeTimes.
        /// </summary>
        private XmlElement xmlSchedule;
        /// <summary>
        /// Parent container from DataCenter.GetXmlTiming; new schedule elements are created in its
        /// owner document and appended to it.
        /// </summary>
        public XmlElement xeTimes;
        /// <summary>
        /// When the caller sets this before the form is shown, the Shown handler puts it in
        /// txtFile, replacing whatever LoadSchedule put there.
        /// </summary>
        public string savePath;
        public string sweek;
        public string screen;
        public string son;
        public string sallpoweroff;
        public string _sExistFile;
        /// <summary>
        /// True while the slider handler updates instructnum, so instructnum_ValueChanged does not
        /// write a value back into the slider.
        /// </summary>
        private bool bscr = false;
        /// <summary>
        /// True while chbP_CheckedChanged adjusts chbAllPower, so chbAllPower_CheckedChanged does
        /// not then reset all six output boxes.
        /// </summary>
        private bool bLoad = false;
        #endregion

        #region 方法
        /// <summary>
        /// Labels and the instruction list are filled first, so LoadSchedule at the end can select
        /// indexes and tick boxes on controls that are already populated.
        /// </summary>
        public PlanSet(XmlElement schedule)
        {
            InitializeComponent();
            Text = DataCenter.GetValueByKey("schedule", 3);
            lblDoDt.Text = DataCenter.GetValueByKey("excutetime", 3);
            btnSelect.Text = DataCenter.GetValueByKey("selectfile", 3);
            screen = DataCenter.GetValueByKey("screen", 3);
            sweek = DataCenter.GetValueByKey("week", 3);
            instructlbl.Text = DataCenter.GetValueByKey("instruct", 3);
            bok.Text = DataCenter.GetValueByKey("ok", 3);
            lblXmml.Text = DataCenter.GetValueByKey("xmmlname", 3);
            besc.Text = DataCenter.GetValueByKey("cancel", 3);
            grpValidDt.Text = DataCenter.GetValueByKey("validdate", 3);
            grpWeek.Text = DataCenter.GetValueByKey("validweek", 3);
            rbtnUnlimitedDt.Text = rbtnUnlimitedWeek.Text = DataCenter.GetValueByKey("unlimite", 3);
            rbtnValidDt.Text = DataCenter.GetValueByKey("specitydate", 3);
            rbtnValidWeek.Text = DataCenter.GetValueByKey("specityweek", 3);
            lblFromDt.Text = DataCenter.GetValueByKey("from", 3);
            lblStopDt.Text = DataCenter.GetValueByKey("to", 3);
            son = DataCenter.GetValueByKey("poweron", 3);
            _sExistFile = DataCenter.GetValueByKey("filenoexist", 3);
            sallpoweroff = DataCenter.GetValueByKey("poweroffall", 3);

            // Output boxes are labelled by number followed by the localized power-on word;
            // bok_Click joins these texts into _source.
            chbP1.Text = "1" + son;
            chbP2.Text = "2" + son;
            chbP3.Text = "3" + son;
            chbP4.Text = "4" + son;
            chbP5.Text = "5" + son;
            chbP6.Text = "6" + son;

            tEnd.Enabled = true;

            // Items are trimmed and blank ones are skipped. If the list is null, nothing is added
            // and no index is selected.
            string[] items = DataCenter.GetValuesByKey("instructions", 3);
            string item;
            if (items != null)
            {
                foreach (string it in items)
                {
                    item = it.Trim();
                    if (item.Length > 0)
                        cboInstruct.Items.Add(item);
                }
                // The switches elsewhere treat index 5 as this appended entry, so it sits there
                // only when exactly five non-empty instruction items come before it.
                cboInstruct.Items.Add(DataCenter.GetValueByKey("powermanagement", 3));  //添加性能管理
                cboInstruct.SelectedIndex = 0;
            }

            // Exactly seven semicolon-separated names are expected: the first goes to chbW7 and
            // the rest go to chbW1 to chbW6 in order. Any other count leaves the designer texts.
            string weeknames = DataCenter.GetValueByKey("weeksnames", 3);
            if (weeknames != null)
            {
                string[] names = weeknames.Split(';');
                if (names.Length == 7)
                {
                    chbW1.Text = names[1].Trim();
                    chbW2.Text = names[2].Trim();
                    chbW3.Text = names[3].Trim();
                    chbW4.Text = names[4].Trim();
                    chbW5.Text = names[5].Trim();
                    chbW6.Text = names[6].Trim();
                    chbW7.Text = names[0].Trim();
                }
            }

            // The default end time is three minutes after the start time; LoadSchedule may replace
            // it.
            tEnd.Value = tStart.Value.AddMinutes(3);
            xeTimes = DataCenter.GetXmlTiming();
            xmlSchedule = schedule;
            LoadSchedule();
        }

        /// <summary>
        /// Copies the attributes of xmlSchedule into the controls. It reverses the encoding that
        /// bok_Click writes, so both methods must change together.
        /// </summary>
        private void LoadSchedule()
        {
            if (xmlSchedule == null) return;

            // The type is stored as a 0x-prefixed hex string, so "0x05" becomes "05" and parses to
            // 5. A failed parse leaves 0, which falls to the default case.
            string sAccess = xmlSchedule.GetAttribute("type");
            uint uiType = 0;
            if (sAccess != null && sAccess.Length > 0)
                UInt32.TryParse(sAccess.Substring(2),
                    System.Globalization.NumberStyles.HexNumber, null, out uiType);

            sAccess = xmlSchedule.GetAttribute("access");

            // Maps stored type codes back to instruction indexes: 1 to 0, 5 to 1 or 2 depending on
            // access, 4 to 3, 6 to 4, and 8 to 5.
            switch (uiType)
            {
                case 1:
                    txtFile.Text = sAccess;
                    cboInstruct.SelectedIndex = 0;
                    break;
                // Access holds the level. An unparsable value becomes 0 and anything above 255 is
                // clamped to 255 before it goes into instructnum.
                case 4:
                    uiType = 0;
                    if (sAccess != null && sAccess.Length > 0)
                        UInt32.TryParse(sAccess, out uiType);
                    if (uiType > 255)
                        uiType = 255;
                    instructnum.Value = uiType;
                    cboInstruct.SelectedIndex = 3;
                    break;
                case 5:
                    // An access of "0" or an empty access selects index 2, which matches what
                    // bok_Click writes for index 2; any other value selects index 1.
                    if (sAccess == null || sAccess.Length <= 0 || sAccess == "0")
                        cboInstruct.SelectedIndex = 2;
                    else
                        cboInstruct.SelectedIndex = 1;
                    break;
                case 6:
                    if (sAccess != null && sAccess.Length > 0)
                        cboInstruct.SelectedIndex = 4;
                    break;
                case 8:     //增加性能管理
                    if (sAccess != null && sAccess.Length > 0)
                    {
                        // The outputs come from _multiFuncAccess, because access holds the file
                        // path. Bits 0x04 to 0x80 map to chbP1 through chbP6; for example, 12
                        // (0x0C) ticks chbP1 and chbP2. A non-number parses as 0 and leaves all
                        // six unticked.
                        sAccess = xmlSchedule.GetAttribute("_multiFuncAccess");
                        cboInstruct.SelectedIndex = 5;
                        uint ui = 0;
                        UInt32.TryParse(sAccess, out ui);
                        chbP1.Checked = ((ui & (uint)0x04) == 0) ? false : true;
                        chbP2.Checked = ((ui & (uint)0x08) == 0) ? false : true;
                        chbP3.Checked = ((ui & (uint)0x10) == 0) ? false : true;
                        chbP4.Checked = ((ui & (uint)0x20) == 0) ? false : true;
                        chbP5.Checked = ((ui & (uint)0x40) == 0) ? false : true;
                        chbP6.Checked = ((ui & (uint)0x80) == 0) ? false : true;
                    }
                    break;
                default:
                    // An unknown type clears the selection, so no instruction-specific controls
                    // are switched on.
                    cboInstruct.SelectedIndex = -1;
                    break;
            }

            // The eight-digit yyyyMMdd value is split by division: value/10000 gives the year,
            // (value%10000)/100 the month and value%100 the day. A value such as 12345678 gives
            // month 56, so the constructor throws; the empty catch keeps the picker's current date
            // while the specific-date option stays selected.
            sAccess = xmlSchedule.GetAttribute("startdate");
            if (sAccess != null && sAccess.Length == 8)
            {
                rbtnValidDt.Checked = true;
                uiType = 0;
                UInt32.TryParse(sAccess, out uiType);
                if (uiType > 0)
                {
                    try
                    {
                        dStart.Value = new DateTime((int)(uiType / 10000), (int)((uiType % 10000) / 100), (int)(uiType % 100));
                    }
                    catch { }
                }
            }
            else
                rbtnUnlimitedDt.Checked = true;

            // This is stored by bok_Click in H:mm:ss form and is parsed back here as a time of
            // day.
            sAccess = xmlSchedule.GetAttribute("beginclock");
            if (sAccess != null)
            {
                DateTime dt = DateTime.Now;
                DateTime.TryParse(sAccess, out dt);
                tStart.Value = dt;
            }
            // Uses the same yyyyMMdd split as startdate. A valid stopdate on its own also selects
            // the specific-date option.
            sAccess = xmlSchedule.GetAttribute("stopdate");
            if (sAccess != null && sAccess.Length == 8)
            {
                rbtnValidDt.Checked = true;
                uiType = 0;
                UInt32.TryParse(sAccess, out uiType);
                if (uiType > 0)
                {
                    try
                    {
                        dEnd.Value = new DateTime((int)(uiType / 10000), (int)((uiType % 10000) / 100), (int)(uiType % 100));
                    }
                    catch { }
                }
            }

            // Index 4 jobs store an end time derived from the start, so it is not loaded into
            // tEnd. A length of at least seven accepts H:mm:ss values such as 9:05:00.
            if(cboInstruct.SelectedIndex != 4)      //确定开关显示控件可视
            {
                sAccess = xmlSchedule.GetAttribute("endclock");
                if (sAccess != null && sAccess.Length >= 7)
                {
                    DateTime dt = DateTime.Now;
                    DateTime.TryParse(sAccess, out dt);
                    tEnd.Value = dt;
                }
            }
            // Holds comma-separated day numbers written by bok_Click. Each box Tag is mapped as on
            // save (Tag 1 to 7, any other Tag to Tag minus 1) and compared as text, so a stored
            // "1,7" ticks the boxes tagged 2 and 1. The specific-weekday option is chosen only if
            // at least one box matched.
            sAccess = xmlSchedule.GetAttribute("_validweekdays");
            if (sAccess.Length > 0)
            {
                bool blw = false;
                int itag = 0;
                string[] arrdword = sAccess.Split(',');
                foreach (string strdword in arrdword)
                {
                    foreach (Control c in grpWeek.Controls)
                    {
                        CheckBox chb = c as CheckBox;
                        if (chb != null)
                        {
                            Int32.TryParse(chb.Tag.ToString(), out itag);
                            if (itag == 1)
                                itag = 7;
                            else
                                --itag;
                            if (itag.ToString() == strdword)
                            {
                                blw = true;
                                chb.Checked = true;
                                break;
                            }
                        }
                    }
                }
                if (blw)
                    rbtnValidWeek.Checked = true;
            }
        }

        private void winPlaySchedule_Shown(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(savePath))
                txtFile.Text = savePath;
        }

        /// <summary>
        /// Shows only the controls that the chosen instruction uses: the file picker and end time
        /// for index 0, the brightness controls for 3, the output boxes for 5, and none of these
        /// for 1, 2 and 4. Index -1 matches no case and leaves visibility unchanged.
        /// </summary>
        private void instructsel_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (cboInstruct.SelectedIndex)
            {
                case 0:
                    panPower.Visible = chbAllPower.Visible = false;
                    lblD.Visible = tEnd.Visible = true;
                    lblBright.Visible = tkbBright.Visible = instructnum.Visible = false;
                    txtFile.Visible = btnSelect.Visible = true;
                    lblXmml.Visible = true;
                    break;
                case 1:
                case 2:
                case 4:
                    lblBright.Visible = tkbBright.Visible = instructnum.Visible = false;
                    txtFile.Visible = btnSelect.Visible = false;
                    lblXmml.Visible = false;
                    lblD.Visible = tEnd.Visible = false;
                    panPower.Visible = chbAllPower.Visible = false;
                    break;
                case 3:
                    panPower.Visible = chbAllPower.Visible = false;
                    lblBright.Visible = tkbBright.Visible = instructnum.Visible = true;
                    txtFile.Visible = btnSelect.Visible = false;
                    lblXmml.Visible = false;
                    lblD.Visible = tEnd.Visible = false;
                    break;
                case 5:     //性能管理
                    lblBright.Visible = tkbBright.Visible = instructnum.Visible = false;
                    txtFile.Visible = btnSelect.Visible = false;
                    lblXmml.Visible = false;
                    lblD.Visible = tEnd.Visible = false;
                    if (cboInstruct.SelectedIndex == 5)
                        panPower.Visible = chbAllPower.Visible = true;
                    else
                        panPower.Visible = chbAllPower.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// Only .xmml files are listed, under a localized filter label. Cancelling leaves txtFile
        /// unchanged.
        /// </summary>
        private void instructfilesel_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Multiselect = false;
            dlg.DefaultExt = "xmml";
            dlg.Filter = DataCenter.GetValueByKey("programdocument", 3) + ".xmml|*.xmml";
            if (dlg.ShowDialog() != DialogResult.OK)
                return;
            txtFile.Text = dlg.FileName;
            dlg.Dispose();
        }

        /// <summary>
        /// The date pickers are enabled only while a specific range is chosen. Their values are
        /// kept while they are disabled.
        /// </summary>
        private void rbtnValidDt_CheckedChanged(object sender, EventArgs e)
        {
            dStart.Enabled = rbtnValidDt.Checked;
            dEnd.Enabled = rbtnValidDt.Checked;
        }

        private void rbtnValidWeek_CheckedChanged(object sender, EventArgs e)
        {
            chbW1.Enabled = rbtnValidWeek.Checked;
            chbW2.Enabled = rbtnValidWeek.Checked;
            chbW3.Enabled = rbtnValidWeek.Checked;
            chbW4.Enabled = rbtnValidWeek.Checked;
            chbW5.Enabled = rbtnValidWeek.Checked;
            chbW6.Enabled = rbtnValidWeek.Checked;
            chbW7.Enabled = rbtnValidWeek.Checked;
        }

        /// <summary>
        /// Converts a percent to a 0-255 level using integer division before the double conversion:
        /// 50% gives 50*255 = 12750, and 12750/100 = 127. bscr is set around the assignment so the
        /// number box handler does not push a value back into the slider.
        /// </summary>
        private void tkbBright_Scroll(object sender, EventArgs e)
        {
            bscr = true;
            lblBright.Text = (tkbBright.Value) + "%";
            int iV = tkbBright.Value * 255;
            double d = iV / 100;
            instructnum.Value = (decimal)d;
            bscr = false;
        }

        /// <summary>
        /// 改亮度
        /// </summary>
        private void instructnum_ValueChanged(object sender, EventArgs e)
        {
            if (bscr)
                return;

            // The reverse conversion also uses integer arithmetic: 127 gives 12700/255 = 49. A
            // typed level can therefore show one percent below the slider value that produced it.
            double d = ((int)(instructnum.Value) * 100) / 255;

            tkbBright.Value = (int)d;
            lblBright.Text = tkbBright.Value + "%";
        }

        /// <summary>
        /// 电源全关
        /// </summary>
        private void chbAllPower_CheckedChanged(object sender, EventArgs e)
        {
            // Skipped while a single output box is being synchronized; otherwise ticking or
            // unticking this box copies its state to all six.
            if (bLoad)
                return;
            chbP1.Checked = chbAllPower.Checked;
            chbP2.Checked = chbAllPower.Checked;
            chbP3.Checked = chbAllPower.Checked;
            chbP4.Checked = chbAllPower.Checked;
            chbP5.Checked = chbAllPower.Checked;
            chbP6.Checked = chbAllPower.Checked;
        }
        #endregion

        #region 按钮事件
        /// <summary>
        /// Validates the input, then writes every control into the schedule element and closes with
        /// OK. It fails only for a missing program file on index 0 or when specific weekdays are
        /// chosen with none ticked; either case shows a message and returns with the form still
        /// open.
        /// </summary>
        private void bok_Click(object sender, EventArgs e)
        {
            #region 变量声明
            uint uiPo = 0;
            string strPow = "";
            XmlElement xeTime;
            string stStopDts;
            string stValDts;
            bool bSpecityWeek;
            int idword = 0;
            byte[] bt;
            int m;
            int n;
            FileStream sw;
            #endregion

            int index = cboInstruct.SelectedIndex;

            // Only the file instruction requires an existing file; the other instructions ignore
            // txtFile.
            if (index == 0 && !File.Exists(txtFile.Text))
            {
                DataCenter.ShowDig(null, lblXmml.Text + ": " + _sExistFile, 2, 1, this);
                return;
            }

            // Choosing specific weekdays with none ticked is rejected before the stored element is
            // touched, so nothing of the plan changes.
            if (rbtnValidWeek.Checked)
            {
                bool bAnyWeek = false;
                foreach (Control c in grpWeek.Controls)
                {
                    CheckBox chb = c as CheckBox;
                    if (chb != null && chb.Checked)
                        bAnyWeek = true;
                }
                if (!bAnyWeek)
                {
                    DataCenter.ShowDig(null, DataCenter.GetValueByKey("weeknotnull", 3), 2, 1, this);
                    return;
                }
            }

            // A new element gets a 32-hex-digit id from a GUID in N format. An existing element
            // keeps its id and is edited in place, so attributes from earlier saves remain unless
            // they are overwritten or removed below.
            if (xmlSchedule == null)
            {
                xeTime = xeTimes.OwnerDocument.CreateElement("schedule");
                xeTime.SetAttribute("_id", Guid.NewGuid().ToString("N"));
            }
            else
            {
                xeTime = xmlSchedule;
            }
            // _state is reset to 0 and _update is stamped on every save, for new and edited jobs
            // alike.
            xeTime.SetAttribute("_state", "0");
            xeTime.SetAttribute("_update", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));

            // Dates are written as yyyyMMdd, the form LoadSchedule splits apart. Choosing
            // unlimited removes both dates, so a reload selects the unlimited option.
            if (rbtnValidDt.Checked)
            {
                xeTime.SetAttribute("startdate", dStart.Value.ToString("yyyyMMdd"));
                xeTime.SetAttribute("stopdate", dEnd.Value.ToString("yyyyMMdd"));
                stStopDts = dStart.Value.ToString("yyyyMMdd");
                stValDts = dEnd.Value.ToString("yyyyMMdd");
            }
            else if (xeTime != null)
            {
                xeTime.RemoveAttribute("startdate");
                xeTime.RemoveAttribute("stopdate");
            }

            // beginclock holds only the time, while _dt holds the start picker's full date and
            // time.
            xeTime.SetAttribute("beginclock", tStart.Value.ToString("H:mm:ss"));
            xeTime.SetAttribute("_dt", tStart.Value.ToString("yyyy-MM-dd H:mm:ss"));

            // Only the file instruction keeps the end clock from tEnd. The others drop it, and
            // index 4 writes its own below.
            if (cboInstruct.SelectedIndex == 0)
            {
                xeTime.SetAttribute("endclock", tEnd.Value.ToString("H:mm:ss"));
            }
            else if (xeTime != null)
            {
                xeTime.RemoveAttribute("endclock");
            }

            string sUnweek = string.Empty;
            string sweekdt = string.Empty;
            bSpecityWeek = false;
            if (rbtnValidWeek.Checked)
            {
                bSpecityWeek = true;
                idword = 0;
                // Walks the week group's controls from last to first, so the strings follow
                // reverse control order. Ticked boxes add their mapped day (Tag 1 becomes 7,
                // others Tag minus 1) to sweekdt, and unticked boxes add their raw Tag to sUnweek.
                // Ticking only the box tagged 1 adds 7 to sweekdt and the other tags to sUnweek.
                for (n = grpWeek.Controls.Count - 1; n >= 0; n--)
                {
                    Control c = grpWeek.Controls[n];
                    CheckBox chb = c as CheckBox;
                    if (chb != null)
                    {
                        if (chb.Checked)
                        {
                            Int32.TryParse(chb.Tag.ToString(), out idword);
                            if (idword == 1)
                                idword = 7;
                            else
                                --idword;
                            if (sweekdt == string.Empty)
                                sweekdt += idword;
                            else
                                sweekdt += "," + idword;
                        }
                        else if (sUnweek == string.Empty)
                            sUnweek = chb.Tag.ToString();
                        else
                            sUnweek += "," + chb.Tag;
                    }
                }
            }
            // validweekdays keeps the excluded raw Tags, and _validweekdays keeps the included
            // mapped days that LoadSchedule reads. With unlimited weekdays both are removed and
            // _weekview shows the unlimited label.
            if (bSpecityWeek)
            {
                xeTime.SetAttribute("validweekdays", sUnweek);
                xeTime.SetAttribute("_validweekdays", sweekdt);
                xeTime.SetAttribute("_weekview", sweekdt);
            }
            else if (xeTime != null)
            {
                xeTime.RemoveAttribute("validweekdays");
                xeTime.RemoveAttribute("_validweekdays");
                xeTime.SetAttribute("_weekview", rbtnUnlimitedWeek.Text);
            }

            // The element is appended before type and access are set. Because it is the same
            // object, the attributes written afterwards still appear in the container.
            if (xmlSchedule == null)
                xeTimes.AppendChild(xeTime);

            // _name is the visible instruction text. The switch writes the type as a 0x-prefixed
            // hex string that LoadSchedule parses, plus access and a display string in _source.
            xeTime.SetAttribute("_name", cboInstruct.Text);
            switch (cboInstruct.SelectedIndex)
            {
                case 0:
                    xeTime.SetAttribute("type", "0x01");
                    xeTime.SetAttribute("access", txtFile.Text);
                    xeTime.SetAttribute("_source", txtFile.Text);
                    break;
                case 1:
                    xeTime.SetAttribute("type", "0x05");
                    xeTime.SetAttribute("access", "1");
                    xeTime.SetAttribute("_source", cboInstruct.Text);
                    break;
                case 2:
                    xeTime.SetAttribute("type", "0x05");
                    xeTime.SetAttribute("access", "0");
                    xeTime.SetAttribute("_source", cboInstruct.Text);
                    break;
                case 3:
                    xeTime.SetAttribute("type", "0x04");
                    xeTime.SetAttribute("access", instructnum.Value.ToString());
                    xeTime.SetAttribute("_source", cboInstruct.Text + " " + instructnum.Value);
                    break;
                case 4:
                    xeTime.SetAttribute("type", "0x06");
                    // The end clock is the start plus ten seconds, written without zero padding,
                    // so it appears as 9:5:3 rather than 9:05:03.
                    DateTime d = tStart.Value;
                    d = d.AddSeconds(10);
                    xeTime.SetAttribute("endclock", string.Format("{0}:{1}:{2}", d.Hour, d.Minute, d.Second));
                    xeTime.SetAttribute("access", "0");
                    xeTime.SetAttribute("_source", cboInstruct.Text);
                    break;
                case 5:     //增加性能管理指令
                    // Each ticked output ORs its bit into uiPo (the bits LoadSchedule reads back)
                    // and adds its text plus a comma; chbP6 adds no comma. Ticking chbP1 and chbP3
                    // gives 0x04|0x10 = 0x14 = 20.
                    xeTime.SetAttribute("type", "0x08");
                    if (chbP1.Checked)
                    {
                        uiPo |= (uint)0x04;
                        strPow = chbP1.Text + ",";
                    }
                    if (chbP2.Checked)
                    {
                        uiPo |= (uint)0x08;
                        strPow = strPow + chbP2.Text + ",";
                    }
                    if (chbP3.Checked)
                    {
                        uiPo |= (uint)0x10;
                        strPow = strPow + chbP3.Text + ",";
                    }
                    if (chbP4.Checked)
                    {
                        uiPo |= (uint)0x20;
                        strPow = strPow + chbP4.Text + ",";
                    }
                    if (chbP5.Checked)
                    {
                        uiPo |= (uint)0x40;
                        strPow = strPow + chbP5.Text + ",";
                    }
                    if (chbP6.Checked)
                    {
                        uiPo |= (uint)0x80;
                        strPow += chbP6.Text;
                    }

                    // The buffer is 128 rows of 16 bytes, 2048 bytes in all. The first row is
                    // fixed except byte 14, which gets the mask; the mask is also written to byte
                    // 1038.
                    bt = new byte[128 * 16];

                    bt[0] = 0xc1;
                    bt[1] = 0x00;
                    bt[2] = 0x01;
                    bt[3] = 0xff;
                    bt[4] = 0xff;
                    bt[5] = 0xff;
                    bt[6] = 0xff;
                    bt[7] = 0x20;
                    bt[8] = 0x02;
                    bt[9] = 0x80;
                    bt[10] = 0x02;
                    bt[11] = 0x00;
                    bt[12] = 0x04;
                    bt[13] = 0x66;
                    bt[14] = (byte)uiPo;
                    bt[15] = 0x00;

                    for (m = 1; m < 128; m++)
                    {
                        for (n = 0; n < 16; n++)
                            bt[m * 16 + n] = 0x00;
                    }
                    bt[1038] = (byte)uiPo;

                    // One file per mask, so a job saved later with other outputs leaves this job's
                    // file as it is.
                    sw = File.Open(DataCenter.sRunDll + "multiFunCard" + uiPo + ".cfg", FileMode.Create, FileAccess.ReadWrite);
                    sw.Write(bt, 0, bt.Length);
                    sw.Close();
                    sw.Dispose();

                    // The mask goes to _multiFuncAccess for reloading, and access points at the
                    // file; with the example mask 20, the path ends in multiFunCard20.cfg.
                    xeTime.SetAttribute("_multiFuncAccess", uiPo.ToString());
                    xeTime.SetAttribute("access", DataCenter.sRunDll + "multiFunCard" + uiPo + ".cfg");
                    // strPow is empty only when no output was ticked, and the localized all-off
                    // text is shown then; the text of chbP6 alone is longer than one character.
                    if (strPow.Length > 1)
                        xeTime.SetAttribute("_source", strPow);
                    else
                        xeTime.SetAttribute("_source", sallpoweroff);
                    break;
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Keeps chbAllPower in step with the six boxes: unticking any box clears it, and ticking
        /// the last of the six ticks it. bLoad stops the resulting chbAllPower event from rewriting
        /// the six boxes, which on an untick would clear every box.
        /// </summary>
        private void chbP_CheckedChanged(object sender, EventArgs e)
        {
            bLoad = true;
            if (!((CheckBox)sender).Checked)
                chbAllPower.Checked = false;
            else
            {
                if (chbP1.Checked && chbP2.Checked && chbP3.Checked && chbP4.Checked && chbP5.Checked && chbP6.Checked)
                    chbAllPower.Checked = true;
            }
            bLoad = false;
        }
        #endregion
    }
}
