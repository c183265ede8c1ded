// Stands in for the editor control library (namespace FastColoredTextBoxNS), which no registry
// serves: the visible half of the editor control (layout, painting, scrolling, keyboard, mouse,
// hover tooltips). Written from the callers in this repository.
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace FastColoredTextBoxNS
{
    public partial class FastColoredTextBox
    {
        /// <summary>One screen row: chars [From, To) of a line, starting at column StartColumn.</summary>
        private struct Row
        {
            public int Line;
            public int From;
            public int To;
            public int StartColumn;
        }

        private readonly List<Row> rows = new List<Row>();
        private int[] firstRowOfLine = new int[0];
        internal bool layoutValid;
        private int maxColumns;
        private float charW = 8;
        private int charH = 16;
        private Font baseFont;
        private readonly Dictionary<FontStyle, Font> fonts = new Dictionary<FontStyle, Font>();
        private StringFormat format;
        private int scrollY, scrollX;
        private VScrollBar vbar;
        private HScrollBar hbar;
        private bool mouseSelecting;
        private bool suppressKeyPress;
        private Point lastMouse;
        private Point lastMouseDown;
        private readonly Timer hoverTimer = new Timer { Interval = 500 };
        private bool wordWrap;
        private int zoom = 100;
        private Padding paddings;
        private bool showLineNumbers = true;
        private bool showFoldingLines = true;
        /// <summary>Width of the folding markers' column at the right of the left margin.</summary>
        private const int FoldingMarginWidth = 14;

        private void InitView()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint
                | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            vbar = new VScrollBar { Dock = DockStyle.Right, Cursor = Cursors.Default };
            hbar = new HScrollBar { Dock = DockStyle.Bottom, Visible = false, Cursor = Cursors.Default };
            vbar.ValueChanged += (s, e) => SetScroll(scrollX, vbar.Value);
            hbar.ValueChanged += (s, e) => SetScroll(hbar.Value, scrollY);
            Controls.Add(vbar);
            Controls.Add(hbar);
            base.Font = new Font(FontFamily.GenericMonospace, 10f);
            BackColor = Color.White;
            ForeColor = Color.Black;
            CaretColor = Color.Black;
            SelectionColor = Color.FromArgb(60, 0, 0, 255);
            CurrentLineColor = Color.Transparent;
            LineNumberColor = Color.Teal;
            BookmarkColor = Color.FromArgb(180, 180, 255);
            FoldingIndicatorColor = Color.Gray;
            ServiceLinesColor = Color.Silver;
            IndentBackColor = Color.Transparent;
            DisabledColor = Color.FromArgb(100, 180, 180, 180);
            Cursor = Cursors.IBeam;
            hoverTimer.Tick += HoverTimer_Tick;
            // Mono leaves a control in a drop-down host at its first size: the tooltip's label is
            // sized to its text each time the tooltip opens, and kept at the top left (Mono centres
            // it by its first size, which pushes a longer text out of the tooltip).
            ToolTip.Opening += (s, e) =>
            {
                foreach (ToolStripItem item in ToolTip.Items)
                {
                    ToolStripControlHost host = item as ToolStripControlHost;
                    if (host != null)
                    {
                        host.ControlAlign = ContentAlignment.TopLeft;
                        host.Control.Size = host.Control.PreferredSize;
                    }
                }
            };
            ToolTip.Opened += (s, e) => ReleaseKeyboard(ToolTip);
            RecalcMetrics();
        }

        /// <summary>
        /// Mono gives the keyboard to an opened drop-down (ToolStrip.KeyboardActive); the keys belong
        /// to the editor, so they are given back.
        /// </summary>
        internal static void ReleaseKeyboard(ToolStrip strip)
        {
            if (Type.GetType("Mono.Runtime") != null)
            {
                PropertyInfo keyboardActive = typeof(ToolStrip).GetProperty("KeyboardActive", BindingFlags.NonPublic | BindingFlags.Instance);
                if (keyboardActive != null)
                    keyboardActive.SetValue(strip, false);
            }
        }

        #region Appearance properties
        public Color CaretColor { get; set; }
        public Color SelectionColor { get; set; }
        public Color CurrentLineColor { get; set; }
        public Color LineNumberColor { get; set; }
        public Color BookmarkColor { get; set; }
        public Color FoldingIndicatorColor { get; set; }
        public Color ServiceLinesColor { get; set; }
        public Color IndentBackColor { get; set; }
        public Color DisabledColor { get; set; }
        public Brush BackBrush { get; set; }

        /// <summary>Kept for the designer code; the control scrolls by its own scroll bars.</summary>
        public new Size AutoScrollMinSize { get; set; }

        public int CharWidth
        {
            get { return (int)Math.Round(charW); }
            set
            {
                charW = Math.Max(1, value);
                Relayout();
            }
        }

        public int CharHeight
        {
            get { return charH; }
            set
            {
                charH = Math.Max(1, value);
                Relayout();
            }
        }

        public int TextHeight
        {
            get { return charH; }
        }

        public bool WordWrap
        {
            get { return wordWrap; }
            set
            {
                wordWrap = value;
                Relayout();
            }
        }

        public int WordWrapIndent { get; set; }

        /// <summary>Font size in percent.</summary>
        public int Zoom
        {
            get { return zoom; }
            set
            {
                zoom = Math.Max(10, value);
                RecalcMetrics();
            }
        }

        public Padding Paddings
        {
            get { return paddings; }
            set
            {
                paddings = value;
                Relayout();
            }
        }

        public bool ShowLineNumbers
        {
            get { return showLineNumbers; }
            set
            {
                showLineNumbers = value;
                Relayout();
            }
        }

        public bool ShowFoldingLines
        {
            get { return showFoldingLines; }
            set
            {
                showFoldingLines = value;
                Relayout();
            }
        }

        /// <summary>Width of the left margin (line numbers, bookmarks, folding markers).</summary>
        public int LeftOffset
        {
            get
            {
                int w = 0;
                if (ShowLineNumbers)
                    w += (int)(Math.Max(2, LinesCount.ToString().Length) * charW) + 8;
                if (ShowFoldingLines)
                    w += FoldingMarginWidth;
                return w;
            }
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            RecalcMetrics();
        }

        private void RecalcMetrics()
        {
            foreach (Font f in fonts.Values)
                if (f != baseFont)
                    f.Dispose();
            fonts.Clear();
            Font font = Font;
            baseFont = zoom == 100 ? font : new Font(font.FontFamily, font.Size * zoom / 100f, font.Style, font.Unit);
            using (Bitmap bmp = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // Text is laid out on a grid of equal cells: a font without a fixed pitch (one that
                // is not installed here falls back to a proportional one) gives way to the generic
                // monospaced font of its size.
                if (!IsMonospaced(g, baseFont))
                    baseFont = new Font(FontFamily.GenericMonospace, baseFont.Size, baseFont.Style, baseFont.Unit);
                charW = Math.Max(1, g.MeasureString("0000000000", baseFont, PointF.Empty, Format).Width / 10f);
            }
            charH = baseFont.Height + 1;
            Relayout();
        }

        private bool IsMonospaced(Graphics g, Font font)
        {
            float wide = g.MeasureString("MMMMMMMMMM", font, PointF.Empty, Format).Width;
            float narrow = g.MeasureString("iiiiiiiiii", font, PointF.Empty, Format).Width;
            return Math.Abs(wide - narrow) < 1f;
        }

        private StringFormat Format
        {
            get
            {
                if (format == null)
                {
                    format = (StringFormat)StringFormat.GenericTypographic.Clone();
                    format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap;
                }
                return format;
            }
        }

        private Font GetFont(FontStyle style)
        {
            Font f;
            if (!fonts.TryGetValue(style, out f))
                fonts[style] = f = style == baseFont.Style ? baseFont : new Font(baseFont, style);
            return f;
        }
        #endregion

        #region Layout
        private void Relayout()
        {
            layoutValid = false;
            if (updating == 0)
                UpdateView();
        }

        private static int Columns(char c, int col, int tabLength)
        {
            if (c == '\t')
                return tabLength > 0 ? tabLength - col % tabLength : 1;
            if ((c >= 0x1100 && c <= 0x115F) || (c >= 0x2E80 && c <= 0xA4CF) || (c >= 0xAC00 && c <= 0xD7A3)
                || (c >= 0xF900 && c <= 0xFAFF) || (c >= 0xFE30 && c <= 0xFE4F) || (c >= 0xFF00 && c <= 0xFF60) || (c >= 0xFFE0 && c <= 0xFFE6))
                return 2;
            return 1;
        }

        private int TextAreaWidth
        {
            get { return ClientSize.Width - LeftOffset - paddings.Horizontal - vbar.Width - 4; }
        }

        private int TextLeft
        {
            get { return LeftOffset + paddings.Left + 2 - scrollX; }
        }

        private int TextTop
        {
            get { return paddings.Top - scrollY; }
        }

        private int PixelX(int column)
        {
            return TextLeft + (int)Math.Round(column * charW);
        }

        private void EnsureLayout()
        {
            if (layoutValid)
                return;
            rows.Clear();
            maxColumns = 0;
            if (firstRowOfLine.Length < lines.Count)
                firstRowOfLine = new int[lines.Count * 2];
            int avail = wordWrap ? Math.Max(10, (int)(TextAreaWidth / charW)) : int.MaxValue;
            for (int y = 0; y < lines.Count; y++)
            {
                Line line = lines[y];
                if (line.LineInfo.VisibleState == VisibleState.Hidden)
                {
                    firstRowOfLine[y] = -1;
                    continue;
                }
                firstRowOfLine[y] = rows.Count;
                int from = 0, col = 0, start = 0;
                for (int x = 0; x < line.Count; x++)
                {
                    int w = Columns(line[x].c, col, TabLength);
                    if (col + w > avail && x > from)
                    {
                        rows.Add(new Row { Line = y, From = from, To = x, StartColumn = start });
                        from = x;
                        col = start = Math.Min(WordWrapIndent, avail / 2);
                    }
                    col += w;
                }
                rows.Add(new Row { Line = y, From = from, To = line.Count, StartColumn = start });
                maxColumns = Math.Max(maxColumns, col);
            }
            layoutValid = true;
        }

        /// <summary>The row that shows a place; a place in a folded block shows at the end of the block's first line.</summary>
        private int RowOf(ref Place p)
        {
            EnsureLayout();
            int y = ShownLine(Math.Max(0, Math.Min(p.iLine, lines.Count - 1)));
            if (y != p.iLine)
                p = new Place(lines[y].Count, y);
            p.iChar = Math.Max(0, Math.Min(p.iChar, lines[y].Count));
            int r = firstRowOfLine[y];
            while (r + 1 < rows.Count && rows[r + 1].Line == y && rows[r + 1].From <= p.iChar)
                r++;
            return r;
        }

        private int ColumnOf(Row row, int iChar)
        {
            Line line = lines[row.Line];
            int col = row.StartColumn;
            for (int x = row.From; x < iChar && x < row.To; x++)
                col += Columns(line[x].c, col, TabLength);
            return col;
        }

        public Point PlaceToPoint(Place place)
        {
            int r = RowOf(ref place);
            return new Point(PixelX(ColumnOf(rows[r], place.iChar)), TextTop + r * charH);
        }

        public Place PointToPlace(Point point)
        {
            return PointToPlace(point, true);
        }

        /// <summary>The place at a point: with round, the nearest boundary between chars (for the caret); otherwise the char under the point.</summary>
        public Place PointToPlace(Point point, bool round)
        {
            EnsureLayout();
            int r = (int)Math.Floor((point.Y - TextTop) / (double)charH);
            r = Math.Max(0, Math.Min(r, rows.Count - 1));
            Row row = rows[r];
            Line line = lines[row.Line];
            int col = row.StartColumn;
            for (int x = row.From; x < row.To; x++)
            {
                int w = Columns(line[x].c, col, TabLength);
                int limit = round ? (PixelX(col) + PixelX(col + w) + 1) / 2 : PixelX(col + w);
                if (point.X < limit)
                    return new Place(x, row.Line);
                col += w;
            }
            return new Place(row.To, row.Line);
        }

        private int VisibleHeight
        {
            get { return ClientSize.Height - (hbar.Visible ? hbar.Height : 0); }
        }

        private int FirstVisibleRow
        {
            get { return Math.Max(0, Math.Min(rows.Count - 1, (scrollY - paddings.Top) / charH)); }
        }

        private int LastVisibleRow
        {
            get { return Math.Max(0, Math.Min(rows.Count - 1, (scrollY - paddings.Top + VisibleHeight) / charH)); }
        }

        public Range VisibleRange
        {
            get
            {
                EnsureLayout();
                Row a = rows[FirstVisibleRow], b = rows[LastVisibleRow];
                return new Range(this, new Place(a.From, a.Line), new Place(b.To, b.Line));
            }
        }

        private Place lastVisibleStart = new Place(-1, -1), lastVisibleEnd;

        /// <summary>Raised from painting, when the painted lines differ from the last time.</summary>
        private void OnVisibleRangeChanged()
        {
            Range range = VisibleRange;
            if (range.Start == lastVisibleStart && range.End == lastVisibleEnd)
                return;
            lastVisibleStart = range.Start;
            lastVisibleEnd = range.End;
            if (VisibleRangeChanged != null)
                VisibleRangeChanged(this, EventArgs.Empty);
        }

        private void UpdateView()
        {
            EnsureLayout();
            int total = rows.Count * charH + paddings.Vertical;
            vbar.Maximum = Math.Max(0, total + VisibleHeight / 2);
            vbar.LargeChange = Math.Max(1, VisibleHeight);
            vbar.SmallChange = charH;
            vbar.Enabled = total > VisibleHeight;
            int width = (int)(maxColumns * charW) + 20;
            bool showH = !wordWrap && width > TextAreaWidth;
            hbar.Visible = showH;
            if (showH)
            {
                hbar.Maximum = width;
                hbar.LargeChange = Math.Max(1, TextAreaWidth);
                hbar.SmallChange = (int)charW;
            }
            SetScroll(showH ? scrollX : 0, scrollY);
            Invalidate();
        }

        private void SetScroll(int x, int y)
        {
            int maxY = Math.Max(0, vbar.Maximum - vbar.LargeChange + 1);
            int maxX = hbar.Visible ? Math.Max(0, hbar.Maximum - hbar.LargeChange + 1) : 0;
            x = Math.Max(0, Math.Min(x, maxX));
            y = Math.Max(0, Math.Min(y, maxY));
            if (x == scrollX && y == scrollY)
                return;
            scrollX = x;
            scrollY = y;
            if (vbar.Value != y)
                vbar.Value = y;
            if (hbar.Visible && hbar.Value != x)
                hbar.Value = x;
            Invalidate();
        }

        public void DoCaretVisible()
        {
            ScrollToCaret(false);
        }

        /// <summary>Opens a folded block that hides the caret and brings the caret to the middle of the view if it is out of it.</summary>
        public void DoSelectionVisible()
        {
            UnfoldLine(selection.Start.iLine);
            ScrollToCaret(true);
        }

        private void ScrollToCaret(bool center)
        {
            UpdateView();
            Place p = selection.Start;
            int r = RowOf(ref p);
            int top = r * charH + paddings.Top;
            int y = scrollY;
            if (top < scrollY || top + charH > scrollY + VisibleHeight)
                y = center ? top - VisibleHeight / 2 : (top < scrollY ? top : top + charH - VisibleHeight);
            int x = scrollX;
            if (!wordWrap)
            {
                int left = (int)(ColumnOf(rows[r], p.iChar) * charW);
                if (left < scrollX)
                    x = Math.Max(0, left - 20);
                else if (left + 4 > scrollX + TextAreaWidth)
                    x = left - TextAreaWidth + 40;
            }
            SetScroll(x, y);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (vbar == null)
                return;
            layoutValid = false;
            UpdateView();
        }
        #endregion

        #region Painting
        private static bool IsVisible(Color c)
        {
            return !c.IsEmpty && c.A > 0;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            EnsureLayout();
            Graphics g = e.Graphics;
            if (BackBrush != null)
                g.FillRectangle(BackBrush, ClientRectangle);
            int first = FirstVisibleRow, last = LastVisibleRow;
            int left = LeftOffset;
            int width = ClientSize.Width - vbar.Width;
            Place caret = selection.Start;
            int caretRow = RowOf(ref caret);
            using (Brush curBrush = new SolidBrush(CurrentLineColor))
            {
                for (int r = first; r <= last && rows.Count > 0; r++)
                {
                    Row row = rows[r];
                    int y = TextTop + r * charH;
                    Rectangle rect = new Rectangle(left, y, width - left, charH);
                    if (row.Line == caret.iLine && IsVisible(CurrentLineColor) && selection.IsEmpty)
                        g.FillRectangle(curBrush, rect);
                    OnPaintLine(new PaintLineEventArgs(row.Line, rect, row.From, row.To, row.StartColumn, g, e.ClipRectangle));
                }
            }
            // Caret.
            if (rows.Count > 0 && caretRow >= first && caretRow <= last)
            {
                // The caret is drawn whether or not the control has focus and does not blink; the
                // library's editor draws it only while focused, unless it is set to show the caret
                // when inactive.
                Point cp = PlaceToPoint(selection.Start);
                if (cp.X >= left)
                    using (Pen pen = new Pen(CaretColor, 2))
                        g.DrawLine(pen, cp.X, cp.Y, cp.X, cp.Y + charH - 1);
            }
            PaintMargin(g, first, last, left);
            PaintHints(g);
            if (!Enabled && IsVisible(DisabledColor))
                using (Brush b = new SolidBrush(DisabledColor))
                    g.FillRectangle(b, ClientRectangle);
            base.OnPaint(e);
            OnVisibleRangeChanged();
        }

        private void PaintMargin(Graphics g, int first, int last, int left)
        {
            if (left <= 0)
                return;
            using (Brush back = new SolidBrush(BackColor))
                g.FillRectangle(back, 0, 0, left, ClientSize.Height);
            HashSet<int> marks = new HashSet<int>();
            foreach (Bookmark b in Bookmarks)
                marks.Add(b.LineIndex);
            int numbersWidth = left - (ShowFoldingLines ? FoldingMarginWidth : 0);
            using (Brush numBrush = new SolidBrush(LineNumberColor))
            using (Brush markBrush = new SolidBrush(BookmarkColor))
            using (Pen foldPen = new Pen(FoldingIndicatorColor))
            using (StringFormat right = new StringFormat { Alignment = StringAlignment.Far })
            {
                for (int r = first; r <= last && rows.Count > 0; r++)
                {
                    Row row = rows[r];
                    if (row.From != 0)
                        continue;
                    int y = TextTop + r * charH;
                    if (marks.Contains(row.Line))
                        g.FillRectangle(markBrush, 1, y + 1, numbersWidth - 2, charH - 2);
                    if (ShowLineNumbers)
                        g.DrawString((row.Line + 1).ToString(), baseFont, numBrush, new RectangleF(0, y, numbersWidth - 4, charH), right);
                    if (ShowFoldingLines && FoldingEnd(row.Line) > row.Line)
                    {
                        Rectangle box = new Rectangle(left - 12, y + charH / 2 - 4, 8, 8);
                        g.DrawRectangle(foldPen, box);
                        g.DrawLine(foldPen, box.Left + 2, box.Top + 4, box.Right - 2, box.Top + 4);
                        if (lines[row.Line].LineInfo.VisibleState == VisibleState.StartOfHiddenBlock)
                            g.DrawLine(foldPen, box.Left + 4, box.Top + 2, box.Left + 4, box.Bottom - 2);
                    }
                }
            }
            using (Pen service = new Pen(ServiceLinesColor))
                g.DrawLine(service, left - 1, 0, left - 1, ClientSize.Height);
        }

        /// <summary>
        /// Hints are painted here as boxes under their line, with their bounds kept for click
        /// tests; the library shows each hint as a child control of the editor.
        /// </summary>
        private void PaintHints(Graphics g)
        {
            foreach (Hint hint in Hints)
            {
                Point p = PlaceToPoint(hint.Range.Start);
                SizeF size = g.MeasureString(hint.Text, Font);
                int x = hint.Dock ? LeftOffset + 2 : p.X;
                int w = hint.Dock ? ClientSize.Width - vbar.Width - x - 4 : (int)size.Width + 10;
                hint.Bounds = new Rectangle(x, p.Y + charH, w, (int)size.Height + 6);
                using (Brush back = new SolidBrush(Color.FromArgb(255, 255, 225)))
                    g.FillRectangle(back, hint.Bounds);
                g.DrawRectangle(Pens.Gray, hint.Bounds);
                g.DrawString(hint.Text, Font, Brushes.Black, x + 4, p.Y + charH + 3);
            }
        }

        /// <summary>Paints one row of a line: backgrounds of its styles and markers, then its characters.</summary>
        protected virtual void OnPaintLine(PaintLineEventArgs e)
        {
            Graphics g = e.Graphics;
            Line line = lines[e.LineIndex];
            int y = e.LineRect.Y;
            bool bracketLine = LeftBracketPosition != null && (LeftBracketPosition.Start.iLine == e.LineIndex || RightBracketPosition.Start.iLine == e.LineIndex);
            int col = e.StartColumn;
            for (int x = e.FirstChar; x < e.LastChar; x++)
            {
                Char ch = line[x];
                int w = Columns(ch.c, col, TabLength);
                int x1 = PixelX(col), x2 = PixelX(col + w);
                TextStyle ts = textStyles[(byte)ch.textStyle];
                if (ts != null && ts.BackgroundBrush != null)
                    g.FillRectangle(ts.BackgroundBrush, x1, y, x2 - x1, charH);
                for (int i = 0; i < styles.Length; i++)
                {
                    MarkerStyle ms = styles[i] as MarkerStyle;
                    if (ms != null && ms.BackgroundBrush != null && ((int)ch.style & (1 << i)) != 0)
                        g.FillRectangle(ms.BackgroundBrush, x1, y, x2 - x1, charH);
                }
                if (bracketLine)
                {
                    Place p = new Place(x, e.LineIndex);
                    MarkerStyle bs = p == LeftBracketPosition.Start ? BracketsStyle : p == RightBracketPosition.Start ? BracketsStyle2 : null;
                    if (bs != null && bs.BackgroundBrush != null)
                        g.FillRectangle(bs.BackgroundBrush, x1, y, x2 - x1, charH);
                }
                col += w;
            }
            // Selection: the chars of this row inside it, and the line break.
            Place selA = selection.Min, selB = selection.Max;
            if (!selection.IsEmpty && e.LineIndex >= selA.iLine && e.LineIndex <= selB.iLine)
            {
                int from = e.LineIndex == selA.iLine ? Math.Max(selA.iChar, e.FirstChar) : e.FirstChar;
                int to = e.LineIndex == selB.iLine ? Math.Min(selB.iChar, e.LastChar) : e.LastChar;
                bool lineEnd = e.LastChar == line.Count && e.LineIndex < selB.iLine;
                if (to > from || (lineEnd && from <= e.LastChar))
                {
                    Row row = new Row { Line = e.LineIndex, From = e.FirstChar, To = e.LastChar, StartColumn = e.StartColumn };
                    int x1 = PixelX(ColumnOf(row, from));
                    int x2 = PixelX(ColumnOf(row, Math.Max(from, to))) + (lineEnd ? (int)charW : 0);
                    using (Brush selBrush = new SolidBrush(SelectionColor))
                        g.FillRectangle(selBrush, x1, y, x2 - x1, charH);
                }
            }
            using (Brush defaultBrush = new SolidBrush(ForeColor))
            {
                string text = line.Text;
                col = e.StartColumn;
                int x = e.FirstChar;
                while (x < e.LastChar)
                {
                    Char ch = line[x];
                    int w = Columns(ch.c, col, TabLength);
                    if (ch.c == ' ' || ch.c == '\t')
                    {
                        col += w;
                        x++;
                        continue;
                    }
                    // Runs of one style are drawn at once; wide chars one by one.
                    int startCol = col, from = x;
                    col += w;
                    x++;
                    while (w == 1 && x < e.LastChar && line[x].textStyle == ch.textStyle && line[x].c != ' ' && line[x].c != '\t'
                        && Columns(line[x].c, col, TabLength) == 1)
                    {
                        col++;
                        x++;
                    }
                    TextStyle ts = textStyles[(byte)ch.textStyle];
                    Brush brush = ts != null && ts.ForeBrush != null ? ts.ForeBrush : defaultBrush;
                    Font font = GetFont(ts != null ? ts.FontStyle : baseFont.Style);
                    g.DrawString(text.Substring(from, x - from), font, brush, PixelX(startCol), y, Format);
                }
                if (e.LastChar == line.Count && line.LineInfo.VisibleState == VisibleState.StartOfHiddenBlock)
                {
                    // The "..." mark of a folded block.
                    TextStyle fs = FoldedBlockStyle;
                    Rectangle box = new Rectangle(PixelX(col) + (int)charW, y + 1, (int)(3 * charW) + 2, charH - 2);
                    if (fs != null && fs.BackgroundBrush != null)
                        g.FillRectangle(fs.BackgroundBrush, box);
                    g.DrawRectangle(Pens.Gray, box);
                    g.DrawString("...", baseFont, fs != null && fs.ForeBrush != null ? fs.ForeBrush : Brushes.Gray, box.X + 1, y, Format);
                }
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }
        #endregion

        #region Keyboard
        protected override bool IsInputKey(Keys keyData)
        {
            if ((keyData & Keys.Alt) != 0)
                return base.IsInputKey(keyData);
            return true;
        }

        /// <summary>Typed characters are the editor's own, not menu letters.</summary>
        protected override bool IsInputChar(char charCode)
        {
            return true;
        }

        /// <summary>The KeyDown handlers run first; a key they mark Handled is not processed here.</summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            suppressKeyPress = false;
            base.OnKeyDown(e);
            if (!e.Handled && ProcessKey(e.KeyData))
                e.Handled = true;
            suppressKeyPress = e.Handled;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (suppressKeyPress || e.Handled)
            {
                suppressKeyPress = false;
                return;
            }
            // A Ctrl combination types nothing (AltGr, which is Ctrl+Alt, does).
            if (e.KeyChar < ' ' || ReadOnly || (ModifierKeys & (Keys.Control | Keys.Alt)) == Keys.Control)
                return;
            TypeChar(e.KeyChar);
            DoCaretVisible();
            e.Handled = true;
        }

        /// <summary>Types a char; a bracket of AutoCompleteBracketsList gets its pair, a typed closing char steps over the same char.</summary>
        private void TypeChar(char c)
        {
            char[] pairs = AutoCompleteBracketsList;
            Place p = selection.Start;
            Line line = lines[p.iLine];
            if (pairs != null && selection.IsEmpty)
            {
                for (int k = 0; k + 1 < pairs.Length; k += 2)
                {
                    if (pairs[k + 1] == c && p.iChar < line.Count && line[p.iChar].c == c)
                    {
                        selection.Start = new Place(p.iChar + 1, p.iLine);
                        return;
                    }
                }
                for (int k = 0; k + 1 < pairs.Length; k += 2)
                {
                    if (pairs[k] == c && (p.iChar >= line.Count || !char.IsLetterOrDigit(line[p.iChar].c)))
                    {
                        BeginAutoUndo();
                        InsertText(new string(new[] { c, pairs[k + 1] }));
                        selection.Start = new Place(p.iChar + 1, p.iLine);
                        EndAutoUndo();
                        return;
                    }
                }
            }
            InsertText(c.ToString());
        }

        /// <summary>Does what a key does in the editor; false for a key it does not use.</summary>
        public bool ProcessKey(Keys keyData)
        {
            FCTBAction action;
            // A key found in HotkeysMapping only raises CustomAction in this stub; in the library
            // a mapped key runs its built-in action, and only the CustomAction1 to CustomAction20
            // actions raise CustomAction.
            if (HotkeysMapping.TryGetValue(keyData, out action))
            {
                if (CustomAction != null)
                    CustomAction(this, new CustomActionEventArgs(action));
                return true;
            }
            bool shift = (keyData & Keys.Shift) != 0;
            bool ctrl = (keyData & Keys.Control) != 0;
            if ((keyData & Keys.Alt) != 0)
                return false;
            Keys key = keyData & Keys.KeyCode;
            if (ctrl)
            {
                switch (key)
                {
                    case Keys.A:
                        SelectAll();
                        return true;
                    case Keys.C:
                        Copy();
                        return true;
                    case Keys.X:
                        Cut();
                        return true;
                    case Keys.V:
                        Paste();
                        return true;
                    case Keys.Z:
                        if (!ReadOnly)
                            Undo();
                        DoCaretVisible();
                        return true;
                    case Keys.Y:
                        if (!ReadOnly)
                            Redo();
                        DoCaretVisible();
                        return true;
                    case Keys.Home:
                        MoveCaret(Place.Empty, shift);
                        return true;
                    case Keys.End:
                        MoveCaret(new Place(lines[lines.Count - 1].Count, lines.Count - 1), shift);
                        return true;
                }
            }
            Place p = selection.Start;
            switch (key)
            {
                // Ctrl does not change the arrow keys here, which step one char or one row unless
                // HotkeysMapping holds the key; the library's default hotkeys move by words on
                // Ctrl+Left and Ctrl+Right and scroll on Ctrl+Up and Ctrl+Down.
                case Keys.Left:
                    if (!shift && !selection.IsEmpty)
                        MoveCaret(selection.Min, false);
                    else
                        MoveCaret(SkipFolded(StepLeft(p), false), shift);
                    return true;
                case Keys.Right:
                    if (!shift && !selection.IsEmpty)
                        MoveCaret(selection.Max, false);
                    else
                        MoveCaret(SkipFolded(StepRight(p), true), shift);
                    return true;
                case Keys.Up:
                    MoveRows(-1, shift);
                    return true;
                case Keys.Down:
                    MoveRows(1, shift);
                    return true;
                case Keys.PageUp:
                    MoveRows(-Math.Max(1, VisibleHeight / charH - 1), shift);
                    return true;
                case Keys.PageDown:
                    MoveRows(Math.Max(1, VisibleHeight / charH - 1), shift);
                    return true;
                case Keys.Home:
                    {
                        // First to the first non-blank char, then to column 0.
                        int indent = lines[p.iLine].GetStartSpacesCount();
                        MoveCaret(new Place(p.iChar == indent ? 0 : indent, p.iLine), shift);
                        return true;
                    }
                case Keys.End:
                    MoveCaret(new Place(lines[p.iLine].Count, p.iLine), shift);
                    return true;
                case Keys.Back:
                case Keys.Delete:
                    if (ReadOnly)
                        return true;
                    if (selection.IsEmpty)
                    {
                        Place q = key == Keys.Back ? StepLeft(p) : StepRight(p);
                        if (q == p)
                            return true;
                        selection.BeginUpdate();
                        selection.Set(q, p);
                        selection.EndUpdate();
                    }
                    ClearSelected();
                    DoCaretVisible();
                    return true;
                case Keys.Enter:
                    if (ReadOnly)
                        return true;
                    BeginAutoUndo();
                    InsertText("\n");
                    DoAutoIndentIfNeed();
                    EndAutoUndo();
                    DoCaretVisible();
                    return true;
                case Keys.Tab:
                    // Shift+Tab does nothing in this stub and AcceptsTab is not consulted; the
                    // library's editor decreases the indent on Shift+Tab.
                    if (ReadOnly || shift)
                        return true;
                    {
                        Place m = selection.Min;
                        int column = lines[m.iLine].GetWithTabLen(0, 0, m.iChar, TabLength);
                        int tab = Math.Max(1, TabLength);
                        InsertText(new string(' ', tab - column % tab));
                        DoCaretVisible();
                    }
                    return true;
            }
            return false;
        }

        private void MoveCaret(Place p, bool shift)
        {
            selection.MoveTo(p, shift);
            DoCaretVisible();
        }

        /// <summary>A caret that would land inside a folded block goes past it (forward) or to the block's first line.</summary>
        private Place SkipFolded(Place p, bool forward)
        {
            if (lines[p.iLine].LineInfo.VisibleState != VisibleState.Hidden)
                return p;
            int y = p.iLine;
            if (forward)
            {
                while (y < lines.Count && lines[y].LineInfo.VisibleState == VisibleState.Hidden)
                    y++;
                if (y < lines.Count)
                    return new Place(0, y);
                y = lines.Count - 1;
            }
            y = ShownLine(y);
            return new Place(lines[y].Count, y);
        }

        private void MoveRows(int delta, bool shift)
        {
            Place p = selection.Start;
            int r = RowOf(ref p);
            int target = Math.Max(0, Math.Min(rows.Count - 1, r + delta));
            if (target == r)
            {
                MoveCaret(delta < 0 ? new Place(0, rows[r].Line) : new Place(lines[rows[r].Line].Count, rows[r].Line), shift);
                return;
            }
            Point pt = PlaceToPoint(p);
            MoveCaret(PointToPlace(new Point(pt.X, TextTop + target * charH), true), shift);
        }
        #endregion

        #region Mouse
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            hoverTimer.Stop();
            lastMouseDown = e.Location;
            if (e.Button != MouseButtons.Left)
                return;
            foreach (Hint hint in Hints)
            {
                if (hint.Bounds.Contains(e.Location))
                {
                    if (HintClick != null)
                        HintClick(this, new HintClickEventArgs());
                    return;
                }
            }
            if (e.X < LeftOffset)
            {
                // A click on a folding marker folds or unfolds its block.
                Place p = PointToPlace(e.Location, false);
                if (ShowFoldingLines && e.X >= LeftOffset - FoldingMarginWidth && FoldingEnd(p.iLine) > p.iLine)
                {
                    if (lines[p.iLine].LineInfo.VisibleState == VisibleState.StartOfHiddenBlock)
                        ExpandFoldedBlock(p.iLine);
                    else
                        CollapseFoldingBlock(p.iLine);
                }
                return;
            }
            selection.MoveTo(PointToPlace(e.Location, true), (ModifierKeys & Keys.Shift) != 0);
            mouseSelecting = true;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (mouseSelecting && e.Button == MouseButtons.Left)
            {
                Place place = PointToPlace(e.Location, true);
                if (place != selection.Start)
                    selection.Set(place, selection.End);
                if (e.Y < 0 || e.Y > VisibleHeight)
                    DoCaretVisible();
                return;
            }
            if (e.Location != lastMouse)
            {
                lastMouse = e.Location;
                hoverTimer.Stop();
                hoverTimer.Start();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            mouseSelecting = false;
            base.OnMouseUp(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            hoverTimer.Stop();
        }

        /// <summary>Selects the word under the mouse, then raises DoubleClick.</summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            mouseSelecting = false;
            if (lastMouseDown.X >= LeftOffset)
            {
                Place p = PointToPlace(lastMouseDown, false);
                Range word = new Range(this, p, p).GetFragment(WordPattern);
                if (!word.IsEmpty)
                    selection.Set(word.End, word.Start);
            }
            base.OnDoubleClick(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            // Each wheel notch scrolls a fixed three rows here, with Ctrl ignored; the library
            // zooms the text when Ctrl is held.
            SetScroll(scrollX, scrollY - e.Delta / 120 * 3 * charH);
        }

        /// <summary>After the mouse has rested: ToolTipNeeded for the word under it, and the tooltip if a text came back.</summary>
        private void HoverTimer_Tick(object sender, EventArgs e)
        {
            hoverTimer.Stop();
            if (!ClientRectangle.Contains(lastMouse) || lastMouse.X < LeftOffset || MouseButtons != MouseButtons.None || ToolTipNeeded == null)
                return;
            Place p = PointToPlace(lastMouse, false);
            Range hovered = new Range(this, p, p);
            Point pt = PlaceToPoint(p);
            if (p.iChar < lines[p.iLine].Count && lastMouse.Y >= pt.Y && lastMouse.Y < pt.Y + charH)
                hovered = hovered.GetFragment(WordPattern);
            ToolTipNeededEventArgs args = new ToolTipNeededEventArgs(p, hovered);
            ToolTipNeeded(this, args);
            if (!string.IsNullOrEmpty(args.ToolTipText))
                ToolTip.ShowToolTip(args.ToolTipText, hovered, true);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                textTimer.Dispose();
                selectionTimer.Dispose();
                hoverTimer.Dispose();
                ToolTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
