/*
 * Holds the program's shared state as static fields of the partial DataCenter class: login flags
 * and passwords, working paths, window and screen geometry defaults, XML configuration elements,
 * references to the main UI parts and feature switches. Every field is static, so all forms and
 * worker threads read and write the same values, with no locking here. Static initializers run
 * once when the type is first used, so sRunDir, sRunDll, sLocalDesk and currentTaskSetTime capture
 * the environment and clock at that moment. HostTimeSend, for example, reads sRunDll to load
 * images and reads sSendSame with bSendSame to reuse a stored storage choice.
 */
using System;
using System.Xml;
using System.IO.Ports;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;

namespace elvelia
{
    public partial class DataCenter
    {
        #region define
        //userauthority
        public static string m_adminPassword = "888888";
        public static string m_operatorPassword = "888888";
        public static bool m_bUSBPlayAfterInsert = false;
        public static bool socketClose = false;
        public static bool startWithLogin = false;
        public static bool adminLogin = false;
        public static bool operatorLogin = false;

        //systemdefine
        private static string sRunDir = elvelia.FunctionClass.StringOperate.CheckSlash(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal)) + "PRIDERA\\xmplayer3\\";
        public static string sLogPath = null;
        public static string sRunPass = null;
        /// <summary>
        /// Holds a saved storage choice as semicolon-separated text. With at least three parts,
        /// HostTimeSend reads part 0 equal to "1" as a flag, part 1 as the target directory and
        /// part 2 as a length, so "1;/sd/;4096" gives directory "/sd/" and length 4096.
        /// </summary>
        public static string sSendSame = null;
        public static string _sDllSetting = null;
        /// <summary>
        /// HostTimeSend skips its storage dialog and uses sSendSame only when this is true and
        /// sSendSame is non-null and contains a storage name the host reports.
        /// </summary>
        public static bool bSendSame = false;

        private static string sRunDirParent = null;
        private static string sSettingDir = null;
        private static string sLocalSynMedia = null;
        private static string sLocalAsynMedia = null;
        private static string sRunMedia = null;
        private static string sRunAtonce = null;
        private static string sRunDynamic = null;
        private static string sRunWeb = null;
        private static string sRunRtf = null;
        private static string sRunError = null;
        private static string sRunProgramTemp = null;
        private static string sRunSceneTemp = null;
        private static string sRunTemp = null;

        private static string sFaceFile = null;
        private static string sShortFile = null;
        private static string sConfigFile = null;
        private static string sLangFile = null;
        private static string sFontName = "Tahoma";
        private static string sAbsDir = null;

        /// <summary>
        /// The start-up folder ends with a backslash, so callers append relative paths such as
        /// images\other\wait.gif directly.
        /// </summary>
        public static readonly string sRunDll = System.Windows.Forms.Application.StartupPath + "\\";
        private static string sPCInfo = null;
        private static string[] sScreens = null;
        private static string[] sLangLst = null;
        /// <summary>
        /// The current user's desktop folder, read once when the type is initialized.
        /// </summary>
        private static string sLocalDesk = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);

        //systemconfig
        public static int iLangID = 1033;
        public static int iFontSize = 32;
        public static int iMainLeft = 250;
        public static int iMainTop = 250;
        public static int iMainWidth = 535;
        public static int iMainHeight = 580;
        public static int iScreenLeft = 0;
        public static int iScreenTop = 0;
        public static int iScreenWidth = 320;
        public static int iScreenHeight = 240;
        public static int iLogDay = 0;
        public static int iFontMaxSize = 0;
        public static int iRunTime = 1;
        public static int bErrorID = 0;

        //RemotePlay
        public static uint playMode = 0;

        //openAndCloseComputer
        public static long shutDownComputer = 0;
        public static long restartCompuetr = 0;
        public static uint timingRestart = 0;
        public static uint intervalRestart = 0;
        public static uint breakdownRestart = 0;
        public static bool outerClose = false;

        //showMonitorInfo
        public static bool showMonitorInfo = false;
        public static string monitorFileName = "";

        //currentTimingTask
        public static string currentTimingTask = "";
        /// <summary>
        /// This holds the time the type was first touched, not the time a task was set, until code
        /// assigns it.
        /// </summary>
        public static DateTime currentTaskSetTime = DateTime.Now;

        //plan
        public static XmlElement xeLang = null;
        /// <summary>
        /// These XmlElement references start null, so readers must allow for null until each one is
        /// assigned.
        /// </summary>
        public static XmlElement xeFace = null;
        public static XmlElement xeShort = null;
        public static XmlElement xeConfig = null;
        public static XmlElement xeCopy = null;
        public static XmlElement xeHosts = null;
        public static XmlElement xeAsynLedHost = null;
        public static XmlElement xeTiming = null;

        public static bool Softwarelock = false;
        public static string adminPassword = "";
        /// <summary>
        /// The UI part references stay null until assigned, so code that can run before the main
        /// window exists must test for null.
        /// </summary>
        public static guiMain uiMain = null;
        public static UIForm.UCTreeView uiTree = null;
        public static UIForm.UCTipInfo uiInfo = null;
        public static UIForm.UCProperty uiProperty = null;
        public static UIForm.EditPlay uiEditPlay = null;
        public static System.Windows.Forms.ToolStrip uiTip = null;
        /// <summary>
        /// Keys are EditPlay form instances and compare by reference unless EditPlay overrides
        /// equality, so adding the same instance twice throws ArgumentException.
        /// </summary>
        public static Dictionary<elvelia.UIForm.EditPlay, XmlElement> DirScreens = new Dictionary<elvelia.UIForm.EditPlay, XmlElement>();

        public static bool bAutoSearch = false;
        public static bool bAutoStart = false;
        public static bool bRemotePlay = false;
        public static bool bLogDisplay = false;
        public static bool bTimingSynTip = true;
        public static bool bTimingXmmlSynSend = false;
        public static bool bProcLog = false;
        public static bool bSearched = true;
        public static bool bSearchPC = false;
        public static bool bClear = true;

        private static bool bRunTime = false;
        private static bool bshortcut = true;
        private static bool bRunTimeReay = false;
        private static bool bcheckUpdate = false;

        public static bool _isExistTip = true;
        public static bool _ErrorSave = false;
        public static bool _bSynTopHideBack = true;

        private static List<string> lstRecordXmml = null;

        /// <summary>
        /// Any method used through this delegate must take the four bool arguments in this order
        /// and return bool.
        /// </summary>
        private delegate bool SearchLedSyn(bool bsearch, bool bvis, 
            bool tip, bool bShowSearchResult);

        /// <summary>
        /// Starts null, so code must create the dictionary before adding entries.
        /// </summary>
        private static Dictionary<string, string> dirFilter = null;        
        #endregion
    }
}
