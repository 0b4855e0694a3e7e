// Stand-in for Microsoft PowerPoint's automation interface (Microsoft.Office.Interop.PowerPoint):
// PowerPoint is a host program that cannot be installed on this machine. The application object
// can be made and quit, but it holds no presentation: Presentations.Open and Presentations.Add
// throw a COMException "Office is not installed (stand-in)", which the callers
// (FunctionClass/MSPowerPoint.cs, PPTPlay.cs) catch and answer with their own message. The
// presentation-side types are interfaces only, with exactly the members those callers use.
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

    /// <summary>A PowerPoint instance: no window and no presentations.</summary>
    public class ApplicationClass : _Application
    {
        private readonly Presentations presentations = new Presentations();
        private MsoTriState visible = MsoTriState.msoFalse;

        public Presentations Presentations
        {
            get { return presentations; }
        }

        public MsoTriState Visible
        {
            get { return visible; }
            set
            {
                if (value != MsoTriState.msoFalse)
                    throw StandIn.NotInstalled("PowerPoint has no window to show");
                visible = value;
            }
        }

        public Assistant Assistant
        {
            get { throw StandIn.NotInstalled("PowerPoint has no assistant"); }
        }

        public void Activate()
        {
            throw StandIn.NotInstalled("PowerPoint has no window to activate");
        }

        public void Quit()
        {
        }
    }

    /// <summary>The presentations of an instance; the stand-in can hold none.</summary>
    public sealed class Presentations
    {
        internal Presentations()
        {
        }

        public int Count
        {
            get { return 0; }
        }

        public Presentation Open(string FileName, MsoTriState ReadOnly, MsoTriState Untitled, MsoTriState WithWindow)
        {
            throw StandIn.NotInstalled("PowerPoint cannot open '" + FileName + "'");
        }

        public Presentation Add(MsoTriState WithWindow)
        {
            throw StandIn.NotInstalled("PowerPoint cannot create a presentation");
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
}
