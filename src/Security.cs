/*
 * Starts the application and stops early if the documents drive has under 50 MB free or another
 * instance holds the named mutex. Otherwise it trims an oversized log, builds the DataCenter from
 * the user's config folder and runs DataCenter.uiMain. DeleteConfig and the DataCenter error code
 * decide whether the config file is removed after a load problem. ProgramLog writes the log file
 * in the run directory.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using elvelia.FunctionClass;
using elvelia.PopForm;
using elvelia.UIForm;

namespace elvelia
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            
            // Shows the first command-line argument, if there is one.
            if (args.Length != 0) MessageBox.Show(args[0]);

            System.IO.DriveInfo mrg = new System.IO.DriveInfo(Path.GetPathRoot(Environment.GetFolderPath(Environment.SpecialFolder.Personal)));
            // Integer division rounds down to whole megabytes: 52,428,799 free bytes gives 49 and
            // stops start-up, while 52,428,800 gives 50 and continues.
            if ((mrg.AvailableFreeSpace / (1024 * 1024)) < 50)
            {
                System.Windows.Forms.MessageBox.Show(mrg.Name + " free space<50 MB");
                return;
            }


            bool createNew = true;
            string mutexName = "xmplay3Asyn";
            // The mutex is held for the whole using block, so it stays owned while the application
            // runs. A second launch gets createNew false and returns without opening a window.
            using (System.Threading.Mutex mutex = new System.Threading.Mutex(true, mutexName, out createNew))
            {
                if (!createNew)
                {
                    ////user click run app again
                    Process current = Process.GetCurrentProcess();
                    Process[] ps = Process.GetProcessesByName(current.ProcessName);
                    //遍历与当前进程名称相同的进程列表 
                    foreach (Process process in ps)
                    {
                        if (process.MainModule.FileName == current.MainModule.FileName
                            && process.Id == current.Id)
                        {
                            break;
                        }
                    }
                    return;
                }
                else
                {
                    ////IF EXCEED 2MB ,clean log
                    string logF = DataCenter.GetRunDir();
                    logF += "ElveliaAsyn.log";
                    // The log is emptied only when it already exceeds 2 MB, which is 2,097,152
                    // bytes.
                    if (File.Exists(logF))
                    {
                        FileInfo fi = new FileInfo(logF);
                        if (fi.Length > 2 * 1024 * 1024)
                            ProgramLog.CleanLog();
                    }

                    ////run app normal
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);

                    DataCenter dataMain = null;
                    try
                    {
                        string dirConfig = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\PRIDERA\\xmplayer3\\";
                        dataMain = new DataCenter(dirConfig);
                    }
                    catch (Exception ex)
                    {
                        // After a failed load, DeleteConfig(true) deletes the config only for
                        // error codes 10 or 11.
                        MessageBox.Show(StringOperate.CombString(ex.Message + ";" + ex.Source, " ~~~ ", (byte)1));
                        DeleteConfig(true);
                        return;
                    }

                    // When startWithLogin is set and neither an operator nor an admin is logged
                    // in, the program exits without a message.
                    if (DataCenter.startWithLogin && 
                       (!DataCenter.operatorLogin && !DataCenter.adminLogin))
                    {
                        return;
                    }
                    //////////////////check error//////////////////////
                    if (dataMain == null)
                    {
                        MessageBox.Show("~~~ program error ~~~");
                        DeleteConfig(true);
                        return;
                    }
                    // Codes 10 and 11 delete the config and start anyway, and code 20 stops with a
                    // message. Any other code starts normally.
                    switch (DataCenter.bErrorID)
                    {
                        case (10):
                        case (11):
                            DeleteConfig(false);
                            break;
                        case (20):
                            MessageBox.Show("~~~ error: xml document cant be resolved ~~~");
                            return;
                    }
                    //////////////////end/////////////////////////////

                    AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                    // Both handlers are attached before Application.Run, so unhandled exceptions
                    // from the UI thread and elsewhere are shown in message boxes.
                    Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);

                        try
                        {
                            Application.Run(DataCenter.uiMain);
                        }
                        catch (Exception e3)
                        {
                            MessageBox.Show(e3.Message + "\r\n" + e3.StackTrace, " error,", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                }
            }
        }

        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception excep3 = (Exception)e.ExceptionObject;
            MessageBox.Show(excep3.StackTrace + " error\r\n," + excep3.Message);
        }

        static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            Exception excep3 = e.Exception;
            MessageBox.Show(excep3.StackTrace + " error\r\n," + excep3.Message);
        }

        /// <summary>
        /// With bch true, the file is removed only when bErrorID is 10 or 11. With bch false, it is
        /// removed whatever the code.
        /// </summary>
        public static void DeleteConfig(bool bch)
        {
            if (bch)
            {
                switch (DataCenter.bErrorID)
                {
                    case (10):
                    case (11):
                        break;
                    default:
                        return;
                }
            }
            StringOperate.DeleteFile(DataCenter.GetRunDir()+"configAsyn.xml");
        }
    }
    class ProgramLog
    {
        /// <summary>
        /// Truncates the log to empty; Main calls this once the log passes 2 MB.
        /// </summary>
        public static void CleanLog()
        {
            File.WriteAllText(DataCenter.GetRunDir() + "ElveliaAsyn.log", "", Encoding.UTF8);
        }
        /// <summary>
        /// Each entry is prefixed with the current local time. Write failures are swallowed, so
        /// logging never throws.
        /// </summary>
        public static void OutputString(string slog)
        {
            try
            {
                File.AppendAllText(DataCenter.GetRunDir() + "ElveliaAsyn.log", DateTime.Now + ":" + slog + "\r\n", Encoding.UTF8);
            }
            catch { }
        }
    }
}
