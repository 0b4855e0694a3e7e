/*
 * Shows a password prompt that either turns the software lock on or lifts it, depending on the
 * constructor flags. The typed text is checked against DataCenter's stored password. On a match
 * the form sets the lock flag or restores the main UI, then closes with DialogResult.OK. While the
 * password box has focus and the form is active, Enter is held as a system hotkey whose WM_HOTKEY
 * message runs the same check as the OK button. FormClosing blocks user closes until that check
 * succeeds.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using elvelia;
using System.Runtime.InteropServices;

namespace elvelia.PopForm
{
	/// <summary>
	/// The software lock: shown (minimised) while locked playback runs. Only the lock password,
	/// config "adminPassword" (DataCenter.adminPassword), unlocks it; while none is set (a new user)
	/// it is the admin's password (DataCenter.m_adminPassword, 888888 at first). A wrong entry
	/// keeps it locked.
	/// </summary>
	public class adminPasswordIn : Form
	{
		/// <summary>
		/// lockSoft selects the "lock" or "unlock" prompt and action; direct skips both actions so
		/// that only the password check runs.
		/// </summary>
		private bool lockSoft;
		private bool direct;
		/// <summary>
		/// True while the password box has focus; Activated and Deactivate use it to re-register or
		/// drop the Enter hotkey as the form gains or loses activation, and FormClosing uses it to
		/// release the hotkey.
		/// </summary>
		private bool registHotKey;
		private System.ComponentModel.IContainer components;
		private Label tip;
		private TextBox textBox1;
		private Button okBut;
		private Button cancelBut;
		private MenuStrip menuStrip1;
		private ToolStripMenuItem fileToolStripMenuItem;
		private ToolStripMenuItem 打开ToolStripMenuItem;
		private ToolStrip ccToolStrip1;
		private ToolStripButton toolStripButton1;
		private ToolStripMenuItem 控制ToolStripMenuItem;
		private ToolStripMenuItem 发送到下载点ToolStripMenuItem;
		private ToolStripMenuItem 连接ToolStripMenuItem;
		private ToolStripMenuItem 发送到播放点ToolStripMenuItem;

		[DllImport("user32.dll", SetLastError = true)]
		public static extern bool RegisterHotKey(IntPtr hWnd, int id, int fsModifiers, Keys vk);

		[DllImport("user32.dll", SetLastError = true)]
		public static extern bool UnregisterHotKey(IntPtr hWnd, int id);

		public adminPasswordIn(bool lockSoft, bool direct)
		{
			InitializeComponent();
			this.lockSoft = lockSoft;
			this.direct = direct;
			this.Text = DataCenter.GetValueByKey("Softwarelock", 3);
			if(lockSoft)
				tip.Text = DataCenter.GetValueByKey("lock", 3);
			else
				tip.Text = DataCenter.GetValueByKey("unlock", 3);
			okBut.Text = DataCenter.GetValueByKey("sure", 3);
			cancelBut.Text = DataCenter.GetValueByKey("cancel", 3);
		}

		private void okBut_Click(object sender, EventArgs e)
		{
			// A null or empty adminPassword falls back to m_adminPassword; for example,
			// adminPassword "" means the entry is compared with m_adminPassword.
			string spass = string.IsNullOrEmpty(DataCenter.adminPassword) ? DataCenter.m_adminPassword : DataCenter.adminPassword;
			if (textBox1.Text != spass)
			{
				// On a mismatch the form stays open with no DialogResult set, so the user can
				// retry.
				DataCenter.ShowDig(null, DataCenter.GetValueByKey("error", 3), 3, 1, this);
				textBox1.Text = "";
				return;
			}
			// direct: only the password is asked; the callers' hiding is left as it is.
			if (!direct)
			{
				if(lockSoft)
				{
					// "lock": the right password turns the software lock on.
					DataCenter.Softwarelock = true;
				}
				else
				{
					// "unlock": undoes what the caller did when locked playback started.
					DataCenter.uiMain.Show();
					DataCenter.uiEditPlay.Enabled = true;
					Cursor.Show();
				}
			}
			// DialogResult must be OK before Close, or FormClosing cancels the user's close.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void cancelBut_Click(object sender, EventArgs e)
		{
			// The lock stays: the entry is cleared and the form goes back to the task bar.
			textBox1.Text = "";
			this.WindowState = FormWindowState.Minimized;
		}

		protected override void WndProc(ref Message m)
		{
			// WM_HOTKEY of the Enter key registered while the password box has focus.
			if (m.Msg == 0x0312 && m.WParam.ToInt32() == 50200)
			{
				// The return skips base.WndProc, so this message gets no further handling.
				okBut_Click(okBut, EventArgs.Empty);
				return;
			}
			base.WndProc(ref m);
		}

		private void adminPasswordIn_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The user cannot close the lock without the password.
			if (this.DialogResult != DialogResult.OK && e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				return;
			}
			if (registHotKey)
				UnregisterHotKey(this.Handle, 50200);
		}

	
		private void textBox1_Leave(object sender, EventArgs e)
		{
			UnregisterHotKey(this.Handle, 50200);
			registHotKey = false;
		}

		private void textBox1_Enter(object sender, EventArgs e)
		{
			// The id 50200 must match the one tested in WndProc and passed to every
			// UnregisterHotKey call.
			RegisterHotKey(this.Handle, 50200, 0, Keys.Enter);
			registHotKey = true;
		}

		private void adminPasswordIn_Activated(object sender, EventArgs e)
		{
			if(registHotKey)
				RegisterHotKey(this.Handle, 50200, 0, Keys.Enter);
		}

		private void adminPasswordIn_Deactivate(object sender, EventArgs e)
		{
			if(registHotKey)
				UnregisterHotKey(this.Handle, 50200);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The menu strip and tool strip items get no event handlers here.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(adminPasswordIn));
			this.tip = new Label();
			this.textBox1 = new TextBox();
			this.okBut = new Button();
			this.cancelBut = new Button();
			this.menuStrip1 = new MenuStrip();
			this.fileToolStripMenuItem = new ToolStripMenuItem();
			this.打开ToolStripMenuItem = new ToolStripMenuItem();
			this.ccToolStrip1 = new ToolStrip();
			this.toolStripButton1 = new ToolStripButton();
			this.控制ToolStripMenuItem = new ToolStripMenuItem();
			this.发送到下载点ToolStripMenuItem = new ToolStripMenuItem();
			this.发送到播放点ToolStripMenuItem = new ToolStripMenuItem();
			this.连接ToolStripMenuItem = new ToolStripMenuItem();
			this.menuStrip1.SuspendLayout();
			this.ccToolStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tip
			// 
			this.tip.BackColor = Color.Transparent;
			this.tip.Font = new Font("Tahoma", 8F);
			this.tip.ForeColor = Color.Black;
			this.tip.Location = new Point(143, 200);
			this.tip.Name = "tip";
			this.tip.Size = new Size(99, 23);
			this.tip.TabIndex = 0;
			this.tip.Text = "请输入密码";
			// 
			// textBox1
			// 
			this.textBox1.Location = new Point(170, 231);
			this.textBox1.Name = "textBox1";
			this.textBox1.PasswordChar = '*';
			this.textBox1.Size = new Size(196, 21);
			this.textBox1.TabIndex = 3;
			this.textBox1.Leave += new EventHandler(this.textBox1_Leave);
			this.textBox1.Enter += new EventHandler(this.textBox1_Enter);
			// 
			// okBut
			// 
			this.okBut.Font = new Font("Tahoma", 8F);
			this.okBut.Location = new Point(155, 271);
			this.okBut.Name = "okBut";
			this.okBut.Size = new Size(78, 26);
			this.okBut.TabIndex = 4;
			this.okBut.Text = "确认";
			this.okBut.UseVisualStyleBackColor = true;
			this.okBut.Click += new EventHandler(this.okBut_Click);
			// 
			// cancelBut
			// 
			this.cancelBut.DialogResult = DialogResult.Cancel;
			this.cancelBut.Font = new Font("Tahoma", 8F);
			this.cancelBut.Location = new Point(297, 271);
			this.cancelBut.Name = "cancelBut";
			this.cancelBut.Size = new Size(78, 26);
			this.cancelBut.TabIndex = 5;
			this.cancelBut.Text = "取消";
			this.cancelBut.UseVisualStyleBackColor = true;
			this.cancelBut.Click += new EventHandler(this.cancelBut_Click);
			// 
			// menuStrip1
			// 
			this.menuStrip1.BackColor = Color.FromArgb(168, 213, 236);
			this.menuStrip1.Items.AddRange(new ToolStripItem[] {
				this.fileToolStripMenuItem,
				this.控制ToolStripMenuItem});
			this.menuStrip1.Location = new Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new Size(562, 25);
			this.menuStrip1.TabIndex = 6;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
				this.打开ToolStripMenuItem,
				this.连接ToolStripMenuItem});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new Size(56, 21);
			this.fileToolStripMenuItem.Text = "显示器";
			// 
			// 打开ToolStripMenuItem
			// 
			this.打开ToolStripMenuItem.Name = "打开ToolStripMenuItem";
			this.打开ToolStripMenuItem.Size = new Size(152, 22);
			this.打开ToolStripMenuItem.Text = "创建服务器";
			// 
			// ccToolStrip1
			// 
			this.ccToolStrip1.BackColor = Color.Transparent;
			this.ccToolStrip1.BackgroundImageLayout = ImageLayout.Stretch;
			this.ccToolStrip1.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.ccToolStrip1.GripStyle = ToolStripGripStyle.Hidden;
			this.ccToolStrip1.ImageScalingSize = new Size(25, 25);
			this.ccToolStrip1.Items.AddRange(new ToolStripItem[] {
				this.toolStripButton1});
			this.ccToolStrip1.Location = new Point(0, 25);
			this.ccToolStrip1.Margin = new Padding(0, 0, 5, 0);
			this.ccToolStrip1.Name = "ccToolStrip1";
			this.ccToolStrip1.Padding = new Padding(0);
			this.ccToolStrip1.Size = new Size(562, 32);
			this.ccToolStrip1.TabIndex = 25;
			// 
			// toolStripButton1
			// 
			this.toolStripButton1.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButton1.Image = ((Image)(resources.GetObject("toolStripButton1.Image")));
			this.toolStripButton1.ImageTransparentColor = Color.Magenta;
			this.toolStripButton1.Name = "toolStripButton1";
			this.toolStripButton1.Size = new Size(29, 29);
			this.toolStripButton1.Text = "toolStripButton1";
			// 
			// 控制ToolStripMenuItem
			// 
			this.控制ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
				this.发送到下载点ToolStripMenuItem,
				this.发送到播放点ToolStripMenuItem});
			this.控制ToolStripMenuItem.Name = "控制ToolStripMenuItem";
			this.控制ToolStripMenuItem.Size = new Size(44, 21);
			this.控制ToolStripMenuItem.Text = "控制";
			// 
			// 发送到下载点ToolStripMenuItem
			// 
			this.发送到下载点ToolStripMenuItem.Name = "发送到下载点ToolStripMenuItem";
			this.发送到下载点ToolStripMenuItem.Size = new Size(152, 22);
			this.发送到下载点ToolStripMenuItem.Text = "发送到下载点";
			// 
			// 发送到播放点ToolStripMenuItem
			// 
			this.发送到播放点ToolStripMenuItem.Name = "发送到播放点ToolStripMenuItem";
			this.发送到播放点ToolStripMenuItem.Size = new Size(152, 22);
			this.发送到播放点ToolStripMenuItem.Text = "发送到播放点";
			// 
			// 连接ToolStripMenuItem
			// 
			this.连接ToolStripMenuItem.Name = "连接ToolStripMenuItem";
			this.连接ToolStripMenuItem.Size = new Size(152, 22);
			this.连接ToolStripMenuItem.Text = "连接到";
			// 
			// remoteControl
			// 
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.FromArgb(168, 213, 235);
			this.ClientSize = new Size(562, 332);
			this.Controls.Add(this.ccToolStrip1);
			this.Controls.Add(this.menuStrip1);
			this.Controls.Add(this.cancelBut);
			this.Controls.Add(this.okBut);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.tip);
			this.DoubleBuffered = true;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "remoteControl";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "软件锁定";
			this.Deactivate += new EventHandler(this.adminPasswordIn_Deactivate);
			this.Activated += new EventHandler(this.adminPasswordIn_Activated);
			this.FormClosing += new FormClosingEventHandler(this.adminPasswordIn_FormClosing);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.ccToolStrip1.ResumeLayout(false);
			this.ccToolStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
