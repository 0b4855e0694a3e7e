/*
 * Edits one weather item held as an XmlElement whose "property" children store a show bitmask, two
 * page addresses (url1, url2) and eight info text lines. SetMatterData loads the element into the
 * check boxes, province and city lists and text boxes while bload is set, so the change handlers
 * do not write those values back. After that, check box, text and city changes write directly into
 * the same element. Picking a province fills the city list from weather.ini through GetCity.
 * Picking a city builds sweb, and LoadProgerty rewrites url1 and url2, showing a GetWeb dialog
 * when no local page file exists. DataCenter is then refreshed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using elvelia.PopForm;

namespace elvelia.UIForm
{
    public partial class ucWeather : UserControl
    {
        /// <summary>
        /// Holds the third comma-separated field of each city line from weather.ini, kept parallel
        /// to cboCity.Items, so the city at position i has its code at lstIndex[i]; GetCity
        /// rebuilds both lists together.
        /// </summary>
        List<string> lstIndex = new List<string>();

        /// <summary>
        /// 构造函数，创建对象
        /// </summary>
        public ucWeather()
        {
            InitializeComponent();
            // While binit is true, city selections made before the first SetMatterData call go to
            // DataCenter.XmmlUpdate instead of RefreshXmml.
            binit = true;
        }

        /// <summary>
        /// Set only by SetData; the other members here call DataCenter statically.
        /// </summary>
        private DataCenter dataMain;
        private XmlElement xeMatter = null;     //在do命令中所过得xmlElement，用以修改此对象的相应值
        /// <summary>
        /// True while values are copied from the element into the controls;
        /// chbweather_CheckedChanged and txt_TextChanged return early on it, so loading neither
        /// writes the same values back nor triggers a refresh. Callers save and restore the
        /// previous value so nested loads keep working.
        /// </summary>
        private bool bload = false;
        /// <summary>
        /// 读取属性内容
        /// </summary>
        /// <param name="xematt">xmlElement</param>
        private void LoadProgerty(XmlElement xematt)
        {
            if (cboProvince.SelectedIndex == -1)
            {
                // Setting SelectedIndex raises cbProvince_SelectedIndexChanged, which fills the
                // city list for the first province.
                cboProvince.SelectedIndex = 0;
            }
            foreach (XmlElement xe in xematt.ChildNodes)
            {
                if (xe.Name == "property" )
                {
                    if (xe.GetAttribute("name") == "url1")
                    {
                        string texttem = xematt.GetAttribute("_citytxt");
                        if (texttem != sweb)    //当城市改变时才触发改变
                        {
                            // The chosen city and its list position are recorded; GetCity reads
                            // _cityindex back to reselect the same city after the province list is
                            // reloaded.
                            xematt.SetAttribute("_citytxt", sweb);
                            xematt.SetAttribute("_cityindex", cboCity.SelectedIndex.ToString());

                            // Keeps the part after the last '/', e.g. sweb "AHE/57034" gives
                            // "57034", the expected file name of the saved page.
                            string snameurl = sweb.Substring(sweb.LastIndexOf('/') + 1);     //网址中的名称
                            string surlvalue = xe.InnerText;
                            try {
                                surlvalue = surlvalue.Replace("file://", string.Empty);
                                string szname = Path.GetFileNameWithoutExtension(surlvalue);
                                if (szname != snameurl) { //如果名称与读取的名称不一致，则改写读取地址
                                    surlvalue = Path.GetDirectoryName(surlvalue) + "\\" + snameurl + ".html";
                                }
                            }
                            catch { }
                            // With no local file, GetWeb is shown with both page addresses for
                            // this city; only on OK with a non-null result is its first entry
                            // taken as the url1 file. The dialog is closed in either case.
                            if (!File.Exists(surlvalue)) {
                                GetWeb webs = new GetWeb(xematt, new string[] { "http://www.weather.gov.cn/publish/forecast/" + sweb + ".html", "http://www.weather.gov.cn/publish/forecast/" + sweb + "_iframe.html" });
                                if (webs.ShowDialog() == DialogResult.OK && webs.snameget != null)
                                    surlvalue = webs.snameget[0];
                                webs.Close();
                            }
                            if (File.Exists(surlvalue)) {
                                xe.InnerText = "file://" + surlvalue;
                            }
                            else {
                                xe.InnerText = "http://www.weather.gov.cn/publish/forecast/" + sweb + ".html";     //天气
                            }
                            // GetIndex reads _province back in SetMatterData to reselect this
                            // province.
                            xe.SetAttribute("_province", sCodeProv);
                        }
                    }
                    else if (xe.GetAttribute("name") == "url2")
                    {
                        // Same change test as for url1, keyed on sweb + "_iframe" stored in
                        // _cityframe.
                        string texttem = xematt.GetAttribute("_cityframe");
                        if (texttem != sweb + "_iframe")     //当城市改变时才触发改变
                        {
                            xematt.SetAttribute("_cityframe", sweb + "_iframe");
                            string sname = (sweb + "_iframe");
                            // For sweb "AHE/57034" the expected file name is "57034_iframe".
                            sname = sname.Substring(sname.LastIndexOf('/') + 1);     //网址中的名称
                            string surlvalue = xe.InnerText;
                            try
                            {
                                surlvalue = surlvalue.Replace("file://", string.Empty);
                                string szname = Path.GetFileNameWithoutExtension(surlvalue);
                                if (szname != sname)
                                { //如果名称与读取的名称不一致，则改写读取地址
                                    surlvalue = Path.GetDirectoryName(surlvalue) + "\\" + sname + ".html";
                                }
                            }
                            catch { }

                            if (!File.Exists(surlvalue))
                            {
                                // Same dialog as for url1, but the second entry of snameget is
                                // taken for this property.
                                GetWeb webs = new GetWeb(xematt, new string[] { "http://www.weather.gov.cn/publish/forecast/" + sweb + ".html", "http://www.weather.gov.cn/publish/forecast/" + sweb + "_iframe.html" });
                                if (webs.ShowDialog() == DialogResult.OK && webs.snameget != null)
                                    surlvalue = webs.snameget[1];
                                webs.Close();
                            }

                            if (File.Exists(surlvalue))
                            {
                                xe.InnerText = "file://" + surlvalue;
                            }
                            else
                            {
                                xe.InnerText = "http://www.weather.gov.cn/publish/forecast/" + sweb + "_iframe.html";     //底部
                            }
                            // Records the displayed city name next to the second page address.
                            xe.SetAttribute("_city", scity);
                        }
                    }
                    else if (xe.GetAttribute("name") == "info1")
                    {
                        if (bsetcity)   //第一次指定城市
                        {
                            // While SetMatterData restores the saved city, info1 keeps its stored
                            // text so an edited caption is not replaced.
                            continue;
                        }

                        // Pads the city name so the colon lines up with the other info lines: a
                        // three-character name containing a space, such as the spaced form cbCity
                        // builds from a two-character name, gets "   : "; three characters without
                        // a space get "  : "; any other length gets ": ".
                        string sinnnertxt = scity + " :  ";
                        if (scity.Length == 2)
                        {
                            sinnnertxt = scity.Substring(0, 1) + ' ' + scity.Substring(1, 1) + "    : ";
                        }
                        else if (scity.Length == 3 && scity.Contains(" "))
                        {
                            sinnnertxt = scity + "   : ";
                        }
                        else if (scity.Length == 3 && scity.Contains(" ") == false)
                        {
                            sinnnertxt = scity + "  : ";
                        }
                        else
                        {
                            sinnnertxt = scity + ": ";
                        }
                        // Writes only when the text differs, leaving the element untouched
                        // otherwise.
                        if (xe.InnerText != sinnnertxt)
                        {
                            xe.InnerText = sinnnertxt;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Code of the selected province, set by cbProvince_SelectedIndexChanged and used as the
        /// first part of sweb.
        /// </summary>
        private string sCodeProv = string.Empty;
        private string sweb;        //汇总的网址，如 AHE/57034，AHE指的是省，57034指的是市

        /// <summary>
        /// Name of the selected city, with two-character names spaced out by
        /// cbCity_SelectedIndexChanged; used for info1 and the _city attribute.
        /// </summary>
        private string scity;
        /// <summary>
        /// 将匹配的数据赋到属性中
        /// </summary>
        /// <param name="matter">需要显示属性的对象</param>
        public void SetMatterData(XmlElement matter)
        {
            binit = false;
            if (xeMatter != matter)
            {
                xeMatter = matter;
            }
            if (xeMatter == null)
            {
                // A null element clears xeMatter but leaves the controls showing the previous
                // item.
                return;
            }
            bool b = bload;
            bload = true;
            foreach (XmlElement xe in xeMatter.ChildNodes)  //是否显示
            {
                if (xe.Name == "property" && xe.GetAttribute("name") == "show" )
                {
                    // Only the first "show" property is read; text that does not parse leaves 0
                    // and unchecks every box. Bits 1, 2, 4, 8, 16, 32, 64 and 128 map to the same
                    // eight check boxes whose bits SetMetter writes, e.g. "5" checks City and air
                    // only.
                    uint uishow = 0;
                    string sshow = xe.InnerText;
                    uint.TryParse(sshow, out uishow);
                    chkCity.Checked = (((uint)(uishow & 1)) != 0);
                    chkTempdiff.Checked = (((uint)(uishow & 2)) != 0);
                    chkAir.Checked = (((uint)(uishow & 4)) != 0);
                    chkWindpower.Checked = (((uint)(uishow & 8)) != 0);
                    chkUV.Checked = (((uint)(uishow & 16)) != 0);
                    chkTemperature.Checked = (((uint)(uishow & 32)) != 0);
                    chkHumidity.Checked = (((uint)(uishow & 64)) != 0);
                    chkAirPress.Checked = (((uint)(uishow & 128)) != 0);
                    break;
                }
            }
            foreach (XmlElement xe in xeMatter.ChildNodes)  //判断区域
            {
                if (xe.Name == "property" && xe.GetAttribute("name") == "url1")
                {
                    // bsetcity stops cbCity_SelectedIndexChanged from overwriting txtCity and
                    // makes LoadProgerty skip info1 during this restore.
                    bsetcity = true;
                    int iprov = GetIndex(xe);
                    // Setting SelectedIndex to the value it already has raises no event, so the
                    // handler is called directly to reload the city list and reselect the saved
                    // city.
                    if (cboProvince.SelectedIndex == iprov)
                    {
                        cbProvince_SelectedIndexChanged(cboProvince, EventArgs.Empty);
                    }
                    else
                    {
                        cboProvince.SelectedIndex = iprov;
                    }
                    bsetcity = false;
                    break;
                }
            }
            foreach (XmlElement xe in xeMatter.ChildNodes)  //设置文件
            {
                switch (xe.GetAttribute("name"))
                {
                    case "info1":
                        txtCity.Text = xe.InnerText;
                        break;
                    case "info2":
                        txtTempdiff.Text = xe.InnerText;
                        break;
                    case "info3":
                        txtAir.Text = xe.InnerText;
                        break;
                    case "info4":
                        txtWind.Text = xe.InnerText;
                        break;
                    case "info5":
                        txtUV.Text = xe.InnerText;
                        break;
                    case "info6":
                        txtTemp.Text = xe.InnerText;
                        break;
                    case "info7":
                        txtHumi.Text = xe.InnerText;
                        break;
                    case "info8":
                        txtGas.Text = xe.InnerText;
                        break;
                }
            }
            // Restores the caller's bload value instead of clearing it, so an outer load stays
            // protected.
            bload = b;
        }

        /// <summary>
        /// Inverse of the switch in cbProvince_SelectedIndexChanged: turns the _province code into
        /// the position of that province in cboProvince. A null element gives -1, which clears the
        /// selection when assigned; a missing or unknown code gives 0, the first province.
        /// </summary>
        private int GetIndex(XmlElement xeprop)
        {
            if (xeprop == null)
            {
                return -1;
            }
            string scode = xeprop.GetAttribute("_province");
            int index = -1;
            switch (scode)
            {
                case "ABJ":
                    index = 0;
                    break;
                case "ASH":
                    index = 1;
                    break;
                case "ATJ":
                    index = 2;
                    break;
                case "AXG":
                    index = 3;
                    break;
                case "AAM":
                    index = 4;
                    break;
                case "ATW":
                    index = 5;
                    break;
                case "AHL":
                    index = 6;
                    break;
                case "AJL":
                    index = 7;
                    break;
                case "ALN":
                    index = 8;
                    break;
                case "ANM":
                    index = 9;
                    break;
                case "AHE":
                    index = 10;
                    break;
                case "AHA":
                    index = 11;
                    break;
                case "ASD":
                    index = 12;
                    break;
                case "ASX":
                    index = 13;
                    break;
                case "AJS":
                    index = 14;
                    break;
                case "AAH":
                    index = 15;
                    break;
                case "AZJ":
                    index = 16;
                    break;
                case "AFJ":
                    index = 17;
                    break;
                case "AHB":
                    index = 18;
                    break;
                case "AHN":
                    index = 19;
                    break;
                case "AJX":
                    index = 20;
                    break;
                case "AGD":
                    index = 21;
                    break;
                case "AGX":
                    index = 22;
                    break;
                case "ANX":
                    index = 23;
                    break;
                case "ASN":
                    index = 24;
                    break;
                case "AGS":
                    index = 25;
                    break;
                case "ASC":
                    index = 26;
                    break;
                case "ACQ":
                    index = 27;
                    break;
                case "AGZ":
                    index = 28;
                    break;
                case "AHI":
                    index = 29;
                    break;
                case "AYN":
                    index = 30;
                    break;
                case "AQH":
                    index = 31;
                    break;
                case "AXJ":
                    index = 32;
                    break;
                case "AXZ":
                    index = 33;
                    break;
                default:
                    index = 0;
                    break;
            }
            return (index);
        }
        /// <summary>
        /// Turns the selected position into the province code; the order must match the designer's
        /// item list and GetIndex, or wrong cities load. Any position outside 0 to 33, including
        /// -1, takes the first code. Then reloads the city list.
        /// </summary>
        private void cbProvince_SelectedIndexChanged(object sender, EventArgs e)
        {
            sCodeProv = string.Empty;
            switch (cboProvince.SelectedIndex)
            {
                case 0:
                    sCodeProv = "ABJ";
                    break;

                case 1:
                    sCodeProv = "ASH";
                    break;

                case 2:
                    sCodeProv = "ATJ";
                    break;

                case 3:
                    sCodeProv = "AXG";
                    break;

                case 4:
                    sCodeProv = "AAM";
                    break;

                case 5:
                    sCodeProv = "ATW";
                    break;

                case 6:
                    sCodeProv = "AHL";
                    break;

                case 7:
                    sCodeProv = "AJL";
                    break;

                case 8:
                    sCodeProv = "ALN";
                    break;

                case 9:
                    sCodeProv = "ANM";
                    break;

                case 10:
                    sCodeProv = "AHE";
                    break;
                case 11:
                    sCodeProv = "AHA";
                    break;

                case 12:
                    sCodeProv = "ASD";
                    break;

                case 13:
                    sCodeProv = "ASX";
                    break;

                case 14:
                    sCodeProv = "AJS";
                    break;

                case 15:
                    sCodeProv = "AAH";
                    break;

                case 16:
                    sCodeProv = "AZJ";
                    break;

                case 17:
                    sCodeProv = "AFJ";
                    break;

                case 18:
                    sCodeProv = "AHB";
                    break;

                case 19:
                    sCodeProv = "AHN";
                    break;

                case 20:
                    sCodeProv = "AJX";
                    break;
                case 21:
                    sCodeProv = "AGD";
                    break;

                case 22:
                    sCodeProv = "AGX";
                    break;

                case 23:
                    sCodeProv = "ANX";
                    break;

                case 24:
                    sCodeProv = "ASN";
                    break;

                case 25:
                    sCodeProv = "AGS";
                    break;
                case 26:
                    sCodeProv = "ASC";
                    break;

                case 27:
                    sCodeProv = "ACQ";
                    break;

                case 28:
                    sCodeProv = "AGZ";
                    break;
                case 29:
                    sCodeProv = "AHI";
                    break;

                case 30:
                    sCodeProv = "AYN";
                    break;

                case 31:
                    sCodeProv = "AQH";
                    break;

                case 32:
                    sCodeProv = "AXJ";
                    break;
                case 33:
                    sCodeProv = "AXZ";
                    break;

                default:
                    sCodeProv = "ABJ";
                    break;

            }
            GetCity(sCodeProv);
        }

        /// <summary>
        /// Reads weather.ini from DataCenter.sRunDll line by line; each line containing the code is
        /// split on commas, field 0 going to cboCity and field 2 to lstIndex. Reading stops at the
        /// first non-matching line after a match, so only the first contiguous block of matching
        /// lines is used. A missing file leaves both lists empty.
        /// </summary>
        private void GetCity(string scode)
        {
            string sfile = DataCenter.sRunDll + "weather.ini";
            lstIndex.Clear();
            cboCity.Items.Clear();
            if (File.Exists(sfile))
            {
                byte ihave = 0;
                using (StreamReader sr = new StreamReader(sfile))
                {
                    while (sr.Peek() >= 0)
                    {
                        string sread = sr.ReadLine();
                        if (sread.Contains(scode))
                        {
                            string[] sitem = sread.Split(',');
                            cboCity.Items.Add(sitem[0]);
                            lstIndex.Add(sitem[2]);
                            ihave++;
                        }
                        else if (ihave > 0)
                        {
                            break;
                        }
                    }
                }
                if (xeMatter == null)
                {
                    return;
                }
                else
                {
                    // Reselects the saved city: a missing or unparsable _cityindex gives 0, and an
                    // index past the end also falls back to 0, e.g. a saved 12 in a province with
                    // 8 cities selects the first. The new selection raises
                    // cbCity_SelectedIndexChanged, which applies the city.
                    int index = 0;
                    string s = xeMatter.GetAttribute("_cityindex");
                    int.TryParse(s, out index);
                    if (cboCity.Items.Count > 0)
                    {
                        if (index >= cboCity.Items.Count)
                        {
                            index = 0;
                        }
                        cboCity.SelectedIndex = index;
                    }
                }
            }
        }
        /// <summary>
        /// Builds scity and sweb from the chosen city, runs LoadProgerty, then asks DataCenter to
        /// refresh.
        /// </summary>
        private void cbCity_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboCity.SelectedItem != null && lstIndex.Count > 0)
            {
                int iindex = 0;
                // If lstIndex is shorter than the selected position, the first code is used
                // instead.
                if (lstIndex.Count > cboCity.SelectedIndex)
                {
                    iindex = cboCity.SelectedIndex;
                }
                scity = cboCity.SelectedItem.ToString();
                // Two-character names get a space between the characters, matching the padding
                // used for the other info lines.
                if (scity.Length == 2)
                {
                    scity = scity.Substring(0, 1) + ' ' + scity.Substring(1, 1);
                }
                bool b = bload;
                // txtCity is set with bload on so txt_TextChanged does not store this caption;
                // during a restore it is not set at all.
                bload = true;
                if (!bsetcity)
                {
                    txtCity.Text = scity + "   : ";
                }
                bload = b;
                // Joins province code and city code, e.g. "AHE" and "57034" give "AHE/57034".
                sweb = sCodeProv + "/" + lstIndex[iindex];
                if (sweb == null)
                    return;
                sweb = sweb.Trim();
                // For a selection made outside a load, the cached attributes are blanked so
                // LoadProgerty rewrites both addresses even if the same city is picked again;
                // during a load they are kept, so an unchanged city skips the dialog.
                if (!bload)
                {
                    ClearteWebSite();
                }
                LoadProgerty(xeMatter);
            }
            // RefreshXmml runs only when an edit player exists, SetMatterData has been called and
            // no load is running; every other case uses XmmlUpdate.
            if (DataCenter.uiEditPlay != null && !binit && !bload)
            {
                binit = false;
                DataCenter.RefreshXmml();
            }
            else
            {
                DataCenter.XmmlUpdate();
            }
        }

        /// <summary>
        /// Ignored while loading or with no element; otherwise the box's Tag picks the bit
        /// SetMetter changes, then the display is refreshed.
        /// </summary>
        private void chbweather_CheckedChanged(object sender, EventArgs e)
        {
            if (xeMatter == null || bload)
            {
                return;
            }
            CheckBox chkbox = (CheckBox)sender;
            SetMetter(chkbox.Tag.ToString(), chkbox.Checked);
            DataCenter.RefreshXmml();
        }
        /// <summary>
        /// Changes one bit of the first "show" property, using the same bit order SetMatterData
        /// reads. Checking ORs the bit in, e.g. "5" with "wind" gives "13"; unchecking XORs it, so
        /// "13" with "wind" gives "5". An unknown name gives bit 0 and leaves the value as parsed.
        /// </summary>
        private void SetMetter(string name, bool blshow)
        {
            foreach (XmlElement xe in xeMatter.ChildNodes)
            {

                if (xe.Name == "property" && xe.GetAttribute("name") == "show")
                {
                    string sshow = xe.InnerText;
                    byte bstyle = 0;
                    int istyle = 0;
                    int.TryParse(sshow, out istyle);
                    switch (name)
                    {
                        case "city":
                            bstyle = 0x01;
                            break;
                        case "tempdiff":
                            bstyle = 0x02;
                            break;
                        case "air":
                            bstyle = 0x04;
                            break;
                        case "wind":
                            bstyle = 0x08;
                            break;
                        case "uv":
                            bstyle = 0x10;
                            break;
                        case "temp":
                            bstyle = 0x20;
                            break;
                        case "humi":
                            bstyle = 0x40;
                            break;
                        case "gas":
                            bstyle = 0x80;
                            break;
                    }
                    if (blshow)
                    {
                        xe.InnerText = ((istyle | bstyle)).ToString();
                    }
                    else
                    {
                        xe.InnerText = ((istyle ^ bstyle)).ToString();
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// True only while SetMatterData restores the province and city.
        /// </summary>
        private bool bsetcity = false;
        /// <summary>
        /// Blanks _citytxt and _cityframe so the next LoadProgerty treats the city as new and
        /// rewrites url1 and url2.
        /// </summary>
        private void ClearteWebSite()
        {
            if (xeMatter == null)
            {
                return;
            }
            xeMatter.SetAttribute("_citytxt", "");
            xeMatter.SetAttribute("_cityframe", "");
        }

        /// <summary>
        /// Copies the edited text into the first property whose name contains the box's Tag (info1
        /// to info8), then asks the edit player for a refresh after 300, letting quick typing be
        /// grouped into one redraw.
        /// </summary>
        private void txt_TextChanged(object sender, EventArgs e)
        {
            if (bload)
                return;
            TextBox texts = (TextBox)sender;
            if (xeMatter == null)
            {
                return;
            }
            foreach (XmlElement xe in xeMatter.ChildNodes)
            {

                if (xe.Name == "property" && xe.GetAttribute("name").Contains(texts.Tag.ToString()))
                {
                    xe.InnerText = texts.Text;
                    if (DataCenter.uiEditPlay != null)
                    {
                        //如果延迟重绘，则保存当前修改参数
                        DataCenter.uiEditPlay.ContinueEditToRefresh(300);
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Set true by the constructor and cleared by SetMatterData; see
        /// cbCity_SelectedIndexChanged for its effect.
        /// </summary>
        bool binit = false;
        /// <summary>
        /// 包含数据
        /// </summary>
        /// <param name="dc"></param>
        public void SetData(DataCenter dc)
        {
            // Stores the data center and relabels the check boxes.
            dataMain = dc;
            RefreshFace();
        }
        /// <summary>
        /// 刷新显示界面
        /// </summary>
        public void RefreshFace()
        {
            // Check box captions come from DataCenter.GetValueByKey; note that the humidity box is
            // looked up with "humidity" while its Tag is "humi".
            chkCity.Text = DataCenter.GetValueByKey("city", 3);
            chkTempdiff.Text = DataCenter.GetValueByKey("tempdiff", 3);
            chkWindpower.Text = DataCenter.GetValueByKey("wind", 3);
            chkAir.Text = DataCenter.GetValueByKey("air", 3);
            chkUV.Text = DataCenter.GetValueByKey("uv", 3);
            chkTemperature.Text = DataCenter.GetValueByKey("temp", 3);
            chkHumidity.Text = DataCenter.GetValueByKey("humidity", 3);
            chkAirPress.Text = DataCenter.GetValueByKey("gas", 3);
        }
    }
}
