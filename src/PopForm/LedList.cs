/*
 * Shows a dialog that lists LED entries from string pairs (display name, numeric position) and
 * returns the positions the user picks. The constructor fills the list through SetValue; a
 * double-click or the send button runs ChooseGet, which fills dirPosName and lstIpos and closes
 * with DialogResult.OK. Right-clicking an item opens a rename overlay that disables the rest of
 * the form. While the overlay is open, Return and Escape are registered as system-wide hotkeys and
 * handled in WndProc. The changeName flag keeps those hotkeys registered only while the form is
 * active.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using elvelia.FunctionClass;

namespace elvelia.PopForm
{
    public class LedList : System.Windows.Forms.Form
    {
        #region 快捷键
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool RegisterHotKey(IntPtr hWnd, int id, int fsModifiers, Keys vk);
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool UnregisterHotKey(IntPtr hWnd, int id);
        #endregion

        #region 参数
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListView listViewHost;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.Button btnSend;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ContextMenuStrip contextMenuRename;
        private ToolStripMenuItem renameMenuItem;
        private TextBox RenameTextBox;
        private Label RenameLabel;
        private Button sure;
        private Button cancel;
        /// <summary>
        /// Item under the last mouse press, or null; the rename paths read and update it.
        /// </summary>
        private ListViewItem lviGet;
        /// <summary>
        /// Chosen positions mapped to display names; filled by ChooseGet and read by the caller
        /// after OK.
        /// </summary>
        public Dictionary<int, string> dirPosName = new Dictionary<int, string>();
        /// <summary>
        /// Keys of dirPosName copied into a list, in the order ChooseGet enumerates them.
        /// </summary>
        public List<int> lstIpos = new List<int>();
        /// <summary>
        /// True while the rename overlay is open; the activation handlers use it to decide whether
        /// to register or release the hotkeys.
        /// </summary>
        private bool changeName;
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LedList));
            this.listViewHost = new System.Windows.Forms.ListView();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.btnSend = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.contextMenuRename = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.renameMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RenameTextBox = new System.Windows.Forms.TextBox();
            this.RenameLabel = new System.Windows.Forms.Label();
            this.sure = new System.Windows.Forms.Button();
            this.cancel = new System.Windows.Forms.Button();
            this.contextMenuRename.SuspendLayout();
            this.SuspendLayout();
            // 
            // listViewHost
            // 
            this.listViewHost.AllowColumnReorder = true;
            this.listViewHost.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewHost.FullRowSelect = true;
            this.listViewHost.GridLines = true;
            this.listViewHost.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listViewHost.LargeImageList = this.imageList;
            this.listViewHost.Location = new System.Drawing.Point(8, 8);
            this.listViewHost.MultiSelect = false;
            this.listViewHost.Name = "listViewHost";
            this.listViewHost.ShowItemToolTips = true;
            this.listViewHost.Size = new System.Drawing.Size(407, 294);
            this.listViewHost.TabIndex = 0;
            this.listViewHost.UseCompatibleStateImageBehavior = false;
            this.listViewHost.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewHost_MouseDoubleClick);
            this.listViewHost.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewHost_MouseDown);
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList.ImageSize = new System.Drawing.Size(32, 32);
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // btnSend
            // 
            this.btnSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSend.Location = new System.Drawing.Point(33, 309);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(93, 25);
            this.btnSend.TabIndex = 1;
            this.btnSend.Text = "send";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(271, 309);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // contextMenuRename
            // 
            this.contextMenuRename.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.renameMenuItem});
            this.contextMenuRename.Name = "contextMenuRename";
            this.contextMenuRename.Size = new System.Drawing.Size(113, 26);
            // 
            // renameMenuItem
            // 
            this.renameMenuItem.Name = "renameMenuItem";
            this.renameMenuItem.Size = new System.Drawing.Size(112, 22);
            this.renameMenuItem.Text = "重命名";
            this.renameMenuItem.Click += new System.EventHandler(this.renameToolStripMenuItem_Click);
            // 
            // RenameTextBox
            // 
            this.RenameTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.RenameTextBox.Location = new System.Drawing.Point(115, 183);
            this.RenameTextBox.Name = "RenameTextBox";
            this.RenameTextBox.Size = new System.Drawing.Size(174, 20);
            this.RenameTextBox.TabIndex = 3;
            this.RenameTextBox.Visible = false;
            // 
            // RenameLabel
            // 
            this.RenameLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.RenameLabel.Location = new System.Drawing.Point(110, 161);
            this.RenameLabel.Name = "RenameLabel";
            this.RenameLabel.Size = new System.Drawing.Size(184, 80);
            this.RenameLabel.TabIndex = 4;
            this.RenameLabel.Text = "请输入名称";
            this.RenameLabel.Visible = false;
            // 
            // sure
            // 
            this.sure.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.sure.Location = new System.Drawing.Point(115, 209);
            this.sure.Name = "sure";
            this.sure.Size = new System.Drawing.Size(75, 25);
            this.sure.TabIndex = 5;
            this.sure.Text = "sure";
            this.sure.UseVisualStyleBackColor = true;
            this.sure.Visible = false;
            this.sure.Click += new System.EventHandler(this.sure_Click);
            // 
            // cancel
            // 
            this.cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cancel.Location = new System.Drawing.Point(214, 209);
            this.cancel.Name = "cancel";
            this.cancel.Size = new System.Drawing.Size(75, 25);
            this.cancel.TabIndex = 6;
            this.cancel.Text = "cancel";
            this.cancel.UseVisualStyleBackColor = true;
            this.cancel.Visible = false;
            this.cancel.Click += new System.EventHandler(this.cancel_Click);
            // 
            // LedList
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(213)))), ((int)(((byte)(235)))));
            this.ClientSize = new System.Drawing.Size(424, 338);
            this.Controls.Add(this.cancel);
            this.Controls.Add(this.sure);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.RenameTextBox);
            this.Controls.Add(this.btnSend);
            this.Controls.Add(this.RenameLabel);
            this.Controls.Add(this.listViewHost);
            this.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(424, 268);
            this.Name = "LedList";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "select";
            this.TopMost = true;
            this.Deactivate += new System.EventHandler(this.LedList_Deactivate);
            this.Load += new System.EventHandler(this.LedList_Load);
            this.Activated += new System.EventHandler(this.LedList_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LedList_FormClosing);
            this.contextMenuRename.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region 构造函数
        /// <summary>
        /// With bselect true, one item is picked by selection. With false, checkboxes are turned
        /// on, so ChooseGet gathers the checked items instead.
        /// </summary>
        public LedList(List<string[]> lst,bool bselect)
        {
            InitializeComponent();

            // Must run before SetValue, because items use image index 0, which LoadImg provides.
            LoadImg();
            this.Text = DataCenter.GetValueByKey("select", 3);
            if (bselect)
            {
                btnSend.Text = DataCenter.GetValueByKey("select", 3);
            }
            else
            {
                listViewHost.CheckBoxes = true;
                btnSend.Text = DataCenter.GetValueByKey("send", 3);
            }
            btnCancel.Text = DataCenter.GetValueByKey("cancel", 3);

            sure.Text = DataCenter.GetValueByKey("sure", 3);
            cancel.Text = DataCenter.GetValueByKey("cancel", 3);
            RenameLabel.Text = DataCenter.GetValueByKey("enterName", 3);
            renameMenuItem.Text = DataCenter.GetValueByKey("rename", 3);
            SetValue(lst);

        }

        private void LoadImg()
        {
            // Only one image is loaded, under the key "led", so it sits at index 0.
            string FilePath = DataCenter.sRunDll + "images\\other\\led.png";
            imageList.Images.Clear();
            Image image = ImgClass.GetImg(FilePath);
            imageList.Images.Add("led", image);
        }

        /// <summary>
        /// Each array is read as [0] = display name and [1] = position text stored in Tag. A null
        /// or empty list leaves the view empty, and LedList_Load then closes the form at once.
        /// </summary>
        public void SetValue(List<string[]> lst)
        {
            listViewHost.Items.Clear();
            if (lst == null || lst.Count < 1)
            {
                return;
            }

            ListViewItem item;
            foreach (string[] obj in lst)
            {
                string[] arrName = obj[0].Split('.');
                // Names that split into exactly four dot-separated parts are skipped. For example,
                // "a.b.c.d" is left out, while "LED1" (one part) is shown.
                if(arrName.Length != 4)
                {
                    item = listViewHost.Items.Add(obj[0]);
                    item.ImageIndex = 0;
                    item.Tag = obj[1];
                }

            }
        }

        #endregion

        #region MouseDoubleClick
        private void listViewHost_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Records the item under the cursor first so ChooseGet can act on it. If any boxes are
            // checked, those are used instead of the double-clicked item.
            if (e.Button == MouseButtons.Left)
            {
                ClickShow(e.X, e.Y);
                ChooseGet();
            }
        }
        #endregion
        #region MouseDown
        private void listViewHost_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Runs for every button, so lviGet becomes null when the press lands on empty space.
            // That blocks the menu below.
            ClickShow(e.X, e.Y);
            if (e.Button == MouseButtons.Right && lviGet != null)
            {
                // MousePosition is in screen coordinates and is converted to form client
                // coordinates for Show.
                contextMenuRename.Show(this, this.PointToClient(MousePosition));
            }
        }
        private void ClickShow(int x, int y)
        {
            lviGet = this.listViewHost.GetItemAt(x, y);
        }

        /// <summary>
        /// Checked items take priority over the selection. Tag text that fails to parse becomes
        /// position 0. A duplicate position keeps the first name only: tags "3","3" yield one
        /// entry. If nothing is checked or selected, it returns and the form stays open.
        /// </summary>
        private void ChooseGet()
        {
            dirPosName.Clear();
            lstIpos.Clear();
            int pos;
            if(listViewHost.CheckedItems!=null && listViewHost.CheckedItems.Count>0)
            {
                foreach (ListViewItem item in listViewHost.CheckedItems)
                {
                    pos = 0;
                    int.TryParse(item.Tag.ToString(), out pos);
                    if (!dirPosName.ContainsKey(pos))
                    {
                        dirPosName.Add(pos, item.Text);
                    }
                }
            }
            else if (listViewHost.SelectedItems != null && listViewHost.SelectedItems.Count > 0)
            {
                pos = 0;
                int.TryParse(listViewHost.SelectedItems[0].Tag.ToString(), out pos);
                if (!dirPosName.ContainsKey(pos))
                {
                    dirPosName.Add(pos, listViewHost.SelectedItems[0].Text);
                }
            }
            foreach (KeyValuePair<int, string> item in dirPosName)
            {
                lstIpos.Add(item.Key);
            }
            if(dirPosName.Count<1)
            {
                return;
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Builds the same positions as ChooseGet but without removing duplicates. It takes checked
        /// items in list order, or else only the first selected item.
        /// </summary>
        private List<int> GetList()
        {
            List<int> lstCd = new List<int>();
            int pos;
            if(listViewHost.CheckedItems!=null && listViewHost.CheckedItems.Count>0)
            {
                foreach (ListViewItem item in listViewHost.Items)
                {
                    if (item.Checked)
                    {
                        pos=0;
                        int.TryParse(item.Tag.ToString(), out pos);
                        lstCd.Add(pos);
                    }
                }
            }
            else
            {
                foreach (ListViewItem item in listViewHost.Items)
                {
                    if (item.Selected)
                    {
                        pos = 0;
                        int.TryParse(item.Tag.ToString(), out pos);
                        lstCd.Add(pos);
                        break;
                    }
                }
            }

            return lstCd;

        }

        #endregion
        #region btnClick
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            ChooseGet();
        }
        #endregion
        #region rename
        /// <summary>
        /// Clears the text box and locks the list and main buttons until the overlay is closed.
        /// Return maps to hotkey id 50200 (confirm) and Escape to 50201 (cancel).
        /// </summary>
        private void renameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RenameTextBox.Show();
            RenameLabel.Show();
            cancel.Show();
            sure.Show();
            RenameTextBox.Text = "";
            changeName = true;
            RegisterHotKey(this.Handle, 50200, 0, Keys.Return);
            RegisterHotKey(this.Handle, 50201, 0, Keys.Escape);
            listViewHost.Enabled = false;
            btnSend.Enabled = false;
            btnCancel.Enabled = false;
        }
        #endregion

        #region 快捷键
        /// <summary>
        /// 0x0312 is WM_HOTKEY, and WParam carries the id passed to RegisterHotKey. Because the
        /// hotkeys are system-wide, these messages arrive here instead of going to the text box.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            try
            {
                if (m.Msg == 0x0312)
                {
                    if (m.WParam == (IntPtr)50200)
                    {
                        // The length is counted in bytes of the system ANSI code page, up to 24.
                        // Under a double-byte code page, 12 Chinese characters already use 24
                        // bytes.
                        if (System.Text.Encoding.Default.GetBytes((RenameTextBox.Text).Trim()).Length <= 24)
                        {
                            RenameTextBox.Hide();
                            RenameLabel.Hide();
                            cancel.Hide();
                            sure.Hide();
                            listViewHost.Enabled = true;
                            btnSend.Enabled = true;
                            btnCancel.Enabled = true;
                            UnregisterHotKey(this.Handle, 50200);
                            UnregisterHotKey(this.Handle, 50201);
                            // A blank name closes the overlay without sending anything.
                            if (RenameTextBox.Text.Trim() != "")
                            {
                                // The command carries the current item text as the old name, so it
                                // must be sent before the item text is replaced on the next line.
                                LedSetClass.ExeCmd("LED_Rename,20,0,0,0," + lviGet.Text.ToString() + "," + RenameTextBox.Text.Trim(), true);
                                lviGet.Text = RenameTextBox.Text.Trim();
                            }
                            changeName = false;
                        }
                        else
                        {
                            MessageBox.Show("中文不能多于12个，字符不能多于24个");
                        }
                    }
                    else if (m.WParam == (IntPtr)50201)
                    {
                        RenameTextBox.Hide();
                        RenameLabel.Hide();
                        cancel.Hide();
                        sure.Hide();
                        listViewHost.Enabled = true;
                        btnSend.Enabled = true;
                        btnCancel.Enabled = true;
                        UnregisterHotKey(this.Handle, 50200);
                        UnregisterHotKey(this.Handle, 50201);
                        changeName = false;
                    }
                }
            }
            catch
            {
                // Any exception from the rename path ends up here, and the message is still passed
                // on to base.WndProc below.
                MessageBox.Show("重命名失败，原因可能是发送卡无法接收参数");
            }
            base.WndProc(ref m);
        }
        /// <summary>
        /// Releases both ids in case the form closes while the overlay is still open.
        /// </summary>
        private void LedList_FormClosing(object sender, FormClosingEventArgs e)
        {
            UnregisterHotKey(this.Handle, 50200);
            UnregisterHotKey(this.Handle, 50201);
        }
        #endregion

        #region renamebtn
        /// <summary>
        /// Same confirm logic as the hotkey 50200 branch in WndProc: byte limit, blank check, then
        /// the rename command and item update.
        /// </summary>
        private void sure_Click(object sender, EventArgs e)
        {
            try
            {
                if (System.Text.Encoding.Default.GetBytes((RenameTextBox.Text).Trim()).Length <= 24)
                {
                    RenameTextBox.Hide();
                    RenameLabel.Hide();
                    cancel.Hide();
                    sure.Hide();
                    listViewHost.Enabled = true;
                    btnSend.Enabled = true;
                    btnCancel.Enabled = true;
                    UnregisterHotKey(this.Handle, 50200);
                    UnregisterHotKey(this.Handle, 50201);
                    if (RenameTextBox.Text.Trim() != "")
                    {
                        LedSetClass.ExeCmd("LED_Rename,20,0,0,0," + lviGet.Text.ToString() + "," + RenameTextBox.Text.Trim(), true);
                        lviGet.Text = RenameTextBox.Text.Trim();
                    }
                    changeName = false;
                }
                else
                {
                    MessageBox.Show("中文不能多于12个，字符不能多于24个");
                }
            }
            catch
            {
                MessageBox.Show("重命名失败，原因可能是发送卡无法接收参数");
            }
            
        }

        /// <summary>
        /// Same cleanup as the Escape hotkey: hides the overlay, re-enables the list and buttons,
        /// and drops the hotkeys.
        /// </summary>
        private void cancel_Click(object sender, EventArgs e)
        {
            RenameTextBox.Hide();
            RenameLabel.Hide();
            cancel.Hide();
            sure.Hide();
            listViewHost.Enabled = true;
            btnSend.Enabled = true;
            btnCancel.Enabled = true;
            UnregisterHotKey(this.Handle, 50200);
            UnregisterHotKey(this.Handle, 50201);
            changeName = false;
        }
        #endregion

        #region 激活
        /// <summary>
        /// Re-registers the hotkeys that LedList_Deactivate released, but only if a rename is still
        /// in progress.
        /// </summary>
        private void LedList_Activated(object sender, EventArgs e)
        {
            if (changeName)
            {
                RegisterHotKey(this.Handle, 50200, 0, Keys.Return);
                RegisterHotKey(this.Handle, 50201, 0, Keys.Escape);
            }
        }
        /// <summary>
        /// Releases the system-wide Return and Escape keys so other windows receive them while this
        /// form is inactive.
        /// </summary>
        private void LedList_Deactivate(object sender, EventArgs e)
        {
            if (changeName)
            {
                UnregisterHotKey(this.Handle, 50200);
                UnregisterHotKey(this.Handle, 50201);
            }
        }
        #endregion

        /// <summary>
        /// Load runs after the constructor's SetValue. An empty list therefore closes the form with
        /// OK while dirPosName is still empty, so callers need to check the count as well as the
        /// result.
        /// </summary>
        private void LedList_Load(object sender, EventArgs e)
        {
            if(listViewHost.Items.Count==0)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }
    }

}
