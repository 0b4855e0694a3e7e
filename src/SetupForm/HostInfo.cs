/*
 * A dialog for adding or editing one host entry, stored as attributes on an XmlElement. The
 * constructor labels the controls, then fills them either with defaults or from the given element.
 * The host type combo box sets the default port and whether the directory field can be used. On
 * submit, the four IP octets and the port are checked; if no element was given, a new "host"
 * element is created and appended to the list. Its attributes are then written, and attributes
 * left blank are removed. xmlHost is public and refers to the edited or created element once
 * submit succeeds.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using elvelia.CControl;

namespace elvelia.SetupForm
{
	public partial class HostInfo : Form
	{
		/// <summary>
		/// All four octet boxes share ip0edit_TextChanged, and the type change handler is attached
		/// here, so every later SelectedIndex assignment in the constructor already triggers it.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HostInfo));
			this.lblIP = new System.Windows.Forms.Label();
			this.lblType = new System.Windows.Forms.Label();
			this.hosttypesel = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.lblNetPort = new System.Windows.Forms.Label();
			this.usernameedit = new System.Windows.Forms.TextBox();
			this.lblUser = new System.Windows.Forms.Label();
			this.passwordedit = new System.Windows.Forms.TextBox();
			this.lblPass = new System.Windows.Forms.Label();
			this.hostnameedit = new System.Windows.Forms.TextBox();
			this.lblName = new System.Windows.Forms.Label();
			this.optcancel = new System.Windows.Forms.Button();
			this.optsubmit = new System.Windows.Forms.Button();
			this.hostidedit = new System.Windows.Forms.TextBox();
			this.lblID = new System.Windows.Forms.Label();
			this.directoryedit = new System.Windows.Forms.TextBox();
			this.lblDir = new System.Windows.Forms.Label();

			this.mtxtPort = new ccNumTxt();
			this.ip3edit = new ccNumTxt();
			this.ip2edit = new ccNumTxt();
			this.ip1edit = new ccNumTxt();
			this.ip0edit = new ccNumTxt();
			this.SuspendLayout();
			// 
			// lblIP
			// 
			this.lblIP.AutoSize = true;
			this.lblIP.BackColor = Color.Transparent;
			this.lblIP.Location = new Point(10, 62);
			this.lblIP.Name = "lblIP";
			this.lblIP.Size = new Size(61, 14);
			this.lblIP.TabIndex = 0;
			this.lblIP.Text = "ip address";
			this.lblIP.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// lblType
			// 
			this.lblType.AutoSize = true;
			this.lblType.BackColor = Color.Transparent;
			this.lblType.Location = new Point(10, 6);
			this.lblType.Name = "lblType";
			this.lblType.Size = new Size(60, 14);
			this.lblType.TabIndex = 0;
			this.lblType.Text = "host type";
			this.lblType.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// hosttypesel
			// 
			this.hosttypesel.BackColor = SystemColors.Window;
			this.hosttypesel.DropDownStyle = ComboBoxStyle.DropDownList;
			this.hosttypesel.FormattingEnabled = true;
			this.hosttypesel.Location = new Point(172, 6);
			this.hosttypesel.Name = "hosttypesel";
			this.hosttypesel.Size = new Size(118, 22);
			this.hosttypesel.TabIndex = 1;
			this.hosttypesel.SelectedIndexChanged += new System.EventHandler(this.hosttypesel_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = Color.Transparent;
			this.label1.Location = new Point(206, 70);
			this.label1.Name = "label1";
			this.label1.Size = new Size(11, 14);
			this.label1.TabIndex = 0;
			this.label1.Text = ".";
			this.label1.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.BackColor = Color.Transparent;
			this.label2.Location = new Point(246, 70);
			this.label2.Name = "label2";
			this.label2.Size = new Size(11, 14);
			this.label2.TabIndex = 0;
			this.label2.Text = ".";
			this.label2.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.BackColor = Color.Transparent;
			this.label3.Location = new Point(290, 70);
			this.label3.Name = "label3";
			this.label3.Size = new Size(11, 14);
			this.label3.TabIndex = 0;
			this.label3.Text = ".";
			this.label3.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// lblNetPort
			// 
			this.lblNetPort.AutoSize = true;
			this.lblNetPort.BackColor = Color.Transparent;
			this.lblNetPort.Location = new Point(10, 90);
			this.lblNetPort.Name = "lblNetPort";
			this.lblNetPort.Size = new Size(80, 14);
			this.lblNetPort.TabIndex = 0;
			this.lblNetPort.Text = "network port";
			this.lblNetPort.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// usernameedit
			// 
			this.usernameedit.Location = new Point(172, 118);
			this.usernameedit.MaxLength = 32;
			this.usernameedit.Name = "usernameedit";
			this.usernameedit.Size = new Size(169, 22);
			this.usernameedit.TabIndex = 8;
			this.usernameedit.WordWrap = false;
			// 
			// lblUser
			// 
			this.lblUser.AutoSize = true;
			this.lblUser.BackColor = Color.Transparent;
			this.lblUser.Location = new Point(10, 118);
			this.lblUser.Name = "lblUser";
			this.lblUser.Size = new Size(64, 14);
			this.lblUser.TabIndex = 0;
			this.lblUser.Text = "user name";
			this.lblUser.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// passwordedit
			// 
			this.passwordedit.ImeMode = ImeMode.Disable;
			this.passwordedit.Location = new Point(172, 146);
			this.passwordedit.MaxLength = 32;
			this.passwordedit.Name = "passwordedit";
			this.passwordedit.Size = new Size(169, 22);
			this.passwordedit.TabIndex = 9;
			this.passwordedit.WordWrap = false;
			// 
			// lblPass
			// 
			this.lblPass.AutoSize = true;
			this.lblPass.BackColor = Color.Transparent;
			this.lblPass.Location = new Point(10, 146);
			this.lblPass.Name = "lblPass";
			this.lblPass.Size = new Size(58, 14);
			this.lblPass.TabIndex = 0;
			this.lblPass.Text = "password";
			this.lblPass.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// hostnameedit
			// 
			this.hostnameedit.Location = new Point(172, 34);
			this.hostnameedit.MaxLength = 100;
			this.hostnameedit.Name = "hostnameedit";
			this.hostnameedit.Size = new Size(169, 22);
			this.hostnameedit.TabIndex = 2;
			this.hostnameedit.WordWrap = false;
			// 
			// lblName
			// 
			this.lblName.AutoSize = true;
			this.lblName.BackColor = Color.Transparent;
			this.lblName.Location = new Point(10, 34);
			this.lblName.Name = "lblName";
			this.lblName.Size = new Size(65, 14);
			this.lblName.TabIndex = 0;
			this.lblName.Text = "host name";
			this.lblName.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// optcancel
			// 
			this.optcancel.DialogResult = DialogResult.Cancel;
			this.optcancel.Location = new Point(210, 240);
			this.optcancel.Name = "optcancel";
			this.optcancel.Size = new Size(75, 23);
			this.optcancel.TabIndex = 13;
			this.optcancel.Text = "cancel";
			this.optcancel.UseVisualStyleBackColor = true;
			// 
			// optsubmit
			// 
			this.optsubmit.Location = new Point(36, 240);
			this.optsubmit.Name = "optsubmit";
			this.optsubmit.Size = new Size(75, 23);
			this.optsubmit.TabIndex = 12;
			this.optsubmit.Text = "submit";
			this.optsubmit.UseVisualStyleBackColor = true;
			this.optsubmit.Click += new System.EventHandler(this.optsubmit_Click);
			// 
			// hostidedit
			// 
			this.hostidedit.Enabled = false;
			this.hostidedit.Location = new Point(172, 174);
			this.hostidedit.MaxLength = 32;
			this.hostidedit.Name = "hostidedit";
			this.hostidedit.Size = new Size(169, 22);
			this.hostidedit.TabIndex = 10;
			this.hostidedit.WordWrap = false;
			// 
			// lblID
			// 
			this.lblID.AutoSize = true;
			this.lblID.BackColor = Color.Transparent;
			this.lblID.Location = new Point(10, 174);
			this.lblID.Name = "lblID";
			this.lblID.Size = new Size(47, 14);
			this.lblID.TabIndex = 0;
			this.lblID.Text = "host ID";
			this.lblID.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// directoryedit
			// 
			this.directoryedit.Location = new Point(172, 202);
			this.directoryedit.MaxLength = 256;
			this.directoryedit.Name = "directoryedit";
			this.directoryedit.Size = new Size(169, 22);
			this.directoryedit.TabIndex = 11;
			this.directoryedit.WordWrap = false;
			// 
			// lblDir
			// 
			this.lblDir.AutoSize = true;
			this.lblDir.BackColor = Color.Transparent;
			this.lblDir.Location = new Point(10, 202);
			this.lblDir.Name = "lblDir";
			this.lblDir.Size = new Size(55, 14);
			this.lblDir.TabIndex = 0;
			this.lblDir.Text = "directory";
			this.lblDir.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// mtxtPort
			// 
			this.mtxtPort.bNegSign = false;
			this.mtxtPort.BorderStyle = BorderStyle.FixedSingle;
			this.mtxtPort.Font = new Font("Tahoma", 8F);
			this.mtxtPort.iMax = 0;
			this.mtxtPort.ImeMode = ImeMode.Disable;
			this.mtxtPort.iMin = 0;
			this.mtxtPort.Location = new Point(172, 91);
			this.mtxtPort.MaximumSize = new Size(150, 20);
			this.mtxtPort.MaxLength = 5;
			this.mtxtPort.MinimumSize = new Size(25, 17);
			this.mtxtPort.Name = "mtxtPort";
			this.mtxtPort.ShortcutsEnabled = false;
			this.mtxtPort.Size = new Size(76, 20);
			this.mtxtPort.TabIndex = 7;
			this.mtxtPort.Text = "19800";
			this.mtxtPort.WordWrap = false;
			// 
			// ip0edit
			// 
			this.ip0edit.bNegSign = false;
			this.ip0edit.BorderStyle = BorderStyle.FixedSingle;
			this.ip0edit.Font = new Font("Tahoma", 8F);
			this.ip0edit.iMax = 0;
			this.ip0edit.ImeMode = ImeMode.Disable;
			this.ip0edit.iMin = 0;
			this.ip0edit.Location = new Point(172, 63);
			this.ip0edit.MaximumSize = new Size(150, 20);
			this.ip0edit.MaxLength = 4;
			this.ip0edit.MinimumSize = new Size(25, 17);
			this.ip0edit.Name = "ip0edit";
			this.ip0edit.ShortcutsEnabled = false;
			this.ip0edit.Size = new Size(35, 20);
			this.ip0edit.TabIndex = 3;
			this.ip0edit.WordWrap = false;
			this.ip0edit.TextChanged += new System.EventHandler(this.ip0edit_TextChanged);
			// 
			// ip1edit
			// 
			this.ip1edit.bNegSign = false;
			this.ip1edit.BorderStyle = BorderStyle.FixedSingle;
			this.ip1edit.Font = new Font("Tahoma", 8F);
			this.ip1edit.iMax = 0;
			this.ip1edit.ImeMode = ImeMode.Disable;
			this.ip1edit.iMin = 0;
			this.ip1edit.Location = new Point(213, 63);
			this.ip1edit.MaximumSize = new Size(150, 20);
			this.ip1edit.MaxLength = 4;
			this.ip1edit.MinimumSize = new Size(25, 17);
			this.ip1edit.Name = "ip1edit";
			this.ip1edit.ShortcutsEnabled = false;
			this.ip1edit.Size = new Size(35, 20);
			this.ip1edit.TabIndex = 4;
			this.ip1edit.WordWrap = false;
			this.ip1edit.TextChanged += new System.EventHandler(this.ip0edit_TextChanged);
			// 
			// ip2edit
			// 
			this.ip2edit.bNegSign = false;
			this.ip2edit.BorderStyle = BorderStyle.FixedSingle;
			this.ip2edit.Font = new Font("Tahoma", 8F);
			this.ip2edit.iMax = 0;
			this.ip2edit.ImeMode = ImeMode.Disable;
			this.ip2edit.iMin = 0;
			this.ip2edit.Location = new Point(257, 63);
			this.ip2edit.MaximumSize = new Size(150, 20);
			this.ip2edit.MaxLength = 4;
			this.ip2edit.MinimumSize = new Size(25, 17);
			this.ip2edit.Name = "ip2edit";
			this.ip2edit.ShortcutsEnabled = false;
			this.ip2edit.Size = new Size(35, 20);
			this.ip2edit.TabIndex = 5;
			this.ip2edit.WordWrap = false;
			this.ip2edit.TextChanged += new System.EventHandler(this.ip0edit_TextChanged);
			// 
			// ip3edit
			// 
			this.ip3edit.bNegSign = false;
			this.ip3edit.BorderStyle = BorderStyle.FixedSingle;
			this.ip3edit.Font = new Font("Tahoma", 8F);
			this.ip3edit.iMax = 0;
			this.ip3edit.ImeMode = ImeMode.Disable;
			this.ip3edit.iMin = 0;
			this.ip3edit.Location = new Point(298, 63);
			this.ip3edit.MaximumSize = new Size(150, 20);
			this.ip3edit.MaxLength = 4;
			this.ip3edit.MinimumSize = new Size(25, 17);
			this.ip3edit.Name = "ip3edit";
			this.ip3edit.ShortcutsEnabled = false;
			this.ip3edit.Size = new Size(35, 20);
			this.ip3edit.TabIndex = 6;
			this.ip3edit.WordWrap = false;
			this.ip3edit.TextChanged += new System.EventHandler(this.ip0edit_TextChanged);
			// 
			// HostInfo
			// 
			this.AutoScaleDimensions = new SizeF(7F, 14F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(213)))), ((int)(((byte)(235)))));
			this.ClientSize = new Size(346, 270);
			this.Controls.Add(this.mtxtPort);
			this.Controls.Add(this.ip3edit);
			this.Controls.Add(this.ip2edit);
			this.Controls.Add(this.ip1edit);
			this.Controls.Add(this.ip0edit);
			this.Controls.Add(this.directoryedit);
			this.Controls.Add(this.lblDir);
			this.Controls.Add(this.optcancel);
			this.Controls.Add(this.optsubmit);
			this.Controls.Add(this.hostidedit);
			this.Controls.Add(this.lblID);
			this.Controls.Add(this.passwordedit);
			this.Controls.Add(this.lblPass);
			this.Controls.Add(this.usernameedit);
			this.Controls.Add(this.lblUser);
			this.Controls.Add(this.lblNetPort);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lblIP);
			this.Controls.Add(this.hostnameedit);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.lblType);
			this.Controls.Add(this.hosttypesel);
			this.Font = new Font("Tahoma", 9F);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "HostInfo";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#region member

		DataCenter dataMain;
		/// <summary>
		/// Parent element that new hosts are appended to; its OwnerDocument creates them.
		/// </summary>
		XmlElement xmlHostList;
		/// <summary>
		/// Null means the dialog is adding a host; non-null means an existing element is edited in
		/// place.
		/// </summary>
		public XmlElement xmlHost;

		#endregion

		public HostInfo(DataCenter data, XmlElement list, XmlElement host)
		{
			this.dataMain = data;
			this.xmlHostList = list;
			this.xmlHost = host;

			InitializeComponent();

			#region initialize subviews

			if (this.xmlHost != null)
				this.Text = DataCenter.GetValueByKey("hostinformation", 3);
			else
				this.Text = DataCenter.GetValueByKey("addasyterm", 3);
			lblName.Text = DataCenter.GetValueByKey("name", 3);
			lblIP.Text = DataCenter.GetValueByKey("ipaddress", 3);
			lblNetPort.Text = DataCenter.GetValueByKey("netport", 3);
			lblUser.Text = DataCenter.GetValueByKey("user", 3);
			lblPass.Text = DataCenter.GetValueByKey("pass", 3);
			lblType.Text = DataCenter.GetValueByKey("category", 3);
			lblID.Text = DataCenter.GetValueByKey("code", 3);
			lblDir.Text = DataCenter.GetValueByKey("savedir", 3);

			optsubmit.Text = DataCenter.GetValueByKey("ok", 3);
			optcancel.Text = DataCenter.GetValueByKey("cancel", 3);

			// The order here must match the index switches in the constructor and in
			// optsubmit_Click; index 1 (FTPS) is the type that gets port 21 and the directory
			// field.
			hosttypesel.Items.Add("PCWIN");
			hosttypesel.Items.Add("FTPS");
			hosttypesel.Items.Add("ATOM");
			hosttypesel.Items.Add("SILVER");
			hosttypesel.Items.Add("ARM9");

			if (this.xmlHost == null) {
				// Setting index 0 fires the type handler, which sets port 19800 and disables the
				// directory box.
				ip0edit.Text = ip1edit.Text = ip2edit.Text = ip3edit.Text = "0";
				hosttypesel.SelectedIndex = 0;
			}
			else {
				// While editing, the type is locked, so the category attribute is never rewritten
				// for an existing host.
				hosttypesel.Enabled = hostidedit.Enabled = false;
				// Each assignment fires hosttypesel_SelectedIndexChanged, which clears the
				// directory and sets the default port; the attribute values loaded below overwrite
				// those defaults. An unknown category leaves no type selected.
				switch (this.xmlHost.GetAttribute("category")) {
					case "PCWIN": hosttypesel.SelectedIndex = 0; break;
					case "FTPS": hosttypesel.SelectedIndex = 1; break;
					case "ATOM": hosttypesel.SelectedIndex = 2; break;
					case "SILVER": hosttypesel.SelectedIndex = 3; break;
					case "ARM9": hosttypesel.SelectedIndex = 4; break;
					default: hosttypesel.SelectedIndex = -1; break;
				}
				hostnameedit.Text = this.xmlHost.GetAttribute("name");
				string szIP = this.xmlHost.GetAttribute("ip");
				if (szIP != null && szIP.Length > 0) {
					string[] strNumber = szIP.Split(new char[] {'.'});
					// Only an address with exactly four parts is used; an unparsable part shows as
					// 0, so "10.x.5.1" becomes 10, 0, 5, 1.
					if (strNumber != null && strNumber.Length == 4) {
						int iTemp = 0;
						int.TryParse(strNumber[0], out iTemp);
						ip0edit.Text = iTemp.ToString();
						iTemp = 0;
						int.TryParse(strNumber[1], out iTemp);
						ip1edit.Text = iTemp.ToString();
						iTemp = 0;
						int.TryParse(strNumber[2], out iTemp);
						ip2edit.Text = iTemp.ToString();
						iTemp = 0;
						int.TryParse(strNumber[3], out iTemp);
						ip3edit.Text = iTemp.ToString();
					}
				}
				mtxtPort.Text = this.xmlHost.GetAttribute("port");
				usernameedit.Text = this.xmlHost.GetAttribute("user");
				passwordedit.Text = this.xmlHost.GetAttribute("pass");
				hostidedit.Text = this.xmlHost.GetAttribute("id");
				directoryedit.Text = this.xmlHost.GetAttribute("path");
				// GetAttribute returns an empty string for a missing attribute, so these checks
				// put 0 in octets that are still empty.
				if (ip0edit.Text == null || ip0edit.Text.Length <= 0)
					ip0edit.Text = "0";
				if (ip1edit.Text == null || ip1edit.Text.Length <= 0)
					ip1edit.Text = "0";
				if (ip2edit.Text == null || ip2edit.Text.Length <= 0)
					ip2edit.Text = "0";
				if (ip3edit.Text == null || ip3edit.Text.Length <= 0)
					ip3edit.Text = "0";
				if (mtxtPort.Text == null || mtxtPort.Text.Length <= 0) {
					if (hosttypesel.SelectedIndex == 1)
						mtxtPort.Text = "21";
					else
						mtxtPort.Text = "19800";
				}
			}

			#endregion
		}

		#region event handler

		/// <summary>
		/// Switching the type replaces any typed port with that type's default and discards the
		/// directory.
		/// </summary>
		private void hosttypesel_SelectedIndexChanged(object sender, EventArgs e)
		{
			directoryedit.Text = string.Empty;
			if (hosttypesel.SelectedIndex == 1)
			{
				mtxtPort.Text = "21";
				directoryedit.Enabled = true;
			}
			else
			{
				mtxtPort.Text = "19800";
				directoryedit.Enabled = false;
			}
		}
		private void optsubmit_Click(object sender, EventArgs e)
		{
			try
			{
				// A type is required only when adding, since editing locks the combo box.
				if (xmlHost == null && hosttypesel.SelectedIndex < 0) {
					MessageBox.Show(DataCenter.GetValueByKey("errorinput", 3), "", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					hosttypesel.Focus();
					return;
				}
				int iNumber = 0;
				if (ip0edit.Text == null || ip0edit.Text.Length <= 0 || !int.TryParse(ip0edit.Text, out iNumber) || iNumber <= 0 || iNumber > 223)
				{
					MessageBox.Show(DataCenter.GetValueByKey("errorinput", 3), "", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					ip0edit.Focus();
					return;
				}
				iNumber = 0;
				if (ip1edit.Text == null || ip1edit.Text.Length <= 0 || !int.TryParse(ip1edit.Text, out iNumber) || iNumber < 0 || iNumber > 255)
				{
					MessageBox.Show(DataCenter.GetValueByKey("errorinput", 3), "", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					ip1edit.Focus();
					return;
				}
				iNumber = 0;
				if (ip2edit.Text == null || ip2edit.Text.Length <= 0 || !int.TryParse(ip2edit.Text, out iNumber) || iNumber < 0 || iNumber > 255)
				{
					MessageBox.Show(DataCenter.GetValueByKey("errorinput", 3), "", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					ip2edit.Focus();
					return;
				}
				iNumber = 0;
				if (ip3edit.Text == null || ip3edit.Text.Length <= 0 || !int.TryParse(ip3edit.Text, out iNumber) || iNumber <= 0 || iNumber > 255)
				{
					MessageBox.Show(DataCenter.GetValueByKey("errorinput", 3), "", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					ip3edit.Focus();
					return;
				}
				iNumber = 0;
				if (mtxtPort.Text == null || mtxtPort.Text.Length <= 0 || !int.TryParse(mtxtPort.Text, out iNumber) || iNumber <= 0 || iNumber > 65535)
				{
					MessageBox.Show(DataCenter.GetValueByKey("errorinput", 3), "", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					mtxtPort.Focus();
					return;
				}
				#region no host, add

				if (xmlHost == null) {
					// The new element takes its id from hostidedit and its category from the
					// selected index, and is appended before the shared attribute writes below.
					xmlHost = xmlHostList.OwnerDocument.CreateElement("host");
					xmlHost.SetAttribute("id", hostidedit.Text);
					switch (hosttypesel.SelectedIndex) {
				 		case 0: xmlHost.SetAttribute("category", "PCWIN"); break;
						case 1: xmlHost.SetAttribute("category", "FTPS"); break;
						case 2: xmlHost.SetAttribute("category", "ATOM"); break;
						case 3: xmlHost.SetAttribute("category", "SILVER"); break;
						case 4: xmlHost.SetAttribute("category", "ARM9"); break;
					}
					xmlHostList.AppendChild(xmlHost);
				}
				if (hostnameedit.Text == null || hostnameedit.Text.Length <= 0)
					xmlHost.RemoveAttribute("name");
				else
					xmlHost.SetAttribute("name", hostnameedit.Text);
				// The address is rebuilt from the boxes' text and is written only when it differs
				// from the stored value.
				string strTemp = ip0edit.Text + "." + ip1edit.Text + "." + ip2edit.Text + "." + ip3edit.Text;
				string strValue = xmlHost.GetAttribute("ip");
				if (strTemp != strValue)
					xmlHost.SetAttribute("ip", strTemp);
				strTemp = mtxtPort.Text;
				if (strTemp == null || strTemp.Length <= 0)
				{
					if (hosttypesel.SelectedIndex == 1)
						strTemp = "21";
					else
						strTemp = "19800";
				}
				strValue = this.xmlHost.GetAttribute("port");
				if (strValue == null || strTemp.Length <= 0)
				{
					if (hosttypesel.SelectedIndex == 1)
						strValue = "21";
					else
						strTemp = "19800";
				}
				// A default port is removed instead of stored. For example, PCWIN with 19800
				// removes "port". FTPS with 21 is stored, because only index 4 treats 21 as
				// removable.
				if (strTemp != strValue)
				{
					if((hosttypesel.SelectedIndex != 4 && strTemp == "19800") ||
						(hosttypesel.SelectedIndex == 4 && strTemp == "21"))
						xmlHost.RemoveAttribute("port");
					else
						xmlHost.SetAttribute("port", strTemp);
				}
				// User and password are written only when changed; an empty box removes the
				// attribute.
				strTemp = usernameedit.Text;
				strValue = this.xmlHost.GetAttribute("user");
				if (strTemp != strValue)
				{
					if (strTemp == null || strTemp.Length <= 0)
						xmlHost.RemoveAttribute("user");
					else
						xmlHost.SetAttribute("user", strTemp);
				}
				strTemp = passwordedit.Text;
				strValue = this.xmlHost.GetAttribute("pass");
				if (strTemp != strValue)
				{
					if (passwordedit.Text == null || passwordedit.Text.Length <= 0)
						xmlHost.RemoveAttribute("pass");
					else
						xmlHost.SetAttribute("pass", passwordedit.Text);
				}
				// A path is kept only while the directory box is enabled (FTPS) and not empty.
				if (directoryedit.Enabled && directoryedit.Text != null && directoryedit.Text.Length > 0)
					xmlHost.SetAttribute("path", directoryedit.Text);
				else
					xmlHost.RemoveAttribute("path");
				#endregion
			}
			catch { }			
			// This is reached after the try block, so an exception swallowed above still closes
			// the dialog with OK; validation failures return before this point.
			DialogResult = DialogResult.OK;
			Close();

		}
		/// <summary>
		/// Shared by the four octet boxes: after three characters, focus moves forward to the next
		/// tab stop without wrapping, so ip3edit passes focus on to the port box.
		/// </summary>
		private void ip0edit_TextChanged(object sender, EventArgs e)
		{
			if (((TextBox)sender).Text.Length >= 3 && ((TextBox)sender).Parent != null)
				((TextBox)sender).Parent.SelectNextControl(((TextBox)sender), true, true, false, false);
		}
		#endregion

	}
}
