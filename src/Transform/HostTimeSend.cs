/*
 * Shows a small progress form while a worker thread uploads an .xmml file to one host, described
 * by an XmlElement, through the native netClient agent. The constructor opens the agent, captures
 * the window handle and prepares the thread. Shown starts the thread, and Transport then connects,
 * queries free space, picks a storage directory, optionally confirms a plan, uploads and sends a
 * notify command. The worker never touches controls: it posts progress values and ANSI text
 * pointers that WndProc applies on the UI thread. Progress 100 closes the form, and the bCancel,
 * bClose and bFinished flags steer FormClosing and the DialogResult.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Drawing;
using System.Threading;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using elvelia.FunctionClass;
using elvelia.SetupForm;

namespace elvelia.Transform
{
    public class HostTimeSend : Form
    {
        /// <summary>
        /// Runs DoTransport; it is created in the constructor and started only from Shown.
        /// </summary>
        private Thread thread = null;
        /// <summary>
        /// Read in the constructor so the worker thread can PostMessage to the form without reading
        /// the Handle property across threads.
        /// </summary>
        private IntPtr ihand  = IntPtr.Zero;
        /// <summary>
        /// Every net call passes this agent handle; when it is zero, DoTransport skips the transfer
        /// but still posts progress 100 so the form closes.
        /// </summary>
        private IntPtr ipNet  = IntPtr.Zero;
        /// <summary>
        /// Becomes true only after netagentreconnect succeeds; on failure DoTransport sends command
        /// 257 only when it is true.
        /// </summary>
        private bool _bConn   = false;
        /// <summary>
        /// Set when a progress value of 100 arrives; once it is set, FormClosing aborts a
        /// still-running thread instead of asking the user.
        /// </summary>
        private bool bClose   = false;
        /// <summary>
        /// Holds Transport's result; true selects DialogResult.OK in FormClosed.
        /// </summary>
        private bool bFinished= false;
        /// <summary>
        /// Set by a confirmed cancel; Transport checks it between stages and returns false, and
        /// DoTransport then records iError 8.
        /// </summary>
        private bool bCancel  = false;
        private string _sSpaceLeng = null;
        
        private string sLedIndex = null;
        private string sKey = null;
        private string sDirSend = null;
        private XmlElement xeHost = null;
        /// <summary>
        /// The transfer kind: 0, 1 and 4 set sKey, and 4 selects the atonce.xmml path; any other
        /// value leaves sKey null.
        /// </summary>
        private int bType = 0;
        /// <summary>
        /// Failure code for the caller, 0 when none was set: 1 connect, 2 free-space query, 3
        /// fetching media.xmml, 4 no plan entries, 5 storage dialog declined, 6 local file missing,
        /// 7 upload, 8 user cancel. Codes 3 and 4 are set while Transport returns true.
        /// </summary>
        public byte iError = 0;

        /// <summary>
        /// Filled by CompHostXmml from the host's media.xmml; CheckSd keeps remote entries with
        /// these names.
        /// </summary>
        private List<string> lstAsynSave = new List<string>();

        /// <summary>
        /// Directories CheckSd sent command 526 for; the list is created on first use and walked by
        /// CheckSd1.
        /// </summary>
        private List<string> lstdeldir = null;

        #region below is Protect

        [System.Security.Permissions.SecurityPermission(
        System.Security.Permissions.SecurityAction.LinkDemand,
        Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            switch (m.Msg)
            {
                // Progress arrives in WParam. Values of 100 or more are clamped to 100, so
                // ProgressBar.Value, whose default maximum is 100, does not throw, and they mark
                // the transfer as ended.
                case SysApi.WM_USER + 1://MsgProgress
                    int temp1 = (int)m.WParam;
                    if (temp1 >= 100)
                    {
                        temp1 = 100;
                        bClose = true;
                    }
                    // Negative values leave the bar unchanged, but an earlier bClose still closes
                    // the form.
                    if (temp1 >= 0)
                    {
                        prsNet.Value = temp1;
                    }
                    if (bClose)
                    {
                        // Closing here raises FormClosing; if the worker is still running, that
                        // close is cancelled and retried by another posted 100.
                        this.Close();
                    }
                    break;
                case 1327://MsgTips
                    // LParam points to text the worker allocated with Marshal.StringToHGlobalAnsi,
                    // so it is read back as ANSI to match.
                    lblTips.Text = Marshal.PtrToStringAnsi(m.LParam);
                    break;

                case 1328://MsgSize
                    lblSize.Text = Marshal.PtrToStringAnsi(m.LParam);
                    break;
            }
            base.WndProc(ref m);
        }

        #endregion

        #region above is Utility
        private HostTimeSend()
        {
            InitializeComponent();
            bFinished = false;
            lblTips.Text = null;
            this.Text = DataCenter.GetValueByKey("transporting", 3);
            optcancel.Text = DataCenter.GetValueByKey("cancel", 3);
            picWati.Image = ImgClass.GetImg(DataCenter.sRunDll + "images\\other\\wait.gif");
            _sSpaceLeng = DataCenter.GetValueByKey("nospacefree", 3);
            // The agent is opened once per form; a zero result is handled later by DoTransport,
            // which then sends nothing.
            ipNet = netClient.netagentopen(null, 0, null, null);

            thread = new Thread(new ThreadStart(DoTransport));
            // Reading Handle creates the window handle now, before the thread can post to it.
            ihand = this.Handle;
        }
        #endregion

        #region below is Public
        /// <summary>
        /// The only public entry point; it chains to the private constructor, so the agent and
        /// thread already exist when these fields are set.
        /// </summary>
        public HostTimeSend(XmlElement xehost, int itype, string sledindex, string ssenddir)
            : this()
        {
            xeHost = xehost;
            bType = itype;
            sLedIndex = sledindex;
            // Kinds other than 0, 1 and 4 leave sKey null, so slog in Transport becomes just
            // sLedIndex.
            switch (bType)
            {
                case 0:
                    sKey = "dynamic";
                    break;
                case 1:
                    sKey = "media";
                    break;
                case 4:
                    sKey = "atonce";
                    break;
                default:
                    break;
            }
            sDirSend = ssenddir;
        }
        #endregion

        #region below is Events

        private void HostSend_Shown(object sender, EventArgs e)
        {
            // Starting on Shown rather than in the constructor ensures the window exists to
            // receive posted progress.
            if (thread == null) return;
            thread.Start();
        }

        private void HostSend_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (thread == null) return;
            // Only an exactly Running thread holds the form open; a thread in another state, such
            // as WaitSleepJoin while blocked, lets the close go through.
            if (thread.ThreadState == System.Threading.ThreadState.Running)
            {
                e.Cancel = true;
                // After a confirmed cancel or a progress of 100, the user is not asked again: the
                // thread is aborted, given up to 30 ms to stop, and a new progress 100 is posted
                // to retry the close.
                if (bCancel || bClose)
                {
                    thread.Abort();
                    thread.Join(30);

                    SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 100, 1000);
                    return;
                }

                DialogResult rSelect = DataCenter.ShowDig(null,
                    DataCenter.GetValueByKey("escprepareconfirm",3), 
                    4, 4, this);
                // Declining the confirmation keeps the form open and the transfer running.
                if (rSelect != DialogResult.OK) return;
                
                // The cancel state is set before the agent is told to stop, so Transport returns
                // false at its next bCancel check.
                iError = 8;
                bCancel = true;
                netClient.netagentcancel(ipNet);
                netClient.netagentcmdsimp(ipNet, 3u);

                SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 100, 1000);
            }
        }

        private void HostSend_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The result reflects state, not the button pressed: finished wins over cancelled, and
            // anything else, including an exception in Transport, gives Abort.
            if (bFinished)
                DialogResult = DialogResult.OK;
            else if (bCancel)
                DialogResult = DialogResult.Cancel;
            else
                DialogResult = DialogResult.Abort;
        }
        #endregion

        private void DoTransport()
        {
            _bConn = false;
            if (ipNet != IntPtr.Zero)
            {
                try
                {
                    // Any exception is swallowed and leaves bFinished false, so the failure
                    // clean-up below runs and iError keeps whatever value Transport had set.
                    bFinished = Transport();
                }
                catch { }
                if (!bFinished)
                {
                    netClient.netagentcancel(ipNet);
                    if (_bConn)
                        netClient.netagentcmdsimp(ipNet, 257u);
                }
                else if (xeHost != null)
                {
                    // Stamps the host element with local time as six unpadded numbers separated by
                    // spaces: year, month, day, hour, minute and second.
                    xeHost.SetAttribute(
                        "_update",
                        string.Format("{0} {1} {2} {3} {4} {5}", 
                        DateTime.Now.Year,
                        DateTime.Now.Month,
                        DateTime.Now.Day,
                        DateTime.Now.Hour,
                        DateTime.Now.Minute,
                        DateTime.Now.Second));
                }
                // A cancel always ends as iError 8, overriding any earlier code, and command 3 is
                // sent whether or not the transfer succeeded.
                if (bCancel) iError = 8;
                netClient.netagentcmdsimp(ipNet, 3u);
            }
            // Posted even when ipNet is zero, so the form always closes itself after the worker
            // ends.
            SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 100, 1000);
        }

        /// <summary>
        /// Returns false on failure or cancel and true on success. Some paths return true without
        /// uploading (plan declined or unchanged, or iError 3 or 4), and DoTransport treats them as
        /// finished.
        /// </summary>
        private bool Transport()
        {
            if (!Directory.Exists(sDirSend))
                return false;
            if (xeHost == null)
                return false;
            IntPtr ibuf = IntPtr.Zero;
            int iport = 0;
            string sval = null;
            string soput = null;
            string srecord = null;
            string smsg = null;
            string stemp = null;
            string sdir = null;
            string stype = null;

            // For example, kind 0 with index "3" gives "media3", because dynamic is logged as
            // media.
            string slog = sKey + sLedIndex;
            string ssynpath = null;
            byte[] bfile = new byte[1024];
            
            if (sKey == "dynamic") slog = "media" + sLedIndex;
            XmlElement xeconnect = null;
            XmlElement xeaddroot = null;

            // The port defaults to 19800 when the attribute is empty; a non-numeric value makes
            // int.TryParse set it to 0.
            iport = 19800;
            sval = xeHost.GetAttribute("port");
            if (sval.Length > 0)
                int.TryParse(sval, out iport);

            sval = xeHost.GetAttribute("ip");
            if (sval.Length < 1) return false;

            string suser = xeHost.GetAttribute("user");
            string spass = null;
            // With no user attribute, the fixed player account is used; otherwise the pass
            // attribute is sent, or an empty string if it is missing.
            if (suser.Length < 1)
            {
                suser = "player";
                spass = "player";
            }
            else
            {
                spass = xeHost.GetAttribute("pass");
                if (spass.Length < 1) spass = "";
            }

            stype = xeHost.GetAttribute("category");
            
            // Each status text is copied to unmanaged ANSI memory, and its pointer is posted as
            // the LParam of message 1327 for WndProc to show.
            ibuf = Marshal.StringToHGlobalAnsi(sval + "..link ...");
            SysApi.PostMessage(ihand, 1327, 0, ibuf);
            if (netClient.netagentreconnect(ipNet, sval, iport, suser, spass) < 0)
            {
                _bConn = false;
                iError = 1;
                return false;
            }
            _bConn = true;
            if (bCancel) return false;
            SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 15, 1000);

            #region Check Space
            ibuf = Marshal.StringToHGlobalAnsi(sval + "..check space 1: build...");
            SysApi.PostMessage(ihand, 1327, 0, ibuf);
            // GetTempFileName creates an empty temp file. The same path is the local target for
            // both files fetched with command 517, and it is deleted only after a successful
            // fetch.
            srecord = System.IO.Path.GetTempFileName();
            stemp = null;
            if(netClient.netagentcmdfile(ipNet, 517u, "xmplayer/build", srecord) > 0)
            {
                stemp = File.ReadAllText(srecord, Encoding.Default);
                StringOperate.DeleteFile(srecord);
            }
            
            stemp = null;
            ibuf = Marshal.StringToHGlobalAnsi(sval + "..check space 2: storage...");
            SysApi.PostMessage(ihand, 1327, 0, ibuf);
            if(netClient.netagentcmdfile(ipNet, 517u, "setting/storage.cfg", srecord)>0)
            {
                stemp = File.ReadAllText(srecord, Encoding.Default);
                StringOperate.DeleteFile(srecord);
            }
            #endregion
            {
                iport = 1024;

                ibuf = Marshal.StringToHGlobalAnsi(sval + "..get free space...");
                SysApi.PostMessage(ihand, 1327, 0, ibuf);
                // Command 516 fills bfile with the host's storage report and returns its length in
                // iport; a result of 0 or less counts as failure.
                if (netClient.netagentcommand(
                    ipNet, 516u,
                    null, 0, bfile, out iport) <= 0)
                {
                    DialogResult result =
                        DataCenter.ShowDig(null,
                        DataCenter.GetValueByKey("checkspaceerrorformat", 3), 2, 4, this);
                    // If the user confirms, the two command strings shown go out with command
                    // 1026, followed by command 19; the transfer still ends with iError 2.
                    if (result == DialogResult.OK)
                    {
                        netClient.netagentcmdconf(ipNet, 1026u, "/nand/bin/mksdfs /dev/mmcblk0p1");
                        netClient.netagentcmdconf(ipNet, 1026u, "/nand/bin/mksdfs /dev/mmcblk0");
                        netClient.netagentcmdsimp(ipNet, 19u);
                    }
                    iError = 2;
                    return false;
                }

                if (bCancel) return false;
                stemp = null;
                stemp = Encoding.Default.GetString(bfile, 0, iport);
                string[] sfreespace = null;
                // Splits on the exact two-character sequence "\n\r" and drops empty pieces; each
                // piece is one storage line for GetMeroy or GetPCMeroy.
                sfreespace = stemp.Split(new String[] { "\n\r" }, StringSplitOptions.RemoveEmptyEntries);
            #region Update progress
                SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 25, 1000);
            #endregion
            #region Check Space 2
                ibuf = Marshal.StringToHGlobalAnsi(sval + "..operate space...");
                SysApi.PostMessage(ihand, 1327, 0, ibuf);
                long lleng = 0;
                // PCWIN hosts take their path from the last storage line; other hosts choose by
                // how many storage lines report space.
                if (stype == "PCWIN")
                {
                    soput = GetPCMeroy(ref lleng, ref ssynpath, sfreespace);
                }
                else
                {
                    sbyte iret = GetMeroy(sfreespace);
                    // A count of 0 leaves soput null, so Transport returns false below; -1 reuses
                    // sSendSame without asking; any other count opens SpaceCheck so the user can
                    // choose.
                    switch (iret)
                    {
                        case 0:
                            break;
                        case -1:
                            string[] ssave = DataCenter.sSendSame.Split(new char[] { ';' });
                            // Fewer than three parts leaves soput null, which ends the transfer at
                            // the null check below.
                            if (ssave.Length >= 3)
                            {
                                bool bclear = (ssave[0] == "1")?true:false;

                                soput = ssave[1].Trim();
                                long.TryParse(ssave[2].Trim(), out lleng);
                            }
                            break;
                        default:
                            SpaceCheck spacecheck = new SpaceCheck(ipNet, sfreespace, this.Location, sval);
                            if (spacecheck.ShowDialog() == DialogResult.OK)
                            {
                                soput = spacecheck.sDir;
                                bool bclear = spacecheck.bClearMeroy;
                                lleng = spacecheck._lSpaceFree;
                                spacecheck.Close();
                            }
                            else
                            {
                                spacecheck.Close();
                                iError = 5;
                                return false;
                            }
                            if ((soput == null) || (soput.Length < 1)) return false;
                            soput = StringOperate.CheckForeSlash(soput);

                            break;
                    }
                }

                // Reached with soput null when no usable storage was found, when sSendSame was
                // short or when a PC host reported no path; no iError is set in these cases.
                if ((soput == null) || (soput.Length < 1)) return false;
            #endregion
                SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 30, 1000);
            #region CheckPlayFile And Get XmmlFile
                bool bplan = false;
                // Only non-PC hosts with a kind other than 4 fetch media.xmml into a fresh temp
                // file, which CompHostXmml splits into xeconnect, xeaddroot and lstAsynSave.
                if ((bType != 4) && (stype != "PCWIN"))
                {
                    ibuf = Marshal.StringToHGlobalAnsi(sval + "..get media file...");
                    SysApi.PostMessage(ihand, 1327, 0, ibuf);
                    srecord = Path.GetTempFileName();
                    if (netClient.netagentcmdfile(ipNet, 
                        517u,
                        soput + "media.xmml", srecord) > 0)
                    {
                        DataCenter.CompHostXmml(srecord, out xeconnect, out xeaddroot,out lstAsynSave);
                        if ((xeaddroot != null) && (xeaddroot.HasChildNodes))
                        {
                            bplan = true;
                           
                            // A plan with entries must be confirmed and changed in PlanTermi;
                            // otherwise Transport returns true without uploading.
                            PlanTermi plan = new PlanTermi(xeaddroot, Location);
                            if (plan.ShowDialog() != DialogResult.OK)
                            {
                                plan.Close();
                                return true;
                            }
                            else
                            {
                                plan.Close();
                                if (!plan._bChange)
                                {
                                    return true;
                                }
                            }

                        }
                        else
                        {
                            iError = 4;
                            return true;
                        }
                    }
                    else
                    {
                        iError = 3;
                        return true;
                    }
                }
                if (bCancel)
                    return false;
            #endregion
                SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 35, 1000);
            #region Transport File
                ibuf = Marshal.StringToHGlobalAnsi("..send file :" + Path.GetExtension(srecord));
                SysApi.PostMessage(ihand, 1327, 0, ibuf);
                // The upload source is whichever temp file srecord names last: the fetched
                // media.xmml on the non-PC path, otherwise the space-check file. Backslashes
                // become forward slashes, so C:\T\a.tmp becomes C:/T/a.tmp.
                stemp = srecord;
                stemp = stemp.Replace("\\", "/");
                stemp = stemp.Replace("//", "/");
                if (!File.Exists(stemp))
                {
                    iError = 6;
                    return false;
                }
                FileInfo fileInfo = null;
                try
                {
                    fileInfo = new FileInfo(stemp);
                    if (fileInfo.Length < 1)
                        return false;
                }
                catch
                {
                    return false;
                }
                string ssize = null;
                double dblen = fileInfo.Length;
                // Sizes above 1048576 bytes are shown in MB and all others in KB, with three
                // decimals in the current culture. For example, 2097152 gives "2097152 b ≈2.000
                // MB", and exactly 1048576 gives "1048576 b ≈1024.000 KB".
                if (fileInfo.Length > 1048576)
                {
                    ssize = fileInfo.Length + " b ≈" + (dblen/(1024 * 1024)).ToString("f3") + " MB";
                }
                else
                {
                    ssize = fileInfo.Length + " b ≈" + (dblen / 1024).ToString("f3") + " KB";
                }
                ibuf = Marshal.StringToHGlobalAnsi("send file size :" + ssize);
                SysApi.PostMessage(ihand, 1328, 0, ibuf);
                XmlElement xeroot = null;
                XmlElement xeplayadd = null;
                // A fresh XMML document is built here and, on the non-PC path, saved over the temp
                // file before upload.
                XmlDocument xmlDoc = XmlOperate.CreateXmml(out xeroot, 0);  

                if ((bType != 4) && (stype != "PCWIN"))
                {
                    #region UNPC
                    bool bexist = false;
                    // Plan entries are imported under a new xplay element, and xeconnect, when
                    // present, is imported beside it under the root.
                    if ((xeaddroot != null) && (xeaddroot.HasChildNodes))
                    {
                        if (xeplayadd == null)
                        {
                            xeplayadd = xmlDoc.CreateElement("xplay");
                            xeroot.AppendChild(xeplayadd);
                        }
                        foreach (XmlNode itnode in xeaddroot.ChildNodes)
                        {
                            xeplayadd.AppendChild(xmlDoc.ImportNode(itnode, true));
                            bexist = true;
                        }
                    }
                    if (xeconnect != null)
                    {
                        xeroot.AppendChild(xmlDoc.ImportNode(xeconnect, true));
                        bexist = true;
                    }
                    if (bexist)
                    {
                        xmlDoc.Save(stemp);
                    }
                    // Command 520 uploads the local file to the remote path given as its fourth
                    // argument; any result of 0 or less sets iError 7.
                    if (netClient.netagentcmdfile(ipNet, 520u, stemp, soput + "media.xmml") <= 0)
                    {
                        iError = 7;
                        return false;
                    }
                    if (bCancel) return false;
                    #endregion
                }
                else  if (bType == 4)
                {
                    if (netClient.netagentcmdfile(ipNet, 520u, stemp, soput + "atonce.xmml") <= 0)
                    {
                        iError = 7;
                        return false;
                    }
                    if (bCancel) return false;
                }
                else if (bType == 1 && stype == "PCWIN")
                {
                    if (netClient.netagentcmdfile(ipNet, 520u, stemp, soput + "media.xmml") <= 0)
                    {
                    iError = 7;
                    return false;
                    }
                    if (bCancel) return false;
                }
                else
                {
                    // Reached by PC hosts with kinds other than 1 and 4; the remote name is soput
                    // followed by the local path.
                    if (netClient.netagentcmdfile(ipNet, 520u, stemp, soput + stemp) <= 0)
                    {
                        iError = 7;
                        return false;
                    }
                    if (bCancel) return false;
                }

            #endregion
                SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 70, 1000);
            #region Update log
                // Maps the log name to the remote file's base name: media and dynamic both give
                // media, atonce gives atonce, and anything else stays as slog.
                smsg = slog;
                if (smsg.Contains("media")) smsg = "media";
                else if (smsg.Contains("dynamic")) smsg = "media";
                else if (smsg.Contains("atonce")) smsg = "atonce";
                // bplan is set only on the non-PC path with a kind other than 4 and plan entries,
                // so every other transfer ends here after its upload.
                if (!bplan) return true;
                if (bType == 1)
                    netClient.netagentcmdsimp(ipNet, 261u);
                stemp = soput;
                if (stype == "PCWIN")
                {
                    stemp = ssynpath + "/";
                }
                SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 80, 1000);
                // For example, soput "/sd/" and smsg "media" give "/sd/media.xmml", which is sent
                // with command 264 for kinds 0 and 1.
                sdir = stemp + smsg + ".xmml";
                switch (bType)
                {
                    case 0:
                    case 1:
                        netClient.netagentcmdfile(ipNet, 264u, sdir, null);
                        break;
                    case 4:
                        netClient.netagentcmdfile(ipNet, 266u, sdir, null);
                        break;
                    default:
                        break;
                }
                return true;
            #endregion
            }
        }
        
        /// <summary>
        /// Counts storage lines split on single spaces into at least four fields (with used in
        /// field 1, free in field 2 and name in field 3) where used or free is above 0; "a 10 20
        /// sd" counts once. Values TryParse cannot read count as 0. If any counted name occurs as a
        /// substring of sSendSame while bSendSame is set, it returns -1 instead. Empty or null
        /// input returns 0.
        /// </summary>
        private sbyte GetMeroy(params string[] svals)
        {
            int iused = 0, ifree = 0;
            sbyte iret = 0;
            sbyte isave = 0;
            if (svals == null || svals.Length < 1) return iret;
            string[] sparam;
            foreach (string sit in svals)
            {
                sparam = sit.Split(new char[] { ' ' });
                if ((sparam != null) && (sparam.Length >= 4))
                {
                    int.TryParse(sparam[1], out iused);
                    int.TryParse(sparam[2], out ifree);
                    if (iused > 0 || ifree > 0)
                    {
                        if (DataCenter.sSendSame != null &&
                            DataCenter.sSendSame.Contains(
                        sparam[3]) &&
                            DataCenter.bSendSame)
                            isave++;
                        iret++;
                    }
                }
            }
            if (isave > 0) return -1;
            return iret;
        }
        /// <summary>
        /// Takes the name and free-space fields from the last line with at least four
        /// space-separated fields, because each match overwrites the previous one. ssynpath gets
        /// the raw path, and a path containing ":\" returns "media/", so "a 5 9000 D:\play" gives
        /// lleng 9000, ssynpath D:\play and "media/". With no qualifying line it returns null and
        /// leaves both ref values unchanged.
        /// </summary>
        private string GetPCMeroy(ref long lleng, ref string ssynpath, string[] svals)
        {
            string sret = null;
            if (svals == null || svals.Length < 1) return sret;
            string[] sparam;
            foreach (string sit in svals)
            {
                sparam = sit.Split(new char[] { ' ' });
                if ((sparam != null) && (sparam.Length >= 4))
                {
                    sret = sparam[3];
                    long.TryParse(sparam[2], out lleng);
                }
            }
            if ((sret == null) || (sret.Length < 1))
            {
                return null;
            }
            ssynpath = sret;
            if (sret.Contains(":\\")) sret = "media/";
            return sret;
        }

        /// <summary>
        /// Lists a remote directory with command 518, then reads one entry per netagentfilelsget
        /// call. Names containing a dot go to command 515 and the rest to command 526; names
        /// starting with a dot are skipped.
        /// </summary>
        private void ClearSD(string sdir)
        {
            #region below is net transport

            if (sdir == null) return;
            int ileng = 0;
            string smsg = null;
            byte[] snet = new byte[1024];

            #region Clear Sd
            if (netClient.netagentcmdfile(ipNet, 518u, sdir, null) <= 0)
                return;
            while ((ileng = netClient.netagentfilelsget(ipNet, snet, 1024)) > 0)
            {
                // The first byte of each listing record is skipped, and the rest is decoded as
                // UTF-8 to give the name.
                smsg = Encoding.UTF8.GetString(snet, 1, ileng - 1);
                if (smsg.Length >= 0 && smsg[0] != '.')
                {
                    if (smsg.Contains("."))
                        netClient.netagentcmdfile(ipNet, 515u, sdir + smsg, null);
                    else
                        netClient.netagentcmdfile(ipNet, 526u, sdir + smsg, null);
                }
            }
            #endregion

            #endregion
        }

        /// <summary>
        /// Lists a remote directory after adding a trailing slash. Each entry that is not
        /// dot-prefixed, not in the fixed list below and not in lstAsynSave gets command 515 if its
        /// name has a dot, or command 526 otherwise, and 526 entries are recorded in lstdeldir for
        /// CheckSd1. A set bCancel stops the listing and skips CheckSd1.
        /// </summary>
        private void CheckSd(string sdir)
        {
            if ((sdir == null) || (sdir.Length < 1)) return;

            if (sdir[sdir.Length - 1] != '/') sdir += "/";
            bool bexist = false;
            byte[] snet = new byte[1024];
            int ileng = 0;
            if (netClient.netagentcmdfile(ipNet, 518u, sdir, null) <= 0)
                bexist = false;
            else
                bexist = true;
            if (bexist)
            {
                List<string> lstexludes = new List<string>();
                lstexludes.AddRange(new string[] { "media.list", "media.xmml", "dynamic.list", "dynamic.xmml", "atonce.list", "atonce.xmml",
                    "syncmedia.down", "syncmedia.last", "xmplayer.last", "atonce", "dynamic", "fonts", "manual", "media", "standby" });
                string smsg = null;
                while ((ileng = netClient.netagentfilelsget(ipNet, snet, 1024)) > 0)
                {
                    if (bCancel) return;
                    smsg = Encoding.UTF8.GetString(snet, 1, ileng - 1);
                    if (smsg.Length >= 0 && smsg[0] != '.' && !lstexludes.Contains(smsg) && !lstAsynSave.Contains(smsg))
                    {
                        if (smsg.Contains("."))
                            netClient.netagentcmdfile(ipNet, 515u, sdir + smsg, null);
                        else
                        {
                            netClient.netagentcmdfile(ipNet, 526u, sdir + smsg, null);
                            if(lstdeldir==null)lstdeldir = new List<string>();
                            lstdeldir.Add(sdir + smsg);
                        }
                    }
                }
                lstexludes.Clear();
                CheckSd1();
            }
        }

        /// <summary>
        /// For each path in lstdeldir, adds a trailing slash, lists it with command 518 and sends
        /// command 515 for every entry that does not start with a dot. A null or empty path ends
        /// the whole pass, and entries are never removed from lstdeldir.
        /// </summary>
        private void CheckSd1()
        {
            if (lstdeldir == null) return;

            string sdir = null;
            bool bexist = false;
            byte[] snet = new byte[1024];
            int ileng = 0;
            string smsg = null;
            List<string> lstexludes = null;
            foreach (string st in lstdeldir)
            {
                sdir = st;
                if ((sdir == null) || (sdir.Length < 1)) return;

                if (sdir[sdir.Length - 1] != '/') sdir += "/";
                bexist = true;
                snet = new byte[1024];
                ileng = 0;
                if (netClient.netagentcmdfile(ipNet, 518u, sdir, null) <= 0)
                    bexist = false;
                else
                    bexist = true;
                if (bexist)
                {
                    lstexludes = new List<string>();
                    while ((ileng = netClient.netagentfilelsget(ipNet, snet, 1024)) > 0)
                    {
                        smsg = Encoding.UTF8.GetString(snet, 1, ileng - 1);
                        if (smsg.Length >= 0 && smsg[0] != '.')
                        {
                                netClient.netagentcmdfile(ipNet, 515u, sdir + smsg, null);
                        }
                    }
                    lstexludes.Clear();
                }
            }
        }
        #region below is Native
        #region below is Disposed management

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components;

        #endregion
        #region below is sys code
        #region Windows 窗体设计器生成的代码
        private System.Windows.Forms.Label lblTips;
        /// <summary>
        /// Its DialogResult of Cancel makes a click close the form when it is shown modally, which
        /// runs HostSend_FormClosing and its confirmation.
        /// </summary>
        private System.Windows.Forms.Button optcancel;
        /// <summary>
        /// Set only from WndProc, with values kept within 0 to 100.
        /// </summary>
        private System.Windows.Forms.ProgressBar prsNet;
        private System.Windows.Forms.PictureBox picWati;
        private System.Windows.Forms.Label lblSize;

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            lblTips = new Label();
            optcancel = new Button();
            prsNet = new ProgressBar();
            picWati = new PictureBox();
            lblSize = new Label();
            ((ISupportInitialize)picWati).BeginInit();
            SuspendLayout();
            // 
            // lblTips
            // 
            lblTips.AutoSize = true;
            lblTips.BackColor = SystemColors.ControlLight;
            lblTips.Location = new Point(8, 9);
            lblTips.Name = "lblTips";
            lblTips.Size = new Size(0, 13);
            lblTips.TabIndex = 0;
            // 
            // optcancel
            // 
            optcancel.DialogResult = DialogResult.Cancel;
            optcancel.Location = new Point(284, 40);
            optcancel.Name = "optcancel";
            optcancel.Size = new Size(75, 25);
            optcancel.TabIndex = 2;
            optcancel.Text = "cancel";
            optcancel.UseVisualStyleBackColor = true;
            
            // 
            // prsNet
            // 
            prsNet.Location = new Point(6, 5);
            prsNet.Name = "prsNet";
            prsNet.Size = new Size(352, 25);
            prsNet.Step = 1;
            prsNet.TabIndex = 1;
            // 
            // picWati
            // 
            picWati.Location = new Point(5, 34);
            picWati.Name = "picWati";
            picWati.Size = new Size(30, 30);
            picWati.SizeMode = PictureBoxSizeMode.Zoom;
            picWati.TabIndex = 5;
            picWati.TabStop = false;
            // 
            // lblSize
            // 
            lblSize.AutoSize = true;
            lblSize.Location = new Point(44, 44);
            lblSize.Name = "lblSize";
            lblSize.Size = new Size(0, 13);
            lblSize.TabIndex = 6;
            // 
            // HostSend
            // 
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.FromArgb(255,168, 213, 235);
            ClientSize = new Size(372, 68);
            Controls.Add(lblSize);
            Controls.Add(picWati);
            Controls.Add(lblTips);
            Controls.Add(optcancel);
            Controls.Add(prsNet);
            Font = new Font("Tahoma", 8F);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "HostSend";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Send";
            Shown += new EventHandler(HostSend_Shown);
            FormClosed += new FormClosedEventHandler(HostSend_FormClosed);
            FormClosing += new FormClosingEventHandler(HostSend_FormClosing);
            ((ISupportInitialize)picWati).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion
        #endregion


        #endregion
    }
}
