// Stands in for the editor control library (namespace FastColoredTextBoxNS), which no registry
// serves: the argument types of the editor control's events. Written from the callers.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FastColoredTextBoxNS
{
    public class TextChangedEventArgs : EventArgs
    {
        public Range ChangedRange { get; private set; }

        public TextChangedEventArgs(Range changedRange)
        {
            ChangedRange = changedRange;
        }
    }

    /// <summary>Asks for a line's indentation: AbsoluteIndentation + Shift spaces.</summary>
    public class AutoIndentEventArgs : EventArgs
    {
        public int iLine { get; private set; }
        public int TabLength { get; private set; }
        public string LineText { get; private set; }
        public int Shift { get; set; }
        public int AbsoluteIndentation { get; set; }

        /// <summary>
        /// The prevLineText argument is dropped in this stub; the library's class keeps it in a
        /// PrevLineText property.
        /// </summary>
        public AutoIndentEventArgs(int iLine, string lineText, string prevLineText, int tabLength, int currentIndentation)
        {
            this.iLine = iLine;
            LineText = lineText;
            TabLength = tabLength;
            AbsoluteIndentation = currentIndentation;
        }
    }

    public class PaintLineEventArgs : PaintEventArgs
    {
        public int LineIndex { get; private set; }
        public Rectangle LineRect { get; private set; }
        internal readonly int FirstChar;
        internal readonly int LastChar;
        internal readonly int StartColumn;

        internal PaintLineEventArgs(int iLine, Rectangle rect, int firstChar, int lastChar, int startColumn, Graphics gr, Rectangle clipRect)
            : base(gr, clipRect)
        {
            LineIndex = iLine;
            LineRect = rect;
            FirstChar = firstChar;
            LastChar = lastChar;
            StartColumn = startColumn;
        }
    }

    /// <summary>
    /// This stub has no members, while the library's class carries the clicked hint in a Hint
    /// property.
    /// </summary>
    public class HintClickEventArgs : EventArgs
    {
    }

    public class ToolTipNeededEventArgs : EventArgs
    {
        public Range HoveredRange { get; private set; }
        public Place Place { get; private set; }
        public string ToolTipText { get; set; }

        public ToolTipNeededEventArgs(Place place, Range hoveredRange)
        {
            Place = place;
            HoveredRange = hoveredRange;
        }
    }

    public class CustomActionEventArgs : EventArgs
    {
        public FCTBAction Action { get; private set; }

        public CustomActionEventArgs(FCTBAction action)
        {
            Action = action;
        }
    }
}
