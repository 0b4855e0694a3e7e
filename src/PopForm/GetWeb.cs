/*
 * Downloads one or two files from the web on a background thread while a small modal progress
 * window shows how far it has got. The constructor stores the addresses and the XML element,
 * creates the thread but leaves it unstarted; the Shown event starts it. The worker never touches
 * controls: it posts WM_USER + 1 messages carrying a percentage to the window handle, and WndProc
 * updates the bar on the UI thread and closes the form at 100. Callers read the result from
 * snameget, which holds the saved local paths, or null on failure or an empty address.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using elvelia;
using elvelia.FunctionClass;
using System.Threading;

namespace elvelia.PopForm
{
    public class GetWeb : Form
    {
        private System.ComponentModel.IContainer components = null;
        private ProgressBar prgWait;
        private Button btnCancel;
        private Thread thread;
        private string[] sweb;
        private System.Xml.XmlElement xematter;
        public string[] snameget;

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
            this.prgWait = new System.Windows.Forms.ProgressBar();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // prgWait
            // 
            this.prgWait.Location = new System.Drawing.Point(5, 3);
            this.prgWait.Name = "prgWait";
            this.prgWait.Size = new System.Drawing.Size(349, 25);
            this.prgWait.Step = 1;
            this.prgWait.TabIndex = 5;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(279, 33);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // GetWeb
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(213)))), ((int)(((byte)(235)))));
            this.ClientSize = new System.Drawing.Size(359, 63);
            this.Controls.Add(this.prgWait);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GetWeb";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "winGetWebForm";
            this.Shown += new System.EventHandler(this.winGetWebForm_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.GetWeb_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.winGetWebForm_FormClosing);
            this.ResumeLayout(false);
        }

        IntPtr ihand = IntPtr.Zero;
        /// <summary>
        /// swebval with exactly two entries downloads both into the run folder; any other count
        /// treats swebval[0] as a single address or an existing local file.
        /// </summary>
        public GetWeb(System.Xml.XmlElement xe, params string[] swebval)
        {
            InitializeComponent();
            this.Text = DataCenter.GetValueByKey ("download", 3) + "...";
            btnCancel.Text = DataCenter.GetValueByKey("cancel", 3);
            sweb = swebval;
            xematter = xe;
            snameget = new String[2];
            if (thread == null)
            {
                thread = new Thread(GetDownWeb);
                thread.IsBackground = true;
            }
            
            // Reading Handle forces the window handle to be created here on the UI thread, so the
            // worker has a valid target for PostMessage even before the form is shown.
            ihand = this.Handle ;
        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref Message m)
        {
            int i;
            switch (m.Msg)
            {
                // The worker posts its percentage in WParam; for example 150 is clamped to 100,
                // which fills the bar and closes the form, while a negative value changes nothing.
                case SysApi.WM_USER + 1:
                    i = (int)m.WParam;
                    if(i>100)i=100;
                    if(i>=0)
                        prgWait.Value = i;
                    
                    if (i >= 100)
                        Close();
                    break;
            }
            
            base.WndProc(ref m);
        }
        //获得从web下载的临时文件名
        //sweb[0] :string in webaddress
        //sweb.length>1 then sweb[1] alase html file web address
        private void winGetWebForm_Shown(object sender, EventArgs e)
        {
            if (thread != null)
            {
                thread.Start();
            }
        }
        /// <summary>
        /// Runs on the worker thread, so it reports only through posted messages; every path out,
        /// including the catch, posts 100 so the form always closes.
        /// </summary>
        private void GetDownWeb()
        {
            try
            {
                SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 5, 100);
                String swebadd = sweb[0];//swebadd is youdao.exe/youdao.dll/youdao.html web address
                if (swebadd == null || swebadd.Length == 0)
                {
                    snameget = null;
                    SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 100, 100);
                    return;
                }
                int iget = 0;//iget is get by internet 1 youdao.exe,2 youdao.html
                // With two addresses iget goes 0, then 1, so the body runs twice and the loop ends
                // at 2; otherwise the single-address branch sets iget to 2 and the body runs once.
                do//get three file youdao.exe,youdao.dll,youdao.html
                {
                    String sgetdir;//sgetdir is the web address to get
                    if (sweb.Length == 2)//exe/dll type
                    {
                        swebadd = sweb[iget];
                        sgetdir = DataCenter.GetRunWeb() + System.IO.Path.GetFileName(swebadd);
                    }
                    else//getweb for sentence
                    {
                        //opp:open sentence ilustrate (exe youdaopp file)
                        if (System.IO.File.Exists(sweb[0]))
                        {
                            // The argument already names an existing file, so the caller's array
                            // is handed back as the result and nothing is downloaded.
                            snameget = sweb;
                            SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 100, 100);
                            return;//paramter is full name for class,then need not getweb;
                        }
                        //two paramter is (exe name,alase web address)
                        String[] sname = sweb[0].Split(new char[] { '.' });
                        // A host such as "aa.bb.com" splits into three parts and gives the local
                        // name "bb.html"; with two parts or fewer the name comes from the address
                        // itself.
                        if (sname.Length > 2)
                            swebadd = sname[1] + ".html";//youdaoxx.youdao.com in dictlac.xml
                        sgetdir = DataCenter.GetRunWeb() + System.IO.Path.GetFileName(swebadd);
                        swebadd = sweb[0];
                        // An address shorter than four characters throws here and ends in the
                        // catch, which clears snameget.
                        String shead = sweb[0].Substring(0, 4);
                        if (shead != "http")
                            swebadd = "http://" + sweb[0];
                        iget = 2;
                    }
                    //get from web url
                    System.Net.WebClient wc = new System.Net.WebClient();
                    SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 15, 100);
                    wc.DownloadFile(swebadd, sgetdir);
                    SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 30, 100);
                    System.IO.Stream sget = wc.OpenRead(swebadd);
                    SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 45, 100);
                    //N is 100000 bytes=100 kbytes
                    byte[] blocal = new byte[100000];//N=blocal.length
                    int ilen = blocal.Length, iCount = 0;
                    SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 50, 100);
                    System.IO.FileStream fs = new System.IO.FileStream(sgetdir, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write);
                    SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 55, 100);
                    while (sget.Read(blocal, 0, blocal.Length) != 0)
                    {
                        fs.Write(blocal, 0, iCount);
                    }
                    SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 65, 100);
                    sget.Close();
                    fs.Close();
                    switch (iget)
                    {
                        case 0:
                            snameget[0] = sgetdir;
                            break;
                        case 1:
                            snameget[1] = sgetdir;
                            break;
                        default:
                            snameget[0] = sgetdir;
                            //添作品的属性--快捷方式
                            xematter.SetAttribute("_webval", swebadd);
                            break;
                    }
                    if (sweb.Length > 1) iget++;   //if is zero then need not increase
                } while (iget == 1);     //if is zero then need not loop
            }
            catch
            {
                snameget = null;
                SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 100, 100);
                return;
            }
            SysApi.PostMessage(ihand, SysApi.WM_USER + 1, 100, 100);
        }
        private void winGetWebForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            //prevent dll.can not delete sa.exe
            if (thread == null)
                return;
            // The download thread is a background thread, so its state is never plain Running.
            if (thread.IsAlive && !thread.Join(50))
            {
                e.Cancel = true;
                String escform = DataCenter.GetValueByKey("escprepareconfirm", 3);
                DialogResult dlgr = DataCenter.ShowDig(null, escform, 4, 4, this);
                if (dlgr != DialogResult.OK)
                    return;
            }
            if (thread.IsAlive)
                thread.Abort();
        }

        private void GetWeb_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The Cancel button's result is replaced by OK on every close, so callers tell success
            // from failure by whether snameget is null.
            DialogResult = DialogResult.OK;
        }
    }
}
