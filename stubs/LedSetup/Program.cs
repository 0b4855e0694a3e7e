// Stand-in for the LED screen setup service LedSetup.exe, a separate program that is not
// available here. src/FunctionClass/LedSetClass.cs starts it when no process named "LedSetup"
// runs, connects to TCP 127.0.0.1:32435, sends one command such as
// "LED_Rename,20,0,0,0,<old>,<new> " and reads one reply, which it splits on ','.
// This program listens there, answers "<command>,OK" (or "<command>,FAIL,<reason>") and appends
// each command line to LedSetup.log beside itself, or under $HOME/PRIDERA when that folder is
// not writable. Run: mono LedSetup.exe
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace LedSetup
{
    static class Program
    {
        const int Port = 32435;

        static int Main()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, Port);
            try
            {
                listener.Start();
            }
            catch (SocketException e)
            {
                // Another copy already serves the port.
                Console.Error.WriteLine("LedSetup: 127.0.0.1:" + Port + ": " + e.Message);
                return 1;
            }
            Console.WriteLine("LedSetup listening on 127.0.0.1:" + Port);
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    try
                    {
                        Serve(client);
                    }
                    catch (Exception e)
                    {
                        Console.Error.WriteLine("LedSetup: " + e.Message);
                    }
                }
            }
        }

        // One command per connection: the caller sends it in one piece and reads one reply.
        static void Serve(TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            client.ReceiveTimeout = 15000;
            byte[] buf = new byte[8192];
            int n = stream.Read(buf, 0, buf.Length);
            if (n <= 0) return;
            string cmd = Encoding.Default.GetString(buf, 0, n).Trim().TrimEnd('\0');
            Log(cmd);
            byte[] reply = Encoding.Default.GetBytes(Answer(cmd));
            stream.Write(reply, 0, reply.Length);
            stream.Flush();
        }

        static string Answer(string cmd)
        {
            string[] parts = cmd.Split(',');
            switch (parts[0])
            {
                case "LED_Rename":
                    // LED_Rename,20,0,0,0,<old name>,<new name>
                    if (parts.Length < 7 || parts[5].Length == 0 || parts[6].Length == 0)
                        return "LED_Rename,FAIL,bad arguments";
                    return "LED_Rename,OK," + parts[5] + "," + parts[6];
                case "LED_Show":
                    return "LED_Show,OK";
                default:
                    return parts[0] + ",FAIL,unknown command";
            }
        }

        static void Log(string cmd)
        {
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + cmd + Environment.NewLine;
            try
            {
                // The program starts this as sRunDll + "LedSetup.exe", whose last separator is a
                // backslash, so the folder is taken from the path with '/' for '\\'.
                string exe = typeof(Program).Assembly.Location.Replace('\\', '/');
                File.AppendAllText(Path.Combine(Path.GetDirectoryName(exe), "LedSetup.log"), line);
            }
            catch (Exception)
            {
                string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "PRIDERA");
                Directory.CreateDirectory(dir);
                File.AppendAllText(Path.Combine(dir, "LedSetup.log"), line);
            }
        }
    }
}
