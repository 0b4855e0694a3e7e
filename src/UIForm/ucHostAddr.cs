/*
 * A settings panel that edits an FTP address (four IPv4 octet boxes or a site name, plus port,
 * user, password and directory), an optional daily download window and a check interval in
 * minutes, then pushes a generated configuration to hosts chosen by the owning form. The owner
 * wires getHostCheckedList and setInfo. The send button starts a BackgroundWorker that runs
 * SendFile for each listed host while a modal Waiting dialog receives progress numbers posted to
 * its window handle. SendFile uploads a sync file built from GetString and a schedule XML through
 * netClient. GetValue/SetValue move field text in and out by mode number, and SetContectShow
 * parses an ftp URL back into the fields.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Xml;
using System.Net;
using System.ComponentModel;
using elvelia.PopForm;
using elvelia.FunctionClass;
using elvelia.CControl;
using System.IO;

namespace elvelia.UIForm
{
    public partial class ucHostAddr : UserControl
    {
        /// <summary>
        /// InitializeComponent must run before LoadAllIcon, because picbImg only exists once the
        /// designer code has created it.
        /// </summary>
        public ucHostAddr()
        {
            InitializeComponent();
            LoadAllIcon();
        }
        /// <summary>
        /// Window handle of the current Waiting dialog, set by the send button before the worker
        /// starts; SendFile posts its progress messages here. Until a first send it stays
        /// IntPtr.Zero.
        /// </summary>
        private IntPtr iHandW = IntPtr.Zero;
        private bool bsendis = true;
        /// <summary>
        /// Shows or hides the send button and its icon together.
        /// </summary>
        [Category("vissend"), Browsable(true)]
        public bool bSenDis
        {
            get { return bsendis; }
            set
            {
                bsendis = value;
                picbImg.Visible = fbtnSend.Visible = bsendis;
            }
        }

        /// <summary>
        /// Owner callback, raised with the tag "time" or "ftp" and the new checkbox state whenever
        /// those checkboxes change; it may be left null.
        /// </summary>
        public delegate void SetIPInfo(string stag, bool bset);
        public SetIPInfo setInfo;

        /// <summary>
        /// Supplies the host elements to send to; while it is null the send button does nothing.
        /// </summary>
        public delegate List<XmlElement> GetCheckedListHost();
        public GetCheckedListHost getHostCheckedList;
        private Waiting waitForm;
        /// <summary>
        /// Localized captions cached by SetTxtShow so the radio handlers can swap the labIp text;
        /// they are null until SetTxtShow has run.
        /// </summary>
        private string sip, swebsite;
        /// <summary>
        /// 加载本页面所有图片
        /// </summary>
        private void LoadAllIcon()
        {
            // Icons are looked up under the images\other folder beneath DataCenter.sRunDll.
            string sfile = DataCenter.sRunDll + @"images\other\";
            picbImg.Image = ImgClass.GetImg(sfile + "send.png");
        }

        #region "MUL-LAN共用属性"
        /// <summary>
        /// Fills every caption from DataCenter by key, and also caches sip and swebsite for the
        /// radio handlers, so call it before the address mode can change.
        /// </summary>
        public void SetTxtShow()
        {
            chbTime.Text = DataCenter.GetValueByKey("loaddownfileintime", 3);
            labchecksrv.Text = DataCenter.GetValueByKey("interval", 3);
            labminute.Text = DataCenter.GetValueByKey("minutecheckupdate", 3);

            this.labIp.Text = sip = DataCenter.GetValueByKey("serverip", 3);
            rbDomain.Text = swebsite = DataCenter.GetValueByKey("website", 3);
            labPort.Text = DataCenter.GetValueByKey("netport", 3);
            labUser.Text = DataCenter.GetValueByKey("user", 3);
            labPass.Text = DataCenter.GetValueByKey("pass", 3);
            labDir.Text = DataCenter.GetValueByKey("savedir", 3);
            chbFtp.Text = DataCenter.GetValueByKey("updateserverxmml", 3);
            fbtnSend.Text = DataCenter.GetValueByKey("send", 3);
        }

        /// <summary>
        /// 根据连接信息在页面上显示
        /// </summary>
        public void SetContectShow(string str)
        {
            try
            {
                string[] sg = str.Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
                string s1 = sg[1].Replace("//", "");
                int i = sg.Length;
                switch (i)
                {
                    case 3://用户名不为空或有ip地址
                        // With "user@host", a host that parses as an IP address fills the octet
                        // boxes; any other host goes into txtSite.
                        if (sg[1].Contains("@"))
                        {
                            string[] ss1 = s1.Split(new char[] { '@' });
                            IPAddress ipx;
                            IPAddress.TryParse(ss1[1], out ipx);
                            if (ipx != null)
                            {

                                string[] ip = ss1[1].Split(new char[] { '.' });
                                numTxt1.Text = ip[0];
                                numTxt2.Text = ip[1];
                                numTxt3.Text = ip[2];
                                numTxt4.Text = ip[3];
                            }
                            else
                            {
                                this.txtSite.Text = ss1[1];
                            }
                            txtUser.Text = ss1[0];
                        }
                        else
                        {
                            IPAddress ipx;
                            IPAddress.TryParse(s1, out ipx);
                            if (ipx != null)
                            {
                                string[] ip = s1.Split(new char[] { '.' });
                                numTxt1.Text = ip[0];
                                numTxt2.Text = ip[1];
                                numTxt3.Text = ip[2];
                                numTxt4.Text = ip[3];
                            }
                        }
                        // "21/dir" splits into port "21" and directory "dir"; only the first path
                        // segment reaches txtDir, so "21/a/b" yields "a".
                        string[] s2 = sg[2].Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                        this.txtPort.Text = s2[0];
                        txtDir.Text = s2[1];
                        break;
                    case 4://用户名不为空且用户名有密码
                        txtUser.Text = s1;
                        int ix = sg[2].LastIndexOf('@');
                        string[] ss2 = new string[] { sg[2].Substring(0, ix), sg[2].Substring(ix + 1) };
                        txtPass.Text = ss2[0];
                        IPAddress ipxx;
                        IPAddress.TryParse(ss2[1], out ipxx);
                        if (ipxx != null)
                        {
                            string[] ip = ss2[1].Split(new char[] { '.' });
                            numTxt1.Text = ip[0];
                            numTxt2.Text = ip[1];
                            numTxt3.Text = ip[2];
                            numTxt4.Text = ip[3];
                        }
                        else
                        {
                            this.txtSite.Text = ss2[1];
                        }
                        s2 = sg[3].Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                        this.txtPort.Text = s2[0];
                        txtDir.Text = s2[1];
                        break;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }

        }

        public string GetString()
        {
            if (rbIp.Checked)
            {
                IPAddress ipx;
                string s1 = numTxt1.Text.Trim() + "." + numTxt2.Text.Trim() + "." + numTxt3.Text.Trim() + "." + numTxt4.Text.Trim();
                if (!string.IsNullOrEmpty(txtDir.Text) && !string.IsNullOrEmpty(txtPort.Text) && IPAddress.TryParse(s1, out ipx))
                {
                    string suitpass = string.Empty;
                    if (!string.IsNullOrEmpty(txtUser.Text.Trim()))
                    {
                        suitpass = txtUser.Text.Trim();
                        if (!string.IsNullOrEmpty(txtPass.Text.Trim()))
                        {

                            suitpass += ":" + txtPass.Text.Trim() + "@";
                        }
                        else
                        {
                            suitpass += "@";
                        }
                    }
                    // With no user name, anonymous credentials are substituted.
                    if (suitpass == null || suitpass.Length < 1)
                    {
                        suitpass = "anonymous:anonymous@mail.com@";
                    }
                    return "ftp://" + suitpass + s1 + ":" + txtPort.Text.Trim() + "/" + txtDir.Text.Trim();
                }
                else return "";
            }
            else if (rbDomain.Checked)
            {
                if (!string.IsNullOrEmpty(txtSite.Text.Trim()))
                {
                    return "ftp://" + txtUser.Text.Trim() + ":" + txtPass.Text.Trim() + "@" + txtSite.Text.Trim() + ":" + txtPort.Text.Trim()
                        + "/" + txtDir.Text.Trim();
                }
                else return "";
            }
            else return "";
        }

        /// <summary>
        /// The handler does not test Checked, so it runs the same on both checking and unchecking.
        /// </summary>
        private void rbIp_CheckedChanged(object sender, EventArgs e)
        {//与域名互斥
            this.labIp.Text = sip;
            this.txtSite.Visible = false;
            this.txtSite.Text = string.Empty;
        }
        /// <summary>
        /// Switching to site mode clears all four octet boxes and shows txtSite.
        /// </summary>
        private void rbDomain_CheckedChanged(object sender, EventArgs e)
        {//与IP互斥
            this.labIp.Text = swebsite;
            this.txtSite.Visible = true;
            numTxt1.Text = string.Empty;
            numTxt2.Text = string.Empty;
            numTxt3.Text = string.Empty;
            numTxt4.Text = string.Empty;
        }
        /// <summary>
        /// The time pickers are editable only while the window checkbox is ticked, and the owner is
        /// told through setInfo.
        /// </summary>
        private void chbTime_CheckedChanged(object sender, EventArgs e)
        {//按时间下载互斥
            if (chbTime.Checked)
            {
                dtStart.Enabled = true;
                dtEnd.Enabled = true;
            }
            else
            {
                dtStart.Enabled = false;
                dtEnd.Enabled = false;
            }
            if (setInfo != null) setInfo("time", chbTime.Checked);
        }


        #endregion
        #region "用于FTP发送"
        /// <summary>
        /// 发送按钮相应事件,主控发
        /// </summary>
        private void fbtnFtpSend_Click(object sender, EventArgs e)
        {
            // The guard stops a second send while the worker is still running.
            if (getHostCheckedList == null || bkwork.IsBusy) return;
            waitForm = new Waiting(0);
            // Reading Handle creates the dialog's window now, so the worker has a real target for
            // its progress posts before the dialog is shown.
            iHandW = waitForm.Handle;

            bkwork.RunWorkerAsync();

            // While ShowDialog blocks, its modal message loop keeps running, which lets the
            // worker's ReadUi calls be serviced on the UI thread; cancellation is requested once
            // the dialog closes.
            if (waitForm.ShowDialog() == DialogResult.OK)
            {
                bkwork.CancelAsync();
            }
            bkwork.CancelAsync();
            waitForm.Close();
        }
        /// <summary>
        /// 无界面后台发送
        /// </summary>
        public sbyte SendFile(XmlElement xehost, string stag)
        {
            if (xehost == null) return 0;
            int nsz, itryc = 0;
            IntPtr iobj;
            string stype = xehost.GetAttribute("category");
            string stmp = xehost.GetAttribute("port");
            nsz = 19800;

            // An empty port attribute keeps 19800; a non-empty one that does not parse leaves 0,
            // because TryParse writes 0 on failure.
            if (stmp != null && stmp.Length > 0)
            {
                int.TryParse(stmp, out nsz);
            }
            stmp = xehost.GetAttribute("ip");
            if (stmp == null || stmp.Length <= 0)
            {
                return -1;
            }
            string suser = xehost.GetAttribute("user");
            string spass;
            // A host with no user falls back to player/player; a missing password becomes "".
            if (suser == null || suser.Length <= 0)
            {
                suser = "player";
                spass = "player";
            }
            else
            {
                spass = xehost.GetAttribute("pass");
                if (spass == null) spass = "";
            }

            // Each post sends WM_USER+1 with a rising number (10, 18, 25, 45, 60, 70, 90, 95) to
            // the dialog and does not wait for it to be handled.
            SysApi.PostMessage(iHandW, SysApi.WM_USER + 1, 10, 1000);

            ProgramLog.OutputString("host set:Complete the initialization conditions");

            iobj = netClient.netagentopen(stmp, nsz, suser, spass);//打开
            ProgramLog.OutputString("host set:Open the connection,value " + iobj);
            // A zero handle means the open failed, so there is nothing to close.
            if (iobj == IntPtr.Zero)
            {
                return -1;//打开失败
            }
            SysApi.PostMessage(iHandW, SysApi.WM_USER + 1, 18, 1000);

            // The device category picks the remote settings folder, and every later upload goes to
            // this folder plus a file name; unknown categories use the relative "setting/".
            switch (stype)
            {
                case "SILVER":
                    stmp = "/xmstudio/setting/";
                    break;
                case "ARM9":
                    stmp = "/nand/cfg/";
                    break;
                case "ATOM":
                    stmp = "/nand/setting/";
                    break;
                default:
                    stmp = "setting/";
                    break;
            }


            // The result of this command is not checked.
            netClient.netagentcmdfile(iobj, 0x020D, stmp, null);//判断并创建文件夹

            ProgramLog.OutputString("host set:Judgment and create folders completed,value " + stmp);
            // suser is reused to hold a temp file path; the same file carries the sync text first
            // and is later overwritten with the schedule XML.
            suser = Path.GetTempFileName();

            SysApi.PostMessage(iHandW, SysApi.WM_USER + 1, 25, 1000);

            XmlElement xemml = XmlOperate.GetXmlByName(xehost, "network", 0);
            XmlDocument xdtmp = new XmlDocument();

            // The document gets a UTF-8 declaration and an xmml root (publish="1.0") holding an
            // xplay element; the schedule element is added after the sync upload.
            xdtmp.AppendChild(xdtmp.CreateXmlDeclaration("1.0", "UTF-8", "yes"));
            xemml = xdtmp.CreateElement("xmml");
            xemml.SetAttribute("publish", "1.0");
            xdtmp.AppendChild(xemml);
            XmlElement xemedia = xdtmp.CreateElement("xplay");
            xemml.AppendChild(xemedia);

            SysApi.PostMessage(iHandW, SysApi.WM_USER + 1, 45, 1000);


            // The sync file is two lines: the media.list location under the configured FTP
            // address, then the word "media". GetString reads UI controls, so it is run on the
            // UI thread.
            File.WriteAllText(suser, ReadUi<string>(GetString) + @"/media.list" + "\nmedia");
            itryc = netClient.netagentcmdfile(iobj, 0x0208, suser, stmp + "syncmedia.cfg");//发送media.list到机顶盒"setting/syncmedia.cfg"
            ProgramLog.OutputString("host set: send syncmedia.cfg completed");
            // On a failed upload the connection is closed before returning -3.
            if (itryc <= 0)
            {
                netClient.netagentclose(iobj);
                return -3;
            }

            SysApi.PostMessage(iHandW, SysApi.WM_USER + 1, 60, 1000);

            xemml = xdtmp.CreateElement("schedule");
            xemedia.AppendChild(xemml);
            xemml.SetAttribute("type", "0x03");
            xemml.SetAttribute("options", "0x04");
            // _dt records the local send time; beginclock and endclock are added only while the
            // download window is ticked.
            xemml.SetAttribute("_dt", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            if (ReadUi(() => chbTime.Checked))
            {
                xemml.SetAttribute("beginclock", ReadUi(() => dtStart.Value).ToString("HH:mm:ss"));
                xemml.SetAttribute("endclock", ReadUi(() => dtEnd.Value).ToString("HH:mm:ss"));
            }
            xemml.SetAttribute("access", stmp + "syncmedia.cfg");
            int ni = 0;
            // againstep is the interval converted to seconds: "5" gives "300", and text that does
            // not parse gives "0".
            int.TryParse(ReadUi(() => cnInval.Text).Trim(), out ni);
            xemml.SetAttribute("againstep", (ni * 60).ToString());

            // xplay already holds the schedule element appended above, so this block runs on each
            // send that reaches it.
            if (xemedia.ChildNodes.Count > 0)
            {
                // Saving overwrites the temp file that held the sync text.
                xdtmp.Save(suser);
                itryc = netClient.netagentcmdfile(iobj, 0x0208, suser, stmp + "schedule.conf");//发送schedule.conf到机顶盒"setting/schedule.conf"
                if (itryc <= 0)
                {
                    netClient.netagentclose(iobj);
                    return -3;
                }
                ProgramLog.OutputString("host set: send schedule.cfg completed");
                // The result of this command is not checked.
                netClient.netagentcmdfile(iobj, 0x0203, stmp + "xmplayer.conf", null);
            }

            SysApi.PostMessage(iHandW, SysApi.WM_USER + 1, 70, 1000);

            // The clock string has the form MMddHHmmyyyy.ss, built from separate DateTime.Now
            // reads.
            var sxxx1 = DateTime.Now.Month.ToString("D2") + DateTime.Now.Day.ToString("D2") + DateTime.Now.Hour.ToString("D2") + DateTime.Now.Minute.ToString("D2")
            + DateTime.Now.Year.ToString("D4") + "." + DateTime.Now.Second.ToString("D2");
            netClient.netagentcmdconf(iobj, 0x0405, sxxx1);
            // itryc from this command is not examined; the method returns 1 regardless.
            itryc = netClient.netagentcmdsimp(iobj, 0x0401);

            SysApi.PostMessage(iHandW, SysApi.WM_USER + 1, 90, 1000);

            ProgramLog.OutputString("host set: start to update config completed");

            netClient.netagentclose(iobj);
            SysApi.PostMessage(iHandW, SysApi.WM_USER + 1, 95, 1000);
            return 1;
        }
        /// <summary>
        /// Called from the worker, Invoke runs the read on the UI thread and blocks until it
        /// finishes; on the UI thread the delegate runs directly.
        /// </summary>
        private T ReadUi<T>(Func<T> fread)
        {
            return InvokeRequired ? (T)Invoke(fread) : fread();
        }
        /// <summary>
        /// Runs on a worker thread, and getHostCheckedList is called there. An empty list posts 100
        /// at once. Otherwise 100 is posted after each host, and each SendFile result is ignored.
        /// </summary>
        private void bkwork_DoWork(object sender, DoWorkEventArgs e)
        {
            List<XmlElement> liobj = getHostCheckedList();
            int iall = liobj.Count, isend = 0;
            if (liobj.Count == 0)
            {
                SysApi.PostMessage(iHandW, SysApi.WM_USER + 1, 100, 1000);
                return;
            }
            foreach (XmlElement xehost in liobj)
            {
                isend++;
                SendFile(xehost, "media");
                SysApi.PostMessage(iHandW, SysApi.WM_USER + 1, 100, 1000);
            }
        }
        #endregion
        #region "Set-Info"
        /// <summary>
        /// Mode table: 0 gives "HH:mm:ss-HH:mm:ss" (empty unless the window is ticked), 1 the
        /// interval, 2 the dotted octets, 3 the port, 4 the user, 5 the password, 6 the directory,
        /// 7 "1" or "0" for the FTP checkbox, and 8 or 9 the start or end time (empty unless
        /// ticked). Any other mode returns "".
        /// </summary>
        public string GetValue(byte bmode)
        {
            switch (bmode)
            {
                case 0:
                    if (chbTime.Checked) return dtStart.Value.ToString("HH:mm:ss") + "-" + dtEnd.Value.ToString("HH:mm:ss");
                    return string.Empty;
                case 1:
                    return cnInval.Text.Trim();
                case 2:
                    return numTxt1.Text.Trim() + "." + numTxt2.Text.Trim() + "." + numTxt3.Text.Trim() + "." + numTxt4.Text.Trim();
                case 3:
                    return txtPort.Text.Trim();
                case 4:
                    return txtUser.Text.Trim();
                case 5:
                    return txtPass.Text.Trim();
                case 6:
                    return txtDir.Text.Trim();
                case 7:
                    if (chbFtp.Checked) return "1";
                    return "0";
                case 8:
                    if (chbTime.Checked)
                        return dtStart.Value.ToString("HH:mm:ss");
                    return string.Empty;
                case 9:
                    if (chbTime.Checked)
                        return dtEnd.Value.ToString("HH:mm:ss");
                    return string.Empty;
                default:
                    return string.Empty;
            }
        }
        /// <summary>
        /// It mirrors GetValue for modes 0 to 7, and modes 8 and above are ignored. Mode 0 also
        /// ticks chbTime, which runs its handler and notifies setInfo. Mode 2 needs at least four
        /// dot-separated pieces and ignores extras. Mode 7 runs chbFtp's handler whenever the state
        /// changes.
        /// </summary>
        public void SetValue(byte bmode, string sval)
        {
            switch (bmode)
            {
                case 0:
                    if (sval == null || sval.Length < 3) return;
                    string[] sgg = sval.Split(new char[] { '-' });
                    if (sgg == null || sgg.Length < 2) return;
                    DateTime dti;
                    DateTime.TryParse(sgg[0], out dti);
                    this.dtStart.Value = dti;
                    DateTime.TryParse(sgg[1], out dti);
                    this.dtEnd.Value = dti;
                    this.chbTime.Checked = true;
                    break;
                case 1:
                    cnInval.Text = sval;
                    break;
                case 2:
                    if (sval == null || sval.Length < 4) return;
                    string[] sg = sval.Split(new char[] { '.' });
                    if (sg == null || sg.Length < 4) return;
                    this.numTxt1.Text = sg[0];
                    this.numTxt2.Text = sg[1];
                    this.numTxt3.Text = sg[2];
                    this.numTxt4.Text = sg[3];
                    break;
                case 3:
                    txtPort.Text = sval;
                    break;
                case 4:
                    txtUser.Text = sval;
                    break;
                case 5:
                    txtPass.Text = sval;
                    break;
                case 6:
                    txtDir.Text = sval;
                    break;
                case 7:
                    chbFtp.Checked = sval == "1";
                    break;
                case 8:
                    break;
                default:
                    break;
            }

        }
        /// <summary>
        /// All FTP fields sit in panColt, so they are editable only while this box is ticked; the
        /// designer starts the panel disabled.
        /// </summary>
        private void chbFtp_CheckedChanged(object sender, EventArgs e)
        {
            panColt.Enabled = chbFtp.Checked;
            if (setInfo != null) setInfo("ftp", chbFtp.Checked);
        }

        /// <summary>
        /// The four octet boxes share this handler: three characters move focus to the next control
        /// in tab order, wrapping around. It also fires when SetContectShow or SetValue writes a
        /// three-digit octet.
        /// </summary>
        private void numTxt1_TextChanged(object sender, EventArgs e)
        {
            if (((TextBox)sender).TextLength >= 3 && ((TextBox)sender).Parent != null)
                ((TextBox)sender).Parent.SelectNextControl(((ccNumTxt)sender), true, true, false, false);
        }
        #endregion

    }
}
