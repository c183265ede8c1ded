/*
 * Lisp editing control built on FastColoredTextBox. Indentation comes from the enclosing open
 * bracket, which Doc finds after its parser has parsed the line. CalcAutoIndent routes every
 * indent request through fctb_AutoIndentNeeded, so Doc must be set before any indenting happens.
 * The control also finds the word under the mouse and inserts snippets in which '^' marks where
 * the caret ends up.
 */
using System;
using System.Linq;
using FastColoredTextBoxNS;
using System.Drawing;

namespace Jalvimex.LispEdit
{
    public class LispTextBox : FastColoredTextBox
    {

        /// <summary>
        /// Set only from inside the assembly; the indentation code uses it for parsing and bracket
        /// lookup.
        /// </summary>
        private DocLisp doc;

        public DocLisp Doc
        {
            get
            {
                return this.doc;
            }
            internal set
            {
                this.doc = value;
            }
        }

        /// <summary>
        /// Maps the mouse point to the nearest character place and back to a point. Only when that
        /// point is within two character widths and heights of the mouse does it return the
        /// WordPattern fragment around the place; otherwise it returns null, for example when the
        /// mouse is far past the end of a line.
        /// </summary>
        public Range GetMouseRange(Point lastMouseCoord)
        {
            Place place = base.PointToPlace(lastMouseCoord, false);
            Point point = base.PlaceToPoint(place);
            Range result;
            if (Math.Abs(point.X - lastMouseCoord.X) <= this.CharWidth * 2 && Math.Abs(point.Y - lastMouseCoord.Y) <= this.CharHeight * 2)
            {

                Range range = new Range(this, place, place);
                result = range.GetFragment(WordPattern);
            }
            else
            {
                result = null;
            }
            return result;
        }

        public override void DoAutoIndentIfNeed()
        {
            // A line holding only ")" gets a newline at the caret, and then the new line and the
            // ")" line are both re-indented as one undo step. If column selection is on or
            // AutoIndent is off, nothing happens at all, and the base method is not called either.
            if (this[base.Selection.Start.iLine].Text.Trim() == ")")
            {
                bool columnSelectionMode = base.Selection.ColumnSelectionMode;
                if (!columnSelectionMode)
                {
                    bool autoIndent = this.AutoIndent;
                    if (autoIndent)
                    {
                        base.BeginUpdate();
                        base.Selection.BeginUpdate();
                        base.BeginAutoUndo();
                        base.DoCaretVisible();
                        base.InsertText("\n");
                        base.DoAutoIndent();
                        base.DoAutoIndent(base.Selection.Start.iLine - 1);
                        base.Selection.EndUpdate();
                        base.EndAutoUndo();
                        base.EndUpdate();
                    }
                }
            }
            else
            {
                base.DoAutoIndentIfNeed();
            }
        }

        public override int CalcAutoIndent(int iLine)
        {
            int result;
            // Lines out of range get zero indentation.
            if (iLine < 0 || iLine >= base.LinesCount)
            {
                result = 0;
            }
            else
            {
                // The first line has no previous line, so an empty string is passed; the tab
                // length is the control's own.
                AutoIndentEventArgs args = new AutoIndentEventArgs(iLine, this[iLine].Text, (iLine > 0) ? this[iLine - 1].Text : "", base.TabLength, 0);
                this.fctb_AutoIndentNeeded(args);
                result = args.AbsoluteIndentation + args.Shift;
            }
            return result;
        }

        /// <summary>
        /// 设置缩进
        /// </summary>
        /// <param name="e"></param>
        public void fctb_AutoIndentNeeded(AutoIndentEventArgs e)
        {
            // When the previous line ends inside a multi-line comment, the arguments are left as
            // they are, which is 0 and 0 when called from CalcAutoIndent.
            if (!(e.iLine > 0 && base[e.iLine - 1].EndState == EndState.MultiComment))
            {
                this.Doc.Parser.Parse(e.iLine, e.iLine);
                Place place = this.Doc.FindLeftBracket(new Place(0, e.iLine));
                // An iChar of -1 means no enclosing open bracket was found, so the line starts at
                // column zero.
                if (place.iChar == -1)
                {
                    e.AbsoluteIndentation = 0;
                    e.Shift = 0;
                }
                else
                {
                    if (place.iLine < 0)
                    {
                        e.AbsoluteIndentation = 0;
                    }
                    else
                    {
                        // Indents to the bracket's column with tabs expanded. Example: with the
                        // bracket at column 4 and TabLength 2, an inner line gets 4 + 2 = 6, while
                        // a line that starts with ")" gets 4 and lines up with its bracket.
                        e.AbsoluteIndentation = this[place.iLine].GetWithTabLen(0, 0, place.iChar, e.TabLength);
                    }
                    if (e.LineText.Trim().StartsWith(")"))
                    {
                        e.Shift = 0;
                    }
                    else
                    {
                        e.Shift = base.TabLength;
                    }
                }
            }
        }


        /// <summary>
        /// Runs as one undo step: it inserts the text, re-indents every inserted line after the
        /// first, and then removes the first '^' and leaves the caret in its place.
        /// </summary>
        public void InsertSnippet(string text)
        {
            LispTextBox fastColoredTextBox = this;
            fastColoredTextBox.BeginUpdate();
            fastColoredTextBox.Selection.BeginUpdate();
            fastColoredTextBox.BeginAutoUndo();
            Range range = fastColoredTextBox.Selection.Clone();
            // Normalizing puts Start at the earlier end, so a selection made backwards still gives
            // the insertion point.
            range.Normalize();
            Place start = range.Start;
            fastColoredTextBox.InsertText(text);
            Place insertEnd = fastColoredTextBox.Selection.Start;
            for (int line = start.iLine + 1; line <= insertEnd.iLine; line++)
            {
                if (line == insertEnd.iLine)
                {
                    // The caret is put back at the end of the inserted text before the last line
                    // is indented.
                    fastColoredTextBox.Selection.Start = insertEnd;
                }
                fastColoredTextBox.DoAutoIndent(line, int.MaxValue);
            }
            if (text.Contains('^'))
            {
                fastColoredTextBox.Selection.Start = start;
                // Walks right from the insertion start until the character before the caret is
                // '^', and stops at the end of the text.
                while (fastColoredTextBox.Selection.CharBeforeStart != '^')
                {
                    if (!fastColoredTextBox.Selection.GoRightThroughFolded())
                    {
                        break;
                    }
                }
                fastColoredTextBox.Selection.GoLeft(true);
                fastColoredTextBox.InsertText("");
            }
            fastColoredTextBox.EndAutoUndo();
            fastColoredTextBox.Selection.EndUpdate();
            fastColoredTextBox.EndUpdate();
        }
    }
}
