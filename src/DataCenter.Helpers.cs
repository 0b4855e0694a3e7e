using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using elvelia.FunctionClass;
using elvelia.UIForm;
using elvelia.PopForm;
using elvelia.Transform;

namespace elvelia
{
    public partial class DataCenter
    {
        #region 消息框
        private delegate DialogResult ShowDigSyn(string stitle, string stxt, int iimg, int ishow, Control owner);
        /// <summary>
        /// 消息框: msgform (MsgTip) with title (null = "msgtip"), text, icon (0 none, 1 warn, 2 error,
        /// 3 info, 4 question) and buttons (1 OK, 4 OK+No, 5 OK+Cancel, ... see MsgTip.SetData).
        /// Called from a worker thread, the dialog is shown on the thread of the owner (or of the
        /// main window) through Invoke.
        /// </summary>
        public static DialogResult ShowDig(string stitle, string stxt, int iimg, int ishow, Control owner = null)
        {
            Control ctrl = (owner != null && owner.IsHandleCreated) ? owner : uiMain;
            if (ctrl != null && ctrl.IsHandleCreated && ctrl.InvokeRequired)
            {
                return (DialogResult)ctrl.Invoke(new ShowDigSyn(ShowDig), stitle, stxt, iimg, ishow, owner);
            }
            // A message shown while another one is open gets its own box.
            MsgTip tip = (msgform == null || msgform.Visible) ? new MsgTip() : msgform;
            tip.SetData(stitle, stxt, iimg, ishow);
            return tip.ShowDialog(owner);
        }
        #endregion

        #region 当前编辑窗口
        /// <summary>
        /// 内容改变：刷新当前编辑窗口的预览（并标记已修改）
        /// </summary>
        public static void RefreshXmml()
        {
            if (uiEditPlay != null)
                uiEditPlay.RefreshXmml(10);
        }
        /// <summary>
        /// 节目已修改（并触发出错保存）
        /// </summary>
        public static void XmmlUpdate()
        {
            if (uiEditPlay != null)
                uiEditPlay.XmmlUpdate(true);
        }
        public static ucWindow GetWindowUI()
        {
            return UCProperty.GetWindowUI();
        }
        /// <summary>
        /// 清空当前选择：0 场景、窗口、素材；1 窗口、素材；2 素材
        /// </summary>
        public void SetXmlNodeNull(byte level)
        {
            switch (level)
            {
                case 0:
                    uiEditPlay.xeScene = null;
                    goto case 1;
                case 1:
                    uiEditPlay.xeWindow = null;
                    goto case 2;
                case 2:
                    uiEditPlay.xeMatter = null;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Empties an editing window before a program is created or loaded into it (all modes of
        /// CreateProgram alike). A null window is a new one and has nothing to clear.
        /// </summary>
        private void ClearEditXmml(byte bmode, EditPlay edit)
        {
            if (edit == null)
                return;
            edit.ClearEdit();
            edit.ClearSceneFile();
            edit.selectedNode = null;
            edit._sSelectNodeID = null;
            edit.xeScene = null;
            edit.xeWindow = null;
            edit.xeMatter = null;
        }
        /// <summary>
        /// 设置所有编辑窗口的置顶方式：0 不置顶，1 置顶，2 播放时置顶
        /// </summary>
        public void SetEditWinTop(byte bmode)
        {
            foreach (EditPlay edit in DirScreens.Keys)
            {
                edit.BTopState = bmode;
            }
            if (uiMain != null && uiEditPlay != null)
                uiMain.SetTopState(uiEditPlay.BTopState == 1);
        }
        #endregion

        #region 节点位置
        public static void MoveElementPrevious(XmlElement xe)
        {
            XmlOperate.MoveNodeUpOrDown(xe, 0);
        }
        public static void MoveElementNext(XmlElement xe)
        {
            XmlOperate.MoveNodeUpOrDown(xe, 1);
        }
        /// <summary>
        /// Position of the element among the elements of its parent, or -1.
        /// </summary>
        public static int QueryElementIndex(XmlElement xe)
        {
            if (xe == null || xe.ParentNode == null)
                return -1;
            int index = 0;
            foreach (XmlNode xn in xe.ParentNode.ChildNodes)
            {
                if (xn == xe)
                    return index;
                if (xn is XmlElement)
                    index++;
            }
            return -1;
        }
        /// <summary>
        /// Position of the window in its scene, the order of EditPlay's window rectangles, or -1.
        /// </summary>
        public static int QueryWindowIndex(XmlElement xewindow)
        {
            return QueryElementIndex(xewindow);
        }
        #endregion

        #region 树
        /// <summary>
        /// One tree node per scene of the program (with its windows and matters); tnselect is the
        /// node whose element has the _id sselectid.
        /// </summary>
        public bool XmlToTree(XmlElement xeprogram, out List<TreeNode> lsttn, out TreeNode tnselect, string sselectid)
        {
            lsttn = new List<TreeNode>();
            tnselect = null;
            if (xeprogram == null || uiTree == null)
                return false;
            foreach (XmlNode xn in xeprogram.ChildNodes)
            {
                XmlElement xescene = xn as XmlElement;
                if (xescene == null || xescene.Name != "scene")
                    continue;
                TreeNode tn = uiTree.XmlToTreeNode(xescene, lsttn.Count);
                if (tn == null)
                    continue;
                lsttn.Add(tn);
                if (tnselect == null && !string.IsNullOrEmpty(sselectid))
                    tnselect = FindTreeNodeById(tn, sselectid);
            }
            return true;
        }
        private static TreeNode FindTreeNodeById(TreeNode tn, string sid)
        {
            XmlElement xe = tn.Tag as XmlElement;
            if (xe != null && xe.GetAttribute("_id") == sid)
                return tn;
            foreach (TreeNode tnsub in tn.Nodes)
            {
                TreeNode tnfind = FindTreeNodeById(tnsub, sid);
                if (tnfind != null)
                    return tnfind;
            }
            return null;
        }
        #endregion

        #region 复制、粘贴
        /// <summary>
        /// 复制：keeps a copy of the scene, window or matter, detached from its program.
        /// </summary>
        public bool CopyElement(XmlElement xe)
        {
            if (xe == null)
                return false;
            switch (xe.Name)
            {
                case "scene":
                case "window":
                case "matter":
                    break;
                default:
                    return false;
            }
            XmlDocument xdoc = new XmlDocument();
            xeCopy = (XmlElement)xdoc.ImportNode(xe, true);
            xdoc.AppendChild(xeCopy);
            return true;
        }
        /// <summary>
        /// 粘贴：adds a copy of xeCopy with new ids and its own text files. A scene goes to the end
        /// of the program, a window into the current scene, a matter into the current window.
        /// ilevel is the tree level of the selected node, -1 for an empty tree.
        /// </summary>
        public void PasteElements(int ilevel)
        {
            if (xeCopy == null || uiEditPlay == null)
                return;
            XmlElement xeparent = null;
            switch (xeCopy.Name)
            {
                case "scene":
                    if (uiEditPlay.xeProgram == null)
                        CreateProgram(2, null, uiEditPlay, Rectangle.Empty);
                    xeparent = uiEditPlay.xeProgram;
                    break;
                case "window":
                    if (ilevel < 0)
                        return;
                    xeparent = uiEditPlay.xeScene;
                    break;
                case "matter":
                    if (ilevel < 1)
                        return;
                    xeparent = uiEditPlay.xeWindow;
                    break;
                default:
                    return;
            }
            if (xeparent == null)
                return;
            ResetXmlID();
            XmlElement xeNew = (XmlElement)xeparent.OwnerDocument.ImportNode(xeCopy, true);
            changeAndCopyRtfFile(xeNew.Name, xeNew);
            switch (xeNew.Name)
            {
                case "scene":
                    xeparent.AppendChild(xeNew);
                    uiTree.AppendScene(xeNew);
                    break;
                case "window":
                    xeparent.AppendChild(xeNew);
                    uiEditPlay.AddWindowRect(xeNew);
                    uiTree.AppendWindow(xeNew);
                    break;
                case "matter":
                    // The tree decides whether the window takes this matter.
                    if (uiTree.AppendMatter(xeNew))
                        xeparent.AppendChild(xeNew);
                    break;
            }
        }
        /// <summary>
        /// The named child of a matter (e.g. "effect"), appended when it does not exist.
        /// </summary>
        public XmlElement SetMatterSubitem(XmlElement xematter, string sname)
        {
            XmlOperate.AppendXmlByName(xematter, sname, 0);
            return XmlOperate.GetXmlByName(xematter, sname, 0);
        }
        #endregion

        #region face.xml
        /// <summary>
        /// OpenFileDialog filter of a designer, from face.xml's "filter" child (mode 4), e.g.
        /// &lt;picture&gt;Picture|*.jpg;*.bmp;*.png&lt;/picture&gt;. Unknown designers allow every file.
        /// </summary>
        public static string GetFaceFilter(string sdesigner)
        {
            if (dirFilter == null)
                dirFilter = new Dictionary<string, string>();
            string sfilter = null;
            if (sdesigner != null && !dirFilter.TryGetValue(sdesigner, out sfilter))
            {
                sfilter = GetValueByKey(sdesigner, 4);
                if (sfilter != null)
                    sfilter = sfilter.Trim();
                dirFilter[sdesigner] = sfilter;
            }
            if (string.IsNullOrEmpty(sfilter))
                return "*.*|*.*";
            return sfilter;
        }
        /// <summary>
        /// Level ("1" decoder, "2" player), code and designer of a file, from face.xml's "type"
        /// child (mode 5): one element per lower-case extension holding "level,code,designer",
        /// e.g. &lt;jpg&gt;1,0x0047504A,picture&lt;/jpg&gt;. Unknown types leave the values as they are.
        /// </summary>
        public static void FaceParseSource(string sfile, ref string slevel, ref string scode, ref string sdesigner)
        {
            if (string.IsNullOrEmpty(sfile))
                return;
            string sext = Path.GetExtension(sfile).TrimStart('.').ToLower();
            if (sext.Length < 1)
                return;
            string[] svals = GetValuesByKey(sext, 5);
            if (svals == null || svals.Length < 3)
                return;
            slevel = svals[0].Trim();
            scode = svals[1].Trim();
            sdesigner = svals[2].Trim();
        }
        #endregion

        #region 控件值
        /// <summary>
        /// The value kept inside the control's range.
        /// </summary>
        public static decimal GetControlValue(NumericUpDown nud, int ival)
        {
            decimal dval = ival;
            if (dval < nud.Minimum)
                dval = nud.Minimum;
            if (dval > nud.Maximum)
                dval = nud.Maximum;
            return dval;
        }
        /// <summary>
        /// An index of the combo box's items (-1 when it has none).
        /// </summary>
        public static int GetControlValue(ComboBox cbo, int ival)
        {
            if (ival >= cbo.Items.Count)
                ival = cbo.Items.Count - 1;
            if (ival < 0)
                ival = cbo.Items.Count > 0 ? 0 : -1;
            return ival;
        }
        #endregion

        #region 字体文件
        // {face, file, index} of the installed TrueType/OpenType fonts
        private static List<string[]> lstFontFiles = null;
        private static Dictionary<string, string[]> dirFontFace = new Dictionary<string, string[]>();
        private static List<string[]> GetFontFiles()
        {
            if (lstFontFiles != null)
                return lstFontFiles;
            lstFontFiles = new List<string[]>();
            try
            {
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                {
                    // "Cambria & Cambria Math (TrueType)" = "cambria.ttc": the faces of a collection in order
                    Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows NT\\CurrentVersion\\Fonts");
                    if (key == null)
                        return lstFontFiles;
                    string sdir = Environment.GetFolderPath(Environment.SpecialFolder.Fonts);
                    foreach (string sname in key.GetValueNames())
                    {
                        string sfile = key.GetValue(sname) as string;
                        if (string.IsNullOrEmpty(sfile))
                            continue;
                        if (!Path.IsPathRooted(sfile))
                            sfile = Path.Combine(sdir, sfile);
                        string sfaces = sname;
                        int ipos = sfaces.LastIndexOf(" (");
                        if (ipos > 0)
                            sfaces = sfaces.Substring(0, ipos);
                        string[] faces = sfaces.Split(new string[] { " & " }, StringSplitOptions.None);
                        for (int i = 0; i < faces.Length; i++)
                            AddFontFile(faces[i], sfile, i.ToString());
                    }
                    key.Close();
                }
                else
                {
                    // fontconfig: one line per face of a file, its families separated by ','
                    foreach (string sline in RunFontConfig("fc-list", "--format \"%{file}\\t%{index}\\t%{family}\\n\""))
                    {
                        string[] sparts = sline.Split('\t');
                        if (sparts.Length < 3)
                            continue;
                        foreach (string sface in sparts[2].Split(','))
                            AddFontFile(sface, sparts[0], sparts[1]);
                    }
                }
            }
            catch
            {
            }
            return lstFontFiles;
        }
        private static void AddFontFile(string sface, string sfile, string sindex)
        {
            switch (Path.GetExtension(sfile).ToLower())
            {
                case ".ttf":
                case ".ttc":
                case ".otf":
                    lstFontFiles.Add(new string[] { sface.Trim(), sfile, sindex.Trim() });
                    break;
                default:
                    break;
            }
        }
        private static List<string> RunFontConfig(string sexe, string sargs)
        {
            List<string> lines = new List<string>();
            ProcessStartInfo psi = new ProcessStartInfo(sexe, sargs);
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.CreateNoWindow = true;
            using (Process p = Process.Start(psi))
            {
                string sline;
                while ((sline = p.StandardOutput.ReadLine()) != null)
                    lines.Add(sline);
                p.WaitForExit();
            }
            return lines;
        }
        /// <summary>
        /// 字体名称 -&gt; 字体文件及其在文件中的序号（找不到时为空串及 -1）. On Windows the Fonts
        /// of the registry; elsewhere the face fontconfig matches to the name (its regular style).
        /// </summary>
        public static void GetFontFile(string sface, out string sfile, out int index)
        {
            sfile = string.Empty;
            index = -1;
            if (string.IsNullOrEmpty(sface))
                return;
            string[] sfound = null;
            if (!dirFontFace.TryGetValue(sface, out sfound))
            {
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                {
                    foreach (string[] sfont in GetFontFiles())
                    {
                        if (string.Compare(sfont[0], sface, true) == 0)
                        {
                            sfound = sfont;
                            break;
                        }
                    }
                }
                else
                {
                    try
                    {
                        // a pattern escapes '-', ':' and ','; fontconfig answers its fallback font
                        // for an unknown name, so the family must be the one asked for
                        string spattern = sface.Replace("\\", "\\\\").Replace("-", "\\-").Replace(":", "\\:").Replace(",", "\\,").Replace("\"", "\\\"");
                        foreach (string sline in RunFontConfig("fc-match", "--format \"%{file}\\t%{index}\\t%{family}\" \"" + spattern + "\""))
                        {
                            string[] sparts = sline.Split('\t');
                            if (sparts.Length < 3)
                                continue;
                            foreach (string sfamily in sparts[2].Split(','))
                            {
                                if (string.Compare(sfamily.Trim(), sface, true) == 0)
                                    sfound = new string[] { sface, sparts[0], sparts[1] };
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                dirFontFace[sface] = sfound;
            }
            if (sfound == null)
                return;
            sfile = sfound[1];
            int.TryParse(sfound[2], out index);
        }
        /// <summary>
        /// 字体文件（或其文件名）及序号 -&gt; 字体名称；找不到时 sface 为所给的名称
        /// </summary>
        public static void GetFontName(string sfile, int index, out string sface)
        {
            sface = sfile;
            if (string.IsNullOrEmpty(sfile))
                return;
            string sname = Path.GetFileName(sfile);
            foreach (string[] sfont in GetFontFiles())
            {
                if (string.Compare(Path.GetFileName(sfont[1]), sname, true) == 0 && sfont[2] == index.ToString())
                {
                    sface = sfont[0];
                    return;
                }
            }
        }
        #endregion

        #region 终端
        /// <summary>
        /// 搜索局域网内的终端 (HostSearch): bSearch keeps the found hosts as the searched hosts
        /// (Ahosts), bSet puts them into the host list, bThread searches beside the caller.
        /// </summary>
        public void SearchAsynHost(bool bSearch, bool bSet, bool bThread)
        {
            if (!bThread)
            {
                SearchASynHost(bSearch, bSet, false, false);
                return;
            }
            System.Threading.Thread thread = new System.Threading.Thread(() => SearchASynHost(bSearch, bSet, false, false));
            thread.IsBackground = true;
            thread.SetApartmentState(System.Threading.ApartmentState.STA);
            thread.Start();
        }
        /// <summary>
        /// 搜索局域网内的终端, true when a host answered. bsearch: the searched hosts (Ahosts)
        /// become the hosts of this search; bvis: the hosts found are added to (or updated in) the
        /// host list; tip: says so when no host answered; bShowSearchResult: opens the list
        /// that got the hosts. With neither list to fill nothing is searched.
        /// </summary>
        public bool SearchASynHost(bool bsearch, bool bvis, bool tip, bool bShowSearchResult)
        {
            if (!bsearch && !bvis)
                return false;
            if (bsearch)
            {
                while (xeAsynLedHost.HasChildNodes)
                    xeAsynLedHost.RemoveChild(xeAsynLedHost.FirstChild);
            }
            XmlElement xeList = bvis ? xeHosts : xeAsynLedHost;
            HostSearch hs = new HostSearch(this, xeList);
            hs.ShowDialog();
            List<List<string>> lstFound = hs.listhost;
            hs.Dispose();
            if (bsearch && bvis)
            {
                foreach (XmlElement xehost in xeHosts.ChildNodes)
                {
                    foreach (List<string> lsthost in lstFound)
                    {
                        if (lsthost[0] == xehost.GetAttribute("id"))
                        {
                            xeAsynLedHost.AppendChild(xeAsynLedHost.OwnerDocument.ImportNode(xehost, true));
                            break;
                        }
                    }
                }
            }
            if (bvis)
                bSearched = true;
            if (lstFound.Count < 1 && tip)
            {
                ShowDig(null, GetValueByKey("nohostfound", 3), 3, 1, uiMain);
            }
            if (bShowSearchResult)
            {
                HostList hl = new HostList(this, xeList, 0, null, null);
                hl.ShowDialog(uiMain);
                hl.Dispose();
            }
            return lstFound.Count > 0;
        }
        /// <summary>
        /// 从终端清单中删除
        /// </summary>
        public static void RemoveHost(XmlElement xehost)
        {
            if (xehost != null && xehost.ParentNode != null)
                xehost.ParentNode.RemoveChild(xehost);
        }
        /// <summary>
        /// Splits a host's media.xmml into its media part (xmedia) and its page/plan part (xplay),
        /// and lists the files they use (source texts and font files, as written and by name),
        /// which must stay on the host.
        /// </summary>
        public static void CompHostXmml(string sfile, out XmlElement xmedia, out XmlElement xplay, out List<string> lstkeep)
        {
            xmedia = null;
            xplay = null;
            lstkeep = new List<string>();
            XmlDocument xdoc = new XmlDocument();
            xdoc.XmlResolver = null;
            try
            {
                xdoc.Load(sfile);
            }
            catch
            {
                return;
            }
            if (xdoc.DocumentElement == null)
                return;
            foreach (XmlNode xn in xdoc.DocumentElement.ChildNodes)
            {
                if (xn.Name == "xmedia" && xmedia == null)
                    xmedia = (XmlElement)xn;
                else if (xn.Name == "xplay" && xplay == null)
                    xplay = (XmlElement)xn;
            }
            foreach (XmlElement xepart in new XmlElement[] { xmedia, xplay })
            {
                if (xepart == null)
                    continue;
                foreach (XmlElement xe in xepart.GetElementsByTagName("*"))
                {
                    if (xe.Name == "source")
                        AddKeepFile(lstkeep, xe.InnerText);
                    AddKeepFile(lstkeep, xe.GetAttribute("file"));
                }
            }
        }
        private static void AddKeepFile(List<string> lstkeep, string sfile)
        {
            if (sfile == null || sfile.Trim().Length < 1)
                return;
            sfile = sfile.Trim().Replace('\\', '/');
            if (!lstkeep.Contains(sfile))
                lstkeep.Add(sfile);
            string sname = sfile.Substring(sfile.LastIndexOf('/') + 1);
            if (sname.Length > 0 && !lstkeep.Contains(sname))
                lstkeep.Add(sname);
        }
        #endregion

        #region 节目文件
        /// <summary>
        /// 最近打开的节目单：the file goes first, once; the list keeps 10 (saved as RecordXmmls).
        /// </summary>
        public void AppendRecords(string sfile)
        {
            if (string.IsNullOrEmpty(sfile))
                return;
            if (lstRecordXmml == null)
                lstRecordXmml = new List<string>();
            lstRecordXmml.Remove(sfile);
            lstRecordXmml.Insert(0, sfile);
            while (lstRecordXmml.Count > 10)
                lstRecordXmml.RemoveAt(lstRecordXmml.Count - 1);
        }
        /// <summary>
        /// Makes the files of one scene of a play copy local: relative paths become the absolute
        /// paths they name (from the folder of the screen's program file, else sAbsDir), so the
        /// copy plays from the temp or run folder it is written to. The same for every play copy
        /// (bmode 0 full play, 1 dynamic, 2 atonce, other media).
        /// </summary>
        public void ChangeLocal(XmlElement xescene, EditPlay edit, int icount, byte bmode)
        {
            if (xescene == null)
                return;
            string sdir = sAbsDir;
            if (edit != null && File.Exists(edit.sLoadLastXmml))
                sdir = StringOperate.CheckSlash(Path.GetDirectoryName(edit.sLoadLastXmml));
            SetLocalAttribute(xescene, "_fimg", sdir);
            string smusic = xescene.GetAttribute("_mFiles");
            if (smusic.Length > 0)
            {
                string[] sfiles = smusic.Split(';');
                for (int i = 0; i < sfiles.Length; i++)
                    sfiles[i] = GetLocalFile(sfiles[i], sdir);
                xescene.SetAttribute("_mFiles", string.Join(";", sfiles));
            }
            List<XmlElement> lstxe = new List<XmlElement>();
            foreach (XmlElement xe in xescene.GetElementsByTagName("*"))
                lstxe.Add(xe);
            foreach (XmlElement xe in lstxe)
            {
                SetLocalAttribute(xe, "_source", sdir);
                SetLocalAttribute(xe, "sub_rtf_path", sdir);
                SetLocalAttribute(xe, "_fimg", sdir);
                if (xe.Name == "font")
                    SetLocalAttribute(xe, "file", sdir);
                if (xe.Name == "source" && xe.ChildNodes.Count == 1 && xe.FirstChild is XmlText)
                    xe.InnerText = GetLocalFile(xe.InnerText, sdir);
            }
        }
        private static void SetLocalAttribute(XmlElement xe, string sname, string sdir)
        {
            string sval = xe.GetAttribute(sname);
            if (sval.Length > 0)
                xe.SetAttribute(sname, GetLocalFile(sval, sdir));
        }
        private static string GetLocalFile(string sfile, string sdir)
        {
            if (sfile == null || sfile.Length < 1 || Path.IsPathRooted(sfile) || sdir == null)
                return sfile;
            string sabs = StringOperate.GetAbsolutePath(sfile, sdir);
            return File.Exists(sabs) ? sabs : sfile;
        }
        #endregion

        #region 定时节目
        private System.Windows.Forms.Timer tTiming = null;
        /// <summary>
        /// 定时播放的节目单数（timing list entries of type 0x01）
        /// </summary>
        public int TimeXmmlCount()
        {
            return lstGetTiming().Count;
        }
        /// <summary>
        /// Plays by the timing list: the program of the task due now is loaded into the current
        /// screen (unless it is the one loaded), then the screen plays.
        /// </summary>
        public void SetSynTimingXmml()
        {
            if (uiEditPlay == null)
                return;
            XmlElement xetask = GetTimingNow();
            if (xetask != null)
            {
                string sfile = xetask.GetAttribute("access");
                if (sfile != uiEditPlay.sLoadLastXmml && File.Exists(sfile))
                {
                    // A program still playing is stopped, so the one due is played in its place.
                    uiMain.PlayState("stop", uiEditPlay, false);
                    bTimingXmmlSynSend = true;
                    try
                    {
                        LoadXmmlFile(1, sfile, uiEditPlay, 1, true, Rectangle.Empty);
                    }
                    finally
                    {
                        bTimingXmmlSynSend = false;
                    }
                }
            }
            uiMain.PlayState("play", uiEditPlay, true);
        }
        /// <summary>
        /// While the screen plays, watches the timing list: when another task's program falls
        /// due, it is loaded and played (SetSynTimingXmml). The watch ends when play stops.
        /// </summary>
        public void CheckTimeXmml()
        {
            if (TimeXmmlCount() < 1)
                return;
            if (tTiming == null)
            {
                tTiming = new System.Windows.Forms.Timer();
                tTiming.Interval = 1000;
                tTiming.Tick += new EventHandler(tTiming_Tick);
            }
            tTiming.Enabled = true;
        }
        private void tTiming_Tick(object sender, EventArgs e)
        {
            if (uiEditPlay == null || uiEditPlay.bPlayState == 0)
            {
                tTiming.Enabled = false;
                return;
            }
            if (uiEditPlay.bPlayState != 1)
                return;
            XmlElement xetask = GetTimingNow();
            if (xetask == null || xetask.GetAttribute("access") == uiEditPlay.sLoadLastXmml)
                return;
            SetSynTimingXmml();
        }
        /// <summary>
        /// The first play task whose dates (yyyyMMdd), weekdays (_validweekdays, 1 Monday .. 7
        /// Sunday) and clock range (H:mm:ss) hold now.
        /// </summary>
        private static XmlElement GetTimingNow()
        {
            DateTime now = DateTime.Now;
            string stoday = now.ToString("yyyyMMdd");
            string sweekday = (now.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)now.DayOfWeek).ToString();
            foreach (XmlElement xe in lstGetTiming())
            {
                string sval = xe.GetAttribute("startdate");
                if (sval.Length > 0 && string.CompareOrdinal(stoday, sval) < 0)
                    continue;
                sval = xe.GetAttribute("stopdate");
                if (sval.Length > 0 && string.CompareOrdinal(stoday, sval) > 0)
                    continue;
                sval = xe.GetAttribute("_validweekdays");
                if (sval.Length > 0 && Array.IndexOf(sval.Split(','), sweekday) < 0)
                    continue;
                TimeSpan tsbegin, tsend;
                if (!TimeSpan.TryParse(xe.GetAttribute("beginclock"), out tsbegin) || now.TimeOfDay < tsbegin)
                    continue;
                if (TimeSpan.TryParse(xe.GetAttribute("endclock"), out tsend) && now.TimeOfDay >= tsend)
                    continue;
                return xe;
            }
            return null;
        }
        #endregion
    }
}
