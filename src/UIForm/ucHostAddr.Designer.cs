namespace elvelia.UIForm
{
    partial class ucHostAddr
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

        #region 组件设计器生成的代码
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labPass = new System.Windows.Forms.Label();
            this.labUser = new System.Windows.Forms.Label();
            this.labIp = new System.Windows.Forms.Label();
            this.txtDir = new System.Windows.Forms.TextBox();
            this.txtUser = new System.Windows.Forms.TextBox();
            this.labPort = new System.Windows.Forms.Label();
            this.labDir = new System.Windows.Forms.Label();
            this.txtPass = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labchecksrv = new System.Windows.Forms.Label();
            this.labminute = new System.Windows.Forms.Label();
            this.rbIp = new System.Windows.Forms.RadioButton();
            this.rbDomain = new System.Windows.Forms.RadioButton();
            this.txtSite = new System.Windows.Forms.TextBox();
            this.dtStart = new System.Windows.Forms.DateTimePicker();
            this.dtEnd = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.chbTime = new System.Windows.Forms.CheckBox();
            this.picbImg = new System.Windows.Forms.PictureBox();
            this.bkwork = new System.ComponentModel.BackgroundWorker();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.chbFtp = new System.Windows.Forms.CheckBox();
            this.panColt = new System.Windows.Forms.Panel();
            this.cnInval = new elvelia.CControl.ccNumTxt();
            this.txtPort = new elvelia.CControl.ccNumTxt();
            this.numTxt4 = new elvelia.CControl.ccNumTxt();
            this.numTxt1 = new elvelia.CControl.ccNumTxt();
            this.numTxt3 = new elvelia.CControl.ccNumTxt();
            this.numTxt2 = new elvelia.CControl.ccNumTxt();
            this.fbtnSend = new elvelia.CControl.flatButton();
            ((System.ComponentModel.ISupportInitialize)(this.picbImg)).BeginInit();
            this.panColt.SuspendLayout();
            this.SuspendLayout();
            // 
            // labPass
            // 
            this.labPass.AutoSize = true;
            this.labPass.Location = new System.Drawing.Point(4, 104);
            this.labPass.Name = "labPass";
            this.labPass.Size = new System.Drawing.Size(60, 14);
            this.labPass.TabIndex = 10;
            this.labPass.Text = "PassWord";
            // 
            // labUser
            // 
            this.labUser.AutoSize = true;
            this.labUser.Location = new System.Drawing.Point(4, 80);
            this.labUser.Name = "labUser";
            this.labUser.Size = new System.Drawing.Size(31, 14);
            this.labUser.TabIndex = 11;
            this.labUser.Text = "User";
            // 
            // labIp
            // 
            this.labIp.AutoSize = true;
            this.labIp.Location = new System.Drawing.Point(4, 55);
            this.labIp.Name = "labIp";
            this.labIp.Size = new System.Drawing.Size(16, 14);
            this.labIp.TabIndex = 12;
            this.labIp.Text = "ip";
            // 
            // txtDir
            // 
            this.txtDir.Location = new System.Drawing.Point(180, 124);
            this.txtDir.Name = "txtDir";
            this.txtDir.Size = new System.Drawing.Size(226, 22);
            this.txtDir.TabIndex = 7;
            this.txtDir.WordWrap = false;
            // 
            // txtUser
            // 
            this.txtUser.Location = new System.Drawing.Point(180, 76);
            this.txtUser.Name = "txtUser";
            this.txtUser.Size = new System.Drawing.Size(226, 22);
            this.txtUser.TabIndex = 5;
            this.txtUser.WordWrap = false;
            // 
            // labPort
            // 
            this.labPort.AutoSize = true;
            this.labPort.Location = new System.Drawing.Point(255, 55);
            this.labPort.Name = "labPort";
            this.labPort.Size = new System.Drawing.Size(30, 14);
            this.labPort.TabIndex = 12;
            this.labPort.Text = "Port";
            // 
            // labDir
            // 
            this.labDir.AutoSize = true;
            this.labDir.Location = new System.Drawing.Point(4, 129);
            this.labDir.Name = "labDir";
            this.labDir.Size = new System.Drawing.Size(56, 14);
            this.labDir.TabIndex = 10;
            this.labDir.Text = "Directory";
            // 
            // txtPass
            // 
            this.txtPass.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtPass.Location = new System.Drawing.Point(180, 100);
            this.txtPass.MaxLength = 20;
            this.txtPass.Name = "txtPass";
            this.txtPass.Size = new System.Drawing.Size(226, 22);
            this.txtPass.TabIndex = 6;
            this.txtPass.WordWrap = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Location = new System.Drawing.Point(108, 67);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(93, 2);
            this.panel1.TabIndex = 15;
            // 
            // labchecksrv
            // 
            this.labchecksrv.AutoSize = true;
            this.labchecksrv.Location = new System.Drawing.Point(4, 31);
            this.labchecksrv.Name = "labchecksrv";
            this.labchecksrv.Size = new System.Drawing.Size(37, 14);
            this.labchecksrv.TabIndex = 21;
            this.labchecksrv.Text = "every";
            this.labchecksrv.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labminute
            // 
            this.labminute.AutoSize = true;
            this.labminute.Location = new System.Drawing.Point(151, 30);
            this.labminute.Name = "labminute";
            this.labminute.Size = new System.Drawing.Size(50, 14);
            this.labminute.TabIndex = 22;
            this.labminute.Text = "minutes";
            this.labminute.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // rbIp
            // 
            this.rbIp.AutoSize = true;
            this.rbIp.Checked = true;
            this.rbIp.Location = new System.Drawing.Point(354, 3);
            this.rbIp.Name = "rbIp";
            this.rbIp.Size = new System.Drawing.Size(36, 18);
            this.rbIp.TabIndex = 16;
            this.rbIp.TabStop = true;
            this.rbIp.Text = "IP";
            this.rbIp.UseVisualStyleBackColor = true;
            this.rbIp.Visible = false;
            this.rbIp.CheckedChanged += new System.EventHandler(this.rbIp_CheckedChanged);
            // 
            // rbDomain
            // 
            this.rbDomain.AutoSize = true;
            this.rbDomain.Enabled = false;
            this.rbDomain.Location = new System.Drawing.Point(308, 22);
            this.rbDomain.Name = "rbDomain";
            this.rbDomain.Size = new System.Drawing.Size(70, 18);
            this.rbDomain.TabIndex = 16;
            this.rbDomain.Text = "Website";
            this.rbDomain.UseVisualStyleBackColor = true;
            this.rbDomain.Visible = false;
            this.rbDomain.CheckedChanged += new System.EventHandler(this.rbDomain_CheckedChanged);
            // 
            // txtSite
            // 
            this.txtSite.Location = new System.Drawing.Point(294, 25);
            this.txtSite.Name = "txtSite";
            this.txtSite.Size = new System.Drawing.Size(112, 22);
            this.txtSite.TabIndex = 17;
            this.txtSite.Visible = false;
            // 
            // dtStart
            // 
            this.dtStart.CustomFormat = "HH:mm:ss";
            this.dtStart.Enabled = false;
            this.dtStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtStart.Location = new System.Drawing.Point(177, 2);
            this.dtStart.Name = "dtStart";
            this.dtStart.ShowUpDown = true;
            this.dtStart.Size = new System.Drawing.Size(75, 22);
            this.dtStart.TabIndex = 18;
            // 
            // dtEnd
            // 
            this.dtEnd.CustomFormat = "HH:mm:ss";
            this.dtEnd.Enabled = false;
            this.dtEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtEnd.Location = new System.Drawing.Point(272, 2);
            this.dtEnd.Name = "dtEnd";
            this.dtEnd.ShowUpDown = true;
            this.dtEnd.Size = new System.Drawing.Size(75, 22);
            this.dtEnd.TabIndex = 18;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(252, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(20, 14);
            this.label1.TabIndex = 19;
            this.label1.Text = "->";
            // 
            // chbTime
            // 
            this.chbTime.AutoSize = true;
            this.chbTime.Location = new System.Drawing.Point(6, 4);
            this.chbTime.Name = "chbTime";
            this.chbTime.Size = new System.Drawing.Size(133, 18);
            this.chbTime.TabIndex = 20;
            this.chbTime.Text = "download between";
            this.chbTime.UseVisualStyleBackColor = true;
            this.chbTime.CheckedChanged += new System.EventHandler(this.chbTime_CheckedChanged);
            // 
            // picbImg
            // 
            this.picbImg.Location = new System.Drawing.Point(333, 0);
            this.picbImg.Name = "picbImg";
            this.picbImg.Size = new System.Drawing.Size(33, 25);
            this.picbImg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picbImg.TabIndex = 24;
            this.picbImg.TabStop = false;
            // 
            // bkwork
            // 
            this.bkwork.WorkerSupportsCancellation = true;
            this.bkwork.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bkwork_DoWork);
            // 
            // chbFtp
            // 
            this.chbFtp.AutoSize = true;
            this.chbFtp.Location = new System.Drawing.Point(9, 5);
            this.chbFtp.Name = "chbFtp";
            this.chbFtp.Size = new System.Drawing.Size(63, 18);
            this.chbFtp.TabIndex = 1;
            this.chbFtp.Text = "set ftp";
            this.chbFtp.UseVisualStyleBackColor = true;
            this.chbFtp.CheckedChanged += new System.EventHandler(this.chbFtp_CheckedChanged);
            // 
            // panColt
            // 
            this.panColt.Controls.Add(this.dtStart);
            this.panColt.Controls.Add(this.txtUser);
            this.panColt.Controls.Add(this.txtDir);
            this.panColt.Controls.Add(this.labminute);
            this.panColt.Controls.Add(this.txtPass);
            this.panColt.Controls.Add(this.labchecksrv);
            this.panColt.Controls.Add(this.labIp);
            this.panColt.Controls.Add(this.chbTime);
            this.panColt.Controls.Add(this.labPort);
            this.panColt.Controls.Add(this.label1);
            this.panColt.Controls.Add(this.labUser);
            this.panColt.Controls.Add(this.dtEnd);
            this.panColt.Controls.Add(this.labPass);
            this.panColt.Controls.Add(this.labDir);
            this.panColt.Controls.Add(this.txtSite);
            this.panColt.Controls.Add(this.rbDomain);
            this.panColt.Controls.Add(this.rbIp);
            this.panColt.Controls.Add(this.cnInval);
            this.panColt.Controls.Add(this.txtPort);
            this.panColt.Controls.Add(this.numTxt4);
            this.panColt.Controls.Add(this.numTxt1);
            this.panColt.Controls.Add(this.numTxt3);
            this.panColt.Controls.Add(this.numTxt2);
            this.panColt.Controls.Add(this.panel1);
            this.panColt.Enabled = false;
            this.panColt.Location = new System.Drawing.Point(3, 28);
            this.panColt.Name = "panColt";
            this.panColt.Size = new System.Drawing.Size(409, 149);
            this.panColt.TabIndex = 26;
            // 
            // cnInval
            // 
            this.cnInval.bNegSign = false;
            this.cnInval.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cnInval.Font = new System.Drawing.Font("Tahoma", 8F);
            this.cnInval.iMax = 1440;
            this.cnInval.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.cnInval.iMin = 1;
            this.cnInval.Location = new System.Drawing.Point(93, 28);
            this.cnInval.MaximumSize = new System.Drawing.Size(150, 20);
            this.cnInval.MaxLength = 4;
            this.cnInval.MinimumSize = new System.Drawing.Size(40, 17);
            this.cnInval.Name = "cnInval";
            this.cnInval.ShortcutsEnabled = false;
            this.cnInval.Size = new System.Drawing.Size(52, 20);
            this.cnInval.TabIndex = 4;
            this.cnInval.Text = "5";
            this.cnInval.WordWrap = false;
            // 
            // txtPort
            // 
            this.txtPort.bNegSign = false;
            this.txtPort.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPort.Font = new System.Drawing.Font("Tahoma", 8F);
            this.txtPort.iMax = 0;
            this.txtPort.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtPort.iMin = 0;
            this.txtPort.Location = new System.Drawing.Point(354, 50);
            this.txtPort.MaximumSize = new System.Drawing.Size(150, 20);
            this.txtPort.MaxLength = 5;
            this.txtPort.MinimumSize = new System.Drawing.Size(40, 17);
            this.txtPort.Name = "txtPort";
            this.txtPort.ShortcutsEnabled = false;
            this.txtPort.Size = new System.Drawing.Size(52, 20);
            this.txtPort.TabIndex = 4;
            this.txtPort.Text = "21";
            this.txtPort.WordWrap = false;
            // 
            // numTxt4
            // 
            this.numTxt4.bNegSign = false;
            this.numTxt4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.numTxt4.Font = new System.Drawing.Font("Tahoma", 8F);
            this.numTxt4.iMax = 255;
            this.numTxt4.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.numTxt4.iMin = 0;
            this.numTxt4.Location = new System.Drawing.Point(187, 52);
            this.numTxt4.MaximumSize = new System.Drawing.Size(150, 20);
            this.numTxt4.MaxLength = 3;
            this.numTxt4.MinimumSize = new System.Drawing.Size(25, 18);
            this.numTxt4.Name = "numTxt4";
            this.numTxt4.ShortcutsEnabled = false;
            this.numTxt4.Size = new System.Drawing.Size(30, 20);
            this.numTxt4.TabIndex = 3;
            this.numTxt4.Text = "0";
            this.numTxt4.WordWrap = false;
            this.numTxt4.TextChanged += new System.EventHandler(this.numTxt1_TextChanged);
            // 
            // numTxt1
            // 
            this.numTxt1.bNegSign = false;
            this.numTxt1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.numTxt1.Font = new System.Drawing.Font("Tahoma", 8F);
            this.numTxt1.iMax = 255;
            this.numTxt1.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.numTxt1.iMin = 0;
            this.numTxt1.Location = new System.Drawing.Point(93, 52);
            this.numTxt1.MaximumSize = new System.Drawing.Size(150, 20);
            this.numTxt1.MaxLength = 3;
            this.numTxt1.MinimumSize = new System.Drawing.Size(25, 18);
            this.numTxt1.Name = "numTxt1";
            this.numTxt1.ShortcutsEnabled = false;
            this.numTxt1.Size = new System.Drawing.Size(30, 20);
            this.numTxt1.TabIndex = 0;
            this.numTxt1.Text = "0";
            this.numTxt1.WordWrap = false;
            this.numTxt1.TextChanged += new System.EventHandler(this.numTxt1_TextChanged);
            // 
            // numTxt3
            // 
            this.numTxt3.bNegSign = false;
            this.numTxt3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.numTxt3.Font = new System.Drawing.Font("Tahoma", 8F);
            this.numTxt3.iMax = 255;
            this.numTxt3.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.numTxt3.iMin = 0;
            this.numTxt3.Location = new System.Drawing.Point(155, 52);
            this.numTxt3.MaximumSize = new System.Drawing.Size(150, 20);
            this.numTxt3.MaxLength = 3;
            this.numTxt3.MinimumSize = new System.Drawing.Size(25, 18);
            this.numTxt3.Name = "numTxt3";
            this.numTxt3.ShortcutsEnabled = false;
            this.numTxt3.Size = new System.Drawing.Size(30, 20);
            this.numTxt3.TabIndex = 2;
            this.numTxt3.Text = "0";
            this.numTxt3.WordWrap = false;
            this.numTxt3.TextChanged += new System.EventHandler(this.numTxt1_TextChanged);
            // 
            // numTxt2
            // 
            this.numTxt2.bNegSign = false;
            this.numTxt2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.numTxt2.Font = new System.Drawing.Font("Tahoma", 8F);
            this.numTxt2.iMax = 255;
            this.numTxt2.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.numTxt2.iMin = 0;
            this.numTxt2.Location = new System.Drawing.Point(124, 52);
            this.numTxt2.MaximumSize = new System.Drawing.Size(150, 20);
            this.numTxt2.MaxLength = 3;
            this.numTxt2.MinimumSize = new System.Drawing.Size(25, 18);
            this.numTxt2.Name = "numTxt2";
            this.numTxt2.ShortcutsEnabled = false;
            this.numTxt2.Size = new System.Drawing.Size(30, 20);
            this.numTxt2.TabIndex = 1;
            this.numTxt2.Text = "0";
            this.numTxt2.WordWrap = false;
            this.numTxt2.TextChanged += new System.EventHandler(this.numTxt1_TextChanged);
            // 
            // fbtnSend
            // 
            this.fbtnSend.BackColor = System.Drawing.Color.Transparent;
            this.fbtnSend.bVisText = true;
            this.fbtnSend.Font = new System.Drawing.Font("Tahoma", 8F);
            this.fbtnSend.Location = new System.Drawing.Point(372, 2);
            this.fbtnSend.Name = "fbtnSend";
            this.fbtnSend.Size = new System.Drawing.Size(35, 23);
            this.fbtnSend.TabIndex = 25;
            this.fbtnSend.Text = "send";
            this.fbtnSend.Click += new System.EventHandler(this.fbtnFtpSend_Click);
            // 
            // ucHostAddr
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.panColt);
            this.Controls.Add(this.chbFtp);
            this.Controls.Add(this.fbtnSend);
            this.Controls.Add(this.picbImg);
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.Name = "ucHostAddr";
            this.Size = new System.Drawing.Size(410, 178);
            ((System.ComponentModel.ISupportInitialize)(this.picbImg)).EndInit();
            this.panColt.ResumeLayout(false);
            this.panColt.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labPass;
        private System.Windows.Forms.Label labUser;
        private System.Windows.Forms.Label labIp;
        private System.Windows.Forms.TextBox txtDir;
        private System.Windows.Forms.TextBox txtUser;
        private System.Windows.Forms.Label labPort;
        private System.Windows.Forms.Label labDir;
        private System.Windows.Forms.TextBox txtPass;
        private elvelia.CControl.ccNumTxt txtPort;
        private elvelia.CControl.ccNumTxt numTxt1;
        private elvelia.CControl.ccNumTxt numTxt2;
        private elvelia.CControl.ccNumTxt numTxt3;
        private elvelia.CControl.ccNumTxt numTxt4;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rbIp;
        private System.Windows.Forms.RadioButton rbDomain;
        private System.Windows.Forms.TextBox txtSite;
        private System.Windows.Forms.DateTimePicker dtStart;
        private System.Windows.Forms.DateTimePicker dtEnd;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chbTime;
        private System.Windows.Forms.Label labchecksrv;
        private System.Windows.Forms.Label labminute;
        private System.Windows.Forms.PictureBox picbImg;
        private elvelia.CControl.flatButton fbtnSend;
        private System.ComponentModel.BackgroundWorker bkwork;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.CheckBox chbFtp;
        private System.Windows.Forms.Panel panColt;
        private elvelia.CControl.ccNumTxt cnInval;
    }
}
