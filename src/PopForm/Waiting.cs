/*
 * Shows a small modal progress window while a background thread either converts the image files
 * named by "source" children of an XML element, or packs a resource directory into media.zip with
 * 7za.exe and then removes that directory. The worker never touches controls. It reports through
 * PostMessage to the window handle captured in the constructor, and WndProc turns those messages
 * into progress bar values and label text. The constructor picks the job through iStyle,
 * Waiting_Shown starts the thread, and a value of 100 for prgAlone makes WndProc close the form.
 * FormClosing refuses to close while the worker lives and shares the bCancel flag with it, and
 * FormClosed maps that flag to the dialog result.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using System.Xml;
using System.Diagnostics;
using elvelia.FunctionClass;

namespace elvelia.PopForm
{
    /// <summary>
    /// Waiting 的摘要说明。
    /// </summary>
    public class Waiting : System.Windows.Forms.Form
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        //声明接口
        private System.ComponentModel.Container components = null;

        //进度条
        private System.Windows.Forms.ProgressBar prgAll;
        private System.Windows.Forms.ProgressBar prgAlone;

        //标签
        private System.Windows.Forms.Label lblAll;
        private System.Windows.Forms.Label lblSpecific;
        private System.Windows.Forms.Label lblTips;
        private System.Windows.Forms.PictureBox picWati;
        private System.Windows.Forms.Label lblInfo;

        //传值所用
        private XmlElement xeMatter;

        /// <summary>
        /// Operation code passed unchanged to ImgClass.BmapOperate; it also forms the attribute
        /// name c_&lt;mode&gt; written on each converted element.
        /// </summary>
        private int iMode;
        /// <summary>
        /// Selects the job: 0 shows the window with no worker, 1 converts images from xeMatter and
        /// 2 builds the zip. The constructors set it, and Waiting_Shown and DoTranste read it.
        /// </summary>
        private int iStyle;

        //处理线程
        private System.Threading.Thread thread;
        //提示取消操作
        private bool bCancel;
        #region 组件
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.prgAll = new System.Windows.Forms.ProgressBar();
            this.prgAlone = new System.Windows.Forms.ProgressBar();
            this.lblAll = new System.Windows.Forms.Label();
            this.lblSpecific = new System.Windows.Forms.Label();
            this.lblTips = new System.Windows.Forms.Label();
            this.picWati = new System.Windows.Forms.PictureBox();
            this.lblInfo = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picWati)).BeginInit();
            this.SuspendLayout();
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(334, 64);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            //
            // prgAll
            //
            this.prgAll.Location = new System.Drawing.Point(9, 7);
            this.prgAll.Name = "prgAll";
            this.prgAll.Size = new System.Drawing.Size(400, 22);
            this.prgAll.Step = 1;
            this.prgAll.TabIndex = 0;
            //
            // prgAlone
            //
            this.prgAlone.Location = new System.Drawing.Point(9, 34);
            this.prgAlone.Name = "prgAlone";
            this.prgAlone.Size = new System.Drawing.Size(400, 22);
            this.prgAlone.Step = 1;
            this.prgAlone.TabIndex = 0;
            //
            // lblAll
            //
            this.lblAll.AutoSize = true;
            this.lblAll.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lblAll.Location = new System.Drawing.Point(10, 9);
            this.lblAll.Name = "lblAll";
            this.lblAll.Size = new System.Drawing.Size(0, 13);
            this.lblAll.TabIndex = 0;
            //
            // lblSpecific
            //
            this.lblSpecific.AutoSize = true;
            this.lblSpecific.BackColor = System.Drawing.Color.Transparent;
            this.lblSpecific.Location = new System.Drawing.Point(10, 40);
            this.lblSpecific.Name = "lblSpecific";
            this.lblSpecific.Size = new System.Drawing.Size(0, 13);
            this.lblSpecific.TabIndex = 0;
            //
            // lblTips
            //
            this.lblTips.AutoSize = true;
            this.lblTips.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lblTips.Location = new System.Drawing.Point(10, 37);
            this.lblTips.Name = "lblTips";
            this.lblTips.Size = new System.Drawing.Size(0, 13);
            this.lblTips.TabIndex = 1;
            //
            // picWait
            //
            this.picWati.Location = new System.Drawing.Point(10, 60);
            this.picWati.Name = "picWati";
            this.picWati.Size = new System.Drawing.Size(30, 30);
            this.picWati.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picWati.TabIndex = 5;
            this.picWati.TabStop = false;
            //
            // lblInfo
            //
            this.lblInfo.AutoSize = true;
            this.lblInfo.Location = new System.Drawing.Point(45, 70);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(0, 13);
            this.lblInfo.TabIndex = 6;
            //
            // Waiting
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(213)))), ((int)(((byte)(235)))));
            this.ClientSize = new System.Drawing.Size(414, 92);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.picWati);
            this.Controls.Add(this.lblTips);
            this.Controls.Add(this.lblSpecific);
            this.Controls.Add(this.lblAll);
            this.Controls.Add(this.prgAlone);
            this.Controls.Add(this.prgAll);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Tahoma", 8F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Waiting";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "process waiting";
            this.Shown += new System.EventHandler(this.Waiting_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Waiting_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Waiting_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.picWati)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }


        [System.Security.Permissions.SecurityPermission( System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
        /// <summary>
        /// 重写数据接收函数记录ihand数据，以达到线程通讯的目的
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                // Progress update: LParam feeds prgAll and WParam feeds prgAlone. Both are capped
                // at 100 because ProgressBar.Value throws ArgumentOutOfRangeException above
                // Maximum, which keeps its default of 100 here.
                case SysCst.WM_USER + 1:
                    //改变刻度
                    int iVAll = (int)m.LParam;
                    int iVAlone = (int)m.WParam;

                    if (iVAll >= 100)
                    {
                        iVAll=100;
                    }
                    this.prgAll.Value = iVAll;
                    if (iVAlone >= 100)
                    {
                        iVAlone=100;
                    }
                    this.prgAlone.Value = iVAlone;
                    // The close starts here on the UI thread, so the worker ends the dialog just
                    // by posting 100 for this bar. That close attempt still passes through
                    // Waiting_FormClosing, which cancels it while the thread is alive.
                    if (iVAlone >= 100)
                    {
                        this.Close();
                    }
                    break;

                // Text messages carry a pointer to an unmanaged ANSI string in LParam. PostMessage
                // returns before this handler reads it, so the string must stay valid until then.
                case SysCst.WM_USER + 303:
                    //改变显示的文字
                    this.lblTips.Text = Marshal.PtrToStringAnsi(m.LParam);
                    break;

                case SysCst.WM_USER + 304:
                    this.lblInfo.Text = Marshal.PtrToStringAnsi(m.LParam);
                    break;
                default:
                    break;
            }
            // Every message, handled above or not, still goes to the base handler so normal window
            // processing is kept.
            base.WndProc(ref m);
        }
        #endregion
        #region 数据
        
		/// <summary>
		/// ihand是线程中使用的线程句柄，以达到线程通讯的目的
		/// </summary>
		private System.IntPtr ihand = IntPtr.Zero;

		//声明按钮的变量
        private System.Windows.Forms.Button btnCancel;

        /// <summary>
        /// File names relative to sResDir whose sizes are summed for the update file. DeleteFiles
        /// clears it and sets it to null, so it serves only one run.
        /// </summary>
        List<string> lstFiles;
        //压缩密码
        private string sPwd;
        //生成的目标路径
        private string sZipDir;
        //资源文件的位置目录
        private string sResDir;

        #endregion
        #region 构造函数
        /// <summary>
        /// 初始化基本信息类
        /// </summary>
        private Waiting()
        {
            //连接组件
            InitializeComponent();
            //设置滚动图片
            picWati.Image = ImgClass.GetImg(DataCenter.sRunDll + "images\\other\\wait.gif");
        }

        /// <summary>
        /// 构造函数给出mode（1=发送参数，2=压缩文件，3=转换RTF，其他=处理中），用于设置标题
        /// </summary>
        public Waiting(byte bmode)
            : this()
        {
            // Style 0 means no worker thread is created here. The other constructors chain through
            // this one and then overwrite iStyle.
            iStyle = 0;
            //确定当前的标题
            switch (bmode)
            {
                // Only the window title and the cancel button text depend on bmode; the job itself
                // is chosen by iStyle.
                case 1:
                    this.Text = DataCenter.GetValueByKey("sendparameters", 3);
                    break;
                case 2:
                    this.Text = DataCenter.GetValueByKey("zipfile", 3);
                    break;
                case 3:
                    this.Text = DataCenter.GetValueByKey("tortf", 3) + "...";
                    break;
                default:
                    this.Text = DataCenter.GetValueByKey("doprocessing", 3) + "...";
                    break;
            }
            this.btnCancel.Text = DataCenter.GetValueByKey("cancel", 3);
        }

        /// <summary>
        /// 构造函数给出xmlelement，数据转移类
        /// </summary>
        public Waiting(XmlElement xematt, int imode)
            : this(0)
        {
            // Through this(0) the title falls into the generic processing case; iStyle 1 then
            // selects the image conversion job.
            iStyle = 1;
            xeMatter = xematt;
            iMode = imode;

            //创建处理图片的线程
            this.thread = new System.Threading.Thread(new System.Threading.ThreadStart(DoTranste));
            //后台线程
            thread.IsBackground = true;

            //把界面句柄赋值给线程
            this.ihand = this.Handle;
        }
        /// <summary>
        /// 重载构造函数（多路径压缩类）
        /// </summary>
        public Waiting(string szipdir, string sresdir, List<string> lstfiles, string spwd)
            : this(2)
        {
            // Through this(2) the title is the zip text. The paths, file list and password are
            // read later by DoTranste on the worker thread.
            this.sZipDir = szipdir;
            this.sResDir = sresdir;
            this.lstFiles = lstfiles;
            this.sPwd = spwd;

            iStyle = 2;

            SysApi.PostMessage(this.ihand, SysCst.WM_USER + 1, (IntPtr)2, (IntPtr)100);

            //创建压缩文件的线程
            this.thread = new System.Threading.Thread(new System.Threading.ThreadStart(DoTranste));
            //后台线程
            thread.IsBackground = true;
            //把界面句柄赋值给线程
            this.ihand = this.Handle;
        }
        #endregion
        #region 方法
        /// <summary>
        /// 界面显示后启动处理线程
        /// </summary>
        private void Waiting_Shown(object sender, System.EventArgs e)
        {
            // Style 0 returns without starting anything, so that window stays open until something
            // else closes it. Styles 1 and 2 start the thread built in their constructor. Starting
            // only after the window is shown means the posted messages reach a live handle.
            switch (iStyle)
            {
                case 0:
                    return;
                case 1:
                    break;
                case 2:
                    break;
                default:
                    return;
            }
            //线程开始
            thread.Start();
        }
        /// <summary>
        /// 当窗口关闭的时候做一些清理工作，防止在线程使用完后有其他操作，导致出错
        /// </summary>
        private void Waiting_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            //如果线程为空就不做处理
            if (null == this.thread)
            {
                return;
            }

            //如果线程正在运行
            if (this.thread.IsAlive && !this.thread.Join(50))
            {
                // The window never closes while the worker is alive, also while it waits for the
                // archiver. The first close attempt only asks and sets bCancel; a later attempt
                // waits briefly and posts a final 100, whose handler calls Close again until the
                // worker has ended.
                e.Cancel = true;

                //是否不做检测直接取消
                if (this.bCancel == true)
                {
                    // The worker reads bCancel only after 7za.exe exits, and the style 1 job never
                    // reads it, so this repost loop can run for as long as the job does.
                    this.thread.Join(30);

                    SysApi.PostMessage(this.ihand, SysCst.WM_USER + 1, (IntPtr)100, (IntPtr)100);
                    return;
                }

                // Confirm before setting bCancel. Declining leaves the close cancelled and the
                // flag false, so the next attempt asks again.
                string stip = DataCenter.GetValueByKey("escprepareconfirm", 3);
                DialogResult iret = DataCenter.ShowDig(null, stip, 4, 4, this);

                if (iret != DialogResult.OK)
                {
                    return;
                }
                this.bCancel = true;
            }
        }

        private void Waiting_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            // A confirmed cancel or a failed archive job yields Cancel; every other close,
            // including normal completion, yields OK.
            if (this.bCancel)
            {
                DialogResult = DialogResult.Cancel;
                return;
            }
            DialogResult = DialogResult.OK;
        }
        /// <summary>
        /// 做数据转移工作，在线程中运行，不允许对界面进行设置
        /// </summary>
        private void DoTranste()
        {
            switch (this.iStyle)
            {
                case 0:
                    break;
                case 1:
                    #region 文件转移类
                    // Style 1: each child named source holds an image path. Each image that is
                    // loaded and changed is saved as a new bitmap in the run temp folder, and its
                    // element is repointed to that copy.
                    int iLap = 0;
                    // With no element to work on, posting 100 closes the window at once.
                    if (this.xeMatter == null)
                    {
                        SysApi.PostMessage(ihand, SysCst.WM_USER + 1, (IntPtr)100, (IntPtr)100);
                        return;
                    }
                    SysApi.PostMessage(ihand, SysCst.WM_USER + 1, (IntPtr)5, (IntPtr)100);
                    string sFile = null;
                    // One GUID per run plus the counter iSub keeps file names unique, e.g.
                    // <guid>1.bmp, <guid>2.bmp.
                    string sGuid = Guid.NewGuid().ToString("N");

                    int iSub = 1;
                    // iFin is a per-file progress step: the child count minus 2, but at least 1.
                    // Example: 7 children give 5, so after the first saved file iSub is 2 and
                    // progress is 10. From iSub 20 on, the product reaches 100 and is held at 95,
                    // leaving 100 for the final post.
                    int iFin = this.xeMatter.ChildNodes.Count - 2;
                    if (iFin <= 0)
                    {
                        iFin = 1;
                    }
                    SysApi.PostMessage(ihand, SysCst.WM_USER + 1, (IntPtr)20, (IntPtr)100);

                    foreach (XmlElement xv in xeMatter.ChildNodes)
                    {
                        if (xv.Name != "source")
                        {
                            continue;
                        }
                        string sSrc = xv.InnerText;
                        Bitmap bmapsrc;
                        try
                        {
                            bmapsrc = new Bitmap(sSrc);
                        }
                        catch (Exception)
                        {
                            // Files that cannot be opened as bitmaps are skipped and keep their
                            // original path.
                            continue;
                        }
                        // When BmapOperate returns false the image is not copied; otherwise
                        // bmapsrc itself is what gets saved.
                        bool bChange = ImgClass.BmapOperate(bmapsrc, this.iMode);
                        if (!bChange)
                        {
                            continue;
                        }


                        //给源添加目的地址
                        sFile = DataCenter.GetRunTemp() + sGuid + iSub + ".bmp";
                        bmapsrc.Save(sFile, System.Drawing.Imaging.ImageFormat.Bmp);
                        iSub++;
                        // The element text and the attribute named after the mode both get the
                        // temp path, so the caller finds the new file in the same XmlElement.
                        xv.InnerText = sFile;
                        xv.SetAttribute("c_" + iMode, sFile);

                        iLap = iFin * iSub;
                        if (iLap >= 100)
                        {
                            iLap = 95;
                        }
                        SysApi.PostMessage(ihand, SysCst.WM_USER + 1, (IntPtr)iLap, (IntPtr)100);
                    }

                    // The final 100 closes the form once every child has been visited.
                    SysApi.PostMessage(ihand, SysCst.WM_USER + 1, (IntPtr)100, (IntPtr)100);
                    #endregion
                    break;
                case 2:
                    try
                    {
                        SysApi.PostMessage(ihand, SysCst.WM_USER + 1, (IntPtr)10, (IntPtr)100);
                        #region  压缩包类
                        // Style 2 stops and closes the window without archiving when either
                        // directory string is null or empty.
                        if (sResDir == null || sResDir.Length < 1)
                        {
                            SysApi.PostMessage(ihand, SysCst.WM_USER + 1, (IntPtr)100, (IntPtr)100);
                            return;
                        }
                        if (this.sZipDir == null || this.sZipDir.Length < 1)
                        {
                            SysApi.PostMessage(ihand, SysCst.WM_USER + 1, (IntPtr)100, (IntPtr)100);
                            return;
                        }
                        string sPath = string.Empty;
                        // The archive and the update file go into the directory GetDirParent
                        // returns for sZipDir. sPath stays unquoted for file APIs, while sArgPath
                        // is the quoted copy for the command line.
                        sPath = StringOperate.GetDirParent(sZipDir);
                        string sArgPath = sPath;
                        CompDir(ref sArgPath);
                        
                        string sArgRes = sResDir;
                        CompDir(ref sArgRes);
                        string sTarget = sPath + "media.zip";
                        // Any earlier archive is deleted first, because the 7-Zip "a" command adds
                        // to an existing archive instead of replacing it.
                        StringOperate.DeleteFile(sTarget);

                        SysApi.PostMessage(ihand, SysCst.WM_USER + 1, (IntPtr)15, (IntPtr)100);

                        Process pro = new Process();
                        // Only the bare file name is given and shell execute is off, so 7za.exe
                        // has to be found through the normal process search rules.
                        pro.StartInfo.FileName = "7za.exe";
                        string sParam=null;

                        if (this.sPwd != null)
                        {
                            if (this.sPwd.Length < 1)
                            {
                                this.sPwd = "ZIP_PASSWORD_PLACEHOLDER";
                            }
                            // The arguments add to a zip archive and quote the password switch so
                            // spaces survive. The resource directory ends in *, so its contents
                            // rather than the directory itself are packed.
                            sParam = "a -tzip " + sArgPath + "media.zip" + " \"-p" + this.sPwd + "\" " + sArgRes + "*";
                        }
                        else
                        {
                            sParam = "a -tzip " + sArgPath + "media.zip" + " " + sArgRes + "*";
                        }
                        SysApi.PostMessage(ihand, SysCst.WM_USER + 1, (IntPtr)20, (IntPtr)100);
                        pro.StartInfo.Arguments = sParam;
                        pro.StartInfo.CreateNoWindow = true;
                        pro.StartInfo.UseShellExecute = false;
                        try
                        {
                            pro.Start();
                            // WaitForExit blocks this thread for the whole archive run; a cancel
                            // request takes effect only after it returns.
                            pro.WaitForExit();
                            // A nonzero exit code is handled like a user cancel: setting bCancel
                            // makes FormClosed report Cancel and skips deleting the resources.
                            if (this.bCancel || pro.ExitCode != 0)
                            {
                                this.bCancel = true;
                                SysApi.PostMessage(ihand, SysCst.WM_USER + 1, (IntPtr)100, (IntPtr)100);
                                return;
                            }
                        }
                        catch (Exception exp)
                        {
                            MessageBox.Show(exp.Message);
                            this.bCancel = true;
                            SysApi.PostMessage(ihand, SysCst.WM_USER + 1, (IntPtr)100, (IntPtr)100);
                            return;
                        }

                        // The resources are removed only after the archive was written
                        // successfully.
                        DeleteFiles(sPath, sResDir);

                        SysApi.PostMessage(ihand, SysCst.WM_USER + 1, (IntPtr)100, (IntPtr)100);
                        #endregion
                    }
                    catch (Exception exp)
                    {
                        // Any other exception, for example from path handling or DeleteFiles, also
                        // sets bCancel and closes the window.
                        MessageBox.Show(exp.Message);
                        this.bCancel = true;
                        SysApi.PostMessage(ihand, SysCst.WM_USER + 1, (IntPtr)100, (IntPtr)100);
                    }
                    break;
                default:
                    break;
            }

        }
        /// <summary>
        /// Prepares a directory for the 7za command line. When the path contains a space, each
        /// segment holding one is wrapped in quotes and empty segments are dropped. Example: C:\My
        /// Files\res becomes C:\"My Files"\res\ before CheckSlash.
        /// </summary>
        private void CompDir(ref string sdir)
        {
            string sTem = sdir;
            if (sdir.Contains(" "))
            {
                sTem = string.Empty;
                string[] sSrc = sdir.Split('\\');
                foreach (string sVal in sSrc)
                {
                    if (string.IsNullOrEmpty(sVal))
                    {
                        continue;
                    }
                    if (sVal.Contains(" "))
                    {
                        sTem += "\"" + sVal + "\"" + "\\";
                    }
                    else
                    {
                        sTem += sVal + "\\";
                    }
                }
                sTem = StringOperate.CheckSlash(sTem);
                sdir = sTem;
            }
            else
            {
                sdir = StringOperate.CheckSlash(sdir);
            }
        }

        /// <summary>
        /// 删除资源目录下的资源媒体文件
        /// </summary>
        private void DeleteFiles(string szipdir, string sresdir)
        {
            // DeleteFiles reports 70, 80 and 90 in turn; the 100 that closes the form comes from
            // DoTranste after it returns.
            SysApi.PostMessage(ihand, SysCst.WM_USER + 1, (IntPtr)70, (IntPtr)100);


            // Byte total of the listed files that still exist, taken before the directory is
            // removed; missing names add nothing.
            int isize = 0;     //文件的总大小
            sresdir = StringOperate.CheckSlash(sresdir);
            string sDir = null;
            //删掉资源文件
            foreach (string sVal in lstFiles)
            {
                sDir = sresdir + sVal;
                if (File.Exists(sDir))
                {
                    System.IO.FileInfo fi = new System.IO.FileInfo(sDir);
                    isize += (int)(fi.Length + 0.5);
                }
            }

            // The directory is first emptied through StringOperate, then removed recursively
            // below.
            StringOperate.ClearDir(sresdir, 1);


            SysApi.PostMessage(ihand, SysCst.WM_USER + 1, (IntPtr)80, (IntPtr)100);

            //删掉目录
            Directory.Delete(sresdir, true);

            //释放资源
            lstFiles.Clear();
            lstFiles = null;
            //创建更新文件
            szipdir = StringOperate.CheckSlash(szipdir);
            // Writes xmplayer.u next to media.zip, overwriting any earlier copy, with two lines.
            // The first is the elapsed seconds since the parsed start time, formatted as a whole
            // number. The second is the size in whole KiB plus 1: 3000 bytes gives 3000/1024 + 1 =
            // 3.
            System.IO.FileInfo fif = new System.IO.FileInfo(szipdir + "xmplayer.u");
            System.IO.StreamWriter sw = fif.CreateText();
            try
            {
                TimeSpan ts = DateTime.Now - DateTime.Parse("1980/01/01 00:00:00");
                sw.WriteLine("update:" + ts.TotalSeconds.ToString("#0."));
                sw.WriteLine("size:" + (isize / 1024 + 1).ToString());
            }
            finally
            {
                if (sw != null)
                {
                    sw.Dispose();
                }
            }

            SysApi.PostMessage(ihand, SysCst.WM_USER + 1, (IntPtr)90, (IntPtr)100);
        }
        #endregion
    }
}
