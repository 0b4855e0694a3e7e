// Stand-in for Microsoft PowerPoint's automation interface (Microsoft.Office.Interop.PowerPoint):
// PowerPoint is a host program that cannot be installed on this machine. The application object
// can be made, shown, activated and quit; Presentations.Add gives a new empty presentation and
// Presentations.Open a .pptx file, of which the stand-in reads only how many slides it has. A
// presentation's slide show runs without a window (HWND 0): it keeps the place and size it is
// given and the slide it is at, moved by Next, Previous and GotoSlide between the first and
// last slide. Nothing is drawn; each call is noted with its values in office.log beside the exe
// (Core's StandIn). A file that is not a readable .pptx, the Office assistant and every call that
// would draw a slide (Slides[i]) throw a COMException "Office is not installed (stand-in)", which
// the callers (FunctionClass/MSPowerPoint.cs, PPTPlay.cs) catch and answer on their own path.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public interface _Application
    {
        Presentations Presentations { get; }
        MsoTriState Visible { get; set; }
        Assistant Assistant { get; }
        void Activate();
        void Quit();
    }

    /// <summary>A PowerPoint instance without a window.</summary>
    public class ApplicationClass : _Application
    {
        private readonly Presentations presentations = new Presentations();
        private MsoTriState visible = MsoTriState.msoFalse;

        public ApplicationClass()
        {
            StandIn.Note("PowerPoint Application");
        }

        public Presentations Presentations
        {
            get { return presentations; }
        }

        public MsoTriState Visible
        {
            get { return visible; }
            set
            {
                StandIn.Note("PowerPoint Visible = {0}", value);
                visible = value;
            }
        }

        public Assistant Assistant
        {
            get { throw StandIn.NotInstalled("PowerPoint has no assistant"); }
        }

        public void Activate()
        {
            StandIn.Note("PowerPoint Activate");
        }

        /// <summary>Closes every presentation.</summary>
        public void Quit()
        {
            StandIn.Note("PowerPoint Quit");
            presentations.Held.Clear();
        }
    }

    /// <summary>The presentations open in an instance.</summary>
    public sealed class Presentations
    {
        internal readonly List<PresentationClass> Held = new List<PresentationClass>();

        internal Presentations()
        {
        }

        public int Count
        {
            get { return Held.Count; }
        }

        /// <summary>A .pptx file: its slides are the ppt/slides/slide*.xml parts of the zip.</summary>
        public Presentation Open(string FileName, MsoTriState ReadOnly, MsoTriState Untitled, MsoTriState WithWindow)
        {
            StandIn.Note("PowerPoint Presentations.Open {0}", FileName);
            int slides;
            try
            {
                using (ZipArchive zip = new ZipArchive(File.OpenRead(FileName)))
                    slides = zip.Entries.Count(e => e.FullName.StartsWith("ppt/slides/slide") && e.FullName.EndsWith(".xml"));
            }
            catch (Exception)
            {
                throw StandIn.NotInstalled("PowerPoint cannot open '" + FileName + "'");
            }
            return new PresentationClass(this, slides);
        }

        public Presentation Add(MsoTriState WithWindow)
        {
            StandIn.Note("PowerPoint Presentations.Add WithWindow = {0}", WithWindow);
            return new PresentationClass(this, 0);
        }
    }

    public interface _Presentation
    {
        Slides Slides { get; }
        SlideShowSettings SlideShowSettings { get; }
        SlideShowWindow SlideShowWindow { get; }
        void Close();
    }

    public interface Presentation : _Presentation
    {
    }

    public interface Slides
    {
        int Count { get; }
        Slide this[int index] { get; }
    }

    public interface Slide
    {
        void Copy();
        void Export(string FileName, string FilterName, int ScaleWidth, int ScaleHeight);
    }

    public interface SlideShowSettings
    {
        SlideShowWindow Run();
    }

    public interface SlideShowWindow
    {
        int HWND { get; }
        float Left { get; set; }
        float Top { get; set; }
        float Width { get; set; }
        float Height { get; set; }
        SlideShowView View { get; }
    }

    public interface SlideShowView
    {
        int CurrentShowPosition { get; }
        void Previous();
        void Next();
        void GotoSlide(int Index, MsoTriState ResetSlide);
    }

    /// <summary>An open presentation: its number of slides and its slide show once Run.</summary>
    internal sealed class PresentationClass : Presentation, Slides, SlideShowSettings
    {
        private readonly Presentations owner;
        private readonly int count;
        private ShowWindow show;

        internal PresentationClass(Presentations owner, int count)
        {
            this.owner = owner;
            this.count = count;
            owner.Held.Add(this);
        }

        public Slides Slides
        {
            get { return this; }
        }

        public SlideShowSettings SlideShowSettings
        {
            get { return this; }
        }

        /// <summary>The running slide show; null before Run.</summary>
        public SlideShowWindow SlideShowWindow
        {
            get { return show; }
        }

        public int Count
        {
            get { return count; }
        }

        public Slide this[int index]
        {
            get { throw StandIn.NotInstalled("PowerPoint cannot draw slide " + index); }
        }

        /// <summary>Starts the slide show at the first slide.</summary>
        public SlideShowWindow Run()
        {
            show = new ShowWindow(count);
            StandIn.Note("PowerPoint SlideShowSettings.Run position {0}", show.CurrentShowPosition);
            return show;
        }

        public void Close()
        {
            StandIn.Note("PowerPoint Presentation.Close");
            owner.Held.Remove(this);
        }
    }

    /// <summary>A slide show without a window: its place and size in points and its slide.</summary>
    internal sealed class ShowWindow : SlideShowWindow, SlideShowView
    {
        private readonly int count;
        private int position = 1;
        private float left, top, width, height;

        internal ShowWindow(int count)
        {
            this.count = count;
        }

        public int HWND
        {
            get { return 0; }
        }

        public float Left { get { return left; } set { StandIn.Note("PowerPoint SlideShowWindow.Left = {0}", left = value); } }
        public float Top { get { return top; } set { StandIn.Note("PowerPoint SlideShowWindow.Top = {0}", top = value); } }
        public float Width { get { return width; } set { StandIn.Note("PowerPoint SlideShowWindow.Width = {0}", width = value); } }
        public float Height { get { return height; } set { StandIn.Note("PowerPoint SlideShowWindow.Height = {0}", height = value); } }

        public SlideShowView View
        {
            get { return this; }
        }

        public int CurrentShowPosition
        {
            get { return position; }
        }

        public void Previous()
        {
            Go("Previous", position - 1);
        }

        public void Next()
        {
            Go("Next", position + 1);
        }

        public void GotoSlide(int Index, MsoTriState ResetSlide)
        {
            Go("GotoSlide " + Index, Index);
        }

        /// <summary>Moves to a slide, kept between the first and the last.</summary>
        private void Go(string call, int to)
        {
            position = Math.Max(1, Math.Min(to, count));
            StandIn.Note("PowerPoint View.{0} position {1}", call, position);
        }
    }
}
