namespace elvelia.SetupForm
{
    partial class TableEdit
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
 
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableEdit));
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.ccToolStrip1 = new System.Windows.Forms.ToolStrip();
            this.fbtnProperty1 = new System.Windows.Forms.ToolStripButton();
            this.fbtnCellEdit = new System.Windows.Forms.ToolStripButton();
            this.fbtnSave = new System.Windows.Forms.ToolStripButton();
            this.fbtnOpen = new System.Windows.Forms.ToolStripButton();
            this.fbtnSplit = new System.Windows.Forms.ToolStripButton();
            this.fbtnMerger = new System.Windows.Forms.ToolStripButton();
            this.fbtnFont = new System.Windows.Forms.ToolStripButton();
            this.fbtnForeColor = new System.Windows.Forms.ToolStripButton();
            this.fbtnBackColor = new System.Windows.Forms.ToolStripButton();
            this.fbtnLineColor = new System.Windows.Forms.ToolStripButton();
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
            this.ccToolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Location = new System.Drawing.Point(43, 63);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(100, 21);
            this.textBox1.TabIndex = 26;
            this.textBox1.Visible = false;
            this.textBox1.LostFocus += new System.EventHandler(this.textBox1_LostFocus);
            // 
            // ccToolStrip1
            // 
            this.ccToolStrip1.BackColor = System.Drawing.Color.Transparent;
            this.ccToolStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ccToolStrip1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ccToolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.ccToolStrip1.ImageScalingSize = new System.Drawing.Size(25, 25);
            this.ccToolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fbtnProperty1,
            this.fbtnCellEdit,
            this.fbtnSave,
            this.fbtnOpen,
            this.fbtnSplit,
            this.fbtnMerger,
            this.fbtnFont,
            this.fbtnForeColor,
            this.fbtnBackColor,
            this.fbtnLineColor});
            this.ccToolStrip1.Location = new System.Drawing.Point(0, 0);
            this.ccToolStrip1.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.ccToolStrip1.Name = "ccToolStrip1";
            this.ccToolStrip1.Padding = new System.Windows.Forms.Padding(0);
            this.ccToolStrip1.Size = new System.Drawing.Size(527, 31);
            this.ccToolStrip1.TabIndex = 24;
            // 
            // fbtnProperty1
            // 
            this.fbtnProperty1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.fbtnProperty1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.fbtnProperty1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.fbtnProperty1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.fbtnProperty1.Margin = new System.Windows.Forms.Padding(10, 1, 0, 2);
            this.fbtnProperty1.Name = "fbtnProperty1";
            this.fbtnProperty1.Size = new System.Drawing.Size(23, 28);
            this.fbtnProperty1.Click += new System.EventHandler(this.btnTableProperty_Click);
            // 
            // fbtnCellEdit
            // 
            this.fbtnCellEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.fbtnCellEdit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.fbtnCellEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.fbtnCellEdit.Margin = new System.Windows.Forms.Padding(12, 1, 0, 2);
            this.fbtnCellEdit.Name = "fbtnCellEdit";
            this.fbtnCellEdit.Size = new System.Drawing.Size(23, 28);
            this.fbtnCellEdit.Click += new System.EventHandler(this.btnCellProperty_Click);
            // 
            // fbtnSave
            // 
            this.fbtnSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.fbtnSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.fbtnSave.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.fbtnSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.fbtnSave.Margin = new System.Windows.Forms.Padding(12, 1, 0, 2);
            this.fbtnSave.Name = "fbtnSave";
            this.fbtnSave.Size = new System.Drawing.Size(23, 28);
            this.fbtnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // fbtnOpen
            // 
            this.fbtnOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.fbtnOpen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.fbtnOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.fbtnOpen.Margin = new System.Windows.Forms.Padding(12, 1, 0, 2);
            this.fbtnOpen.Name = "fbtnOpen";
            this.fbtnOpen.Size = new System.Drawing.Size(23, 28);
            this.fbtnOpen.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // fbtnSplit
            // 
            this.fbtnSplit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.fbtnSplit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.fbtnSplit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.fbtnSplit.Margin = new System.Windows.Forms.Padding(12, 1, 0, 2);
            this.fbtnSplit.Name = "fbtnSplit";
            this.fbtnSplit.Size = new System.Drawing.Size(23, 28);
            this.fbtnSplit.Tag = "split";
            this.fbtnSplit.Click += new System.EventHandler(this.btnSplitOrMerger_Click);
            // 
            // fbtnMerger
            // 
            this.fbtnMerger.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.fbtnMerger.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.fbtnMerger.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.fbtnMerger.Margin = new System.Windows.Forms.Padding(12, 1, 0, 2);
            this.fbtnMerger.Name = "fbtnMerger";
            this.fbtnMerger.Size = new System.Drawing.Size(23, 28);
            this.fbtnMerger.Tag = "merger";
            this.fbtnMerger.Click += new System.EventHandler(this.btnSplitOrMerger_Click);
            // 
            // fbtnFont
            // 
            this.fbtnFont.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.fbtnFont.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.fbtnFont.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.fbtnFont.Margin = new System.Windows.Forms.Padding(12, 1, 0, 2);
            this.fbtnFont.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.fbtnFont.Name = "fbtnFont";
            this.fbtnFont.Size = new System.Drawing.Size(23, 28);
            this.fbtnFont.Click += new System.EventHandler(this.btnTextFont_Click);
            // 
            // fbtnForeColor
            // 
            this.fbtnForeColor.BackColor = System.Drawing.Color.Transparent;
            this.fbtnForeColor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.fbtnForeColor.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.fbtnForeColor.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.fbtnForeColor.Margin = new System.Windows.Forms.Padding(12, 1, 0, 2);
            this.fbtnForeColor.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.fbtnForeColor.Name = "fbtnForeColor";
            this.fbtnForeColor.Size = new System.Drawing.Size(23, 28);
            this.fbtnForeColor.Tag = "forCol";
            this.fbtnForeColor.Click += new System.EventHandler(this.btnBakcOrForeOrLineColor_Click);
            // 
            // fbtnBackColor
            // 
            this.fbtnBackColor.BackColor = System.Drawing.Color.Transparent;
            this.fbtnBackColor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.fbtnBackColor.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.fbtnBackColor.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.fbtnBackColor.Margin = new System.Windows.Forms.Padding(12, 2, 0, 1);
            this.fbtnBackColor.Name = "fbtnBackColor";
            this.fbtnBackColor.Size = new System.Drawing.Size(23, 28);
            this.fbtnBackColor.Tag = "bkCol";
            this.fbtnBackColor.Click += new System.EventHandler(this.btnBakcOrForeOrLineColor_Click);
            // 
            // fbtnLineColor
            // 
            this.fbtnLineColor.AutoSize = false;
            this.fbtnLineColor.BackColor = System.Drawing.Color.Transparent;
            this.fbtnLineColor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.fbtnLineColor.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.fbtnLineColor.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.fbtnLineColor.Margin = new System.Windows.Forms.Padding(12, 2, 0, 1);
            this.fbtnLineColor.Name = "fbtnLineColor";
            this.fbtnLineColor.Size = new System.Drawing.Size(23, 28);
            this.fbtnLineColor.Tag = "lineCol";
            this.fbtnLineColor.Click += new System.EventHandler(this.btnBakcOrForeOrLineColor_Click);
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.LargeChange = 1;
            this.vScrollBar1.Location = new System.Drawing.Point(501, 43);
            this.vScrollBar1.Maximum = 10;
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(17, 270);
            this.vScrollBar1.TabIndex = 34;
            this.vScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar1_Scroll);
            // 
            // hScrollBar1
            // 
            this.hScrollBar1.Location = new System.Drawing.Point(21, 313);
            this.hScrollBar1.Maximum = 10;
            this.hScrollBar1.Name = "hScrollBar1";
            this.hScrollBar1.Size = new System.Drawing.Size(480, 17);
            this.hScrollBar1.TabIndex = 35;
            this.hScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar1_Scroll);
            // 
            // TableEdit
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(213)))), ((int)(((byte)(235)))));
            this.ClientSize = new System.Drawing.Size(527, 339);
            this.Controls.Add(this.hScrollBar1);
            this.Controls.Add(this.vScrollBar1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.ccToolStrip1);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 300);
            this.Name = "TableEdit";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Deactivate += new System.EventHandler(this.TableEdit_Deactivate);
            this.Load += new System.EventHandler(this.winTableEdit_Load);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelView_MouseUp);
            this.DoubleClick += new System.EventHandler(this.panelView_DoubleClick);
            this.Activated += new System.EventHandler(this.TableEdit_Activated);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelView_MouseDown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TableEdit_FormClosing);
            this.Resize += new System.EventHandler(this.TableEdit_Resize);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelView_MouseMove);
            this.ccToolStrip1.ResumeLayout(false);
            this.ccToolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.ToolStripButton fbtnProperty1;
        private System.Windows.Forms.ToolStripButton fbtnCellEdit;
        private System.Windows.Forms.ToolStripButton fbtnSave;
        private System.Windows.Forms.ToolStripButton fbtnOpen;
        public System.Windows.Forms.ToolStripButton fbtnSplit;
        private System.Windows.Forms.ToolStripButton fbtnMerger;
        private System.Windows.Forms.ToolStripButton fbtnFont;
        private System.Windows.Forms.ToolStripButton fbtnForeColor;
        private System.Windows.Forms.ToolStripButton fbtnBackColor;
        private System.Windows.Forms.ToolStripButton fbtnLineColor;
        private System.Windows.Forms.ToolStrip ccToolStrip1;
        private System.Windows.Forms.VScrollBar vScrollBar1;
        private System.Windows.Forms.HScrollBar hScrollBar1;
    }
}
