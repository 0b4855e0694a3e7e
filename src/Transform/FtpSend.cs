/*
 * Publishes a prepared local folder to an FTP host while a small modal window shows progress. A
 * worker thread, started once the form is shown, reads login data from the host XML element and
 * makes sure the remote path and its subfolders exist. It then merges any remote description files
 * into the local ones, uploads each locally listed file whose name the remote folder lacks, and
 * finally replaces the remote .xmml and .list files. The worker reports progress by posting
 * messages to the form's own handle, and WndProc turns these into bar, tip and size updates.
 * Cancellation is shared through the bCancel and _bClose flags, which the long loops poll, and
 * FormClosed maps the outcome onto DialogResult.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Net;
using System.Security.Permissions;
using System.Runtime.InteropServices;

namespace elvelia.Transform
{
    /// <summary>
    /// Callers outside the class create it through the public constructor with a host element, a
    /// local folder and a key. When it is shown modally, its DialogResult is OK after a finished
    /// send, Cancel after a confirmed cancel, and Abort otherwise.
    /// </summary>
    public class FtpSend : Form
    {
        /// <summary>
        /// The handle is captured on the UI thread in the constructor, so the worker thread can
        /// post messages to it without touching the control from another thread.
        /// </summary>
        private IntPtr ihand = IntPtr.Zero;
        /// <summary>
        /// The thread is created in the constructor, started in Shown, and aborted from FormClosing
        /// when a close is forced while it still runs.
        /// </summary>
        private Thread thread;
        /// <summary>
        /// DoTransport sets this from Transport's result, and FormClosed reads it first, so a
        /// finished send reports OK.
        /// </summary>
        private bool bFinish;
        /// <summary>
        /// This is set only after the user confirms the cancel question in FormClosing. The worker
        /// polls it between stages and inside its copy loops.
        /// </summary>
        private bool bCancel;

		/// <summary>
		/// WndProc sets this when a progress value of 100 or more arrives. The worker treats it
		/// exactly like a cancel.
		/// </summary>
		private bool _bClose;
        /// <summary>
        /// The host element supplies the ip, port, path, user and pass attributes, and receives an
        /// _update stamp after a successful send.
        /// </summary>
        private XmlElement xeHost;
        /// <summary>
        /// The local folder is concatenated directly with file names, so it has to end with a path
        /// separator for the joined paths to be valid.
        /// </summary>
        private string sDirSend;
        /// <summary>
        /// The key names the remote subfolder and the description files. The key "dynamic" is
        /// stored remotely under "media".
        /// </summary>
        private string sKey;
        /// <summary>
        /// This is the base URL for every relative FTP command. Transport first sets it to the
        /// server root and then to root plus path plus "/".
        /// </summary>
        private string sUrlDir;
        private string _sSpaceLeng;
        /// <summary>
        /// Transport builds these credentials before its first request, and every request made
        /// afterwards reads them.
        /// </summary>
        private NetworkCredential netCred;
        /// <summary>
        /// While this is true, each new request is forced into active mode (UsePassive = false).
        /// The first WebException in GetResponseByMode clears it, so later requests keep the
        /// library's default passive mode.
        /// </summary>
        private bool canUsePassive = true;

		/// <summary>
		/// The screen index sits between the key and the extension of the local description files.
		/// For example, key "media" and index 2 give media2.list and media2.xmml locally, which are
		/// uploaded as media.list and media.xmml.
		/// </summary>
		private int _ScreenIndex;

        private System.ComponentModel.IContainer components;
        private Button btnCancel;
        private ProgressBar prsNet;
        private Label lblTip;
        private PictureBox picWati;
        private Label lblSize;


        /// <summary>
        /// Handles the messages the worker posts to ihand. Message 0x401 carries a progress value
        /// in WParam, while 0x52F and 0x530 carry a pointer to an ANSI string in LParam for the tip
        /// label and the size label. Every message is still passed to base.WndProc afterwards.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case 0x401:
                    {
                        int i = (int)m.WParam;

                        // Values above 100 are clamped, so 100 and 120 both fill the bar and close
                        // the form. A negative value leaves the bar unchanged.
                        if (i >= 100)
                        {
                            i = 100;
                        }

                        if (i >= 0)
                        {
                            prsNet.Value = i;
                        }

                        if (i >= 100)
                        {
                            // _bClose is set before Close because FormClosing, which runs inside
                            // Close, checks it to abort a still-running worker without asking the
                            // user.
                            _bClose = true;

                            this.Close();
                        }
                    }
                    break;
                case 0x52F:
                    {
                        // The worker built the pointer with Marshal.StringToHGlobalAnsi, so it is
                        // read back as an ANSI string.
                        this.lblTip.Text = Marshal.PtrToStringAnsi(m.LParam);
                    }
                    break;
                case 0x530:
                    {
                        this.lblSize.Text = Marshal.PtrToStringAnsi(m.LParam);
                    }
                    break;
            }

            base.WndProc(ref m);
        }


        private FtpSend() 
        {
            InitializeComponent();

            // The window title, the button text and the free-space message come from DataCenter's
            // text table, looked up by key.
            Text = DataCenter.GetValueByKey("uploading", 3);
            btnCancel.Text = DataCenter.GetValueByKey("cancel", 3);

			_sSpaceLeng = DataCenter.GetValueByKey("nospacefree", 3);

			picWati.Image = elvelia.FunctionClass.ImgClass.GetImg(DataCenter.sRunDll + @"images\other\wait.gif");

            // The thread is only created here. Starting it waits for Shown, so the window is
            // visible before the first progress message arrives.
            thread = new Thread(new ThreadStart(DoTransport));

			// Reading Handle forces the window handle to be created now, so posted messages have a
			// target even before the form is shown.
			ihand = this.Handle;
        }

        public FtpSend(XmlElement xehost, string sdir, string skey)
            : this()
        {
            xeHost = xehost;
            sDirSend = sdir;
            sKey = skey;

			// The screen index is read once at construction and is then used in all local and
			// uploaded description file names.
			_ScreenIndex = DataCenter.uiEditPlay.GetIndexByDir();
        }

        private void FtpSend_Shown(object sender, EventArgs e)
        {
            // Shown fires once for the first display, so Start is not called a second time on the
            // same thread.
            if (thread != null)
            {
                thread.Start();
            }
        }

        private void FtpSend_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (thread == null)
            {
                return;
            }

            // While the worker runs, every close request is cancelled here, and the form really
            // closes only on a later request after the thread has stopped. Example trace: a Cancel
            // click is confirmed, bCancel is set and 100 is posted; WndProc then sets _bClose and
            // calls Close; this branch aborts the thread and posts 100 again, and that next Close
            // finds the thread stopped.
            if (thread.ThreadState == ThreadState.Running)
            {
                e.Cancel = true;

                if (bCancel || _bClose)
                {
                    thread.Abort();
                    // Join waits at most 30 ms. If the thread is still Running when the next
                    // posted 100 arrives, this same branch runs again.
                    thread.Join(30);

                    elvelia.FunctionClass.SysApi.PostMessage(ihand, 0x401, 100, 1000);

                    return;
                }

                // Any answer other than OK keeps the form open and the send going.
                DialogResult dr = DataCenter.ShowDig(null, DataCenter.GetValueByKey("escprepareconfirm", 3), 4, 4, this);

                if (dr != DialogResult.OK)
                {
                    return;
                }

                bCancel = true;

                elvelia.FunctionClass.SysApi.PostMessage(ihand, 0x401, 100, 1000);
            }
        }

        private void FtpSend_FormClosed(object sender, FormClosedEventArgs e)
        {
            // bFinish is tested first, so a send that completed reports OK even if a cancel came
            // in late.
            if (bFinish)
            {
                DialogResult = DialogResult.OK;
            }
            else if (bCancel)
            {
                DialogResult = DialogResult.Cancel;
            }
            else
            {
                DialogResult = DialogResult.Abort;
            }
        }

        #region Method
        /// <summary>
        /// This is the worker entry point. Both paths through the method post 100, which closes the
        /// window whatever the result. A missing host element or an empty local folder skips the
        /// transfer entirely.
        /// </summary>
        private void DoTransport()
        {
            if (xeHost == null || sDirSend == null || sDirSend.Length < 1)
            {
                elvelia.FunctionClass.SysApi.PostMessage(ihand, 0x401, 100, 1000);

                return;
            }

            bFinish = Transport();

            if (bFinish)
            {
                // The stamp holds year, month, day, hour, minute and second separated by spaces
                // with no zero padding, so nine o'clock is written as 9, not 09.
                xeHost.SetAttribute("_update", string.Format("{0} {1} {2} {3} {4} {5}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second));
            }

            elvelia.FunctionClass.SysApi.PostMessage(ihand, 0x401, 100, 1000);
        }

        /// <summary>
        /// Runs the whole send in stages and returns true only when it reaches the final
        /// description uploads. The stages are: login data (progress 5), remote folders (10),
        /// remote listing (20), the local list (30), the file uploads, and then the .xmml and .list
        /// replacement. Any false return leaves bFinish false.
        /// </summary>
        private bool Transport()
        {
            IntPtr pszTip = IntPtr.Zero;

            XmlDocument xmlReader = null;

            List<string> fildcal = null;
            List<string> fildnet = null;

            bool bnewdir = false;

            string sip = null;
            string sfirur = null;
            string spath = null;
            string suser = null;
            string spass = null;

            string sfile = null;

            pszTip = Marshal.StringToHGlobalAnsi(".. Check the login info .. ");
            elvelia.FunctionClass.SysApi.PostMessage(ihand, 0x52F, (uint)0, pszTip);

            #region NetBase
            sip = xeHost.GetAttribute("ip");

            // GetAttribute returns an empty string for a missing attribute, so the Length test
            // catches an absent ip.
            if (sip.Length < 1)
            {
                return false;
            }

            sfirur = "ftp://" + sip;

            sip = xeHost.GetAttribute("port");

            if (sip.Length > 0)
            {
                sfirur = sfirur + ":" + sip;
            }

            sfirur = sfirur + "/";

            spath = xeHost.GetAttribute("path");

            suser = xeHost.GetAttribute("user");

            // An empty user name falls back to anonymous login with a fixed mail-style password.
            if (suser.Length < 1)
            {
                suser = "anonymous";
                spass = "anonymous@mail.com";
            }
            else
            {
                spass = xeHost.GetAttribute("pass");
            }

            netCred = new NetworkCredential(suser, spass);

            elvelia.FunctionClass.SysApi.PostMessage(ihand, 0x401, 5, 0);
            #endregion

            #region//查看目录是否存在，不存在需要新建
            pszTip = Marshal.StringToHGlobalAnsi(".. Check folder on ftp ..");
            elvelia.FunctionClass.SysApi.PostMessage(ihand, 0x52F, (uint)0, pszTip);


            // Lists the server root into fildnet. If both NLST attempts fail, the list stays null
            // and the send ends.
            GetFileList(sfirur, ref fildnet, true);

            if (fildnet == null)
            {
                return false;
            }

            // sUrlDir must point at the root here, so CreateDir(spath) makes the target folder
            // directly under it.
            sUrlDir = sfirur;

            // The match is an exact string comparison against the names in the listing. A failed
            // MKD for the path ends the send.
            if (!fildnet.Contains(spath))
            {
                if (!CreateDir(spath))
                {
                    return false;
                }

                bnewdir = true;
            }

            sUrlDir = sUrlDir + spath + "/";

			if (bCancel || _bClose)
			{
				return false;
			}

            // A folder created just now is empty, so only an existing folder is listed again,
            // replacing fildnet with its contents.
            if (!bnewdir)
            {
                GetFileList(sUrlDir, ref fildnet, true);
            }

            if (fildnet == null)
            {
                return false;
            }
            #endregion

            #region Key
            string sfolder = sKey;

            // "dynamic" shares the remote "media" folder, while other keys use their own name.
            if (sfolder == "dynamic")
            {
                sfolder = "media";
            }

            // In a new folder, the key subfolder and fonts are always created, and a failure of
            // either ends the send.
            if (bnewdir || !fildnet.Contains(sfolder))
            {
                if (!CreateDir(sfolder))
                {
                    return false;
                }
            }

            if (bnewdir || !fildnet.Contains("fonts"))
            {
                if (!CreateDir("fonts"))
                {
                    return false;
                }
            }
            #endregion

            #region//判断目录下的几个子目录是否创建
            // These fixed subfolders are created whenever they are missing from fildnet. Unlike
            // the two above, a failed MKD here is ignored.
            if (!fildnet.Contains("fonts"))
            {
                CreateDir("fonts");
            }

            if (!fildnet.Contains("media"))
            {
                CreateDir("media");
            }

            if (!fildnet.Contains("atonce"))
            {
                CreateDir("atonce");
            }
            if (!fildnet.Contains("dynamic"))
            {
                CreateDir("dynamic");
            }
            #endregion

            elvelia.FunctionClass.SysApi.PostMessage(ihand, 0x401, 10, 0);

            #region
            //检查操作是否取消，

            pszTip = Marshal.StringToHGlobalAnsi(".. Check file on ftp ..");
            elvelia.FunctionClass.SysApi.PostMessage(ihand, 0x52F, (uint)0, pszTip);

            // This cancel check, like the others between stages, stops the worker before its next
            // network step and returns false.
            if (bCancel || _bClose)
            {
                return false;
            }

            List<string> fildsend = new List<string>();

            //不是新建目录
            if (!bnewdir)
            {
                #region
                // Downloads the remote key.xmml and key.list into the temp folder, so that
                // CombXmml can merge their content into the local files.
                sfile = null;

                if (fildnet.Contains(sfolder + ".xmml"))
                {
                    sfile = GetFile(sfolder + ".xmml");//下载远程的文件
                }

                if (sfile != null)
                {
                    fildsend.Add(sfile);
                }

                if (fildnet.Contains(sfolder + ".list"))
                {
                    sfile = GetFile(sfolder + ".list");
                }

                if (sfile != null)
                {
                    fildsend.Add(sfile);
                }

                // The merge runs only when at least one remote description file was downloaded.
                if (fildsend.Count > 0)
                {
                    CombXmml(fildsend);
                }
                #endregion
            }

			if (bCancel || _bClose)
			{
				return false;
			}

            // The first call clears fildsend and fills it with the names in the remote key folder.
            // The second call appends another listing of the same URL without clearing. The upload
            // loop below compares local names against this list.
            GetFileList(sUrlDir + sfolder, ref fildsend, true);
            GetFileList(sUrlDir + sfolder, ref fildsend, false);

            elvelia.FunctionClass.SysApi.PostMessage(ihand, 0x401, 20, 0);

            pszTip = Marshal.StringToHGlobalAnsi(".. combined file ..");
            elvelia.FunctionClass.SysApi.PostMessage(ihand, 0x52F, (uint)0, pszTip);

            if (xmlReader == null)
            {
                xmlReader = new XmlDocument();
            }
            // The local list is key plus screen index plus .list in sDirSend, for example
            // media2.list for key "dynamic" and index 2. Without this file nothing is sent.
            sfile = sDirSend + sfolder + _ScreenIndex + ".list";
            if (!File.Exists(sfile))
            {

                return false;
            }

            if (bCancel || _bClose)
            {
                return false;
            }
            #endregion

            #region
            XmlNodeList xres = null;
            try
            {
                xmlReader.Load(sfile);//加载list文件
                xres = xmlReader.GetElementsByTagName("file");

                if (xres == null || xres.Count < 1)
                {
                    return false;
                }

                fildcal = new List<string>();

                foreach (XmlElement xe in xres)
                {
                    sfile = xe.GetAttribute("source");

                    sip = sfile;

                    if (!Path.IsPathRooted(sfile))
                    {
                        sip = sDirSend + sfile;
                    }

                    if (File.Exists(sip) && !fildcal.Contains(sfile))
                    {
                        fildcal.Add(sfile);
                    }
                }

                if (fildcal.Count < 1)
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
            #endregion

            elvelia.FunctionClass.SysApi.PostMessage(ihand, 0x401, 30, 0);

			if (bCancel || _bClose)
			{
				return false;
			}


            // A source is skipped when its bare file name already appears in the remote listing,
            // so the comparison is by name only. The remote name passed to UploadFile is the same
            // string as the local source, and its result is not checked, so one failed file does
            // not stop the others.
            foreach (string sf in fildcal)
            {
                if (bCancel || _bClose)
                {
                    return false;
                }

                pszTip = Marshal.StringToHGlobalAnsi(".. send file :" + sf);
                elvelia.FunctionClass.SysApi.PostMessage(ihand, 0x52F, (uint)0, pszTip);

                if (bCancel)
                {
                    return false;
                }

                sfile = sf;
                sfile = Path.GetFileName(sfile);

                if (!fildsend.Contains(sfile))
                {
                    UploadFile(sf, sf);
                }
            }

            // The host's own description files go only when the new ones follow, so a failed
            // or cancelled send leaves them on the host.
            if (!bnewdir && fildnet.Contains(sfolder + ".xmml"))
            {
                DeleteFile(sfolder + ".xmml");
            }

            if (!bnewdir && fildnet.Contains(sfolder + ".list"))
            {
                DeleteFile(sfolder + ".list");
            }

			// The description files go last. They are uploaded from the indexed local names to the
			// plain key names, for example media2.xmml to media.xmml. The tip shows sKey, which
			// differs from the uploaded name when the key is "dynamic".
			pszTip = Marshal.StringToHGlobalAnsi(".. send file :" + sKey + ".xmml");
			elvelia.FunctionClass.SysApi.PostMessage(ihand,0x52F,(uint)0,pszTip);
            UploadFile(sfolder + _ScreenIndex + ".xmml", sfolder + ".xmml");
			pszTip = Marshal.StringToHGlobalAnsi(".. send file :" + sKey + ".list");
			elvelia.FunctionClass.SysApi.PostMessage(ihand,0x52F,(uint)0,pszTip);

            UploadFile(sfolder + _ScreenIndex + ".list", sfolder + ".list");

			// Reaching this line counts as a finished send, whatever the individual UploadFile
			// calls returned.
			return true;
        }
        /// <summary>
        /// Merges the downloaded remote description files in lst into the local key.xmml. The first
        /// loop keeps the last xmedia and xplay found under an &lt;xmml&gt; root of the remote
        /// files, and the second keeps xmedia, xplay and xsync from the local key.list and
        /// key.xmml. Because every file is loaded into the same XmlDocument xr, elements kept from
        /// earlier loads still belong to it and can be appended to new elements without importing.
        /// </summary>
        private void CombXmml(List<string> lst)
        {
            if (lst == null || lst.Count < 1)
            {
                return;
            }

            XmlDocument xr = new XmlDocument();

            XmlElement xer = null;
            XmlElement xedia = null;
            XmlElement xeplay = null;

            XmlElement xe_dia = null;
            XmlElement xe_play = null;
            XmlElement xesyn = null;

            foreach (string s in lst)
            {
                if (bCancel || _bClose)
                {
                    return;
                }

                if (File.Exists(s))
                {
                    try
                    {
                        xr.Load(s);

                        foreach (XmlNode xn in xr.ChildNodes)
                        {
                            if (xn.Name != "xmml")
                            {
                                continue;
                            }

                            xer = (XmlElement)xn;

                            foreach (XmlElement xe in xn.ChildNodes)
                            {
                                switch (xe.Name)
                                {
                                    case "xsync":

                                        break;

                                    case "xmedia":
                                        xedia = xe;
                                        break;

                                    case "xplay":
                                        xeplay = xe;
                                        break;
                                }
                            }
                        }
                    }

                    catch
                    {
                        continue;
                    }
                }
                else
                {
                    continue;
                }
            }

            // The local files are read list first and then xmml. Where both hold the same section,
            // the xmml version wins because it is seen last.
            string[] scomb = new string[2] { sDirSend + sKey + ".list", sDirSend + sKey + ".xmml" };

            foreach (string ss in scomb)
            {
                if (bCancel || _bClose)
                {
                    return;
                }

                if (File.Exists(ss))
                {
                    try
                    {
                        xr.Load(ss);

                        foreach (XmlNode xn in xr.ChildNodes)
                        {
                            if (xn.Name != "xmml")
                            {
                                continue;
                            }

                            xer = (XmlElement)xn;

                            foreach (XmlElement xe in xn.ChildNodes)
                            {
                                switch (xe.Name)
                                {
                                    case "xmedia":
                                        xe_dia = xe;
                                        break;

                                    case "xplay":
                                        xe_play = xe;
                                        break;

                                    case "xsync":
                                        xesyn = xe;

                                        break;
                                }
                            }
                        }
                    }

                    catch
                    {
                        continue;
                    }
                }
            }

            bool bsave = false;
            XmlElement xe_dia_new = null;
            XmlElement xe_play_new = null;
            XmlElement xesyn_new = null;

            xe_dia_new = xr.CreateElement("xmedia");

            if (xe_dia != null)
            {
                // AppendChild moves a node out of its old parent, so taking FirstChild until the
                // parent is empty transfers every child in order.
                while (xe_dia.HasChildNodes)
                {
                    xe_dia_new.AppendChild(xe_dia.FirstChild);
                }
            }

            // Remote media entries are used only when the local files supplied none. Using them
            // marks the result for saving.
            if (xedia != null && !xe_dia_new.HasChildNodes)
            {
                while (xedia.HasChildNodes)
                {
                    xe_dia_new.AppendChild(xedia.FirstChild);
                }

                bsave = true;
            }

            xe_play_new = xr.CreateElement("xplay");

            // Remote play entries come first, followed by the local ones. Any remote play content
            // marks the result for saving.
            if (xeplay != null)
            {
                while (xeplay.HasChildNodes)
                {
                    xe_play_new.AppendChild(xeplay.FirstChild);
                }

                bsave = true;
            }

            if (xe_play != null)
            {
                while (xe_play.HasChildNodes)
                {
                    xe_play_new.AppendChild(xe_play.FirstChild);
                }
            }

            if (bCancel || _bClose)
            {
                return;
            }

            // xer is the <xmml> root of the last loaded local file. RemoveAll also drops its
            // attributes, so publish is set again, and then play and media are added in that
            // order, with empty sections left out.
            xer.RemoveAll();
            xer.SetAttribute("publish", "1.0");
            if (xe_play_new != null && xe_play_new.HasChildNodes)
            {
                xer.AppendChild(xe_play_new);
            }

            if (xe_dia_new != null && xe_dia_new.HasChildNodes)
            {
                xer.AppendChild(xe_dia_new);
            }

            // key.xmml is rewritten only when remote content was merged in. Otherwise the local
            // file stays as it was.
            if (bsave)
            {
                xr.Save(sDirSend + sKey + ".xmml");
            }

            xer.RemoveAll();
            xer.SetAttribute("publish", "1.0");

            xesyn_new = xr.CreateElement("xsync");
            // The "N" format gives the GUID as 32 hex digits without hyphens.
            xesyn_new.SetAttribute("id", Guid.NewGuid().ToString("N"));
            if (xesyn != null)
            {
                foreach (XmlElement xe in xesyn.ChildNodes)
                {
                    xesyn_new.AppendChild(xe);
                }
            }
            if (xesyn_new.HasChildNodes)
            {
                xer.AppendChild(xesyn_new);
            }
        }

        #region Ftp action
        /// <summary>
        /// Builds a one-shot FTP request for the command smode on surl and returns its response,
        /// which the caller must close. It returns null for an empty or malformed URL, a non-FTP
        /// scheme, a WebException or an InvalidOperationException. Malformed URLs, unsupported
        /// schemes and security errors are also shown in a message box.
        /// </summary>
        private FtpWebResponse GetResponseByMode(string smode, string surl)
        {
            WebRequest wr = null;
            FtpWebRequest fr = null;
            WebResponse wp = null;
            FtpWebResponse rs = null;

            Uri ur = null;

            try
            {
                if (surl == null || surl.Length < 1)
                {
                    return null;
                }

                ur = new Uri(surl);
            }
            catch (UriFormatException exc)
            {
                MessageBox.Show(exc.Message);

                return null;
            }

            try
            {
                wr = WebRequest.Create(ur);

                if (wr == null)
                {
                    return null;
                }

                fr = wr as FtpWebRequest;

                if (fr == null)
                {
                    return null;
                }
            }
            catch (NotSupportedException exc)
            {
                MessageBox.Show(exc.Message);

                return null;
            }

            catch (System.Security.SecurityException exc)
            {
                MessageBox.Show(exc.Message);

                return null;
            }

            fr.Credentials = netCred;
            // The timeout is 30 s. Keep-alive is off, so each command opens and closes its own
            // connection. Transfers are binary, and with no proxy the request goes straight to the
            // host.
            fr.Timeout = 30000;
            fr.KeepAlive = false;
            fr.UseBinary = true;
            if(canUsePassive)
                fr.UsePassive = false;

            fr.Proxy = null;

            fr.Method = smode;
            fr.ContentLength = 2048;

            try
            {
                wp = fr.GetResponse();

                if (wp == null)
                {
                    return null;
                }

                rs = wp as FtpWebResponse;

                if (rs == null)
                {
                    return null;
                }
            }
            catch (WebException)
            {
                // A failed command also stops active mode from being forced on later requests.
                canUsePassive = false;
                return null;
            }
            catch (InvalidOperationException)
            {
                return null;
            }
            return rs;
        }

        //bnew是否新建filelist；sdri-源文件目录；
        private void GetFileList(string sdir, ref List<string> lstfi, bool bnew)
        {
            // Tries NLST twice. The second try runs under whatever passive setting the first
            // failure left. If both fail, lstfi is left exactly as it was passed in.
            FtpWebResponse fr = GetResponseByMode("NLST", sdir);

            if (fr == null)
            {
                fr = GetResponseByMode("NLST", sdir);
            }

            if (fr == null)
            {
                return;
            }

            StreamReader srd = null;
            Stream stm = null;

            try
            {
                stm = fr.GetResponseStream();
            }
            catch (InvalidOperationException exc)
            {
                MessageBox.Show(exc.Message);

                return;
            }

            try
            {
                if (stm == null)
                {
                    return;
                }

                srd = new StreamReader(stm);
            }
            catch (ArgumentException exc)
            {
                MessageBox.Show(exc.Message);

                return;
            }

            if (lstfi == null)//这是传入的值，在后面的读取中会一直保留
            {
                lstfi = new List<string>();
            }

            // With bnew set, the list is cleared so it mirrors this listing. Without it, entries
            // are appended, duplicates included.
            if (bnew)
            {
                lstfi.Clear();
            }

            string s = srd.ReadLine();

            while (!(s == null))
            {
                // Keeps the text after the last space of each line. For example, "-rw-r--r-- 1 u g
                // 10 x a.txt" gives "a.txt", and a plain name with no space is kept whole, since
                // -1 + 1 = 0. A name that contains spaces keeps only its last word.
                int i = s.LastIndexOf(' ') + 1;

                string str = s.Substring(i);

                if (str.Trim().Length > 0)
                {
                    lstfi.Add(str);
                }

                s = srd.ReadLine();
            }

            srd.Close();
            fr.Close();

            fr = null;
        }

        /// <summary>
        /// Sends DELE for a name relative to sUrlDir. It returns true only when the request
        /// completed without an error.
        /// </summary>
        private bool DeleteFile(string sfile)
        {
            if (sfile == null || sfile.Length < 1)
            {
                return false;
            }

            sfile = sfile.Trim();

            if (sfile.Length < 1)
            {
                return false;
            }

            FtpWebResponse fr = GetResponseByMode("DELE", sUrlDir + sfile);

            if (fr == null)
            {
                return false;
            }

            fr.Close();

            fr = null;

            return true;
        }

        /// <summary>
        /// Deletes each name in turn and ignores individual failures. It returns false only for a
        /// null or empty argument list.
        /// </summary>
        private bool DeleteFiles(params string[] sfile)
        {
            if (sfile == null || sfile.Length < 1)
            {
                return false;
            }

            foreach (string s in sfile)
            {
                DeleteFile(s);
            }

            return true;
        }

        /// <summary>
        /// Downloads a name relative to sUrlDir into the system temp folder under the same name and
        /// returns that local path. It returns null when the request or its stream fails. A cancel
        /// during the read stops the copy early and still returns the path of the partial file.
        /// </summary>
        private string GetFile(string sfile)
        {
            if (sfile == null || sfile.Length < 1)
            {
                return null;
            }

            FtpWebResponse fr;
            Stream stm = null;
            string sret = null;

            sfile = sfile.Trim();

            if (sfile.Length < 1)
            {
                return null;
            }

            fr = GetResponseByMode("RETR", sUrlDir + sfile);

            if (fr == null)
            {
                return null;
            }

            try
            {
                stm = fr.GetResponseStream();
            }
            catch (InvalidOperationException)
            {
                fr.Close();
                fr = null;
                stm = null;

                return null;
            }

            // GetTempPath ends with a separator, so plain concatenation forms a valid path.
            sret = System.IO.Path.GetTempPath() + sfile;//临时文件
            Byte[] buff = new Byte[1024];//缓存
            int readCount = 0;

            using (FileStream fs = File.Create(sret))
            {
                while (true)
                {
                    readCount = stm.Read(buff, 0, buff.Length);

                    if (readCount == 0 || bCancel)
                    {
                        break;
                    }

                    fs.Write(buff, 0, readCount);
                }

            }

            stm.Close();
            fr.Close();

            fr = null;

            return sret;
        }

        /// <summary>
        /// Downloads each name in turn. A failed download adds null, so the result stays aligned
        /// position by position with the arguments.
        /// </summary>
        private List<string> GetFiles(params string[] sfiles)
        {
            if (sfiles == null || sfiles.Length < 1)
            {
                return null;
            }

            List<string> lstret = new List<string>();
            string s = null;

            foreach (string ss in sfiles)
            {
                s = GetFile(ss);

                lstret.Add(s);
            }

            return lstret;
        }

        /// <summary>
        /// Sends MKD relative to sUrlDir. It returns false for an empty name or any failed request,
        /// including a server error status.
        /// </summary>
        private bool CreateDir(string sdir)
        {
            if (sdir == null || sdir.Length < 1)
            {
                return false;
            }

            FtpWebResponse fr = GetResponseByMode("MKD", sUrlDir + sdir);
            if (fr == null)
            {
                return false;
            }

            fr.Close();

            fr = null;

            return true;
        }

        /// <summary>
        /// Creates each folder and ignores every result, so it returns true in all cases.
        /// </summary>
        private bool CreateDirs(params string[] sfiles)
        {
            foreach (string s in sfiles)
            {    
                CreateDir(s);
            }

            return true;
        }

        /// <summary>
        /// For SIZE, the response's ContentLength carries the remote file size. It returns -1 for
        /// an empty name or a failed request.
        /// </summary>
        private long GetFileSize(string sfile)
        {
            if (sfile == null || sfile.Length < 1)
            {
                return -1;
            }

            FtpWebResponse fr = GetResponseByMode("SIZE", sUrlDir + sfile);

            if (fr == null)
            {
                return -1;
            }

            long lsize = fr.ContentLength;

            fr.Close();

            fr = null;

            return lsize;
        }

        /// <summary>
        /// For MDTM, LastModified carries the remote time. DateTime.MaxValue marks a failed
        /// request.
        /// </summary>
        private DateTime GetTime(string sfile)
        {
            DateTime dtime = DateTime.MaxValue;

            FtpWebResponse fr = GetResponseByMode("MDTM", sUrlDir + sfile);

            if (fr == null)
            {
                return dtime;
            }

            dtime = fr.LastModified;

            fr.Close();

            fr = null;

            return dtime;
        }

        /// <summary>
        /// Uses the same setup as GetResponseByMode but returns the request before it is sent, so
        /// the caller can write an upload body. The timeout here is 60 s and SSL is off.
        /// </summary>
        private FtpWebRequest GetRequest(string smode, string surl)
        {
            WebRequest wr = null;
            FtpWebRequest fr = null;

            Uri ur = null;

            try
            {
                if (surl == null || surl.Length < 1)
                {
                    return null;
                }

                ur = new Uri(surl);
            }
            catch (UriFormatException exc)
            {
                MessageBox.Show(exc.Message);

                return null;
            }

            try
            {
                wr = WebRequest.Create(ur);

                if (wr == null)
                {
                    return null;
                }

                fr = wr as FtpWebRequest;

                if (fr == null)
                {
                    return null;
                }
            }
            catch (NotSupportedException exc)
            {
                MessageBox.Show(exc.Message);
                return null;
            }

            catch (System.Security.SecurityException exc)
            {
                MessageBox.Show(exc.Message);
                return null;
            }

            fr.Credentials = netCred;
            fr.Timeout = 60000;
            fr.KeepAlive = false;
            fr.UseBinary = true;
            if (canUsePassive)
                fr.UsePassive = false;

            fr.EnableSsl = false;

            fr.Proxy = null;

            fr.Method = smode;
            fr.ContentLength = 8192;

            return fr;
        }

        /// <summary>
        /// Uploads a local file to sname under sUrlDir in 8 KB chunks. Names containing "dynamic"
        /// are read from the "media" version, for example dynamic2.list becomes media2.list in
        /// sDirSend, or in the same directory for a rooted path. Other relative names are joined to
        /// sDirSend. A missing or empty local file returns false.
        /// </summary>
        private bool UploadFile(string sfile, string sname)//sfile源文件;sname目的文件
        {
            if (sfile == null || sfile.Length < 1)
            {
                return false;
            }

            long lpos = 0;
            byte[] bytes = new byte[8192]; 

            string sm = "STOR";

            FtpWebRequest fr = null;
            FtpWebResponse rs = null;
            System.IO.Stream stm = null;

            string slocal = sfile;

            slocal = slocal.Trim();   //过滤指定字符

            if (slocal.Length < 1)   //检查是否文件名为空
            {
                return false;
            }
            string fileName = Path.GetFileName(slocal);
            if (fileName.Contains("dynamic"))
            {
                fileName = fileName.Replace("dynamic","media");
                if(!Path.IsPathRooted(slocal))
                {
                    slocal = sDirSend + fileName;
                }
                else
                {
                    string sf = Path.GetDirectoryName(slocal);
                    slocal = Path.Combine(sf, fileName);
                }
            }
            else if (!Path.IsPathRooted(slocal))
            {
                slocal = sDirSend + sfile;
            }
            if (!File.Exists(slocal))
            {
                return false;
            }

            using (FileStream fstr = new FileStream(slocal, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                if (fstr.Length < 1)
                {
                    return false;
                }

                string stip = null;

                // The size text is computed like this: 2048 bytes give "2048 b ≈2.000 KB", and
                // files over 1 MiB are shown in MB with three decimals.
                double sz = fstr.Length;

                if (fstr.Length > 1024 * 1024)
                {
                    stip = fstr.Length + " b ≈" + (sz / (1024 * 1024.003)).ToString("f3") + " MB";
                }
                else
                {
                    stip = fstr.Length + " b ≈" + (sz / (1024)).ToString("f3") + " KB";
                }

                IntPtr psz = Marshal.StringToHGlobalAnsi("send file size :" + stip);
                elvelia.FunctionClass.SysApi.PostMessage(ihand, 0x530, (uint)0, psz);

                // This retry loop tracks sent bytes in lpos. The first pass uses STOR. After a
                // failed pass that already wrote bytes, lpos becomes the remote SIZE and APPE
                // resumes after a seek. For example, 20000 of 50000 bytes on the server means
                // seeking to 20000 and appending. A remote size equal to the local length counts
                // as sent, and cancel or close exits with false.
                while (true)
                {
                    if (bCancel || _bClose)
                    {
                        return false;
                    }

                    if (lpos > 0)
                    {
                        lpos = GetFileSize(sname);
                    }

                    if (lpos == fstr.Length)
                    {
                        return true;
                    }

                    if (lpos > 0) 
                    {
                        sm = "APPE";
                    }
                    else
                    {
                        sm = "STOR";
                    }

                    fr = GetRequest(sm, sUrlDir + sname);

                    if (fr == null && !bCancel)
                    {
                        continue;
                    }

                    try
                    {
                        // Errors while opening the upload stream restart the loop with a new
                        // request.
                        stm = fr.GetRequestStream();
                    }
                    catch (WebException)
                    {
                        continue;
                    }
                    catch (ProtocolViolationException)
                    {
                        continue;
                    }
                    catch (InvalidOperationException)
                    {
                        continue;
                    }

                    try
                    {
                        if (lpos > 0)
                        {
                            fstr.Seek(lpos, SeekOrigin.Begin);
                        }

                        int readCount;

                        while (true)
                        {
                            if (bCancel || _bClose)
                            {
                                return false;
                            }

                            readCount = fstr.Read(bytes, 0, bytes.Length);
                            if (readCount == 0)
                            {
                                break;
                            }

                            if (bCancel)
                            {
                                stm.Close();

                                return false;
                            }

                            stm.Write(bytes, 0, readCount);

                            lpos = lpos + readCount;
                        }

                        stm.Close();

                        break;
                    }
                    catch (Exception)
                    {

                    }
                }

                // Fetching the response completes the transfer on the server. A WebException or
                // InvalidOperationException here is shown to the user and returns false.
                while (true)
                {
                    try
                    {
                        WebResponse resp = fr.GetResponse();
                        if (resp == null)
                        {
                            continue;
                        }

                        rs = resp as FtpWebResponse;
                        if (rs == null)
                        {
                            continue;
                        }

                        rs.Close();

                         break;
                    }
                    catch (WebException exc)
                    {
                        MessageBox.Show("close-WebException" + exc.Message);
                        return false;
                    }
                    catch (InvalidOperationException exc)
                    {
                        MessageBox.Show("close-InvalidOperationException" + exc.Message);
                        return false;
                    }
                }
            }

            return true;
        }
        #endregion
        #endregion

        /// <summary>
        /// Releases the designer components before the base form disposes itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a fixed 376 by 64 dialog: the progress bar sits on top with the tip label over
        /// it, and the wait image, size label and Cancel button sit below. The Cancel button's
        /// DialogResult makes a click request a close, which FormClosing intercepts. This method
        /// also wires the Shown, FormClosing and FormClosed handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.prsNet = new System.Windows.Forms.ProgressBar();
            this.lblTip = new System.Windows.Forms.Label();
            this.picWati = new System.Windows.Forms.PictureBox();
            this.lblSize = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picWati)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(299, 37);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // prsNet
            // 
            this.prsNet.Location = new System.Drawing.Point(5, 4);
            this.prsNet.Name = "prsNet";
            this.prsNet.Size = new System.Drawing.Size(368, 25);
            this.prsNet.Step = 1;
            this.prsNet.TabIndex = 1;
            // 
            // lblTip
            // 
            this.lblTip.AutoSize = true;
            this.lblTip.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lblTip.Location = new System.Drawing.Point(8, 7);
            this.lblTip.Name = "lblTip";
            this.lblTip.Size = new System.Drawing.Size(0, 13);
            this.lblTip.TabIndex = 3;
            // 
            // picWati
            // 
            this.picWati.Location = new System.Drawing.Point(5, 32);
            this.picWati.Name = "picWati";
            this.picWati.Size = new System.Drawing.Size(30, 30);
            this.picWati.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picWati.TabIndex = 4;
            this.picWati.TabStop = false;
            // 
            // lblSize
            // 
            this.lblSize.AutoSize = true;
            this.lblSize.Location = new System.Drawing.Point(41, 43);
            this.lblSize.Name = "lblSize";
            this.lblSize.Size = new System.Drawing.Size(0, 13);
            this.lblSize.TabIndex = 0;
            // 
            // FtpSend
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(168, 213, 235);
            this.ClientSize = new System.Drawing.Size(376, 64);
            this.Controls.Add(this.lblSize);
            this.Controls.Add(this.picWati);
            this.Controls.Add(this.lblTip);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.prsNet);
            this.Font = new System.Drawing.Font("Tahoma", 8F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FtpSend";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Send";
            this.Shown += new System.EventHandler(this.FtpSend_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FtpSend_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FtpSend_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.picWati)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
