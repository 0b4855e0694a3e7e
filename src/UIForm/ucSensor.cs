/*
 * Edits the temperature, humidity and brightness settings held in one XML element and its source
 * child, and keeps check boxes, unit radio buttons, text boxes and number fields in step with that
 * XML. SetMatterData loads the controls with blLoad raised, so the change handlers it sets off
 * return early instead of writing back. Later, check box and radio handlers write each reading's
 * _mode and a default value, number fields write the rate entries, and text boxes store their text
 * as attributes on the source element. Text edits go through Do, which restarts a 350 ms timer;
 * when that timer runs out, SetTxtSource joins the enabled texts into the source element's inner
 * text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using elvelia.FunctionClass;

namespace elvelia.UIForm
{
    /// <summary>
    /// Callers pass the data center to SetData and the element to edit to SetMatterData; the
    /// handlers do nothing until the second call supplies an element.
    /// </summary>
    public class ucSensor : UserControl
    {
        private DataCenter dataMain;
        /// <summary>
        /// Element being edited. Its children are matched by their name attribute: temperature,
        /// humidity, brightness and the three rate entries.
        /// </summary>
        private XmlElement xeMatter = null;
        /// <summary>
        /// The source child of xeMatter. Its _temptxt, _humitxt and _brigtxt attributes keep each
        /// text box's text, and its inner text receives the joined result.
        /// </summary>
        private XmlElement xeSource = null;
        /// <summary>
        /// True only while SetMatterData fills the controls, so the CheckedChanged, TextChanged and
        /// number-field handlers it triggers return at once.
        /// </summary>
        private bool blLoad = false;
        /// <summary>
        /// Separator choice made by SetMul: true joins the texts with CRLF, false joins them with a
        /// space.
        /// </summary>
        private bool bmul;
        /// <summary>
        /// Debounce timer. Do creates it, and timer_Tick disposes and nulls it when it fires.
        /// </summary>
        private Timer timer;
        /// <summary>
        /// Ticks left before the timer fires; every Do call resets it to 2.
        /// </summary>
        private byte bcount = 0;
        private IContainer components;
        private RadioButton rbtnCelsius;
        private RadioButton rbtnFahrenheit;
        private CheckBox chkBrightness;
        private CheckBox chkHumidity;
        private CheckBox chkTemperature;
        private TextBox txtHumi;
        private TextBox txtBrig;
        private TextBox txtTemp;
        private GroupBox grpTHB;
        private Label lblBrig;
        private Label lblHumi;
        private Label lblTemp;
        private Label lblTempTip;
        private Label lblBrigTip;
        private Label lblHumiTip;
        /// <summary>
        /// Rate entry fields. All three raise textModifyEvent into cnTemp_textModifyEvent.
        /// </summary>
        private elvelia.CControl.ccNumTxt cnTemp;
        private elvelia.CControl.ccNumTxt cnBrig;
        private elvelia.CControl.ccNumTxt cnHumi;

        /// <summary>
        /// Loads the controls from xematter. Temperature and humidity rates are stored as ten times
        /// the shown value, so "255" shows as 25 by integer division, and an unparsable value shows
        /// 0. The brightness rate is shown as stored. If no source child is found, xeMatter is
        /// still replaced but the controls keep their old state.
        /// </summary>
        public void SetMatterData(XmlElement xematter)
        {
            if (xeMatter != xematter)
                xeMatter = xematter;
            xeSource = XmlOperate.GetXmlByName(xematter, "source", 0);
            if (xeSource == null)
                return;
            int i;
            // Raised before any control is touched, so the handlers set off below don't write the
            // loaded values back or restart the timer.
            blLoad = true;

            foreach (XmlElement xe in xematter.ChildNodes)
            {
                switch (xe.GetAttribute("name"))
                {
                    case "temperaturerate":
                        int.TryParse(xe.InnerText, out i);
                        i /= 10;
                        cnTemp.Text = i + string.Empty;
                        break;
                    case "humidityrate":
                        int.TryParse(xe.InnerText, out i);
                        i /= 10;
                        cnHumi.Text = i + string.Empty;
                        break;
                    case "brightnessrate":
                        cnBrig.Text = xe.InnerText;
                        break;
                    case "temperature":
                        // Mode 10 selects Celsius and 11 selects Fahrenheit. Any other value,
                        // including a missing attribute read as empty, turns temperature off and
                        // clears both radio buttons.
                        switch (xe.GetAttribute("_mode"))
                        {
                            case "10":
                                chkTemperature.Checked = true;
                                rbtnCelsius.Checked = true;
                                cnTemp.Enabled = true;
                                txtTemp.Enabled = true;
                                txtTemp.Enabled = (rbtnCelsius.Enabled = rbtnFahrenheit.Enabled = true);
                                txtTemp.Text = null;
                                txtTemp.Text = xeSource.GetAttribute("_temptxt");
                                break;
                            case "11":
                                chkTemperature.Checked = true;
                                rbtnFahrenheit.Checked = true;
                                cnTemp.Enabled = true;
                                txtTemp.Enabled = true;
                                txtTemp.Enabled = (rbtnCelsius.Enabled = rbtnFahrenheit.Enabled = true);
                                txtTemp.Text = null;
                                txtTemp.Text = xeSource.GetAttribute("_temptxt");
                                break;
                            default:
                                cnTemp.Enabled = false;
                                chkTemperature.Checked = false;
                                rbtnCelsius.Checked = false;
                                rbtnFahrenheit.Checked = false;
                                txtTemp.Enabled = false;
                                txtTemp.Enabled = (rbtnCelsius.Enabled = rbtnFahrenheit.Enabled = false);
                                txtTemp.Text = null;
                                break;
                        }
                        break;
                    case "humidity":
                        // Only _mode "1" counts as on; the check box handler writes "0" for off.
                        chkHumidity.Checked = (xe.GetAttribute("_mode") == "1");
                        if (chkHumidity.Checked)
                        {
                            cnHumi.Enabled = true;
                            txtHumi.Enabled = true;
                            txtHumi.Text = null;
                            txtHumi.Text = xeSource.GetAttribute("_humitxt");
                        }
                        else
                        {
                            cnHumi.Enabled = false;
                            txtHumi.Enabled = false;
                            txtHumi.Text = null;
                        }
                        break;
                    case "brightness":
                        chkBrightness.Checked = (xe.GetAttribute("_mode") == "1");
                        if (chkBrightness.Checked)
                        {
                            cnBrig.Enabled = true;
                            txtBrig.Enabled = true;
                            txtBrig.Text = null;
                            txtBrig.Text = xeSource.GetAttribute("_brigtxt");
                        }
                        else
                        {
                            cnBrig.Enabled = false;
                            txtBrig.Enabled = false;
                            txtBrig.Text = null;
                        }
                        break;
                }
            }
            blLoad = false;
        }

        public ucSensor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stores the data center, then sets the captions. RefreshFace can also be called alone to
        /// reload the captions.
        /// </summary>
        public void SetData(DataCenter dc)
        {
            dataMain = dc;
            RefreshFace();
        }

        /// <summary>
        /// Captions come from DataCenter.GetValueByKey. The three extra-content labels share one
        /// caption.
        /// </summary>
        public void RefreshFace()
        {
            rbtnCelsius.Text = DataCenter.GetValueByKey("tempcels", 3);
            rbtnFahrenheit.Text = DataCenter.GetValueByKey("tempfahr", 3);
            chkTemperature.Text = DataCenter.GetValueByKey("temperature", 3);
            chkHumidity.Text = DataCenter.GetValueByKey("humidity", 3);
            chkBrightness.Text = DataCenter.GetValueByKey("brightness", 3);
            lblTemp.Text = lblHumi.Text = lblBrig.Text = DataCenter.GetValueByKey("extracontent", 3);
        }

        /// <summary>
        /// Writes mode 10 to the temperature element only when this button becomes checked. When
        /// Fahrenheit is chosen and this button unchecks, it only calls XmmlUpdate. Setting
        /// txtTemp.Text triggers txt_TextChanged, which saves _temptxt and schedules the rebuild of
        /// the joined text.
        /// </summary>
        private void rbCelsius_CheckedChanged(object sender, EventArgs e)
        {
            if (blLoad || xeMatter == null)
                return;
            if (rbtnCelsius.Checked)
            {
                foreach (XmlElement xe in xeMatter)
                {
                    if (xe.GetAttribute("name") == "temperature")
                    {
                        xe.SetAttribute("_mode", "10");
                        break;
                    }
                }
                txtTemp.Text = "%tAºC";
            }
            DataCenter.XmmlUpdate();
        }

        /// <summary>
        /// Mirror of the Celsius handler, writing mode 11 and the %tB placeholder.
        /// </summary>
        private void rbFahrenheit_CheckedChanged(object sender, EventArgs e)
        {
            if (blLoad || xeMatter == null)
                return;
            if (rbtnFahrenheit.Checked)
            {
                foreach (XmlElement xe in xeMatter)
                {
                    if (xe.GetAttribute("name") == "temperature")
                    {
                        xe.SetAttribute("_mode", "11");
                        break;
                    }
                }
                txtTemp.Text = "%tBºF";
            }
            DataCenter.XmmlUpdate();
        }

        /// <summary>
        /// Shared by the three check boxes, which it tells apart by Tag. Turning a reading on
        /// writes its _mode and a default value to the matching child of xeMatter (temperature 30,
        /// humidity 50, brightness 100) and puts a placeholder in its text box. Turning a reading
        /// off writes mode 0, empty inner text and an empty text box. The text box change then runs
        /// txt_TextChanged, so the joined source text is rebuilt after the debounce.
        /// </summary>
        private void cbo_CheckedChanged(object sender, EventArgs e)
        {
            if (blLoad || xeMatter == null)
                return;
            CheckBox chk = sender as CheckBox;
            switch (chk.Tag.ToString())
            {
                case "temp":
                    txtTemp.Enabled = rbtnCelsius.Enabled = rbtnFahrenheit.Enabled = chk.Checked;
                    foreach (XmlElement xe in xeMatter)
                    {
                        if (xe.GetAttribute("name") == "temperature")
                        {
                            // Turning temperature on writes Celsius (mode 10) with the default 30,
                            // as rbtnCelsius is checked just after this, and its handler does not
                            // run when it is checked already. Turning temperature off writes
                            // mode 0 with empty text, which the load code reads as off.
                            if (chk.Checked)
                            {
                                xe.SetAttribute("_mode", "10");
                                xe.InnerText = "30";
                            }
                            else
                            {
                                xe.SetAttribute("_mode", "0");
                                xe.InnerText = "";
                            }
                            break;
                        }
                    }
                    if (chk.Checked)
                    {
                        rbtnCelsius.Checked = true;
                        txtTemp.Text = "%tAºC";
                    }
                    else
                    {
                        txtTemp.Text = "";
                    }
                    break;
                case "humi":
                    txtHumi.Enabled = chk.Checked;
                    foreach (XmlElement xe in xeMatter)
                    {
                        if (xe.GetAttribute("name") == "humidity")
                        {
                            if (chk.Checked)
                            {
                                xe.SetAttribute("_mode", "1");
                                xe.InnerText = "50";
                            }
                            else
                            {
                                xe.SetAttribute("_mode", "0");
                                xe.InnerText = "";
                            }
                            break;
                        }
                    }
                    if (chk.Checked)
                    {
                        txtHumi.Text = "%hA%";
                    }
                    else
                    {
                        txtHumi.Text = "";
                    }
                    break;
                case "brig":
                    txtBrig.Enabled = chk.Checked;
                    foreach (XmlElement xe in xeMatter)
                    {
                        if (xe.GetAttribute("name") == "brightness")
                        {
                            if (chk.Checked)
                            {
                                xe.SetAttribute("_mode", "1");
                                xe.InnerText = "100";
                            }
                            else
                            {
                                xe.SetAttribute("_mode", "0");
                                xe.InnerText = "";
                            }
                            break;
                        }
                    }
                    if (chk.Checked)
                    {
                        txtBrig.Text = "%bA";
                    }
                    else
                    {
                        txtBrig.Text = "";
                    }
                    break;
            }
            DataCenter.XmmlUpdate();
        }

        /// <summary>
        /// Reads the options attribute of every text element under each format child, drops the
        /// first two characters and parses the rest as hex; bmul is true when bit 0 is clear. For
        /// example, "0x03" gives 3, where bit 0 is set, so bmul is false. A missing or short
        /// attribute leaves a at 0, so bmul is true. With several text elements the last one wins;
        /// with none, bmul keeps its earlier value.
        /// </summary>
        private void SetMul()
        {
            if (xeMatter == null)
                return;

            foreach (XmlElement xe in xeMatter.ChildNodes)
            {
                if (xe.Name != "format")
                    continue;
                foreach (XmlElement xf in xe.ChildNodes)
                {
                    if (xf.Name != "text")
                        continue;
                    string s = xf.GetAttribute("options");
                    uint a = 0;
                    if (s != null && s.Length > 2)
                        uint.TryParse(s.Substring(2), System.Globalization.NumberStyles.HexNumber, null, out a);
                    bmul = ((a & 0x01) == 0);
                }
            }
        }

        /// <summary>
        /// Shared by the three text boxes. It saves the text under the attribute picked by the
        /// box's Tag, the same attribute SetMatterData reads back. It then calls Do in mode 2,
        /// which only restarts the debounce.
        /// </summary>
        private void txt_TextChanged(object sender, EventArgs e)
        {
            if (blLoad || xeSource == null)
                return;
            TextBox txt = sender as TextBox;
            switch (txt.Tag.ToString())
            {
                case "temp":
                    xeSource.SetAttribute("_temptxt", txt.Text);
                    break;
                case "humi":
                    xeSource.SetAttribute("_humitxt", txt.Text);
                    break;
                case "brig":
                    xeSource.SetAttribute("_brigtxt", txt.Text);
                    break;
            }
            Do(null, null, null, 2);
        }

        /// <summary>
        /// Joins the texts of the checked readings in the fixed order temperature, humidity,
        /// brightness, going by the check boxes rather than the XML. Take Temperature and Humidity
        /// checked with texts "%tAºC" and "%hA%": bmul true gives "%tAºC", CRLF, "%hA%", and false
        /// gives "%tAºC %hA%". A separator is added only after a non-empty result, so an empty
        /// first text leaves no leading separator.
        /// </summary>
        private void SetTxtSource()
        {
            // SetMul runs first so the separator follows the current options attribute.
            SetMul();
            string cont = string.Empty;
            if (bmul)
            {
                if (chkTemperature.Checked)
                {
                    cont = txtTemp.Text;
                }
                if (chkHumidity.Checked)
                {
                    if (!string.IsNullOrEmpty(cont))
                    {
                        cont += "\r\n" + txtHumi.Text;
                    }
                    else
                    {
                        cont = txtHumi.Text;
                    }
                }
                if (chkBrightness.Checked)
                {
                    if (!string.IsNullOrEmpty(cont))
                    {
                        cont += "\r\n" + txtBrig.Text;
                    }
                    else
                    {
                        cont = txtBrig.Text;
                    }
                }
                xeSource.InnerText = cont;
            }
            else
            {
                if (chkTemperature.Checked)
                {
                    cont = txtTemp.Text;
                }
                if (chkHumidity.Checked)
                {
                    if (!string.IsNullOrEmpty(cont))
                    {
                        cont += " " + txtHumi.Text;
                    }
                    else
                    {
                        cont = txtHumi.Text;
                    }
                }
                if (chkBrightness.Checked)
                {
                    if (!string.IsNullOrEmpty(cont))
                    {
                        cont += " " + txtBrig.Text;
                    }
                    else
                    {
                        cont = txtBrig.Text;
                    }
                }
                xeSource.InnerText = cont;
            }
            DataCenter.RefreshXmml();
        }

        /// <summary>
        /// Each call restarts the debounce: bcount goes back to 2, and a timer is created only if
        /// none is running. Mode 0 writes sval as xe's inner text, mode 1 sets attribute sname to
        /// sval, and mode 2 or any other value writes nothing. xe is used only in modes 0 and 1.
        /// </summary>
        public void Do(XmlElement xe, String sval, String sname, byte bmode)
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
                case 2:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Counts down on each 350 ms tick. Starting from 2, three ticks pass, about 1050 ms after
        /// the last Do call, before SetTxtSource runs. The timer is then disposed and cleared, so
        /// the next Do creates a new one. The decrement that follows wraps bcount on the byte until
        /// Do sets it back to 2.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            if (bcount == 0)
            {
                timer.Enabled = false;
                SetTxtSource();
                timer.Dispose();
                timer = null;
            }
            bcount--;
        }

        /// <summary>
        /// Shared by the three number fields, which it tells apart by Tag. Takes the rate element
        /// returned by XmlOperate.SetProperty, marks it type 1 and stores the number. Temperature
        /// and humidity are stored times ten, as SetMatterData expects, so 25 is saved as "250";
        /// brightness 80 is saved as "80". Text that fails to parse saves 0, and an unknown Tag
        /// only refreshes.
        /// </summary>
        private void cnTemp_textModifyEvent(object sender)
        {
            if (blLoad || xeMatter == null)
                return;
            XmlElement xe = null;
            elvelia.CControl.ccNumTxt cnt = sender as elvelia.CControl.ccNumTxt;
            switch (cnt.Tag.ToString())
            {
                case "temp":
                    xe = XmlOperate.SetProperty(xeMatter, "temperaturerate");
                    break;
                case "humi":
                    xe = XmlOperate.SetProperty(xeMatter, "humidityrate");
                    break;
                case "brig":
                    xe = XmlOperate.SetProperty(xeMatter, "brightnessrate");
                    break;
            }
            if (xe != null)
            {
                xe.SetAttribute("type", "1");

                int rate;
                int.TryParse(cnt.Text, out rate);
                if (cnt.Tag.ToString() != "brig")
                    rate *= 10;
                xe.InnerText = rate.ToString();
            }
            DataCenter.RefreshXmml();
        }

        /// <summary>
        /// Disposes the designer container when managed resources are released, then disposes the
        /// base control.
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
        /// Builds the layout and wires the handlers. The Tag values "temp", "humi" and "brig" set
        /// here are the keys the shared handlers switch on. Text boxes and number fields start
        /// disabled until a reading is turned on, or loaded as on.
        /// </summary>
        private void InitializeComponent()
        {
            this.rbtnCelsius = new System.Windows.Forms.RadioButton();
            this.rbtnFahrenheit = new System.Windows.Forms.RadioButton();
            this.chkBrightness = new System.Windows.Forms.CheckBox();
            this.chkHumidity = new System.Windows.Forms.CheckBox();
            this.chkTemperature = new System.Windows.Forms.CheckBox();
            this.txtHumi = new System.Windows.Forms.TextBox();
            this.txtBrig = new System.Windows.Forms.TextBox();
            this.txtTemp = new System.Windows.Forms.TextBox();
            this.grpTHB = new System.Windows.Forms.GroupBox();
            this.lblBrigTip = new System.Windows.Forms.Label();
            this.lblHumiTip = new System.Windows.Forms.Label();
            this.lblTempTip = new System.Windows.Forms.Label();
            this.lblBrig = new System.Windows.Forms.Label();
            this.lblHumi = new System.Windows.Forms.Label();
            this.lblTemp = new System.Windows.Forms.Label();
            this.cnBrig = new elvelia.CControl.ccNumTxt();
            this.cnHumi = new elvelia.CControl.ccNumTxt();
            this.cnTemp = new elvelia.CControl.ccNumTxt();
            this.grpTHB.SuspendLayout();
            this.SuspendLayout();
            // 
            // rbtnCelsius
            // 
            this.rbtnCelsius.AutoSize = true;
            this.rbtnCelsius.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.rbtnCelsius.Location = new System.Drawing.Point(116, 11);
            this.rbtnCelsius.Name = "rbtnCelsius";
            this.rbtnCelsius.Size = new System.Drawing.Size(58, 18);
            this.rbtnCelsius.TabIndex = 2;
            this.rbtnCelsius.Text = "celsius";
            this.rbtnCelsius.UseVisualStyleBackColor = true;
            this.rbtnCelsius.CheckedChanged += new System.EventHandler(this.rbCelsius_CheckedChanged);
            // 
            // rbtnFahrenheit
            // 
            this.rbtnFahrenheit.AutoSize = true;
            this.rbtnFahrenheit.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.rbtnFahrenheit.Location = new System.Drawing.Point(192, 11);
            this.rbtnFahrenheit.Name = "rbtnFahrenheit";
            this.rbtnFahrenheit.Size = new System.Drawing.Size(80, 18);
            this.rbtnFahrenheit.TabIndex = 3;
            this.rbtnFahrenheit.Text = "fahrenheit";
            this.rbtnFahrenheit.UseVisualStyleBackColor = true;
            this.rbtnFahrenheit.CheckedChanged += new System.EventHandler(this.rbFahrenheit_CheckedChanged);
            // 
            // chkBrightness
            // 
            this.chkBrightness.AutoSize = true;
            this.chkBrightness.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chkBrightness.Location = new System.Drawing.Point(12, 99);
            this.chkBrightness.Name = "chkBrightness";
            this.chkBrightness.Size = new System.Drawing.Size(80, 18);
            this.chkBrightness.TabIndex = 7;
            this.chkBrightness.Tag = "brig";
            this.chkBrightness.Text = "brightness";
            this.chkBrightness.UseVisualStyleBackColor = true;
            this.chkBrightness.CheckedChanged += new System.EventHandler(this.cbo_CheckedChanged);
            // 
            // chkHumidity
            // 
            this.chkHumidity.AutoSize = true;
            this.chkHumidity.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chkHumidity.Location = new System.Drawing.Point(12, 56);
            this.chkHumidity.Name = "chkHumidity";
            this.chkHumidity.Size = new System.Drawing.Size(70, 18);
            this.chkHumidity.TabIndex = 5;
            this.chkHumidity.Tag = "humi";
            this.chkHumidity.Text = "humidity";
            this.chkHumidity.UseVisualStyleBackColor = true;
            this.chkHumidity.CheckedChanged += new System.EventHandler(this.cbo_CheckedChanged);
            // 
            // chkTemperature
            // 
            this.chkTemperature.AutoSize = true;
            this.chkTemperature.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chkTemperature.Location = new System.Drawing.Point(12, 11);
            this.chkTemperature.Name = "chkTemperature";
            this.chkTemperature.Size = new System.Drawing.Size(93, 18);
            this.chkTemperature.TabIndex = 1;
            this.chkTemperature.Tag = "temp";
            this.chkTemperature.Text = "temperature";
            this.chkTemperature.UseVisualStyleBackColor = true;
            this.chkTemperature.CheckedChanged += new System.EventHandler(this.cbo_CheckedChanged);
            // 
            // txtHumi
            // 
            this.txtHumi.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtHumi.Enabled = false;
            this.txtHumi.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtHumi.Location = new System.Drawing.Point(113, 72);
            this.txtHumi.Name = "txtHumi";
            this.txtHumi.Size = new System.Drawing.Size(115, 22);
            this.txtHumi.TabIndex = 6;
            this.txtHumi.Tag = "humi";
            this.txtHumi.TextChanged += new System.EventHandler(this.txt_TextChanged);
            // 
            // txtBrig
            // 
            this.txtBrig.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBrig.Enabled = false;
            this.txtBrig.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtBrig.Location = new System.Drawing.Point(113, 117);
            this.txtBrig.Name = "txtBrig";
            this.txtBrig.Size = new System.Drawing.Size(115, 22);
            this.txtBrig.TabIndex = 8;
            this.txtBrig.Tag = "brig";
            this.txtBrig.TextChanged += new System.EventHandler(this.txt_TextChanged);
            // 
            // txtTemp
            // 
            this.txtTemp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtTemp.Enabled = false;
            this.txtTemp.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtTemp.Location = new System.Drawing.Point(113, 32);
            this.txtTemp.Name = "txtTemp";
            this.txtTemp.Size = new System.Drawing.Size(115, 22);
            this.txtTemp.TabIndex = 4;
            this.txtTemp.Tag = "temp";
            this.txtTemp.TextChanged += new System.EventHandler(this.txt_TextChanged);
            // 
            // grpTHB
            // 
            this.grpTHB.Controls.Add(this.cnBrig);
            this.grpTHB.Controls.Add(this.cnHumi);
            this.grpTHB.Controls.Add(this.cnTemp);
            this.grpTHB.Controls.Add(this.lblBrigTip);
            this.grpTHB.Controls.Add(this.lblHumiTip);
            this.grpTHB.Controls.Add(this.lblTempTip);
            this.grpTHB.Controls.Add(this.lblBrig);
            this.grpTHB.Controls.Add(this.lblHumi);
            this.grpTHB.Controls.Add(this.lblTemp);
            this.grpTHB.Controls.Add(this.rbtnCelsius);
            this.grpTHB.Controls.Add(this.txtHumi);
            this.grpTHB.Controls.Add(this.txtBrig);
            this.grpTHB.Controls.Add(this.chkBrightness);
            this.grpTHB.Controls.Add(this.txtTemp);
            this.grpTHB.Controls.Add(this.chkHumidity);
            this.grpTHB.Controls.Add(this.chkTemperature);
            this.grpTHB.Controls.Add(this.rbtnFahrenheit);
            this.grpTHB.Location = new System.Drawing.Point(3, 0);
            this.grpTHB.Name = "grpTHB";
            this.grpTHB.Size = new System.Drawing.Size(292, 143);
            this.grpTHB.TabIndex = 0;
            this.grpTHB.TabStop = false;
            // 
            // lblBrigTip
            // 
            this.lblBrigTip.AutoSize = true;
            this.lblBrigTip.Font = new System.Drawing.Font("Tahoma", 8F);
            this.lblBrigTip.Location = new System.Drawing.Point(259, 122);
            this.lblBrigTip.Name = "lblBrigTip";
            this.lblBrigTip.Size = new System.Drawing.Size(31, 13);
            this.lblBrigTip.TabIndex = 9;
            this.lblBrigTip.Text = "%bA";
            // 
            // lblHumiTip
            // 
            this.lblHumiTip.AutoSize = true;
            this.lblHumiTip.Font = new System.Drawing.Font("Tahoma", 8F);
            this.lblHumiTip.Location = new System.Drawing.Point(259, 77);
            this.lblHumiTip.Name = "lblHumiTip";
            this.lblHumiTip.Size = new System.Drawing.Size(31, 13);
            this.lblHumiTip.TabIndex = 9;
            this.lblHumiTip.Text = "%hA";
            // 
            // lblTempTip
            // 
            this.lblTempTip.AutoSize = true;
            this.lblTempTip.Font = new System.Drawing.Font("Tahoma", 8F);
            this.lblTempTip.Location = new System.Drawing.Point(259, 37);
            this.lblTempTip.Name = "lblTempTip";
            this.lblTempTip.Size = new System.Drawing.Size(29, 13);
            this.lblTempTip.TabIndex = 9;
            this.lblTempTip.Text = "%tA";
            // 
            // lblBrig
            // 
            this.lblBrig.AutoSize = true;
            this.lblBrig.Location = new System.Drawing.Point(28, 123);
            this.lblBrig.Name = "lblBrig";
            this.lblBrig.Size = new System.Drawing.Size(30, 14);
            this.lblBrig.TabIndex = 0;
            this.lblBrig.Text = "text";
            // 
            // lblHumi
            // 
            this.lblHumi.AutoSize = true;
            this.lblHumi.Location = new System.Drawing.Point(28, 78);
            this.lblHumi.Name = "lblHumi";
            this.lblHumi.Size = new System.Drawing.Size(30, 14);
            this.lblHumi.TabIndex = 0;
            this.lblHumi.Text = "text";
            // 
            // lblTemp
            // 
            this.lblTemp.AutoSize = true;
            this.lblTemp.Location = new System.Drawing.Point(28, 34);
            this.lblTemp.Name = "lblTemp";
            this.lblTemp.Size = new System.Drawing.Size(30, 14);
            this.lblTemp.TabIndex = 0;
            this.lblTemp.Text = "text";
            // 
            // cnBrig
            // 
            this.cnBrig.bNegSign = false;
            this.cnBrig.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cnBrig.Enabled = false;
            this.cnBrig.Font = new System.Drawing.Font("Tahoma", 8F);
            this.cnBrig.iMax = 0;
            this.cnBrig.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.cnBrig.iMin = 0;
            this.cnBrig.Location = new System.Drawing.Point(229, 118);
            this.cnBrig.MaximumSize = new System.Drawing.Size(150, 20);
            this.cnBrig.MaxLength = 6;
            this.cnBrig.MinimumSize = new System.Drawing.Size(25, 17);
            this.cnBrig.Name = "cnBrig";
            this.cnBrig.ShortcutsEnabled = false;
            this.cnBrig.Size = new System.Drawing.Size(30, 20);
            this.cnBrig.TabIndex = 10;
            this.cnBrig.Tag = "brig";
            this.cnBrig.WordWrap = false;
            this.cnBrig.textModifyEvent += new elvelia.CControl.ccNumTxt.TextModifyEvent(this.cnTemp_textModifyEvent);
            // 
            // cnHumi
            // 
            this.cnHumi.bNegSign = false;
            this.cnHumi.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cnHumi.Enabled = false;
            this.cnHumi.Font = new System.Drawing.Font("Tahoma", 8F);
            this.cnHumi.iMax = 0;
            this.cnHumi.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.cnHumi.iMin = 0;
            this.cnHumi.Location = new System.Drawing.Point(229, 74);
            this.cnHumi.MaximumSize = new System.Drawing.Size(150, 20);
            this.cnHumi.MaxLength = 6;
            this.cnHumi.MinimumSize = new System.Drawing.Size(25, 17);
            this.cnHumi.Name = "cnHumi";
            this.cnHumi.ShortcutsEnabled = false;
            this.cnHumi.Size = new System.Drawing.Size(30, 20);
            this.cnHumi.TabIndex = 10;
            this.cnHumi.Tag = "humi";
            this.cnHumi.WordWrap = false;
            this.cnHumi.textModifyEvent += new elvelia.CControl.ccNumTxt.TextModifyEvent(this.cnTemp_textModifyEvent);
            // 
            // cnTemp
            // 
            this.cnTemp.bNegSign = false;
            this.cnTemp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cnTemp.Enabled = false;
            this.cnTemp.Font = new System.Drawing.Font("Tahoma", 8F);
            this.cnTemp.iMax = 0;
            this.cnTemp.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.cnTemp.iMin = 0;
            this.cnTemp.Location = new System.Drawing.Point(229, 33);
            this.cnTemp.MaximumSize = new System.Drawing.Size(150, 20);
            this.cnTemp.MaxLength = 6;
            this.cnTemp.MinimumSize = new System.Drawing.Size(25, 17);
            this.cnTemp.Name = "cnTemp";
            this.cnTemp.ShortcutsEnabled = false;
            this.cnTemp.Size = new System.Drawing.Size(30, 20);
            this.cnTemp.TabIndex = 10;
            this.cnTemp.Tag = "temp";
            this.cnTemp.WordWrap = false;
            this.cnTemp.textModifyEvent += new elvelia.CControl.ccNumTxt.TextModifyEvent(this.cnTemp_textModifyEvent);
            // 
            // ucSensor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(244)))), ((int)(((byte)(243)))));
            this.Controls.Add(this.grpTHB);
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.Name = "ucSensor";
            this.Size = new System.Drawing.Size(308, 151);
            this.grpTHB.ResumeLayout(false);
            this.grpTHB.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
