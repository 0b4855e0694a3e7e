/*
 * Shows a small dialog with the program version and update time of one host described by an XML
 * element. The constructor sets the title and a searching message, then starts a background thread
 * running getInfo. getInfo connects using the host's ip, port, user and pass attributes, reads a
 * comma-separated text through a temporary file, and stores the parsed fields with m_bGetInfo as a
 * ready flag. The UI timer polls that flag and copies the fields into the labels, or shows a
 * failure message after 50 ticks without it. The worker never touches controls; the shared fields
 * are its only link to the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using elvelia.FunctionClass;

namespace elvelia.PopForm
{
    public class terminalProgramInfo : Form
    {
        /// <summary>
        /// Set by the worker only after both text fields are filled, so the timer reads them only
        /// once this is true.
        /// </summary>
        private bool m_bGetInfo = false;
        private string m_strVersion = "";
        private string m_strUpdateTime = "";
        /// <summary>
        /// Number of timer ticks seen without a result; drives the failure timeout.
        /// </summary>
        private int m_iTickTimes = 0;
        private XmlElement m_xehost;
        private System.Threading.Thread thread;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label version;
        private System.Windows.Forms.Label versionIs;
        private System.Windows.Forms.Label updateTime;
        private System.Windows.Forms.Label updateTimeIs;
        private System.Windows.Forms.Timer timer1;

        public terminalProgramInfo(XmlElement xehost)
        {
            InitializeComponent();
            this.m_xehost = xehost;
            this.Text = "IP " + xehost.GetAttribute("ip") + DataCenter.GetValueByKey("termianalProgram", 3);

            this.versionIs.Text = "";
            this.updateTime.Text = "";
            this.updateTimeIs.Text = "";
            this.version.Text = DataCenter.GetValueByKey("infoFinding", 3);
            // Background thread, so an unfinished lookup does not keep the process alive after the
            // form closes.
            thread = new System.Threading.Thread(getInfo);
            thread.IsBackground = true;
            thread.Start();
        }

        private void getInfo()
        {
            try
            {

                IntPtr handle = netClient.netagentopen(null, 0, null, null);
                // 19800 stays only when the port attribute is missing or empty; TryParse
                // overwrites it, with 0 if the text is not a number.
                int port = 19800;
                string strPort, strIP, strUser, strPassword;
                strPort = m_xehost.GetAttribute("port");
                if (!string.IsNullOrEmpty(strPort)) int.TryParse(strPort, out port);

                strIP = m_xehost.GetAttribute("ip");
                // Returning here leaves m_bGetInfo false, so the timer later reports failure.
                if (strIP == null || strIP.Length <= 0)
                    return;

                strUser = m_xehost.GetAttribute("user");
                // A host without a user attribute connects with fixed player/player credentials;
                // otherwise a missing pass becomes an empty string.
                if (strUser == null || strUser.Length <= 0)
                {
                    strUser = "player";
                    strPassword = "player";
                }
                else
                {
                    strPassword = m_xehost.GetAttribute("pass");
                    if (strPassword == null)
                        strPassword = "";
                }

                int result = netClient.netagentreconnect(handle, strIP, port, strUser, strPassword);
                if (result < 0)
                {
                    return;
                }

                string filename = System.IO.Path.GetTempFileName();
                string strBase64 = null;
                if (netClient.netagentcmdfile(handle, 517u, @"brabedex/build", filename) > 0)
                {
                    strBase64 = File.ReadAllText(filename, Encoding.Default);
                    StringOperate.DeleteFile(filename);
                    // For text "d,t,v,x" the update time becomes "d t" and the version "v", and
                    // extra fields are ignored; fewer than three fields leave the flag unset.
                    string[] strs = strBase64.Split(new char[] { ',' });
                    if (strs.Length > 2)
                    {
                        m_strUpdateTime = strs[0] + " " + strs[1];
                        m_strVersion = strs[2];
                        m_bGetInfo = true;
                    }
                }
                netClient.netagentclose(handle);
            }
            catch
            { }
        }


        private void timer1_Tick(object sender, EventArgs e)
        {
            if (m_bGetInfo == true)
            { 
                this.version.Text = DataCenter.GetValueByKey("version", 3) + ":";
                this.versionIs.Text = m_strVersion;
                this.updateTime.Text = DataCenter.GetValueByKey("updatetime", 3) + ":";
                this.updateTimeIs.Text = m_strUpdateTime;
                timer1.Enabled = false;
                return;
            }
            // The timer uses the default 100 ms interval, so the counter reaches 50 after about 5
            // seconds and the following tick shows the failure text.
            if (m_iTickTimes == 50)
            {
                this.version.Text = DataCenter.GetValueByKey("getFailed", 3);
                timer1.Enabled = false;
                if (thread.IsAlive)
                {
                    thread.Abort();
                    return;
                }
            }
            else
                m_iTickTimes++;
        }

        /// <summary>
        /// The container owns timer1, so disposing it also stops further ticks.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.version = new System.Windows.Forms.Label();
            this.versionIs = new System.Windows.Forms.Label();
            this.updateTime = new System.Windows.Forms.Label();
            this.updateTimeIs = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // version
            // 
            this.version.AutoSize = true;
            this.version.Location = new System.Drawing.Point(31, 34);
            this.version.Name = "version";
            this.version.Size = new System.Drawing.Size(77, 12);
            this.version.TabIndex = 0;
            this.version.Text = "正在查找信息";
            // 
            // versionIs
            // 
            this.versionIs.AutoSize = true;
            this.versionIs.Location = new System.Drawing.Point(60, 57);
            this.versionIs.Name = "versionIs";
            this.versionIs.Size = new System.Drawing.Size(77, 12);
            this.versionIs.TabIndex = 1;
            this.versionIs.Text = "正在查找信息";
            // 
            // updateTime
            // 
            this.updateTime.AutoSize = true;
            this.updateTime.Location = new System.Drawing.Point(31, 83);
            this.updateTime.Name = "updateTime";
            this.updateTime.Size = new System.Drawing.Size(77, 12);
            this.updateTime.TabIndex = 2;
            this.updateTime.Text = "正在查找信息";
            // 
            // updateTimeIs
            // 
            this.updateTimeIs.AutoSize = true;
            this.updateTimeIs.Location = new System.Drawing.Point(60, 106);
            this.updateTimeIs.Name = "updateTimeIs";
            this.updateTimeIs.Size = new System.Drawing.Size(77, 12);
            this.updateTimeIs.TabIndex = 3;
            this.updateTimeIs.Text = "正在查找信息";
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // terminalProgramInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(213)))), ((int)(((byte)(236)))));
            this.ClientSize = new System.Drawing.Size(333, 162);
            this.Controls.Add(this.updateTimeIs);
            this.Controls.Add(this.updateTime);
            this.Controls.Add(this.versionIs);
            this.Controls.Add(this.version);
            this.Name = "terminalProgramInfo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "terminalProgramInfo";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
