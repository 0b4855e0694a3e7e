// Stand-in for Microsoft Excel's automation interface (Microsoft.Office.Interop.Excel): Excel is a
// host program that cannot be installed on this machine. No spreadsheet engine is rebuilt. The
// stand-in keeps cell values in memory and saves a workbook as plain text, the values of its
// active sheet one row a line, tab between cells. It can open only a file it has saved
// itself while this program runs. That is enough for the play-log export
// (PopForm/LogView.cs), which saves a workbook, opens it again, fills a new sheet and saves it.
// The application can be made, shown and quit, and Workbooks.Add makes a new workbook
// (FunctionClass/MSExcel.cs); no window opens, and the application and workbook calls are
// noted in office.log beside the exe (Core's StandIn). Any other file (a real .xls/.xlsx, as
// FunctionClass/MSExcel.cs opens to render it) and every rendering call (CopyPicture) throw a
// COMException "Office is not installed (stand-in)", which the callers catch as a failed open
// or output.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
    public interface _Application
    {
        Application Application { get; }
        Workbooks Workbooks { get; }
        /// <summary>All cells of the active sheet of the active workbook.</summary>
        Range Cells { get; }
        bool Visible { get; set; }
        bool DisplayAlerts { get; set; }
        void Quit();
    }

    public interface Application : _Application
    {
    }

    /// <summary>An Excel instance without a window: its open workbooks, the last one active.</summary>
    public class ApplicationClass : Application
    {
        private readonly Workbooks workbooks;
        internal readonly List<WorkbookClass> Books = new List<WorkbookClass>();
        internal WorkbookClass ActiveBook;
        private bool visible;

        public ApplicationClass()
        {
            workbooks = new Workbooks(this);
            StandIn.Note("Excel Application");
        }

        public Application Application
        {
            get { return this; }
        }

        public Workbooks Workbooks
        {
            get { return workbooks; }
        }

        public Range Cells
        {
            get
            {
                if (ActiveBook == null)
                    throw new COMException("No workbook is open.", unchecked((int)0x800A03EC));
                return ActiveBook.Active.Cells;
            }
        }

        public bool Visible
        {
            get { return visible; }
            set
            {
                StandIn.Note("Excel Visible = {0}", value);
                visible = value;
            }
        }

        /// <summary>The stand-in never asks anything, so this switch only keeps its value.</summary>
        public bool DisplayAlerts { get; set; } = true;

        /// <summary>Drops every open workbook unsaved.</summary>
        public void Quit()
        {
            StandIn.Note("Excel Quit");
            Books.Clear();
            ActiveBook = null;
        }

        internal void Activate(WorkbookClass book)
        {
            if (!Books.Contains(book))
                Books.Add(book);
            ActiveBook = book;
        }

        internal void Remove(WorkbookClass book)
        {
            Books.Remove(book);
            if (ActiveBook == book)
                ActiveBook = Books.Count > 0 ? Books[Books.Count - 1] : null;
        }
    }

    public sealed class Workbooks
    {
        private readonly ApplicationClass app;

        internal Workbooks(ApplicationClass app)
        {
            this.app = app;
        }

        /// <summary>A new workbook with one empty sheet, made the active one.</summary>
        public Workbook Add(object Template)
        {
            StandIn.Note("Excel Workbooks.Add");
            WorkbookClass book = new WorkbookClass(app, null);
            book.AddSheet();
            app.Activate(book);
            return book;
        }

        /// <summary>
        /// Opens a file this stand-in has saved in this run: its lines become the rows of the one
        /// sheet. Any other file throws, since only a real Excel can read it.
        /// </summary>
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format,
            object Password, object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin,
            object Delimiter, object Editable, object Notify, object Converter, object AddToMru,
            object Local, object CorruptLoad)
        {
            StandIn.Note("Excel Workbooks.Open {0}", Filename);
            string full = TextBook.FullPath(Filename);
            if (full == null || !File.Exists(full))
                throw new COMException("'" + Filename + "' could not be found.", unchecked((int)0x800A03EC));
            if (!TextBook.IsOwn(full))
                throw StandIn.NotInstalled("Excel cannot open '" + Filename + "'");
            WorkbookClass book = new WorkbookClass(app, full);
            WorksheetClass sheet = book.AddSheet();
            TextBook.Read(full, sheet);
            app.Activate(book);
            return book;
        }
    }

    public interface _Workbook
    {
        /// <summary>The active sheet, as a Worksheet.</summary>
        object ActiveSheet { get; }
        Sheets Worksheets { get; }
        void Activate();
        void Close(object SaveChanges, object Filename, object RouteWorkbook);
        /// <summary>Writes the active sheet to the file the workbook was opened from.</summary>
        void Save();
        /// <summary>Writes the active sheet to Filename; the workbook keeps its own file.</summary>
        void SaveCopyAs(object Filename);
    }

    public interface Workbook : _Workbook
    {
    }

    internal sealed class WorkbookClass : Workbook
    {
        private readonly ApplicationClass app;
        private readonly Sheets sheets;
        private readonly List<WorksheetClass> list = new List<WorksheetClass>();
        private string fullName;
        internal WorksheetClass Active;

        internal WorkbookClass(ApplicationClass app, string fullName)
        {
            this.app = app;
            this.fullName = fullName;
            sheets = new Sheets(this);
        }

        /// <summary>Adds an empty sheet before the active one and makes it active.</summary>
        internal WorksheetClass AddSheet()
        {
            WorksheetClass sheet = new WorksheetClass();
            int at = Active == null ? list.Count : list.IndexOf(Active);
            list.Insert(at, sheet);
            Active = sheet;
            return sheet;
        }

        public object ActiveSheet
        {
            get { return Active; }
        }

        public Sheets Worksheets
        {
            get { return sheets; }
        }

        public void Activate()
        {
            StandIn.Note("Excel Workbook.Activate");
            app.Activate(this);
        }

        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            if (SaveChanges is bool && (bool)SaveChanges)
            {
                string name = Filename as string;
                if (!string.IsNullOrEmpty(name))
                    fullName = TextBook.FullPath(name);
                Save();
            }
            app.Remove(this);
        }

        public void Save()
        {
            if (fullName == null)
                throw new COMException("The workbook has no file name to save to.", unchecked((int)0x800A03EC));
            TextBook.Write(fullName, Active);
        }

        public void SaveCopyAs(object Filename)
        {
            string full = TextBook.FullPath(Filename as string);
            if (full == null)
                throw new COMException("'" + Filename + "' is not a file name.", unchecked((int)0x800A03EC));
            TextBook.Write(full, Active);
        }
    }

    public sealed class Sheets
    {
        private readonly WorkbookClass book;

        internal Sheets(WorkbookClass book)
        {
            this.book = book;
        }

        /// <summary>Adds one empty sheet before the active one, makes it active and returns it.</summary>
        public object Add(object Before, object After, object Count, object Type)
        {
            return book.AddSheet();
        }
    }

    public interface _Worksheet
    {
        /// <summary>Range[Cell1, Cell2]: the cells from one corner to the other.</summary>
        RangeIndexer Range { get; }
        Range get_Range(object Cell1, object Cell2);
        Range Cells { get; }
        Range UsedRange { get; }
        Shapes Shapes { get; }
    }

    public interface Worksheet : _Worksheet
    {
    }

    /// <summary>One sheet: its cell values and the column widths and row heights set on it.</summary>
    internal sealed class WorksheetClass : Worksheet
    {
        internal const int MaxRows = 1048576;
        internal const int MaxColumns = 16384;
        /// <summary>Default column width in characters, and row height in points.</summary>
        internal const double DefaultColumnWidth = 8.43;
        internal const double DefaultRowHeight = 15;

        internal readonly Dictionary<long, object> Values = new Dictionary<long, object>();
        internal readonly Dictionary<int, double> ColumnWidths = new Dictionary<int, double>();
        internal readonly Dictionary<int, double> RowHeights = new Dictionary<int, double>();
        internal readonly List<int[]> Merged = new List<int[]>();
        private readonly RangeIndexer indexer;
        private readonly Shapes shapes = new Shapes();

        internal WorksheetClass()
        {
            indexer = new RangeIndexer(this);
        }

        internal static long Key(int row, int column)
        {
            return ((long)row << 16) | (uint)column;
        }

        internal object GetValue(int row, int column)
        {
            object v;
            return Values.TryGetValue(Key(row, column), out v) ? v : null;
        }

        internal void SetValue(int row, int column, object value)
        {
            if (row < 1 || column < 1 || row > MaxRows || column > MaxColumns)
                throw new COMException("Cell reference out of the sheet.", unchecked((int)0x800A03EC));
            if (value == null || value is Missing || (value is string && ((string)value).Length == 0))
                Values.Remove(Key(row, column));
            else
                Values[Key(row, column)] = value;
        }

        /// <summary>Bounds of the cells holding a value as {top, left, bottom, right}; null when none.</summary>
        internal int[] ValueBounds()
        {
            if (Values.Count == 0)
                return null;
            int top = int.MaxValue, left = int.MaxValue, bottom = 0, right = 0;
            foreach (long key in Values.Keys)
            {
                int row = (int)(key >> 16);
                int column = (int)(key & 0xFFFF);
                top = Math.Min(top, row);
                left = Math.Min(left, column);
                bottom = Math.Max(bottom, row);
                right = Math.Max(right, column);
            }
            return new int[] { top, left, bottom, right };
        }

        public RangeIndexer Range
        {
            get { return indexer; }
        }

        public Range get_Range(object Cell1, object Cell2)
        {
            return indexer[Cell1, Cell2];
        }

        public Range Cells
        {
            get { return new Range(this, 1, 1, MaxRows, MaxColumns); }
        }

        public Range UsedRange
        {
            get
            {
                int[] b = ValueBounds();
                return b == null ? new Range(this, 1, 1, 1, 1) : new Range(this, b[0], b[1], b[2], b[3]);
            }
        }

        public Shapes Shapes
        {
            get { return shapes; }
        }
    }

    /// <summary>What Worksheet.Range[Cell1, Cell2] indexes: each corner a Range or an A1 reference.</summary>
    public sealed class RangeIndexer
    {
        private readonly WorksheetClass sheet;

        internal RangeIndexer(WorksheetClass sheet)
        {
            this.sheet = sheet;
        }

        public Range this[object Cell1, object Cell2]
        {
            get
            {
                int[] a = Corners(Cell1);
                int[] b = (Cell2 == null || Cell2 is Missing) ? a : Corners(Cell2);
                return new Range(sheet, Math.Min(a[0], b[0]), Math.Min(a[1], b[1]),
                    Math.Max(a[2], b[2]), Math.Max(a[3], b[3]));
            }
        }

        /// <summary>{top, left, bottom, right} of a Range, or of a reference like "C7" or "A1:F20".</summary>
        private static int[] Corners(object cell)
        {
            Range range = cell as Range;
            if (range != null)
                return new int[] { range.Row, range.Column, range.LastRow, range.LastColumn };
            string text = cell as string;
            if (text != null)
            {
                string[] parts = text.Replace("$", "").Split(':');
                if (parts.Length <= 2)
                {
                    int[] first = ParseA1(parts[0]);
                    int[] last = parts.Length == 2 ? ParseA1(parts[1]) : first;
                    if (first != null && last != null)
                        return new int[] { first[0], first[1], last[0], last[1] };
                }
            }
            throw new COMException("'" + cell + "' is not a cell reference.", unchecked((int)0x800A03EC));
        }

        /// <summary>"AB12" to {row 12, column 28}; null when it is not such a reference.</summary>
        private static int[] ParseA1(string reference)
        {
            string s = reference.Trim().ToUpperInvariant();
            int i = 0, column = 0;
            while (i < s.Length && s[i] >= 'A' && s[i] <= 'Z')
            {
                column = column * 26 + (s[i] - 'A' + 1);
                i++;
                if (column > WorksheetClass.MaxColumns)
                    return null;
            }
            int row;
            if (i == 0 || i == s.Length || !int.TryParse(s.Substring(i), NumberStyles.None, CultureInfo.InvariantCulture, out row)
                || row < 1 || row > WorksheetClass.MaxRows)
                return null;
            return new int[] { row, column };
        }
    }

    /// <summary>
    /// A block of cells of one sheet. Indexing it [row, column] (1-based, from its top-left)
    /// gives one cell as a Range, or sets that cell's value. Formats the text file cannot hold
    /// (merge, alignment, font size) only keep their value.
    /// </summary>
    public sealed class Range
    {
        private enum Counting { Cells, Rows, Columns }

        private readonly WorksheetClass sheet;
        private readonly int top, left, bottom, right;
        private readonly Counting counting;
        private readonly Font font = new Font();
        private object horizontalAlignment;

        internal Range(WorksheetClass sheet, int top, int left, int bottom, int right)
            : this(sheet, top, left, bottom, right, Counting.Cells)
        {
        }

        private Range(WorksheetClass sheet, int top, int left, int bottom, int right, Counting counting)
        {
            this.sheet = sheet;
            this.top = top;
            this.left = left;
            this.bottom = bottom;
            this.right = right;
            this.counting = counting;
        }

        internal int LastRow
        {
            get { return bottom; }
        }

        internal int LastColumn
        {
            get { return right; }
        }

        public object this[object RowIndex, object ColumnIndex]
        {
            get
            {
                int row = top + Convert.ToInt32(RowIndex, CultureInfo.InvariantCulture) - 1;
                int column = left + Convert.ToInt32(ColumnIndex, CultureInfo.InvariantCulture) - 1;
                return new Range(sheet, row, column, row, column);
            }
            set
            {
                int row = top + Convert.ToInt32(RowIndex, CultureInfo.InvariantCulture) - 1;
                int column = left + Convert.ToInt32(ColumnIndex, CultureInfo.InvariantCulture) - 1;
                Range other = value as Range;
                sheet.SetValue(row, column, other != null ? other.sheet.GetValue(other.top, other.left) : value);
            }
        }

        public int Row
        {
            get { return top; }
        }

        public int Column
        {
            get { return left; }
        }

        public Range Rows
        {
            get { return new Range(sheet, top, left, bottom, right, Counting.Rows); }
        }

        public Range Columns
        {
            get { return new Range(sheet, top, left, bottom, right, Counting.Columns); }
        }

        public int Count
        {
            get
            {
                long rows = bottom - top + 1, columns = right - left + 1;
                switch (counting)
                {
                    case Counting.Rows:
                        return (int)rows;
                    case Counting.Columns:
                        return (int)columns;
                    default:
                        return (int)Math.Min(rows * columns, int.MaxValue);
                }
            }
        }

        /// <summary>The top-left cell's value as text, "" when empty.</summary>
        public object Text
        {
            get { return Convert.ToString(sheet.GetValue(top, left), CultureInfo.CurrentCulture) ?? ""; }
        }

        /// <summary>Width in points: each column's width in characters at about 5.25 pt each plus 3.75 pt.</summary>
        public object Width
        {
            get
            {
                double points = 0;
                for (int column = left; column <= right; column++)
                    points += ColumnWidthOf(column) * 5.25 + 3.75;
                return points;
            }
        }

        /// <summary>Height in points, the sum of the row heights.</summary>
        public object Height
        {
            get
            {
                double points = 0;
                for (int row = top; row <= bottom; row++)
                {
                    double h;
                    points += sheet.RowHeights.TryGetValue(row, out h) ? h : WorksheetClass.DefaultRowHeight;
                }
                return points;
            }
        }

        /// <summary>Width in characters of the first column; setting it sets every column of the range.</summary>
        public object ColumnWidth
        {
            get { return ColumnWidthOf(left); }
            set
            {
                double w = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                for (int column = left; column <= right; column++)
                    sheet.ColumnWidths[column] = w;
            }
        }

        /// <summary>Height in points of the first row; setting it sets every row of the range.</summary>
        public object RowHeight
        {
            get
            {
                double h;
                return sheet.RowHeights.TryGetValue(top, out h) ? h : WorksheetClass.DefaultRowHeight;
            }
            set
            {
                double h = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                for (int row = top; row <= bottom; row++)
                    sheet.RowHeights[row] = h;
            }
        }

        /// <summary>Whether this block is merged into one cell; its value stays in the top-left cell.</summary>
        public object MergeCells
        {
            get
            {
                foreach (int[] m in sheet.Merged)
                    if (m[0] == top && m[1] == left && m[2] == bottom && m[3] == right)
                        return true;
                return false;
            }
            set
            {
                sheet.Merged.RemoveAll(m => m[0] <= bottom && m[2] >= top && m[1] <= right && m[3] >= left);
                if (Convert.ToBoolean(value, CultureInfo.InvariantCulture))
                    sheet.Merged.Add(new int[] { top, left, bottom, right });
            }
        }

        public object HorizontalAlignment
        {
            get { return horizontalAlignment; }
            set { horizontalAlignment = value; }
        }

        public Font Font
        {
            get { return font; }
        }

        public object Select()
        {
            return true;
        }

        public object CopyPicture(XlPictureAppearance Appearance, XlCopyPictureFormat Format)
        {
            throw StandIn.NotInstalled("Excel cannot draw a picture of cells");
        }

        private double ColumnWidthOf(int column)
        {
            double w;
            return sheet.ColumnWidths.TryGetValue(column, out w) ? w : WorksheetClass.DefaultColumnWidth;
        }
    }

    public sealed class Font
    {
        /// <summary>Font size in points; kept only.</summary>
        public object Size { get; set; } = 11.0;
    }

    /// <summary>The drawings on a sheet: the stand-in's sheets hold none.</summary>
    public sealed class Shapes
    {
        internal Shapes()
        {
        }

        public int Count
        {
            get { return 0; }
        }

        public ShapeRange get_Range(object Index)
        {
            throw new COMException("The sheet has no drawing " + Index + ".", unchecked((int)0x800A03EC));
        }
    }

    public interface ShapeRange
    {
        float Left { get; }
        float Top { get; }
        float Width { get; }
        float Height { get; }
    }

    public enum XlHAlign
    {
        xlHAlignLeft,
        xlHAlignCenter,
    }

    public enum XlPictureAppearance
    {
        xlScreen,
    }

    public enum XlCopyPictureFormat
    {
        xlPicture,
    }

    /// <summary>
    /// The stand-in's file format: the active sheet's values from A1 down to the last used row
    /// and column, one row a line ending in CR LF, cells separated by a tab, empty cells at a
    /// row's end left out, UTF-8 without a byte-order mark. A value holding a tab, quote or line
    /// break is quoted, its quotes doubled. The files saved in this run are remembered; only
    /// those can be opened again.
    /// </summary>
    internal static class TextBook
    {
        private static readonly HashSet<string> own = new HashSet<string>(StringComparer.Ordinal);

        internal static string FullPath(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            try
            {
                return Path.GetFullPath(name);
            }
            catch (Exception)
            {
                return null;
            }
        }

        internal static bool IsOwn(string full)
        {
            lock (own)
                return own.Contains(full);
        }

        internal static void Write(string full, WorksheetClass sheet)
        {
            StringBuilder text = new StringBuilder();
            int[] b = sheet.ValueBounds();
            if (b != null)
            {
                for (int row = 1; row <= b[2]; row++)
                {
                    int last = 0;
                    for (int column = 1; column <= b[3]; column++)
                        if (sheet.GetValue(row, column) != null)
                            last = column;
                    for (int column = 1; column <= last; column++)
                    {
                        if (column > 1)
                            text.Append('\t');
                        text.Append(Quote(Convert.ToString(sheet.GetValue(row, column), CultureInfo.CurrentCulture) ?? ""));
                    }
                    text.Append("\r\n");
                }
            }
            File.WriteAllText(full, text.ToString(), new UTF8Encoding(false));
            lock (own)
                own.Add(full);
        }

        internal static void Read(string full, WorksheetClass sheet)
        {
            string text = File.ReadAllText(full, new UTF8Encoding(false));
            int row = 1, column = 1, i = 0;
            StringBuilder cell = new StringBuilder();
            while (i < text.Length)
            {
                char c = text[i];
                if (c == '"' && cell.Length == 0)
                {
                    // A quoted value: up to the next lone quote, doubled quotes standing for one.
                    i++;
                    while (i < text.Length)
                    {
                        if (text[i] == '"')
                        {
                            if (i + 1 < text.Length && text[i + 1] == '"')
                            {
                                cell.Append('"');
                                i += 2;
                                continue;
                            }
                            i++;
                            break;
                        }
                        cell.Append(text[i++]);
                    }
                    continue;
                }
                if (c == '\t' || c == '\r' || c == '\n')
                {
                    sheet.SetValue(row, column, cell.ToString());
                    cell.Length = 0;
                    if (c == '\t')
                    {
                        column++;
                    }
                    else
                    {
                        if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                            i++;
                        row++;
                        column = 1;
                    }
                    i++;
                    continue;
                }
                cell.Append(c);
                i++;
            }
            if (cell.Length > 0)
                sheet.SetValue(row, column, cell.ToString());
        }

        private static string Quote(string value)
        {
            if (value.IndexOfAny(new char[] { '\t', '"', '\r', '\n' }) < 0)
                return value;
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }
    }
}
