// Stand-in for the Microsoft Office shared library (Microsoft.Office.Core): Office is a host
// program that cannot be installed on this machine. Only the types the program names are here:
// MsoTriState (PowerPoint calls) and Assistant (PPTPlay). StandIn is the one error all Office
// stand-ins throw when asked for something only a real Office could do, and the log they note
// their calls in: office.log beside this library, one line "<time> <program> <call> <values>".
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    public enum MsoTriState
    {
        msoFalse,
        msoTrue,
        msoCTrue,
    }

    /// <summary>The Office assistant of an application; only its on/off switch is used.</summary>
    public interface Assistant
    {
        bool On { get; set; }
    }

    internal static class StandIn
    {
        /// <summary>E_FAIL, the code a failed Office automation call reports.</summary>
        private const int E_FAIL = unchecked((int)0x80004005);

        /// <summary>The failure of a call that needs a real Office, e.g. opening or rendering a document.</summary>
        public static COMException NotInstalled(string what)
        {
            return new COMException("Office is not installed (stand-in): " + what, E_FAIL);
        }

        private static readonly string log = Path.Combine(Path.GetDirectoryName(typeof(StandIn).Assembly.Location), "office.log");

        /// <summary>Appends one call, its values formatted as invariant text, to office.log.</summary>
        public static void Note(string format, params object[] args)
        {
            lock (log)
                File.AppendAllText(log, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff ", CultureInfo.InvariantCulture) + string.Format(CultureInfo.InvariantCulture, format, args) + "\n");
        }
    }
}
