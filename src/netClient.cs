/*
 * Declares the managed signatures for netclient.dll together with the ushort codes used with it:
 * error codes, command codes and timeout selectors. Most calls take an IntPtr agent handle of the
 * kind netagentopen returns, and netagentclose takes that same handle. Several C# names bind to
 * the one native netagentcommand entry point, each with a parameter list fitted to one family of
 * commands. NetAgentDraw carries a colour and two points for drawing commands, and text results
 * come back through caller-supplied byte buffers.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;


namespace elvelia
{
    class netClient
    {	 
        /// <summary>
        /// Error codes are grouped by range: general ones from 0 to 4, connection ones from 17
        /// (0x11), and file ones from 33 (0x21).
        /// </summary>
        public const ushort  NETAGENTERRORNULL	     = 0;
        public const ushort  NETAGENTERRORNET		   = 1;
        public const ushort  NETAGENTERRORSEND		  = 2;
        public const ushort  NETAGENTERRORRECV		  = 3;
        public const ushort  NETAGENTERRORCANCEL	    = 4;

        public const ushort  NETAGENTCONNECTERRADDR      = 17;
        public const ushort  NETAGENTCONNECTERRHOST      = 18;
        public const ushort  NETAGENTCONNECTERRSOCKET    = 19;
        public const ushort  NETAGENTCONNECTERRCONNECT   = 20;
        public const ushort  NETAGENTCONNECTERRLOGIN     = 21;
        public const ushort  NETAGENTCONNECTERRUSER      = 22;
        public const ushort  NETAGENTCONNECTERRPASS      = 23;

        public const ushort  NETAGENTFILEERROPEN	      = 33;
        public const ushort  NETAGENTFILEERRREAD	      = 34;
        public const ushort  NETAGENTFILEERRWRITE	     = 35;



        public const ushort  NAM_NULL			= 0;

        public const ushort  NAM_OPEN			 = 2;
        public const ushort  NAM_CLOSE		 = 3;
        public const ushort  NAM_EXIT			 = 17;
        public const ushort  NAM_ACK			 = 18;
        public const ushort  NAM_RST			 = 19;


        /// <summary>
        /// The group codes 33 to 36 (0x21 to 0x24) head the subcommand blocks below, whose high
        /// byte counts the group: NAM_PLAY_NEW is 257 (0x101), NAM_FILE_CD is 513 (0x201),
        /// NAM_DRAW_DOT is 769 (0x301) and NAM_CONF_RST is 1025 (0x401).
        /// </summary>
        public const ushort  NAM_PLAY			= 33;
        public const ushort  NAM_FILE			= 34;
        public const ushort  NAM_DRAW		  = 35;
        public const ushort  NAM_CONF			= 36;

        public const ushort  NAM_PLAY_NEW		    = 257;
        public const ushort  NAM_PLAY_PLAY		   = 258;
        public const ushort  NAM_PLAY_GOON		   = 259;
        public const ushort  NAM_PLAY_SHUT		   = 260;
        public const ushort  NAM_PLAY_STOP		   = 261;
        public const ushort  NAM_PLAY_WAIT		   = 262;
        public const ushort  NAM_PLAY_STAY		   = 263;
        public const ushort  NAM_PLAY_LOAD		   = 264;
        public const ushort  NAM_PLAY_STAT		   = 265;
        public const ushort  NAM_PLAY_INTERCUT		   = 266;

        public const ushort  NAM_FILE_CD	   = 513;
        public const ushort  NAM_FILE_CP	   = 514;
        public const ushort  NAM_FILE_DEL	   = 515;
        public const ushort  NAM_FILE_FREE	  = 516;
        public const ushort  NAM_FILE_GET	   = 517;
        public const ushort  NAM_FILE_LS		 = 518;
        public const ushort  NAM_FILE_MV		 = 519;
        public const ushort  NAM_FILE_PUT	   = 520;
        public const ushort  NAM_FILE_PWD	   = 521;
        public const ushort  NAM_FILE_SIZE	  = 522;
        public const ushort  NAM_FILE_SYNC	  = 523;
        public const ushort  NAM_FILE_INFO	  = 524;
        public const ushort  NAM_FILE_MKDIR	=   525;
        public const ushort  NAM_FILE_RMDIR	=   526;

        public const ushort  NAM_DRAW_DOT		 = 769;
        public const ushort  NAM_DRAW_LINE	= 770;
        public const ushort  NAM_DRAW_RECT	= 771;
        public const ushort  NAM_DRAW_SIDE	= 772;

        /// <summary>
        /// Config subcommands are not contiguous: after 1025 to 1029, NAM_CONF_INFO is 1038
        /// (0x40E), and NAM_CONF_VOLS, declared further down, is 1039 (0x40F).
        /// </summary>
        public const ushort  NAM_CONF_RST	   =   1025;
        public const ushort  NAM_CONF_CMD	   =   1026;
        public const ushort  NAM_CONF_BRIGHTNESS =   1027;
        public const ushort  NAM_CONF_TURN	 =   1028;
        public const ushort  NAM_CONF_TIME	 =   1029;
        public const ushort  NAM_CONF_INFO	 =   1038;

        /// <summary>
        /// Timeout selectors restart at 0 and overlap the values of the error and command codes, so
        /// only the place they are passed tells them apart.
        /// </summary>
        public const ushort  NA_TIMEOUT_SEARCH	  =    0;
        public const ushort  NA_TIMEOUT_RECV	    =   1;
        public const ushort  NA_TIMEOUT_SEND	    =   2;
        public const ushort  NA_TIMEOUT_CONNECT	   =  3;
        /// <summary>
        /// By value this belongs with the config subcommands, not with the timeout selectors it
        /// sits beside.
        /// </summary>
        public const ushort  NAM_CONF_VOLS	 =   1039;


        /// <summary>
        /// Strings in these declarations use the default DllImport marshalling, which passes them
        /// as ANSI text. The ushort constants widen implicitly to the uint nCommand parameters.
        /// </summary>
        [DllImport("netclient.dll")]
        public static extern void netagentcleanremote(IntPtr hRemoteList);
        [DllImport("netclient.dll")]
        public static extern IntPtr netagentsearch(int nPort, out int nError);
        /// <summary>
        /// For the byte buffers here and below, [Out] makes what the native side writes visible in
        /// the managed array after the call. The int that follows a buffer passes its size.
        /// </summary>
        [DllImport("netclient.dll")]
        public static extern int netagentgetremote(IntPtr hRemoteList, int index, [Out, MarshalAs(UnmanagedType.LPArray, SizeConst = 1024)] byte[] szInfo, int nSize, out uint dwIP4);
        [DllImport("netclient.dll")]
        public static extern int netagentfilelsget(IntPtr hAgent, [Out, MarshalAs(UnmanagedType.LPArray, SizeConst = 1024)] byte[] recvdata, int recvsize);
        [DllImport("netclient.dll")]
        public static extern int netagentreconnect(IntPtr hAgent, String szHost, int nPort, String szUser, String szPass);



        /// <summary>
        /// This overload shares its entry point with the declarations below. It passes a drawing
        /// record, an int, a 1024-byte output buffer and an out int, while the next overload passes
        /// a string and three ints.
        /// </summary>
        [DllImport("netclient.dll")]
        public static extern int netagentcommand(IntPtr hAgent, uint nCommand, NetAgentDraw lpParam1, int lpParam2, [Out, MarshalAs(UnmanagedType.LPArray, SizeConst = 1024)] byte[] lpParam3, out int lpParam4);
        
        [DllImport("netclient.dll")]
        public static extern int netagentcommand(IntPtr hAgent, uint nCommand, string p1, int p2, int p3, int p4);

        /// <summary>
        /// EntryPoint lets a differently named C# method call netagentcommand with just the
        /// arguments one command needs, such as the two strings here or none at all in
        /// netagentcmdsimp.
        /// </summary>
        [DllImport("netclient.dll", EntryPoint = "netagentcommand")]
        public static extern int netagentcmdfile(IntPtr hAgent, uint nCommand, string lpParam1, string lpParam2);
        /// <summary>
        /// The class is marshalled by reference, so the native side receives a pointer to the
        /// five fields.
        /// </summary>
        [DllImport("netclient.dll", EntryPoint = "netagentcommand")]
        public static extern int netagentcmddraw(IntPtr hAgent, uint nCommand, [In] NetAgentDraw lpParam1);
        [DllImport("netclient.dll", EntryPoint = "netagentcommand")]
        public static extern int netagentcmdconf(IntPtr hAgent, uint nCommand, string lpParam1);
        [DllImport("netclient.dll", EntryPoint = "netagentcommand")]
        public static extern int netagentcmdsimp(IntPtr hAgent, uint nCommand);

        [DllImport("netclient.dll")]
        public static extern int netagentclose(IntPtr hAgent);
        [DllImport("netclient.dll")]
        public static extern IntPtr netagentopen(String szHost, int nPort, String szUser, String szPass);
        /// <summary>
        /// Progress comes back as two counters through out parameters, separate from the int return
        /// value.
        /// </summary>
        [DllImport("netclient.dll")]
        public static extern int netagentgetprogress(IntPtr hAgent, out uint nCount, out uint nTotal);
        [DllImport("netclient.dll")]
        public static extern int netagentgetinfo(IntPtr hAgent, [Out, MarshalAs(UnmanagedType.LPArray, SizeConst = 1024)] byte[] szInfo, int nSize);
        
        [DllImport("netclient.dll")]
        public static extern int netagentgetclass(IntPtr hAgent);
        [DllImport("netclient.dll")]
        public static extern int netagentgetlasterror(IntPtr hAgent);
        [DllImport("netclient.dll")]
        public static extern int netagentgetneterror(IntPtr hAgent);
        [DllImport("netclient.dll")]
        public static extern int netagentgetremoteerror(IntPtr hAgent);
        [DllImport("netclient.dll")]
        public static extern int netagentcancel(IntPtr hAgent);
        [DllImport("netclient.dll")]
        public static extern void netagentsettimeout(int timeout, int flag);

        /// <summary>
        /// Sequential layout keeps the fields in declaration order, a uint followed by four ints.
        /// That makes 20 bytes, with the fields at offsets 0, 4, 8, 12 and 16.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class NetAgentDraw
        {
            public uint nColor;
            public int nX1;
            public int nY1;
            public int nX2;
            public int nY2;
        }
    }
}
