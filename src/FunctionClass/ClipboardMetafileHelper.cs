/*
 * Moves an enhanced metafile between a GDI+ Metafile and the Win32 clipboard in the CF_ENHMETAFILE
 * format. PutEnhMetafileOnClipboard hands the clipboard a copy of the metafile's handle, and
 * GetEnhMetafileOnClipboard wraps a copy of the clipboard's handle in a new Metafile. Each method
 * opens the clipboard with the given window and closes it again before returning.
 */
using System;
using System.Windows.Forms;


namespace elvelia.FunctionClass
{
    [System.Security.SuppressUnmanagedCodeSecurity]
    class ClipboardMetafileHelper
    {
        /// <summary>
        /// Returns true only when every step succeeds: the handle is taken from mf, it is copied,
        /// and SetClipboardData accepts the copy. Any earlier failure leaves bResult false.
        /// </summary>
        public static bool PutEnhMetafileOnClipboard(IntPtr hWnd, System.Drawing.Imaging.Metafile mf)
        {
            bool bResult = false;

            //hWnd是一个IntPtr类型，是该窗口的句柄。调用该API的应用程序
            if (hWnd == IntPtr.Zero || mf == null)
            {
                return false;
            }

            IntPtr hEMF, hEMF2;
            hEMF = mf.GetHenhmetafile(); // invalidates mf
            if (!hEMF.Equals(new IntPtr(0)))
            {
                // The copy is what goes to the clipboard, because the handle taken from mf is
                // deleted at the end of this block whatever happens.
                hEMF2 = SafeNativeMethods.CopyEnhMetaFile(hEMF, new IntPtr(0));
                if (!hEMF2.Equals(new IntPtr(0)))
                {
                    if (SafeNativeMethods.OpenClipboard(hWnd)) //打开粘贴板
                    {
                        // EmptyClipboard discards the previous contents and makes the window
                        // passed to OpenClipboard the clipboard owner.
                        if (SafeNativeMethods.EmptyClipboard())  //清空CLIBOARD 内容
                        {
                            // SetClipboardData returns the handle it was given on success and a
                            // null handle on failure, so success is judged by comparing hRes with
                            // hEMF2.
                            IntPtr hRes = SafeNativeMethods.SetClipboardData(14/*CF_ENHMETAFILE*/, hEMF2);


                            //SetClipboardData调用的提示：
                            //当一个窗口调用 SetClipboardData 函数, 系统就变成一个资料的所有者。

                            //  1.至少有一种资料格式（除了CF_BITMAP)，传送到剪贴板的资料内存块
                            //  并不是一个 GDI 的控制代码而是一个全域记忆体控制代码（HGLOBAL
                            //  可以处理 GHND 旗标，由全域记忆体配置函数所载入)
                            //
                            //  2. 调用该函数时, hWnd 是一个非空指针，必须是可以有效识别的窗口, 调用
                            //  GetLastError，在 WindowsNT 中看不到传回的错误代码要检查确定看到错
                            //  误讯息
                            bResult = hRes.Equals(hEMF2);
                            SafeNativeMethods.CloseClipboard();
                        }
                    }
                }
                // Only the handle obtained from mf is deleted here, not hEMF2, because the system
                // owns hEMF2 once SetClipboardData succeeds.
                SafeNativeMethods.DeleteEnhMetaFile(hEMF);
            }
            //返回，如果上面一个panduan包括另一条语句返回真，，就表示成功了（这时的bresult=true,如果上面的第一个if有一个不成立 都返回假（即If not true））
            return bResult;
        }


        /// <summary>
        /// 从剪切板得到扩展图元数据的副本，并创建Metafile对象
        /// </summary>
        /// <param name="hWnd">指定Win32窗口的句柄，此窗口为打开、清空剪切板的窗口</param>
        /// <returns>成功返回Metafile对象，失败则返回null</returns>
        public static System.Drawing.Imaging.Metafile GetEnhMetafileOnClipboard(IntPtr hWnd)
        {
            if (hWnd == IntPtr.Zero)
            {
                return null;
            }
            System.Drawing.Imaging.Metafile res = null;
            if (SafeNativeMethods.OpenClipboard(hWnd))
            {
                try
                {
                    IntPtr hEMF = SafeNativeMethods.GetClipboardData(14/*CF_ENHMETAFILE*/);
                    if (hEMF != IntPtr.Zero)
                    {
                        // The clipboard still owns hEMF, so a copy is wrapped, and true makes this
                        // Metafile delete that copy when it is disposed.
                        IntPtr hCopy = SafeNativeMethods.CopyEnhMetaFile(hEMF, IntPtr.Zero);
                        if (hCopy != IntPtr.Zero)
                        {
                            res = new System.Drawing.Imaging.Metafile(hCopy, true);
                        }
                    }
                }
                finally
                {
                    // res is still null when the clipboard held no enhanced metafile, the copy
                    // failed, or the constructor threw, so all three cases get the same log line.
                    if (res == null)
                    {
                        ProgramLog.OutputString("get metafile from clipboard error\r\n");
                    }
                    // In finally, so the clipboard is released even when an exception leaves the
                    // try block.
                    SafeNativeMethods.CloseClipboard();
                }
            }
            return res;
        }
    }
}
