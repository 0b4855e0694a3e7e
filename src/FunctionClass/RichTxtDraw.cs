using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace elvelia.FunctionClass
{
    /// <summary>
    /// Renders a range of a rich edit control, given by its window handle, into a bitmap of fixed
    /// pixel size and saves it as a BMP file.
    /// </summary>
    class RichTxtDraw
    {
        #region Private Fix(Const)
        //in twips (1/1440 inch) 
        const double anInch = 15;
        private const Int32 WM_USER = 0x400;
        /// <summary>
        /// With a nonzero wParam the control draws the range into the given DC, and its reply is
        /// the index of the first character that did not fit.
        /// </summary>
        private const Int32 EM_FORMATRANGE = WM_USER + 57;
        #endregion
        #region Private Struct

        private struct CHARRANGE
        {
            public Int32 cpMin; // First character of range (0 for start of doc) 
            public Int32 cpMax; // Last character of range (-1 for end of doc)   
        }

        /// <summary>
        /// Keep the fields in this order, because Marshal.StructureToPtr copies a C# struct field
        /// by field in declared order to match the native layout.
        /// </summary>
        private struct FORMATRANGE
        {
            public IntPtr hdc; // Actual DC to draw on                              
            public IntPtr hdcTarget; // Target DC for determining text formatting        
            public RECT rc; // Region of the DC to draw to (in twips)            
            public RECT rcPage; // Region of the whole DC (page size) (in twips)    
            public CHARRANGE chrg; // Range of text to draw (see earlier declaration)  
        }

        private struct RECT
        {
            public Int32 Left; // Left side of the RECT (probably 0)                
            public Int32 Top; // Top of the RECT (probably 0)                      
            public Int32 Right; // Right side of the RECT (usually cache coordinates)
            public Int32 Bottom; // Bottom of the RECT bottom (also cache coordinates)
        }
        #endregion
        #region Public Method
        public RichTxtDraw(IntPtr ihand,Int32 Width, Int32 Height)
        {
            ipRich = ihand;
            try
            {
                bmPage = new Bitmap(Width, Height);
            }
            catch
            {
                // If allocation fails, for example for a zero or negative size, bmPage, grapPage
                // and both rectangles stay unset.
                return;
            }
            grapPage = Graphics.FromImage(bmPage);

            rectToPrint.Left = (Int32)(0);
            rectToPrint.Top = (Int32)(0);
            rectToPrint.Right = (Int32)(bmPage.Width * anInch);
            rectToPrint.Bottom = (Int32)(bmPage.Height * anInch);

            rectPage.Left = (Int32)(0);
            rectPage.Top = (Int32)(0);
            rectPage.Right = (Int32)(bmPage.Width * anInch);
            rectPage.Bottom = (Int32)(bmPage.Height * anInch);
        }
        ~RichTxtDraw()
        {
            if (grapPage != null)
            {
                grapPage.Dispose();
                grapPage = null;
            }
            if (bmPage != null)
            {
                bmPage.Dispose();
                bmPage = null;
            }
        }
        //publish tosave pic ([people_sentence]-->[sentencepic])
        //produce picfile and write in htmlfile
        public Int32 ToFile(Brush bbk, int charFrom, int charTo, string strFile)
        {
            // Fills the page with bbk, draws characters charFrom to charTo over it, and saves it
            // to strFile when a name is given. Returns -1 if the DC or the file fails, otherwise
            // the control's reply, which can be passed as charFrom for the next page. The fill
            // must come before GetHdc, since the Graphics cannot draw while its DC is held.
            grapPage.FillRectangle(bbk, 0, 0, bmPage.Width, bmPage.Height);
            IntPtr hdc;
            try
            {
                hdc = grapPage.GetHdc();
            }
            catch
            {
                return -1;
            }

            FORMATRANGE fmtRange;
            fmtRange.chrg.cpMax = charTo;
            fmtRange.chrg.cpMin = charFrom;
            fmtRange.hdc = hdc; // Use the same DC for measuring and rendering
            fmtRange.hdcTarget = hdc;
            fmtRange.rc = rectToPrint; // Indicate the area on page to print
            fmtRange.rcPage = rectPage; // Indicate size of whole page

            IntPtr res = IntPtr.Zero;
            // 1 makes the control render, not only measure.
            IntPtr wParam = new IntPtr(1);

            // The control reads the structure from unmanaged memory, so it is copied out. The
            // memory is fresh and holds nothing to delete, hence false.
            IntPtr lParam = Marshal.AllocCoTaskMem(Marshal.SizeOf(fmtRange));
            Marshal.StructureToPtr(fmtRange, lParam, false);

            res = SafeNativeMethods.SendMessage(ipRich, EM_FORMATRANGE, wParam, lParam);
            // SendMessage returns only after the control has drawn, so the copy can be freed here.
            Marshal.FreeCoTaskMem(lParam);
            // The DC must be released before bmPage is used through GDI+ again for saving.
            grapPage.ReleaseHdc(hdc);
            try
            {
                if (!String.IsNullOrEmpty(strFile))
                {
                    using (System.IO.FileStream fs = System.IO.File.Create(strFile)) bmPage.Save(fs, ImageFormat.Bmp);
                }
            }
            catch (System.Exception e)
            {
                String err = e.Message;
                return -1;
            }
            return res.ToInt32();
        }
        //draw line picture in pic
        //get sentence png
        //get line png
        public Int32 ToImg(Brush bbk, int charFrom, int charTo, String strFile)
        {
            // Works like ToFile, but the page rectangle equals the drawing rectangle and failures
            // from GetHdc or File.Create are not caught, so strFile must name a file.
            grapPage.FillRectangle(bbk, 0, 0, 
                bmPage.Width, bmPage.Height);

            IntPtr hdc = grapPage.GetHdc();

            FORMATRANGE fmtRange;
            //define booth picture and formatRange rectTo
            RECT rectToPrint = new RECT();
            rectToPrint.Top = 0;
            rectToPrint.Left = 0;
            rectToPrint.Bottom = (Int32)(bmPage.Height * anInch);
            rectToPrint.Right = (Int32)(bmPage.Width * anInch);
      
            fmtRange.chrg.cpMin = charFrom;
            fmtRange.chrg.cpMax = charTo;
            fmtRange.hdc = hdc;
            fmtRange.hdcTarget = hdc;
 
            //fixing dpi
            fmtRange.rc = rectToPrint;
            fmtRange.rcPage = rectToPrint;
  
            Int32 fRepaint = 1;

            //Allocate memshared
            IntPtr ptrMemFmtRange = Marshal.AllocCoTaskMem(Marshal.SizeOf(fmtRange));
            Marshal.StructureToPtr(fmtRange, ptrMemFmtRange, false);

            Int32 res = SafeNativeMethods.SendMessage(ipRich, EM_FORMATRANGE, fRepaint, ptrMemFmtRange);
            Marshal.FreeCoTaskMem(ptrMemFmtRange);
            grapPage.ReleaseHdc(hdc);
            using (System.IO.FileStream fs = System.IO.File.Create(strFile)) bmPage.Save(fs, ImageFormat.Bmp);
            return res;
        }
        #endregion
        #region PrivateVarialble
        Bitmap bmPage;
        Graphics grapPage;
        private IntPtr ipRich = IntPtr.Zero;//RichTextBox ipRich
        RECT rectToPrint;
        RECT rectPage;
        #endregion
    }
}
