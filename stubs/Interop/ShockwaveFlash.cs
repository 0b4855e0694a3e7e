// Stand-in for the Shockwave Flash ActiveX control (AxShockwaveFlashObjects.AxShockwaveFlash), a
// Windows-only player that cannot be had on this machine; Transform/Flash.cs hosts it to turn a
// movie into video frames. No movie is rendered: the control is a plain WinForms Control that
// paints its background colour. Setting Movie "loads" the named movie as one blank frame and
// raises OnReadyStateChange with state 4 (loaded), which Flash.cs waits for before it captures;
// the frame calls work on that one frame, so a frame grab gives a blank picture of the control.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AxShockwaveFlashObjects
{
    public delegate void _IShockwaveFlashEvents_OnReadyStateChangeEventHandler(object sender, _IShockwaveFlashEvents_OnReadyStateChangeEvent e);

    public class _IShockwaveFlashEvents_OnReadyStateChangeEvent
    {
        /// <summary>The player's ready state; 4 means the movie is fully loaded.</summary>
        public int newState;

        public _IShockwaveFlashEvents_OnReadyStateChangeEvent(int newState)
        {
            this.newState = newState;
        }
    }

    public class AxShockwaveFlash : Control, ISupportInitialize
    {
        private const int ReadyStateLoaded = 4;
        /// <summary>Every movie has this many frames in the stand-in.</summary>
        private const int FrameCount = 1;

        private string movie = "";
        private bool loaded;
        private bool playing;
        private bool loop = true;
        private int frame;
        private int backgroundColor = -1;

        public event _IShockwaveFlashEvents_OnReadyStateChangeEventHandler OnReadyStateChange;

        public AxShockwaveFlash()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
        }

        /// <summary>Saved state of the control from the designer; kept only, null allowed.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AxHost.State OcxState { get; set; }

        /// <summary>Background as 0xRRGGBB; -1 (the default) paints the control's BackColor.</summary>
        public int BackgroundColor
        {
            get { return backgroundColor; }
            set
            {
                backgroundColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Setting a name loads it at once as a one-frame movie that starts playing, and raises
        /// OnReadyStateChange with state 4 before returning. An empty name unloads.
        /// </summary>
        public string Movie
        {
            get { return movie; }
            set
            {
                movie = value ?? "";
                frame = 0;
                loaded = movie.Length > 0;
                playing = loaded;
                Invalidate();
                if (loaded && OnReadyStateChange != null)
                    OnReadyStateChange(this, new _IShockwaveFlashEvents_OnReadyStateChangeEvent(ReadyStateLoaded));
            }
        }

        public bool Loop
        {
            get { return loop; }
            set { loop = value; }
        }

        /// <summary>The frame shown, 0-based.</summary>
        public int FrameNum
        {
            get { return frame; }
            set { GotoFrame(value); }
        }

        public int TotalFrames
        {
            get { return loaded ? FrameCount : 0; }
        }

        /// <summary>True while playing; a movie that does not loop stops at its last frame.</summary>
        public bool IsPlaying()
        {
            if (playing && !loop && frame >= TotalFrames - 1)
                playing = false;
            return playing;
        }

        public int PercentLoaded()
        {
            return loaded ? 100 : 0;
        }

        public void Play()
        {
            playing = loaded;
        }

        public void StopPlay()
        {
            playing = false;
        }

        public void Stop()
        {
            playing = false;
        }

        public void Rewind()
        {
            GotoFrame(0);
        }

        public void Forward()
        {
            GotoFrame(frame + 1);
        }

        public void Back()
        {
            GotoFrame(frame - 1);
        }

        public void GotoFrame(int FrameNum)
        {
            if (!loaded)
                return;
            if (FrameNum < 0)
                FrameNum = 0;
            if (FrameNum > TotalFrames - 1)
                FrameNum = TotalFrames - 1;
            frame = FrameNum;
            Invalidate();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        /// <summary>Every frame is the plain background.</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Color back = backgroundColor < 0 ? BackColor : Color.FromArgb(255, Color.FromArgb(backgroundColor));
            using (SolidBrush brush = new SolidBrush(back))
                e.Graphics.FillRectangle(brush, ClientRectangle);
            base.OnPaint(e);
        }
    }
}
