/*
 * Pins the right result of faults in the Lisp reader, snippet lookup, search panes, plug-ins and
 * helper controls. Each test sets up its own input and checks one outcome. RegressionTests needs
 * no window: it drives Read, the reader that fills Errors, Root and the tables of public names,
 * along with hex decoding and folder copying. RegressionUiTests joins the shared App collection
 * and runs on the UI thread through the fixture. It reaches private fields and methods by
 * reflection where there is no public way in, and closes or removes the documents, panes and menu
 * items it adds, so later tests in the collection find the main form as it was.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using FastColoredTextBoxNS;
using Jalvimex.LispEdit;
using Jalvimex.Net;
using Jalvimex.WinForm;
using Plugin_altalix;
using Xunit;

namespace LispEdit.Tests
{
    // Each test shows the right result of a mended fault.
    public class RegressionTests
    {
        [Fact]
        public void LowercaseHexDecodes()
        {
            // Hex letters must decode in either case: "0aBf" gives 0x0a and 0xbf.
            Assert.Equal(new byte[] { 0x0a, 0xbf }, CryptoService.HexStringToByteArray("0aBf"));
        }

        [Fact]
        public void ReaderHonoursEscapedQuotes()
        {
            // The first Lisp line is (setq s "\""), a string holding one escaped quote. If the
            // escape were taken as the closing quote, the string would run on through the next
            // line, and n would never be read as a name.
            var read = new Read("escapes.lsp", new[] { "(setq s \"\\\"\")", "(setq n 1)" });
            read.ReadToEnd();
            Assert.Empty(read.Errors);
            // DocPublicUsers keys the names the document defines, so n appears only if the second
            // line was read as code.
            Assert.Contains("n", read.DocPublicUsers.Keys);
        }

        // ReadNext: after "(", ")", "'" and a ";" comment the next character is read afresh.
        [Fact]
        public void ReaderReadsTheCharacterAfterBracketsQuotesAndComments()
        {
            // The lines cover a quote before a list, a ";" comment up to the end of the line, a
            // list whose head is a list, and "list(" written with no space.
            var read = new Read("brackets.lsp", new[] { "(setq l '(1 2)) ; c", "(setq n ((lambda (x) x) 1))", "(setq m (list(car l)))" });
            read.ReadToEnd();
            Assert.Empty(read.Errors);
            Assert.Contains("n", read.DocPublicUsers.Keys);
            // A bracket right after a name opens a list of its own.
            Assert.Equal(2, read.Root.Last[2].Count);
        }

        [Fact]
        public void BlockCommentDescriptionLosesItsMarkers()
        {
            // A block comment in ";|" and "|;" just above the defun is expected to become f's
            // description with both markers stripped.
            var read = new Read("comment.lsp", new[] { ";|说明|;", "(defun f (a) a)" });
            read.ReadToEnd();
            Assert.Equal("说明", read.DocPublicUsers["f"].Description);
        }

        [Fact]
        public void SnippetDescriptionFilesAreNotOfferedAsSnippets()
        {
            // Writes a snippet pair into the SnippetAutocompleteItem.code folder beside the
            // assembly. The name is chosen so that the prefix "zqs" matches only this pair.
            string file = Path.Combine(Path.GetDirectoryName(typeof(DocLisp).Assembly.Location), "SnippetAutocompleteItem.code", "zqslip");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file + ".lsp", "(princ)", Encoding.Default);
            File.WriteAllText(file + ".txt", "打印", Encoding.Default);
            try
            {
                // Exactly one item is expected for the pair, shown by the text of its .txt file;
                // the .txt file itself must not turn up as a second snippet.
                Assert.Equal(new[] { "打印" }, Jalvimex.LispEdit.SnippetAutocompleteItem.GetSnippet("zqs").Select(i => i.ToString()).ToArray());
            }
            finally
            {
                // Deleted in finally, so a failed assert leaves no stray snippet for later runs;
                // the folder itself stays.
                File.Delete(file + ".lsp");
                File.Delete(file + ".txt");
            }
        }

        // Documents parse on their own threads and all register in Read.AllPublicUsers.
        [Fact]
        public void ParsesOnSeveralThreadsShareThePublicTable()
        {
            // Written from the worker threads and read only after every Join; if several threads
            // fail, the last exception written is the one kept.
            Exception error = null;
            // Four threads each run 20000 rounds. Keys cycle through 50 names per thread
            // ("race0_0" up to "race0_49"), so the same entries are added and removed again and
            // again while the other threads do the same on theirs.
            var threads = Enumerable.Range(0, 4).Select(t => new System.Threading.Thread(() =>
            {
                try
                {
                    for (int i = 0; i < 20000; i++)
                    {
                        string key = "race" + t + "_" + i % 50;
                        // Null lines: the object only registers and looks up names and never reads
                        // text.
                        var read = new Read(key, null);
                        // Add, lookup and remove on the shared table interleave with the other
                        // threads; a race shows up as an exception caught into error, or as a
                        // thread that does not finish.
                        read.AddToAll(key);
                        read.GetFunction("race");
                        read.RemoveInAll();
                    }
                }
                catch (Exception e) { error = e; }
            })).ToList();
            threads.ForEach(t => t.Start());
            // Join(60000) returns false for a thread still running after 60 s, so a hang fails the
            // test instead of stalling the run.
            Assert.All(threads, t => Assert.True(t.Join(60000)));
            Assert.Null(error);
        }

        [Fact]
        public void DebugWrapperWritesFileLineAndColumn()
        {
            var read = new Read("debug.lsp", new[] { "(setq a 1)", "  (cond (a (princ a)))" });
            read.ReadToEnd();
            // Each top-level form and each call in a cond branch is expected to be wrapped as
            // (#debug 0x#id 0x2 line column form), with numbers in hex. Lines count from 0, and
            // the column is the index just after the opening bracket: "(setq" gives 0x1, "  (cond"
            // gives 0x3, and "(princ" at index 11 gives 0xC. The branch comes back written as "(
            // a".
            Assert.Equal("(#debug 0x#id 0x2 0x0 0x1 (setq a 1))\n(#debug 0x#id 0x2 0x1 0x3 (cond ( a (#debug 0x#id 0x2 0x1 0xC (princ a)))))\n",
                read.Root.GetCode(2));
        }

        [Fact]
        public void CopyFolderCopiesSubfoldersAndFiles()
        {
            // A random folder under the temp path; the target is its sibling with "copy" added to
            // the name.
            string from = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string to = from + "copy";
            Directory.CreateDirectory(Path.Combine(from, "sub"));
            File.WriteAllText(Path.Combine(from, "a.lsp"), "(princ)");
            File.WriteAllText(Path.Combine(from, "sub", "b.lsp"), "(princ 2)");
            // The b.lsp file in "sub" shows that the copy goes into subfolders.
            DirFile.CopyFolder(from, to);
            Assert.Equal("(princ)", File.ReadAllText(Path.Combine(to, "a.lsp")));
            Assert.Equal("(princ 2)", File.ReadAllText(Path.Combine(to, "sub", "b.lsp")));
        }
    }

    [Collection("App")]
    public class RegressionUiTests
    {
        /// <summary>
        /// Private instance members are reached by reflection in the tests below.
        /// </summary>
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        private readonly AppFixture fx;
        public RegressionUiTests(AppFixture fx) { this.fx = fx; }

        /// <summary>
        /// Find with true searches nested containers too; [0] throws if no control has that name.
        /// </summary>
        private static void Click(Control form, string button)
        {
            ((Button)form.Controls.Find(button, true)[0]).PerformClick();
        }

        // Runs the search and returns the result pane that it opened, with its lines.
        private DockMultiSearch NewPane(Action search, out IList<string> lines)
        {
            // A snapshot of the result panes, so the pane opened by the search is found by
            // difference; Single fails if the search opened no pane or more than one.
            DockMultiSearch[] before = fx.Main.dockPanel1.Contents.OfType<DockMultiSearch>().ToArray();
            search();
            DockMultiSearch pane = fx.Main.dockPanel1.Contents.OfType<DockMultiSearch>().Except(before).Single();
            lines = pane.Controls.OfType<FastColoredTextBox>().Single().Lines;
            return pane;
        }

        /// <summary>
        /// Collects, in order, the characters of the line that the predicate picks, e.g. the run of
        /// characters that carry a highlight style.
        /// </summary>
        private static string Marked(Line line, Func<FastColoredTextBoxNS.Char, bool> marked)
        {
            return new string(line.Where(marked).Select(ch => ch.c).ToArray());
        }

        // Starts a plug-in for one test and takes its menu items away afterwards.
        private void WithPlugin(Plugin plugin, Action<ToolStripMenuItem[]> test)
        {
            // Menu items are found by difference from this snapshot; the finally block removes
            // them even when the test fails, so the next plug-in started sees the menu as before.
            // The plug-in object itself is not stopped.
            ToolStripItemCollection menu = fx.Main.插件PToolStripMenuItem.DropDownItems;
            ToolStripItem[] before = menu.Cast<ToolStripItem>().ToArray();
            plugin.Start();
            ToolStripItem[] added = menu.Cast<ToolStripItem>().Except(before).ToArray();
            try
            {
                test(added.OfType<ToolStripMenuItem>().ToArray());
            }
            finally
            {
                foreach (ToolStripItem item in added)
                    menu.Remove(item);
            }
        }

        [Fact]
        public void FunctionPropertiesGroupUndeclaredSetqAndOkWritesParametersSlashLocals()
        {
            fx.Ui(() =>
            {
                // d is set by setq but is neither a parameter nor a local.
                DocLisp doc = fx.OpenText("(defun f (a b / c) (setq c 1 d 2))");
                // Waits for the background parse, so LastRead.Root holds the defun.
                doc.WaitRead();
                // Place(1, 0) lies just inside the defun's opening bracket, so FindBlock returns
                // the defun block.
                var form = new FrmFunPropsForm(doc.Editor, DocLisp.FindBlock(new Place(1, 0), doc.LastRead.Root));
                form.Show(doc);
                var list = (ListView)form.Controls.Find("listView1", true)[0];
                ListViewItem d = list.Items.Cast<ListViewItem>().Single(i => i.Text == "d");
                // The undeclared d is expected in the first group.
                Assert.Equal(0, list.Groups.IndexOf(d.Group));
                d.Checked = true;
                Click(form, "buttonYes");
                // Once d is checked and OK pressed, d is appended after the existing local c.
                Assert.Equal("(defun f (a b / c d) (setq c 1 d 2))", doc.Editor.Text);
                AppFixture.Close(doc);
            });
        }

        [Fact]
        public void SameWordIsMarkedAndItsReferencesFoundInsideLongerLines()
        {
            fx.Ui(() =>
            {
                DocLisp doc = fx.OpenText("(setq slipref 1)\n(setq y (+ slipref 1) z slipref2)");
                doc.WaitRead();
                LispTextBox box = doc.Editor;
                AppFixture.Select(box, 6, 0, 13, 0);
                // Gives the same-word marking time to run before the styles are read.
                AppFixture.Pump(300);
                var same = (StyleIndex)typeof(DocLisp).GetField("highlightStyleIndex", Private).GetValue(doc);
                Assert.Equal("slipref", Marked(box[1], ch => (ch.style & same) != 0));

                // A right click on the global variable offers "查找引用".
                Point point = box.PlaceToPoint(new Place(8, 0));
                Cursor.Position = box.PointToScreen(point);
                // OnMouseDown is protected on Control, so it is invoked by reflection to stand in
                // for a right button press at the word.
                typeof(Control).GetMethod("OnMouseDown", Private).Invoke(box, new object[] { new MouseEventArgs(MouseButtons.Right, 1, point.X, point.Y, 0) });
                ContextMenuStrip menu = (ContextMenuStrip)typeof(DocLisp).GetField("contextMenuStrip1", Private).GetValue(doc);
                IList<string> lines;
                DockMultiSearch pane = NewPane(() => menu.Items.Cast<ToolStripItem>().Single(i => i.Text == "查找引用").PerformClick(), out lines);
                // The context menu is closed after the click so it does not stay open for later
                // tests.
                menu.Close();
                // Hits are listed as "  行：" followed by the line number counted from 1 and the
                // whole text of that line.
                Assert.Contains("  行：2 (setq y (+ slipref 1) z slipref2)", lines);
                pane.Close();
                doc.Close();
            });
        }

        [Fact]
        public void FolderSearchFindsLspAndTxtFiles()
        {
            string dir = Path.Combine(fx.Folder, "search-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "a.lsp"), "(setq slipdir 1)", Encoding.Default);
            File.WriteAllText(Path.Combine(dir, "b.txt"), "slipdir", Encoding.Default);
            fx.Ui(() =>
            {
                var form = new FrmMultiSearch("slipdir");
                // The private searchDir is set so that the folder search covers only this test's
                // folder.
                typeof(FrmMultiSearch).GetField("searchDir", Private).SetValue(form, dir);
                form.Show(fx.Main);
                IList<string> lines;
                DockMultiSearch pane = NewPane(() => Click(form, "buttonFolder"), out lines);
                // Two hits in two files: the summary shows that both the .lsp and the .txt file
                // were searched.
                Assert.Equal("一共找到结果：2 次，源文件结果：2 处。", lines[0]);
                pane.Close();
            });
        }

        [Fact]
        public void ResultPaneKeepsHeadersAndHitsApartAndMarksTheMatch()
        {
            fx.Ui(() =>
            {
                string file = fx.WriteFile("(princ)\n(setq a (slipfind))");
                IList<string> lines;
                DockMultiSearch pane = NewPane(() => FrmMultiSearch.MultiSearch("slipfind", new Regex("slipfind"), false, new[] { file }), out lines);
                Assert.EndsWith("：slipfind", pane.Text);
                // The first three lines are expected to be the summary, the header for the file,
                // then the hit, each on its own line.
                Assert.Equal(new[] { "一共找到结果：1 次，源文件结果：1 处。", "在源文件：" + file + "中，找到1处。", "  行：2 (setq a (slipfind))" }, lines.Take(3));
                Line hit = pane.Controls.OfType<FastColoredTextBox>().Single()[2];
                // On the hit line, only the matched word carries HIGHLIGHT1, not the "  行：2"
                // prefix.
                Assert.Equal("slipfind", Marked(hit, ch => ch.textStyle == TextStyleIndex.HIGHLIGHT1));
                pane.Close();
            });
        }

        [Fact]
        public void ProjectAddFileParsesLspFiles()
        {
            fx.Ui(() =>
            {
                string file = fx.WriteFile("(defun slipproject () 1)");
                // Clears the last message, so fx.Message afterwards can only come from AddFile.
                MainForm.ShowMessage("");
                Project.AddFile(file);
                // AllPublicUsers is keyed by file path; the defun's name shows that the file was
                // parsed.
                Assert.Contains("slipproject", Read.AllPublicUsers[file].Keys);
                Assert.NotEqual("错误打开", fx.Message);
            });
        }

        [Fact]
        public void PasteAsStringModeZeroEscapesLineBreaksAndModeOneKeepsThem()
        {
            fx.Ui(() =>
            {
                DocLisp doc = fx.OpenText("");
                Clipboard.SetText("a\r\nb");
                doc.PasteAsString(0);
                // Mode 0 gives one quoted line with the line break written as \n.
                Assert.Equal(new[] { "\"a\\nb\"" }, doc.Editor.Lines);
                doc.Editor.Text = "";
                doc.PasteAsString(1);
                // Mode 1 quotes the text but keeps the line break, giving two lines.
                Assert.Equal(new[] { "\"a", "b\"" }, doc.Editor.Lines);
                AppFixture.Close(doc);
            });
        }

        [Fact]
        public void BreakpointOnThenOffGivesBackTheText()
        {
            fx.Ui(() =>
            {
                DocLisp doc = fx.OpenText("(princ x)");
                // Selects the x at columns 7 to 8.
                AppFixture.Select(doc.Editor, 7, 0, 8, 0);
                doc.AddBreckPoint();
                AppFixture.Pump(100);
                // The breakpoint wraps the selection as ((_b t)x).
                Assert.Equal("(princ ((_b t)x))", doc.Editor.Text);
                // Column 10 falls inside the inserted "_b", so the second call finds the
                // breakpoint and removes it.
                AppFixture.Select(doc.Editor, 10, 0, 10, 0);
                doc.AddBreckPoint();
                Assert.Equal("(princ x)", doc.Editor.Text);
                AppFixture.Close(doc);
            });
        }

        [Fact]
        public void CleanEndBlankAddsNoLastLine()
        {
            fx.Ui(() =>
            {
                DocLisp doc = fx.OpenText("(princ)  \n(setq a 1)\t");
                doc.CleanEndBlank();
                // Exactly two lines are expected: the cleanup trims the ends and appends no empty
                // line.
                Assert.Equal(new[] { "(princ)", "(setq a 1)" }, doc.Editor.Lines);
                AppFixture.Close(doc);
            });
        }

        [Fact]
        public void F8TwiceShowsOneProjectPanel()
        {
            fx.Ui(() => WithPlugin(new PluginMain.PluginMain(), items =>
            {
                ToolStripMenuItem f8 = items.Single(i => i.ShortcutKeys == Keys.F8);
                // Counted before the first press, because other tests may already have added
                // project panels.
                int panels = fx.Main.dockPanel1.Contents.OfType<PluginMain.ProjectManage>().Count();
                f8.PerformClick();
                // Last is the panel that the first press added.
                PluginMain.ProjectManage panel = fx.Main.dockPanel1.Contents.OfType<PluginMain.ProjectManage>().Last();
                f8.PerformClick();
                // The second press adds no panel and leaves the first one visible.
                Assert.Equal(panels + 1, fx.Main.dockPanel1.Contents.OfType<PluginMain.ProjectManage>().Count());
                Assert.True(panel.Visible);
                panel.Close();
            }));
        }

        [Fact]
        public void SnippetEditorOkWithAnEmptyFieldStaysOpen()
        {
            string folder = Path.Combine(fx.Folder, "snippets-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            fx.Ui(() => WithPlugin(new altalixPlugin(), items =>
            {
                // Points the plug-in at an empty folder, so any file written by OK would show up
                // in the check at the end.
                altalixPlugin.pSnippetPath = folder;
                altalixPlugin.pInFilenameSnippet = "";
                Form3 editor = altalixPlugin.pf代码片段编辑器;
                ToolStripItemCollection bar = ((ToolStrip)editor.Controls.Find("ToolStrip1", true)[0]).Items;
                var seen = new List<string>();
                // Two runs, each leaving one field empty: first an empty keyword with code "(b)",
                // then keyword "k" with no code.
                foreach (string keyword in new[] { "", "k" })
                {
                    // Polls until the editor is visible, that is inside the modal loop that
                    // sub进入片段编辑器 opens; disposing itself on that tick makes the step run once.
                    var timer = new Timer { Interval = 50 };
                    timer.Tick += (s, e) =>
                    {
                        if (!editor.Visible)
                            return;
                        timer.Dispose();
                        editor.pb确定 = true; // as an earlier OK leaves it
                        bar["ToolStripButton1确定"].PerformClick();
                        // "True False" is expected: the editor stays open and OK clears the flag.
                        seen.Add(editor.Visible + " " + editor.pb确定);
                        // Cancel closes the editor, so sub进入片段编辑器 returns and the next run can
                        // start.
                        bar["ToolStripButton2取消"].PerformClick();
                    };
                    timer.Start();
                    altalixPlugin.sub进入片段编辑器(keyword, "", keyword == "" ? "(b)" : "");
                }
                Assert.Equal(new[] { "True False", "True False" }, seen);
                // Neither refused OK wrote a file.
                Assert.Empty(Directory.GetFiles(folder));
            }));
        }

        /// <summary>
        /// A control with a text box, a check box and a combo box, each named so the serializer can
        /// key their state.
        /// </summary>
        public class SavedPanel : UserControl
        {
            public TextBox box = new TextBox { Name = "box" };
            public CheckBox check = new CheckBox { Name = "check" };
            public ComboBox history = new ComboBox { Name = "history" };
            public SavedPanel() { Name = "panel"; Controls.Add(box); Controls.Add(check); Controls.Add(history); }
        }

        [Fact]
        public void ControlStateWithACheckBoxIsReadBackFromWhereItIsSavedAndHistoryIsCapped()
        {
            fx.Ui(() =>
            {
                var panel = new SavedPanel();
                // Deletes the state saved for this type at the path built from the Xml folder and
                // the type's full name, so an earlier run cannot supply the values.
                File.Delete(PathHelp.GetObjPath(panel, @"Xml\" + typeof(SavedPanel).FullName + ".xml"));
                new ControlSerializer(panel, false);
                panel.CreateControl();
                // Reading Handle forces the window to exist; the checks after Dispose and after
                // the second Handle expect the state to be saved and read back by then.
                IntPtr handle = panel.Handle;
                panel.box.Text = "saved";
                panel.check.Checked = true;
                // The cap is MaxDropDownItems but no less than 5; with the combo box default of 8,
                // eight old entries are added.
                int cap = Math.Max(panel.history.MaxDropDownItems, 5);
                for (int i = 0; i < cap; i++)
                    panel.history.Items.Add("old" + i);
                panel.history.Text = "new";
                panel.Dispose();
                // Reads the saved value by type and "control.Property" key; "none" would mean
                // nothing was saved.
                Assert.Equal("saved", ControlSerializer.GetValue(typeof(SavedPanel), "box.Text", "none"));
                // With 8 old entries plus "new", "new" is expected first and the count to stay at
                // 8, so one old entry was dropped.
                Assert.Equal("new", panel.history.Items[0]);
                Assert.Equal(cap, panel.history.Items.Count);
                var again = new SavedPanel();
                new ControlSerializer(again, false);
                IntPtr handle2 = again.Handle;
                // A fresh panel gets the check box state and the history back from the saved file.
                Assert.True(again.check.Checked);
                Assert.Equal("new", again.history.Items[0]);
                again.Dispose();
            });
        }

        [Fact]
        public void PopupRaisesClosing()
        {
            fx.Ui(() =>
            {
                var popup = new PopupControlHost(new Label { Text = "popup" });
                bool closing = false;
                popup.Closing += (s, e) => closing = true;
                popup.Show(fx.Main);
                // Lets the popup show before it is closed.
                AppFixture.Pump(100);
                popup.Close();
                Assert.True(closing);
            });
        }
    }
}
