/*
 * Holds the application's settings, working directories and shared XML trees as static state, and
 * moves them between memory and an XML configuration through paired load and save routines. The
 * constructor derives each working directory from the run directory and creates it, and checks
 * that XmlDocument works. It then calls LoadConfig, picks the language with SetLangID, may show a
 * login dialog, and finally builds the main form and reopens saved screens. LoadConfig reads back,
 * through GetValueByKey, each key that SaveConfig writes under xconfig. Host and timing trees are
 * stored as XML text, while screen and recent-file lists are packed into delimited strings.
 * Property setters for the run-time limit and the shortcut flag push changes out to the tip text
 * and to open forms, and the getters hand paths and XML elements to the rest of the program.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using System.Globalization;
using System.IO;
using System.Net.NetworkInformation;
using System.Drawing;


using elvelia.FunctionClass;
using elvelia.UIForm;
using elvelia.PopForm;

namespace elvelia
{
    public partial class DataCenter
    {     
        #region m_private变量
        /// <summary>
        /// Localized text for the "linkerrortip" key, read by the constructor only after SetLangID
        /// has chosen the language file.
        /// </summary>
        private static string _sLinkTip = null;
        /// <summary>
        ///  素材目录
        /// </summary>
        public static string m_matterDir = null;
        /// <summary>
        ///  节目单目录
        /// </summary>
        public static string m_xmmlDir = null;
        public static string m_currentUPanPlayFile = null;
        public static string m_currentPlayFileBeforeInsertUPan = null;
        public static string m_currentPlayFile = null;
        /// <summary>
        /// Created once in the constructor, after the language has been set and before the optional
        /// login dialog.
        /// </summary>
        public static MsgTip msgform = null;
        #endregion

        #region m_静态变量
        /// <summary>
        /// Applies the run-time flag that LoadConfig staged in bRunTimeReay through the BRunTime
        /// setter, so the tip text is rebuilt; if the staged value equals the current one, the
        /// setter does nothing.
        /// </summary>
        public void bEquel()
        {
            BRunTime = bRunTimeReay;
        }
        /// <summary>
        /// 是否运行时间限制
        /// </summary>
        public static bool BRunTime
        {
            get { return bRunTime; }
            // Acts only on a real change, so assigning the current value again neither touches
            // iRunTime nor resets the tip.
            set { 
                if(bRunTime != value ) 
                {
                    bRunTime = value;
                    // A negative day count is shown as 0; this clamp also changes the stored
                    // iRunTime, which SaveConfig later writes out.
                    if ( iRunTime <= 0 ){
                        iRunTime = 0;
                    }
                    string sText = null;
                    // With iRunTime = 15 the tip is the localized "runtimelimit" text, a colon,
                    // 15, a space and the localized "day" text; when the limit is switched off,
                    // null is passed to SetShowTips instead.
                    if (bRunTime){
                        sText = GetValueByKey("runtimelimit", 3) + ":" + iRunTime + " " + GetValueByKey("day", 3);
                    }else{
                        sText = null;
                    }
                    SetShowTips(sText);
                } 
            }
        }
        /// <summary>
        /// shortcut
        /// </summary>
        public static bool bShortcut
        {
            get { return bshortcut; }
            set
            {
                // Only a change is pushed to the forms, and each form is told only if it exists at
                // that moment; LoadConfig assigns this during the constructor before uiMain is
                // created there.
                if (bshortcut != value)
                {
                    bshortcut = value;
                    if (uiMain != null)
                        uiMain.StartShortcut(bshortcut);
                    if (uiEditPlay != null)
                        uiEditPlay.StartShortcut(bshortcut);
                }
            }
        }
        
        /// <summary>
        /// 检查更新
        /// </summary>
        public static bool bCheckUpdate
        {
            get { return bcheckUpdate; }
            set
            {
                // Only stores the value; unlike bShortcut no form is informed, and it reaches disk
                // only when SaveConfig writes the checkupdate key.
                if (bcheckUpdate != value)
                {
                    bcheckUpdate = value;
                }
            }
        }

        /// <summary>
        /// 获取运行目录
        /// </summary>
        /// <returns></returns>
        public static string GetRunDir()
        {
            // The path values returned by these getters are set once by the constructor; if it
            // returned early on an error, the fields it had not reached keep whatever value they
            // had before.
            return sRunDir;
        }
        /// <summary>
        /// 获取运行目录的父目录
        /// </summary>
        /// <returns></returns>
        public static string GetRunDirParent()
        {
            return sRunDirParent;
        }
        /// <summary>
        /// 获取设置目录
        /// </summary>
        /// <returns></returns>
        public static string GetSettingDir()
        {
            return sSettingDir;
        }
        /// <summary>
        /// 获取本地媒体资料
        /// </summary>
        /// <returns></returns>
        public static string GetLocalMedia()
        {
            // Points to mediaAsyn under the parent of the run directory, not under the run
            // directory like the other media folders.
            return sLocalAsynMedia;
        }
        /// <summary>
        /// 获取媒体资料
        /// </summary>
        /// <returns></returns>
        public static string GetRunMedia()
        {
            return sRunMedia;
        }
        /// <summary>
        /// 获取Atonce目录
        /// </summary>
        /// <returns></returns>
        public static string GetRunAtonce()
        {
            return sRunAtonce;
        }
        /// <summary>
        /// 获取Dynamic目录
        /// </summary>
        /// <returns></returns>
        public static string GetRunDynamic()
        {
            return sRunDynamic;
        }
        /// <summary>
        /// 获取Web目录
        /// </summary>
        /// <returns></returns>
        public static string GetRunWeb()
        {
            return sRunWeb;
        }
        /// <summary>
        ///  获取Rtf目录
        /// </summary>
        /// <returns></returns>
        public static string GetRunRtf()
        {
            return sRunRtf;
        }
        
        /// <summary>
        /// 获取运行临时目录
        /// </summary>
        /// <returns></returns>
        public static string GetRunProgramTemp()
        {
            return sRunProgramTemp;
        }
        public static string GetRunSceneTemp()
        {
            return sRunSceneTemp;
        }
        /// <summary>
        /// 获取运行临时目录
        /// </summary>
        /// <returns></returns>
        public static string GetRunTemp()
        {
            return sRunTemp;
        }
        /// <summary>
        /// 获取配置界面
        /// </summary>
        /// <returns></returns>
        public static string GetFaceFile()
        {
            return sFaceFile;
        }
        /// <summary>
        /// 获取配置文件
        /// </summary>
        /// <returns></returns>
        public static string GetConfigFile()
        {
            // Always configAsyn.xml in the run directory; SaveConfig writes to this path.
            return sConfigFile;
        }
        /// <summary>
        /// 获取语言文件名
        /// </summary>
        /// <returns></returns>
        public static string GetLangFile()
        {
            return sLangFile;
        }
        /// <summary>
        /// 设置语言文件名
        /// </summary>
        /// <param name="slangfi"></param>
        public static bool SetLangFile(string slangfi)
        {
            // A relative path is resolved against sRunDll, so the equality check compares absolute
            // paths and a second call with the same file returns false without reloading fonts.
            slangfi = StringOperate.GetAbsolutePath(slangfi, sRunDll);
            if (slangfi == sLangFile){
                return false;
            }
            // An unknown file falls back to lang\enus.xml under sRunDll; that fallback is taken
            // without checking whether it exists.
            if (!File.Exists(slangfi) ){
                slangfi = sRunDll + "lang\\enus.xml";
            }
            sLangFile = slangfi;
            // The cached language element is emptied and dropped before the font lookups below, so
            // they run with no element held from the previous language file.
            if (xeLang != null ){
                xeLang.RemoveAll();
            }
            xeLang = null;

            string sval = GetValueByKey("fontsize", 3);
            // Whenever the language file changes, font size is reset to 32 and font name to Tahoma
            // unless the file supplies non-empty fontsize and fontname values, replacing what
            // GetSysFont or the Lang config entry had set.
            iFontSize = 32;
            if (sval != null && sval.Length >0){
                int.TryParse(sval, out iFontSize);
            }
            sval = GetValueByKey("fontname", 3);
            if (sval != null && sval.Length > 0){
                sFontName = sval;
            }else{
                sFontName = "Tahoma";
            }
            // True means the language file changed, even when it fell back to enus.xml.
            return true;
        }
        /// <summary>
        /// 获取绝对目录
        /// </summary>
        /// <returns></returns>
        public static string GetAbsDir()
        {
            return sAbsDir;
        }
        /// <summary>
        /// 获取语言ID
        /// </summary>
        /// <returns></returns>
        public static int GetLangID()
        {
            return iLangID;
        }
        /// <summary>
        /// 设置语言ID并改变语言文件
        /// </summary>
        /// <param name="ilangid"></param>
        /// <returns></returns>
        public static bool SetLangID(int ilangid)
        {
            // Zero or a negative id means use the installed Windows UI culture; the chosen id is
            // stored even when no matching language entry is found and the method returns false.
            if (ilangid <= 0){
                iLangID = CultureInfo.InstalledUICulture.LCID;
            }else{
                iLangID = ilangid;
            }
            // The language list is loaded once and cached in sLangLst; GetLangList shares the same
            // cache.
            if (sLangLst == null){
                sLangLst = GetValuesByKey("lang", 2);
            }
            if (sLangLst == null){
                return false;
            }
            string slog = iLangID.ToString();
            // Each entry is split at commas into an id and a file; with iLangID 1033 an entry
            // "1033,lang\enus.xml" matches and its second part goes to SetLangFile. The first
            // match wins, and entries with fewer than two parts are skipped.
            foreach(string sval in sLangLst){
                string[] sv = sval.Split(',');
                if(sv != null && sv.Length >= 2 ){
                    if( slog == sv[0]){
                        return SetLangFile(sv[1]);
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// 返回语言列表
        /// </summary>
        /// <returns></returns>
        public static string[] GetLangList()
        {
            if (sLangLst == null){
                sLangLst = GetValuesByKey("lang", 2);
            }
            return sLangLst;
        }
        /// <summary>
        /// Desk 目录
        /// </summary>
        /// <returns></returns>
        public static string GetLocalDesk()
        {
            // Always null; sLocalDesk is not read here.
            return null;
        }
        /// <summary>
        /// 获取程序字体名称
        /// </summary>
        /// <returns></returns>
        public static string GetFontName()
        {
            return sFontName;
        }
        /// <summary>
        /// 保存添加的XML
        /// </summary>
        /// <returns></returns>
        public static string GetXmlSavePath()
        {
            // Only an existing editor working on a loaded program has a path to save to; for a new
            // program or with no editor open the caller gets null.
            if (uiEditPlay != null && !uiEditPlay._bNewProgram)
            {
                return uiEditPlay.sLoadLastXmml;
            }
            return null;
        }
        /// <summary>
        /// 获取程序节点
        /// </summary>
        /// <returns></returns>
        public static XmlElement GetXmlProgram()
        {
            // These four read the current elements straight from the editor form uiEditPlay, so
            // they need that form to exist.
            return uiEditPlay.xeProgram;
        }
        /// <summary>
        /// 获取Scene节点
        /// </summary>
        /// <returns></returns>
        public static XmlElement GetXmlScene() 
        {
            return uiEditPlay.xeScene ;
        }
        /// <summary>
        /// 获取Window节点
        /// </summary>
        /// <returns></returns>
        public static XmlElement GetXmlWindow()
        {
            return uiEditPlay.xeWindow;
        }
        /// <summary>
        /// 获取Matter节点
        /// </summary>
        /// <returns></returns>
        public static XmlElement GetXmlMatter() 
        {
            return uiEditPlay.xeMatter;
        }
        /// <summary>
        /// 获取系统拷贝节目
        /// </summary>
        /// <returns></returns>
        public static XmlElement GetXmlCopy()
        {
            return xeCopy;
        }
        /// <summary>
        /// 获取本地系统
        /// </summary>
        /// <returns></returns>
        public static XmlElement GetXmlShort()
        {
            return xeShort;
        }
        /// <summary>
        /// 判断是否为空
        /// </summary>
        /// <returns></returns>
        public static bool GetXmlCopyExist()
        {
            // False for a missing element and for an element with no child nodes, so callers can
            // test this before using GetXmlCopy.
            if (xeCopy == null || !xeCopy.HasChildNodes) return false;
            return true;
        }
        /// <summary>
        /// hosts 
        /// </summary>
        /// <returns></returns>
        public static XmlElement GetXmlHosts()
        {
            return xeHosts;
        }
        /// <summary>
        /// 定时任务
        /// </summary>
        /// <returns></returns>
        public static XmlElement GetXmlTiming()
        {
            return xeTiming;
        }
        /// <summary>
        /// 得到计时列表
        /// </summary>
        /// <returns></returns>
        public static List<XmlElement> lstGetTiming()
        {
            // Always returns a new list, empty when xeTiming is null, so callers may change the
            // list without touching the timing tree.
            List<XmlElement> lst = new List<XmlElement>();
            if (xeTiming == null ) return lst;
            foreach(XmlElement xe in xeTiming.ChildNodes){
                // Only children whose type attribute is exactly the text "0x01" are kept; the
                // comparison is on strings, so "1" or "0X01" would not match.
                if(xe.GetAttribute("type") == "0x01"){
                    lst.Add(xe);
                }
            }
            return lst;
        }
        /// <summary>
        /// 获取最近的节目单历史记录
        /// </summary>
        /// <returns></returns>
        public static List<string> GetRecords()
        {
            return lstRecordXmml;
        }
        /// <summary>
        /// 获取异步显示屏的数据
        /// </summary>
        /// <returns></returns>
        public static List<string[]> GetASynHost()
        {
            // Each child element becomes a two-item array of its ip and category attributes; a
            // missing attribute yields an empty string, because GetAttribute returns empty rather
            // than null.
            List<string[]> lst = new List<string[]>();

            XmlElement xe = null;
            // LoadConfig gives xeAsynLedHost a value, either parsed from the Ahosts entry or an
            // empty AHosts element.
            xe = xeAsynLedHost;
            foreach(XmlElement xement in xe.ChildNodes){
                string[] sChild = new string[2];
                sChild[0] = xement.GetAttribute("ip");
                sChild[1] = xement.GetAttribute("category");
                lst.Add(sChild);
            }
            return lst;
        }
        /// <summary>
        /// 返回主机数
        /// </summary>
        /// <returns></returns>
        public static int GetSynHostCount()
        {
            
            // Counts all child nodes of the Hosts element, as loaded by LoadConfig or created
            // empty there.
            return xeHosts.ChildNodes.Count;
        }
        /// <summary>
        /// 获取PC信息
        /// </summary>
        /// <returns></returns>
        public static string GetPIInfo()
        {
            return sPCInfo;
        }
        public static string GetDllParent()
        {
            // Parent of the sRunDll directory, where the constructor creates the media and setting
            // folders.
            return _sDllSetting;
        }
        /// <summary>
        /// 设置PC信息
        /// </summary>
        /// <returns></returns>
        public static void SetPcInfo(string sval)
        {
            // Changes only memory; the value is persisted when SaveConfig writes the PCInfo key.
            sPCInfo = sval;
        }
        private static void CreateXeTemp(string sname, ref XmlElement xe)
        {
            // The new element belongs to a throwaway document and is not appended to it; children
            // added later must be created from its OwnerDocument, since AppendChild rejects nodes
            // from another document.
            XmlDocument doctemp = new XmlDocument();
            xe = doctemp.CreateElement(sname);
        }
        

       

        #endregion

        #region 构造函数
        private int iOffset = 0;
        private string sFileAll = null;
        private XmlElement xeProgAll = null;
        private Timer tError = null;
        private byte _SynMode = 0;
        private Rectangle rectAll = Rectangle.Empty;
        private IntPtr ihandAll = IntPtr.Zero;
        /// <summary>
        /// 数据中心
        /// </summary>
        /// <param name="srunDir"></param>
        public DataCenter(string srunDir)
        {
            // Both directory defaults start at the user's Documents folder and are replaced by
            // xmmlDir and matterDir in LoadConfig when those keys exist.
            m_matterDir = m_xmmlDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            sLocalDesk = StringOperate.CheckSlash(sLocalDesk);
            
            // The paths below are joined by plain concatenation such as sRunDir + "media\\", so
            // each base directory needs to end in a separator.
            sRunDir = StringOperate.CheckSlash(srunDir);
            StringOperate.CreateDir(sRunDir,0);
            // A null run directory sets error code 1 and leaves the later paths, the configuration
            // and the forms unset.
            if (sRunDir == null){
                bErrorID = 1;
                return;
            }
            sAbsDir = sRunDir;
            // Settings and mediaAsyn live under the parent of the run directory, so a missing
            // parent stops construction with error code 2.
            sRunDirParent = StringOperate.GetDirParent(sRunDir);
            if (sRunDirParent == null){
                bErrorID = 2;
                return;
            }
            // These folders are made under the parent of sRunDll, apart from the run-directory
            // tree; the second CreateDir argument differs between the groups below and is passed
            // as given.
            _sDllSetting = StringOperate.GetDirParent(sRunDll);
            StringOperate.CreateDir(_sDllSetting + "media\\", 0);
            StringOperate.CreateDir(_sDllSetting + "setting\\", 0);
            sSettingDir = sRunDirParent + "setting\\";
            StringOperate.CreateDir(sSettingDir, 0);

            sLocalAsynMedia = sRunDirParent + "mediaAsyn\\";
            StringOperate.CreateDir(sLocalAsynMedia, 0);
            sRunMedia = sRunDir + "media\\";
            StringOperate.CreateDir(sRunMedia, 1);
            sRunAtonce = sRunDir + "atonce\\";
            StringOperate.CreateDir(sRunAtonce, 1);
            sRunDynamic = sRunDir + "dynamic\\";
            StringOperate.CreateDir(sRunDynamic, 1);
            sRunWeb = sRunDir + "web\\";
            StringOperate.CreateDir(sRunWeb, 1);
            sRunRtf = sRunDir + "rtf\\";
            StringOperate.CreateDir(sRunRtf, 1);
            sRunError = sRunDir + "Error\\";
            StringOperate.CreateDir(sRunError, 0);
            sRunProgramTemp = sRunDir + "programtemp\\";
            StringOperate.CreateDir(sRunProgramTemp, 1);            
            sRunSceneTemp = sRunDir + "scenetemp\\";
            StringOperate.CreateDir(sRunSceneTemp, 1);
            sRunTemp = sRunDir + "temp\\";
            StringOperate.CreateDir(sRunTemp, 1);

            // The default language file and id are set here and may be replaced by the Lang entry
            // during LoadConfig and then by SetLangID.
            sFaceFile = sRunDll + "face.xml";
            sShortFile = sRunDir + "\\ShortCutSet.xml";
            CopyFile(sShortFile, sRunDll + "\\ShortCutSet.xml");
            sLangFile = sRunDll + "lang\\enus.xml";
            iLangID = CultureInfo.InstalledUICulture.LCID;
            sConfigFile = sRunDir + "configAsyn.xml";
            // Reads the Windows GUI font before LoadConfig, so a stored Lang entry and later the
            // language file can both override it.
            GetSysFont();

            XmlDocument xdd = null;
            // Checks XmlDocument before any configuration is parsed; if creating one or an element
            // fails, error code 20 is set and construction stops.
            try
            {
                xdd = new XmlDocument();
                if (xdd == null)
                {
                    bErrorID = 20;
                    return;
                }
                xdd.CreateElement("test_xml");
            }
            catch
            {
                bErrorID = 20;
                return;
            }
            
            // Order matters: LoadConfig sets iLangID from the Lang entry, SetLangID then loads the
            // matching language file, and only after that are localized strings such as
            // linkerrortip read. A stored id of 0 or an unparsable one makes SetLangID fall back
            // to the installed UI culture.
            LoadConfig();
            SetLangID(iLangID);
            _sLinkTip = GetValueByKey("linkerrortip", 3);
            msgform = new MsgTip();
            
            // With login required, the main form is built only if the modal login dialog leaves
            // adminLogin or operatorLogin true; otherwise the constructor returns with no uiMain
            // and no screens loaded.
            if(startWithLogin)//是否开机登录启动
            {
                Main LoginForm = new Main(0);
                LoginForm.ShowDialog();
                if (!adminLogin && !operatorLogin) //不是出错关闭登录界面
                {
                    return;
                }
            }
            // By this point sScreens has been filled by LoadConfig from the Screens entry, and
            // uiMain exists before LoadScreens runs.
            uiMain = new guiMain(this);
            LoadScreens(); //加载从上次关闭之前所开的窗口
        }
        /// <summary>
        /// 析构时释放定时器
        /// </summary>
        ~DataCenter()
        {
            // The finalizer stops and disposes the error timer only if one was created.
            if (tError != null)
            {
                tError.Enabled = false;
                tError.Dispose();
            }
        }
        #region 取系统的字体
        private void GetSysFont()
        {
            try
            {
                // The Windows NT registry key is tried first and the other key only when it is
                // missing; with neither, the current font settings stay.
                Microsoft.Win32.RegistryKey OurKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows NT\\CurrentVersion\\GRE_Initialize");
                if (OurKey == null)
                {
                    OurKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\GRE_Initialize");
                }
                if (OurKey == null)
                {
                    return;
                }
                object bc = OurKey.GetValue("GUIFont.Facename");
                if (bc != null)
                {
                    sFontName = (string)bc;
                }
                bc = OurKey.GetValue("GUIFont.Height");
                if (bc != null)
                {
                    // Any failure here, such as a Height value that does not unbox to int, is
                    // swallowed and leaves the earlier values in place.
                    iFontSize = (int)bc;
                }
               
            }
            catch { }
        }
        #endregion

        #endregion

        #region 静态方法变量

        /// <summary>
        /// 保存配置文件
        /// </summary>
        internal static void SaveConfig()
        {
            XmlElement xeRoot = null;
            XmlElement xe = null;
            // A fresh document is built on every call and its save replaces the whole file, so
            // each setting that must survive has to be added below.
            XmlDocument xd = XmlOperate.CreateXmml(out xeRoot, 0);
            if (xd == null || xeRoot == null)
            {
                return;
            }
            XmlElement xeConfig = xd.CreateElement("xconfig");
            xeRoot.AppendChild(xeConfig);
            if (xeConfig == null)
            {
                return;
            }

            // Each entry follows the same pattern: an element is created by key and appended only
            // when creation succeeded, so a failed entry is just left out of the file.
            xe = XmlOperate.CreateXmlByName(xd, "AutoStart", bAutoStart, 0);
            if (xe != null)
            {
                xeConfig.AppendChild(xe);
            }
            xe = XmlOperate.CreateXmlByName(xd, "AutoSearch", bAutoSearch, 0);//启动自动搜索
            if (xe != null)
            {
                xeConfig.AppendChild(xe);
            }
            //防乱设置
            xe = XmlOperate.CreateXmlByName(xd, "Softwarelock", Softwarelock, 0);
            if (xe != null)
            {
                xeConfig.AppendChild(xe);
            }
            xe = XmlOperate.CreateXmlByName(xd, "SendSame", sSendSame, 0);
            if (xe != null)
            {
                xeConfig.AppendChild(xe);
            }

            xe = XmlOperate.CreateXmlByName(xd, "Shortcut", bShortcut, 0);//快捷键
            if (xe != null)
            {
                xeConfig.AppendChild(xe);
            }
            xe = XmlOperate.CreateXmlByName(xd, "exittip", _isExistTip, 0);
            if (xe != null)
            {
                xeConfig.AppendChild(xe);
            }
            //保存错误发送
            xe = XmlOperate.CreateXmlByName(xd, "errorSave", _ErrorSave, 0);
            if (xe != null)
            {
                xeConfig.AppendChild(xe);
            }
            xe = XmlOperate.CreateXmlByName(xd, "checkupdate", bcheckUpdate, 0);
            if (xe != null)
            {
                xeConfig.AppendChild(xe);
            }
            xe = XmlOperate.CreateXmlByName(xd, "RunTime", bRunTime, 0);
            if(xe != null){
                xeConfig.AppendChild(xe);
            }
            // Days counted by the info form are subtracted from the stored limit, and the static
            // iRunTime itself is reduced; with iRunTime 30 and GetDay returning 2 the file gets 28
            // and memory holds 28, so a second call subtracts again.
            if(uiInfo != null){
                iRunTime -= uiInfo.GetDay();
            }
            xe = XmlOperate.CreateXmlByName(xd, "RunTimes", iRunTime, 0);
            if(xe != null){
                xeConfig.AppendChild(xe);
            }
            xe = XmlOperate.CreateXmlByName(xd, "RunPass", sRunPass, 0);
            if(xe != null){
                xeConfig.AppendChild(xe);
            }
            xe = XmlOperate.CreateXmlByName(xd, "RemotePlay", bRemotePlay, 0);
            if(xe != null){
                xeConfig.AppendChild(xe);
            }
            xe = XmlOperate.CreateXmlByName(xd, "PCInfo", sPCInfo, 0);
            if (xe != null)
            {
                xeConfig.AppendChild(xe);
            }
            xe = XmlOperate.CreateXmlByName(xd, "Screens", GetScreensString(), 0);
            if(xe != null){
                xeConfig.AppendChild(xe);
            }
            // Stored as left;top;width;height, e.g. 10;20;800;600; LoadConfig reads the first four
            // parts back in this order. uiMain must exist here.
            xe = XmlOperate.CreateXmlByName(xd, "MainRect", uiMain.Left + ";" + uiMain.Top + ";" + uiMain.Width + ";" + uiMain.Height, 0);
            if(xe != null){
                xeConfig.AppendChild(xe);
            }
            xe = XmlOperate.CreateXmlByName(xd, "adminPassword", adminPassword, 0);
            if(xe != null){
                xeConfig.AppendChild(xe);
            }
            // Saved as id;font;size, for example 1033;Tahoma;32, and read back in the same order
            // by LoadConfig.
            xe = XmlOperate.CreateXmlByName(xd, "Lang", iLangID + ";" + sFontName + ";" + iFontSize, 0);
            if(xe != null){
                xeConfig.AppendChild(xe);
            }
            xe = XmlOperate.CreateXmlByName(xd, "RecordXmmls", GetRecordString(), 0);
            if(xe != null){
                xeConfig.AppendChild(xe);
            }
            // The host, timing and AHosts trees are stored as XML text and parsed again with
            // LoadXml on load; these elements must not be null here.
            xe = XmlOperate.CreateXmlByName(xd, "Hosts", xeHosts.OuterXml, 0);
            if (xe != null)
            {
                xeConfig.AppendChild(xe);
            }
            xe = XmlOperate.CreateXmlByName(xd, "Timings", xeTiming.OuterXml, 0);
            if (xe != null)
            {
                xeConfig.AppendChild(xe);
            }
            xe = XmlOperate.CreateXmlByName(xd, "Ahosts", xeAsynLedHost.OuterXml, 0);
            if (xe != null)
            {
                xeConfig.AppendChild(xe);
            }
            xe = XmlOperate.CreateXmlByName(xd, "xmmlDir", m_xmmlDir, 0);
            if (xe != null)
            {
                xeConfig.AppendChild(xe);
            }
            xe = XmlOperate.CreateXmlByName(xd, "matterDir", m_matterDir, 0);
            if (xe != null)
            {
                xeConfig.AppendChild(xe);
            }
            xe = XmlOperate.CreateXmlByName(xd, "adminPasswordLogin", m_adminPassword, 0);
            if (xe != null)
            {
                xeConfig.AppendChild(xe);
            }
            xe = XmlOperate.CreateXmlByName(xd, "operatorPasswordLogin", m_operatorPassword, 0);
            if (xe != null)
            {
                xeConfig.AppendChild(xe);
            }
            xe = XmlOperate.CreateXmlByName(xd, "startWithLogin", startWithLogin ? "1" : "0", 0);
            if (xe != null)
            {
                xeConfig.AppendChild(xe);
            }
            //added for timing
            xe = XmlOperate.CreateXmlByName(xd, "currentTaskSetTime", currentTaskSetTime.Ticks.ToString(), 0);
            if (xe != null)
            {
                xeConfig.AppendChild(xe);
            }
            xe = XmlOperate.CreateXmlByName(xd, "currentTimingTask", currentTimingTask, 0);
            if (xe != null)
            {
                xeConfig.AppendChild(xe);
            }
            xe = XmlOperate.CreateXmlByName(xd, "restartCompuetr", restartCompuetr.ToString(), 0);
            if (xe != null)
            {
                xeConfig.AppendChild(xe);
            }
            xe = XmlOperate.CreateXmlByName(xd, "shutDownComputer", shutDownComputer.ToString(), 0);
            if (xe != null)
            {
                xeConfig.AppendChild(xe);
            }
            xe = XmlOperate.CreateXmlByName(xd, "intervalRestart", intervalRestart.ToString(), 0);
            if (xe != null)
            {
                xeConfig.AppendChild(xe);
            }
            xe = XmlOperate.CreateXmlByName(xd, "timingRestart", timingRestart.ToString(), 0);
            if (xe != null)
            {
                xeConfig.AppendChild(xe);
            }
            xe = XmlOperate.CreateXmlByName(xd, "breakdownRestart", breakdownRestart.ToString(), 0);
            if (xe != null)
            {
                xeConfig.AppendChild(xe);
            }
            xe = XmlOperate.CreateXmlByName(xd, "showMonitorInfo", showMonitorInfo ? "1" : "0", 0);
            if (xe != null)
            {
                xeConfig.AppendChild(xe);
            }
            // Any playMode other than 1 is saved as 0.
            xe = XmlOperate.CreateXmlByName(xd, "playMode", playMode == 1 ? "1" : "0", 0);
            if (xe != null)
            {
                xeConfig.AppendChild(xe);
            }
            xe = XmlOperate.CreateXmlByName(xd, "playAfterInsert", m_bUSBPlayAfterInsert ? "1" : "0", 0);
            if (xe != null)
            {
                xeConfig.AppendChild(xe);
            }
            // Save errors are swallowed, so callers get no sign that the file was not written.
            try
            {
                xd.Save(sConfigFile);
            }
            catch
            {
            }
        }
        /// <summary>
        /// 获取配置屏幕串
        /// </summary>
        /// <returns></returns>
        private static string GetScreensString()
        {
            // No screens gives an empty string; otherwise each EditPlay yields a record of 15
            // comma-separated fields followed by a semicolon.
            if (DirScreens == null || DirScreens.Count < 1) return "";
            StringBuilder br = new StringBuilder();
            StringBuilder bre;
            foreach(KeyValuePair<EditPlay,XmlElement> pair in DirScreens){
                bre = new StringBuilder();
                bre.Append(pair.Key.Left + ",");
                bre.Append(pair.Key.Top + ",");
                bre.Append(pair.Key.Width + ",");
                bre.Append(pair.Key.Height + ",");
                bre.Append( GetBoolToString(pair.Key.bLockMouse) + ",");
                bre.Append( GetBoolToString(pair.Key.bLockDesk )+ ",");
                bre.Append( GetBoolToString(pair.Key.bLoadLastXmml )+ ",");
                // The last-program path is written only when bLoadLastXmml is set; otherwise the
                // field stays empty, so the field count stays at 15.
                bre.Append( (pair.Key.bLoadLastXmml ? pair.Key.sLoadLastXmml : "") + ",");
                bre.Append( GetBoolToString(pair.Key.bPlayTheXmml )+ ",");
                bre.Append(pair.Key.sPlayTheXmml + ",");
                // bRemote and BTopState go through their own ToString rather than GetBoolToString,
                // so their text form depends on their types.
                bre.Append(pair.Key.bRemote + ",");
                bre.Append(GetBoolToString(pair.Key.bRememberRect) + ",");
                bre.Append(pair.Key.BTopState + ",");
                bre.Append(GetBoolToString(pair.Key.bBackPlay ) + ",");
                bre.Append(GetBoolToString(pair.Key.BLedTip));
                br.Append(bre.ToString());
                br.Append(";");
            }
            return br.ToString();
        }
        /// <summary>
        /// 获取历史字符串
        /// </summary>
        /// <returns></returns>
        private static string GetRecordString()
        {
            // Each path is followed by a semicolon, so ["a.xmml", "b.xmml"] gives
            // "a.xmml;b.xmml;"; LoadConfig skips the blank part after the last separator.
            if (lstRecordXmml == null || lstRecordXmml.Count < 1) return "";
            StringBuilder br = new StringBuilder();
            foreach(string sval in lstRecordXmml){
                br.Append(sval + ";");
            }
            return br.ToString();
        }
        private static string GetBoolToString(bool b)
        {
            if (b) return "1";
            return "0";
        }
        private static int GetBoolToInt(bool b)
        {
            if (b) return 1;
            return 0;
        }
        private static bool GetToBool(string sval)
        {
            // Only the exact text "1" counts as true; "true", " 1" or null give false.
            if (sval == "1") return true;
            return false;
        }
        
        /// <summary>
        /// 读取配置文件
        /// </summary>
        private void LoadConfig()
        {
            // Reads every key that SaveConfig writes and fills the static fields; it runs in the
            // constructor before the language is set and before the forms exist.
            string[] sSearch = null;
            string sval = null;
            sval = GetValueByKey("xmmlDir", 1);
            if (sval != null){
                m_xmmlDir = sval;
            }
            sval = GetValueByKey("matterDir", 1);
            if (sval != null)
            {
                m_matterDir = sval;
            }
            sval = GetValueByKey("AutoStart", 1);
            // These flags become false whenever the key is missing or not "1", while Shortcut,
            // exittip, errorSave and checkupdate below keep their current values when the key is
            // missing or empty.
            bAutoStart = sval == "1";
            sval = GetValueByKey("AutoSearch", 1);
            bAutoSearch = sval == "1";
            Softwarelock = GetValueByKey("Softwarelock", 1) == "1";
            sSendSame = GetValueByKey("SendSame", 1);
            sval = GetValueByKey("Shortcut", 1);
            if (sval != null && sval.Length > 0)
            {
                // Goes through the bShortcut setter, which tells uiMain and uiEditPlay only if
                // they already exist.
                bShortcut = (sval == "1");
            }
            sval = GetValueByKey("exittip", 1);
            if (sval != null && sval.Length > 0)
            {
                _isExistTip = (sval == "1");
            }
            sval = GetValueByKey("errorSave", 1);
            if (sval != null && sval.Length > 0)
            {
                _ErrorSave = (sval == "1");
            }
            sval = GetValueByKey("checkupdate", 1);
            if (sval != null && sval.Length > 0)
            {
                bcheckUpdate = (sval == "1");
            }

            sval = GetValueByKey("RunTimes", 1);
            // A missing or unparsable RunTimes leaves iRunTime at 0, since TryParse writes 0 on
            // failure.
            int.TryParse(sval, out iRunTime);
            sRunPass = GetValueByKey("RunPass", 1);
            sval = GetValueByKey("RunTime", 1);
            // The run-time flag is only staged in bRunTimeReay; bEquel later moves it into
            // BRunTime, which rebuilds the tip text.
            bRunTimeReay = (sval == "1");
            sval = GetValueByKey("RemotePlay", 1);
            bRemotePlay = (sval == "1");
            adminPassword = GetValueByKey("adminPassword", 1);
            sPCInfo = GetValueByKey("PCInfo", 1);     
            // Screens is kept as raw parts; MainRect needs at least four parts, or the stored
            // main-window bounds stay untouched.
            sScreens = GetValuesByKey("Screens", 1);
            sSearch = GetValuesByKey("MainRect", 1);
            if (sSearch != null && sSearch.Length >= 4)
            {
                int.TryParse(sSearch[0], out iMainLeft);
                int.TryParse(sSearch[1], out iMainTop);
                int.TryParse(sSearch[2], out iMainWidth);
                int.TryParse(sSearch[3], out iMainHeight);
            }
            sSearch = GetValuesByKey("Lang", 1);
            // With "1033;Tahoma;32" the id becomes 1033, the font Tahoma and the size 32; an
            // unparsable id becomes 0, which SetLangID turns into the installed UI culture.
            if (sSearch != null && sSearch.Length >= 3)
            {
                sval = sSearch[0];
                int langId = 0;
                int.TryParse(sval, out langId);
                iLangID = langId;
                sFontName = sSearch[1];
                int.TryParse(sSearch[2], out iFontSize);
            }
            // The recent-file list is rebuilt on each load; blank entries, such as the one after
            // the trailing separator, and repeats are dropped while first-seen order is kept.
            lstRecordXmml = new List<string>();
            sSearch = GetValuesByKey("RecordXmmls", 1);
            if (sSearch != null)
            {
                foreach (string sval1 in sSearch)
                {
                    if (sval1.Trim().Length < 1) continue;
                    if (!lstRecordXmml.Contains(sval1))
                    {
                        lstRecordXmml.Add(sval1);
                    }
                }
            }
            sval = GetValueByKey("Hosts", 1);
            if (sval != null)
            {
                sval = sval.Trim();
                XmlDocument xd = new XmlDocument();
                // Clearing XmlResolver stops LoadXml from fetching external resources referenced
                // by the stored text.
                xd.XmlResolver = null;
                xd.LoadXml(sval);
                if (xd.HasChildNodes)
                {
                    // The saved text is an element's OuterXml, so the first child of the document
                    // is that element.
                    xeHosts = (XmlElement) xd.ChildNodes[0];
                }
            }
            else
            {
                // With no Hosts entry an empty Hosts element is created, so GetSynHostCount and
                // SaveConfig have an element to work on.
                CreateXeTemp("Hosts",ref xeHosts);
            }
            sval = GetValueByKey("Timings", 1);
            if (sval != null){
                sval = sval.Trim();
                XmlDocument xd = new XmlDocument();
                xd.XmlResolver = null;
                xd.LoadXml(sval);
                if (xd.HasChildNodes){
                    xeTiming = (XmlElement)xd.ChildNodes[0];
                }
            }else{
                CreateXeTemp("Timings", ref xeTiming);
            }
            //added for timing
            sval = GetValueByKey("currentTaskSetTime", 1);
            if (sval != null)
            {
                // Unlike the uint values read with TryParse, these use long.Parse, which throws on
                // text that is not a whole number.
                currentTaskSetTime = new DateTime(long.Parse(sval));
            }
            sval = GetValueByKey("shutDownComputer", 1);
            if (sval != null)
            {
                shutDownComputer = long.Parse(sval);
            }
            sval = GetValueByKey("restartCompuetr", 1);
            if (sval != null)
            {
                restartCompuetr = long.Parse(sval);
            }
            sval = GetValueByKey("currentTimingTask", 1);
            if (sval != null)
            {
                currentTimingTask = sval;
            }
            sval = GetValueByKey("intervalRestart", 1);
            if (sval != null)
            {
                // TryParse writes 0 on failure, so an unparsable entry sets the value to 0 rather
                // than keeping the old one.
                uint.TryParse(sval,out intervalRestart);
            }
            sval = GetValueByKey("timingRestart", 1);
            if (sval != null)
            {
                uint.TryParse(sval, out timingRestart);
            }
            sval = GetValueByKey("breakdownRestart", 1);
            if (sval != null)
            {
                uint.TryParse(sval, out breakdownRestart);
            }
            sval = GetValueByKey("showMonitorInfo", 1);
            if (sval != null)
            {
                showMonitorInfo = sval == "1";
            }
            sval = GetValueByKey("playMode",1);
            if(sval != null)
            {
                uint.TryParse(sval,out playMode);
            }
            sval = GetValueByKey("playAfterInsert",1);
            if(sval != null)
            {
                m_bUSBPlayAfterInsert = sval=="1";
            }
            sval = GetValueByKey("adminPasswordLogin", 1);
            if (sval != null)
            {
                m_adminPassword = sval;
            }
            sval = GetValueByKey("operatorPasswordLogin", 1);
            if (sval != null)
            {
                m_operatorPassword = sval;
            }
            sval = GetValueByKey("startWithLogin", 1);
            // startWithLogin changes only when the key exists; any text other than "1" turns it
            // off.
            if (sval != null)
            {
                if (sval == "1")
                {
                    startWithLogin = true;
                }
                else
                {
                    startWithLogin = false;
                }
            }
            // When both restart and shutdown values are set, only a message box is shown and
            // neither is cleared; otherwise an expired one is reset below.
            if (restartCompuetr != 0 && shutDownComputer != 0)
            {
                MessageBox.Show("可能哪里出问题了或者配置文件被人为修改了");
            }
            else if (restartCompuetr != 0)
            {
                // Both sides are tick counts: a restart set at time T with restartCompuetr
                // 36,000,000,000 ticks (one hour) is dropped once the clock passes T plus one
                // hour, clearing currentTimingTask too. The reset holds in memory until SaveConfig
                // writes it.
                if ((currentTaskSetTime.Ticks + restartCompuetr) < DateTime.Now.Ticks)
                {
                    currentTimingTask = "";
                    restartCompuetr = 0;
                }
            }
            else if (shutDownComputer != 0)
            {
                if ((currentTaskSetTime.Ticks + shutDownComputer) < DateTime.Now.Ticks)
                {
                    currentTimingTask = "";
                    shutDownComputer = 0;
                }
            }
            
            //added end
            sval = GetValueByKey("Ahosts", 1);
            if (sval != null)
            {
                sval = sval.Trim();
                XmlDocument xd = new XmlDocument();
                xd.XmlResolver = null;
                xd.LoadXml(sval);
                if (xd.HasChildNodes)
                {
                    xeAsynLedHost = (XmlElement)xd.ChildNodes[0];
                }

            }
            else
            {
                // With no Ahosts entry an empty element is created, so GetASynHost and SaveConfig
                // have an element to enumerate.
                CreateXeTemp("AHosts", ref xeAsynLedHost);
            }
            // Auto search runs at the end of loading, inside the constructor and before uiMain is
            // created.
            if (bAutoSearch)
            {
                SearchAsynHost(true, false, true);
            }
        }
        #endregion
    }
}
