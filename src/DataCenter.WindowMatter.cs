/*
 * Builds and edits the window and matter elements of the current scene in an XML program document,
 * and keeps the editor, property panel, tree and main form in step with the current selection.
 * CreateWindow sizes a new window from its designer tag. It then hands the window to CreateMatter,
 * which fills tag-specific attributes and calls CreateSource for the source child and the decoder
 * or player code. Selection passes through SetWindowNode and SetMatterNode, which store the
 * current nodes on uiEditPlay and first switch to the parent scene or window when needed; the Face
 * methods then refresh the UI parts. Delete, move and apply methods act on those stored nodes or
 * on a given window.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using elvelia.FunctionClass;
using elvelia.UIForm;

namespace elvelia
{
    /// <summary>
    /// elvelia 程序界面内容核心类
    /// 用于执行全局公共操作
    /// </summary>
    public partial class DataCenter
    {

        #region 窗口 方法


        /// <summary>
        /// 新建窗口节点
        /// </summary>
        /// <param name="stag">窗口标签</param>
        /// <param name="sname">节点显示名称</param>
        /// <returns>新建当前操作节点</returns>
        public XmlElement CreateWindow(string stag, string sname)
        {
            // With no current scene or program nothing is built and null is returned, so callers
            // must allow for a null window.
            if (uiEditPlay.xeScene == null || uiEditPlay.xeProgram == null)
            {
                return null;
            }

            // The element comes from the scene's own document so it can be appended there later.
            // It stays detached until every attribute and its matter child are set.
            XmlElement xewindow = uiEditPlay.xeScene.OwnerDocument.CreateElement("window");

            // The tag is kept in _designer; SetWindowData and CreateSource read it back to choose
            // their behaviour.
            xewindow.SetAttribute("_designer", stag);
            xewindow.SetAttribute("_fdismode", "0");
            xewindow.SetAttribute("backcolor", "0xFF000000");

            //长度
            if (stag == "clock")
            {
                // Clock windows get a length of 10; every other tag gets 1.
                xewindow.SetAttribute("length", "10");
            }
            else
            {
                xewindow.SetAttribute("length", "1");
            }

            // Each window gets a new GUID written as 32 hex digits with no hyphens.
            xewindow.SetAttribute("_id", Guid.NewGuid().ToString("N"));
            //设置坐标,尺寸

            int iWidth = 200;
            // 200 by 168 is the default box. SetOffset always tests this box, and only "avcap" and
            // unmatched tags keep it as their final size.
            int iHeight = 168;

            // iOffset is a DataCenter field that carries over between calls. Each window added to
            // a non-empty scene moves 16 more pixels down and right, and the first window in an
            // empty scene starts at 0. Three windows added in a row to an empty scene get offsets
            // 0, 16 and 32.
            if (uiEditPlay.xeScene.HasChildNodes)
            {
                iOffset += 16;
            }
            else
            {
                iOffset = 0;
            }

            // If the default box would cross the right or bottom screen edge at the new offset,
            // iOffset falls back to 0 before it is written.
            SetOffset(iWidth, iHeight);
            // Left and top use the same offset, so the cascade runs diagonally.
            xewindow.SetAttribute("left", iOffset.ToString());
            xewindow.SetAttribute("top", iOffset.ToString());


            switch (stag)
            {
                case "subtitle":
                    #region 字幕节目
                    // A subtitle strip is one font size tall, capped at the screen height, and
                    // spans the full screen width from left 0. Only its top follows the cascade
                    // offset.
                    iHeight = iFontSize;
                    if (iHeight >= iScreenHeight) iHeight = iScreenHeight;
                    iWidth = iScreenWidth;
                    xewindow.SetAttribute("left", "0");
                    SetWIndowSize(xewindow, iWidth, iHeight);
                    SetWindowOpsLay(xewindow, "0x00000020", "0xFF000000");
                    CreateMatter(xewindow, stag);
                    #endregion
                    break;
                case "static":
                    #region 字幕节目
                    // Static windows keep the default width of 200 and become 128 tall. Each side
                    // is then clamped to the screen, so on a 160-wide screen the width becomes
                    // 160.
                    iHeight = 128;
                    if (iWidth >= iScreenWidth) iWidth = iScreenWidth;
                    if (iHeight >= iScreenHeight) iHeight = iScreenHeight;                    
                    SetWIndowSize(xewindow, iWidth, iHeight);
                    SetWindowOpsLay(xewindow, "0x00000020", "0xFF000000");
                    CreateMatter(xewindow, stag);
                    #endregion
                    break;
                case "sensor":
                    iWidth = 120;
                    iHeight = 64;
                    // Each size is clamped to the screen: a 120-wide sensor on a 96-wide screen
                    // becomes 96 wide.
                    if (iWidth >= iScreenWidth) iWidth = iScreenWidth;
                    if (iHeight >= iScreenHeight) iHeight = iScreenHeight;
                    SetWIndowSize(xewindow, iWidth, iHeight);
                    SetWindowOpsLay(xewindow, "0x00000020", "0xFF000000");
                    CreateMatter(xewindow, stag);
                    break;
                case "clock":
                    iWidth = 150;
                    iHeight = 150;
                    if (iWidth >= iScreenWidth) iWidth = iScreenWidth;
                    if (iHeight >= iScreenHeight) iHeight = iScreenHeight;                    
                    SetWIndowSize(xewindow, iWidth, iHeight);
                    // Clock windows are the only case that writes a zero layout and an options
                    // value with its lowest bit set.
                    SetWindowOpsLay(xewindow, "0x00000021", "0x00000000");
                    CreateMatter(xewindow, stag);
                    break;
                case "dclock":
                    iWidth = 160;
                    iHeight = 64;
                    if (iWidth >= iScreenWidth) iWidth = iScreenWidth;
                    if (iHeight >= iScreenHeight) iHeight = iScreenHeight;                    
                    SetWIndowSize(xewindow, iWidth, iHeight);
                    SetWindowOpsLay(xewindow, "0x00000020", "0xFF000000");
                    CreateMatter(xewindow, stag);
                    break;
                case "timer":
                    iWidth = 120;
                    iHeight = 64;
                    if (iWidth >= iScreenWidth) iWidth = iScreenWidth;
                    if (iHeight >= iScreenHeight) iHeight = iScreenHeight;
                    SetWIndowSize(xewindow, iWidth, iHeight);
                    SetWindowOpsLay(xewindow, "0x00000020", "0xFF000000");
                    CreateMatter(xewindow, stag);
                    break;
                case "weather":
                    iHeight = 140;
                    iWidth = 160;
                    if (iWidth >= iScreenWidth) iWidth = iScreenWidth;
                    if (iHeight >= iScreenHeight) iHeight = iScreenHeight;
                    SetWIndowSize(xewindow, iWidth, iHeight);
                    SetWindowOpsLay(xewindow, "0x00000020", "0xFF000000");
                    CreateMatter(xewindow, stag);
                    break;
                case "avcap":
                    if (iWidth >= iScreenWidth) iWidth = iScreenWidth;
                    if (iHeight >= iScreenHeight) iHeight = iScreenHeight;
                    SetWIndowSize(xewindow, iWidth, iHeight);
                    // A null layout writes no layout attribute at all.
                    SetWindowOpsLay(xewindow, "0x00000020", null);
                    CreateMatter(xewindow, stag);
                    break;
                default:
                    // Unmatched tags get their own options value and no layout, and no matter
                    // child is created for them.
                    SetWindowOpsLay(xewindow, "0x08000020", null);
                    if (iWidth >= iScreenWidth) iWidth = iScreenWidth;
                    if (iHeight >= iScreenHeight) iHeight = iScreenHeight;
                    SetWIndowSize(xewindow, iWidth, iHeight);
                    break;
            }

            // The window enters the scene only now. The editor then adds a rectangle for it and
            // the tree adds a node labelled sname, and the same element is returned.
            uiEditPlay.xeScene.AppendChild(xewindow);
            uiEditPlay.AddWindowRect(xewindow);
            uiTree.CreateWindow(xewindow, sname);

            return xewindow;
        }

        /// <summary>
        /// 设置窗口大小
        /// </summary>
        /// <param name="xewindow">当前操作节点</param>
        /// <param name="width">宽</param>
        /// <param name="height">高</param>
        private static void SetWIndowSize(XmlElement xewindow, int width, int height)
        {
            // Both values are written as plain decimal strings. CreateMatter later parses them
            // back for the clock face size.
            xewindow.SetAttribute("width", width.ToString());
            xewindow.SetAttribute("height", height.ToString());
        }

        /// <summary>
        /// 设置窗口选项和布局
        /// </summary>
        /// <param name="window">当前操作节点</param>
        /// <param name="opt">窗口选项</param>
        /// <param name="lay">窗口布局</param>
        private static void SetWindowOpsLay(XmlElement window, string opt, string lay)
        {
            // A null argument leaves any existing attribute unchanged rather than removing it.
            if (opt != null)
            {
                window.SetAttribute("options", opt);
            }
            if (lay != null)
            {
                window.SetAttribute("layout", lay);
            }
        }

        /// <summary>
        /// 设置窗口的偏移位置
        /// </summary>
        /// <param name="iw">宽度</param>
        /// <param name="ih">高度</param>
        private void SetOffset(int iw, int ih)
        {
            // iOffset returns to 0 when the box at (iOffset, iOffset) would pass an edge. For
            // example, on a 256-wide screen an offset of 64 with width 200 gives 264 > 256, so the
            // offset resets.
            if (iOffset + iw > iScreenWidth || iOffset + ih > iScreenHeight)
            {
                iOffset = 0;
            }
        }

        /// <summary>
        /// 设置窗口界面
        /// </summary>
        /// <param name="xewindow">当前操作节点</param>
        public void SetWindowUI(XmlElement xewindow)
        {
            // A false result means the window is already current, so the refresh is skipped for a
            // repeated selection.
            if (!SetWindowNode(xewindow))
            {
                return;
            }
            SetWindowFace(xewindow);
        }

        /// <summary>
        /// 设置窗口数据
        /// </summary>
        /// <param name="xewindow"></param>
        public void SetWindowData(XmlElement xewindow)
        {
            ProgramLog.OutputString("窗口属性分析");
            // The player is cleared before anything else so it never runs with a stale window.
            uiEditPlay.ClearPlayer();
            // Picking the window that is already current takes the SetXmlNodeNull(2) path. Any
            // other window becomes current (switching scene if needed) and its data is loaded into
            // the editor.
            if (uiEditPlay.xeWindow == xewindow)
            {
                this.SetXmlNodeNull(2);
            }
            else
            {
                this.SetWindowNode(xewindow);
                uiEditPlay.SetWindowData(uiEditPlay.xeWindow);
            }
            // The face and property panel read uiEditPlay.xeWindow rather than the argument, so
            // they reflect whatever the selection step left there; that value is checked for null
            // only afterwards.
            this.SetWindowFace(uiEditPlay.xeWindow);
            uiProperty.SetWindowData(uiEditPlay.xeWindow);

            if (uiEditPlay.xeWindow == null)
            {
                return;
            }

            string sdesg = uiEditPlay.xeWindow.GetAttribute("_designer");
            ProgramLog.OutputString("窗口属性分析部分完成"); 

            // Complex windows fall through to the multi-item tags, and all of them build a demo
            // listing in mode 2. Every other tag loads its first matter child through
            // SetMatterData in mode 0, which also produces the play listing.
            switch (sdesg)
            {
                case "complex":

                case "files":
                case "texts":
                case "rtexts":
                case "tables":
                case "webs":
                case "datas":
                    uiEditPlay.CreateDemoXmml(2);
                    break;
                default:
                     ProgramLog.OutputString("素材属性分析");
                     // The first matter is looked up under the argument, not under
                     // uiEditPlay.xeWindow.
                     XmlElement xematter = XmlOperate.GetXmlByName(xewindow, "matter", 0);
                     if (xematter != null)
                     {
                         SetMatterData(xematter, 0);
                     }
                    break;
            }
        }
        #endregion

        #region 窗口 方法

        /// <summary>
        /// 选择指定索引的窗口
        /// </summary>
        /// <param name="index">窗口索引 </param>
        public void SelectWindow(int index)
        {
            // An index of -1 or one past the current scene's child count does nothing. The scene
            // itself must already be set.
            if (index == -1 || index >= uiEditPlay.xeScene.ChildNodes.Count)
            {
                return;
            }

            XmlElement xewindow = (XmlElement)uiEditPlay.xeScene.ChildNodes[index];
            if (xewindow == null)
            {
                return;
            }

            // Only the tree selection is changed here. The tree node is found from the scene's
            // position and the window's index within it.
            uiTree.SetTreeNodeSelect(QueryElementIndex(uiEditPlay.xeScene), index);
        }

        /// <summary>
        /// 设置窗口节点
        /// </summary>
        /// <param name="xewindow">窗口</param>
        /// <returns>是否可进一步操作</returns>
        private bool SetWindowNode(XmlElement xewindow)
        {
            // Re-selecting the same non-null window returns false so callers can skip redundant
            // refreshes. Null always passes through and clears the current window.
            if (uiEditPlay.xeWindow == xewindow && xewindow != null)
            {
                return false;
            }

            // When the window belongs to another scene, that scene is made current and loaded into
            // the editor first. Afterwards uiEditPlay.xeScene is the parent of the new xeWindow.
            if (xewindow != null && xewindow.ParentNode != uiEditPlay.xeScene)
            {
                SetSceneNode((XmlElement)xewindow.ParentNode);
                uiEditPlay.SetSceceData(uiEditPlay.xeScene);
            }
            uiEditPlay.xeWindow = xewindow;
            // SetXmlNodeNull(2) runs only after the new window is stored.
            SetXmlNodeNull(2);
            return true;
        }

        /// <summary>
        /// 设置窗口界面
        /// </summary>
        /// <param name="xewindow"></param>
        private void SetWindowFace(XmlElement xewindow)
        {
            // The main form, property panel, tree and editor are refreshed in that order for the
            // current window.
            uiMain.SetWindowUI();
            uiProperty.SetWindowUI(xewindow);
            uiTree.RefreshUI();
            uiEditPlay.SetWindowUI();
        }

        /// <summary>
        /// 删除窗口节点           
        /// </summary>
        public void DeleteWindowNode()
        {
            // Both a current window and a current scene are required; otherwise nothing is
            // deleted.
            if (uiEditPlay.xeWindow == null || uiEditPlay.xeScene == null)
            {
                return;
            }
            string sPath = string.Empty;
            string sSrc = string.Empty;
            // Every child of the window is visited. For a child with a non-empty _source, each
            // source child is checked, and its file is deleted only if the path differs from
            // _source, contains sRunDir and exists. So the _source file is never removed. For
            // example, a temporary bitmap under the run directory is removed, while a media file
            // elsewhere stays.
            foreach (XmlElement xewindow in uiEditPlay.xeWindow.ChildNodes)
            {
                sPath = xewindow.GetAttribute("_source");
                if (sPath != null && sPath.Length > 0)
                {
                    foreach (XmlElement xesource in xewindow.ChildNodes)
                    {
                        if (xesource.Name != "source")
                        {
                            continue;
                        }
                        sSrc = xesource.GetAttribute("source");
                        if (sPath != sSrc && sPath != null && sPath.Length > 0
                            && sSrc.Contains(sRunDir) && File.Exists(sSrc))
                        {
                            // A file that cannot be deleted is skipped and the scan goes on with
                            // the next source.
                            try { File.Delete(sSrc); }
                            catch { continue; }
                        }
                    }
                }
            }
            // RemoveAll drops the window's children and attributes before it is detached. The
            // current matter is cleared along with the window because that matter lived inside it.
            // A failure here is swallowed, so the editor rectangle and tree node are still
            // removed.
            try
            {
                uiEditPlay.xeWindow.RemoveAll();
                uiEditPlay.xeScene.RemoveChild(uiEditPlay.xeWindow);
                uiEditPlay.xeWindow = null;
                uiEditPlay.xeMatter = null;
            }
            catch
            {
                
            }
            uiEditPlay.DeleteWindowRect();
            uiTree.DeleteWindowNode();
            
        }

        /// <summary>
        /// 应用窗口播出形式
        /// </summary>
        /// <param name="xewindow">窗口</param>
        /// <param name="xePro">播出设置</param>
        public void ApplyWindowMediaPublish(XmlElement xewindow, XmlElement xePro)
        {
            if (xewindow == null)
            {
                return;
            }

            // GetElementsByTagName finds matters at any depth under the window, not only direct
            // children.
            XmlNodeList xenl = xewindow.GetElementsByTagName("matter");
            string sdecoder = null;
            if (xenl == null)
            {
                return;
            }

            foreach (XmlElement xematter in xenl)
            {
                // The player attribute wins; decoder is read only when player is missing or empty.
                sdecoder = xematter.GetAttribute("player");
                if (sdecoder == null || sdecoder.Length < 1)
                {
                    sdecoder = xematter.GetAttribute("decoder");
                }
                // Matters carrying this code keep their publish settings unchanged.
                if (sdecoder == "0x00464947")
                {// flv 格式
                    continue;
                }

                // With a null xePro nothing changes. Otherwise the "_quality" property is removed
                // and a deep copy of xePro is appended.
                if (xePro != null)
                {
                    XmlOperate.RemoveProperty(xematter, "_quality");
                    // The copy is imported into the matter's document, so xePro may come from
                    // another document, and each matter gets its own separate copy.
                    XmlNode xeClone = xePro.Clone();
                    if (xeClone != null)
                    {
                        xematter.AppendChild(xematter.OwnerDocument.ImportNode(xeClone, true));
                    }
                }
            }            
        }

        /// <summary>
        /// 设置窗口的音频选项
        /// </summary>
        /// <param name="xewindow"></param>
        /// <param name="uval"></param>
        public void ApplySynMediaPublish(XmlElement xewindow, uint uval)
        {
            if (xewindow == null)
            {
                return;
            }

            // As in ApplyWindowMediaPublish, matters are collected at any depth and the
            // player-or-decoder code decides which ones are skipped.
            XmlNodeList xenl = xewindow.GetElementsByTagName("matter");
            string sdecoder = null;
            if (xenl == null)
            {
                return;
            }

            XmlElement xesrc;
            uint val = 0;
            foreach (XmlElement  xematter in xenl)
            {
                sdecoder = xematter.GetAttribute("player");
                if (sdecoder == null || sdecoder.Length < 1)
                {
                    sdecoder = xematter.GetAttribute("decoder");
                }
                if (sdecoder == "0x00464947")
                {// flv 格式
                    continue;
                }
                // Only the first source child of a matter is changed; a matter without one is
                // skipped.
                xesrc = XmlOperate.GetXmlByName(xematter, "source", 0);
                if (xesrc == null)
                {
                    continue;
                }

                // Only the last character of the old options is parsed as hex, so higher digits
                // are dropped. For example, "0x00000041" keeps "1". With uval 2 the result is 1 |
                // 2 = 3, written as "0x00000003".
                sdecoder = xesrc.GetAttribute("options");
                if (sdecoder != null && sdecoder.Length > 1)
                {
                    sdecoder = sdecoder.Substring(sdecoder.Length - 1);
                }
                // val restarts at 0 for each matter. A missing options value, or one that fails to
                // parse, therefore yields just uval.
                val = 0;

                if (sdecoder != null && sdecoder.Length == 1)
                {
                    uint.TryParse(sdecoder, System.Globalization.NumberStyles.HexNumber, null, out val);
                }
                val |= uval;
                sdecoder = string.Format("0x{0}", val.ToString("X8"));
                xesrc.SetAttribute("options", sdecoder);
            }

        }

        /// <summary>
        /// 应用窗口出场特效
        /// </summary>
        /// <param name="window">当前操作窗口</param>
        /// <param name="effect">出场特效</param>
        public void ApplyWindowEffect(XmlElement window, XmlElement effect)
        {
            string sOptions = null;
            string sEnterId = null;
            string sEnteTime = null;
            string sLeaveId = null;
            string sLeaveTime = null;
            string sDelayTime = null;
            uint iOptions = 0;
            // With a null effect every value stays null and iOptions stays 0, which switches the
            // loop below to removal mode.
            if (effect != null)
            {
                sEnterId = effect.GetAttribute("enterid");
                sEnteTime = effect.GetAttribute("entertime");
                sLeaveId = effect.GetAttribute("leaveid");
                sLeaveTime = effect.GetAttribute("leavetime");
                sDelayTime = effect.GetAttribute("delaytime");
                sOptions = effect.GetAttribute("options");
                if (sOptions != null && sOptions.Length > 2)
                {
                    // The first two characters, the "0x" prefix, are skipped before hex parsing.
                    // Only bit 0 is kept to merge into the other matters, so "0x00000003" gives 1.
                    uint.TryParse(sOptions.Substring(2), System.Globalization.NumberStyles.HexNumber, null, out iOptions);
                }
                iOptions &= 0x01;

                // The effect's parent is the matter it came from. For a media matter the enter id
                // is shifted up by 4 unless it is 0xFFFFFFF0 or above. For example, "0x00000002"
                // becomes "0x00000006".
                XmlElement xe = (XmlElement)effect.ParentNode;                
                if (xe != null && xe.GetAttribute("_designer") == "media")
                {   
                    uint u = Convert.ToUInt32(sEnterId, 16);
                    if (u >= 0xFFFFFFF0)
                    {
                        sEnterId = string.Format("0x{0}", u.ToString("X8"));
                    }
                    else
                    {
                        u += 4;
                        sEnterId = string.Format("0x{0}", u.ToString("X8"));
                    }
                                        
                }
            }

            // Only direct children of the window are visited, and the matter that holds the source
            // effect is skipped.
            foreach (XmlElement xematter in window.ChildNodes)
            {
                if (effect != null && xematter == effect.ParentNode)
                {
                    continue;
                }
                XmlElement xee = XmlOperate.GetXmlByName(xematter, "effect", 0);

                // With no effect given, each matter loses its first effect child and nothing else
                // is changed.
                if (effect == null)
                {
                    if (xee != null)
                    {
                        xematter.RemoveChild(xee);
                    }
                    continue;
                }

                // Matters without an effect child are left as they are; no effect element is ever
                // added here.
                if (xee == null)
                {
                    continue;
                }

                string sIDE = null;
                string sdesg = xematter.GetAttribute("_designer");
                // Designers not listed hit the continue in the default branch, which skips to the
                // next matter.
                switch (sdesg)
                {
                    case "text":
                    case "rtext":
                    case "msword":
                    case "msexcel":
                    case "mspowerpoint":
                    case "picture":
                    case "table":
                    case "subtitle":
                    case "static":
                        break;
                    case "media":
                        // For a media target, _mei is set to the id plus 2 in decimal. The id is
                        // lowered by 4 unless it is 4 or less, or 0xFFFFFFF0 or above. With
                        // "0x00000006", _mei becomes "8" and the id becomes "0x00000002", which
                        // reverses the +4 applied for a media source.
                        uint u2 = Convert.ToUInt32(sEnterId, 16);
                        if (u2 <= 4 || u2 >= 0xFFFFFFF0)
                        {
                            xee.SetAttribute("_mei", (u2 + 2).ToString());
                            sIDE = string.Format("0x{0}", u2.ToString("X8"));
                        }
                        else
                        {
                            xee.SetAttribute("_mei", (u2 + 2).ToString());
                            u2 -= 4;
                            sIDE = string.Format("0x{0}", u2.ToString("X8"));
                        }
                        break;
                    default:
                        continue;

                }

                
                // This check comes after the switch, so a skipped media matter still keeps the
                // _mei it was just given.
                if (xematter.GetAttribute("_only") == "subtitle" || xematter.GetAttribute("_only") == "static" || xematter.GetAttribute("_designer") == "subtitle")
                {
                    continue;
                }
                
                if (sdesg == "media" && sIDE != null)
                {
                    xee.SetAttribute("enterid", sIDE);
                }
                else
                {
                    // Non-media targets receive sEnterId as prepared above, including any +4 shift
                    // from a media source.
                    xee.SetAttribute("enterid", sEnterId);
                }

                xee.SetAttribute("entertime", sEnteTime);
                xee.SetAttribute("leaveid", sLeaveId);
                xee.SetAttribute("leavetime", sLeaveTime);
                xee.SetAttribute("delaytime", sDelayTime);
                uint iop = 0;
                // The target keeps its own option bits and gains bit 0 from the source. Bits are
                // only ever added here, so "0x00000010" with a source bit of 1 becomes
                // "0x00000011".
                sOptions = xee.GetAttribute("options");
                if (sOptions != null && sOptions.Length > 2)
                {
                    uint.TryParse(sOptions.Substring(2), System.Globalization.NumberStyles.HexNumber, null, out iop);
                }
                iop |= iOptions;
                xee.SetAttribute("options", string.Format("0x{0}", iop.ToString("X8")));
            }
        }

        /// <summary>
        /// 向下移动窗口节点
        /// </summary>
        public void MoveWindowNext()
        {
            // The last window cannot move down. The XML is reordered first and then the tree, so
            // both keep the same order.
            if (uiEditPlay.xeWindow == null || uiEditPlay.xeWindow.NextSibling == null)
            {
                return;
            }

            MoveElementNext(uiEditPlay.xeWindow);
            uiTree.MoveWindowNext();
        }

        /// <summary>
        /// 向上移动窗口节点
        /// </summary>
        public void MoveWindowPrevious()
        {
            // The first window cannot move up; otherwise the XML is moved first, then the tree
            // node.
            if (uiEditPlay.xeWindow == null || uiEditPlay.xeWindow.PreviousSibling == null)
            {
                return;
            }

            MoveElementPrevious(uiEditPlay.xeWindow);
            uiTree.MoveWindowPrevious();
        }


        #endregion

        #region 素材 方法

        /// <summary>
        /// 新建素材
        /// </summary>
        /// <param name="xewindow">当前窗口</param>
        /// <param name="sdesg">素材标签</param>
        /// <returns>素材结点</returns>
        private static XmlElement CreateMatter(XmlElement xewindow, string sdesg)
        {
            if (xewindow == null)
            {
                return null;
            }

            XmlElement xematter = null;
            XmlElement xep = null;

            string sLevel = null;
            string sCode = null;

            // The matter is appended at once because CreateSource reads the window's _designer
            // through ParentNode to detect a complex window.
            xematter = xewindow.OwnerDocument.CreateElement("matter");            
            xewindow.AppendChild(xematter);

            xematter.SetAttribute("_designer", sdesg);
            xematter.SetAttribute("_id", Guid.NewGuid().ToString("N"));

            // Each known tag sets a level and a code and its own properties, then calls
            // CreateSource. An unmatched tag returns a bare matter with only _designer and _id.
            switch (sdesg)
            {
                case "subtitle":
                    sLevel = "1";
                    sCode = "0x00504D42";// BMP
                    #region 滚动字幕效果,bmp
                    XmlOperate.AppendEffect(xematter, 2);
                    CreateSource(xematter, sLevel, sCode);

                    #endregion
                    break;
                case "static":
                    sLevel = "1";
                    sCode = "0x00504D42";// BMP
                    #region 静态字幕效果,bmp
                    XmlOperate.AppendEffect(xematter, 1);
                    CreateSource(xematter, sLevel, sCode);

                    #endregion
                    break;
                case "sensor":
                    // Sensors make sure an "xmplayer" folder exists under the system temp path
                    // before their properties are set.
                    string srd = Path.GetTempPath();
                    srd = StringOperate.CheckSlash(srd);
                    srd += "xmplayer";
                    StringOperate.CreateDir(srd, 0);
                    sLevel = "1";
                    sCode = "0x00747874";// TXT
                    #region 传感器，文本
                    XmlOperate.SetMatterFormat(xematter, 0);

                    //温度
                    xep = XmlOperate.SetProperty(xematter, "temperature");
                    xep.SetAttribute("type", "1");
                    xep.SetAttribute("_mode", "10");
                    xep.InnerText = "28";

                    //湿度
                    xep = XmlOperate.SetProperty(xematter, "humidity");
                    xep.SetAttribute("type", "2");
                    xep.SetAttribute("_mode", "1");
                    xep.InnerText = "50";

                    //亮度
                    xep = XmlOperate.SetProperty(xematter, "brightness");
                    xep.SetAttribute("type", "2");
                    xep.SetAttribute("_mode", "1");
                    xep.InnerText = "70";

                    //浮动温度
                    xep = XmlOperate.SetProperty(xematter, "temperaturerate");
                    xep.SetAttribute("type", "1");
                    xep.InnerText = "0";

                    //浮动湿度
                    xep = XmlOperate.SetProperty(xematter, "humidityrate");
                    xep.SetAttribute("type", "1");
                    xep.InnerText = "0";

                    //浮动亮度
                    xep = XmlOperate.SetProperty(xematter, "brightnessrate");
                    xep.SetAttribute("type", "1");
                    xep.InnerText = "0";

                    CreateSource(xematter, sLevel, sCode);

                    #endregion
                    break;
                case "clock":
                    sLevel = "2";
                    sCode = "0x454D4954";
                    int iw = 0;
                    int ih = 0;
                    int ilen = 0;
                    // The clock face uses the shorter window side; a 150 by 128 window passes 128.
                    // A side that fails to parse counts as 0.
                    int.TryParse(xewindow.GetAttribute("width"), out iw);
                    int.TryParse(xewindow.GetAttribute("height"), out ih);
                    ilen = iw;
                    if (iw > ih) ilen = ih;
                    XmlOperate.SetClockProperty(xematter, ilen);
                    // Outside complex windows the clock gets a place name chosen by iLangID. Id
                    // 2052 also gets _mdspace 3, while other ids get 0. Both cases set _dt and
                    // _week to 1.
                    if (xewindow.GetAttribute("_designer") != "complex")
                    {
                        if (iLangID == 2052)
                        {
                            xematter.SetAttribute("_wrdtxt", "北京");
                            xematter.SetAttribute("_md", "0");
                            xematter.SetAttribute("_mdspace", "3");
                        }
                        else
                        {
                            xematter.SetAttribute("_md", "0");
                            xematter.SetAttribute("_mdspace", "0");
                            xematter.SetAttribute("_wrdtxt", "beijing");
                        }

                        xematter.SetAttribute("_dt", "1");
                        xematter.SetAttribute("_week", "1");

                    }

                    CreateSource(xematter, sLevel, sCode);
                    break;
                case "dclock":
                    sLevel = "1";
                    sCode = "0x00747874"; // txt
                    #region 连续倒记时，文本
                    // The continuous countdown differs from the single timer by this _idot
                    // attribute and by having no timer properties.
                    xematter.SetAttribute("_idot", "-");
                    XmlOperate.SetMatterFormat(xematter, 0);
                    CreateSource(xematter, sLevel, sCode);
                    #endregion
                    break;
                case "timer":
                    sLevel = "1";
                    sCode = "0x00747874"; // txt
                    #region 单次倒计时，文本
                    XmlOperate.SetMatterFormat(xematter, 0);

                    xep = XmlOperate.SetProperty(xematter, "timer");
                    xep.SetAttribute("type", "1");
                    xep.InnerText = "1"; //倍率1
                    
                    xep = XmlOperate.SetProperty(xematter, "timestamp");
                    xep.SetAttribute("type", "1");

                    // This holds the seconds from 1970-01-01 to local midnight today, in local time
                    // with no zone shift, as the timer panel writes it: the difference is in 100 ns
                    // ticks, and dividing by 10,000,000 gives seconds. One day after the epoch
                    // gives 86400.
                    DateTime dtmin = new DateTime(1970, 1, 1);
                    DateTime dt = DateTime.Now;
                    string mmdhms = dt.ToString("yyyy-MM-dd 00:00:00");
                    DateTime dtmax;
                    DateTime.TryParse(mmdhms, out dtmax);

                    xep.InnerText = string.Format("{0}", (int)((dtmax - dtmin).Ticks / 10000000));

                    // The target is the same local midnight written as fourteen digits from year
                    // to second, so its last six digits are "000000" whenever the parse succeeds.
                    xep = XmlOperate.SetProperty(xematter, "timetarget");
                    xep.SetAttribute("type", "5");
                    xep.InnerText = string.Format("{0}{1}{2}{3}{4}{5}",
                        dtmax.Year.ToString("D4"),
                        dtmax.Month.ToString("D2"),
                        dtmax.Day.ToString("D2"),
                        dtmax.Hour.ToString("D2"),
                        dtmax.Minute.ToString("D2"),
                        dtmax.Second.ToString("D2"));

                    CreateSource(xematter, sLevel, sCode);
                    #endregion
                    break;
                case "weather":
                    sLevel = "2";
                    // Weather and avcap use level 2, so their code is stored as player rather than
                    // decoder.
                    sCode = "0x4554454D";
                    #region 天气预报
                    XmlOperate.SetMatterFormat(xematter, 0);
                    XmlOperate.SetMatterWeatherProx(xematter);
                    CreateSource(xematter, sLevel, sCode);
                    #endregion
                    break;
                case "avcap":
                    sLevel = "2";
                    sCode = "0x00007661";// wav
                    #region 音频采集节目
                    XmlOperate.SetMatterAvcap(xematter);
                    CreateSource(xematter, sLevel, sCode);
                    #endregion
                    break;
                default:
                    break;
            }
            
            return xematter;
        }

        /// <summary>
        /// 新建素材
        /// </summary>
        /// <param name="xewindow">当前窗口</param>
        /// <param name="sdesg">素材标签</param>
        /// <param name="tn">新建TreeView 节点</param>
        /// <param name="stxt">节点文本</param>
        /// <returns>素材结点</returns>
        public static XmlElement CreateMatter(XmlElement xewindow, string sdesg, out TreeNode tn, string stxt)
        {
            // The tree node is always created, even when no matter is made. Its Tag and the
            // matter's _name are set only when a matter exists, and the node is not added to any
            // tree here.
            tn = new TreeNode(stxt);
            XmlElement xematter = CreateMatter(xewindow, sdesg);

            if (xematter != null)
            {
                tn.Tag = xematter;
                xematter.SetAttribute("_name", stxt);
            }

            return xematter;
        }

        /// <summary>
        /// 设置素材界面(XML更改后才能更改界面)
        /// </summary>
        /// <param name="xematter">当前类型的XML节点</param>
        public void SetMatterUI(XmlElement xematter)
        {
            // The UI is refreshed only when the matter actually changes.
            if (!SetMatterNode(xematter))
            {
                return;
            }
            SetMatterFace(uiEditPlay.xeMatter);
        }

        /// <summary>
        /// 设置素材数据
        /// </summary>
        /// <param name="xematter">素材结点</param>
        /// <param name="bmode">0 首次播放；1，常规播放序列修改；2，其它原因更新，更新播放序列</param>
        public void SetMatterData(XmlElement xematter, byte bmode)
        {
            uiEditPlay.ClearPlayer();
            // The result of SetMatterNode is ignored here, so re-selecting the same matter still
            // refreshes and rebuilds the listing.
            SetMatterNode(xematter);
            SetMatterFace(uiEditPlay.xeMatter);

            if (uiEditPlay.xeMatter == null)
            {
                return;
            }

            // The property panel and editor get the argument itself, then RefreshXmml rebuilds the
            // play listing with bmode.
            uiProperty.SetMatterData(xematter);
            uiEditPlay.SetMatterData(xematter);
            ProgramLog.OutputString("资源属性分析完成，并开始生产节目单");
            uiEditPlay.RefreshXmml(bmode);
        }

        /// <summary>
        /// 设置素材节点
        /// </summary>
        /// <param name="xematter">素材</param>
        /// <returns>是否可继续执行</returns>
        private bool SetMatterNode(XmlElement xematter)
        {
            // Re-selecting the same non-null matter returns false; null passes through and clears
            // the current matter.
            if (uiEditPlay.xeMatter == xematter && xematter != null)
            {
                return false;
            }

            // A matter in another window first makes that window current, which can also switch
            // the scene through SetWindowNode. Its window data is then loaded into the property
            // panel and editor.
            if (xematter != null && xematter.ParentNode != uiEditPlay.xeWindow)
            {
                SetWindowNode((XmlElement)xematter.ParentNode);
                uiProperty.SetWindowData(uiEditPlay.xeWindow);
                uiEditPlay.SetWindowData(uiEditPlay.xeWindow);
            }
            uiEditPlay.xeMatter = xematter;
            return true;
        }

        /// <summary>
        /// 设置素材界面
        /// </summary>
        /// <param name="xematter">素材节点</param>
        private void SetMatterFace(XmlElement xematter)
        {
            uiMain.SetMatterUI();
            uiProperty.SetMatterUI();
            uiTree.RefreshUI();
            uiEditPlay.SetMatterUI();
        }

        /// <summary>
        /// 删除素材节点
        /// </summary>
        public void DeleteMatterNode()
        {
            if (uiEditPlay.xeMatter == null)
            {
                return;
            }

            string sPath = string.Empty;
            string sSrc = string.Empty;

            // The same file rule as DeleteWindowNode applies: only source files other than
            // _source, lying under sRunDir and present on disk, are deleted.
            sPath = uiEditPlay.xeMatter.GetAttribute("_source");
            if (sPath != null && sPath.Length > 0)
            {
                foreach (XmlElement xesource in uiEditPlay.xeMatter.ChildNodes)
                {
                    if (xesource.Name != "source")
                    {
                        continue;
                    }
                    sSrc = xesource.GetAttribute("source");
                    if (sPath != sSrc && sPath != null && sPath.Length > 0
                        && sSrc.Contains(sRunDir) && File.Exists(sSrc))
                    {
                        try { File.Delete(sSrc); }
                        catch { continue; }
                    }
                }
            }

            try
            {
                // The matter is assumed to be a child of the current window. If removal throws,
                // the error is swallowed and xeMatter stays set, but the tree node is still
                // deleted.
                uiEditPlay.xeMatter.RemoveAll();
                uiEditPlay.xeWindow.RemoveChild(uiEditPlay.xeMatter);
                uiEditPlay.xeMatter = null;
            }
            catch
            {
            }
            uiTree.DeleteMatterNode();
        }

        /// <summary>
        /// 删除列表中的所有素材
        /// </summary>
        /// <param name="lst">素材源节点列表</param>
        /// <param name="tnparent">父节点</param>
        public void DeleteMatterNodeList(List<TreeNode> lst, TreeNode tnparent)
        {
            if (uiEditPlay.xeWindow == null || tnparent == null)
            {
                return;
            }

            string sPath = string.Empty;
            string sSrc = string.Empty;
            // The nodes are copied to an array so the XML loop does not depend on lst. Each node's
            // Tag must hold a matter element.
            TreeNode[] listNode = new TreeNode[lst.Count];
            lst.CopyTo(listNode, 0);

            XmlElement xematter;  
            foreach(TreeNode tn in listNode)
            {
                xematter = (XmlElement)tn.Tag;
                sPath = xematter.GetAttribute("_source");
                if (sPath != null && sPath.Length > 0)
                {
                    foreach (XmlElement xesource in xematter.ChildNodes)
                    {
                        if (xesource.Name != "source")
                        {
                            continue;
                        }
                        sSrc = xesource.GetAttribute("source");
                        if (sPath != sSrc && sPath != null && sPath.Length > 0
                            && sSrc.Contains(sRunDir) && File.Exists(sSrc))
                        {
                            try { File.Delete(sSrc); }
                            catch { continue; }
                        }
                    }
                }

                try
                {
                    xematter.RemoveAll();
                    // A matter whose parent is not the current window is emptied by RemoveAll but
                    // stays in the document.
                    if (xematter.ParentNode != uiEditPlay.xeWindow)
                    {
                        xematter = null;
                        continue;
                    }
                    uiEditPlay.xeWindow.RemoveChild(xematter);
                    xematter = null;
                }
                catch
                {
                    continue;
                }

            }
            // Every node in lst is then removed from tnparent whatever happened in the XML, and
            // the caller's list ends up empty.
            while (lst.Count > 0)
            {
                tnparent.Nodes.Remove(lst[0]);
                lst.RemoveAt(0);
            }
            lst.Clear();
        }

        /// <summary>
        /// 向上移动素材节点
        /// </summary>
        public void MoveMatterPrevious()
        {
            // The first matter cannot move up; the XML is moved first, then the tree node.
            if (uiEditPlay.xeMatter == null || uiEditPlay.xeMatter.PreviousSibling == null)
            {
                return;
            }

            MoveElementPrevious(uiEditPlay.xeMatter);
            uiTree.MoveMatterPrevious();
        }

        /// <summary>
        /// 向下移动素材节点
        /// </summary>
        public void MoveMatterNext()
        {
            // The last matter cannot move down; the XML and the tree are moved in the same order
            // as above.
            if (uiEditPlay.xeMatter == null || uiEditPlay.xeMatter.NextSibling == null)
            {
                return;
            }

            MoveElementNext(uiEditPlay.xeMatter);
            uiTree.MoveMatterNext();
        }

        #endregion

        #region 源 方法
        /// <summary>
        /// 创建资源
        /// </summary>
        /// <param name="xematter">素材</param>
        /// <param name="slevel">层级，1前景；2，背景；0清除背景</param>
        /// <param name="scode">解码器或播放器</param>
        /// <returns></returns>
        public static XmlElement CreateSource(XmlElement xematter, string slevel, string scode)
        {
            if (xematter == null)
            {
                return null;
            }

            bool bComp = false;
            XmlElement xewindow = (XmlElement)xematter.ParentNode;
            // A matter inside a complex window gets different source options and length below.
            bComp = (xewindow != null && xewindow.GetAttribute("_designer") == "complex" ? true : false);

            XmlElement xesource = null;
            string sdesg = xematter.GetAttribute("_designer");
            // An existing first source child is reused without its tag defaults. The level code
            // and the type rule at the end still apply to it.
            xesource = XmlOperate.GetXmlByName(xematter, "source", 0);
            ProgramLog.OutputString("资源基本属性部分完成");
            if (xesource == null)
            {

                xesource = xematter.OwnerDocument.CreateElement("source");
                            xematter.AppendChild(xesource);
                switch (sdesg)
                {
                    case "subtitle":					
					    xesource.SetAttribute("options", "0x00010000");//创建空格字节流文件
                        xesource.SetAttribute("type", "0x00000001");

                        // Only subtitles store a file path as inner text; the name is made unique
                        // by the new GUID.
                        string sRunTmp = GetRunTemp();
                        Guid gd = System.Guid.NewGuid();

                        // The bitmap name uses the hex digits of a new GUID plus "sub_bmp.bmp" in
                        // the run temp folder. It is also stored on the matter as sub_rtf_bmp.
                        string sfile = sRunTmp + gd.ToString("N") + "sub_bmp.bmp";
                        xesource.InnerText = sfile;
                        xematter.SetAttribute("sub_rtf_bmp", sfile);
                        
                        break;
                    case "static":
                        xesource.SetAttribute("options", "0x00010000");//创建空格字节流文件
                        xesource.SetAttribute("type", "0x00000001");
                        xesource.InnerText = string.Empty;                                                
                        break;
                    case "sensor":
                        // For sensor, clock, countdown, timer, weather and avcap, a complex window
                        // gets options with bit 0 set and a length of 10000; otherwise bit 0 is
                        // clear and the length is 0. Sensors, for example, get 0x41 in a complex
                        // window and 0x40 elsewhere.
                        if (bComp)
                        {
                            xesource.SetAttribute("options", "0x00000041");
                            xesource.SetAttribute("length", "10000");
                        }
                        else
                        {
                            xesource.SetAttribute("options", "0x00000040");
                            xesource.SetAttribute("length", "0");
                        }

                        xesource.SetAttribute("_temptxt", "%tAºC");
                        xesource.SetAttribute("_humitxt", "%hA%");
                        xesource.SetAttribute("_brigtxt", "%bA");
                        // The inner text joins the three per-reading templates above, separated by
                        // spaces.
                        xesource.InnerText = "%tAºC %hA% %bA";

                        break;
                    case "clock":
                        if (bComp)
                        {
                            xesource.SetAttribute("options", "0x00000001");
                            xesource.SetAttribute("length", "10000");
                        }
                        else
                        {
                            xesource.SetAttribute("options", "0x00000000");
                            xesource.SetAttribute("length", "0");
                        }
                        xesource.InnerText = "";
                        break;
                    case "dclock":
                        if (bComp)
                        {
                            xesource.SetAttribute("options", "0x00000011");
                            xesource.SetAttribute("length", "10000");
                        }
                        else
                        {
                            xesource.SetAttribute("options", "0x00000010");
                            xesource.SetAttribute("length", "0");
                        }
                        xesource.SetAttribute("_txt", "");
                        xesource.SetAttribute("_iformat", "0");
                        xesource.InnerText = "%YA-%MA-%DA\r\n%HC:%mB:%SB";
                        break;
                    case "timer":
                        if (bComp)
                        {
                            xesource.SetAttribute("options", "0x00000031");
                            xesource.SetAttribute("length", "10000");
                        }
                        else
                        {
                            xesource.SetAttribute("options", "0x00000030");
                            xesource.SetAttribute("length", "0");
                        }
                        string str = null;
                        string strSpace = null;
                        // Only language id 1033 puts a space between each code and its label.
                        // Otherwise strSpace stays null and adds nothing to the concatenation.
                        if (iLangID == 1033)
                        {
                            strSpace = " ";
                        }

                        // Labels come from entries 0, 2, 4 and 6 of "timerShowTxt", so at least
                        // seven entries are needed. With labels d, h, m and s under id 1033 the
                        // text is "%TI d:%TJ h:%TL m:%TN s". With fewer entries, str stays null.
                        string[] sls = GetValuesByKey("timerShowTxt", 3);
                        if (sls != null && sls.Length >= 7)
                        {
                            str = "%TI" + strSpace + sls[0].Trim() + ":";
                            str += "%TJ" + strSpace + sls[2].Trim() + ":";
                            str += "%TL" + strSpace + sls[4].Trim() + ":";
                            str += "%TN" + strSpace + sls[6].Trim();
                        }
                        xesource.InnerText = str;

                        break;
                    case "weather":
                        if (bComp)
                        {
                            xesource.SetAttribute("options", "0x00000001");
                            xesource.SetAttribute("length", "10000");
                        }
                        else
                        {
                            xesource.SetAttribute("options", "0x00000000");
                            xesource.SetAttribute("length", "0");
                        }
                        break;
                    case "avcap":
                        if (bComp)
                        {
                            xesource.SetAttribute("options", "0x00000001"); 
                            xesource.SetAttribute("length", "10000");
                        }
                        else
                        {
                            xesource.SetAttribute("options", "0x00000000");
                            xesource.SetAttribute("length", "0");
                        }
                        break;
                    default:
                        break;
                }
            }


            // A matter ends with exactly one of decoder or player. Level "1" uses decoder, while
            // "2" and every other level, including "0", use player.
            switch (slevel)
            {
                case "1":
                    xematter.SetAttribute("decoder", scode);
                    xematter.RemoveAttribute("player");
                    break;
                case "2":
                    xematter.SetAttribute("player", scode);
                    xematter.RemoveAttribute("decoder");
                    break;
                default:
                    xematter.RemoveAttribute("decoder");
                    xematter.SetAttribute("player", scode);
                    break;
            }

            // The type attribute survives only on subtitle and static sources, even when an
            // existing source was reused.
            if (sdesg != "subtitle" && sdesg != "static")
            {
                xesource.RemoveAttribute("type");
            }
            return xesource;

        }
        #endregion
    }
}
