// Stand-in for Microsoft Word's automation interface (Microsoft.Office.Interop.Word): Word is a
// host program that cannot be installed on this machine. The application object can be made,
// shown and quit, and Documents.Add gives a new document whose page setup keeps what is set
// (FunctionClass/MSWord.cs sizes the page to the screen). It opens no window and draws nothing;
// each call is noted with its values in office.log beside the exe (Core's StandIn). It cannot
// read a document: Documents.Open, and a new document's pictures, window, SaveAs and PrintOut,
// throw a COMException "Office is not installed (stand-in)", which the callers (MSWord.cs,
// FunClass/WordToRtf.cs) catch as a failed open or conversion.
using System.Collections;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
    public interface _Application
    {
        bool Visible { get; set; }
        Documents Documents { get; }
        void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }

    /// <summary>A Word instance without a window.</summary>
    public class Application : _Application
    {
        private readonly Documents documents = new Documents();
        private bool visible;

        /// <summary>
        /// Only notes the call in this stub; creating Word's Application starts a Word process
        /// through COM.
        /// </summary>
        public Application()
        {
            StandIn.Note("Word Application");
        }

        public bool Visible
        {
            get { return visible; }
            // The flag is only kept and noted here, while setting Visible in Word shows or hides
            // Word's main window.
            set
            {
                StandIn.Note("Word Visible = {0}", value);
                visible = value;
            }
        }

        public Documents Documents
        {
            get { return documents; }
        }

        /// <summary>
        /// All three arguments are ignored and the call is only noted, whereas Word's Quit ends the
        /// Word process and saves or discards changes as SaveChanges asks.
        /// </summary>
        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            StandIn.Note("Word Quit");
        }
    }

    public class ApplicationClass : Application
    {
    }

    /// <summary>The documents of an instance; the stand-in can open none, only make new ones.</summary>
    public sealed class Documents
    {
        internal Documents()
        {
        }

        public _Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly,
            ref object AddToRecentFiles, ref object arg5, ref object arg6, ref object arg7, ref object arg8,
            ref object arg9, ref object arg10, ref object arg11, ref object arg12, ref object arg13,
            ref object arg14, ref object arg15, ref object arg16)
        {
            StandIn.Note("Word Documents.Open {0}", FileName);
            throw StandIn.NotInstalled("Word cannot open '" + FileName + "'");
        }

        /// <summary>
        /// All four arguments are ignored in this stub, whereas Word bases the new document on
        /// Template and can make it a template or a hidden document.
        /// </summary>
        public _Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible)
        {
            StandIn.Note("Word Documents.Add");
            return new Document();
        }
    }

    /// <summary>A new, empty document: only its page setup and closing do anything.</summary>
    internal sealed class Document : _Document, PageSetup
    {
        private float gutter, headerDistance, footerDistance, leftMargin, rightMargin, topMargin, bottomMargin, pageWidth, pageHeight;

        public PageSetup PageSetup
        {
            get { return this; }
        }

        public float Gutter { get { return gutter; } set { StandIn.Note("Word PageSetup.Gutter = {0}", gutter = value); } }
        public float HeaderDistance { get { return headerDistance; } set { StandIn.Note("Word PageSetup.HeaderDistance = {0}", headerDistance = value); } }
        public float FooterDistance { get { return footerDistance; } set { StandIn.Note("Word PageSetup.FooterDistance = {0}", footerDistance = value); } }
        public float LeftMargin { get { return leftMargin; } set { StandIn.Note("Word PageSetup.LeftMargin = {0}", leftMargin = value); } }
        public float RightMargin { get { return rightMargin; } set { StandIn.Note("Word PageSetup.RightMargin = {0}", rightMargin = value); } }
        public float TopMargin { get { return topMargin; } set { StandIn.Note("Word PageSetup.TopMargin = {0}", topMargin = value); } }
        public float BottomMargin { get { return bottomMargin; } set { StandIn.Note("Word PageSetup.BottomMargin = {0}", bottomMargin = value); } }
        public float PageWidth { get { return pageWidth; } set { StandIn.Note("Word PageSetup.PageWidth = {0}", pageWidth = value); } }
        public float PageHeight { get { return pageHeight; } set { StandIn.Note("Word PageSetup.PageHeight = {0}", pageHeight = value); } }

        public InlineShapes InlineShapes
        {
            get { throw StandIn.NotInstalled("Word cannot read a document's pictures"); }
        }

        public Window ActiveWindow
        {
            get { throw StandIn.NotInstalled("Word has no document window"); }
        }

        /// <summary>
        /// Only noted here; Word closes the document and, depending on SaveChanges, may save it
        /// first.
        /// </summary>
        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            StandIn.Note("Word Document.Close");
        }

        public void SaveAs(ref object FileName, ref object FileFormat, ref object arg3, ref object arg4,
            ref object arg5, ref object arg6, ref object arg7, ref object arg8, ref object arg9,
            ref object arg10, ref object arg11, ref object arg12, ref object arg13, ref object arg14,
            ref object arg15, ref object arg16)
        {
            throw StandIn.NotInstalled("Word cannot convert a document");
        }

        public void PrintOut(ref object arg1, ref object arg2, ref object arg3, ref object OutputFileName,
            ref object From, ref object To, ref object arg7, ref object arg8, ref object arg9,
            ref object arg10, ref object Background, ref object arg12, ref object arg13, ref object arg14,
            ref object arg15, ref object arg16, ref object arg17, ref object arg18)
        {
            throw StandIn.NotInstalled("Word cannot print a document");
        }
    }

    public interface _Document
    {
        PageSetup PageSetup { get; }
        InlineShapes InlineShapes { get; }
        Window ActiveWindow { get; }
        void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
        void SaveAs(ref object FileName, ref object FileFormat, ref object arg3, ref object arg4,
            ref object arg5, ref object arg6, ref object arg7, ref object arg8, ref object arg9,
            ref object arg10, ref object arg11, ref object arg12, ref object arg13, ref object arg14,
            ref object arg15, ref object arg16);
        void PrintOut(ref object arg1, ref object arg2, ref object arg3, ref object OutputFileName,
            ref object From, ref object To, ref object arg7, ref object arg8, ref object arg9,
            ref object arg10, ref object Background, ref object arg12, ref object arg13, ref object arg14,
            ref object arg15, ref object arg16, ref object arg17, ref object arg18);
    }

    public interface PageSetup
    {
        float Gutter { get; set; }
        float HeaderDistance { get; set; }
        float FooterDistance { get; set; }
        float LeftMargin { get; set; }
        float RightMargin { get; set; }
        float TopMargin { get; set; }
        float BottomMargin { get; set; }
        float PageWidth { get; set; }
        float PageHeight { get; set; }
    }

    public interface InlineShapes : IEnumerable
    {
        InlineShape AddPicture(string FileName, ref object LinkToFile, ref object SaveWithDocument, ref object Range);
    }

    public interface InlineShape
    {
        WdInlineShapeType Type { get; }
        Range Range { get; }
        void Delete();
    }

    public interface Range
    {
        object EnhMetaFileBits { get; }
        InlineShapes InlineShapes { get; }
    }

    public interface Window
    {
        View View { get; }
        Pane ActivePane { get; }
        int Height { get; }
        int UsableHeight { get; }
        Selection Selection { get; }
    }

    public interface Pane
    {
        View View { get; }
    }

    public interface View
    {
        int SplitSpecial { get; }
        WdViewType Type { get; set; }
    }

    public interface Selection
    {
        Font Font { get; }
        string Text { get; }
        void WholeStory();
        int EndKey(ref object Unit, ref object Extend);
        void InsertBreak(ref object Type);
        void TypeParagraph();
        void TypeBackspace();
        object get_Information(WdInformation Type);
        Range GoTo(ref object What, ref object Which, ref object Count, ref object Name);
        int MoveRight(ref object Unit, ref object Count, ref object Extend);
        int MoveLeft(ref object Unit, ref object Count, ref object Extend);
        int MoveEnd(ref object Unit, ref object Count);
        void Copy();
    }

    public interface Font
    {
        WdColor Color { get; set; }
    }

    /// <summary>Text colours, each valued 0xBBGGRR as the callers' colour switch reads them.</summary>
    public enum WdColor
    {
        wdColorBlack = 0x000000,
        wdColorBlue = 0xFF0000,
        wdColorTurquoise = 0xFFFF00,
        wdColorBrightGreen = 0x00FF00,
        wdColorPink = 0xFF00FF,
        wdColorRed = 0x0000FF,
        wdColorYellow = 0x00FFFF,
        wdColorWhite = 0xFFFFFF,
        wdColorDarkBlue = 0x800000,
        wdColorTeal = 0x808000,
        wdColorGreen = 0x008000,
        wdColorViolet = 0x800080,
        wdColorDarkRed = 0x000080,
        wdColorDarkYellow = 0x008080,
        wdColorGray50 = 0x808080,
        wdColorGray25 = 0xC0C0C0,
    }

    /// <summary>
    /// These members are 0, 1 and 2 here, whereas in Word's enumeration wdCharacter is 1,
    /// wdParagraph 4 and wdStory 6.
    /// </summary>
    public enum WdUnits
    {
        wdCharacter,
        wdParagraph,
        wdStory,
    }

    /// <summary>
    /// Word gives wdActiveEndAdjustedPageNumber the value 1 and wdNumberOfPagesInDocument the value
    /// 4; this stub numbers them 0 and 1.
    /// </summary>
    public enum WdInformation
    {
        wdActiveEndAdjustedPageNumber,
        wdNumberOfPagesInDocument,
    }

    public enum WdGoToItem
    {
        wdGoToPage,
    }

    public enum WdGoToDirection
    {
        wdGoToAbsolute,
    }

    public enum WdInlineShapeType
    {
        wdInlineShapePicture,
    }

    /// <summary>
    /// wdPrintView is 3 in Word but 0 in this stub.
    /// </summary>
    public enum WdViewType
    {
        wdPrintView,
    }

    public enum WdPrintOutRange
    {
        wdPrintFromTo = 3,
    }

    /// <summary>
    /// wdFormatRTF is 6 in Word but 0 in this stub.
    /// </summary>
    public enum WdSaveFormat
    {
        wdFormatRTF,
    }
}
