// Stand-in for Microsoft Word's automation interface (Microsoft.Office.Interop.Word): Word is a
// host program that cannot be installed on this machine. The application object can be made and
// quit, but it can neither open nor create a document: Documents.Open and Documents.Add throw a
// COMException "Office is not installed (stand-in)", which the callers (FunctionClass/MSWord.cs,
// FunClass/WordToRtf.cs) catch as a failed open. The document-side types are interfaces only,
// holding exactly the members those callers use; no object of them is ever handed out.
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

    /// <summary>A Word instance: no window and no documents.</summary>
    public class Application : _Application
    {
        private readonly Documents documents = new Documents();
        private bool visible;

        public bool Visible
        {
            get { return visible; }
            set
            {
                if (value)
                    throw StandIn.NotInstalled("Word has no window to show");
                visible = value;
            }
        }

        public Documents Documents
        {
            get { return documents; }
        }

        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
        }
    }

    public class ApplicationClass : Application
    {
    }

    /// <summary>The documents of an instance; the stand-in can hold none.</summary>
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
            throw StandIn.NotInstalled("Word cannot open '" + FileName + "'");
        }

        public _Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible)
        {
            throw StandIn.NotInstalled("Word cannot create a document");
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

    public enum WdUnits
    {
        wdCharacter,
        wdParagraph,
        wdStory,
    }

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

    public enum WdViewType
    {
        wdPrintView,
    }

    public enum WdSaveFormat
    {
        wdFormatRTF,
    }
}
