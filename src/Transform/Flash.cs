/*
 * Plays a Flash movie in a borderless form and records what it renders into an AVI file, one frame
 * per timer tick, through the SafeNativeMethods.MakeAvi calls. The expected order is: construct
 * the form, call OutAviStart (stores the movie path, opens the AVI and sets the tick interval),
 * call OutputInit (creates the capture bitmap), then show the form. Shown loads the movie and
 * starts the timer, and the ready-state handler sets bPlaying and the frame count. Each tick
 * either ends by frame position or by elapsed time, copies the control into the bitmap and writes
 * it. Progress is posted as WM_USER + 1 messages to the handle given to the constructor. The
 * MediaStop delegate handed out by the constructor sets a flag that makes the next tick stop the
 * AVI and close.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Runtime;
using System.Security.Permissions;
using static elvelia.Transform.nPrepare;
using AxShockwaveFlashObjects;
using elvelia.FunctionClass;

namespace elvelia.Transform
{
    public class Flash : System.Windows.Forms.Form
    {

        /// <summary>
        /// Raster operation codes for BitBlt; the captures here use SRCCOPY combined with
        /// CAPTUREBLT.
        /// </summary>
        private const uint CAPTUREBLT = 0x40000000;
        private const uint SRCCOPY = 0x00CC0020; //dest = source
        private const uint SRCPAINT = 0x00EE0086; //dest = source OR dest
        private const uint SRCAND = 0x008800C6; //dest = source AND dest
        private const uint SRCINVERT = 0x00660046; //dest = source XOR dest
        private const uint SRCERASE = 0x00440328; //dest = source AND (NOT dest )
        private const uint NOTSRCCOPY = 0x00330008; //dest = (NOT source)
        private const uint NOTSRCERASE = 0x001100A6; //dest = (NOT src) AND (NOT dest)
        private const uint MERGECOPY = 0x00C000CA; //dest = (source AND pattern)
        private const uint MERGEPAINT = 0x00BB0226; //dest = (NOT source) OR dest
        private const uint PATCOPY = 0x00F00021; //dest = pattern
        private const uint PATPAINT = 0x00FB0A09; //dest = DPSnoo
        private const uint PATINVERT = 0x005A0049; //dest = pattern XOR dest
        private const uint DSTINVERT = 0x00550009; //dest = (NOT dest)
        private const uint BLACKNESS = 0x00000042; //dest = BLACK
        private const uint WHITENESS = 0x00FF0062; //dest = WHITE

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer timerCapture;
        private AxShockwaveFlashObjects.AxShockwaveFlash axShockwaveFlash1;

        /// <summary>
        /// True from a successful OutAviStart until OutAviStop; a tick that finds it false switches
        /// the timer off.
        /// </summary>
        private bool bAVICapture;
        /// <summary>
        /// nICCode, nAVIRate and nQuality go to MakeAviOpen; nAVIRate also sets the tick interval
        /// to 1000 / nAVIRate ms, so 15 gives 66 ms.
        /// </summary>
        public UInt32 nICCode = 0;
        /// <summary>
        /// A positive _iMaxTime makes each tick use OutAviFrameByMaxTime, which adds one interval
        /// to _itimeSum per captured frame.
        /// </summary>
        public Int32 _iMaxTime = 0;// 最大时间
        public Int32 _itimeSum = 0;// 当前累积时间

        /// <summary>
        /// Capture buffer built by OutputInit: bmCopy is a 32bpp bitmap of the form's size and
        /// gpCopy draws on it. All three are released by OutputInit, OutputFree and Dispose.
        /// </summary>
        private MemoryStream msCopy = null;
        private Bitmap bmCopy = null;
        private Graphics gpCopy = null;
        /// <summary>
        /// When set, a movie that stops is restarted instead of ending the capture; OutAviStart
        /// sets it, and the ready-state handler forces it on for movies with fewer than two frames.
        /// </summary>
        private bool bAutoSkip = false;
        /// <summary>
        /// nWaitTimes is the remaining capture time in ms, lowered by the timer interval on each
        /// captured frame while bWaitTimes is set.
        /// </summary>
        private bool bWaitTimes = false;
        private int nWaitTimes = 0;
        public int nAVIRate = 15;
        public uint nQuality = 8000;
        /// <summary>
        /// Highest frame seen when not auto-skipping; a current frame below it ends the capture.
        /// </summary>
        private int _FrameNow;
        private IntPtr _PrepareHand = IntPtr.Zero;
        /// <summary>
        /// The ref parameter receives a delegate to MediaStop so the caller can cancel a running
        /// capture. With bConvert the form is fully transparent but still hosts the control.
        /// Exceptions are only logged, so the form may be half set up.
        /// </summary>
        public Flash(Int32 iX, Int32 iY, Int32 iWidth, Int32 iHeight, System.Drawing.Color cbk, bool bConvert, Int32 maxtime, IntPtr preHand, ref MediaStop ms)
        {
            try
            {
                InitializeComponent();

                _PrepareHand = preHand;

                _iMaxTime = maxtime;

                ms = new MediaStop(MediaStop);

                if (bConvert)
                {
                    this.Opacity = 0.0;
                }

                // 设置播放窗口的位置及相关状态
                this.Left = iX;
                this.Top = iY;
                this.Width = iWidth;
                this.Height = iHeight;
                this.BackColor = cbk;
                // The control takes only the RGB part of the colour; the mask drops the alpha
                // byte.
                this.axShockwaveFlash1.BackgroundColor = (cbk.ToArgb() & 0xFFFFFF);
            }
            catch (Exception e)
            {
                ProgramLog.OutputString("初始化问题：" + e.Message);
                ProgramLog.OutputString("flash play initialize error\r\n");
            }

        }
        /// <summary>
        /// The capture buffer is freed whether or not disposing is true; the designer container is
        /// freed only when it is.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (this.msCopy != null)
            {
                this.msCopy.Dispose();
                this.msCopy = null;
            }
            if (this.bmCopy != null)
            {
                this.bmCopy.Dispose();
                this.bmCopy = null;
            }
            if (this.gpCopy != null)
            {
                this.gpCopy.Dispose();
                this.gpCopy = null;
            }
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form
        /// <summary>
        /// Last progress percentage computed by a capture tick, capped at 95.
        /// </summary>
        private int _iv;
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Flash));
            this.timerCapture = new System.Windows.Forms.Timer(this.components);
            this.axShockwaveFlash1 = new AxShockwaveFlashObjects.AxShockwaveFlash();
            ((System.ComponentModel.ISupportInitialize)(this.axShockwaveFlash1)).BeginInit();
            this.SuspendLayout();
            // 
            // timerCapture
            // 
            this.timerCapture.Tick += new System.EventHandler(this.timerCapture_Tick);
            // 
            // axShockwaveFlash1
            // 
            this.axShockwaveFlash1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axShockwaveFlash1.Enabled = true;
            this.axShockwaveFlash1.Location = new System.Drawing.Point(0, 0);
            this.axShockwaveFlash1.Name = "axShockwaveFlash1";
            this.axShockwaveFlash1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axShockwaveFlash1.OcxState")));
            this.axShockwaveFlash1.Size = new System.Drawing.Size(331, 306);
            this.axShockwaveFlash1.TabIndex = 0;
            this.axShockwaveFlash1.OnReadyStateChange += new AxShockwaveFlashObjects._IShockwaveFlashEvents_OnReadyStateChangeEventHandler(this.axShockwaveFlash1_OnReadyStateChange);
            // 
            // Flash
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(331, 306);
            this.ControlBox = false;
            this.Controls.Add(this.axShockwaveFlash1);
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Flash";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Shown += new System.EventHandler(this.winSWFlash_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.axShockwaveFlash1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region 创建 AVI

        /// <summary>
        /// The flag is cleared before the native calls, so later ticks switch the timer off even if
        /// closing throws.
        /// </summary>
        public void OutAviStop()
        {
            this.bAVICapture = false;
            try
            {
                SafeNativeMethods.MakeAviClose();
                SafeNativeMethods.MakeAviFree();
            }
            catch
            {
                ProgramLog.OutputString("makeavi close error\r\n");
            }
            return;
        }
        /// <summary>
        /// Stores the input path for Shown and stops any capture already running. A positive
        /// nDuration turns on the time limit. Returns false when MakeAviOpen returns a negative
        /// value or throws; bAVICapture is then false. If the division gives 0 (a rate above 1000),
        /// the interval becomes 100 ms.
        /// </summary>
        public bool OutAviStart(string strInput, string strOutput, bool bSkipEach, Int32 nDuration)
        {
            this.strFile = strInput;
            if (this.bAVICapture)
            {
                this.OutAviStop();
            }
            this.bAutoSkip = bSkipEach;
            if (nDuration > 0)
            {
                this.bWaitTimes = true;
                this.nWaitTimes = nDuration;
            }
            else
            {
                this.bWaitTimes = false;
                this.nWaitTimes = 0;
            }
            try
            {
                int iresult = SafeNativeMethods.MakeAviOpen(strOutput, this.Width, this.Height,
                    this.nICCode, this.nAVIRate, this.nQuality);
                if (iresult < 0)
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                ProgramLog.OutputString("开始转问题：" + e.Message);
                ProgramLog.OutputString("makeavi open error\r\n");
                return false;
            }

            this.nTimer = 1000 / nAVIRate;
            if (this.nTimer <= 0)
            {
                this.nTimer = 100;
            }
            this.bAVICapture = true;
            return true;
        }
        /// <summary>
        /// Frame-bounded tick, in this order: cancel check, end check for non-skip mode, capture
        /// and write, time limit, end-of-movie checks, progress. It returns false while the movie
        /// is not ready or after an exception, and true otherwise.
        /// </summary>
        private bool OutAviFrame()
        {
            try
            {
                if (_bCancelTrans)
                {
                    this.timerCapture.Enabled = false;
                    this.OutAviStop();
                    this.Close();
                    ProgramLog.OutputString("取消关闭");
                    return true;
                }
                if (!this.bAutoSkip && this.bPlaying)
                {// 判断若不跳帧，则需要比较两页面之间间距时间
                    // Without auto skip, capture ends when playback has gone back below the
                    // highest frame seen, or when it is within two frames of the end. For example,
                    // with 100 frames it ends at frame 98, since 98 + 2 >= 100.
                    if (_FrameNow < axShockwaveFlash1.FrameNum)
                    {
                        _FrameNow = axShockwaveFlash1.FrameNum;
                    }
                    if (_FrameNow != axShockwaveFlash1.FrameNum
                        || _FrameNow + 2 >= nTotalFrames)
                    {
                        this.timerCapture.Enabled = false;
                        this.OutAviStop();
                        this.Close();
                        ProgramLog.OutputString("非自动跳帧，最大值后关闭");
                        return true;
                    }
                }

                // Until the ready-state handler sets bPlaying, nothing is captured and the timer
                // keeps ticking.
                if (!this.bPlaying)
                {
                    return false;
                }
                else
                {
                    // 在现有父窗口HDC中更新flash区域
                    Graphics gpFromAll = Graphics.FromHwnd(this.axShockwaveFlash1.Handle);
                    if (gpFromAll == null)
                    {
                        return false;
                    }
                    // 将窗口截图嵌入ms
                    SafeNativeMethods.BitBlt(gpCopy.GetHdc(), 0, 0, this.Width, this.Height,
                         gpFromAll.GetHdc(), 0, 0, SRCCOPY | CAPTUREBLT);
                    // Both device contexts are released before LockBits, because GDI+ calls on the
                    // bitmap fail while gpCopy still holds its HDC.
                    this.gpCopy.ReleaseHdc();
                    gpFromAll.ReleaseHdc();
                    gpFromAll.Dispose();
                    // 将图片截图写入视频
                    BitmapData bd = bmCopy.LockBits(new Rectangle(0, 0, this.Width, this.Height),
                        ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                    // LockBits hands out the 32bpp bitmap as a 24bpp RGB buffer, and the native
                    // writer reads it through Scan0 while the lock is held. The rectangle uses the
                    // same this.Width and this.Height that OutAviStart gave MakeAviOpen.
                    SafeNativeMethods.MakeAviWriteFrame(bd.Scan0);
                    bmCopy.UnlockBits(bd);

                    // Example: nDuration 3000 with a 66 ms interval leaves 30 ms after 45 frames,
                    // so the 46th frame ends it. Progress 95 is posted and the AVI closed; only a
                    // modal form closes, and otherwise the next tick just switches the timer off.
                    if (this.bWaitTimes)
                    {
                        this.nWaitTimes -= this.timerCapture.Interval;
                        if (this.nWaitTimes <= 0)
                        {
                            SysApi.PostMessage(this._PrepareHand, SysApi.WM_USER + 1, 95, -1);
                            this.OutAviStop();
                            if (this.Modal)
                            {
                                ProgramLog.OutputString("间隔跳动最小值后关闭");
                                this.Close();
                                return true;
                            }
                        }
                    }

                    // A stopped movie is restarted in auto-skip mode if a time limit runs or
                    // frames remain; otherwise the capture is finished. Without auto skip a
                    // stopped movie is left as it is here.
                    if (!this.axShockwaveFlash1.IsPlaying())
                    {//若播放停止
                        if (this.bAutoSkip)
                        {
                            if (this.bWaitTimes ||
                                (this.bAutoSkip && (axShockwaveFlash1.FrameNum + 1) < this.nTotalFrames))
                            {
                                this.axShockwaveFlash1.Play();
                            }
                            else
                            {
                                SysApi.PostMessage(this._PrepareHand, SysApi.WM_USER + 1, 95, -1);
                                this.OutAviStop();
                                if (this.Modal)
                                {
                                    ProgramLog.OutputString("停止播放后关闭");
                                    this.Close();
                                    return true;
                                }
                            }
                        }
                    }
                    else if (!this.bWaitTimes &&
                        axShockwaveFlash1.FrameNum + 1 == this.nTotalFrames)
                    {
                        // With no time limit, the code treats FrameNum + 1 == nTotalFrames as the
                        // last frame and finishes the capture.
                        SysApi.PostMessage(this._PrepareHand, SysApi.WM_USER + 1, 95, -1);
                        this.OutAviStop();
                        if (this.Modal)
                        {
                            ProgramLog.OutputString("非间隔跳动最大值后关闭");
                            this.Close();
                            return true;
                        }
                    }
                    else if ((axShockwaveFlash1.FrameNum + 2) >= this.nTotalFrames)
                    {
                        // This branch closes even when the form is not modal and even under a time
                        // limit, as soon as playback is within two frames of the end.
                        ProgramLog.OutputString("最大值后关闭");
                        this.timerCapture.Enabled = false;
                        this.OutAviStop();
                        this.Close();
                        return true;
                    }
                    this.nFrameNum = this.axShockwaveFlash1.FrameNum;
                    // Integer percentage, for example frame 30 of 120 gives 25; 100 or more is
                    // reported as 95.
                    _iv = (Int32)nFrameNum * 100 / (Int32)this.nTotalFrames;
                    if (_iv >= 100)
                    {
                        _iv = 95;
                    }
                    //发送合成进度消息
                    SysApi.PostMessage(this._PrepareHand, SysApi.WM_USER + 1, _iv, -1);
                }
            }
            catch (Exception e)
            {
                // Errors are logged and the tick returns false; the timer keeps running and tries
                // again on the next tick.
                ProgramLog.OutputString("正在转问题：" + e.Message);
                ProgramLog.OutputString("makeavi write frame from flash error\r\n");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Time-bounded tick: frame positions are ignored and capture ends once _itimeSum reaches
        /// _iMaxTime. The sum grows after the check, so with a 66 ms interval and a 6000 ms
        /// maximum, 92 frames are written (the sum reaches 6006 on the 92nd).
        /// </summary>
        private bool OutAviFrameByMaxTime()
        {
            try
            {
                if (_bCancelTrans)
                {
                    this.timerCapture.Enabled = false;
                    this.OutAviStop();
                    this.Close();
                    ProgramLog.OutputString("取消关闭");
                    return true;
                }

                if (!this.bPlaying)
                {
                    return false;
                }
                else
                {
                    // 在现有父窗口HDC中更新flash区域
                    Graphics gpFromAll = Graphics.FromHwnd(this.axShockwaveFlash1.Handle);
                    if (gpFromAll == null)
                    {
                        return false;
                    }
                    // 将窗口截图嵌入ms
                    SafeNativeMethods.BitBlt(gpCopy.GetHdc(), 0, 0, this.Width, this.Height,
                         gpFromAll.GetHdc(), 0, 0, SRCCOPY | CAPTUREBLT);
                    this.gpCopy.ReleaseHdc();
                    gpFromAll.ReleaseHdc();
                    gpFromAll.Dispose();
                    // 将图片截图写入视频
                    BitmapData bd = bmCopy.LockBits(new Rectangle(0, 0, this.Width, this.Height),
                        ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                    SafeNativeMethods.MakeAviWriteFrame(bd.Scan0);
                    bmCopy.UnlockBits(bd);

                    if (this.bWaitTimes)
                    {
                        this.nWaitTimes -= this.timerCapture.Interval;
                        if (this.nWaitTimes <= 0)
                        {
                            SysApi.PostMessage(this._PrepareHand, SysApi.WM_USER + 1, 95, -1);
                            this.OutAviStop();
                            if (this.Modal)
                            {
                                ProgramLog.OutputString("间隔跳动最小值后关闭");
                                this.Close();
                                return true;
                            }
                        }
                    }
                    // Example: 1980 ms of 6000 gives 33 percent.
                    _iv = (Int32)_itimeSum * 100 / _iMaxTime;
                    if (_iv >= 100)
                    {
                        _iv = 95;
                    }
                    //发送合成进度消息
                    SysApi.PostMessage(this._PrepareHand, SysApi.WM_USER + 1, _iv, -1);

                    if (_itimeSum >= _iMaxTime)
                    {
                        ProgramLog.OutputString("最大时间后关闭");
                        this.timerCapture.Enabled = false;
                        this.OutAviStop();
                        this.Close();
                        return true;
                    }

                    _itimeSum += timerCapture.Interval;

                }
            }
            catch (Exception e)
            {
                ProgramLog.OutputString("正在转问题：" + e.Message);
                ProgramLog.OutputString("makeavi write frame from flash error\r\n");
                return false;
            }
            return true;
        }
        /// <summary>
        /// nRemaining is the time-limit countdown in ms. Returns false before the movie is ready or
        /// when reading the control throws; otherwise it reports whether an AVI is being written.
        /// </summary>
        public bool OutAviProgress(out Int32 nFrames, out Int32 nFrameNum, out Int32 nRemaining)
        {
            nFrameNum = 0;
            nFrames = 0;
            nRemaining = this.nWaitTimes;
            if (!this.bPlaying)
            {
                return false;
            }
            try
            {
                nFrameNum = this.axShockwaveFlash1.FrameNum;
                nFrames = this.nTotalFrames;
            }
            catch
            {
                ProgramLog.OutputString("get progress from flash error\r\n");
                return false;
            }
            return this.bAVICapture;
        }
        #endregion

        /// <summary>
        /// 输出图片
        /// </summary>
        /// <param name="strFile"></param>
        /// <returns></returns>
        public bool OutputBMP(string strFile)
        {
            // Copies the current rendering into the same buffer that capture uses, so OutputInit
            // must have run, and then saves that buffer to strFile.
            try
            {
                // 在现有父窗口HDC中更新flash区域
                Graphics gpFromAll = Graphics.FromHwnd(this.axShockwaveFlash1.Handle);
                if (gpFromAll == null)
                {
                    return false;
                }
                // 将窗口截图嵌入
                SafeNativeMethods.BitBlt(gpCopy.GetHdc(), 0, 0, this.Width, this.Height,
                     gpFromAll.GetHdc(), 0, 0, SRCCOPY | CAPTUREBLT);
                this.gpCopy.ReleaseHdc();
                gpFromAll.ReleaseHdc();
                gpFromAll.Dispose();

                this.bmCopy.Save(strFile);
            }
            catch
            {
                ProgramLog.OutputString("output bitmap from flash error\r\n");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Rebuilds the capture buffer at the form's current size, so it must run after the size is
        /// set and before the first capture or OutputBMP. Any earlier buffer is released first.
        /// </summary>
        public bool OutputInit()
        {
            if (this.gpCopy != null)
            {
                this.gpCopy.Dispose();
                this.gpCopy = null;
            }
            if (this.bmCopy != null)
            {
                this.bmCopy.Dispose();
                this.bmCopy = null;
            }
            if (this.msCopy != null)
            {
                this.msCopy.Dispose();
                this.msCopy = null;
            }
            this.msCopy = new MemoryStream();
            if (this.msCopy == null)
            {
                return false;
            }
            // 创建内存画布
            this.bmCopy = new Bitmap(this.Width, this.Height, PixelFormat.Format32bppArgb);
            if (this.bmCopy != null)
            {
                this.gpCopy = Graphics.FromImage(this.bmCopy);
                if (this.gpCopy != null)
                    return true;
                this.bmCopy.Dispose();
                this.bmCopy = null;
            }
            this.msCopy.Dispose();
            this.msCopy = null;
            ProgramLog.OutputString("初始化文件出问题");
            return false;
        }
        public void OutputFree()
        {
            if (this.gpCopy != null)
            {
                this.gpCopy.Dispose();
                this.gpCopy = null;
            }
            if (this.bmCopy != null)
            {
                this.bmCopy.Dispose();
                this.bmCopy = null;
            }
            if (this.msCopy != null)
            {
                this.msCopy.Dispose();
                this.msCopy = null;
            }

        }

        #region 媒体文件图层
        /// <summary>
        /// Returns -1 when the control call throws.
        /// </summary>
        public int PercentLoaded()
        {
            try
            {
                return this.axShockwaveFlash1.PercentLoaded();
            }
            catch
            {
                ProgramLog.OutputString("get percent loaded from flash error\r\n");
            }
            return -1;
        }
        /// <summary>
        /// True only after the ready-state handler has run for the movie opened by PlayOpen.
        /// </summary>
        public bool IsPlay()
        {
            return this.bPlaying;
        }
        /// <summary>
        /// Like the other Play methods, does nothing before the movie is ready and only logs
        /// control errors.
        /// </summary>
        public void PlaySeek(int nFrame)
        {
            try
            {
                if (this.bPlaying)
                {
                    this.axShockwaveFlash1.GotoFrame(nFrame);
                }
            }
            catch
            {
                ProgramLog.OutputString("play seek on flash error\r\n");
            }
        }
        public void PlayRewind()
        {
            try
            {
                if (this.bPlaying)
                {
                    this.axShockwaveFlash1.Rewind();
                }
            }
            catch
            {
                ProgramLog.OutputString("play rewind on flash error\r\n");
            }
        }
        public void PlayForward()
        {
            try
            {
                if (this.bPlaying)
                {
                    this.axShockwaveFlash1.Forward();
                }
            }
            catch
            {
                ProgramLog.OutputString("play forward on flash error\r\n");
            }
        }
        public void PlayBack()
        {
            try
            {
                if (this.bPlaying)
                {
                    this.axShockwaveFlash1.Back();
                }
            }
            catch
            {
                ProgramLog.OutputString("play back on flash error\r\n");
            }
        }
        public void PlayStop()
        {
            try
            {
                if (this.bPlaying)
                {
                    this.axShockwaveFlash1.Stop();
                }
            }
            catch
            {
                ProgramLog.OutputString("play stop on flash error\r\n");
            }
        }
        public void PlayPause(bool bPause)
        {
            try
            {
                if (this.bPlaying)
                {
                    if (bPause)
                    {
                        this.axShockwaveFlash1.StopPlay();
                    }
                    else
                    {
                        this.axShockwaveFlash1.Play();
                    }
                }
            }
            catch
            {
                ProgramLog.OutputString("play pause on flash error\r\n");
            }
        }
        /// <summary>
        /// Resets the playing state and frame counts before assigning Movie, so the ready-state
        /// handler sees a fresh open and sets them again.
        /// </summary>
        public void PlayOpen(string strFile, bool bLoop)
        {
            try
            {
                this.bOpen = true;
                this.bPlaying = false;
                this.nTotalFrames = nFrameNum = 0;
                this.axShockwaveFlash1.Movie = strFile;
                this.axShockwaveFlash1.Loop = bLoop;
            }
            catch (Exception e)
            {
                ProgramLog.OutputString("关闭问题：" + e.Message);
                ProgramLog.OutputString("play open on flash error\r\n");
            }
        }
        /// <summary>
        /// Clearing bOpen makes later ready-state events be ignored; bPlaying is not cleared here.
        /// </summary>
        public void PlayClose()
        {
            try
            {
                this.bOpen = false;
                this.axShockwaveFlash1.Movie = "\\";
            }
            catch
            {
                ProgramLog.OutputString("play close on flash error\r\n");
            }
        }


        private bool bOpen;
        private bool bPlaying;
        /// <summary>
        /// Only sets the flag; the next capture tick then switches the timer off, stops the AVI and
        /// closes the form.
        /// </summary>
        public void MediaStop()
        {
            _bCancelTrans = true;
        }
        #endregion

        #region 定时器


        /// <summary>
        /// Each tick goes to one capture path while an AVI is open; otherwise the timer is switched
        /// off.
        /// </summary>
        private void timerCapture_Tick(object sender, System.EventArgs e)
        {
            if (this.bAVICapture)
            {
                if (this._iMaxTime > 0)
                {
                    OutAviFrameByMaxTime();
                }
                else
                {
                    OutAviFrame();
                }
            }
            else
            {
                this.timerCapture.Enabled = false;
            }
        }
        #endregion
        #region 窗口事件

        /// <summary>
        /// The movie is loaded without looping once the form is shown. The timer starts only if
        /// OutAviStart has set nTimer.
        /// </summary>
        private void winSWFlash_Shown(object sender, System.EventArgs e)
        {
            this.PlayOpen(this.strFile, false);
            if (this.nTimer > 0)
            {
                this.timerCapture.Interval = this.nTimer;
                this.timerCapture.Enabled = true;
            }
        }
        #endregion
        private string strFile;
        private int nTotalFrames;
        private int nFrameNum;
        private int nTimer;
        /// <summary>
        /// Runs once per PlayOpen, when the control reports state 4 while a movie is open and not
        /// yet playing. A movie with fewer than two frames gets auto skip and, without a time
        /// limit, a limit of the existing positive countdown or else 10000 ms. Progress 0 is then
        /// posted.
        /// </summary>
        private void axShockwaveFlash1_OnReadyStateChange(object sender, AxShockwaveFlashObjects._IShockwaveFlashEvents_OnReadyStateChangeEvent e)
        {
            if (this.bOpen && e.newState == 4 && !this.bPlaying)
            {
                this.nTotalFrames = axShockwaveFlash1.TotalFrames;
                if (this.nTotalFrames < 2)
                {
                    this.bAutoSkip = true;
                }
                // 标记文件播放成功
                this.bPlaying = true;
                if (this.nTotalFrames < 2 && !this.bWaitTimes)
                {
                    if (this.nWaitTimes <= 0)
                    {
                        this.nWaitTimes = 10000;
                    }
                    this.bWaitTimes = true;
                }
                SysApi.PostMessage(this._PrepareHand, SysApi.WM_USER + 1, 0, -1);
            }
        }

        /// <summary>
        /// Set only by MediaStop; nothing here clears it, so every later tick takes the cancel
        /// path.
        /// </summary>
        private bool _bCancelTrans = false;
    }
}
