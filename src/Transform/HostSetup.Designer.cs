namespace elvelia.Transform
{
    partial class HostSetup
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.tabc = new System.Windows.Forms.TabControl();
            this.tapFtp = new System.Windows.Forms.TabPage();
            this.lblFtpTip = new System.Windows.Forms.Label();
            this.lstv = new System.Windows.Forms.ListView();
            this.chIp = new System.Windows.Forms.ColumnHeader();
            this.chState = new System.Windows.Forms.ColumnHeader();
            this.btnExitFtp = new System.Windows.Forms.Button();
            this.btnSenFtp = new System.Windows.Forms.Button();
            this.ftpSet = new elvelia.UIForm.ucHostAddr();
            this.tapIP = new System.Windows.Forms.TabPage();
            this.rbtnAuto = new System.Windows.Forms.RadioButton();
            this.rbtnStatic = new System.Windows.Forms.RadioButton();
            this.btnIpExit = new System.Windows.Forms.Button();
            this.panIp = new System.Windows.Forms.Panel();
            this.chbDns = new System.Windows.Forms.CheckBox();
            this.chbGW = new System.Windows.Forms.CheckBox();
            this.txtIp3 = new elvelia.CControl.ccNumTxt();
            this.txtIp2 = new elvelia.CControl.ccNumTxt();
            this.txtIp1 = new elvelia.CControl.ccNumTxt();
            this.txtMask3 = new elvelia.CControl.ccNumTxt();
            this.txtMask2 = new elvelia.CControl.ccNumTxt();
            this.txtMask1 = new elvelia.CControl.ccNumTxt();
            this.txtGateway3 = new elvelia.CControl.ccNumTxt();
            this.txtGateway2 = new elvelia.CControl.ccNumTxt();
            this.txtGateway1 = new elvelia.CControl.ccNumTxt();
            this.txtDns3 = new elvelia.CControl.ccNumTxt();
            this.txtDns2 = new elvelia.CControl.ccNumTxt();
            this.txtDns1 = new elvelia.CControl.ccNumTxt();
            this.txtDns0 = new elvelia.CControl.ccNumTxt();
            this.txtGateway0 = new elvelia.CControl.ccNumTxt();
            this.txtMask0 = new elvelia.CControl.ccNumTxt();
            this.txtIp0 = new elvelia.CControl.ccNumTxt();
            this.label7 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.lblDns = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.lblWay = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lblMask = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblIP = new System.Windows.Forms.Label();
            this.btnSendIP = new System.Windows.Forms.Button();
            this.tabc.SuspendLayout();
            this.tapFtp.SuspendLayout();
            this.tapIP.SuspendLayout();
            this.panIp.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabc
            // 
            this.tabc.Controls.Add(this.tapFtp);
            this.tabc.Controls.Add(this.tapIP);
            this.tabc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabc.Location = new System.Drawing.Point(0, 0);
            this.tabc.Name = "tabc";
            this.tabc.SelectedIndex = 0;
            this.tabc.Size = new System.Drawing.Size(439, 249);
            this.tabc.TabIndex = 0;
            // 
            // tapFtp
            // 
            this.tapFtp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(213)))), ((int)(((byte)(235)))));
            this.tapFtp.Controls.Add(this.lblFtpTip);
            this.tapFtp.Controls.Add(this.lstv);
            this.tapFtp.Controls.Add(this.btnExitFtp);
            this.tapFtp.Controls.Add(this.btnSenFtp);
            this.tapFtp.Controls.Add(this.ftpSet);
            this.tapFtp.Location = new System.Drawing.Point(4, 22);
            this.tapFtp.Name = "tapFtp";
            this.tapFtp.Padding = new System.Windows.Forms.Padding(3);
            this.tapFtp.Size = new System.Drawing.Size(431, 223);
            this.tapFtp.TabIndex = 0;
            this.tapFtp.Text = "ftp set";
            // 
            // lblFtpTip
            // 
            this.lblFtpTip.AutoSize = true;
            this.lblFtpTip.Location = new System.Drawing.Point(190, 183);
            this.lblFtpTip.Name = "lblFtpTip";
            this.lblFtpTip.Size = new System.Drawing.Size(0, 13);
            this.lblFtpTip.TabIndex = 4;
            // 
            // lstv
            // 
            this.lstv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chIp,
            this.chState});
            this.lstv.FullRowSelect = true;
            this.lstv.GridLines = true;
            this.lstv.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lstv.Location = new System.Drawing.Point(428, 3);
            this.lstv.Name = "lstv";
            this.lstv.Size = new System.Drawing.Size(160, 182);
            this.lstv.TabIndex = 0;
            this.lstv.UseCompatibleStateImageBehavior = false;
            this.lstv.View = System.Windows.Forms.View.Details;
            this.lstv.Visible = false;
            // 
            // chIp
            // 
            this.chIp.Text = "ip";
            this.chIp.Width = 127;
            // 
            // chState
            // 
            this.chState.Text = "state";
            this.chState.Width = 27;
            // 
            // btnExitFtp
            // 
            this.btnExitFtp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExitFtp.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnExitFtp.Location = new System.Drawing.Point(293, 197);
            this.btnExitFtp.Name = "btnExitFtp";
            this.btnExitFtp.Size = new System.Drawing.Size(75, 23);
            this.btnExitFtp.TabIndex = 3;
            this.btnExitFtp.Text = "exit";
            this.btnExitFtp.UseVisualStyleBackColor = true;
            // 
            // btnSenFtp
            // 
            this.btnSenFtp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSenFtp.Location = new System.Drawing.Point(57, 197);
            this.btnSenFtp.Name = "btnSenFtp";
            this.btnSenFtp.Size = new System.Drawing.Size(75, 23);
            this.btnSenFtp.TabIndex = 2;
            this.btnSenFtp.Text = "send";
            this.btnSenFtp.UseVisualStyleBackColor = true;
            this.btnSenFtp.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // ftpSet
            // 
            this.ftpSet.BackColor = System.Drawing.Color.Transparent;
            this.ftpSet.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ftpSet.bSenDis = false;
            this.ftpSet.Font = new System.Drawing.Font("Tahoma", 9F);
            this.ftpSet.Location = new System.Drawing.Point(6, 6);
            this.ftpSet.Name = "ftpSet";
            this.ftpSet.Size = new System.Drawing.Size(414, 174);
            this.ftpSet.TabIndex = 0;
            // 
            // tapIP
            // 
            this.tapIP.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(213)))), ((int)(((byte)(235)))));
            this.tapIP.Controls.Add(this.rbtnAuto);
            this.tapIP.Controls.Add(this.rbtnStatic);
            this.tapIP.Controls.Add(this.btnIpExit);
            this.tapIP.Controls.Add(this.panIp);
            this.tapIP.Controls.Add(this.btnSendIP);
            this.tapIP.Location = new System.Drawing.Point(4, 22);
            this.tapIP.Name = "tapIP";
            this.tapIP.Padding = new System.Windows.Forms.Padding(3);
            this.tapIP.Size = new System.Drawing.Size(431, 223);
            this.tapIP.TabIndex = 1;
            this.tapIP.Text = "ip set";
            // 
            // rbtnAuto
            // 
            this.rbtnAuto.AutoSize = true;
            this.rbtnAuto.Checked = true;
            this.rbtnAuto.Location = new System.Drawing.Point(28, 9);
            this.rbtnAuto.Name = "rbtnAuto";
            this.rbtnAuto.Size = new System.Drawing.Size(47, 17);
            this.rbtnAuto.TabIndex = 6;
            this.rbtnAuto.TabStop = true;
            this.rbtnAuto.Text = "auto";
            this.rbtnAuto.UseVisualStyleBackColor = true;
            this.rbtnAuto.CheckedChanged += new System.EventHandler(this.rbtnAuto_CheckedChanged);
            // 
            // rbtnStatic
            // 
            this.rbtnStatic.AutoSize = true;
            this.rbtnStatic.Location = new System.Drawing.Point(27, 32);
            this.rbtnStatic.Name = "rbtnStatic";
            this.rbtnStatic.Size = new System.Drawing.Size(51, 17);
            this.rbtnStatic.TabIndex = 6;
            this.rbtnStatic.Text = "static";
            this.rbtnStatic.UseVisualStyleBackColor = true;
            // 
            // btnIpExit
            // 
            this.btnIpExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnIpExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnIpExit.Location = new System.Drawing.Point(293, 190);
            this.btnIpExit.Name = "btnIpExit";
            this.btnIpExit.Size = new System.Drawing.Size(75, 23);
            this.btnIpExit.TabIndex = 5;
            this.btnIpExit.Text = "exit";
            this.btnIpExit.UseVisualStyleBackColor = true;
            // 
            // panIp
            // 
            this.panIp.Controls.Add(this.chbDns);
            this.panIp.Controls.Add(this.chbGW);
            this.panIp.Controls.Add(this.txtIp3);
            this.panIp.Controls.Add(this.txtIp2);
            this.panIp.Controls.Add(this.txtIp1);
            this.panIp.Controls.Add(this.txtMask3);
            this.panIp.Controls.Add(this.txtMask2);
            this.panIp.Controls.Add(this.txtMask1);
            this.panIp.Controls.Add(this.txtGateway3);
            this.panIp.Controls.Add(this.txtGateway2);
            this.panIp.Controls.Add(this.txtGateway1);
            this.panIp.Controls.Add(this.txtDns3);
            this.panIp.Controls.Add(this.txtDns2);
            this.panIp.Controls.Add(this.txtDns1);
            this.panIp.Controls.Add(this.txtDns0);
            this.panIp.Controls.Add(this.txtGateway0);
            this.panIp.Controls.Add(this.txtMask0);
            this.panIp.Controls.Add(this.txtIp0);
            this.panIp.Controls.Add(this.label7);
            this.panIp.Controls.Add(this.label11);
            this.panIp.Controls.Add(this.label12);
            this.panIp.Controls.Add(this.lblDns);
            this.panIp.Controls.Add(this.label8);
            this.panIp.Controls.Add(this.label9);
            this.panIp.Controls.Add(this.label10);
            this.panIp.Controls.Add(this.lblWay);
            this.panIp.Controls.Add(this.label4);
            this.panIp.Controls.Add(this.label5);
            this.panIp.Controls.Add(this.label6);
            this.panIp.Controls.Add(this.lblMask);
            this.panIp.Controls.Add(this.label3);
            this.panIp.Controls.Add(this.label2);
            this.panIp.Controls.Add(this.label1);
            this.panIp.Controls.Add(this.lblIP);
            this.panIp.Enabled = false;
            this.panIp.Location = new System.Drawing.Point(28, 52);
            this.panIp.Name = "panIp";
            this.panIp.Size = new System.Drawing.Size(400, 114);
            this.panIp.TabIndex = 0;
            // 
            // chbDns
            // 
            this.chbDns.AutoSize = true;
            this.chbDns.Location = new System.Drawing.Point(193, 89);
            this.chbDns.Name = "chbDns";
            this.chbDns.Size = new System.Drawing.Size(15, 14);
            this.chbDns.TabIndex = 20;
            this.chbDns.UseVisualStyleBackColor = true;
            this.chbDns.CheckedChanged += new System.EventHandler(this.chbDns_CheckedChanged);
            // 
            // chbGW
            // 
            this.chbGW.AutoSize = true;
            this.chbGW.Location = new System.Drawing.Point(193, 63);
            this.chbGW.Name = "chbGW";
            this.chbGW.Size = new System.Drawing.Size(15, 14);
            this.chbGW.TabIndex = 19;
            this.chbGW.UseVisualStyleBackColor = true;
            this.chbGW.CheckedChanged += new System.EventHandler(this.chbGW_CheckedChanged);
            // 
            // txtIp3
            // 
            this.txtIp3.bNegSign = false;
            this.txtIp3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtIp3.Font = new System.Drawing.Font("Tahoma", 8F);
            this.txtIp3.iMax = 255;
            this.txtIp3.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtIp3.iMin = 0;
            this.txtIp3.Location = new System.Drawing.Point(358, 3);
            this.txtIp3.MaximumSize = new System.Drawing.Size(150, 20);
            this.txtIp3.MaxLength = 3;
            this.txtIp3.MinimumSize = new System.Drawing.Size(25, 17);
            this.txtIp3.Name = "txtIp3";
            this.txtIp3.ShortcutsEnabled = false;
            this.txtIp3.Size = new System.Drawing.Size(34, 20);
            this.txtIp3.TabIndex = 6;
            this.txtIp3.Text = "0";
            this.txtIp3.WordWrap = false;
            this.txtIp3.TextChanged += new System.EventHandler(this.txtIp0_TextChanged);
            // 
            // txtIp2
            // 
            this.txtIp2.bNegSign = false;
            this.txtIp2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtIp2.Font = new System.Drawing.Font("Tahoma", 8F);
            this.txtIp2.iMax = 255;
            this.txtIp2.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtIp2.iMin = 0;
            this.txtIp2.Location = new System.Drawing.Point(313, 3);
            this.txtIp2.MaximumSize = new System.Drawing.Size(150, 20);
            this.txtIp2.MaxLength = 3;
            this.txtIp2.MinimumSize = new System.Drawing.Size(25, 17);
            this.txtIp2.Name = "txtIp2";
            this.txtIp2.ShortcutsEnabled = false;
            this.txtIp2.Size = new System.Drawing.Size(34, 20);
            this.txtIp2.TabIndex = 5;
            this.txtIp2.Text = "0";
            this.txtIp2.WordWrap = false;
            this.txtIp2.TextChanged += new System.EventHandler(this.txtIp0_TextChanged);
            // 
            // txtIp1
            // 
            this.txtIp1.bNegSign = false;
            this.txtIp1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtIp1.Font = new System.Drawing.Font("Tahoma", 8F);
            this.txtIp1.iMax = 255;
            this.txtIp1.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtIp1.iMin = 0;
            this.txtIp1.Location = new System.Drawing.Point(268, 3);
            this.txtIp1.MaximumSize = new System.Drawing.Size(150, 20);
            this.txtIp1.MaxLength = 3;
            this.txtIp1.MinimumSize = new System.Drawing.Size(25, 17);
            this.txtIp1.Name = "txtIp1";
            this.txtIp1.ShortcutsEnabled = false;
            this.txtIp1.Size = new System.Drawing.Size(34, 20);
            this.txtIp1.TabIndex = 4;
            this.txtIp1.Text = "0";
            this.txtIp1.WordWrap = false;
            this.txtIp1.TextChanged += new System.EventHandler(this.txtIp0_TextChanged);
            // 
            // txtMask3
            // 
            this.txtMask3.bNegSign = false;
            this.txtMask3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMask3.Font = new System.Drawing.Font("Tahoma", 8F);
            this.txtMask3.iMax = 255;
            this.txtMask3.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtMask3.iMin = 0;
            this.txtMask3.Location = new System.Drawing.Point(358, 31);
            this.txtMask3.MaximumSize = new System.Drawing.Size(150, 20);
            this.txtMask3.MaxLength = 3;
            this.txtMask3.MinimumSize = new System.Drawing.Size(25, 17);
            this.txtMask3.Name = "txtMask3";
            this.txtMask3.ShortcutsEnabled = false;
            this.txtMask3.Size = new System.Drawing.Size(34, 20);
            this.txtMask3.TabIndex = 10;
            this.txtMask3.Text = "0";
            this.txtMask3.WordWrap = false;
            this.txtMask3.TextChanged += new System.EventHandler(this.txtIp0_TextChanged);
            // 
            // txtMask2
            // 
            this.txtMask2.bNegSign = false;
            this.txtMask2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMask2.Font = new System.Drawing.Font("Tahoma", 8F);
            this.txtMask2.iMax = 255;
            this.txtMask2.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtMask2.iMin = 0;
            this.txtMask2.Location = new System.Drawing.Point(313, 31);
            this.txtMask2.MaximumSize = new System.Drawing.Size(150, 20);
            this.txtMask2.MaxLength = 3;
            this.txtMask2.MinimumSize = new System.Drawing.Size(25, 17);
            this.txtMask2.Name = "txtMask2";
            this.txtMask2.ShortcutsEnabled = false;
            this.txtMask2.Size = new System.Drawing.Size(34, 20);
            this.txtMask2.TabIndex = 9;
            this.txtMask2.Text = "0";
            this.txtMask2.WordWrap = false;
            this.txtMask2.TextChanged += new System.EventHandler(this.txtIp0_TextChanged);
            // 
            // txtMask1
            // 
            this.txtMask1.bNegSign = false;
            this.txtMask1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMask1.Font = new System.Drawing.Font("Tahoma", 8F);
            this.txtMask1.iMax = 255;
            this.txtMask1.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtMask1.iMin = 0;
            this.txtMask1.Location = new System.Drawing.Point(268, 31);
            this.txtMask1.MaximumSize = new System.Drawing.Size(150, 20);
            this.txtMask1.MaxLength = 3;
            this.txtMask1.MinimumSize = new System.Drawing.Size(25, 17);
            this.txtMask1.Name = "txtMask1";
            this.txtMask1.ShortcutsEnabled = false;
            this.txtMask1.Size = new System.Drawing.Size(34, 20);
            this.txtMask1.TabIndex = 8;
            this.txtMask1.Text = "0";
            this.txtMask1.WordWrap = false;
            this.txtMask1.TextChanged += new System.EventHandler(this.txtIp0_TextChanged);
            // 
            // txtGateway3
            // 
            this.txtGateway3.bNegSign = false;
            this.txtGateway3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtGateway3.Enabled = false;
            this.txtGateway3.Font = new System.Drawing.Font("Tahoma", 8F);
            this.txtGateway3.iMax = 255;
            this.txtGateway3.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtGateway3.iMin = 0;
            this.txtGateway3.Location = new System.Drawing.Point(358, 59);
            this.txtGateway3.MaximumSize = new System.Drawing.Size(150, 20);
            this.txtGateway3.MaxLength = 3;
            this.txtGateway3.MinimumSize = new System.Drawing.Size(25, 17);
            this.txtGateway3.Name = "txtGateway3";
            this.txtGateway3.ShortcutsEnabled = false;
            this.txtGateway3.Size = new System.Drawing.Size(34, 20);
            this.txtGateway3.TabIndex = 14;
            this.txtGateway3.Text = "0";
            this.txtGateway3.WordWrap = false;
            this.txtGateway3.TextChanged += new System.EventHandler(this.txtIp0_TextChanged);
            // 
            // txtGateway2
            // 
            this.txtGateway2.bNegSign = false;
            this.txtGateway2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtGateway2.Enabled = false;
            this.txtGateway2.Font = new System.Drawing.Font("Tahoma", 8F);
            this.txtGateway2.iMax = 255;
            this.txtGateway2.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtGateway2.iMin = 0;
            this.txtGateway2.Location = new System.Drawing.Point(313, 59);
            this.txtGateway2.MaximumSize = new System.Drawing.Size(150, 20);
            this.txtGateway2.MaxLength = 3;
            this.txtGateway2.MinimumSize = new System.Drawing.Size(25, 17);
            this.txtGateway2.Name = "txtGateway2";
            this.txtGateway2.ShortcutsEnabled = false;
            this.txtGateway2.Size = new System.Drawing.Size(34, 20);
            this.txtGateway2.TabIndex = 13;
            this.txtGateway2.Text = "0";
            this.txtGateway2.WordWrap = false;
            this.txtGateway2.TextChanged += new System.EventHandler(this.txtIp0_TextChanged);
            // 
            // txtGateway1
            // 
            this.txtGateway1.bNegSign = false;
            this.txtGateway1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtGateway1.Enabled = false;
            this.txtGateway1.Font = new System.Drawing.Font("Tahoma", 8F);
            this.txtGateway1.iMax = 255;
            this.txtGateway1.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtGateway1.iMin = 0;
            this.txtGateway1.Location = new System.Drawing.Point(268, 59);
            this.txtGateway1.MaximumSize = new System.Drawing.Size(150, 20);
            this.txtGateway1.MaxLength = 3;
            this.txtGateway1.MinimumSize = new System.Drawing.Size(25, 17);
            this.txtGateway1.Name = "txtGateway1";
            this.txtGateway1.ShortcutsEnabled = false;
            this.txtGateway1.Size = new System.Drawing.Size(34, 20);
            this.txtGateway1.TabIndex = 12;
            this.txtGateway1.Text = "0";
            this.txtGateway1.WordWrap = false;
            this.txtGateway1.TextChanged += new System.EventHandler(this.txtIp0_TextChanged);
            // 
            // txtDns3
            // 
            this.txtDns3.bNegSign = false;
            this.txtDns3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDns3.Enabled = false;
            this.txtDns3.Font = new System.Drawing.Font("Tahoma", 8F);
            this.txtDns3.iMax = 255;
            this.txtDns3.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtDns3.iMin = 0;
            this.txtDns3.Location = new System.Drawing.Point(358, 87);
            this.txtDns3.MaximumSize = new System.Drawing.Size(150, 20);
            this.txtDns3.MaxLength = 3;
            this.txtDns3.MinimumSize = new System.Drawing.Size(25, 17);
            this.txtDns3.Name = "txtDns3";
            this.txtDns3.ShortcutsEnabled = false;
            this.txtDns3.Size = new System.Drawing.Size(34, 20);
            this.txtDns3.TabIndex = 18;
            this.txtDns3.Text = "0";
            this.txtDns3.WordWrap = false;
            this.txtDns3.TextChanged += new System.EventHandler(this.txtIp0_TextChanged);
            // 
            // txtDns2
            // 
            this.txtDns2.bNegSign = false;
            this.txtDns2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDns2.Enabled = false;
            this.txtDns2.Font = new System.Drawing.Font("Tahoma", 8F);
            this.txtDns2.iMax = 255;
            this.txtDns2.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtDns2.iMin = 0;
            this.txtDns2.Location = new System.Drawing.Point(313, 87);
            this.txtDns2.MaximumSize = new System.Drawing.Size(150, 20);
            this.txtDns2.MaxLength = 3;
            this.txtDns2.MinimumSize = new System.Drawing.Size(25, 17);
            this.txtDns2.Name = "txtDns2";
            this.txtDns2.ShortcutsEnabled = false;
            this.txtDns2.Size = new System.Drawing.Size(34, 20);
            this.txtDns2.TabIndex = 17;
            this.txtDns2.Text = "0";
            this.txtDns2.WordWrap = false;
            this.txtDns2.TextChanged += new System.EventHandler(this.txtIp0_TextChanged);
            // 
            // txtDns1
            // 
            this.txtDns1.bNegSign = false;
            this.txtDns1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDns1.Enabled = false;
            this.txtDns1.Font = new System.Drawing.Font("Tahoma", 8F);
            this.txtDns1.iMax = 255;
            this.txtDns1.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtDns1.iMin = 0;
            this.txtDns1.Location = new System.Drawing.Point(268, 87);
            this.txtDns1.MaximumSize = new System.Drawing.Size(150, 20);
            this.txtDns1.MaxLength = 3;
            this.txtDns1.MinimumSize = new System.Drawing.Size(25, 17);
            this.txtDns1.Name = "txtDns1";
            this.txtDns1.ShortcutsEnabled = false;
            this.txtDns1.Size = new System.Drawing.Size(34, 20);
            this.txtDns1.TabIndex = 16;
            this.txtDns1.Text = "0";
            this.txtDns1.WordWrap = false;
            this.txtDns1.TextChanged += new System.EventHandler(this.txtIp0_TextChanged);
            // 
            // txtDns0
            // 
            this.txtDns0.bNegSign = false;
            this.txtDns0.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDns0.Enabled = false;
            this.txtDns0.Font = new System.Drawing.Font("Tahoma", 8F);
            this.txtDns0.iMax = 255;
            this.txtDns0.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtDns0.iMin = 0;
            this.txtDns0.Location = new System.Drawing.Point(223, 87);
            this.txtDns0.MaximumSize = new System.Drawing.Size(150, 20);
            this.txtDns0.MaxLength = 3;
            this.txtDns0.MinimumSize = new System.Drawing.Size(25, 17);
            this.txtDns0.Name = "txtDns0";
            this.txtDns0.ShortcutsEnabled = false;
            this.txtDns0.Size = new System.Drawing.Size(34, 20);
            this.txtDns0.TabIndex = 15;
            this.txtDns0.Text = "0";
            this.txtDns0.WordWrap = false;
            this.txtDns0.TextChanged += new System.EventHandler(this.txtIp0_TextChanged);
            // 
            // txtGateway0
            // 
            this.txtGateway0.bNegSign = false;
            this.txtGateway0.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtGateway0.Enabled = false;
            this.txtGateway0.Font = new System.Drawing.Font("Tahoma", 8F);
            this.txtGateway0.iMax = 255;
            this.txtGateway0.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtGateway0.iMin = 0;
            this.txtGateway0.Location = new System.Drawing.Point(223, 59);
            this.txtGateway0.MaximumSize = new System.Drawing.Size(150, 20);
            this.txtGateway0.MaxLength = 3;
            this.txtGateway0.MinimumSize = new System.Drawing.Size(25, 17);
            this.txtGateway0.Name = "txtGateway0";
            this.txtGateway0.ShortcutsEnabled = false;
            this.txtGateway0.Size = new System.Drawing.Size(34, 20);
            this.txtGateway0.TabIndex = 11;
            this.txtGateway0.Text = "0";
            this.txtGateway0.WordWrap = false;
            this.txtGateway0.TextChanged += new System.EventHandler(this.txtIp0_TextChanged);
            // 
            // txtMask0
            // 
            this.txtMask0.bNegSign = false;
            this.txtMask0.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMask0.Font = new System.Drawing.Font("Tahoma", 8F);
            this.txtMask0.iMax = 255;
            this.txtMask0.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtMask0.iMin = 0;
            this.txtMask0.Location = new System.Drawing.Point(223, 31);
            this.txtMask0.MaximumSize = new System.Drawing.Size(150, 20);
            this.txtMask0.MaxLength = 3;
            this.txtMask0.MinimumSize = new System.Drawing.Size(25, 17);
            this.txtMask0.Name = "txtMask0";
            this.txtMask0.ShortcutsEnabled = false;
            this.txtMask0.Size = new System.Drawing.Size(34, 20);
            this.txtMask0.TabIndex = 7;
            this.txtMask0.Text = "0";
            this.txtMask0.WordWrap = false;
            this.txtMask0.TextChanged += new System.EventHandler(this.txtIp0_TextChanged);
            // 
            // txtIp0
            // 
            this.txtIp0.bNegSign = false;
            this.txtIp0.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtIp0.Font = new System.Drawing.Font("Tahoma", 8F);
            this.txtIp0.iMax = 255;
            this.txtIp0.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtIp0.iMin = 0;
            this.txtIp0.Location = new System.Drawing.Point(223, 3);
            this.txtIp0.MaximumSize = new System.Drawing.Size(150, 20);
            this.txtIp0.MaxLength = 3;
            this.txtIp0.MinimumSize = new System.Drawing.Size(25, 17);
            this.txtIp0.Name = "txtIp0";
            this.txtIp0.ShortcutsEnabled = false;
            this.txtIp0.Size = new System.Drawing.Size(34, 20);
            this.txtIp0.TabIndex = 3;
            this.txtIp0.Text = "0";
            this.txtIp0.WordWrap = false;
            this.txtIp0.TextChanged += new System.EventHandler(this.txtIp0_TextChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(347, 95);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(11, 13);
            this.label7.TabIndex = 0;
            this.label7.Text = ".";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(302, 95);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(11, 13);
            this.label11.TabIndex = 0;
            this.label11.Text = ".";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(257, 95);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(11, 13);
            this.label12.TabIndex = 0;
            this.label12.Text = ".";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDns
            // 
            this.lblDns.AutoSize = true;
            this.lblDns.Location = new System.Drawing.Point(6, 87);
            this.lblDns.Name = "lblDns";
            this.lblDns.Size = new System.Drawing.Size(27, 13);
            this.lblDns.TabIndex = 0;
            this.lblDns.Text = "DNS";
            this.lblDns.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(347, 67);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(11, 13);
            this.label8.TabIndex = 0;
            this.label8.Text = ".";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(302, 67);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(11, 13);
            this.label9.TabIndex = 0;
            this.label9.Text = ".";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(257, 67);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(11, 13);
            this.label10.TabIndex = 0;
            this.label10.Text = ".";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblWay
            // 
            this.lblWay.AutoSize = true;
            this.lblWay.Location = new System.Drawing.Point(6, 59);
            this.lblWay.Name = "lblWay";
            this.lblWay.Size = new System.Drawing.Size(49, 13);
            this.lblWay.TabIndex = 0;
            this.lblWay.Text = "gateway";
            this.lblWay.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(347, 39);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(11, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = ".";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(302, 39);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(11, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = ".";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(257, 39);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(11, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = ".";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblMask
            // 
            this.lblMask.AutoSize = true;
            this.lblMask.Location = new System.Drawing.Point(6, 31);
            this.lblMask.Name = "lblMask";
            this.lblMask.Size = new System.Drawing.Size(67, 13);
            this.lblMask.TabIndex = 0;
            this.lblMask.Text = "subnet mask";
            this.lblMask.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(347, 11);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(11, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = ".";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(302, 11);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(11, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = ".";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(257, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(11, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = ".";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblIP
            // 
            this.lblIP.AutoSize = true;
            this.lblIP.Location = new System.Drawing.Point(6, 3);
            this.lblIP.Name = "lblIP";
            this.lblIP.Size = new System.Drawing.Size(56, 13);
            this.lblIP.TabIndex = 0;
            this.lblIP.Text = "ip address";
            this.lblIP.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnSendIP
            // 
            this.btnSendIP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSendIP.Location = new System.Drawing.Point(57, 190);
            this.btnSendIP.Name = "btnSendIP";
            this.btnSendIP.Size = new System.Drawing.Size(75, 23);
            this.btnSendIP.TabIndex = 4;
            this.btnSendIP.Text = "send";
            this.btnSendIP.UseVisualStyleBackColor = true;
            this.btnSendIP.Click += new System.EventHandler(this.btnSendIP_Click);
            // 
            // HostSetup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(213)))), ((int)(((byte)(235)))));
            this.ClientSize = new System.Drawing.Size(439, 249);
            this.Controls.Add(this.tabc);
            this.Font = new System.Drawing.Font("Tahoma", 8F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HostSetup";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Host Setup";
            this.Shown += new System.EventHandler(this.HostSetup_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HostSetup_FormClosing);
            this.tabc.ResumeLayout(false);
            this.tapFtp.ResumeLayout(false);
            this.tapFtp.PerformLayout();
            this.tapIP.ResumeLayout(false);
            this.tapIP.PerformLayout();
            this.panIp.ResumeLayout(false);
            this.panIp.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabc;
        private System.Windows.Forms.TabPage tapFtp;
        private elvelia.UIForm.ucHostAddr ftpSet;
        private System.Windows.Forms.Button btnExitFtp;
        private System.Windows.Forms.Button btnSenFtp;
        private System.Windows.Forms.TabPage tapIP;
        private System.Windows.Forms.Panel panIp;
        private System.Windows.Forms.CheckBox chbDns;
        private System.Windows.Forms.CheckBox chbGW;
        private CControl.ccNumTxt txtIp3;
        private CControl.ccNumTxt txtIp2;
        private CControl.ccNumTxt txtIp1;
        private CControl.ccNumTxt txtMask3;
        private CControl.ccNumTxt txtMask2;
        private CControl.ccNumTxt txtMask1;
        private CControl.ccNumTxt txtGateway3;
        private CControl.ccNumTxt txtGateway2;
        private CControl.ccNumTxt txtGateway1;
        private CControl.ccNumTxt txtDns3;
        private CControl.ccNumTxt txtDns2;
        private CControl.ccNumTxt txtDns1;
        private CControl.ccNumTxt txtDns0;
        private CControl.ccNumTxt txtGateway0;
        private CControl.ccNumTxt txtMask0;
        private CControl.ccNumTxt txtIp0;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label lblDns;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label lblWay;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lblMask;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblIP;
        private System.Windows.Forms.Button btnIpExit;
        private System.Windows.Forms.Button btnSendIP;
        private System.Windows.Forms.Label lblFtpTip;
        private System.Windows.Forms.RadioButton rbtnAuto;
        private System.Windows.Forms.RadioButton rbtnStatic;
        private System.Windows.Forms.ListView lstv;
        private System.Windows.Forms.ColumnHeader chIp;
        private System.Windows.Forms.ColumnHeader chState;
    }
}
