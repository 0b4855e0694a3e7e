/*
 * Reads tab-separated playback log files into a data set and shows them either as one row per play
 * or as per-file totals, with export to an Excel workbook and printing. LoadLogFile parses lines
 * into logDs, and LoadListWiewItem pairs each open or start row with a later close or stop row for
 * the same path, producing the six-string records kept in allLogInfo. getLVItemAfterFilyer filters
 * those records by file-name text and a date-time interval, and refreshListView rebuilds the
 * visible tab whenever a tab, checkbox or filter control changes. Save and print first flatten the
 * visible grid into lstLog with TempSaveLog and record the tab in tabItem. The export worker and
 * the PrintPage handler then lay that flat list back out as rows of six cells (look tab) or five
 * (count tab).
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using elvelia.FunctionClass.ListViewClass;
using elvelia.SetupForm;
using System.Diagnostics;
using elvelia.FunctionClass;
using Microsoft.Office.Interop.Excel;
using Thread = System.Threading.Thread;
using TimeSpan = System.TimeSpan;
using Application = Microsoft.Office.Interop.Excel.Application;
using Font = System.Drawing.Font;


namespace elvelia.PopForm
{
    public partial class LogView : Form
    {
        public LogView()
        {
            InitializeComponent();
            // Captions set in the designer are overwritten here by DataCenter lookups by key; the
            // count tab's name and path headers reuse the same keys as the look tab's.
            Text = DataCenter.GetValueByKey("log", 3);
            chbFile.Text = DataCenter.GetValueByKey("specitymedia", 3);
            chbDateInterval.Text = DataCenter.GetValueByKey("specitydate", 3);
            tabpLook.Text = DataCenter.GetValueByKey("loglook", 3);
            tabpCount.Text = DataCenter.GetValueByKey("logcount", 3);
            colhCountFileName.Text = colhName.Text = DataCenter.GetValueByKey("medianame", 3);
            colhStartDt.Text = DataCenter.GetValueByKey("starttime", 3);
            colhDtLenght.Text = DataCenter.GetValueByKey("playalltime", 3);
            colhPlayState.Text = DataCenter.GetValueByKey("result", 3);
            colhFile.Text = colhFilePath.Text = DataCenter.GetValueByKey("filepath", 3);
            colhPlayCount.Text = DataCenter.GetValueByKey("playcout", 3);
            colhTime.Text = DataCenter.GetValueByKey("playsumtime", 3);
            fbtnOpen.Text = DataCenter.GetValueByKey("openfile", 3);
            fbtnSave.Text = DataCenter.GetValueByKey("savefile", 3);
            fbtnPrint.Text = DataCenter.GetValueByKey("printfile", 3);
            fbtnSet.Text = DataCenter.GetValueByKey("logset", 3);

            // The print and export code index these arrays directly. strArrExcel needs at least
            // seven entries (a title at index 0 and six look-tab column labels), and
            // strArrExcelStai needs at least six (a title and five count-tab labels).
            strArrExcel = DataCenter.GetValuesByKey("logarr", 3);
            strArrExcelStai = DataCenter.GetValuesByKey("logarrstai", 3);
            strArrMsg = DataCenter.GetValuesByKey("logarrmsg", 3);

            // PaperSize takes hundredths of an inch, so this names a 5 by 3 inch page for
            // printDocument.
            printDocument.DefaultPageSettings.PaperSize = new PaperSize("Log", 500, 300);
            printPreviewDialog.Document = printDocument;

            // 创建 ListViewColumnSorter 类的实例，并将其设置为 ListView 控件的 ListViewItemSorter。
            lstvLook.ListViewItemSorter = new ListViewColumnSorter();
            // 指定如何通过使 ListView 控件显示数据以响应 ColumnClick 事件。
            lstvLook.ColumnClick += new ColumnClickEventHandler(ListViewHelper.ListView_ColumnClick);

            // The count list gets a separate sorter instance but the same column-click handler as
            // the look list.
            lstvCount.ListViewItemSorter = new ListViewColumnSorter();
            lstvCount.ColumnClick += new ColumnClickEventHandler(ListViewHelper.ListView_ColumnClick);
        }
        private string[] strArrExcel = null;
        private string[] strArrExcelStai = null;
        private string[] strArrMsg = null;

        private Thread newThread;
        private Waiting waitForm;
        /// <summary>
        /// Holds every parsed row from all loaded files in logTimeDataTable. It stays null until
        /// the first LoadLogFile call, and callers check that before building the list.
        /// </summary>
        private LogDataSet logDs;
        private string slogfi;
        /// <summary>
        /// A flat, row-major snapshot of the visible grid's cell texts, filled by TempSaveLog and
        /// read by the print handler and the export worker. Each look-tab row adds six strings and
        /// each count-tab row adds five.
        /// </summary>
        private List<string> lstLog;
        /// <summary>
        /// The tab index captured when save or print starts, so print and export pick the six- or
        /// five-column layout that matches lstLog.
        /// </summary>
        private int tabItem;
        private PrintDocument pdDocument;
        /// <summary>
        /// Index of the next lstLog entry to print. It persists between PrintPage calls so each
        /// page resumes where the last one stopped.
        /// </summary>
        private int linesPrinted;
        /// <summary>
        /// Full path of the workbook the export worker writes, set by the save button before the
        /// worker starts.
        /// </summary>
        private string strEmialFile = string.Empty;

        /// <summary>
        /// Takes the timestamp of the first row accepted by LoadLogFile and keeps it, since it is
        /// assigned only while it still holds MaxValue.
        /// </summary>
        private DateTime dtall = DateTime.MaxValue;

        /// <summary>
        /// On load, every .log file in DataCenter.sLogPath is parsed into logDs and the play list
        /// is built. The extension test lowercases first, so .LOG files count too. A missing or
        /// empty folder leaves both lists empty.
        /// </summary>
        private void winLogForm_Load(object sender, EventArgs e)
        {
            if (!Directory.Exists(DataCenter.sLogPath))
            {
                return;
            }
            string[] fileNames = Directory.GetFiles(DataCenter.sLogPath);
            if (fileNames == null || fileNames.Length < 1)
            {
                return;
            }

            foreach (string strTemp in fileNames)
            {
                if (Path.GetExtension(strTemp).ToLower() != ".log")
                {
                    continue;
                }
                LoadLogFile(strTemp);
            }
            slogfi = fileNames[0];
            // logDs is created by the first LoadLogFile call, so null here means no .log file was
            // found and there is nothing to pair.
            if (logDs == null)
            {
                return;
            }
            LoadListWiewItem();
        }

        /// <summary>
        /// Appends one file's rows to logDs.logTimeDataTable. Each kept line has five tab-separated
        /// fields: field 0 a parseable timestamp, field 2 an action, field 3 a media path and field
        /// 4 a result text. Any exception, such as an unreadable file, is shown in a message box,
        /// and rows added before it stay in the table.
        /// </summary>
        private void LoadLogFile(string str)
        {
            try
            {
                string sval = null;
                string[] sarr;
                DateTime dtex = DateTime.MaxValue;
                if (logDs == null)
                {
                    logDs = new LogDataSet();
                }

                DataRow dr;

                // FileShare.ReadWrite lets the file be read while another process still has it
                // open for writing.
                FileStream fi = new FileStream(str, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                Encoding encoding = Encoding.GetEncoding("GB2312");
                // Files shorter than two bytes skip byte-order-mark detection and are read as
                // GB2312. Bytes EF BB BF select UTF-8, FE FF selects big-endian UTF-16, and FF FE
                // followed by anything other than FF selects little-endian UTF-16.
                if (fi != null && fi.Length >= 2)
                {
                    byte c1 = 0x00;
                    byte c2 = 0x00;
                    byte c3 = 0x00;
                    long lepos = fi.Seek(0, SeekOrigin.Begin);
                    fi.Seek(0, SeekOrigin.Begin);
                    int t =  fi.ReadByte();
                    c1 = Convert.ToByte(t);
                    c2 = Convert.ToByte(fi.ReadByte());
                    if (fi.Length >= 3)
                    {
                        c3 = Convert.ToByte(fi.ReadByte());
                    }
                    if (fi.Length >= 4)
                    {
                        Convert.ToByte(fi.ReadByte());
                    }
                    if ((c1 == 0xfe) && (c2 == 0xff))
                    {
                        encoding = Encoding.BigEndianUnicode;
                    }
                    if ((c1 == 0xff) && (c2 == 0xfe) && (c3 != 0xff))
                    {
                        encoding = Encoding.Unicode;
                    }
                    if ((c1 == 0xef) && (c2 == 0xbb) && (c3 == 0xbf))
                    {
                        encoding = Encoding.UTF8;
                    }
                    // Rewinds to the start (lepos is 0) so the reader sees the whole file; this
                    // StreamReader constructor also recognises and skips a byte-order mark itself.
                    fi.Seek(lepos, SeekOrigin.Begin);
                }

                StreamReader sr = new StreamReader(fi, encoding);
                using (sr)
                {
                    sval = sr.ReadLine();
                    // Reading stops at end of file and also at the first empty line, so lines
                    // after a blank one are never read.
                    while (!string.IsNullOrEmpty(sval))
                    {
                        sarr = sval.Split('\t');
                        // A line that does not split into exactly five fields is skipped whole,
                        // whatever its content.
                        if (sarr.Length != 5)
                        {
                            sval = sr.ReadLine();
                            continue;
                        }
                        
                        dr = logDs.logTimeDataTable.NewRow();
                        // If a table column rejects a field's value, that cell keeps its default
                        // and the remaining fields are still copied.
                        for (int j = 0; j < 5; j++)
                        {
                            try
                            {
                                dr[j] = sarr[j];
                            }
                            catch
                            {
                                continue;
                            }
                        }
                        
                        string strfilter = dr[3].ToString();
                        // Rows whose path field contains this substring are left out of the table
                        // entirely.
                        if (strfilter.Contains(".quasavex"))
                        {
                            sval = sr.ReadLine();
                            continue;
                        }
                        try
                        {
                            // Rows whose timestamp field does not parse are dropped, so every
                            // stored row carries a valid date in column 0.
                            dtex = DateTime.Parse(dr[0].ToString());
                        }
                        catch
                        {
                            sval = sr.ReadLine();
                            continue;
                        }
                        if (dtall == DateTime.MaxValue)
                        {
                            dtall = dtex;
                        }
                        logDs.logTimeDataTable.Rows.Add(dr);
                        sval = sr.ReadLine();
                    }
                }
                fi.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Play records built by LoadListWiewItem, each six strings: display index, file name,
        /// start timestamp, duration, result and full path. Both tabs are rebuilt from this list
        /// through getLVItemAfterFilyer, not from logDs.
        /// </summary>
        private List<List<string>> allLogInfo = new List<List<string>>();
        private void tabcLog_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Switching tabs rebuilds the newly shown tab's list with the current filters.
            refreshListView();
        }

        private void refreshListView()
        {
            // Tab 0 gets the filtered play rows and any other index gets the per-path summary.
            // Only the visible tab is rebuilt; the hidden one is refreshed when it is selected.
            if (tabcLog.SelectedIndex == 0)
            {
                showItemList();
                return;
            }
            showItemCount();
        }

        private void showItemList()
        {
            // The filtered items are copied into an array because Items.AddRange takes one,
            // replacing everything the look list held.
            List<ListViewItem> lii = getLVItemAfterFilyer();
            ListViewItem[] lvis = new ListViewItem[lii.Count];
            int nindex = 0;
            foreach (var lvi in lii)
            {
                lvis[nindex] = lvi;
                nindex++;
            }
            lstvLook.Items.Clear();
            lstvLook.Items.AddRange(lvis);
        }

        private void showItemCount()
        {
            // Builds one summary row per distinct full path (sub-item 5) among the filtered
            // records, in order of first appearance and numbered from 1. Each row holds the file
            // name, play count, summed duration and path. Every distinct path is summed over the
            // whole filtered list, so the work grows with paths times records.
            List<ListViewItem> lii = getLVItemAfterFilyer();
            List<ListViewItem> temItemList = new List<ListViewItem>();
            List<string> name = new List<string>();
            foreach (var lvi in lii)
            {
                bool isInName = false;
                string tmpname = lvi.SubItems[5].Text;
                for (int i = 0; i < name.Count; i++)
                {
                    if (tmpname == name[i])
                    {
                        isInName = true;
                        break;
                    }
                }
                if (isInName == false)
                {
                    name.Add(tmpname);
                }
            }
            int index = 1;
            for (int i = 0; i < name.Count; i++)
            {
                // times must start at 0 for each path because GetPalyTimes adds to it through ref.
                int times = 0;
                TimeSpan allTimeSpan = GetPalyTimes(name[i], lii, ref times);
                ListViewItem tmpItem = new ListViewItem(index.ToString());
                ListViewItem.ListViewSubItem tmpSub = new ListViewItem.ListViewSubItem();
                tmpSub.Text = Path.GetFileName(name[i]);
                tmpItem.SubItems.Add(tmpSub);
                ListViewItem.ListViewSubItem tmpSub2 = new ListViewItem.ListViewSubItem();
                tmpSub2.Text = times.ToString();//播放次数
                tmpItem.SubItems.Add(tmpSub2);
                ListViewItem.ListViewSubItem tmpSub3 = new ListViewItem.ListViewSubItem();
                tmpSub3.Text = allTimeSpan.ToString();//播放时间
                tmpItem.SubItems.Add(tmpSub3);
                ListViewItem.ListViewSubItem tmpSub4 = new ListViewItem.ListViewSubItem();
                tmpSub4.Text = name[i];
                tmpItem.SubItems.Add(tmpSub4);
                temItemList.Add(tmpItem);
                index++;
            }
            ListViewItem[] lvis = new ListViewItem[temItemList.Count];
            int nindex = 0;
            foreach (var lvi in temItemList)
            {
                lvis[nindex] = lvi;
                nindex++;
            }
            lstvCount.Items.Clear();
            lstvCount.Items.AddRange(lvis);
        }

        //计算总播放时间，次数
        private System.TimeSpan GetPalyTimes(string strName,List<ListViewItem> tempListView,ref int nCount)
        {
            // Sums the duration text (sub-item 3) of every record whose path (sub-item 5) equals
            // strName and adds one to nCount per match. For example, matches of 00:01:30 and
            // 00:02:00 give 00:03:30 and raise nCount by 2. A duration that fails to parse adds
            // TimeSpan.Zero but still counts as a play.
            TimeSpan timeSpanAll = TimeSpan.Zero;
            TimeSpan timeSpanItem = TimeSpan.Zero;
            for (int i = 0; i < tempListView.Count; i++)
            {
                ListViewItem item = tempListView[i];
                string fileName = item.SubItems[5].Text;
                string palyTime = item.SubItems[3].Text;
                if (strName != fileName)
                {
                    continue;
                }
                TimeSpan.TryParse(palyTime, out timeSpanItem);
                timeSpanAll += timeSpanItem;
                nCount++;
            }
            return timeSpanAll;
        }

        private void chbDateInterval_CheckedChanged(object sender, EventArgs e)
        {
            // The four interval pickers are usable only while the box is ticked, and the list is
            // refreshed because the date filter has just switched on or off.
            dtIntervalStart.Enabled = chbDateInterval.Checked;
            timeIntervalStart.Enabled = chbDateInterval.Checked;
            dtIntervalStop.Enabled = chbDateInterval.Checked;
            timeIntervalStop.Enabled = chbDateInterval.Checked;
            refreshListView();
            return;
        }

        private void chbFile_CheckedChanged(object sender, EventArgs e)
        {
            // The name text box is editable only while the file filter is ticked; the refresh
            // applies or drops that filter at once.
            txtFile.Enabled = chbFile.Checked;
            refreshListView();
        }

        private void btn_Click(object sender, EventArgs e)
        {
            ToolStripButton tsb = sender as ToolStripButton;
            // Dispatches on the Tag set in the designer: open, save, print or set.
            switch (tsb.Tag.ToString())
            {
                case "open":
                    OpenFileDialog open = new OpenFileDialog();
                    open.Multiselect = true;
                    open.InitialDirectory = DataCenter.m_matterDir;
                    open.Filter = "*.log|*.log";
                    if (open.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                    // Only the first selected file's folder is remembered and checked for
                    // existence. The data set is then cleared, so the opened files replace what
                    // was shown rather than add to it.
                    DataCenter.m_matterDir = Path.GetDirectoryName(open.FileName);
                    if (!File.Exists(open.FileName))
                    {
                        return;
                    }
                    if (logDs != null)
                    {
                        logDs.Clear();
                    }
                    // Tab 0 is selected before loading because LoadListWiewItem fills only the
                    // look list.
                    tabcLog.SelectedIndex = 0;
                    foreach (string strFile in open.FileNames)
                    {
                        LoadLogFile(strFile);
                    }
                    // This fills the look list with every record, without the current filters;
                    // they apply again on the next refresh.
                    LoadListWiewItem();                    
                    break;
                case "save":
                    // A click while an export is running requests cancellation instead of starting
                    // a second export.
                    if (bkSaveLog.IsBusy)
                    {
                        bkSaveLog.CancelAsync();
                        return;
                    }
                    // tabItem is captured on the UI thread so the worker knows whether lstLog
                    // holds six or five cells per row.
                    tabItem = tabcLog.SelectedIndex;
                    FolderBrowserDialog fld = new FolderBrowserDialog();
                    if (fld.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                    string strinitpath = fld.SelectedPath;
                    // The file name is a 14-digit local timestamp plus .xls inside the chosen
                    // folder. A selected path that already ends in a backslash, such as a drive
                    // root, does not get a second one.
                    if (strinitpath.EndsWith(@"\"))//以“\”结尾则直接加后缀
                    {
                        strEmialFile = strinitpath + DateTime.Now.ToString("yyyyMMddHHmmss") + ".xls"; //文件绝对路径生成，主意后缀
                    }
                    else
                    {
                        strEmialFile = strinitpath + @"\" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".xls"; //文件绝对路径生成，主意后缀
                    }

                    // lstLog has to be filled from the grid here, before the worker starts,
                    // because the worker reads only lstLog and tabItem and never the controls.
                    if (!TempSaveLog())
                    {
                        return;
                    }
                    bkSaveLog.RunWorkerAsync();//并发开线程
                    Thread.Sleep(1000);
                    bkSaveLog.CancelAsync();

                    break;
                case "print":
                    try
                    {
                        // Each print builds a fresh PrintDocument, so exactly one PrintPage
                        // handler is attached. The preview dialog then drives the page events that
                        // read lstLog.
                        tabItem = tabcLog.SelectedIndex;
                        if (!TempSaveLog())
                        {
                            return;
                        }
                        PrintDocumentInit();
                        printPreviewDialog.Document = pdDocument;
                        if (printPreviewDialog.ShowDialog() != DialogResult.OK)
                        {
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                    break;
                case "set":
                    // The settings dialog is shown modally and its result is not read here.
                    LogSet bs = new LogSet();
                    bs.ShowDialog();
                    bs.Close();
                    break;
            }
        }


        /// <summary>
        /// Pairs each open or start row with the first later close or stop row for the same path
        /// (column 3), in table order (files and lines as loaded), not time order. A close or stop
        /// earlier than the start is passed over and the scan continues. If another open or start
        /// for that path comes first, the start row gives no record. For example, start 10:00:00
        /// and stop 10:00:30 yield duration 00:00:30 with the start row's result text.
        /// </summary>
        private void LoadListWiewItem()
        {
            int rowIndex = 0;
            int listvIndex = 1;

            string str_Name = string.Empty;
            DateTime dt_Start = DateTime.Now;
            DateTime dt_Stop = DateTime.Now;
            TimeSpan palyHot = TimeSpan.Zero;
            string strAction = string.Empty;

            allLogInfo.Clear();
            foreach (DataRow dr in logDs.logTimeDataTable.Rows)
            {
                // rowIndex is incremented first, so the inner scan begins at the row just after
                // dr.
                rowIndex++;
                str_Name = dr[3].ToString();
                strAction = dr[2].ToString().ToLower();
                if ((strAction != "open") && (strAction != "start"))
                {
                    continue;
                }
                try
                {
                    DateTime.TryParse(dr[0].ToString(), out dt_Start);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                for (int i = rowIndex; i < logDs.logTimeDataTable.Rows.Count; i++)
                {
                    DataRow drStop = logDs.logTimeDataTable.Rows[i];
                    if (drStop[3].ToString() != str_Name)
                    {
                        continue;
                    }

                    strAction = drStop[2].ToString().ToLower();

                    if ((strAction == "open") || (strAction == "start"))
                    {
                        break;
                    }
                    if ((strAction != "close") && (strAction != "stop"))
                    {
                        continue;
                    }

                    // A start row with an empty timestamp never forms a record.
                    if (dr[0].ToString() == "")
                    {
                        continue;
                    }
                    try
                    {
                        DateTime.TryParse(drStop[0].ToString(), out dt_Stop);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                    palyHot = dt_Stop - dt_Start;

                    if (dt_Stop.Ticks - dt_Start.Ticks < 0)
                    {
                        continue;
                    }
                    // Record layout: index, file name, start text, duration, result, full path.
                    // getLVItemAfterFilyer and the count tab read these positions.
                    List<string> lstr = new List<string>();
                    lstr.Add(listvIndex.ToString());
                    try
                    {
                        // If the path text cannot be reduced to a file name, the whole text is
                        // used instead.
                        lstr.Add(Path.GetFileName(dr[3].ToString()));
                    }
                    catch
                    {
                        lstr.Add(dr[3].ToString());
                    }
                    lstr.Add(dr[0].ToString());
                    lstr.Add(palyHot.ToString());
                    lstr.Add(dr[4].ToString());
                    lstr.Add(dr[3].ToString());
                    allLogInfo.Add(lstr);
                    listvIndex++;
                    // Only the first qualifying stop is used for each start row.
                    break;
                }
            }

            ListViewItem[] lvis = new ListViewItem[allLogInfo.Count];
            int i1 = 0;
            foreach (var lstr in allLogInfo)
            {
                ListViewItem lvi = new ListViewItem(lstr[0]);
                ListViewItem.ListViewSubItem lvsi1 = new ListViewItem.ListViewSubItem();
                lvsi1.Text = lstr[1];
                lvi.SubItems.Add(lvsi1);
                ListViewItem.ListViewSubItem lvsi2 = new ListViewItem.ListViewSubItem();
                lvsi2.Text = lstr[2];
                lvi.SubItems.Add(lvsi2);
                ListViewItem.ListViewSubItem lvsi3 = new ListViewItem.ListViewSubItem();
                lvsi3.Text = lstr[3];
                lvi.SubItems.Add(lvsi3);
                ListViewItem.ListViewSubItem lvsi4 = new ListViewItem.ListViewSubItem();
                lvsi4.Text = lstr[4];
                lvi.SubItems.Add(lvsi4);
                ListViewItem.ListViewSubItem lvsi5 = new ListViewItem.ListViewSubItem();
                lvsi5.Text = lstr[5];
                lvi.SubItems.Add(lvsi5);
                lvis[i1] = lvi;
                i1++;
            }
            lstvLook.Items.Clear();
            lstvLook.Items.AddRange(lvis);
        }

        private void PrintDocumentInit()
        {
            pdDocument = new PrintDocument();
            pdDocument.PrintPage += new PrintPageEventHandler(pdDocument_PrintPage);
        }

        //打印事件
        private void pdDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Prints lstLog one cell per line, each preceded by its column label: six labels cycle
            // on the look tab and five on the count tab, matching the cells per row. The page
            // title is strArrExcel[0] for both tabs, followed by the current time.
            string[] arr = new string[] { strArrExcel[1],
                strArrExcel[2],strArrExcel[3],strArrExcel[4],
                strArrExcel[5],strArrExcel[6]};

            string[] arrstai = new string[] { strArrExcelStai[1],
                strArrExcelStai[2],strArrExcelStai[3],strArrExcelStai[4],strArrExcelStai[5]};
            
            string str = "TAB date：" + DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss");
            // Cell lines start 30 units above and left of the margin box; the title sits 80 units
            // above it.
            int xpos = e.MarginBounds.Left - 30;
            int ypos = e.MarginBounds.Top - 30;
            // The label cycle starts at linesPrinted, so a page that begins mid-row still pairs
            // each value with its own label. For example, resuming at entry 8 on the look tab
            // picks arr[8 % 6] = arr[2].
            int xstr = linesPrinted;
            int ystr = 0;
            e.Graphics.DrawString(strArrExcel[0], new Font("Arial", 22),
                Brushes.Black, e.MarginBounds.Left + 180,
                e.MarginBounds.Top - 80);
            e.Graphics.DrawString(str,
               new Font("Arial", 10), Brushes.Black, e.MarginBounds.Left + 320,
                e.MarginBounds.Top - 45);
            while (linesPrinted < lstLog.Count)
            {
                if (tabItem == 0)
                {
                    str = arr[xstr % 6];
                    // The value is placed 20 units per label character to the right of the label's
                    // start. For example, a 4-character label puts the value at xpos + 80.
                    ystr = str.Length * 20 + xpos;
                    e.Graphics.DrawString(str, new Font("Arial", 12),
                       Brushes.Black, xpos, ypos);
                    e.Graphics.DrawString(lstLog[linesPrinted++],
                       new Font("Arial", 12), Brushes.Black, ystr, ypos);
                    ypos += 25;
                    xstr++;
                }
                else
                {
                    str = arrstai[xstr % 5];
                    ystr = str.Length * 20 + xpos;
                    e.Graphics.DrawString(str, new Font("Arial", 12),
                       Brushes.Black, xpos, ypos);
                    e.Graphics.DrawString(lstLog[linesPrinted++],
                       new Font("Arial", 12), Brushes.Black, ystr, ypos);
                    ypos += 25;
                    xstr++;
                }
                // When the line position passes 80 units above the page bottom, the page ends and
                // linesPrinted keeps its place for the next PrintPage call.
                if (ypos > e.PageBounds.Height - 80)
                {
                    e.HasMorePages = true;  //指示打印文档是否有多个页面
                    return;
                }
            }
            // Reset after the last page, so a later preview or print starts from the first entry.
            linesPrinted = 0;
            e.HasMorePages = false;
        }


        //临时保存日志条目到List<string>
        private bool TempSaveLog()
        {
            // Flattens the selected tab's grid row by row into lstLog, taking every sub-item in
            // order, so a look row adds six strings and a count row adds five. The list is reused
            // and cleared first. It returns false only if reading the items throws; an empty grid
            // returns true.
            if (lstLog == null)
            {
                lstLog=new List<string>() ;
            }
            else
            {
                lstLog.Clear();
            }

            try
            {
                // This reads the selected tab directly; both callers copy the same index into
                // tabItem just before calling.
                if (tabcLog.SelectedIndex == 0)
                {
                    foreach (ListViewItem lvi in lstvLook.Items)
                    {
                        for (int i = 0; i < lvi.SubItems.Count; i++)
                        {
                            string str = lvi.SubItems[i].Text.ToString();
                            lstLog.Add(str);
                        }
                    }
                }
                else
                {
                    foreach (ListViewItem lvi in lstvCount.Items)
                    {
                        for (int i = 0; i < lvi.SubItems.Count; i++)
                        {
                            string str = lvi.SubItems[i].Text.ToString();
                            lstLog.Add(str);
                        }
                    }
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        private void bkSaveLog_DoWork(object sender, DoWorkEventArgs e)
        {    //异步保存到excel文件
            // Runs on the worker thread and writes lstLog to strEmialFile in two Excel sessions.
            // The first creates a workbook, adds a sheet and saves a copy; the second reopens that
            // file, adds a sheet, fills it and saves. An empty lstLog writes no file, and any
            // exception is shown as a message.
            try
            {
                if ((lstLog == null)||(lstLog.Count==0))
                {
                    return;
                }
                Application xApp = new ApplicationClass();
                Workbook xBook = xApp.Application.Workbooks.Add(true);
                //创建新的Sheet 
                object missing = System.Reflection.Missing.Value;
                xBook.Worksheets.Add(missing, missing, missing, missing);
                // SaveCopyAs writes the workbook to the target path so the second session can open
                // it by name.
                xBook.SaveCopyAs(strEmialFile);
                
                // Only the instance started by this method is closed; other Excel windows are left alone.
                xBook.Close(false, missing, missing);
                xApp.Quit();

                Application xApp2 = new ApplicationClass();
                object objNothing = System.Reflection.Missing.Value;
                // A second Excel instance opens the saved file with every optional argument left
                // as Missing.
                Workbook xBook2 = xApp2.Application.Workbooks.Open(strEmialFile, objNothing, objNothing, objNothing,
                objNothing, objNothing, objNothing, objNothing, objNothing, objNothing,
                objNothing, objNothing, objNothing, objNothing, objNothing);
                Worksheet xSheet =(Worksheet)xBook2.Worksheets.Add(objNothing, objNothing, objNothing, objNothing);
                // Sheet layout: row 1 holds the merged title, row 2 the merged export time, row 3
                // the column labels, and data starts at row 4.
                if (tabItem == 0)
                {
                    string[] arr = strArrExcel;
                    // The widths are set through row-1 cells but apply to whole columns: 4, 15,
                    // 15, 8, 4 and 50 characters.
                    xSheet.Range[xApp2.Cells[1, 1], xApp2.Cells[1, 1]].ColumnWidth = 4;
                    xSheet.Range[xApp2.Cells[1, 2], xApp2.Cells[1, 3]].ColumnWidth = 15;
                    xSheet.Range[xApp2.Cells[1, 4], xApp2.Cells[1, 4]].ColumnWidth = 8;
                    xSheet.Range[xApp2.Cells[1, 5], xApp2.Cells[1, 5]].ColumnWidth = 4;
                    xSheet.Range[xApp2.Cells[1, 6], xApp2.Cells[1, 6]].ColumnWidth = 50;
                    xSheet.Range[xApp2.Cells[1, 1], xApp2.Cells[1, 6]].MergeCells = true;
                    xSheet.Range[xApp2.Cells[1, 1], xApp2.Cells[1, 6]].RowHeight = 25;
                    xSheet.Range[xApp2.Cells[1, 1], xApp2.Cells[1, 6]].Font.Size = 20;
                    xSheet.Range[xApp2.Cells[1, 1], xApp2.Cells[1, 6]].HorizontalAlignment
                       = XlHAlign.xlHAlignCenter;
                    xSheet.Range[xApp2.Cells[2, 1], xApp2.Cells[2, 6]].MergeCells = true;
                    xSheet.Range[xApp2.Cells[2, 1], xApp2.Cells[2, 6]].RowHeight = 20;
                    xSheet.Range[xApp2.Cells[2, 1], xApp2.Cells[2, 6]].HorizontalAlignment
                       = XlHAlign.xlHAlignLeft;
                    xSheet.Range[xApp2.Cells[2, 1], xApp2.Cells[2, 6]].Font.Size = 15;
                    xSheet.Cells[1, 1] = arr[0];
                    xSheet.Cells[2, 1] = "TAB date：" + DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss");
                    for (int i = 1; i < 7; i++)
                    {
                        xSheet.Cells[3, i] = arr[i];//生成列名
                    }
                    int ystr = 3;
                    int xstr = 1;
                    int cellindex = 11;
                    // Entry i goes to row 4 + i / 6, column 1 + i % 6. For example, i = 7 lands at
                    // row 5, column 2, the second cell of the second data row.
                    for (int i = 0; i < lstLog.Count; i++)
                    {
                        cellindex++;
                        if (i % 6 == 0)
                        {
                            ystr++;
                        }
                        if (xstr > 6)
                        {
                            xstr = 1;
                        }
                        string str = lstLog[i].ToString();
                        xSheet.Cells[ystr, xstr] = str;
                        xstr++;
                    }
                }
                else
                {
                    string[] arr = strArrExcelStai;
                    xSheet.Range[xApp2.Cells[1, 1], xApp2.Cells[1, 1]].ColumnWidth = 4;
                    // The count layout uses five columns, 4, 10, 10, 10 and 70 characters wide.
                    xSheet.Range[xApp2.Cells[1, 2], xApp2.Cells[1, 3]].ColumnWidth = 10;
                    xSheet.Range[xApp2.Cells[1, 4], xApp2.Cells[1, 4]].ColumnWidth = 10;
                    xSheet.Range[xApp2.Cells[1, 5], xApp2.Cells[1, 5]].ColumnWidth = 70;
                    xSheet.Range[xApp2.Cells[1, 1], xApp2.Cells[1, 5]].MergeCells = true;
                    xSheet.Range[xApp2.Cells[1, 1], xApp2.Cells[1, 5]].RowHeight = 25;
                    xSheet.Range[xApp2.Cells[1, 1], xApp2.Cells[1, 5]].Font.Size = 20;
                    xSheet.Range[xApp2.Cells[1, 1], xApp2.Cells[1, 5]].HorizontalAlignment
                       = XlHAlign.xlHAlignCenter;
                    xSheet.Range[xApp2.Cells[2, 1], xApp2.Cells[2, 5]].MergeCells = true;
                    xSheet.Range[xApp2.Cells[2, 1], xApp2.Cells[2, 5]].RowHeight = 20;
                    xSheet.Range[xApp2.Cells[2, 1], xApp2.Cells[2, 5]].HorizontalAlignment
                       = XlHAlign.xlHAlignLeft;
                    xSheet.Range[xApp2.Cells[2, 1], xApp2.Cells[2, 5]].Font.Size = 15;
                    xSheet.Cells[1, 1] = arr[0];
                    xSheet.Cells[2, 1] = "TAB date：" + DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss");
                    for (int i = 1; i < 6; i++)
                    {
                        xSheet.Cells[3, i] = arr[i];//生成列名
                    }
                    int ystr = 3;
                    int xstr = 1;
                    int cellindex = 11;
                    // This is the same walk with five cells per row: i = 7 lands at row 5, column
                    // 3.
                    for (int i = 0; i < lstLog.Count; i++)
                    {
                        cellindex++;
                        if (i % 5 == 0)
                        {
                            ystr++;
                        }
                        if (xstr > 5)
                        {
                            xstr = 1;
                        }
                        string str = lstLog[i].ToString();
                        xSheet.Cells[ystr, xstr] = str;
                        xstr++;
                    }
                }
                // Alerts are turned off so Excel raises no prompts during the save and close.
                xApp2.Application.DisplayAlerts = false;//关闭警告
                xBook2.Save();
                xBook2.Close(false, objNothing, objNothing);                
                xApp2.Quit();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        private void winLogForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (newThread != null && newThread.IsAlive)
            {
                newThread.Abort();
                newThread = null;
            }

            // Closing the form drops all loaded rows from the data set.
            if (logDs != null)
            {
                logDs.Clear();
            }
            if (waitForm != null)
            {
                waitForm.Dispose();
            }
        }

        private delegate void lstvInsertItemdc();
        private delegate void lstvInsertItemds(DataRow[] drs);

        private void ContentChanged(object sender, EventArgs e)
        {
            // Wired to the file text box and all four interval pickers, so each keystroke or
            // picker change re-filters the visible tab.
            refreshListView();
            return;
        }

        private List<ListViewItem> getLVItemAfterFilyer()
        {
            // Returns fresh items, renumbered from 1, for the records that pass both optional
            // filters. The file filter is a case-sensitive substring test on the file name (record
            // field 1), not the full path, and an empty text matches every record. The interval
            // joins each date picker's text with its time picker's text and includes both ends.
            string filename = txtFile.Text;
            DateTime start = DateTime.Now;
            DateTime end = DateTime.Now;
            DateTime nowdt = DateTime.Now;
            // If either joined text fails to parse, TryParse leaves that bound at
            // DateTime.MinValue.
            DateTime.TryParse(dtIntervalStart.Text + " " + timeIntervalStart.Text, out start);
            DateTime.TryParse(dtIntervalStop.Text + " " + timeIntervalStop.Text, out end);
            List<ListViewItem> tempItemList = new List<ListViewItem>();

            int listvindex = 0;
            foreach (var lstr in allLogInfo)
            {
                if ((chbFile.Checked == true) && (!lstr[1].Contains(filename)))
                {
                    continue;
                }
                if (chbDateInterval.Checked == true)
                {
                    try
                    {
                        // Start texts longer than 20 characters lose their last two characters
                        // before parsing. A text that still won't parse gives DateTime.MinValue,
                        // so the record is excluded unless the start bound is also MinValue.
                        if (lstr[2].Length > 20)
                        {
                            DateTime.TryParse(lstr[2].Substring(0, lstr[2].Length - 2), out nowdt);
                        }
                        else
                        {
                            DateTime.TryParse(lstr[2].Substring(0, lstr[2].Length), out nowdt);
                        }
                    }
                    catch
                    {
                        continue;
                    }
                    if ((nowdt < start) || (nowdt > end))
                    {
                        continue;
                    }
                }
                listvindex++;
                ListViewItem lvi = new ListViewItem(listvindex.ToString());
                ListViewItem.ListViewSubItem lvsi1 = new ListViewItem.ListViewSubItem();
                lvsi1.Text = lstr[1];
                lvi.SubItems.Add(lvsi1);
                ListViewItem.ListViewSubItem lvsi2 = new ListViewItem.ListViewSubItem();
                lvsi2.Text = lstr[2];
                lvi.SubItems.Add(lvsi2);
                ListViewItem.ListViewSubItem lvsi3 = new ListViewItem.ListViewSubItem();
                lvsi3.Text = lstr[3];
                lvi.SubItems.Add(lvsi3);
                ListViewItem.ListViewSubItem lvsi4 = new ListViewItem.ListViewSubItem();
                lvsi4.Text = lstr[4];
                lvi.SubItems.Add(lvsi4);
                ListViewItem.ListViewSubItem lvsi5 = new ListViewItem.ListViewSubItem();
                lvsi5.Text = lstr[5];
                lvi.SubItems.Add(lvsi5);
                tempItemList.Add(lvi);
            }
            return tempItemList;
        }

    }
}
