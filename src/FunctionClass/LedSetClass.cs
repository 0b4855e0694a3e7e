using System;
using System.Text;
using System.Net.Sockets;
using System.Net;
using System.Diagnostics;
using System.Threading;
using System.IO;
using System.Windows.Forms;

namespace elvelia.FunctionClass
{
    class LedSetClass
    {
        delegate string[] DoExe(string sexe);
        private static DoExe doExe; 
        /// <summary>
        /// With bsyn false the command runs through the cached delegate's BeginInvoke, and
        /// EndInvoke waits for and returns the same array the direct call would.
        /// </summary>
        public static string[] ExeCmd(string cmd,bool bsyn)
        {
            if (bsyn)
            {
                return DoExeByValue(cmd);
            }
            else
            {
                if (doExe == null)
                    doExe = new DoExe(DoExeByValue);
                IAsyncResult Arst = doExe.BeginInvoke(cmd,null,null);
                return doExe.EndInvoke(Arst);
            }
        }
        
        private static Socket _soktServer = null;
        private static IPEndPoint ipep = null;
        private static string[] DoExeByValue(string scmd)
        {
            OpenLED();
            if (null == scmd)
            {
                return null;
            }
            // The command is trimmed and given one trailing space, then encoded with
            // Encoding.Default, the same encoding used to decode the reply.
            scmd = scmd.Trim() + " ";
            byte[] bytRecData = new byte[8192];
            // Up to ten attempts, each failure logged and followed by a three-second pause; if all
            // fail, the buffer stays zeroed and the result is a one-element array holding an empty
            // string.
            int iretry = 10;
            do
            {
                ipep = new IPEndPoint(IPAddress.Parse("127.0.0.1"), 32435);
                _soktServer = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                try
                {
                    _soktServer.Connect(ipep);
                    _soktServer.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout,15000);
                    _soktServer.Send(Encoding.Default.GetBytes(scmd));
                    _soktServer.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 15000);
                    _soktServer.Receive(bytRecData);
                    _soktServer.Shutdown(SocketShutdown.Both);
                    _soktServer.Close();
                }
                catch(Exception e)
                { 
                    ProgramLog.OutputString(e.Message);
                    Thread.Sleep(3000);
                    _soktServer.Close();
                    iretry--;
                    continue;
                }
                break;
            }while(iretry>0);
            // The whole buffer is decoded and trailing NUL bytes are stripped, so a five-byte
            // reply "1,2,3" becomes { "1", "2", "3" }.
            string str = Encoding.Default.GetString(bytRecData, 0, 8192);
            str = str.TrimEnd(new char[] { '\0' });
            ProgramLog.OutputString(str);
            string[] strReturn = str.Split(new char[] { ',' });
            return strReturn;
        }
        /// <summary>
        /// Set by openSetup and cleared by startSetup five seconds after CmdClass.DoByFileExe
        /// returns.
        /// </summary>
        public static bool setupIsStarting = false;
        public static void ShowLED(bool bvis)
        {
            OpenLED();
            if (bvis)
            {
                //先打开接口
                ExeCmd("LED_Show", false);
            }
        }
        public static void openSetup()
        {
            setupIsStarting = true;
            Thread Tled = new Thread(startSetup);
            Tled.Start();
        }
        private static void startSetup()
        {
            CmdClass.DoByFileExe(DataCenter.sRunDll + "LedSetup.exe");
            Thread.Sleep(5000);
            setupIsStarting = false;
        }
        /// <summary>
        /// 如果主界面上没开就先开启
        /// </summary>
        public static bool OpenLED()
        {
            if (!CheckLedExeExist())
            {
                if(!setupIsStarting)
                    openSetup();
                return false;
            }
            return true;
        }
        private static bool CheckLedExeExist()
        {
            foreach (Process pp in Process.GetProcesses())
            {
                if (pp.ProcessName == "LedSetup")
                    return true;
            }
            return false;
        }
    }
}
