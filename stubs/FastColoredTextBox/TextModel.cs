// Stands in for the editor control library (namespace FastColoredTextBoxNS), which no registry
// serves: the text model (Place, Char, Line, Range). Written from the callers in this repository.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace FastColoredTextBoxNS
{
    /// <summary>A position in the text: character index in a line and line index.</summary>
    public struct Place
    {
        public int iChar;
        public int iLine;

        public Place(int iChar, int iLine)
        {
            this.iChar = iChar;
            this.iLine = iLine;
        }

        public static Place Empty
        {
            get { return new Place(); }
        }

        public void Offset(int dx, int dy)
        {
            iChar += dx;
            iLine += dy;
        }

        public static bool operator ==(Place p1, Place p2)
        {
            return p1.iChar == p2.iChar && p1.iLine == p2.iLine;
        }

        public static bool operator !=(Place p1, Place p2)
        {
            return !(p1 == p2);
        }

        public static bool operator <(Place p1, Place p2)
        {
            return p1.iLine < p2.iLine || (p1.iLine == p2.iLine && p1.iChar < p2.iChar);
        }

        public static bool operator >(Place p1, Place p2)
        {
            return p2 < p1;
        }

        public static bool operator <=(Place p1, Place p2)
        {
            return !(p2 < p1);
        }

        public static bool operator >=(Place p1, Place p2)
        {
            return !(p1 < p2);
        }

        public override bool Equals(object obj)
        {
            return obj is Place && (Place)obj == this;
        }

        public override int GetHashCode()
        {
            return iChar ^ (iLine << 16);
        }

        public override string ToString()
        {
            return "(" + iChar + "," + iLine + ")";
        }
    }

    /// <summary>One character with its marker styles (bits) and its lexer style.</summary>
    public struct Char
    {
        public char c;
        public StyleIndex style;
        public TextStyleIndex textStyle;

        public Char(char c)
        {
            this.c = c;
            style = StyleIndex.None;
            textStyle = TextStyleIndex.DEFAULT;
        }
    }

    public class LineInfo
    {
        public VisibleState VisibleState;
    }

    /// <summary>A line of characters, with the lexer state and bracket balance that the parser keeps.</summary>
    public class Line : List<Char>
    {
        private readonly LineInfo lineInfo = new LineInfo();

        public Line()
        {
            // No state yet: the parser never takes an unparsed line as already done.
            EndState = -1;
        }

        public string Text
        {
            get
            {
                StringBuilder sb = new StringBuilder(Count);
                foreach (Char ch in this)
                    sb.Append(ch.c);
                return sb.ToString();
            }
        }

        /// <summary>Bracket balance of the line: above 0 opens a foldable block, below 0 closes one.</summary>
        public int FoldingMarker { get; set; }

        /// <summary>Lexer state at the end of the line.</summary>
        public int EndState { get; set; }

        public LineInfo LineInfo
        {
            get { return lineInfo; }
        }

        public int GetStartSpacesCount()
        {
            int i = 0;
            while (i < Count && (this[i].c == ' ' || this[i].c == '\t'))
                i++;
            return i;
        }

        /// <summary>Sets the lexer style (255 keeps it) and adds the marker bits on chars [fromChar, toChar).</summary>
        public void SetStyle(byte textStyle, StyleIndex style, int fromChar, int toChar)
        {
            fromChar = Math.Max(0, fromChar);
            toChar = Math.Min(Count, toChar);
            for (int i = fromChar; i < toChar; i++)
            {
                Char ch = this[i];
                if (textStyle != byte.MaxValue)
                    ch.textStyle = (TextStyleIndex)textStyle;
                ch.style |= style;
                this[i] = ch;
            }
        }

        /// <summary>Visual column of toChar, counted from fromChar at startColumn, tabs expanded.</summary>
        public int GetWithTabLen(int fromChar, int startColumn, int toChar, int tabLength)
        {
            int col = startColumn;
            for (int i = fromChar; i < toChar && i < Count; i++)
            {
                if (this[i].c == '\t' && tabLength > 0)
                    col += tabLength - col % tabLength;
                else
                    col++;
            }
            return col;
        }
    }

    /// <summary>A stretch of text from Start (the caret end) to End (the anchor end).</summary>
    public class Range : IEnumerable<Place>
    {
        public readonly FastColoredTextBox tb;
        private Place start;
        private Place end;
        private int updating;
        private bool changedWhileUpdating;

        public Range(FastColoredTextBox tb, Place start, Place end)
        {
            this.tb = tb;
            this.start = Clamp(start);
            this.end = Clamp(end);
        }

        public Range(FastColoredTextBox tb, int iStartChar, int iStartLine, int iEndChar, int iEndLine)
            : this(tb, new Place(iStartChar, iStartLine), new Place(iEndChar, iEndLine))
        {
        }

        /// <summary>Setting Start collapses the range there (End follows).</summary>
        public Place Start
        {
            get { return start; }
            set
            {
                start = end = Clamp(value);
                OnChanged();
            }
        }

        public Place End
        {
            get { return end; }
            set
            {
                end = Clamp(value);
                OnChanged();
            }
        }

        internal void Set(Place newStart, Place newEnd)
        {
            start = Clamp(newStart);
            end = Clamp(newEnd);
            OnChanged();
        }

        internal Place Min
        {
            get { return start < end ? start : end; }
        }

        internal Place Max
        {
            get { return start < end ? end : start; }
        }

        public string Text
        {
            get { return tb.GetText(Min, Max); }
        }

        public bool IsEmpty
        {
            get { return start == end; }
        }

        public bool ColumnSelectionMode { get; set; }

        public char CharBeforeStart
        {
            get
            {
                if (start.iChar > 0)
                    return tb[start.iLine][Math.Min(start.iChar, tb[start.iLine].Count) - 1].c;
                return start.iLine > 0 ? '\n' : '\0';
            }
        }

        public Range Clone()
        {
            return new Range(tb, start, end);
        }

        public void Normalize()
        {
            if (end < start)
                Set(end, start);
        }

        /// <summary>Widens the range to whole lines.</summary>
        public void Expand()
        {
            Place a = Min, b = Max;
            Set(new Place(0, a.iLine), new Place(tb[b.iLine].Count, b.iLine));
        }

        /// <summary>The match of the pattern in Start's line that holds Start; empty at Start if none.</summary>
        public Range GetFragment(string allowedSymbolsPattern)
        {
            string text = tb[start.iLine].Text;
            foreach (Match m in Regex.Matches(text, allowedSymbolsPattern))
            {
                if (m.Length > 0 && m.Index <= start.iChar && start.iChar <= m.Index + m.Length)
                    return new Range(tb, new Place(m.Index, start.iLine), new Place(m.Index + m.Length, start.iLine));
                if (m.Index > start.iChar)
                    break;
            }
            return new Range(tb, start, start);
        }

        /// <summary>Matches line by line inside the range; a pattern with groups gives its last group.</summary>
        public IEnumerable<Range> GetRanges(string regexPattern, RegexOptions options)
        {
            Regex regex = new Regex(regexPattern, options);
            Place a = Min, b = Max;
            List<Range> result = new List<Range>();
            for (int y = a.iLine; y <= b.iLine; y++)
            {
                string text = tb[y].Text;
                int from = y == a.iLine ? a.iChar : 0;
                int to = y == b.iLine ? b.iChar : text.Length;
                foreach (Match m in regex.Matches(text))
                {
                    Group g = m.Groups[m.Groups.Count - 1];
                    if (!g.Success)
                        g = m;
                    if (g.Index >= from && g.Index + g.Length <= to)
                        result.Add(new Range(tb, new Place(g.Index, y), new Place(g.Index + g.Length, y)));
                }
            }
            return result;
        }

        public void SetStyle(byte textStyle, StyleIndex styleIndex)
        {
            Place a = Min, b = Max;
            for (int y = a.iLine; y <= b.iLine; y++)
                tb[y].SetStyle(textStyle, styleIndex, y == a.iLine ? a.iChar : 0, y == b.iLine ? b.iChar : int.MaxValue);
        }

        public void ClearStyle(StyleIndex styleIndex)
        {
            Place a = Min, b = Max;
            for (int y = a.iLine; y <= b.iLine; y++)
            {
                Line line = tb[y];
                int to = y == b.iLine ? Math.Min(b.iChar, line.Count) : line.Count;
                for (int x = y == a.iLine ? a.iChar : 0; x < to; x++)
                {
                    Char ch = line[x];
                    ch.style &= ~styleIndex;
                    line[x] = ch;
                }
            }
        }

        public void GoLeft()
        {
            GoLeft(false);
        }

        public void GoLeft(bool shift)
        {
            MoveTo(tb.StepLeft(start), shift);
        }

        /// <summary>Moves the caret one character right (over folded lines too); false at the end of the text.</summary>
        public bool GoRightThroughFolded()
        {
            Place p = tb.StepRight(start);
            if (p == start)
                return false;
            Start = p;
            return true;
        }

        public void GoHome(bool shift)
        {
            MoveTo(new Place(0, start.iLine), shift);
        }

        public void GoEnd(bool shift)
        {
            MoveTo(new Place(tb[start.iLine].Count, start.iLine), shift);
        }

        /// <summary>Moves Start to the place: with shift End stays where it is, otherwise the range collapses there.</summary>
        internal void MoveTo(Place p, bool shift)
        {
            if (shift)
                Set(p, end);
            else
                Start = p;
        }

        public void BeginUpdate()
        {
            updating++;
        }

        public void EndUpdate()
        {
            if (updating > 0)
                updating--;
            if (updating == 0 && changedWhileUpdating)
            {
                changedWhileUpdating = false;
                OnChanged();
            }
        }

        private void OnChanged()
        {
            if (tb == null || !ReferenceEquals(tb.Selection, this))
                return;
            if (updating > 0)
                changedWhileUpdating = true;
            else
                tb.OnSelectionChanged();
        }

        private Place Clamp(Place p)
        {
            if (tb == null)
                return p;
            int y = Math.Max(0, Math.Min(p.iLine, tb.LinesCount - 1));
            int x = Math.Max(0, Math.Min(p.iChar, tb[y].Count));
            return new Place(x, y);
        }

        /// <summary>Each character place from Min up to Max; a line break counts as the place past its line's end.</summary>
        public IEnumerator<Place> GetEnumerator()
        {
            Place a = Min, b = Max;
            for (int y = a.iLine; y <= b.iLine; y++)
            {
                int to = y == b.iLine ? b.iChar : tb[y].Count + 1;
                for (int x = y == a.iLine ? a.iChar : 0; x < to; x++)
                    yield return new Place(x, y);
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
