/*
 * Declares P/Invoke entry points into XMPlayShow.dll and testshow.dll, together with the RECT
 * struct that some of them take as an array; each library is loaded on the first call to one of
 * its functions.
 */
using System;
using System.Runtime.InteropServices;

namespace elvelia.FunctionClass
{
    class Tools
    {
        /// <summary>
        /// Fields are marshaled in declaration order as four 32-bit ints, so the native side
        /// receives Left, Top, Right and Bottom in exactly this order.
        /// </summary>
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [DllImport("XMPlayShow.dll")]
        public static extern int LangSelect(int lang);
        [DllImport("XMPlayShow.dll")]
        public static extern int ShowScoreOpen(IntPtr parent, IntPtr owner, RECT[] rect, int count);
        [DllImport("XMPlayShow.dll")]
        public static extern int ShowScoreClose();
        [DllImport("XMPlayShow.dll")]
        public static extern int ShowSubtitleOpen(IntPtr parent, IntPtr owner, RECT[] rect, int count);
        [DllImport("XMPlayShow.dll")]
        public static extern int ShowSubtitleClose();
        [DllImport("XMPlayShow.dll")]
        public static extern int ShowMSWMPControlSubmit(int submit, int param, RECT[] rect, int options);
        /// <summary>
        /// Unlike the score and subtitle calls, this one takes a single position and size as
        /// separate ints rather than a RECT array with a count.
        /// </summary>
        [DllImport("XMPlayShow.dll")]
        public static extern int ShowMSWMPOpen(IntPtr parent, IntPtr owner,
                int x, int y, int width, int height, int options);
        [DllImport("XMPlayShow.dll")]
        public static extern int ShowMSWMPClose();
        [DllImport("XMPlayShow.dll")]
        public static extern int ShowMSWMPCommand(int command, int options);

        [DllImport("testshow.dll")]
        public static extern void TestSetLanguage(int lang);
        [DllImport("testshow.dll")]
        public static extern int TestShow();
        [DllImport("testshow.dll")]
        public static extern int TestWindowOpen();
        [DllImport("testshow.dll")]
        public static extern int TestWindowClose();
    }
}
