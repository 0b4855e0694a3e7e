/*
 * A settings panel that lists audio and video capture devices from the native avtools.dll and
 * keeps its selections in sync with property children of an XML element. The constructor fills the
 * two device lists once. SetCapVideo then queries one video device for its supported standards and
 * input types, storing their codes in lists that stay position-aligned with the two combo boxes.
 * SetMatterData loads values from the XML with bAutoUpdate cleared, so the change handlers stay
 * silent, and writes defaults for any input or standard the XML lacks. Afterwards each user change
 * is written back through XmlOperate.SetProperty and followed by DataCenter.RefreshXmml.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Xml;
using elvelia.FunctionClass;

namespace elvelia.UIForm
{
    public partial class ucVideo : UserControl
    {
        /// <summary>
        /// Input type names in code order: a code c returned by the device maps to entry c-1, so
        /// code 1 is "Tuner" and code 2 is "Composite".
        /// </summary>
        const string strInputTypes = "Tuner,Composite,SVideo,RGB,YRYBY,SerialDigital,ParallelDigital,SCSI,AUX,1394,USB,VideoDecoder,VideoEncoder,SCART,Black";
        private DataCenter dataMain;
        /// <summary>
        /// The element whose "property" and "source" children are loaded from and written to; while
        /// it is null every change handler returns early.
        /// </summary>
        private XmlElement xmlMatter;
        /// <summary>
        /// Gate for the change handlers: false while values are being loaded, so programmatic
        /// selection changes are not written back. It starts false, so nothing is written until
        /// SetMatterData has finished once.
        /// </summary>
        private bool bAutoUpdate;
        /// <summary>
        /// Input type codes, kept in the same order as the capinputsel items so that a combo
        /// position indexes the matching code.
        /// </summary>
        private ArrayList alinputs;
        /// <summary>
        /// Format bit values, aligned with the capstandardsel items in the same way.
        /// </summary>
        private ArrayList alformats;
        /// <summary>
        /// bPort and bFmt record whether a "videoport" or "videofmt" property was seen during the
        /// current load; when one stays false, LoadAVCapMatter writes a default for it.
        /// </summary>
        private bool bPort;
        private bool bFmt;
        /// <summary>
        /// Opens an enumerator over one device class; this control passes 0 for audio and 1 for
        /// video and treats a zero handle as having no devices.
        /// </summary>
        [DllImport("avtools.dll")]
        private static extern IntPtr CaptureClassEnumeratorOpen(int nClass);
        [DllImport("avtools.dll")]
        private static extern void CaptureClassEnumeratorClose(IntPtr hEnum);
        /// <summary>
        /// Fills strName with the next device name; the constructor keeps querying while the result
        /// is positive and stops at the first result of 0 or less.
        /// </summary>
        [DllImport("avtools.dll")]
        private static extern int CaptureClassEnumeratorQuery(IntPtr hEnum, [MarshalAs(UnmanagedType.LPArray, SizeConst = 1024), Out]byte[] strName, int nSize);
        [DllImport("avtools.dll")]
        private static extern void CaptureDeviceFree(IntPtr hCapSample);
        /// <summary>
        /// Returns a handle for the device at nIndex of a class, together with its supported-format
        /// bitmask; SetCapVideo releases a non-zero handle with CaptureDeviceFree.
        /// </summary>
        [DllImport("avtools.dll")]
        private static extern IntPtr CaptureDeviceGetSample(int nClass, int nIndex, out int nFormat);
        /// <summary>
        /// Returns the input type code at nIndex; SetCapVideo reads indexes 0, 1, 2 and so on until
        /// the result is 0.
        /// </summary>
        [DllImport("avtools.dll")]
        private static extern int CaptureDeviceQueryInput(IntPtr hCapSample, int nIndex);

        /// <summary>
        /// Rebuilds the input and standard lists for the video device at position index in
        /// capvideosel, and enables the dependent controls only when at least one input was found.
        /// An index past the end of the list is treated as -1, which leaves both lists empty and
        /// the controls disabled.
        /// </summary>
        public void SetCapVideo(int index)
        {
            IntPtr hCap;
            int nbInput = 0;
            string[] strtypes = strInputTypes.Split(',');
            // Both combos and their code lists are cleared together so their positions stay
            // aligned; any earlier selection in them is lost.
            this.capinputsel.Items.Clear();
            this.alinputs.Clear();
            this.capstandardsel.Items.Clear();
            this.alformats.Clear();
            if (index >= this.capvideosel.Items.Count)
            {
                index = -1;
            }
            if (index >= 0)
            {
                // This may raise capvideosel_SelectedIndexChanged, which writes "videocap" only
                // when bAutoUpdate is true.
                this.capvideosel.SelectedIndex = index;
                int nFormat = 0;
                // Any exception from the native calls, such as a missing avtools.dll, is
                // swallowed, and the lists keep whatever was added before it.
                try
                {
                    // Class 1 is the class the constructor enumerated into capvideosel, so index
                    // refers to the same device.
                    hCap = CaptureDeviceGetSample(1, index, out nFormat);
                    if (hCap != IntPtr.Zero)
                    {
                        // Each set bit of the mask adds one standard name and its bit value at the
                        // same position. For example, nFormat = 17 (1 + 16) gives NTSC_M and PAL_B
                        // with alformats [1, 16]. Bits 8 and 64 have no entry and are ignored.
                        if ((nFormat & 1) == 1)
                        {
                            this.capstandardsel.Items.Add("NTSC_M");
                            this.alformats.Add(1);
                        }
                        if ((nFormat & 2) == 2)
                        {
                            this.capstandardsel.Items.Add("NTSC_M_J");
                            this.alformats.Add(2);
                        }
                        if ((nFormat & 4) == 4)
                        {
                            this.capstandardsel.Items.Add("NTSC_433");
                            this.alformats.Add(4);
                        }
                        if ((nFormat & 16) == 16)
                        {
                            this.capstandardsel.Items.Add("PAL_B");
                            this.alformats.Add(16);
                        }
                        if ((nFormat & 32) == 32)
                        {
                            this.capstandardsel.Items.Add("PAL_D");
                            this.alformats.Add(32);
                        }
                        if ((nFormat & 128) == 128)
                        {
                            this.capstandardsel.Items.Add("PAL_H");
                            this.alformats.Add(128);
                        }
                        if ((nFormat & 256) == 256)
                        {
                            this.capstandardsel.Items.Add("PAL_I");
                            this.alformats.Add(256);
                        }
                        if ((nFormat & 512) == 512)
                        {
                            this.capstandardsel.Items.Add("PAL_M");
                            this.alformats.Add(512);
                        }
                        if ((nFormat & 1024) == 1024)
                        {
                            this.capstandardsel.Items.Add("PAL_N");
                            this.alformats.Add(1024);
                        }
                        if ((nFormat & 2048) == 2048)
                        {
                            this.capstandardsel.Items.Add("PAL_60");
                            this.alformats.Add(2048);
                        }
                        if ((nFormat & 4096) == 4096)
                        {
                            this.capstandardsel.Items.Add("SECAM_B");
                            this.alformats.Add(4096);
                        }
                        if ((nFormat & 8192) == 8192)
                        {
                            this.capstandardsel.Items.Add("SECAM_D");
                            this.alformats.Add(8192);
                        }
                        if ((nFormat & 16384) == 16384)
                        {
                            this.capstandardsel.Items.Add("SECAM_G");
                            this.alformats.Add(16384);
                        }
                        if ((nFormat & 32768) == 32768)
                        {
                            this.capstandardsel.Items.Add("SECAM_H");
                            this.alformats.Add(32768);
                        }
                        if ((nFormat & 65536) == 65536)
                        {
                            this.capstandardsel.Items.Add("SECAM_K");
                            this.alformats.Add(65536);
                        }
                        if ((nFormat & 131072) == 131072)
                        {
                            this.capstandardsel.Items.Add("SECAM_K1");
                            this.alformats.Add(131072);
                        }
                        if ((nFormat & 262144) == 262144)
                        {
                            this.capstandardsel.Items.Add("SECAM_L");
                            this.alformats.Add(262144);
                        }
                        if ((nFormat & 524288) == 524288)
                        {
                            this.capstandardsel.Items.Add("SECAM_L1");
                            this.alformats.Add(524288);
                        }
                        if ((nFormat & 1048576) == 1048576)
                        {
                            this.capstandardsel.Items.Add("PAL_N_COMBO");
                            this.alformats.Add(1048576);
                        }
                        // nFormat is reused here for input codes. nbInput advances after each
                        // call, so inputs 0, 1, 2 and so on are queried until a code of 0 ends the
                        // loop.
                        while ((nFormat = CaptureDeviceQueryInput(hCap, nbInput++)) != 0)
                        {
                            // Codes from 1 to 15 are listed; a code of 3 adds "SVideo" and stores
                            // 3. Codes above the table size or below zero are skipped, but the
                            // loop continues.
                            if (nFormat >= 0 && nFormat <= strtypes.Length)
                            {
                                this.capinputsel.Items.Add(strtypes[nFormat - 1]);
                                this.alinputs.Add(nFormat);
                            }
                        }
                        // The handle is freed only after both the mask and the inputs have been
                        // read from it.
                        CaptureDeviceFree(hCap);
                    }
                }
                catch
                {
                }
            }
            // Everything depends on inputs. With no input, the standard combo, the deinterlace box
            // and the channel field are disabled even if standards were found. With inputs, the
            // standard combo is enabled only when it also has items; otherwise its enabled state
            // is left as it was.
            if (this.capinputsel.Items.Count > 0)
            {
                this.capinputsel.Enabled = true;
                if (this.capstandardsel.Items.Count > 0)
                {
                    this.capstandardsel.Enabled = true;
                }
                this.capdeinterlacechk.Enabled = true;
                this.cnCapchannel.Enabled = true;
            }
            else
            {
                this.capinputsel.Enabled = false;
                this.capstandardsel.Enabled = false;
                this.capdeinterlacechk.Enabled = false;
                this.cnCapchannel.Enabled = false;
            }
        }

        /// <summary>
        /// Applies one "property" element, chosen by its name attribute, to the matching control;
        /// unknown names are ignored. Numeric text is read with int.TryParse, which yields 0 on
        /// failure, so unparsable text gives 0 rather than each case's default, while empty text
        /// keeps the default.
        /// </summary>
        private void LoadPropAVCap(XmlElement xmlProp)
        {
            string sname = xmlProp.GetAttribute("name");
            string text;
            int index;
            int n;
            switch (sname)
            {
                // This property must come before "videoport" and "videofmt" in the XML, because
                // SetCapVideo rebuilds the lists those cases search and clears their selections.
                // For example, text "abc" parses to 0 and selects the first device, while empty
                // text stays -1 and clears the lists.
                case "videocap":
                    text = xmlProp.InnerText;
                    index = -1;
                    if (text != null && text.Length > 0)
                    {
                        int.TryParse(text, out index);
                    }
                    this.SetCapVideo(index);
                    break;
                case "audiocap":
                    text = xmlProp.InnerText;
                    index = -1;
                    if (text != null && text.Length > 0)
                    {
                        int.TryParse(text, out index);
                    }
                    // An out-of-range position clears the audio selection instead of being
                    // assigned to SelectedIndex, which would throw.
                    if (index >= this.capaudiosel.Items.Count)
                    {
                        index = -1;
                    }
                    if (index < 0)
                    {
                        this.capaudiosel.SelectedIndex = -1;
                    }
                    else
                    {
                        this.capaudiosel.SelectedIndex = index;
                    }
                    break;
                // The stored value is an input type code, not a combo position, so it is looked up
                // in alinputs; with alinputs [2, 3], a stored 3 selects position 1. Zero, negative
                // or unmatched codes clear the selection.
                case "videoport":
                    {
                        this.bPort = true;
                        text = xmlProp.InnerText;
                        index = 0;
                        if (text != null && text.Length > 0)
                        {
                            int.TryParse(text, out index);
                        }
                        if (index <= 0)
                        {
                            this.capinputsel.SelectedIndex = -1;
                        }
                        else
                        {
                            n = 0;
                            foreach (int inum in this.alinputs)
                            {
                                if (inum == index)
                                {
                                    this.capinputsel.SelectedIndex = n;
                                    break;
                                }
                                n++;
                            }
                            // n reaches alinputs.Count only when the loop ran out without a match.
                            if (n >= this.alinputs.Count)
                            {
                                this.capinputsel.SelectedIndex = -1;
                            }
                        }
                        break;
                    }
                // Same lookup as videoport, using format bit values; a stored 16 with alformats
                // [1, 16] selects PAL_B at position 1.
                case "videofmt":
                    {
                        this.bFmt = true;
                        text = xmlProp.InnerText;
                        index = 0;
                        if (text != null && text.Length > 0)
                        {
                            int.TryParse(text, out index);
                        }
                        if (index <= 0)
                        {
                            this.capstandardsel.SelectedIndex = -1;
                        }
                        else
                        {
                            n = 0;
                            foreach (int inum in this.alformats)
                            {
                                if (inum == index)
                                {
                                    this.capstandardsel.SelectedIndex = n;
                                    break;
                                }
                                n++;
                            }
                            if (n >= this.alformats.Count)
                            {
                                this.capstandardsel.SelectedIndex = -1;
                            }
                        }
                        break;
                    }
                case "deinterlace":
                    text = xmlProp.InnerText;
                    index = 0;
                    if (text != null && text.Length > 0)
                    {
                        int.TryParse(text, out index);
                    }
                    // Any non-zero number checks the box, so 1 and -1 both mean on.
                    this.capdeinterlacechk.Checked = index != 0;
                    break;
                case "channel":
                    // The text is passed to the channel field as it is, without being parsed here.
                    this.cnCapchannel.Text = xmlProp.InnerText;
                    break;
                case "mute":
                    text = xmlProp.InnerText;
                    index = 0;
                    if (text != null && text.Length > 0)
                    {
                        int.TryParse(text, out index);
                    }
                    break;
            }
        }

        /// <summary>
        /// Applies every "property" child of xmlMatter in document order. It then selects the first
        /// entry as a default for input and for standard when the XML named neither and the device
        /// offers at least one. Defaults are written straight into the XML because SetMatterData
        /// clears bAutoUpdate around this call, so the handlers would not write them.
        /// </summary>
        private void LoadAVCapMatter()
        {
            // Reset on each load so that a property seen in an earlier matter does not suppress
            // the defaults.
            this.bPort = false;
            this.bFmt = false;
            foreach (XmlElement xe in xmlMatter.ChildNodes)
            {
                string sname = xe.Name;
                switch (sname)
                {
                    case "property":
                        this.LoadPropAVCap(xe);
                        break;
                }
            }
            // If inputs exist but no videoport was stored, the first input is selected and its
            // code is recorded, for example 2 for Composite.
            if (!this.bPort && this.alinputs.Count > 0)
            {
                XmlElement xe = XmlOperate.SetProperty(xmlMatter, "videoport");
                this.capinputsel.SelectedIndex = 0;
                xe.SetAttribute("type", "1");
                xe.InnerText = String.Format("{0}", this.alinputs[0]);
            }
            if (!this.bFmt && this.alformats.Count > 0)
            {
                XmlElement xe = XmlOperate.SetProperty(xmlMatter, "videofmt");
                this.capstandardsel.SelectedIndex = 0;
                xe.SetAttribute("type", "1");
                xe.InnerText = String.Format("{0}", this.alformats[0]);
            }
        }

        /// <summary>
        /// Binds the control to a new XML element and loads it with the change handlers muted. A
        /// null element returns early and leaves bAutoUpdate unchanged; the handlers still return
        /// early because xmlMatter is then null.
        /// </summary>
        public void SetMatterData(XmlElement matter)
        {
            if (this.xmlMatter != matter)
            {
                this.xmlMatter = matter;
            }
            if (this.xmlMatter == null)
            {
                return;
            }
            // Muting first keeps selection changes made during loading from being written back and
            // refreshed one by one.
            this.bAutoUpdate = false;
            this.LoadAVCapMatter();
            this.bAutoUpdate = true;
        }

        /// <summary>
        /// Stores the data center, then relabels the controls through RefreshFace.
        /// </summary>
        public void SetData(DataCenter dc)
        {
            this.dataMain = dc;
            this.RefreshFace();
        }

        /// <summary>
        /// Sets every label and check box caption from DataCenter.GetValueByKey by key, always
        /// passing 3 as the second argument, and leaves bAutoUpdate with the value it had on entry.
        /// </summary>
        public void RefreshFace()
        {
            bool bAutoUpdate = this.bAutoUpdate;
            this.capvideolbl.Text = DataCenter.GetValueByKey("videodevice", 3);
            this.capaudiolbl.Text = DataCenter.GetValueByKey("audiodevice", 3);
            this.capinputlbl.Text = DataCenter.GetValueByKey("videoinput", 3);
            this.capstandardlbl.Text = DataCenter.GetValueByKey("videostandard", 3);
            this.capdeinterlacechk.Text = DataCenter.GetValueByKey("videodeinterlace", 3);
            this.capchannellbl.Text = DataCenter.GetValueByKey("tvchannel", 3);
            this.chbMute.Text = DataCenter.GetValueByKey("mute", 3);
            this.bAutoUpdate = false;
            this.bAutoUpdate = bAutoUpdate;
        }

        /// <summary>
        /// Builds the controls, then lists audio devices (class 0) and video devices (class 1)
        /// once; the input and standard lists stay empty until SetCapVideo runs. The ArrayLists are
        /// created before the try so that later calls can use them even if the native library
        /// fails.
        /// </summary>
        public ucVideo()
        {
            InitializeComponent();
            IntPtr hEnum;
            // One buffer is reused for every name, and each name is decoded from the whole buffer
            // as UTF-16.
            byte[] btBytes = new byte[2048];
            alinputs = new ArrayList();
            alformats = new ArrayList();
            // An exception in the audio part also skips the video part, since both share this try
            // and the catch ignores it.
            try
            {
                hEnum = CaptureClassEnumeratorOpen(0);
                // A zero handle disables the matching combo.
                if (hEnum == IntPtr.Zero)
                {
                    capaudiosel.Enabled = false;
                }
                else
                {
                    while (CaptureClassEnumeratorQuery(hEnum, btBytes, 2048) > 0)
                    {
                        capaudiosel.Items.Add(Encoding.Unicode.GetString(btBytes));
                    }
                    CaptureClassEnumeratorClose(hEnum);
                }
                hEnum = CaptureClassEnumeratorOpen(1);
                if (hEnum == IntPtr.Zero)
                {
                    capvideosel.Enabled = false;
                }
                else
                {
                    while (CaptureClassEnumeratorQuery(hEnum, btBytes, 2048) > 0)
                    {
                        capvideosel.Items.Add(Encoding.Unicode.GetString(btBytes));
                    }
                    CaptureClassEnumeratorClose(hEnum);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes the chosen device position, not a name or code, as "videocap"; with nothing
        /// selected it writes -1, which LoadPropAVCap treats as no device.
        /// </summary>
        private void capvideosel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every handler here starts with this guard, so nothing is written while the control
            // is unbound or while SetMatterData is loading.
            if (xmlMatter == null || !bAutoUpdate)
            {
                return;
            }
            XmlElement xe = XmlOperate.SetProperty(xmlMatter, "videocap");
            xe.SetAttribute("type", "1");
            xe.InnerText = String.Format("{0}", this.capvideosel.SelectedIndex);
            // Each handler ends by calling DataCenter.RefreshXmml after changing the XML.
            DataCenter.RefreshXmml();
        }

        /// <summary>
        /// Like the video handler, this stores the combo position of the audio device.
        /// </summary>
        private void capaudiosel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (xmlMatter == null || !bAutoUpdate)
            {
                return;
            }
            XmlElement xe = XmlOperate.SetProperty(xmlMatter, "audiocap");
            xe.SetAttribute("type", "1");
            xe.InnerText = String.Format("{0}", this.capaudiosel.SelectedIndex);
            DataCenter.RefreshXmml();
        }

        /// <summary>
        /// Writes the input type code at the selected position, relying on alinputs staying aligned
        /// with the combo; with alinputs [2, 3] and position 1 it writes 3. No selection writes -1.
        /// </summary>
        private void capinputsel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (xmlMatter == null || !bAutoUpdate)
            {
                return;
            }
            XmlElement xe = XmlOperate.SetProperty(xmlMatter, "videoport");
            xe.SetAttribute("type", "1");
            if (this.capinputsel.SelectedIndex < 0)
            {
                xe.InnerText = String.Format("{0}", -1);
            }
            else
            {
                xe.InnerText = String.Format("{0}", (int)this.alinputs[this.capinputsel.SelectedIndex]);
            }
            DataCenter.RefreshXmml();
        }

        /// <summary>
        /// Writes the format bit value at the selected position, or 0 when nothing is selected;
        /// both -1 and 0 load back as no selection.
        /// </summary>
        private void capstandardsel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (xmlMatter == null || !bAutoUpdate)
            {
                return;
            }
            XmlElement xe = XmlOperate.SetProperty(xmlMatter, "videofmt");
            xe.SetAttribute("type", "1");
            if (this.capstandardsel.SelectedIndex < 0)
            {
                xe.InnerText = String.Format("{0}", 0);
            }
            else
            {
                xe.InnerText = String.Format("{0}", (int)this.alformats[this.capstandardsel.SelectedIndex]);
            }
            DataCenter.RefreshXmml();
        }

        /// <summary>
        /// Writes 1 or 0, matching the non-zero test in LoadPropAVCap.
        /// </summary>
        private void capdeinterlacechk_CheckedChanged(object sender, EventArgs e)
        {
            if (xmlMatter == null || !bAutoUpdate)
            {
                return;
            }
            XmlElement xe = XmlOperate.SetProperty(xmlMatter, "deinterlace");
            xe.SetAttribute("type", "1");
            xe.InnerText = String.Format("{0}", this.capdeinterlacechk.Checked ? 1 : 0);
            DataCenter.RefreshXmml();
        }

        /// <summary>
        /// Edits the options attribute of the first "source" child rather than a property. The text
        /// after its first two characters is parsed as hex, and bit 0x10 is set when the box is
        /// unchecked and cleared when it is checked; for example, "0x00000003" with the box
        /// unchecked becomes "0x00000013".
        /// </summary>
        private void chbMute_CheckedChanged(object sender, EventArgs e)
        {
            if (xmlMatter == null || !bAutoUpdate)
            {
                return;
            }
            foreach (XmlElement xe in xmlMatter.ChildNodes)
            {
                if (xe.Name == "source")
                {
                    string ssOptions = xe.GetAttribute("options");
                    uint opt = 0;
                    // Values of two characters or fewer, and unparsable hex, start from 0.
                    if (ssOptions != null && ssOptions.Length > 2)
                    {
                        uint.TryParse(ssOptions.Substring(2), NumberStyles.HexNumber, null, out opt);
                    }
                    if (!this.chbMute.Checked)
                    {
                        opt |= (uint)0x00000010;
                    }
                    else
                    {
                        opt &= ~(uint)0x00000010;
                    }
                    // Written back with a 0x prefix and eight upper-case hex digits.
                    ssOptions = string.Format("0x{0}", opt.ToString("X8"));
                    xe.SetAttribute("options", ssOptions);
                    break;
                }
            }
            // Called even when no source child exists and nothing was changed.
            DataCenter.RefreshXmml();
        }

        /// <summary>
        /// Writes the channel text unchanged; the field's own limits of 0 to 255 and three
        /// characters are set in the designer.
        /// </summary>
        private void cnCapchannel_textModifyEvent(object sender)
        {
            if (xmlMatter == null || !bAutoUpdate)
            {
                return;
            }
            XmlElement xe = XmlOperate.SetProperty(xmlMatter, "channel");
            xe.SetAttribute("type", "1");
            xe.InnerText = this.cnCapchannel.Text;
            DataCenter.RefreshXmml();
        }
    }
}
