/*
 * Copies a copied scene, window or item element onto fresh run-folder files and ids, writes and
 * applies menu and tree-view shortcut keys, and answers queries over DirScreens, a map of EditPlay
 * keys to XmlElement values. ResetXmlID and makesureHaveFile work on the shared xeCopy field.
 * changeAndCopyRtfFile instead takes its element and kind name as arguments. All three resolve
 * relative paths by prefixing sAbsDir. SaveShortFile builds an XML document with one element per
 * command key, adds comments to mark each group, saves it to sShortFile and pushes each menu key
 * back through uiMain. The EditPlay helpers filter DirScreens by mode, play state or index, and
 * can use uiEditPlay alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Windows.Forms;
using System.IO;
using elvelia.FunctionClass;
using elvelia.SetupForm;
using elvelia.UIForm;

namespace elvelia
{
    public partial class DataCenter
    {
        /// <summary>
        /// Walks a copied element by kind. "scene" looks two levels down, into the children of
        /// windows whose _designer is static, subtitle or rtexts. "window" looks at each direct
        /// child, and "matter" looks at _xmlCopy itself. Static and subtitle items whose
        /// sub_rtf_path file exists, as given or under sAbsDir, are copied into GetRunRtf() under a
        /// new Guid name, and the attributes are repointed. rtext items do the same with _source.
        /// Items whose file is found on neither path are left unchanged, and any other kind name
        /// does nothing.
        /// </summary>
        private void changeAndCopyRtfFile(string _xmlName,XmlElement _xmlCopy)
        {
            // Any exception, such as File.Copy failing or an item with fewer than two child nodes,
            // is swallowed by the empty catch. Items handled before it keep their new paths and
            // copied files, and the rest of the walk is skipped.
            try
            {
                switch(_xmlName)
                {
                    case "scene":
                        // foreach over ChildNodes as XmlElement casts each node, so a comment or
                        // text node among the children throws and ends the whole walk through the
                        // catch.
                        foreach(XmlElement xeWin in _xmlCopy.ChildNodes)
                        {
                            // At window level the filter value is "rtexts", while the inner checks
                            // below test items for "static", "subtitle" and "rtext". A child of a
                            // matching window with any other _designer is skipped.
                            if (xeWin.GetAttribute("_designer") == "static" || xeWin.GetAttribute("_designer") == "subtitle" || xeWin.GetAttribute("_designer") == "rtexts")
                            {
                                foreach(XmlElement _x in xeWin.ChildNodes)
                                {
                                    if (_x.GetAttribute("_designer") == "static")
                                    {
                                        // The stored path is first tried as written, which covers
                                        // absolute paths; only if no file is there is it joined
                                        // with sAbsDir. The join is plain string concatenation, so
                                        // a relative value must fit directly after sAbsDir, with
                                        // sAbsDir supplying any separator.
                                        if (File.Exists(_x.GetAttribute("sub_rtf_path")))
                                        {
                                            // Each item gets its own Guid, so two items copied
                                            // from the same source file still end up with separate
                                            // run-folder files.
                                            Guid g = Guid.NewGuid();
                                            // The new name takes all 32 hex digits of a fresh
                                            // Guid. File.Copy is called without overwrite, so it
                                            // throws if the target name already exists in the run
                                            // folder.
                                            string _rtf = DataCenter.GetRunRtf() + g.ToString("N") + "sub_rtf.rtf";
                                            // Only the bitmap path is recorded here; no bitmap
                                            // file is written at this point. It shares its Guid
                                            // prefix with the rtf, so "<digits>sub_rtf.rtf" pairs
                                            // with "<digits>sub_bmp.bmp".
                                            string _bmp = DataCenter.GetRunRtf() + g.ToString("N") + "sub_bmp.bmp";
                                            // The copy comes before the attribute updates, so if
                                            // it throws, the element keeps pointing at its source
                                            // file.
                                            File.Copy(_x.GetAttribute("sub_rtf_path"), _rtf);
                                            // From here on, reads of this attribute get the
                                            // run-folder copy rather than the original path.
                                            _x.SetAttribute("sub_rtf_path", _rtf);
                                            _x.SetAttribute("sub_rtf_bmp", _bmp);
                                            // The second child node receives the bitmap path as
                                            // its text. If the item has fewer than two children,
                                            // FirstChild or NextSibling is null and the
                                            // NullReferenceException lands in the empty catch,
                                            // after the copy and attributes are already set.
                                            _x.FirstChild.NextSibling.InnerText = _bmp;
                                        }
                                        else if (File.Exists(sAbsDir + _x.GetAttribute("sub_rtf_path")))
                                        {
                                            Guid g = Guid.NewGuid();
                                            string _rtf = DataCenter.GetRunRtf() + g.ToString("N") + "sub_rtf.rtf";
                                            string _bmp = DataCenter.GetRunRtf() + g.ToString("N") + "sub_bmp.bmp";
                                            File.Copy(sAbsDir + _x.GetAttribute("sub_rtf_path"), _rtf);
                                            _x.SetAttribute("sub_rtf_path", _rtf);
                                            _x.SetAttribute("sub_rtf_bmp", _bmp);
                                            _x.FirstChild.NextSibling.InnerText = _bmp;
                                        }
                                    }
                                    else if (_x.GetAttribute("_designer") == "subtitle")
                                    {
                                        // Subtitle items are handled exactly as static ones: same
                                        // attributes, same name pattern, same two-step lookup.
                                        if (File.Exists(_x.GetAttribute("sub_rtf_path")))
                                        {
                                            Guid g = Guid.NewGuid();
                                            string _rtf = DataCenter.GetRunRtf() + g.ToString("N") + "sub_rtf.rtf";
                                            string _bmp = DataCenter.GetRunRtf() + g.ToString("N") + "sub_bmp.bmp";
                                            File.Copy(_x.GetAttribute("sub_rtf_path"), _rtf);
                                            _x.SetAttribute("sub_rtf_path", _rtf);
                                            _x.SetAttribute("sub_rtf_bmp", _bmp);
                                            _x.FirstChild.NextSibling.InnerText = _bmp;
                                        }
                                        else if (File.Exists(sAbsDir + _x.GetAttribute("sub_rtf_path")))
                                        {
                                            Guid g = Guid.NewGuid();
                                            string _rtf = DataCenter.GetRunRtf() + g.ToString("N") + "sub_rtf.rtf";
                                            string _bmp = DataCenter.GetRunRtf() + g.ToString("N") + "sub_bmp.bmp";
                                            File.Copy(sAbsDir + _x.GetAttribute("sub_rtf_path"), _rtf);
                                            _x.SetAttribute("sub_rtf_path", _rtf);
                                            _x.SetAttribute("sub_rtf_bmp", _bmp);
                                            _x.FirstChild.NextSibling.InnerText = _bmp;
                                        }
                                    }
                                    else if (_x.GetAttribute("_designer") == "rtext")
                                    {
                                        // Rich-text items keep their file in _source rather than
                                        // sub_rtf_path and get no sub_rtf_bmp attribute; only
                                        // _source and the second child's text change.
                                        if (File.Exists(_x.GetAttribute("_source")))
                                        {
                                            Guid g = Guid.NewGuid();
                                            // The rtf copy carries the 文本 prefix before the Guid
                                            // digits, while the bitmap name has no prefix. For one
                                            // Guid, the pair is "文本<digits>.rtf" and
                                            // "<digits>.bmp".
                                            string _rtf = DataCenter.GetRunRtf() + "文本" + g.ToString("N") + ".rtf";
                                            // The bitmap name uses all 32 hex digits of the Guid,
                                            // the same digits as the rtf name.
                                            string _bmp = DataCenter.GetRunRtf() + g.ToString("N") + ".bmp";
                                            File.Copy(_x.GetAttribute("_source"), _rtf);
                                            _x.SetAttribute("_source", _rtf);
                                            _x.FirstChild.NextSibling.InnerText = _bmp;
                                        }
                                        else if (File.Exists(sAbsDir + _x.GetAttribute("_source")))
                                        {
                                            Guid g = Guid.NewGuid();
                                            string _rtf = DataCenter.GetRunRtf() + "文本" + g.ToString("N") + ".rtf";
                                            string _bmp = DataCenter.GetRunRtf() + g.ToString("N") + ".bmp";
                                            File.Copy(sAbsDir + _x.GetAttribute("_source"), _rtf);
                                            _x.SetAttribute("_source", _rtf);
                                            _x.FirstChild.NextSibling.InnerText = _bmp;
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    // A copied window holds its items as direct children, so each child is checked
                    // itself, without the window-level _designer filter used under a scene.
                    case "window":
                        foreach (XmlElement xeWin in _xmlCopy.ChildNodes)
                        {
                            // For "static" the path is tried as given, then under sAbsDir, as
                            // for the other item kinds.
                            if (xeWin.GetAttribute("_designer") == "static")
                            {
                                if (File.Exists(xeWin.GetAttribute("sub_rtf_path")))
                                {
                                    Guid g = Guid.NewGuid();
                                    string _rtf = DataCenter.GetRunRtf() + g.ToString("N") + "sub_rtf.rtf";
                                    string _bmp = DataCenter.GetRunRtf() + g.ToString("N") + "sub_bmp.bmp";
                                    File.Copy(xeWin.GetAttribute("sub_rtf_path"), _rtf);
                                    xeWin.SetAttribute("sub_rtf_path", _rtf);
                                    xeWin.SetAttribute("sub_rtf_bmp", _bmp);
                                    xeWin.FirstChild.NextSibling.InnerText = _bmp;
                                }
                                else if (File.Exists(sAbsDir + xeWin.GetAttribute("sub_rtf_path")))
                                {
                                    Guid g = Guid.NewGuid();
                                    string _rtf = DataCenter.GetRunRtf() + g.ToString("N") + "sub_rtf.rtf";
                                    string _bmp = DataCenter.GetRunRtf() + g.ToString("N") + "sub_bmp.bmp";
                                    File.Copy(sAbsDir + xeWin.GetAttribute("sub_rtf_path"), _rtf);
                                    xeWin.SetAttribute("sub_rtf_path", _rtf);
                                    xeWin.SetAttribute("sub_rtf_bmp", _bmp);
                                    xeWin.FirstChild.NextSibling.InnerText = _bmp;
                                }
                            }
                            else if (xeWin.GetAttribute("_designer") == "subtitle")
                            {
                                if (File.Exists(xeWin.GetAttribute("sub_rtf_path")))
                                {
                                    Guid g = Guid.NewGuid();
                                    string _rtf = DataCenter.GetRunRtf() + g.ToString("N") + "sub_rtf.rtf";
                                    string _bmp = DataCenter.GetRunRtf() + g.ToString("N") + "sub_bmp.bmp";
                                    File.Copy(xeWin.GetAttribute("sub_rtf_path"), _rtf);
                                    xeWin.SetAttribute("sub_rtf_path", _rtf);
                                    xeWin.SetAttribute("sub_rtf_bmp", _bmp);
                                    xeWin.FirstChild.NextSibling.InnerText = _bmp;
                                }
                                else if (File.Exists(sAbsDir + xeWin.GetAttribute("sub_rtf_path")))
                                {
                                    Guid g = Guid.NewGuid();
                                    string _rtf = DataCenter.GetRunRtf() + g.ToString("N") + "sub_rtf.rtf";
                                    string _bmp = DataCenter.GetRunRtf() + g.ToString("N") + "sub_bmp.bmp";
                                    File.Copy(sAbsDir + xeWin.GetAttribute("sub_rtf_path"), _rtf);
                                    xeWin.SetAttribute("sub_rtf_path", _rtf);
                                    xeWin.SetAttribute("sub_rtf_bmp", _bmp);
                                    xeWin.FirstChild.NextSibling.InnerText = _bmp;
                                }
                            }
                            else if (xeWin.GetAttribute("_designer") == "rtext")
                            {
                                // As in the scene case, rtext children get a 文本-prefixed rtf copy
                                // and an unprefixed bmp path.
                                if (File.Exists(xeWin.GetAttribute("_source")))
                                {
                                    Guid g = Guid.NewGuid();
                                    string _rtf = DataCenter.GetRunRtf() + "文本" + g.ToString("N") + ".rtf";
                                    string _bmp = DataCenter.GetRunRtf() + g.ToString("N") + ".bmp";
                                    File.Copy(xeWin.GetAttribute("_source"), _rtf);
                                    xeWin.SetAttribute("_source", _rtf);
                                    xeWin.FirstChild.NextSibling.InnerText = _bmp;
                                }
                                else if (File.Exists(sAbsDir + xeWin.GetAttribute("_source")))
                                {
                                    Guid g = Guid.NewGuid();
                                    string _rtf = DataCenter.GetRunRtf() + "文本" + g.ToString("N") + ".rtf";
                                    string _bmp = DataCenter.GetRunRtf() + g.ToString("N") + ".bmp";
                                    File.Copy(sAbsDir + xeWin.GetAttribute("_source"), _rtf);
                                    xeWin.SetAttribute("_source", _rtf);
                                    xeWin.FirstChild.NextSibling.InnerText = _bmp;
                                }
                            }
                        }
                        break;
                    // A single copied item: _xmlCopy itself is the item, so its own attributes and
                    // its own second child are rewritten.
                    case "matter":
                        if (_xmlCopy.GetAttribute("_designer") == "static")
                        {
                            if (File.Exists(_xmlCopy.GetAttribute("sub_rtf_path")))
                            {
                                Guid g = Guid.NewGuid();
                                string _rtf = DataCenter.GetRunRtf() + g.ToString("N") + "sub_rtf.rtf";
                                string _bmp = DataCenter.GetRunRtf() + g.ToString("N") + "sub_bmp.bmp";
                                File.Copy(_xmlCopy.GetAttribute("sub_rtf_path"), _rtf);
                                _xmlCopy.SetAttribute("sub_rtf_path", _rtf);
                                _xmlCopy.SetAttribute("sub_rtf_bmp", _bmp);
                                _xmlCopy.FirstChild.NextSibling.InnerText = _bmp;
                            }
                            else if (File.Exists(sAbsDir + _xmlCopy.GetAttribute("sub_rtf_path")))
                            {
                                Guid g = Guid.NewGuid();
                                string _rtf = DataCenter.GetRunRtf() + g.ToString("N") + "sub_rtf.rtf";
                                string _bmp = DataCenter.GetRunRtf() + g.ToString("N") + "sub_bmp.bmp";
                                File.Copy(sAbsDir + _xmlCopy.GetAttribute("sub_rtf_path"), _rtf);
                                _xmlCopy.SetAttribute("sub_rtf_path", _rtf);
                                _xmlCopy.SetAttribute("sub_rtf_bmp", _bmp);
                                _xmlCopy.FirstChild.NextSibling.InnerText = _bmp;
                            }
                            // This break leaves the switch once a static item is handled, whether
                            // or not a file was found. The subtitle and rtext tests below are
                            // reached only for other kinds.
                            break;
                        }
                        // Since static has already left the switch, this if and the else-if after
                        // it are the remaining choices. Any other _designer value reaches the
                        // break with nothing changed.
                        if (_xmlCopy.GetAttribute("_designer") == "subtitle")
                        {
                            if (File.Exists(_xmlCopy.GetAttribute("sub_rtf_path")))
                            {
                                Guid g = Guid.NewGuid();
                                string _rtf = DataCenter.GetRunRtf() + g.ToString("N") + "sub_rtf.rtf";
                                string _bmp = DataCenter.GetRunRtf() + g.ToString("N") + "sub_bmp.bmp";
                                File.Copy(_xmlCopy.GetAttribute("sub_rtf_path"), _rtf);
                                _xmlCopy.SetAttribute("sub_rtf_path", _rtf);
                                _xmlCopy.SetAttribute("sub_rtf_bmp", _bmp);
                                _xmlCopy.FirstChild.NextSibling.InnerText = _bmp;
                            }
                            else if (File.Exists(sAbsDir + _xmlCopy.GetAttribute("sub_rtf_path")))
                            {
                                Guid g = Guid.NewGuid();
                                string _rtf = DataCenter.GetRunRtf() + g.ToString("N") + "sub_rtf.rtf";
                                string _bmp = DataCenter.GetRunRtf() + g.ToString("N") + "sub_bmp.bmp";
                                File.Copy(sAbsDir + _xmlCopy.GetAttribute("sub_rtf_path"), _rtf);
                                _xmlCopy.SetAttribute("sub_rtf_path", _rtf);
                                _xmlCopy.SetAttribute("sub_rtf_bmp", _bmp);
                                _xmlCopy.FirstChild.NextSibling.InnerText = _bmp;
                            }
                        }
                        else if (_xmlCopy.GetAttribute("_designer") == "rtext")
                        {
                            if (File.Exists(_xmlCopy.GetAttribute("_source")))
                            {
                                Guid g = Guid.NewGuid();
                                string _rtf = DataCenter.GetRunRtf() + "文本" + g.ToString("N") + ".rtf";
                                string _bmp = DataCenter.GetRunRtf() + g.ToString("N") + ".bmp";
                                File.Copy(_xmlCopy.GetAttribute("_source"), _rtf);
                                _xmlCopy.SetAttribute("_source", _rtf);
                                _xmlCopy.FirstChild.NextSibling.InnerText = _bmp;
                            }
                            else if (File.Exists(sAbsDir + _xmlCopy.GetAttribute("_source")))
                            {
                                Guid g = Guid.NewGuid();
                                string _rtf = DataCenter.GetRunRtf() + "文本" + g.ToString("N") + ".rtf";
                                string _bmp = DataCenter.GetRunRtf() + g.ToString("N") + ".bmp";
                                File.Copy(sAbsDir + _xmlCopy.GetAttribute("_source"), _rtf);
                                _xmlCopy.SetAttribute("_source", _rtf);
                                _xmlCopy.FirstChild.NextSibling.InnerText = _bmp;
                            }
                        }
                        break;
                    // Any other kind name leaves _xmlCopy untouched.
                    default:
                        break;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Gives the shared xeCopy element, and its nested windows and items, new 32-digit Guid
        /// ids, so the copy does not carry the same _id values as its source. The depth follows the
        /// kind. A scene renews its window children and their matter children, a window renews its
        /// matter children, and a matter renews only itself. Children with other element names keep
        /// their ids.
        /// </summary>
        private void ResetXmlID()
        {
            // If xeCopy is null, or a child node is not an element so the foreach cast throws, the
            // empty catch ends the pass with only the ids set so far renewed.
            try
            {
                // The top element is renewed before the switch, which is why the matter case needs
                // nothing more.
                xeCopy.SetAttribute("_id",Guid.NewGuid().ToString("N"));
                switch(xeCopy.Name)
                {
                    case "matter":
                        break;
                    case "scene":
                        // Only elements named window are descended into; their matter children are
                        // renewed, and deeper levels are not visited.
                        foreach(XmlElement xeChild in xeCopy.ChildNodes)
                        {
                            if (xeChild.Name == "window")
                            {
                                xeChild.SetAttribute("_id",Guid.NewGuid().ToString("N"));
                                foreach(XmlElement xeM in xeChild.ChildNodes)
                                {
                                    if (xeM.Name == "matter")
                                    {
                                        xeM.SetAttribute("_id",Guid.NewGuid().ToString("N"));
                                    }
                                }
                            }
                        }
                        break;
                    case "window":
                        foreach(XmlElement xeChild in xeCopy.ChildNodes)
                        {
                            if (xeChild.Name == "matter")
                            {
                                xeChild.SetAttribute("_id",Guid.NewGuid().ToString("N"));
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Forwards status text to uiInfo through SetTxt with 3 as the first argument. No null
        /// check is made on uiInfo here.
        /// </summary>
        public static void SetShowTips(string stxt)
        {
            uiInfo.SetTxt(3, stxt);
        }
        /// <summary>
        /// Parses a key name case-insensitively into Keys, so "delete" and "Delete" both give
        /// Keys.Delete. Enum.Parse also takes comma-separated names and combines them, so "Control,
        /// S" gives Control | S. An unknown name throws ArgumentException and null throws
        /// ArgumentNullException; neither is caught here.
        /// </summary>
        public static Keys GetShortByString(string sval)
        {
            return (Keys)Enum.Parse(typeof(Keys),sval,true);
        }
        /// <summary>
        /// 设置快捷键
        /// </summary>
        /// <param name="lst"></param>
        /// <param name="dir"></param>
        public static void SaveShortFile(List<ToolStripMenuItem> lst,Dictionary<ToolStripItem,Keys> dir)
        {
            // Rebuilds the whole shortcut file from the live menus and the dir dictionary instead
            // of patching a file. Each top menu in lst adds a comment with its Text, then one
            // element per recognised drop-down item, holding the key string. A "tree view" comment
            // then precedes one element per dir entry. A failed save is swallowed, and the keys
            // already applied to the menus stay in effect.
            XmlElement xeRoot = null;
            // XmlOperate.CreateXmml supplies both the document and, through the out parameter, the
            // root. If either is null, nothing is written and no menu shortcut is changed.
            XmlDocument xdoc = XmlOperate.CreateXmml(out xeRoot, (byte)0);
            if (xdoc == null || xeRoot == null)
            {
                return;
            }
            XmlElement xeShort = xdoc.CreateElement("shortcuts");
            xeRoot.AppendChild(xeShort);
            string snode = string.Empty;
            Keys key = Keys.None;
            string skey = null;
            ToolStripMenuItem tsm = null;
            // The foreach casts each entry, so every entry of lst must be a ToolStripMenuItem.
            // Drop-down entries that are not menu items, such as separators, are skipped by the as
            // test below.
            foreach (ToolStripMenuItem mnu in lst)
            {
                AddNodeByItem(xdoc, xeShort, mnu.Text);
                foreach (ToolStripItem item in mnu.DropDownItems)
                {
                    ToolStripMenuItem sitem = item as ToolStripMenuItem;
                    if (sitem == null)
                    {
                        continue;
                    }
                    // key, snode and skey are reset for each item, so values from the previous
                    // item are not carried into this one.
                    key = sitem.ShortcutKeys;
                    snode = string.Empty;
                    // GetStringByKeys turns the current key into the text stored in the file; the
                    // false argument is passed through unchanged.
                    skey = GetStringByKeys(key, false);
                    // Maps each known menu item name to its element name under shortcuts. The
                    // mapping is not one-to-one: tsmiAtonceOther and tsmiAtoncePlay both give
                    // "atonceother", and tsmiRemote and tsmiRemoteCmd both give "remotecmd". The
                    // file can therefore hold two elements with the same name.
                    switch (sitem.Name)
                    {
                        case "tsmiNew":
                            snode = "new";
                            break;
                        case "tsmiOpen":
                            snode = "open";
                            break;
                        case "tsmiSave":
                            snode = "save";
                            break;
                        case "tsmiSaveAs":
                            snode = "saveas";
                            break;
                        case "tsmiSaveAll":
                            snode = "savewith";
                            break;
                        case "tsmiPublish":
                            snode = "publish";
                            break;
                        case "tsmiSend":
                            snode = "send";
                            break;
                        case "tsmiAtonce":
                            snode = "atonce";
                            break;
                        case "tsmiSendOther":
                            snode = "sendother";
                            break;
                        case "tsmiAtonceOther":
                            snode = "atonceother";
                            break;
                        case "tsmiPlay":
                            snode = "start";
                            break;
                        case "tsmiPause":
                            snode = "pause";
                            break;
                        case "tsmiStop":
                            snode = "stop";
                            break;
                        case "tsmiLstPage":
                            snode = "pagelist";
                            break;
                        case "tsmiResetPlay":
                            snode = "reset";
                            break;
                        case "tsmiPrevious":
                            snode = "uppage";
                            break;
                        case "tsmiNext":
                            snode = "downpage";
                            break;
                        case "tsmiAtoncePlay":
                            snode = "atonceother";
                            break;
                        case "tsmiSubtitle":
                            snode = "subtitle";
                            break;
                        case "tsmiSport":
                            snode = "sport";
                            break;
                        case "tsmiPPTPlay":
                            snode = "pptplay";
                            break;
                        case "tsmiLED":
                            snode = "ledall";
                            break;
                        case "tsmiLEDBright":
                            snode = "ledalone";
                            break;
                        case "tsmiScreenSet":
                            snode = "screens";
                            break;
                        case "tsmiHost":
                            snode = "listhost";
                            break;
                        case "tsmiTiming":
                            snode = "timer";
                            break;
                        case "tsmiStartupSet":
                            snode = "softset";
                            break;
                        case "tsmiLogSet":
                            snode = "logset";
                            break;
                        case "tsmiSensor":
                            snode = "sensorcmd";
                            break;
                        case "tsmiRemote":
                            snode = "remotecmd";
                            break;
                        case "tsmiPlan":
                            snode = "timercmd";
                            break;
                        case "tsmiLang":
                            snode = "lang";
                            break;
                        case "tsmiMonitor":
                            snode = "monitor";
                            break;
                        case "tsmiPCTiming":
                            snode = "pctimer";
                            break;
                        case "tsmiDisplay":
                            snode = "showtest";
                            break;
                        case "tsmiNetLink":
                            snode = "netlink";
                            break;
                        case "tsmiIP":
                            snode = "ip";
                            break;
                        case "tsmiSearch":
                            snode = "searchadvice";
                            break;
                        case "tsmiScreenSwitch":
                            snode = "switch";
                            break;
                        case "tsmiBrightSwitch":
                            snode = "bright";
                            break;
                        case "tsmiLockSwitch":
                            snode = "lock";
                            break;
                        case "tsmiAdjustTime":
                            snode = "timeadjust";
                            break;
                        case "tsmiRestart":
                            snode = "restartadvice";
                            break;
                        case "tsmiFormatSd":
                            snode = "formatsd";
                            break;
                        case "tsmiRemoteCmd":
                            snode = "remotecmd";
                            break;
                        case "tsmiLog":
                            snode = "logshow";
                            break;
                        case "tsmiRemoteAss":
                            snode = "remoteass";
                            break;
                        case "tsmiShortcut":
                            snode = "shortset";
                            break;
                        case "tsmiHide":
                            snode = "hide";
                            break;
                        case "tsmiTop":
                            snode = "top";
                            break;
                        case "tsmiFront":
                            snode = "back";
                            break;
                        case "tsmiRefresh":
                            snode = "refresh";
                            break;
                        case "tsmiCreateTxt":
                            snode = "text";
                            break;
                        case "tsmiCreateImg":
                            snode = "painter";
                            break;
                        case "tsmiCreateDoc":
                            snode = "word";
                            break;
                        case "tsmiCreateXls":
                            snode = "excel";
                            break;
                        case "tsmiCreatePpt":
                            snode = "ppt";
                            break;
                        case "tsmiAbout":
                            snode = "help";
                            break;
                        case "tsmiTopic":
                            snode = "instrodeuser";
                            break;
                        case "tsmiForum":
                            snode = "furum";
                            break;
                        case "tsmiDemo":
                            snode = "demo";
                            break;
                        case "tsmiSysInfo":
                            snode = "sysinfo";
                            break;
                        case "tsmiSoftLog":
                            snode = "softlog";
                            break;
                        default:
                            // Items whose name is not listed are left out of the file and keep
                            // their current shortcut, since continue also skips the re-apply step
                            // below.
                            continue;
                    }
                    // Elements are appended in menu order, so the file lists items in the same
                    // order as the menus.
                    AddKeyByItem(xdoc, xeShort, snode, skey);
                    if ((tsm = sitem as ToolStripMenuItem) != null)
                    {
                        // The key is read back from its string form with GetShortKeyByString
                        // before it is applied, so the menu gets the key as the stored text
                        // describes it.
                        key = GetShortKeyByString(skey);
                        uiMain.SetShortCut(tsm, key);
                    }
                }
            }
            // This comment separates the menu section from the tree-view keys that follow in the
            // same shortcuts element.
            AddNodeByItem(xdoc, xeShort, "tree view");
            foreach (KeyValuePair<ToolStripItem, Keys> sitem in dir)
            {
                // The key comes from the dictionary value, not from the item's own property, and
                // nothing is re-applied to the toolbar items here.
                key = sitem.Value;
                skey = GetStringByKeys(key, false);
                // Unlike the menu loop, an unmatched name does not skip the entry. snode keeps the
                // value from the previous entry and is written again. The names are the toolbar
                // items' Tags, under which UCTreeView.SetShortKey reads the keys back.
                switch (sitem.Key.Name)
                {
                    case "tsbNew":
                        snode = "pages";
                        break;
                    case "tsbWins":
                        snode = "program";
                        break;
                    case "tsbCopy":
                        snode = "copy";
                        break;
                    case "tsbPaste":
                        snode = "paste";
                        break;
                    case "tsbRemove":
                        snode = "remove";
                        break;
                    case "tsbUp":
                        snode = "up";
                        break;
                    case "tsbDown":
                        snode = "down";
                        break;
                    default:
                        break;
                }
                // Dictionary enumeration order decides the order of elements in this section.
                AddKeyByItem(xdoc, xeShort, snode, skey);
            }
            try
            {
                // Save overwrites any existing file at sShortFile. An I/O or access failure is
                // ignored, with no report to the caller.
                xdoc.Save(sShortFile);
            }
            catch
            {

            }
        }
        /// <summary>
        /// Appends an element named snode, whose text is skey, under the shortcuts element. snode
        /// must be a valid XML name or CreateElement throws. Duplicate names are allowed, so two
        /// calls with the same snode add two elements. Nothing is added when either the document or
        /// the parent is null.
        /// </summary>
        private static void AddKeyByItem(XmlDocument xdoc, XmlElement xeshort, string snode, string skey)
        {
            if (xeshort == null || xdoc == null)
            {
                return;
            }
            XmlElement xe = xdoc.CreateElement(snode);
            xeshort.AppendChild(xe);
            xe.InnerText = skey;
        }
        /// <summary>
        /// Adds an XML comment holding sval as a section label. Comments are not elements, so a
        /// reader that selects the child elements of shortcuts passes over them.
        /// </summary>
        private static void AddNodeByItem(XmlDocument xdoc, XmlElement xeshort, string sval)
        {
            if (xeshort == null || xdoc == null)
            {
                return;
            }
            XmlComment xc = xdoc.CreateComment(sval);
            xeshort.AppendChild(xc);
        }
        /// <summary>
        /// 获取顺控
        /// </summary>
        /// <returns></returns>
        public static List<EditPlay> GetEditPlayerByDirList(byte bmode)
        {
            // Mode 0 lets the user choose screens. With more than one entry in DirScreens, it
            // shows CreateXmml over all keys and returns its lstEdits on OK, or an empty list on
            // any other result. Mode 1 returns uiEditPlay alone, or an empty list when it is null.
            // Any other mode returns an empty list.
            List<EditPlay> lst = new List<EditPlay>();
            switch (bmode)
            {
                case 0:
                    if (DirScreens.Keys.Count == 1)
                    {
                        // With exactly one entry, the result comes from uiEditPlay rather than the
                        // DirScreens key, so it is empty when uiEditPlay is null even though
                        // DirScreens holds an entry.
                        goto case 1;
                    }
                    // The dialog is built over DirScreens.Keys, so the choices offered are the
                    // screens currently in the map.
                    CreateXmml cx = new CreateXmml(DirScreens.Keys);
                    if (cx.ShowDialog() != DialogResult.OK)
                    {
                        return lst;
                    }
                    lst = cx.lstEdits;
                    cx.Close();
                    break;
                case 1:
                    if (uiEditPlay != null)
                    {
                        lst.Add(uiEditPlay);
                    }
                    break;
            }
            return lst;
        }
        /// <summary>
        /// 依据键值对获取顺序播放项
        /// </summary>
        /// <returns></returns>
        public static List<EditPlay> GetEditPlayerByDir(byte bmode)
        {
            // Selects screens from DirScreens by mode. Mode 0 takes all keys, 1 takes uiEditPlay
            // alone, and 2 takes keys whose XmlElement value has child nodes. Mode 3 takes keys
            // with nonzero bPlayState and mode 4 takes keys with bPlayState zero. Results keep
            // dictionary order, and an unknown mode gives an empty list. Example: three screens
            // with states 0, 1 and 2 yield two for mode 3 and one for mode 4, so those modes split
            // mode 0's list between them.
            List<EditPlay> lst = new List<EditPlay>();
            switch (bmode)
            {
                case 0:
                    foreach (EditPlay edit in DirScreens.Keys)
                    {
                        lst.Add(edit);
                    }
                    break;
                case 1:
                    if (uiEditPlay != null)
                    {
                        lst.Add(uiEditPlay);
                    }
                    break;
                case 2:
                    foreach (KeyValuePair<EditPlay, XmlElement> item in DirScreens)
                    {
                        // A null value and an element with no child nodes are both left out.
                        if (item.Value != null && item.Value.HasChildNodes)
                        {
                            lst.Add(item.Key);
                        }
                    }
                    break;
                case 3:
                    foreach (EditPlay item in DirScreens.Keys)
                    {
                        if (item.bPlayState != 0)
                        {
                            lst.Add(item);
                        }
                    }
                    break;
                case 4:
                    foreach (EditPlay item in DirScreens.Keys)
                    {
                        if (item.bPlayState == 0)
                        {
                            lst.Add(item);
                        }
                    }
                    break;
            }
            return lst;
        }
        public static List<int> GetIndexByDir()
        {
            // Collects each screen's GetEditIndex value in DirScreens enumeration order; the list
            // holds repeats if two screens report the same index.
            List<int> lstIndexs = new List<int>();
            foreach (EditPlay edit in DirScreens.Keys)
            {
                lstIndexs.Add(edit.GetEditIndex());
            }
            return lstIndexs;
        }
        public static List<EditPlay> GetEditByIndex(List<int> lst)
        {
            // Returns the DirScreens keys whose GetIndexByDir value appears in lst, in dictionary
            // order. Each key is added at most once, however often its index repeats in lst.
            // List.Contains scans lst for every key, so the cost grows with the number of screens
            // times the list length.
            List<EditPlay> lstEdit = new List<EditPlay>();
            int index = 0;
            foreach (EditPlay edit in DirScreens.Keys)
            {
                index = edit.GetIndexByDir();
                if (lst.Contains(index))
                {
                    lstEdit.Add(edit);
                }
            }
            return lstEdit;
        }
        public static bool CheckEditPlayStateByDir()
        {
            // Reports whether every screen has a nonzero play state; zero or one screen counts as
            // true without reading bPlayState. Example: with three screens in states 1, 0 and 2,
            // iGrade ends at 2, which is not 3, so the result is false. With states 1, 1 and 2, it
            // is true.
            if (DirScreens.Count <= 1)
            {
                return true;
            }
            int iGrade = 0;
            foreach (EditPlay _edit in DirScreens.Keys)
            {
                if (_edit.bPlayState != 0)
                {
                    iGrade+=1;
                }
            }
            return (iGrade == DirScreens.Count);
        }
        public static string[] GetFontsName()
        {
            // Forwards to uiProperty, so the font list is whatever that object returns; no null
            // check is made here.
            return uiProperty.GetFontsName();
        }
        public static void RtfImg(int imode)
        {
            // Passes imode to the current uiEditPlay's ShowRtfImg; when uiEditPlay is null, the
            // call throws a NullReferenceException.
            uiEditPlay.ShowRtfImg(imode);
        }
        /// <summary>
        /// Turns relative _source paths in the shared xeCopy into sAbsDir-prefixed ones, only where
        /// the value as given names no file and the prefixed one does. Values that already resolve,
        /// or that resolve under neither, are kept. It walks the same shapes as
        /// changeAndCopyRtfFile. Example: a _source of pics\a.png missing from the working
        /// directory but present as sAbsDir + pics\a.png is rewritten to that joined string.
        /// </summary>
        internal void makesureHaveFile()
        {
            // A null xeCopy or a non-element child node raises an exception that the empty catch
            // absorbs, leaving the paths changed so far in place.
            try
            {
                switch (xeCopy.Name)
                {
                    case "scene":
                        foreach (XmlElement xeWin in xeCopy.ChildNodes)
                        {
                            if (xeWin.GetAttribute("_designer") == "static" || xeWin.GetAttribute("_designer") == "subtitle" || xeWin.GetAttribute("_designer") == "rtexts")
                            {
                                foreach (XmlElement _x in xeWin.ChildNodes)
                                {
                                    // Only _source is checked here, including for static and
                                    // subtitle items, whose rtf file changeAndCopyRtfFile reads
                                    // from sub_rtf_path instead.
                                    if (!File.Exists(_x.GetAttribute("_source")) && File.Exists(sAbsDir + _x.GetAttribute("_source")))
                                    {
                                        _x.SetAttribute("_source" ,sAbsDir + _x.GetAttribute("_source"));
                                    }
                                }
                            }
                        }
                        break;
                    case "window":
                        foreach (XmlElement xeWin in xeCopy.ChildNodes)
                        {
                            // There is no _designer filter at window level: each direct child with
                            // a resolvable relative _source is rewritten, whatever its kind.
                            if (!File.Exists(xeWin.GetAttribute("_source")) && File.Exists(sAbsDir + xeWin.GetAttribute("_source")))
                            {
                                xeWin.SetAttribute("_source", sAbsDir + xeWin.GetAttribute("_source"));
                            }
                        }
                        break;
                    case "matter":
                        // A single item is checked on its own _source with the same two-path test.
                        if (!File.Exists(xeCopy.GetAttribute("_source")) && File.Exists(sAbsDir + xeCopy.GetAttribute("_source")))
                        {
                            xeCopy.SetAttribute("_source", sAbsDir + xeCopy.GetAttribute("_source"));
                        }
                        break;
                    default:
                        break;
                }
            }
            catch
            {
            }
        }
    }
}
