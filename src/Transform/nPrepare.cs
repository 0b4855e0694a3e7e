/*
 * Copies and converts the media referenced by playlist XML into a prepare directory on a worker
 * thread, and shows progress in a small modal dialog. One constructor takes a single matter
 * element and the other a dictionary of playlist element lists. Shown starts the thread, which
 * runs DoPrepare and then PrepareMatter or PrepareDirMatt. These call per-kind converters for
 * video, flash, rich text and office files, which rewrite a matter's source children to name the
 * produced files and record them through CreateList. The worker posts WM_USER+1 to a handle
 * captured at construction, and WndProc applies it on the UI thread; FormClosing sets bCancel,
 * which the conversion loops poll.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using elvelia.FunctionClass;

namespace elvelia.Transform
{
    /// <summary>
    /// The UI thread and the worker thread share the public flags bCancel, bClose and bFinished.
    /// The UI sets bCancel, WndProc sets bClose, the worker polls both and sets bFinished, and
    /// FormClosed reads bFinished to choose the dialog result.
    /// </summary>
    public class nPrepare : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnCancel;
        /// <summary>
        /// Overall bar, driven by the lParam of WM_USER+1 messages; prsPage below is driven by the
        /// wParam.
        /// </summary>
        private System.Windows.Forms.ProgressBar pgbAll;
        private System.Windows.Forms.ProgressBar prsPage;
        private System.Windows.Forms.PictureBox picWati;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void Dispose(bool disposing)
        {
            // Designer pattern: the container is released only on explicit disposal, not when
            // called with disposing false.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// btnCancel carries DialogResult.Cancel, so a click on the modal dialog starts a close
        /// that goes through nPrepare_FormClosing, which can veto it while the worker runs. Shown,
        /// FormClosing and FormClosed are wired here and hold the whole lifecycle of the worker
        /// thread.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.pgbAll = new System.Windows.Forms.ProgressBar();
            this.prsPage = new System.Windows.Forms.ProgressBar();
            this.picWati = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picWati)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(314, 74);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // pgbAll
            // 
            this.pgbAll.Location = new System.Drawing.Point(5, 12);
            this.pgbAll.Name = "pgbAll";
            this.pgbAll.Size = new System.Drawing.Size(384, 23);
            this.pgbAll.Step = 1;
            this.pgbAll.TabIndex = 0;
            // 
            // prsPage
            // 
            this.prsPage.Location = new System.Drawing.Point(5, 42);
            this.prsPage.Name = "prsPage";
            this.prsPage.Size = new System.Drawing.Size(384, 23);
            this.prsPage.Step = 1;
            this.prsPage.TabIndex = 0;
            // 
            // picWati
            // 
            this.picWati.Location = new System.Drawing.Point(6, 69);
            this.picWati.Name = "picWati";
            this.picWati.Size = new System.Drawing.Size(30, 30);
            this.picWati.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picWati.TabIndex = 5;
            this.picWati.TabStop = false;
            // 
            // nPrepare
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(213)))), ((int)(((byte)(235)))));
            this.ClientSize = new System.Drawing.Size(395, 102);
            this.Controls.Add(this.picWati);
            this.Controls.Add(this.prsPage);
            this.Controls.Add(this.pgbAll);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Tahoma", 8F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "nPrepare";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Prepare";
            this.Shown += new System.EventHandler(this.nPrepare_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.nPrepare_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.nPrepare_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.picWati)).EndInit();
            this.ResumeLayout(false);

        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            int ispeed, aspeed;
            // The worker threads report progress by posting WM_USER+1 with the page percentage in
            // wParam and the overall percentage in lParam. This handler applies them on the UI
            // thread that owns the bars.
            switch (m.Msg)
            {
                case SysApi.WM_USER + 1:
                    ispeed = (int)m.WParam;
                    aspeed = (int)m.LParam;
                    // A page value of 100 or more is the close request. DoPrepare and FormClosing
                    // post (100, 1000), which sets bClose, fills both bars (1000 is clamped to
                    // 100) and calls Close. Converters cap their own reports at 95 so that their
                    // progress does not trigger this.
                    if (ispeed >= 100)
                    {
                        bClose = true;
                        ispeed = 100;
                    }
                    if (aspeed >= 100)
                    {
                        aspeed = 100;
                    }

                    // A negative value leaves its bar unchanged, so callers pass -1 as lParam to
                    // move only the page bar. Values from 0 to 100 fit the default ProgressBar
                    // range.
                    if (ispeed >= 0)
                    {
                        prsPage.Value = ispeed;
                    }
                    if (aspeed >= 0)
                    {
                        pgbAll.Value = aspeed;
                    }
                    // bClose stays set once raised, so any later WM_USER+1 message also calls
                    // Close.
                    if (bClose)
                    {
                        Close();
                    }
                    break;
            }

            base.WndProc(ref m);
        }
        #region private menber
        /// <summary>
        /// Captured in the constructor so the worker thread can post messages without reading
        /// Control.Handle, which Windows Forms expects to be read on the owning thread.
        /// </summary>
        private IntPtr ihand = IntPtr.Zero;
        /// <summary>
        /// Key is a playlist name such as "media_2"; the value holds the elements to prepare for
        /// that playlist. The constructor stores the caller's instance, and PrepareDirMatt clears
        /// it at the end, so the caller sees it emptied.
        /// </summary>
        private Dictionary<string, List<XmlElement>> dirXmml = null;
        //save publish id
        public Dictionary<string, string> _dirPublishID = null;

        /// <summary>
        /// Scratch document reused for every playlist and list file that PrepareDirMatt writes.
        /// xePublish is its root element; ClearNode empties that root before each output is
        /// attached, so each saved file holds only the element appended just before the save.
        /// </summary>
        private XmlDocument xDoc = null;
        private XmlElement xePublish = null;
        private XmlElement xeMedia = null;
        private XmlElement xePlay = null;
        private XmlElement xePlaySyn = null;
        private XmlElement xeLst = null;

        //create matter
        private XmlElement xeMatter = null;

        //if compair have same file exist; 
        public Dictionary<string, bool> dirExistConf = null;
        /// <summary>
        /// Gets the suffix of each playlist whose element path named an existing file, for example
        /// "2" for "media_2". The value is always true, so only the set of keys carries
        /// information.
        /// </summary>
        public Dictionary<string, bool> dirExistXmml = null;

        //prepare type
        public bool bPublish = false;

        //publish fstate
        public byte bType = 0;

        //prepare worker
        private System.Threading.Thread thread = null;

        /// <summary>
        /// Shared setup for both public constructors. The thread is created but not started;
        /// nPrepare_Shown starts it. STA is set because the worker creates a RichTextBox and shows
        /// the modal Flash form, which Windows Forms expects on a single-threaded apartment thread.
        /// </summary>
        private nPrepare()
        {
            InitializeComponent();
            _bAsyn = true;
            //Init my resource
            this.Text = DataCenter.GetValueByKey("preparing", 3);
            this.btnCancel.Text = DataCenter.GetValueByKey("cancel", 3);
            this.picWati.Image =
                    ImgClass.GetImg(DataCenter.sRunDll +
                            "images\\other\\wait.gif"
                            );
            // Reading Handle just below forces the window handle to exist now, before Shown, so
            // ihand is valid from the worker's first PostMessage.
            thread = new System.Threading.Thread(DoPrepare);
            thread.SetApartmentState(System.Threading.ApartmentState.STA);
            //set handle for send message
            ihand = this.Handle;
            //new list to hold file name
            lstFileMatter = new List<string>();
        }

        //prepare one matter
        public nPrepare(XmlElement xematter, string spre, string sabs)
            : this() {
            // Single-matter mode: bType stays 0 and xeLst is never created, so CreateList records
            // nothing and the RTF and office converters write absolute bitmap paths. sKey stays
            // null, and C# concatenates null as an empty string, so names built as sKey + "/" +
            // name start with "/".
            xeMatter = xematter;
            sDirPre = spre;
            sAbs = sabs;
        }
        #endregion

        #region prepare media
        public nPrepare(Dictionary<string, List<XmlElement>> dir, string spre, string sabs)
            : this() {
            // Playlist mode: bType 1 makes the RTF and office converters write paths relative to
            // sDirPre under the sKey folder and record them in the list file.
            dirXmml = dir;
            sDirPre = spre;
            sAbs = sabs;
            bType = 1;
        }
        #endregion

        #region Form Envent
        /// <summary>
        /// Shown fires only the first time the form is displayed, so the worker is started once per
        /// dialog.
        /// </summary>
        void nPrepare_Shown(object sender, EventArgs e)
        {
            if (thread == null)
            {
                return;
            }
            thread.Start();
        }

        /// <summary>
        /// Vetoes closing while the worker runs. The first pass asks the user to confirm. The
        /// second pass, reached after a confirmation or a close request from the worker, stops the
        /// thread and posts a close message, so Close is called again from WndProc.
        /// </summary>
        void nPrepare_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (thread == null)
            {
                return;
            }
            // The state is compared for equality, so only a thread in the plain Running state
            // vetoes; combined states such as WaitSleepJoin, and stopped or unstarted threads, let
            // the close go ahead.
            if (thread.ThreadState == System.Threading.ThreadState.Running)
            {
                e.Cancel = true;
                // Abort raises ThreadAbortException in the worker; Join waits at most 30 ms. The
                // posted (100, 1000) message re-enters Close, and thus this handler, until the
                // thread no longer reports Running.
                if (bCancel || bClose)
                {
                    thread.Abort();
                    thread.Join(30);
                    SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 100, 1000);
                    return;
                }
                //cancel
                DialogResult dr = DataCenter.ShowDig(null, DataCenter.GetValueByKey("escprepareconfirm", 3), 4, 4, this);
                if (dr != DialogResult.OK)
                {
                    return;
                }
                bCancel = true;
                // mediaStop is passed by reference into the Flash converter in PrepareFlash; it is
                // null unless set there, and calling it lets a running flash conversion stop.
                if (mediaStop != null)
                {
                    mediaStop();
                }
                SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 100, 1000);
            }
        }

        /// <summary>
        /// Maps the worker's outcome to the result seen by ShowDialog callers. Because the
        /// bFinished test runs last, the final value is OK when DoPrepare's preparation returned
        /// true and Abort otherwise.
        /// </summary>
        void nPrepare_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (bCancel)
            {
                this.DialogResult = DialogResult.Cancel;
            }
            if (bFinished)
            {
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                this.DialogResult = DialogResult.Abort;
            }
        }
        #endregion

        #region prepare thread

        /// <summary>
        /// Callback type of the mediaStop field, which FormClosing calls when the user confirms
        /// cancelling.
        /// </summary>
        public delegate void MediaStop();
        public MediaStop mediaStop = null;
        /// <summary>
        /// bClose is raised by WndProc on a close request, bCancel by a confirmed cancel; the
        /// worker polls both. bFinished receives DoPrepare's result.
        /// </summary>
        public bool bClose = false;
        public bool bCancel = false;
        public bool bFinished = false;
        //prep file name
        private string sPrepName = null;
        //prepare media file dir
        private string sDirPre = null;
        /// <summary>
        /// Kind of the playlist being processed ("media", "atonce" or "dynamic"). It names the
        /// subfolder under sDirPre that converted files go to, such as "media/" followed by a file
        /// hash, and ClearNode(0) resets it for each playlist.
        /// </summary>
        private string sKey = null;


        //copy to new position
        private string sAbs = null;

        /// <summary>
        /// Every path passed to CreateList while a list element exists, in call order and with
        /// duplicates.
        /// </summary>
        public List<string> lstFileMatter = null;

        //asynchronous mode
        private static bool _bAsyn = false;

        /// <summary>
        /// Runs on the worker thread. The close message is posted whether preparation succeeded or
        /// not, so the dialog closes by itself; FormClosed reads bFinished to choose OK or Abort.
        /// An abort from FormClosing ends this method before the post.
        /// </summary>
        public void DoPrepare()
        {
            if (xeMatter != null)
            {
                bFinished = PrepareMatter(xeMatter);
            }
            else
            {
                bFinished = PrepareDirMatt();
            }
            //must delay some time
            SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 100, 1000);
        }

        /// <summary>
        /// Each dictionary entry produces one output playlist. The key picks the kind and the
        /// suffix. For example, "media_2" gives sKey "media" and sSuffix "2", and "dynamic" gives
        /// an empty suffix. Returns false when there is nothing to process, the base XMML
        /// cannot be created, or a playlist file fails to load, parse or save.
        /// </summary>
        private bool PrepareDirMatt()
        {
            // Nothing to do: bFinished becomes false and the dialog closes with Abort.
            if (dirXmml == null || dirXmml.Count < 1)
            {
                return false;
            }

            //property need check
            string sDirSpec = null;
            string sFile = null;
            string sFirst = null;
            string sSource = null;
            string sSuffix = null;

            XmlElement xematter = null;

            // The scratch document and its root are created once per instance and reused by every
            // playlist in the loop.
            if (xDoc == null)
            {
                xDoc = XmlOperate.CreateXmml(out xePublish, 0);
            }

            if (xDoc == null || xePublish == null)
            {
                return false;
            }

            int iindex = 1;
            bool bFailed = false;

            // One pass per playlist key. Each pass assembles a list element, converts the matters
            // of every element, writes the playlist files and then the list file.
            foreach (KeyValuePair<String, List<XmlElement>> item in dirXmml)
            {
                sSource = null;

                // ClearNode(0) drops the play and list elements of the previous key and resets
                // sKey, so no state leaks from one playlist to the next.
                ClearNode(0);
                sFirst = null;
                // Cancellation is checked only here and inside the scene loop, so the current
                // element's conversion finishes before the loop stops.
                if (bCancel || bClose)
                {
                    break;
                }
                string sName = item.Key;

                // The checks run in this order, so the first word found wins. For example
                // "dynamic_media" gives sKey "dynamic"; removing it leaves "_media" and the suffix
                // becomes "media". A key with none of the words, such as "play3", gives "media"
                // and the suffix "play3".
                if (sName.Contains("dynamic"))
                {
                    sKey = "dynamic";
                }
                else if (sName.Contains("atonce"))
                {
                    sKey = "atonce";
                }
                else if (sName.Contains("media"))
                {
                    sKey = "media";
                }
                else
                {
                    sKey = "media";
                }
                sName = sName.Replace(sKey, string.Empty);
                sSuffix = sName.Replace("_", string.Empty);

                // Page bar to 5; the overall value 1000 is clamped to 100 by WndProc.
                SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 5, 1000);
                foreach (XmlElement xe in item.Value)
                {
                    xematter = null;
                    sPrepName = null;

                    // Dynamic elements name their playlist file in the "access" attribute, all
                    // other kinds in "path".
                    switch (sKey)
                    {
                        case "dynamic":
                            sFile = xe.GetAttribute("access");
                            break;
                        default:
                            sFile = xe.GetAttribute("path");
                            break;
                    }
                    // An element without a file resolves relative paths against the application's
                    // abs directory, and sFirst becomes the name later written into _source of
                    // dynamic programs.
                    if (sFile.Length < 1)
                    {
                        sAbs = DataCenter.GetAbsDir();
                        sFirst = "media.xmml";
                    }
                    else
                    {
                        // Directory precedence: the element's own "abs" attribute, then the
                        // directory of its file. A file under the run directory falls back to the
                        // abs directory, as does a failed CheckSlash.
                        sAbs = xe.GetAttribute("abs");
                        if (sAbs.Length < 1)
                        {
                            sAbs = Path.GetDirectoryName(sFile);
                            if (!sAbs.Contains(DataCenter.GetRunDir()))
                            {
                                sAbs = StringOperate.CheckSlash(sAbs);
                                if (sAbs == null)
                                {
                                    sAbs = DataCenter.GetAbsDir();
                                }
                            }
                            else
                            {
                                sAbs = DataCenter.GetAbsDir();
                            }
                        }
                    }
                    //fixed path
                    if (sAbs[sAbs.Length - 1] != Path.DirectorySeparatorChar)
                    {
                        // The trailing separator lets later code join sAbs and a file name
                        // directly, as the frame case does; for example "D:\show" becomes
                        // "D:\show\".
                        sAbs += Path.DirectorySeparatorChar;
                    }
                    //fix list file
                    if (xeLst == null)
                    {
                        // The list element is created at the first element of each key, because
                        // ClearNode(0) reset it, and receives a random 32-hex-digit id.
                        xeLst = xDoc.CreateElement("xsync");
                        //save list temp
                        xeLst.SetAttribute("id", Guid.NewGuid().ToString("N"));
                        sDirSpec = sKey;
                        if (sDirSpec == "dynamic")
                        {
                            sDirSpec = "media";
                        }
                        // A dynamic playlist plays after media.xmml; the others play after their
                        // own kind's file. Only media lists get resetplay="1".
                        xeLst.SetAttribute("playafter", sDirSpec + ".xmml");//默认
                        if (sKey == "media")
                        {
                            xeLst.SetAttribute("resetplay", "1");
                        }
                    }

                    // The four output subfolders are requested for every element; sKey selects
                    // which one a converted file is written to.
                    StringOperate.CreateDir(sDirPre + "atonce\\", 0);
                    StringOperate.CreateDir(sDirPre + "dynamic\\", 0);
                    //full screen--more media
                    StringOperate.CreateDir(sDirPre + "media\\", 0);
                    StringOperate.CreateDir(sDirPre + "fonts\\", 0);

                    SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 10, 1000);

                    if (sKey == "dynamic")
                    {
                        if (xePlay == null)
                        {
                            xePlay = xDoc.CreateElement("xplay");
                        }

                        // The element is copied into xDoc, because an element cannot be appended
                        // to a different document; later attribute changes go to this copy, which
                        // is what the saved play list contains.
                        xematter = (XmlElement)xDoc.ImportNode(xe, true);
                        xePlay.AppendChild(xematter);

                        // Dynamic playlists get a unique output name: "d", 32 hex digits, then the
                        // key suffix.
                        sPrepName = "d" + Guid.NewGuid().ToString("N") + sSuffix;
                        string sSrc = xematter.GetAttribute("_source");
                        // When the element's _source file exists, its directory becomes the base
                        // for relative paths in this dynamic playlist.
                        if (File.Exists(sSrc))
                        {
                            sSrc = Path.GetDirectoryName(sSrc);
                            sAbs = StringOperate.CheckSlash(sSrc);
                        }
                    }
                    SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 15, 1000);

                    bool bHand = false;
                    // Only elements whose playlist file exists are converted; for the others only
                    // the dynamic import above takes effect.
                    if (File.Exists(sFile))
                    {
                        if (dirExistXmml == null)
                        {
                            dirExistXmml = new Dictionary<string, bool>();
                        }
                        if (!dirExistXmml.ContainsKey(sSuffix))
                        {
                            dirExistXmml.Add(sSuffix, true);
                        }

                        // Output names for suffix "2": media gives "media2", or plain "media" when
                        // bPublish is set, and atonce gives "atonce2". Dynamic keeps the generated
                        // name from above.
                        switch (sKey)
                        {
                            case "media":
                                if (bPublish)
                                {
                                    sPrepName = "media";
                                }
                                else
                                {
                                    sPrepName = "media" + sSuffix;
                                }
                                break;
                            case "dynamic":
                                // An element with this _name value has its file copied as a .cfg
                                // into the dynamic folder instead of being converted. File.Copy
                                // without overwrite throws when the target exists, and the catch
                                // below records that as a failure.
                                if (xematter.GetAttribute("_name") == "电源管理")
                                {
                                    //处理电源管理
                                    File.Copy(sFile, sDirPre + "\\dynamic\\" + sPrepName + ".cfg");
                                    //add action resrc 
                                    CreateList("dynamic/" + sPrepName + ".cfg");
                                    xematter.SetAttribute("access", "dynamic/" + sPrepName + ".cfg");
                                }
                                else
                                {
                                    // Points the dynamic entry at the playlist that is saved below
                                    // as sPrepName.xmml.
                                    xematter.SetAttribute("access", sPrepName + ".xmml");
                                }
                                break;
                            case "atonce":
                                sPrepName = "atonce" + sSuffix;
                                break;
                        }

                        //read the file
                        XmlDocument xDps = new XmlDocument();
                        try
                        {
                            //read the xml file
                            xDps.Load(sFile);

                            #region Get the source code.
                            // Reads the _id of the first xmedia child of the xmml root; it is
                            // later stored as _resID on the dynamic entry.
                            foreach (XmlNode xnSource in xDps.ChildNodes)
                            {
                                if (xnSource.Name != "xmml")
                                {
                                    continue;
                                }
                                //find scene
                                foreach (XmlElement xesource in xnSource.ChildNodes)
                                {
                                    if (xesource.Name != "xmedia")
                                    {
                                        continue;
                                    }
                                    sSource = xesource.GetAttribute("_id");
                                    break;
                                }
                                break;
                            }
                            #endregion


                            XmlNodeList xnl = xDps.GetElementsByTagName("scene");
                            // A file without scenes writes nothing; continue moves to the next
                            // element of this key.
                            if (xnl.Count < 1)
                            {
                                continue;
                            }
                            foreach (XmlElement xe1 in xnl)
                            {
                                // bHand latches for the rest of this file once any scene is
                                // marked; it decides whether marked matters are split into
                                // separate files below.
                                if (xe1.GetAttribute("_isHnad") == "1")
                                {
                                    bHand = true;
                                }
                                // Matters are the grandchildren of each scene and are converted in
                                // place inside xDps, so the saves below write the rewritten paths.
                                // Results are ignored here. A non-element child node fails the
                                // cast, and the catch below counts it as a failure.
                                foreach (XmlElement xe2 in xe1.ChildNodes)
                                {
                                    foreach (XmlElement xe3 in xe2.ChildNodes)
                                    {
                                        if (bCancel || bClose)
                                        {
                                            break;
                                        }
                                        //file convert
                                        PrepareMatter(xe3);
                                    }
                                }
                            }
                            // Only the dynamic branch sets xematter, so only dynamic entries get
                            // _resID.
                            if (xematter != null)
                            {
                                //_publish id modify it
                                xematter.SetAttribute("_resID", sSource);
                            }

                            //clear attribute
                            ClearNode(1);
                            if (xeMedia == null)
                            {
                                xeMedia = xDoc.CreateElement("xmedia");
                            }
                            xeMedia.RemoveAll();
                            //class file
                            XmlNodeList xbl = xDps.GetElementsByTagName("program");
                            XmlElement xeprogram = null;

                            XmlElement xeStrScreen = null;
                            if (bHand)
                            {
                                // Each matter marked _isHnad="1" becomes its own file holding one
                                // screen and one program. The matter is removed from the source
                                // program so the general file below leaves it out.
                                foreach (XmlElement xemat in xbl)
                                {
                                    xeStrScreen = xDoc.CreateElement("screen");
                                    xeStrScreen.SetAttribute("width", xemat.GetAttribute("_w"));
                                    xeStrScreen.SetAttribute("height", xemat.GetAttribute("_h"));

                                    int _matCount = xemat.ChildNodes.Count;
                                    int i = 0;
                                    // _matCount is taken before removals, so the inner check stops
                                    // once the list has shrunk. For example, with three children
                                    // and only the second marked: index 0 is skipped, index 1 is
                                    // saved and removed, the former third child moves to index 1
                                    // and is skipped, then index 2 meets the shrunk count and the
                                    // loop ends.
                                    while (i < _matCount)
                                    {
                                        if (i >= xemat.ChildNodes.Count)
                                        {
                                            break;
                                        }
                                        XmlNode xebak = xemat.ChildNodes[i];
                                        XmlElement xebak1 = (XmlElement)xDoc.ImportNode(xebak, true);

                                        if (xebak1.GetAttribute("_isHnad") != "1")
                                        {
                                            i++;
                                            continue;
                                        }

                                        XmlElement xeStrDoc = null;
                                        XmlElement xeStrEmedia = null;
                                        XmlDocument xediattr = XmlOperate.CreateXmml(out xeStrDoc, 0);

                                        xeStrEmedia = xediattr.CreateElement("xmedia");
                                        xeStrDoc.AppendChild(xeStrEmedia);
                                        xeStrEmedia.AppendChild(xediattr.ImportNode(xeStrScreen, true));
                                        xeprogram = xDoc.CreateElement("program");
                                        xeprogram.SetAttribute("options", "0x00000000");
                                        xeprogram.SetAttribute("length", "1");

                                        xeprogram.AppendChild(xebak1);

                                        xeStrEmedia.AppendChild(xediattr.ImportNode(xeprogram, true));

                                        // Numbered names run across all keys and files of this
                                        // call, for example iindex 12 gives "m0000012.xmml".
                                        string hand = string.Format("m{0:D7}", iindex);
                                        xediattr.Save(sDirPre + hand + ".xmml");

                                        CreateList(hand + ".xmml");//record file
                                        iindex++;

                                        // Removes the original node from xemat, not the imported
                                        // copy; the index is not advanced because the next child
                                        // has moved into this position.
                                        xemat.RemoveChild(xebak);
                                    }
                                }
                            }
                            //process general
                            XmlElement xeGeneral = null;
                            XmlElement xeFeel = null;
                            XmlDocument xdoc = XmlOperate.CreateXmml(out xeGeneral, 0);
                            xeFeel = xdoc.CreateElement("xmedia");
                            xeGeneral.AppendChild(xeFeel);
                            // xeStrScreen holds the size of the last program visited, and it is
                            // added only when the file had marked scenes.
                            if (xeStrScreen != null)
                            {
                                if (bHand)
                                {
                                    xeFeel.AppendChild(xdoc.ImportNode(xeStrScreen, true));
                                }
                                
                            }
                            foreach (XmlElement xebak in xbl)
                            {
                                // Programs left empty by the split above are not written to the
                                // general file.
                                if (!xebak.HasChildNodes)
                                {
                                    continue;
                                }
                                if (sKey == "dynamic")
                                {
                                    // sFirst is non-null only when an earlier element of this key
                                    // had no file name, in which case it is "media.xmml".
                                    xebak.SetAttribute("_source", sFirst);
                                }
                                xeFeel.AppendChild(xdoc.ImportNode(xebak, true));
                            }
                            //save file
                            xdoc.Save(sDirPre + sPrepName + ".xmml");

                            //add file resource
                            {
                                // media and atonce record the fixed name sKey.xmml in the list,
                                // while dynamic records its generated sPrepName.xmml.
                                switch (sKey)
                                {
                                    case "media":
                                        CreateList(sKey + ".xmml");
                                        break;
                                    case "atonce":
                                        CreateList(sKey + ".xmml");
                                        break;
                                    case "dynamic":
                                        CreateList(sPrepName + ".xmml");
                                        break;
                                }
                                SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 95, 1000);
                            }

                        }
                        catch { bFailed = true;/*node error;*/ }
                        //end one
                    }

                }
                if (xePlaySyn != null)
                {
                    ClearNode(-1);
                    xePublish.AppendChild(xePlaySyn);
                    xDoc.Save(DataCenter.GetRunDynamic() + "SynConf.xmml");
                }
                //check media
                sDirSpec = sKey + sSuffix;
                // For "dynamic_3", sDirSpec becomes "dynamic3", which is mapped to "media3", so
                // the play list is saved as media3.xmml.
                if (sDirSpec.Contains("dynamic"))
                {
                    sDirSpec = "media" + sSuffix;
                }
                // ClearNode(-1) touches only the root: it empties xePublish and restores its
                // publish attribute before xePlay is attached and saved.
                if (xePlay != null)
                {
                    ClearNode(-1);
                    xePublish.AppendChild(xePlay);
                    xDoc.Save(sDirPre + sDirSpec + ".xmml");
                    CreateList("media.xmml");
                }
                // With bPublish the list is named after the kind alone, for example media.list;
                // otherwise after kind and suffix, for example media3.list.
                if (xeLst != null)
                {
                    ClearNode(-1);
                    xePublish.AppendChild(xeLst);
                    if (bPublish)
                    {
                        xDoc.Save(sDirPre + sKey + ".list");
                    }
                    else
                    {
                        xDoc.Save(sDirPre + sDirSpec + ".list");
                    }
                }
                //nearly done
                SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 95, 1000);

            }//end while
            //release memery	
            dirXmml.Clear();
            // The result reflects only load, parse and save failures caught above; leaving the
            // loop because of bCancel or bClose does not change it.
            return !bFailed;
        }

        /// <summary>
        /// prepare one matter
        /// </summary>
        /// <param name="xematter"></param>
        /// <returns></returns>
        private bool PrepareMatter(XmlElement xematter)
        {
            // Null input counts as failure; DoPrepare then sets bFinished to false.
            if (xematter == null)
            {
                return false;
            }

            XmlElement xesource = null;
            // First source child of the matter; most kinds below read or rewrite its text.
            XmlElement xesrc = XmlOperate.GetXmlByName(xematter, "source", 0);
            XmlElement xeprop = null;
            XmlElement xedclock = null;
            FileInfo fi = null;
            FileInfo fileOn = null;

            bool bres = true;//return value
            string sType = xematter.GetAttribute("_designer");//check matter type

            string sOldFile = null;
            string sNewFile = null;
            string sDirFile = null;
            string sMd5Num = null;
            string sPubIds = null;

            //get font here
            foreach (XmlElement item in xematter.ChildNodes)
            {
                // Font copy runs before the kind switch, for every kind. Any missing piece, such
                // as no font element, no file attribute or no file on disk, ends the whole scan,
                // not only this format element.
                if (item.Name != "format")
                {
                    continue;
                }
                xeprop = XmlOperate.GetXmlByName(item, "font", 0);
                if (xeprop == null)
                {
                    break;
                }
                sOldFile = xeprop.GetAttribute("file");
                if (sOldFile == null || sOldFile.Length <= 0)
                {
                    break;
                }
                // A bare font name is looked up in the system fonts folder: removing the eight
                // characters "system32" from "C:\Windows\system32" gives "C:\Windows\", so
                // "arial.ttf" resolves to "C:\Windows\Fonts\arial.ttf".
                if (!Path.IsPathRooted(sOldFile))
                {
                    try
                    {
                        //from system dll
                        sOldFile = System.Environment.SystemDirectory.Remove(System.Environment.SystemDirectory.Length - 8) + "Fonts\\" + sOldFile;
                    }
                    catch
                    {
                    }
                }

                if (!File.Exists(sOldFile))
                {
                    break;
                }

                fi = new FileInfo(sOldFile);
                if (fi == null)
                {
                    break;
                }
                sDirFile = StringOperate.GetMd5Value(sOldFile, false);
                // The name is the file's MD5 value, its length as eight hex digits, then the
                // extension; a 70000-byte font gives "00011170" in the middle.
                string tpFont = "fonts/" + sDirFile + fi.Length.ToString("X8") + Path.GetExtension(sOldFile);
                sDirFile = tpFont;

                try
                {
                    // The lowercased name is the one used for the copy, the list entry and the
                    // rewritten attribute, so all three agree.
                    sDirFile = sDirFile.ToLower();
                    sNewFile = sDirPre + sDirFile;
                    //copy file
                    if (!File.Exists(sNewFile))
                    {
                        DataCenter.CopyFile(sNewFile, sOldFile);
                    }

                    //add resource
                    CreateList(sDirFile);
                    //change attribute
                    xeprop.SetAttribute("file", sDirFile);
                    // Page bar to 25; -1 leaves the overall bar as it is.
                    SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 25, -1);
                }
                catch (Exception e)
                {
                    // Errors are shown from the worker thread and the scan goes on to the next
                    // format element.
                    MessageBox.Show(e.Message);
                }
            }

            List<string> fils = new List<string>();
            string sCurrOption = "";
            string sLength = "";
            if (xesrc != null)
            {
                // Options and length of the original first source are kept for kinds that rebuild
                // their source children, such as table.
                sCurrOption = xesrc.GetAttribute("options");
                sLength = xesrc.GetAttribute("length");
            }

            // Kinds clone, single, avcap and web are returned unchanged. Kinds that end with break
            // fall through to return bres, which stays true unless a media or office conversion
            // reports failure.
            switch (sType)
            {
                case "clone":
                    return true;

                case "frame":
                    {
                        // The rim picture is copied only when RimMode is "2"; the loop remembers
                        // the last RimPicPath property as the element to rewrite.
                        bool bUse = false;
                        XmlElement xeRim = null;
                        foreach (XmlElement item in xematter.ChildNodes)
                        {
                            if (item.Name != "property")
                            {
                                continue;
                            }
                            switch (item.GetAttribute("name"))
                            {
                                case "RimMode":
                                    if (item.InnerText != "2")
                                    {
                                        continue;
                                    }
                                    bUse = true;
                                    continue;
                                case "RimPicPath":
                                    break;
                                default:
                                    continue;
                            }
                            sOldFile = item.InnerText;
                            if (!Path.IsPathRooted(sOldFile))
                            {
                                sOldFile = sAbs + sOldFile;
                            }
                            xeRim = item;
                        }
                        if (bUse && File.Exists(sOldFile))
                        {
                            sMd5Num = StringOperate.GetMd5Value(sOldFile, false);
                            // Files are content-addressed: the name is the MD5 value plus the
                            // original extension inside the sKey folder, so identical files from
                            // different places share one copy, and an existing copy is reused.
                            sDirFile = sKey + "/" + sMd5Num + Path.GetExtension(sOldFile);
                            if (!File.Exists(sDirPre + sDirFile)
                                && !DataCenter.CopyFile(sDirPre + sDirFile, sOldFile))
                            {
                                return false;
                            }
                            //modify
                            xeRim.InnerText = sDirFile;
                            //add resource
                            CreateList(sDirFile);
                        }
                    }
                    return true;

                case "static":
                    // The first source whose file exists is copied and rewritten, and the method
                    // returns; sources with missing files are skipped, and none found still ends
                    // with true.
                    foreach (XmlElement xe in xematter.ChildNodes)
                    {
                        if (xe.Name != "source")
                        {
                            continue;
                        }
                        sOldFile = xe.InnerText;
                        if (!Path.IsPathRooted(sOldFile))
                        {
                            sOldFile = StringOperate.GetAbsolutePath(sOldFile, sAbs);
                        }
                        if (!File.Exists(sOldFile))
                        {
                            continue;
                        }
                        sMd5Num = StringOperate.GetMd5Value(sOldFile, false);
                        if (sMd5Num == null || sMd5Num.Length < 0)
                        {
                            return false;
                        }
                        sDirFile = sKey + "/" + sMd5Num + Path.GetExtension(sOldFile);
                        if (!File.Exists(sDirPre + sDirFile)
                            && !DataCenter.CopyFile(sDirPre + sDirFile, sOldFile))
                        {
                            return false;
                        }
                        xe.InnerText = sDirFile;
                        //add resource
                        CreateList(sDirFile);
                        return true;
                    }
                    break;

                case "subtitle":
                    // The try guards against errors while reading the source. When a source
                    // element exists, the catch reads it again and writes the placeholder text
                    // "X..X" when the text is empty.
                    try
                    {
                        sOldFile = xesrc.InnerText;
                        if (!Path.IsPathRooted(sOldFile))
                        {
                            sOldFile = StringOperate.GetAbsolutePath(sOldFile, sAbs);
                        }
                        if (File.Exists(sOldFile))
                        {
                            sMd5Num = StringOperate.GetMd5Value(sOldFile, false);
                            if (sMd5Num == null || sMd5Num.Length < 0)
                            {
                                return false;
                            }
                            sDirFile = sKey + "/" + sMd5Num + Path.GetExtension(sOldFile);
                            if (!File.Exists(sDirPre + sDirFile)
                                && !DataCenter.CopyFile(sDirPre + sDirFile, sOldFile))
                            {
                                return false;
                            }
                            // The source now names the relative copy. A missing file raises
                            // nothing, so the text stays unchanged and the method returns true.
                            xesrc.InnerText = sDirFile;
                            CreateList(sDirFile);
                            return true;
                        }
                    }
                    catch (Exception)
                    {
                        if (xesrc == null)
                        {
                            return true;
                        }
                        sOldFile = xesrc.InnerText;
                        if (sOldFile.Length < 1)
                        {
                            xesrc.InnerText = "X..X";
                        }
                    }
                    return true;

                case "single":
                    return true;

                case "sensor":
                case "timer":
                    sOldFile = xesrc.InnerText;
                    if (sOldFile.Length < 1)
                    {
                        xesrc.InnerText = "X..X";
                    }
                    return true;

                case "avcap":
                    return true;
                case "clock":
                    XmlOperate.ClockComb(xematter);
                    return true;
                case "dclock":
                    // The format element is passed to XmlOperate.GetDclockTime before the source
                    // text gets the placeholder.
                    xedclock = XmlOperate.GetXmlByName(xematter, "format", 0);
                    if (xedclock != null)
                    {
                        XmlOperate.GetDclockTime(xedclock, 0);
                    }
                    sOldFile = xesrc.InnerText;
                    if (sOldFile.Length < 1)
                    {
                        xesrc.InnerText = "X..X";
                    }
                    return true;

                case "text":
                    // When the source file is missing but _source exists, _source is first copied
                    // to the source path, then the file is handled like static content.
                    sOldFile = xesrc.InnerText;
                    if (!Path.IsPathRooted(sOldFile))
                    {
                        sOldFile = StringOperate.GetAbsolutePath(sOldFile, sAbs);
                    }
                    if (!File.Exists(sOldFile))
                    {
                        sNewFile = xematter.GetAttribute("_source");
                        if (!Path.IsPathRooted(sNewFile))
                        {
                            sNewFile = StringOperate.GetAbsolutePath(sNewFile, sAbs);
                        }
                        if (File.Exists(sNewFile))
                        {
                            // DataCenter.CopyFile takes the destination first and the source
                            // second, as every call in this class shows.
                            DataCenter.CopyFile(sOldFile, sNewFile);
                        }
                    }
                    if (!File.Exists(sOldFile))
                    {
                        return false;
                    }
                    sMd5Num = StringOperate.GetMd5Value(sOldFile, false);
                    if (sMd5Num == null || sMd5Num.Length < 0)
                    {
                        return false;
                    }
                    sDirFile = sKey + "/" + sMd5Num + Path.GetExtension(sOldFile);
                    if (!File.Exists(sDirPre + sDirFile) && !DataCenter.CopyFile(sDirPre + sDirFile, sOldFile))
                    {
                        return false;
                    }
                    xesrc.InnerText = sDirFile;
                    CreateList(sDirFile);
                    return true;

                // Resolves the picture like text, except that a missing file is rebuilt from
                // _source through ImgClass.CopyImg instead of a plain copy.
                case "picture":
                    //picture check
                    sOldFile = xesrc.InnerText;
                    if (!Path.IsPathRooted(sOldFile))
                    {
                        sOldFile = StringOperate.GetAbsolutePath(sOldFile, sAbs);
                    }

                    if (!File.Exists(sOldFile))
                    {
                        sNewFile = xematter.GetAttribute("_source");
                        if (!Path.IsPathRooted(sNewFile))
                        {
                            sNewFile = StringOperate.GetAbsolutePath(sNewFile, sAbs);
                        }
                        // This branch runs only when the picture is missing but its _source exists.
                        // ImgClass.CopyImg receives the container's size, a width or height of 0
                        // when unknown, and may replace sOldFile. The decoder value it returns is
                        // stored on the element.
                        if (File.Exists(sNewFile))
                        {
                            int w = 0, h = 0;
                            if (xematter.ParentNode != null)
                            {
                                xesource = (XmlElement)xematter.ParentNode;
                                int.TryParse(xesource.GetAttribute("width"), out w);
                                int.TryParse(xesource.GetAttribute("height"), out h);
                            }
                            ImgClass.CopyImg(sNewFile, ref sOldFile, w, h, out sMd5Num);
                            xematter.SetAttribute("decoder", sMd5Num);
                        }
                    }

                    // After the fallback the same content-addressed copy as the other file kinds
                    // follows.
                    if (!File.Exists(sOldFile))
                    {
                        return false;
                    }
                    sMd5Num = StringOperate.GetMd5Value(sOldFile, false);
                    if (sMd5Num == null || sMd5Num.Length < 0)
                    {
                        return false;
                    }
                    sDirFile = sKey + "/" + sMd5Num + Path.GetExtension(sOldFile);
                    if (!File.Exists(sDirPre + sDirFile) && !DataCenter.CopyFile(sDirPre + sDirFile, sOldFile))
                    {
                        return false;
                    }
                    xesrc.InnerText = sDirFile;
                    CreateList(sDirFile);
                    return true;

                // Source texts are collected and all source children removed, then one fresh
                // source is appended per collected path with the original options. A missing file
                // still gets a source element, left with empty text.
                case "table":
                    {
                        int count = 0;
                        // count advances only past non-source children, because removing a child
                        // shifts the next one into the same index.
                        while (count < xematter.ChildNodes.Count)
                        {
                            XmlElement xechild = (XmlElement)xematter.ChildNodes[count];
                            if (xechild.Name != "source")
                            {
                                ++count;
                                continue;
                            }
                            fils.Add(xechild.InnerText);
                            xematter.RemoveChild(xechild);
                        }
                        foreach (var item in fils)
                        {
                            xesrc = xematter.OwnerDocument.CreateElement("source");
                            xematter.AppendChild(xesrc);
                            xesrc.SetAttribute("type", "0x00000001");
                            xesrc.SetAttribute("options", sCurrOption);

                            sOldFile = item;
                            if (!Path.IsPathRooted(sOldFile))
                            {
                                sOldFile = StringOperate.GetAbsolutePath(sOldFile, sAbs);
                            }
                            if (!File.Exists(sOldFile))
                            {
                                continue;
                            }
                            // Table files keep their own file name rather than a hash, and are
                            // copied each time.
                            sDirFile = sKey + "/" + Path.GetFileName(sOldFile);
                            if (DataCenter.CopyFile(sDirPre + sDirFile, sOldFile))
                            {
                                xesrc.InnerText = sDirFile;
                                CreateList(sDirFile);
                            }
                        }
                    }
                    return true;

                case "web":
                    return true;

                case "weather":
                    // Missing city codes fall back to fixed default codes for both pages.
                    sOldFile = xematter.GetAttribute("_citytxt");
                    if (sOldFile.Length < 1)
                    {
                        sOldFile = "ABJ/beijing";
                    }

                    sNewFile = xematter.GetAttribute("_cityframe");
                    if (sNewFile.Length < 1)
                    {
                        sNewFile = "ABJ/beijing_iframe";
                    }

                    xeprop = XmlOperate.GetXmlByName(xematter, "property", "url1");
                    if (xeprop != null)
                    {
                        // Builds the forecast page address from the city code, replacing the url1
                        // property text.
                        xeprop.InnerText = "http://www.weather.gov.cn/publish/forecast/" + sOldFile + ".html";
                    }

                    xeprop = XmlOperate.GetXmlByName(xematter, "property", "url2");
                    if (xeprop == null)
                    {
                        break;
                    }
                    xeprop.InnerText = "http://www.weather.gov.cn/publish/forecast/" + sNewFile + ".html";

                    break;

                // Video and animation: reuse a previous conversion when its signature matches, or
                // convert by quality level, then store the signature in _parpid and in
                // _dirPublishID.
                case "media":
                    {
                        sOldFile = xesrc.GetAttribute("options");
                        int iop = 0;
                        // The "0x" prefix is cut before hex parsing; for example "0x00020011"
                        // parses as 0x20011, the mask clears bit 0x00020000, and "0x00000011" is
                        // written back.
                        sOldFile = sOldFile.Substring(2, sOldFile.Length - 2);
                        int.TryParse(sOldFile, System.Globalization.NumberStyles.HexNumber, null, out iop);
                        //clear the alias flag
                        iop = (int)(iop & 0xFFFDFFFFL);
                        xesrc.SetAttribute("options", "0x" + iop.ToString("X8"));

                        sOldFile = xesrc.InnerText;
                        // 64 is the fallback size when the matter has no parent; TryParse sets the
                        // value to 0 when an attribute is missing.
                        int w = 64, h = 64;
                        if (!Path.IsPathRooted(sOldFile))
                        {
                            sOldFile = StringOperate.GetAbsolutePath(sOldFile, sAbs);
                        }
                        if (!File.Exists(sOldFile))
                        {
                            sOldFile = xematter.GetAttribute("_source");
                            if (!Path.IsPathRooted(sOldFile))
                            {
                                sOldFile = StringOperate.GetAbsolutePath(sOldFile, sAbs);
                            }
                        }
                        if (!File.Exists(sOldFile))
                        {
                            return false;
                        }

                        // _parpid holds the signature written by the last successful preparation
                        // of this matter.
                        sPubIds = xematter.GetAttribute("_parpid");

                        // The player attribute selects the branch below; decoder is the fallback
                        // when player is empty.
                        sNewFile = xematter.GetAttribute("player");
                        if (string.IsNullOrEmpty(sNewFile))
                        {
                            sNewFile = xematter.GetAttribute("decoder");
                        }

                        int qu = 0;
                        xeprop = XmlOperate.GetXmlByName(xematter, "property", "_quality");
                        if (xeprop != null)
                            int.TryParse(xeprop.InnerText, out qu);

                        if (xematter.ParentNode != null)
                        {
                            xesource = (XmlElement)xematter.ParentNode;
                        }
                        if (xesource != null)
                        {
                            sDirFile = xesource.GetAttribute("width");
                            int.TryParse(sDirFile, out w);
                            sDirFile = xesource.GetAttribute("height");
                            int.TryParse(sDirFile, out h);
                            // Widths below 64 are raised to 64.
                            if (w < 64)
                            {
                                w = 64;
                            }
                            if (h < 6)
                            {
                                h = 64;
                            }
                        }

                        string sSpec = null;
                        // This player value takes the same content-addressed copy as pictures and
                        // skips conversion and signatures.
                        switch (sNewFile)
                        {
                            case "0x00464947":
                                //gif is copied as it is
                                sMd5Num = StringOperate.GetMd5Value(sOldFile, false);
                                if (sMd5Num == null || sMd5Num.Length < 0)
                                {
                                    return false;
                                }
                                sDirFile = sKey + "/" + sMd5Num + Path.GetExtension(sOldFile);
                                if (!File.Exists(sDirPre + sDirFile) && !DataCenter.CopyFile(sDirPre + sDirFile, sOldFile))
                                {
                                    return false;
                                }
                                xesrc.InnerText = sDirFile;
                                CreateList(sDirFile);
                                return true;
                        }

                        try
                        {
                            fileOn = new FileInfo(sOldFile);
                        }
                        catch
                        {
                        }

                        if (fileOn == null)
                        {
                            return false;
                        }

                        // Signature of the inputs that decide the output: for _maxTimeSec "30",
                        // quality 2, 640x480 and a 1048576-byte file it starts "3022801E0100000",
                        // followed by the 14-digit write time. It also serves as the output file
                        // name.
                        sSpec = xematter.GetAttribute("_maxTimeSec") + qu + w.ToString("X") + h.ToString("X") +
                            fileOn.Length.ToString("X") + fileOn.LastWriteTime.ToString("yyyyMMddhhmmss");

                        string sAvi = null;
                        string sName = sSpec;
                        // Quality 0 keeps the original file, so there is no converted file to
                        // reuse; File.Exists returns false for a null path, so both reuse branches
                        // are skipped.
                        if (qu == 0)
                        {
                            sAvi = null;
                        }
                        else
                        {
                            sAvi = sDirPre + sKey + "/" + sName + ".avi";
                        }

                        // Reuse: the signature matches the stored one and the converted file
                        // exists, so the player becomes the converted one and the source is
                        // pointed at it. break skips the _parpid and _dirPublishID updates.
                        if (sSpec == sPubIds && File.Exists(sAvi))
                        {
                            xematter.SetAttribute("player", "0x00564F4D");
                            sDirFile = sKey + "/" + Path.GetFileName(sAvi);
                            if (!File.Exists(sDirPre + sDirFile))
                            {
                                if (DataCenter.CopyFile(sDirPre + sDirFile, sAvi))
                                {
                                    xesrc.InnerText = sDirFile;
                                }
                            }
                            else
                            {
                                xesrc.InnerText = sDirFile;
                            }
                            CreateList(sDirFile);
                            break;
                        }
                        // An existing converted file is also reused when the stored signature
                        // differs, unless _parpid is exactly "1".
                        if (File.Exists(sAvi) && sPubIds != "1")
                        {
                            xematter.SetAttribute("player", "0x00564F4D");
                            sDirFile = sKey + "/" + sName + ".avi";
                            xesrc.InnerText = sDirFile;
                            CreateList(sDirFile);
                            break;
                        }

                        sCurrOption = null;
                        string sLeng = null;
                        // Flash path: the first source child is removed, while xesrc still refers
                        // to it, so its options and length can be read and passed on to the
                        // rebuilt source.
                        if (sNewFile == "0x00465753")
                        {
                            //flash
                            for (int j = 0; j < xematter.ChildNodes.Count; j++)
                            {
                                XmlElement xechild = (XmlElement)xematter.ChildNodes[j];
                                if (xechild.Name != "source")
                                {
                                    continue;
                                }
                                xematter.RemoveChild(xechild);
                                break;
                            }
                            uint ops = 0;
                            int itime = 0;
                            sCurrOption = sDirFile = xesrc.GetAttribute("options");
                            sLeng = xesrc.GetAttribute("length");
                            if (sDirFile != null && sDirFile.Length > 2)
                            {
                                uint.TryParse(sDirFile.Substring(2), System.Globalization.NumberStyles.HexNumber, null, out ops);
                            }
                            // Bit 0x1 of the options asks for a timed conversion; the duration
                            // comes from length and defaults to 60000 when that attribute is
                            // empty, for example "15000" gives 15000.
                            if ((ops & 1u) == 1u)
                            {
                                sDirFile = xesrc.GetAttribute("length");
                                itime = 60000;
                                if (sDirFile != null && sDirFile.Length > 0)
                                {
                                    int.TryParse(sDirFile, out itime);
                                }
                            }
                            bool bChange = false;
                            // sName goes in as the signature and comes back as the full path of
                            // the output file.
                            bres = PrepareFlash(xematter, sOldFile, itime, w, h, qu, sCurrOption, sLeng, ref sName, ref bChange);
                            if (bChange)
                            {
                                xematter.SetAttribute("player", "0x00564F4D");
                            }
                            else
                            {
                                // With no conversion done, an empty signature is stored in _parpid
                                // and _dirPublishID.
                                sSpec = string.Empty;
                            }
                        }
                        else
                        {
                            sDirFile = Path.GetExtension(sOldFile);
                            sDirFile = sDirFile.ToLower();
                            // Audio files are copied by content hash without conversion; the
                            // signature is still stored below.
                            if (sDirFile == ".mp3" || sDirFile == ".wma")
                            {
                                //audio is copied as it is
                                sMd5Num = StringOperate.GetMd5Value(sOldFile, false);
                                sDirFile = sKey + "/" + sMd5Num + Path.GetExtension(sOldFile);
                                if (File.Exists(sDirPre + sDirFile) || DataCenter.CopyFile(sDirPre + sDirFile, sOldFile))
                                {
                                    xesrc.InnerText = sDirFile;
                                    CreateList(sDirFile);
                                }
                            }
                            else
                            {
                                // Removes the first source child and keeps its options for
                                // PrepareMedia, which appends the new source.
                                for (int j = 0; j < xematter.ChildNodes.Count; j++)
                                {
                                    XmlElement xechild = (XmlElement)xematter.ChildNodes[j];
                                    if (xechild.Name != "source")
                                    {
                                        continue;
                                    }
                                    sCurrOption = xechild.GetAttribute("options");
                                    sLeng = xesrc.GetAttribute("length");
                                    xematter.RemoveChild(xechild);
                                    break;
                                }
                                int iaudio = 0;
                                uint iflag = 0;
                                sDirFile = xesource.GetAttribute("options");
                                if (sDirFile != null && sDirFile.Length > 2)
                                {
                                    uint.TryParse(sDirFile.Substring(2), System.Globalization.NumberStyles.HexNumber, null, out iflag);
                                }
                                // Whether audio is kept comes from bit 0x08000000 of the parent
                                // element's options.
                                if ((iflag & 0x08000000u) != 0x08000000u)
                                {
                                    iaudio = 0;
                                }
                                else
                                {
                                    iaudio = 1;
                                }
                                bres = PrepareMedia(xematter, sOldFile, w, h, qu, iaudio, sCurrOption, sLeng, ref sName);
                            }
                        }

                        // sSpec is never null at this point, so a successful conversion always
                        // rewrites _parpid, possibly with the empty string from the flash branch.
                        if (bres && sSpec != null)
                        {
                            xematter.SetAttribute("_parpid", sSpec);
                        }
                        if (_dirPublishID == null)
                        {
                            _dirPublishID = new Dictionary<string, string>();
                        }
                        // Only the first signature per _id is recorded; later matters with the
                        // same id keep the earlier entry.
                        if (!_dirPublishID.ContainsKey(xematter.GetAttribute("_id")))
                        {
                            _dirPublishID.Add(xematter.GetAttribute("_id"), sSpec);
                        }
                    }
                    break;

                case "rtext":
                case "msword":
                case "msexcel":
                case "mspowerpoint":
                    {
                        // Document kinds are rendered to bitmaps, one source per page or image,
                        // from the document named in _source.
                        sPubIds = xematter.GetAttribute("_parpid");
                        sOldFile = xematter.GetAttribute("_source");
                        if (!Path.IsPathRooted(sOldFile))
                        {
                            sOldFile = StringOperate.GetAbsolutePath(sOldFile, sAbs);
                        }
                        // With the document gone, the existing source pictures are kept: every
                        // source is removed and recreated with the first source's options and
                        // length, and copied by file name into the sKey folder.
                        if (!File.Exists(sOldFile))
                        {
                            //document lost, keep the converted pictures
                            sCurrOption = xesrc.GetAttribute("options");
                            sLength = xesrc.GetAttribute("length");
                            int count = 0;
                            while (count < xematter.ChildNodes.Count)
                            {
                                XmlElement xechild = (XmlElement)xematter.ChildNodes[count];
                                if (xechild.Name != "source")
                                {
                                    ++count;
                                    continue;
                                }
                                fils.Add(xechild.InnerText);
                                xematter.RemoveChild(xechild);
                            }
                            foreach (var item in fils)
                            {
                                xesrc = xematter.OwnerDocument.CreateElement("source");
                                xematter.AppendChild(xesrc);
                                xesrc.SetAttribute("type", "0x00000001");
                                xesrc.SetAttribute("options", sCurrOption);
                                if (sLength.Length > 0)
                                {
                                    xesrc.SetAttribute("length", sLength);
                                }
                                sOldFile = item;
                                if (!Path.IsPathRooted(sOldFile))
                                {
                                    sOldFile = StringOperate.GetAbsolutePath(sOldFile, sAbs);
                                }
                                if (!File.Exists(sOldFile))
                                {
                                    continue;
                                }
                                sDirFile = sKey + "/" + Path.GetFileName(sOldFile);
                                if (DataCenter.CopyFile(sDirPre + sDirFile, sOldFile))
                                {
                                    xesrc.InnerText = sDirFile;
                                    CreateList(sDirFile);
                                }
                            }
                            // Removing _parpid means a later run cannot take the bUpdate path,
                            // which needs _parpid longer than one character.
                            xematter.RemoveAttribute("_parpid");
                            return true;
                        }

                        Color cbk = Color.White;
                        uint icolor = 0;
                        int iw = 64, ih = 64;
                        if (xematter.ParentNode != null)
                        {
                            xesource = (XmlElement)xematter.ParentNode;
                        }
                        if (xesource != null)
                        {
                            sDirFile = xesource.GetAttribute("width");
                            int.TryParse(sDirFile, out iw);
                            sDirFile = xesource.GetAttribute("height");
                            int.TryParse(sDirFile, out ih);
                            if (iw < 64)
                            {
                                iw = 64;
                            }
                            if (ih < 6)
                            {
                                ih = 64;
                            }
                            // A hex color such as "0x336699" gets full alpha forced on, giving
                            // 0xFF336699.
                            sDirFile = xematter.GetAttribute("backcolor");
                            if (sDirFile.Length > 2)
                            {
                                uint.TryParse(sDirFile.Substring(2), System.Globalization.NumberStyles.HexNumber, null, out icolor);
                                icolor |= 0xFF000000u;
                                cbk = Color.FromArgb((int)icolor);
                            }
                        }

                        try
                        {
                            fileOn = new FileInfo(sOldFile);
                        }
                        catch
                        {
                        }

                        if (fileOn == null)
                        {
                            return false;
                        }

                        // bUpdate keeps previously rendered pictures instead of rendering again.
                        // It needs _fileUpdate="1" and a stored signature; GetAttribute returns an
                        // empty string when _parpid is absent.
                        bool bUpdate = xematter.GetAttribute("_fileUpdate") == "1" && sPubIds.Length > 1;
                        // For msword at 800x600 and 40000 bytes the signature starts
                        // "msword0320025800009C40", followed by the 14-digit write time.
                        string sSpec = sType + iw.ToString("X4") + ih.ToString("X4") +
                            fileOn.Length.ToString("X8") + fileOn.LastWriteTime.ToString("yyyyMMddhhmmss");
                        if (bUpdate)
                        {
                            //keep the converted pictures
                            sCurrOption = xematter.GetAttribute("_ops");
                            sLength = xematter.GetAttribute("_leng");
                            uint ops = 0;
                            if (sCurrOption.Length > 2)
                            {
                                uint.TryParse(sCurrOption.Substring(2), System.Globalization.NumberStyles.HexNumber, null, out ops);
                            }
                            // The image bit is added to the stored options, for example
                            // "0x00000004" becomes 0x00010004.
                            ops |= 0x00010000u;
                            int count = 0;
                            while (count < xematter.ChildNodes.Count)
                            {
                                XmlElement xechild = (XmlElement)xematter.ChildNodes[count];
                                if (xechild.Name != "source")
                                {
                                    ++count;
                                    continue;
                                }
                                fils.Add(xechild.InnerText);
                                xematter.RemoveChild(xechild);
                            }
                            foreach (var item in fils)
                            {
                                xesrc = xematter.OwnerDocument.CreateElement("source");
                                xematter.AppendChild(xesrc);
                                xesrc.SetAttribute("type", "0x00000001");
                                xesrc.SetAttribute("options", string.Format("0x{0}", ops.ToString("X8")));
                                if (sLength.Length > 0)
                                {
                                    xesrc.SetAttribute("length", sLength);
                                }
                                sOldFile = item;
                                if (!Path.IsPathRooted(sOldFile))
                                {
                                    sOldFile = StringOperate.GetAbsolutePath(sOldFile, sAbs);
                                }
                                if (!File.Exists(sOldFile))
                                {
                                    continue;
                                }
                                // In single-matter mode sKey is null, so files go directly under
                                // sDirPre and the source keeps the full path.
                                if (sKey == null)
                                {
                                    sDirFile = Path.GetFileName(sOldFile);
                                }
                                else
                                {
                                    sDirFile = sKey + "/" + Path.GetFileName(sOldFile);
                                }
                                if (DataCenter.CopyFile(sDirPre + sDirFile, sOldFile))
                                {
                                    if (sKey == null)
                                    {
                                        xesrc.InnerText = sDirPre + sDirFile;
                                    }
                                    else
                                    {
                                        xesrc.InnerText = sDirFile;
                                    }
                                    CreateList(sDirFile);
                                }
                            }
                            return true;
                        }

                        int imod = 0;
                        int iview = 0;
                        byte bup = 0;
                        int k = 0;
                        //read effect and property, remove old sources
                        while (k < xematter.ChildNodes.Count)
                        {
                            XmlElement xechild = (XmlElement)xematter.ChildNodes[k];
                            switch (xechild.Name)
                            {
                                case "effect":
                                    if (xechild.GetAttribute("enterid") == "0x00000002")
                                    {
                                        bup = 1;
                                    }
                                    k++;
                                    continue;
                                case "property":
                                    switch (xechild.GetAttribute("name"))
                                    {
                                        case "_colorreplace":
                                            int.TryParse(xechild.InnerText, out imod);
                                            break;
                                        case "_paging":
                                            int.TryParse(xechild.InnerText, out iview);
                                            break;
                                    }
                                    k++;
                                    continue;
                                case "source":
                                    xematter.RemoveChild(xechild);
                                    continue;
                                default:
                                    k++;
                                    continue;
                            }
                        }

                        // Each converter appends new source children for the rendered pages and
                        // returns whether rendering completed.
                        switch (sType)
                        {
                            case "rtext":
                                bres = PrepareRtf(xematter, sOldFile, iw, ih, cbk, bup);
                                break;
                            case "msword":
                                bool bToRtf = xematter.GetAttribute("_tortf") == "1";
                                string sRtf = xematter.GetAttribute("_rtfi");
                                if (!Path.IsPathRooted(sRtf))
                                {
                                    sRtf = StringOperate.GetAbsolutePath(sRtf, sAbs);
                                }
                                // A Word matter is rendered from its RTF copy only when _tortf is
                                // "1", the RTF file exists and the entry effect set bup to 1;
                                // otherwise the document is rendered through MSWord.
                                if (bToRtf && File.Exists(sRtf) && bup == 1)
                                {
                                    bres = PrepareRtf(xematter, sRtf, iw, ih, cbk, bup);
                                }
                                else
                                {
                                    bres = PrepareWord(xematter, sOldFile, imod, iw, ih, cbk);
                                }
                                break;
                            case "msexcel":
                                bres = PrepareExcel(xematter, sOldFile, imod, iview, iw, ih, cbk);
                                break;
                            case "mspowerpoint":
                                bres = PreparePPT(xematter, sOldFile, imod, iw, ih, cbk);
                                break;
                        }
                        if (bres)
                        {
                            // The signature is stored only after success, so a failed render is
                            // retried next time; for imod 2 the matter also gets c_2="2".
                            xematter.SetAttribute("_parpid", sSpec);
                            if (sType != "rtext")
                            {
                                xematter.SetAttribute("c_" + imod, imod.ToString());
                            }
                        }
                    }
                    break;

                default:
                    break;
            }

            return bres;
        }

        /// <summary>
        /// Mode 0 resets all per-playlist state, mode 1 only the media element; any other mode,
        /// such as -1, only clears the root. Every mode ends by emptying xePublish.
        /// </summary>
        private void ClearNode(int imode)
        {
            switch (imode)
            {
                case 0:
                    if (xeMedia != null)
                    {
                        xeMedia.RemoveAll();
                        xeMedia = null;
                    }
                    if (xePlay != null)
                    {
                        xePlay.RemoveAll();
                        xePlay = null;
                    }
                    if (xeLst != null)
                    {
                        xeLst.RemoveAll();
                        xeLst = null;
                    }
                    sKey = null;
                    break;
                case 1:
                    if (xeMedia != null)
                    {
                        xeMedia.RemoveAll();
                        xeMedia = null;
                    }
                    break;
            }
            // XmlElement.RemoveAll removes attributes as well as children, so the publish
            // attribute must be set again.
            if (xePublish != null)
            {
                xePublish.RemoveAll();
                xePublish.SetAttribute("publish", "1.0");
            }
        }

        /// <summary>
        /// Does nothing when no list element exists, as in single-matter mode, and then
        /// lstFileMatter is not extended either.
        /// </summary>
        private void CreateList(string sVal)
        {
            if (xeLst == null)
            {
                return;
            }
            XmlElement xefile = xDoc.CreateElement("file");
            // Any name containing ".xmml" is a playlist and gets a random id. Other files get
            // their own path as id and belong to the playlist currently named in sPrepName.
            if (sVal.Contains(".xmml"))
            {
                xefile.SetAttribute("id", Guid.NewGuid().ToString("N"));
            }
            else
            {
                xefile.SetAttribute("belong", sPrepName + ".xmml");
                xefile.SetAttribute("id", sVal);
            }
            xefile.SetAttribute("source", sVal);
            xefile.SetAttribute("object", sVal);
            xeLst.AppendChild(xefile);
            // Collected in the same order as the file entries in the list element.
            lstFileMatter.Add(sVal);
        }
        #endregion

        #region Prepare File
        /// <summary>
        /// Encodes a video to AVI at a quality level by running the encoder executable from the run
        /// directory, copies the result to the name given in outfile, and appends a new source
        /// pointing at it. Quality 0 copies the original file instead.
        /// </summary>
        private bool PrepareMedia(XmlElement xematt, string sfile, int iw, int ih, int iqulity, int iaudio, string sops, string sleng, ref string outfile)
        {
            XmlElement xesource = null;
            string sTo = null;
            string sDest = null;
            string sCommand = null;
            string sTemGUID = null;

            xesource = xematt.OwnerDocument.CreateElement("source");

            bool bAlive = false;
            sTemGUID = Guid.NewGuid().ToString("N");

            //create the destination path
            sTo = sKey + "/" + sTemGUID + Path.GetExtension(sfile);
            // The temporary name is a random 32-hex-digit name with the original extension,
            // lowercased, inside the sKey folder.
            sTo = sTo.ToLower();
            sDest = sDirPre + sTo;
            // Bitrate and frame rate grow with quality; for a width of 640, level 1 uses bitrate
            // 640 at 12 fps, levels 2 and 3 use 768 at 20 fps, and level 4 uses 1152 at 25 fps.
            // Audio sample rates are 22050, 32000, 44100 and 44100.
            switch (iqulity)
            {
                case 0://keep the original file
                    sDest = sfile;
                    break;
                case 1:
                    if (iaudio == 0)
                    {
                        sCommand = string.Format("\"{0}\" -o \"{1}\" -vf scale={2}:{3} -nosound -ovc xvid -xvidencopts pass=2:bitrate={4}:keyframe_boost=10:trellis:quant_type=h263 -ofps {5}", sfile, sDest, iw, ih, iw, 12);
                    }
                    else
                    {
                        sCommand = string.Format("\"{0}\" -o \"{1}\" -vf scale={2}:{3} -oac mp3lame -srate 22050 -lameopts mode=0:vbr=3:br=64 -ovc xvid -xvidencopts pass=2:bitrate={4}:keyframe_boost=10:trellis:quant_type=h263 -ofps {5} -mc 0", sfile, sDest, iw, ih, iw, 12);
                    }
                    bAlive = true;
                    break;
                case 2:
                    if (iaudio == 0)
                    {
                        sCommand = string.Format("\"{0}\" -o \"{1}\" -vf scale={2}:{3} -nosound -ovc xvid -xvidencopts pass=2:bitrate={4}:keyframe_boost=20:trellis:quant_type=h263 -ofps {5}", sfile, sDest, iw, ih, iw * 6 / 5, 20);
                    }
                    else
                    {
                        sCommand = string.Format("\"{0}\" -o \"{1}\" -vf scale={2}:{3} -oac mp3lame -srate 32000 -lameopts mode=0:vbr=3:br=64 -ovc xvid -xvidencopts pass=2:bitrate={4}:keyframe_boost=20:trellis:quant_type=h263 -ofps {5} -mc 0", sfile, sDest, iw, ih, iw * 6 / 5, 20);
                    }
                    bAlive = true;
                    break;
                case 3:
                    if (iaudio == 0)
                    {
                        sCommand = string.Format("\"{0}\" -o \"{1}\" -vf scale={2}:{3} -nosound -ovc xvid -xvidencopts pass=2:bitrate={4}:keyframe_boost=20:trellis:quant_type=h263 -ofps {5}", sfile, sDest, iw, ih, iw * 6 / 5, 20);
                    }
                    else
                    {
                        sCommand = string.Format("\"{0}\" -o \"{1}\" -vf scale={2}:{3} -oac mp3lame -srate 44100 -lameopts mode=0:vbr=3:br=64 -ovc xvid -xvidencopts pass=2:bitrate={4}:keyframe_boost=20:trellis:quant_type=h263 -ofps {5} -mc 0", sfile, sDest, iw, ih, iw * 6 / 5, 20);
                    }
                    bAlive = true;
                    break;
                case 4:
                    if (iaudio == 0)
                    {
                        sCommand = string.Format("\"{0}\" -o \"{1}\" -vf scale={2}:{3} -nosound -ovc xvid -xvidencopts pass=2:bitrate={4}:keyframe_boost=20:trellis:quant_type=h263 -ofps {5}", sfile, sDest, iw, ih, iw * 9 / 5, 25);
                    }
                    else
                    {
                        sCommand = string.Format("\"{0}\" -o \"{1}\" -vf scale={2}:{3} -oac mp3lame -srate 44100 -lameopts mode=0:vbr=3:br=128 -ovc xvid -xvidencopts pass=2:bitrate={4}:keyframe_boost=20:trellis:quant_type=h263 -ofps {5} -mc 0", sfile, sDest, iw, ih, iw * 9 / 5, 25);
                    }
                    bAlive = true;
                    break;
                default:
                    return false;
            }

            // Standard output is redirected and read line by line so encoder progress can drive
            // the page bar.
            if (sCommand != null)
            {
                Process proc = new Process();
                proc.StartInfo.Arguments = sCommand;
                proc.StartInfo.CreateNoWindow = true;
                proc.StartInfo.FileName = DataCenter.sRunDll + "mencoder.exe";
                proc.StartInfo.RedirectStandardOutput = true;
                proc.StartInfo.UseShellExecute = false;
                try
                {
                    proc.Start();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    return false;
                }

                StreamReader reader = proc.StandardOutput;
                try
                {
                    //read the encoder progress
                    string sLine = reader.ReadLine();
                    while (sLine != null)
                    {
                        // Takes the number between the first "(" and the first "%", for example
                        // "Pos: 12.3s 300f (25%)" gives 25; other lines are ignored.
                        int iStart = sLine.IndexOf('(');
                        int iEnd = sLine.IndexOf('%');
                        if (iStart > 0 && iEnd > iStart)
                        {
                            int ipos = -1;
                            int.TryParse(sLine.Substring(iStart + 1, iEnd - iStart - 1), out ipos);
                            if (ipos >= 0)
                            {
                                // 100 would make WndProc close the dialog, so finished output is
                                // shown as 95.
                                if (ipos >= 100)
                                {
                                    ipos = 95;
                                }
                                SysApi.PostMessage(ihand, SysApi.WM_USER + 1, ipos, -1);
                            }
                        }
                        sLine = reader.ReadLine();
                        // Cancel is checked after each line read, which ends the method with
                        // false.
                        if (bCancel)
                        {
                            proc.Dispose();
                            return false;
                        }
                    }
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Dispose();
                    }
                }
                // Waits for the encoder after its output ends so the file is complete before
                // copying.
                proc.WaitForExit();
                proc.Dispose();
            }

            // outfile carries the signature computed by PrepareMatter, and the final file is named
            // after it; an empty value fails.
            sTemGUID = outfile;

            if (sTemGUID == null || sTemGUID.Length < 1)
            {
                return false;
            }
            sTo = sKey + "/" + sTemGUID + ".avi";
            string sAvi = sDirPre + sTo;
            // An existing file with the final name is kept, and no copy is made.
            if (!File.Exists(sAvi))
            {
                DataCenter.CopyFile(sAvi, sDest);
            }

            //delete the duplicate file
            if (bAlive)
            {
                // The temporary encoder output is deleted when it sits in the same folder as the
                // final copy. This runs only for levels 1 to 4, so the original file used by level
                // 0 is not deleted.
                string sDirStr = Path.GetDirectoryName(sAvi);
                string sDirFile = Path.GetDirectoryName(sDest);
                if (sDirStr == sDirFile)
                {
                    StringOperate.DeleteFile(sDest);
                }
            }

            //add to dynamic
            CreateList(sTo);

            xesource.InnerText = sTo;
            outfile = sAvi;

            xematt.AppendChild(xesource);
            xesource.SetAttribute("type", "0x00000001");
            // Options default to 0x00000010 when the removed source had none; length is copied
            // only when present.
            if (sops.Length > 0)
            {
                xesource.SetAttribute("options", sops);
            }
            else
            {
                xesource.SetAttribute("options", "0x00000010");
            }
            if (sleng.Length > 0)
            {
                xesource.SetAttribute("length", sleng);
            }
            return true;
        }

        /// <summary>
        /// prepare flash
        /// </summary>
        /// <param name="sfile">flash file path</param>
        /// <param name="iqulity">video capacility</param>
        /// <param name="iw">display width</param>
        /// <param name="ih">display height</param>
        /// <returns>convet state</returns>
        private bool PrepareFlash(XmlElement xematt, string sfile, int itime, int iw, int ih, int iqulity, string sops, string sleng, ref string soutfile, ref bool change)
        {
            // Converts a flash file to AVI through the modal Flash form, or keeps the original
            // file at quality 0, then copies the result to the name given in soutfile. change
            // tells the caller whether the player must switch to the converted one.
            XmlElement xesource = null;
            string sTo = null;
            string sGuid = null;
            string datest = null;

            bool gcon = false;
            bool bplay = true;	//if flash have stop
            bool bres = true;   //if convert success ret true;
            int length = 0;		//lenth flag;

            //flash freeplay attribute
            foreach (XmlElement item in xematt.ChildNodes)
            {
                if (item.Name != "property")
                {
                    continue;
                }
                switch (item.GetAttribute("name"))
                {
                    // Either property set to "1" passes false as the play argument of OutAviStart.
                    case "freeplay":
                        if (item.InnerText != "1")
                        {
                            continue;
                        }
                        bplay = false;
                        continue;
                    case "autoskip":
                        if (item.InnerText != "1")
                        {
                            continue;
                        }
                        bplay = false;
                        continue;
                }
            }

            string sName = null;
            xesource = xematt.OwnerDocument.CreateElement("source");
            int.TryParse(xesource.GetAttribute("length"), out length);
            sName = Guid.NewGuid().ToString("N");
            datest = Path.GetExtension(sfile);

            ProgramLog.OutputString("初始化flash");
            // mediaStop is passed by reference, so the Flash form can supply the callback that
            // FormClosing calls on cancel.
            Flash f = new Flash(0, 0, iw, ih, Color.Black, true, length, ihand, ref mediaStop);
            if (f == null)
            {
                return false;
            }
            ProgramLog.OutputString("初始化完成");

            // nQuality and nAVIRate grow with the level; levels 1 to 4 produce ".avi", while level
            // 0 keeps the original path and extension.
            switch (iqulity)
            {
                case 0:
                    sGuid = sfile;
                    gcon = true;
                    break;
                case 1:
                    f.nQuality = 6000;						//decide file size
                    f.nAVIRate = 12;
                    datest = ".avi";
                    break;
                case 2:
                    f.nQuality = 8000;						//decide file size
                    f.nAVIRate = 12;
                    datest = ".avi";
                    break;
                case 3:
                    f.nQuality = 8000;						//decide file size
                    f.nAVIRate = 15;
                    datest = ".avi";
                    break;
                case 4:
                    f.nQuality = 10000;						//decide file size
                    f.nAVIRate = 15;
                    datest = ".avi";
                    break;
                default:
                    return false;
            }

            if (!gcon)
            {
                sTo = sKey + "/" + sName + datest;
                sGuid = sDirPre + sTo;

                if (f.OutputInit())
                {
                    ProgramLog.OutputString("导入完成");
                    //start convert
                    if (f.OutAviStart(sfile, sGuid, bplay, itime))
                    {
                        ProgramLog.OutputString("开始转换");
                        // ShowDialog blocks the worker thread until the Flash form closes, so
                        // conversion is finished when it returns.
                        f.ShowDialog();
                    }
                    else
                    {
                        sGuid = null;
                    }
                    f.OutputFree();
                }
                else
                {
                    sGuid = null;
                }
            }
            f.Dispose();

            FileInfo fi = null;
            try
            {
                fi = new FileInfo(sGuid);
            }
            catch { }
            // A missing or empty result shows an error and makes the method return false, but a
            // source entry is still written below under the unconverted name.
            if (sGuid == null || !File.Exists(sGuid) || fi == null || fi.Length < 1)
            {
                DataCenter.ShowDig(null, DataCenter.GetValueByKey("flasherrortime", 3), 2, 1, this);
                bres = false;
                sGuid = sDirPre + sTo;
                gcon = true;
            }

            sName = soutfile;
            if (sName == null || sName.Length < 1)
            {
                return false;
            }

            bool bip = false;
            // The final name is the signature with the original extension when nothing was
            // converted, or the signature with ".avi" when conversion succeeded.
            if (gcon)
            {
                change = false;//change flag
                sTo = sKey + "/" + sName + datest;
            }
            else
            {
                change = true;
                //convert success
                xematt.SetAttribute("player", "0x00564F4D");
                sTo = sKey + "/" + sName + ".avi";
                bip = true;
            }

            string sNew = sDirPre + sTo;
            // An existing file with the final name is kept, and no copy is made.
            if (!File.Exists(sNew))
            {
                DataCenter.CopyFile(sNew, sGuid);
            }
            // After a successful conversion the temporary AVI is deleted when it sits in the same
            // folder as the final copy.
            if (bip)
            {
                string sDirStr = Path.GetDirectoryName(sNew);
                string sDirFile = Path.GetDirectoryName(sGuid);
                if (sDirStr == sDirFile)
                {
                    StringOperate.DeleteFile(sGuid);
                }
            }

            //set path
            CreateList(sTo);
            xesource.InnerText = sTo;
            soutfile = sNew;

            xematt.AppendChild(xesource);
            xesource.SetAttribute("type", "0x00000001");
            
            // Unlike PrepareMedia, no default options are written when the removed source had
            // none.
            if (sops.Length > 0)
            {
                xesource.SetAttribute("options", sops);
            }
            
            if (sleng.Length > 0)
            {
                xesource.SetAttribute("length", sleng);
            }

            return bres;
        }
        /// <summary>
        /// prepare Rtf to image
        /// </summary>
        /// <param name="sfile">rtf file path</param>
        /// <param name="iw">display width</param>
        /// <param name="ih">display height</param>
        /// <param name="cbk">background color</param>
        /// <returns>convert state</returns>
        private bool PrepareRtf(XmlElement xematt, string sfile, int iw, int ih, Color cbk, byte bup)
        {
            // Renders an RTF file into bitmaps: page by page when bup is 0, or as one tall image
            // cropped to the text when bup is 1, and appends one source per image.
            if (!File.Exists(sfile))
            {
                return false;
            }

            XmlElement xesource = null;
            string sFile = null;
            string sTemGuid = Guid.NewGuid().ToString("N");
            string sFrist = null;
            //get ops and len
            string sOps = xematt.GetAttribute("_ops");
            string sLen = xematt.GetAttribute("_leng");
            uint ops = 0;
            // The stored options come from _ops with the image bit added, for example "0x00000004"
            // becomes 0x00010004.
            if (sOps.Length > 2)
            {
                uint.TryParse(sOps.Substring(2), System.Globalization.NumberStyles.HexNumber, null, out ops);
            }
            //convert support image
            ops |= 0x00010000;

            SolidBrush bbkColor = new SolidBrush(cbk);
            RichTxtDraw dw = null;

            System.Windows.Forms.RichTextBox rtfor = new System.Windows.Forms.RichTextBox();
            rtfor.DetectUrls = false;
            rtfor.BackColor = cbk;
            rtfor.BorderStyle = System.Windows.Forms.BorderStyle.None;
            rtfor.Font = new System.Drawing.Font("Tahoma", 9F);
            rtfor.ForeColor = System.Drawing.Color.White;
            rtfor.Margin = new System.Windows.Forms.Padding(0);
            rtfor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedBoth;

            rtfor.Size = new System.Drawing.Size(iw, ih);
            // FileShare.ReadWrite lets the file be read while another program holds it open for
            // writing.
            FileStream fs = new FileStream(sfile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            try
            {
                rtfor.LoadFile(fs, RichTextBoxStreamType.RichText);
            }
            finally
            {
                if (fs != null)
                {
                    fs.Dispose();
                }
            }

            // bup is 1 when the matter's entry effect id is 0x00000002; any other value of bup
            // produces no image and the method still returns true.
            switch (bup)
            {
                case 0:
                    //convert bmp
                    int igr = 0, st = 0, ig = 0;
                    dw = new RichTxtDraw(rtfor.Handle, iw, ih);

                    // Pages are rendered from character position st; each ToFile call draws one
                    // page and returns where the next begins.
                    while (st >= 0 && st < rtfor.TextLength)
                    {
                        // Progress is the share of text already rendered: 1500 of 2000 characters
                        // gives 75, capped at 95.
                        igr = st * 100 / rtfor.TextLength;
                        if (igr >= 95)
                        {
                            igr = 95;
                        }

                        SysApi.PostMessage(ihand, SysApi.WM_USER + 1, igr, -1);
                        if (bCancel)
                        {
                            rtfor.Dispose();
                            return false;
                        }

                        xesource = xematt.OwnerDocument.CreateElement("source");
                        // bType 0 writes the absolute bitmap path into the source and skips the
                        // list; bType 1 writes the path relative to sDirPre and records it.
                        switch (bType)
                        {
                            case 0:
                                sFile = sDirPre + sTemGuid + ig.ToString() + ".bmp";

                                xesource.InnerText = sFile;
                                break;
                            case 1:
                                sFrist = sKey + "/" + sTemGuid + ig.ToString() + ".bmp";
                                CreateList(sFrist);

                                sFile = sDirPre + sFrist;
                                xesource.InnerText = sFrist;
                                break;
                        }

                        int stOld = st;
                        st = dw.ToFile(bbkColor, st, -1, sFile);

                        xematt.AppendChild(xesource);
                        xesource.SetAttribute("type", "0x00000001");
                        xesource.SetAttribute("options", string.Format("0x{0}", ops.ToString("X8")));
                        if (sLen.Length > 0)
                        {
                            xesource.SetAttribute("length", sLen);
                        }

                        // Stops when the renderer makes no progress or passes the end of the text,
                        // which guards against an endless loop.
                        if (st <= stOld || st > rtfor.TextLength)
                        {
                            break;
                        }
                        ig++;
                    }
                    break;
                case 1:
                    rtfor.Width = iw;
                    rtfor.Height = ih;
                    //convert only one
                    string flag = "/*" + Guid.NewGuid().ToString() + "*/";
                    // Form-feed characters are removed so the text is laid out as one continuous
                    // page.
                    while (rtfor.Text.Contains("\f"))
                    {
                        igr = rtfor.Text.IndexOf('\f');
                        rtfor.Select(igr, 1);
                        rtfor.SelectedRtf = null;
                    }
                    rtfor.AppendText("\r\n\n\n" + flag);

                    //find the position
                    st = rtfor.Find(flag);
                    rtfor.Select(0, 0);
                    rtfor.Focus();
                    System.Drawing.Point point = new System.Drawing.Point();
                    point = rtfor.GetPositionFromCharIndex(st);
                    // A unique marker appended after three extra line breaks gives the vertical
                    // position of the end of the text, and the box height is set to it.
                    rtfor.Height = point.Y;
                    // Undo reverts the last edit, taking the appended marker back out of the text
                    // before it is drawn.
                    rtfor.Undo();
                    //convert here
                    xesource = xematt.OwnerDocument.CreateElement("source");
                    switch (bType)
                    {
                        case 0:
                            sFile = sDirPre + sTemGuid + ".bmp";
                            xesource.InnerText = sFile;
                            break;
                        case 1:
                            sFrist = sKey + "/" + sTemGuid + ".bmp";
                            CreateList(sFrist);
                            sFile = sDirPre + sFrist;
                            xesource.InnerText = sFrist;
                            break;
                    }

                    // 500 extra pixels make sure the whole text is drawn; castRedundancyHeight
                    // then trims the blank rows.
                    dw = new RichTxtDraw(rtfor.Handle, iw, rtfor.Height + 500);
                    dw.ToFile(bbkColor, 0, -1, sFile);
                    castRedundancyHeight(sFile, rtfor.BackColor);

                    xematt.AppendChild(xesource);
                    xesource.SetAttribute("type", "0x00000001");
                    xesource.SetAttribute("options", string.Format("0x{0}", ops.ToString("X8")));
                    if (sLen.Length > 0)
                    {
                        xesource.SetAttribute("length", sLen);
                    }
                    break;


            }

            rtfor.Clear();
            rtfor.Dispose();
            dw = null;

            return true;
        }

        /// <summary>
        /// Cut the blank rows below the text from a rendered picture.
        /// </summary>
        /// <param name="fileName">生成图片</param>
        /// <param name="backColor">背景色</param>
        private void castRedundancyHeight(string fileName, Color backColor)
        {
            // Crops a rendered bitmap at the first row below the last text line that is all
            // background, overwriting the file.
            Bitmap bit = (Bitmap)Bitmap.FromFile(fileName);

            Color p = new Color();
            int endY = 0;
            int backcolor432 = backColor.ToArgb();
            // Scans from the bottom upward at sampled columns: a width of 800 gives a step of 50,
            // so x runs 8, 58 up to 758. The first non-background sample marks endY as the last
            // row holding text.
            for (int y = bit.Height - 1; y > 0; y--)
            {
                for (int x = 8; x < bit.Width - 1; x += (bit.Width / 16))
                {
                    try
                    {
                        p = bit.GetPixel(x, y);
                    }
                    catch
                    {
                        MessageBox.Show("像素点获取有误");
                    }
                    if (p.ToArgb() != backcolor432)
                    {
                        endY = y;
                        y = 0;
                        break;
                    }
                }
            }

            bool isCenter = false;
            // From the row below endY, the first row with no non-background pixel at all becomes
            // the new height.
            for (int y = endY + 1; y < bit.Height; y++)
            {
                for (int x = 0; x < bit.Width; x++)
                {
                    try
                    {
                        p = bit.GetPixel(x, y);
                    }
                    catch
                    {
                        MessageBox.Show("像素点获取有误");
                    }
                    if (p.ToArgb() != backcolor432)
                    {
                        isCenter = true;
                        break;
                    }
                }
                if (!isCenter)
                {
                    endY = y;
                    break;
                }
                isCenter = false;
            }

            // Drawing the original at the origin into the smaller bitmap crops off everything
            // below endY.
            Bitmap img = new Bitmap(bit.Width, endY);
            Graphics g = Graphics.FromImage(img);
            g.DrawImage(bit, new System.Drawing.Point(0, 0));
            // Bitmap.FromFile keeps the file locked until disposal, so the source is disposed
            // before saving over the same path.
            bit.Dispose();
            img.Save(fileName, System.Drawing.Imaging.ImageFormat.Bmp);
            img.Dispose();
        }

        /// <summary>
        /// prepare word
        /// </summary>
        /// <param name="sfile">word file path</param>
        /// <param name="imod">prepare type</param>
        /// <returns>convert State</returns>
        private bool PrepareWord(XmlElement xematt, string sfile, int imod, int iw, int ih, Color cbk)
        {
            // Renders each page of a Word document through MSWord into a bitmap and appends one
            // source per page. A count of zero pages yields true with no sources.
            XmlElement xesource = null;
            bool bres = false;							//function result
            string sRes = null;
            string sFirst = System.Guid.NewGuid().ToString("N");	//resources first guid;
            string sFile = null;

            string sOps = xematt.GetAttribute("_ops");
            uint ops = 0;
            if (sOps.Length > 2)
            {
                uint.TryParse(sOps.Substring(2), System.Globalization.NumberStyles.HexNumber, null, out ops);
            }
            //convert support image
            ops |= 0x00010000;

            MSWord word = new MSWord();
            if (!word.Init())
            {
                return false;
            }

            int it, oi;
            if (word.Open(sfile))
            {
                if (word.OutputInit(imod, ihand, cbk, iw, ih))
                {
                    // Page count as reported after OutputInit; pages are numbered from 1.
                    it = word.InitPageSize();
                    oi = 0;
                    bres = true;
                    //convert all page
                    for (int i = 1; i <= it; i++)
                    {
                        // For 7 pages, page 3 reports 42 and page 7 reports 100, capped to 95.
                        oi = i * 100 / it;
                        if (oi >= 95)
                        {
                            oi = 95;
                        }
                        SysApi.PostMessage(ihand, SysApi.WM_USER + 1, oi, -1);
                        if (bCancel)
                        {
                            bres = false;
                            break;
                        }
                        //
                        // Create the source element always
                        xesource = xematt.OwnerDocument.CreateElement("source");

                        bool bOut = true;
                        switch (bType)
                        {
                            case 0:
                                //gen convert name
                                sFile = sDirPre + sFirst + i + ".bmp";

                                if (!word.OutputBMP(i, sFile))
                                {
                                    bOut = false;
                                    break;
                                }
                                //set resource
                                xesource.InnerText = sFile;
                                break;
                            case 1:
                                //gen convert name
                                sRes = sKey + "/" + sFirst + i + ".bmp";
                                sFile = sDirPre + sRes;

                                if (!word.OutputBMP(i, sFile))
                                {
                                    bOut = false;
                                    break;
                                }
                                //Add Resource
                                CreateList(sRes);

                                //set resource
                                xesource.InnerText = sRes;
                                break;
                        }
                        if (!bOut)
                        {
                            bres = false;
                            break;
                        }

                        xematt.AppendChild(xesource);
                        xesource.SetAttribute("type", "0x00000001");
                        // The source also keeps the absolute bitmap path under an attribute named
                        // after the render mode, such as c_2.
                        xesource.SetAttribute("c_" + imod, sFile);
                        xesource.SetAttribute("options", string.Format("0x{0}", ops.ToString("X8")));
                        xesource.SetAttribute("length", "1");
                    }

                    // Cleanup runs in reverse order of setup; Free runs whenever Init succeeded,
                    // even if opening failed.
                    word.OutputFree();
                }
                word.Close();
            }
            word.Free();

            return bres;
        }

        /// <summary>
        /// prepare start excel file to image
        /// </summary>
        /// <param name="sfile">excel file path</param>
        /// <param name="imod">convert type</param>
        /// <param name="iview"></param>
        /// <param name="iw">display width</param>
        /// <param name="ih">display height</param>
        /// <returns></returns>
        private bool PrepareExcel(XmlElement xematt, string sfile, int imod, int iview, int iw, int ih, Color cbk)
        {
            // Renders an Excel workbook through MSExcel one image at a time until OutputBMP fails,
            // which counts as the normal end; iview is passed to OutputInit and then reused as the
            // image number starting at 1.
            XmlElement xesource = null;
            bool bres = false;
            string sRes = null;
            string sDirName = System.Guid.NewGuid().ToString("N");
            string sDestName = null;

            string sOps = xematt.GetAttribute("_ops");
            uint ops = 0;
            if (sOps.Length > 2)
            {
                uint.TryParse(sOps.Substring(2), System.Globalization.NumberStyles.HexNumber, null, out ops);
            }
            //convert support image
            ops |= 0x00010000;

            MSExcel excel = new MSExcel();
            if (!excel.Init())
            {
                return false;
            }

            int it, oi;
            if (excel.Open(sfile))
            {
                if (excel.OutputInit(imod, iview, ihand, cbk, iw, ih))
                {
                    // The image count is not known in advance, so progress starts at 50, rises by
                    // one per image and stops at 95.
                    it = 50;
                    oi = 0;
                    //readline
                    iview = 1;
                    for (;;)
                    {
                        oi = it++;
                        if (oi >= 95)
                        {
                            oi = 95;
                        }
                        SysApi.PostMessage(ihand, SysApi.WM_USER + 1, oi, -1);
                        if (bCancel)
                        {
                            break;
                        }
                        //
                        // Create the source element always
                        xesource = xematt.OwnerDocument.CreateElement("source");

                        bool bDone = false;
                        switch (bType)
                        {
                            case 0:
                                //gen convert name
                                sDestName = sDirPre + sDirName + iview + ".bmp";

                                // A failed output ends the loop with success; the source created
                                // for that pass is not appended.
                                if (!excel.OutputBMP(sDestName))
                                {
                                    bDone = true;
                                    break;
                                }
                                //set resource
                                xesource.InnerText = sDestName;
                                break;
                            case 1:
                                //gen convert name
                                sRes = sKey + "/" + sDirName + iview + ".bmp";
                                sDestName = sDirPre + sRes;

                                if (!excel.OutputBMP(sDestName))
                                {
                                    bDone = true;
                                    break;
                                }
                                //Add Resource
                                CreateList(sRes);

                                //set resource
                                xesource.InnerText = sRes;
                                break;
                        }
                        //no more sheet page
                        if (bDone)
                        {
                            bres = true;
                            break;
                        }

                        xematt.AppendChild(xesource);
                        xesource.SetAttribute("type", "0x00000001");
                        xesource.SetAttribute("c_" + imod, sDestName);
                        xesource.SetAttribute("options", string.Format("0x{0}", ops.ToString("X8")));
                        xesource.SetAttribute("length", "1");
                        iview++;
                    }

                    excel.OutputFree();
                }
                excel.Close();
            }
            excel.Free();

            return bres;
        }
        /// <summary>
        /// prepare start ppt file to image
        /// </summary>
        /// <param name="sfile">ppt file path</param>
        /// <param name="imod">convert type</param>
        /// <returns>the result to return success</returns>
        private bool PreparePPT(XmlElement xematt, string sfile, int imod, int iw, int ih, Color cbk)
        {
            // Renders each slide of a PowerPoint file through MSPowerPoint into a bitmap and
            // appends one source per slide. Unlike the Word and Excel paths, the options are
            // written as read from _ops, without the image bit.
            XmlElement xesource = null;
            bool bres = false;
            string sRes = null;
            string sFirst = System.Guid.NewGuid().ToString("N");
            string sFile = null;

            string sOps = xematt.GetAttribute("_ops");
            uint ops = 0;
            if (sOps.Length > 2)
            {
                uint.TryParse(sOps.Substring(2), System.Globalization.NumberStyles.HexNumber, null, out ops);
            }

            MSPowerPoint ppt = new MSPowerPoint();
            if (!ppt.Init())
            {
                return false;
            }

            int it, oi;
            if (ppt.Open(sfile))
            {
                if (ppt.OutputInit(imod, cbk, iw, ih))
                {
                    // Number of images to produce; zero skips the loop and returns true with no
                    // sources.
                    it = ppt.GetOutputCount();
                    oi = 0;
                    bres = true;
                    //convert all page
                    for (int i = 1; i <= it; i++)
                    {
                        oi = i * 100 / it;
                        if (oi >= 95)
                        {
                            oi = 95;
                        }
                        SysApi.PostMessage(ihand, SysApi.WM_USER + 1, oi, -1);
                        if (bCancel)
                        {
                            bres = false;
                            break;
                        }
                        //
                        // Create the source element always
                        xesource = xematt.OwnerDocument.CreateElement("source");

                        bool bOut = true;
                        switch (bType)
                        {
                            case 0:
                                //gen convert name
                                sFile = sDirPre + sFirst + i + ".bmp";

                                if (!ppt.OutputBMP(i, sFile))
                                {
                                    bOut = false;
                                    break;
                                }
                                //set resource
                                xesource.InnerText = sFile;
                                break;
                            case 1:
                                //gen convert name
                                sRes = sKey + "/" + sFirst + i + ".bmp";
                                sFile = sDirPre + sRes;

                                if (!ppt.OutputBMP(i, sFile))
                                {
                                    bOut = false;
                                    break;
                                }
                                //Add Resource
                                CreateList(sRes);

                                //set resource
                                xesource.InnerText = sRes;
                                break;
                        }
                        if (!bOut)
                        {
                            bres = false;
                            break;
                        }

                        xematt.AppendChild(xesource);
                        xesource.SetAttribute("type", "0x00000001");
                        xesource.SetAttribute("c_" + imod, sFile);
                        xesource.SetAttribute("options", string.Format("0x{0}", ops.ToString("X8")));
                        xesource.SetAttribute("length", "1");
                    }

                    ppt.OutputFree();
                }
                ppt.Close();
            }
            ppt.Free();

            return bres;
        }
        #endregion
    }
}
