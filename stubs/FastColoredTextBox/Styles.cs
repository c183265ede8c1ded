// Stands in for the editor control library (namespace FastColoredTextBoxNS), which no registry
// serves: styles, bookmarks, hints, key mapping and HTML export. Written from the callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace FastColoredTextBoxNS
{
    public abstract class Style
    {
        public string Name { get; set; }

        /// <summary>Pixel size of a range drawn from x (one line high per text row).</summary>
        public static Size GetSizeOfRange(int x, Range range)
        {
            FastColoredTextBox tb = range.tb;
            Point a = tb.PlaceToPoint(range.Min);
            Point b = tb.PlaceToPoint(range.Max);
            if (a.Y == b.Y)
                return new Size(Math.Max(b.X - x, tb.CharWidth), tb.TextHeight);
            return new Size(Math.Max(tb.ClientSize.Width - x, tb.CharWidth), b.Y - a.Y + tb.TextHeight);
        }

        internal static string Css(Brush brush, string property)
        {
            SolidBrush sb = brush as SolidBrush;
            if (sb == null || sb.Color.A == 0)
                return "";
            return string.Format("{0}:#{1:x2}{2:x2}{3:x2};", property, sb.Color.R, sb.Color.G, sb.Color.B);
        }
    }

    /// <summary>Colour and font style of the text.</summary>
    public class TextStyle : Style
    {
        public Brush ForeBrush { get; set; }
        public Brush BackgroundBrush { get; set; }
        public FontStyle FontStyle { get; set; }

        public TextStyle(Brush foreBrush, Brush backgroundBrush, FontStyle fontStyle)
        {
            ForeBrush = foreBrush;
            BackgroundBrush = backgroundBrush;
            FontStyle = fontStyle;
        }

        internal string GetCss()
        {
            string css = Css(ForeBrush, "color") + Css(BackgroundBrush, "background-color");
            if ((FontStyle & FontStyle.Bold) != 0)
                css += "font-weight:bold;";
            if ((FontStyle & FontStyle.Italic) != 0)
                css += "font-style:italic;";
            if ((FontStyle & FontStyle.Underline) != 0)
                css += "text-decoration:underline;";
            return css;
        }
    }

    /// <summary>The look of the "..." mark after the first line of a folded block.</summary>
    public class FoldedBlockStyle : TextStyle
    {
        public FoldedBlockStyle(Brush foreBrush, Brush backgroundBrush, FontStyle fontStyle)
            : base(foreBrush, backgroundBrush, fontStyle)
        {
        }
    }

    /// <summary>A background mark (same words, watch points, brackets).</summary>
    public class MarkerStyle : Style
    {
        public Brush BackgroundBrush { get; set; }

        public MarkerStyle(Brush backgroundBrush)
        {
            BackgroundBrush = backgroundBrush;
        }
    }

    public class VisualMarker
    {
    }

    public class StyleVisualMarker : VisualMarker
    {
    }

    public enum FoldingMarker
    {
        None = 0
    }

    /// <summary>
    /// This stub lists only four custom actions, while the library's FCTBAction also has values for
    /// its built-in editing commands that HotkeysMapping can bind keys to.
    /// </summary>
    public enum FCTBAction
    {
        CustomAction1,
        CustomAction2,
        CustomAction3,
        CustomAction4
    }

    /// <summary>Keys that raise CustomAction instead of their own editing.</summary>
    public class HotkeysMapping : SortedDictionary<Keys, FCTBAction>
    {
    }

    public class Bookmark
    {
        private readonly FastColoredTextBox tb;
        internal Line line;

        internal Bookmark(FastColoredTextBox tb, int lineIndex)
        {
            this.tb = tb;
            LineIndex = lineIndex;
        }

        /// <summary>The bookmark stays on its line while lines are inserted or removed above it.</summary>
        public int LineIndex
        {
            get { return tb.IndexOfLine(line); }
            set { line = tb[value]; }
        }
    }

    public class BaseBookmarks : IEnumerable<Bookmark>
    {
        private readonly FastColoredTextBox tb;
        private readonly List<Bookmark> items = new List<Bookmark>();

        internal BaseBookmarks(FastColoredTextBox tb)
        {
            this.tb = tb;
        }

        public int Count
        {
            get
            {
                Purge();
                return items.Count;
            }
        }

        public bool Contains(int lineIndex)
        {
            return Find(lineIndex) != null;
        }

        public void Clear()
        {
            items.Clear();
        }

        internal void Add(int lineIndex)
        {
            if (!Contains(lineIndex))
                items.Add(new Bookmark(tb, lineIndex));
        }

        internal void Remove(int lineIndex)
        {
            Bookmark b = Find(lineIndex);
            if (b != null)
                items.Remove(b);
        }

        private Bookmark Find(int lineIndex)
        {
            Purge();
            return items.Find(b => b.LineIndex == lineIndex);
        }

        private void Purge()
        {
            items.RemoveAll(b => b.LineIndex < 0);
        }

        public IEnumerator<Bookmark> GetEnumerator()
        {
            Purge();
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>A message box drawn under a range; a click on it raises HintClick.</summary>
    public class Hint
    {
        public Range Range { get; private set; }
        public string Text { get; private set; }
        internal readonly bool Dock;
        internal Rectangle Bounds;

        /// <summary>
        /// The inline argument is ignored in this stub; the library's Hint keeps it in its Inline
        /// property.
        /// </summary>
        public Hint(Range range, string text, bool inline, bool dock)
        {
            Range = range;
            Text = text;
            Dock = dock;
        }
    }

    public class Hints : IEnumerable<Hint>
    {
        private readonly FastColoredTextBox tb;
        private readonly List<Hint> items = new List<Hint>();

        internal Hints(FastColoredTextBox tb)
        {
            this.tb = tb;
        }

        public void Add(Hint hint)
        {
            items.Add(hint);
            tb.Invalidate();
        }

        public void Clear()
        {
            items.Clear();
            tb.Invalidate();
        }

        public IEnumerator<Hint> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>Writes the text with its lexer styles as HTML.</summary>
    public class ExportToHTML
    {
        /// <summary>
        /// In this stub all three options start false, while the library's ExportToHTML constructor
        /// turns UseNbsp and UseStyleTag on, so the output from the two differs unless callers set
        /// these options.
        /// </summary>
        public bool UseNbsp { get; set; }
        public bool UseStyleTag { get; set; }
        public bool IncludeLineNumbers { get; set; }

        public string GetHtml(FastColoredTextBox tb)
        {
            StringBuilder body = new StringBuilder();
            Dictionary<string, string> classes = new Dictionary<string, string>();
            int digits = tb.LinesCount.ToString().Length;
            for (int y = 0; y < tb.LinesCount; y++)
            {
                if (IncludeLineNumbers)
                    body.Append("<span style=\"color:gray\">" + Encode((y + 1).ToString().PadLeft(digits) + " ") + "</span>");
                Line line = tb[y];
                string lineText = line.Text;
                int x = 0;
                while (x < line.Count)
                {
                    TextStyleIndex ts = line[x].textStyle;
                    int from = x;
                    while (x < line.Count && line[x].textStyle == ts)
                        x++;
                    string text = Encode(lineText.Substring(from, x - from));
                    TextStyle style = tb.GetTextStyle(ts);
                    string css = style == null ? "" : style.GetCss();
                    if (css == "")
                        body.Append(text);
                    else if (UseStyleTag)
                    {
                        string name;
                        if (!classes.TryGetValue(css, out name))
                            classes[css] = name = "fctb" + classes.Count;
                        body.Append("<span class=\"" + name + "\">" + text + "</span>");
                    }
                    else
                        body.Append("<span style=\"" + css + "\">" + text + "</span>");
                }
                body.Append("<br>\r\n");
            }
            StringBuilder sb = new StringBuilder();
            if (UseStyleTag && classes.Count > 0)
            {
                sb.Append("<style type=\"text/css\">\r\n");
                foreach (KeyValuePair<string, string> kv in classes)
                    sb.Append("." + kv.Value + "{" + kv.Key + "}\r\n");
                sb.Append("</style>\r\n");
            }
            sb.Append("<font face=\"" + tb.Font.Name + "\">");
            sb.Append(body);
            sb.Append("</font>");
            return sb.ToString();
        }

        private string Encode(string text)
        {
            text = text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
            if (UseNbsp)
                text = text.Replace(" ", "&nbsp;").Replace("\t", "&nbsp;&nbsp;&nbsp;&nbsp;");
            return text;
        }
    }
}
