/*
 * Saves, loads and prepares xmml program documents for editor windows (EditPlay). SaveXmmlByPath
 * and SaveAllWithMatter get the program XML from GetXmlByEditPlayForm and choose a target path.
 * They then call SaveXmml, which imports the program into a fresh media document, copies
 * referenced asset files into a "<name>_files" folder beside the target, rewrites their paths to
 * that folder and writes the file. SaveAllWithMatter runs SaveXmml on a worker thread. It hands
 * the inputs over through the fields sFileAll, xeProgAll, rectAll and ihandAll, and the worker
 * reports progress by posting messages to a waiting dialog. LoadXmmlFile reads a program and sets
 * sAbsDir, which later saves use to resolve relative asset paths. SaveOnlyXmml,
 * ArrageXmmlByOnlyPath and XmmlPlay build play copies in run folders through AppendMusic and
 * ChangeLocal, and a one-shot timer drives error autosaves.
 */
namespace elvelia {
    using System;
    using System.IO;
    using System.Xml;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Drawing;
    using elvelia.UIForm;
    using elvelia.PopForm;
    using elvelia.FunctionClass;
    using System.Threading;

    public partial class DataCenter {

        /// <summary>
        /// 根据提供的文件名进行节目保存
        /// </summary>
        /// <param name="sfile"></param>
        /// <param name="edit"></param>
        /// <returns></returns>
        public bool SaveXmmlByPath(string sfile, EditPlay edit) {
                // A null editor falls back to the current editor uiEditPlay; if that is also null,
                // nothing is written and false is returned.
                if(edit == null) {
                        edit = uiEditPlay;
                }
                if(edit == null) {
                        return false;
                }
                // index is only the ref argument that GetXmlByEditPlayForm takes; its value is not
                // used after the call in this method.
                int index = 0;
                XmlElement xeProgram = GetXmlByEditPlayForm(edit, ref index);
                // A null program ends the save before any dialog appears, so the user is never
                // asked for a path that would then be unused.
                if(xeProgram == null) {
                        return false;
                }
                //如果已存在文件则不再弹出对话框
                string file = null;
                // An existing file is overwritten without asking; the dialog opens only for a path
                // that does not exist yet, including a new program.
                if(File.Exists(sfile)) {
                        file = sfile;
                } else {
                        // The dialog starts in m_xmmlDir with an empty name and an .xmml filter;
                        // the chosen folder is written back to m_xmmlDir so the next save or
                        // save-all dialog opens there.
                        SaveFileDialog openfile = new SaveFileDialog();
                        openfile.FileName = "";
                        openfile.DefaultExt = "xmml";                                   // 设置默认的扩展名
                        openfile.InitialDirectory = DataCenter.m_xmmlDir;
                        openfile.Filter = "*.xmml|*.xmml";
                        if(openfile.ShowDialog() != DialogResult.OK) {
                                return false;
                        }
                        DataCenter.m_xmmlDir = Path.GetDirectoryName(openfile.FileName);
                        file = openfile.FileName;
                        openfile.Dispose();
                }
                // Mode 0 with the tip on and bsaveAll off: fonts are not copied, media windows
                // keep their paths and text windows are skipped, while _mFiles, _fimg, subtitle,
                // picture, weather, office and web files are copied.
                if(this.SaveXmml(file, xeProgram, edit.Bounds, 0, true, false) == false) {
                        return false;
                }
                // The edit state is updated only after SaveXmml succeeded, so a cancelled or
                // failed save leaves the program marked as unsaved.
                edit.XmmlUpdate(false);
                // sLoadLastXmml is the value IsLoadLastFile compares against, and clearing
                // _bNewProgram is what lets that comparison return true for this path.
                edit.sLoadLastXmml = file;
                edit.Tag = file;
                edit._bNewProgram = false;
                // The saved path goes to AppendRecords and, with the editor's index from
                // GetEditIndex, to uiMain.SetName.
                this.AppendRecords(file);
                DataCenter.uiMain.SetName(edit.GetEditIndex(), file);
                return true;
        }

        /// <summary>
        /// 保存主要XMML
        /// </summary>
        /// <param name="sfile"></param>
        /// <param name="xnprogram">节目XmlElement</param>
        /// <param name="rect">该节目所处编辑窗口位置尺寸</param>
        /// <param name="bmode">指定保存模式，为1时复制字体及媒体文件</param>
        /// <param name="btip">是否提醒完成提示</param>
        /// <param name="bsaveAll">是否保存所有附属文件</param>
        /// <returns></returns>
        private bool SaveXmml(string sfile, XmlNode xnprogram, Rectangle rect, byte bmode, bool btip, bool bsaveAll) {
                // An empty path or a program with no children returns false before the assets
                // folder is created or any file is touched.
                if(sfile == null || sfile.Length < 1) {
                        return false;
                }
                if(xnprogram == null || false == xnprogram.HasChildNodes) {
                        return false;
                }
                //var
                string obj = null;
                // obj, newobj and filename are scratch values shared by every case below; each
                // branch sets them before it reads them.
                string newobj = null;
                string filename = null;
                //准备目录
                string sdir = Path.GetDirectoryName(sfile);
                string sfilename = Path.GetFileNameWithoutExtension(sfile);
                // Assets are copied into a folder named after the program file, e.g. "show.xmml"
                // in C:\p gives C:\p\show_files\; saved paths use only the "show_files\" prefix,
                // so they resolve relative to the xmml's directory.
                string mfileheader = sfilename + "_files\\";
                string stemp = sdir + "\\" + mfileheader;
                // The folder is requested before any asset is examined, so it is asked for even
                // when the program references no existing file.
                StringOperate.CreateDir(stemp, 0);
                // Progress is sent as message 0x0401 with a percent value (15, 25, 50, 90) to the
                // waiting window, and only while a save-all runs.
                if(this.ihandAll != IntPtr.Zero) {
                        SysApi.PostMessage(this.ihandAll, SysApi.WM_USER + 1, 15, 10);
                }
                XmlElement xmedia = null;
                XmlDocument xndoc = null;
                // CreateMediaOrPlay returns the new document and hands back its xmedia element
                // through out; a null element ends the save with false.
                xndoc = XmlOperate.CreateMediaOrPlay(out xmedia);
                if(xmedia == null) {
                        return false;
                }
                // Each save gets a new id, so two saves of the same program never share an id.
                xmedia.SetAttribute("_id", Guid.NewGuid().ToString("N"));
                XmlElement xelProgram = null;
                // A failing import, or a result that is not an XmlElement (the cast throws), is
                // swallowed here and turns into a false return below.
                try {
                        // ImportNode copies the program into the new document, so the edit tree is
                        // not touched by the path rewrites below.
                        xelProgram = (XmlElement)xndoc.ImportNode(xnprogram, true);
                } catch {
                }
                if(xelProgram == null) {
                        return false;
                }
                // The editor bounds are stored as strings on the program element, e.g. bounds at
                // (10, 20) sized 800×600 give _x="10", _y="20", _w="800" and _h="600".
                xelProgram.SetAttribute("_x", rect.Left.ToString());
                xelProgram.SetAttribute("_y", rect.Top.ToString());
                xelProgram.SetAttribute("_w", rect.Width.ToString());
                xelProgram.SetAttribute("_h", rect.Height.ToString());

                // The walk goes program child, then scene content, then window attributes, then
                // window items; each level is visited in document order and rewritten in place on
                // the imported copy.
                foreach(XmlElement xeProgramChild in xelProgram.ChildNodes) {
                        string x = xeProgramChild.GetAttribute("_mFiles");
                        if(x.Length > 0) {
                                // A trailing ';' produces an empty last entry; it is resolved like
                                // any other entry and is kept only if File.Exists finds a file for
                                // it.
                                string[] sm = x.Split(new char[] { ';' });
                                if(sm != null) {
                                        string ss = null;
                                        foreach(string file in sm) {
                                                string filesm = file;
                                                // Relative entries, such as "show_files\a.png" from
                                                // an earlier save, are resolved against sAbsDir, the
                                                // folder LoadXmmlFile recorded for the loaded
                                                // program.
                                                if(!Path.IsPathRooted(filesm)) {
                                                        filesm = StringOperate.GetAbsolutePath(filesm, DataCenter.sAbsDir);
                                                }
                                                if(File.Exists(filesm)) {
                                                        filename = Path.GetFileName(filesm);
                                                        newobj = stemp + filename;
                                                        DataCenter.CopyFile(newobj, filesm);
                                                        // Collects the surviving files as
                                                        // "x_files\a.png;x_files\b.mp3;"; missing files are
                                                        // dropped, and if none exist the attribute keeps its
                                                        // old value.
                                                        ss = ss + mfileheader + filename + ";";
                                                }
                                        }
                                        if(ss != null && ss.Length > 0) {
                                                xeProgramChild.SetAttribute("_mFiles", ss);
                                        }
                                }
                        }
                        // This progress value is posted once per program child, so a program with
                        // four scenes sends 25 four times.
                        if(this.ihandAll != IntPtr.Zero) {
                                SysApi.PostMessage(this.ihandAll, SysApi.WM_USER + 1, 25, 10);
                        }
                        // The _fimg path of every scene content element is copied and rewritten to
                        // the relative form; a path that does not exist keeps its old value.
                        foreach(XmlElement xeScenecontent in xeProgramChild.ChildNodes) {
                                string simg = xeScenecontent.GetAttribute("_fimg");
                                // GetAttribute gives an empty string when _fimg is absent; that
                                // value still goes through GetAbsolutePath, and File.Exists alone
                                // decides whether anything is copied.
                                if(!Path.IsPathRooted(simg)) {
                                        simg = StringOperate.GetAbsolutePath(simg, DataCenter.sAbsDir);
                                }
                                if(File.Exists(simg)) {
                                        filename = Path.GetFileName(simg);
                                        newobj = stemp + filename;
                                        DataCenter.CopyFile(newobj, simg);
                                        xeScenecontent.SetAttribute("_fimg", mfileheader + filename);
                                }
                                // Font files are looked for in every format element under each
                                // window before the window's own type is handled by the switch
                                // below.
                                foreach(XmlElement xeWinattr in xeScenecontent.ChildNodes) {
                                        foreach(XmlElement xeWinId in xeWinattr.ChildNodes) {
                                                if(xeWinId.Name != "format") {
                                                        continue;
                                                }
                                                // The font element is taken from the format element
                                                // by GetXmlByName; without one the loop ends for
                                                // this window.
                                                XmlElement xeFont = XmlOperate.GetXmlByName(xeWinId, "font");
                                                if(xeFont == null) {
                                                        break;
                                                }
                                                string sPath = xeFont.GetAttribute("file");
                                                // break leaves the format loop, so once a window has
                                                // no font or font file, its later format elements
                                                // are skipped.
                                                if(sPath == null || sPath.Length <= 0) {
                                                        break;
                                                }
                                                // A relative file (from an earlier package save) is
                                                // found beside the program; mode 0 leaves it as it is.
                                                if(bmode == 1 && !Path.IsPathRooted(sPath)) {
                                                        sPath = StringOperate.GetAbsolutePath(sPath, DataCenter.sAbsDir);
                                                }
                                                // Font files are copied only in mode 1; otherwise
                                                // the absolute path is written back unchanged.
                                                if(File.Exists(sPath)) {
                                                        if(bmode == 1) {
                                                                filename = Path.GetFileName(sPath);
                                                                newobj = stemp + filename;
                                                                DataCenter.CopyFile(newobj, sPath);
                                                                xeFont.SetAttribute("file", mfileheader + filename);
                                                        } else {
                                                                // In mode 0 a relative font path is not resolved, so
                                                                // File.Exists checks it against the process working
                                                                // directory and an unresolved path is left
                                                                // untouched.
                                                                xeFont.SetAttribute("file", sPath);
                                                        }
                                                }
                                        }
                                        //_designer  为各窗口类型标识
                                        string sType = xeWinattr.GetAttribute("_designer");
                                        // Window types not listed here fall through without
                                        // copying anything, though the font handling above has
                                        // already run for them.
                                        switch(sType) {
                                                case "text":
                                                        // Text windows copy their text file only when
                                                        // bsaveAll is set; they have no rtf, so they continue
                                                        // into the picture handling, not the subtitle
                                                        // handling.
                                                        if(!bsaveAll) {
                                                                break;
                                                        }
                                                        // Jumps to the picture case, so a text window copies
                                                        // its <source> file and rewrites "_source" like a
                                                        // picture window.
                                                        goto case "picture";
                                                case "subtitle":
                                                // For subtitle and static windows the <source>
                                                // children are handled only when the rtf file
                                                // exists; without it the whole window is left as it
                                                // is.
                                                case "static": {
                                                                string srtf = xeWinattr.GetAttribute("sub_rtf_path");
                                                                // An absent sub_rtf_path yields an empty string,
                                                                // which is resolved and then rejected by File.Exists
                                                                // like any missing file.
                                                                if(!Path.IsPathRooted(srtf)) {
                                                                        srtf = StringOperate.GetAbsolutePath(srtf, DataCenter.sAbsDir);
                                                                }
                                                                if(File.Exists(srtf)) {
                                                                        newobj = stemp + Path.GetFileName(srtf);
                                                                        // Overwrites a copy from an earlier save, which holds the text as it was then.
                                                                        DataCenter.CopyFileImg(newobj, srtf);
                                                                        xeWinattr.SetAttribute("sub_rtf_path", mfileheader + Path.GetFileName(srtf));
                                                                        // Every <source> child is processed here, not just
                                                                        // the first, e.g. two pictures under one subtitle
                                                                        // window are both copied and rewritten.
                                                                        foreach(XmlElement xePropertys in xeWinattr.ChildNodes) {
                                                                                if(xePropertys.Name != "source") {
                                                                                        continue;
                                                                                }
                                                                                // The target name is built before the existence
                                                                                // check; CopyFileImg overwrites, so a picture with
                                                                                // the same name in the folder is replaced.
                                                                                obj = xePropertys.InnerText;
                                                                                if(!Path.IsPathRooted(obj)) {
                                                                                        obj = StringOperate.GetAbsolutePath(obj, DataCenter.sAbsDir);
                                                                                }
                                                                                newobj = stemp + Path.GetFileName(obj);
                                                                                if(File.Exists(obj)) {
                                                                                        DataCenter.CopyFileImg(newobj, obj);
                                                                                        xePropertys.InnerText = mfileheader + Path.GetFileName(obj);
                                                                                }
                                                                        }
                                                                }
                                                        }
                                                        break;
                                                case "media":
                                                        if(bmode != 1) {
                                                                break;
                                                        }
                                                        // Media windows are handled only in mode 1; in other
                                                        // modes they keep their original paths.
                                                        goto case "picture";
                                                // Picture windows, text windows when bsaveAll is on
                                                // and media windows in mode 1 all arrive here; sType
                                                // keeps its original value after the goto.
                                                case "picture": {
                                                                // Only the <source> element returned by GetXmlByName
                                                                // is used; a window without one is skipped entirely,
                                                                // including its _source attribute.
                                                                XmlElement xessource = XmlOperate.GetXmlByName(xeWinattr, "source");
                                                                if(xessource == null) {
                                                                        break;
                                                                }
                                                                // The <source> text is tried first; only when it
                                                                // names no existing file is the _source attribute
                                                                // used as the fallback.
                                                                obj = xessource.InnerText;
                                                                if(!Path.IsPathRooted(obj)) {
                                                                        obj = StringOperate.GetAbsolutePath(obj, DataCenter.sAbsDir);
                                                                }
                                                                if(File.Exists(obj)) {      //有效文件路径
                                                                        filename = Path.GetFileName(obj);
                                                                        newobj = stemp + filename;
                                                                        // For picture and text windows both the <source>
                                                                        // text and _source get the same relative path, e.g.
                                                                        // "C:\img\a.png" saved as show.xmml gives
                                                                        // "show_files\a.png".
                                                                        if(sType != "media") {
                                                                                DataCenter.CopyFile(newobj, obj);
                                                                                xessource.InnerText = mfileheader + filename;
                                                                                xeWinattr.SetAttribute("_source", mfileheader + filename);
                                                                        } else {//媒体播放器特殊处理，打包发布时转移文件因节目文件过大具体应用时极有限 
                                                                                // Media files are copied into the assets folder only
                                                                                // in mode 1; otherwise <source> gets the would-be
                                                                                // target path while the file stays where it is and
                                                                                // "_source" is left unchanged.
                                                                                if(bmode == 1) {
                                                                                        DataCenter.CopyFile(newobj, obj);
                                                                                        xessource.InnerText = mfileheader + filename;
                                                                                        xeWinattr.SetAttribute("_source", mfileheader + filename);
                                                                                } else {
                                                                                        xessource.InnerText = newobj;
                                                                                }
                                                                        }
                                                                } else {//无效文件路径                                               
                                                                        obj = xeWinattr.GetAttribute("_source");
                                                                        if(!Path.IsPathRooted(obj)) {
                                                                                obj = StringOperate.GetAbsolutePath(obj, DataCenter.sAbsDir);
                                                                        }
                                                                        if(File.Exists(obj)) {
                                                                                filename = Path.GetFileName(obj);
                                                                                newobj = stemp + filename;
                                                                                if(sType != "media") {
                                                                                        DataCenter.CopyFile(newobj, obj);
                                                                                        xessource.InnerText = mfileheader + filename;
                                                                                        xeWinattr.SetAttribute("_source", mfileheader + filename);
                                                                                } else {//媒体播放器特殊处理，打包发布时转移文件因节目文件过大具体应用时极有限 
                                                                                        if(bmode == 1) {
                                                                                                DataCenter.CopyFile(newobj, obj);
                                                                                                xessource.InnerText = mfileheader + filename;
                                                                                                xeWinattr.SetAttribute("_source", mfileheader + filename);
                                                                                        } else {
                                                                                                xessource.InnerText = newobj;
                                                                                        }
                                                                                }
                                                                        }
                                                                }
                                                        }
                                                        break;
                                                case "weather": {
                                                                // Only property children named url1 or url2 are
                                                                // looked at; every other property of a weather
                                                                // window is left unchanged.
                                                                foreach(XmlElement xePropertys in xeWinattr.ChildNodes) {//自定义天气复制文件
                                                                        if(xePropertys.Name != "property") {
                                                                                continue;
                                                                        }
                                                                        string attrName = xePropertys.GetAttribute("name");
                                                                        switch(attrName) {
                                                                                case "url1": {
                                                                                                string url1 = xePropertys.InnerText;
                                                                                                if((url1 == null) || (url1.Length < 1)) {
                                                                                                        break;
                                                                                                }
                                                                                                url1 = url1.Replace("file://", string.Empty);
                                                                                                if(File.Exists(url1)) {
                                                                                                        string fileName = Path.GetFileName(url1);
                                                                                                        // A weather url is rewritten only when this call
                                                                                                        // makes the copy; if a file with that name is
                                                                                                        // already in the assets folder, the original path
                                                                                                        // stays.
                                                                                                        if(File.Exists(stemp + fileName) == false) {
                                                                                                                DataCenter.CopyFile(stemp + fileName, url1);
                                                                                                                xePropertys.InnerText = mfileheader + fileName;
                                                                                                        }
                                                                                                }
                                                                                                break;
                                                                                        }
                                                                                case "url2": {
                                                                                                // url2 follows the same rules as url1: an empty
                                                                                                // value is skipped and a file already present in the
                                                                                                // assets folder leaves the path unchanged.
                                                                                                string url2 = xePropertys.InnerText;
                                                                                                if((url2 != null) && (url2.Length >= 1)) {
                                                                                                        url2 = url2.Replace("file://", string.Empty);
                                                                                                        if(File.Exists(url2)) {
                                                                                                                string fileName = Path.GetFileName(url2);
                                                                                                                if(File.Exists(stemp + fileName) == false) {
                                                                                                                        DataCenter.CopyFile(stemp + fileName, url2);
                                                                                                                        xePropertys.InnerText = mfileheader + fileName;
                                                                                                                }
                                                                                                        }
                                                                                                }
                                                                                                break;
                                                                                        }
                                                                                default:
                                                                                        break;
                                                                        }
                                                                }
                                                        }
                                                        break;
                                                case "table":
                                                case "rtext":
                                                case "msword":
                                                case "msexcel":
                                                case "mspowerpoint": {
                                                                // table, rtext, msword, msexcel and mspowerpoint
                                                                // share this block; only msword also carries the
                                                                // _rtfi file checked first.
                                                                string sOffice = null;
                                                                if(sType == "msword") {
                                                                        sOffice = xeWinattr.GetAttribute("_rtfi");
                                                                        if(!Path.IsPathRooted(sOffice)) {
                                                                                sOffice = StringOperate.GetAbsolutePath(sOffice, DataCenter.sAbsDir);
                                                                        }
                                                                        if(File.Exists(sOffice)) {
                                                                                string rtfName = Path.GetFileName(sOffice);
                                                                                xeWinattr.SetAttribute("_rtfi", mfileheader + rtfName);
                                                                                DataCenter.CopyFile(stemp + rtfName, sOffice);
                                                                        }
                                                                }
                                                                // _source is handled for all five types; the
                                                                // attribute is rewritten before CopyFile runs,
                                                                // whether or not the copy then takes place.
                                                                sOffice = xeWinattr.GetAttribute("_source");
                                                                if(!Path.IsPathRooted(sOffice)) {
                                                                        sOffice = StringOperate.GetAbsolutePath(sOffice, DataCenter.sAbsDir);
                                                                }
                                                                if(File.Exists(sOffice)) {
                                                                        string sourceName = Path.GetFileName(sOffice);
                                                                        xeWinattr.SetAttribute("_source", mfileheader + sourceName);
                                                                        DataCenter.CopyFile(stemp + sourceName, sOffice);
                                                                }
                                                                // Every <source> child of the window is processed,
                                                                // each getting its own relative path when its file
                                                                // exists.
                                                                foreach(XmlElement xeSource in xeWinattr.ChildNodes) {
                                                                        if(xeSource.Name != "source") {
                                                                                continue;
                                                                        }
                                                                        string sName = null;
                                                                        string sSourcePath = xeSource.InnerText;
                                                                        if(!Path.IsPathRooted(sSourcePath)) {
                                                                                sSourcePath = StringOperate.GetAbsolutePath(sSourcePath, DataCenter.sAbsDir);
                                                                        }
                                                                        if(File.Exists(sSourcePath)) {
                                                                                sName = Path.GetFileName(sSourcePath);
                                                                                DataCenter.CopyFile(stemp + sName, sSourcePath);
                                                                                xeSource.InnerText = mfileheader + sName;
                                                                        }
                                                                        // Only office document types carry the c_0 to c_3
                                                                        // attributes, and each one that is set is copied and
                                                                        // rewritten.
                                                                        if(sType == "msword" || sType == "msexcel" || sType == "mspowerpoint") {
                                                                                for(int k = 0; k < 4; k++) {
                                                                                        string attrKey = "c_" + k;
                                                                                        sSourcePath = xeSource.GetAttribute(attrKey);
                                                                                        if(sSourcePath.Length <= 0) {
                                                                                                continue;
                                                                                        }
                                                                                        // The file name is taken from the stored value
                                                                                        // before it is resolved, so a relative
                                                                                        // "show_files\c.png" still yields "c.png" as the
                                                                                        // copy's name.
                                                                                        sName = Path.GetFileName(sSourcePath);
                                                                                        if(!Path.IsPathRooted(sSourcePath)) {
                                                                                                sSourcePath = StringOperate.GetAbsolutePath(sSourcePath, DataCenter.sAbsDir);
                                                                                        }
                                                                                        // Several office windows can reference the same
                                                                                        // c_0..c_3 file; an existing copy is kept, but the
                                                                                        // attribute is still rewritten to the assets-folder
                                                                                        // path.
                                                                                        if(!File.Exists(stemp + sName)) {
                                                                                                DataCenter.CopyFile(stemp + sName, sSourcePath);
                                                                                        }
                                                                                        xeSource.SetAttribute(attrKey, mfileheader + sName);
                                                                                }
                                                                        }
                                                                }
                                                        }
                                                        break;
                                                case "web":
                                                        foreach(XmlElement xeSource in xeWinattr.ChildNodes) {
                                                                if(xeSource.Name != "source") {
                                                                        continue;
                                                                }
                                                                string sWeb = xeSource.InnerText;
                                                                // The break leaves the loop over children, so only
                                                                // the first <source> element of a web window is ever
                                                                // examined.
                                                                if(sWeb.Contains("http://")) break;
                                                                if(sWeb.Contains("file://"))
                                                                        sWeb = sWeb.Replace("file://", string.Empty);
                                                                if(File.Exists(sWeb) == false) break;
                                                                string sWebName = Path.GetFileName(sWeb);
                                                                // If a same-named file is already in the assets
                                                                // folder, the source is left unchanged, whereas
                                                                // office c_0 to c_3 attributes are rewritten in that
                                                                // case.
                                                                if(File.Exists(stemp + sWebName)) break;
                                                                DataCenter.CopyFile(stemp + sWebName, sWeb);
                                                                // Unlike the other types, a web source is rewritten
                                                                // to the full absolute path of the copy, not the
                                                                // relative "_files\" form.
                                                                xeSource.InnerText = stemp + sWebName;
                                                                break;
                                                        }
                                                        break;
                                        }
                                        // The 50 value is posted once for every window, so the
                                        // dialog may receive it many times during one save.
                                        if(this.ihandAll != IntPtr.Zero) {
                                                SysApi.PostMessage(this.ihandAll, SysApi.WM_USER + 1, 50, 10);
                                        }
                                }
                        }
                }
                if(this.ihandAll != IntPtr.Zero) {
                        SysApi.PostMessage(this.ihandAll, SysApi.WM_USER + 1, 90, 10);
                }
                // The program is attached only after every path has been rewritten, and the
                // document is saved in one step at the end.
                xmedia.AppendChild(xelProgram);
                // Records the directory of the saved file; Save throws if the path cannot be
                // written.
                xelProgram.SetAttribute("_dir", Path.GetDirectoryName(sfile));
                // Save overwrites any file already at sfile; the caller has either accepted the
                // existing file or picked the path in a dialog.
                xndoc.Save(sfile);
                // SaveAll passes btip false, so the worker thread never opens this notice;
                // SaveAllWithMatter shows its own after the dialog closes.
                if(btip && (!DataCenter.socketClose)) {
                        ShowDig(GetValueByKey("savexmml", 3), sfile + ":" + GetValueByKey("complated", 3), 3, 1, null);
                }
                return true;
        }
        /// <summary>
        /// An existing target is kept as it is and reported as success, so same-named assets from
        /// different sources share the first copy.
        /// </summary>
        public static bool CopyFile(string snewfile, string sobj) {
                // A null or empty argument or a missing source returns false; a target that
                // already exists returns true without copying.
                if(snewfile == null || snewfile.Length < 1) {
                        return false;
                }
                if(sobj == null || sobj.Length < 1) {
                        return false;
                }
                if(File.Exists(sobj) == false) {
                        return false;
                }
                if(File.Exists(snewfile)) {
                        return true;
                }
                // Exceptions from File.Copy, such as a missing target folder or a locked file, are
                // turned into false instead of reaching the caller.
                try {
                        File.Copy(sobj, snewfile, true);
                } catch(Exception) {
                        return false;
                }
                return true;
        }
        /// <summary>
        /// Same as CopyFile except that an existing target is always overwritten.
        /// </summary>
        public static bool CopyFileImg(string snewfile, string sobj) {
                // The argument checks match CopyFile, but a target that already exists does not
                // stop the copy here.
                if(snewfile == null || snewfile.Length < 1) {
                        return false;
                }
                if(sobj == null || sobj.Length < 1) {
                        return false;
                }
                if(File.Exists(sobj) == false) {
                        return false;
                }
                // A file onto itself stays as it is (Mono's File.Copy would empty it first).
                if(Path.GetFullPath(sobj) == Path.GetFullPath(snewfile)) {
                        return false;
                }
                // The overwrite flag lets this replace an earlier copy, e.g. an rtf edited since
                // the last save; any exception gives false.
                try {
                        File.Copy(sobj, snewfile, true);
                } catch(Exception) {
                        return false;
                }
                return true;
        }
        /// <summary>
        /// Writes a play copy of the edit program to the run temp folder; the name depends on the
        /// mode, e.g. mode 2 with index 3 gives "atonce3.xmml".
        /// </summary>
        public bool SaveOnlyXmml(EditPlay Edit, byte bmode, ref int index, ref string sfile) {
                // A null editor returns false and leaves sfile unchanged.
                if(Edit == null) {
                        return false;
                }
                // The program and index come from the editor; index is later part of the output
                // name, so two editors with different indexes write different files.
                XmlElement xeImportProgram = GetXmlByEditPlayForm(Edit, ref index);
                XmlElement xmlm = null;
                XmlDocument newxmlm = XmlOperate.CreateMediaOrPlay(out xmlm);
                // ImportNode makes a deep copy, so AppendMusic and ChangeLocal below change only
                // the play copy and never the editor's own XML.
                XmlNode nodem = newxmlm.ImportNode(xeImportProgram, true);
                if(nodem == null) {
                        return false;
                }
                // The program is attached before the scene loop, so ChangeLocal sees scenes that
                // already sit in the new document.
                xmlm.AppendChild(nodem);
                // Captured before the loop so ChangeLocal gets the original scene count even if it
                // changes the children.
                int count = nodem.ChildNodes.Count;
                foreach(XmlElement xeScene in nodem.ChildNodes) {
                        // Each scene gets AppendMusic with true and then ChangeLocal with the
                        // editor, the scene count and the mode, in that order.
                        XmlOperate.AppendMusic(xeScene, true);
                        this.ChangeLocal(xeScene, Edit, count, bmode);
                }

                // All three names are built by plain concatenation onto sRunTemp, so it must end
                // with a separator, e.g. mode 0 with index 3 gives sRunTemp + "media3.xmml".
                switch(bmode) {
                        case 1: {
                                        sfile = DataCenter.sRunTemp + "dynamic" + index + ".xmml";
                                        break;
                                }
                        case 2: {
                                        sfile = DataCenter.sRunTemp + "atonce" + index + ".xmml";
                                        break;
                                }
                        default: {
                                        sfile = DataCenter.sRunTemp + "media" + index + ".xmml";
                                        break;
                                }
                }
                // Save overwrites the previous play copy for the same mode and index; the caller
                // gets the path back through sfile.
                newxmlm.Save(sfile);
                return true;
        }

                /// <summary>
                /// Rebuilds an existing xmml for playback, keeping its xmedia id, and writes it to
                /// the mode's run folder; sfile is replaced with the new path.
                /// </summary>
                public bool ArrageXmmlByOnlyPath(ref string sfile, byte bmode, byte bindex) {
                        // A missing file returns false and sfile keeps its value.
                        if(!File.Exists(sfile)) {
                                return false;
                        }
                        XmlNode node = null;
                        string strId = null;
                        // Any exception while loading or parsing the file is caught and reported
                        // as false.
                        try {
                                XmlDocument objinfo = new XmlDocument();
                                objinfo.Load(sfile);
                                // Only top-level nodes named xmml are examined; if several xmedia
                                // children exist, the last one's _id is kept.
                                foreach(XmlNode nodea in objinfo) {
                                        if(nodea.Name != "xmml") {
                                                continue;
                                        }
                                        foreach(XmlElement xm in nodea.ChildNodes) {
                                                if(xm.Name != "xmedia") {
                                                        continue;
                                                }
                                                strId = xm.GetAttribute("_id");
                                        }
                                        // GetElementsByTagName searches the whole document, not
                                        // just the current xmml node, and a document without any
                                        // program element returns false.
                                        XmlNodeList xnlprograms = objinfo.GetElementsByTagName("program");
                                        if(xnlprograms == null || xnlprograms.Count < 1) {
                                                return false;
                                        }
                                        // Only the first program element is used; the clone is
                                        // detached from the loaded document before being imported.
                                        node = xnlprograms[0].Clone();
                                }
                        } catch(Exception) {
                                return false;
                        }
                        // node stays null when the file has no top-level xmml node, and false is
                        // returned.
                        if(node == null) {
                                return false;
                        }
                        XmlElement xmlm = null;
                        XmlDocument newxmlm = XmlOperate.CreateMediaOrPlay(out xmlm);
                        XmlNode nodem = newxmlm.ImportNode(node, true);
                        // The scene count is taken before the loop and passed to every ChangeLocal
                        // call, which here gets no editor.
                        int count = nodem.ChildNodes.Count;
                        foreach(XmlElement xeScene in nodem.ChildNodes) {
                                XmlOperate.AppendMusic(xeScene, true);
                                this.ChangeLocal(xeScene, null, count, bmode);
                        }

                        // The id read from the source file is kept, unlike SaveXmml, which always
                        // gives the document a new one.
                        xmlm.SetAttribute("_id", strId);
                        xmlm.AppendChild(nodem);
                        // Each mode has its own run folder, e.g. mode 2 with bindex 1 gives
                        // sRunAtonce + "atonce1.xmml"; the source file is left unchanged.
                        switch(bmode) {
                                        case 1: {
                                                        sfile = DataCenter.sRunDynamic + "dynamic" + bindex + ".xmml";
                                                        break;
                                                }
                                        case 2: {
                                                        sfile = DataCenter.sRunAtonce + "atonce" + bindex + ".xmml";
                                                        break;
                                                }
                                        default: {
                                                        sfile = DataCenter.sRunMedia + "media" + bindex + ".xmml";
                                                        break;
                                                }
                                }
                                // sfile now holds the new path, so the caller plays the rebuilt
                                // copy instead of the original file.
                                newxmlm.Save(sfile);
                                return true;
                }


        /// <summary>
        /// 保存所有素材
        /// </summary>
        /// <param name="sfile"></param>
        /// <param name="edit"></param>
        /// <returns></returns>
        public bool SaveAllWithMatter(string sfile, EditPlay edit) {
                // A null editor returns false before the dialog is shown.
                if(edit == null) {
                        return false;
                }
                int index = 0;
                // The program is read before the dialog; unlike SaveXmmlByPath, the dialog is
                // always shown, even when a file is already known.
                XmlElement xeProgram = GetXmlByEditPlayForm(edit, ref index);
                string file = null;
                SaveFileDialog openfile = new SaveFileDialog();
                openfile.FileName = "";
                openfile.DefaultExt = "xmml";                                   // 设置默认的扩展名
                openfile.InitialDirectory = DataCenter.m_xmmlDir;
                openfile.Filter = "*.xmml|*.xmml";
                // Cancelling the dialog returns false before any thread, field or waiting window
                // is set up.
                if(openfile.ShowDialog() != DialogResult.OK) {
                        return false;
                }
                DataCenter.m_xmmlDir = Path.GetDirectoryName(openfile.FileName);
                file = openfile.FileName;
                openfile.Dispose();
                bool Return = false;
                // These fields pass the job to the worker thread, because ThreadStart takes no
                // arguments.
                this.sFileAll = file;
                this.xeProgAll = xeProgram;
                this.rectAll = edit.Bounds;
                // The worker runs SaveAll, which reads the fields set above and calls SaveXmml in
                // mode 1 with bsaveAll on.
                Thread mThread = new Thread(new ThreadStart(this.SaveAll));
                Waiting _formWaiting = new Waiting(0);
                // The handle is read here, before the thread starts, so the worker's progress
                // messages have a window to go to.
                this.ihandAll = _formWaiting.Handle;
                // The first progress value, 5, is posted before the worker starts, so the dialog
                // receives it first.
                SysApi.PostMessage(this.ihandAll, SysApi.WM_USER + 1, 5, 10);
                mThread.Start();
                // ShowDialog blocks the UI thread until the waiting window closes; only a result
                // of OK counts as a successful save.
                if(_formWaiting.ShowDialog() == DialogResult.OK) {
                        Return = true;
                } else {
                        Return = false;
                }
                // If the dialog closes while the copy is still running, the thread is aborted and
                // only briefly joined; a partly written folder can be left behind.
                if(mThread.IsAlive) {
                        mThread.Abort();
                        mThread.Join(30);
                }
                // ihandAll is cleared so later saves, such as the error autosave, do not post
                // progress to the closed window.
                _formWaiting.Close();
                this.xeProgAll = null;
                this.rectAll = Rectangle.Empty;
                this.ihandAll = IntPtr.Zero;
                // The completion notice is shown even when the dialog was cancelled; it is shown
                // before sFileAll is cleared, because the message uses it.
                ShowDig(GetValueByKey("savexmml", 3),
                        this.sFileAll + ":" + DataCenter.GetValueByKey("complated", 3), 3, 1, null);
                this.sFileAll = null;
                if(Return == false) {
                        return false;
                }
                // Unlike SaveXmmlByPath, this does not change sLoadLastXmml, Tag or _bNewProgram,
                // so the editor keeps its earlier file identity.
                edit.XmmlUpdate(false);
                this.AppendRecords(file);
                DataCenter.uiMain.SetName(edit.GetEditIndex(), file);
                return true;
        }
        private void SaveAll() {
                // Runs on the worker thread; if any input field is missing, it returns without
                // posting 100, so the waiting dialog is not told the save finished.
                if(this.sFileAll == null || this.sFileAll.Length < 1) {
                        return;
                }
                if(this.xeProgAll == null) {
                        return;
                }
                // Requires all three fields to be set by SaveAllWithMatter; an empty editor bound
                // also means nothing is written.
                if(this.rectAll == Rectangle.Empty) {
                        return;
                }
                // 10 is posted before SaveXmml, which then posts 15, 25, 50 and 90 as it works.
                if(this.ihandAll != IntPtr.Zero) {
                        SysApi.PostMessage(this.ihandAll, SysApi.WM_USER + 1, 10, 10);
                }
                // Mode 1 with bsaveAll copies fonts, media and text assets too; the 100 message is
                // sent only on success, and the dialog uses it to close.
                if(this.SaveXmml(this.sFileAll, this.xeProgAll, this.rectAll, 1, false, true) == false) {
                        return;
                }
                SysApi.PostMessage(this.ihandAll, SysApi.WM_USER + 1, 100, 100);
        }

        /// <summary>
        /// 载入节目文件，根据参数确定编辑窗口
        /// </summary>
        /// <param name="bmode"></param>
        /// <param name="sfile"></param>
        /// <param name="epload">编辑窗口，为空时使用当前编辑窗口</param>
        /// <param name="bfirst">是否第一次打开,控制是否在树中插入节点</param>
        /// <param name="bplay">制定后续是否播放</param>
        /// <param name="rect">编辑窗口大小</param>
        /// <returns></returns>
        public XmlElement LoadXmmlFile(byte bmode, string sfile, EditPlay epload, byte bfirst, bool bplay, Rectangle rect) {
                // A missing file returns null before m_currentPlayFile or any editor state is
                // changed.
                if(File.Exists(sfile) == false) {
                        return null;
                }
                // m_currentPlayFile is set before parsing, so it names this file even if the
                // program later fails to load.
                DataCenter.m_currentPlayFile = sfile;
                if(epload == null) {
                        epload = DataCenter.uiEditPlay;
                }
                // GetXmlByPath takes the program element from the file; a file without one returns
                // null.
                XmlElement xmlProgram = XmlOperate.GetXmlByPath(sfile, "program");
                if(xmlProgram == null) {
                        return null;
                }
                // CreateProgram builds the editor content from the program for the given mode,
                // editor and rectangle; its result replaces the element read from the file.
                xmlProgram = this.CreateProgram(bmode, xmlProgram, epload, rect);
                if(xmlProgram == null) {
                        return null;
                }
                // Mode 10 loads without resetting sAbsDir, the tree or the last-file path, so the
                // current editor context stays as it is.
                if(bmode != 10) {
                        // sAbsDir becomes the base for relative asset paths on later saves, so it
                        // must track the loaded file's folder.
                        DataCenter.sAbsDir = Path.GetDirectoryName(sfile);
                        DataCenter.sAbsDir = StringOperate.CheckSlash(DataCenter.sAbsDir); //节目完整路径
                        List<TreeNode> al;
                        TreeNode programNode = null;
                        // XmlToTree runs on every load except mode 10, but the tree control is
                        // updated only when it succeeds and bfirst is 1.
                        if(this.XmlToTree(xmlProgram, out al, out programNode, null) && bfirst == 1) {
                                DataCenter.uiTree.XmlToTree(al, bplay, programNode);
                        }
                }
                if(epload == null) {
                        epload = DataCenter.uiEditPlay;
                }

                // In mode 10 the editor keeps its previous file path, so IsLoadLastFile still
                // compares against the earlier file.
                if(bmode != 10 && sfile != null && sfile.Length > 0) {
                        epload.sLoadLastXmml = sfile;
                        epload.Tag = sfile;
                }
                // _bNewProgram is cleared for every mode, including 10.
                epload._bNewProgram = false;
                return xmlProgram;
        }
        public bool CheckProgrmaByFile(EditPlay edit) {
                // edit is compared with == against each key of DirScreens in turn, returning true
                // at the first match; the XmlElement values are not looked at.
                foreach(KeyValuePair<EditPlay, XmlElement> v in DataCenter.DirScreens) {
                        if(edit == v.Key) {
                                return true;
                        }
                }
                return false;
        }
        public bool IsLoadLastFile(string sfile, EditPlay edit) {
                // A null editor falls back to the current editor uiEditPlay.
                if(edit == null) {
                        edit = DataCenter.uiEditPlay;
                }
                string prog = edit.sLoadLastXmml;
                // True only for a program already saved or loaded from this exact path; a new
                // program never counts even if the path matches.
                if(prog == sfile) {
                        // The comparison is exact and case-sensitive, so "C:\a.xmml" and
                        // "c:\A.xmml" do not match.
                        if(edit._bNewProgram == false) {
                                return true;
                        }
                }
                return false;
        }
        public void SaveXmmlByError() {
                // With error save off in host mode, any pending timer is stopped and nothing is
                // saved.
                if((DataCenter._ErrorSave == false) && (this._SynMode == 0)) {
                        // In mode 1 this branch is not taken, so an error still arms the timer
                        // even when _ErrorSave is off.
                        if(this.tError != null) {
                                this.tError.Enabled = false;
                        }
                        return;
                }
                // The timer is created once; its interval is fixed by the mode at the first call
                // and is not changed later.
                if(this.tError == null) {
                        this.tError = new System.Windows.Forms.Timer();
                        if(this._SynMode == 0) {
                                this.tError.Interval = 100;
                        } else {
                                this.tError.Interval = 500;
                        }
                        this.tError.Tick += new EventHandler(this.tError_Tick);
                }
                // Only one timer exists, so several errors before the tick lead to at most one
                // save.
                this.tError.Enabled = true;
        }
        private void tError_Tick(object sender, EventArgs e) {
                // One-shot: the timer disables itself, so every error schedules at most one save
                // until SaveXmmlByError runs again.
                this.tError.Enabled = false;//关闭重新打开目测做的复位
                // Only modes 0 and 1 do anything; any other _SynMode value leaves the tick without
                // effect.
                switch(this._SynMode) {
                        case 0: {
                                        // Nothing is saved when there is no current editor or it
                                        // has no program.
                                        if(DataCenter.uiEditPlay == null || DataCenter.uiEditPlay.xeProgram == null) {
                                                return;
                                        }
                                        Rectangle rect = DataCenter.uiEditPlay.Bounds;
                                        // Each editor gets its own error file in sRunError, named
                                        // by GetIndexByDir, so autosaves of different screens do
                                        // not overwrite each other.
                                        string filename = DataCenter.sRunError + "error" + DataCenter.uiEditPlay.GetIndexByDir() + ".xmml";
                                        // Mode 0 with no tip and no save-all; the error file still
                                        // gets its own "errorN_files" folder under sRunError for
                                        // copied assets.
                                        this.SaveXmml(filename, DataCenter.uiEditPlay.xeProgram, rect, 0, false, false);
                                        break;
                                }
                        case 1: {
                                        this.SearchASynHost(false, false, false, false);//出错闭屏              
                                        // After the screens are closed in mode 1, the sync mode
                                        // goes back to 0, so the next error triggers an autosave
                                        // instead.
                                        this._SynMode = 0;//同步模式恢复为主机模式
                                        break;
                                }
                }
        }

        /// <summary>
        /// 节目播放
        /// </summary>
        /// <param name="btime"></param>
        /// <param name="edits"></param>
        public void XmmlPlay(bool btime, params EditPlay[] edits) {
                // Each editor is prepared and played in turn; work done for earlier editors stays
                // in place if a later one fails.
                foreach(EditPlay edit in edits) {
                        // ClearSceneFile runs before this play's AddSceneFile calls for the same
                        // editor.
                        edit.ClearSceneFile(); //当前节目正确场景集合
                        ProgramLog.OutputString($"清理完成：{edit.iScreenIndex}");
                        int index = 0;
                        XmlElement xmlProgram = GetXmlByEditPlayForm(edit, ref index);
                        // A null program skips only this editor, but the failures checked below
                        // end the loop for all remaining editors.
                        if(xmlProgram == null) {
                                continue;
                        }
                        ProgramLog.OutputString("获取节目完成");
                        //媒体播放xml容器
                        XmlElement xePlay = null;
                        XmlDocument xndoc = XmlOperate.CreateMediaOrPlay(out xePlay);
                        if(xePlay == null) {
                                break;
                        }
                        ProgramLog.OutputString("xml节目初始化完成");
                        XmlNode xndoca = xndoc.ImportNode(xmlProgram, true);    //过渡节点
                        if(xndoca == null) {
                                break;
                        }
                        // Scenes are read by index using the count taken here; the loop removes
                        // children only below the scene, not scenes themselves.
                        int count = xndoca.ChildNodes.Count;
                        for(int i = 0; i < count; i++) {
                                XmlElement xmlScene = (XmlElement)xndoca.ChildNodes[i];
                                XmlOperate.AppendMusic(xmlScene, true);
                                for(int j = 0; j < xmlScene.ChildNodes.Count; j++) {    //镂空过滤
                                        XmlElement xeScenecontent = (XmlElement)xmlScene.ChildNodes[j];
                                        string layout = xeScenecontent.GetAttribute("layout");
                                        // Any layout other than empty, fully transparent or opaque
                                        // black counts as a see-through scene and adds to bTrans.
                                        if(layout != null) {
                                                // bTrans is only increased here, e.g. contents with
                                                // layouts "", "0x11223344" and "0x55667788" add 2.
                                                switch(layout) {
                                                        case "":
                                                        case "0x00000000":
                                                        case "0xFF000000":
                                                                break;
                                                        default:
                                                                edit.bTrans += 1;
                                                                break;
                                                }
                                        }
                                        List<XmlElement> lstDelete = new List<XmlElement>();
                                        foreach(XmlElement xeWinattr in xeScenecontent.ChildNodes) {
                                                List<XmlElement> list;
                                                // Each window attribute element is checked by
                                                // CheckXmlMatter with true, and the elements it
                                                // reports are collected for removal from the scene
                                                // content.
                                                XmlOperate.CheckXmlMatter(xeWinattr, out list, true);
                                                lstDelete.AddRange(list);
                                        }
                                        foreach(XmlElement xeChild in lstDelete) {
                                                // Children reported by CheckXmlMatter are removed
                                                // after the loop, so the collection being enumerated
                                                // is not changed during enumeration.
                                                xeScenecontent.RemoveChild(xeChild);
                                        }
                                }
                                // ChangeLocal runs in mode 0 after the filtering, so it sees only
                                // the children kept by CheckXmlMatter.
                                this.ChangeLocal(xmlScene, edit, count, 0);//全播模式
                                // With more than one scene, each scene is also saved on its own; a
                                // valid scene name is used as the file name, so scenes with the
                                // same name in different programs overwrite each other.
                                if(xndoca.ChildNodes.Count > 1) {//多场景单文件播放
                                        try {
                                                XmlElement xePlayx = null;
                                                XmlDocument xndocx = XmlOperate.CreateMediaOrPlay(out xePlayx);
                                                XmlElement program = xndocx.CreateElement("program");
                                                program.AppendChild(xndocx.ImportNode(xmlScene, true));
                                                xePlayx.AppendChild(program);
                                                // The numbers are joined as text, e.g. index 2 and
                                                // scene 1 give "21", or "21 scene.xmml" when the
                                                // scene has no usable name.
                                                string filename = DataCenter.sRunTemp + index + i;
                                                string name = xmlScene.GetAttribute("_name");
                                                // An empty name, or one containing a character from
                                                // GetInvalidFileNameChars, falls back to the
                                                // numbered name.
                                                if(name.Length < 1 || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0) {
                                                        filename = DataCenter.sRunTemp + index + i + " scene.xmml";
                                                } else {
                                                        filename = DataCenter.sRunTemp + name + ".xmml";
                                                }
                                                xndocx.Save(filename);
                                                // The scene file is registered only after Save
                                                // succeeds; any failure in this block is ignored and
                                                // the scene simply gets no file.
                                                edit.AddSceneFile(filename);
                                        } catch {
                                        }
                                }
                        }
                        // The program is attached only after all scenes are filtered and changed,
                        // so the saved painter file holds the processed scenes.
                        xePlay.AppendChild(xndoca);
                        // The full program is always written as painter<index>.xmml and played,
                        // whether or not scene files were made.
                        string file = DataCenter.sRunTemp + "painter" + index + ".xmml";
                        // The file is named from the same index as the scene files, and PlayEdit
                        // gets btime unchanged.
                        xndoc.Save(file);
                        edit.PlayEdit(file, btime);
                }
        }
}
}
