/*
 * Sends one text command over TCP to a fixed endpoint and returns the reply as a string. ExeCmd
 * opens a new connection for each call, sends the command as ASCII, reads one reply and closes the
 * socket. A failed connect or receive is printed to the console and reported as the string
 * "error".
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace elvelia.FunClass
{
    class LedSetupClient
    {
        public static string ExeCmd(string cmd)
        {
            // No connection is kept between calls, so each command pays for a fresh connect.
            IPEndPoint ip = new IPEndPoint(IPAddress.Parse("192.168.0.203"), 62435);
            Socket sck = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try { sck.Connect(ip); }
            catch (SocketException exc)
            {
                Console.WriteLine("Unable to connect to server.");
                Console.WriteLine(exc.ToString());
                return "error";
            }
            sck.Send(System.Text.Encoding.ASCII.GetBytes(cmd));

            // A single Receive reads at most 1024 bytes. Only the bytes that arrived are decoded.
            byte[] returndata = new byte[1024];
            int received = 0;
            try { received = sck.Receive(returndata); }
            catch (SocketException exc)
            {
                Console.WriteLine("Unable to connect to server.");
                Console.WriteLine(exc.ToString());
                return "error";
            }


            sck.Shutdown(SocketShutdown.Both);
            sck.Close();
            // The reply is decoded with the system default code page although the request was sent
            // as ASCII. A reply of 0 bytes gives an empty string.
            return System.Text.Encoding.Default.GetString(returndata, 0, received);
        }
    }
}
