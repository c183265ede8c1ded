using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Management;
using System.Media;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Windows.Forms;
using FastColoredTextBoxNS;
using WeifenLuo.WinFormsUI.Docking;

namespace Shared.Utilities
{
    /// <summary>
    /// Both members have empty bodies, so calling them only triggers the type's static
    /// initialization.
    /// </summary>
    internal class StartupHelper
    {
        static bool initialized = false;

        /// <summary>
        /// NoInlining keeps this method a separate call in every caller. The JIT never folds it
        /// away, even though the body is empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Initialize()
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StartupHelper()
        {
        }
    }

}

/// <summary>
/// Common base of the splitter and dock drag contracts: each exposes the control being dragged.
/// </summary>
internal interface IDragSource
{
    Control DragControl { get; }
}

internal interface ISplitterDrag : IDragSource
{
    void BeginDrag(Rectangle rectangle);
    void EndDrag();
    bool IsVertical { get; }
    Rectangle DragLimitBounds { get; }
    void MoveSplitter(int offset);
}

internal interface IContentFocusManager
{
    void Activate(IDockContent content);
    void GiveUpFocus(IDockContent content);
    void AddToList(IDockContent content);
    void RemoveFromList(IDockContent content);
}

/// <summary>
/// DockTo has two forms: into an existing pane at a content index, or onto a panel by dock style.
/// </summary>
internal interface IDockDragHandler : IDragSource
{
    Rectangle BeginDrag(Point point);
    void EndDrag();
    bool IsDockStateValid(DockState dockState);
    bool CanDockTo(DockPane pane);
    void FloatAt(Rectangle floatWindowBounds);
    void DockTo(DockPane pane, DockStyle dockStyle, int contentIndex);
    void DockTo(DockPanel panel, DockStyle dockStyle);
}

namespace Jalvimex.LispEdit
{
    public interface KeyIsMatch
    {
        TextStyleIndex IsMatch(string key, ReadCursor cur, int index);
    }

    /// <summary>
    /// Only members marked OperationContract are exposed over WCF. A method added here without the
    /// attribute cannot be called across the channel.
    /// </summary>
    [ServiceContract]
    public interface IAcadService
    {
        [OperationContract]
        long AddWatch(String sym);

        [OperationContract]
        string[] GetSymValue(String sym);

        [OperationContract]
        void LoadCode(string code);

        [OperationContract]
        void OutBreak();

        /// <summary>
        /// Arguments and result travel as object, so their runtime types must be ones the WCF
        /// serializer knows. Otherwise the call fails during serialization rather than in the
        /// implementation.
        /// </summary>
        [OperationContract]
        object Invoke(params object[] args);
    }

    [ServiceContract]
    public interface IEditService
    {
        [OperationContract]
        bool EnterBreak(string msg, int fileIndex, int line, int ichar);

        [OperationContract]
        void Insert(string text);

        [OperationContract]
        string GetSelectText();
    }
}

namespace FastColoredTextBoxNS
{
    /// <summary>
    /// Platform type of application
    /// </summary>
    public enum Platform
    {
        /// <summary>Platform of FCTB is X86</summary>
        X86,
        /// <summary>Platform of FCTB is X64</summary>
        X64,
        /// <summary>Platform Of FCTB is not detected</summary>
        Unknown
    }


    /// <summary>
    /// Enum of scroll directions
    /// </summary>
    [Flags]
    public enum ScrollDirection : ushort
    {
        /// <summary>No scrolling</summary> 
        None = 0x0000,
        /// <summary>Scroll towards left</summary> 
        Left = 0x0001,

        /// <summary>Scroll towards right</summary> 
        Right = 0x0002,

        /// <summary>Scroll towards up</summary> 
        Up = 0x0004,
        /// <summary>
        /// Each direction is its own bit, so directions combine. Up and Down together is 0x000C,
        /// and Left with Up is 0x0005.
        /// </summary>
        Down = 0x0008
    }

    /// <summary>
    /// Style index mask
    /// </summary>
    [Flags]
    public enum StyleIndex : byte
    {
        /// <summary>None styles</summary> 
        None = 0,
        /// <summary>Apply style to Style1</summary> 
        Style1 = 1 << 0,
        /// <summary>Apply style to Style2</summary> 
        Style2 = 1 << 1,
        /// <summary>Apply style to Style3</summary> 
        Style3 = 1 << 2,
        /// <summary>Apply style to Style4</summary> 
        Style4 = 1 << 3,
        /// <summary>Apply style to Style5</summary> 
        Style5 = 1 << 4,
        /// <summary>Apply style to Style6</summary> 
        Style6 = 1 << 5,
        /// <summary>Apply style to Style7</summary> 
        Style7 = 1 << 6,
        /// <summary>Apply style to Style8</summary> 
        Style8 = 1 << 7,
        /// <summary>Apply style to AllStyles</summary> 
        All = 0xff
    }

    /// <summary>
    /// Indent markers
    /// </summary>
    public enum IndentMarker
    {
        /// <summary>None markers</summary> 
        None,
        /// <summary>Marker for increased indent</summary> 
        Increased,
        /// <summary>Marker for decreased indent</summary> 
        Decreased
    }

    /// <summary>
    /// Visible state of chars
    /// </summary>
    public enum VisibleState : byte
    {
        /// <summary>Char is visible</summary> 
        Visible,
        /// <summary>Char is visible, but collapsed next chars</summary> 
        StartOfHiddenBlock,
        /// <summary>Char is hidden</summary> 
        Hidden
    }

    public enum FindEndOfFoldingBlockStrategy
    {
        Strategy1,
        Strategy2
    }

    public enum TextAreaBorderType
    {
        None,
        Single,
        Shadow
    }

    public enum WordWrapMode
    {
        WordWrapControlWidth,
        WordWrapPreferredWidth,
        CharWrapControlWidth,
        CharWrapPreferredWidth,
        Custom
    }


    /// <summary>
    /// Enum of styles for text
    /// </summary>
    public enum TextStyleIndex : byte
    {
        /// <summary>
        /// Values are implicit and follow declaration order: DEFAULT is 0, WORD10 is 22 and CONCEAL
        /// is 46. Reordering or removing an entry renumbers everything after it.
        /// </summary>
        DEFAULT,
        COMMENT1,
        COMMENT2,
        COMMENT3,
        STRING1,
        STRING2,
        STRING3,
        BRACKET1,
        BRACKET2,
        BRACKET3,
        NUMBER1,
        NUMBER2,
        NUMBER3,
        WORD1,
        WORD2,
        WORD3,
        WORD4,
        WORD5,
        WORD6,
        WORD7,
        WORD8,
        WORD9,
        WORD10,
        /// <summary>
        /// The entries from HIGHLIGHT1 to Reserved35 hold values 23 to 35 (the reserved ones match
        /// their names) and keep TAG at 36. Taking one out shifts TAG and every later style down
        /// by one.
        /// </summary>
        HIGHLIGHT1,
        HIGHLIGHT2,
        Reserved25,
        Reserved26,
        Reserved27,
        Reserved28,
        Reserved29,
        Reserved30,
        Reserved31,
        Reserved32,
        SYSFUN,
        USERFUN,
        Reserved35,
        TAG,
        MACRO,
        URL,
        EMAIL,
        FOUND,
        PAIR,
        VAR,
        SUBLAN,
        OPERATOR,
        IGNORE,
        CONCEAL,
        Not,
        POI1,
        POI2
    }

    /// <summary>
    /// Compare variants
    /// </summary>
    public enum CompareResult
    {
        /// <summary>
        /// Hidden is 0, so a default CompareResult means hidden.
        /// </summary>
        Hidden,
        Visible,
        VisibleAndSelected
    }

}
