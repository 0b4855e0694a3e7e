/*
 * Dialog that tests connectivity in one of two modes: pinging an address typed into four octet
 * boxes, or asking wininet whether the machine is online. The Test button toggles blTest. Starting
 * a test runs DoTest on a background thread, and pressing the button again or closing the form
 * aborts that thread. The worker never touches controls directly; it Invokes DoControl with status
 * codes 0 to 3 to update the labels and busy indicator on the UI thread. All captions come from
 * DataCenter.GetValueByKey.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using elvelia.CControl;
using elvelia.FunctionClass;

namespace elvelia.PopForm
{
    public class NetLink : Form
    {
        #region 01
        //标记初试状态
        private bool blTest = true;
        /// <summary>
        /// The Test button switches between these two captions as it toggles between start and
        /// cancel.
        /// </summary>
        private String sTest, sCancel;
        //线程
        private Thread thall;
        private DataCenter data;
        private Label labNum;
        private String sfail, sCorrect;
        private String sip;
        private IPAddress ip;
        /// <summary>
        /// Same signature as DoControl, so the worker thread can Invoke it with a boxed status
        /// code.
        /// </summary>
        private delegate void DoVis(object ix);
        private DoVis dv;
        // 1.指定连接状况
        [DllImport("wininet.dll")]
        extern private static bool InternetGetConnectedState(out Int32 connectionDescription, Int32 reservedValue);
        #endregion

        public NetLink(DataCenter dc)
        {
            InitializeComponent();
            //数据中心
            data = dc;
            this.Text = DataCenter.GetValueByKey("netlinktest", 3);
            radBIp.Text = DataCenter.GetValueByKey("ipaddress", 3);
            radBNet.Text = DataCenter.GetValueByKey("localnet", 3);
            //测试
            btnTest.Text = sTest = DataCenter.GetValueByKey("test", 3);
            btnClose.Text = DataCenter.GetValueByKey("exit", 3);
            sCancel = DataCenter.GetValueByKey("cancel", 3);
            sCorrect = DataCenter.GetValueByKey("connsuccess", 3);
            sfail = DataCenter.GetValueByKey("connfails", 3);
            labTis.Text = DataCenter.GetValueByKey("detailedinfo", 3) + ": ";
            // radBNet starts checked, so the local address list is filled when the form opens.
            GetIps();
        }
        private void GetIps()
        {
            txtIp.Clear();
            var strHostName = Dns.GetHostName(); //得到本机的主机名 
            var ipEntry = Dns.GetHostEntry(strHostName); //取得本机IP 
            // The loop variable hides the ip field, so listing addresses never changes the ping
            // target. IPv6 link-local entries are skipped and the rest are shown one per line.
            foreach (var ip in ipEntry.AddressList)
                if (!ip.IsIPv6LinkLocal) txtIp.AppendText(ip + "\r\n");
        }
        //测试
        private void ccGTest_Click(object sender, EventArgs e)
        {
            //设置
            blTest = !blTest;
            btnTest.Text = blTest ? sTest : sCancel;
            if (blTest) labNum.Visible = picbImg.Visible = false;
            sip = numTxt1.Text + "." + numTxt2.Text + "." + numTxt3.Text + "." + numTxt4.Text;
            //验证
            if (radBIp.Checked && !IPAddress.TryParse(sip, out ip))
            {
                MessageBox.Show(DataCenter.GetValueByKey("ipformatfail", 3));
                return;
            }
            // After the toggle, a false blTest means a test is running, so a new worker is
            // started.
            if (!blTest)
            {
                labInfo.Text = "";
                thall = new Thread(DoTest);
                thall.IsBackground = true;
                thall.Start();
            }
            else if (thall != null && thall.IsAlive) thall.Abort();
        }

        #region ShowGif
        private void radBIp_CheckedChanged(object sender, EventArgs e)
        {
            // Octet boxes are editable only in IP mode; selecting Net disables them and refreshes
            // the address list.
            if (radBIp.Checked) numTxt1.Enabled = numTxt2.Enabled = numTxt3.Enabled = numTxt4.Enabled = true;
        }
        private void radBNet_CheckedChanged(object sender, EventArgs e)
        {
            if (radBNet.Checked)
            {
                GetIps();
                numTxt1.Enabled = numTxt2.Enabled = numTxt3.Enabled = numTxt4.Enabled = false;
            }
        }
        /// <summary>
        /// 执行测试
        /// </summary>
        private void DoTest()
        {
            try
            {
                if (!Disposing)
                {
                    dv = DoControl;
                    // Code 2 shows the busy image and counter before polling begins.
                    Invoke(dv, 2);
                }
                while (true)
                {
                    if (thall == null || !thall.IsAlive) return;
                    if (radBIp.Checked)
                    {
                        try
                        {
                            var pt = new Ping();
                            // A failed reply shows code 0 and loops straight into another ping, so
                            // pinging repeats until success, an exception, or cancel.
                            var pr = pt.Send(ip);
                            if (pr.Status == IPStatus.Success)
                            {
                                if (!Disposing)
                                {
                                    Invoke(dv, 1);
                                    MessageBox.Show(sCorrect);
                                    pt.Dispose();
                                    thall.Abort();
                                }
                            }
                            else if (!Disposing)
                            {
                                Invoke(dv, 0);
                                pt.Dispose();
                                continue;
                            }
                            break;
                        }
                        catch
                        {
                            // Any ping exception sends code 3, hiding the busy indicator before
                            // the thread stops.
                            if (!Disposing)
                            {
                                Invoke(dv, 3);
                                thall.Abort();
                            }
                            break;
                        }
                    }
                    if (radBNet.Checked)
                    {
                        int id;
                        // A false result posts code 0 and polls again at once; true posts code 1
                        // and ends the thread.
                        if (InternetGetConnectedState(out id, 0))
                        {
                            Invoke(dv, 1);
                            thall.Abort();
                            break;
                        }
                        Invoke(dv, 0);
                        continue;
                    }
                    // Neither mode selected ends the loop.
                    break;
                }
            }
            catch
            {
                if (thall != null && thall.IsAlive) thall.Abort();
            }
        }
        //执行控制
        private void DoControl(object ojb)
        {
            // Null or a non-numeric value becomes code 0, because TryParse leaves 0 on failure.
            if (ojb == null) ojb = 0;
            var x = 0;
            int.TryParse(ojb.ToString(), out x);
            switch (x)
            {
                case 0:
                    labInfo.Text = sfail;
                    break;
                case 1:
                    labInfo.Text = sCorrect;
                    labNum.Visible = picbImg.Visible = false;
                    // Resetting blTest returns the dialog to idle, so the next click starts a new
                    // test.
                    blTest = true;
                    btnTest.Text = sTest;
                    break;
                case 2:
                    labNum.Visible = picbImg.Visible = true;
                    break;
                case 3:
                    labNum.Visible = picbImg.Visible = false;
                    break;
                default:
                    break;
            }
        }
        //关闭
        private void winLinkForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closing aborts any running worker so it does not Invoke on a disposed form.
            if (thall != null && thall.IsAlive) thall.Abort();
        }
        #endregion

        #region UI部分
        private IContainer components;
        private RadioButton radBIp;
        private RadioButton radBNet;
        private Label lab1;
        private Label label1;
        private Label label2;
        private ccNumTxt numTxt1;
        private ccNumTxt numTxt2;
        private ccNumTxt numTxt3;
        private ccNumTxt numTxt4;
        private Label labTis;
        private Button btnTest;
        private Button btnClose;
        private Label labInfo;
        private PictureBox picbImg;
        private TextBox txtIp;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer layout: Net mode is checked and the octet boxes are disabled at start, and the
        /// busy image loads from the form's resources.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(NetLink));
            this.radBIp = new RadioButton();
            this.radBNet = new RadioButton();
            this.lab1 = new Label();
            this.label1 = new Label();
            this.label2 = new Label();
            this.labTis = new Label();
            this.btnTest = new Button();
            this.btnClose = new Button();
            this.labInfo = new Label();
            this.picbImg = new PictureBox();
            this.labNum = new Label();
            this.txtIp = new TextBox();
            this.numTxt4 = new ccNumTxt();
            this.numTxt3 = new ccNumTxt();
            this.numTxt2 = new ccNumTxt();
            this.numTxt1 = new ccNumTxt();
            ((System.ComponentModel.ISupportInitialize)(this.picbImg)).BeginInit();
            this.SuspendLayout();
            // 
            // radBIp
            // 
            this.radBIp.AutoSize = true;
            this.radBIp.BackColor = Color.Transparent;
            this.radBIp.Location = new Point(20, 14);
            this.radBIp.Name = "radBIp";
            this.radBIp.Size = new Size(35, 17);
            this.radBIp.TabIndex = 1;
            this.radBIp.Text = "Ip";
            this.radBIp.UseVisualStyleBackColor = false;
            this.radBIp.CheckedChanged += new System.EventHandler(this.radBIp_CheckedChanged);
            // 
            // radBNet
            // 
            this.radBNet.AutoSize = true;
            this.radBNet.BackColor = System.Drawing.Color.Transparent;
            this.radBNet.Checked = true;
            this.radBNet.Location = new System.Drawing.Point(20, 44);
            this.radBNet.Name = "radBNet";
            this.radBNet.Size = new System.Drawing.Size(42, 17);
            this.radBNet.TabIndex = 6;
            this.radBNet.TabStop = true;
            this.radBNet.Text = "Net";
            this.radBNet.UseVisualStyleBackColor = false;
            this.radBNet.CheckedChanged += new System.EventHandler(this.radBNet_CheckedChanged);
            // 
            // lab1
            // 
            this.lab1.AutoSize = true;
            this.lab1.BackColor = System.Drawing.Color.Transparent;
            this.lab1.Location = new System.Drawing.Point(191, 16);
            this.lab1.Name = "lab1";
            this.lab1.Size = new System.Drawing.Size(11, 13);
            this.lab1.TabIndex = 0;
            this.lab1.Text = ".";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(224, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(11, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = ".";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(255, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(11, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = ".";
            // 
            // labTis
            // 
            this.labTis.AutoSize = true;
            this.labTis.BackColor = System.Drawing.Color.Transparent;
            this.labTis.Location = new System.Drawing.Point(22, 86);
            this.labTis.Name = "labTis";
            this.labTis.Size = new System.Drawing.Size(45, 13);
            this.labTis.TabIndex = 0;
            this.labTis.Text = "notices:";
            // 
            // btnTest
            // 
            this.btnTest.Location = new System.Drawing.Point(34, 134);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(75, 33);
            this.btnTest.TabIndex = 8;
            this.btnTest.Text = "test";
            this.btnTest.UseVisualStyleBackColor = true;
            this.btnTest.Click += new System.EventHandler(this.ccGTest_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(217, 132);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 33);
            this.btnClose.TabIndex = 9;
            this.btnClose.Text = "quit";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // labInfo
            // 
            this.labInfo.AutoSize = true;
            this.labInfo.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labInfo.ForeColor = System.Drawing.Color.Red;
            this.labInfo.Location = new System.Drawing.Point(98, 86);
            this.labInfo.Name = "labInfo";
            this.labInfo.Size = new System.Drawing.Size(0, 14);
            this.labInfo.TabIndex = 0;
            // 
            // picbImg
            // 
            this.picbImg.BackColor = System.Drawing.Color.Transparent;
            this.picbImg.Image = ((System.Drawing.Image)(resources.GetObject("picbImg.Image")));
            this.picbImg.Location = new System.Drawing.Point(141, 124);
            this.picbImg.Name = "picbImg";
            this.picbImg.Size = new System.Drawing.Size(50, 54);
            this.picbImg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picbImg.TabIndex = 12;
            this.picbImg.TabStop = false;
            this.picbImg.Visible = false;
            // 
            // labNum
            // 
            this.labNum.AutoSize = true;
            this.labNum.Location = new System.Drawing.Point(131, 142);
            this.labNum.Name = "labNum";
            this.labNum.Size = new System.Drawing.Size(13, 13);
            this.labNum.TabIndex = 0;
            this.labNum.Text = "0";
            this.labNum.Visible = false;
            // 
            // txtIp
            // 
            this.txtIp.Location = new System.Drawing.Point(167, 37);
            this.txtIp.Multiline = true;
            this.txtIp.Name = "txtIp";
            this.txtIp.ReadOnly = true;
            this.txtIp.ScrollBars = ScrollBars.Vertical;
            this.txtIp.Size = new System.Drawing.Size(122, 35);
            this.txtIp.TabIndex = 7;
            this.txtIp.WordWrap = false;
            // 
            // numTxt4
            // 
            this.numTxt4.bNegSign = false;
            this.numTxt4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.numTxt4.Enabled = false;
            this.numTxt4.Font = new System.Drawing.Font("Tahoma", 8F);
            this.numTxt4.iMax = 0;
            this.numTxt4.iMin = 0;
            this.numTxt4.Location = new System.Drawing.Point(264, 10);
            this.numTxt4.MaxLength = 3;
            this.numTxt4.MaximumSize = new System.Drawing.Size(150, 20);
            this.numTxt4.MinimumSize = new System.Drawing.Size(25, 17);
            this.numTxt4.Name = "numTxt4";
            this.numTxt4.ShortcutsEnabled = false;
            this.numTxt4.Size = new System.Drawing.Size(25, 20);
            this.numTxt4.TabIndex = 5;
            this.numTxt4.Text = "0";
            this.numTxt4.WordWrap = false;
            // 
            // numTxt3
            // 
            this.numTxt3.bNegSign = false;
            this.numTxt3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.numTxt3.Enabled = false;
            this.numTxt3.Font = new System.Drawing.Font("Tahoma", 8F);
            this.numTxt3.iMax = 0;
            this.numTxt3.iMin = 0;
            this.numTxt3.Location = new System.Drawing.Point(231, 10);
            this.numTxt3.MaxLength = 3;
            this.numTxt3.MaximumSize = new System.Drawing.Size(150, 20);
            this.numTxt3.MinimumSize = new System.Drawing.Size(25, 17);
            this.numTxt3.Name = "numTxt3";
            this.numTxt3.ShortcutsEnabled = false;
            this.numTxt3.Size = new System.Drawing.Size(25, 20);
            this.numTxt3.TabIndex = 4;
            this.numTxt3.Text = "0";
            this.numTxt3.WordWrap = false;
            // 
            // numTxt2
            // 
            this.numTxt2.bNegSign = false;
            this.numTxt2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.numTxt2.Enabled = false;
            this.numTxt2.Font = new System.Drawing.Font("Tahoma", 8F);
            this.numTxt2.iMax = 0;
            this.numTxt2.iMin = 0;
            this.numTxt2.Location = new System.Drawing.Point(199, 10);
            this.numTxt2.MaxLength = 3;
            this.numTxt2.MaximumSize = new System.Drawing.Size(150, 20);
            this.numTxt2.MinimumSize = new System.Drawing.Size(25, 17);
            this.numTxt2.Name = "numTxt2";
            this.numTxt2.ShortcutsEnabled = false;
            this.numTxt2.Size = new System.Drawing.Size(25, 20);
            this.numTxt2.TabIndex = 3;
            this.numTxt2.Text = "0";
            this.numTxt2.WordWrap = false;
            // 
            // numTxt1
            // 
            this.numTxt1.bNegSign = false;
            this.numTxt1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.numTxt1.Enabled = false;
            this.numTxt1.Font = new System.Drawing.Font("Tahoma", 8F);
            this.numTxt1.iMax = 0;
            this.numTxt1.iMin = 0;
            this.numTxt1.Location = new System.Drawing.Point(167, 10);
            this.numTxt1.MaxLength = 3;
            this.numTxt1.MaximumSize = new System.Drawing.Size(150, 20);
            this.numTxt1.MinimumSize = new System.Drawing.Size(25, 17);
            this.numTxt1.Name = "numTxt1";
            this.numTxt1.ShortcutsEnabled = false;
            this.numTxt1.Size = new System.Drawing.Size(25, 20);
            this.numTxt1.TabIndex = 2;
            this.numTxt1.Text = "0";
            this.numTxt1.WordWrap = false;
            // 
            // NetLink
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(213)))), ((int)(((byte)(235)))));
            this.ClientSize = new System.Drawing.Size(338, 179);
            this.Controls.Add(this.txtIp);
            this.Controls.Add(this.labNum);
            this.Controls.Add(this.picbImg);
            this.Controls.Add(this.labInfo);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnTest);
            this.Controls.Add(this.labTis);
            this.Controls.Add(this.numTxt4);
            this.Controls.Add(this.numTxt3);
            this.Controls.Add(this.numTxt2);
            this.Controls.Add(this.numTxt1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lab1);
            this.Controls.Add(this.radBNet);
            this.Controls.Add(this.radBIp);
            this.Font = new System.Drawing.Font("Tahoma", 8F);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NetLink";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.winLinkForm_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.picbImg)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion



    }
}
