/*
 * Uploads a prepared set of player files from a local send folder to a networked device through a
 * native net-agent handle, shows progress in a small dialog, and then, for the play modes, tells
 * the device to start playing. The constructors open the agent handle, read the window handle and
 * create the worker thread. HostSend_Shown starts that thread. DoTransport runs either Transport
 * or TransportObligate (type 4096) and records the result in bFinished and iError. The worker
 * never touches controls: it posts WM_USER+1 with a percentage and 0x51f/0x520 with ANSI string
 * pointers, and WndProc applies them on the UI thread, where a value of 100 closes the form.
 * FormClosing blocks closing while the worker runs, FormClosed turns the flags into a
 * DialogResult, and the caller reads iError afterwards.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using static elvelia.netClient;
using System.Threading;
using System.Xml;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using elvelia.SetupForm;
using elvelia.FunctionClass;
using elvelia.PopForm;

namespace elvelia.Transform
{
    /// <summary>
    /// 发送文件
    /// </summary>
    public class HostSend : Form
    {
        #region 构造函数
        /// <summary>
        /// Window handle read on the UI thread in the constructor, so the worker thread can post
        /// progress messages without touching the Form object.
        /// </summary>
        private nint ihand = IntPtr.Zero;
        /// <summary>
        /// Native net-agent handle from netagentopen. When it is zero, DoTransport skips all
        /// network work and only posts the final 100.
        /// </summary>
        private nint ipNet = IntPtr.Zero;
        private Thread thread;
        /// <summary>
        /// Set true only after netagentreconnect succeeds. After a failed transfer, DoTransport
        /// sends DiskSw only when this is true.
        /// </summary>
        private bool _bConn = false;                                        //是否已经连接
        /// <summary>
        /// Set by WndProc once progress reaches 100. FormClosing then aborts the worker instead of
        /// asking the user to confirm.
        /// </summary>
        private bool bClose = false;                                        //传输结束
        /// <summary>
        /// Result returned by the transport routine. FormClosed maps true to DialogResult.OK, and
        /// this takes precedence over bCancel.
        /// </summary>
        private bool bFinished = false;                                     //完结
        /// <summary>
        /// Set by FormClosing after the user confirms cancelling. The worker polls it between steps
        /// and inside directory listings, and returns false when it is set.
        /// </summary>
        private bool bCancel = false;                                       //外部取消
        /// <summary>
        /// Loaded in the constructor from the "nospacefree" key and shown when the free-space check
        /// fails.
        /// </summary>
        private string _sSpaceLeng = null;                                        //空间不足提示
        private string sLedIndex = null;           //屏地址
        /// <summary>
        /// Set by the public constructor from bType: 0 gives "dynamic", 1 gives "media", 4 gives
        /// "atonce", and any other type leaves it null. It is both the local file prefix and the
        /// remote subfolder name. TransportObligate overwrites it with "media" and later appends
        /// the chosen folder name.
        /// </summary>
        private string sKey = null;
        /// <summary>
        /// Local folder holding the files to send. File names are appended to it by plain
        /// concatenation, so it must already end with a path separator.
        /// </summary>
        private string sDirSend = null;
        /// <summary>
        /// Host settings element. The port, ip, user, pass and category attributes are read from
        /// it, and "_update" is written to it after a successful transfer.
        /// </summary>
        private XmlElement xeHost = null;
        /// <summary>
        /// Transfer type: 0, 1 and 4 are the play modes handled by Transport, and 4096 selects
        /// TransportObligate.
        /// </summary>
        private int bType = 0;
        /// <summary>
        /// Filled by DataCenter.CompHostXmml from the device's media.xmml. CheckSd keeps any remote
        /// entry whose name is in this list.
        /// </summary>
        private List<string> lstAsynSave = new List<string>();
        /// <summary>
        /// Result code read by the caller. Values set here: 1 connect failed, 2 disk-free query
        /// failed, 5 no storage directory, 7 list upload failed, 8 cancelled or not enough space, 9
        /// local list missing, 10 list or xmml parse failed, 11 no listed file exists locally, 12
        /// local xmml missing, 13 xmml has neither xmedia nor xplay.
        /// </summary>
        public byte iError = 0;
        /// <summary>
        /// Remote directories deleted by CheckSd, created lazily. CheckSd1 later lists each of them
        /// again and deletes any files still inside.
        /// </summary>
        private List<string> lstdeldir = null;

        private System.ComponentModel.IContainer components = null;
        private Label lblTips;
        private Button optcancel;
        private ProgressBar prsNet;
        private PictureBox picWati;
        private Label lblSize;

        /// <summary>
        /// Shared setup: localized captions from the DataCenter string table, the wait animation,
        /// the agent handle and an unstarted worker thread.
        /// </summary>
        private HostSend()
        {
            InitializeComponent();

            bFinished = false;
            lblTips.Text = null;
            Text = DataCenter.GetValueByKey("transporting", 3);
            optcancel.Text = DataCenter.GetValueByKey("cancel", 3);
            picWati.Image = ImgClass.GetImg(DataCenter.sRunDll + "images\\other\\wait.gif");
            _sSpaceLeng = DataCenter.GetValueByKey("nospacefree", 3);

            // Opened once per dialog and used by every network call on both the worker and the UI
            // thread, through FormClosing.
            ipNet = netagentopen(null, 0, null, null);
            thread = new Thread(DoTransport);
            // Reading Handle creates the native window if it does not exist yet, so ihand is valid
            // before Shown starts the worker and the first PostMessage arrives.
            ihand = Handle;
        }
        /// <summary>
        /// Example: itype 1 with sledindex "2" gives sKey "media", so Transport works on local
        /// files "media2.list" and "media2.xmml".
        /// </summary>
        public HostSend(XmlElement xehost, int itype, string sledindex, string ssenddir)
            : this()
        {
            xeHost = xehost;
            bType = itype;
            sLedIndex = sledindex;
            // A type with no case here, including 4096, leaves sKey null. TransportObligate
            // assigns its own key, so only types 0, 1 and 4 depend on this mapping.
            switch (bType)
            {
                case 0: sKey = "dynamic"; break;
                case 1: sKey = "media"; break;
                case 4: sKey = "atonce"; break;
            }
            sDirSend = ssenddir;
        }
        #endregion
        #region 窗体载入
        /// <summary>
        /// The worker starts on Shown rather than in the constructor, so the window is already
        /// visible when the first progress and label messages are posted.
        /// </summary>
        private void HostSend_Shown(object sender, EventArgs e)
        {
            if (thread == null) return;
            thread.Start();
        }

        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref Message m)
        {
            // Custom messages come only from PostMessage calls in this class. Every message,
            // handled or not, still reaches base.WndProc at the end.
            switch (m.Msg)
            {
                // WParam carries a percentage. A value of 100 or more is clamped to 100 and marks
                // the transfer closed. Negative values leave the bar alone but still reach the
                // close check. Example: the final post of 100 fills the bar and calls Close.
                case SysApi.WM_USER + 1:
                    int ival = (int)m.WParam;
                    if (ival >= 100)
                    {
                        ival = 100;
                        bClose = true;
                    }
                    if (ival >= 0)
                    {
                        prsNet.Value = ival;
                    }
                    // Close goes through FormClosing. If the worker is still Running at that
                    // moment, FormClosing cancels this close, aborts the thread and posts 100
                    // again, so the form closes on a later pass.
                    if (bClose) Close();
                    break;
                // LParam is an ANSI string allocated by Marshal.StringToHGlobalAnsi on the worker
                // thread. It is copied into the status label here.
                case 0x51f://更新标签
                    lblTips.Text = Marshal.PtrToStringAnsi(m.LParam);
                    break;
                // Same pointer scheme as the status label, used for the per-file size text built
                // in the upload loops.
                case 0x520://更新大小标签
                    lblSize.Text = Marshal.PtrToStringAnsi(m.LParam);
                    break;
            }
            base.WndProc(ref m); 
        }

        /// <summary>
        /// Any close attempt, from the Cancel button, the window frame or WndProc, arrives here.
        /// While the worker is Running, the close is always cancelled first. The method then either
        /// aborts the worker, when the transfer is already cancelled or finished, or asks the user
        /// whether to stop.
        /// </summary>
        private void HostSend_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (thread == null) return;
            // Only the exact Running state blocks the close. Unstarted or Stopped threads let the
            // form close at once.
            if (thread.ThreadState == System.Threading.ThreadState.Running)
            {
                e.Cancel = true;
                if (bCancel || bClose)
                {
                    thread.Abort();
                    thread.Join(30);
                    // Posting 100 again makes WndProc call Close again. The close keeps cycling
                    // through here until the thread leaves the Running state.
                    SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 100, 1000);
                    return;
                }
                // Any answer other than OK leaves the dialog open and the transfer running.
                DialogResult ret = DataCenter.ShowDig(null, DataCenter.GetValueByKey("escprepareconfirm", 3), 4, 4, this);
                if (ret != DialogResult.OK)
                {
                    return;
                }
                // The cancel path sets iError 8 and bCancel, tells the agent to cancel and
                // disconnect, then posts 100. The next Close then takes the abort branch above if
                // the worker is still Running.
                iError = 8;
                bCancel = true;
                netagentcancel(ipNet);
                netagentcmdsimp(ipNet, (uint)NetAgentCmd.NetAgentCmdDisconn);
                SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 100, 1000);
            }
        }

        /// <summary>
        /// 窗体关闭
        /// </summary>
        private void HostSend_FormClosed(object sender, FormClosedEventArgs e)
        {
            // A finished transfer gives OK, a user cancel gives Cancel, and every other ending,
            // including a failed transfer, gives Abort.
            if (bFinished)
            {
                DialogResult = DialogResult.OK;
                return;
            }
            if (bCancel)
            {
                DialogResult = DialogResult.Cancel;
                return;
            }
            DialogResult = DialogResult.Abort;
        }
        #endregion

        /// <summary>
        /// Worker thread body. Any exception from the transport routine is swallowed, which leaves
        /// bFinished false. On failure the agent is cancelled and, if connected, sent DiskSw. On
        /// success the host element is stamped. The connection is always dropped, and 100 is always
        /// posted so the dialog closes.
        /// </summary>
        private void DoTransport()
        {
            _bConn = false;
            if (ipNet != IntPtr.Zero)
            {
                try
                {
                    // Type 4096 is the only value routed to TransportObligate. Every other type
                    // goes through Transport.
                    if (bType == 4096)
                    {
                        bFinished = TransportObligate();
                    }
                    else
                    {
                        bFinished = Transport();
                    }
                }
                catch (System.Exception)
                {
                }
                if (!bFinished)
                {
                    netagentcancel(ipNet);
                    if (_bConn)
                        netagentcmdsimp(ipNet, (uint)NetAgentCmd.NetAgentCmdDiskSw);
                }
                else if (xeHost != null)
                {
                    // The stamp is the local year, month, day, hour, minute and second, separated
                    // by spaces and not zero-padded.
                    xeHost.SetAttribute("_update", string.Format("{0} {1} {2} {3} {4} {5}",
                        DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,
                        DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second));
                }
                // Disconnect runs after both success and failure, so a later dialog reconnects
                // from scratch through netagentreconnect.
                netagentcmdsimp(ipNet, (uint)NetAgentCmd.NetAgentCmdDisconn);
                // A confirmed cancel overrides whatever code the transport routine set, so the
                // caller always sees 8 after a cancel.
                if (bCancel)
                {
                    iError = 8;
                }
            }
            // Posted on every path, including when ipNet is zero, so WndProc always receives the
            // 100 that closes the dialog.
            SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 100, 1000);
        }

        #region 播放模式
        /// <summary>
        /// 传输动态，媒体
        /// </summary>
        /// <returns></returns>
        private bool Transport()
        {
            // Runs the play-mode upload. It connects, builds the file list from the local .list
            // file, checks the local .xmml, reads the device's free space and storage directory,
            // optionally clears old media, drops files the device already has, creates folders,
            // uploads each file, uploads the list and sends the play command. Progress moves
            // through 10, 15, 25, 30, 35, 70 and 80. A failed individual file only shows a dialog.
            // Only the list upload and the earlier checks make the method return false.
            if (!Directory.Exists(sDirSend)) return false;
            if (xeHost == null) return false;
            IntPtr sptr = IntPtr.Zero;

            //设备参数------------------------------------------------------------------------
            int iconfort = 0;
            string sdata = null;
            string strtemp = null;
            string srootsend = null;
            string srwte = null;
            string stosyn = null;
            string sedz = null;
            string srw = null;
            string srecieve = null;
            // Local base name. For "dynamic" it is replaced with "media" plus the index, so key
            // "dynamic" with index "3" reads "media3.list" and "media3.xmml".
            string srebase = sKey + sLedIndex;
            byte[] sbyt = new byte[1024];//网络传输取空间
            long lsenda = 0;
            List<string> lstasy = null;
            XmlDocument xdoc = null;
            XmlElement xelmedia = null;
            XmlElement xelstand = null;
            XmlElement xelmxplay = null;
            XmlElement xelstdxplay = null;
            XmlElement xelxplay = null;

            if (sKey == "dynamic")
                srebase = "media" + sLedIndex;

            // The default port is 19800. A port attribute that is present but not numeric makes
            // int.TryParse write 0 into iconfort.
            iconfort = 19800;
            sdata = xeHost.GetAttribute("port");
            if (sdata.Length > 0)
            {
                int.TryParse(sdata, out iconfort);
            }
            sdata = xeHost.GetAttribute("ip");
            if (sdata.Length < 1) return false;
            // With no user attribute, both user name and password are "player". Otherwise the pass
            // attribute is used as the password, and an empty password is allowed.
            srw = xeHost.GetAttribute("user");
            if (srw.Length < 1)
            {
                srw = "player";
                srecieve = "player";
            }
            else
            {
                srecieve = xeHost.GetAttribute("pass");
                if (srecieve.Length < 1) srecieve = "";
            }
            // A category of "PCWIN" switches the storage, clearing, xmml merge and play-path steps
            // to their PC variants.
            srootsend = xeHost.GetAttribute("category");
            // The pointer is handed to WndProc through message 0x51f and shown as the status text.
            sptr = Marshal.StringToHGlobalAnsi(sdata + "..link ...");
            SysApi.PostMessage(ihand, 0x051f, 0, sptr);
            // A negative result counts as a connection failure (iError 1). _bConn stays false, so
            // DoTransport will not send DiskSw.
            if (netagentreconnect(ipNet, sdata, iconfort, srw, srecieve) < 0)
            {
                _bConn = false;
                iError = 1;
                return false;
            }
            _bConn = true;
            if (bCancel) return false;
            SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 10, 1000);

            //读取列表------------------------------------------------------------------------

            sptr = Marshal.StringToHGlobalAnsi("...get media file ...");
            SysApi.PostMessage(ihand, 0x051f, 0, sptr);

            srecieve = sDirSend + srebase + ".list";
            if (!File.Exists(srecieve))
            {
                iError = 9;
                return false;
            }
            try
            {
                if (xdoc == null) xdoc = new XmlDocument();
                xdoc.Load(srecieve);
                XmlNodeList xlst = xdoc.GetElementsByTagName("file");
                if (xlst == null || xlst.Count < 1) return false;
                lsenda = 0;
                lstasy = new List<string>();
                FileInfo finfotemp = null;
                lsenda = 0;
                foreach (XmlElement xsou in xlst)
                {
                    srecieve = xsou.GetAttribute("source");
                    if (srecieve.Contains(sKey))
                    {
                        srecieve = srecieve.Replace(".xmml", string.Empty);
                        if (srecieve == sKey)
                            srecieve = srecieve + sLedIndex + ".xmml";
                    }
                    else if (sKey == "dynamic" && srecieve == "media.xmml")
                        srecieve = "media" + sLedIndex + ".xmml";
                    if (lstasy.Contains(srecieve)) continue;
                    if (!Path.IsPathRooted(srecieve)) strtemp = sDirSend + srecieve;
                    finfotemp = new FileInfo(strtemp);
                    if (finfotemp != null && finfotemp.Exists)
                    {
                        lsenda = lsenda + finfotemp.Length;
                        lstasy.Add(srecieve);
                    }
                }
            }
            catch
            {
                iError = 10;
                return false;
            }
            // Integer division gives whole kilobytes, so 3,000,000 bytes becomes 2929 KB. All
            // later space comparisons use KB.
            lsenda = lsenda / 1024;//媒体所占空间,单位为K
            // An empty result, meaning no listed file exists locally, fails with code 11.
            if (lstasy == null || lstasy.Count < 1)
            {
                iError = 11;
                return false;
            }
            SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 15, 1000);

            //判断是否为媒体
            switch (bType)
            {
                // For play types 0 and 1 on a non-PC device, the local xmml must have an "xmml"
                // root with an "xmedia" or "xplay" child. Those elements, and the xmml root
                // itself, are kept for the merge in the upload loop. Loading here replaces the
                // list document held in xdoc.
                case 0:
                case 1:
                    {
                        if (srootsend != "PCWIN")
                        {
                            //获取媒体文件
                            sptr = Marshal.StringToHGlobalAnsi("...check media file ...");
                            SysApi.PostMessage(ihand, 0x051f, 0, sptr);
                            srecieve = sDirSend + srebase + ".xmml";
                            if (!File.Exists(srecieve))
                            {
                                iError = 12;
                                return false;
                            }
                            try
                            {
                                if (xdoc == null) xdoc = new XmlDocument();
                                xdoc.Load(srecieve);
                                foreach (XmlNode xn in xdoc.ChildNodes)
                                {
                                    if (xn.Name != "xmml") continue;

                                    xelmedia = (XmlElement)xn;
                                    foreach (XmlElement xn1 in xn.ChildNodes)
                                    {
                                        if (xn1.Name == "xmedia")
                                        {
                                            xelmxplay = xn1;
                                        }
                                        else if (xn1.Name == "xplay")
                                        {
                                            xelxplay = xn1;
                                        }
                                    }
                                }
                                if (xelmxplay == null && xelxplay == null)
                                {
                                    iError = 13;
                                    return false;
                                }
                            }
                            catch
                            {
                                return false;
                            }
                        }
                    }
                    break;
            }

            //读取空间参数-------------------------------------------------------------------
            string[] sgets = null;
            sptr = Marshal.StringToHGlobalAnsi(sdata + "..check space 1: build...");
            SysApi.PostMessage(ihand, 0x051f, 0, sptr);
            srecieve = Path.GetTempFileName();
            strtemp = null;
            if (netagentcmdfile(ipNet, (uint)NetAgentCmd.NetAgentCmdGetFile, "xmplayer/build", srecieve) > 0)
            {
                strtemp = File.ReadAllText(srecieve, Encoding.Default);
                StringOperate.DeleteFile(srecieve);
            }
            strtemp = null;
            sptr = Marshal.StringToHGlobalAnsi(sdata + "..check space 2: storage...");
            SysApi.PostMessage(ihand, 0x051f, 0, sptr);
            if (netagentcmdfile(ipNet, (uint)NetAgentCmd.NetAgentCmdGetFile, "setting/storage.cfg", srecieve) > 0)
            {
                strtemp = File.ReadAllText(srecieve, Encoding.Default);
                StringOperate.DeleteFile(srecieve);
            }

            //获取磁盘空间----------------------------------------------------------------
            iconfort = 1024;
            sptr = Marshal.StringToHGlobalAnsi(sdata + "..get free space...");
            SysApi.PostMessage(ihand, 0x051f, 0, sptr);
            // The disk-free reply is written into sbyt, with its length in iconfort. On failure
            // the user is asked; OK sends the two system commands and the Format command. Either
            // answer then fails the transfer with code 2.
            if (netagentcommand(ipNet, (uint)NetAgentCmd.NetAgentCmdGetDiskFree, (NetAgentDraw)null, 0, sbyt, out iconfort) <= 0)
            {
                if (DataCenter.ShowDig(null, DataCenter.GetValueByKey("checkspaceerrorformat", 3), 2, 4, this) == DialogResult.OK)
                {
                    netagentcmdconf(ipNet, (uint)NetAgentCmd.NetAgentCmdSystem, "/nand/bin/mksdfs /dev/mmcblk0p1");
                    netagentcmdconf(ipNet, (uint)NetAgentCmd.NetAgentCmdSystem, "/nand/bin/mksdfs /dev/mmcblk0");
                    netagentcmdsimp(ipNet, (uint)NetAgentCmd.NetAgentCmdFormat);
                }
                iError = 2;
                return false;
            }
            if (bCancel) return false;
            // The reply is decoded with the system ANSI code page and split on "\n\r" into lines
            // of space-separated fields, which GetMeroy and GetPCMeroy read.
            strtemp = Encoding.Default.GetString(sbyt, 0, iconfort);
            sgets = strtemp.Split(new string[] { "\n\r" }, StringSplitOptions.RemoveEmptyEntries);

            SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 25, 1000);

            //计算磁盘空间----------------------------------------------------------------
            sptr = Marshal.StringToHGlobalAnsi(sdata + "..operate space...");
            SysApi.PostMessage(ihand, 0x051f, 0, sptr);

            bool bclear = false;
            long lsx = 0;
            long lsy = 0;
            // For a PC, GetPCMeroy supplies the directory, the free and total sizes and the raw
            // path in stosyn. For other devices, GetMeroy's count decides the next step: 0 fails,
            // -1 uses the preset in DataCenter.sSendSame, and a positive count opens SpaceCheck so
            // the user can pick the directory.
            if (srootsend == "PCWIN")
            {
                srwte = GetPCMeroy(ref lsx, ref lsy, ref stosyn, sgets);
            }
            else
            {
                int itym = GetMeroy(sgets);
                switch (itym)
                {
                    case 0: iError = 5; return false;
                    case -1:
                        // The preset is split on ';' and must have at least three parts: part 0
                        // equal to "1" turns on clearing and part 1 is the directory. Free and
                        // total sizes come from fields 1 and 2 of the first reply line.
                        string[] lstsend = DataCenter.sSendSame.Split(';');
                        if (lstsend.Length < 3) { iError = 5; return false; }
                        bclear = lstsend[0] == "1";
                        srwte = lstsend[1].Trim();
                        lstsend = sgets[0].Split(' ');
                        long.TryParse(lstsend[1].Trim(), out lsx);
                        long.TryParse(lstsend[2].Trim(), out lsy);
                        break;
                    default:
                        bool bspacok = false;
                        // Invoke runs the SpaceCheck dialog on the UI thread and blocks the worker
                        // until it returns. The locals the lambda assigns are therefore set before
                        // bspacok is tested.
                        Invoke(new Action(() =>
                        {
                            SpaceCheck spac = new SpaceCheck(ipNet, sgets, lsenda, Location, sdata);
                            if (spac.ShowDialog(this) == DialogResult.OK)
                            {
                                srwte = spac.sDir;
                                bclear = spac.bClearMeroy;
                                lsx = spac._lSpaceFree;
                                lsy = spac._lspaceTotal;
                                bspacok = true;
                            }
                            spac.Close();
                        }));
                        if (!bspacok)
                        {
                            iError = 5;
                            return false;
                        }
                        break;
                }
            }
            // With no directory from any branch the transfer fails with code 5. Otherwise the
            // directory is passed through StringOperate.CheckForeSlash before being used as the
            // remote prefix.
            if (srwte == null || srwte.Length < 1)
            {
                iError = 5;
                return false;
            }
            srwte = StringOperate.CheckForeSlash(srwte);

            // Sizes are in KB, and both the free and total values get a 1024 KB margin. Example:
            // 5000 KB needed, 3000 KB free, 100000 KB total. Without clearing, 4024 < 5000 fails.
            // With clearing, only the total is checked, and it passes. Both answers to the warning
            // end with code 8.
            if ((lsx + 1024 < lsenda && !bclear) || (lsy + 1024 < lsenda))
            {
                if (DataCenter.ShowDig(null, _sSpaceLeng, 2, 5, this) != DialogResult.OK)
                {
                    iError = 8;
                    return false;
                }
                iError = 8;
                return false;
            }

            //读取设备上的媒体文件
            if (bType != 4 && srootsend != "PCWIN")
            {
                sptr = Marshal.StringToHGlobalAnsi(sdata + "..get media file...");
                SysApi.PostMessage(ihand, 0x051f, 0, sptr);
                srecieve = Path.GetTempFileName();
                if (netagentcmdfile(ipNet, (uint)NetAgentCmd.NetAgentCmdGetFile, srwte + "media.xmml", srecieve) > 0)
                {
                    DataCenter.CompHostXmml(srecieve, out xelstand, out xelstdxplay, out lstAsynSave);
                }
            }

            //清除磁盘空间
            if (srootsend != "PCWIN")
            {
                sptr = Marshal.StringToHGlobalAnsi(sdata + "...clear space ...");
                SysApi.PostMessage(ihand, 0x051f, 0, sptr);
                // Clearing deletes the remote media folder's contents when the local xmml has
                // xmedia, or the dynamic folder's contents when it has only xplay. In the xplay
                // case the device's xplay is also dropped so it is not merged back.
                if (bclear)
                {
                    if (xelmxplay != null)
                    {
                        netagentcmdconf(ipNet, (uint)NetAgentCmd.NetAgentCmdSystem, "rm -rf " + srwte + "media/*");
                    }
                    else if (xelxplay != null)
                    {
                        netagentcmdconf(ipNet, (uint)NetAgentCmd.NetAgentCmdSystem, "rm -rf " + srwte + "dynamic/*");
                        xelstdxplay = null;
                    }
                }
            }

            //读取操作-------------------------------------------------------------------------------
            //跳过设备上已存在的同名文件
            strtemp = null;
            // The remote key folder is listed one record at a time. The first byte of each record
            // is a marker, and records starting with 0x2b are skipped. The rest is a file name,
            // which gets the key prefix and is removed from lstasy, so files with the same name
            // already on the device are not sent again. Names are compared, not sizes.
            if (netagentcmdfile(ipNet, (uint)NetAgentCmd.NetAgentCmdRdDir, srwte + sKey, null) > 0)
            {
                while ((iconfort = netagentfilelsget(ipNet, sbyt, 1024)) > 0)
                {
                    if (bCancel) return false;
                    if (sbyt[0] == 0x2b) continue;
                    strtemp = Encoding.Default.GetString(sbyt, 1, iconfort - 1);
                    strtemp = sKey + "/" + strtemp;
                    int ii = 0;
                    // The index only advances when nothing is removed, so every duplicate match is
                    // dropped without skipping the element that slides into the freed slot.
                    while (ii < lstasy.Count)
                    {
                        if (strtemp == lstasy[ii])
                            lstasy.RemoveAt(ii);
                        else
                            ii++;
                    }
                }
            }
            // Fonts get the same treatment, matched against "fonts/" entries in the list.
            if (netagentcmdfile(ipNet, (uint)NetAgentCmd.NetAgentCmdRdDir, srwte + "fonts", null) > 0)
            {
                while ((iconfort = netagentfilelsget(ipNet, sbyt, 1024)) > 0)
                {
                    if (bCancel) return false;
                    if (sbyt[0] == 0x2b) continue;
                    strtemp = Encoding.Default.GetString(sbyt, 1, iconfort - 1);
                    strtemp = "fonts/" + strtemp;
                    int ii = 0;
                    while (ii < lstasy.Count)
                    {
                        if (strtemp == lstasy[ii])
                            lstasy.RemoveAt(ii);
                        else
                            ii++;
                    }
                }
            }
            SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 30, 1000);

            //同步操作----------------------------------------------------------------------------
            if (bCancel) return false;
            iconfort = 0;
            int il = 0;
            // The root, key and fonts folders are each created with up to five attempts. If an
            // attempt is still negative after the fifth try, a message box appears and the method
            // returns false, leaving iError as it was.
            for (il = 0; il < 5; il++)
            {
                iconfort = netagentcmdfile(ipNet, (uint)NetAgentCmd.NetAgentCmdCrtDir, srwte, null);
                if (iconfort >= 0)
                    break;
            }
            if (iconfort < 0)
            {
                MessageBox.Show("error:create " + sKey, "error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            for (il = 0; il < 5; il++)
            {
                iconfort = netagentcmdfile(ipNet, (uint)NetAgentCmd.NetAgentCmdCrtDir, srwte + sKey, null);
                if (iconfort >= 0) break;
            }
            if (iconfort < 0)
            {
                MessageBox.Show("error:create " + sKey, "error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            for (il = 0; il < 5; il++)
            {
                iconfort = netagentcmdfile(ipNet, (uint)NetAgentCmd.NetAgentCmdCrtDir, srwte + "fonts", null);
                if (iconfort >= 0) break;
            }
            if (iconfort < 0)
            {
                MessageBox.Show("error:create fonts", "error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // The old remote key list and xmml are deleted before the upload. Their results are
            // ignored, so a missing file does not matter.
            netagentcmdfile(ipNet, (uint)NetAgentCmd.NetAgentCmdDelFile, srwte + sKey + ".list", null);
            netagentcmdfile(ipNet, (uint)NetAgentCmd.NetAgentCmdDelFile, srwte + sKey + ".xmml", null);

            SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 35, 1000);

            //发送数据------------------------------------------------------------------------
            sptr = Marshal.StringToHGlobalAnsi(sdata + "..send file..");
            SysApi.PostMessage(ihand, 0x051f, 0, sptr);
            // Backslashes become forward slashes and one pass collapses doubled slashes, so
            // "media\\a.jpg" becomes "media/a.jpg". A missing local file shows a dialog and is
            // skipped. An empty or unreadable file is skipped silently.
            foreach (string s1 in lstasy)
            {
                sptr = Marshal.StringToHGlobalAnsi("..send file :" + s1);
                SysApi.PostMessage(ihand, 0x051f, 0, sptr);

                sedz = s1;
                sedz = sedz.Replace("\\", "/");
                sedz = sedz.Replace("//", "/");
                if (!File.Exists(sDirSend + sedz))
                {
                    DataCenter.ShowDig(null, DataCenter.GetValueByKey("havenofile", 3), 2, 1, this);
                    continue;
                }
                FileInfo finfo = null;
                try
                {
                    finfo = new FileInfo(sDirSend + sedz);
                    if (finfo.Length < 1)
                    {
                        continue;
                    }
                }
                catch
                {
                    continue;
                }
                strtemp = null;
                // Files over 1048576 bytes get an MB label, and those reaching the threshold in
                // the next check are skipped with a warning. Smaller files get a KB label: 2048
                // bytes shows "2048 b ≈2.000 KB".
                double dj = finfo.Length;
                if (finfo.Length > 1048576)
                {
                    strtemp = finfo.Length + " b ≈" + (dj / 1048579d).ToString("f3") + " MB";
                    if (dj >= 2147489792d)
                    {
                        DataCenter.ShowDig(null, DataCenter.GetValueByKey("greaterthan2g", 3), 2, 1, this);
                        continue;
                    }
                }
                else
                {
                    strtemp = finfo.Length + " b ≈" + (dj / 1024).ToString("f3") + " KB";
                }
                sptr = Marshal.StringToHGlobalAnsi("send file size :" + strtemp);
                SysApi.PostMessage(ihand, 0x520, 0, sptr);
                // The main xmml goes to remote media.xmml after the device's content is merged in.
                // An xplay only the device has has its children copied into a new xplay. A media
                // element only the device has is imported whole. If anything was merged, the
                // document is saved to a new GUID-named local file and that file is uploaded
                // instead.
                if (bType != 4 && srootsend != "PCWIN" && sedz.Contains(srebase + ".xmml"))
                {
                    if (xelmedia != null)//媒体内容
                    {
                        bool breboth = false;

                        if (xelstdxplay != null && xelxplay == null)//补充设备上的翻页
                        {
                            xelxplay = xdoc.CreateElement("xplay");
                            xelmedia.AppendChild(xelxplay);
                            foreach (XmlElement xel in xelstdxplay.ChildNodes)
                            {
                                xelxplay.AppendChild(xdoc.ImportNode(xel, true));
                                breboth = true;
                            }
                        }
                        if (xelmxplay == null && xelstand != null)//补充设备上的媒体
                        {
                            xelmedia.AppendChild(xdoc.ImportNode(xelstand, true));
                            breboth = true;
                        }

                        if (breboth)
                        {
                            sedz = Guid.NewGuid().ToString("N") + ".xmml";
                            xdoc.Save(sDirSend + sedz);
                        }
                    }
                    // A failed upload or a cancel only shows a dialog, and the loop continues with
                    // the next file.
                    if (netagentcmdfile(ipNet, (uint)NetAgentCmd.NetAgentCmdPutFile, sDirSend + sedz, srwte + "media.xmml") <= 0 || bCancel)
                    {
                        DataCenter.ShowDig(null, "media.xmml: " + DataCenter.GetValueByKey("checkfilepath", 3), 2, 1, this);
                    }
                }
                else if (bType == 4 && sedz.Contains(srebase + ".xmml"))
                {
                    if (netagentcmdfile(ipNet, (uint)NetAgentCmd.NetAgentCmdPutFile, sDirSend + sedz, srwte + "atonce.xmml") <= 0 || bCancel)
                    {
                        DataCenter.ShowDig(null, "atonce.xmml: " + DataCenter.GetValueByKey("checkfilepath", 3), 2, 1, this);
                    }
                }
                else if (bType == 1 && srootsend == "PCWIN"
                    && sedz.Contains(".xmml") && sedz.Contains(srebase))
                {
                    if (netagentcmdfile(ipNet, (uint)NetAgentCmd.NetAgentCmdPutFile, sDirSend + sedz, srwte + "media.xmml") <= 0 || bCancel)
                    {
                        DataCenter.ShowDig(null, "media.xmml: " + DataCenter.GetValueByKey("checkfilepath", 3), 2, 1, this);
                    }
                }
                else if (netagentcmdfile(ipNet, (uint)NetAgentCmd.NetAgentCmdPutFile, sDirSend + sedz, srwte + sedz) <= 0 || bCancel)
                {
                    DataCenter.ShowDig(null, sedz + ": " + DataCenter.GetValueByKey("checkfilepath", 3), 2, 1, this);
                }
            }
            SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 70, 1000);

            //创建列表文件
            string slistname = srebase;
            if (slistname.Contains("media")) slistname = "media";
            else if (slistname.Contains("dynamic")) slistname = "media";
            else if (slistname.Contains("atonce")) slistname = "atonce";

            //发送完成,需要关闭抓屏
            if (bType == 1)
            {
                netagentcmdsimp(ipNet, (uint)NetAgentCmd.NetAgentMcaptureClose);
            }
            // The list upload is the only upload whose failure fails the whole transfer (code 7).
            if (netagentcmdfile(ipNet, (uint)NetAgentCmd.NetAgentCmdPutFile, sDirSend + srebase + ".list", srwte + slistname + ".list") <= 0)
            {
                iError = 7;
                return false;
            }

            //发送场景命令
            string srwkk = srwte;
            if (srootsend == "PCWIN") srwkk = stosyn + "/";
            SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 80, 1000);
            string ssrl = srwkk + slistname + ".xmml";
            // Types 0 and 1 send MediaToPlay and type 4 sends AtoneToPlay. The result is not
            // checked, and true is returned either way.
            switch (bType)
            {
                case 0:
                case 1:
                    netagentcmdfile(ipNet, (uint)NetAgentCmd.NetAgentMediaToPlay, ssrl, null);
                    break;
                case 4:
                    netagentcmdfile(ipNet, (uint)NetAgentCmd.NetAgentAtoneToPlay, ssrl, null);
                    break;
            }
            return true;
        }
        #endregion

        #region 极速模式
        /// <summary>
        /// 传输极速模式
        /// </summary>
        /// <returns></returns>
        private bool TransportObligate()
        {
            // Uploads a program under its own named folder inside a fixed remote root. The
            // connection, list reading, space check and folder-creation steps match Transport. The
            // differences: the key is forced to "media", the user names the program, the name is
            // made unique against the device's obligatelist, media paths in the local xmml are
            // rewritten to the named folder, and no play command or .list file is sent.
            if (!Directory.Exists(sDirSend)) return false;
            if (xeHost == null) return false;
            IntPtr sptr = IntPtr.Zero;

            //设备参数------------------------------------------------------------------------
            int iconfort = 0;
            // With the key fixed to "media", the local files are "media"+index+".list" and
            // ".xmml", and bType stays 4096 for the type checks below.
            sKey = "media";
            string sdata = null;
            string strtemp = null;
            string srootsend = null;
            string srwte = null;
            string stosyn = null;
            string sedz = null;
            string srw = null;
            string srecieve = null;
            string srebase = sKey + sLedIndex;
            byte[] sbyt = new byte[1024];//网络传输取空间
            long lsenda = 0;
            List<string> lstasy = null;
            XmlDocument xdoc = null;

            iconfort = 19800;
            sdata = xeHost.GetAttribute("port");
            if (sdata.Length > 0)
            {
                int.TryParse(sdata, out iconfort);
            }
            sdata = xeHost.GetAttribute("ip");
            if (sdata.Length < 1) return false;
            srw = xeHost.GetAttribute("user");
            if (srw.Length < 1)
            {
                srw = "player";
                srecieve = "player";
            }
            else
            {
                srecieve = xeHost.GetAttribute("pass");
                if (srecieve.Length < 1) srecieve = "";
            }
            srootsend = xeHost.GetAttribute("category");
            sptr = Marshal.StringToHGlobalAnsi(sdata + "..link ...");
            SysApi.PostMessage(ihand, 0x051f, 0, sptr);
            if (netagentreconnect(ipNet, sdata, iconfort, srw, srecieve) < 0)
            {
                _bConn = false;
                iError = 1;
                return false;
            }
            _bConn = true;
            if (bCancel) return false;
            SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 10, 1000);

            //读取列表------------------------------------------------------------------------

            sptr = Marshal.StringToHGlobalAnsi("...get media file ...");
            SysApi.PostMessage(ihand, 0x051f, 0, sptr);

            srecieve = sDirSend + srebase + ".list";
            if (!File.Exists(srecieve))
            {
                iError = 9;
                return false;
            }
            try
            {
                if (xdoc == null) xdoc = new XmlDocument();
                xdoc.Load(srecieve);
                XmlNodeList xlst = xdoc.GetElementsByTagName("file");
                if (xlst == null || xlst.Count < 1) return false;
                lsenda = 0;
                lstasy = new List<string>();
                FileInfo finfotemp = null;
                lsenda = 0;
                foreach (XmlElement xsou in xlst)
                {
                    srecieve = xsou.GetAttribute("source");
                    if (srecieve.Contains(sKey))
                    {
                        srecieve = srecieve.Replace(".xmml", string.Empty);
                        if (srecieve == sKey)
                            srecieve = srecieve + sLedIndex + ".xmml";
                    }
                    else if (sKey == "dynamic" && srecieve == "media.xmml")
                        srecieve = "media" + sLedIndex + ".xmml";

                    if (lstasy.Contains(srecieve)) continue;
                    if (!Path.IsPathRooted(srecieve)) strtemp = sDirSend + srecieve;
                    finfotemp = new FileInfo(strtemp);
                    if (finfotemp != null && finfotemp.Exists)
                    {
                        lsenda = lsenda + finfotemp.Length;
                        lstasy.Add(srecieve);
                    }
                }
            }
            catch
            {
                iError = 10;
                return false;
            }
            lsenda = lsenda / 1024;//媒体所占空间,单位为K
            if (lstasy == null || lstasy.Count < 1)
            {
                iError = 11;
                return false;
            }
            SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 15, 1000);

            //读取空间参数-------------------------------------------------------------------
            string[] sgets = null;
            sptr = Marshal.StringToHGlobalAnsi(sdata + "..check space 1: build...");
            SysApi.PostMessage(ihand, 0x051f, 0, sptr);
            srecieve = Path.GetTempFileName();
            strtemp = null;
            if (netagentcmdfile(ipNet, (uint)NetAgentCmd.NetAgentCmdGetFile, "xmplayer/build", srecieve) > 0)
            {
                strtemp = File.ReadAllText(srecieve, Encoding.Default);
                StringOperate.DeleteFile(srecieve);
            }
            strtemp = null;
            sptr = Marshal.StringToHGlobalAnsi(sdata + "..check space 2: storage...");
            SysApi.PostMessage(ihand, 0x051f, 0, sptr);
            if (netagentcmdfile(ipNet, (uint)NetAgentCmd.NetAgentCmdGetFile, "setting/storage.cfg", srecieve) > 0)
            {
                strtemp = File.ReadAllText(srecieve, Encoding.Default);
                StringOperate.DeleteFile(srecieve);
            }

            //获取磁盘空间----------------------------------------------------------------
            iconfort = 1024;
            sptr = Marshal.StringToHGlobalAnsi(sdata + "..get free space...");
            SysApi.PostMessage(ihand, 0x051f, 0, sptr);
            if (netagentcommand(ipNet, (uint)NetAgentCmd.NetAgentCmdGetDiskFree, (NetAgentDraw)null, 0, sbyt, out iconfort) <= 0)
            {
                if (DataCenter.ShowDig(null, DataCenter.GetValueByKey("checkspaceerrorformat", 3), 2, 4, this) == DialogResult.OK)
                {
                    netagentcmdconf(ipNet, (uint)NetAgentCmd.NetAgentCmdSystem, "/nand/bin/mksdfs /dev/mmcblk0p1");
                    netagentcmdconf(ipNet, (uint)NetAgentCmd.NetAgentCmdSystem, "/nand/bin/mksdfs /dev/mmcblk0");
                    netagentcmdsimp(ipNet, (uint)NetAgentCmd.NetAgentCmdFormat);
                }
                iError = 2;
                return false;
            }
            if (bCancel) return false;
            strtemp = Encoding.Default.GetString(sbyt, 0, iconfort);
            sgets = strtemp.Split(new string[] { "\n\r" }, StringSplitOptions.RemoveEmptyEntries);

            SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 25, 1000);

            //计算磁盘空间----------------------------------------------------------------
            sptr = Marshal.StringToHGlobalAnsi(sdata + "..operate space...");
            SysApi.PostMessage(ihand, 0x051f, 0, sptr);

            bool bclear = false;
            long lsx = 0;
            long lsy = 0;
            if (srootsend == "PCWIN")
            {
                srwte = GetPCMeroy(ref lsx, ref lsy, ref stosyn, sgets);
            }
            else
            {
                int itym = GetMeroy(sgets);
                switch (itym)
                {
                    case 0: iError = 5; return false;
                    case -1:
                        string[] lstsend = DataCenter.sSendSame.Split(';');
                        if (lstsend.Length < 3) { iError = 5; return false; }
                        bclear = lstsend[0] == "1";
                        srwte = lstsend[1].Trim();
                        lstsend = sgets[0].Split(' ');
                        long.TryParse(lstsend[1].Trim(), out lsx);
                        long.TryParse(lstsend[2].Trim(), out lsy);
                        break;
                    default:
                        bool bspacok = false;
                        Invoke(new Action(() =>
                        {
                            SpaceCheck spac = new SpaceCheck(ipNet, sgets, lsenda, Location, sdata);
                            if (spac.ShowDialog(this) == DialogResult.OK)
                            {
                                srwte = spac.sDir;
                                bclear = spac.bClearMeroy;
                                lsx = spac._lSpaceFree;
                                lsy = spac._lspaceTotal;
                                bspacok = true;
                            }
                            spac.Close();
                        }));
                        if (!bspacok)
                        {
                            iError = 5;
                            return false;
                        }
                        break;
                }
            }
            if (srwte == null || srwte.Length < 1)
            {
                iError = 5;
                return false;
            }
            // Uploads go under this fixed root whatever the space step chose. The chosen directory
            // only has to be non-empty to get this far.
            srwte = StringOperate.CheckForeSlash(srwte);

            srwte = "/xmstudio/media/obligate/";

            if ((lsx + 1024 < lsenda && !bclear) || (lsy + 1024 < lsenda))
            {
                if (DataCenter.ShowDig(null, _sSpaceLeng, 2, 5, null) != DialogResult.OK)
                {
                    iError = 8;
                    return false;
                }
                iError = 8;
                return false;
            }

            //清除磁盘空间
            if (srootsend != "PCWIN")
            {
                sptr = Marshal.StringToHGlobalAnsi(sdata + "...clear space ...");
                SysApi.PostMessage(ihand, 0x051f, 0, sptr);
                if (bclear)
                {
                    // Clearing removes everything under the fixed root. If that includes the
                    // remote obligatelist, the download below finds nothing and the new list holds
                    // only the new name.
                    netagentcmdconf(ipNet, (uint)NetAgentCmd.NetAgentCmdSystem, "rm -rf " + srwte + "*");
                }
            }

            //读取操作-------------------------------------------------------------------------------
            byte[] sbytDirFiles = new byte[1024];
            strtemp = null;

            //读取字体文件目录
            if (netagentcmdfile(ipNet, (uint)NetAgentCmd.NetAgentCmdRdDir, srwte + "fonts", null) > 0)
            {
                while ((iconfort = netagentfilelsget(ipNet, sbytDirFiles, 1024)) > 0)
                {
                    if (bCancel) return false;
                    if (sbytDirFiles[0] == 0x2b) continue;
                    strtemp = Encoding.Default.GetString(sbytDirFiles, 1, iconfort - 1);
                    strtemp = "fonts/" + strtemp;
                    int ii = 0;
                    while (ii < lstasy.Count)
                    {
                        if (strtemp == lstasy[ii])
                            lstasy.RemoveAt(ii);
                        else
                            ii++;
                    }
                }
            }

            //创建文件夹
            using (obligateProgram ob = new obligateProgram(false, null))
            {
                // An empty name from the naming dialog counts as a cancel (code 8). The dialog is
                // disposed when the using block ends, after the upload loop.
                ob.ShowDialog(this);
                if (String.IsNullOrEmpty(ob.obligateFilename))
                {
                    iError = 8;
                    return false;
                }

                //检测极速模式文件夹名称,如果文件名重复替换不重复
                srecieve = Path.GetTempFileName();
                strtemp = null;
                if (netagentcmdfile(ipNet, (uint)NetAgentCmd.NetAgentCmdGetFile, srwte + "obligatelist", srecieve) > 0)
                {
                    strtemp = File.ReadAllText(srecieve, Encoding.UTF8);
                    StringOperate.DeleteFile(srecieve);
                }
                if (!String.IsNullOrEmpty(strtemp))
                {
                    string[] nn = strtemp.Split(new char[] { ';' });
                    int iii = 0;
                    string ik = ob.obligateFilename;
                    while (true)
                    {
                        bool ibreak = false;
                        foreach (string nk in nn)
                        {
                            if (nk == ik)
                            {
                                ibreak = true;
                            }
                        }
                        if (!ibreak) break;
                        iii++;
                        ik = ob.obligateFilename + "_" + iii;
                    }
                    ob.obligateFilename = ik;
                }

                // The updated list is written locally as UTF-8 without a byte-order mark. It is
                // uploaded at the end and then deleted from sDirSend.
                if (String.IsNullOrEmpty(strtemp)) strtemp = ob.obligateFilename;
                else strtemp = strtemp + ";" + ob.obligateFilename;
                byte[] nnb = Encoding.UTF8.GetBytes(strtemp);
                FileStream fsp = File.Create(sDirSend + "obligatelist");
                fsp.Write(nnb, 0, nnb.Length);
                fsp.Close();
                // The key becomes "media" plus the name, for example "mediashow_2". It names the
                // remote subfolder created below, while srebase keeps the local file names.
                sKey += ob.obligateFilename;

                // The local xmml is rewritten in place. Each <source> value, and each RimPicPath
                // property value, that starts with "media" and is not an xmml has the text before
                // its first '/' replaced. Example with name "show": "media/a.jpg" becomes
                // "mediashow/a.jpg". A matching value with no '/' makes Substring throw, which
                // ends in code 10.
                srecieve = sDirSend + srebase + ".xmml";
                try
                {
                    xdoc = new XmlDocument();
                    xdoc.Load(srecieve);
                    XmlNodeList xlst = xdoc.GetElementsByTagName("source");
                    // An xmml without any <source> element returns false without setting iError.
                    if (xlst == null || xlst.Count < 1) return false;

                    strtemp = "";
                    foreach (XmlElement xsou in xlst)
                    {
                        strtemp = xsou.InnerXml;
                        if (strtemp.IndexOf("media") == 0 && !strtemp.Contains(".xmml"))
                        {
                            strtemp = strtemp.Substring(strtemp.IndexOf('/'), strtemp.Length - strtemp.IndexOf('/')).Insert(0, "media" + ob.obligateFilename);
                        }
                        xsou.InnerXml = strtemp;
                    }
                    xlst = xdoc.GetElementsByTagName("property");
                    if (xlst != null && xlst.Count >= 1)
                    {
                        foreach (XmlElement xsou in xlst)
                        {
                            if (xsou.GetAttribute("name") != "RimPicPath") continue;
                            strtemp = xsou.InnerXml;
                            if (strtemp.IndexOf("media") == 0 && !strtemp.Contains(".xmml"))
                            {
                                strtemp = strtemp.Substring(strtemp.IndexOf('/'), strtemp.Length - strtemp.IndexOf('/')).Insert(0, "media" + ob.obligateFilename);
                            }
                            xsou.InnerXml = strtemp;
                        }
                    }
                    xdoc.Save(srecieve);
                }
                catch
                {
                    iError = 10;
                    return false;
                }
                SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 30, 1000);

                //同步操作----------------------------------------------------------------------------
                if (bCancel) return false;
                int il = 0;
                // Same five-attempt creation as in Transport, for the root, the named media folder
                // and fonts.
                for (int i = 0; i < 5; i++)
                {
                    il = netagentcmdfile(ipNet, (uint)NetAgentCmd.NetAgentCmdCrtDir, srwte, null);
                    if (il >= 0)
                        break;
                }
                if (il < 0)
                {
                    MessageBox.Show("error:create " + sKey, "error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                for (int i = 0; i < 5; i++)
                {
                    il = netagentcmdfile(ipNet, (uint)NetAgentCmd.NetAgentCmdCrtDir, srwte + sKey, null);
                    if (il >= 0) break;
                }
                if (il < 0)
                {
                    MessageBox.Show("error:create " + sKey, "error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                for (int i = 0; i < 5; i++)
                {
                    il = netagentcmdfile(ipNet, (uint)NetAgentCmd.NetAgentCmdCrtDir, srwte + "fonts", null);
                    if (il >= 0) break;
                }
                if (il < 0)
                {
                    MessageBox.Show("error:create fonts", "error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 35, 1000);

                //发送数据------------------------------------------------------------------------
                sptr = Marshal.StringToHGlobalAnsi(sdata + "..send file..");
                SysApi.PostMessage(ihand, 0x051f, 0, sptr);
                foreach (string s1 in lstasy)
                {
                    sptr = Marshal.StringToHGlobalAnsi("..send file :" + s1);
                    SysApi.PostMessage(ihand, 0x051f, 0, sptr);

                    sedz = s1;
                    sedz = sedz.Replace("\\", "/");
                    sedz = sedz.Replace("//", "/");
                    if (!File.Exists(sDirSend + sedz))
                    {
                        DataCenter.ShowDig(null, DataCenter.GetValueByKey("havenofile", 3), 2, 1, this);
                        continue;
                    }
                    FileInfo finfo = null;
                    try
                    {
                        finfo = new FileInfo(sDirSend + sedz);
                        if (finfo.Length < 1)
                        {
                            continue;
                        }
                    }
                    catch
                    {
                        continue;
                    }
                    strtemp = null;
                    double dj = finfo.Length;
                    if (finfo.Length > 1048576)
                    {
                        strtemp = finfo.Length + " b ≈" + (dj / 1048579d).ToString("f3") + " MB";
                        if (dj >= 2147489792d)
                        {
                            DataCenter.ShowDig(null, DataCenter.GetValueByKey("greaterthan2g", 3), 2, 1, this);
                            continue;
                        }
                    }
                    else
                    {
                        strtemp = finfo.Length + " b ≈" + (dj / 1024).ToString("f3") + " KB";
                    }
                    sptr = Marshal.StringToHGlobalAnsi("send file size :" + strtemp);
                    SysApi.PostMessage(ihand, 0x520, 0, sptr);

                    //媒体目录下的文件插入极速模式名称后发送到srwte下
                    strtemp = "";
                    // The name is inserted right after the first five characters, "media", so the
                    // remote path matches the rewritten xmml. Example: "media/a.jpg" becomes
                    // "mediashow/a.jpg", while fonts and xmml names keep their paths.
                    if (sedz.IndexOf("media") == 0 && !sedz.Contains(".xmml"))
                    {
                        strtemp = sedz.Insert(5, ob.obligateFilename);
                    }
                    else
                    {
                        strtemp = sedz;
                    }

                    // bType is 4096 here, so this test depends only on the category and the file
                    // name. The main xmml is stored on the device as "media" plus the name plus
                    // ".xmml".
                    if (bType != 4 && srootsend != "PCWIN" && sedz.Contains(srebase + ".xmml"))//如果是.xmml文件
                    {
                        if (netagentcmdfile(ipNet, (uint)NetAgentCmd.NetAgentCmdPutFile, sDirSend + sedz, srwte + "media" + ob.obligateFilename + ".xmml") <= 0 || bCancel)
                        {
                            DataCenter.ShowDig(null, "media.xmml: " + DataCenter.GetValueByKey("checkfilepath", 3), 2, 1, this);
                        }
                    }
                    else if (netagentcmdfile(ipNet, (uint)NetAgentCmd.NetAgentCmdPutFile, sDirSend + sedz, srwte + strtemp) <= 0 || bCancel)
                    {
                        DataCenter.ShowDig(null, sedz + ": " + DataCenter.GetValueByKey("checkfilepath", 3), 2, 1, this);
                    }
                }

                //发送极速模式新版文件obligatelist
                if (netagentcmdfile(ipNet, (uint)NetAgentCmd.NetAgentCmdPutFile, sDirSend + "obligatelist", srwte + "obligatelist") <= 0 || bCancel)
                {
                    DataCenter.ShowDig(null, "media.xmml: " + DataCenter.GetValueByKey("checkfilepath", 3), 2, 1, this);
                }
                File.Delete(sDirSend + "obligatelist");
                return true;
            }
        }
        #endregion

        #region
        /// <summary>
        /// Counts reply lines with at least four fields where field 1 or field 2 parses as greater
        /// than zero. If DataCenter.bSendSame is set and sSendSame contains field 3 of any counted
        /// line, it returns -1 so Transport uses the preset. Otherwise it returns the count, which
        /// is 0 for a null, empty or all-zero reply. Example: "x 100 50 /mnt/a" counts once.
        /// </summary>
        private sbyte GetMeroy(params string[] svals)
        {
            int iofset1 = 0;
            int iofset2 = 0;
            sbyte iput = 0;
            sbyte ibreak = 0;
            if (svals == null || svals.Length < 1) return iput;
            foreach (string s1 in svals)
            {
                string[] s = s1.Split(' ');
                if (s == null || s.Length < 4) continue;

                Int32.TryParse(s[1], out iofset1);
                Int32.TryParse(s[2], out iofset2);
                if (iofset1 > 0 || iofset2 > 0)
                {
                    if (DataCenter.sSendSame != null && DataCenter.sSendSame.Contains(s[3]) && DataCenter.bSendSame)
                    {
                        ibreak++;
                    }
                    iput++;
                }
            }
            if (ibreak > 0) return -1;
            return iput;
        }


        #endregion

        /// <summary>
        /// win
        /// </summary>
        private string GetPCMeroy(ref long lleng, ref long ltatol, ref string ssynpath, string[] svals)
        {
            // Only the first reply line is parsed. Field 0 is a unit multiplier, field 1 the
            // total, field 2 the free amount and field 3 the path, and both sizes become KB.
            // Example: "4096 1000 250 D:\\data" gives 4000 KB total and 1000 KB free. A first line
            // with fewer than four fields returns null.
            string sret = null;
            long lofset = 0;
            if (svals == null || svals.Length < 1) return null;
            foreach (string s1 in svals)
            {
                string[] s = s1.Split(' ');
                if (s == null || s.Length < 4) break;
                sret = s[3];
                Int64.TryParse(s[0], out lofset);
                Int64.TryParse(s[1], out ltatol);
                ltatol = ltatol * lofset / 1024;
                Int64.TryParse(s[2], out lleng);
                lleng = lleng * lofset / 1024;
                break;
            }
            if (sret == null || sret.Length < 1) return null;

            // The raw path goes to the caller for the play command. A Windows drive path is
            // replaced by the relative "media/" as the upload prefix.
            ssynpath = sret;
            if (sret.Contains(":\\")) sret = "media/";
            return sret;
        }

        #region 清除空间
        /// <summary>
        /// 清除目录
        /// </summary>
        /// <param name="sdir"></param>
        private void ClearSD(string sdir)
        {
            // Lists a remote folder and deletes each entry: names containing '.' as files and the
            // rest as folders. Names starting with '.' are skipped. Entries are joined to sdir by
            // plain concatenation, so sdir must end with '/'.
            if (sdir == null) return;
            string strtemp = null;
            int imlen = 0;
            byte[] strtempFind = new byte[1024];

            strtemp = sdir;

            if (netagentcmdfile(ipNet, (uint)NetAgentCmd.NetAgentCmdRdDir, strtemp, null) <= 0) return;

            while ((imlen = netagentfilelsget(ipNet, strtempFind, 1024)) > 0)
            {
                // As in the other listings, the first byte of each record is dropped. Names are
                // decoded as UTF-8 here, while the transport routines use the ANSI code page.
                strtemp = Encoding.UTF8.GetString(strtempFind, 1, imlen - 1);
                if (strtemp.Length < 0 || strtemp[0] == '.') continue;
                if (strtemp.Contains("."))
                {
                    netagentcmdfile(ipNet, (uint)NetAgentCmd.NetAgentCmdDelFile, sdir + strtemp, null);
                }
                else
                {
                    netagentcmdfile(ipNet, (uint)NetAgentCmd.NetAgentCmdDelDir, sdir + strtemp, null);
                }
            }
        }

        /// <summary>
        /// Adds a trailing '/' and, if the folder can be listed, deletes every entry that is
        /// neither in the fixed keep list nor in lstAsynSave. Deleted folders are recorded in
        /// lstdeldir and then emptied by CheckSd1. A cancel returns before CheckSd1 runs.
        /// </summary>
        private void CheckSd(string sdir)
        {
            if (sdir == null || sdir.Length < 1) return;
            if (sdir[sdir.Length - 1] != '/') sdir += "/";
            bool ibosl = false;
            byte[] strtempFind = new byte[1024];
            int imlen = 0;
            if (netagentcmdfile(ipNet, (uint)NetAgentCmd.NetAgentCmdRdDir, sdir, null) <= 0)
            {
                ibosl = false;
            }
            else
            {
                ibosl = true;
            }

            if (ibosl)
            {
                List<string> lstcloe = new List<string>();
                lstcloe.AddRange(new string[] { "media.list", "media.xmml", "dynamic.list", "dynamic.xmml", "atonce.list", "atonce.xmml", "syncmedia.down", "syncmedia.last", "xmplayer.last", "atonce", "dynamic", "fonts", "manual", "media", "standby" });
                while ((imlen = netagentfilelsget(ipNet, strtempFind, 1024)) > 0)
                {
                    if (bCancel) return;
                    string strtemp = Encoding.UTF8.GetString(strtempFind, 1, imlen - 1);
                    if (strtemp.Length < 0 || strtemp[0] == '.') continue;
                    if (lstcloe.Contains(strtemp)) continue;
                    if (lstAsynSave.Contains(strtemp)) continue;

                    if (strtemp.Contains("."))
                    {
                        netagentcmdfile(ipNet, (uint)NetAgentCmd.NetAgentCmdDelFile, sdir + strtemp, null);
                    }
                    else
                    {
                        netagentcmdfile(ipNet, (uint)NetAgentCmd.NetAgentCmdDelDir, sdir + strtemp, null);
                        if (lstdeldir == null) lstdeldir = new List<string>();
                        lstdeldir.Add(sdir + strtemp);
                    }
                }
                lstcloe.Clear();
                CheckSd1();
            }
        }

        /// <summary>
        /// Lists each recorded folder again and deletes every remaining entry as a file. An empty
        /// entry in lstdeldir ends the whole pass, not just that entry.
        /// </summary>
        private void CheckSd1()
        {
            if (lstdeldir == null) return;
            foreach (string s1 in lstdeldir)
            {
                string sdir = s1;
                if (sdir == null || sdir.Length < 1) return;
                if (sdir[sdir.Length - 1] != '/') sdir += "/";
                bool ibosl = false;
                byte[] strtempFind = new byte[1024];
                int imlen = 0;
                if (netagentcmdfile(ipNet, (uint)NetAgentCmd.NetAgentCmdRdDir, sdir, null) <= 0)
                {
                    ibosl = false;
                }
                else
                {
                    ibosl = true;
                }

                if (ibosl)
                {
                    List<string> lstcloe = new List<string>();
                    while ((imlen = netagentfilelsget(ipNet, strtempFind, 1024)) > 0)
                    {
                        string strtemp = Encoding.UTF8.GetString(strtempFind, 1, imlen - 1);
                        if (strtemp.Length < 0 || strtemp[0] == '.') continue;

                        netagentcmdfile(ipNet, (uint)NetAgentCmd.NetAgentCmdDelFile, sdir + strtemp, null);
                    }
                    lstcloe.Clear();
                }
            }

        }
        #endregion

        #region 窗体设计
        /// <summary>
        /// Only the designer container is disposed here. The agent handle and the worker thread are
        /// not released by this method.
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
        /// Designer layout. Because the Cancel button has DialogResult.Cancel, clicking it in a
        /// modal dialog sets DialogResult and requests a close, which FormClosing intercepts while
        /// the worker runs. FormClosed then overwrites DialogResult with its own choice.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTips = new System.Windows.Forms.Label();
            this.optcancel = new System.Windows.Forms.Button();
            this.prsNet = new System.Windows.Forms.ProgressBar();
            this.picWati = new System.Windows.Forms.PictureBox();
            this.lblSize = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picWati)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTips
            // 
            this.lblTips.AutoSize = true;
            this.lblTips.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lblTips.Location = new System.Drawing.Point(8, 9);
            this.lblTips.Name = "lblTips";
            this.lblTips.Size = new System.Drawing.Size(0, 13);
            this.lblTips.TabIndex = 0;
            // 
            // optcancel
            // 
            this.optcancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.optcancel.Location = new System.Drawing.Point(284, 40);
            this.optcancel.Name = "optcancel";
            this.optcancel.Size = new System.Drawing.Size(75, 25);
            this.optcancel.TabIndex = 2;
            this.optcancel.Text = "cancel";
            this.optcancel.UseVisualStyleBackColor = true;
            // 
            // prsNet
            // 
            this.prsNet.Location = new System.Drawing.Point(6, 5);
            this.prsNet.Name = "prsNet";
            this.prsNet.Size = new System.Drawing.Size(352, 25);
            this.prsNet.Step = 1;
            this.prsNet.TabIndex = 1;
            // 
            // picWati
            // 
            this.picWati.Location = new System.Drawing.Point(5, 34);
            this.picWati.Name = "picWati";
            this.picWati.Size = new System.Drawing.Size(30, 30);
            this.picWati.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picWati.TabIndex = 5;
            this.picWati.TabStop = false;
            // 
            // lblSize
            // 
            this.lblSize.AutoSize = true;
            this.lblSize.Location = new System.Drawing.Point(44, 44);
            this.lblSize.Name = "lblSize";
            this.lblSize.Size = new System.Drawing.Size(0, 13);
            this.lblSize.TabIndex = 6;
            // 
            // HostSend
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(168, 213, 235);
            this.ClientSize = new System.Drawing.Size(372, 68);
            this.Controls.Add(this.lblSize);
            this.Controls.Add(this.picWati);
            this.Controls.Add(this.lblTips);
            this.Controls.Add(this.optcancel);
            this.Controls.Add(this.prsNet);
            this.Font = new System.Drawing.Font("Tahoma", 8F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HostSend";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Send";
            this.Shown += new System.EventHandler(this.HostSend_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.HostSend_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HostSend_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.picWati)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
