// Stands in for the editor control library (namespace FastColoredTextBoxNS), which no registry
// serves: the editor control, its text, editing, undo, indentation, folding, bookmarks and events.
// Written from the callers in this repository; painting and input are in FastColoredTextBox.View.cs.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace FastColoredTextBoxNS
{
    public partial class FastColoredTextBox : UserControl, ISupportInitialize
    {
        private class UndoItem
        {
            public bool Insert;
            public Place Start;
            public Place End;
            public string Text;
            public Place SelStart;
            public Place SelEnd;
            public int Group;
        }

        private readonly List<Line> lines = new List<Line>();
        private readonly Range selection;
        private readonly TextStyle[] textStyles = new TextStyle[256];
        private readonly Style[] styles = new Style[8];
        private int stylesCount;
        private string lineBreak = "\r\n";
        private readonly List<UndoItem> undoList = new List<UndoItem>();
        private readonly List<UndoItem> redoList = new List<UndoItem>();
        private int autoUndo;
        private int autoUndoGroup;
        private int groupCounter;
        private int updating;
        private bool selectionChangedWhileUpdating;
        private int changedFrom = -1, changedTo = -1;
        private int delayedFrom = -1, delayedTo = -1;
        private readonly Timer textTimer = new Timer { Interval = 200 };
        private readonly Timer selectionTimer = new Timer { Interval = 100 };

        public FastColoredTextBox()
        {
            lines.Add(new Line());
            selection = new Range(this, Place.Empty, Place.Empty);
            Bookmarks = new BaseBookmarks(this);
            Hints = new Hints(this);
            HotkeysMapping = new HotkeysMapping();
            ToolTip = new MyToolTip();
            WordPattern = @"\w+";
            TabLength = 4;
            AutoIndent = true;
            CommentPrefix = ";";
            textTimer.Tick += TextTimer_Tick;
            selectionTimer.Tick += SelectionTimer_Tick;
            InitView();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            RecalcMetrics();
        }

        #region Text model
        public Line this[int iLine]
        {
            get { return lines[iLine]; }
        }

        public Char this[Place place]
        {
            get { return lines[place.iLine][place.iChar]; }
        }

        public int LinesCount
        {
            get { return lines.Count; }
        }

        public IList<string> Lines
        {
            get { return lines.Select(l => l.Text).ToList(); }
        }

        public Range Selection
        {
            get { return selection; }
            set
            {
                if (value != null)
                    selection.Set(value.Start, value.End);
            }
        }

        public string SelectedText
        {
            get { return selection.Text; }
            set { InsertText(value); }
        }

        /// <summary>Regex of a word: GetFragment, the hover word and double-click use it.</summary>
        public string WordPattern { get; set; }

        public override string Text
        {
            get { return GetText(Place.Empty, new Place(lines[lines.Count - 1].Count, lines.Count - 1)); }
            set
            {
                if (value == null)
                    value = "";
                // The file's own line breaks are kept when the text is read back.
                lineBreak = value.Contains("\r\n") || !value.Contains("\n") ? "\r\n" : "\n";
                Edit(() =>
                {
                    ExpandAllFoldingBlocks();
                    DeleteAt(Place.Empty, new Place(lines[lines.Count - 1].Count, lines.Count - 1));
                    InsertAt(Place.Empty, value);
                    selection.Set(Place.Empty, Place.Empty);
                    Changed(0, lines.Count - 1);
                });
            }
        }

        public string Html
        {
            get { return new ExportToHTML().GetHtml(this); }
        }

        public bool ReadOnly { get; set; }
        public bool IsChanged { get; set; }
        public int TabLength { get; set; }
        public bool AutoIndent { get; set; }
        public bool AutoIndentExistingLines { get; set; }
        public char[] AutoCompleteBracketsList { get; set; }
        public string CommentPrefix { get; set; }
        public bool IsReplaceMode { get; set; }
        public bool SelectionHighlightingForLineBreaksEnabled { get; set; }

        internal string GetText(Place a, Place b)
        {
            StringBuilder sb = new StringBuilder();
            for (int y = a.iLine; y <= b.iLine; y++)
            {
                Line line = lines[y];
                int to = y == b.iLine ? Math.Min(b.iChar, line.Count) : line.Count;
                for (int x = y == a.iLine ? a.iChar : 0; x < to; x++)
                    sb.Append(line[x].c);
                if (y < b.iLine)
                    sb.Append(lineBreak);
            }
            return sb.ToString();
        }

        internal int IndexOfLine(Line line)
        {
            return lines.IndexOf(line);
        }

        internal Place StepLeft(Place p)
        {
            if (p.iChar > 0)
                return new Place(Math.Min(p.iChar, lines[p.iLine].Count) - 1, p.iLine);
            if (p.iLine > 0)
                return new Place(lines[p.iLine - 1].Count, p.iLine - 1);
            return p;
        }

        internal Place StepRight(Place p)
        {
            if (p.iChar < lines[p.iLine].Count)
                return new Place(p.iChar + 1, p.iLine);
            if (p.iLine < lines.Count - 1)
                return new Place(0, p.iLine + 1);
            return p;
        }
        #endregion

        #region Styles
        public Style[] Styles
        {
            get { return styles; }
        }

        /// <summary>Puts a marker style in the next free slot and returns its bit.</summary>
        public StyleIndex AddStyle(Style style)
        {
            // A full style table gives StyleIndex.None in this stub, while the library throws an
            // exception when no style slot is left.
            if (stylesCount >= styles.Length)
                return StyleIndex.None;
            styles[stylesCount] = style;
            return (StyleIndex)(1 << stylesCount++);
        }

        public void SetTextStyle(TextStyleIndex index, TextStyle style)
        {
            textStyles[(byte)index] = style;
            Invalidate();
        }

        internal TextStyle GetTextStyle(TextStyleIndex index)
        {
            return textStyles[(byte)index];
        }

        public TextStyle FoldedBlockStyle { get; set; }
        public MarkerStyle BracketsStyle { get; set; }
        public MarkerStyle BracketsStyle2 { get; set; }
        public Range LeftBracketPosition { get; private set; }
        public Range RightBracketPosition { get; private set; }

        /// <summary>Marks the brackets at both ends of the range (a form from "(" to just after ")"); null clears.</summary>
        public void SetBracket(Range range)
        {
            if (range == null || range.IsEmpty)
            {
                LeftBracketPosition = RightBracketPosition = null;
            }
            else
            {
                Place a = range.Min, b = range.Max;
                LeftBracketPosition = new Range(this, a, new Place(a.iChar + 1, a.iLine));
                RightBracketPosition = new Range(this, new Place(b.iChar - 1, b.iLine), b);
            }
            Invalidate();
        }
        #endregion

        #region Editing
        public MyToolTip ToolTip { get; private set; }
        public Hints Hints { get; private set; }
        public BaseBookmarks Bookmarks { get; private set; }
        public HotkeysMapping HotkeysMapping { get; private set; }

        public event EventHandler<CustomActionEventArgs> CustomAction;
        public event EventHandler<HintClickEventArgs> HintClick;
        public event EventHandler SelectionChangedDelayed;
        public new event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<TextChangedEventArgs> TextChangedDelayed;
        public event EventHandler<ToolTipNeededEventArgs> ToolTipNeeded;
        public event EventHandler VisibleRangeChanged;

        /// <summary>Replaces the selection with the text and leaves the caret after it.</summary>
        public void InsertText(string text)
        {
            if (text == null)
                return;
            Edit(() =>
            {
                if (!selection.IsEmpty)
                {
                    Place a = selection.Min;
                    DeleteAt(a, selection.Max);
                    selection.Start = a;
                }
                selection.Start = InsertAt(selection.Start, text);
            });
        }

        public void ClearSelected()
        {
            if (selection.IsEmpty)
                return;
            Edit(() =>
            {
                Place a = selection.Min;
                DeleteAt(a, selection.Max);
                selection.Start = a;
            });
        }

        /// <summary>Removes the lines with their line breaks, as one undo step.</summary>
        public void RemoveLines(List<int> iLines)
        {
            Edit(() =>
            {
                foreach (int i in iLines.Distinct().OrderByDescending(i => i))
                {
                    if (i < 0 || i >= lines.Count)
                        continue;
                    if (i > 0)
                        DeleteAt(new Place(lines[i - 1].Count, i - 1), new Place(lines[i].Count, i));
                    else if (lines.Count > 1)
                        DeleteAt(Place.Empty, new Place(0, 1));
                    else
                        DeleteAt(Place.Empty, new Place(lines[0].Count, 0));
                }
                selection.Set(selection.Start, selection.End);
            });
        }

        public void Copy()
        {
            if (selection.IsEmpty)
                return;
            try
            {
                // Only plain text goes on the clipboard here, and any clipboard failure is
                // swallowed; the library's Copy also puts HTML and RTF forms of the selection on
                // the clipboard.
                Clipboard.SetText(selection.Text);
            }
            catch (Exception)
            {
            }
        }

        public void Cut()
        {
            if (selection.IsEmpty || ReadOnly)
                return;
            Copy();
            ClearSelected();
        }

        public void Paste()
        {
            if (ReadOnly)
                return;
            string text = null;
            try
            {
                text = Clipboard.GetText();
            }
            catch (Exception)
            {
            }
            if (!string.IsNullOrEmpty(text))
            {
                InsertText(text);
                DoCaretVisible();
            }
        }

        public void SelectAll()
        {
            selection.Set(new Place(lines[lines.Count - 1].Count, lines.Count - 1), Place.Empty);
        }

        /// <summary>
        /// Puts CommentPrefix before the first non-blank char of each selected line that is not
        /// blank, or takes it away there when all those lines have it.
        /// </summary>
        public void CommentSelected()
        {
            string prefix = CommentPrefix;
            if (string.IsNullOrEmpty(prefix))
                return;
            Place a = selection.Min, b = selection.Max;
            int last = b.iChar == 0 && b.iLine > a.iLine ? b.iLine - 1 : b.iLine;
            bool uncomment = true;
            for (int y = a.iLine; y <= last; y++)
            {
                string t = lines[y].Text.TrimStart();
                if (t.Length > 0 && !t.StartsWith(prefix))
                    uncomment = false;
            }
            Edit(() =>
            {
                for (int y = a.iLine; y <= last; y++)
                {
                    int x = lines[y].GetStartSpacesCount();
                    if (x == lines[y].Count)
                        continue;
                    if (uncomment)
                        DeleteAt(new Place(x, y), new Place(x + prefix.Length, y));
                    else
                        InsertAt(new Place(x, y), prefix);
                }
                selection.Set(new Place(lines[last].Count, last), new Place(0, a.iLine));
            });
        }

        private Place InsertAt(Place p, string text)
        {
            UnfoldLine(p.iLine);
            UndoItem item = new UndoItem { Insert = true, Start = p, Text = text, SelStart = selection.Start, SelEnd = selection.End };
            item.End = InsertCore(p, text);
            Record(item);
            Changed(p.iLine, item.End.iLine);
            return item.End;
        }

        private void DeleteAt(Place a, Place b)
        {
            if (a == b)
                return;
            UnfoldLine(a.iLine);
            UnfoldLine(b.iLine);
            UndoItem item = new UndoItem { Insert = false, Start = a, End = b, SelStart = selection.Start, SelEnd = selection.End };
            item.Text = RemoveCore(a, b);
            Record(item);
            Changed(a.iLine, a.iLine);
        }

        private Place InsertCore(Place p, string text)
        {
            text = text.Replace("\r\n", "\n").Replace('\r', '\n');
            Line line = lines[p.iLine];
            List<Char> tail = line.GetRange(p.iChar, line.Count - p.iChar);
            line.RemoveRange(p.iChar, tail.Count);
            string[] parts = text.Split('\n');
            int y = p.iLine;
            foreach (char c in parts[0])
                line.Add(new Char(c));
            for (int i = 1; i < parts.Length; i++)
            {
                Line newLine = new Line();
                foreach (char c in parts[i])
                    newLine.Add(new Char(c));
                lines.Insert(++y, newLine);
            }
            Place end = new Place(lines[y].Count, y);
            lines[y].AddRange(tail);
            return end;
        }

        private string RemoveCore(Place a, Place b)
        {
            string text = GetText(a, b);
            Line first = lines[a.iLine], last = lines[b.iLine];
            List<Char> tail = last.GetRange(b.iChar, last.Count - b.iChar);
            first.RemoveRange(a.iChar, first.Count - a.iChar);
            first.AddRange(tail);
            if (b.iLine > a.iLine)
                lines.RemoveRange(a.iLine + 1, b.iLine - a.iLine);
            return text;
        }

        private void Changed(int fromLine, int toLine)
        {
            IsChanged = true;
            layoutValid = false;
            changedFrom = changedFrom < 0 ? fromLine : Math.Min(changedFrom, fromLine);
            changedTo = Math.Max(changedTo, toLine);
            delayedFrom = delayedFrom < 0 ? fromLine : Math.Min(delayedFrom, fromLine);
            delayedTo = Math.Max(delayedTo, toLine);
        }

        private Range LinesRange(int from, int to)
        {
            from = Math.Max(0, Math.Min(from, lines.Count - 1));
            to = Math.Max(from, Math.Min(to, lines.Count - 1));
            return new Range(this, new Place(0, from), new Place(lines[to].Count, to));
        }

        /// <summary>
        /// Makes a change of the text as one undo step, then raises TextChanged for the changed
        /// lines with the selection already in place; the view follows at the outermost EndUpdate.
        /// </summary>
        private void Edit(Action change)
        {
            BeginUpdate();
            selection.BeginUpdate();
            BeginAutoUndo();
            change();
            EndAutoUndo();
            FlushChanged();
            selection.EndUpdate();
            EndUpdate();
        }

        /// <summary>Raises TextChanged for the lines changed since the last call.</summary>
        private void FlushChanged()
        {
            if (changedFrom < 0)
                return;
            Range range = LinesRange(changedFrom, changedTo);
            changedFrom = changedTo = -1;
            if (TextChanged != null)
                TextChanged(this, new TextChangedEventArgs(range));
            textTimer.Stop();
            textTimer.Start();
        }

        private void TextTimer_Tick(object sender, EventArgs e)
        {
            textTimer.Stop();
            if (delayedFrom < 0)
                return;
            Range range = LinesRange(delayedFrom, delayedTo);
            delayedFrom = delayedTo = -1;
            if (TextChangedDelayed != null)
                TextChangedDelayed(this, new TextChangedEventArgs(range));
        }

        private void SelectionTimer_Tick(object sender, EventArgs e)
        {
            selectionTimer.Stop();
            if (SelectionChangedDelayed != null)
                SelectionChangedDelayed(this, EventArgs.Empty);
        }

        internal void OnSelectionChanged()
        {
            if (updating > 0)
            {
                selectionChangedWhileUpdating = true;
                return;
            }
            selectionTimer.Stop();
            selectionTimer.Start();
            Invalidate();
        }

        public void BeginUpdate()
        {
            updating++;
        }

        public void EndUpdate()
        {
            if (updating > 0)
                updating--;
            if (updating > 0)
                return;
            UpdateView();
            if (selectionChangedWhileUpdating)
            {
                selectionChangedWhileUpdating = false;
                OnSelectionChanged();
            }
        }
        #endregion

        #region Undo
        /// <summary>Until the matching EndAutoUndo, every change joins one undo step.</summary>
        public void BeginAutoUndo()
        {
            if (autoUndo++ == 0)
                autoUndoGroup = ++groupCounter;
        }

        public void EndAutoUndo()
        {
            if (autoUndo > 0)
                autoUndo--;
        }

        public void ClearUndo()
        {
            undoList.Clear();
            redoList.Clear();
        }

        private void Record(UndoItem item)
        {
            item.Group = autoUndo > 0 ? autoUndoGroup : ++groupCounter;
            undoList.Add(item);
            redoList.Clear();
        }

        /// <summary>
        /// Undo and Redo are private in this stub, so callers cannot reach them directly; in the
        /// library both are public methods of the control.
        /// </summary>
        private void Undo()
        {
            if (undoList.Count == 0)
                return;
            int group = undoList[undoList.Count - 1].Group;
            Edit(() =>
            {
                ExpandAllFoldingBlocks();
                UndoItem item = null;
                while (undoList.Count > 0 && undoList[undoList.Count - 1].Group == group)
                {
                    item = undoList[undoList.Count - 1];
                    undoList.RemoveAt(undoList.Count - 1);
                    if (item.Insert)
                        RemoveCore(item.Start, item.End);
                    else
                        InsertCore(item.Start, item.Text);
                    Changed(item.Start.iLine, item.Insert ? item.Start.iLine : item.End.iLine);
                    redoList.Add(item);
                }
                selection.Set(item.SelStart, item.SelEnd);
            });
        }

        private void Redo()
        {
            if (redoList.Count == 0)
                return;
            int group = redoList[redoList.Count - 1].Group;
            Edit(() =>
            {
                ExpandAllFoldingBlocks();
                Place caret = selection.Start;
                while (redoList.Count > 0 && redoList[redoList.Count - 1].Group == group)
                {
                    UndoItem item = redoList[redoList.Count - 1];
                    redoList.RemoveAt(redoList.Count - 1);
                    if (item.Insert)
                        caret = InsertCore(item.Start, item.Text);
                    else
                    {
                        RemoveCore(item.Start, item.End);
                        caret = item.Start;
                    }
                    Changed(item.Start.iLine, item.Insert ? item.End.iLine : item.Start.iLine);
                    undoList.Add(item);
                }
                selection.Start = caret;
            });
        }
        #endregion

        #region Auto-indent
        public void DoAutoIndent()
        {
            DoAutoIndent(selection.Start.iLine);
        }

        public void DoAutoIndent(int iLine)
        {
            DoAutoIndent(iLine, int.MaxValue);
        }

        /// <summary>
        /// Sets the line's leading blanks to CalcAutoIndent spaces (at most maxIndent). A caret on
        /// the line moves with the text; a caret elsewhere goes to the end of the line's indent.
        /// </summary>
        public void DoAutoIndent(int iLine, int maxIndent)
        {
            if (iLine < 0 || iLine >= lines.Count)
                return;
            int needed = Math.Min(CalcAutoIndent(iLine), maxIndent);
            if (needed < 0)
                return;
            Line line = lines[iLine];
            int current = line.GetStartSpacesCount();
            Place s = selection.Start, e = selection.End;
            if (s.iLine != iLine)
                s = e = new Place(current, iLine);
            if (line.Text.Substring(0, current) == new string(' ', needed))
            {
                if (s != selection.Start || e != selection.End)
                    selection.Set(s, e);
                return;
            }
            Func<Place, Place> shift = p => p.iLine != iLine ? p : new Place(p.iChar <= current ? needed : p.iChar - current + needed, iLine);
            Edit(() =>
            {
                DeleteAt(new Place(0, iLine), new Place(current, iLine));
                InsertAt(new Place(0, iLine), new string(' ', needed));
                selection.Set(shift(s), shift(e));
            });
        }

        /// <summary>Called after Enter: indents the caret line.</summary>
        public virtual void DoAutoIndentIfNeed()
        {
            if (AutoIndent)
                DoAutoIndent();
        }

        /// <summary>Indentation of a line in spaces; the plain rule follows the nearest non-blank line above. -1 leaves the line as it is.</summary>
        public virtual int CalcAutoIndent(int iLine)
        {
            // This stub only copies the indent of the nearest non-blank line above. The library
            // instead asks the AutoIndentNeeded event, or the syntax highlighter, to shift the
            // indent by the line's context.
            for (int y = iLine - 1; y >= 0; y--)
            {
                Line line = lines[y];
                int n = line.GetStartSpacesCount();
                if (n < line.Count)
                    return line.GetWithTabLen(0, 0, n, TabLength);
            }
            return 0;
        }
        #endregion

        #region Folding and bookmarks
        /// <summary>The line where the block opened at iLine closes (by the lines' FoldingMarker balance); -1 if none opens.</summary>
        internal int FoldingEnd(int iLine)
        {
            if (lines[iLine].FoldingMarker <= 0)
                return -1;
            int sum = 0;
            for (int i = iLine; i < lines.Count; i++)
            {
                sum += lines[i].FoldingMarker;
                if (sum <= 0)
                    return i;
            }
            return lines.Count - 1;
        }

        public void CollapseFoldingBlock(int iLine)
        {
            int end = FoldingEnd(iLine);
            if (end <= iLine)
                return;
            lines[iLine].LineInfo.VisibleState = VisibleState.StartOfHiddenBlock;
            for (int i = iLine + 1; i <= end; i++)
                lines[i].LineInfo.VisibleState = VisibleState.Hidden;
            Func<Place, Place> outside = p => p.iLine > iLine && p.iLine <= end ? new Place(lines[iLine].Count, iLine) : p;
            if (outside(selection.Start) != selection.Start || outside(selection.End) != selection.End)
                selection.Set(outside(selection.Start), outside(selection.End));
            Relayout();
        }

        internal void ExpandFoldedBlock(int iLine)
        {
            lines[iLine].LineInfo.VisibleState = VisibleState.Visible;
            for (int i = iLine + 1; i < lines.Count && lines[i].LineInfo.VisibleState == VisibleState.Hidden; i++)
                lines[i].LineInfo.VisibleState = VisibleState.Visible;
            Relayout();
        }

        public void CollapseAllFoldingBlocks()
        {
            BeginUpdate();
            for (int i = 0; i < lines.Count; i++)
            {
                int end = FoldingEnd(i);
                if (end > i)
                {
                    CollapseFoldingBlock(i);
                    i = end;
                }
            }
            EndUpdate();
        }

        public void ExpandAllFoldingBlocks()
        {
            bool any = false;
            foreach (Line line in lines)
            {
                any |= line.LineInfo.VisibleState != VisibleState.Visible;
                line.LineInfo.VisibleState = VisibleState.Visible;
            }
            if (any)
                Relayout();
        }

        /// <summary>The line itself, or the first line of the folded block that hides it.</summary>
        private int ShownLine(int iLine)
        {
            while (iLine > 0 && lines[iLine].LineInfo.VisibleState == VisibleState.Hidden)
                iLine--;
            return iLine;
        }

        /// <summary>An edit inside a folded block opens it.</summary>
        private void UnfoldLine(int iLine)
        {
            int y = ShownLine(iLine);
            if (lines[y].LineInfo.VisibleState != VisibleState.Visible)
                ExpandFoldedBlock(y);
        }

        public void BookmarkLine(int iLine)
        {
            Bookmarks.Add(iLine);
            Invalidate();
        }

        public void UnbookmarkLine(int iLine)
        {
            Bookmarks.Remove(iLine);
            Invalidate();
        }
        #endregion
    }
}
