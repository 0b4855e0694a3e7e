/*
 * Lists the PCWIN hosts of a host element as checkable rows. For the checked rows, it connects to
 * each host in turn to read its state and, optionally, send a chosen command. A button click takes
 * a snapshot of the checked rows, starts a background thread and shows a modal wait dialog. The
 * thread walks the snapshot and posts progress values to the dialog's window, while rows are
 * updated on the UI thread through Invoke. Closing the dialog sets a cancel flag that the worker
 * checks between steps, and the thread is then aborted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Threading;

using elvelia;
using elvelia.FunctionClass;

namespace elvelia.PopForm
{
    /// <summary>
    /// pcwin远控指令 控制窗口
    /// </summary>
    public class PcwinCmd : Form
    {
        /// <summary>
        /// Set by the UI thread once the wait dialog closes; the worker reads it to skip the
        /// remaining hosts and steps.
        /// </summary>
        private bool bCancel = false;
        /// <summary>
        /// 0 only reads state; 1 also sends the command chosen by sTag.
        /// </summary>
        private byte bMode = 0;
        /// <summary>
        /// Window handle of the current wait dialog, and the target of every progress PostMessage.
        /// </summary>
        private IntPtr ihand = IntPtr.Zero;
        /// <summary>
        /// Snapshot of the checked rows taken on the UI thread, so the worker never reads the
        /// ListView's check state.
        /// </summary>
        private List<ListViewItem> lstChecks;
        /// <summary>
        /// Tag of the last checked radio button; it stays null until one is chosen, so a send with
        /// none chosen only reads state.
        /// </summary>
        private string sTag = null;
        private string sPause = null;
        private string sPlay = null;
        private string sStop = null;
        private string sShut = null;


        /// <summary>
        /// pcwin远控指令
        /// </summary>
        public PcwinCmd(XmlElement xehost)
        {
            InitializeComponent();
            // A null element leaves the list empty and returns at once.
            if (xehost == null) { return; }
            ListViewItem li; string stype = null;
            foreach (XmlElement v in xehost.ChildNodes)
            {
                stype = v.GetAttribute("category");
                // Only children whose category is exactly PCWIN become rows.
                if (stype != "PCWIN") { continue; }
                // Rows are numbered from 1 using the count before adding. Column 1 holds state
                // text and column 2 the ip, and Tag keeps the element that GetPlayState reads the
                // connection settings from.
                li = lvPcwin.Items.Add((lvPcwin.Items.Count + 1).ToString());
                li.SubItems.Add("");
                li.SubItems.Add(v.GetAttribute("ip"));
                li.Tag = v;
            }

            lstChecks = new List<ListViewItem>();
            {
                this.Text = DataCenter.GetValueByKey("remotecmd", 3);
                chSate.Text = btnState.Text = DataCenter.GetValueByKey("state", 3);
                btnSend.Text = DataCenter.GetValueByKey("send", 3);
                btnExit.Text = DataCenter.GetValueByKey("exit", 3);
                chIP.Text = DataCenter.GetValueByKey("ipaddress", 3);
                sPlay = rbtnPlay.Text = DataCenter.GetValueByKey("playxmml", 3);
                sStop = rbtnStop.Text = DataCenter.GetValueByKey("stopxmml", 3);
                sPause = rbtnStay.Text = DataCenter.GetValueByKey("pausexmml", 3);
            }
        }

        private void btnState_Click(object sender, EventArgs e)
        {
            btnSend.Enabled = false;
            // Runs synchronously: SetWaitThread returns only after the wait dialog closes, so the
            // button stays disabled for the whole pass.
            bMode = 0; SetWaitThread(); 
            btnSend.Enabled = true;
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            btnSend.Enabled = false;
            bMode = 1; SetWaitThread(); 
            btnSend.Enabled = true;
        }

        private void rbtn_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            if (!rb.Checked) { return; }
            // Only the button becoming checked sets the tag, so the unchecking event of the
            // previous button does not overwrite it.
            sTag = rb.Tag.ToString();
        }

        #region 设置线程容器逻辑↓↓↓

        /// <summary>
        /// Lets the worker thread pass state text to SetLvStateTxt on the UI thread through Invoke.
        /// </summary>
        private delegate void SetStateTxt(string sval, ListViewItem lvi);       //委托定义
        private SetStateTxt StateTxt;

        private void SetWaitThread()
        {
            // Reset before each pass, and the snapshot is rebuilt from the current checks.
            bCancel = false; lstChecks.Clear();
            foreach (ListViewItem lvi in lvPcwin.Items)
            {
                if (lvi.Checked) { lstChecks.Add(lvi); }
            }

            StateTxt = new SetStateTxt(SetLvStateTxt);
            Waiting waitfrm = new Waiting(0);
            // Reading Handle creates the dialog's window now, so it exists before the worker
            // starts posting to it.
            ihand = waitfrm.Handle;
            Thread thrd = new Thread(new ThreadStart(SetHost));
            thrd.IsBackground = true;
            thrd.Start();
            // Blocks until the dialog closes; its message loop also processes the worker's Invoke
            // calls.
            waitfrm.ShowDialog();
            bCancel = true;
            waitfrm.Dispose(); thrd.Abort();
        }
        private void SetHost()
        {
            // Progress values posted across one pass: 5 here, then 10, 20, 35, 45, 75 and 85 for
            // each host, and 100 at the end.
            SysApi.PostMessage(ihand, SysApi.WM_USER + 1, (IntPtr)5, (IntPtr)1000);
            {
                foreach (ListViewItem lvi in lstChecks) { if (!bCancel) { GetPlayState(lvi, bMode); } }
            }
            SysApi.PostMessage(ihand, SysApi.WM_USER + 1, (IntPtr)100, (IntPtr)1000);
        }

        private void GetPlayState(ListViewItem lvi, byte bmode)
        {
            SysApi.PostMessage(ihand, SysApi.WM_USER + 1, (IntPtr)10, (IntPtr)1000);
            if (lvi == null) { return; }
            XmlElement xe = lvi.Tag as XmlElement;
            if (xe == null) { return; }

            // Default port, used when the attribute is empty; a non-numeric value makes TryParse
            // yield 0.
            int iport = 19800;
            string sip, suser, spass;
            string sport = xe.GetAttribute("port");
            if (sport.Length > 0) { int.TryParse(sport, out iport); }
            sip = xe.GetAttribute("ip");
            if (sip.Length < 1) { return; }
            suser = xe.GetAttribute("user");
            // Without a user attribute, both user and password fall back to player; with one, the
            // password attribute is used as it stands.
            if (suser.Length < 1) { suser = "player"; spass = "player"; }
            else { spass = xe.GetAttribute("pass"); if (spass.Length < 1) { spass = ""; } }

            SysApi.PostMessage(ihand, SysApi.WM_USER + 1, (IntPtr)20, (IntPtr)1000);
            IntPtr hinst = netClient.netagentopen(null, 0, null, null);
            // On a failed connection a message is shown and this host is skipped, and the loop
            // goes on to the next one.
            if (netClient.netagentreconnect(hinst, sip, iport, suser, spass) < 0) { DataCenter.ShowDig(null, DataCenter.GetValueByKey("connfails", 3), 2, 1, this); return; }
            if (bCancel) { return; }

            SysApi.PostMessage(ihand, SysApi.WM_USER + 1, (IntPtr)35, (IntPtr)1000);
            // iport is reused as the in-out length: 1024 going in and the reply's byte count
            // coming out, which bounds the decode below.
            byte[] abs = new byte[1024]; iport = 1024;
            if (netClient.netagentcommand(hinst, 265u, null, 0, abs, out iport) > 0)
            {
                sport = Encoding.Default.GetString(abs, 0, iport);
                // Invoke waits for the UI thread to write the decoded reply into the row's state
                // column.
                this.Invoke(StateTxt, new object[] { sport, lvi });
            }

            if (bCancel) { return; }
            SysApi.PostMessage(ihand, SysApi.WM_USER + 1, (IntPtr)45, (IntPtr)1000);
            switch (bmode)
            {
                case 1: //send
                    {
                        // Each tag maps to its own command code; after sending, the state column
                        // is cleared so an old reading is not left showing.
                        switch (sTag)
                        {
                            case "play": netClient.netagentcmdsimp(hinst, 258u); this.Invoke(StateTxt, new object[] { "", lvi }); break;
                            case "shut": netClient.netagentcmdsimp(hinst, 260u); this.Invoke(StateTxt, new object[] { "", lvi }); break;
                            case "stay": netClient.netagentcmdsimp(hinst, 263u); this.Invoke(StateTxt, new object[] { "", lvi }); break;
                            case "stop": netClient.netagentcmdsimp(hinst, 261u); this.Invoke(StateTxt, new object[] { "", lvi }); break;
                            default: break;
                        }
                        break;
                    }
                default: break;
            }


            if (bCancel) { return; }
            SysApi.PostMessage(ihand, SysApi.WM_USER + 1, (IntPtr)75, (IntPtr)1000);
            // Sends code 3 before closing the connection handle.
            netClient.netagentcmdsimp(hinst, 3u);
            netClient.netagentclose(hinst);
            SysApi.PostMessage(ihand, SysApi.WM_USER + 1, (IntPtr)85, (IntPtr)1000);
        }

        private void SetLvStateTxt(string sval, ListViewItem lvi)
        {
            // Runs on the UI thread; SubItems[1] is the state column.
            lvi.SubItems[1].Text = sval;
        }

        #endregion 逻辑结束↑↑↑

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
            this.rbtnPlay = new System.Windows.Forms.RadioButton();
            this.rbtnStay = new System.Windows.Forms.RadioButton();
            this.rbtnStop = new System.Windows.Forms.RadioButton();
            this.btnSend = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnState = new System.Windows.Forms.Button();
            this.lvPcwin = new System.Windows.Forms.ListView();
            this.chIndex = new System.Windows.Forms.ColumnHeader();
            this.chSate = new System.Windows.Forms.ColumnHeader();
            this.chIP = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // rbtnPlay
            // 
            this.rbtnPlay.AutoSize = true;
            this.rbtnPlay.Location = new System.Drawing.Point(8, 167);
            this.rbtnPlay.Name = "rbtnPlay";
            this.rbtnPlay.Size = new System.Drawing.Size(45, 17);
            this.rbtnPlay.TabIndex = 2;
            this.rbtnPlay.TabStop = true;
            this.rbtnPlay.Tag = "play";
            this.rbtnPlay.Text = "play";
            this.rbtnPlay.UseVisualStyleBackColor = true;
            this.rbtnPlay.CheckedChanged += new System.EventHandler(this.rbtn_CheckedChanged);
            // 
            // rbtnStay
            // 
            this.rbtnStay.AutoSize = true;
            this.rbtnStay.Location = new System.Drawing.Point(8, 201);
            this.rbtnStay.Name = "rbtnStay";
            this.rbtnStay.Size = new System.Drawing.Size(46, 17);
            this.rbtnStay.TabIndex = 3;
            this.rbtnStay.TabStop = true;
            this.rbtnStay.Tag = "stay";
            this.rbtnStay.Text = "stay";
            this.rbtnStay.UseVisualStyleBackColor = true;
            this.rbtnStay.CheckedChanged += new System.EventHandler(this.rbtn_CheckedChanged);
            // 
            // rbtnStop
            // 
            this.rbtnStop.AutoSize = true;
            this.rbtnStop.Location = new System.Drawing.Point(8, 233);
            this.rbtnStop.Name = "rbtnStop";
            this.rbtnStop.Size = new System.Drawing.Size(46, 17);
            this.rbtnStop.TabIndex = 4;
            this.rbtnStop.TabStop = true;
            this.rbtnStop.Tag = "stop";
            this.rbtnStop.Text = "stop";
            this.rbtnStop.UseVisualStyleBackColor = true;
            this.rbtnStop.CheckedChanged += new System.EventHandler(this.rbtn_CheckedChanged);
            // 
            // btnSend
            // 
            this.btnSend.Location = new System.Drawing.Point(158, 195);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(75, 25);
            this.btnSend.TabIndex = 7;
            this.btnSend.Text = "send";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // btnExit
            // 
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnExit.Location = new System.Drawing.Point(158, 237);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 25);
            this.btnExit.TabIndex = 8;
            this.btnExit.Text = "exit";
            this.btnExit.UseVisualStyleBackColor = true;
            // 
            // btnState
            // 
            this.btnState.Location = new System.Drawing.Point(158, 152);
            this.btnState.Name = "btnState";
            this.btnState.Size = new System.Drawing.Size(75, 25);
            this.btnState.TabIndex = 6;
            this.btnState.Text = "state";
            this.btnState.UseVisualStyleBackColor = true;
            this.btnState.Click += new System.EventHandler(this.btnState_Click);
            // 
            // lvPcwin
            // 
            this.lvPcwin.CheckBoxes = true;
            this.lvPcwin.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chIndex,
            this.chSate,
            this.chIP});
            this.lvPcwin.FullRowSelect = true;
            this.lvPcwin.GridLines = true;
            this.lvPcwin.Location = new System.Drawing.Point(4, 6);
            this.lvPcwin.Name = "lvPcwin";
            this.lvPcwin.Size = new System.Drawing.Size(258, 130);
            this.lvPcwin.TabIndex = 0;
            this.lvPcwin.UseCompatibleStateImageBehavior = false;
            this.lvPcwin.View = System.Windows.Forms.View.Details;
            // 
            // chIndex
            // 
            this.chIndex.Text = "";
            this.chIndex.Width = 41;
            // 
            // chSate
            // 
            this.chSate.Text = "state";
            this.chSate.Width = 95;
            // 
            // chIP
            // 
            this.chIP.Text = "ip";
            this.chIP.Width = 115;
            // 
            // PcwinCmd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(213)))), ((int)(((byte)(235)))));
            this.ClientSize = new System.Drawing.Size(268, 271);
            this.Controls.Add(this.lvPcwin);
            this.Controls.Add(this.btnState);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnSend);
            this.Controls.Add(this.rbtnStop);
            this.Controls.Add(this.rbtnStay);
            this.Controls.Add(this.rbtnPlay);
            this.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PcwinCmd";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Pcwin Cmd";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private RadioButton rbtnPlay;
        private RadioButton rbtnStay;
        private RadioButton rbtnStop;
        private Button btnSend;
        private Button btnExit;
        private Button btnState;
        private ListView lvPcwin;
        private ColumnHeader chIndex;
        private ColumnHeader chSate;
        private ColumnHeader chIP;
        private IContainer components;
    }
}
