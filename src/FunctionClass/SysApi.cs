using System;
using System.Runtime.InteropServices;

namespace elvelia.FunctionClass
{
    /// <summary>
    /// Win32 window and process calls used across the program. Worker threads report progress to
    /// a waiting form by posting WM_USER + 1 (0x401) to its handle, with wParam/lParam as the
    /// percentages, or WM_USER + n with lParam pointing to an ANSI text.
    /// </summary>
    class SysApi
    {
        public const int WM_USER = 0x400;

        [DllImport("user32.dll")]
        public static extern bool PostMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// The numeric forms widen to the pointer-sized parameters, so a negative value such as
        /// -1 reaches the window as -1.
        /// </summary>
        public static bool PostMessage(IntPtr hWnd, int Msg, int wParam, int lParam)
        {
            return PostMessage(hWnd, Msg, (IntPtr)wParam, (IntPtr)lParam);
        }

        public static bool PostMessage(IntPtr hWnd, int Msg, int wParam, IntPtr lParam)
        {
            return PostMessage(hWnd, Msg, (IntPtr)wParam, lParam);
        }

        public static bool PostMessage(IntPtr hWnd, int Msg, uint wParam, IntPtr lParam)
        {
            return PostMessage(hWnd, Msg, (IntPtr)(long)wParam, lParam);
        }

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, int uFlags);

        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("kernel32.dll")]
        public static extern bool SetProcessWorkingSetSize(IntPtr hProcess, int dwMinimumWorkingSetSize, int dwMaximumWorkingSetSize);
    }

    /// <summary>
    /// Message constants shared by the forms that handle posted messages in WndProc.
    /// </summary>
    class SysCst
    {
        public const int WM_USER = 0x400;
    }
}
