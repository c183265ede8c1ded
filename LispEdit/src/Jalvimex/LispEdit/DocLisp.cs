/*
 * Hosts one Lisp source document in a docked editor tab: it loads, saves and exports the text, and
 * adds Lisp-specific editing commands, bracket matching, breakpoints, bookmarks, tooltips and
 * autocompletion. Each edit is parsed incrementally by Parser at once, and TextChangedDelayed then
 * rereads a snapshot of all lines on a background thread into a Read, published as LastRead.
 * LastRead feeds the parser's user-name styles, the function list, tooltips and completion.
 * Per-document data in shared tables is filed under Key, the file path or, before the first save,
 * the window handle. DocLisp_Load must run before FileName is set, because that setter uses
 * Parser.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using FastColoredTextBoxNS;
using Jalvimex;
using Jalvimex.LispEdit.Properties;
using IO = System.IO;
using WeifenLuo.WinFormsUI.Docking;

namespace Jalvimex.LispEdit
{
    /// <summary>
    /// Editor tab for one Lisp document. Designer fields and event wiring come from
    /// InitializeComponent; Parser, LastRead and the autocomplete menu are created in DocLisp_Load.
    /// </summary>
    public sealed class DocLisp : DockContent
    {
        #region IComparable
        /// <summary>
        /// Comparator that BinSearch uses to find the child node whose span holds a place: 1 when
        /// the node starts at or after the place, -1 when it ends before it, 0 when Start &lt;
        /// place &lt;= End. For example, a node spanning (2,0)-(5,3) gives 0 for place (3,1).
        /// </summary>
        static Jalvimex.Net.Other.IComparable<Tree<LispNode>, Place> _IComparable = (nd, place) =>
        {
            if (nd.Data.Start >= place)
                return 1;
            else if (nd.Data.End < place)
                return -1;
            else
                return 0;
        };
        /// <summary>
        /// Predicate used in the function list: the private entries with this style are taken.
        /// </summary>
        static Func<Function, bool> _IsUserFunStyle = x => x.style == TextStyleIndex.USERFUN;
        #endregion

        /// <summary>
        /// Builds the controls first, since fctb only exists after InitializeComponent, then
        /// registers the two styles whose indices HighlightSameWords and AddBreckPoint use.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DocLisp(string text)
        {
            InitializeComponent();
            this.Text = text;
            fctb.Doc = this;
            highlightStyleIndex = fctb.AddStyle(MainForm.Instance.Theme.sameWordMarkerStyle);
            watchPointStyleIndex = fctb.AddStyle(MainForm.Instance.Theme.disBreakMarkerStyle);
            // The Disposed handler releases the parser and the shared-table entries unless the
            // file belongs to the project.
            this.Disposed += DocLisp_Disposed;
        }

        #region Save
        /// <summary>
        /// Writes the side info through DocInfo. Returns false without writing when the option is
        /// off or the file is not on disk yet; otherwise returns DocInfo.Save's result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SaveInfo()
        {
            if (!Options.LoadXml().SaveInfo) return false;
            if (!IO.File.Exists(FileName)) return false;
            DocInfo docInfo = new DocInfo(this);
            return docInfo.Save();
        }
        /// <summary>
        /// Saves to FileName, asking for a path first when the document has never been saved. A
        /// cancelled dialog returns without writing anything.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Save()
        {
            string fileName = FileName;
            if (fileName == null)
            {
                SaveFileDialog sfdSaveMLisp = new SaveFileDialog
                {
                    Filter = "解析源码(*.Fas)|*.Fas|所有文件(*.*)|*.*"
                };
                if (sfdSaveMLisp.ShowDialog() == DialogResult.OK)
                {
                    fileName = sfdSaveMLisp.FileName;
                    // Only a newly chosen path goes into the history; saving to an existing name
                    // does not add it again.
                    MainForm.AddToHistory(fileName);
                }
                else
                {
                    return;
                }
            }
            SaveAs(fileName, Encoding);
        }
        /// <summary>
        /// Writes the whole text in the given encoding, then adopts the path and clears the changed
        /// flag. Write errors are shown as a message, and FileName and IsChanged stay as they were,
        /// so DocLisp_FormClosing still sees unsaved changes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SaveAs(string fileName, Encoding enc)
        {
            try
            {
                IO.File.WriteAllText(fileName, fctb.Text, enc);
                List<int> list = new List<int>();
                for (int l = 0; l < fctb.LinesCount; ++l)
                    if (fctb[l].LineInfo.VisibleState == FastColoredTextBoxNS.VisibleState.StartOfHiddenBlock)
                        list.Add(l);
                // Assigning FileName moves this document's shared-table entries from the old Key
                // to the new path and retitles the tab.
                this.FileName = fileName;
                fctb.IsChanged = false;
                // Runs after FileName is set, because SaveInfo checks that FileName exists on
                // disk.
                SaveInfo();
            }
            catch (Exception ex)
            {
                MainForm.ShowMessage(ex.Message);
            }
        }
        /// <summary>
        /// Like Save(), but showSaveAs forces the dialog ("save as"). Returns false only when the
        /// dialog is cancelled; true means SaveAs ran, which reports its own write errors.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Save(bool showSaveAs)
        {
            string fileName = FileName;
            if (showSaveAs || fileName == null)
            {
                SaveFileDialog sfdSaveMLisp = new SaveFileDialog
                {
                    Filter = "解析源码(*.Fas)|*.Fas|所有文件(*.*)|*.*"
                };
                if (sfdSaveMLisp.ShowDialog() == DialogResult.OK)
                {
                    fileName = sfdSaveMLisp.FileName;
                    MainForm.AddToHistory(fileName);
                }
                else
                {
                    return false;
                }
            }
            SaveAs(fileName, Encoding);
            return true;
        }
        #endregion

        #region FunMehtod
        /// <summary>
        /// Writes the editor content to an HTML file. The second filter entry takes the control's
        /// own Html property, and every other entry builds HTML with an ExportToHTML exporter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ExportToHTML()
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.FileName = Text.Replace("*", "");
            dlg.Filter = "HTML 文件(*.html)|*.html|复制FCTB生成的HTML(*.html)|*.html|所有文件(*.*)|*.*";

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                string html = "";

                // FilterIndex is 1-based, so 2 is the second entry of the filter list.
                if (dlg.FilterIndex != 2)
                {
                    ExportToHTML exporter = new ExportToHTML
                    {
                        UseNbsp = true,
                        UseStyleTag = true,
                        IncludeLineNumbers = fctb.ShowLineNumbers
                    };
                    html = exporter.GetHtml(fctb);
                }
                else
                    html = fctb.Html;

                // The background color goes into the wrapper div's style attribute. A transparent
                // back color leaves the attribute empty; for example RGB(30,30,30) gives
                // "background-color:#1e1e1e;".
                var backColor = fctb.BackColor;
                string backColorString;
                if (backColor == Color.Transparent)
                {
                    backColorString = "\">\r\n";
                }
                else
                    backColorString = string.Format("background-color:#{0:x2}{1:x2}{2:x2};\">\r\n", backColor.R, backColor.G, backColor.B);

                // Wraps the fragment in an XHTML Strict page that uses the tab text as its title.
                html =
    @"<!DOCTYPE html PUBLIC ""-//W3C//DTD XHTML 1.0 Strict//EN"" ""http://www.w3.org/TR/xhtml1/DTD/xhtml1-strict.dtd"">
<html xmlns=""http://www.w3.org/1999/xhtml"" xml:lang=""en"" lang=""en"">
  <head>
    <title>
      " + Text + @"
    </title>
  </head>
<body>
<div style=""" + backColorString + html + @"
</div>
</body>
</html>
";

                IO.File.WriteAllText(dlg.FileName, html);
            }
        }
        /// <summary>
        /// Inserts the clipboard text as Lisp string literal(s) at the caret. type 0 makes one
        /// single-line string, type 1 one string that keeps its line breaks, and type 2 one string
        /// per line. Any other type inserts the text unchanged, and an empty clipboard does
        /// nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PasteAsString(int type)
        {
            string text = Clipboard.GetText();
            if (string.IsNullOrEmpty(text))
                return;
            if (type == 0)
            {
                // Backslashes are doubled before quotes are escaped, so the backslashes added for
                // quotes are not doubled again. For example, a"b CRLF c becomes "a\"b\nc".
                text = text.Replace("\\", "\\\\");
                text = text.Replace("\"", "\\\"");
                // Line breaks become the two-character escape "\n".
                text = text.Replace("\r\n", "\n");
                text = text.Replace("\n", "\\n");
                text = "\"" + text + "\"";
            }
            else if (type == 1)
            {
                text = text.Replace("\\", "\\\\");
                text = text.Replace("\"", "\\\"");
                text = "\"" + text + "\"";
            }
            else if (type == 2)
            {
                // Splits only on CRLF, so a lone LF stays inside one string. Each piece is escaped
                // and quoted, and the pieces are joined back with CRLF.
                string[] array = text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                array = Array.ConvertAll(array, x =>
                {
                    x = x.Replace("\\", "\\\\");
                    x = x.Replace("\"", "\\\"");
                    return "\"" + x + "\"";
                });
                text = string.Join("\r\n", array);
            }
            fctb.InsertText(text);
        }
        /// <summary>
        /// Deletes every line that holds only leading whitespace, empty lines included, because
        /// their space count and char count are both 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CleanBlankLine()
        {
            List<int> list = new List<int>();
            // Indices are collected from the last line up, and all lines are removed in one
            // RemoveLines call.
            for (int l = fctb.LinesCount - 1; l >= 0; --l)
            {
                if (fctb[l].GetStartSpacesCount() == fctb[l].Count)
                    list.Add(l);
            }
            if (list.Count > 0)
                fctb.RemoveLines(list);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CleanEndBlank()
        {
            StringBuilder builder = new StringBuilder();
            for (int l = 0; l < fctb.LinesCount; ++l)
            {
                // Lines whose end state is EndState.MultiString are copied unchanged. The others
                // lose trailing tabs, ASCII spaces and full-width spaces. Replacing the whole text
                // also rebuilds the document through the Text setter.
                if (fctb[l].EndState != EndState.MultiString)
                {
                    builder.AppendLine(fctb[l].Text.TrimEnd('\t', ' ', '　'));
                }
                else
                {
                    builder.AppendLine(fctb[l].Text);
                }
            }
            // Drops the newline after the last line, so the line count stays the same. For
            // example, "a  " and "b" give "a\r\nb\r\n", which is cut to "a\r\nb".
            fctb.Text = builder.ToString(0, builder.Length - Environment.NewLine.Length);
        }
        /// <summary>
        /// Replaces a non-empty selection with its HZ2PinYin.Convert result; with no selection it
        /// does nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InsertPinYin()
        {
            if (this.fctb.Selection.IsEmpty) return;
            this.fctb.InsertText(HZ2PinYin.Convert(this.fctb.Selection.Text));
        }
        /// <summary>
        /// Toggles a ";|" ... "|;" block comment around the selection. If the normalized selection
        /// already starts and ends with the markers they are removed, otherwise they are added, and
        /// the selection is kept around the text afterwards. Everything is one undo step.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CommentBlock()
        {
            this.fctb.BeginAutoUndo();
            this.fctb.Selection.BeginUpdate();
            this.fctb.BeginUpdate();
            // Normalizes a copy so that Start comes before End whatever direction the user
            // selected in.
            Range range = this.fctb.Selection.Clone();
            range.Normalize();
            string text = range.Text;

            //去掉顶部和底部
            if (text.StartsWith(";|") && text.EndsWith("|;"))
            {
                //delete Suffix
                Place prev = range.End;
                // Deletes the suffix first so that range.Start stays valid for deleting the
                // prefix.
                prev.Offset(-2, 0);
                fctb.Selection = new Range(fctb, range.End, prev);
                fctb.ClearSelected();

                //delete Prefix
                prev = range.Start;
                prev.Offset(2, 0);
                fctb.Selection = new Range(fctb, range.Start, prev);
                fctb.ClearSelected();

                Place end = range.End;
                // On one line both markers shifted the end, so it moves back 4; across lines only
                // the suffix line changed, so it moves back 2. For example, ";|abc|;" selected at
                // 0-7 ends at 3.
                if (range.Start.iLine == range.End.iLine)
                    end.Offset(-4, 0);
                else
                    end.Offset(-2, 0);
                range.End = end;
                fctb.Selection = range;
            }
            else
            {
                //insert Suffix
                fctb.Selection = new Range(fctb, range.End, range.End);
                // Inserting at the end before the start keeps range.Start valid. For example,
                // "abc" selected at 0-3 becomes ";|abc|;" with the end at 3+4=7.
                fctb.InsertText("|;");

                //insert Prefix
                fctb.Selection = new Range(fctb, range.Start, range.Start);
                fctb.InsertText(";|");

                Place end = range.End;
                if (range.Start.iLine == range.End.iLine)
                    end.Offset(4, 0);
                else
                    end.Offset(2, 0);
                range.End = end;
                fctb.Selection = range;
            }

            // Closes the undo group and the update scopes opened at the top.
            fctb.EndAutoUndo();
            fctb.Selection.EndUpdate();
            fctb.EndUpdate();
        }
        #endregion

        /// <summary>
        /// The LispTextBox this tab edits.
        /// </summary>
        public LispTextBox Editor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return fctb; }
        }
        /// <summary>
        /// Result of the latest successful background read. DocLisp_Load sets an empty Read so it
        /// is non-null from then on; ReadLines replaces it from the worker thread.
        /// </summary>
        public Read LastRead
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }
        /// <summary>
        /// Pumps the message loop until the background read finishes, so callers see a LastRead
        /// that matches the current text. UI events, including further edits, can run while it
        /// waits.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WaitRead()
        {
            while (IsReading)
                Application.DoEvents();
        }

        /// <summary>
        /// Style that HighlightSameWords uses to mark other occurrences of the selected word.
        /// </summary>
        internal StyleIndex highlightStyleIndex;
        /// <summary>
        /// Style that AddBreckPoint uses to mark a "_b" call as a watchpoint while execution is
        /// paused.
        /// </summary>
        internal StyleIndex watchPointStyleIndex;//WatchPoint
        /// <summary>
        /// Colors text incrementally and takes user-defined names from LastRead through
        /// KeyCheckClass and UpdateKeys.
        /// </summary>
        internal LispParser Parser;
        AutocompleteMenu autocompleteMenu;
        /// <summary>
        /// Encoding that Save uses; LoadFile sets it to the encoding the file was read with.
        /// </summary>
        public Encoding Encoding = Encoding.Default;
        #region Break
        /// <summary>
        /// True while the background thread started by TextChangedDelayed is reading. WaitRead
        /// polls it.
        /// </summary>
        internal bool IsReading = false;
        /// <summary>
        /// Set by EnterBreak and cleared by hint1_HintClick; EnterBreak's message loop runs while
        /// it is true.
        /// </summary>
        bool inBreak = false;
        /// <summary>
        /// Bit 1 is set by a key press and bit 2 by a text change. UpdateAutocomplete acts only
        /// when both are set (value 3) and then resets it to 0, so moving the caret alone never
        /// opens the menu.
        /// </summary>
        int editState = 0;
        /// <summary>
        /// Window handle as text, set in DocLisp_Load; it serves as Key until the document has a
        /// path.
        /// </summary>
        string stFsHandle;
        /// <summary>
        /// Backing field of FileName; null while the document has never been saved or loaded.
        /// </summary>
        string stFsName;
        /// <summary>
        /// Pauses at a break: shows the place with a clickable hint and makes the editor read-only.
        /// It then blocks the caller in a message loop until the hint is clicked or Escape is
        /// pressed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EnterBreak(string msg, int line, int ichar)
        {
            this.Activate();
            // Place takes the column first, so ichar goes before line.
            this.GoTo(new Place(ichar, line));
            Hint h = new Hint(this.fctb.Selection, msg + "   单击继续执行程序...", true, true);
            this.fctb.Hints.Add(h);
            // AddBreckPoint treats the read-only state as "paused at a break" and toggles
            // watchpoints instead of editing the text.
            this.fctb.ReadOnly = true;
            this.inBreak = true;
            while (inBreak)
                Application.DoEvents();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void fctb_KeyDown(object sender, KeyEventArgs e)
        {
            // Marks that a key was pressed, so the TextChanged that follows can start
            // autocompletion.
            this.editState |= 1;
            // Escape without modifiers ends a pending break the same way a hint click does, and
            // always closes the tooltip.
            if (e.KeyCode == Keys.Escape && e.Modifiers == 0)
            {
                if (this.inBreak)
                {
                    this.hint1_HintClick(this.fctb, null);
                }
                this.fctb.ToolTip.Close();
            }
        }
        /// <summary>
        /// Ends a break started by EnterBreak: the editor becomes editable again, the loop stops
        /// and the hint goes away.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void hint1_HintClick(object sender, HintClickEventArgs e)
        {
            this.fctb.ReadOnly = false;
            this.inBreak = false;
            this.fctb.Hints.Clear();
        }
        #endregion
        /// <summary>
        /// Puts the caret at p with nothing selected and scrolls it into view, recording the
        /// position while MainForm is recording. Returns false when any of this throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GoTo(Place p)
        {
            try
            {
                fctb.Selection = new Range(fctb, p, p);
                fctb.DoSelectionVisible();
                if (MainForm.isRecording)
                {
                    MainForm.AddCursor(this);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        private LispTextBox fctb;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem ToolStripMenuItemCut;
        private ToolStripMenuItem ToolStripMenuItemCopy;
        private ToolStripMenuItem ToolStripMenuItemPaste;
        private ToolStripMenuItem ToolStripMenuItemDelete;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem ToolStripMenuItemSelAll;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem 函数列表ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ContextMenuStrip contextMenuTabPage;
        private ToolStripMenuItem 关闭ToolStripMenuItem;
        private ToolStripMenuItem 除此之外全部关闭ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem 复制完整路径ToolStripMenuItem;
        private ToolStripMenuItem 打开所在的文件夹ToolStripMenuItem;
        /// <summary>
        /// Path of the document; the private setter also keeps the shared tables and the tab title
        /// in line with it.
        /// </summary>
        public string FileName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return stFsName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                // When the path differs from the current Key, entries filed under the old key in
                // LispParser.FunsList and Read.AllPublicUsers move to the new path, so this
                // document's data follows a rename or a first save.
                if (value != Key)
                {
                    Parser.FilePath = value;
                    if (LispParser.FunsList.ContainsKey(Key))
                    {
                        LispParser.FunsList[value] = LispParser.FunsList[Key];
                        LispParser.FunsList.Remove(Key);
                    }
                    // Read.AllPublicUsers is changed only while locked on itself.
                    lock (Read.AllPublicUsers)
                        if (Read.AllPublicUsers.ContainsKey(Key))
                        {
                            Read.AllPublicUsers[value] = Read.AllPublicUsers[Key];
                            Read.AllPublicUsers.Remove(Key);
                        }
                }
                stFsName = value;
                // The tab shows the name without its folder or extension; for example
                // "dir\foo.lsp" becomes "foo".
                this.Text = IO.Path.GetFileNameWithoutExtension(stFsName);
            }
        }
        /// <summary>
        /// Name under which this document's data is filed in the shared tables: the path once there
        /// is one, otherwise the handle text from DocLisp_Load. It is null before the form has
        /// loaded.
        /// </summary>
        public string Key
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (stFsName != null)
                    return stFsName;
                return stFsHandle;
            }
        }
        private ContextMenuStrip contextMenuStripLeft;
        private ToolStripMenuItem 切换书签ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem 清空书签ToolStripMenuItem;
        /// <summary>
        /// Loads a file into the editor. It must run after DocLisp_Load, because assigning FileName
        /// uses Parser.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void LoadFile(string path, Encoding encoding)
        {
            this.Encoding = encoding;
            // Replacing the text raises TextChanged and the delayed read. The changed flag and the
            // undo history are reset afterwards, so the load itself cannot be undone or count as
            // an edit.
            fctb.Text = IO.File.ReadAllText(path, encoding);
            fctb.IsChanged = false;
            fctb.ClearUndo();
            FileName = path;
            // When saved side info exists, it is applied only after the first background read
            // ends, so DocInfo.LoadInfo works on a complete read.
            if (Options.LoadXml().SaveInfo && IO.File.Exists(FileName + ".info"))
            {
                ReadTreeEnd += DocLisp_ReadTreeEnd;
            }
        }
        /// <summary>
        /// One-shot handler: it unsubscribes itself before loading the info, so later reads do not
        /// apply it again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DocLisp_ReadTreeEnd(object sender, EventArgs e)
        {
            ReadTreeEnd -= DocLisp_ReadTreeEnd;
            DocInfo.LoadInfo(this);
        }
        /// <summary>
        /// Marks the text as changed for autocompletion and reparses only the changed range. Parser
        /// is null until DocLisp_Load.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void fctb_TextChanged(object sender, TextChangedEventArgs e)
        {
            editState |= 2;
            if (Parser != null)
                Parser.Parse(e.ChangedRange);
        }
        public event EventHandler ReadTreeEnd;
        private Thread readThread;
        /// <summary>
        /// Runs after typing pauses: it updates the background image and the changed marker, then
        /// starts a fresh background read of the whole text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void fctb_TextChangedDelayed(object sender, TextChangedEventArgs e)
        {
            // The background image is shown only while the document has at most one line.
            if (fctb.LinesCount > 1)
            {
                if (fctb.BackgroundImage != null)
                {
                    // isInitializing is raised around the change, which fires
                    // BackgroundImageChanged; DocLisp_Load hooks that event to
                    // MainForm.ExitIfNotReady.
                    MainForm.isInitializing = true;
                    fctb.BackgroundImage = null;
                    MainForm.isInitializing = false;
                }
            }
            else
            {
                if (fctb.BackgroundImage == null)
                {
                    MainForm.isInitializing = true;
                    fctb.BackgroundImage = Resources._256色_56_比奇;
                    MainForm.isInitializing = false;
                }
            }

            // Adds a single "*" to the title while there are unsaved changes and removes it
            // otherwise.
            if (fctb.IsChanged)
            {
                if (!this.Text.Contains("*"))
                    this.Text += "*";
            }
            else
            {
                this.Text = this.Text.Replace("*", "");
            }

            // A read still running for older text is aborted before a new one starts.
            if (readThread != null)
            {
                if (readThread.IsAlive)
                    readThread.Abort();
            }
            // The lines are copied here on the UI thread; the worker reads only this array, never
            // the control.
            string[] array = fctb.Lines.ToArray();
            readThread = new Thread(() =>
            {
                IsReading = true;
                ReadLines(array);
                IsReading = false;
            });
            readThread.IsBackground = true;
            readThread.Start();
        }
        internal void UpdateStatusBar()
        {
            try
            {
                MainForm.Instance.UpdateSelectionInfo(Math.Abs(fctb.Selection.End.iLine - fctb.Selection.Start.iLine) + 1, fctb.Selection.Count());
                MainForm.Instance.UpdateCursorPlace(fctb.Selection.Start);
                MainForm.Instance.UpdateLineCount(fctb.LinesCount);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Shows the snippets that match text, or closes both the menu and the tooltip when there
        /// are none.
        /// </summary>
        private void ShowSnippets(string text)
        {
            IEnumerable<AutocompleteItem> snippet = SnippetAutocompleteItem.GetSnippet(text);
            if (snippet.Count() > 0)
            {
                this.autocompleteMenu.Items.SetAutocompleteItems(snippet);
                this.autocompleteMenu.Show(true);
            }
            else
            {
                this.autocompleteMenu.Close();
                fctb.ToolTip.Close();
            }
        }
        private bool HasMarkId(string name)
        {
            Function f = LastRead.GetFunction(name);
            if (f != null)
                if (f.Example.ToLower().Contains("@markid@"))
                    return true;
            return false;
        }
        /// <summary>
        /// Chooses what to offer at the caret. leftBracket is the "(" of the innermost form around
        /// the caret, with a negative iChar when there is none. With the caret on the form's head
        /// word it lists functions; on a later word it lists variables or string items and shows
        /// the head function's signature.
        /// </summary>
        private void UpdateAutocomplete(Place leftBracket)
        {
            // Works only with no selection and right after a key press that changed text
            // (editState 3); otherwise it closes the popups.
            if (!(fctb.Selection.IsEmpty && editState == 3))
            {
                this.autocompleteMenu.Close();
                fctb.ToolTip.Close();
                return;
            }
            editState = 0;
            try
            {
                Range range = fctb.Selection.GetFragment(fctb.WordPattern);
                // Outside any form only snippets are offered.
                if (leftBracket.iChar < 0)
                {
                    ShowSnippets(range.Text);
                    return;
                }
                // fragment is the head word right after "(". For "(setq fo|", fragment is "setq"
                // and range is "fo".
                leftBracket.Offset(1, 0);
                Range afterBracket = new Range(fctb, leftBracket, leftBracket);
                Range fragment = afterBracket.GetFragment(fctb.WordPattern);
                // An empty head word (for example "( fo") offers snippets for the caret word; the
                // method still goes on below.
                if (fragment.IsEmpty)
                    ShowSnippets(range.Text);
                string text = fragment.Text;
                bool quotedWord = false;
                // If the caret word is preceded by a quote and the head function's example has
                // "@markid@", the caret word is treated as the head and given function
                // completions.
                if (!range.IsEmpty)
                {
                    Range prev = range.Clone();
                    prev.GoLeft();
                    try
                    {
                        if (fctb[prev.Start].c == '\'' && this.HasMarkId(text))
                        {
                            text = range.Text;
                            quotedWord = true;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                // The caret is on an argument, not the head word: "fo" in "(setq fo" takes this
                // branch.
                if (!quotedWord && fragment.Start != range.Start)
                {
                    if (!range.IsEmpty && LastRead != null)
                    {
                        IEnumerable<AutocompleteItem> items = null;
                        // In a string (STRING1), the word after "at"/"as" or "bk"/"bt" gets
                        // string completions. The 0 or 1 argument selects which list is used.
                        if (fctb[range.Start].textStyle == TextStyleIndex.STRING1)
                        {
                            Range wordEnd = new Range(fctb, range.End, range.End);
                            Range endWord = wordEnd.GetFragment("[A-Za-z_][A-Za-z0-9_]*");
                            string lowerText = text.ToLower();
                            if (lowerText == "at" || lowerText == "as")
                                items = Sql.GetStringPopupList(endWord.Text, 0L);
                            else if (lowerText == "bk" || lowerText == "bt")
                                items = Sql.GetStringPopupList(endWord.Text, 1L);
                        }
                        else
                        {
                            // Variables visible at this range, plus any matching snippets.
                            items = LastRead.GetVarPopupList(range);
                            var snippets = SnippetAutocompleteItem.GetSnippet(range.Text);
                            if (snippets.Count() > 0)
                                items = items.Union(snippets);
                        }
                        if (items != null
                            && items.Count() > 0)
                        {
                            this.autocompleteMenu.Items.SetAutocompleteItems(items);
                            this.autocompleteMenu.Show(true);
                        }
                        else
                            this.autocompleteMenu.Close();
                    }
                    else
                    {
                        this.autocompleteMenu.Close();
                    }

                    // Shows the head function's signature above the form, for example setq's while
                    // typing its arguments.
                    Function f = LastRead.GetFunction(text);
                    if (f != null)
                        fctb.ToolTip.ShowInTop(f.ToString(), fragment);
                    else
                        fctb.ToolTip.Close();
                }
                else
                {
                    // The caret is on the head word itself, so the function names that match it
                    // are offered.
                    if (!fragment.IsEmpty)
                    {
                        IEnumerable<AutocompleteItem> funItems = LastRead.GetFunPopupList(text);
                        if (funItems.Count() != 0)
                        {
                            this.autocompleteMenu.Items.SetAutocompleteItems(funItems);
                            this.autocompleteMenu.Show(true);
                        }
                    }
                    else
                        this.autocompleteMenu.Close();
                }
            }
            catch
            {
                this.autocompleteMenu.Close();
                fctb.ToolTip.Close();
            }
        }
        /// <summary>
        /// After the caret settles it highlights the same word, updates the status bar, marks the
        /// matching brackets, sets the IME mode and finally runs autocompletion with the enclosing
        /// "(".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void fctb_SelectionChangedDelayed(object sender, EventArgs e)
        {
            HighlightSameWords();
            UpdateStatusBar();
            Place place = Place.Empty;

            // Brackets are matched only for a bare caret. If the search throws, no brackets are
            // marked and place stays Place.Empty.
            if (fctb.Selection.IsEmpty)
            {
                Range range = null;
                try
                {
                    range = GetBracketRange(fctb.Selection.Start, out place);
                }
                catch { }

                fctb.SetBracket(range);
            }
            else
                fctb.SetBracket(null);

            // ImeControl limits the IME to comments and strings; UpdateImeMode decides from the
            // text before the caret.
            if (MainForm.Instance.ImeControl && fctb.Selection.IsEmpty)
            {
                this.Invoke((System.Action)UpdateImeMode);
            }
            else
                fctb.ImeMode = ImeMode.NoControl;

            UpdateAutocomplete(place);
        }
        /// <summary>
        /// Returns the range from the enclosing "(" to just past its matching ")", or null when
        /// either side is missing. leftBracket is set even when the right side is not found.
        /// </summary>
        private Range GetBracketRange(Place start, out Place leftBracket)
        {
            Place place = FindLeftBracket(start);
            leftBracket = place;
            if (place.iLine < 0)
                return null;
            Place rightBracket = FindRigthBracket(start);
            if (rightBracket.iLine < 0)
                return null;

            return new Range(fctb, place, rightBracket);
        }
        /// <summary>
        /// Finds the "(" of the innermost form that contains start, scanning backwards, or returns
        /// (-1,-1). For "(a (b) c|)", ")" at 5 makes the depth -1, "(" at 3 makes it 0, and "(" at
        /// 0 makes it 1, so column 0 is returned.
        /// </summary>
        public Place FindLeftBracket(Place start)
        {
            int count = 0;
            int nChar = start.iChar - 1;
            if (nChar < 0)
                start.iLine = start.iLine - 1;
            int i = start.iLine;
            for (; i > -1; i--)
            {
                Line line = fctb[i];
                // A line other than the start line is skipped whole when adding its FoldingMarker
                // still leaves the depth below 1, so it cannot hold the bracket; the marker is
                // added to the depth instead of counting the line's characters.
                if (i != start.iLine && count + line.FoldingMarker < 1)
                {
                    count += line.FoldingMarker;
                    continue;
                }

                // Only the start line begins at the caret; every earlier line is scanned from its
                // last character.
                if (nChar < 0)
                    nChar = line.Count - 1;
                for (int j = nChar; j > -1; j--)
                {
                    // Only characters styled BRACKET1 are counted. Brackets inside strings or
                    // comments are presumably styled otherwise, so they do not disturb the depth.
                    // Every non-"(" special character is treated as a closing bracket.
                    if (line[j].textStyle == TextStyleIndex.BRACKET1)
                    {
                        if (line[j].c == '(')
                        {
                            count += 1;
                            if (count == 1)
                                return new Place(j, i);
                        }
                        else
                            count -= 1;
                    }
                }
                nChar = -1;
            }
            return new Place(-1, -1);
        }
        /// <summary>
        /// Finds the ")" that closes the form around start, scanning forward, and returns the place
        /// just after it, or (-1,-1). For "(a (b) c|)" with the caret at 8, the ")" at 9 makes the
        /// depth -1, so 10 is returned.
        /// </summary>
        public Place FindRigthBracket(Place start)
        {
            int count = 0;
            int nChar = start.iChar;
            int i = start.iLine;
            for (; i < fctb.LinesCount; ++i)
            {
                Line line = fctb[i];
                // Mirrors FindLeftBracket: a later line is skipped with its FoldingMarker added
                // while the depth stays above -1.
                if (i != start.iLine && count + line.FoldingMarker > -1)
                {
                    count += line.FoldingMarker;
                    continue;
                }

                int j = nChar;
                while (j < line.Count)
                {
                    if (line[j].textStyle == TextStyleIndex.BRACKET1)
                    {
                        if (line[j].c == '(')
                            count += 1;
                        else
                        {
                            count -= 1;
                            // The place returned is one past the bracket, so the range from
                            // GetBracketRange includes the ")".
                            if (count == -1)
                                return new Place(j + 1, i);
                        }
                    }
                    ++j;
                }
                nChar = 0;
            }
            return new Place(-1, -1);
        }
        /// <summary>
        /// Descends from node to the deepest child whose span holds place, by binary search at each
        /// level, and returns node itself when no child holds it. The children must be ordered by
        /// position for BinSearch to work.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Tree<LispNode> FindBlock(Place place, Tree<LispNode> node)
        {
            var index = Jalvimex.Net.Other.BinSearch(node, place, _IComparable);
            if (index >= 0)
                return FindBlock(place, node[index]);
            return node;
        }
        /// <summary>
        /// Runs on the background thread: reads the lines into a new Read, publishes it and passes
        /// its names to the parser, then raises ReadTreeEnd on the UI thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReadLines(IEnumerable<string> lines)
        {
            Read read;
            try
            {
                read = new Read(Key, lines);
                read.ReadToEnd();
            }
            catch
            {
                // A read that throws is dropped, and LastRead keeps the previous result.
                return;
            }
            // LastRead is published before the parser's key source is changed, and the read is
            // filed under the current Key.
            LastRead = read;
            Parser.KeyCheckClass = LastRead;
            LastRead.AddToAll(Key);

            // Only public names with a non-default style are passed to the parser, and they are
            // matched regardless of letter case.
            Dictionary<string, TextStyleIndex> dictionary = new Dictionary<string, TextStyleIndex>(StringComparer.OrdinalIgnoreCase);
            foreach (var kv in LastRead.DocPublicUsers)
                if (kv.Value.style != TextStyleIndex.DEFAULT)
                    dictionary[kv.Key] = kv.Value.style;
            Parser.UpdateKeys(dictionary);

            // The event is marshalled with Invoke and only when a handle exists; errors from the
            // invoke are ignored.
            if (this.IsHandleCreated)
            {
                if (ReadTreeEnd != null)
                {
                    try
                    {
                        this.Invoke((System.Action)RaiseReadTreeEnd);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
        /// <summary>
        /// Clears the old highlights in the visible range, then marks every other whole-word,
        /// case-insensitive occurrence of a one-line selection shorter than 50 characters.
        /// </summary>
        private void HighlightSameWords()
        {
            Range visibleRange = fctb.VisibleRange;
            visibleRange.ClearStyle(highlightStyleIndex);
            if (!fctb.Selection.IsEmpty && fctb.Selection.Start.iLine == fctb.Selection.End.iLine)
            {
                string text = fctb.Selection.Text;
                if (text.Length < 50)
                {
                    // Removing '[', ']' and '*' from WordPattern leaves the characters a word can
                    // hold. Negated, they mark word boundaries, so selecting "a" does not mark the
                    // "a" in "abc".
                    string wordPattern = Regex.Replace(fctb.WordPattern, @"[\[\]*]", "");
                    IEnumerable<Range> ranges = visibleRange.GetRanges(@"(^|[^" + wordPattern + @"])(" + Regex.Escape(text) + @")(?=$|[^" + wordPattern + @"])", RegexOptions.IgnoreCase);
                    Range clone = fctb.Selection.Clone();
                    clone.Normalize();
                    foreach (Range current in ranges)
                    {
                        // The match that starts where the selection starts is left unmarked.
                        if (current.Start != clone.Start)
                        {
                            current.SetStyle(Byte.MaxValue, highlightStyleIndex);
                        }
                    }
                    fctb.Invalidate();
                }
            }
        }
        /// <summary>
        /// Scrolling redoes the highlights for the newly visible text and parses it.
        /// </summary>
        private void fctb_VisibleRangeChanged(object sender, EventArgs e)
        {
            if (fctb.VisibleRange.IsEmpty)
                return;
            HighlightSameWords();
            Parser.Parse(fctb.VisibleRange);
        }

        /// <summary>
        /// Double-clicking a bracket selects the whole form, from its "(" to its ")". Any other
        /// character is left to the editor's own handling, and errors are ignored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void fctb_DoubleClick(object sender, EventArgs e)
        {
            Point point = this.PointToClient(Control.MousePosition);
            Place place = fctb.PointToPlace(point, false);
            // A click past the end of a line is moved back onto the last character.
            if (place.iChar != 0 && place.iChar >= fctb[place.iLine].Count)
                place.Offset(-1, 0);

            try
            {
                FastColoredTextBoxNS.Char chr = fctb[place];

                // Only brackets styled as code count; brackets in strings or comments have another
                // style.
                if (chr.textStyle != TextStyleIndex.BRACKET1)
                    return;
                if (chr.c == '(')
                {
                    // Starting just after the "(" (through any folded block) makes FindLeftBracket
                    // find this same bracket.
                    Range fctbrange = new Range(fctb, place, place);
                    fctbrange.GoRightThroughFolded();
                    fctb.Selection = GetBracketRange(fctbrange.Start, out _);
                }
                else if (chr.c == ')')
                {
                    // Starting on the ")" itself, the right scan stops at once on this bracket and
                    // the left scan finds its "(".
                    fctb.Selection = GetBracketRange(place, out _);
                }

            }
            catch
            {
            }
        }
        /// <summary>
        /// Decides the IME mode from the character before the caret, skipping back over line ends
        /// and empty lines.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateImeMode()
        {
            Range range = fctb.Selection.Clone();
            range.GoLeft();
            // Moves left while the place is at a line end. It stops when GoLeft no longer moves,
            // which is at the document start.
            while (fctb[range.Start.iLine].Count == range.Start.iChar)
            {
                Place before = range.Start;
                range.GoLeft();
                if (range.Start == before)
                    break;
            }
            if (fctb[range.Start.iLine].Count != 0)
            {
                // The IME is left on only after COMMENT1- or STRING1-styled text. Empty lines and
                // other code disable it.
                if (fctb[range.Start].textStyle != TextStyleIndex.COMMENT1 && fctb[range.Start].textStyle != TextStyleIndex.STRING1)
                    fctb.ImeMode = ImeMode.Disable;
                else
                    fctb.ImeMode = ImeMode.NoControl;
            }
            else
                fctb.ImeMode = ImeMode.Disable;
        }

        /// <summary>
        /// Called on the UI thread through Invoke from ReadLines, which checks first that the event
        /// has handlers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseReadTreeEnd()
        {
            ReadTreeEnd(this, EventArgs.Empty);
        }
        /// <summary>
        /// Builds the hover text: a command help inside strings; otherwise the function signature
        /// and, while the host application is connected, the symbol's live value with a click that
        /// prints it there. Errors leave whatever text was already set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void fctb_ToolTipNeeded(object sender, ToolTipNeededEventArgs e)
        {
            // No tooltip during a left-button drag, over empty space, or while the tooltip's Tog
            // holds the value compared here.
            if (Control.MouseButtons == MouseButtons.Left)
                return;
            if (e.HoveredRange.IsEmpty)
                return;
            if (fctb.ToolTip.Tog == "拾取")
                return;
            try
            {
                if (e.HoveredRange.IsEmpty) return;
                else if (fctb[e.Place].textStyle == TextStyleIndex.STRING1)
                {
                    // Inside a string, the identifier under the mouse is looked up with
                    // Sql.GetCmdHelp.
                    Range range = new Range(fctb, e.Place, e.Place);
                    Range fragment = range.GetFragment("[A-Za-z_][A-Za-z0-9_]*");
                    string help = Sql.GetCmdHelp(fragment.Text);
                    if (!string.IsNullOrEmpty(help))
                        e.ToolTipText = help;
                }
                else
                {
                    string word = e.HoveredRange.Text;
                    Function function = LastRead.GetFunction(word);
                    if (function != null)
                        e.ToolTipText = function.ToString();
                    // 来自AutoCAD
                    if (MainForm.AcadIsOpen)
                    {
                        switch (fctb[e.HoveredRange.Start].textStyle)
                        {
                            case TextStyleIndex.DEFAULT:
                            case TextStyleIndex.SYSFUN:
                            case TextStyleIndex.USERFUN:
                                // GetSymValue returns the value at index 0 and its type at index
                                // 1; they are appended after any signature text.
                                string[] value = ServiceAcad.GetSymValue(word);
                                if (!string.IsNullOrEmpty(e.ToolTipText))
                                    e.ToolTipText += "\r\n";
                                e.ToolTipText += String.Format("value:{0}\r\nvl-type:{1}", value[0], value[1]);
                                fctb.ToolTip.AllowClick = true;
                                // Clicking the tooltip sends (print word) to the host application
                                // through Plugin.InvokeLisp.
                                fctb.ToolTip.ClickAction = (s_, e_) =>
                                {
                                    Plugin.InvokeLisp("(print {0})", word);
                                };
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Handles the hotkeys mapped in DocLisp_Load: Ctrl+9 selects the enclosing form, Ctrl+B
        /// adds or removes a breakpoint, and Ctrl+Enter opens a new indented line below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void fctb_CustomAction(object sender, CustomActionEventArgs e)
        {
            switch (e.Action)
            {
                case FCTBAction.CustomAction1:
                    {
                        // Brackets already marked by SetBracket are used directly; otherwise the
                        // enclosing form is computed from the caret.
                        if (fctb.LeftBracketPosition != null && fctb.RightBracketPosition != null)
                        {
                            fctb.Selection = new Range(fctb, fctb.LeftBracketPosition.Start, fctb.RightBracketPosition.End);
                            break;
                        }
                        Range rs = GetBracketRange(fctb.Selection.Start, out _);
                        if (rs != null)
                            fctb.Selection = rs;
                        break;
                    }
                case FCTBAction.CustomAction2:
                    AddBreckPoint();
                    break;
                case FCTBAction.CustomAction3:
                    break;
                // Moves to the end of the line, breaks it and indents the new line, all as one
                // undo step.
                case FCTBAction.CustomAction4:
                    fctb.BeginAutoUndo();
                    fctb.ProcessKey(Keys.End);
                    fctb.InsertText("\r\n");
                    fctb.DoAutoIndentIfNeed();
                    fctb.EndAutoUndo();
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// On a "_b" word it removes the breakpoint wrapper, or toggles the watchpoint mark while
        /// paused. On any other selection it wraps it as "((_b t) sel)"; with a bare caret it
        /// inserts "((_b))".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddBreckPoint()
        {
            Range range = fctb.Selection;
            Range fragment = range.GetFragment(fctb.WordPattern);
            // The word under the caret is compared with "_b" in any letter case.
            if (fragment.Text.ToUpper() == "_b".ToUpper())
            {
                // A word already marked as a watchpoint loses the mark.
                if (this.fctb[fragment.Start].style == watchPointStyleIndex) //watchpoint 监视点
                {
                    fragment.ClearStyle(watchPointStyleIndex);
                    fctb.Invalidate();
                }
                else if (this.fctb.ReadOnly) //执行过，被冰冻的时候
                {
                    fragment.SetStyle(Byte.MaxValue, watchPointStyleIndex);
                    fctb.Invalidate();
                }
                else
                {
                    Place leftBracket;
                    // rs is the "(_b t)" form and leftBracket ends up as the wrapper's "(". Both
                    // lookups must succeed before anything is deleted.
                    Range rs = GetBracketRange(range.Start, out leftBracket);
                    // The wrapper is the form around "(_b t)".
                    Range outer = rs == null ? null : GetBracketRange(leftBracket, out leftBracket);
                    if (outer != null)
                    {
                        fctb.BeginUpdate();
                        range.BeginUpdate();
                        fctb.BeginAutoUndo();
                        // range is the live selection, so setting tmp's ends places the caret at
                        // the wrapper's end, and Backspace then deletes its closing ")".
                        Range tmp = range;
                        Place end;
                        // Removes the wrapper in reverse order. First its closing ")" just before
                        // its end, then "((_b t)" from its opening bracket. Deleting from the end
                        // first keeps the earlier positions valid.
                        tmp.End = end = outer.End;
                        tmp.Start = end;
                        this.fctb.ProcessKey(Keys.Back);
                        this.fctb.Selection = new Range(fctb, leftBracket, rs.End);
                        this.fctb.ClearSelected();
                        this.fctb.EndAutoUndo();
                        this.fctb.Selection.EndUpdate();
                        this.fctb.EndUpdate();
                    }
                }
            }
            else
            {
                // Inserts the ")" at the end first so that the start position stays valid.
                Range normalized = range.Clone();
                normalized.Normalize();
                this.fctb.BeginUpdate();
                this.fctb.Selection.BeginUpdate();
                this.fctb.BeginAutoUndo();

                this.fctb.Selection.Start = normalized.End;
                this.fctb.InsertText(")");
                this.fctb.Selection.Start = normalized.Start;
                // For a selected "(foo x)" the result is "((_b t)(foo x))"; a bare caret gets
                // "((_b))".
                string insertText = String.Format("(({0}{1})", "_b", normalized.IsEmpty ? "" : " t");
                this.fctb.InsertText(insertText);
                // Leaves the caret at the start of the new wrapper; the edit is one undo step.
                this.fctb.Selection.Start = normalized.Start;

                this.fctb.EndAutoUndo();
                this.fctb.Selection.EndUpdate();
                this.fctb.EndUpdate();
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DocLisp_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (fctb.IsChanged)
            {
                this.Activate();
                DialogResult dr = MessageBox.Show("是否需要保存？", "保存文档", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                // Any answer other than OK cancels the close. OK saves first, and the close goes
                // on only when the text was written.
                if (dr != DialogResult.OK)
                    e.Cancel = true;
                else
                {
                    Save();
                    e.Cancel = fctb.IsChanged;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ToolStripMenuItemCut_Click(object sender, EventArgs e)
        {
            fctb.Cut();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ToolStripMenuItemCopy_Click(object sender, EventArgs e)
        {
            fctb.Copy();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ToolStripMenuItemPaste_Click(object sender, EventArgs e)
        {
            fctb.Paste();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ToolStripMenuItemDelete_Click(object sender, EventArgs e)
        {
            fctb.ClearSelected();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ToolStripMenuItemSelAll_Click(object sender, EventArgs e)
        {
            fctb.SelectAll();
        }

        /// <summary>
        /// Rebuilds the dynamic part of the editor menu for the word under the mouse each time it
        /// opens, and enables Cut, Copy and Delete only with a selection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            bool noSelection = fctb.Selection.IsEmpty;
            ToolStripMenuItemCut.Enabled = !noSelection;
            ToolStripMenuItemCopy.Enabled = !noSelection;
            ToolStripMenuItemDelete.Enabled = !noSelection;
            // Items above toolStripSeparator2, which is first in the designer list, belong to the
            // previous opening and are disposed.
            while (contextMenuStrip1.Items[0] != toolStripSeparator2)
                contextMenuStrip1.Items[0].Dispose();
            toolStripSeparator2.Visible = false;

            var point = fctb.PointToClient(Control.MousePosition);
            Range r = fctb.GetMouseRange(point);
            if (r != null)
            {
                if (!r.IsEmpty)
                {
                    Function func = LastRead.GetFunction(r.Text);
                    if (func != null)
                    {
                        // Known functions and words get a reference search and a jump to their
                        // definition. Items are inserted at index 0, so the last one inserted is
                        // shown first.
                        if (func.style == TextStyleIndex.SYSFUN || func.style == TextStyleIndex.USERFUN || func.style == TextStyleIndex.WORD1)
                        {
                            ToolStripMenuItem item = new ToolStripMenuItem("查找引用");
                            item.Tag = r;
                            item.Click += (s, e_) =>
                            {
                                Range ra = (s as ToolStripMenuItem).Tag as Range;
                                // The search uses the same whole-word, case-insensitive pattern as
                                // HighlightSameWords and runs over all Project.Files.
                                string tarWord = Regex.Escape(ra.Text);
                                string wordPattern = Regex.Replace(fctb.WordPattern, @"[\[\]*]", "");
                                tarWord = @"(^|[^" + wordPattern + @"])(" + tarWord + @")(?=$|[^" + wordPattern + @"])";
                                Regex regex = new Regex(tarWord, RegexOptions.IgnoreCase);
                                FrmMultiSearch.MultiSearch(ra.Text, regex, true, Project.Files);
                            };
                            contextMenuStrip1.Items.Insert(0, item);
                            ToolStripMenuItem item1 = new ToolStripMenuItem("属性");
                            item1.Tag = r;
                            item1.Click += (s, e_) =>
                            {
                                Range ra = ((s as ToolStripMenuItem).Tag as Range);
                                // The name is looked up again when the item is clicked, not when
                                // the menu was built.
                                Function target = LastRead.GetFunction(ra.Text);
                                fctb.Selection = ra;
                                target.GoTo();
                            };
                            contextMenuStrip1.Items.Insert(0, item1);
                            toolStripSeparator2.Visible = true;
                        }
                    }
                    // A word containing DEFUN or DEFMACRO, in any case, offers a properties dialog
                    // for that definition.
                    if (Regex.IsMatch(r.Text.ToUpper(), "(DEFUN|DEFMACRO)"))
                    {
                        ToolStripMenuItem item = new ToolStripMenuItem("复制结构");
                        item.Tag = r.Start;
                        item.Click += (s, e_) =>
                        {
                            // Waits for the background read so that FindBlock walks a tree that
                            // matches the text.
                            WaitRead();
                            var place = (Place)(((s as ToolStripMenuItem).Tag));
                            Tree<LispNode> tree = FindBlock(place, LastRead.Root);
                            string name = TreeCode.GetName(tree);
                            // A defun node needs at least 4 children and a defmacro node at least
                            // 3, and the node must carry data, before FrmFunPropsForm opens.
                            if (name == "defun" && tree.Count < 4)
                            {
                                MainForm.ShowMessage("宏不支持属性");
                                return;
                            }
                            if (name == "defmacro" && tree.Count < 3)
                            {
                                MainForm.ShowMessage("宏不支持属性");
                                return;
                            }
                            if (tree.Data == null)
                            {
                                MainForm.ShowMessage("无函数指针，无法附加属性");
                                return;
                            }
                            FrmFunPropsForm funProps = new FrmFunPropsForm(fctb, tree);
                            funProps.Show(this);
                        };
                        contextMenuStrip1.Items.Insert(0, item);
                        toolStripSeparator2.Visible = true;
                    }
                }
            }
        }
        #region Link
        /// <summary>
        /// Reparses the visible text whenever the tab becomes active.
        /// </summary>
        private void DocLisp_Activated(object sender, EventArgs e)
        {
            Parser.Parse(fctb.VisibleRange);
        }
        #endregion

        #region 多文件支持
        private void 关闭ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void 除此之外全部关闭ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The other documents are collected first and closed afterwards, so DocumentManager is
            // not enumerated while the closes run their FormClosed handlers.
            List<Form> lstFrms = new List<Form>();
            foreach (DocLisp doc in MainForm.Instance.DocumentManager)
                if (doc != this)
                    lstFrms.Add(doc);
            foreach (Form frm in lstFrms)
            {
                frm.Close();
            }
        }

        private void 复制完整路径ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (FileName != null)
                Clipboard.SetText(FileName);
        }

        private void 打开所在的文件夹ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Explorer's /select switch opens the containing folder with the file selected;
            // unsaved documents are ignored.
            if (FileName != null)
                Process.Start("Explorer", String.Format("/select,\"{0}\"", FileName));
        }

        private void fctb_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Right clicks left of LeftOffset, in the margin, open the bookmark menu; the rest
                // of the editor opens the edit menu.
                if (e.X < fctb.LeftOffset)
                    contextMenuStripLeft.Show(fctb, e.Location);
                else
                    contextMenuStrip1.Show(fctb, e.Location);
            }
        }

        #endregion

        #region 左键菜单
        /// <summary>
        /// Line under the mouse when the margin menu opened, or -1; used by the toggle-bookmark
        /// item.
        /// </summary>
        int _left_pos = -1;

        private void 切换书签ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_left_pos == -1)
                return;
            if (fctb.Bookmarks.Contains(_left_pos))
                fctb.UnbookmarkLine(_left_pos);
            else
                fctb.BookmarkLine(_left_pos);
        }

        /// <summary>
        /// Refresh repaints so the removed bookmark marks disappear.
        /// </summary>
        private void 清空书签ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            fctb.Bookmarks.Clear();
            fctb.Refresh();
        }

        /// <summary>
        /// Records the clicked line, then replaces the previous bookmark entries with a list of up
        /// to 30 bookmarks in line order, each jumping to its line.
        /// </summary>
        private void contextMenuStripLeft_Opening(object sender, CancelEventArgs e)
        {
            _left_pos = -1;
            Point point = fctb.PointToClient(Control.MousePosition);
            Place place = fctb.PointToPlace(point);
            _left_pos = place.iLine;
            // Deletes from the bottom up to the last separator, which removes only the entries
            // added by the previous opening.
            for (var i = contextMenuStripLeft.Items.Count - 1; i >= 0; i--)
            {
                if (contextMenuStripLeft.Items[i] is ToolStripSeparator)
                    break;
                contextMenuStripLeft.Items[i].Dispose();
            }

            // The clear item and the separator are shown only when bookmarks exist.
            if (fctb.Bookmarks.Count == 0)
            {
                清空书签ToolStripMenuItem.Visible = false;
                toolStripSeparator4.Visible = false;
            }
            else
            {
                清空书签ToolStripMenuItem.Visible = true;
                toolStripSeparator4.Visible = true;
                int ln = 0;
                foreach (var mark in fctb.Bookmarks.OrderBy(x => x.LineIndex))
                {
                    // ln counts 0 to 29 before the break, so at most 30 entries are listed.
                    if (ln++ == 30)
                        break;
                    string text = fctb[mark.LineIndex].Text.Trim();
                    if (text.Length > 50)
                        text = text.Substring(0, 50) + "...";
                    // Labels are 1-based: line index 9 shows as "10: " followed by at most 50
                    // characters of trimmed text.
                    text = (mark.LineIndex + 1).ToString() + ": " + text;
                    var chk = contextMenuStripLeft.Items.Add(text);
                    chk.Tag = mark.LineIndex;
                    chk.Click += (s, e_) =>
                    {
                        int line = (int)(s as ToolStripItem).Tag;
                        this.GoTo(new Place(0, line));
                    };
                }
            }
        }

        #endregion

        /// <summary>
        /// Tells DocumentManager that this document has closed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DocLisp_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            MainForm.Instance.DocumentManager.RaiseDocumentClosed(MainForm.Instance.DocumentManager, new DocumentCollection.DocumentCollectionEventArgs(this));
        }

        /// <summary>
        /// Releases the autocomplete menu. A project file keeps its parser and shared-table entries
        /// and is passed to Project.AddFile if it has unsaved changes; any other document disposes
        /// its parser and removes LastRead from the shared tables.
        /// </summary>
        private void DocLisp_Disposed(object sender, EventArgs e)
        {
            autocompleteMenu.Dispose();
            if (FileName != null)
            {
                if (Project.IsInPrject(FileName))
                {
                    if (fctb.IsChanged)
                        Project.AddFile(FileName);
                }
                else
                {
                    Parser.Dispose();
                    LastRead.RemoveInAll();
                }
            }
            else
            {
                Parser.Dispose();
                LastRead.RemoveInAll();
            }
        }

        /// <summary>
        /// Rebuilds the function list each time it opens: public functions plus private user
        /// functions, skipping the default style, each jumping to its definition.
        /// </summary>
        private void 函数列表ToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            函数列表ToolStripMenuItem.DropDownItems.Clear();
            if (LastRead == null)
                return;
            var privateUsers = LastRead.DocPrivateUsers;
            // Every private entry with this style is listed, wherever it stands.
            IEnumerable<Function> privateFunctions = privateUsers.Values.Where(_IsUserFunStyle);
            int count = 0;
            bool more = false;
            // Union drops entries that are in both sets.
            foreach (var func in LastRead.DocPublicUsers.Values.Union(privateFunctions))
            {
                if (func.style != TextStyleIndex.DEFAULT)
                {
                    ToolStripMenuItem item = new ToolStripMenuItem();
                    item.Text = func.Name;
                    item.Tag = func.Location;
                    item.ToolTipText = func.ToString();
                    函数列表ToolStripMenuItem.DropDownItems.Add(item);
                    item.Click += (s, e_) =>
                    {
                        var menu = (ToolStripMenuItem)s;
                        Place place = (Place)menu.Tag;
                        fctb.Selection = new Range(fctb, place, place);
                        fctb.DoSelectionVisible();
                    };
                    // The test runs after the item is added, so 51 items are listed before the
                    // disabled "..." entry goes to the top.
                    if (count++ == 50)
                    {
                        more = true;
                        break;
                    }
                }
            }
            if (more)
            {
                ToolStripMenuItem item = new ToolStripMenuItem();
                item.Text = "...";
                item.Enabled = false;
                函数列表ToolStripMenuItem.DropDownItems.Insert(0, item);
            }
        }
        /// <summary>
        /// Disposes the designer components together with the form.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Finishes setup once the handle exists: sets Key, creates an empty LastRead and the
        /// parser, the word pattern, the hotkeys and the autocomplete menu.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DocLisp_Load(object sender, EventArgs e)
        {
            // Gives an unsaved document a Key that no other open window has.
            stFsHandle = this.Handle.ToString();
            // An empty Read keeps LastRead non-null before the first background read finishes.
            LastRead = new Read(Key, null);

            // A word may have runs of < or > on either side and must start with a letter, '_' or
            // one of &~$@%. For example "<foo>" and "$bar1" each match as one word.
            fctb.WordPattern = @"[<>]*[&~$@%A-Za-z_][_0-9A-Za-z]*[<>]*";

            // Maps Ctrl+9, Ctrl+B and Ctrl+Enter to the actions that fctb_CustomAction handles.
            fctb.HotkeysMapping[Keys.D9 | Keys.Control] = FCTBAction.CustomAction1;

            fctb.HotkeysMapping[Keys.B | Keys.Control] = FCTBAction.CustomAction2;

            fctb.HotkeysMapping[Keys.Enter | Keys.Control] = FCTBAction.CustomAction4;

            Parser = new LispParser(this);
            Parser.KeyCheckClass = LastRead;
            autocompleteMenu = new FastColoredTextBoxNS.AutocompleteMenu(fctb);
            autocompleteMenu.ToolTipDuration = int.MaxValue;
            // With AutoShow off, the menu opens only when UpdateAutocomplete calls Show.
            autocompleteMenu.AutoShow = false;
            autocompleteMenu.AllowTabKey = true;
            autocompleteMenu.ImageList = MainForm.Instance.imageList;

            // Changing the background image later raises MainForm.ExitIfNotReady;
            // TextChangedDelayed raises isInitializing around its own changes.
            fctb.BackgroundImageChanged += MainForm.ExitIfNotReady;
            fctb.MouseUp += fctb_MouseUp;
        }

        /// <summary>
        /// Records the caret position after each mouse click.
        /// </summary>
        private void fctb_MouseUp(object sender, MouseEventArgs e)
        {
            MainForm.AddCursor(this);
        }

        /// <summary>
        /// Designer-built layout. toolStripSeparator2 is the first edit-menu item and
        /// toolStripSeparator4 the last margin-menu item, the boundaries the Opening handlers rely
        /// on. All fctb and form events are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocLisp));
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItemCut = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItemSelAll = new System.Windows.Forms.ToolStripMenuItem();
            this.fctb = new LispTextBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.函数列表ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuTabPage = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.关闭ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.除此之外全部关闭ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.复制完整路径ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.打开所在的文件夹ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripLeft = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.切换书签ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.清空书签ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fctb)).BeginInit();
            this.fctb.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.contextMenuTabPage.SuspendLayout();
            this.contextMenuStripLeft.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator2,
            this.ToolStripMenuItemCut,
            this.ToolStripMenuItemCopy,
            this.ToolStripMenuItemPaste,
            this.ToolStripMenuItemDelete,
            this.toolStripSeparator1,
            this.ToolStripMenuItemSelAll});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(101, 126);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(97, 6);
            // 
            // ToolStripMenuItemCut
            // 
            this.ToolStripMenuItemCut.Image = global::Jalvimex.LispEdit.Properties.Resources._16__1_;
            this.ToolStripMenuItemCut.Name = "ToolStripMenuItemCut";
            this.ToolStripMenuItemCut.Size = new System.Drawing.Size(100, 22);
            this.ToolStripMenuItemCut.Text = "剪切";
            this.ToolStripMenuItemCut.Click += new System.EventHandler(this.ToolStripMenuItemCut_Click);
            // 
            // ToolStripMenuItemCopy
            // 
            this.ToolStripMenuItemCopy.Image = global::Jalvimex.LispEdit.Properties.Resources._16__15_;
            this.ToolStripMenuItemCopy.Name = "ToolStripMenuItemCopy";
            this.ToolStripMenuItemCopy.Size = new System.Drawing.Size(100, 22);
            this.ToolStripMenuItemCopy.Text = "复制";
            this.ToolStripMenuItemCopy.Click += new System.EventHandler(this.ToolStripMenuItemCopy_Click);
            // 
            // ToolStripMenuItemPaste
            // 
            this.ToolStripMenuItemPaste.Image = global::Jalvimex.LispEdit.Properties.Resources._16__3_;
            this.ToolStripMenuItemPaste.Name = "ToolStripMenuItemPaste";
            this.ToolStripMenuItemPaste.Size = new System.Drawing.Size(100, 22);
            this.ToolStripMenuItemPaste.Text = "粘贴";
            this.ToolStripMenuItemPaste.Click += new System.EventHandler(this.ToolStripMenuItemPaste_Click);
            // 
            // ToolStripMenuItemDelete
            // 
            this.ToolStripMenuItemDelete.Image = global::Jalvimex.LispEdit.Properties.Resources._16__14_;
            this.ToolStripMenuItemDelete.Name = "ToolStripMenuItemDelete";
            this.ToolStripMenuItemDelete.Size = new System.Drawing.Size(100, 22);
            this.ToolStripMenuItemDelete.Text = "删除";
            this.ToolStripMenuItemDelete.Click += new System.EventHandler(this.ToolStripMenuItemDelete_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(97, 6);
            // 
            // ToolStripMenuItemSelAll
            // 
            this.ToolStripMenuItemSelAll.Name = "ToolStripMenuItemSelAll";
            this.ToolStripMenuItemSelAll.Size = new System.Drawing.Size(100, 22);
            this.ToolStripMenuItemSelAll.Text = "全选";
            this.ToolStripMenuItemSelAll.Click += new System.EventHandler(this.ToolStripMenuItemSelAll_Click);
            // 
            // fctb
            // 
            this.fctb.AutoCompleteBracketsList = new char[] {
        '(',
        ')',
        '{',
        '}',
        '[',
        ']',
        '\"',
        '\"',
        '\'',
        '\''};
            this.fctb.AutoIndentExistingLines = false;
            this.fctb.AutoScrollMinSize = new System.Drawing.Size(0, 16);
            this.fctb.BackBrush = null;
            this.fctb.BackgroundImage = global::Jalvimex.LispEdit.Properties.Resources._256色_56_比奇;
            this.fctb.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.fctb.CharHeight = 16;
            this.fctb.CharWidth = 8;
            this.fctb.CommentPrefix = ";";
            this.fctb.Controls.Add(this.menuStrip1);
            this.fctb.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.fctb.DisabledColor = System.Drawing.Color.Empty;
            this.fctb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fctb.IsReplaceMode = false;
            this.fctb.Location = new System.Drawing.Point(0, 0);
            this.fctb.Name = "fctb";
            this.fctb.Paddings = new System.Windows.Forms.Padding(0);
            this.fctb.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(155)))));
            this.fctb.ShowFoldingLines = true;
            this.fctb.Size = new System.Drawing.Size(572, 340);
            this.fctb.TabIndex = 0;
            this.fctb.TabLength = 2;
            this.fctb.WordWrap = true;
            this.fctb.WordWrapIndent = 2;
            this.fctb.Zoom = 100;
            this.fctb.ToolTipNeeded += new System.EventHandler<FastColoredTextBoxNS.ToolTipNeededEventArgs>(this.fctb_ToolTipNeeded);
            this.fctb.HintClick += new System.EventHandler<FastColoredTextBoxNS.HintClickEventArgs>(this.hint1_HintClick);
            this.fctb.TextChanged += new System.EventHandler<FastColoredTextBoxNS.TextChangedEventArgs>(this.fctb_TextChanged);
            this.fctb.VisibleRangeChanged += new System.EventHandler(this.fctb_VisibleRangeChanged);
            this.fctb.TextChangedDelayed += new System.EventHandler<FastColoredTextBoxNS.TextChangedEventArgs>(this.fctb_TextChangedDelayed);
            this.fctb.SelectionChangedDelayed += new System.EventHandler(this.fctb_SelectionChangedDelayed);
            this.fctb.CustomAction += new System.EventHandler<FastColoredTextBoxNS.CustomActionEventArgs>(this.fctb_CustomAction);
            this.fctb.DoubleClick += new System.EventHandler(this.fctb_DoubleClick);
            this.fctb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.fctb_KeyDown);
            this.fctb.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fctb_MouseDown);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.函数列表ToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(572, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.Visible = false;
            // 
            // 函数列表ToolStripMenuItem
            // 
            this.函数列表ToolStripMenuItem.Name = "函数列表ToolStripMenuItem";
            this.函数列表ToolStripMenuItem.Size = new System.Drawing.Size(68, 20);
            this.函数列表ToolStripMenuItem.Text = "函数列表";
            this.函数列表ToolStripMenuItem.DropDownOpening += new System.EventHandler(this.函数列表ToolStripMenuItem_DropDownOpening);
            // 
            // contextMenuTabPage
            // 
            this.contextMenuTabPage.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.关闭ToolStripMenuItem,
            this.除此之外全部关闭ToolStripMenuItem,
            this.toolStripSeparator3,
            this.复制完整路径ToolStripMenuItem,
            this.打开所在的文件夹ToolStripMenuItem});
            this.contextMenuTabPage.Name = "contextMenuTabPage";
            this.contextMenuTabPage.Size = new System.Drawing.Size(191, 98);
            // 
            // 关闭ToolStripMenuItem
            // 
            this.关闭ToolStripMenuItem.Name = "关闭ToolStripMenuItem";
            this.关闭ToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl-F4";
            this.关闭ToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.关闭ToolStripMenuItem.Text = "关闭";
            this.关闭ToolStripMenuItem.Click += new System.EventHandler(this.关闭ToolStripMenuItem_Click);
            // 
            // 除此之外全部关闭ToolStripMenuItem
            // 
            this.除此之外全部关闭ToolStripMenuItem.Name = "除此之外全部关闭ToolStripMenuItem";
            this.除此之外全部关闭ToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.除此之外全部关闭ToolStripMenuItem.Text = "除此之外全部关闭";
            this.除此之外全部关闭ToolStripMenuItem.Click += new System.EventHandler(this.除此之外全部关闭ToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(187, 6);
            // 
            // 复制完整路径ToolStripMenuItem
            // 
            this.复制完整路径ToolStripMenuItem.Name = "复制完整路径ToolStripMenuItem";
            this.复制完整路径ToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.复制完整路径ToolStripMenuItem.Text = "复制完整路径";
            this.复制完整路径ToolStripMenuItem.Click += new System.EventHandler(this.复制完整路径ToolStripMenuItem_Click);
            // 
            // 打开所在的文件夹ToolStripMenuItem
            // 
            this.打开所在的文件夹ToolStripMenuItem.Name = "打开所在的文件夹ToolStripMenuItem";
            this.打开所在的文件夹ToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.打开所在的文件夹ToolStripMenuItem.Text = "打开所在的文件夹";
            this.打开所在的文件夹ToolStripMenuItem.Click += new System.EventHandler(this.打开所在的文件夹ToolStripMenuItem_Click);
            // 
            // contextMenuStripLeft
            // 
            this.contextMenuStripLeft.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.切换书签ToolStripMenuItem,
            this.清空书签ToolStripMenuItem,
            this.toolStripSeparator4});
            this.contextMenuStripLeft.Name = "contextMenuStripLeft";
            this.contextMenuStripLeft.Size = new System.Drawing.Size(125, 54);
            this.contextMenuStripLeft.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripLeft_Opening);
            // 
            // 切换书签ToolStripMenuItem
            // 
            this.切换书签ToolStripMenuItem.Name = "切换书签ToolStripMenuItem";
            this.切换书签ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.切换书签ToolStripMenuItem.Text = "切换书签";
            this.切换书签ToolStripMenuItem.Click += new System.EventHandler(this.切换书签ToolStripMenuItem_Click);
            // 
            // 清空书签ToolStripMenuItem
            // 
            this.清空书签ToolStripMenuItem.Name = "清空书签ToolStripMenuItem";
            this.清空书签ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.清空书签ToolStripMenuItem.Text = "清空书签";
            this.清空书签ToolStripMenuItem.Click += new System.EventHandler(this.清空书签ToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(121, 6);
            // 
            // DocLisp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(572, 340);
            this.Controls.Add(this.fctb);
            this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Document;
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "DocLisp";
            this.TabPageContextMenuStrip = this.contextMenuTabPage;
            this.Text = "Form1";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Activated += new System.EventHandler(this.DocLisp_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DocLisp_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DocLisp_FormClosed);
            this.Load += new System.EventHandler(this.DocLisp_Load);
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fctb)).EndInit();
            this.fctb.ResumeLayout(false);
            this.fctb.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.contextMenuTabPage.ResumeLayout(false);
            this.contextMenuStripLeft.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
