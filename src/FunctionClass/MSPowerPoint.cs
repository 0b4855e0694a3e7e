/*
 * Drives a PowerPoint application through COM interop. Init starts or reuses the application, Open
 * loads one presentation, and StartPlay runs it as a slide show whose window is placed over a
 * pixel rectangle; PlayNext, PlayPrevious and PlayGoto then step that show. Separately, OutputInit
 * fixes an output size, a mode from 0 to 3 and a background colour, after which OutputBMP renders
 * any slide to a BMP file of that size; modes 1 to 3 also pass the scaled image to
 * ImgClass.BmapOperate. The application, presentation and show view are shared fields: Close and
 * Free release the COM objects, while OutputFree and the finalizer release the GDI+ ones. Most COM
 * failures are swallowed and reported as false or as no action.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using elvelia;

namespace elvelia.FunctionClass
{
    internal class MSPowerPoint
    {
        /// <summary>
        /// The running application: null until Init succeeds and again after Free; Open returns
        /// false while it is null.
        /// </summary>
        private _Application msppApp;

        /// <summary>
        /// The open presentation, replaced by Open and closed by Close, Init, Free and the
        /// finalizer.
        /// </summary>
        private _Presentation msppPresent;

        /// <summary>
        /// Set only by StartPlay and cleared by Open, Close, Init and Free, so the Play methods do
        /// nothing unless a show was started for the current presentation.
        /// </summary>
        private SlideShowView msppView;

        /// <summary>
        /// Output width in pixels from OutputInit, clamped to 50..1280; OutputBMP scales every
        /// slide to this width and to nHeight.
        /// </summary>
        private int nWidth;

        /// <summary>
        /// Output height in pixels from OutputInit, clamped to 20..1024.
        /// </summary>
        private int nHeight;

        /// <summary>
        /// Output mode 0 to 3 from OutputInit; 0 only scales, while 1 to 3 also hand the scaled
        /// bitmap to ImgClass.BmapOperate with that number.
        /// </summary>
        private int nMode;

        private Bitmap bmCopy = null;

        private Graphics gpCopy = null;

        private ImageAttributes imgaCopy = null;

        private Color crBack = Color.Black;

        private Rectangle rcCopy = Rectangle.Empty;

        /// <summary>
        /// Has an effect only after StartPlay; any exception from the view is swallowed.
        /// </summary>
        public void PlayPrevious()
        {
            if (msppView == null) return;
            try
            {
                msppView.Previous();
            }
            catch 
            {
            }
        }

        public void PlayNext()
        {
            if (msppView == null) return;
            try
            {
                msppView.Next();
            }
            catch 
            {
            }
        }

        /// <summary>
        /// iPage is 1-based like Slides: with 10 slides, 0 and 11 are ignored rather than thrown.
        /// </summary>
        public void PlayGoto(int iPage)
        {
            try
            {
                if (msppView == null) return;
                if (iPage < 1 || iPage > msppPresent.Slides.Count) return;
                // msoFalse is the ResetSlide argument, so the slide's animation state is not
                // reset.
                msppView.GotoSlide(iPage, MsoTriState.msoFalse);
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Runs the show with the presentation's own SlideShowSettings and moves its window over
        /// the given pixel rectangle; ipWin only supplies the DPI. Returns false if nothing is open
        /// or if anything fails, and in that case msppView keeps its old value.
        /// </summary>
        public bool StartPlay(IntPtr ipWin, int iLeft, int iTop, int iWidth, int iHeight)
        {
            Graphics graphics = null;
            if (msppPresent == null) return false;
            try
            {
                SlideShowWindow slideShowWindow = msppPresent.SlideShowSettings.Run();
                if (slideShowWindow == null) return false;
                graphics = Graphics.FromHwnd(ipWin);
                // Show window positions are in points, so pixels are scaled by 72/DPI: at 96 DPI,
                // 1024 pixels become 768 points.
                slideShowWindow.Left = (float)iLeft * 72f / graphics.DpiX;
                slideShowWindow.Top = (float)iTop * 72f / graphics.DpiX;
                slideShowWindow.Width = (float)iWidth * 72f / graphics.DpiX;
                slideShowWindow.Height = (float)iHeight * 72f / graphics.DpiY;
                graphics.Dispose();
                // Only after this assignment do the Play methods act on the new show.
                msppView = slideShowWindow.View;
            }
            catch
            {
                // The Graphics is disposed here too, because the exception may come after FromHwnd
                // succeeded.
                if (graphics != null) graphics.Dispose();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Also the upper bound that PlayGoto and OutputBMP use for page numbers.
        /// </summary>
        public int GetOutputCount()
        {
            if (msppPresent == null) return 0;
            return msppPresent.Slides.Count;
        }

        /// <summary>
        /// Needs OutputInit first, since nWidth and nHeight size the result. The slide is copied to
        /// the clipboard only to learn its pixel size; it is then exported at three times that size
        /// to a temporary file, loaded, scaled into the output size, saved to strFile and deleted.
        /// Returns false if nothing is open, the page is out of range, the clipboard has no bitmap,
        /// or the copy or export throws.
        /// </summary>
        public bool OutputBMP(int iPage, string strFile)
        {
            Bitmap bitmap = null;

            if (nMode == 0)
            {
                // The temporary name has the page number inserted before the last dot: page 3 of
                // "out\s.bmp" gives "out\s3.bmp".
                string text = strFile.Insert(strFile.LastIndexOf('.'), Convert.ToString(iPage));
                try
                {
                    if (msppPresent == null) return false;
                    if (iPage < 1 || iPage > msppPresent.Slides.Count) return false;
                    // This replaces whatever the clipboard held before.
                    msppPresent.Slides[iPage].Copy();
                    IDataObject dataObject = Clipboard.GetDataObject();
                    if (dataObject.GetDataPresent(DataFormats.Bitmap))
                    {
                        bitmap = (Bitmap)dataObject.GetData(DataFormats.Bitmap);
                    }
                    else
                    {
                        MessageBox.Show("剪贴板中数据不可转换为图片", "错误");
                        return false;
                    }
                    if (bitmap != null)
                    {
                        // Exporting at triple size means the final image is produced by
                        // downscaling.
                        msppPresent.Slides[iPage].Export(text, "bmp", bitmap.Width * 3, bitmap.Height * 3);
                    }
                }
                catch
                {
                    return false;
                }
                bitmap = (Bitmap)Image.FromFile(text);
                // The whole export is stretched to the whole target, so the aspect ratio is not
                // kept: 2880x2160 becomes 1280x720 if that is the output size.
                Bitmap bitmap2 = new Bitmap(nWidth, nHeight, PixelFormat.Format24bppRgb);
                Graphics graphics = Graphics.FromImage(bitmap2);
                if (bitmap != null)
                {
                    graphics.DrawImage(bitmap, new Rectangle(0, 0, nWidth, nHeight),
                        new Rectangle(0, 0, bitmap.Width, bitmap.Height), GraphicsUnit.Pixel);
                }
                // Image.FromFile keeps the file locked until disposal, so the image must be
                // disposed before the temporary file is deleted.
                bitmap.Dispose();
                bitmap = bitmap2;
                bitmap.Save(strFile, ImageFormat.Bmp);
                bitmap.Dispose();
                if (File.Exists(text)) File.Delete(text);
            }
            else
            {
                // Same temporary naming, copy and export steps as mode 0.
                string text2 = strFile.Insert(strFile.LastIndexOf('.'), Convert.ToString(iPage));
                try
                {
                    if (msppPresent == null) return false;
                    if (iPage < 1 || iPage > msppPresent.Slides.Count) return false;
                    msppPresent.Slides[iPage].Copy();
                    IDataObject dataObject = Clipboard.GetDataObject();
                    if (dataObject.GetDataPresent(DataFormats.Bitmap))
                    {
                        bitmap = (Bitmap)dataObject.GetData(DataFormats.Bitmap);
                    }
                    else
                    {
                        MessageBox.Show("剪贴板中数据不可转换为图片", "错误");
                        return false;
                    }
                    if (bitmap != null)
                    {
                        msppPresent.Slides[iPage].Export(text2, "bmp", bitmap.Width * 3, bitmap.Height * 3);
                    }
                }
                catch
                {
                    return false;
                }
                bitmap = (Bitmap)Image.FromFile(text2);
                Bitmap bitmap3;
                Graphics graphics2;
                // The three cases differ only in the number passed to ImgClass.BmapOperate, which
                // gets the scaled 24bpp copy before it is saved.
                switch (nMode)
                {
                    case 1:
                        {
                            bitmap3 = new Bitmap(nWidth, nHeight, PixelFormat.Format24bppRgb);
                            graphics2 = Graphics.FromImage(bitmap3);
                            graphics2.DrawImage(bitmap, new Rectangle(0, 0, nWidth, nHeight),
                                new Rectangle(0, 0, bitmap.Width, bitmap.Height), GraphicsUnit.Pixel);
                            ImgClass.BmapOperate(bitmap3, 1);
                            bitmap.Dispose();
                            bitmap = bitmap3;
                        }
                        break;

                    case 2:
                        bitmap3 = new Bitmap(nWidth, nHeight, PixelFormat.Format24bppRgb);
                        graphics2 = Graphics.FromImage(bitmap3);
                        graphics2.DrawImage(bitmap, new Rectangle(0, 0, nWidth, nHeight),
                            new Rectangle(0, 0, bitmap.Width, bitmap.Height), GraphicsUnit.Pixel);
                        ImgClass.BmapOperate(bitmap3, 2);
                        bitmap.Dispose();
                        bitmap = bitmap3;
                        break;

                    case 3:
                        {
                            bitmap3 = new Bitmap(nWidth, nHeight, PixelFormat.Format24bppRgb);
                            graphics2 = Graphics.FromImage(bitmap3);
                            graphics2.DrawImage(bitmap, new Rectangle(0, 0, nWidth, nHeight),
                                new Rectangle(0, 0, bitmap.Width, bitmap.Height), GraphicsUnit.Pixel);
                            ImgClass.BmapOperate(bitmap3, 3);
                            bitmap.Dispose();
                            bitmap = bitmap3;
                        }
                        break;
                }
                // Save overwrites strFile; in every mode the saved image is the scaled copy.
                bitmap.Save(strFile, ImageFormat.Bmp);
                bitmap.Dispose();
                // The loaded export was already disposed in each case, so the file is no longer
                // locked.
                if (File.Exists(text2))
                {
                    File.Delete(text2);
                }
            }
            return true;
        }

        /// <summary>
        /// Frees the previous output objects first, so it can be called again and again. It clamps
        /// the size, creates a 32bpp bitmap with its Graphics, and for modes 1 and 2 builds a remap
        /// table that sends Black, and in mode 2 also White, to crBack.
        /// </summary>
        public bool OutputInit(int iMode, Color colBc, int iWidth, int iHeight)
        {
            if (gpCopy != null)
            {
                gpCopy.Dispose();
                gpCopy = null;
            }
            if (bmCopy != null)
            {
                bmCopy.Dispose();
                bmCopy = null;
            }
            if (imgaCopy != null)
            {
                imgaCopy.Dispose();
                imgaCopy = null;
            }
            // The check comes after the freeing, so an invalid mode still discards the old objects
            // but leaves nMode and the size unchanged.
            if (iMode > 3 || iMode < 0) return false;
            nMode = iMode;
            // Example: 2000 by 10 is clamped to 1280 by 20.
            if (iWidth < 50) iWidth = 50;
            if (iHeight < 20) iHeight = 20;
            if (iWidth > 1280) iWidth = 1280;
            if (iHeight > 1024) iHeight = 1024;
            nWidth = iWidth;
            nHeight = iHeight;
            rcCopy = new Rectangle(0, 0, nWidth, nHeight);
            if (nMode == 3)
            {
                // Mode 3 ignores colBc and builds each component as 255 minus a component of the
                // current crBack: the default Black becomes White, and a second mode-3 call gives
                // Black again.
                crBack = Color.FromArgb(255 - crBack.R, 255 - crBack.B, 255 - crBack.G);
            }
            else
            {
                crBack = colBc;
            }
            bmCopy = new Bitmap(nWidth, nHeight, PixelFormat.Format32bppArgb);
            if (bmCopy == null)
            {
                return false;
            }
            gpCopy = Graphics.FromImage(bmCopy);
            if (gpCopy != null)
            {
                if (nMode == 1)
                {
                    ColorMap[] map = new ColorMap[1];
                    imgaCopy = new ImageAttributes();
                    if (imgaCopy != null)
                    {
                        map[0] = new ColorMap();
                        map[0].OldColor = Color.Black;
                        map[0].NewColor = crBack;
                        imgaCopy.SetRemapTable(map);
                        return true;
                    }
                    gpCopy.Dispose();
                    gpCopy = null;
                }
                else if (nMode == 2)
                {
                    ColorMap[] map = new ColorMap[2];
                    imgaCopy = new ImageAttributes();
                    if (imgaCopy != null)
                    {
                        map[0] = new ColorMap();
                        map[0].OldColor = Color.Black;
                        map[0].NewColor = crBack;
                        map[1] = new ColorMap();
                        map[1].OldColor = Color.White;
                        map[1].NewColor = crBack;
                        imgaCopy.SetRemapTable(map);
                        return true;
                    }
                    gpCopy.Dispose();
                    gpCopy = null;
                }
                else
                {
                    // Modes 0 and 3 need no remap table.
                    return true;
                }
            }
            bmCopy.Dispose();
            bmCopy = null;
            return false;
        }

        /// <summary>
        /// Each object is nulled after disposal, so a second call, or a call before OutputInit,
        /// does nothing.
        /// </summary>
        public void OutputFree()
        {
            if (gpCopy != null)
            {
                gpCopy.Dispose();
                gpCopy = null;
            }
            if (bmCopy != null)
            {
                bmCopy.Dispose();
                bmCopy = null;
            }
            if (imgaCopy != null)
            {
                imgaCopy.Dispose();
                imgaCopy = null;
            }
        }

        /// <summary>
        /// Requires Init first. The previous presentation is closed before the new one opens;
        /// strFile is opened read-only and without a window. On failure it shows a message box and
        /// returns false.
        /// </summary>
        public bool Open(string strFile)
        {
            if (msppApp == null) return false;
            msppView = null;
            try
            {
                if (msppPresent != null) msppPresent.Close();
                msppPresent = msppApp.Presentations.Open(strFile, MsoTriState.msoCTrue, MsoTriState.msoFalse, MsoTriState.msoFalse);
                if (msppPresent == null)
                {
                    MessageBox.Show("系统没有安装该版本的office，无法打开");
                    return false;
                }
            }
            catch 
            {
                MessageBox.Show("系统没有安装该版本的office，无法打开");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Close errors are ignored and the field is always cleared; the application keeps running
        /// for a later Open.
        /// </summary>
        public void Close()
        {
            msppView = null;
            try
            {
                if (msppPresent != null) msppPresent.Close();
            }
            catch 
            {
            }
            msppPresent = null;
        }

        /// <summary>
        /// An existing application that still has presentations open is reused and the method
        /// returns true at once. Otherwise it is quit, and a new one is created in up to three
        /// attempts. Exceptions outside those attempts show the "officeerror" text through
        /// DataCenter.ShowDig and return false.
        /// </summary>
        public bool Init()
        {
            msppView = null;
            try
            {
                if (msppPresent != null) msppPresent.Close();
                msppPresent = null;
                if (msppApp != null)
                {
                    // Quit is reached only when no presentations remain, so ones still open in
                    // that application are not closed.
                    if (msppApp.Presentations.Count > 0) return true;
                    msppApp.Quit();
                }
                // Creation errors are swallowed inside the loop, and it stops at the first attempt
                // that leaves msppApp set.
                for (int i = 0; i < 3; i++)
                {
                    try
                    {
                        msppApp = new ApplicationClass();
                    }
                    catch
                    {
                    }
                    if (msppApp != null) break;
                }
                if (msppApp == null) return false;
            }
            catch
            {
                DataCenter.ShowDig(null, DataCenter.GetValueByKey("officeerror", 3), 3, 1, null);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Like Init, it quits the application only when no presentations remain. The field is
        /// cleared even when closing throws.
        /// </summary>
        public void Free()
        {
            if (msppApp == null) return;
            msppView = null;
            try
            {
                if (msppPresent != null) msppPresent.Close();
                msppPresent = null;
                if (msppApp.Presentations.Count == 0) msppApp.Quit();
            }
            catch
            {
            }
            msppApp = null;
        }

        /// <summary>
        /// Releases the GDI+ output objects and closes the presentation, but it neither quits the
        /// application nor clears msppApp.
        /// </summary>
        ~MSPowerPoint()
        {
            if (bmCopy != null)
            {
                bmCopy.Dispose();
                bmCopy = null;
            }
            if (gpCopy != null)
            {
                gpCopy.Dispose();
                gpCopy = null;
            }
            if (imgaCopy != null)
            {
                imgaCopy.Dispose();
                imgaCopy = null;
            }
            if (msppPresent == null) return;
            try
            {
                msppPresent.Close();
                msppPresent = null;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Uses none of the instance's state: it starts a separate application, adds a presentation
        /// with a window, then shows and activates it. The reference is not kept, and every failure
        /// is ignored.
        /// </summary>
        public static void CreateNewDocument()
        {
            ApplicationClass applicationClass = null;
            try
            {
                applicationClass = new ApplicationClass();
                applicationClass.Presentations.Add(MsoTriState.msoTrue);
                applicationClass.Visible = MsoTriState.msoTrue;
                applicationClass.Activate();
            }
            catch
            {
            }
        }
    }
}
