/*
 * Drives a hidden Microsoft Word instance through COM interop to open a document read-only,
 * reshape its pages to a target pixel size and save each page as a bitmap file, by way of the
 * enhanced metafile Word puts on the clipboard. The usual order is Init to start Word, Open to
 * load the file and obtain the selection, OutputInit to choose the mode, background and size and
 * to allocate the drawing surface, then OutputBMP per page, which calls InitPageSize once to
 * resize pages and pictures and cache the page count. OutputFree releases the drawing objects, and
 * Close or Free end the Word session. The methods share mswSel, mswDoc and the cached nPages, and
 * that cache is reset whenever the document or output settings change. Printing, text colouring
 * and page-break helpers work on the same open document.
 */
namespace elvelia.FunctionClass {
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Windows.Forms;
    using System.Reflection;
    using Word = Microsoft.Office.Interop.Word;

/// <summary>
/// Holds at most one Word application, one document and its selection at a time; every method that
/// touches them checks for null first and reports COM failures through ProgramLog instead of
/// throwing.
/// </summary>
internal class MSWord {

        /// <summary>
        /// Window handle from OutputInit; it supplies the screen DPI for the pixel-to-point
        /// conversion and is passed to the clipboard helper when the metafile is read.
        /// </summary>
        private IntPtr ipWin = IntPtr.Zero;
        private Word._Application mswApp;
        private Word._Document mswDoc;
        private Word.Selection mswSel;
        /// <summary>
        /// Cached page count, where 0 means not yet computed; InitPageSize fills it, and Open,
        /// OutputInit, OutputFree and Close reset it.
        /// </summary>
        private int nPages;
        /// <summary>
        /// Output size in pixels, clamped by OutputInit to 50..1280 wide and 20..1024 high.
        /// </summary>
        private int nWidth;
        private int nHeight;
        /// <summary>
        /// Output mode 0..3, chosen in OutputInit, that selects how OutputBMP post-processes each
        /// page.
        /// </summary>
        private int nMode;
        private System.IO.MemoryStream msCopy;
        private System.Drawing.Bitmap bmCopy;
        private System.Drawing.Graphics gpCopy;
        /// <summary>
        /// Background used to clear the output bitmap; in mode 3 OutputInit stores the inverse of
        /// the colour it is given.
        /// </summary>
        private System.Drawing.Color crBack = System.Drawing.Color.Black;
        /// <summary>
        /// Colour remap table built by OutputInit for modes 1 and 2 and disposed along with the
        /// other drawing objects.
        /// </summary>
        private System.Drawing.Imaging.ImageAttributes imgaCopy;
        /// <summary>
        /// Height of the first metafile rendered; later shorter pages are scaled against it so they
        /// are not stretched to full height.
        /// </summary>
        private int firstHeight;
        /// <summary>
        /// Set by Open to the window's Height plus its UsableHeight.
        /// </summary>
        public float iallH;

        /// <summary>
        /// The eleventh PrintOut argument is PrintToFile and is passed true, so the output goes to
        /// strPath; the third is the range, and From/To only apply when the range is wdPrintFromTo.
        /// </summary>
        public bool PrintOut(bool bPreview,string strPath)
        {
            //bPreview:true -"打印预览"
            //bPreview:false-"打印"
            object FileName = strPath;
            object missing = System.Reflection.Missing.Value;
            object bBackground = true;
            object oFromPage = 1;
            // A preview prints page 1 only (from-to 1..1); otherwise the whole document.
            object oToPage = bPreview? 1 :0;
            object oRange = bPreview ? (object)Word.WdPrintOutRange.wdPrintFromTo : missing;
            // Without an open document nothing is sent to Word and the call reports failure.
            if (mswDoc == null) return false;
            try
            {
                mswDoc.PrintOut(ref missing, ref missing, ref oRange,
                    ref FileName, ref oFromPage, ref oToPage, ref missing,
                    ref missing, ref missing, ref missing, ref bBackground,
                    ref missing, ref missing, ref missing, ref missing,
                    ref missing, ref missing, ref missing);
            }
            catch
            {
                ProgramLog.OutputString("print out word error\r\n");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Selects the whole main story and recolours it. The value is read as 0xBBGGRR, so
        /// 0xff0000 gives blue and 0x0000ff gives red. Only the sixteen listed values map to named
        /// colours; any other value, such as 0x123456, falls to 25% gray.
        /// </summary>
        public bool SetTextColor(uint color)
        {
            if (mswSel == null) return false;
            try
            {
                // The selection stays extended over the whole story afterwards, so later
                // selection-based calls start from that state.
                mswSel.WholeStory();
                Word.Font font;
                font = mswSel.Font;
                switch (color)
                {
                case 0x000000:
                    font.Color = Word.WdColor.wdColorBlack;
                    break;
                case 0xff0000:
                    font.Color = Word.WdColor.wdColorBlue;
                    break;
                case 0xffff00:
                    font.Color = Word.WdColor.wdColorTurquoise;
                    break;
                case 0x00ff00:
                    font.Color = Word.WdColor.wdColorBrightGreen;
                    break;
                case 0xff00ff:
                    font.Color = Word.WdColor.wdColorPink;
                    break;
                case 0x0000ff:
                    font.Color = Word.WdColor.wdColorRed;
                    break;
                case 0x00ffff:
                    font.Color = Word.WdColor.wdColorYellow;
                    break;
                case 0xffffff:
                    font.Color = Word.WdColor.wdColorWhite;
                    break;
                case 0x800000:
                    font.Color = Word.WdColor.wdColorDarkBlue;
                    break;
                case 0x808000:
                    font.Color = Word.WdColor.wdColorTeal;
                    break;
                case 0x008000:
                    font.Color = Word.WdColor.wdColorGreen;
                    break;
                case 0x800080:
                    font.Color = Word.WdColor.wdColorViolet;
                    break;
                case 0x000080:
                    font.Color = Word.WdColor.wdColorDarkRed;
                    break;
                case 0x008080:
                    font.Color = Word.WdColor.wdColorDarkYellow;
                    break;
                case 0x808080:
                    font.Color = Word.WdColor.wdColorGray50;
                    break;
                default:
                    font.Color = Word.WdColor.wdColorGray25;
                    break;
                }
            }
            catch
            {
                ProgramLog.OutputString("set text color on word error\r\n");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Appends a break of type 7 and a new paragraph at the very end of the document;
        /// FormatUnSet removes two characters from the same place, so the two are meant to be
        /// called as a pair with nothing typed in between.
        /// </summary>
        public bool FormatSet()
        {
            object missing = System.Reflection.Missing.Value;
            // The wdStory unit makes EndKey jump to the end of the whole document rather than the
            // current line.
            object moveUnit = Word.WdUnits.wdStory;
            object count = 7;
            if (mswSel == null) return false;
            try
            {
                mswSel.EndKey(ref moveUnit, ref missing);
                mswSel.InsertBreak(ref count);
                mswSel.TypeParagraph();
            }
            catch
            {
                ProgramLog.OutputString("set format on word error\r\n");
                return false;
            }
            return true;
        }

        public bool FormatUnSet()
        {
            object missing = System.Reflection.Missing.Value;
            object moveUnit = Word.WdUnits.wdStory;
            if (mswSel == null) return false;
            try
            {
                // Two backspaces at the end of the story match the two insertions FormatSet makes
                // there.
                mswSel.EndKey(ref moveUnit, ref missing);
                mswSel.TypeBackspace();
                mswSel.TypeBackspace();
            }
            catch
            {
                ProgramLog.OutputString("unset format on word error\r\n");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sets the page size from the pixel target, shrinks oversized inline pictures, then counts
        /// pages. It needs the document and selection from Open and the size from OutputInit. On a
        /// COM error it logs and returns whatever nPages holds, 0 if the count was never reached.
        /// </summary>
        public int InitPageSize()
        {
            // A positive cached count skips the reformatting, so the page setup runs once per Open
            // or OutputInit.
            if (nPages > 0) return nPages;
            Graphics GpBase = Graphics.FromHwnd(ipWin);
            try
            {
                int width, height;
                Word.PageSetup ps = mswDoc.PageSetup;
                // Zero margins, gutter and header/footer distances let the text fill the whole
                // target rectangle.
                ps.Gutter = ps.HeaderDistance = ps.FooterDistance = ps.LeftMargin = ps.RightMargin = ps.TopMargin = ps.BottomMargin = 0;
                // Pixels become points as px*72/dpi, e.g. 800 px at 96 DPI gives 800*72/96 = 600
                // pt.
                ps.PageWidth = (float)nWidth * 72 / GpBase.DpiX;
                ps.PageHeight = (float)nHeight * 72 / GpBase.DpiY;
                foreach (Word.InlineShape pic in mswDoc.InlineShapes)
                {
                    if (pic.Type == Word.WdInlineShapeType.wdInlineShapePicture)
                    {
                        byte[] metafileData = (Byte[])pic.Range.EnhMetaFileBits;
                        Bitmap imgtemp = new System.Drawing.Bitmap(new MemoryStream(metafileData));
                        width = imgtemp.Width;
                        height = imgtemp.Height;
                        bool bNew = false;
                        // Each oversized dimension is clamped on its own, so a 900x300 picture
                        // against a 600-wide page becomes 600x300 and its aspect ratio changes.
                        if (imgtemp.Width > ps.PageWidth)
                        {
                            width = (int)ps.PageWidth;
                            bNew = true;
                        }
                        if (imgtemp.Height > ps.PageHeight)
                        {
                            height = (int)ps.PageHeight;
                            bNew = true;
                        }
                        if (bNew)
                        {
                            // The resized copy is written to a fixed temp file name, which later
                            // pictures overwrite in turn.
                            string pictureName = DataCenter.GetRunTemp() + "x.bmp";
                            imgtemp = new System.Drawing.Bitmap(imgtemp, width, height);
                            imgtemp.Save(pictureName, System.Drawing.Imaging.ImageFormat.Bmp);
                            object LinkToFile = System.Reflection.Missing.Value;
                            object SaveWithDocument = System.Reflection.Missing.Value;
                            object Anchor = System.Reflection.Missing.Value;
                            pic.Range.InlineShapes.AddPicture(pictureName,
                                ref LinkToFile, ref SaveWithDocument, ref Anchor);
                        }
                        imgtemp.Dispose();
                        // The original inline picture is deleted only when a resized copy was
                        // inserted in its range.
                        if (bNew)
                            pic.Delete();
                    }
                }
                // The page count is read after pictures are replaced, so it reflects the final
                // layout.
                nPages = (int)mswSel.get_Information(Word.WdInformation.wdNumberOfPagesInDocument);
            }
            catch
            {
                ProgramLog.OutputString("set page size on word error\r\n");
            }
            // The Graphics is disposed on both paths because the catch block does not return.
            GpBase.Dispose();
            return nPages;
        }

        /// <summary>
        /// Renders 1-based page iPage to a BMP file. It selects the page's content in Word, copies
        /// it so the clipboard gets an enhanced metafile, then draws that metafile into the output
        /// bitmap according to nMode. Pages outside 1..nPages, or a missing selection, return false
        /// before anything is copied.
        /// </summary>
        public bool OutputBMP(int iPage, string sfile)
        {
            object missing = System.Reflection.Missing.Value;
            object paramPage = iPage;
            object paramUnitLong = 6;
            object paramShort = 1;
            object paramGoToItem = Word.WdGoToItem.wdGoToPage;
            object paramGoToDirection = Word.WdGoToDirection.wdGoToAbsolute;
            object paramUnitParagraph = Word.WdUnits.wdParagraph;
            object paramUnitChar = Word.WdUnits.wdCharacter;
            int cData;
            if (mswSel == null || iPage < 1 || InitPageSize() < 0 || iPage > nPages)
                return false;
            try
            {
                // Moves the insertion point to the start of the requested page.
                mswSel.GoTo(ref paramGoToItem, ref paramGoToDirection, ref paramPage, ref missing);
                int pagen;
                // For any page but the last, the selection grows one character at a time until its
                // active end lands on the next page, e.g. on page 2 of 5 it stops at the first
                // character of page 3; the 99999 counter caps the steps.
                if (iPage < nPages)
                {
                    cData = 99999;
                    do
                    {
                        mswSel.MoveRight(ref paramUnitChar, ref paramShort, ref paramShort);
                        pagen = (int)mswSel.get_Information(Word.WdInformation.wdActiveEndAdjustedPageNumber);
                        cData--;
                    }
                    while (pagen == iPage && cData > 0);
                    // Two extended moves left pull the end of the selection back off the next
                    // page.
                    mswSel.MoveLeft(ref paramUnitChar, ref paramShort, ref paramShort);
                    mswSel.MoveLeft(ref paramUnitChar, ref paramShort, ref paramShort);
                    if (cData < 0) mswSel.EndKey(ref paramUnitLong, ref paramShort);
                }
                else
                    mswSel.EndKey(ref paramUnitLong, ref paramShort);

                // Stretches the selection to the end of the current paragraph before copying.
                mswSel.MoveEnd(ref paramUnitParagraph, ref paramShort);
                mswSel.Copy();
                string s = mswSel.Text; 

            }
            catch (Exception)
            {
                ProgramLog.OutputString("output bitmap from word error\r\n");
                return false;
            }

            System.Drawing.Imaging.Metafile image;

            // If the clipboard has no metafile, the method returns false and leaves the clipboard
            // as it is.
            image = ClipboardMetafileHelper.GetEnhMetafileOnClipboard(ipWin);
            if (image == null)
            {
                return false;
            }
            int destWidth = nWidth;
            int destHeight = nHeight;
            // Compares aspect ratios scaled by 1000, with 300 of slack. A 2000x1000 image gives
            // 1700 against 1333 for an 800x600 target, so destHeight becomes 1000*800/2000 = 400.
            // A 1000x1000 image gives 700 and keeps the full 600.
            if (((long)image.Width) * 1000 / image.Height - 300 > (long)destWidth * 1000 / destHeight)
            {
                destHeight = image.Height * destWidth / image.Width;
            }
            // A shorter later page, such as a half-filled last page, has its height scaled by
            // width instead of being stretched to the first page's height.
            if (firstHeight == 0)
                firstHeight = image.Height;
            else if (image.Height < firstHeight)
                destHeight = image.Height * destWidth / image.Width;
            Rectangle destRect = new Rectangle(0,0,destWidth, destHeight);
            Rectangle srcRect = new Rectangle(0, 0, image.Width, image.Height);
            // Mode 0 draws onto the background unless that background is transparent, in which
            // case it goes through a PNG temp file. Modes 1 to 3 draw and then pass the bitmap to
            // ImgClass.BmapOperate with the mode number before saving.
            switch (nMode)
            {
            case 0:
                if (crBack != Color.Transparent)
                {
                    gpCopy.Clear(crBack);
                    gpCopy.DrawImage(image, destRect, srcRect, GraphicsUnit.Pixel);
                    bmCopy.Save(sfile,ImageFormat.Bmp);
                    image.Dispose();
                    break;
                }
                SaveThroughTemp(image, sfile);
                break;
            case 1:
                gpCopy.Clear(crBack);
                gpCopy.DrawImage(image, destRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel);
                ImgClass.BmapOperate(bmCopy, 1);
                bmCopy.Save(sfile,ImageFormat.Bmp);
                image.Dispose();
                break;
            case 2:
                gpCopy.Clear(crBack);
                gpCopy.DrawImage(image, destRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel);
                ImgClass.BmapOperate(bmCopy, 2);
                bmCopy.Save(sfile,ImageFormat.Bmp);
                image.Dispose();
                break;
            case 3:
                gpCopy.Clear(crBack);
                gpCopy.DrawImage(image, destRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel);
                ImgClass.BmapOperate(bmCopy, 3);
                bmCopy.Save(sfile,ImageFormat.Bmp);
                image.Dispose();
                break;
            default:
                SaveThroughTemp(image, sfile);
                break;
            }
            // The clipboard is emptied only after a file has been written.
            SafeNativeMethods.EmptyClipboard();
            return true;
        }

        /// <summary>
        /// Saves the metafile as PNG to a fixed temp path and disposes it, so the caller must not
        /// use the image afterwards. It then reloads the PNG as a Bitmap, applies BmapOperate for
        /// nMode, writes the BMP and deletes the temp file.
        /// </summary>
        private void SaveThroughTemp(System.Drawing.Imaging.Metafile image, string sfile)
        {
            Bitmap bmTif=null;
            string sTif=null;
            sTif = DataCenter.GetRunTemp() + "xxtif.png";
            image.Save(sTif, ImageFormat.Png);
            image.Dispose();
            bmTif = new Bitmap(sTif);
            ImgClass.BmapOperate(bmTif, nMode);
            bmTif.Save(sfile, ImageFormat.Bmp);
            bmTif.Dispose();
            StringOperate.DeleteFile(sTif);
        }

        /// <summary>
        /// Must run before OutputBMP, which draws into gpCopy and bmCopy. It frees any earlier
        /// drawing objects, validates the mode, sets the background and size, and allocates a
        /// 32-bit ARGB bitmap with its Graphics. Modes 1 and 2 also get a remap table.
        /// </summary>
        public bool OutputInit(int iMode, IntPtr ipWin, Color colBc,int iWidth,int iHeight)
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
            if (msCopy != null)
            {
                msCopy.Dispose();
                msCopy = null;
            }
            if (imgaCopy != null)
            {
                imgaCopy.Dispose();
                imgaCopy = null;
            }
            // The check comes after the cleanup, so a rejected mode still releases the previous
            // drawing objects and leaves none allocated.
            if (iMode > 3 || iMode < 0)
                return false;
            nMode = iMode;
            this.ipWin = ipWin;
            if (nMode == 3)
                crBack = Color.FromArgb(255 - colBc.R, 255 - colBc.G, 255 - colBc.B);
            else
                crBack = colBc;
            // Clamping maps a requested 2000x10 to 1280x20.
            if (iWidth < 50) iWidth = 50;
            if (iHeight < 20) iHeight = 20;
            if (iWidth > 1280) iWidth = 1280;
            if (iHeight > 1024) iHeight = 1024;
            nWidth = iWidth;
            nHeight = iHeight;
            // Clearing the cache forces InitPageSize to apply the new size on the next OutputBMP.
            nPages = 0;
            msCopy = new MemoryStream();
            if (msCopy == null)
                return false;
            bmCopy = new Bitmap(nWidth, nHeight, PixelFormat.Format32bppArgb);
            if (bmCopy != null)
            {
                gpCopy = Graphics.FromImage(bmCopy);
                if(gpCopy != null)
                {
                    bool bAttr = true;
                    ColorMap[] remapColor;
                    // Mode 1 maps black to white; mode 2 swaps black and white.
                    if (nMode == 1)
                    {
                        remapColor = new ColorMap[1];
                        imgaCopy = new ImageAttributes();
                        if (imgaCopy == null)
                            bAttr = false;
                        else
                        {
                            remapColor[0] = new ColorMap();
                            remapColor[0].OldColor = Color.Black;
                            remapColor[0].NewColor = Color.White;
                            imgaCopy.SetRemapTable(remapColor);
                        }
                    }
                    else if (nMode == 2)
                    {
                        remapColor = new ColorMap[2];
                        imgaCopy = new ImageAttributes();
                        if (imgaCopy == null)
                            bAttr = false;
                        else
                        {
                            remapColor[0] = new ColorMap();
                            remapColor[0].OldColor = Color.Black;
                            remapColor[0].NewColor = Color.White;
                            remapColor[1] = new ColorMap();
                            remapColor[1].OldColor = Color.White;
                            remapColor[1].NewColor = Color.Black;
                            imgaCopy.SetRemapTable(remapColor);
                        }
                    }
                    // On success every object is kept; otherwise the fall-through disposes the
                    // Graphics, bitmap and stream in reverse order of creation.
                    if (bAttr)
                        return true;
                    gpCopy.Dispose();
                    gpCopy = null;
                }
                bmCopy.Dispose();
                bmCopy = null;
            }
            msCopy.Dispose();
            msCopy = null;
            return false;
        }
        /// <summary>
        /// Releases only the drawing objects and the page cache; Word and the document stay open,
        /// and OutputInit is needed again before further output.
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
            if (msCopy != null)
            {
                msCopy.Dispose();
                msCopy = null;
            }
            if (imgaCopy != null)
            {
                imgaCopy.Dispose();
                imgaCopy = null;
            }
            nPages = 0;
        }
        /// <summary>
        /// Needs Init first. Closes any current document without saving, then opens strFile
        /// read-only and keeps it off the recent-files list.
        /// </summary>
        public bool Open(string strFile)   //打开文件
        {
            object FileName = strFile;
            object missing = System.Reflection.Missing.Value;  //不填字段使用缺省参数
            object readonly1 = true;
            object AddToRecentFiles = false;
            if (mswApp == null) return false;
            // Clearing the selection first means a failed open leaves the selection-based methods
            // returning false.
            mswSel = null;
            try
            {
                if (mswDoc != null)
                {
                    object oSave = false;
                    mswDoc.Close(ref oSave, ref missing, ref oSave);
                }
                nPages = 0;
                mswDoc = mswApp.Documents.Open(ref FileName, ref missing, ref readonly1, ref AddToRecentFiles, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
                if (mswDoc == null)
                {
                    MessageBox.Show("系统没有安装该版本的office，无法打开");
                    return false;
                }
                // Print layout makes page-number queries reflect printed pages; with no split pane
                // the active pane's view is switched, otherwise the window's view is.
                if (mswDoc.ActiveWindow.View.SplitSpecial==0)
                    mswDoc.ActiveWindow.ActivePane.View.Type = Word.WdViewType.wdPrintView;
                else
                    mswDoc.ActiveWindow.View.Type = Word.WdViewType.wdPrintView;
                iallH = mswDoc.ActiveWindow.Height + mswDoc.ActiveWindow.UsableHeight;
                mswSel = mswDoc.ActiveWindow.Selection;
            }
            catch
            {
                ProgramLog.OutputString("open word file error\r\n");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Quits Word first, ignoring any error, then tries to close the document and logs if that
        /// fails. Both references are cleared either way, so Init is needed before further use.
        /// </summary>
        public void Close()
        {
            object missing = System.Reflection.Missing.Value;
            object flase = false;
            mswSel = null;
            try
            {
                if (mswApp != null)
                    mswApp.Quit(ref flase, ref missing, ref missing);
            }
            catch { }
            mswApp = null;
            try
            {
                if (mswDoc != null)
                    mswDoc.Close(ref flase, ref missing, ref flase);
            }
            catch
            {
                ProgramLog.OutputString("close word file error\r\n");
            }
            mswDoc = null;
            nPages = 0;
        }
        /// <summary>
        /// Closes any open document without saving, quits any running instance, and starts a new
        /// hidden Word application. On failure it shows the "officeerror" message in a dialog and
        /// logs it.
        /// </summary>
        public bool Init()      //启动WORD
        {
            object missing = System.Reflection.Missing.Value;  //不填字段使用缺省参数
            object flase = false;
            mswSel = null;
            try
            {
                if (mswDoc != null)
                    mswDoc.Close(ref flase, ref missing, ref flase);
                mswDoc = null;
                if (mswApp != null) 
                    mswApp.Quit(ref flase, ref missing, ref missing);
                mswApp = new Word.Application();
                if (mswApp == null)
                    return false;
                mswApp.Visible = false;
            }
            catch
            {
                DataCenter.ShowDig((string)null, DataCenter.GetValueByKey("officeerror", 3), 3, 1, (Control)null);
                ProgramLog.OutputString("open word application error\r\n");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Does nothing when no application is running. Otherwise it closes the document without
        /// saving, quits Word and drops both references even if a call throws.
        /// </summary>
        public void Free()     //退出WORD
        {
            object missing = System.Reflection.Missing.Value;
            object flase = false;
            if (mswApp == null) return;
            mswSel = null;
            try
            {
                if (mswDoc != null)
                    mswDoc.Close(ref flase, ref missing, ref flase);
                mswApp.Quit(ref flase, ref missing, ref missing);
            }
            catch
            {
                ProgramLog.OutputString("close word application error\r\n");
            }
            mswDoc = null;
            mswApp = null;
        }
        /// <summary>
        /// Finalizer that releases the drawing objects and, if Word is still referenced, quits it
        /// and closes the document while swallowing any error.
        /// </summary>
        ~MSWord()           //析构函数
        {
            if (msCopy != null) { msCopy.Dispose(); msCopy = null; }
            if (bmCopy != null) { bmCopy.Dispose(); bmCopy = null; }
            if (gpCopy != null) { gpCopy.Dispose(); gpCopy = null; }
            if (imgaCopy != null) { imgaCopy.Dispose(); imgaCopy = null; }
            if (mswApp != null)
            {
                try
                {
                    object missing = System.Reflection.Missing.Value;
                    object flase = false;
                    mswApp.Quit(ref flase, ref missing, ref missing);
                }
                catch (System.Exception) { }
            }
            if (mswDoc != null)
            {
                try
                {
                    object missing = System.Reflection.Missing.Value;
                    mswDoc.Close(ref missing, ref missing, ref missing);
                    mswDoc = null;
                }
                catch (System.Exception) { }
            }
        }

        // 创建新的WORD文件，初始化后以备复制输出。
        static public void CreateNewDocument(IntPtr ipWin, int iWidth, int iHeight)
        {
            // Works independently of the instance fields. It starts its own Word application, adds
            // a blank document with zero margins, sizes the page from pixels using the same
            // px*72/dpi conversion, and makes Word visible. The local references are not kept, so
            // that instance stays open for the user; errors are logged, and the Graphics is
            // disposed either way.
            Graphics GpBase = Graphics.FromHwnd(ipWin);
            object missing = System.Reflection.Missing.Value;
            Word._Application mswApp = null;
            Word._Document mswDoc = null;
            try
            {
                mswApp = new Word.Application();
                mswDoc = mswApp.Documents.Add(ref missing, ref missing, ref missing, ref missing);

                Word.PageSetup ps = mswDoc.PageSetup;
                ps.LeftMargin = ps.RightMargin = ps.TopMargin = ps.BottomMargin = ps.Gutter = ps.HeaderDistance = ps.FooterDistance = 0.0f;
                ps.PageWidth = (float)iWidth * 72 / GpBase.DpiX;
                ps.PageHeight = (float)iHeight * 72 / GpBase.DpiY;
                mswApp.Visible = true;
            }
            catch
            {
                ProgramLog.OutputString("create new word document error\r\n");
            }
            GpBase.Dispose();
        }
        
    }
}
