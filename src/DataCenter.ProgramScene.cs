/*
 * Loads, looks up and edits the XML programs shown by the play windows, and keeps the tree,
 * property and main panels in step with them. DirScreens pairs each EditPlay window with its
 * program element, and uiEditPlay names the window being edited; most methods read or change both.
 * LoadScreens reads the saved screen lines once at start-up, builds a window per line through
 * LoadXmmlFile or CreateProgram, and makes the first window current. The static lookups read the
 * config, face, language and shortcut XML lazily and cache them in static fields. Scene methods
 * work on uiEditPlay.xeProgram and mirror each change in uiTree.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using elvelia.FunctionClass;
using elvelia.UIForm;
using System.IO;
using System.Drawing;

namespace elvelia
{
    public partial class DataCenter
    {
        #region 初始数据
        /// <summary>
        /// Builds one EditPlay per comma-separated line in sScreens, which must have at least 15
        /// fields: 0–3 are left, top, width and height, and the rest are read below by index. A
        /// line such as "0,0,800,600,..." gives the rectangle (0,0,800,600). Lines that are blank,
        /// have no comma, have too few fields or throw anywhere are skipped with no message.
        /// sScreens is set to null at the end, so a later call returns at once.
        /// </summary>
        private void LoadScreens()
        {
            if(sScreens==null)
                return;
            XmlElement xeThePrograms = null;
            XmlElement xeTheProgram = null;
            // Counts the lines that reach the load step, so the first loaded screen has bScreen 1.
            Byte bScreen=0;
            Byte bRemote=0;

            Int32 iLeft = 0;
            Int32 iTop = 0;
            Int32 iWidth = 0;
            Int32 iHeight = 0;
            Rectangle rect = Rectangle.Empty;
            
            foreach (String sScreen in sScreens)
            {
                try
                {
                    if (sScreen.Trim().Length < 1)
                        continue;
                    String[] saScreen=null;
                    if (sScreen.Contains(","))
                    {
                        saScreen = sScreen.Split(new char[] { ',' });
                    }
                    else continue;
                    
                    if (saScreen.Length < 15)
                        continue;
                    //Left,tOP,Width,Height
                    Int32.TryParse(saScreen[0], out iLeft);
                    Int32.TryParse(saScreen[1], out iTop);
                    Int32.TryParse(saScreen[2], out  iWidth);
                    Int32.TryParse(saScreen[3], out  iHeight);
                    rect = new Rectangle(iLeft, iTop, iWidth, iHeight);
                    // Set when a saved program file was loaded, so field 7 is not copied into
                    // Edit.sLoadLastXmml later on.
                    Boolean bExt = false;
                    Boolean bLoadLastXmml = false;
                    // The program source is picked from these fields by index: if field 8 is true
                    // and the path in field 9 exists, that file is loaded; otherwise field 6 with
                    // the path in field 7.
                    Boolean bRememberRect = GetToBool(saScreen[8]);
                    Boolean bLockMouse = GetToBool(saScreen[6]);
                    String sPlayTheXmlml = saScreen[9];
                    String sLoadLastXmml = saScreen[7];
                    bScreen++;
                    
                    EditPlay Edit = new EditPlay(this,DirScreens.Count+1);
                    if (bRememberRect && File.Exists(sPlayTheXmlml))
                    {
                        bExt = true;
                        bLoadLastXmml = true;
                        xeTheProgram = LoadXmmlFile(3, sPlayTheXmlml, Edit, bScreen, bExt, rect);
                    }
                    else if (bLockMouse && File.Exists(sLoadLastXmml))
                    {
                        bLoadLastXmml = true;
                        xeTheProgram = LoadXmmlFile(3, sLoadLastXmml, Edit, bScreen, false, rect);
                    }
                    else
                    {
                        
                        // With no usable saved file, an error file numbered by the current
                        // DirScreens.Count is tried. With two screens already registered, the name
                        // ends in "error2.xmml".
                        String sErrorXml = sRunError + "error" + DirScreens.Count + ".xmml";
                        if (File.Exists(sErrorXml))
                        {
                            // The first screen loads the error file with mode 3 and every later
                            // screen with mode 10.
                            if(bScreen==1)
                                xeTheProgram = LoadXmmlFile(3, sErrorXml, Edit, bScreen, false, rect);
                            else xeTheProgram = LoadXmmlFile(10, sErrorXml, Edit, bScreen, false, rect);
                        }
                        else
                        {
                            // Mode 5 places the window at rect and registers a new, empty program.
                            xeTheProgram = CreateProgram(5, null, Edit, rect);
                        }
                    }
                    Edit._bNewProgram = false;

                    // The remaining fields are copied onto the window whichever branch loaded the
                    // program.
                    Edit.bLockMouse = GetToBool(saScreen[4]);
                    Edit.bLockDesk = GetToBool(saScreen[5]);


                    Edit.bLoadLastXmml = GetToBool(saScreen[6]);

                    if (!bLoadLastXmml&&saScreen[7] != null && saScreen[7].Length > 0)
                        Edit.sLoadLastXmml = saScreen[7];
                    Edit.bPlayTheXmml = GetToBool(saScreen[8]);
                    Edit.sPlayTheXmml = saScreen[9];
                    // Byte.Parse throws on a non-number here; the outer catch then drops the whole
                    // line, even though the window and program are already built.
                    Edit.bRemote = Byte.Parse(saScreen[10]);
                    if(Edit.bRemote!=0)
                        bRemote++;
                    Edit.bRememberRect = GetToBool( saScreen[11]);

                    // Fields 12 to 14 get their own catch, so a bad value there leaves the rest of
                    // the screen in place. Whatever was set before the failing field is kept.
                    try
                    {
                        Edit.BTopState = Byte.Parse(saScreen[12]);
                        Edit.bBackPlay = GetToBool(saScreen[13]);
                        Edit.BLedTip = GetToBool(saScreen[14]);
                    }
                    catch
                    {
                    }

                    // The first screen that gets this far becomes the current window, and its
                    // rectangle becomes the default screen bounds used by CreateProgram.
                    if (uiEditPlay == null)
                    {
                        iScreenLeft = iLeft;
                        iScreenTop = iTop;
                        iScreenWidth = iWidth;
                        iScreenHeight = iHeight;
                        uiEditPlay = Edit;
                    }
                    // The first program is kept back to be shown through SetProgramUI after the
                    // loop; each later one goes straight onto its own window.
                    if (xeThePrograms == null)
                        xeThePrograms = xeTheProgram;
                    else Edit.xeProgram = xeTheProgram;
                }
                catch
                {
                }
            }
            try
            {
                // The base directory for relative media comes from the folder of field 7 on the
                // first line, and only if that file exists.
                if (sScreens[0].Contains(","))
                {
                    String[] saScreen = null;
                    saScreen = sScreens[0].Split(new char[] { ',' });
                    if (File.Exists(saScreen[7]))
                    {
                        sAbsDir = Path.GetDirectoryName(saScreen[7]);
                        sAbsDir = StringOperate.CheckSlash(sAbsDir);
                    }
                }
            }
            catch
            {
            }
            
            {
                // Ensures a current window exists even when no line could be loaded.
                if (uiEditPlay == null)
                {
                    EditPlay edit = new EditPlay(this, DirScreens.Count + 1);
                    uiEditPlay = edit;
                }
                sScreens = null;
                // With no program loaded there is nothing to show (SetProgramFace needs one); the
                // main window then gives the first screen a new program.
                if (xeThePrograms != null)
                    SetProgramUI(xeThePrograms);
                // The cache folder for asynchronous media is created after the screens are loaded.
                StringOperate.CreateDir(sLocalAsynMedia, 1);
            }
        }
        #endregion
        /// <summary>
        /// save 
        /// </summary>
        public static void SaveXmlShort()
        {
            // Nothing is written until the shortcut element has been read or built. ImportNode
            // with deep set to true copies xeShort into the new document, so the cached element
            // stays in its own document. Any save error is swallowed.
            if (xeShort != null)
            {
                XmlElement xeRoot = null;
                XmlDocument doc = XmlOperate.CreateXmml(out xeRoot, 0);
                try
                {
                    xeRoot.AppendChild(doc.ImportNode(xeShort, true));
                    doc.Save(sShortFile);
                    return;
                }
                catch { return; }
            }
        }
        /// <summary>
        /// get value by string key
        /// </summary>
        /// <param name="skey"></param>
        /// <param name="bmode"></param>
        /// <returns></returns>
        public static String GetValueByKey(String skey,Byte bmode)
        {
            // Each mode reads a different cached XML source: 1 config, 2 face, 3 language, 4 the
            // "filter" child of face, 5 the "type" child of face, 6 shortcuts. A source is loaded
            // from its file on first use, and while its field is still null each call tries again.
            // An unknown mode or a missing source returns null.
            switch (bmode)
            { 
                case 1:
                  if (xeConfig == null)
                       xeConfig = XmlOperate.GetXmlByPath(sConfigFile, "xconfig", 0);
                    if (xeConfig != null )
                        return XmlOperate.GetValueByName(xeConfig, skey, 0);
                    break;
                case 2:
                    if (xeFace == null)
                        xeFace = XmlOperate.GetXmlByPath(sFaceFile, "xface", 0);
                    if (xeFace != null)
                        return XmlOperate.GetValueByName(xeFace, skey, 0);
                    break;
                case 3:
                  if (xeLang == null)
                        xeLang = XmlOperate.GetXmlByPath(sLangFile, "xlang", 0);
                    if (xeLang != null )
                        return XmlOperate.GetValueByName(xeLang, skey, 0);
                    break;
                case 4:
                    if (xeFace == null)
                        xeFace = XmlOperate.GetXmlByPath(sFaceFile, "xface", 0);
                    if (xeFace == null)
                        break;
                        // Modes 4 and 5 search the first matching child of the face root, not the
                        // root itself.
                        XmlElement xe = XmlOperate.GetXmlByName(xeFace, "filter", 0);
                        if (xe != null)
                            return XmlOperate.GetValueByName(xe, skey, 0);
                        break;
                case 5:
                  if (xeFace == null)
                        xeFace = XmlOperate.GetXmlByPath(sFaceFile, "xface", 0);
                    if (xeFace == null)
                        break;
                        XmlElement xe2 = XmlOperate.GetXmlByName(xeFace, "type", 0);
                        if (xe2 != null)
                            return XmlOperate.GetValueByName(xe2, skey, 0);
                        break;
                case 6:
                    if(xeShort==null)
                         xeShort = XmlOperate.GetXmlByPath(sShortFile, "shortcuts", 0);
                    if (xeShort != null)
                        return XmlOperate.GetValueByName(xeShort, skey, 0);
                    break;
                default: break;
            }
            return null;
        }
        /// <summary>
        /// Reads the same sources as GetValueByKey, mode for mode, but returns every value under
        /// the key through GetValuesByName.
        /// </summary>
        public static String[] GetValuesByKey(String skey, Byte bmode)
        {
            switch (bmode)
            {
                case 1:
                    if (xeConfig == null)
                        xeConfig = XmlOperate.GetXmlByPath(sConfigFile, "xconfig", 0);
                    if (xeConfig != null)
                        return XmlOperate.GetValuesByName(xeConfig, skey, 0);
                    break;
                case 2:
                    if (xeFace == null)
                        xeFace = XmlOperate.GetXmlByPath(sFaceFile, "xface", 0);
                    if (xeFace != null)
                        return XmlOperate.GetValuesByName(xeFace, skey, 0);
                    break;
                case 3:
                    if (xeLang == null)
                        xeLang = XmlOperate.GetXmlByPath(sLangFile, "xlang", 0);
                    if (xeLang != null)
                        return XmlOperate.GetValuesByName(xeLang, skey, 0);
                    break;
                case 4:
                    if (xeFace == null)
                        xeFace = XmlOperate.GetXmlByPath(sFaceFile, "xface", 0);
                    if (xeFace == null)
                        break;
                    XmlElement xe = XmlOperate.GetXmlByName(xeFace, "filter", 0);
                    if (xe != null)
                        return XmlOperate.GetValuesByName(xe, skey, 0);
                    break;
                case 5:
                    if (xeFace == null)
                        xeFace = XmlOperate.GetXmlByPath(sFaceFile, "xface", 0);
                    if (xeFace == null)
                        break;
                    XmlElement xe2 = XmlOperate.GetXmlByName(xeFace, "type", 0);
                    if (xe2 != null)
                        return XmlOperate.GetValuesByName(xe2, skey, 0);
                    break;
                case 6:
                    if (xeShort == null)
                          xeShort = XmlOperate.GetXmlByPath(sShortFile, "shortcuts", 0);
                    if (xeShort != null)
                        return XmlOperate.GetValuesByName(xeShort, skey, 0);
                    break;
                default: break;
            }
            return null;
        }
        /// <summary>
        /// Turns a key combination into display text. The "G" format lists the flags of a combined
        /// value, such as Keys.Control | Keys.A giving "A, Control". Reading the parts from the end
        /// turns that into "Ctrl+A", or "(Ctrl+A)" when bshow is true. A single key has no comma
        /// and is returned as named, without the Ctrl rename.
        /// </summary>
        public static String GetStringByKeys(Keys keys,Boolean bshow)
        {
            if (keys == Keys.None)
                return null;
            String sval = keys.ToString("G");
            String saval = null;
            String[] svals = null;
            if (sval.Contains(","))
            {
                svals = sval.Split(new char[] { ',' });
                sval = null;
               // The loop runs backwards so modifiers come before the main key. The null check
               // keeps a leading "+" off the first part.
               for (Int32 i = svals.Length - 1; i >= 0; i--)
               {
                   saval = svals[i];
                   
                   saval = saval.Trim();
                   if (saval == "Control")
                       saval = "Ctrl";
                   if (sval == null)
                   {
                       sval += saval;
                   }
                   else sval = sval + "+" + saval;
               }
            }
            if (bshow)
                return "(" + sval + ")";
            else return sval;
        }
        /// <summary>
        /// Parses text such as "Ctrl+Shift+S" back into OR-ed Keys flags, ignoring case and empty
        /// parts. Parts that fail to parse are dropped without error. Text with no "+" goes to
        /// GetKeyByWord, which does not catch a bad name.
        /// </summary>
        public static Keys GetShortKeyByString(String sval)
        {
            if(sval==null || sval.Length<1)
                return Keys.None;
            Keys keys = Keys.None;
            if (!sval.Contains("+"))
                return GetKeyByWord(sval);
            String[] svals = sval.Split(new char[] { '+' });
            Int32 icount = 0;
            foreach (String ssval in svals)
            {
                String val = ssval.Trim();
                if (val.Length < 1)
                    continue;
                if (val == "Ctrl" || val == "ctrl")
                    val = "Control";
                try
                {
                    keys |= (Keys)Enum.Parse(typeof(Keys), val, true);
                    icount++;
                }
                catch
                {
                }
            }
            // When only one part parsed, such as "F5+" or "Ctrl+Foo", only F1 to F12 are kept. Any
            // other lone key gives Keys.None, so a bare letter cannot become a shortcut.
            if(icount==1)
            {
                switch(keys)
                {
                    case Keys.F1:
                    case Keys.F2:
                    case Keys.F3:
                    case Keys.F4:
                    case Keys.F5:
                    case Keys.F6:
                    case Keys.F7:
                    case Keys.F8:
                    case Keys.F9:
                    case Keys.F10:
                    case Keys.F11:
                    case Keys.F12:
                        return keys;
                    default :
                        return Keys.None;
                }
            }
            return keys;
        }
        private static Keys GetKeyByWord(String sval)
        {
            if (sval == null || sval.Trim().Length < 1)
                return Keys.None;
            // Enum.Parse throws ArgumentException for a name that is not a Keys member, and the
            // exception reaches the caller.
            return (Keys)Enum.Parse(typeof(Keys), sval, true);
        }
        /// <summary>
        ///  get editplay form by xml string
        /// </summary>
        /// <param name="xeporgram"></param>
        /// <returns></returns>
        public static EditPlay GetEditPlayFormByXml(XmlElement xeporgram)
        {
           // A null argument means the current window's program. Matching is by element reference,
           // not by content.
           if(xeporgram==null)
               xeporgram=uiEditPlay.xeProgram;
            foreach (KeyValuePair<EditPlay, XmlElement> item in DirScreens)
            {
                if (xeporgram == item.Value)
                    return item.Key;
            }
            return null;
        }
        /// <summary>
        /// On a match, index is the zero-based position of the pair in DirScreens enumeration
        /// order. With no match the result is null and index ends at Count - 1, or -1 when
        /// DirScreens is empty.
        /// </summary>
        public static  XmlElement GetXmlByEditPlayForm(EditPlay edit,ref Int32 index)
        {
            index = -1;
            if(edit==null)
                edit=uiEditPlay;
            foreach (KeyValuePair<EditPlay, XmlElement> item in DirScreens)
            {
                index++;
                if (item.Key == edit)
                    return item.Value;
            }
            return null;
        }
        #region 节目、场景、窗体等数据【数据采集】
        /// <summary>
        /// Sets up a program element for a window and, by mode, places the window and registers the
        /// pair. Modes 0, 3, 4 and 5 add a new pair to DirScreens and the tree. Modes 1 and 2
        /// replace the program of a window already listed. Mode 10 is mode 3 for a file loaded
        /// after an error. Returns null once 10 windows exist.
        /// </summary>
        public XmlElement CreateProgram(Byte bmode, XmlElement xeprogram, EditPlay edit,Rectangle rect)
        {
            if (DirScreens.Count >= 10)
                return null;
            // Mode 10 is remembered so the default screen bounds are left untouched in case 3.
            Boolean bLoadError = bmode == 10;
            if (bmode == 10)
                bmode = 3;
            ClearEditXmml(bmode, edit);
            
            // The starting bounds are the last remembered screen bounds unless a non-empty rect is
            // passed.
            Int32 iLeft = iScreenLeft;
            Int32 iTop = iScreenTop;
            Int32 iWidth = iScreenWidth;
            Int32 iHeight = iScreenHeight;

            if (rect != Rectangle.Empty)
            {
                iLeft=rect.Left;
                iTop= rect.Top ;
                iWidth = rect.Width;
                iHeight=rect.Height;
            }

            String sVal = null;
            
            XmlElement xeTheProg = xeprogram;
           
            // Without a window, a new one is made and becomes current at the starting bounds.
            if (edit == null)
            {
                edit = new EditPlay(this, DirScreens.Count + 1);
                 iScreenLeft = iLeft;
                iScreenTop = iTop;
                iScreenWidth = iWidth;
                iScreenHeight = iHeight;
                uiEditPlay = edit;
            }  
            // A new program lives in its own new XmlDocument. Its id is a GUID in "N" format plus
            // "~" and the window's future number.
            if (xeTheProg == null)
            {
                XmlDocument doc = new XmlDocument();
                xeTheProg = doc.CreateElement("program");
                xeTheProg.SetAttribute("_id", Guid.NewGuid().ToString("N")+"~"+(DirScreens.Count + 1));
            }
                switch (bmode)
                {
                    case 0:
                    case 4:
                    case 5:
                        // Modes 0 and 4 cascade the new window past those already open, and mode 5
                        // keeps the starting bounds. The loop keeps a window whenever its left or
                        // top is greater than the one held so far.
                        if (bmode != 5 && DirScreens.Count > 0)
                        {
                            Int32 iPrevLeft = 0;
                            Int32 iPrevTop = 0;
                            foreach (KeyValuePair<EditPlay, XmlElement> item in DirScreens)
                            {
                                if (item.Key.Left > iPrevLeft || item.Key.Top > iPrevTop)
                                {
                                    iPrevLeft = item.Key.Left;
                                    iPrevTop = item.Key.Top;
                                }
                            }

                            iLeft = iPrevLeft;
                            iTop = iPrevTop;

                            // Example with a 1920x1080 working area and 320x240 windows: the last
                            // held window at (320,0) gives 320+640 ≤ 1920, so the new left is 640.
                            // Once a further window would not fit, the row wraps to left 0 one
                            // height lower, and past the bottom it restarts at (0,0).
                            Rectangle screen = Screen.GetWorkingArea(uiMain);
                            if (iLeft + iWidth * 2 > screen.Width)
                            {
                                iLeft = 0;
                                iTop = iTop + iHeight;
                            }
                            else iLeft = iLeft + iWidth;
                            if (iTop + iHeight > screen.Height)
                            {
                                iLeft = 0;
                                iTop = 0;
                            }
                        }
                      
                        SysApi.SetWindowPos(edit.Handle, IntPtr.Zero,
                            iLeft, iTop,
                            iWidth, iHeight, 20);

                        if (!edit.Visible)
                            edit.Visible = true;
                        if (bmode == 0)
                        {
                            iScreenLeft = iLeft;
                            iScreenTop = iTop;
                            iScreenWidth = iWidth;
                            iScreenHeight = iHeight;
                            uiEditPlay = edit;
                        }
                        // The program records the bounds the window actually took, so reloading
                        // restores them.
                        xeTheProg.SetAttribute("_x", edit.Left.ToString());
                        xeTheProg.SetAttribute("_y", edit.Top.ToString());
                        xeTheProg.SetAttribute("_w", edit.Width.ToString());
                        xeTheProg.SetAttribute("_h", edit.Height.ToString());
                        break;
                    // Mode 2 only marks the window as holding a new program; its position is left
                    // as it is.
                    case 2:
                        edit._bNewProgram = true;
                        break;
                    case 3:
                        // Case 3 works out the same cascade, except that the bottom test allows
                        // for two window heights.
                        if (DirScreens.Count > 0)
                        {
                            Int32 iPrevLeft = 0;
                            Int32 iPrevTop = 0;
                            foreach (KeyValuePair<EditPlay, XmlElement> item in DirScreens)
                            {
                                if (item.Key.Left > iPrevLeft || item.Key.Top > iPrevTop)
                                {
                                    iPrevLeft = item.Key.Left;
                                    iPrevTop = item.Key.Top;
                                }
                            }

                            iLeft = iPrevLeft;
                            iTop = iPrevTop;

                            Rectangle screen = Screen.GetWorkingArea(uiMain);
                            if (iLeft + iWidth * 2 > screen.Width)
                            {
                                iLeft = 0;
                                iTop = iTop + iHeight;
                            }
                            else iLeft = iLeft + iWidth;
                            if (iTop + iHeight * 2 > screen.Height)
                            {
                                iLeft = 0;
                                iTop = 0;
                            }
                        }

                        #region
                        // location
                        sVal = xeprogram.GetAttribute("_x");
                        Int32.TryParse(sVal, out iLeft);
                        sVal = xeprogram.GetAttribute("_y");
                        Int32.TryParse(sVal, out iTop);
                        sVal = xeprogram.GetAttribute("_w");
                        Int32.TryParse(sVal, out iWidth);
                        sVal = xeprogram.GetAttribute("_h");
                        Int32.TryParse(sVal, out iHeight);
                        // size
                        if (iWidth <= 0)
                            iWidth = 320;
                        if (iHeight <= 0)
                            iHeight = 240;
                        SysApi.SetWindowPos(edit.Handle, IntPtr.Zero,
                            iLeft, iTop,
                            iWidth, iHeight, 20);

                        // A program loaded after an error does not change the default screen
                        // bounds.
                        if (!bLoadError)
                        {
                            iScreenLeft = iLeft;
                            iScreenTop = iTop;
                            iScreenWidth = iWidth;
                            iScreenHeight = iHeight;
                        }
                        edit.Visible = true;
                        #endregion
                        break;
                    case 1:
                    default:
                        // Modes 1 and 2 reach this case, along with any mode not listed above. The
                        // bounds come from the attributes and become the default screen bounds.
                        sVal = xeprogram.GetAttribute("_x");
                        Int32.TryParse(sVal, out iLeft);
                        sVal = xeprogram.GetAttribute("_y");
                        Int32.TryParse(sVal, out iTop);
                        sVal = xeprogram.GetAttribute("_w");
                        Int32.TryParse(sVal, out iWidth);
                        sVal = xeprogram.GetAttribute("_h");
                        Int32.TryParse(sVal, out iHeight);
                        if (iWidth <= 0)
                            iWidth = 320;
                        if (iHeight <= 0)
                            iHeight = 240;
                        SysApi.SetWindowPos(edit.Handle, IntPtr.Zero,
                            iLeft, iTop,
                            iWidth, iHeight, 20);
                        iScreenLeft = iLeft;
                        iScreenTop = iTop;
                        iScreenWidth = iWidth;
                        iScreenHeight = iHeight;
                        break;
                }
                // The second switch does the registration. The pair is added for the placing
                // modes, while modes 1 and 2 overwrite the entry for this window.
                switch (bmode)
                {
                    #region edit
                    case 0:
                    case 3:
                    case 4:
                    case 5:
                        DirScreens.Add(
                            edit,
                            xeTheProg
                            );
                        uiTree.CreateProgram(xeTheProg);
                        break;
                    #endregion
                    #region xml
                    case 1:
                    case 2:
                        DirScreens[edit] = xeTheProg;
                        // With no element passed in, the new empty program is also shown through
                        // SetProgramUI; otherwise only the current-program pointer is reset.
                        if(xeprogram==null)
                        {
                            uiTree.ReplaceProgram(xeTheProg);
                            SetProgramUI(xeTheProg);
                        }
                        else
                        {
                            uiTree.ReplaceProgram(xeTheProg);
                            SetProgramNode(xeTheProg);
                        }
                        break;
                    #endregion
                }
            // The window's own program reference is set on every path, so later lookups by element
            // find it.
            return edit.xeProgram = xeTheProg;
        }
        /// <summary>
        /// set program ui
        /// </summary>
        /// <param name="xeprogram"></param>
        public void SetProgramUI(XmlElement xeprogram)
        {
            // Nothing is redrawn when this program is already the current one.
            if (!SetProgramNode(xeprogram))
                return;
            SetProgramFace(xeprogram, uiEditPlay);
            uiMain.SetTopState(uiEditPlay.BTopState == 1);
        }
        /// <summary>
        /// set program data
        /// </summary>
        /// <param name="xeprogram"></param>
        public void SetProgramData(XmlElement xeprogram,Int32 iprog)
        {
            // Makes the window owning this program the current one and refreshes every panel for
            // it. iprog is passed on to SetName. Nothing happens when no window in DirScreens owns
            // the program.
            EditPlay edit = GetEditPlayFormByXml(xeprogram);
            if (edit == null)
                return;
            // The play state of the previous window is kept so the main UI is switched only when
            // the state changes.
            Byte tmpState = 0;
            if (uiEditPlay != null)
                tmpState = uiEditPlay.bPlayState;
                uiEditPlay = edit;
                // The current window's bounds become the default screen bounds.
                iScreenLeft = uiEditPlay.Left;
                iScreenTop = uiEditPlay.Top;
                iScreenWidth = uiEditPlay.Width;
                iScreenHeight = uiEditPlay.Height;
                SysApi.ShowWindow(uiEditPlay.Handle, 8);
                uiMain.SetTopState(uiEditPlay.BTopState == 1);
            if (tmpState != uiEditPlay.bPlayState)
            {
                switch (uiEditPlay.bPlayState)
                {
                    case 0://edit mode
                        {
                            uiMain.RefreshUI(6, 1);
                            break;
                        }
                    case 1://play normal mode
                        {
                            uiMain.RefreshUI(3, 1);
                            break;
                        }
                    case 2://play part mode
                        {
                            uiMain.RefreshUI(4, 1);
                            break;
                        }
                    default: break;
                }
            }
            // An empty program clears the main, tree and property panels.
            if (uiEditPlay.xeProgram == null || !uiEditPlay.xeProgram.HasChildNodes)
            {
                uiMain.SetProgramUI(null);
                uiTree.RefreshUI();
                uiProperty.SetProgramUI();
                uiTree.XmlToTree(null, false,null);
                uiMain.SetName(iprog, null);              
            }
            else
            {
                // Relative media paths resolve against the folder of the window's saved file, with
                // a trailing backslash, or against the run folder.
                if (File.Exists(uiEditPlay.sLoadLastXmml))
                    sAbsDir = Path.GetDirectoryName(uiEditPlay.sLoadLastXmml)+"\\";
                else sAbsDir = sRunDir;
                List<TreeNode> nodes;
                TreeNode selNode = null;
                // The tree is rebuilt from the program, restoring the node whose id the window
                // kept in _sSelectNodeID.
                if (XmlToTree(uiEditPlay.xeProgram,out nodes,out selNode,uiEditPlay._sSelectNodeID))
                {
                    uiTree.XmlToTree(nodes, uiEditPlay.bPlayState != 0,selNode);
                }
                // update uimain
                uiMain.SetName(iprog, uiEditPlay.sLoadLastXmml);
                // While playing, only the background and the program-level properties are shown,
                // with no node editing.
                if (uiEditPlay.bPlayState != 0)
                {
                    uiMain.SetBackImg(0, 1);
                    uiProperty.SetProgramUI();
                }
                else
                {
                    setUcProp();
                }
            }
        }
        /// <summary>
        /// Loads the properties of the node selected in the current window. Tree depth picks the
        /// element type: 0 scene, 1 window, 2 matter. Each node's Tag holds its XmlElement.
        /// </summary>
        public void setUcProp()
        {
                    #region
                    if (uiEditPlay.selectedNode != null)
                    {
                        String sVal = null;
                        switch (uiEditPlay.selectedNode.Level)
                        {
                            case 0:
                                uiEditPlay.xeScene = (XmlElement)uiEditPlay.selectedNode.Tag;
                                SetSceneFace(uiEditPlay.xeScene);
                                uiProperty.SetSceneData(uiEditPlay.xeScene);
                                break;
                            case 1:
                                uiEditPlay.xeWindow = (XmlElement)uiEditPlay.selectedNode.Tag;
                                SetWindowFace(uiEditPlay.xeWindow);
                                uiProperty.SetWindowData(uiEditPlay.xeWindow);
                                if (uiEditPlay.xeWindow == null)
                                    break;
                                // For a window whose _designer is not one of the listed kinds, its
                                // first "matter" child is loaded at once. That way, selecting a
                                // plain window also shows its content.
                                sVal = uiEditPlay.xeWindow.GetAttribute("_designer");
                                switch (sVal)
                                {
                                    case "complex":
                                    case "files":
                                    case "texts":
                                    case "rtexts":
                                    case "tables":
                                    case "webs":
                                    case "datas":
                                        break;
                                    default:
                                        {
                                            XmlElement xeMatter = XmlOperate.GetXmlByName(uiEditPlay.xeWindow, "matter", 0);
                                            if (xeMatter == null)
                                                break;
                                            SetMatterData(xeMatter, 0);
                                            break;
                                        }
                                }
                                break;
                            case 2:
                                uiEditPlay.xeMatter = (XmlElement)uiEditPlay.selectedNode.Tag;
                                SetMatterFace(uiEditPlay.xeMatter);
                                if (uiEditPlay.xeMatter == null)
                                    break;
                                uiProperty.SetMatterData(uiEditPlay.xeMatter);
                                uiEditPlay.SetMatterData(uiEditPlay.xeMatter);
                                break;
                        }
                    }
                    #endregion
        }
        /// <summary>
        /// Returns false only when the same non-null program is already current, so passing null
        /// always clears and redraws. Level 0 in SetXmlNodeNull matches the program level, as level
        /// 1 does in SetSceneNode.
        /// </summary>
        private Boolean SetProgramNode(XmlElement xeprogram)
        {
            if (uiEditPlay.xeProgram == xeprogram&&xeprogram!=null)
                return false;
            uiEditPlay.xeProgram = xeprogram;
            SetXmlNodeNull(0);
            return true;
        }
        /// <summary>
        /// The edit argument is not read here; the panels follow uiEditPlay.
        /// </summary>
        private void SetProgramFace(XmlElement xeprogram,EditPlay edit)
        {
                // Only a missing program or one with no children refreshes the panels here.
                if (xeprogram == null || !xeprogram.HasChildNodes)
                {
                    uiMain.SetProgramUI(xeprogram);
                    uiTree.RefreshUI();
                    uiProperty.SetProgramUI();
                    return ;
                }
        }
        /// <summary>
        /// apply a effect node to programs
        /// </summary>
        /// <param name="program"></param>
        /// <param name="effect"></param>
        public void ApplyProgramEffect(XmlElement program, XmlElement effect)
        {
            // Passes the effect down through each scene to its windows. Each child is cast to
            // XmlElement, so the program must hold only element children.
            foreach (XmlElement xe in program.ChildNodes)
                ApplySceneEffect(xe, effect);
        }

        /// <summary>
        /// set the number of the play form
        /// </summary>
        /// <param name="ival"></param>
        /// <returns></returns>
        public bool SetScreenNum(Int32 ival)
        {
            // Grows or shrinks the set of play windows to ival and returns false when the count
            // already matches. Shrinking removes tree programs from the highest index down: from 3
            // to 1 removes index 2, then index 1.
            Int32 icount = DirScreens.Count;
            Int32 iOffset = Math.Abs(ival - icount);
            Int32 index = 0;
            if (iOffset == 0)
                return false;
            if (icount > ival)
            {
                for (Int32 i = 1; i <= iOffset; i++)
                {
                    index = icount - i;
                    uiTree.RemoveProgram(index);
                }
            }
            else
            {
                EditPlay edit=null;
                for(Int32 i=0;i<iOffset;i++)
                {
                    edit =new EditPlay(this,DirScreens.Count+1);
                    
                    // A new window takes the size of the last window in DirScreens order before
                    // CreateProgram mode 4 cascades it beside the others.
                    foreach (KeyValuePair<EditPlay, XmlElement> item in DirScreens)
                    {
                        iScreenWidth=item.Key.Width;
                        iScreenHeight = item.Key.Height;
                    }
                    CreateProgram(4, null, edit,Rectangle.Empty);
                    XmlElement xeScene ;
                    // Each added window starts with one empty scene carrying the same attributes
                    // CreateScene uses.
                    xeScene = edit.xeProgram.OwnerDocument.CreateElement("scene");
                    xeScene.SetAttribute("options", "0x10");
                    xeScene.SetAttribute("length", "1");
                    xeScene.SetAttribute("_id", Guid.NewGuid().ToString("N"));
                    edit.xeProgram.AppendChild(xeScene);
                }
            }
            // The main window is told whether more than one screen now exists.
            uiMain.SetEditVisable(DirScreens.Count > 1);
            return true;
        }
        /// <summary>
        /// remove a program
        /// </summary>
        /// <param name="xeprogram"></param>
        /// <returns></returns>
        public bool RemoveProgram(XmlElement xeprogram)
        {
            if (xeprogram == null)
                return false;
            EditPlay edit =null;
            XmlElement xeTheProgram=xeprogram;
            // The current window is checked first; otherwise DirScreens is searched by element
            // reference.
            if (xeprogram == uiEditPlay.xeProgram)
            {
                edit = uiEditPlay;
                xeTheProgram = uiEditPlay.xeProgram;
            }
            else
            {
                foreach (KeyValuePair<EditPlay, XmlElement> item in DirScreens)
                {
                    if (xeprogram == item.Value)
                    {
                        edit = item.Key;
                        break;
                    }
                }
            }
            if (edit != null)
            {
                // The pair is removed before the window is closed and disposed, so later lookups
                // no longer find it.
                DirScreens.Remove(edit);
                edit.ClosePlayer();
                edit.Dispose();
                edit = null;
            }
            // RemoveAll clears the element's children and attributes even when no window owned it.
            // The result is true for any non-null element.
            xeTheProgram.RemoveAll();
            xeTheProgram=null;
            return true;
        }
        /// <summary>
        /// set led program
        /// </summary>
        /// <param name="col"></param>
        public static void SetLedProgram(Control col)
        {
            // Only an EditPlay listed in DirScreens moves the tree's LED program marker, using its
            // enumeration index.
            EditPlay edit = col as EditPlay;
            if (edit == null)
                return;
            Int32 index = -1;
            XmlElement xeprogram = GetXmlByEditPlayForm(edit,ref index);
            if (xeprogram == null)
                return;
            uiTree.SetLedProgramIndex(index);
        }
        #endregion
        #region 场景，添加、展示
        /// <summary>
        /// 创建场景
        /// </summary>
        /// <param name="bmode"></param>
        /// <returns></returns>
        public XmlElement CreateScene(Byte bmode)
        {
            // A window with no program first gets an empty one through mode 2, which replaces its
            // DirScreens entry.
            if (uiEditPlay.xeProgram == null)
                CreateProgram(2, null, uiEditPlay, Rectangle.Empty);    
            XmlElement xeScene;
            // The scene is created in the program's own document so it can be appended. It is
            // added at the end and then shown in the tree.
            xeScene = uiEditPlay.xeProgram.OwnerDocument.CreateElement("scene");
            xeScene.SetAttribute("options", "0x10");
            xeScene.SetAttribute("length", "1");
            xeScene.SetAttribute("_id", Guid.NewGuid().ToString("N"));
            uiEditPlay.xeProgram.AppendChild(xeScene);
            uiTree.CreateScene(xeScene);
            return xeScene;
        }
        /// <summary>
        /// 设置场景界面
        /// </summary>
        /// <param name="xescene"></param>
        public void SetSceneUI(XmlElement xescene)
        {
            // Redraws only when the scene actually changes.
            if (!SetSceneNode(xescene))
                return;
            SetSceneFace(xescene);
        }
        /// <summary>
        /// 设置场景数据
        /// </summary>
        /// <param name="xescene"></param>
        public void SetSceneData(XmlElement xescene)
        {
            // Unlike SetSceneUI, this always reloads. Choosing the current scene again resets the
            // lower selection levels, and choosing another switches to it.
            uiEditPlay.ClearPlayer();
            if (uiEditPlay.xeScene == xescene)
                SetXmlNodeNull(1);
            else
                SetSceneNode(xescene);
            SetSceneFace(uiEditPlay.xeScene);
            uiProperty.SetSceneData(uiEditPlay.xeScene);
            uiEditPlay.SetSceceData(uiEditPlay.xeScene);
        }
        private Boolean SetSceneNode(XmlElement xescene)
        {
            if (uiEditPlay.xeScene == xescene && xescene != null)
                return false;
            uiEditPlay.xeScene = xescene;
            SetXmlNodeNull(1);
            return true;
        }
        /// <summary>
        /// 设置场景界面
        /// </summary>
        /// <param name="xescene"></param>
        private void SetSceneFace(XmlElement xescene)
        {
            uiMain.SetSceneUI(uiEditPlay.xeScene, uiEditPlay.xeProgram);
            uiProperty.SetSceneUI(uiEditPlay.xeScene);
            uiTree.RefreshUI();
            uiEditPlay.SetSceneUI();
        }
        /// <summary>
        /// 删除场景
        /// </summary>
        public void DeleteSceneNode()
        {
            // Before the scene is removed, media files held by its windows are deleted. A file is
            // deleted only if it is a "source" child whose path differs from the element's
            // _source, contains sRunDir and exists.
            if (uiEditPlay.xeScene == null)
                return;
            String xmlVal1 = String.Empty;
            String xmlVal2 = String.Empty;
            // delete file 
            foreach(XmlElement  xeWindow in uiEditPlay.xeScene.ChildNodes)
                foreach (XmlElement xeChild in xeWindow.ChildNodes)
                {
                    xmlVal1 = xeChild.GetAttribute("_source");
                    if (xmlVal1 != null && xmlVal1.Length > 0)
                        foreach (XmlElement xeSrc in xeChild.ChildNodes)
                        {
                            if (xeSrc.Name != "source")
                                continue;
                            xmlVal2 = xeSrc.GetAttribute("source");
                            if (xmlVal1 == xmlVal2)
                                continue;
                            if (xmlVal1 != null && xmlVal1.Length > 0
                                && xmlVal2.Contains(sRunDir) && File.Exists(xmlVal2))
                                try
                                {
                                    File.Delete(xmlVal2);
                                }
                                catch { }
                        }
                }
            // The scene and the window and matter selections are cleared together, so no reference
            // to the removed nodes is left. Errors are ignored and the tree is still updated.
            try
            {
                uiEditPlay.xeScene.RemoveAll();
                uiEditPlay.xeProgram.RemoveChild(uiEditPlay.xeScene);
                uiEditPlay.xeScene = null;
                uiEditPlay.xeWindow = null;
                uiEditPlay.xeMatter = null;
            }
            catch
            {
            }
            uiTree.DeleteSceneNode();
            uiEditPlay.ClearCloneByScene();
        }
        /// <summary>
        /// 向整个场景-应用效果
        /// </summary>
        /// <param name="scene"></param>
        /// <param name="effect"></param>
        public void ApplySceneEffect(XmlElement scene, XmlElement effect)
        {
            // Each window child of the scene gets the effect through ApplyWindowEffect.
            foreach(XmlElement xe in scene.ChildNodes)
                ApplyWindowEffect(xe,effect);
        }
        /// <summary>
        /// 将场景-向前移动
        /// </summary>
        public void MoveScenePrevious()
        {
            // Does nothing for the first scene, or when no scene is selected. The XML is changed
            // first, then the tree is moved to match.
            if (uiEditPlay.xeScene == null ||
                uiEditPlay.xeScene.PreviousSibling == null)
                return;
             MoveElementPrevious(uiEditPlay.xeScene);
            uiTree.MoveScenePrevious();
        }
        /// <summary>
        /// 将场景-向后移动
        /// </summary>
        public void MoveSceneNext()
        {
            // Does nothing for the last scene, or when no scene is selected. The tree follows the
            // XML move.
            if (uiEditPlay.xeScene == null ||
                uiEditPlay.xeScene.NextSibling == null)
                return;            
            MoveElementNext(uiEditPlay.xeScene);
            uiTree.MoveSceneNext();
        }
        #endregion
    }
}
