/*
 * Edits a rich-text file in a dialog whose toolbar acts on the selection of a RichTextBox, and
 * saves the text as rtf. Font, size and style changes pass through GetSelFont and SetSelFont, and
 * edits call SetChange, which raises bModefy and bWordChange; ShowSelection mirrors the selection
 * back into the tools. The bLoad flag is shared by the handlers: while it is set, box and tool
 * events caused by loading or by ShowSelection are not taken as edits. The caller reads sFile,
 * bModefy and cBack after the dialog returns; the buttons save through SaveRtf, and closing any
 * other way goes through FormClosing, which decides whether and where to save.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace elvelia.SetupForm
{
    /// <summary>
    /// Rich-text (.rtf) editor, the sibling of TextEdit: font, size, colour, bold, italic,
    /// underline and alignment of the selection, and the back colour of the text (which the rtf
    /// does not hold; the caller keeps it in the matter's "backcolor"). Save, Save as and closing
    /// give DialogResult.OK with sFile; Cancel gives Abort. A new text closed with changes goes to
    /// the run temp folder, as TextEdit's does.
    /// </summary>
    public class RTextEdit : Form
    {
        private System.ComponentModel.IContainer components = null;
        private SaveFileDialog saveFiDig;
        private ColorDialog colorDig;
        private ToolStrip tsTools;
        private ToolStripComboBox tscbFont;
        private ToolStripComboBox tscbSize;
        private ToolStripButton tsbColor;
        private ToolStripButton tsbBold;
        private ToolStripButton tsbItalic;
        private ToolStripButton tsbUnderline;
        private ToolStripSeparator tss1;
        private ToolStripButton tsbLeft;
        private ToolStripButton tsbCenter;
        private ToolStripButton tsbRight;
        private ToolStripSeparator tss2;
        private ToolStripButton tsbBack;
        private Panel panel1;
        private RichTextBox rtext;
        private Button btnSave;
        private Button btnSaveas;
        private Button btnOpen;
        private Button btnCancel;

        /// <summary>
        /// The rtf file; null or empty while a new text has not been saved.
        /// </summary>
        public string sFile = null;

        /// <summary>
        /// The file or the back colour was changed or saved.
        /// </summary>
        public bool bModefy = false;

        /// <summary>
        /// The back colour of the text.
        /// </summary>
        public Color cBack = Color.Black;

        /// <summary>
        /// Set while code, not the user, changes the box or the tools; the handlers return early
        /// while it is set.
        /// </summary>
        private bool bLoad = false;
        /// <summary>
        /// Set by an edit of the text or its format, cleared by a save or an opened file;
        /// FormClosing reads it to choose between an automatic save and the save dialog.
        /// </summary>
        private bool bWordChange = false;
        /// <summary>
        /// The prompt text, looked up by key, that FormClosing shows before an edited existing file
        /// is saved over.
        /// </summary>
        private string _sSaveModifyTip;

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
            this.saveFiDig = new SaveFileDialog();
            this.colorDig = new ColorDialog();
            this.tsTools = new ToolStrip();
            this.tscbFont = new ToolStripComboBox();
            this.tscbSize = new ToolStripComboBox();
            this.tsbColor = new ToolStripButton();
            this.tsbBold = new ToolStripButton();
            this.tsbItalic = new ToolStripButton();
            this.tsbUnderline = new ToolStripButton();
            this.tss1 = new ToolStripSeparator();
            this.tsbLeft = new ToolStripButton();
            this.tsbCenter = new ToolStripButton();
            this.tsbRight = new ToolStripButton();
            this.tss2 = new ToolStripSeparator();
            this.tsbBack = new ToolStripButton();
            this.panel1 = new Panel();
            this.rtext = new RichTextBox();
            this.btnSave = new Button();
            this.btnSaveas = new Button();
            this.btnOpen = new Button();
            this.btnCancel = new Button();
            this.tsTools.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // saveFiDig
            // 
            this.saveFiDig.DefaultExt = "rtf";
            this.saveFiDig.Filter = "*.rtf|*.rtf";
            this.saveFiDig.RestoreDirectory = true;
            // 
            // colorDig
            // 
            this.colorDig.FullOpen = true;
            // 
            // tsTools
            // 
            this.tsTools.GripStyle = ToolStripGripStyle.Hidden;
            this.tsTools.Items.AddRange(new ToolStripItem[] {
                this.tscbFont,
                this.tscbSize,
                this.tsbColor,
                this.tsbBold,
                this.tsbItalic,
                this.tsbUnderline,
                this.tss1,
                this.tsbLeft,
                this.tsbCenter,
                this.tsbRight,
                this.tss2,
                this.tsbBack});
            this.tsTools.Location = new Point(0, 0);
            this.tsTools.Name = "tsTools";
            this.tsTools.Size = new Size(404, 25);
            this.tsTools.TabIndex = 0;
            // 
            // tscbFont
            // 
            this.tscbFont.DropDownStyle = ComboBoxStyle.DropDownList;
            this.tscbFont.Name = "tscbFont";
            this.tscbFont.Size = new Size(120, 25);
            this.tscbFont.SelectedIndexChanged += new EventHandler(this.tscbFont_SelectedIndexChanged);
            // 
            // tscbSize
            // 
            this.tscbSize.Items.AddRange(new object[] {
                "8", "9", "10", "11", "12", "14", "16", "18", "20", "22", "24", "26", "28",
                "32", "36", "40", "48", "56", "64", "72", "96"});
            this.tscbSize.Name = "tscbSize";
            this.tscbSize.Size = new Size(50, 25);
            this.tscbSize.SelectedIndexChanged += new EventHandler(this.tscbSize_SelectedIndexChanged);
            this.tscbSize.KeyPress += new KeyPressEventHandler(this.tscbSize_KeyPress);
            // 
            // tsbColor
            // 
            this.tsbColor.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tsbColor.Name = "tsbColor";
            this.tsbColor.Text = "fontcolor";
            this.tsbColor.Click += new EventHandler(this.tsbColor_Click);
            // 
            // tsbBold
            // 
            this.tsbBold.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tsbBold.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.tsbBold.Name = "tsbBold";
            this.tsbBold.Tag = FontStyle.Bold;
            this.tsbBold.Text = "B";
            this.tsbBold.Click += new EventHandler(this.tsbStyle_Click);
            // 
            // tsbItalic
            // 
            this.tsbItalic.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tsbItalic.Font = new Font("Tahoma", 9F, FontStyle.Italic);
            this.tsbItalic.Name = "tsbItalic";
            this.tsbItalic.Tag = FontStyle.Italic;
            this.tsbItalic.Text = "I";
            this.tsbItalic.Click += new EventHandler(this.tsbStyle_Click);
            // 
            // tsbUnderline
            // 
            this.tsbUnderline.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tsbUnderline.Font = new Font("Tahoma", 9F, FontStyle.Underline);
            this.tsbUnderline.Name = "tsbUnderline";
            this.tsbUnderline.Tag = FontStyle.Underline;
            this.tsbUnderline.Text = "U";
            this.tsbUnderline.Click += new EventHandler(this.tsbStyle_Click);
            // 
            // tsbLeft
            // 
            this.tsbLeft.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tsbLeft.Name = "tsbLeft";
            this.tsbLeft.Tag = HorizontalAlignment.Left;
            this.tsbLeft.Text = "alignleft";
            this.tsbLeft.Click += new EventHandler(this.tsbAlign_Click);
            // 
            // tsbCenter
            // 
            this.tsbCenter.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tsbCenter.Name = "tsbCenter";
            this.tsbCenter.Tag = HorizontalAlignment.Center;
            this.tsbCenter.Text = "aligncenter";
            this.tsbCenter.Click += new EventHandler(this.tsbAlign_Click);
            // 
            // tsbRight
            // 
            this.tsbRight.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tsbRight.Name = "tsbRight";
            this.tsbRight.Tag = HorizontalAlignment.Right;
            this.tsbRight.Text = "alignright";
            this.tsbRight.Click += new EventHandler(this.tsbAlign_Click);
            // 
            // tsbBack
            // 
            this.tsbBack.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tsbBack.Name = "tsbBack";
            this.tsbBack.Text = "backcolor";
            this.tsbBack.Click += new EventHandler(this.tsbBack_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.rtext);
            this.panel1.Location = new Point(4, 30);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(395, 181);
            this.panel1.TabIndex = 1;
            // 
            // rtext
            // 
            this.rtext.BackColor = Color.Black;
            this.rtext.BorderStyle = BorderStyle.None;
            this.rtext.ForeColor = Color.White;
            this.rtext.HideSelection = false;
            this.rtext.Location = new Point(1, 1);
            this.rtext.Name = "rtext";
            this.rtext.ScrollBars = RichTextBoxScrollBars.Vertical;
            this.rtext.Size = new Size(391, 178);
            this.rtext.TabIndex = 1;
            this.rtext.Text = "";
            this.rtext.TextChanged += new EventHandler(this.rtext_TextChanged);
            this.rtext.SelectionChanged += new EventHandler(this.rtext_SelectionChanged);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnSave.Location = new Point(7, 217);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(75, 23);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnSaveas
            // 
            this.btnSaveas.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnSaveas.Location = new Point(107, 217);
            this.btnSaveas.Name = "btnSaveas";
            this.btnSaveas.Size = new Size(75, 23);
            this.btnSaveas.TabIndex = 3;
            this.btnSaveas.Text = "save as";
            this.btnSaveas.UseVisualStyleBackColor = true;
            this.btnSaveas.Click += new EventHandler(this.btnSaveas_Click);
            // 
            // btnOpen
            // 
            this.btnOpen.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnOpen.Location = new Point(207, 217);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new Size(75, 23);
            this.btnOpen.TabIndex = 4;
            this.btnOpen.Text = "open";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new EventHandler(this.btnOpen_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnCancel.Location = new Point(307, 217);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // RTextEdit
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(168, 213, 235);
            this.ClientSize = new Size(404, 242);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tsTools);
            this.Controls.Add(this.btnOpen);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSaveas);
            this.Controls.Add(this.btnSave);
            this.Font = new Font("Tahoma", 9F);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MaximumSize = new Size(1000, 700);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(410, 110);
            this.Name = "RTextEdit";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.TopMost = true;
            this.Shown += new EventHandler(this.RTextEdit_Shown);
            this.FormClosing += new FormClosingEventHandler(this.RTextEdit_FormClosing);
            this.tsTools.ResumeLayout(false);
            this.tsTools.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// back: the text's back colour; sfile: the rtf to edit, null for a new text; iw, ih: the
        /// size of the window the text plays in.
        /// </summary>
        public RTextEdit(Color back, string sfile, int iw, int ih)
        {
            InitializeComponent();
            // While bLoad is true, changes of the box are not taken as user edits.
            bLoad = true;

            this.Text = DataCenter.GetValueByKey("newrtf", 3);
            _sSaveModifyTip = DataCenter.GetValueByKey("exitsave", 3);
            btnSave.Text = DataCenter.GetValueByKey("savefile", 3);
            btnSaveas.Text = DataCenter.GetValueByKey("saveas", 3);
            btnOpen.Text = DataCenter.GetValueByKey("open", 3);
            btnCancel.Text = DataCenter.GetValueByKey("cancel", 3);
            tscbFont.ToolTipText = DataCenter.GetValueByKey("fontname", 3);
            tscbSize.ToolTipText = DataCenter.GetValueByKey("fontsize", 3);
            tsbColor.Text = tsbColor.ToolTipText = DataCenter.GetValueByKey("fontcolor", 3);
            tsbBold.ToolTipText = DataCenter.GetValueByKey("bold", 3);
            tsbItalic.ToolTipText = DataCenter.GetValueByKey("italic", 3);
            tsbUnderline.ToolTipText = DataCenter.GetValueByKey("underline", 3);
            tsbLeft.Text = tsbLeft.ToolTipText = DataCenter.GetValueByKey("alignleft", 3);
            tsbCenter.Text = tsbCenter.ToolTipText = DataCenter.GetValueByKey("aligncenter", 3);
            tsbRight.Text = tsbRight.ToolTipText = DataCenter.GetValueByKey("alignright", 3);
            tsbBack.Text = tsbBack.ToolTipText = DataCenter.GetValueByKey("backcolor", 3);

            // Every installed family name is listed, so ShowSelection can find the selection's
            // family by name; a family not in the list shows as no selection.
            foreach (FontFamily ff in FontFamily.Families)
            {
                tscbFont.Items.Add(ff.Name);
            }

            // A new text starts in the program's font, as a new plain text does.
            rtext.Font = new Font(DataCenter.GetFontName(), DataCenter.iFontSize - 4);
            // back is kept in cBack for the caller and is also the box's back colour, so the text
            // is edited on its own back colour.
            cBack = back;
            rtext.BackColor = cBack;
            // The window is 19 wider and 92 taller than the text box, which is as large as the
            // window the text plays in.
            rtext.Size = new Size(iw, ih);
            // The rtf is loaded once the box has its handle: Mono drops the formatting of a text
            // set before.
            Load += (s, e) => { bLoad = true; LoadRtf(sfile); ShowSelection(); bLoad = false; };
            // For a 400 by 300 play window the dialog becomes 419 by 392.
            Size = new Size(iw + 19, ih + 92);

            // Cleared so that events after construction count as edits; the Load handler sets it
            // again around the file load.
            bLoad = false;
        }

        private void RTextEdit_Shown(object sender, EventArgs e)
        {
            // Only later actions count as changes.
            bModefy = false;
        }

        /// <summary>
        /// Closing by the title bar arrives with no result set by a button. The steps below then
        /// save and set OK; a refused prompt or a cancelled save dialog returns without setting OK,
        /// so no file is handed back.
        /// </summary>
        private void RTextEdit_FormClosing(object sender, FormClosingEventArgs e)
        {
            // OK or Abort means a button has already saved or cancelled.
            if (DialogResult == DialogResult.OK || DialogResult == DialogResult.Abort)
            {
                return;
            }
            // An empty text is not saved.
            if (rtext.TextLength < 1)
            {
                return;
            }
            if (bWordChange)
            {
                // A new text is saved without asking, to the run temp folder; an existing file
                // gets the prompt.
                DialogResult iDg = DialogResult.OK;
                if (sFile != null && sFile.Length > 0)
                {
                    iDg = DataCenter.ShowDig(null, _sSaveModifyTip, 4, 4, this);
                }
                // For an existing file, any answer but OK from the prompt closes without saving.
                if (iDg == DialogResult.OK)
                {
                    SaveRtf(GetFilePath());
                }
            }
            else
            {
                // With no edit the text is still written: a new or opened-but-unsaved text asks
                // for a path, and an existing file is saved over in place.
                if (sFile == null || sFile.Length < 1)
                {
                    saveFiDig.InitialDirectory = DataCenter.m_matterDir;
                    if (saveFiDig.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                    DataCenter.m_matterDir = Path.GetDirectoryName(saveFiDig.FileName);
                    sFile = saveFiDig.FileName;
                }
                SaveRtf(sFile);
            }
            // Reached only after a save, so the caller can take sFile as the text's file.
            bModefy = true;
            DialogResult = DialogResult.OK;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // For a new text SaveRtf asks for a path; a cancelled dialog keeps the editor open.
            if (!SaveRtf(sFile))
            {
                return;
            }
            bModefy = true;
            bWordChange = false;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnSaveas_Click(object sender, EventArgs e)
        {
            // A null path always asks for a file, even when sFile is set; on success sFile points
            // to the new file.
            if (!SaveRtf(null))
            {
                return;
            }
            bModefy = true;
            bWordChange = false;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlgfile = new OpenFileDialog();
            dlgfile.Filter = "*.rtf|*.rtf";
            dlgfile.InitialDirectory = DataCenter.m_matterDir;
            if (dlgfile.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            DataCenter.m_matterDir = Path.GetDirectoryName(dlgfile.FileName);
            LoadRtf(dlgfile.FileName);
            // Freshly opened text is not an edit, but the file is a new one.
            bModefy = true;
            // Cleared after the load because the load's TextChanged ran with bLoad unset and went
            // through SetChange.
            bWordChange = false;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Abort, not Cancel, so FormClosing recognises the button and saves nothing.
            DialogResult = DialogResult.Abort;
            Close();
        }

        private void rtext_TextChanged(object sender, EventArgs e)
        {
            if (bLoad) return;
            SetChange();
        }

        private void rtext_SelectionChanged(object sender, EventArgs e)
        {
            ShowSelection();
        }

        private void tscbFont_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A negative index is the cleared selection that ShowSelection sets for an unlisted
            // family; size and style are kept from the selection.
            if (bLoad || tscbFont.SelectedIndex < 0) return;
            Font font = GetSelFont();
            SetSelFont(tscbFont.Text, font.Size, font.Style);
        }

        private void tscbSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (bLoad) return;
            // SelectedItem is null for a typed size; ApplySize then finds nothing to parse and
            // does nothing.
            ApplySize(tscbSize.SelectedItem as string);
        }

        private void tscbSize_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter applies a typed size.
            if (e.KeyChar != '\r') return;
            ApplySize(tscbSize.Text);
            // Marking the key handled keeps the combo box from processing Enter further.
            e.Handled = true;
        }

        private void tsbColor_Click(object sender, EventArgs e)
        {
            // The dialog opens on the selection's current colour.
            colorDig.Color = rtext.SelectionColor;
            if (colorDig.ShowDialog(this) != DialogResult.OK) return;
            rtext.SelectionColor = colorDig.Color;
            SetChange();
        }

        private void tsbStyle_Click(object sender, EventArgs e)
        {
            // Bold, italic and underline are switched on or off for the selection.
            FontStyle fs = (FontStyle)((ToolStripButton)sender).Tag;
            Font font = GetSelFont();
            // XOR toggles only the clicked style: Bold|Italic with Bold clicked gives Italic, and
            // Italic with Bold clicked gives Bold|Italic.
            SetSelFont(font.FontFamily.Name, font.Size, font.Style ^ fs);
        }

        private void tsbAlign_Click(object sender, EventArgs e)
        {
            try
            {
                // The Tag set in InitializeComponent holds the alignment of each button.
                rtext.SelectionAlignment = (HorizontalAlignment)((ToolStripButton)sender).Tag;
            }
            catch (NullReferenceException)
            {
                // Mono's RichTextBox cannot set the alignment of a soft-wrapped line: it stays as it was.
            }
            // Counted as an edit even when Mono kept the old alignment; ShowSelection then shows
            // what the box reports.
            SetChange();
            ShowSelection();
        }

        private void tsbBack_Click(object sender, EventArgs e)
        {
            colorDig.Color = cBack;
            if (colorDig.ShowDialog(this) != DialogResult.OK) return;
            // Opaque, as the caller stores it.
            cBack = Color.FromArgb(255, colorDig.Color);
            rtext.BackColor = cBack;
            // Only bModefy is raised: the back colour is not in the rtf, so bWordChange stays as
            // it was and closing does not save because of it.
            bModefy = true;
        }

        private void ApplySize(string ssize)
        {
            float fsize;
            // Text that does not parse, zero or negative sizes are ignored: "12" and "10.5" apply,
            // "0" and "x" do not.
            if (!float.TryParse(ssize, out fsize) || fsize <= 0) return;
            Font font = GetSelFont();
            SetSelFont(font.FontFamily.Name, fsize, font.Style);
        }

        /// <summary>
        /// The selection's font; a selection of mixed fonts has none, and then the box's is taken.
        /// </summary>
        private Font GetSelFont()
        {
            Font font = rtext.SelectionFont;
            return font ?? rtext.Font;
        }

        private void SetSelFont(string sname, float fsize, FontStyle fs)
        {
            try
            {
                // The Font is rebuilt from name, size and style, so changing one keeps the other
                // two from the selection's font.
                rtext.SelectionFont = new Font(sname, fsize, fs);
            }
            catch (ArgumentException)
            {
                // A face without this style (e.g. no bold) keeps the selection as it was.
                return;
            }
            SetChange();
            ShowSelection();
            // Focus returns to the text after a tool change, so typing continues there.
            rtext.Focus();
        }

        /// <summary>
        /// The tools show the selection's font, style and alignment.
        /// </summary>
        private void ShowSelection()
        {
            // The old value is restored rather than cleared, so a call from the Load handler
            // leaves bLoad set.
            bool bOld = bLoad;
            bLoad = true;
            Font font = GetSelFont();
            // IndexOf gives -1 for an unlisted family, which clears the font box.
            tscbFont.SelectedIndex = tscbFont.Items.IndexOf(font.FontFamily.Name);
            // Format "0.#" shows 10.5 as "10.5" and 12 as "12".
            tscbSize.Text = font.SizeInPoints.ToString("0.#");
            tsbBold.Checked = font.Bold;
            tsbItalic.Checked = font.Italic;
            tsbUnderline.Checked = font.Underline;
            try
            {
                tsbLeft.Checked = rtext.SelectionAlignment == HorizontalAlignment.Left;
                tsbCenter.Checked = rtext.SelectionAlignment == HorizontalAlignment.Center;
                tsbRight.Checked = rtext.SelectionAlignment == HorizontalAlignment.Right;
            }
            catch (NullReferenceException)
            {
                // Mono's RichTextBox cannot tell the alignment of a soft-wrapped line: the
                // alignment buttons keep their state.
            }
            bLoad = bOld;
        }

        private void SetChange()
        {
            bModefy = true;
            bWordChange = true;
        }

        /// <summary>
        /// Saves the text as rtf; a null or empty path asks for one, and a cancelled dialog saves
        /// nothing and returns false.
        /// </summary>
        private bool SaveRtf(string sfile)
        {
            if (sfile == null || sfile.Length < 1)
            {
                saveFiDig.InitialDirectory = DataCenter.m_matterDir;
                if (saveFiDig.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }
                DataCenter.m_matterDir = Path.GetDirectoryName(saveFiDig.FileName);
                sfile = saveFiDig.FileName;
            }
            rtext.SaveFile(sfile, RichTextBoxStreamType.RichText);
            // sFile changes only after SaveFile returns, so it names the file that was written.
            sFile = sfile;
            return true;
        }

        /// <summary>
        /// Loads an rtf file; a missing file leaves the box and sFile unchanged.
        /// </summary>
        private void LoadRtf(string sfile)
        {
            if (!File.Exists(sfile))
            {
                return;
            }
            // FileShare.ReadWrite lets the file be opened even while another process has it open
            // for writing.
            using (FileStream fs = new FileStream(sfile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                rtext.LoadFile(fs, RichTextBoxStreamType.RichText);
            }
            sFile = sfile;
        }

        /// <summary>
        /// The file of the text: a new text gets "rtf" + 32 hex digits + ".rtf" in the run temp
        /// folder, kept for later saves.
        /// </summary>
        private string GetFilePath()
        {
            if (sFile == null || sFile.Length < 1)
            {
                sFile = DataCenter.GetRunTemp() + "rtf" + Guid.NewGuid().ToString("N") + ".rtf";
            }
            return sFile;
        }
    }
}
