/*
 * Edits the timer settings of one XML matter element through a small WinForms panel. SetData and
 * RefreshFace load localized captions. SetMatterData reads the element's source and property
 * children into the controls while bLoad is true, so the change handlers stay silent. Each handler
 * then writes the user's change back: the mode and target time go to property children, and the
 * unit checkboxes or the custom text rebuild the source element's text from the four fragments in
 * sdtarr. Most handlers call DataCenter.RefreshXmml at once; text edits go through Do and a
 * WinForms timer that delays that refresh until typing pauses.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using elvelia.FunctionClass;

namespace elvelia.UIForm
{
    public partial class ucTimer : UserControl
    {
        /// <summary>
        /// True while the code itself sets control values. Every change handler returns early while
        /// it is set, so loading or resetting the controls never writes back into the XML.
        /// </summary>
        private bool bLoad;
        private DataCenter dataMain;
        /// <summary>
        /// Generated text fragments per unit, index 0 day, 1 hour, 2 minute, 3 second. An empty
        /// entry means that unit is off. chbVal_CheckedChanged joins them with ":" into the source
        /// text.
        /// </summary>
        private string[] sdtarr = new string[4];
        /// <summary>
        /// Localized unit labels in the same day-to-second order, filled by RefreshFace. They are
        /// appended after each token code.
        /// </summary>
        private string[] sshowval = new string[4];
        /// <summary>
        /// The matter element being edited. Every handler returns at once while it is null.
        /// </summary>
        private XmlElement xeMatter;

        public ucTimer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Keeps the data center and applies the localized captions right away.
        /// </summary>
        public void SetData(DataCenter dc)
        {
            dataMain = dc;
            RefreshFace();
        }

        public void RefreshFace()
        {
            bLoad = true;
            labTimerStamp.Text = DataCenter.GetValueByKey("targettime", 3);
            rbtnTimer.Text = DataCenter.GetValueByKey("timing", 3);
            rbtnCountdown.Text = DataCenter.GetValueByKey("downtime", 3);
            chbCustom.Text = DataCenter.GetValueByKey("custom", 3);
            lblTips.Text = DataCenter.GetValueByKey("timerexample", 3);
            // Only entries 0, 2, 4 and 6 are used as the day, hour, minute and second labels, so
            // at least seven entries are needed. With fewer, the checkbox captions and sshowval
            // keep their previous values.
            var sshow = DataCenter.GetValuesByKey("timerShowTxt", 3);
            if (sshow != null && sshow.Length >= 7)
            {
                chbDay.Text = sshow[0].Trim();
                sshowval[0] = chbDay.Text;
                chbHour.Text = sshow[2].Trim();
                sshowval[1] = chbHour.Text;
                chbMinute.Text = sshow[4].Trim();
                sshowval[2] = chbMinute.Text;
                chbSecond.Text = sshow[6].Trim();
                sshowval[3] = chbSecond.Text;
            }
            bLoad = false;
        }

        public void SetMatterData(XmlElement matter)
        {
            // A null argument still clears xeMatter, which disables all handlers, but the controls
            // keep what they last showed.
            if (xeMatter != matter) xeMatter = matter;
            if (xeMatter == null) return;
            bLoad = true;
            // Every control and slot is reset first, so values from a previously shown element
            // cannot leak into this one; only what the children below contain is set again.
            txtWord.BackColor = System.Drawing.Color.Gray;
            txtWord.Text = null;
            rbtnTimer.Checked = false;
            rbtnCountdown.Checked = false;
            chbDay.Checked = false;
            chbHour.Checked = false;
            chbMinute.Checked = false;
            chbSecond.Checked = false;
            sdtarr[0] = sdtarr[1] = sdtarr[2] = sdtarr[3] = string.Empty;
            chbCustom.Checked = false;
            panTxt.Visible = false;
            panSelect.Visible = false;
            string sour, sarr;
            string[] arr;
            foreach (XmlElement ele in xeMatter.ChildNodes)
            {
                switch (ele.Name)
                {
                    case "source":
                        sour = ele.GetAttribute("_word");
                        // Stored codes are turned into the short display codes for the text box,
                        // for example %TI becomes %D. txtWord_TextChanged applies the reverse
                        // mapping when the user edits.
                        sour = sour.Replace("%TE", "%W");
                        sour = sour.Replace("%TI", "%D");
                        sour = sour.Replace("%TJ", "%H");
                        sour = sour.Replace("%TL", "%M");
                        sour = sour.Replace("%TN", "%S");
                        txtWord.Text = sour;
                        chbCustom.Checked = ele.GetAttribute("_custom") == "1";
                        if (chbCustom.Checked)
                        {
                            txtWord.Enabled = true;
                            txtWord.BackColor = System.Drawing.Color.Black;
                            panTxt.Visible = true;
                            // The custom layout needs the taller panel; the parent is resized
                            // along with the group box so the text panel is not clipped.
                            if (Parent != null) Parent.Height = 165;
                            grpTimer.Height = 164;
                        }
                        else
                        {
                            panSelect.Visible = true;
                            if (Parent != null) Parent.Height = 120;
                            grpTimer.Height = 119;
                        }
                        sarr = ele.InnerText;
                        // The custom word is cut out of the full text so only the generated unit
                        // tokens remain to be parsed.
                        if (!string.IsNullOrEmpty(txtWord.Text)) sarr = sarr.Replace(txtWord.Text, "");
                        if (string.IsNullOrEmpty(sarr)) continue;
                        // For example "%TI days:%TJ hour" splits into "", "TI days:" and "TJ
                        // hour", which yield the codes TI and TJ.
                        arr = sarr.Split('%');
                        if (arr == null) continue;
                        foreach (string str in arr)
                        {
                            string val = str;
                            // Longer pieces are cut to their two-letter code. Pieces of one or
                            // zero characters, such as the empty piece before a leading %, match
                            // no case.
                            if (val.Length >= 3) val = val.Substring(0, 2);
                            // TK and TJ both fill the hour slot, TM and TL the minute slot, and TO
                            // and TN the second slot. Each slot gets the code plus its label, with
                            // no space. Checking the boxes here writes nothing because bLoad is
                            // set.
                            switch (val)
                            {
                                case "TI":
                                    sdtarr[0] = "%TI" + sshowval[0];
                                    chbDay.Checked = true;
                                    break;
                                case "TK":
                                    sdtarr[1] = "%TK" + sshowval[1];
                                    chbHour.Checked = true;
                                    break;
                                case "TJ":
                                    sdtarr[1] = "%TJ" + sshowval[1];
                                    chbHour.Checked = true;
                                    break;
                                case "TM":
                                    sdtarr[2] = "%TM" + sshowval[2];
                                    chbMinute.Checked = true;
                                    break;
                                case "TL":
                                    sdtarr[2] = "%TL" + sshowval[2];
                                    chbMinute.Checked = true;
                                    break;
                                case "TO":
                                    sdtarr[3] = "%TO" + sshowval[3];
                                    chbSecond.Checked = true;
                                    break;
                                case "TN":
                                    sdtarr[3] = "%TN" + sshowval[3];
                                    chbSecond.Checked = true;
                                    break;
                            }
                        }
                        break;
                    case "property":
                        var name = ele.GetAttribute("name");
                        switch (name)
                        {
                            case "timer":
                                sarr = ele.InnerText;
                                int timertp = 0;
                                if (sarr != null && sarr.Length > 0) int.TryParse(sarr, out timertp);
                                // 1 picks timer and -1 picks countdown. Any other value, including
                                // an empty or unparsable text that leaves 0, falls back to timer.
                                switch (timertp)
                                {
                                    case 1:
                                        rbtnTimer.Checked = true;
                                        break;
                                    case -1:
                                        rbtnCountdown.Checked = true;
                                        break;
                                    default:
                                        rbtnTimer.Checked = true;
                                        break;
                                }
                                break;
                            case "timestamp":
                                sarr = ele.InnerText;
                                int timerstamp = 0;
                                if (sarr != null && sarr.Length > 0 && int.TryParse(sarr, out timerstamp))
                                {
                                    // The stored value counts seconds from 1970-01-01 with no time
                                    // zone conversion, the same reference that
                                    // timerstampedit_ValueChanged uses when writing.
                                    DateTime date = new DateTime(1970, 1, 1);
                                    dtDate.Value = date.AddSeconds(timerstamp);
                                }
                                break;
                            default:
                                break;
                        }
                        break;
                }
            }
            bLoad = false;
        }

        private void rbtnTimer_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio buttons share this handler, and the sender's Tag, "timer" or "down",
            // selects the value 1 or -1.
            if (xeMatter == null || bLoad) return;

            XmlElement xe;
            xe = elvelia.FunctionClass.XmlOperate.SetProperty(xeMatter, "timer");
            xe.SetAttribute("type", "1");
            var rb = sender as RadioButton;
            switch (rb.Tag.ToString())
            {
                case "timer":
                    xe.InnerText = "1";
                    break;
                case "down":
                    xe.InnerText = "-1";
                    break;
            }
            DataCenter.RefreshXmml();
        }

        private void timerstampedit_ValueChanged(object sender, EventArgs e)
        {
            if (xeMatter == null || bLoad) return;

            DateTime dt = new DateTime(1970, 1, 1);
            XmlElement xe;
            xe = elvelia.FunctionClass.XmlOperate.SetProperty(xeMatter, "timestamp");
            xe.SetAttribute("type", "1");
            // Seconds since 1970-01-01 in local time, no zone shift on either side: DateTime ticks
            // are 100 ns, so dividing the difference by 10,000,000 gives seconds. For example
            // 1970-01-02 00:00:00 gives 86400. The cast to int limits the range to dates before
            // 2038.
            xe.InnerText = string.Format("{0}", (int)((dtDate.Value - dt).Ticks / (long)10000000));
            // Besides the seconds count, the same moment is stored as a 14-digit local time
            // string, with the year padded to four digits and every other field to two, so month 3
            // is written as 03.
            xe = elvelia.FunctionClass.XmlOperate.SetProperty(xeMatter, "timetarget");
            xe.SetAttribute("type", "5");
            xe.InnerText = string.Format("{0}{1}{2}{3}{4}{5}", dtDate.Value.Year.ToString("D4"), dtDate.Value.Month.ToString("D2"), dtDate.Value.Day.ToString("D2"), dtDate.Value.Hour.ToString("D2"), dtDate.Value.Minute.ToString("D2"), dtDate.Value.Second.ToString("D2"));
            DataCenter.RefreshXmml();
        }

        private void txtWord_TextChanged(object sender, EventArgs e)
        {
            if (bLoad || xeMatter == null) return;

            // The text element's options value "0x00000000" decides whether a newline separates
            // the custom text from the generated tokens.
            bool txtLn = false;
            foreach (XmlElement ele in xeMatter.ChildNodes)
            {
                if (ele.Name == "format")
                {
                    foreach (XmlElement fo in ele.ChildNodes)
                    {
                        if (fo.Name == "text")
                        {
                            txtLn = fo.GetAttribute("options") == "0x00000000";
                            break;
                        }
                    }
                    break;
                }
            }
            foreach (XmlElement ele in xeMatter.ChildNodes)
            {
                if (ele.Name == "source")
                {
                    // The old custom word and all newlines are removed so that only the generated
                    // tail stays. For example, with inner text "%TE\n%TI days" and _word "%TE",
                    // typing "%W!" gives _word "%TE!" and inner text "%TE!\n%TI days" when the
                    // newline option is set.
                    string sName = ele.InnerText;
                    string val = ele.GetAttribute("_word");
                    if (!string.IsNullOrEmpty(val)) sName = sName.Replace(val, "");
                    sName = sName.Replace("\n", "");
                    string txt = txtWord.Text;
                    txt = txt.Replace("%W", "%TE");
                    txt = txt.Replace("%D", "%TI");
                    txt = txt.Replace("%H", "%TJ");
                    txt = txt.Replace("%M", "%TL");
                    txt = txt.Replace("%S", "%TN");
                    ele.SetAttribute("_word", txt);
                    ele.InnerText = txt + (txtLn ? "\n" : "") + sName;
                    break;
                }
            }
            Do(null, null, null, 2); //异步设置内容，解决添加并拖动后无法刷新
        }

        #region 异步设置内容
        /// <summary>
        /// Countdown of timer ticks left before the delayed refresh. Each call to Do sets it back
        /// to 2.
        /// </summary>
        private byte bcount;
        private Timer timer;
        /// <summary>
        /// Modes 0 and 1 write sval into xe's text or into attribute sname. Any other mode, such as
        /// the 2 used by txtWord_TextChanged, only restarts the delay. The timer is created only
        /// when none is running, so repeated calls just reset bcount.
        /// </summary>
        public void Do(XmlElement xe, string sval, string sname, byte bmode)
        {
            bcount = 2;
            if (timer == null)
            {
                timer = new Timer();
                timer.Interval = 350;
                timer.Tick += new EventHandler(timer_Tick);
                timer.Enabled = true;
            }
            switch (bmode)
            {
                case 0:
                    xe.InnerText = sval;
                    break;
                case 1:
                    xe.SetAttribute(sname, sval);
                    break;
            }
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // With bcount at 2 and a 350 ms interval, the refresh runs on the third tick, about
            // 1050 ms after the last call to Do. The decrement that follows wraps the byte to 255,
            // and Do resets it to 2 before any new timer starts.
            if (bcount == 0)
            {
                timer.Enabled = false;
                DataCenter.RefreshXmml();
                timer.Dispose();
                timer = null;
            }
            bcount--;
        }
        #endregion

        private void chbCustom_CheckedChanged(object sender, EventArgs e)
        {
            // Because of this guard, old below is always false.
            if (bLoad || xeMatter == null) return;
            foreach (XmlElement ele in xeMatter.ChildNodes)
            {
                if (ele.Name != "source") continue;
                // Switching between custom and unit mode wipes the source text and word
                // completely, so nothing from the other mode remains.
                ele.InnerText = "";
                ele.SetAttribute("_custom", chbCustom.Checked ? "1" : "0");
                ele.SetAttribute("_word", "");
            }
            bool old = bLoad;
            // bLoad is raised while the controls are reset so that clearing the text and
            // unchecking the boxes write nothing.
            bLoad = true;
            if (chbCustom.Checked)
            {
                panTxt.Visible = true;
                panSelect.Visible = false;
                if (Parent != null) Parent.Height = 165;
                grpTimer.Height = 164;
            }
            else
            {
                panTxt.Visible = false;
                panSelect.Visible = true;
                if (Parent != null) Parent.Height = 120;
                grpTimer.Height = 119;
            }
            txtWord.Text = null;
            chbHour.Checked = chbMinute.Checked = chbDay.Checked = chbSecond.Checked = false;
            sdtarr[0] = sdtarr[1] = sdtarr[2] = sdtarr[3] = string.Empty;
            if (!chbCustom.Checked)
            {
                // In unit mode, bLoad is lowered before seconds are checked so that
                // chbVal_CheckedChanged runs and writes the second token as the default content.
                bLoad = false;
                chbSecond.Checked = true;
                txtWord.BackColor = System.Drawing.Color.Gray;
            }
            else
            {
                txtWord.BackColor = System.Drawing.Color.Black;
            }
            bLoad = old;
            DataCenter.RefreshXmml();
        }

        private void chbVal_CheckedChanged(object sender, EventArgs e)
        {
            if (bLoad || xeMatter == null) return;
            var cb = sender as CheckBox;
            string str = ""; string kong = null;
            // With language ID 1033 a space goes between the code and its label, for example "%TL
            // minute". Other languages get "%TLminute".
            if (DataCenter.iLangID == 1033) kong = " ";
            switch (cb.Tag.ToString())
            {
                case "day":
                    str = (cb.Checked ? "%TI" + kong : "");
                    sdtarr[0] = str + (str != "" ? sshowval[0] : "");
                    break;
                case "hour":
                    str = (cb.Checked ? "%TJ" + kong : "");
                    sdtarr[1] = str + (str != "" ? sshowval[1] : "");
                    break;
                case "minute":
                    str = (cb.Checked ? "%TL" + kong : "");
                    sdtarr[2] = str + (str != "" ? sshowval[2] : "");
                    break;
                case "second":
                    str = (cb.Checked ? "%TN" + kong : "");
                    sdtarr[3] = str + (str != "" ? sshowval[3] : "");
                    break;
            }
            bool txtLn = false;
            foreach (XmlElement ele in xeMatter.ChildNodes)
            {
                if (ele.Name == "format")
                {
                    foreach (XmlElement fo in ele.ChildNodes)
                    {
                        if (fo.Name == "text")
                        {
                            txtLn = fo.GetAttribute("options") == "0x00000000";
                            break;
                        }
                    }
                    break;
                }
            }
            foreach (XmlElement ele in xeMatter.ChildNodes)
            {
                if (ele.Name != "source") continue;
                string sr = txtLn ? "\n" : "";
                // The newline separator is used only in custom mode; null concatenates as nothing.
                if (!chbCustom.Checked) sr = null;
                string sarr = null;
                // Non-empty slots are joined with ":" in day, hour, minute, second order. With day
                // and second checked in English this gives "%TI days:%TN second", where days and
                // second are the labels from sshowval.
                sarr = sdtarr[0] ?? string.Empty;
                if (sdtarr[1] != null && sdtarr[1].Length > 0)
                {
                    if (sarr.Length > 0) sarr += ":" + sdtarr[1];
                    else sarr += sdtarr[1];
                }
                if (sdtarr[2] != null && sdtarr[2].Length > 0)
                {
                    if (sarr.Length > 0) sarr += ":" + sdtarr[2];
                    else sarr += sdtarr[2];
                }
                if (sdtarr[3] != null && sdtarr[3].Length > 0)
                {
                    if (sarr.Length > 0) sarr += ":" + sdtarr[3];
                    else sarr += sdtarr[3];
                }
                ele.InnerText = txtWord.Text + sr + sarr;
                break;
            }
            DataCenter.RefreshXmml();
        }
    }
}
