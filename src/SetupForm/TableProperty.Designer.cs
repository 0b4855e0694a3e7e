namespace elvelia.SetupForm
{
    partial class TableProperty
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panelTable = new System.Windows.Forms.Panel();
            this.btnForeColor = new elvelia.CControl.flatButton();
            this.cboSize = new System.Windows.Forms.ComboBox();
            this.cboFont = new System.Windows.Forms.ComboBox();
            this.txtBoxTableName = new System.Windows.Forms.TextBox();
            this.tableTitle = new System.Windows.Forms.Label();
            this.numColSum = new System.Windows.Forms.NumericUpDown();
            this.lblColNum = new System.Windows.Forms.Label();
            this.numRowSum = new System.Windows.Forms.NumericUpDown();
            this.lblRowNum = new System.Windows.Forms.Label();
            this.numLockRow = new System.Windows.Forms.NumericUpDown();
            this.numLockColumn = new System.Windows.Forms.NumericUpDown();
            this.lockRow = new System.Windows.Forms.Label();
            this.lockColumn = new System.Windows.Forms.Label();
            this.btnSure = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panelCell = new System.Windows.Forms.Panel();
            this.btnCellBcColor = new System.Windows.Forms.Button();
            this.btnCellfColor = new System.Windows.Forms.Button();
            this.lblCellBack = new System.Windows.Forms.Label();
            this.lblCellFore = new System.Windows.Forms.Label();
            this.numCellHeight = new System.Windows.Forms.NumericUpDown();
            this.numCellWidth = new System.Windows.Forms.NumericUpDown();
            this.lblCellHeigt = new System.Windows.Forms.Label();
            this.lblCellWidth = new System.Windows.Forms.Label();
            this.col = new System.Windows.Forms.ColorDialog();
            this.panelTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numColSum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRowSum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLockRow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLockColumn)).BeginInit();
            this.panelCell.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCellHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCellWidth)).BeginInit();
            this.SuspendLayout();
            // 
            // panelTable
            // 
            this.panelTable.Controls.Add(this.btnForeColor);
            this.panelTable.Controls.Add(this.cboSize);
            this.panelTable.Controls.Add(this.cboFont);
            this.panelTable.Controls.Add(this.txtBoxTableName);
            this.panelTable.Controls.Add(this.tableTitle);
            this.panelTable.Controls.Add(this.numColSum);
            this.panelTable.Controls.Add(this.lblColNum);
            this.panelTable.Controls.Add(this.numRowSum);
            this.panelTable.Controls.Add(this.lblRowNum);
            this.panelTable.Controls.Add(this.numLockRow);
            this.panelTable.Controls.Add(this.numLockColumn);
            this.panelTable.Controls.Add(this.lockRow);
            this.panelTable.Controls.Add(this.lockColumn);
            this.panelTable.Location = new System.Drawing.Point(7, 5);
            this.panelTable.Name = "panelTable";
            this.panelTable.Size = new System.Drawing.Size(209, 197);
            this.panelTable.TabIndex = 1;
            this.panelTable.Visible = false;
            // 
            // btnForeColor
            // 
            this.btnForeColor.BackColor = System.Drawing.Color.Red;
            this.btnForeColor.bVisText = false;
            this.btnForeColor.Font = new System.Drawing.Font("Tahoma", 8F);
            this.btnForeColor.Location = new System.Drawing.Point(162, 53);
            this.btnForeColor.Name = "btnForeColor";
            this.btnForeColor.Size = new System.Drawing.Size(35, 21);
            this.btnForeColor.TabIndex = 24;
            this.btnForeColor.Click += new System.EventHandler(this.btnForeColor_Click);
            // 
            // cboSize
            // 
            this.cboSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSize.FormattingEnabled = true;
            this.cboSize.Items.AddRange(new object[] {
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "14",
            "16",
            "20",
            "24",
            "32",
            "64",
            "100",
            "120",
            "150",
            "200",
            "250"});
            this.cboSize.Location = new System.Drawing.Point(107, 53);
            this.cboSize.Name = "cboSize";
            this.cboSize.Size = new System.Drawing.Size(49, 21);
            this.cboSize.TabIndex = 25;
            // 
            // cboFont
            // 
            this.cboFont.BackColor = System.Drawing.SystemColors.Window;
            this.cboFont.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFont.DropDownWidth = 200;
            this.cboFont.FormattingEnabled = true;
            this.cboFont.Location = new System.Drawing.Point(14, 53);
            this.cboFont.Name = "cboFont";
            this.cboFont.Size = new System.Drawing.Size(87, 21);
            this.cboFont.TabIndex = 23;
            // 
            // txtBoxTableName
            // 
            this.txtBoxTableName.Location = new System.Drawing.Point(82, 19);
            this.txtBoxTableName.Name = "txtBoxTableName";
            this.txtBoxTableName.Size = new System.Drawing.Size(117, 21);
            this.txtBoxTableName.TabIndex = 22;
            // 
            // tableTitle
            // 
            this.tableTitle.AutoSize = true;
            this.tableTitle.Location = new System.Drawing.Point(18, 22);
            this.tableTitle.Name = "tableTitle";
            this.tableTitle.Size = new System.Drawing.Size(58, 14);
            this.tableTitle.TabIndex = 21;
            this.tableTitle.Text = "tableTitle";
            // 
            // numColSum
            // 
            this.numColSum.Location = new System.Drawing.Point(138, 84);
            this.numColSum.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numColSum.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numColSum.Name = "numColSum";
            this.numColSum.Size = new System.Drawing.Size(61, 21);
            this.numColSum.TabIndex = 18;
            this.numColSum.Tag = "1";
            this.numColSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numColSum.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // lblColNum
            // 
            this.lblColNum.AutoSize = true;
            this.lblColNum.Location = new System.Drawing.Point(18, 88);
            this.lblColNum.Name = "lblColNum";
            this.lblColNum.Size = new System.Drawing.Size(114, 14);
            this.lblColNum.TabIndex = 16;
            this.lblColNum.Text = "Number of Columns";
            // 
            // numRowSum
            // 
            this.numRowSum.Location = new System.Drawing.Point(138, 109);
            this.numRowSum.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numRowSum.Name = "numRowSum";
            this.numRowSum.Size = new System.Drawing.Size(61, 21);
            this.numRowSum.TabIndex = 17;
            this.numRowSum.Tag = "2";
            this.numRowSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numRowSum.Value = new decimal(new int[] {
            12,
            0,
            0,
            0});
            // 
            // lblRowNum
            // 
            this.lblRowNum.AutoSize = true;
            this.lblRowNum.Location = new System.Drawing.Point(18, 112);
            this.lblRowNum.Name = "lblRowNum";
            this.lblRowNum.Size = new System.Drawing.Size(98, 14);
            this.lblRowNum.TabIndex = 15;
            this.lblRowNum.Text = "Number of Rows";
            // 
            // numLockRow
            // 
            this.numLockRow.Location = new System.Drawing.Point(138, 167);
            this.numLockRow.Name = "numLockRow";
            this.numLockRow.Size = new System.Drawing.Size(61, 21);
            this.numLockRow.TabIndex = 20;
            this.numLockRow.Tag = "2";
            this.numLockRow.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // numLockColumn
            // 
            this.numLockColumn.Location = new System.Drawing.Point(138, 142);
            this.numLockColumn.Name = "numLockColumn";
            this.numLockColumn.Size = new System.Drawing.Size(61, 21);
            this.numLockColumn.TabIndex = 19;
            this.numLockColumn.Tag = "1";
            this.numLockColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lockRow
            // 
            this.lockRow.AutoSize = true;
            this.lockRow.Location = new System.Drawing.Point(21, 173);
            this.lockRow.Name = "lockRow";
            this.lockRow.Size = new System.Drawing.Size(52, 14);
            this.lockRow.TabIndex = 14;
            this.lockRow.Text = "lockRow";
            // 
            // lockColumn
            // 
            this.lockColumn.AutoSize = true;
            this.lockColumn.Location = new System.Drawing.Point(21, 148);
            this.lockColumn.Name = "lockColumn";
            this.lockColumn.Size = new System.Drawing.Size(68, 14);
            this.lockColumn.TabIndex = 13;
            this.lockColumn.Text = "lockColumn";
            // 
            // btnSure
            // 
            this.btnSure.Location = new System.Drawing.Point(8, 208);
            this.btnSure.Name = "btnSure";
            this.btnSure.Size = new System.Drawing.Size(75, 23);
            this.btnSure.TabIndex = 2;
            this.btnSure.Text = "sure";
            this.btnSure.UseVisualStyleBackColor = true;
            this.btnSure.Click += new System.EventHandler(this.btnSure_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(129, 208);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // panelCell
            // 
            this.panelCell.Controls.Add(this.btnCellBcColor);
            this.panelCell.Controls.Add(this.btnCellfColor);
            this.panelCell.Controls.Add(this.lblCellBack);
            this.panelCell.Controls.Add(this.lblCellFore);
            this.panelCell.Controls.Add(this.numCellHeight);
            this.panelCell.Controls.Add(this.numCellWidth);
            this.panelCell.Controls.Add(this.lblCellHeigt);
            this.panelCell.Controls.Add(this.lblCellWidth);
            this.panelCell.Location = new System.Drawing.Point(7, 27);
            this.panelCell.Name = "panelCell";
            this.panelCell.Size = new System.Drawing.Size(186, 131);
            this.panelCell.TabIndex = 3;
            this.panelCell.Visible = false;
            // 
            // btnCellBcColor
            // 
            this.btnCellBcColor.BackColor = System.Drawing.Color.Black;
            this.btnCellBcColor.FlatAppearance.BorderSize = 0;
            this.btnCellBcColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCellBcColor.Location = new System.Drawing.Point(136, 76);
            this.btnCellBcColor.Name = "btnCellBcColor";
            this.btnCellBcColor.Size = new System.Drawing.Size(35, 20);
            this.btnCellBcColor.TabIndex = 24;
            this.btnCellBcColor.Tag = "1";
            this.btnCellBcColor.UseVisualStyleBackColor = false;
            this.btnCellBcColor.Click += new System.EventHandler(this.btnCellBcColor_Click);
            // 
            // btnCellfColor
            // 
            this.btnCellfColor.BackColor = System.Drawing.Color.White;
            this.btnCellfColor.FlatAppearance.BorderSize = 0;
            this.btnCellfColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCellfColor.Location = new System.Drawing.Point(136, 103);
            this.btnCellfColor.Name = "btnCellfColor";
            this.btnCellfColor.Size = new System.Drawing.Size(35, 20);
            this.btnCellfColor.TabIndex = 25;
            this.btnCellfColor.Tag = "2";
            this.btnCellfColor.UseVisualStyleBackColor = false;
            this.btnCellfColor.Click += new System.EventHandler(this.btnCellfColor_Click);
            // 
            // lblCellBack
            // 
            this.lblCellBack.AutoSize = true;
            this.lblCellBack.Location = new System.Drawing.Point(14, 80);
            this.lblCellBack.Name = "lblCellBack";
            this.lblCellBack.Size = new System.Drawing.Size(85, 14);
            this.lblCellBack.TabIndex = 27;
            this.lblCellBack.Text = "Cell Back Color";
            // 
            // lblCellFore
            // 
            this.lblCellFore.AutoSize = true;
            this.lblCellFore.Location = new System.Drawing.Point(14, 108);
            this.lblCellFore.Name = "lblCellFore";
            this.lblCellFore.Size = new System.Drawing.Size(84, 14);
            this.lblCellFore.TabIndex = 26;
            this.lblCellFore.Text = "Cell Fore Color";
            // 
            // numCellHeight
            // 
            this.numCellHeight.Location = new System.Drawing.Point(115, 37);
            this.numCellHeight.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numCellHeight.Name = "numCellHeight";
            this.numCellHeight.Size = new System.Drawing.Size(61, 21);
            this.numCellHeight.TabIndex = 23;
            this.numCellHeight.Tag = "2";
            this.numCellHeight.Value = new decimal(new int[] {
            24,
            0,
            0,
            0});
            // 
            // numCellWidth
            // 
            this.numCellWidth.Location = new System.Drawing.Point(115, 12);
            this.numCellWidth.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numCellWidth.Name = "numCellWidth";
            this.numCellWidth.Size = new System.Drawing.Size(61, 21);
            this.numCellWidth.TabIndex = 22;
            this.numCellWidth.Tag = "1";
            this.numCellWidth.Value = new decimal(new int[] {
            96,
            0,
            0,
            0});
            // 
            // lblCellHeigt
            // 
            this.lblCellHeigt.AutoSize = true;
            this.lblCellHeigt.Location = new System.Drawing.Point(11, 43);
            this.lblCellHeigt.Name = "lblCellHeigt";
            this.lblCellHeigt.Size = new System.Drawing.Size(65, 14);
            this.lblCellHeigt.TabIndex = 20;
            this.lblCellHeigt.Text = "Cell Height";
            // 
            // lblCellWidth
            // 
            this.lblCellWidth.AutoSize = true;
            this.lblCellWidth.Location = new System.Drawing.Point(11, 17);
            this.lblCellWidth.Name = "lblCellWidth";
            this.lblCellWidth.Size = new System.Drawing.Size(62, 14);
            this.lblCellWidth.TabIndex = 21;
            this.lblCellWidth.Text = "Cell Width";
            // 
            // TableProperty
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(213)))), ((int)(((byte)(235)))));
            this.ClientSize = new System.Drawing.Size(217, 243);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSure);
            this.Controls.Add(this.panelTable);
            this.Controls.Add(this.panelCell);
            this.Font = new System.Drawing.Font("Tahoma", 8.5F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TableProperty";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "winTableProperty";
            this.TopMost = true;
            this.panelTable.ResumeLayout(false);
            this.panelTable.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numColSum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRowSum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLockRow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLockColumn)).EndInit();
            this.panelCell.ResumeLayout(false);
            this.panelCell.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCellHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCellWidth)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panelTable;
        private System.Windows.Forms.NumericUpDown numColSum;
        private System.Windows.Forms.Label lblColNum;
        private System.Windows.Forms.NumericUpDown numRowSum;
        private System.Windows.Forms.Label lblRowNum;
        private System.Windows.Forms.NumericUpDown numLockRow;
        private System.Windows.Forms.NumericUpDown numLockColumn;
        private System.Windows.Forms.Label lockRow;
        private System.Windows.Forms.Label lockColumn;
        private System.Windows.Forms.Button btnSure;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Panel panelCell;
        private System.Windows.Forms.Button btnCellBcColor;
        private System.Windows.Forms.Button btnCellfColor;
        private System.Windows.Forms.Label lblCellBack;
        private System.Windows.Forms.Label lblCellFore;
        private System.Windows.Forms.NumericUpDown numCellHeight;
        private System.Windows.Forms.NumericUpDown numCellWidth;
        private System.Windows.Forms.Label lblCellHeigt;
        private System.Windows.Forms.Label lblCellWidth;
        private System.Windows.Forms.Label tableTitle;
        private System.Windows.Forms.TextBox txtBoxTableName;
        private elvelia.CControl.flatButton btnForeColor;
        private System.Windows.Forms.ComboBox cboSize;
        private System.Windows.Forms.ComboBox cboFont;
        private System.Windows.Forms.ColorDialog col;
    }
}
