/*
 * Converts a file Word can open into an RTF copy by driving a Word automation instance kept in two
 * static fields shared by all calls. GetRef quits any leftover instance, starts a new one, opens
 * the source read-only, saves it as RTF into a run folder, then calls Free to close the document
 * and quit Word. Failures are logged and returned as an empty string.
 */
using System;
using Microsoft.Office.Interop.Word;
using System.Reflection;

namespace elvelia.FunClass
{
    class WordToRtf
    {
        static _Application mswApp;
        static _Document mswDoc;
        /// <summary>
        /// Returns the RTF path, or an empty string on an empty path or any failure. sfi prefixes
        /// the output name: folder "D:\run\" with sfi "a" gives "D:\run\atempx.rtf", so a repeated
        /// sfi reuses that name.
        /// </summary>
        static public string GetRef(string strFile,string sfi)
        {
            if (string.IsNullOrEmpty(strFile))
            {
                return string.Empty;
            }
            object filePath = strFile;
            object oMissing = System.Reflection.Missing.Value;
            object saveInput = false;
            object openInput = true;
            try
            {
                // An instance left by a call that failed before Free is quit without saving.
                if (mswApp != null)
                {
                    mswApp.Quit(ref saveInput, ref oMissing, ref oMissing);
                }
                mswApp = new ApplicationClass();
                if (mswApp == null)
                {
                    return string.Empty;
                }

                //先关闭之前打开的Word
                if (mswDoc != null)
                {
                    try
                    {
                        mswDoc.Close(ref saveInput, ref oMissing, ref saveInput);
                    }
                    catch
                    {
                    }
                    mswDoc = null;
                }
                // The third argument opens the file read-only and the fourth keeps it off the
                // recent-files list; the rest stay at Word's defaults.
                mswDoc = mswApp.Documents.Open(ref filePath, ref oMissing,
                    ref openInput, ref saveInput, ref oMissing, ref oMissing,
                    ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                    ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                    ref oMissing, ref oMissing);
                if (mswDoc == null)
                {
                    return string.Empty;
                }
                object fileFormat = WdSaveFormat.wdFormatRTF;//另存为的格式
                string sPath = DataCenter.GetRunRtf();
                elvelia.FunctionClass.StringOperate.CreateDir(sPath,0);
                object nFileName = sPath + sfi + "tempx.rtf";//另存为的路径
                mswDoc.SaveAs(ref nFileName,
                     ref fileFormat, ref oMissing, ref oMissing, ref oMissing,
                     ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                     ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                     ref oMissing, ref oMissing, ref oMissing);  //另存为
                // On an exception this is skipped, and the next call quits the leftover instance.
                Free();
                
                return nFileName.ToString();
            }
            catch (Exception ex)
            {
                ProgramLog.OutputString(ex.Message);
                return string.Empty;
            }
        }
        /// <summary>
        /// COM errors are swallowed so both fields are always cleared.
        /// </summary>
        static void Free()
        {
            object oMissing = System.Reflection.Missing.Value;
            object saveInput = false;
            if (mswApp == null)
            {
                return;
            }
            try
            {
                if (mswDoc != null)
                {
                    mswDoc.Close(ref saveInput, ref oMissing, ref saveInput);
                }
                mswApp.Quit(ref saveInput, ref oMissing, ref oMissing);
            }
            catch
            {
            }            
            mswDoc = null;
            mswApp = null;
        }
        /// <summary>
        /// Closes only the document; Word itself is not quit.
        /// </summary>
        ~WordToRtf()
        {
            if (mswDoc != null)
            {
                object oMissing = System.Reflection.Missing.Value;                
                mswDoc.Close(ref oMissing, ref oMissing, ref oMissing);
                mswDoc = null;
            }
        }
    }
}
