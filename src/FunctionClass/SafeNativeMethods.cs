using System;
using System.Runtime.InteropServices;

namespace elvelia.FunctionClass
{
    /// <summary>
    /// Native calls for the clipboard (enhanced metafiles from Office), the rich edit page
    /// formatting (EM_FORMATRANGE), screen copies (BitBlt) and the AVI writer library that turns
    /// captured 24-bit frames into a video file.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity]
    class SafeNativeMethods
    {
        [DllImport("user32.dll")]
        public static extern bool OpenClipboard(IntPtr hWndNewOwner);

        [DllImport("user32.dll")]
        public static extern bool EmptyClipboard();

        [DllImport("user32.dll")]
        public static extern IntPtr SetClipboardData(int uFormat, IntPtr hMem);

        [DllImport("user32.dll")]
        public static extern IntPtr GetClipboardData(int uFormat);

        [DllImport("user32.dll")]
        public static extern bool CloseClipboard();

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam);

        [DllImport("gdi32.dll")]
        public static extern IntPtr CopyEnhMetaFile(IntPtr hemfSrc, IntPtr lpszFile);

        [DllImport("gdi32.dll")]
        public static extern bool DeleteEnhMetaFile(IntPtr hemf);

        [DllImport("gdi32.dll")]
        public static extern bool BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight,
            IntPtr hdcSrc, int nXSrc, int nYSrc, uint dwRop);

        /// <summary>
        /// Opens the output file for frames of the given size; fourcc picks the codec (0 = the
        /// library's default), rate is frames per second, quality the encoder's size setting.
        /// A result below 0 means the file could not be opened.
        /// </summary>
        [DllImport("makeavi.dll")]
        public static extern int MakeAviOpen(string file, int width, int height, uint fourcc, int rate, uint quality);

        /// <summary>
        /// Appends one frame: width x height pixels, 24 bits per pixel, rows as laid out by
        /// Bitmap.LockBits.
        /// </summary>
        [DllImport("makeavi.dll")]
        public static extern int MakeAviWriteFrame(IntPtr bits);

        [DllImport("makeavi.dll")]
        public static extern int MakeAviClose();

        [DllImport("makeavi.dll")]
        public static extern void MakeAviFree();
    }
}
