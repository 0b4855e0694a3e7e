using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;

namespace elvelia.FunctionClass.ListViewClass
{
    /// <summary>
    /// ListViewItemSorter that orders the rows by the text of one column. Two cells that both
    /// read as numbers (order numbers, play counts), as time spans ("00:01:05", play times) or
    /// as dates and times (start times) are compared as such; any other pair is compared as
    /// text, ignoring case.
    /// </summary>
    public class ListViewColumnSorter : IComparer
    {
        private int iColumn = 0;

        private SortOrder order = SortOrder.None;

        /// <summary>
        /// Column the rows are ordered by.
        /// </summary>
        public int SortColumn
        {
            set { iColumn = value; }
            get { return iColumn; }
        }

        /// <summary>
        /// Ascending, Descending, or None for the order the rows were added in.
        /// </summary>
        public SortOrder Order
        {
            set { order = value; }
            get { return order; }
        }

        public int Compare(object x, object y)
        {
            ListViewItem lx = x as ListViewItem;
            ListViewItem ly = y as ListViewItem;
            int iret = 0;
            if (order != SortOrder.None)
            {
                iret = CompareText(GetText(lx), GetText(ly));
                if (order == SortOrder.Descending)
                {
                    iret = -iret;
                }
            }
            // The list sorts again whenever rows are added while a sorter is set: equal rows,
            // and all rows before the first column click, keep the order they are in.
            if (iret == 0 && lx != null && ly != null)
            {
                iret = lx.Index.CompareTo(ly.Index);
            }
            return iret;
        }

        private string GetText(ListViewItem lvi)
        {
            if (lvi == null || iColumn < 0 || iColumn >= lvi.SubItems.Count)
            {
                return string.Empty;
            }
            return lvi.SubItems[iColumn].Text ?? string.Empty;
        }

        private static int CompareText(string sx, string sy)
        {
            double dx, dy;
            if (double.TryParse(sx, NumberStyles.Float, CultureInfo.InvariantCulture, out dx)
                && double.TryParse(sy, NumberStyles.Float, CultureInfo.InvariantCulture, out dy))
            {
                return dx.CompareTo(dy);
            }
            TimeSpan tx, ty;
            if (sx.Contains(":") && sy.Contains(":")
                && TimeSpan.TryParse(sx, out tx) && TimeSpan.TryParse(sy, out ty))
            {
                return tx.CompareTo(ty);
            }
            DateTime dtx, dty;
            if (DateTime.TryParse(sx, out dtx) && DateTime.TryParse(sy, out dty))
            {
                return dtx.CompareTo(dty);
            }
            return string.Compare(sx, sy, StringComparison.CurrentCultureIgnoreCase);
        }
    }

    /// <summary>
    /// Column-click handler shared by the lists that use ListViewColumnSorter: a click on a new
    /// column sorts by it ascending, a second click on the same column reverses the order.
    /// </summary>
    public static class ListViewHelper
    {
        public static void ListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            ListView lv = sender as ListView;
            if (lv == null)
            {
                return;
            }
            ListViewColumnSorter sorter = lv.ListViewItemSorter as ListViewColumnSorter;
            if (sorter == null)
            {
                return;
            }
            if (e.Column == sorter.SortColumn && sorter.Order != SortOrder.None)
            {
                sorter.Order = sorter.Order == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            }
            else
            {
                sorter.SortColumn = e.Column;
                sorter.Order = SortOrder.Ascending;
            }
            lv.Sort();
        }
    }
}
