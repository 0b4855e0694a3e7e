/*
 * Edits either a table's properties or a single cell's, chosen by btable, which shows one of two
 * panels. The constructor fills the visible panel from ivals and the font and color passed in, and
 * labels it through DataCenter.GetValueByKey. On OK, btnSure_Click writes the results into the
 * public fields and closes with DialogResult.OK, so callers read those fields after the dialog
 * returns. The four int fields change meaning with the mode, and their order differs from the
 * order of ivals.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace elvelia.SetupForm
{
    public partial class TableProperty : Form
    {
        /// <summary>
        /// Table mode: the number of locked columns. Cell mode: the cell width.
        /// </summary>
        public int ixleng;
        /// <summary>
        /// Table mode: the number of locked rows. Cell mode: the cell height.
        /// </summary>
        public int iyleng;
        /// <summary>
        /// Table mode: the number of columns. Cell mode: the packed ARGB value of the btnCellfColor
        /// color.
        /// </summary>
        public int ixnum;
        /// <summary>
        /// Table mode: the number of rows. Cell mode: the packed ARGB value of the btnCellBcColor
        /// color.
        /// </summary>
        public int iynum;
        public string tableName;
        public Font tableNameFont;
        public Color tableNameColor;

        /// <summary>
        /// ivals needs at least four entries. In table mode they are columns, rows, locked columns
        /// and locked rows. In cell mode they are width, height, and the ARGB colors for
        /// btnCellfColor and btnCellBcColor. In table mode ivals[0] comes back as ixnum and
        /// ivals[2] as ixleng, so the output does not follow the input order.
        /// </summary>
        public TableProperty(bool btable, string tableName, int[] ivals, Font tableNameFont, Color tableNameColor)
        {
            InitializeComponent();
            //==========基本信息=============
            this.panelTable.Visible = btable;
            this.panelCell.Visible = !btable;
            //----------表格信息---------
            if (btable)
            {
                this.Text = DataCenter.GetValueByKey("tableproperty", 3);
                this.tableTitle.Text = DataCenter.GetValueByKey("tabletitle", 3);
                this.lblColNum.Text = DataCenter.GetValueByKey("columns", 3);
                this.lblRowNum.Text = DataCenter.GetValueByKey("rows", 3);
                this.lockColumn.Text = DataCenter.GetValueByKey("lockColumn", 3);
                this.lockRow.Text = DataCenter.GetValueByKey("lockRow", 3);
                this.txtBoxTableName.Text = tableName;

                this.numColSum.Value = (decimal)DataCenter.GetControlValue(this.numColSum, ivals[0]);
                this.numRowSum.Value = (decimal)DataCenter.GetControlValue(this.numRowSum, ivals[1]);
                this.numLockColumn.Value = (decimal)DataCenter.GetControlValue(this.numLockColumn, ivals[2]);
                this.numLockRow.Value = (decimal)DataCenter.GetControlValue(this.numLockRow, ivals[3]);
                this.tableNameFont = tableNameFont;
                this.tableNameColor = tableNameColor;
                this.btnForeColor.BackColor = tableNameColor;
                
                InstalledFontCollection fonts = new InstalledFontCollection();
                string s;
                // Both branches store fontFamily.Name, so the list holds each installed family
                // under its Name. GetName(1033), the US English name, only feeds the comparison.
                foreach (FontFamily fontFamily in fonts.Families)
                {
                    s = fontFamily.GetName(1033);
                    if (s == fontFamily.Name)
                    {
                        s = fontFamily.Name;
                    }
                    else
                    {
                        s = fontFamily.Name;
                    }
                    cboFont.Items.Add(s);
                }
                fonts.Dispose();
                // These texts set the starting selection. The size text is formatted with the
                // current culture, the same culture float.Parse uses in btnSure_Click.
                cboFont.Text = tableNameFont.FontFamily.Name;
                cboSize.Text = tableNameFont.Size.ToString();
            }
            else
            {
                this.Text = DataCenter.GetValueByKey("cellproperty", 3);
                this.lblCellWidth.Text = DataCenter.GetValueByKey("cellwidth", 3);
                this.lblCellHeigt.Text = DataCenter.GetValueByKey("cellheight", 3);
                this.lblCellBack.Text = DataCenter.GetValueByKey("backcolor", 3);
                this.lblCellFore.Text = DataCenter.GetValueByKey("forecolor", 3);

                this.numCellWidth.Value = (decimal)DataCenter.GetControlValue(this.numCellWidth, ivals[0]);
                this.numCellHeight.Value = (decimal)DataCenter.GetControlValue(this.numCellHeight, ivals[1]);
                // Color.FromArgb(int) takes the packed ARGB form that ToArgb returns in
                // btnSure_Click, so the cell colors round-trip unchanged.
                this.btnCellfColor.BackColor = Color.FromArgb(ivals[2]);
                this.btnCellBcColor.BackColor = Color.FromArgb(ivals[3]);
            }

            this.btnSure.Text = DataCenter.GetValueByKey("ok", 3);
            this.btnCancel.Text = DataCenter.GetValueByKey("cancel", 3);
        }

        private void btnSure_Click(object sender, EventArgs e)
        {
            if (this.panelTable.Visible)
            {
                ixleng = (int)this.numLockColumn.Value;
                iyleng = (int)this.numLockRow.Value;
                ixnum = (int)this.numColSum.Value;
                iynum = (int)this.numRowSum.Value;
                // Locked counts are capped at the totals. For example, 5 locked columns in a table
                // of 3 columns gives 3.
                if (ixleng > ixnum)
                {
                    ixleng = ixnum;
                }
                if (iyleng > iynum)
                {
                    iyleng = iynum;
                }
                
                this.tableName = txtBoxTableName.Text;
                // A size that is not in the list, such as a fractional one, selects nothing, and
                // the font keeps its own size then.
                this.tableNameFont = new Font(cboFont.Text, cboSize.SelectedIndex < 0 ? tableNameFont.Size : float.Parse(cboSize.Text));
                this.tableNameColor = this.btnForeColor.BackColor;

            }
            else
            {
                // In cell mode, width and height go into the first two fields, and the two colors
                // go into the last two as packed ARGB integers.
                ixleng = (int)this.numCellWidth.Value;
                iyleng = (int)this.numCellHeight.Value;
                ixnum = this.btnCellfColor.BackColor.ToArgb();
                iynum = this.btnCellBcColor.BackColor.ToArgb();
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        private void btnCellBcColor_Click(object sender, EventArgs e)
        {
            ColorDialog col = new ColorDialog();
            // Cancelling leaves the button's color, and with it the cell color, unchanged.
            if (col.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            this.btnCellBcColor.BackColor = col.Color;
        }

        private void btnCellfColor_Click(object sender, EventArgs e)
        {
            ColorDialog col = new ColorDialog();
            if (col.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            this.btnCellfColor.BackColor = col.Color;
        }

        private void btnForeColor_Click(object sender, EventArgs e)
        {
            // The dialog opens on the current color, and cancelling leaves that color as it is.
            col.Color = btnForeColor.BackColor;
            if (col.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            this.btnForeColor.BackColor = col.Color;
        }
    }
}
