/*
 * Edits a scene element's background music list in a dialog. The constructor splits the scene's
 * "_mFiles" attribute on ';' into the list box. The buttons add picked audio files, remove the
 * selected entry or move it one place, and OK joins the list back. The scene is written, and
 * DataCenter.XmmlUpdate called, only when the joined text differs from the stored attribute;
 * Cancel closes through the form's CancelButton without touching it. The file dialog shares
 * DataCenter's matter folder: a successful pick sets it to the picked files' folder.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace elvelia.SetupForm
{
    /// <summary>
    /// Background music of a scene: edits the scene's ';'-separated file list "_mFiles" (played by
    /// XmlOperate.AppendMusic when the scene's "music" is "1", which ucScene's check box sets).
    /// OK writes the list back; Cancel leaves the scene as it was.
    /// </summary>
    public class BkMusic : Form
    {
        private System.ComponentModel.IContainer components = null;
        private ListBox lstFiles;
        private Button btnAdd;
        private Button btnRemove;
        private Button btnUp;
        private Button btnDown;
        private Button btnSure;
        private Button btnCancel;

        /// <summary>
        /// The scene read in the constructor and written on OK; until then the list box holds the
        /// working copy.
        /// </summary>
        private XmlElement xeScene;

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
            this.lstFiles = new ListBox();
            this.btnAdd = new Button();
            this.btnRemove = new Button();
            this.btnUp = new Button();
            this.btnDown = new Button();
            this.btnSure = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lstFiles
            // 
            this.lstFiles.FormattingEnabled = true;
            this.lstFiles.HorizontalScrollbar = true;
            this.lstFiles.Location = new Point(10, 10);
            this.lstFiles.Name = "lstFiles";
            this.lstFiles.SelectionMode = SelectionMode.One;
            this.lstFiles.Size = new Size(320, 186);
            this.lstFiles.TabIndex = 0;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new Point(340, 10);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(75, 23);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new Point(340, 40);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new Size(75, 23);
            this.btnRemove.TabIndex = 2;
            this.btnRemove.Text = "remove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            // 
            // btnUp
            // 
            this.btnUp.Location = new Point(340, 80);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new Size(75, 23);
            this.btnUp.TabIndex = 3;
            this.btnUp.Text = "moveup";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new EventHandler(this.btnUp_Click);
            // 
            // btnDown
            // 
            this.btnDown.Location = new Point(340, 110);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new Size(75, 23);
            this.btnDown.TabIndex = 4;
            this.btnDown.Text = "movedown";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new EventHandler(this.btnDown_Click);
            // 
            // btnSure
            // 
            this.btnSure.Location = new Point(100, 206);
            this.btnSure.Name = "btnSure";
            this.btnSure.Size = new Size(75, 23);
            this.btnSure.TabIndex = 5;
            this.btnSure.Text = "ok";
            this.btnSure.UseVisualStyleBackColor = true;
            this.btnSure.Click += new EventHandler(this.btnSure_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(250, 206);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // BkMusic
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(168, 213, 235);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(425, 238);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSure);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.lstFiles);
            this.Font = new Font("Tahoma", 8F);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BkMusic";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "BkMusic";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// scene must not be null, since its attribute is read at once. A missing "_mFiles" reads
        /// as an empty string, which splits to one blank entry and so gives an empty list.
        /// </summary>
        public BkMusic(XmlElement scene)
        {
            InitializeComponent();
            // Captions are looked up by key in DataCenter, replacing the designer's texts.
            this.Text = DataCenter.GetValueByKey("backmusic", 3);
            this.btnAdd.Text = DataCenter.GetValueByKey("add", 3);
            this.btnRemove.Text = DataCenter.GetValueByKey("remove", 3);
            this.btnUp.Text = DataCenter.GetValueByKey("moveup", 3);
            this.btnDown.Text = DataCenter.GetValueByKey("movedown", 3);
            this.btnSure.Text = DataCenter.GetValueByKey("ok", 3);
            this.btnCancel.Text = DataCenter.GetValueByKey("cancel", 3);

            xeScene = scene;
            // Blank entries (a saved list ends with ';') are left out; the others are kept as
            // written, relative ones included.
            string sfiles = scene.GetAttribute("_mFiles");
            foreach (string sfile in sfiles.Split(';'))
            {
                if (sfile.Trim().Length < 1)
                    continue;
                lstFiles.Items.Add(sfile);
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            // The audio the publishing copies as it is (nPrepare).
            ofd.Filter = "*.mp3,*.wma|*.mp3;*.wma";
            ofd.Multiselect = true;
            ofd.InitialDirectory = DataCenter.m_matterDir;
            // Cancelling the picker changes nothing: neither the list nor the remembered folder.
            if (ofd.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            // FileName is the first picked file; all picks share one folder, and the next dialog
            // opens there.
            DataCenter.m_matterDir = Path.GetDirectoryName(ofd.FileName);
            foreach (string sfile in ofd.FileNames)
            {
                // Picks are appended after the existing entries in the dialog's order, as full
                // paths and without a duplicate check.
                lstFiles.Items.Add(sfile);
            }
            // Selecting the last added entry lets up and down act on it straight away.
            lstFiles.SelectedIndex = lstFiles.Items.Count - 1;
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            int index = lstFiles.SelectedIndex;
            if (index < 0)
                return;
            lstFiles.Items.RemoveAt(index);
            if (lstFiles.Items.Count > 0)
            {
                // The selection keeps its position, or moves to the new last entry when the last
                // one was removed: removing index 4 of 5 selects index 3.
                lstFiles.SelectedIndex = Math.Min(index, lstFiles.Items.Count - 1);
            }
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            MoveItem(-1);
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            MoveItem(1);
        }

        /// <summary>
        /// Moves the selected entry istep places (-1 up, 1 down). Nothing happens with no selection
        /// or when the target falls outside the list, as when moving the last entry down.
        /// </summary>
        private void MoveItem(int istep)
        {
            int index = lstFiles.SelectedIndex;
            int inew = index + istep;
            if (index < 0 || inew < 0 || inew >= lstFiles.Items.Count)
                return;
            object item = lstFiles.Items[index];
            lstFiles.Items.RemoveAt(index);
            // Removing and then inserting at inew swaps the entry with its neighbour: a,b,c with b
            // selected and istep 1 becomes a,c,b.
            lstFiles.Items.Insert(inew, item);
            // Reselecting keeps the moved entry selected, so repeated clicks keep moving it.
            lstFiles.SelectedIndex = inew;
        }

        private void btnSure_Click(object sender, EventArgs e)
        {
            // Written without a trailing ';': AppendMusic takes every entry as a file.
            string[] sfiles = new string[lstFiles.Items.Count];
            for (int i = 0; i < sfiles.Length; i++)
            {
                sfiles[i] = lstFiles.Items[i].ToString();
            }
            string sval = string.Join(";", sfiles);
            // An unchanged list skips the write and XmmlUpdate. A stored "a;b;" loads as a,b and
            // joins to "a;b", so it differs and is rewritten. An emptied list writes an empty
            // attribute.
            if (sval != xeScene.GetAttribute("_mFiles"))
            {
                xeScene.SetAttribute("_mFiles", sval);
                DataCenter.XmmlUpdate();
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
