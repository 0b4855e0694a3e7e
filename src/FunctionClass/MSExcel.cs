/*
 * Renders the active worksheet of an Excel workbook into fixed-size BMP files by automating a
 * hidden Excel instance through COM interop. The expected order is Init to start Excel, then Open
 * to load a workbook and measure its filled extent, then OutputInit to allocate the target bitmap
 * and choose the color mode and paging. After that, OutputBMP is called repeatedly until it
 * returns false; each call copies the measured range to the clipboard as a metafile and writes one
 * tile. OutputFree, Close and Free then release the bitmap buffers, the workbook and Excel in
 * turn. The extent found by Open and the tile cursor advanced by OutputBMP are instance state
 * shared across these calls, so one instance handles one workbook at a time.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
//word=Microsoft.Office.Interop.Word
using oWord = Microsoft.Office.Interop.Word;
//excel=Microsoft.Office.Interop.Excel
using xlApp = Microsoft.Office.Interop.Excel;
//PowerPoint=Microsoft.Office.Interop.PowerPoint
using oPPT = Microsoft.Office.Interop.PowerPoint;

namespace elvelia.FunctionClass
{
    class MSExcel
    {
        /// <summary>
        /// Missing.Value is passed for optional COM parameters left at Excel's defaults, and the
        /// boxed true and false are created once so they can be passed as object arguments.
        /// </summary>
        private object vMissing = Missing.Value;
        private object vFalse=false;
        private object vTrue = true;
        private xlApp._Application mseApp;
        private xlApp._Workbook mseWBook;
        private xlApp._Worksheet mseWSheet;
        /// <summary>
        /// Window handle passed to the clipboard helper when the metafile is read back; OutputInit
        /// sets it.
        /// </summary>
        private IntPtr ipWin = IntPtr.Zero;
        /// <summary>
        /// Background painted before each tile is drawn; OutputInit stores the complement of the
        /// given color when mode 3 is chosen.
        /// </summary>
        private Color crBack = Color.Black;
        //excel文件表格数据
        private int nColCount;
        /// <summary>
        /// Last column and last row of the sheet's content, both 1-based and absolute, set by Open
        /// and used as the bottom-right corner of the range OutputBMP copies.
        /// </summary>
        private int nRowCount;
        //excel文件截图参数
        private int nWidth;
        private int nHeight;
        /// <summary>
        /// nMode selects the color operation (0 to 3). nPaging selects the tiling order: 1 walks
        /// tiles across then down, 2 walks down then across, and any other value yields one image
        /// of the whole sheet.
        /// </summary>
        private int nMode;
        private int nPaging;
        private MemoryStream msCopy=null;
        /// <summary>
        /// Target bitmap of nWidth by nHeight pixels that every tile is drawn into and saved from;
        /// gpCopy draws onto it.
        /// </summary>
        private Bitmap bmCopy=null;
        private Graphics gpCopy;
        private ImageAttributes imgaCopy;
        /// <summary>
        /// Turns a 1-based column number into Excel column letters in bijective base 26, filling a
        /// 16-char buffer from the right. For example, 28 gives remainder 2 ('B') and then 1 ('A'),
        /// so it returns "AB". A value of 0 or less returns an empty string, and a number needing
        /// more than 15 letters returns null.
        /// </summary>
        public static string NumberToIndex(int n)
        {
            int b, i = 0;
            char[] indexArray = new char[16];
            for (i = 0; n > 0; n /= 26)
            {
                b = n % 26;
                if (b > 0)
                    indexArray[15 - i] = Convert.ToChar(b - 1 + 65);
                else
                {
                    // A remainder of 0 here means the digit is 'Z', borrowing 26 from the higher
                    // digits, so 52 yields "AZ".
                    indexArray[15 - i] = 'Z';
                    n -= 26;
                }
                i++;
                if (i > 15)
                    return null;
            }
            // The i letters written sit at the tail of the buffer, starting at index 16 - i.
            return new string(indexArray, 16 - i, i);
        }//range_indextoletter
        //根据范围得到一个sheet中的Range属性
        private static xlApp.Range GetRange(xlApp._Worksheet sheet, int nColMin, int nRowMin,
            int nColMax, int nRowMax)
        {
            string posleft;
            string posright;
            // Builds A1-style corner addresses; for example, columns 1 to 3 and rows 1 to 10 give
            // "A1" and "C10".
            posleft = NumberToIndex(nColMin) + nRowMin.ToString();
            posright = NumberToIndex(nColMax) + nRowMax.ToString();
            return sheet.get_Range(posleft, posright);
        }//GetRange
        //excel文件截图核心
        private int nColMin,nRowMin,nColMax,nRowMax;
        private float fOffX,fOffY;
        private bool bEnd=false;
        private int startLeft, startTop;
        private bool outBmpOver = false;
        public bool OutputBMP(string sfile)
        {
            // Refuses when no sheet is open, the last Open failed, or the final tile of the
            // current sheet has already been written; OutputInit clears that last flag.
            if (mseWSheet == null||bEnd ||outBmpOver)
                return false;
            xlApp.Range range;
            //将选定区域拷贝
            Metafile mf = null;
            try
            {
                if (mf == null)
                {
                    // The whole measured range is copied on every call, so each tile is cut from a
                    // freshly copied metafile.
                    range = GetRange(mseWSheet, 1, 1, nColCount, nRowCount);
                    range.Select();
                    // Puts the range on the clipboard as a picture as it appears on screen; the
                    // helper then reads it back as an enhanced metafile.
                    range.CopyPicture(xlApp.XlPictureAppearance.xlScreen, xlApp.XlCopyPictureFormat.xlPicture);
                    mf = ClipboardMetafileHelper.GetEnhMetafileOnClipboard(ipWin);
                    if (mf == null)
                        return false;
                }
            }
            catch
            {
                ProgramLog.OutputString("output bitmap from excel error\r\n");
                return false;
            }
            Bitmap retbmp;
            Rectangle rect1, rect2;
            retbmp = null;
            // rect1 is the whole target bitmap and rect2 is the source area in the metafile.
            rect1 = new Rectangle(0, 0, nWidth, nHeight);
            // With paging, the source is a bitmap-sized tile at the current cursor, so it is
            // copied 1:1. Without paging, the whole metafile is scaled to fit the bitmap.
            if (nPaging == 1 || nPaging == 2)
                //切割图像还最大  防止浪费内存空间
                rect2 = new Rectangle(startLeft, startTop, nWidth, nHeight);
            else//还是固定大小吧
                rect2 = new Rectangle(startLeft, startTop, mf.Width, mf.Height);
            //表格转换
            switch (nMode)
            {
                //无黑白
                case 0:
                    // Clearing first fills any part of the bitmap the metafile does not reach,
                    // such as the right or bottom of a last partial tile, with the background
                    // color.
                    gpCopy.Clear(crBack);
                    gpCopy.DrawImage(mf, rect1, rect2, GraphicsUnit.Pixel);
                    break;
                //归一化
                case 1:
                    gpCopy.Clear(crBack);
                    gpCopy.DrawImage(mf, rect1, rect2, GraphicsUnit.Pixel);
                    // Modes 1 to 3 draw the same way and then pass the mode number to
                    // ImgClass.BmapOperate on the finished bitmap.
                    ImgClass.BmapOperate(bmCopy, 1);
                    break;
                //黑白颠倒
                case 2:
                    gpCopy.Clear(crBack);
                    gpCopy.DrawImage(mf, rect1, rect2, GraphicsUnit.Pixel);
                    ImgClass.BmapOperate(bmCopy, 2);
                    break;
                //取反
                case 3:
                    gpCopy.Clear(crBack);
                    gpCopy.DrawImage(mf, rect1, rect2, GraphicsUnit.Pixel);
                    ImgClass.BmapOperate(bmCopy, 3);
                    break;
                default://这样做有问题 无损失换的bmp会超大 图像算法支持位图
                    //先保存为PNG然后算法之后保存为BMP
                    Bitmap bmpTmp = null;
                    string tmpFName=null;
                    tmpFName = DataCenter.GetRunTemp() + "xxtif.png";
                    mf.Save(tmpFName, ImageFormat.Png);
                    mf.Dispose();
                    bmpTmp = new Bitmap(tmpFName);
                    ImgClass.BmapOperate(bmpTmp,nMode);
                    bmpTmp.Save(sfile, ImageFormat.Bmp);
                    bmpTmp.Dispose();
                    StringOperate.DeleteFile(tmpFName);
                    break;
            }
            switch(nPaging)
            {
                case 1://横向滚动
                    // Across-then-down order. With a 250 by 150 metafile and 100 by 100 tiles, the
                    // cursor goes (0,0), (100,0), (200,0), then wraps to (0,100), (100,100) and
                    // (200,100). At that last tile both edges are reached and the sheet is done.
                    if(startLeft+nWidth>=mf.Width &&startTop+nHeight>=mf.Height )
                        outBmpOver = true;
                    else if(startLeft+nWidth>=mf.Width)
                    {
                        startLeft = 0;
                        startTop += nHeight;
                    }
                    else
                        startLeft += nWidth;
                    break;
                case 2://纵向滚动
                    // Down-then-across order: the same end test, but the cursor moves down by
                    // nHeight and wraps to the top of the next column of tiles.
                    if (startLeft + nWidth >= mf.Width && startTop + nHeight >= mf.Height)
                        outBmpOver = true;
                    else if (startTop + nHeight >= mf.Height)
                    {
                        startTop = 0;
                        startLeft += nWidth;
                    }
                    else
                        startTop += nHeight;
                    break;
                // Without paging a single image covers the sheet, so the first call ends the
                // output.
                default:
                    outBmpOver = true;
                    break;
            }
            // The tile is saved even when it is the last one; only the following call reports the
            // end, by returning false.
            if (retbmp != null)
                retbmp.Save(sfile, ImageFormat.Bmp);
            else
                bmCopy.Save(sfile, ImageFormat.Bmp);
            
            mf.Dispose();
            // Empties the clipboard so the copied picture does not stay there once the tile is
            // saved.
            SafeNativeMethods.EmptyClipboard();
            return true;//往文件中传送图片之后再正式保存  节省存储资源
        }
        /// <summary>
        /// Prepares the bitmap and tile cursor for a run of OutputBMP calls. It can be called again
        /// to change size or mode, since it first frees any buffers from an earlier call. For a
        /// mode outside 0 to 3 it returns false with the old buffers already gone and the previous
        /// mode and cursor left as they were.
        /// </summary>
        public bool OutputInit(int iMode, int iPaging, IntPtr ipWin, Color cbc,int iWidth, int iHeight) 
        {
            //resize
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
            //按照excel文件的截图参数分配图像空间
            if (iMode > 3 || iMode < 0)
                return false;
            bEnd = false;
            outBmpOver = false;
            startLeft = startTop = 0;
            nMode = iMode;
            nPaging = iPaging;
            this.ipWin = ipWin;
            // Mode 3 stores the complement of the given background; for example, (10,20,30)
            // becomes (245,235,225).
            if (nMode == 3)
                crBack = Color.FromArgb(255 - cbc.R, 255 - cbc.G, 255 - cbc.B);
            else
                crBack = cbc;
            nWidth = iWidth;
            nHeight = iHeight;
            msCopy = new MemoryStream();
            if (msCopy == null)
                return false;
            // 32-bit ARGB bitmap of exactly the requested size; every tile is drawn into this same
            // buffer.
            bmCopy = new Bitmap(nWidth, nHeight, PixelFormat.Format32bppArgb);
            if (bmCopy != null)
            {
                gpCopy = Graphics.FromImage(bmCopy);
                if (gpCopy != null)
                {
                    ColorMap[] t ;
                    if (nMode == 1)
                    {
                        t = new ColorMap[1];
                        imgaCopy = new ImageAttributes();//在构造函数中初始化
                        if (imgaCopy == null)
                            goto l1;
                        t[0] = new ColorMap();
                        t[0].OldColor = Color.Black;
                        t[0].NewColor = Color.White;
                        imgaCopy.SetRemapTable(t);
                    }
                    else if (nMode == 2)
                    {
                        t = new ColorMap[2];
                        imgaCopy = new ImageAttributes();//在构造函数中初始化
                        if (imgaCopy == null)
                            goto l1;
                        t[0] = new ColorMap();
                        t[0].OldColor = Color.Black;
                        t[0].NewColor = Color.White;
                        t[1] = new ColorMap();
                        t[1].OldColor = Color.White;
                        t[1].NewColor = Color.Black;
                        imgaCopy.SetRemapTable(t);
                    }
                    return true;
                // Failure path: frees what was allocated so far in reverse order and returns false
                // with no buffers held.
                l1:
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
        //结束发送excel图片截图内存空间
        public void OutputFree()
        {
            //切换下一个excel文件 释放上次申请的空间
            if (gpCopy != null)
            {
                // Each buffer is nulled after disposal, so calling this twice, or before
                // OutputInit, does nothing.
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
        }
        //文件操作
        public bool Open(string strFile)
        {
            // Init must have created the Excel instance first.
            if (mseApp == null)
                return false;
            // The sheet is cleared up front, so if opening fails OutputBMP finds no sheet and
            // refuses.
            mseWSheet = null;
            //很有可能是第一次链接office2010  或者是出现了异常则继续执行
            try
            {
                //打开文件之前先关闭上个文件！ 如文件出错则重新创建对应的文件 指针
                if (mseWBook != null)
                    mseWBook.Close(vFalse, vMissing, vMissing);
                // Opens with ReadOnly and IgnoreReadOnlyRecommended set to true and AddToMru set
                // to false, so no read-only-recommended prompt appears and the file is not added
                // to the recent list.
                mseWBook = mseApp.Workbooks.Open(strFile, vMissing, vTrue, vMissing, vMissing, vMissing, vTrue,
                    vMissing, vMissing, vMissing, vMissing, vMissing, vFalse, vMissing, vMissing);
                if (mseWBook == null)
                {
                    MessageBox.Show("系统没有安装该版本的office，无法打开");
                    return false;
                }
                mseWSheet = mseWBook.ActiveSheet as xlApp._Worksheet;
                bEnd = false;
                //2009 02 05 excel 表格截图功能调整为已有表格计算位图大小
                nColCount = mseWSheet.UsedRange.Column + mseWSheet.UsedRange.Columns.Count - 1;
                nRowCount = mseWSheet.UsedRange.Row + mseWSheet.UsedRange.Rows.Count - 1;
                //记录当前最大行列坐标
                int nDone = 0;
                int nCP_R = mseWSheet.UsedRange.Rows.Count;
                int nCP_C = mseWSheet.UsedRange.Columns.Count;
                // When the used range spans every row or every column of the sheet, the scan
                // starts one short of it.
                if (mseWSheet.Cells.Rows.Count <= nCP_R)
                    nCP_R--;
                if (mseWSheet.Cells.Columns.Count <= nCP_C)
                    nCP_C--;
                object tmp = null;
                string str = null;
                // Scans from the right and stops at the rightmost column that has any visible
                // text, shrinking the bound past formatted but empty cells. Indexes are relative
                // to the used range origin.
                for (int i = nCP_C; i > 0; i--) {
                    for (int j = nCP_R; j > 0; j--) {
                        tmp = ((xlApp.Range)mseWSheet.Cells[mseWSheet.UsedRange.Row + j - 1, mseWSheet.UsedRange.Column + i - 1]).Text;
                        if (tmp != null) {
                            str = tmp.ToString().Trim();
                            if (str.Length >= 1) {
                                // i is relative to the used range, so i = 2 on a range starting at
                                // column 3 gives column 4. If no cell has text, the bound taken
                                // from the used range is kept.
                                nColCount = mseWSheet.UsedRange.Column+i - 1;
                                nDone++;
                                break;
                            }
                        }
                    }
                    if (nDone != 0)
                        break;
                }
                nDone = 0;
                // The same scan for rows: from the bottom row upward, stopping at the lowest row
                // that holds visible text in any column.
                for (int i = nCP_R; i > 0; i--) {
                    for (int j = nCP_C; j > 0; j--) {
                        tmp = ((xlApp.Range)mseWSheet.Cells[mseWSheet.UsedRange.Row + i - 1, mseWSheet.UsedRange.Column + j - 1]).Text;
                        if (tmp != null) {
                            str = tmp.ToString().Trim();
                            if (str.Length >= 1) {
                                nRowCount = mseWSheet.UsedRange.Row + i - 1;
                                nDone++;
                                break;
                            }
                        }
                    }
                    if (nDone != 0)
                        break;
                }
                ///////////////////////////////////////////////////////////
                nColMin = nRowMin = nColMax = nRowMax = 0;
                fOffX = fOffY = 0.0f;
                //检查图形有没有超过range的限制
                xlApp.Range range;
                xlApp.Shapes shapes;
                xlApp.ShapeRange shper;
                // Shape positions are in points from the sheet's top-left corner, so the range
                // from A1 is grown until its width and height in points reach each shape's right
                // and bottom edges.
                if (mseWSheet.Shapes.Count > 0)
                {
                    shapes = mseWSheet.Shapes;
                    range = GetRange(mseWSheet, 1, 1, nColCount, nRowCount);
                    //PreR_Width,PreR_Height
                    float PreR_Width, PreR_Height;
                    PreR_Width = Convert.ToSingle(range.Width);
                    PreR_Height = Convert.ToSingle(range.Height);
                    //ObjR_Width,ObjR_Height
                    float ObjR_Width, ObjR_Height;
                    //match check and Range_Resize
                    for (int i = 0; i < shapes.Count; i++)
                    {
                        // ShapeRange indexes are 1-based.
                        shper = shapes.get_Range(i + 1);
                        //ObjR_Width
                        ObjR_Width = shper.Left + shper.Width;
                        ObjR_Height = shper.Top + shper.Height;
                        // Adds whole columns one at a time, using their widths in row 1. For
                        // example, a range 300 points wide and a shape ending at 340 gains columns
                        // until the total reaches 340 or more. The totals carry over between
                        // shapes, so the range only grows.
                        while (PreR_Width < ObjR_Width)
                        {
                            nColCount++;
                            range = (xlApp.Range)mseWSheet.Cells[1, nColCount];
                            PreR_Width += Convert.ToSingle(range.Width);
                        }
                        while (PreR_Height < ObjR_Height)
                        {
                            nRowCount++;
                            range = (xlApp.Range)mseWSheet.Cells[nRowCount, 1];
                            PreR_Height += Convert.ToSingle(range.Height);
                        }
                    }
                }
            }
            catch
            {
                // Marks the instance so OutputBMP refuses until a later Open succeeds.
                bEnd=true;
                ProgramLog.OutputString("open excel file error\r\n");
                return false;
            }
            return true;
        }
        public void Close()
        {
            // Closes without saving changes; errors are only logged, and the workbook reference is
            // dropped in either case.
            mseWSheet = null;
            try
            {
                if (mseWBook != null)
                    mseWBook.Close(vFalse, vMissing, vMissing);
            }
            catch
            {
                ProgramLog.OutputString("close excel file error\r\n");
            }
            mseWBook = null;
        }
        //初始化excel交互环境  内存分配监视主要有用app指针的实时变化判断
        public bool Init()
        {
            mseWSheet = null;
            try
            {
                // Any earlier workbook and Excel instance are closed first, so a repeated Init
                // starts a fresh hidden instance instead of leaving the old one running.
                if (mseWBook != null)
                    mseWBook.Close(vFalse, vMissing, vMissing);
                mseWBook = null;
                if (mseApp != null)
                    mseApp.Quit();
                mseApp = new xlApp.ApplicationClass();
                if (mseApp == null)
                    return false;
                mseApp.Visible = false;//运行时没有界面出现
            }
            catch
            {
                // On failure, a dialog with the text found under the key "officeerror" is shown
                // and the error is logged.
                DataCenter.ShowDig(null, DataCenter.GetValueByKey("officeerror", 3), 3, 1, null);
                ProgramLog.OutputString("open excel application error\r\n");
                return false;
            }
            return true;
        }
        //退回excel空间资源
        public void Free()
        {
            // Closes the workbook without saving and quits Excel. If an error occurs midway it is
            // only logged, and mseApp may stay set.
            if (mseApp == null)//为空则一定不是您的错哦
                return;
            //是否需要检查workbook sheet 是否需要释放空间
            try
            {
                mseWSheet = null;
                if (mseWBook != null)
                    mseWBook.Close(vFalse, vMissing, vMissing);
                mseWBook = null;
                mseApp.Quit();
                mseApp = null;
            }
            catch
            {
                ProgramLog.OutputString("close excel application error\r\n");
            }
        }
        //析构函数
        ~MSExcel()
        {
            // Releases the drawing buffers and closes any workbook still open, ignoring errors; it
            // does not quit the Excel application.
            if (msCopy != null)
            {
                msCopy.Dispose();
                msCopy = null;
            }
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
            if (mseWBook != null)
            {
                try
                {
                    // Passes Missing for every Close argument, so unlike Close and Free it does
                    // not force SaveChanges to false.
                    object saveChanges = Missing.Value;//保存之前不改变原有格式
                    mseWBook.Close(saveChanges, saveChanges, saveChanges);
                    mseWBook = null;
                }
                catch (Exception)
                { }
            }
        }
        //创建新的excel文件
        public static void CreateNewDocument()
        {
            //保存文件没有任何意义 只是启动新的excel文件
            object vMissing = Missing.Value;
            // Starts a separate, visible Excel with a new blank workbook and leaves it running for
            // the user. The references are not kept, and errors are only logged.
            xlApp._Application app = null;
            xlApp._Workbook doc = null;
            try
            {
                app = new xlApp.ApplicationClass();
                doc = app.Workbooks.Add(vMissing);//创建新文件
                app.Visible = true;//显示视窗
                doc.Activate();//激活
            }
            catch
            {
                ProgramLog.OutputString("create new excel document error\r\n");
                return;
            }
        }
    }//MSExcel 
}
