/*
 * Edits and pushes the network address and media-sync settings of one or more player hosts, each
 * described by an XmlElement taken from the Tag of a ListViewItem. The constructor fills the
 * controls from the first host's network and sync child elements, and closing the form writes the
 * controls back into every host element through SaveSetInfo. Each send button disables the inputs
 * and starts a worker thread. The worker connects to each host with netClient, uploads generated
 * config files into a settings directory chosen by the host's category, and ends with a restart or
 * start command. Meanwhile a modal Waiting dialog receives progress messages through ihand, and
 * afterwards the dialog result and the shared bSendFailed flag decide which message box is shown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Threading;
using System.Text;

using elvelia.FunctionClass;
using elvelia.CControl;
using elvelia.PopForm;

namespace elvelia.Transform
{
    public partial class HostSetup : Form
    {
        /// <summary>
        /// Operation codes handed to the netClient calls. NAOP_FILEDELETE, NAOP_DIRDELETE and
        /// NAOP_FILEPUT go with netagentcmdfile, NAOP_FREESPACE with netagentcommand, and
        /// NAOP_ALSTART or NAOP_RESTART with netagentcmdsimp as the last step of a send.
        /// </summary>
        const uint NAOP_ALSTART = 19;
        const uint NAOP_FILEDELETE = 515;
        const uint NAOP_FREESPACE = 516;
        const uint NAOP_FILEPUT = 520;
        const uint NAOP_DIRDELETE = 525;
        const uint NAOP_RESTART = 1025;

        /// <summary>
        /// Window that receives the progress messages posted by the worker methods. It starts as
        /// this form's handle and is switched to the Waiting dialog's handle just before each
        /// worker thread starts, so the thread posts to whichever handle was stored last.
        /// </summary>
        IntPtr ihand = IntPtr.Zero;
        /// <summary>
        /// Host records being edited. It stays null when the constructor got no list or no item
        /// carried a tag, and then the send buttons and the close handler do nothing.
        /// </summary>
        List<XmlElement> lstHost = null;
        /// <summary>
        /// True while a send is in progress. SetControlState sets it, and so do the worker methods;
        /// btnExit_Click reads it to choose between re-enabling the controls and closing the form.
        /// </summary>
        bool bSend = false;
        /// <summary>
        /// Set by the worker when any host fails. It is reset at the start of each worker run and
        /// read once the Waiting dialog has closed.
        /// </summary>
        bool bSendFailed = false;
        bool bIpModify = false;
        bool bFtpModify = false;
        /// <summary>
        /// The Waiting dialog and the worker thread of the current send. Both are replaced on every
        /// click, and FormClosing aborts the thread if it is still running.
        /// </summary>
        Waiting wait = null;
        Thread thread = null;
        /// <summary>
        /// Results read by the caller. _bFtp becomes true after any sync send, and _bIP only after
        /// an address send made with static addressing; neither depends on whether the send worked.
        /// </summary>
        public bool _bIP;
        public bool _bFtp;

        /// <summary>
        /// Shared setup for the public constructor. It loads every caption through
        /// DataCenter.GetValueByKey with the same second argument 3, then lets ftpSet prepare its
        /// text display.
        /// </summary>
        private HostSetup() 
        {
            InitializeComponent();

            //资源
            this.Text = DataCenter.GetValueByKey("asytermset", 3);
            this.tapFtp.Text = DataCenter.GetValueByKey("setmediaftps", 3);
            this.tapIP.Text = DataCenter.GetValueByKey("setip", 3);
            this.rbtnStatic.Text = DataCenter.GetValueByKey("staticip", 3);
            this.rbtnAuto.Text = DataCenter.GetValueByKey("dynamicip", 3);
            this.lblIP.Text = DataCenter.GetValueByKey("ipaddress", 3);
            this.lblMask.Text = DataCenter.GetValueByKey("subnetmask", 3);
            this.lblWay.Text = DataCenter.GetValueByKey("gateway", 3);
            this.btnSendIP.Text = this.btnSenFtp.Text = DataCenter.GetValueByKey("send", 3);
            this.btnIpExit.Text = this.btnExitFtp.Text = DataCenter.GetValueByKey("exit", 3);
            this.lblFtpTip.Text = DataCenter.GetValueByKey("noticDir", 3);

            this.ftpSet.SetTxtShow();
        }
        /// <summary>
        /// Builds the dialog for the selected list items. Items whose Tag is null are skipped, and
        /// each non-null Tag is cast to XmlElement, so a Tag of any other type throws here.
        /// </summary>
        public HostSetup(List<ListViewItem> lst)
            : this()
        {
            // Reading Handle creates the window handle now, so ihand is valid before any progress
            // message is posted.
            ihand = this.Handle;

            // With no items, lstHost stays null and the controls keep their designer defaults.
            if (lst == null || lst.Count < 1)
            {
                return;
            }

            lstHost = new List<XmlElement>();
            XmlElement xehost = null;
            foreach (ListViewItem it in lst)
            {
                xehost = (XmlElement)it.Tag;
                if (xehost != null)
                {
                    lstHost.Add((XmlElement)it.Tag);
                }
            }
            // If every tag was null, this is treated the same as an empty selection.
            if (lstHost.Count < 1)
            {
                lstHost = null;
                return;
            }
            // One host gets the narrow 438 layout without the host list. With several hosts the IP
            // tab is removed, the form widens to 605, and the list shows each host's ip attribute
            // with an empty second column and the element as Tag.
            this.lstv.Visible = false;
            this.Width = 438;
            if (lstHost.Count > 1)
            {
                this.tabc.TabPages.Remove(tapIP);

                this.Width = 605;
                this.lstv.Visible = true;

                ListViewItem liit = null;
                foreach (XmlElement xe in lstHost)
                {
                    liit = this.lstv.Items.Add(xe.GetAttribute("ip"));
                    liit.SubItems.Add("");
                    liit.Tag = xe;
                }
            }

            // The first host's record fills the controls. With several hosts, all of them receive
            // the ftp values when the form closes.
            xehost = lstHost[0];
            string sIp = string.Empty;

            //ip set
            XmlElement xeNet = XmlOperate.GetXmlByName(xehost, "network");
            // When there is no network element yet, static mode is selected and the host's own ip
            // attribute fills the address. Mask, gateway and DNS come from CmdClass.GetNetInfo; if
            // it throws, those strings stay null and the setters below leave the fields unchanged.
            if (xeNet == null)
            {
                rbtnStatic.Checked = true;
                sIp = xehost.GetAttribute("ip");
                if (sIp.Length > 0)
                {
                    SetIpValue(sIp);
                }

                string sMask = null, sGetway = null, sDns = null;
                try
                {
                    CmdClass.GetNetInfo(out sMask, out sGetway, out sDns);
                }
                catch { }
                SetMaskValue(sMask);
                SetGetewayValue(sGetway);
                SetDnsValue(sDns);
            }
            else
            {
                // Only the exact value "1" means static; a missing or different value selects
                // automatic addressing.
                string sdhcp = xeNet.GetAttribute("staticip");
                if (sdhcp == "1")
                {
                    rbtnStatic.Checked = true;
                }
                else
                {
                    rbtnAuto.Checked = true;
                }

                sIp = xeNet.GetAttribute("ip");
                // The address falls back to the host's ip attribute when the network element has
                // none. A missing mask, gateway or DNS gets the default shown, so none of these
                // fields is left as designed.
                if (sIp.Length < 1)
                {
                    sIp = xehost.GetAttribute("ip");
                }
                if (sIp.Length > 0)
                {
                    SetIpValue(sIp);
                }
                sIp = xeNet.GetAttribute("mask");
                if (sIp.Length > 0)
                {
                    SetMaskValue(sIp);
                }
                else
                {
                    SetMaskValue("255.255.255.0");
                }
                sIp = xeNet.GetAttribute("gateway");
                if (sIp.Length > 0)
                {
                    SetGetewayValue(sIp);
                }
                else
                {
                    SetGetewayValue("0.0.0.0");
                }
                sIp = xeNet.GetAttribute("dns");
                if (sIp.Length > 0)
                {
                    SetDnsValue(sIp);
                }
                else
                {
                    SetDnsValue("0.0.0.0");
                }
            }

            //ftp
            XmlElement xeSync = XmlOperate.GetXmlByName(xehost, "sync");
            // A sync element turns the sync option on: value 7 is set to "1", which SaveSetInfo
            // and the send methods test. It also loads the interval into value 1, the ftp url
            // through SetContectShow (only when non-empty) and the time into value 0. Without the
            // element the ftp control keeps its defaults.
            if (xeSync != null)
            {
                ftpSet.SetValue(7, "1");

                sIp = xeSync.GetAttribute("ftpinval");
                ftpSet.SetValue(1, sIp);

                sIp = xeSync.GetAttribute("ftpurl");
                if (sIp.Length > 0)
                {
                    ftpSet.SetContectShow(sIp);
                }

                sIp = xeSync.GetAttribute("ftptime");
                ftpSet.SetValue(0, sIp);
            }
        }
        private void HostSetup_Shown(object sender, EventArgs e)
        {
            // Records whether sync was enabled when the dialog first appeared.
            bFtpModify = ftpSet.GetValue(7) == "1";
        }
        /// <summary>
        /// Every close writes the current controls into all host records (the address settings only
        /// when there is one host), whether or not anything was sent. This includes closing with
        /// the exit button.
        /// </summary>
        private void HostSetup_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Writes back to each host, so edits made here stay in the XML even when nothing was
            // sent or the dialog was left through the exit button.
            if (lstHost != null)
            {
                foreach (XmlElement xe in lstHost)
                {
                    SaveSetInfo(xe);
                }
            }

            // A send that is still running is aborted, so it does not keep running after the form
            // closes.
            if (thread != null && thread.IsAlive)
            {
                thread.Abort();
            }
        }

        /// <summary>
        /// Splits a dotted address into the four txtIp boxes. Input that does not have exactly four
        /// parts is ignored, and each part that fails int.TryParse becomes 0. For example,
        /// "7.8.9.z" fills 7, 8, 9, 0, while "7.8.9" changes nothing. Parsed values are written as
        /// they are, so "300" stays 300.
        /// </summary>
        private void SetIpValue(string sip)
        {
            if (sip == null || sip.Length < 1)
            {
                return;
            }
            string[] strs = sip.Split(new char[] { '.' });
            int ival = 0;
            if (strs != null && strs.Length == 4)
            {
                ival = 0;
                int.TryParse(strs[0], out ival);
                this.txtIp0.Text = ival.ToString();
                ival = 0;
                int.TryParse(strs[1], out ival);
                this.txtIp1.Text = ival.ToString();
                ival = 0;
                int.TryParse(strs[2], out ival);
                this.txtIp2.Text = ival.ToString();
                ival = 0;
                int.TryParse(strs[3], out ival);
                this.txtIp3.Text = ival.ToString();
            }
            return;
        }
        /// <summary>
        /// Same parsing as SetIpValue, filling the four mask boxes; null or empty input leaves them
        /// unchanged.
        /// </summary>
        private void SetMaskValue(string smask)
        {
            if (smask == null || smask.Length < 1)
            {
                return;
            }
            string[] strs = smask.Split(new char[] { '.' });
            int ival = 0;
            if (strs != null && strs.Length == 4)
            {
                ival = 0;
                int.TryParse(strs[0], out ival);
                this.txtMask0.Text = ival.ToString();
                ival = 0;
                int.TryParse(strs[1], out ival);
                this.txtMask1.Text = ival.ToString();
                ival = 0;
                int.TryParse(strs[2], out ival);
                this.txtMask2.Text = ival.ToString();
                ival = 0;
                int.TryParse(strs[3], out ival);
                this.txtMask3.Text = ival.ToString();
            }
            return;
        }
        /// <summary>
        /// Same parsing as SetIpValue, filling the four gateway boxes.
        /// </summary>
        private void SetGetewayValue(string sway)
        {
            if (sway == null || sway.Length < 1)
            {
                return;
            }
            string[] strs = sway.Split(new char[] { '.' });
            int ival = 0;
            if (strs != null && strs.Length == 4)
            {
                ival = 0;
                int.TryParse(strs[0], out ival);
                this.txtGateway0.Text = ival.ToString();
                ival = 0;
                int.TryParse(strs[1], out ival);
                this.txtGateway1.Text = ival.ToString();
                ival = 0;
                int.TryParse(strs[2], out ival);
                this.txtGateway2.Text = ival.ToString();
                ival = 0;
                int.TryParse(strs[3], out ival);
                this.txtGateway3.Text = ival.ToString();
            }
            return;
        }
        /// <summary>
        /// Same parsing as SetIpValue, filling the four DNS boxes.
        /// </summary>
        private void SetDnsValue(string sdns)
        {
            if (sdns == null || sdns.Length < 1)
            {
                return;
            }
            string[] strs = sdns.Split(new char[] { '.' });
            int ival = 0;
            if (strs != null && strs.Length == 4)
            {
                ival = 0;
                int.TryParse(strs[0], out ival);
                this.txtDns0.Text = ival.ToString();
                ival = 0;
                int.TryParse(strs[1], out ival);
                this.txtDns1.Text = ival.ToString();
                ival = 0;
                int.TryParse(strs[2], out ival);
                this.txtDns2.Text = ival.ToString();
                ival = 0;
                int.TryParse(strs[3], out ival);
                this.txtDns3.Text = ival.ToString();
            }
            return;
        }
        /// <summary>
        /// Passing true disables the ftp control, the address panel, both mode buttons and the sync
        /// send button while a send runs; passing false enables them again. In both cases bSend is
        /// kept in step.
        /// </summary>
        private void SetControlState(bool bsend)
        {
            if (bsend)
            {
                bSend = true;

                ftpSet.Enabled = false;
                panIp.Enabled = false;
                rbtnStatic.Enabled = false;
                rbtnAuto.Enabled = false;
                btnSenFtp.Enabled = false;
            }
            else
            {
                bSend = false;
                
                ftpSet.Enabled = true;
                panIp.Enabled = true;
                rbtnStatic.Enabled = true;
                rbtnAuto.Enabled = true;
                btnSenFtp.Enabled = true;
            }
        }
        /// <summary>
        /// Picks a storage location from the lines of the free-space reply. A line must split on
        /// single spaces into at least four fields, and its third field is parsed as a number. The
        /// line with the largest such number wins, and its fourth field is returned with "/"
        /// appended; on a tie the earlier line is kept. For example, "a 10 500 /mnt/sd" and "b 20
        /// 800 /mnt/usb" give "/mnt/usb/". The result is null for no lines, or when no line has a
        /// positive third field.
        /// </summary>
        private string GetMeroy( string[] svals)
        {
            string sRet = null;
            if (svals == null || svals.Length < 1)
            {
                return sRet;
            }

            int ifree = 0;
            int ipos = 0, itotal = 0;
            foreach (string sd in svals)
            {
                string[] strs = sd.Split(new char[] { ' ' });
                if (strs == null || strs.Length < 4)
                {
                    continue;
                }
                ipos = 0; itotal = 0;
                int.TryParse(strs[1], out ipos);
                int.TryParse(strs[2], out itotal);
                if (itotal > ifree)
                {
                    ifree = itotal;
                    sRet = strs[3] + "/";
                }
            }

            return sRet;
        }
        /// <summary>
        /// Writes the dialog state into one host record. It creates the network (when there is one
        /// host) and sync elements if they are missing.
        /// </summary>
        private bool SaveSetInfo(XmlElement xehost)
        {
            if (xehost == null)
            {
                return false;
            }

            XmlElement xeNet = null;
            xeNet = XmlOperate.GetXmlByName(xehost, "network");
            // The network element is created only when there is a single host. With several hosts
            // xeNet may stay null, and the branch below does not touch it in that case.
            if (xeNet == null && lstHost.Count < 2)
            {
                xeNet = xehost.OwnerDocument.CreateElement("network");
                xehost.AppendChild(xeNet);
            }

            if (lstHost.Count > 1)
            {
                // With several hosts the IP tab is hidden, so each host keeps its own address settings.
            }
            else if (rbtnStatic.Checked)
            {
                // Static mode stores the text boxes exactly as typed, joined with dots. Nothing is
                // trimmed or parsed here, so boxes 7, empty, 9 and 4 give "7..9.4"; the send path
                // later parses the same boxes to numbers.
                xeNet.SetAttribute("staticip", "1");
                xeNet.SetAttribute("ip", string.Format("{0}.{1}.{2}.{3}", this.txtIp0.Text, this.txtIp1.Text, this.txtIp2.Text, this.txtIp3.Text));
                
                xeNet.SetAttribute("mask", string.Format("{0}.{1}.{2}.{3}", this.txtMask0.Text, this.txtMask1.Text, this.txtMask2.Text, this.txtMask3.Text));
                xeNet.SetAttribute("gateway", string.Format("{0}.{1}.{2}.{3}", this.txtGateway0.Text, this.txtGateway1.Text, this.txtGateway2.Text, this.txtGateway3.Text));
                xeNet.SetAttribute("dns", string.Format("{0}.{1}.{2}.{3}", this.txtDns0.Text, this.txtDns1.Text, this.txtDns2.Text, this.txtDns3.Text));
            }
            else
            {
                // Automatic mode drops every address attribute. The next time the dialog opens,
                // the missing staticip reads as automatic and the address comes from the host's ip
                // attribute.
                xeNet.RemoveAttribute("staticip");
                xeNet.RemoveAttribute("ip");

                xeNet.RemoveAttribute("mask");
                xeNet.RemoveAttribute("gateway");
                xeNet.RemoveAttribute("dns");
            }

            // The sync element is created if it is missing, whether or not sync is on.
            XmlElement xeSync = XmlOperate.GetXmlByName(xehost, "sync");
            if (xeSync == null)
            {
                xeSync = xehost.OwnerDocument.CreateElement("sync");
                xehost.AppendChild(xeSync);
            }
            // With sync on, the interval, the url text from ftpSet.GetString and the time are
            // stored. With sync off those three attributes are removed.
            if (ftpSet.GetValue(7) == "1")
            {
                xeSync.SetAttribute("ftpinval", ftpSet.GetValue(1));

                string sValue = ftpSet.GetString();
                xeSync.SetAttribute("ftpurl", sValue);

                sValue = ftpSet.GetValue(0);
                xeSync.SetAttribute("ftptime", sValue);
            }
            else
            {
                xeSync.RemoveAttribute("ftpinval");

                xeSync.RemoveAttribute("ftpurl");
                xeSync.RemoveAttribute("ftptime");
            }

            return true;
        }

        /// <summary>
        /// Sync send. The worker posts progress to the Waiting dialog while ShowDialog blocks this
        /// handler. Once the dialog returns, a worker that is still running is aborted and joined
        /// for up to 100 ms before the controls come back.
        /// </summary>
        private void btnSend_Click(object sender, EventArgs e)
        {
            if (lstHost == null || lstHost.Count < 1)
            {
                return;
            }

            //显示等待窗口
            SetControlState(true);

            // ihand must point at the dialog before the thread starts, because the worker reads it
            // for each PostMessage.
            wait = new Waiting((byte)1);
            ihand = wait.Handle;

            thread = new Thread(HostsFtpSend);
            thread.Start();

            // Only an OK result from the waiting dialog, with no host failed, counts as success.
            if (wait.ShowDialog() != DialogResult.OK || bSendFailed)
            {
                DataCenter.ShowDig(null, DataCenter.GetValueByKey("sendfailed", 3), 3, 1, this);
            }
            else
            {
                DataCenter.ShowDig(null, DataCenter.GetValueByKey("complated", 3), 3, 1, this);
            }

            // The outcome message has already been shown by this point, so aborting here only
            // stops a worker that outlived its dialog.
            if (thread != null && thread.IsAlive)
            {
                thread.Abort();
            }
            thread.Join(100);

            wait.Dispose();
            SetControlState(false);

            // _bFtp is set whether the send succeeded or failed.
            _bFtp = true;
        }
        /// <summary>
        /// Address send. It follows the same flow as btnSend_Click, with HostsIpSend as the worker.
        /// </summary>
        private void btnSendIP_Click(object sender, EventArgs e)
        {
            if (lstHost == null || lstHost.Count < 1)
            {
                return;
            }

            //显示等待窗口
            SetControlState(true);

            wait = new Waiting((byte)1);
            ihand = wait.Handle;

            thread = new Thread(HostsIpSend);
            thread.Start();

            if (wait.ShowDialog() != DialogResult.OK || bSendFailed)
            {
                DataCenter.ShowDig(null, DataCenter.GetValueByKey("sendfailed", 3), 3, 1, this);
            }
            else
            {
                DataCenter.ShowDig(null, DataCenter.GetValueByKey("complated", 3), 3, 1, this);
            }

            if (thread != null && thread.IsAlive)
            {
                thread.Abort();
            }
            thread.Join(100);

            wait.Dispose();
            SetControlState(false);

            // _bIP is raised only when static addressing was chosen, whatever the outcome.
            if (rbtnStatic.Checked)
            {
                _bIP = true;
            }
        }

        /// <summary>
        /// Worker thread. Posts 5 at the start and 100 at the end. Each host also posts 10, 18, 50
        /// and 90, so with several hosts the progress restarts for each host. A failed host does
        /// not stop the loop; it is noted in bSendFailed.
        /// </summary>
        private void HostsFtpSend()
        {
            bSend = true;
            SysApi.PostMessage(ihand, 1025, 5, 1000);

            bool btext = ftpSet.GetValue(7) == "1";
            int icount = lstHost.Count;
            // Cleared before the loop, so a failure from an earlier send does not carry over.
            // Hosts are handled one after another on this thread.
            bSendFailed = false;
            foreach (XmlElement xe in lstHost)
            {
                if (!HostFtpSetSend(xe))
                    bSendFailed = true;
            }
            SysApi.PostMessage(ihand, 1025, 100, 1000);
        }
        /// <summary>
        /// Pushes the sync settings to one host. The steps are: connect, clear the settings
        /// directory, delete the fonts directory on the largest storage, upload syncmedia.cfg and
        /// schedule.conf when sync is on, then send NAOP_RESTART. It returns false on a failed
        /// connect, upload or restart, and closes the connection on each failure after it was
        /// opened.
        /// </summary>
        private bool HostFtpSetSend(XmlElement xehost)
        {
            if (xehost == null)
            {
                return false;
            }

            int iport = 0;
            int iret = 0;
            int ictrl = 0;
            string scategory = null, sip = null, spath = null, suser = null, spass = null;
            IntPtr hand = IntPtr.Zero;
            XmlElement xeMp = null, xemp = null;
            XmlDocument xemps = null;

            scategory = xehost.GetAttribute("category");

            // The port defaults to 19800 when the attribute is missing. A value that is present
            // but not numeric makes int.TryParse leave 0.
            iport = 19800;
            spath = xehost.GetAttribute("port");
            if (spath.Length > 0)
            {
                int.TryParse(spath, out iport);
            }

            sip = xehost.GetAttribute("ip");

            // Without a user attribute, built-in default credentials are used. Otherwise the pass
            // attribute, possibly empty, goes with the given user.
            suser = xehost.GetAttribute("user");
            if (suser.Length < 1)
            {
                suser = "player";
                spass = "player";
            }
            else
            {
                spass = xehost.GetAttribute("pass");
            }
            hand = netClient.netagentopen(sip, iport, suser, spass);
            if (hand == IntPtr.Zero)
            {
                return false;
            }
            // The progress values mark the stages for this host: 10 after connecting, 18 after
            // cleanup, 50 after uploads and 90 after the final command.
            SysApi.PostMessage(ihand, 1025, 10, 1000);
            // The category attribute selects the remote settings directory. sip is reused to hold
            // that path from here on, so the host address is no longer available in this method.
            // Unknown or missing categories use the relative "setting/".
            switch (scategory)
            {
                case "SILVER":
                    sip = "/xmstudio/setting/";
                    break;
                case "ARM9":
                    sip = "/nand/cfg/";
                    break;
                case "ATOM":
                    sip = "/nand/setting/";
                    break;
                default:
                    sip = "setting/";
                    break;
            }
            //删除原有文件
            netClient.netagentcmdfile(hand, NAOP_DIRDELETE, sip, null);

            //获取空闲空间
            iport = 1024;
            // Free-space query. iport carries the buffer size in and the reply length out. A
            // failed query only shows a warning dialog, and the method goes on to the parsing
            // below.
            byte[] buf = new byte[1024];
            if (netClient.netagentcommand(hand, NAOP_FREESPACE, null, 0, buf, out iport) <= 0)
            {
                DataCenter.ShowDig(null, DataCenter.GetValueByKey("checkfreespace", 3), 2, 1, this);
            }
            // The reply is decoded with the system default code page and split into lines at each
            // "\n\r" pair, with empty entries dropped, for GetMeroy. The fonts directory under the
            // returned location is deleted; nothing is deleted when no line qualifies.
            suser = Encoding.Default.GetString(buf, 0, iport);
            string[] strs = suser.Split(new string[] { "\n\r" }, StringSplitOptions.RemoveEmptyEntries);
            suser = GetMeroy(strs);
            if (suser != null)
            {
                netClient.netagentcmdfile(hand, NAOP_DIRDELETE, suser + "fonts", null);
            }
            SysApi.PostMessage(ihand, 1025, 18, 1000);

            //生成文件
            spath = System.IO.Path.GetTempFileName();
            // One local temp file is reused for every upload in this method. CreateMediaOrPlay
            // returns the document and, through xemp, the element that collects schedule entries.
            xemps = XmlOperate.CreateMediaOrPlay(out xemp, 1);

            // With sync on, syncmedia.cfg holds two lines: the ftp url from ftpSet.GetString with
            // "/media.list" appended, and the word media. With sync off, the file is deleted on
            // the host instead.
            if (ftpSet.GetValue(7) == "1")
            {
                File.WriteAllText(spath, ftpSet.GetString() + "/media.list"
                    + "\nmedia"
                    );

                ictrl = netClient.netagentcmdfile(hand, NAOP_FILEPUT, spath, sip + "syncmedia.cfg");
                if (ictrl <= 0)
                {
                    netClient.netagentclose(hand);
                    return false;
                }

                // The schedule entry points at the uploaded syncmedia.cfg and stamps _dt with the
                // local time as yyyy-MM-dd HH:mm:ss. Begin and end clocks (values 8 and 9) are
                // added only when value 0 is non-empty. againstep is the interval in value 1 times
                // 60, so 15 gives 900, and a non-numeric interval gives 0.
                xeMp = xemps.CreateElement("schedule");
                xemp.AppendChild(xeMp);
                xeMp.SetAttribute("type", "0x03");
                xeMp.SetAttribute("options", "0x04");
                xeMp.SetAttribute("_dt",System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                if (ftpSet.GetValue(0).Length > 0)
                {
                    xeMp.SetAttribute("beginclock", ftpSet.GetValue(8));
                    xeMp.SetAttribute("endclock", ftpSet.GetValue(9));
                }
                xeMp.SetAttribute("access", sip + "syncmedia.cfg");
                iret = 0;
                int.TryParse(ftpSet.GetValue(1), out iret);
                xeMp.SetAttribute("againstep", (iret * 60).ToString());
            }
            else
            {
                netClient.netagentcmdfile(hand, NAOP_FILEDELETE, sip + "syncmedia.cfg", null);
            }

            // schedule.conf is uploaded only when xemp has children, which the schedule appended
            // above supplies. After that upload, xmplayer.conf is deleted on the host.
            if (xemp.ChildNodes.Count > 0)
            {
                xemps.Save(spath);
                ictrl = netClient.netagentcmdfile(hand, NAOP_FILEPUT, spath, sip + "schedule.conf");
                if (ictrl <= 0)
                {
                    netClient.netagentclose(hand);
                    return false;
                }

                //置空
                netClient.netagentcmdfile(hand, NAOP_FILEDELETE, sip + "xmplayer.conf", null);
            }
            SysApi.PostMessage(ihand, 1025, 50, 1000);

            // The results of the delete calls above are ignored. Only failed uploads and a failure
            // of this restart command end the method with false.
            ictrl = netClient.netagentcmdsimp(hand, NAOP_RESTART);
            if (ictrl <= 0)
            {
                netClient.netagentclose(hand);
                return false;
            }

            netClient.netagentclose(hand);
            SysApi.PostMessage(ihand, 1025, 90, 1000);
            return true;
        }

        /// <summary>
        /// IP counterpart of HostsFtpSend, with the same progress steps and failures noted the
        /// same way.
        /// </summary>
        private void HostsIpSend()
        {
            bSend = true;
            SysApi.PostMessage(ihand, 1025, 5, 1000);

            bool btext = ftpSet.GetValue(7) == "1";
            int icount = lstHost.Count;
            // As in HostsFtpSend, the flag is cleared for each run and set by any failing host.
            bSendFailed = false;
            foreach (XmlElement xe in lstHost)
            {
                if (!HostIpSetSend(xe))
                    bSendFailed = true;
            }
            SysApi.PostMessage(ihand, 1025, 100, 1000);
        }
        /// <summary>
        /// Pushes the address settings to one host. The steps are: connect, clear the settings
        /// directory, write ip.cfg in the category's format, do the category's extra step, then
        /// send NAOP_ALSTART. Unlike the sync send, there is no free-space step and no schedule
        /// upload.
        /// </summary>
        private bool HostIpSetSend(XmlElement xehost)
        {
            if (xehost == null)
            {
                return false;
            }

            int iport = 0;
            int iret = 0;
            int ictrl = 0;
            int iet = 0;
            string scategory = null, sip = null, spath = null, suser = null, spass = null;
            IntPtr hand = IntPtr.Zero;

            scategory = xehost.GetAttribute("category");

            iport = 19800;
            spath = xehost.GetAttribute("port");
            if (spath.Length > 0)
            {
                int.TryParse(spath, out iport);
            }

            sip = xehost.GetAttribute("ip");
            suser = xehost.GetAttribute("user");
            if (suser.Length < 1)
            {
                suser = "player";
                spass = "player";
            }
            else
            {
                spass = xehost.GetAttribute("pass");
            }
            hand = netClient.netagentopen(sip, iport, suser, spass);
            if (hand == IntPtr.Zero)
            {
                return false;
            }
            SysApi.PostMessage(ihand, 1025, 10, 1000);

            switch (scategory)
            {
                case "SILVER":
                    sip = "/xmstudio/setting/";
                    break;
                case "ARM9":
                    sip = "/nand/cfg/";
                    break;
                case "ATOM":
                    sip = "/nand/setting/";
                    break;
                default:
                    sip = "setting/";
                    break;
            }

            //删除原有文件
            netClient.netagentcmdfile(hand, NAOP_DIRDELETE, sip, null);

            SysApi.PostMessage(ihand, 1025, 18, 1000);

            //生成文件
            spath = System.IO.Path.GetTempFileName();
            netClient.netagentcmdfile(hand, NAOP_FILEDELETE, sip + "ip.cfg", null);

            string sIp = string.Empty, sMask = string.Empty, sWay = string.Empty, sDns = string.Empty,sText=string.Empty;
            if (rbtnStatic.Checked)
            {
                // Static mode parses each group of boxes after trimming them, reusing iport, iret,
                // ictrl and iet as the four octets. A group that is all zeros or all unparsable
                // gives an empty string; for example, mask boxes 0, 0, 0, 0 give sMask = "".
                // Gateway and DNS are also left empty when their check boxes are off.
                int.TryParse(txtIp0.Text.Trim(), out iport);
                int.TryParse(txtIp1.Text.Trim(), out iret);
                int.TryParse(txtIp2.Text.Trim(), out ictrl);
                int.TryParse(txtIp3.Text.Trim(), out iet);
                if (iport > 0 || iret > 0 || ictrl > 0 || iet > 0)
                {
                    sIp = string.Format("{0}.{1}.{2}.{3}", iport, iret, ictrl, iet);
                }
                int.TryParse(txtMask0.Text.Trim(), out iport);
                int.TryParse(txtMask1.Text.Trim(), out iret);
                int.TryParse(txtMask2.Text.Trim(), out ictrl);
                int.TryParse(txtMask3.Text.Trim(), out iet);
                if (iport > 0 || iret > 0 || ictrl > 0 || iet > 0)
                {
                    sMask = string.Format("{0}.{1}.{2}.{3}", iport, iret, ictrl, iet);
                }

                int.TryParse(txtGateway0.Text.Trim(), out iport);
                int.TryParse(txtGateway1.Text.Trim(), out iret);
                int.TryParse(txtGateway2.Text.Trim(), out ictrl);
                int.TryParse(txtGateway3.Text.Trim(), out iet);
                if (chbGW.Checked && (iport > 0 || iret > 0 || ictrl > 0 || iet > 0))
                {
                    sWay = string.Format("{0}.{1}.{2}.{3}", iport, iret, ictrl, iet);
                }
                int.TryParse(txtDns0.Text.Trim(), out iport);
                int.TryParse(txtDns1.Text.Trim(), out iret);
                int.TryParse(txtDns2.Text.Trim(), out ictrl);
                int.TryParse(txtDns3.Text.Trim(), out iet);
                if (chbDns.Checked && (iport > 0 || iret > 0 || ictrl > 0 || iet > 0))
                {
                    sDns = string.Format("{0}.{1}.{2}.{3}", iport, iret, ictrl, iet);
                }
            }
            else
            {
                // Automatic mode presets the text for SILVER (a single space) and ARM9 (the dhcp
                // lines), and deletes dns.cfg on ATOM; other categories keep an empty text.
                // Because sIp stays empty in this mode, the switch below changes only the ATOM
                // text.
                switch (scategory)
                {
                    case "SILVER":
                        sText = " ";
                        break;
                    case "ARM9":
                        sText = "ip dhcp\nmask\ngateway\nbroadcast";
                        break;
                    case "ATOM":
                        netClient.netagentcmdfile(hand, NAOP_FILEDELETE, sip + "dns.cfg", null);
                        break;
                }
            }

            // ip.cfg is built per category only when an address is known. SILVER uses "key= value"
            // lines and ARM9 uses "key value" lines that also carry nameserver; both write a bare
            // key for a missing part and join lines with CRLF. For ARM9, address A with mask M and
            // no gateway or DNS gives "ip A\r\nmask M\r\ngateway\r\nnameserver". In static mode
            // with an all-zero address, SILVER and ARM9 upload an empty file.
            switch (scategory)
            {
                case "SILVER":
                    if (sIp.Length > 0)
                    {
                        sText = string.Format("address= {0}", sIp);
                        if (sMask.Length > 0)
                        {
                            sText += string.Format("\r\nnetmask= {0}", sMask);
                        }
                        else
                        {
                            sText += "\r\nnetmask=";
                        }

                        if (sWay.Length > 0)
                        {
                            sText += string.Format("\r\ngateway= {0}", sWay);
                        }
                        else
                        {
                            sText += "\r\ngateway=";
                        }
                    }
                    break;
                case "ARM9":
                    if (sIp.Length > 0)
                    {
                        sText = string.Format("ip {0}", sIp);
                        if (sMask.Length > 0)
                        {
                            sText += string.Format("\r\nmask {0}", sMask);
                        }
                        else
                        {
                            sText += "\r\nmask";
                        }
                        if (sWay.Length > 0)
                        {
                            sText += string.Format("\r\ngateway {0}", sWay);
                        }
                        else
                        {
                            sText += "\r\ngateway";
                        }

                        if (sDns.Length > 0)
                        {
                            sText += string.Format("\r\nnameserver {0}", sDns);
                        }
                        else
                        {
                            sText += "\r\nnameserver";
                        }
                    }
                    break;
                // ATOM writes shell-style assignments. eth0 holds either the static address and
                // mask or "dhcp", then INTERFACES follows, then either a default-gateway route
                // with ROUTES=(gateway) or ROUTES=(!gateway), each ending in a newline.
                case "ATOM":
                    if (sIp.Length > 0)
                    {
                        sText = string.Format("eth0=\"eth0 {0} netmask {1}\"", sIp, sMask);
                    }
                    else
                    {
                        sText = "eth0=\"dhcp\"";
                    }
                    sText += "\nINTERFACES=(eth0)\n";
                    if (sWay.Length > 0)
                    {
                        sText += string.Format("gateway=\"default gw {0}\"", sWay);
                        sText += "\nROUTES=(gateway)\n";
                    }
                    else
                    {
                        sText += "\nROUTES=(!gateway)\n";
                    }
                    break;
            }

            // Overwrites the shared temp file and uploads it. A failed upload closes the
            // connection and fails this host.
            File.WriteAllText(spath, sText);

            ictrl = netClient.netagentcmdfile(hand, NAOP_FILEPUT, spath, sip + "ip.cfg");
            if (ictrl <= 0)
            {
                netClient.netagentclose(hand);
                return false;
            }

            //额外的操作
            switch (scategory)
            {
                // SILVER also gets a bootset file holding a single space, and the result of that
                // upload is ignored. ATOM gets dns.cfg with one nameserver line only when a DNS
                // was entered, and that upload must succeed.
                case "SILVER":
                    File.WriteAllText(spath, " ");
                    netClient.netagentcmdfile(hand, NAOP_FILEPUT, spath, sip + "bootset");
                    break;
                case "ATOM":
                    if (sDns.Length > 0)
                    {
                        sText = string.Format("nameserver {0}", sDns);
                        File.WriteAllText(spath, sText);
                        ictrl = netClient.netagentcmdfile(hand, NAOP_FILEPUT, spath, sip + "dns.cfg");
                        if (ictrl <= 0)
                        {
                            netClient.netagentclose(hand);
                            return false;
                        }
                    }
                    break;
            }

            SysApi.PostMessage(ihand, 1025, 50, 1000);

            //ip set
            ictrl = netClient.netagentcmdsimp(hand, NAOP_ALSTART);
            // The address send ends with NAOP_ALSTART rather than the restart used by the sync
            // send. A result of zero or less fails the host.
            if (ictrl <= 0)
            {
                netClient.netagentclose(hand);
                return false;
            }

            netClient.netagentclose(hand);
            SysApi.PostMessage(ihand, 1025, 90, 1000);
            return true;
        }
        /// <summary>
        /// Combined sender over one connection, driven by bip. With 0 it does the sync part and
        /// ends with NAOP_RESTART. With 1 it skips the free-space cleanup, adds the ip.cfg part and
        /// ends with NAOP_ALSTART. Any other value does both the cleanup and the address part, and
        /// also ends with NAOP_ALSTART. The sync files are handled in every case, using the same
        /// steps as HostFtpSetSend and HostIpSetSend.
        /// </summary>
        private bool HostSetSend(XmlElement xehost, byte bip)
        {
            if (xehost == null)
            {
                return false;
            }

            int iport = 0;
            int iret = 0;
            int ictrl = 0;
            int iet = 0;
            string scategory = null, sip = null, spath = null, suser = null, spass = null;
            IntPtr hand = IntPtr.Zero;
            XmlElement xeMp = null, xemp = null;
            XmlDocument xemps = null;

            scategory = xehost.GetAttribute("category");

            iport = 19800;
            spath = xehost.GetAttribute("port");
            if (spath.Length > 0)
            {
                int.TryParse(spath, out iport);
            }

            sip = xehost.GetAttribute("ip");

            suser = xehost.GetAttribute("user");
            if (suser.Length < 1)
            {
                suser = "player";
                spass = "player";
            }
            else
            {
                spass = xehost.GetAttribute("pass");
            }
            hand = netClient.netagentopen(sip, iport, suser, spass);
            if (hand == IntPtr.Zero)
            {
                return false;
            }
            SysApi.PostMessage(ihand, 1025, 10, 1000);
            switch (scategory)
            {
                case "SILVER":
                    sip = "/xmstudio/setting/";
                    break;
                case "ARM9":
                    sip = "/nand/cfg/";
                    break;
                case "ATOM":
                    sip = "/nand/setting/";
                    break;
                default:
                    sip = "setting/";
                    break;
            }
            //删除原有文件
            netClient.netagentcmdfile(hand, NAOP_DIRDELETE, sip, null);

            // bip 1 skips the free-space query and the fonts deletion; every other value runs
            // them.
            if (bip != 1)
            {
                //获取空闲空间
                iport = 1024;
                byte[] buf = new byte[1024];
                if (netClient.netagentcommand(hand, NAOP_FREESPACE, null, 0, buf, out iport) <= 0)
                {
                    DataCenter.ShowDig(null, DataCenter.GetValueByKey("checkfreespace", 3), 2, 1, this);
                }
                suser = Encoding.Default.GetString(buf, 0, iport);
                string[] strs = suser.Split(new string[] { "\n\r" }, StringSplitOptions.RemoveEmptyEntries);
                suser = GetMeroy(strs);
                if (suser != null)
                {
                    netClient.netagentcmdfile(hand, NAOP_DIRDELETE, suser + "fonts", null);
                }
            }

            // The progress stages match the single-purpose senders: 18 after cleanup, 50 after
            // uploads and 90 after the final command.
            SysApi.PostMessage(ihand, 1025, 18, 1000);

            //生成文件
            spath = System.IO.Path.GetTempFileName();
            xemps = XmlOperate.CreateMediaOrPlay(out xemp, 1);

            if (ftpSet.GetValue(7) == "1")
            {
                File.WriteAllText(spath, ftpSet.GetString() + "/media.list"
                    + "\nmedia"
                    );

                ictrl = netClient.netagentcmdfile(hand, NAOP_FILEPUT, spath, sip + "syncmedia.cfg");
                if (ictrl <= 0)
                {
                    netClient.netagentclose(hand);
                    return false;
                }

                xeMp = xemps.CreateElement("schedule");
                xemp.AppendChild(xeMp);
                xeMp.SetAttribute("type", "0x03");
                xeMp.SetAttribute("options", "0x04");
                xeMp.SetAttribute("_dt", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                if (ftpSet.GetValue(0).Length > 0)
                {
                    xeMp.SetAttribute("beginclock", ftpSet.GetValue(8));
                    xeMp.SetAttribute("endclock", ftpSet.GetValue(9));
                }
                xeMp.SetAttribute("access", sip + "syncmedia.cfg");
                iret = 0;
                int.TryParse(ftpSet.GetValue(1), out iret);
                xeMp.SetAttribute("againstep", (iret * 60).ToString());
            }
            else
            {
                netClient.netagentcmdfile(hand, NAOP_FILEDELETE, sip + "syncmedia.cfg", null);
            }

            // Any non-zero bip writes ip.cfg, using the same parsing, formats and extra category
            // files as HostIpSetSend.
            if (bip != 0)
            {
                netClient.netagentcmdfile(hand, NAOP_FILEDELETE, sip + "ip.cfg", null);

                string sIp = string.Empty, sMask = string.Empty, sWay = string.Empty, sDns = string.Empty, sText = string.Empty;
                if (rbtnStatic.Checked)
                {
                    int.TryParse(txtIp0.Text.Trim(), out iport);
                    int.TryParse(txtIp1.Text.Trim(), out iret);
                    int.TryParse(txtIp2.Text.Trim(), out ictrl);
                    int.TryParse(txtIp3.Text.Trim(), out iet);
                    if (iport > 0 || iret > 0 || ictrl > 0 || iet > 0)
                    {
                        sIp = string.Format("{0}.{1}.{2}.{3}", iport, iret, ictrl, iet);
                    }
                    int.TryParse(txtMask0.Text.Trim(), out iport);
                    int.TryParse(txtMask1.Text.Trim(), out iret);
                    int.TryParse(txtMask2.Text.Trim(), out ictrl);
                    int.TryParse(txtMask3.Text.Trim(), out iet);
                    if (iport > 0 || iret > 0 || ictrl > 0 || iet > 0)
                    {
                        sMask = string.Format("{0}.{1}.{2}.{3}", iport, iret, ictrl, iet);
                    }

                    int.TryParse(txtGateway0.Text.Trim(), out iport);
                    int.TryParse(txtGateway1.Text.Trim(), out iret);
                    int.TryParse(txtGateway2.Text.Trim(), out ictrl);
                    int.TryParse(txtGateway3.Text.Trim(), out iet);
                    if (chbGW.Checked && (iport > 0 || iret > 0 || ictrl > 0 || iet > 0))
                    {
                        sWay = string.Format("{0}.{1}.{2}.{3}", iport, iret, ictrl, iet);
                    }
                    int.TryParse(txtDns0.Text.Trim(), out iport);
                    int.TryParse(txtDns1.Text.Trim(), out iret);
                    int.TryParse(txtDns2.Text.Trim(), out ictrl);
                    int.TryParse(txtDns3.Text.Trim(), out iet);
                    if (chbDns.Checked && (iport > 0 || iret > 0 || ictrl > 0 || iet > 0))
                    {
                        sDns = string.Format("{0}.{1}.{2}.{3}", iport, iret, ictrl, iet);
                    }
                }
                else
                {
                    switch (scategory)
                    {
                        case "SILVER":
                            sText = " ";
                            break;
                        case "ARM9":
                            sText = "ip dhcp\nmask\ngateway\nbroadcast";
                            break;
                        case "ATOM":
                            netClient.netagentcmdfile(hand, NAOP_FILEDELETE, sip + "dns.cfg", null);
                            break;
                    }
                }

                switch (scategory)
                {
                    case "SILVER":
                        if (sIp.Length > 0)
                        {
                            sText = string.Format("address= {0}", sIp);
                            if (sMask.Length > 0)
                            {
                                sText += string.Format("\r\nnetmask= {0}", sMask);
                            }
                            else
                            {
                                sText += "\r\nnetmask=";
                            }

                            if (sWay.Length > 0)
                            {
                                sText += string.Format("\r\ngateway= {0}", sWay);
                            }
                            else
                            {
                                sText += "\r\ngateway=";
                            }
                        }
                        break;
                    case "ARM9":
                        if (sIp.Length > 0)
                        {
                            sText = string.Format("ip {0}", sIp);
                            if (sMask.Length > 0)
                            {
                                sText += string.Format("\r\nmask {0}", sMask);
                            }
                            else
                            {
                                sText += "\r\nmask";
                            }
                            if (sWay.Length > 0)
                            {
                                sText += string.Format("\r\ngateway {0}", sWay);
                            }
                            else
                            {
                                sText += "\r\ngateway";
                            }

                            if (sDns.Length > 0)
                            {
                                sText += string.Format("\r\nnameserver {0}", sDns);
                            }
                            else
                            {
                                sText += "\r\nnameserver";
                            }
                        }
                        break;
                    case "ATOM":
                        if (sIp.Length > 0)
                        {
                            sText = string.Format("eth0=\"eth0 {0} netmask {1}\"", sIp, sMask);
                        }
                        else
                        {
                            sText = "eth0=\"dhcp\"";
                        }
                        sText += "\nINTERFACES=(eth0)\n";
                        if (sWay.Length > 0)
                        {
                            sText += string.Format("gateway=\"default gw {0}\"", sWay);
                            sText += "\nROUTES=(gateway)\n";
                        }
                        else
                        {
                            sText += "\nROUTES=(!gateway)\n";
                        }
                        break;
                }

                File.WriteAllText(spath, sText);

                ictrl = netClient.netagentcmdfile(hand, NAOP_FILEPUT, spath, sip + "ip.cfg");
                if (ictrl <= 0)
                {
                    netClient.netagentclose(hand);
                    return false;
                }

                //额外的操作
                switch (scategory)
                {
                    case "SILVER":
                        File.WriteAllText(spath, " ");
                        netClient.netagentcmdfile(hand, NAOP_FILEPUT, spath, sip + "bootset");
                        break;
                    case "ATOM":
                        if (sDns.Length > 0)
                        {
                            sText = string.Format("nameserver {0}", sDns);
                            File.WriteAllText(spath, sText);
                            ictrl = netClient.netagentcmdfile(hand, NAOP_FILEPUT, spath, sip + "dns.cfg");
                            if (ictrl <= 0)
                            {
                                netClient.netagentclose(hand);
                                return false;
                            }
                        }
                        break;
                }
            }

            // Here schedule.conf is uploaded after the address part, and its failure still ends
            // the method with false.
            if (xemp.ChildNodes.Count > 0)
            {
                xemps.Save(spath);
                ictrl = netClient.netagentcmdfile(hand, NAOP_FILEPUT, spath, sip + "schedule.conf");
                if (ictrl <= 0)
                {
                    netClient.netagentclose(hand);
                    return false;
                }
                
                //置空
                netClient.netagentcmdfile(hand, NAOP_FILEDELETE, sip + "xmplayer.conf", null);
            }
            SysApi.PostMessage(ihand, 1025, 50, 1000);

            // The final command follows bip: NAOP_ALSTART when the address part ran, NAOP_RESTART
            // otherwise.
            if (bip != 0)
            {
                ictrl = netClient.netagentcmdsimp(hand, NAOP_ALSTART);
            }
            else
            {
                ictrl = netClient.netagentcmdsimp(hand, NAOP_RESTART);
            }
            if (ictrl <= 0)
            {
                netClient.netagentclose(hand);
                return false;
            }

            netClient.netagentclose(hand);
            SysApi.PostMessage(ihand, 1025, 90, 1000);
            return true;
        }

        /// <summary>
        /// During a send, the exit button re-enables the controls instead of closing. Otherwise it
        /// closes the form, which triggers the save in FormClosing.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            if (bSend)
            {
                SetControlState(false);
                return;
            }

            Close();
        }
        /// <summary>
        /// Together with rbtnAuto_CheckedChanged, this keeps the address panel enabled only while
        /// static mode is selected.
        /// </summary>
        private void chbStaticIP_CheckedChanged(object sender, EventArgs e)
        {
            panIp.Enabled = rbtnStatic.Checked;
        }
        /// <summary>
        /// The gateway boxes follow their check box, and HostIpSetSend also ignores the gateway
        /// value when the box is unchecked.
        /// </summary>
        private void chbGW_CheckedChanged(object sender, EventArgs e)
        {
            txtGateway0.Enabled = txtGateway1.Enabled = txtGateway2.Enabled = txtGateway3.Enabled = chbGW.Checked;
        }
        /// <summary>
        /// The DNS boxes follow their check box in the same way, and the send path leaves the DNS
        /// out when it is unchecked.
        /// </summary>
        private void chbDns_CheckedChanged(object sender, EventArgs e)
        {
            txtDns0.Enabled = txtDns1.Enabled = txtDns2.Enabled = txtDns3.Enabled = chbDns.Checked;
        }
        /// <summary>
        /// Mirror of the static handler, driven by the automatic button.
        /// </summary>
        private void rbtnAuto_CheckedChanged(object sender, EventArgs e)
        {
            panIp.Enabled = !rbtnAuto.Checked;
        }

        /// <summary>
        /// Auto-advance for octet boxes: once a box holds three or more characters, focus moves
        /// forward to the next tab stop in its parent, without wrapping and without entering nested
        /// containers. The sender must be a ccNumTxt, because any other TextBox type throws at the
        /// cast.
        /// </summary>
        private void txtIp0_TextChanged(object sender, EventArgs e)
        {
            if (((TextBox)sender).Text.Length >= 3)
            {
                if (((ccNumTxt)sender).Parent != null)
                {
                    ((ccNumTxt)sender).Parent.SelectNextControl(((ccNumTxt)sender), true, true, false, false);
                }
            }
        }
    }
}
