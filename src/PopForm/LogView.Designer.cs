namespace elvelia.PopForm
{
    partial class LogView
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogView));
            this.chbFile = new System.Windows.Forms.CheckBox();
            this.chbDateInterval = new System.Windows.Forms.CheckBox();
            this.txtFile = new System.Windows.Forms.TextBox();
            this.dtIntervalStart = new System.Windows.Forms.DateTimePicker();
            this.dtIntervalStop = new System.Windows.Forms.DateTimePicker();
            this.timeIntervalStart = new System.Windows.Forms.DateTimePicker();
            this.timeIntervalStop = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.tabcLog = new System.Windows.Forms.TabControl();
            this.tabpLook = new System.Windows.Forms.TabPage();
            this.lstvLook = new System.Windows.Forms.ListView();
            this.colhIndex = new System.Windows.Forms.ColumnHeader();
            this.colhName = new System.Windows.Forms.ColumnHeader();
            this.colhStartDt = new System.Windows.Forms.ColumnHeader();
            this.colhDtLenght = new System.Windows.Forms.ColumnHeader();
            this.colhPlayState = new System.Windows.Forms.ColumnHeader();
            this.colhFilePath = new System.Windows.Forms.ColumnHeader();
            this.tabpCount = new System.Windows.Forms.TabPage();
            this.lstvCount = new System.Windows.Forms.ListView();
            this.colhCountIndex = new System.Windows.Forms.ColumnHeader();
            this.colhCountFileName = new System.Windows.Forms.ColumnHeader();
            this.colhPlayCount = new System.Windows.Forms.ColumnHeader();
            this.colhTime = new System.Windows.Forms.ColumnHeader();
            this.colhFile = new System.Windows.Forms.ColumnHeader();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.printDocument = new System.Drawing.Printing.PrintDocument();
            this.printPreviewDialog = new System.Windows.Forms.PrintPreviewDialog();
            this.bkSaveLog = new System.ComponentModel.BackgroundWorker();
            this.ccToolStrip1 = new System.Windows.Forms.ToolStrip();
            this.fbtnOpen = new System.Windows.Forms.ToolStripButton();
            this.fbtnSave = new System.Windows.Forms.ToolStripButton();
            this.fbtnPrint = new System.Windows.Forms.ToolStripButton();
            this.fbtnSet = new System.Windows.Forms.ToolStripButton();
            this.tabcLog.SuspendLayout();
            this.tabpLook.SuspendLayout();
            this.tabpCount.SuspendLayout();
            this.ccToolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // chbFile
            // 
            this.chbFile.AutoSize = true;
            this.chbFile.Location = new System.Drawing.Point(14, 44);
            this.chbFile.Name = "chbFile";
            this.chbFile.Size = new System.Drawing.Size(71, 17);
            this.chbFile.TabIndex = 2;
            this.chbFile.Tag = "file";
            this.chbFile.Text = "meida file";
            this.chbFile.UseVisualStyleBackColor = true;
            this.chbFile.CheckedChanged += new System.EventHandler(this.chbFile_CheckedChanged);
            // 
            // chbDateInterval
            // 
            this.chbDateInterval.AutoSize = true;
            this.chbDateInterval.Location = new System.Drawing.Point(14, 102);
            this.chbDateInterval.Name = "chbDateInterval";
            this.chbDateInterval.Size = new System.Drawing.Size(87, 17);
            this.chbDateInterval.TabIndex = 2;
            this.chbDateInterval.Tag = "date";
            this.chbDateInterval.Text = "date interval";
            this.chbDateInterval.UseVisualStyleBackColor = true;
            this.chbDateInterval.CheckedChanged += new System.EventHandler(this.chbDateInterval_CheckedChanged);
            // 
            // txtFile
            // 
            this.txtFile.Enabled = false;
            this.txtFile.Location = new System.Drawing.Point(31, 68);
            this.txtFile.Name = "txtFile";
            this.txtFile.Size = new System.Drawing.Size(415, 20);
            this.txtFile.TabIndex = 3;
            this.txtFile.TextChanged += new System.EventHandler(this.ContentChanged);
            // 
            // dtIntervalStart
            // 
            this.dtIntervalStart.CustomFormat = "yyyy-MM-dd";
            this.dtIntervalStart.Enabled = false;
            this.dtIntervalStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtIntervalStart.Location = new System.Drawing.Point(31, 126);
            this.dtIntervalStart.MinDate = new System.DateTime(2012, 1, 1, 0, 0, 0, 0);
            this.dtIntervalStart.Name = "dtIntervalStart";
            this.dtIntervalStart.Size = new System.Drawing.Size(104, 20);
            this.dtIntervalStart.TabIndex = 4;
            this.dtIntervalStart.Value = new System.DateTime(2013, 11, 4, 14, 18, 0, 0);
            this.dtIntervalStart.ValueChanged += new System.EventHandler(this.ContentChanged);
            // 
            // dtIntervalStop
            // 
            this.dtIntervalStop.CustomFormat = "yyyy-MM-dd";
            this.dtIntervalStop.Enabled = false;
            this.dtIntervalStop.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtIntervalStop.Location = new System.Drawing.Point(268, 127);
            this.dtIntervalStop.MinDate = new System.DateTime(2012, 1, 1, 0, 0, 0, 0);
            this.dtIntervalStop.Name = "dtIntervalStop";
            this.dtIntervalStop.Size = new System.Drawing.Size(104, 20);
            this.dtIntervalStop.TabIndex = 4;
            this.dtIntervalStop.ValueChanged += new System.EventHandler(this.ContentChanged);
            // 
            // timeIntervalStart
            // 
            this.timeIntervalStart.CustomFormat = "HH:mm:ss";
            this.timeIntervalStart.Enabled = false;
            this.timeIntervalStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.timeIntervalStart.Location = new System.Drawing.Point(140, 126);
            this.timeIntervalStart.MinDate = new System.DateTime(2012, 1, 1, 0, 0, 0, 0);
            this.timeIntervalStart.Name = "timeIntervalStart";
            this.timeIntervalStart.ShowUpDown = true;
            this.timeIntervalStart.Size = new System.Drawing.Size(104, 20);
            this.timeIntervalStart.TabIndex = 4;
            this.timeIntervalStart.ValueChanged += new System.EventHandler(this.ContentChanged);
            // 
            // timeIntervalStop
            // 
            this.timeIntervalStop.CustomFormat = "HH:mm:ss";
            this.timeIntervalStop.Enabled = false;
            this.timeIntervalStop.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.timeIntervalStop.Location = new System.Drawing.Point(378, 127);
            this.timeIntervalStop.MinDate = new System.DateTime(2012, 1, 1, 0, 0, 0, 0);
            this.timeIntervalStop.Name = "timeIntervalStop";
            this.timeIntervalStop.ShowUpDown = true;
            this.timeIntervalStop.Size = new System.Drawing.Size(104, 20);
            this.timeIntervalStop.TabIndex = 4;
            this.timeIntervalStop.ValueChanged += new System.EventHandler(this.ContentChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Enabled = false;
            this.label1.Location = new System.Drawing.Point(251, 131);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(11, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "-";
            // 
            // tabcLog
            // 
            this.tabcLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabcLog.Controls.Add(this.tabpLook);
            this.tabcLog.Controls.Add(this.tabpCount);
            this.tabcLog.Location = new System.Drawing.Point(9, 160);
            this.tabcLog.Name = "tabcLog";
            this.tabcLog.Padding = new System.Drawing.Point(15, 6);
            this.tabcLog.SelectedIndex = 0;
            this.tabcLog.Size = new System.Drawing.Size(919, 351);
            this.tabcLog.TabIndex = 6;
            this.tabcLog.SelectedIndexChanged += new System.EventHandler(this.tabcLog_SelectedIndexChanged);
            // 
            // tabpLook
            // 
            this.tabpLook.Controls.Add(this.lstvLook);
            this.tabpLook.Location = new System.Drawing.Point(4, 28);
            this.tabpLook.Name = "tabpLook";
            this.tabpLook.Padding = new System.Windows.Forms.Padding(3);
            this.tabpLook.Size = new System.Drawing.Size(911, 319);
            this.tabpLook.TabIndex = 0;
            this.tabpLook.Text = "look";
            this.tabpLook.UseVisualStyleBackColor = true;
            // 
            // lstvLook
            // 
            this.lstvLook.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstvLook.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colhIndex,
            this.colhName,
            this.colhStartDt,
            this.colhDtLenght,
            this.colhPlayState,
            this.colhFilePath});
            this.lstvLook.Font = new System.Drawing.Font("Tahoma", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstvLook.FullRowSelect = true;
            this.lstvLook.GridLines = true;
            this.lstvLook.Location = new System.Drawing.Point(0, 0);
            this.lstvLook.Name = "lstvLook";
            this.lstvLook.Size = new System.Drawing.Size(910, 315);
            this.lstvLook.TabIndex = 0;
            this.lstvLook.UseCompatibleStateImageBehavior = false;
            this.lstvLook.View = System.Windows.Forms.View.Details;
            // 
            // colhIndex
            // 
            this.colhIndex.Text = "";
            this.colhIndex.Width = 46;
            // 
            // colhName
            // 
            this.colhName.Text = "name";
            this.colhName.Width = 127;
            // 
            // colhStartDt
            // 
            this.colhStartDt.Text = "start dt";
            this.colhStartDt.Width = 144;
            // 
            // colhDtLenght
            // 
            this.colhDtLenght.Text = "dt lenght";
            this.colhDtLenght.Width = 97;
            // 
            // colhPlayState
            // 
            this.colhPlayState.Text = "play state";
            this.colhPlayState.Width = 86;
            // 
            // colhFilePath
            // 
            this.colhFilePath.Text = "file path";
            this.colhFilePath.Width = 393;
            // 
            // tabpCount
            // 
            this.tabpCount.Controls.Add(this.lstvCount);
            this.tabpCount.Location = new System.Drawing.Point(4, 28);
            this.tabpCount.Name = "tabpCount";
            this.tabpCount.Padding = new System.Windows.Forms.Padding(3);
            this.tabpCount.Size = new System.Drawing.Size(911, 319);
            this.tabpCount.TabIndex = 1;
            this.tabpCount.Text = "count";
            this.tabpCount.UseVisualStyleBackColor = true;
            // 
            // lstvCount
            // 
            this.lstvCount.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstvCount.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colhCountIndex,
            this.colhCountFileName,
            this.colhPlayCount,
            this.colhTime,
            this.colhFile});
            this.lstvCount.Font = new System.Drawing.Font("Tahoma", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstvCount.FullRowSelect = true;
            this.lstvCount.GridLines = true;
            this.lstvCount.Location = new System.Drawing.Point(0, 0);
            this.lstvCount.Name = "lstvCount";
            this.lstvCount.Size = new System.Drawing.Size(910, 319);
            this.lstvCount.TabIndex = 1;
            this.lstvCount.UseCompatibleStateImageBehavior = false;
            this.lstvCount.View = System.Windows.Forms.View.Details;
            // 
            // colhCountIndex
            // 
            this.colhCountIndex.Text = "";
            // 
            // colhCountFileName
            // 
            this.colhCountFileName.Text = "file name";
            this.colhCountFileName.Width = 122;
            // 
            // colhPlayCount
            // 
            this.colhPlayCount.Text = "play count";
            this.colhPlayCount.Width = 124;
            // 
            // colhTime
            // 
            this.colhTime.Text = "times";
            this.colhTime.Width = 164;
            // 
            // colhFile
            // 
            this.colhFile.Text = "path";
            this.colhFile.Width = 345;
            // 
            // printPreviewDialog
            // 
            this.printPreviewDialog.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.printPreviewDialog.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.printPreviewDialog.ClientSize = new System.Drawing.Size(400, 300);
            this.printPreviewDialog.Enabled = true;
            this.printPreviewDialog.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog.Icon")));
            this.printPreviewDialog.Name = "printPreviewDialog";
            this.printPreviewDialog.Visible = false;
            // 
            // bkSaveLog
            // 
            this.bkSaveLog.WorkerSupportsCancellation = true;
            this.bkSaveLog.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bkSaveLog_DoWork);
            // 
            // ccToolStrip1
            // 
            this.ccToolStrip1.BackColor = System.Drawing.Color.Transparent;
            this.ccToolStrip1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ccToolStrip1.BackgroundImage")));
            this.ccToolStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ccToolStrip1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ccToolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.ccToolStrip1.ImageScalingSize = new System.Drawing.Size(30, 30);
            this.ccToolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fbtnOpen,
            this.fbtnSave,
            this.fbtnPrint,
            this.fbtnSet});
            this.ccToolStrip1.Location = new System.Drawing.Point(0, 0);
            this.ccToolStrip1.Name = "ccToolStrip1";
            this.ccToolStrip1.Size = new System.Drawing.Size(928, 31);
            this.ccToolStrip1.TabIndex = 9;
            // 
            // fbtnOpen
            // 
            this.fbtnOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.fbtnOpen.Image = ((System.Drawing.Image)(resources.GetObject("fbtnOpen.Image")));
            this.fbtnOpen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.fbtnOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.fbtnOpen.Margin = new System.Windows.Forms.Padding(12, 1, 0, 2);
            this.fbtnOpen.Name = "fbtnOpen";
            this.fbtnOpen.Size = new System.Drawing.Size(31, 28);
            this.fbtnOpen.Tag = "open";
            this.fbtnOpen.Click += new System.EventHandler(this.btn_Click);
            // 
            // fbtnSave
            // 
            this.fbtnSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.fbtnSave.Image = ((System.Drawing.Image)(resources.GetObject("fbtnSave.Image")));
            this.fbtnSave.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.fbtnSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.fbtnSave.Margin = new System.Windows.Forms.Padding(12, 1, 0, 2);
            this.fbtnSave.Name = "fbtnSave";
            this.fbtnSave.Size = new System.Drawing.Size(31, 28);
            this.fbtnSave.Tag = "save";
            this.fbtnSave.Click += new System.EventHandler(this.btn_Click);
            // 
            // fbtnPrint
            // 
            this.fbtnPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.fbtnPrint.Image = ((System.Drawing.Image)(resources.GetObject("fbtnPrint.Image")));
            this.fbtnPrint.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.fbtnPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.fbtnPrint.Margin = new System.Windows.Forms.Padding(12, 1, 0, 2);
            this.fbtnPrint.Name = "fbtnPrint";
            this.fbtnPrint.Size = new System.Drawing.Size(31, 28);
            this.fbtnPrint.Tag = "print";
            this.fbtnPrint.Click += new System.EventHandler(this.btn_Click);
            // 
            // fbtnSet
            // 
            this.fbtnSet.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.fbtnSet.Image = ((System.Drawing.Image)(resources.GetObject("fbtnSet.Image")));
            this.fbtnSet.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.fbtnSet.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.fbtnSet.Margin = new System.Windows.Forms.Padding(12, 1, 0, 2);
            this.fbtnSet.Name = "fbtnSet";
            this.fbtnSet.Size = new System.Drawing.Size(31, 28);
            this.fbtnSet.Tag = "set";
            this.fbtnSet.Click += new System.EventHandler(this.btn_Click);
            // 
            // LogView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(213)))), ((int)(((byte)(235)))));
            this.ClientSize = new System.Drawing.Size(928, 511);
            this.Controls.Add(this.tabcLog);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.chbFile);
            this.Controls.Add(this.dtIntervalStart);
            this.Controls.Add(this.chbDateInterval);
            this.Controls.Add(this.txtFile);
            this.Controls.Add(this.dtIntervalStop);
            this.Controls.Add(this.timeIntervalStop);
            this.Controls.Add(this.timeIntervalStart);
            this.Controls.Add(this.ccToolStrip1);
            this.Font = new System.Drawing.Font("Tahoma", 8F);
            this.Name = "LogView";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "winLogForm";
            this.Load += new System.EventHandler(this.winLogForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.winLogForm_FormClosing);
            this.tabcLog.ResumeLayout(false);
            this.tabpLook.ResumeLayout(false);
            this.tabpCount.ResumeLayout(false);
            this.ccToolStrip1.ResumeLayout(false);
            this.ccToolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox chbFile;
        private System.Windows.Forms.CheckBox chbDateInterval;
        private System.Windows.Forms.TextBox txtFile;
        private System.Windows.Forms.DateTimePicker dtIntervalStart;
        private System.Windows.Forms.DateTimePicker dtIntervalStop;
        private System.Windows.Forms.DateTimePicker timeIntervalStart;
        private System.Windows.Forms.DateTimePicker timeIntervalStop;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabControl tabcLog;
        private System.Windows.Forms.TabPage tabpLook;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Drawing.Printing.PrintDocument printDocument;
        private System.Windows.Forms.PrintPreviewDialog printPreviewDialog;
        private System.Windows.Forms.ToolStrip ccToolStrip1;
        private System.Windows.Forms.ToolStripButton fbtnOpen;
        private System.Windows.Forms.ToolStripButton fbtnSave;
        private System.Windows.Forms.ToolStripButton fbtnPrint;
        private System.Windows.Forms.ToolStripButton fbtnSet;
        private System.ComponentModel.BackgroundWorker bkSaveLog;
        private System.Windows.Forms.TabPage tabpCount;
        private System.Windows.Forms.ListView lstvLook;
        private System.Windows.Forms.ColumnHeader colhIndex;
        private System.Windows.Forms.ColumnHeader colhName;
        private System.Windows.Forms.ColumnHeader colhStartDt;
        private System.Windows.Forms.ColumnHeader colhDtLenght;
        private System.Windows.Forms.ColumnHeader colhPlayState;
        private System.Windows.Forms.ColumnHeader colhFilePath;
        private System.Windows.Forms.ListView lstvCount;
        private System.Windows.Forms.ColumnHeader colhCountIndex;
        private System.Windows.Forms.ColumnHeader colhCountFileName;
        private System.Windows.Forms.ColumnHeader colhPlayCount;
        private System.Windows.Forms.ColumnHeader colhTime;
        private System.Windows.Forms.ColumnHeader colhFile;
    }
}
