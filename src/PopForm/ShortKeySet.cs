using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace elvelia.PopForm
{
    /// <summary>
    /// Shortcut keys of the main menu: one row per item that has a key name (its Tag); the key box
    /// takes the key pressed for the chosen row (Delete or Backspace alone clears it). OK gives the
    /// items their keys and hands the menus and the tree toolbar's keys to DataCenter.SaveShortFile,
    /// which writes ShortCutSet.xml and applies the keys through the main window.
    /// </summary>
    public class ShortKeySet : Form
    {
        private System.ComponentModel.IContainer components = null;
        private ListView lvKeys;
        private ColumnHeader chItem;
        private ColumnHeader chKey;
        private Label lblKey;
        private TextBox txtKey;
        private Button btnSure;
        private Button btnCancel;

        private List<ToolStripMenuItem> lstMenus = null;
        private Dictionary<ToolStripItem, Keys> dirTool = null;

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
            this.lvKeys = new ListView();
            this.chItem = new ColumnHeader();
            this.chKey = new ColumnHeader();
            this.lblKey = new Label();
            this.txtKey = new TextBox();
            this.btnSure = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lvKeys
            // 
            this.lvKeys.Columns.AddRange(new ColumnHeader[] {
            this.chItem,
            this.chKey});
            this.lvKeys.FullRowSelect = true;
            this.lvKeys.GridLines = true;
            this.lvKeys.HideSelection = false;
            this.lvKeys.Location = new Point(8, 8);
            this.lvKeys.MultiSelect = false;
            this.lvKeys.Name = "lvKeys";
            this.lvKeys.Size = new Size(330, 300);
            this.lvKeys.TabIndex = 0;
            this.lvKeys.View = View.Details;
            this.lvKeys.SelectedIndexChanged += new EventHandler(this.lvKeys_SelectedIndexChanged);
            // 
            // chItem
            // 
            this.chItem.Text = "item";
            this.chItem.Width = 190;
            // 
            // chKey
            // 
            this.chKey.Text = "key";
            this.chKey.Width = 120;
            // 
            // lblKey
            // 
            this.lblKey.AutoSize = true;
            this.lblKey.Location = new Point(8, 320);
            this.lblKey.Name = "lblKey";
            this.lblKey.Size = new Size(30, 13);
            this.lblKey.TabIndex = 1;
            this.lblKey.Text = "key";
            // 
            // txtKey
            // 
            this.txtKey.Location = new Point(96, 316);
            this.txtKey.Name = "txtKey";
            this.txtKey.ReadOnly = true;
            this.txtKey.Size = new Size(242, 20);
            this.txtKey.TabIndex = 2;
            this.txtKey.KeyDown += new KeyEventHandler(this.txtKey_KeyDown);
            // 
            // btnSure
            // 
            this.btnSure.Location = new Point(96, 348);
            this.btnSure.Name = "btnSure";
            this.btnSure.Size = new Size(75, 23);
            this.btnSure.TabIndex = 3;
            this.btnSure.Text = "ok";
            this.btnSure.UseVisualStyleBackColor = true;
            this.btnSure.Click += new EventHandler(this.btnSure_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(227, 348);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // ShortKeySet
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(168, 213, 235);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(346, 380);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSure);
            this.Controls.Add(this.txtKey);
            this.Controls.Add(this.lblKey);
            this.Controls.Add(this.lvKeys);
            this.Font = new Font("Tahoma", 8F);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ShortKeySet";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "ShortKeySet";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// lst: the main menus; dirkey: each item's key as the main window keeps it (also while
        /// shortcuts are off); dirtool: the tree toolbar's keys (UCTreeView.GetToolMenu).
        /// </summary>
        public ShortKeySet(List<ToolStripMenuItem> lst, Dictionary<ToolStripMenuItem, Keys> dirkey, Dictionary<ToolStripItem, Keys> dirtool)
        {
            InitializeComponent();
            this.Text = DataCenter.GetValueByKey("shortset", 3);
            this.chItem.Text = DataCenter.GetValueByKey("name", 3);
            this.chKey.Text = DataCenter.GetValueByKey("shortkey", 3);
            this.lblKey.Text = DataCenter.GetValueByKey("shortkey", 3);
            this.btnSure.Text = DataCenter.GetValueByKey("ok", 3);
            this.btnCancel.Text = DataCenter.GetValueByKey("cancel", 3);
            // Both collections are kept by reference and handed to SaveShortFile on OK.
            lstMenus = lst;
            dirTool = dirtool;
            foreach (ToolStripMenuItem mnu in lst)
            {
                foreach (ToolStripItem item in mnu.DropDownItems)
                {
                    ToolStripMenuItem tsmi = item as ToolStripMenuItem;
                    // Separators and items without a key name (Tag) get no row.
                    if (tsmi == null || tsmi.Tag == null)
                    {
                        continue;
                    }
                    Keys key = Keys.None;
                    // The key comes from dirkey, not ShortcutKeys, because dirkey holds it even
                    // while shortcuts are off. An item missing from dirkey shows Keys.None.
                    dirkey.TryGetValue(tsmi, out key);
                    ListViewItem lvi = new ListViewItem(new string[] { mnu.Text + " - " + tsmi.Text, DataCenter.GetStringByKeys(key, false) });
                    // The Tag holds the item and its key. Edits change only this key, and the item
                    // gets it on OK, so Cancel leaves every menu as it was.
                    lvi.Tag = new object[] { tsmi, key };
                    lvKeys.Items.Add(lvi);
                }
            }
        }

        private void lvKeys_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvKeys.SelectedItems.Count < 1)
            {
                txtKey.Text = "";
                return;
            }
            // Focus moves to the key box so the next key press reaches txtKey_KeyDown.
            txtKey.Text = lvKeys.SelectedItems[0].SubItems[1].Text;
            txtKey.Focus();
        }

        /// <summary>
        /// The pressed key becomes the chosen row's key when the menu can take it as a shortcut.
        /// </summary>
        private void txtKey_KeyDown(object sender, KeyEventArgs e)
        {
            // Every press is swallowed, so the box never types a character.
            e.SuppressKeyPress = true;
            e.Handled = true;
            if (lvKeys.SelectedItems.Count < 1)
            {
                return;
            }
            Keys key = e.KeyData;
            // KeyData includes modifiers, so only a bare Delete or Backspace clears the key.
            // Ctrl+Delete is checked as a shortcut.
            if (key == Keys.Delete || key == Keys.Back)
            {
                key = Keys.None;
            }
            else if (!ToolStripManager.IsValidShortcut(key))
            {
                // A key the menu cannot take, such as a bare letter, is ignored and the row keeps
                // its key.
                return;
            }
            ListViewItem lvi = lvKeys.SelectedItems[0];
            ((object[])lvi.Tag)[1] = key;
            // Only the row changes here, and the menu item is still untouched.
            lvi.SubItems[1].Text = DataCenter.GetStringByKeys(key, false);
            txtKey.Text = lvi.SubItems[1].Text;
        }

        private void btnSure_Click(object sender, EventArgs e)
        {
            // SaveShortFile reads each item's key from its ShortcutKeys, which takes no key the
            // menu cannot use (such a key read from the file is dropped).
            foreach (ListViewItem lvi in lvKeys.Items)
            {
                // Only a key taken from dirkey can be invalid here, because txtKey_KeyDown stores
                // valid keys or Keys.None.
                object[] otag = (object[])lvi.Tag;
                Keys key = (Keys)otag[1];
                ((ToolStripMenuItem)otag[0]).ShortcutKeys = ToolStripManager.IsValidShortcut(key) ? key : Keys.None;
            }
            DataCenter.SaveShortFile(lstMenus, dirTool);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
