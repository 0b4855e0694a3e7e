/*
 * Edits a grid table in a Windows Forms dialog. Cells are kept column by column in cellTexts, with
 * one entry per grid position, while column widths live in widths and row heights in heights.
 * Every edit ends in tableRefresh, which paints the headers and cells into off-screen bitmaps and
 * composes them onto the form's background image. Load either builds a default 5 by 10 grid or
 * parses a .dtbl file with importFile. Mouse handlers select rectangles that grow to cover merged
 * blocks, resize columns and rows, and open an in-place text box; copy, paste and delete arrive as
 * global hotkeys that are registered only while the form is active. Saving writes the file by
 * string concatenation and then renders the table into page-sized BMP images in the run temp
 * folder, repeating the locked leading columns and rows on each page; closing the form saves as
 * well.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using elvelia.FunctionClass;
using System.Text;

namespace elvelia.SetupForm
{
    public partial class TableEdit : Form
    {
        #region 参数
        /// <summary>
        /// While a combination is registered, it reaches this window as a WM_HOTKEY message handled
        /// in WndProc instead of going to the focused control. That is why registration is held
        /// only while the form is active.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]                                //user32.dll是导入API函数所在的dll文件;RegisterHotKey是一个WindowsAPI，作用是把一个组合键“绑定”到指定的应用程序  
        public static extern bool RegisterHotKey(System.IntPtr hWnd, int id, int fsModifiers, System.Windows.Forms.Keys vk); //hWnd：要定义热键的窗口的句柄；   id：定义热键ID（不能与其它ID重复）； 　
                                                                                                                             //fsModifiers：标识热键是否在按Alt、Ctrl、Shift、Windows等键时才会生效；vk：定义热键的内容

        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
        public static extern bool UnregisterHotKey(System.IntPtr hWnd, int id);                  //UnregisterHotKey卸载已注册的热键

        /// <summary>
        /// Name of the last font chosen with the font button. It is written as the fontfile
        /// attribute on save, and drawButton also uses it for the header numbers, so choosing a
        /// cell font changes the header lettering as well.
        /// </summary>
        public string sFontName = "Tahoma";
        /// <summary>
        /// Path of the table file. An empty path means a new table, for which Load builds the
        /// default grid. When closing finds no file at this path, a new name in the run temp folder
        /// replaces it before saving.
        /// </summary>
        public string sTableFile;            //表格文件路径
        /// <summary>
        /// Overwritten with each page image written on save, so afterwards it holds the path of the
        /// last page.
        /// </summary>
        public string _sImgFile;              //表格图片路径
        /// <summary>
        /// Column count. Together with iynum it defines the layout of cellTexts, which must hold
        /// ixnum * iynum entries, and widths, which must hold ixnum entries.
        /// </summary>
        private int ixnum = 5;                            //表格: 列数
        /// <summary>
        /// Row count and the stride of cellTexts: the cell in column c and row r is at index c *
        /// iynum + r. heights must hold iynum entries.
        /// </summary>
        private int iynum = 10;                           //表格: 行数
        /// <summary>
        /// Default column width, used for the new grid built in Load and offered as the starting
        /// width in the cell dialog.
        /// </summary>
        private int ixleng = 96;                          //pixel
        /// <summary>
        /// Default row height, used the same way as ixleng.
        /// </summary>
        private int iyleng = 24;                          //pixel
        private int ixoffset;
        private int iyoffset;
        /// <summary>
        /// Localised word for table, read in the constructor. It prefixes the temp file name chosen
        /// when closing a table that has no file yet.
        /// </summary>
        private string stabname;                 // 表格
        /// <summary>
        /// True while the left button is held and the pointer has moved over the grid. A Ctrl+C
        /// that arrives in that state copies nothing and only clears the flag; MouseUp clears it as
        /// well.
        /// </summary>
        private bool mousemove;                  // 鼠标移动
        /// <summary>
        /// Table-wide colours written into the dtable element and read back by importFile. The
        /// colour buttons set them together with the matching colour of every cell, and columns
        /// added in the table dialog take them.
        /// </summary>
        private Color bkColor = Color.Black;             // 表格背景色
        private Color foreColor = Color.White;           // 表格前景色
        private Color lineColor = Color.Red;             // 表格线框色

        /// <summary>
        /// Starting colours offered to the cell dialog. The colours the dialog returns go to the
        /// selected cells, not to these fields.
        /// </summary>
        private Color cellbk = Color.Black;              // 背景色 
        private Color cellfk = Color.White;              // 前景

        /// <summary>
        /// Total table size in pixels plus one, set by tableRefresh. The extra pixel keeps the
        /// right and bottom border lines inside bitmaps of this size. It sizes the preview bitmap
        /// on each save and bounds drag selection.
        /// </summary>
        private int tableWidth;                   // 表格大小
        private int tableHeight;                  // 表格大小

        /// <summary>
        /// One width per column, indexed by column. A merged anchor's width is the sum of the
        /// entries it spans.
        /// </summary>
        private System.Collections.Generic.List<int>      widths    = new System.Collections.Generic.List<int>();        // 列宽度列表 
        /// <summary>
        /// One height per row, indexed by row. A merged anchor's height is the sum of the entries
        /// it spans.
        /// </summary>
        private System.Collections.Generic.List<int>      heights   = new System.Collections.Generic.List<int>();        // 行高度列表 

        /// <summary>
        /// Every grid position has an entry, in column-major order: in a 5 by 10 grid the cell at
        /// column 2, row 3 is at 2 * 10 + 3 = 23. A merged block keeps all its entries. The
        /// top-left one (mergeOther) holds the spans and the full size, and the others are flagged
        /// isMerged and point to it through mergeColumn and mergeRow.
        /// </summary>
        private System.Collections.Generic.List<cellInfo> cellTexts = new System.Collections.Generic.List<cellInfo>();        // 单元格对象列表 
        private System.Collections.Generic.List<Point>    selectedCell = new System.Collections.Generic.List<Point>();        // 表格单元坐标

        /// <summary>
        /// Cell whose text is open in textBox1. saveTextEdit writes the edited text back into this
        /// cell.
        /// </summary>
        private cellInfo clickCell;                      //  鼠标点击单元格  
        /// <summary>
        /// Cell where the last press in the grid landed, resolved to its anchor when merged. It is
        /// the fixed corner of drag selection and the top-left target of a paste.
        /// </summary>
        private cellInfo mousedownCell;                    //  鼠标点下的单元格 
        /// <summary>
        /// Last cell reached by a drag. It is kept so the selection is recomputed only when the
        /// pointer enters another cell.
        /// </summary>
        private cellInfo mousemoveCell;                //  鼠标移动的单元格
        private System.Collections.Generic.List<string>   mergeCell = new System.Collections.Generic.List<string>();

        /// <summary>
        /// Client position of the last left press, the origin from which a resize drag measures its
        /// offset.
        /// </summary>
        private Point mouseDownPos = new Point(0, 0);
        /// <summary>
        /// True from a press in the grid until MouseUp; it enables drag selection in MouseMove. A
        /// press that starts a resize never sets it.
        /// </summary>
        private bool mouseDown;
        /// <summary>
        /// Set when a press lands on a column border in the header; moves then resize column
        /// changeCellXNum until MouseUp. The next flag does the same for row borders.
        /// </summary>
        private bool mouseDownToChangeCellWidth;
        private bool mouseDownToChangeCellHeight;
        /// <summary>
        /// Column and row whose border is grabbed, set as a side effect of getMousePosInWhichArea.
        /// </summary>
        private int changeCellXNum;
        private int changeCellYNum;
        /// <summary>
        /// Width or height of the grabbed column or row at press time. The drag offset is added to
        /// this value, not to the changing entry in widths or heights.
        /// </summary>
        private int tempWidth;
        private int tempHeight;
        /// <summary>
        /// Selected columns and rows as consecutive indexes; the selection is their cross product.
        /// Header buttons for these indexes are drawn in the darker colour, and the cell dialog and
        /// the font button apply to the cell at each pair.
        /// </summary>
        private System.Collections.Generic.List<int> selectColumn = new System.Collections.Generic.List<int>();  //选中列
        private System.Collections.Generic.List<int> selectRow = new System.Collections.Generic.List<int>();     //选中行

        /// <summary>
        /// Number of leading columns repeated on the left of every page image. The table dialog
        /// returns it in its field named ixleng.
        /// </summary>
        public int lockColumn;//锁定列数
        /// <summary>
        /// Number of leading rows repeated at the top of every page image, returned by the table
        /// dialog as iyleng.
        /// </summary>
        public int lockRow;//锁定行数
        /// <summary>
        /// Title drawn above the table on every page image. When it is empty, no title is drawn and
        /// less height is kept free on each page.
        /// </summary>
        public string tableName = "";//表格名称
        /// <summary>
        /// Title font and colour for the page images. importFile replaces them from the file and
        /// falls back to Tahoma 20 in red when they cannot be read.
        /// </summary>
        public System.Drawing.Font TitleFont = null;//图片标题的字体
        public System.Drawing.Color TitleColor = Color.Red;//图片标题的颜色

        /// <summary>
        /// Generated for each editor instance as 32 hex digits. Page images are named run temp
        /// folder + this id + page number + ".bmp", so the pages of one table sit side by side and
        /// a later save of the same editor writes over them.
        /// </summary>
        public string guid = System.Guid.NewGuid().ToString("N");
        /// <summary>
        /// Column header strip, composed at client point (46, 46).
        /// </summary>
        Bitmap bitC = new System.Drawing.Bitmap(2000, 30);
        /// <summary>
        /// Row header strip, composed at client point (16, 76).
        /// </summary>
        Bitmap bitR = new System.Drawing.Bitmap(30, 2000);
        /// <summary>
        /// Holds the whole table drawn at table coordinates. tableRefresh enlarges it when the
        /// table outgrows it and copies the scrolled part to the screen.
        /// </summary>
        Bitmap bitView = new System.Drawing.Bitmap(3000, 3000);//表格view控件大小
        /// <summary>
        /// The form's background image. All drawing ends up here, and Invalidate makes it visible.
        /// </summary>
        Bitmap bgImage = new System.Drawing.Bitmap(1920, 1080);

        /// <summary>
        /// Number of page images written by the last save, the product of row groups and column
        /// groups.
        /// </summary>
        public int picCount=0;

        /// <summary>
        /// Set at the start of closing so that committing an open edit no longer redraws, since the
        /// drawing bitmaps are released during closing.
        /// </summary>
        private bool formClosing;
        /// <summary>
        /// First visible row and first visible column, which are also the scroll bar values.
        /// </summary>
        private int VScrollIndex;
        private int HScrollIndex;
        /// <summary>
        /// Pixel height of the rows above VScrollIndex and pixel width of the columns left of
        /// HScrollIndex. Mouse handlers add them to turn client positions into table positions.
        /// </summary>
        private int VScrollPixels;                //滚动行的像素高度
        private int HScrollPixels;                //滚动列的像素宽度

        /// <summary>
        /// Set when tableRefresh changes a scroll bar's Maximum or LargeChange; the next Scroll
        /// event of that bar then only clears the flag.
        /// </summary>
        private bool VScrollChange;
        private bool HScrollChange;
        /// <summary>
        /// Set by the open button so that importFile takes the title from the file even when the
        /// editor was given one.
        /// </summary>
        private bool m_bOpenFile;
        #endregion
        #region 主体函数
        /// <summary>
        /// 打开表格文件
        /// </summary>
        public TableEdit(string sfile, string simg, string tableName, string lockColumn, string lockRow)
        {
            // InitializeComponent has to run first because the lines after it set properties of
            // the controls it creates.
            InitializeComponent();
            LoadAllIcon();
            // Captions come from DataCenter by key, so the toolbar follows the configured
            // language.
            this.Text = DataCenter.GetValueByKey("tableedit", 3);
            fbtnProperty1.Text = DataCenter.GetValueByKey("tableset", 3);
            fbtnCellEdit.Text = DataCenter.GetValueByKey("tablecell", 3);
            fbtnSplit.Text = DataCenter.GetValueByKey("tablesplit", 3);
            fbtnMerger.Text = DataCenter.GetValueByKey("tablemerger", 3);
            fbtnFont.Text = DataCenter.GetValueByKey("font", 3);
            fbtnForeColor.Text = DataCenter.GetValueByKey("fontcolor", 3);
            fbtnBackColor.Text = DataCenter.GetValueByKey("backcolor", 3);
            fbtnLineColor.Text = DataCenter.GetValueByKey("linecolor", 3);
            fbtnSave.Text = DataCenter.GetValueByKey("save", 3);
            fbtnOpen.Text = DataCenter.GetValueByKey("open", 3);
            stabname = DataCenter.GetValueByKey("table", 3);

            // Drawing into bgImage becomes visible because it is the form's background image.
            BackgroundImage = bgImage;
            // Nothing is read yet; Load chooses between a new grid and importFile based on whether
            // this path is empty.
            sTableFile = sfile;
            _sImgFile = simg;
            // A missing name, or the placeholder name compared here, leaves tableName empty. Load
            // then sets the default title, and importFile takes the file's title.
            if (!string.IsNullOrEmpty(tableName) && tableName != "无标题")
            {
                this.tableName = tableName;
            }
            else
            {
                this.tableName = "";
            }
            // Non-numeric lock counts are ignored. Because both parses share one try, a bad column
            // value also skips the row value, which then stays 0.
            try
            {
                if (!string.IsNullOrEmpty(lockColumn))
                {
                    this.lockColumn = int.Parse(lockColumn);
                }
                if (!string.IsNullOrEmpty(lockRow))
                {
                    this.lockRow = int.Parse(lockRow);
                }
            }
            catch
            { }
          
        }
        /// <summary>
        /// Hotkeys registered in TableEdit_Activated arrive here as WM_HOTKEY messages; every other
        /// message goes straight to the default handling at the end.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            const int WM_HOTKEY = 0x0312;                                                                                   //窗体消息定义的的热键消息
            if (m.Msg == WM_HOTKEY)
            {
                // For WM_HOTKEY, lParam carries the modifier flags in its low word and the virtual
                // key in its high word, so each case matches one registered combination.
                switch ((int)m.LParam)                                                                                       //switch(int) 语句括号里面的为表达式
                {
                    case 5636098:                                                                                                   //ctrl+v  
                        {
                            // Paste needs a target, so nothing happens until a cell has been
                            // pressed in the grid.
                            if (mousedownCell == null)
                            {
                               return;
                            }
                            //粘贴
                            IDataObject iData = Clipboard.GetDataObject();
                            // Clipboard data that cannot be read as text is refused with a
                            // message.
                            if (iData.GetDataPresent(DataFormats.Text))
                            {
                                string str = (string)iData.GetData(DataFormats.Text);
                                // While a cell is being edited, the text goes into its editor.
                                if (textBox1.Visible)
                                {
                                    // Inserted at the caret, replacing any text selected in the
                                    // editor.
                                    textBox1.SelectedText = str;
                                    break;
                                }
                                // Text is treated as tab-separated columns on newline-separated
                                // rows, which is the layout produced by the Ctrl+C branch below.
                                // Rows may also end with a carriage return and newline, as a
                                // spreadsheet copies them, and a line end after the last row ends
                                // that row rather than starting an empty one.
                                str = str.Replace("\r\n", "\n");
                                if (str.EndsWith("\n"))
                                {
                                    str = str.Substring(0, str.Length - 1);
                                }
                                string[] rowStr = str.Split(new char[1] { '\n' });
                                System.Collections.Generic.List<string[]> sameRowStr = new System.Collections.Generic.List<string[]>();
                                foreach (string s in rowStr)
                                {
                                    sameRowStr.Add(s.Split(new char[1] { '\t' }));
                                }
                                // Pasting starts at the pressed cell and is cut at the grid's
                                // right and bottom edges. With the anchor at column 3, row 8 of a
                                // 5 by 10 grid, a 4 by 4 block writes only columns 3 and 4 of rows
                                // 8 and 9. Shorter clipboard rows or fewer lines leave the
                                // remaining cells unchanged.
                                for (int i = 0; i < (iynum - mousedownCell.row); i++)
                                {
                                    if(i>=sameRowStr.Count)
                                    {
                                        break;
                                    }
                                    for (int j = 0; j < (ixnum - mousedownCell.column); j++)
                                    {
                                        if(j>=sameRowStr[i].Length)
                                        {
                                            break;
                                        }
                                       // Clipboard row i lands in grid row anchor.row + i and
                                       // column j in anchor.column + j, addressed column-major.
                                       // Covered cells of a merged block also receive text, though
                                       // only the anchor's text is drawn.
                                       cellTexts[mousedownCell.row + i + (mousedownCell.column + j) * iynum].text = sameRowStr[i][j];
                                    }
                                }
                                tableRefresh();
                            }
                            else
                            {
                                MessageBox.Show("剪贴板中数据不可转换为文本", "错误");
                            }
                        }
                        break;
                    case 4390914:                                                                                                   //ctrl+c
                        {
                            // The mousemove flag is set while a drag is still in progress; a
                            // keypress in that state is spent clearing the flag.
                            if (!mousemove)
                            {
                                //复制
                                if (textBox1.Visible)
                                {
                                    // While a cell is being edited, only the text selected in the
                                    // editor is copied.
                                    Clipboard.SetData(DataFormats.Text, textBox1.SelectedText);
                                }
                                else
                                {
                                    string tempCopy = "";
                                    bool haveValue = false;
                                    // Rows are outer and columns inner, so the checked cells come
                                    // out in reading order, each row as tab-separated texts
                                    // followed by a newline, and rows without checked cells add
                                    // nothing. For checked cells a, b in row 0 and c, d in row 1
                                    // the result is "a\tb\nc\td".
                                    for(int i=0; i<iynum;i++)
                                    {
                                        for(int j=0;j<ixnum;j++)
                                        {
                                            if(cellTexts[i+j*iynum].isChecked)
                                            {
                                                tempCopy+=cellTexts[i+j*iynum].text;
                                                tempCopy+="\t";
                                                haveValue=true;
                                            }
                                        }
                                        if(haveValue)
                                        {
                                            // Replaces the tab after the last cell of this row
                                            // with a newline.
                                            tempCopy=tempCopy.Substring(0,tempCopy.Length-1);
                                            tempCopy+="\n";
                                            haveValue=false;
                                        }      
                                    }
                                    if (tempCopy != "")
                                    {
                                        // Drops the final newline so the text has the layout that
                                        // paste expects. Nothing is copied when no cell is
                                        // checked.
                                        tempCopy=tempCopy.Substring(0,tempCopy.Length-1);
                                        Clipboard.SetData(DataFormats.Text, tempCopy);
                                    }
                                }
                            }
                            else
                            {
                                mousemove = false;
                            }
                        }
                        break;
                    // Delete: key Delete with no modifier, matching id 50128. While a cell is
                    // being edited, it deletes the selection or the character after the caret in
                    // the editor. Otherwise it clears the text of every checked cell and leaves
                    // their style unchanged.
                    case 3014656:                                                                                                   //delete
                        {
                            if (textBox1.Visible)
                            {
                                if (textBox1.SelectionLength == 0)
                                {
                                    // With no selection, one character after the caret is
                                    // selected, or two when a carriage return and line feed
                                    // follow, so a line break goes away in one press.
                                    textBox1.SelectionLength = textBox1.Text.Substring(textBox1.SelectionStart).StartsWith("\r\n") ? 2 : 1;
                                }
                                textBox1.SelectedText = "";
                                break;
                            }
                            // Cleared cells keep their colours, fonts and merge state.
                            for(int i=0; i<iynum; i++)
                            {
                                for(int j=0;j<ixnum;j++)
                                {
                                    if(cellTexts[i+j*iynum].isChecked)
                                    {
                                        cellTexts[i+j*iynum].text="";
                                    }
                                }
                            }
                            tableRefresh();
                        }
                        break;
                }
            }
            // Every message, hotkeys included, is passed on to the default window procedure.
            base.WndProc(ref m);
        }
        private void winTableEdit_Load(object sender, EventArgs e)
        {
            // With no file, a default grid of ixnum columns and iynum rows is built with one entry
            // per position.
            if (string.IsNullOrEmpty(sTableFile))
            {
                cellInfo aCellInfo=null;
                // Columns are outer and rows inner, so entries are added in the column-major order
                // that cellTexts requires.
                for (int i = 0; i < ixnum; i++)
                {
                    for (int j = 0; j < iynum; j++)
                    {
                        aCellInfo = new cellInfo();
                        aCellInfo.column = i;
                        aCellInfo.row = j;
                        aCellInfo.left = ixleng * i;
                        aCellInfo.top = iyleng * j;
                        aCellInfo.width = ixleng;
                        aCellInfo.height = iyleng;
                        // Each cell gets a font object of its own.
                        aCellInfo.font = new System.Drawing.Font("Tahoma", 10, GraphicsUnit.Point);
                        cellTexts.Add(aCellInfo);
                    }
                }
                // widths and heights must have ixnum and iynum entries before tableRefresh runs,
                // because it sums them.
                for (int q = 0; q < ixnum; q++)
                {
                    widths.Add(ixleng);
                }
                for (int m = 0; m < iynum; m++)
                {
                    heights.Add(iyleng);
                }
                // A new table without a name gets the default title.
                if (string.IsNullOrEmpty(tableName))
                {
                    tableName = "表格";
                }
                // New tables start with the same title style that importFile uses as its fallback.
                TitleFont = new System.Drawing.Font("Tahoma", 20);
                TitleColor = Color.FromArgb(255, 255, 0, 0);
                tableRefresh();
            }
            else
            {
                // A missing or unreadable file shows a message and closes the editor from inside
                // importFile.
                importFile(sTableFile);
            }
        }
        /// <summary>
        /// Closing saves, unless a table file failed to load. A table that was never saved gets a
        /// new file in the run temp folder with a unique name, so sTableFile points at an existing
        /// file afterwards.
        /// </summary>
        private void TableEdit_FormClosing(object sender, FormClosingEventArgs e)
        {
            formClosing=true;
            // A table file that failed to load leaves no cells. Nothing is saved then, and the
            // dialog does not report OK.
            if (cellTexts.Count <= 0)
            {
                return;
            }
            if (!System.IO.File.Exists(sTableFile))
            {
                Guid guid = Guid.NewGuid();
                sTableFile = DataCenter.GetRunTemp() + (stabname + guid.ToString("N") + ".dtbl");
            }
            SaveTableFile(sTableFile);

            // The drawing bitmaps are released only after the save. The formClosing flag keeps a
            // late commit of the text box from drawing into them.
            if (bitC != null)
            {
                bitC.Dispose();
                bitC = null;
            }
            if (bitR != null)
            {
                bitR.Dispose();
                bitR = null;
            }   
            if (bitView != null)
            {
                bitView.Dispose();
                bitView = null;
            }
            if (bgImage != null)
            {
                bgImage.Dispose();
                bgImage = null;
            }
            // After the save, the dialog reports OK, even when the user closes it with the
            // window's close button.
            DialogResult = DialogResult.OK;
        }
        #endregion
        #region 数据存盘函数 和 转化
        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Only a table without a path asks for one; an opened or previously saved table is
            // written back to the same file.
            if (string.IsNullOrEmpty(sTableFile))
            {
                SaveFileDialog sf = new SaveFileDialog();
                // The folder is shared with the open button through DataCenter.m_matterDir, so
                // both dialogs start where the last file was chosen.
                sf.InitialDirectory = DataCenter.m_matterDir;
                sf.Filter = "*.dtbl|*.dtbl";
                // Cancelling leaves nothing written and shows no message.
                if (sf.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                sTableFile = sf.FileName;
                DataCenter.m_matterDir = System.IO.Path.GetDirectoryName(sf.FileName);
            }
            SaveTableFile(sTableFile);
            DataCenter.ShowDig(null, DataCenter.GetValueByKey("complated", 3), 3, 1, this);
        }
        /// <summary>
        /// 表格保存 
        /// </summary>
        /// <returns></returns>
        private void SaveTableFile(string sfile)
        {
            try
            {
                // An empty grid, as left by a failed load, is not written, so the file on disk is
                // not replaced with an empty table.
                if (cellTexts.Count <= 0)
                {
                    return;
                }
                // Moving focus off textBox1 raises its LostFocus, whose handler stores an open
                // edit in clickCell, so that text is part of what gets written.
                ccToolStrip1.Focus();
                // File.Create replaces any existing file at the path.
                using (FileStream fs = System.IO.File.Create(sfile))
                {
                    // getByte encodes the text as UTF-8 without a byte order mark, so the file
                    // starts directly with the XML declaration.
                    byte[] data = getByte("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\n");
                    fs.Write(data, 0, data.Length);
                    data = getByte("<xmml>\n");
                    fs.Write(data, 0, data.Length);

                    string backColor = this.getRGB(bkColor);
                    string forename = this.getRGB(foreColor);
                    string gridColor = this.getRGB(lineColor);

                    // importFile finds these attributes by fixed offsets between neighbours. Their
                    // order must stay tableName, TitleFontName, TitleFontSize, TitleColor,
                    // lockColumn, lockRow, text, with each value directly in quotes and single
                    // spaces between attributes. colsize and rowsize are not read back, and the
                    // title colour is written as a signed ARGB integer.
                    data = getByte("<dtable options=\"0x00000001\" colcount=\"" + ixnum + "\" rowcount=\"" + iynum + "\" colsize=\"96\" rowsize=\"24\" backcolor=\"" + backColor + "\" forecolor=\"" + forename + "\" gridcolor=\"" + gridColor + "\" selectcolor=\"0x00000000\" font=\"0x00000000,0x00000000,0x00000000,16,16,0,0\" fontname=\"\" fontfile=\"" + sFontName + "\" tableName=\"" + tableName + "\" TitleFontName=\"" + TitleFont.FontFamily.Name + "\" TitleFontSize=\"" + TitleFont.Size + "\" TitleColor=\"" + TitleColor.ToArgb() + "\" lockColumn=\"" + lockColumn + "\" lockRow=\"" + lockRow + "\" text=\"0x00000001,0x00000000,0x00000004,1,0,0.000000\">\n");
                    fs.Write(data, 0, data.Length);
                    // 将所有单元格生成
                    for (int itr = 0; itr < iynum; itr++)
                    {
                        // Each row element carries that row's height; each col element repeats its
                        // column's width.
                        data = getByte("<row height=\"" + heights[itr] + "\">\n");
                        fs.Write(data, 0, data.Length);
                        for (int itc = 0; itc < ixnum; itc++)
                        {
                            string backcolor = this.getRGB(cellTexts[itc * iynum + itr].bgColor);
                            string forcolor = this.getRGB(cellTexts[itc * iynum + itr].foreColor);

                            // An anchor writes its size in cells: spans of 2 extra columns and 1
                            // extra row give cols="3" rows="2".
                            if (cellTexts[itc * iynum + itr].mergeOther)
                            {
                                data = getByte("<col width=\"" + widths[itc] + "\" options=\"0x00000001\" cols=\"" + (cellTexts[itc * iynum + itr].mergeColumnNum + 1) + "\" rows=\"" + (cellTexts[itc * iynum + itr].mergeRowNum + 1) + "\" bordersize=\"0,0,0,0\" bordercolor=\"0x00FF0000,0x00000000,0x00000000,0x00000000\" font=\"0x00000000,0x00000000,0x00000000," +cellTexts[itc*iynum+itr].font.Size+","+cellTexts[itc*iynum+itr].font.Size+",0,0\" fontname=\"" + cellTexts[itc * iynum + itr].font.Name + "\" backcolor=\"" + backcolor + "\" forecolor=\"" + forcolor + "\" image=\"\">" + cellTexts[itc * iynum + itr].text+"</col>\n");
                                fs.Write(data, 0, data.Length);
                            }
                            else if (cellTexts[itc * iynum + itr].isMerged)
                            {
                                // A covered cell writes its anchor's column and row with a leading
                                // minus sign. importFile treats values below 1 as non-anchors and
                                // rebuilds the covered flags from the anchors.
                                data = getByte("<col width=\"" + widths[itc] + "\" options=\"0x00000001\" cols=\"-" + (cellTexts[itc * iynum + itr].mergeColumn) + "\" rows=\"-" + (cellTexts[itc * iynum + itr].mergeRow) + "\" bordersize=\"0,0,0,0\" bordercolor=\"0x00FF0000,0x00000000,0x00000000,0x00000000\" font=\"0x00000000,0x00000000,0x00000000," + cellTexts[itc * iynum + itr].font.Size + "," + cellTexts[itc * iynum + itr].font.Size + ",0,0\" fontname=\"" + cellTexts[itc * iynum + itr].font.Name + "\" backcolor=\"" + backcolor + "\" forecolor=\"" + forcolor + "\" image=\"\">" + cellTexts[itc * iynum + itr].text+"</col>\n");
                                fs.Write(data, 0, data.Length);
                            }
                            else
                            {
                                // Unmerged cells carry no cols or rows attributes. In every
                                // variant the font size is written twice, and only the first copy
                                // is read back.
                                data = getByte("<col width=\"" + widths[itc] + "\" options=\"0x00000001\" bordersize=\"0,0,0,0\" bordercolor=\"0x00FF0000,0x00000000,0x00000000,0x00000000\" font=\"0x00000000,0x00000000,0x00000000," + cellTexts[itc * iynum + itr].font.Size + "," + cellTexts[itc * iynum + itr].font.Size + ",0,0\" fontname=\"" + cellTexts[itc * iynum + itr].font.Name + "\" backcolor=\"" + backcolor + "\" forecolor=\"" + forcolor + "\" image=\"\">" + cellTexts[itc * iynum + itr].text+"</col>\n");
                                fs.Write(data, 0, data.Length);
                            }
                        }
                        data = getByte("</row>\n");
                        fs.Write(data, 0, data.Length);
                    }
                    data = getByte("</dtable>\n");
                    fs.Write(data, 0, data.Length);
                    data = getByte("</xmml>\n");
                    fs.Write(data, 0, data.Length);
                    fs.Flush();
                    fs.Close();

                    // Page images are rendered only after the file is complete and closed.
                    saveBitToPlay();
                }
            }
            catch
            {
                // Any failure in writing the file or rendering the pages ends in this message.
                MessageBox.Show("表格保存过程中存在错误");
            }
        }

        #endregion
        #region 数据转换函数
        /// <summary>
        /// 颜色转换函数
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        private string getRGB(Color c)
        {
            // Builds "0x00" followed by two upper-case hex digits each for red, green and blue;
            // alpha is dropped. Each byte is split into byte / 16 and byte % 16, with 10 to 15
            // written as A to F: Color.Red gives "0x00FF0000", and (18, 171, 0) gives
            // "0x0012AB00". GetColor reads the six digits back.
            string result = "0x00";
            byte color = c.R;
            switch (color / 16)
            {
                case 10: result += "A"; break;
                case 11: result += "B"; break;
                case 12: result += "C"; break;
                case 13: result += "D"; break;
                case 14: result += "E"; break;
                case 15: result += "F"; break;
                default: result += (color / 16).ToString() ; break;

            }
            switch ((color)% 16)
            {
                case 10: result += "A"; break;
                case 11: result += "B"; break;
                case 12: result += "C"; break;
                case 13: result += "D"; break;
                case 14: result += "E"; break;
                case 15: result += "F";break;
                default: result += (color % 16).ToString();  break;
            }
            color = c.G;
            switch (color / 16)
            {
                case 10: result += "A"; break;
                case 11: result += "B"; break;
                case 12: result += "C"; break;
                case 13: result += "D"; break;
                case 14: result += "E"; break;
                case 15: result += "F"; break;
                default: result += (color / 16).ToString(); break;
            }
            switch ((color)% 16)
            {
                case 10: result += "A"; break;
                case 11: result += "B"; break;
                case 12: result += "C"; break;
                case 13: result += "D"; break;
                case 14: result += "E"; break;
                case 15: result += "F"; break;
                default: result += (color % 16).ToString(); break;
            }
            color = c.B;
            switch (color / 16)
            {
                case 10: result += "A"; break;
                case 11: result += "B"; break;
                case 12: result += "C"; break;
                case 13: result += "D"; break;
                case 14: result += "E"; break;
                case 15: result += "F"; break;
                default: result += (color / 16).ToString(); break;
            }
            switch ((color) % 16)
            {
                case 10: result += "A"; break;
                case 11: result += "B"; break;
                case 12: result += "C"; break;
                case 13: result += "D"; break;
                case 14: result += "E"; break;
                case 15: result += "F"; break;
                default:result += (color % 16).ToString(); break;
            }
            return result;
        }
        /// <summary>
        /// 字符串转换字节
        /// </summary>
        /// <param name="ss"></param>
        /// <returns></returns>
        private byte[] getByte(string ss)
        {
            // Encoding.UTF8.GetBytes adds no byte order mark, so each piece written to the file is
            // plain UTF-8.
            byte[] data = System.Text.Encoding.UTF8.GetBytes(ss);
            return data;
        }
        #endregion

        #region 导入确定函数 和 bitmap生成函数
        private void btnImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog of = new OpenFileDialog();
            of.InitialDirectory = DataCenter.m_matterDir;
            of.Filter = "*.dtbl|*.dtbl";
            if (of.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            // The chosen folder is remembered for both file dialogs.
            DataCenter.m_matterDir = System.IO.Path.GetDirectoryName(of.FileName);
            // Later saves, including the one on closing, go to the opened file.
            this.sTableFile = of.FileName;
            // Makes importFile replace the current title with the file's.
            m_bOpenFile = true;
            // The current grid is cleared and replaced; unsaved changes to it are not written
            // first.
            importFile(of.FileName);
   
        }
        #region guid改成picturedock创建时保存的guid
        /// <summary>
        /// 保存bit到播放区
        /// </summary>
        private void saveBitToPlay()
        {
            bool withLock = true;
            if (withLock)
            {
                saveWithLock();
            }
            else
            {
                saveWithoutLock();
            }
        }

        private void saveWithoutLock()
        {
            // The whole table is drawn once at its own size, and the pages are then cut from this
            // preview.
            Bitmap preBit = new System.Drawing.Bitmap(tableWidth, tableHeight);
            int width = 0;
            // The page size comes from the play window's width and height attributes. A missing or
            // non-numeric value leaves 0 and falls back to the control's own size.
            int.TryParse(DataCenter.uiEditPlay.xewindow.GetAttribute("width"), out width);
            int height = 0;
            int.TryParse(DataCenter.uiEditPlay.xewindow.GetAttribute("height"), out height);
            if (width == 0)
            {
                width = DataCenter.uiEditPlay.Width;
            }
            if (height == 0)
            {
                height = DataCenter.uiEditPlay.Height;
            }

            Bitmap bit = new System.Drawing.Bitmap(width, height);
            System.Drawing.Graphics preG = System.Drawing.Graphics.FromImage(preBit);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bit);


            //单元格画出  
            foreach (cellInfo ci in cellTexts)
            {
                // Covered cells are skipped; the anchor is drawn at the full size of its block and
                // covers them.
                if (!ci.isMerged)
                {
                    preG.FillRectangle(new System.Drawing.Pen(ci.bgColor).Brush, new System.Drawing.Rectangle(ci.left, ci.top, ci.width, ci.height));
                    preG.DrawString(ci.text, ci.font, new System.Drawing.Pen(ci.foreColor).Brush, new System.Drawing.Rectangle(ci.left, ci.top + 2, ci.width, ci.height - 2));
                    preG.DrawRectangle(new Pen((ci.borderColor)), new System.Drawing.Rectangle(ci.left, ci.top, ci.width, ci.height));
                }
            }
            //宽度切分： 
            System.Collections.Generic.List<int> perWidths = new System.Collections.Generic.List<int>();//表格每行宽度
            System.Collections.Generic.List<int> perHeights = new System.Collections.Generic.List<int>();//每行中的每一列
            //记录宽度变化量
            int tempWidth = 0;
            //循环表格列集合的大小
            for (int i = 0; i < widths.Count; i++)
            {
                if (tempWidth + widths[i] > width)
                {
                    // This check keeps an empty group from being recorded when the very first
                    // column already exceeds the page.
                    if (tempWidth != 0)
                    {
                        perWidths.Add(tempWidth);
                    }
                    tempWidth = widths[i];
                }
                else
                {
                    tempWidth += widths[i];
                }
            }
            // The group still open at the end is always added, so there is at least one group.
            perWidths.Add(tempWidth);
            //高度切分：
            //记录高度变化量
            int tempHeight = 0;
            //循环表格行集合的大小
            for (int i = 0; i < heights.Count; i++)
            {
                // Rows are split the same way, keeping 40 pixels free at the top for the title.
                if (tempHeight + heights[i] > height - 40)
                {
                    if (tempHeight != 0)
                    {
                        perHeights.Add(tempHeight);
                    }
                    tempHeight = heights[i];
                }
                else
                {
                    tempHeight += heights[i];
                }
            }
            perHeights.Add(tempHeight);
            int picnum = 0;
            int tempWidth1 = 0;
            int tempHeight1 = 0;

            Font f = new Font("Tahoma", 20);//设置字体
            Color c = Color.FromArgb(255, 255, 0, 0);//字体颜色

            // Pages go row group by row group, so page number = row group * number of column
            // groups + column group.
            for (int i = 0; i < perHeights.Count; i++)//循环表格行的数量
            {
                for (int j = 0; j < perWidths.Count; j++)//循环表格列的数量
                {
                    //底图变黑（默认)
                    g.Clear(System.Drawing.Color.Black);
                    //设置文本标题
                    g.DrawString("表格", f, new Pen(c).Brush, new PointF((float)(width / 2 -f.Height), 0));
                    //图片合并
                    g.DrawImage(preBit, new RectangleF((width - (perWidths[j] + 1)) / 2, f.Size*2, perWidths[j] + 1, perHeights[i] + 1), new RectangleF(tempWidth1, tempHeight1, perWidths[j] + 1, perHeights[i] + 1), GraphicsUnit.Pixel);
                    //记录宽度偏移量
                    tempWidth1 += perWidths[j];
                    //保存图片
                    _sImgFile = DataCenter.GetRunTemp() + guid + picnum + ".bmp";
                    using (FileStream fsImg = File.Create(_sImgFile)) bit.Save(fsImg, System.Drawing.Imaging.ImageFormat.Bmp);
                    picnum++;
                }
                //记录高度偏移量
                tempHeight1 += perHeights[i];
                //将宽度变量归0
                tempWidth1 = 0;
            }
            preBit.Dispose();
            bit.Dispose();
            preG.Dispose();
            g.Dispose();
        }

        private void saveWithLock()
        {
            // Uses the same preview and page size rules as saveWithoutLock. Here the first
            // lockColumn columns and lockRow rows are repeated on every page next to each slice of
            // the rest.
            Bitmap preBit = new System.Drawing.Bitmap(tableWidth, tableHeight);//预览图
            int width = 0;//预览图所占区域的宽度
            int.TryParse(DataCenter.uiEditPlay.xewindow.GetAttribute("width"), out width);
            int height = 0;//预览图所占区域的高度
            int.TryParse(DataCenter.uiEditPlay.xewindow.GetAttribute("height"), out height);
            if (width == 0)
            {
                width = DataCenter.uiEditPlay.Width;
            }
            if (height == 0)
            {
                height = DataCenter.uiEditPlay.Height;
            }
            Bitmap bit = new System.Drawing.Bitmap(width, height);//播放区图片
            System.Drawing.Graphics preG = System.Drawing.Graphics.FromImage(preBit);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bit);


            //单元格画出  
            foreach (cellInfo ci in cellTexts)
            {
                if (!ci.isMerged)
                {
                    preG.FillRectangle(new System.Drawing.Pen(ci.bgColor).Brush, new System.Drawing.Rectangle(ci.left, ci.top, ci.width, ci.height));
                    preG.DrawString(ci.text, ci.font, new System.Drawing.Pen(ci.foreColor).Brush, new System.Drawing.Rectangle(ci.left, ci.top + 2, ci.width, ci.height - 2));
                    preG.DrawRectangle(new Pen((ci.borderColor)), new System.Drawing.Rectangle(ci.left, ci.top, ci.width, ci.height));
                }
            }
            // A table whose title font was never set gets the default one.
            if (TitleFont == null)
            {
                TitleFont = new Font("Tahoma", 20);
            }
            //锁定两列或者两行或者两列两行或者没锁定
            int lockWidth = 0;
            int lockHeight = 0;
            for (int k = 0; k < lockColumn; k++)
            {
                lockWidth += widths[k];
            }
            for (int k = 0; k < lockRow; k++)
            {
                lockHeight += heights[k];
            }


            System.Collections.Generic.List<int> perWidths = new System.Collections.Generic.List<int>();//表格每行宽度
            System.Collections.Generic.List<int> perHeights = new System.Collections.Generic.List<int>();//每行中的每一列
            //记录宽度变化量
            int tempWidth = 0;
            //循环表格列集合的大小
            for (int i = lockColumn; i < widths.Count; i++)
            {
                if (tempWidth + widths[i] > width - lockWidth)
                {
                    if (tempWidth != 0)
                    {
                        perWidths.Add(tempWidth);
                    }
                    tempWidth = widths[i];
                }
                else
                {
                    tempWidth += widths[i];
                }
            }
            perWidths.Add(tempWidth);
            //高度切分：
            //记录高度变化量
            int tempHeight = 0;
            //循环表格行集合的大小
            //切分点预留出两行文字的大小
            if (string.IsNullOrEmpty(tableName))
            {
                for (int i = lockRow; i < heights.Count; i++)
                {
                    if (tempHeight + heights[i] > height - 2 - lockHeight)
                    {
                        if (tempHeight != 0)
                        {
                            perHeights.Add(tempHeight);
                        }
                        tempHeight = heights[i];
                    }
                    else
                    {
                        tempHeight += heights[i];
                    }
                }
            }
            else
            {
                for (int i = lockRow; i < heights.Count; i++)
                {
                    if (tempHeight + heights[i] > height - TitleFont.Size*2 - lockHeight)
                    {
                        if (tempHeight != 0)
                        {
                            perHeights.Add(tempHeight);
                        }
                        tempHeight = heights[i];
                    }
                    else
                    {
                        tempHeight += heights[i];
                    }
                }
            }
            perHeights.Add(tempHeight);
            // Each pair of a row group and a column group becomes one page.
            picCount = perHeights.Count * perWidths.Count;

            int tempWidth1 = 0;
            int tempHeight1 = 0;

            int picnum = 0;
            // Source offsets start past the locked part, which is copied separately on every page.
            tempWidth1 = lockWidth;
            tempHeight1 = lockHeight;
            for (int i = 0; i < perHeights.Count; i++)//循环表格行的数量
            {
                for (int j = 0; j < perWidths.Count; j++)//循环表格列的数量
                {
                    //底图变黑（默认)
                    g.Clear(System.Drawing.Color.Black);
                    //设置文本标题
                    if (!string.IsNullOrEmpty(tableName))
                    {
                        // The title is centred by an estimate of its width: half the font height
                        // for each byte of the title in the system default encoding.
                        g.DrawString(tableName, TitleFont, new Pen(TitleColor).Brush, new PointF((width - TitleFont.Height * System.Text.Encoding.Default.GetBytes(tableName).Length / 2) / 2, 0));
                        #region 判断是否存在图片
                        // Up to four pieces per page, all from the preview: the corner shared by
                        // locked rows and columns, the locked rows above the current slice, the
                        // locked columns beside it, and the slice. All share the left origin
                        // (width - (perWidths[0] + lockWidth + 1)) / 2, based on the first column
                        // group, so the locked columns stay in the same place on every page.
                        if (lockHeight != 0 && lockWidth != 0)
                        {
                            g.DrawImage(preBit, new RectangleF((width - (perWidths[0] + lockWidth + 1)) / 2, TitleFont.Size *2, lockWidth + 1, lockHeight + 1), new RectangleF(0, 0, lockWidth + 1, lockHeight + 1), GraphicsUnit.Pixel);
                        }
                        if (lockHeight != 0)
                        {
                            g.DrawImage(preBit, new RectangleF((width - (perWidths[0] + lockWidth + 1)) / 2 + lockWidth, TitleFont.Size * 2, perWidths[0] + 1, lockHeight + 1), new RectangleF(tempWidth1, 0, perWidths[0] + 1, lockHeight + 1), GraphicsUnit.Pixel);
                        }
                        if (lockWidth != 0)
                        {
                            g.DrawImage(preBit, new RectangleF((width - (perWidths[0] + lockWidth + 1)) / 2, TitleFont.Size * 2 + lockHeight, lockWidth + 1, perHeights[i] + 1), new RectangleF(0, tempHeight1, lockWidth + 1, perHeights[i] + 1), GraphicsUnit.Pixel);
                        }
                        g.DrawImage(preBit, new RectangleF((width - (perWidths[0] + lockWidth + 1)) / 2 + lockWidth, TitleFont.Size * 2 + lockHeight, perWidths[j] + 1, perHeights[i] + 1), new RectangleF(tempWidth1, tempHeight1, perWidths[j] + 1, perHeights[i] + 1), GraphicsUnit.Pixel);
                        #endregion
                    }
                    else
                    {
                        #region 判断是否存在图片
                        // The same four pieces without a title, starting 2 pixels from the top.
                        if (lockHeight != 0 && lockWidth != 0)
                        {
                            g.DrawImage(preBit, new RectangleF((width - (perWidths[0] + lockWidth + 1)) / 2, 2, lockWidth + 1, lockHeight + 1), new RectangleF(0, 0, lockWidth + 1, lockHeight + 1), GraphicsUnit.Pixel);
                        }
                        if (lockHeight != 0)
                        {
                            g.DrawImage(preBit, new RectangleF((width - (perWidths[0] + lockWidth + 1)) / 2 + lockWidth, 2, perWidths[0] + 1, lockHeight + 1), new RectangleF(tempWidth1, 0, perWidths[0] + 1, lockHeight + 1), GraphicsUnit.Pixel);
                        }
                        if (lockWidth != 0)
                        {
                            g.DrawImage(preBit, new RectangleF((width - (perWidths[0] + lockWidth + 1)) / 2, 2 + lockHeight, lockWidth + 1, perHeights[i] + 1), new RectangleF(0, tempHeight1, lockWidth + 1, perHeights[i] + 1), GraphicsUnit.Pixel);
                        }
                        g.DrawImage(preBit, new RectangleF((width - (perWidths[0] + lockWidth + 1)) / 2 + lockWidth, 2 + lockHeight, perWidths[j] + 1, perHeights[i] + 1), new RectangleF(tempWidth1, tempHeight1, perWidths[j] + 1, perHeights[i] + 1), GraphicsUnit.Pixel);
                        #endregion
                    }
                    //记录宽度偏移量
                    tempWidth1 += perWidths[j];
                    // Page numbers count up from 0 within one save and appear in the file name.
                    _sImgFile = DataCenter.GetRunTemp() + guid + picnum + ".bmp";
                    picnum++;
                    using (FileStream fsImg = File.Create(_sImgFile)) bit.Save(fsImg, System.Drawing.Imaging.ImageFormat.Bmp);
                }
                //记录高度偏移量
                tempHeight1 += perHeights[i];
                //将宽度变量归位
                tempWidth1 = lockWidth;
            }
            preBit.Dispose();
            bit.Dispose();
            preG.Dispose();
            g.Dispose();
        }
        #endregion

        /// <summary>
        /// 打开表格
        /// </summary>
        /// <param name="fileName"></param>
        public void importFile(string fileName)
        {
            byte[] data = new byte[2048];
            cellInfo aCellInfo = null;
            if (System.IO.File.Exists(fileName))
            {
                System.IO.FileStream fs = System.IO.File.Open(fileName, FileMode.Open, FileAccess.Read);
                try
                {
                    string str = "", str1 = "", str2 = "";
                    // The file is read in 2048-byte blocks, and only the bytes read are decoded.
                    // One decoder runs over all blocks, so a character cut across two blocks is
                    // joined again.
                    System.Text.Decoder decoder = System.Text.Encoding.UTF8.GetDecoder();
                    int count;
                    // Reads to the end of the file, with a fresh buffer for each block.
                    for    ( ; ((count = fs.Read(data, 0, 2048)) > 0) ;data=new byte[2048])
                       
                    {
                        char[] chars = new char[decoder.GetCharCount(data, 0, count)];
                        decoder.GetChars(data, 0, count, chars, 0);
                        str += new string(chars);
                    }
                    str1 = str;
                    // Lists are cleared before parsing. If parsing fails later, the catch empties
                    // cellTexts as well.
                    widths.Clear();
                    heights.Clear();
                    cellTexts.Clear();

                    // The first backcolor found is the dtable attribute, since the table element
                    // precedes all rows. The offset 15 skips backcolor=" and "0x00" to reach the
                    // six hex digits, which GetColor turns into a colour, or white when they are
                    // not valid.
                    str1 = str.Substring(str.IndexOf("backcolor") + 15, 6);             // backcolor="0
                    bkColor = GetColor(str1);
                    str1 = str.Substring(str.IndexOf("forecolor") + 15, 6);             // forecolor="0
                    foreColor = GetColor(str1);
                    str1 = str.Substring(str.IndexOf("gridcolor") + 15, 6);             // gridcolor="0
                    lineColor = GetColor(str1);
                    // The colour buttons show the table colours read from the file.
                    fbtnBackColor.BackColor = bkColor;
                    fbtnForeColor.BackColor = foreColor;
                    fbtnLineColor.BackColor = lineColor;
                    // The file's title is taken only when the editor has none or the file was
                    // opened with the open button.
                    if (string.IsNullOrEmpty(tableName) || m_bOpenFile)
                    {
                        // The value starts 11 characters after tableName (the name, equals sign
                        // and quote) and ends 2 before TitleFontName (closing quote and space):
                        // for tableName="Sales" TitleFontName the result is Sales.
                        tableName = str.Substring(str.IndexOf("tableName") + 11, str.IndexOf("TitleFontName") - str.IndexOf("tableName") - 13);//表格名称
                        m_bOpenFile = false;
                    }
                    // Files without the title attributes fail here and get the default title style
                    // instead of being refused.
                    try
                    {
                        string strTitleFontName = str.Substring(str.IndexOf("TitleFontName") + 15, str.IndexOf("TitleFontSize") - str.IndexOf("TitleFontName") - 17);//标题字体名称
                        // The same neighbour arithmetic: 15 characters skip TitleFontSize=", and
                        // subtracting 17 also drops the closing quote and space.
                        string strTitleFontSzie = str.Substring(str.IndexOf("TitleFontSize") + 15, str.IndexOf("TitleColor") - str.IndexOf("TitleFontSize") - 17);//标题字体大小                   
                        TitleFont = new System.Drawing.Font(strTitleFontName, float.Parse(strTitleFontSzie));
                        string strTitleColor = str.Substring(str.IndexOf("TitleColor") + 12, str.IndexOf("lockColumn") - str.IndexOf("TitleColor") - 14);//标题颜色
                        // The colour is the signed ARGB integer written by SaveTableFile.
                        TitleColor = Color.FromArgb(int.Parse(strTitleColor));
                    }
                    catch
                    {
                       
                        TitleFont = new System.Drawing.Font("Tahoma", 20);
                        TitleColor = Color.FromArgb(255, 255, 0, 0);
                        
                    }
                    // The lock counts are outside the inner try, so a file without them is refused
                    // by the outer catch.
                    lockColumn = int.Parse(str.Substring(str.IndexOf("lockColumn")+12,str.IndexOf("lockRow")-str.IndexOf("lockColumn")-14));
                    // The lockRow value ends 2 characters before the next occurrence of text after
                    // it, which is the text attribute that SaveTableFile writes right after
                    // lockRow.
                    lockRow = int.Parse(str.Substring(str.IndexOf("lockRow") + 9, str.IndexOf("text", str.IndexOf("lockRow")) - str.IndexOf("lockRow") - 11));
                    // Each pass takes one row element. Rows are counted, and ixnum and widths are
                    // rebuilt for each row, so afterwards they hold the column count and widths of
                    // the last row.
                    iynum = 0;
                    while (str.Contains("<row"))
                    {
                        #region 生成单元格
                        iynum++;                            // 计算行数
                        ixnum = 0;
                        widths.Clear();
                        // str is cut so that it begins at this row; consumed rows are gone by the
                        // next pass.
                        str = str.Substring(str.IndexOf("<row"), str.Length - str.IndexOf("<row"));
                        // The height lies between height=" and the first quote followed by >,
                        // which closes the row tag.
                        str1 = str.Substring(str.IndexOf("height=\"") + 8, str.IndexOf("\">") - str.IndexOf("height=\"") - 8);
                        heights.Add(int.Parse(str1));
                        // Columns are taken while a col element comes before the end of the
                        // current row.
                        while (str.IndexOf("<col") < str.IndexOf("</row") && str.IndexOf("<col")>=0)
                        {
                            ixnum++;
                            // str2 becomes the whole col element through </col>, and str is
                            // advanced past it.
                            str2 = str.Substring(str.IndexOf("<col"), (str.IndexOf("</col") - str.IndexOf("<col") + 6));
                            str = str.Substring(((str.IndexOf("</col") + 5)), (str.Length - str.IndexOf("</col") - 5));

                            #region 获取列宽度
                            // The width lies between width=" and the first quote followed by a
                            // space.
                            str1 = str2.Substring(str2.IndexOf("width=\"") + 7, str2.IndexOf("\" ") - str2.IndexOf("width=\"") - 7);
                            widths.Add(int.Parse(str1));
                            #endregion
                            aCellInfo = new cellInfo();
                            #region 获取单元格属性
                            // The same 15-character skip as for the table colours, here past
                            // backcolor=" and "0x00".
                            str1 = str2.Substring(str2.IndexOf("backcolor=\"") + 15, 6);             //  1. 背景色
                            Color color1 = this.GetColor(str1);
                            aCellInfo.bgColor = color1;
                            str1 = str2.Substring(str2.IndexOf("forecolor=\"") + 15, 6);             //  2. 前景色
                            color1 = this.GetColor(str1);
                            aCellInfo.foreColor = color1;
                            // The offset 39 skips font=" and the three 0x00000000 values to reach
                            // the size, which is read up to the next comma. The font name is read
                            // up to its closing quote.
                            str1 = str2.Substring(str2.IndexOf("font=\"") + 39, str2.IndexOf(",", str2.IndexOf("font=\"") + 39) - str2.IndexOf("font=\"") - 39);                  // 字体大小 
                            // The rest of the element after fontname=", cut at its closing quote
                            // on the next line.
                            string strFontName = str2.Substring(str2.IndexOf("fontname=\"") + 10);    //字体名称
                            aCellInfo.font = new Font(strFontName.Substring(0, strFontName.IndexOf("\"")), float.Parse(str1));
                            // Only an anchor has positive cols and rows. Up to six characters
                            // after the opening quote are read and cut at the closing quote, so
                            // cols="3" rows="2" gives spans of 2 and 1. Covered cells carry
                            // negative numbers, fail the test, and are flagged from their anchor
                            // further down.
                            if (str2.Contains("cols="))
                            {
                                str1 = str2.Substring(str2.IndexOf("cols=") + 6, 6);
                                str1 = str1.Substring(0, str1.IndexOf("\""));
                                int mergerWidth = int.Parse(str1);
                                str1 = str2.Substring(str2.IndexOf("rows=") + 6, 6);
                                str1 = str1.Substring(0, str1.IndexOf("\""));
                                int mergerHeight = int.Parse(str1);
                                if (mergerWidth >= 1 && mergerHeight >= 1)
                                {
                                    aCellInfo.mergeOther = true;
                                    aCellInfo.mergeColumnNum = mergerWidth - 1;
                                    aCellInfo.mergeRowNum = mergerHeight - 1;
                                }
                            }
                            #endregion
                            // The text begins 9 characters after image (the word, the equals sign,
                            // two quotes and the closing bracket of the tag) and runs to </col.
                            str1 = str2.Substring(str2.IndexOf("image") + 9, str2.IndexOf("</col") - str2.IndexOf("image") - 9);
                            aCellInfo.text = str1;
                            cellTexts.Add(aCellInfo);
                        }
                        #endregion
                    }
                    //整理顺序 
                    System.Collections.Generic.List<cellInfo> listCi = new System.Collections.Generic.List<cellInfo>();
                    int acturaleft = 0;
                    int acturatop = 0;
                    
                    for (int i = 0; i < ixnum; i++)
                    {
                        for (int j = 0; j < iynum; j++)
                        {
                            listCi.Add(cellTexts[j * ixnum + i]);  //从cellText第一个开始生成新CellText数组这样才可以按照列生成CellText数组
                        }
                    }
                    cellTexts = listCi;

                    // Positions are accumulated from widths and heights, every cell takes the
                    // table's grid colour as its border, and each anchor sums the widths and
                    // heights of its span. MouseUp lays the cells out again in the same way.
                    for (int i = 0; i < ixnum; i++)
                    {
                        for (int j = 0; j < iynum; j++)
                        {
                            cellTexts[i * iynum + j].borderColor = lineColor;
                            cellTexts[i * iynum + j].column = i;
                            cellTexts[i * iynum + j].row = j;
                            cellTexts[i * iynum + j].left = acturaleft;             // left
                            cellTexts[i * iynum + j].top = acturatop;                 // top
                            cellTexts[i * iynum + j].width = widths[i];             // width
                            cellTexts[i * iynum + j].height = heights[j];            // height  
                            if (cellTexts[i * iynum + j].mergeOther)
                            {
                                cellTexts[i * iynum + j].width = 0;
                                for (int m = 0; m <= cellTexts[i * iynum + j].mergeColumnNum; m++)
                                {
                                    cellTexts[i * iynum + j].width += widths[i + m];
                                    cellTexts[i * iynum + j].height = 0;
                                    for (int n = 0; n <= cellTexts[i * iynum + j].mergeRowNum; n++)
                                    {
                                        cellTexts[i * iynum + j].height += heights[j + n];
                                        // Every cell of the block is flagged and linked to the
                                        // anchor at column i and row j, the anchor's own entry
                                        // included.
                                        cellTexts[(i + m) * iynum + j + n].isMerged = true;
                                        cellTexts[(i + m) * iynum + j + n].mergeColumn = i;
                                        cellTexts[(i + m) * iynum + j + n].mergeRow = j;
                                    }
                                }
                                // The anchor's own entry was flagged in the loop above, so it is
                                // turned back into an uncovered cell here.
                                cellTexts[i * iynum + j].isMerged = false;
                                cellTexts[i * iynum + j].mergeColumn = 0;
                                cellTexts[i * iynum + j].mergeRow = 0;
                            }
                            acturatop += heights[j];
                        }
                        acturaleft += widths[i];
                        acturatop = 0;
                    }
                    // Runs only after a complete parse, so the view shows the loaded grid.
                    tableRefresh();
                }
                catch
                {
                    MessageBox.Show("导入的表格文件不对或者已经过时");
                    // The grid was cleared before the failure. It is emptied, so that closing does
                    // not save what was read so far over the file, and the editor closes once shown.
                    cellTexts.Clear();
                    BeginInvoke((MethodInvoker)Close);
                }
                finally { fs.Close(); }

            }
            else
            {
                MessageBox.Show("文件不存在");
                // A missing file closes the editor once it is shown.
                BeginInvoke((MethodInvoker)Close);
            }
        }
        /// <summary>
        /// 颜色转换
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        private Color GetColor(string content)
        {
            // Only exactly six characters are accepted; anything else gives opaque white.
            if (content.Length != 6)
            {
                return Color.FromArgb(255, 255, 255, 255);              // 注意：转换错误时，返回白色
            }
            Color cc;
            int r = 0;
            int g = 0;
            int b = 0;
            int tp = 0;
            // Each character must be 0-9 or upper-case A-F, and a lower-case or other character
            // returns white at once. Pairs form red, green and blue: "FF8000" gives 15 * 16 + 15 =
            // 255, 8 * 16 + 0 = 128 and 0.
            for (int i = 0; i < 6; i++)
            {
                string sc = content.Substring(i, 1);
                switch (sc)
                {
                    case "0": tp = 0; break;
                    case "1": tp = 1; break;
                    case "2": tp = 2; break;
                    case "3": tp = 3; break;
                    case "4": tp = 4; break;
                    case "5": tp = 5; break;
                    case "6": tp = 6; break;
                    case "7": tp = 7; break;
                    case "8": tp = 8; break;
                    case "9": tp = 9; break;
                    case "A": tp = 10; break;
                    case "B": tp = 11; break;
                    case "C": tp = 12; break;
                    case "D": tp = 13; break;
                    case "E": tp = 14; break;
                    case "F": tp = 15; break;
                    default: return Color.FromArgb(255, 255, 255, 255);
                }
                switch (i)
                {
                    case 0: r += tp * 16; break;
                    case 1: r += tp; break;
                    case 2: g += tp * 16; break;
                    case 3: g += tp; break;
                    case 4: b += tp * 16; break;
                    case 5: b += tp; break;
                }
            }
            // Alpha is always 255, since getRGB does not store it.
            cc = Color.FromArgb(255, r, g, b);
            return cc;
        }
        #endregion
        #region 属性设置，Icon初始化函数
        /// <summary>
        /// 表格属性设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnTableProperty_Click(object sender, EventArgs e)
        {
            // The dialog gets the column and row counts, the lock counts, the title and the title
            // style. After OK the counts come back in ixnum and iynum, and the lock counts in
            // ixleng and iyleng.
            TableProperty aTableProperty = new TableProperty(true, tableName, new int[4] { ixnum, iynum ,lockColumn,lockRow} ,TitleFont,TitleColor);
            DialogResult dr = aTableProperty.ShowDialog();
            if (dr != DialogResult.OK)
            {
                return;
            }
            cellInfo aCellInfo = null;
            // Removing columns takes cells from the end of the column-major list, whose last iynum
            // entries belong to the last column: with 5 columns of 10 rows, the first pass removes
            // indexes 49 down to 40.
            if (ixnum > aTableProperty.ixnum)                //  列数减少
            {
                for (int j = 0; j < ixnum - aTableProperty.ixnum; j++)
                {
                    for (int k = 0; k < iynum; k++)
                    {
                        cellTexts.RemoveAt((ixnum - j) * iynum - k - 1);
                    }
                    widths.RemoveAt(widths.Count - 1);
                }
            }
            else if (ixnum < aTableProperty.ixnum)
            {
                // Each new column is built from the column before it: same tops, left edge at that
                // cell's right edge, width 96, the row's height and the table colours.
                for (int j = 0; j < -(ixnum - aTableProperty.ixnum); j++)
                {
                    for (int k = 0; k < iynum; k++)
                    {
                        aCellInfo = new cellInfo();
                        aCellInfo.column = ixnum + j;
                        aCellInfo.row = k;
                        aCellInfo.left =cellTexts[(ixnum + j - 1) * iynum + k].left + cellTexts[(ixnum + j - 1) * iynum + k].width;
                        aCellInfo.top = cellTexts[(ixnum + j - 1) * iynum + k].top;
                        aCellInfo.width = 96;
                        aCellInfo.height = heights[k];
                        aCellInfo.font = new System.Drawing.Font("Tahoma", 10, GraphicsUnit.Point);
                        aCellInfo.bgColor = this.bkColor;
                        aCellInfo.foreColor = this.foreColor;
                        aCellInfo.borderColor = lineColor;
                        cellTexts.Add(aCellInfo);
                    }
                    widths.Add(96);
                }
            }
            // The new column count is stored before rows change, since the row rebuild below walks
            // the new columns.
            this.ixnum = aTableProperty.ixnum;
            System.Collections.Generic.List<cellInfo> listCi = new System.Collections.Generic.List<cellInfo>();
            if (iynum > aTableProperty.iynum)                //  行数减少
            {
                // Fewer rows: the surviving first rows of each column are copied to a new list,
                // still read with the old stride iynum.
                for (int j = 0; j < iynum - aTableProperty.iynum; j++)
                {
                    heights.RemoveAt(heights.Count - 1);
                }
                for (int j = 0; j < ixnum; j++)
                {
                    for (int k = 0; k < aTableProperty.iynum; k++)
                    {
                        listCi.Add(cellTexts[j * iynum + k]);
                    }
                }
                cellTexts = listCi;
            }
            else if (iynum < aTableProperty.iynum)           //  行数增加
            {
                // More rows: new rows are 24 pixels high, and each new cell goes directly below
                // the cell just added for the same column.
                for (int j = 0; j < -(iynum - aTableProperty.iynum); j++)
                {
                    heights.Add(24);
                }
                for (int j = 0; j < ixnum; j++)
                {
                    for (int k = 0; k < aTableProperty.iynum; k++)
                    {
                        if (k < iynum)
                        {
                            listCi.Add(cellTexts[j * iynum + k]);
                        }
                        else
                        {
                            // An error while building a new cell is shown, and that cell is left
                            // out.
                            try
                            {
                                aCellInfo = new cellInfo();
                                aCellInfo.column = j;
                                aCellInfo.row = k;
                                aCellInfo.left = listCi[j * aTableProperty.iynum + k-1].left;
                                aCellInfo.top = listCi[j * aTableProperty.iynum + k-1].top + listCi[j * aTableProperty.iynum + k-1].height;
                                aCellInfo.width = widths[j];
                                aCellInfo.height = 24;
                                aCellInfo.font = new System.Drawing.Font("Tahoma", 10, GraphicsUnit.Point);
                                listCi.Add(aCellInfo);
                            }
                            catch(Exception ex){
                                MessageBox.Show(ex.Message);
                            }
                        }
                    }
                }
                cellTexts = listCi;
            }
            this.iynum = aTableProperty.iynum;
            // Selected columns and rows that are gone leave the selection, which the cell dialog
            // and the font button index the cells by.
            selectColumn.RemoveAll(c => c >= ixnum);
            selectRow.RemoveAll(r => r >= iynum);
            // Refreshed first so that tableWidth and tableHeight match the new grid before merged
            // blocks are clipped.
            tableRefresh();
            // An anchor whose span now runs past the last column or row is cut back to the edge,
            // and its size runs to the table edge. A block at column 3 spanning 2 columns, in a
            // table shrunk to four 96-pixel columns, gets span 0 and width 385 - 288 - 1 = 96.
            for(int i=0;i<ixnum;i++)
            {
                for(int j=0;j<iynum;j++)
                {
                    if(cellTexts[i*iynum+j].mergeOther)
                    {
                        if(cellTexts[i*iynum+j].column+cellTexts[i*iynum+j].mergeColumnNum>=ixnum)
                        {
                            cellTexts[i*iynum+j].mergeColumnNum=ixnum-cellTexts[i*iynum+j].column-1;
                            cellTexts[i*iynum+j].width=tableWidth-cellTexts[i*iynum+j].left-1;
                        }
                        if(cellTexts[i*iynum+j].row+cellTexts[i*iynum+j].mergeRowNum>=iynum)
                        {
                            cellTexts[i*iynum+j].mergeRowNum=iynum-cellTexts[i*iynum+j].row-1;
                            cellTexts[i*iynum+j].height=tableHeight-cellTexts[i*iynum+j].top-1;
                        }
                    }
                }
            }
            tableRefresh();
            // Title and lock settings are taken after the grid is rebuilt.
            lockColumn = aTableProperty.ixleng;
            lockRow = aTableProperty.iyleng;
            tableName = aTableProperty.tableName;
            TitleColor = aTableProperty.tableNameColor;
            TitleFont = aTableProperty.tableNameFont;
            // Disposed only after all results are read.
            aTableProperty.Dispose();
        }
        /// <summary>
        /// 设置单元格宽、高
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCellProperty_Click(object sender, EventArgs e)
        {
            // Cell mode of the same dialog. It starts from the default width and height and the
            // cell colours as ARGB integers; on OK it returns the width in ixleng, the height in
            // iyleng, the text colour in ixnum and the background colour in iynum.
            TableProperty pro = new TableProperty(false, "", new int[4] { ixleng, iyleng, cellfk.ToArgb(), cellbk.ToArgb() }, null, Color.YellowGreen );
            DialogResult dr = pro.ShowDialog();
            if (dr != DialogResult.OK)
            {
                return;
            }
            // Every cell of each selected column gets the new width. widths is updated only after
            // the column, because the anchor adjustments read the old width.
            for (int i = 0; i < selectColumn.Count; i++)
            {
                for (int j = 0; j < iynum; j++)
                {
                    //处理行合并和列合并的cell
                    if (cellTexts[selectColumn[i] * iynum + j].isMerged && cellTexts[selectColumn[i] * iynum + j].row == cellTexts[cellTexts[selectColumn[i] * iynum + j].mergeColumn * iynum + cellTexts[selectColumn[i] * iynum + j].mergeRow].row)
                    {
                        cellTexts[cellTexts[selectColumn[i] * iynum + j].mergeColumn * iynum + cellTexts[selectColumn[i] * iynum + j].mergeRow].width += (pro.ixleng - cellTexts[selectColumn[i] * iynum + j].width);
                    }
                    //处理合并的cell
                    if (cellTexts[selectColumn[i] * iynum + j].mergeOther)
                    {
                        cellTexts[selectColumn[i] * iynum + j].width += (pro.ixleng - widths[selectColumn[i]]);
                    }
                    else
                    {
                        cellTexts[selectColumn[i] * iynum + j].width = pro.ixleng;
                    }
                }
                widths[selectColumn[i]] = pro.ixleng;
            }
            // Selected rows are handled the same way, with heights in place of widths.
            for (int i = 0; i < selectRow.Count; i++)
            {
                for (int j = 0; j < ixnum; j++)
                {
                    //处理列合并和行合并的cell
                    if (cellTexts[selectRow[i] + j * iynum].isMerged && cellTexts[selectRow[i] + j * iynum].row == cellTexts[cellTexts[selectRow[i] + j * iynum].mergeColumn * iynum + cellTexts[selectRow[i] + j * iynum].mergeRow].row)
                    {
                        cellTexts[cellTexts[selectRow[i] + j * iynum].mergeColumn * iynum + cellTexts[selectRow[i] + j * iynum].mergeRow].height += (pro.iyleng - cellTexts[selectRow[i] + j * iynum].height);
                    }
                    //处理合并的cell
                    if (cellTexts[selectRow[i] + j * iynum].mergeOther)
                    {
                        cellTexts[selectRow[i] + j * iynum].height += (pro.iyleng - heights[selectRow[i]]);
                    }
                    else
                    {
                        cellTexts[selectRow[i] + j * iynum].height = pro.iyleng;
                    }
                }
                heights[selectRow[i]] = pro.iyleng;
            }
            // All positions are recomputed from the new widths and heights; anchors keep the
            // spanned sizes set above.
            int tempLeft = 0;
            int tempHeight = 0;
            for (int i = 0; i < ixnum; i++)
            {
                for (int j = 0; j < iynum; j++)
                {
                    cellTexts[i * iynum + j].left = tempLeft;
                    cellTexts[i * iynum + j].top = tempHeight;
                    tempHeight += heights[j];
                }
                tempLeft += widths[i];
                tempHeight = 0;
            }
            // Colours go only to cells on both a selected column and a selected row, which is the
            // selected rectangle.
            for (int i = 0; i < selectColumn.Count; i++)
            {
                for (int j = 0; j < selectRow.Count; j++)
                {
                    cellTexts[selectColumn[i] * iynum + selectRow[j]].bgColor = Color.FromArgb(pro.iynum);//背景色
                    cellTexts[selectColumn[i] * iynum + selectRow[j]].foreColor = Color.FromArgb(pro.ixnum);//字体色
                }
            }
            tableRefresh();
        }
        /// <summary>
        /// Icon初始化函数
        /// </summary>
        private void LoadAllIcon()
        {
            // Icons load from images\other below the run folder.
            string sDir = DataCenter.sRunDll + "images\\other\\";
            fbtnProperty1.Image = ImgClass.GetImg(sDir + "tpro.png");
            fbtnCellEdit.Image = ImgClass.GetImg(sDir + "tcell.png");
            fbtnSave.Image = ImgClass.GetImg(sDir + "tsave.png");
            fbtnOpen.Image = ImgClass.GetImg(sDir + "topen.png");
            fbtnSplit.Image = ImgClass.GetImg(sDir + "tseg.png");
            fbtnMerger.Image = ImgClass.GetImg(sDir + "tmerger.png");
            fbtnFont.Image = ImgClass.GetImg(sDir + "tfont.png");
            fbtnForeColor.Image = ImgClass.GetImg(sDir + "tforcol.png");
            fbtnBackColor.Image = ImgClass.GetImg(sDir + "tbk.png");
            fbtnLineColor.Image = ImgClass.GetImg(sDir + "tframe.png");
        }
        private void TableEdit_Activated(object sender, EventArgs e)                                                             //窗体激活时消息
        {
            // Modifier 2 is the Ctrl flag and 0 means no modifier. The ids are the ones
            // UnregisterHotKey uses in TableEdit_Deactivate. The results are not checked, so a
            // combination already held by another window simply never arrives.
            RegisterHotKey(this.Handle, 50200, 2, Keys.V);                                                                               //注册热键为Ctrl+V
            RegisterHotKey(this.Handle, 50127, 2, Keys.C);                                                                    //注册热键为Ctrl+C
            RegisterHotKey(this.Handle, 50128, 0, Keys.Delete);
        }

        private void TableEdit_Deactivate(object sender, EventArgs e)                                                           //窗体不激活时消息
        {
            // Released when the form loses activation, which gives Ctrl+C, Ctrl+V and Delete back
            // to other windows.
            UnregisterHotKey(this.Handle, 50200);                                                                                       //卸载ID=50200 的热键
            UnregisterHotKey(this.Handle, 50127);                                                                      //卸载ID=50127 的热键 
            UnregisterHotKey(this.Handle, 50128);
        }

        private void TableEdit_Resize(object sender, EventArgs e)
        {
            // A new client size changes how many headers fit and whether the scroll bars show.
            tableRefresh();
        }
        #region ScrollBar 滚动函数
        private void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            // Skips the one Scroll event flagged after tableRefresh changed this bar's range.
            if (VScrollChange)
            {
                VScrollChange = false;
                return;
            }
            // The bar's value is the first visible row.
            VScrollIndex = vScrollBar1.Value;
            tableRefresh();
        }

        private void hScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            if (HScrollChange)
            {
                HScrollChange = false;
                return;
            }
            // The bar's value is the first visible column.
            HScrollIndex = hScrollBar1.Value;
            tableRefresh();
        }
        #endregion
        #endregion
        #region 表格绘制函数 和 工具函数
        /// <summary>
        /// 表格绘制
        /// </summary>
        /// <param name="g"></param>
        private void drawTable(System.Drawing.Graphics g)
        {
            // Draws at table coordinates without any scroll offset; tableRefresh cuts out the
            // visible part.
            foreach (cellInfo ci in cellTexts)
            {
                // Covered cells are not drawn; their anchor's rectangle covers them.
                if (!ci.isMerged)
                {
                    g.FillRectangle(new System.Drawing.Pen(ci.bgColor).Brush, new System.Drawing.Rectangle(ci.left, ci.top, ci.width, ci.height));
                    // Text is clipped to the cell and starts 2 pixels below its top.
                    g.DrawString(ci.text, ci.font, new System.Drawing.Pen(ci.foreColor).Brush, new System.Drawing.Rectangle(ci.left, ci.top + 2, ci.width, ci.height - 2));
                    g.DrawRectangle(new Pen(Color.FromArgb(ci.borderColor.ToArgb())), new System.Drawing.Rectangle(ci.left, ci.top, ci.width, ci.height));
                    // Selection shows as a white frame one pixel inside the border.
                    if (ci.isChecked)
                    {
                        g.DrawRectangle(new Pen(Color.FromArgb(255, 255, 255, 255)), new System.Drawing.Rectangle(ci.left + 1, ci.top + 1, ci.width - 2, ci.height - 2));
                    }
                }
            }
        }
        /// <summary>
        /// 按钮绘制
        /// </summary>
        /// <param name="g"></param>
        /// <param name="coloro"></param>
        /// <param name="startPoint"></param>
        /// <param name="endPoint"></param>
        /// <param name="buttonItem"></param>
        /// <param name="w"></param>
        /// <param name="fs"></param>
        private void drawButton(System.Drawing.Graphics g, Color coloro, Point startPoint, Point endPoint, string buttonItem, int w, float fs)
        {
            // With this blend the colour moves 40 percent of the way from the light blue toward
            // coloro by the middle, jumps to 80 percent there, and reaches coloro at the end.
            float[] x = new float[6] { 0f, 0.2f, 0.4f, 0.8f, 0.9f, 1f };
            float[] s = new float[6] { 0f, 0.2f, 0.5f, 0.5f, 0.8f, 1f };

            System.Drawing.Drawing2D.Blend blend = new System.Drawing.Drawing2D.Blend();
            blend.Factors = x;
            blend.Positions = s;
            System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(
            startPoint, endPoint, Color.FromArgb(255, 180, 220, 255), coloro);
            brush.Blend = blend;

            // Both points share X for every header, so the gradient runs top to bottom over the
            // button height.
            g.FillPath(brush, this.getGraphicsPath(startPoint.X, startPoint.Y, w, endPoint.Y - startPoint.Y));
            g.DrawPath(new System.Drawing.Pen(Color.FromArgb(255, 20, 50, 90)), this.getGraphicsPath(startPoint.X, startPoint.Y, w, endPoint.Y - startPoint.Y));

            // The text is centred by an estimate of fs pixels per character, and the vertical
            // offset centres a 17-pixel line in the button.
            int ivar = (w - (int)((float)fs * buttonItem.Length)) / 2;
            g.DrawString(buttonItem, new System.Drawing.Font(sFontName, fs, FontStyle.Regular, GraphicsUnit.Pixel), new System.Drawing.Pen(Color.Black).Brush,
                new PointF((float)startPoint.X + ivar, (float)startPoint.Y + (endPoint.Y - startPoint.Y - 17) / 2));
        }
        /// <summary>
        /// 按钮绘制
        /// </summary>
        /// <param name="g"></param>
        /// <param name="coloro"></param>
        /// <param name="startPoint"></param>
        /// <param name="endPoint"></param>
        /// <param name="buttonItem"></param>
        /// <param name="w"></param>
        /// <param name="fs"></param>
        private void drawVScrollBarButton(System.Drawing.Graphics g, Color coloro, Point startPoint, Point endPoint, string buttonItem, int w, float fs)
        {
            float[] x = new float[6] { 0f, 0.2f, 0.4f, 0.8f, 0.9f, 1f };
            float[] s = new float[6] { 0f, 0.2f, 0.5f, 0.5f, 0.8f, 1f };

            System.Drawing.Drawing2D.Blend blend = new System.Drawing.Drawing2D.Blend();
            blend.Factors = x;
            blend.Positions = s;
            System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(
            startPoint, endPoint, Color.FromArgb(255, 180, 220, 255), coloro);
            brush.Blend = blend;

            g.FillPath(brush, this.getGraphicsPath(startPoint.X, startPoint.Y, w, endPoint.Y - startPoint.Y));
            g.DrawPath(new System.Drawing.Pen(Color.FromArgb(255, 120, 120, 120)), this.getGraphicsPath(startPoint.X, startPoint.Y, w, endPoint.Y - startPoint.Y));

            int ivar = (w - (int)((float)fs * buttonItem.Length)) / 2;
            g.DrawString(buttonItem, new System.Drawing.Font(sFontName, fs, FontStyle.Regular, GraphicsUnit.Pixel), new System.Drawing.Pen(Color.Black).Brush,
                new PointF((float)startPoint.X + ivar, (float)startPoint.Y + (endPoint.Y - startPoint.Y - 17) / 2));
        }
        private void drawHScrollBarButton(System.Drawing.Graphics g, Color coloro, Point startPoint, Point endPoint, string buttonItem, int w, float fs)
        {
            int width = w;
            int height = (endPoint.Y - startPoint.Y);
            int sx = startPoint.X;
            int sy = startPoint.Y;
            startPoint.Y = 0;
            endPoint.Y = 0;
            float[] x = new float[6] { 0f, 0.2f, 0.4f, 0.8f, 0.9f, 1f };
            float[] s = new float[6] { 0f, 0.2f, 0.5f, 0.5f, 0.8f, 1f };

            System.Drawing.Drawing2D.Blend blend = new System.Drawing.Drawing2D.Blend();
            blend.Factors = x;
            blend.Positions = s;
            System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(
            startPoint, endPoint, Color.FromArgb(255, 180, 220, 255), coloro);
            brush.Blend = blend;

            g.FillPath(brush, this.getGraphicsPath(sx, sy, width, height));
            g.DrawPath(new System.Drawing.Pen(Color.FromArgb(255, 120, 120, 120)), this.getGraphicsPath(sx, sy, width, height));

            int ivar = (w - (int)((float)fs * buttonItem.Length)) / 2;
            g.DrawString(buttonItem, new System.Drawing.Font(sFontName, fs, FontStyle.Regular, GraphicsUnit.Pixel), new System.Drawing.Pen(Color.Black).Brush,
                new PointF((float)startPoint.X + ivar, (float)startPoint.Y + (endPoint.Y - startPoint.Y - 17) / 2));
        }
        /// <summary>
        /// 绘制外面围度路径的函数
        /// </summary>
        /// <param name="l"></param>
        /// <param name="t"></param>
        /// <param name="w"></param>
        /// <param name="h"></param>
        /// <returns></returns>
        private System.Drawing.Drawing2D.GraphicsPath getGraphicsPath(int l, int t, int w, int h)
        {
            // Rounded rectangle with 2-pixel-radius corners, built clockwise from the top left.
            // Each arc is a quarter of a 4 by 4 ellipse, and the straight sides start 2 pixels in
            // from the corners.
            System.Drawing.Drawing2D.GraphicsPath re = new System.Drawing.Drawing2D.GraphicsPath();
            re.AddArc(l, t, 4, 4, 180, 90);
            re.AddLine(l + 2, t, l + w - 2, t);
            re.AddArc(l + w - 4, t, 4, 4, 270, 90);
            re.AddLine(l + w, t + 2, l + w, t + h - 2);
            re.AddArc(l + w - 4, t + h - 4, 4, 4, 0, 90);
            re.AddLine(l + 2, t + h, l + w - 2, t + h);
            re.AddArc(l, t + h - 4, 4, 4, 90, 90);
            re.AddLine(l, t + 2, l, t + h - 2);
            return re;
        }
        /// <summary>
        /// 双击单元格事件 编辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panelView_DoubleClick(object sender, EventArgs e)
        {
            // Refreshed first so that the scroll offsets used below are current.
            tableRefresh();
            Point p = ((MouseEventArgs)e).Location;
            // The cell area starts at client point (46, 76), below the column header and to the
            // right of the row header, and shows the table from the scrolled-to column and row, so
            // client coordinates are shifted into table coordinates.
            p = new Point(p.X - 46 + HScrollPixels, p.Y - 76 + VScrollPixels);
            // A covered cell resolves to its anchor, so the editor spans the whole block.
            clickCell = findClickCell(p);
            // Placed one pixel inside the cell border, converted back to client coordinates.
            textBox1.Left = clickCell.left + 1 + 46 - HScrollPixels;
            textBox1.Top = clickCell.top + 1 + 76 - VScrollPixels;
            textBox1.Width = clickCell.width - 1;
            textBox1.Height = clickCell.height - 1;
            // Copies the cell's text and style. Editing ends through saveTextEdit, on LostFocus or
            // on the next press in the grid.
            textBox1.Text = clickCell.text;
            textBox1.BackColor = clickCell.bgColor;
            textBox1.Font = clickCell.font;
            textBox1.ForeColor = clickCell.foreColor;
            textBox1.Visible = true;
            textBox1.Focus();
        }

        /// <summary>
        /// 表格区刷新
        /// </summary>
        private void tableRefresh()
        {
            // Builds the screen from widths, heights and the scroll indexes: column headers into
            // bitC, row headers into bitR, the full table into bitView, then all three onto
            // bgImage. It also shows or hides the scroll bars and sets their range.
            Graphics g = Graphics.FromImage(bitC);
            g.Clear(Color.FromArgb(255, 168, 213, 235));
            int iwidth = 0;
            int iheigh = 0;
            int iw = 0;
            int ih = 0;
            // The cell area is the client area less 46 pixels on the left and 76 at the top.
            int itheWidth = this.ClientSize.Width - 46;
            int itheHeight = this.ClientSize.Height - 76;
            int LastColWidth = 0;
            int LastRowHeight = 0;
        
            for (int ii = 0; ii < ixnum; ii++)
            {
                iwidth += widths[ii];
            }
            for (int jj = 0; jj < iynum; jj++)
            {
                iheigh += heights[jj];
            }

            
            #region 确定滚动条
            // A scroll bar appears when the table does not fit the cell area less 17 pixels kept
            // for the other bar.
            if (iheigh > itheHeight - 17)
            {
                vScrollBar1.Visible = true;
                vScrollBar1.Left = this.ClientSize.Width - 18;
                vScrollBar1.Top = 46;
                vScrollBar1.Height = this.ClientSize.Height - 63;
                // Fewer rows than before can leave the index past the last row.
                if (VScrollIndex > iynum - 1)
                {
                    VScrollIndex = iynum - 1;
                }
            }
            else
            {
                this.vScrollBar1.Visible = false;
                VScrollIndex = 0;
            }
            if (iwidth > itheWidth - 17)
            {
                hScrollBar1.Visible = true;
                hScrollBar1.Left = 16;
                hScrollBar1.Top = this.ClientSize.Height - 18;
                hScrollBar1.Width = this.ClientSize.Width - 33;
                // Fewer columns than before can leave the index past the last column.
                if (HScrollIndex > ixnum - 1)
                {
                    HScrollIndex = ixnum - 1;
                }
            }
            else
            {
                this.hScrollBar1.Visible = false;
                HScrollIndex = 0;
            }
            #endregion

            // One extra pixel each way for the closing border line.
            tableWidth = iwidth + 1;
            tableHeight = iheigh + 1;
            // The view bitmap grows to hold the whole table, so that no part of it is left undrawn.
            if (tableWidth > bitView.Width || tableHeight > bitView.Height)
            {
                Bitmap bigger = new System.Drawing.Bitmap(Math.Max(tableWidth, bitView.Width), Math.Max(tableHeight, bitView.Height));
                bitView.Dispose();
                bitView = bigger;
            }
            iwidth = 0;
            iheigh = 0;
            #region 画横轴
            // Only whole columns are drawn, from the first visible one until the next would pass
            // the area; LastColWidth counts them. At a client width of 500 the limit is 500 - 46 -
            // 17 = 437, and with 96-pixel columns four fit (384), since the fifth would reach 480.
            for (int k = HScrollIndex; k < ixnum; k++)
            {
                if (iwidth + widths[k] > (itheWidth -17))
                {
                    LastColWidth = k - HScrollIndex;
                    break;
                }
                if (selectColumn.Contains(k))
                {
                    this.drawButton(g, Color.FromArgb(255, 20, 50, 200), new Point(iwidth, 0),
                        new Point(iwidth, 28), (k + 1).ToString(), widths[k], 15f);
                }
                else
                {
                    this.drawButton(g, Color.FromArgb(255, 120, 168, 255), new Point(iwidth, 0),
                        new Point(iwidth, 28), (k + 1).ToString(), widths[k], 15f);
                }
                iwidth += widths[k];
                //最后一列特殊处理
                if (k == ixnum - 1)
                {
                    LastColWidth = ixnum - HScrollIndex;
                }
            }

            #endregion
            #region 画纵轴
            Graphics gg = Graphics.FromImage(bitR);
            gg.Clear(Color.FromArgb(255, 168, 213, 235));
            // Row headers follow the same rule, measured against the area's height.
            for (int k = VScrollIndex; k < iynum; k++)
            {
                if (iheigh + heights[k] > (itheHeight - 17))
                {
                    LastRowHeight = k - VScrollIndex;
                    break;
                }
                if (selectRow.Contains(k))
                {
                    this.drawButton(gg, Color.FromArgb(255, 20, 50, 200), new Point(0, iheigh),
                        new Point(0, iheigh + heights[k]), (k + 1).ToString(), 29, 15f);
                }
                else
                {
                    this.drawButton(gg, Color.FromArgb(255, 120, 168, 255), new Point(0, iheigh),
                        new Point(0, iheigh + heights[k]), (k + 1).ToString(), 29, 15f);
                }
                iheigh += heights[k];
                if (k == iynum - 1)
                {
                    LastRowHeight = iynum - VScrollIndex;
                }
            }
            #endregion

            Graphics ggg = Graphics.FromImage(bitView);
            ggg.Clear(Color.FromArgb(255, 168, 213, 235));
            // Maximum is the last index and LargeChange is the number of whole rows shown, so the
            // thumb covers the visible rows. A change sets VScrollChange, which makes the bar's
            // next Scroll event be ignored.
            if ((this.vScrollBar1.Maximum != heights.Count - 1) || (this.vScrollBar1.LargeChange != LastRowHeight))
            {
                this.vScrollBar1.Maximum = heights.Count - 1;
                this.vScrollBar1.LargeChange = LastRowHeight;
                VScrollChange = true;
            }
            if ((this.hScrollBar1.Maximum != widths.Count - 1) || (this.hScrollBar1.LargeChange != LastColWidth))
            {
                this.hScrollBar1.Maximum = widths.Count - 1;
                this.hScrollBar1.LargeChange = LastColWidth;
                HScrollChange = true;
            }
            // Pixel offset of the first visible column and row inside bitView.
            for (int i = 0; i < HScrollIndex; i++)
            {
                iw += widths[i];
            }
            for (int i = 0; i < VScrollIndex; i++)
            {
                ih += heights[i];
            }
            // Kept so that mouse positions in the view can be turned into table positions.
            HScrollPixels = iw;
            VScrollPixels = ih;

            // The whole table is drawn again on every refresh.
            drawTable(ggg);                  // 绘制表格 
            Graphics temggg = Graphics.FromImage(bgImage);
            temggg.Clear(Color.FromArgb(255, 168, 213, 235));
            temggg.DrawImage(bitC, new Point(46, 46));
            temggg.DrawImage(bitR, new Point(16, 76));
            // Copies the visible whole columns and rows from bitView, starting at the scroll
            // offset, into the cell area at (46, 76).
            temggg.DrawImage(bitView, new Rectangle(46, 76, iwidth, iheigh), new Rectangle(iw, ih, iwidth, iheigh), GraphicsUnit.Pixel);
            // Invalidate(true) repaints the form and its child controls.
            Invalidate(true);
        }
        /// <summary>
        /// 保存单元格编辑
        /// </summary>
        private void saveTextEdit()
        {
            // The text goes into the cell chosen by the double click. Hiding the editor makes the
            // next Delete, copy or paste act on cells again.
            clickCell.text = textBox1.Text;
            this.textBox1.Visible = false;

           
            if (!formClosing)
            {
                tableRefresh();
            }
           

        }
        private void textBox1_LostFocus(object sender, EventArgs e)
        {
            saveTextEdit();
        }
        private void btnTextFont_Click(object sender, EventArgs e)
        {
            FontDialog fd = new FontDialog();
            DialogResult dr = fd.ShowDialog();
            if (dr != DialogResult.OK)
            {
                return;
            }
            Font cfont = fd.Font;
            // The name also drives the header lettering and is saved as fontfile.
            sFontName = cfont.Name;
            // Only the selected rectangle gets the font.
            for (int i = 0; i < selectColumn.Count; i++)
            {
                for (int j = 0; j < selectRow.Count; j++)
                {
                    // Each cell gets a font of its own, because a cell disposes its font when it is
                    // finalized.
                    cellTexts[selectColumn[i] * iynum + selectRow[j]].font = (Font)cfont.Clone();
                }
            }
            tableRefresh();
        }
        /// <summary>
        /// 线框、背景、字体色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBakcOrForeOrLineColor_Click(object sender, EventArgs e)
        {
            ColorDialog cl = new ColorDialog();
            DialogResult dr = cl.ShowDialog();
            if (dr != DialogResult.OK)
            {
                return;
            }
            // The button's Tag tells which colour it sets, and the button shows the chosen colour.
            ToolStripButton btn = sender as ToolStripButton;
            btn.BackColor = cl.Color;
            string method = btn.Tag.ToString();
            switch (method)
            {
                case "bkCol"://背景色
                    // The background goes to every cell, not only the selection, and becomes the
                    // table default written on save.
                    for (int i = 0; i < ixnum; i++)
                    {
                        for (int j = 0; j < iynum; j++)
                        {
                            cellTexts[i * iynum + j].bgColor = cl.Color;
                        }
                    }
                    this.bkColor = cl.Color;
                    break;
                case "forCol"://字体色                   
                    for (int i = 0; i < ixnum; i++)
                    {
                        for (int j = 0; j < iynum; j++)
                        {
                            cellTexts[i * iynum + j].foreColor = cl.Color;
                        }
                    }
                    this.foreColor = cl.Color;
                    break;
                case "lineCol"://线框色
                    for (int i = 0; i < ixnum; i++)
                    {
                        for (int j = 0; j < iynum; j++)
                        {
                            cellTexts[i * iynum + j].borderColor = cl.Color;
                        }
                    }
                    this.lineColor = cl.Color;                  
                    break;
                default:
                    break;
            }
            tableRefresh();

        }
        private void btnSplitOrMerger_Click(object sender, EventArgs e)
        {
            ToolStripButton btn = sender as ToolStripButton;
            // The Tag chooses between splitting and merging the current selection.
            switch (btn.Tag.ToString())
            {
                case "split":
                    splitCells();
                    break;
                case "merger":
                    mergeCells();
                    break;
                default: break;
            }
        }
        /// <summary>
        /// 单击单元格事件 选中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panelView_MouseDown(object sender, MouseEventArgs e)
        {
            // A left press on a header border starts a resize and ends here, so the selection
            // stays unchanged.
            if (e.Button == MouseButtons.Left)
            {
                mouseDownPos.X = e.X;
                mouseDownPos.Y = e.Y;
                if (getMousePosInWhichArea(e.X, e.Y) == 1)
                {
                    tempWidth = widths[changeCellXNum];
                    mouseDownToChangeCellWidth = true;
                    return;
                }
                else if (getMousePosInWhichArea(e.X, e.Y) == 2)
                {
                    tempHeight = heights[changeCellYNum];
                    mouseDownToChangeCellHeight = true;
                    return;
                }
            }
            // Any other press commits an open edit first.
            if (textBox1.Visible)
            {
                saveTextEdit();
            }
            mouseDown = true;
            Point p = e.Location;
            // Converted from client to table coordinates using the scroll offsets.
            p = (new Point(p.X - 46 + HScrollPixels, e.Location.Y - 76 + VScrollPixels));
            // A covered cell resolves to its anchor.
            mousedownCell = findClickCell(p);
            mousemoveCell = mousedownCell;
            selectColumn.Clear();
            selectRow.Clear();
            // The selection covers the anchor's span, so pressing a merged block selects all its
            // columns and rows.
            for (int i = 0; i <= mousedownCell.mergeColumnNum; i++)
            {
                selectColumn.Add(mousedownCell.column + i);
            }
            for (int j = 0; j <= mousedownCell.mergeRowNum; j++)
            {
                selectRow.Add(mousedownCell.row + j);
            }
            // Only the anchor is checked; covered cells stay unchecked.
            unCheck();
            mousedownCell.isChecked = true;
            tableRefresh();
        }
        /// <summary>
        /// 单击单元格事件 拖动 选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panelView_MouseMove(object sender, MouseEventArgs e)
        {
            int tempVirtualLine = 0;
            // Resize drag: the new size is the size at press time plus the pointer offset, at
            // least 10 pixels, and tempVirtualLine is where the new border lies in client
            // coordinates. A 96-pixel column grabbed at x 142 and dragged to 100 gets 54 with the
            // line at 100; dragged to 40, it gets 10 with the line at 142 + 10 - 96 = 56.
            if (mouseDownToChangeCellWidth)
            {
                if (e.X - mouseDownPos.X == 0)
                {
                    return;
                }
                int currentWidth = tempWidth + e.X - mouseDownPos.X;
                if (currentWidth <= 10)
                {
                    currentWidth = 10;
                    tempVirtualLine = mouseDownPos.X + currentWidth - tempWidth;
                }
                else
                {
                    tempVirtualLine = mouseDownPos.X + currentWidth - tempWidth;
                }
                // Changes of 3 pixels or less against the stored width are skipped, so the guide
                // line moves in steps of more than 3 pixels.
                if (currentWidth - widths[changeCellXNum] <= 3 && currentWidth - widths[changeCellXNum] >= -3)
                {
                    return;
                }
                // widths changes at once, but cells are laid out again only in MouseUp; meanwhile
                // only the guide line moves.
                widths[changeCellXNum] = currentWidth;
                cellChangeTableRefresh(tempVirtualLine);
            }
            else if (mouseDownToChangeCellHeight)
            {
                // Row resizing follows the same rules with heights and vertical offsets.
                if (e.Y - mouseDownPos.Y == 0)
                {
                    return;
                }
                int currentHeight = tempHeight + e.Y - mouseDownPos.Y;
                if (currentHeight <= 10)
                {
                    currentHeight = 10;
                    tempVirtualLine = mouseDownPos.Y + currentHeight - tempHeight;
                }
                else
                {
                    tempVirtualLine = mouseDownPos.Y + currentHeight - tempHeight;
                }
                if (currentHeight - heights[changeCellYNum] <= 3 && currentHeight - heights[changeCellYNum] >= -3)
                {
                    return;
                }
                heights[changeCellYNum] = currentHeight;
                cellChangeTableRefresh(tempVirtualLine);
            }
            else
            {
                if (mouseDown)
                {
                    mousemove = true;
                    Point p = e.Location;
                    p = (new Point(p.X - 46 + HScrollPixels, e.Location.Y - 76 + VScrollPixels));
                    // The position is clamped into the table so the drag hits a cell; past the
                    // right or bottom edge it is set 4 pixels inside the last column or row.
                    if (p.X < 0)
                    {
                        p.X = 0;
                    }
                    if (p.Y < 0)
                    {
                        p.Y = 0;
                    }
                    if (p.X > (tableWidth))
                    {
                        p.X = tableWidth - 4;
                    }
                    if (p.Y > (tableHeight))
                    {
                        p.Y = tableHeight - 4;
                    }
                    cellInfo cc = findClickCell(p);//通过鼠标移动的数据得到该ccll对象
                    // Nothing is recomputed while the pointer stays in the same cell.
                    if (mousemoveCell.column != cc.column || mousemoveCell.row != cc.row)
                    {
                        mousemoveCell = cc;                                 //  命中单元 
                        unCheck();                                         //  单元选择 
                        // tempCoumn and tempRow are the top-left of the rectangle; tempWidth and
                        // tempHeight are its last column and row, not sizes.
                        int tempCoumn=0,tempRow=0,tempWidth=0,tempHeight=0;
                        //    右下
                        cellInfo mergeCell = null;
                        cellInfo tempCellInfo=null;
                        // Direction code: 0 when the current cell is right of or below the pressed
                        // one or the same, 1 when above, 2 when left, 3 when left and above. Each
                        // case scans the rectangle between the two cells and, on meeting a merged
                        // block, widens the bounds to take that block in.
                        switch(2*(mousemoveCell.column>=mousedownCell.column?0:1)+(mousemoveCell.row>=mousedownCell.row?0:1))
                        {
                            case 0:
                                tempCellInfo=null;
                                for(int i=0;i<=mousemoveCell.column-mousedownCell.column;i++)
                                {
                                    for(int j=0;j<=mousemoveCell.row-mousedownCell.row;j++)
                                    {
                                        // A covered cell stands for its anchor, and an anchor
                                        // stands for itself.
                                        if (cellTexts[(mousedownCell.column + i) * iynum + mousedownCell.row + j].isMerged)
                                        {
                                            mergeCell = cellTexts[cellTexts[(mousedownCell.column + i) * iynum + mousedownCell.row + j].mergeColumn * iynum + cellTexts[(mousedownCell.column + i) * iynum + mousedownCell.row + j].mergeRow];
                                        }
                                        else if (cellTexts[(mousedownCell.column + i) * iynum + mousedownCell.row + j].mergeOther)
                                        {
                                            mergeCell = cellTexts[(mousedownCell.column + i) * iynum + mousedownCell.row + j];
                                        }
                                        if (mergeCell != null)
                                        {
                                            if (mergeCell.column < mousedownCell.column)
                                            {
                                                tempCoumn = mergeCell.column;
                                            }
                                            else
                                            {
                                                tempCoumn = mousedownCell.column;
                                            }
                                            if (mergeCell.row < mousedownCell.row)
                                            {
                                                tempRow = mergeCell.row;
                                            }
                                            else
                                            {
                                                tempRow = mousedownCell.row;
                                            }
                                            if ((mergeCell.column + mergeCell.mergeColumnNum) > mousemoveCell.column)
                                            {
                                                tempWidth = mergeCell.column + mergeCell.mergeColumnNum;
                                            }
                                            else
                                            {
                                                tempWidth = mousemoveCell.column;
                                            }
                                            if ((mergeCell.row + mergeCell.mergeRowNum) > mousemoveCell.row)
                                            {
                                                tempHeight = mergeCell.row + mergeCell.mergeRowNum;
                                            }
                                            else
                                            {
                                                tempHeight = mousemoveCell.row;
                                            }
                                            tempCellInfo = mergeCell;
                                        }
                                        mergeCell =null;
                                     }
                                }
                                // With no merged cell in the rectangle, its corners are just the
                                // two cells.
                                if (tempCellInfo == null)
                                {
                                    tempCoumn = mousedownCell.column;
                                    tempRow = mousedownCell.row;
                                    tempWidth = mousemoveCell.column;
                                    tempHeight = mousemoveCell.row;
                                }
                                break;
                            case 2:
                                //     左下
                                tempCellInfo=null;
                                for(int i=0;i<=-(mousemoveCell.column-mousedownCell.column);i++)
                                {
                                    for(int j=0;j<=mousemoveCell.row-mousedownCell.row;j++)
                                    {
                                        if (cellTexts[(mousedownCell.column - i) * iynum + mousedownCell.row + j].isMerged)
                                        {
                                            mergeCell = cellTexts[cellTexts[(mousedownCell.column - i) * iynum + mousedownCell.row + j].mergeColumn * iynum + cellTexts[(mousedownCell.column - i) * iynum + mousedownCell.row + j].mergeRow];
                                        }
                                        else if (cellTexts[(mousedownCell.column - i) * iynum + mousedownCell.row + j].mergeOther)
                                        {
                                            mergeCell = cellTexts[(mousedownCell.column - i) * iynum + mousedownCell.row + j];
                                        }
                                        if (mergeCell != null)
                                        {
                                            if (mergeCell.column < mousemoveCell.column)
                                            {
                                                tempCoumn = mergeCell.column;
                                            }
                                            else
                                            {
                                                tempCoumn = mousemoveCell.column;
                                            }
                                            if (mergeCell.row < mousedownCell.row)
                                            {
                                                tempRow = mergeCell.row;
                                            }
                                            else
                                            {
                                                tempRow = mousedownCell.row;
                                            }
                                            if ((mergeCell.column + mergeCell.mergeColumnNum) > mousedownCell.column)
                                            {
                                                tempWidth = mergeCell.column + mergeCell.mergeColumnNum;
                                            }
                                            else
                                            {
                                                tempWidth = mousedownCell.column;
                                            }
                                            if ((mergeCell.row + mergeCell.mergeRowNum) > mousemoveCell.row)
                                            {
                                                tempHeight = mergeCell.row + mergeCell.mergeRowNum;
                                            }
                                            else
                                            {
                                                tempHeight = mousemoveCell.row;
                                            }
                                            tempCellInfo = mergeCell;
                                        }
                                        mergeCell = null;
                                    }
                                }
                                if (tempCellInfo == null)
                                {
                                    tempCoumn = mousemoveCell.column;
                                    tempRow = mousedownCell.row;
                                    tempWidth = mousedownCell.column;
                                    tempHeight = mousemoveCell.row;
                                }
                                break;
                            case 1:
                                //     右上
                                tempCellInfo=null;
                                for(int i=0;i<=mousemoveCell.column-mousedownCell.column;i++)
                                {
                                    for(int j=0;j<=-(mousemoveCell.row-mousedownCell.row);j++)
                                    {
                                        if (cellTexts[(mousedownCell.column + i) * iynum + mousedownCell.row - j].isMerged)
                                        {
                                            mergeCell = cellTexts[cellTexts[(mousedownCell.column + i) * iynum + mousedownCell.row - j].mergeColumn * iynum + cellTexts[(mousedownCell.column + i) * iynum + mousedownCell.row - j].mergeRow];
                                        }
                                        else if (cellTexts[(mousedownCell.column + i) * iynum + mousedownCell.row - j].mergeOther)
                                        {
                                            mergeCell = cellTexts[(mousedownCell.column + i) * iynum + mousedownCell.row - j];
                                        }
                                        if (mergeCell != null)
                                        {
                                            if (mergeCell.column < mousedownCell.column)
                                            {
                                                tempCoumn = mergeCell.column;
                                            }
                                            else
                                            {
                                                tempCoumn = mousedownCell.column;
                                            }
                                            if (mergeCell.row < mousemoveCell.row)
                                            {
                                                tempRow = mergeCell.row;
                                            }
                                            else
                                            {
                                                tempRow = mousemoveCell.row;
                                            }
                                            if ((mergeCell.column + mergeCell.mergeColumnNum) > mousemoveCell.column)
                                            {
                                                tempWidth = mergeCell.column + mergeCell.mergeColumnNum;
                                            }
                                            else
                                            {
                                                tempWidth = mousemoveCell.column;
                                            }
                                            if ((mergeCell.row + mergeCell.mergeRowNum) > mousedownCell.row)
                                            {
                                                tempHeight = mergeCell.row + mergeCell.mergeRowNum;
                                            }
                                            else
                                            {
                                                tempHeight = mousedownCell.row;
                                            }
                                             tempCellInfo = mergeCell;
                                        }
                                        mergeCell = null;
                                    }
                                }
                                if (tempCellInfo == null)
                                {
                                    tempCoumn = mousedownCell.column;
                                    tempRow = mousemoveCell.row;
                                    tempWidth = mousemoveCell.column;
                                    tempHeight = mousedownCell.row;
                                }
                                break;
                            case 3:
                                //     左上
                                tempCellInfo=null;
                                for(int i=0;i<=-(mousemoveCell.column-mousedownCell.column);i++)
                                {
                                    for(int j=0;j<=-(mousemoveCell.row-mousedownCell.row);j++)
                                    {
                                        if (cellTexts[(mousedownCell.column - i) * iynum + mousedownCell.row - j].isMerged)
                                        {
                                            mergeCell = cellTexts[cellTexts[(mousedownCell.column - i) * iynum + mousedownCell.row - j].mergeColumn * iynum + cellTexts[(mousedownCell.column - i) * iynum + mousedownCell.row - j].mergeRow];
                                        }
                                        else if (cellTexts[(mousedownCell.column - i) * iynum + mousedownCell.row - j].mergeOther)
                                        {
                                            mergeCell = cellTexts[(mousedownCell.column - i) * iynum + mousedownCell.row - j];
                                        }
                                        if (mergeCell != null)
                                        {
                                            if (mergeCell.column < mousemoveCell.column)
                                            {
                                                tempCoumn = mergeCell.column;
                                            }
                                            else
                                            {
                                                tempCoumn = mousemoveCell.column;
                                            }
                                            if (mergeCell.row < mousemoveCell.row)
                                            {
                                                tempRow = mergeCell.row;
                                            }
                                            else
                                            {
                                                tempRow = mousemoveCell.row;
                                            }
                                            if ((mergeCell.column + mergeCell.mergeColumnNum) > mousedownCell.column)
                                            {
                                                tempWidth = mergeCell.column + mergeCell.mergeColumnNum;
                                            }
                                            else
                                            {
                                                tempWidth = mousedownCell.column;
                                            }
                                            if ((mergeCell.row + mergeCell.mergeRowNum) > mousedownCell.row)
                                            {
                                                tempHeight = mergeCell.row + mergeCell.mergeRowNum;
                                            }
                                            else
                                            {
                                                tempHeight = mousedownCell.row;
                                            }
                                            tempCellInfo = mergeCell;
                                        }
                                        mergeCell = null;
                                    }
                                }
                                if (tempCellInfo == null)
                                {
                                    tempCoumn = mousemoveCell.column;
                                    tempRow = mousemoveCell.row;
                                    tempWidth = mousedownCell.column;
                                    tempHeight = mousedownCell.row;
                                }
                                break;
                        }
                       // A widened rectangle can reach more blocks, so the scan repeats on the new
                       // bounds and stops when it meets no block or the bounds stay the same.
                       // Pressed at (0,0) and dragged to (1,0), where (1,0) anchors a block two
                       // rows high, the rectangle grows to rows 0-1, and the next scan covers row
                       // 1 of column 0 too.
                       bool mergerAgain=true;
                        while (mergerAgain)
                        {
                            tempCellInfo = null;
                            int tempCoumn1 = 0, tempRow1 = 0, tempWidth1 = 0, tempHeight1 = 0;
                            for (int i = 0; i <= tempWidth - tempCoumn; i++)
                            {
                                for (int j = 0; j <= tempHeight - tempRow; j++)
                                {
                                    if (cellTexts[(tempCoumn + i) * iynum + tempRow + j].isMerged)
                                    {
                                        mergeCell = cellTexts[cellTexts[(tempCoumn + i) * iynum + tempRow + j].mergeColumn * iynum + cellTexts[(tempCoumn + i) * iynum + tempRow + j].mergeRow];
                                    }
                                    else if (cellTexts[(tempCoumn + i) * iynum + tempRow + j].mergeOther)
                                    {
                                        mergeCell = cellTexts[(tempCoumn + i) * iynum + tempRow + j];
                                    }
                                    if (mergeCell != null)
                                    {
                                        if (mergeCell.column < tempCoumn)
                                        {
                                            tempCoumn1 = mergeCell.column;
                                        }
                                        else
                                        {
                                            tempCoumn1 = tempCoumn;
                                        }
                                        if (mergeCell.row < tempRow)
                                        {
                                            tempRow1 = mergeCell.row;
                                        }
                                        else
                                        {
                                            tempRow1 = tempRow;
                                        }
                                        if (mergeCell.column + mergeCell.mergeColumnNum > tempWidth)
                                        {
                                            tempWidth1 = mergeCell.column + mergeCell.mergeColumnNum;
                                        }
                                        else
                                        {
                                            tempWidth1 = tempWidth;
                                        }
                                        if (mergeCell.row + mergeCell.mergeRowNum > tempHeight)
                                        {
                                            tempHeight1 = mergeCell.row + mergeCell.mergeRowNum;
                                        }
                                        else
                                        {
                                            tempHeight1 = tempHeight;
                                        }
                                        tempCellInfo = mergeCell;
                                    }
                                    mergeCell = null;
                                }
                            }
                            if ( tempCellInfo == null ||(tempCoumn == tempCoumn1 && tempRow == tempRow1 && tempWidth == tempWidth1 && tempHeight == tempHeight1))
                            {
                                break;
                            }
                            else
                            {
                                tempCoumn = tempCoumn1;
                                tempRow = tempRow1;
                                tempWidth = tempWidth1;
                                tempHeight = tempHeight1;
                            }
                        }
                        // The final rectangle is checked cell by cell, covered cells included, and
                        // becomes selectColumn and selectRow.
                        selectColumn.Clear();
                        selectRow.Clear();
                        for (int i = 0; i <= tempWidth - tempCoumn; i++)
                        {
                            for (int j = 0; j <= tempHeight - tempRow; j++)
                            {
                                cellTexts[(tempCoumn + i) * iynum + tempRow + j].isChecked = true;
                            }
                        }
                        for (int i = 0; i <= tempWidth - tempCoumn; i++)
                        {
                            selectColumn.Add(tempCoumn + i);
                        }
                        for (int j = 0; j <= tempHeight - tempRow; j++)
                        {
                            selectRow.Add(tempRow + j);
                        }
                        
                        tableRefresh();
                    }
                    return;
                }
                else
                {
                    // With no button held, the cursor shows whether a press would resize a column
                    // or a row.
                    if (getMousePosInWhichArea(e.X, e.Y) == 1)
                    {
                        this.Cursor = Cursors.SizeWE;
                        return;
                    }
                    else if(getMousePosInWhichArea(e.X, e.Y) == 2)
                    {
                        this.Cursor=Cursors.SizeNS;
                        return;
                    }
                    else 
                    {
                        this.Cursor=Cursors.Default;
                        return;
                    }
                }
            }
        }
        private void cellChangeTableRefresh(int tempVirtualLine)
        {
            // The guide line spans the table: its full height for a column border, its full width
            // for a row border.
            int itheWidth = 0;
            int itheHeight = 0;
            if (mouseDownToChangeCellWidth)
            {
                for (int ii = 0; ii < iynum; ii++)
                {
                    itheHeight += heights[ii];
                }
            }
            else if (mouseDownToChangeCellHeight)
            {
                for (int jj = 0; jj < ixnum; jj++)
                {
                    itheWidth += widths[jj];
                }
            }
            // Draws the bitmaps as they are, without rebuilding them, and puts the guide line on
            // top; the real redraw comes with MouseUp.
            Graphics g = Graphics.FromImage(bgImage);

            g.DrawImage(bitC, new Point(46, 46));
            g.DrawImage(bitR, new Point(16, 76));
            g.DrawImage(bitView, new Point(46, 76));

            if (mouseDownToChangeCellWidth)
            {
                g.DrawLine(new Pen(Color.Gray), new Point(tempVirtualLine, 46), new Point(tempVirtualLine, itheHeight + 76));
            }
            else if (mouseDownToChangeCellHeight)
            {
                g.DrawLine(new Pen(Color.Gray), new Point(16, tempVirtualLine), new Point(itheWidth + 46, tempVirtualLine));
            }
            Invalidate(true);
        }
        /// <summary>
        /// Returns 1 within 3 pixels of a column border in the header band (y between 46 and 76),
        /// or 2 within 3 pixels of a row border in the row header band (x between 16 and 46), or 3
        /// anywhere else. It sets changeCellXNum or changeCellYNum as a side effect. Borders are
        /// those of the headers shown, from the scrolled-to column and row.
        /// </summary>
        private int getMousePosInWhichArea(int x, int y)
        {
            int tempWidth = 0;
            if (y < 76 && y > 46)
            {
                // Column borders in client x start at 46 and add widths from the first visible
                // column. With no scrolling and 96-pixel columns, the first border is at 142, so x
                // from 140 to 144 grabs column 0.
                tempWidth = 46;
                for (int i = HScrollIndex; i < ixnum; i++)
                {
                    tempWidth += widths[i];
                    if (x > tempWidth - 3 && x < tempWidth + 3)
                    {
                        changeCellXNum = i;
                        return 1;
                    }
                }
            }
            else if (x < 46 && x > 16)
            {
                // Row borders start at 76 and add heights from the first visible row.
                tempWidth = 76;
                for (int i = VScrollIndex; i < iynum; i++)
                {
                    tempWidth += heights[i];
                    if (y > tempWidth - 3 && y < tempWidth + 3)
                    {
                        changeCellYNum = i;
                        return 2;
                    }
                }
            }
            else
            {
                return 3;
            }
            return 3;
        }
        /// <summary>
        /// 单击单元格事件 松开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panelView_MouseUp(object sender, MouseEventArgs e)
        {
            // Every release lays all cells out again from widths and heights, as importFile does.
            // This applies a finished resize and renews anchor sizes and covered flags.
            int left = 0;
            int top = 0;
            for (int i = 0; i < ixnum; i++)
            {
                for (int j = 0; j < iynum; j++)
                {
                    cellTexts[i * iynum + j].column = i;
                    cellTexts[i * iynum + j].row = j;
                    cellTexts[i * iynum + j].left = left;
                    cellTexts[i * iynum + j].top = top;
                    cellTexts[i * iynum + j].width = widths[i];
                    cellTexts[i * iynum + j].height = heights[j];
                    if (cellTexts[i * iynum + j].mergeOther)
                    {
                        cellTexts[i * iynum + j].width =0;
                        for (int m = 0; m <= cellTexts[i * iynum + j].mergeColumnNum; m++)
                        {
                            cellTexts[i * iynum + j].width += widths[i + m];
                            cellTexts[i * iynum + j].height = 0;
                            for (int n = 0; n <= cellTexts[i * iynum + j].mergeRowNum; n++)
                            {
                                cellTexts[i * iynum + j].height += heights[j + n];
                                // Every cell of the block is flagged and linked to the anchor, the
                                // anchor included; the lines after the loops reset the anchor.
                                cellTexts[(i + m) * iynum + j + n].isMerged = true;
                                cellTexts[(i + m) * iynum + j + n].mergeColumn = i;
                                cellTexts[(i + m) * iynum + j + n].mergeRow = j;
                            }
                        }
                        cellTexts[i * iynum + j].isMerged = false;
                        cellTexts[i * iynum + j].mergeColumn = 0;
                        cellTexts[i * iynum + j].mergeRow = 0;
                    }
                    top += heights[j];
                }
                left += widths[i];
                top = 0;
            }
            tableRefresh();
            // A resize ends here; mouseDown was never set for it.
            if (mouseDownToChangeCellWidth)
            {
                mouseDownToChangeCellWidth = false;
                return;
            }
            else if (mouseDownToChangeCellHeight)
            {
                mouseDownToChangeCellHeight = false;
                return;
            }
            // Ends a drag selection, so MouseMove goes back to updating the cursor.
            this.mousemove = false;
            this.mouseDown=false;
        }
        /// <summary>
        /// 取消选中所有单元格
        /// </summary>
        private void unCheck()
        {
            foreach (cellInfo ci in cellTexts)
            {
                ci.isChecked = false;
            }
        }
        /// <summary>
        /// 合并单元格
        /// </summary>
        private void mergeCells()
        {
            //合并单元格流程
            for (int i = 0; i < cellTexts.Count; i++)
            {
                //先找到第一个被鼠标选中的单元格
                if (cellTexts[i].isChecked)
                {
                    //从该单元格的下个单元格遍历
                    for (; (i + cellTexts[i].mergeRowNum + 1) < cellTexts.Count; )
                    {
                        //如果连续单元格被选中，就累积height ,mergeRowNum
                        if (cellTexts[i + cellTexts[i].mergeRowNum + 1].isChecked)
                        {
                            // Growing downward: the cell just below the current span is taken
                            // while it is checked, together with its own row span. The search
                            // starts at the first checked entry, which in column-major order is
                            // the top cell of the leftmost selected column.
                            cellTexts[i].height += cellTexts[i + cellTexts[i].mergeRowNum + 1].height;
                            cellTexts[i].mergeRowNum += (cellTexts[i + cellTexts[i].mergeRowNum + 1].mergeRowNum + 1);
                            if (cellTexts[i].mergeRowNum > iynum - 1)
                            {
                                cellTexts[i].mergeRowNum = iynum - 1;
                                cellTexts[i].height -= heights[0];
                                break;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                    //从该单元格的下个单元格遍历
                    for (; (i + ((cellTexts[i].mergeColumnNum + 1) * iynum)) < cellTexts.Count; )
                    {
                        //如果连续单元格被选中，就累积width ,mergeColumnNum
                        if (cellTexts[i + ((cellTexts[i].mergeColumnNum + 1) * iynum)].isChecked)
                        {
                            // Growing rightward: the entry iynum further on is the same row in the
                            // next column, taken while it is checked. A 2 by 2 selection at column
                            // 1, row 2 ends with height 48, row span 1, width 192 and column span
                            // 1.
                            cellTexts[i].width += cellTexts[i + ((cellTexts[i].mergeColumnNum + 1) * iynum)].width;
                            cellTexts[i].mergeColumnNum += cellTexts[i + ((cellTexts[i].mergeColumnNum + 1) * iynum)].mergeColumnNum + 1;
                        }
                        else
                        {
                            break;
                        }
                    }
                    //根据mergeRowNum和mergeColumnNum的值来设置列合并和行合并的cell 为isMerged为true
                    if ((cellTexts[i].mergeColumnNum != 0) || (cellTexts[i].mergeRowNum != 0))
                    {
                        // Every cell of the block is flagged as covered and linked to the anchor's
                        // column and row.
                        for (int j = 0; j <= cellTexts[i].mergeColumnNum; j++)
                        {
                            for (int k = 0; k <= cellTexts[i].mergeRowNum; k++)
                            {
                                if ((i + j * iynum + k) < cellTexts.Count)
                                {
                                    cellTexts[i + j * iynum + k].isMerged = true;
                                    cellTexts[i + j * iynum + k].mergeOther = false;
                                    cellTexts[i + j * iynum + k].mergeColumn = cellTexts[i].column;
                                    cellTexts[i + j * iynum + k].mergeRow = cellTexts[i].row;
                                }
                            }
                        }
                    }
                    //将第一个点的isMerged设为false,mergeOther为true   
                    cellTexts[i].isMerged = false;
                    cellTexts[i].mergeOther = true;
                    break;
                }
            }
            tableRefresh();
        }
        /// <summary>
        /// 拆分单元格
        /// </summary>
        private void splitCells()
        {
            //找到第一个被选中的合并单元格
            for (int i = 0; i < cellTexts.Count; i++)
            {
                // The first checked anchor in list order is split.
                if (cellTexts[i].mergeOther && cellTexts[i].isChecked)
                {
                    for (int r = 0; r <= cellTexts[i].mergeRowNum; r++)
                    {
                        for (int c = 0; c <= cellTexts[i].mergeColumnNum; c++)
                        {
                            if (r != 0 || c != 0)
                            {
                                // Each covered cell gets back its own column width and row height,
                                // loses the anchor link, and is checked, so the former block stays
                                // selected.
                                cellInfo aCellInfo = cellTexts[i + c * iynum + r];
                                aCellInfo.isMerged = false;
                                aCellInfo.mergeColumn = 0;
                                aCellInfo.mergeRow = 0;
                                aCellInfo.mergeColumnNum = 0;
                                aCellInfo.mergeRowNum = 0;
                                aCellInfo.width = widths[aCellInfo.column];
                                aCellInfo.height = heights[aCellInfo.row];
                                aCellInfo.isChecked = true;
                            }
                        }
                    }
                    // The anchor's spans are cleared; its size is set again from widths and
                    // heights on the next MouseUp.
                    cellTexts[i].mergeOther = false;
                    cellTexts[i].mergeRowNum = 0;
                    cellTexts[i].mergeColumnNum = 0;
                    break;
                }
            }
            tableRefresh();
        }
        /// <summary>
        /// 找到鼠标当下的单元格对像 
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        private cellInfo findClickCell(Point p)
        {
            int itrC = 0;
            int itrR = 0;
            int acctualWidth = 0;
            int acctualHeight = 0;
            // The column is the one whose interval contains x: with 96-pixel columns, x = 200 lies
            // in 192 to 288, which is column 2. A point outside every column or row leaves index
            // 0.
            for (int i = 0; i < ixnum; i++)
            {
                if (p.X >= acctualWidth && p.X < (acctualWidth + widths[i]))
                {
                    itrC = i;
                    break;
                }
                acctualWidth += widths[i];
            }
            for (int j = 0; j < iynum; j++)
            {
                if (p.Y >= acctualHeight && p.Y < (acctualHeight + heights[j]))
                {
                    itrR = j;
                    break;
                }
                acctualHeight += heights[j];
            }
            cellInfo aCellInfo = cellTexts[itrC * iynum + itrR];
            // A covered cell resolves to its anchor, so callers always get the cell that holds the
            // block's text and size.
            if (aCellInfo.isMerged)
            {
                aCellInfo = cellTexts[aCellInfo.mergeColumn * iynum + aCellInfo.mergeRow];
            }
            return aCellInfo;
        }
        #endregion

    }
}
