/*
 * Tests the main window's menu commands end to end. A test opens text as a document through the
 * fixture, clicks a menu item found by name, and checks the editor text, the status-bar message, a
 * written file or a dialog that the command opened. Blocking file dialogs are answered by a timer
 * whose ticks run inside their modal loop, and dialogs that stay open are found through
 * Application.OpenForms and their controls by name. Commands that need a CAD program are checked
 * only for the message they give when none runs. All steps run on the fixture's UI thread.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using FastColoredTextBoxNS;
using Jalvimex.LispEdit;
using Xunit;

namespace LispEdit.Tests
{
    // The main window's commands for the tasks that nothing else starts.
    [Collection("App")]
    public class CommandTests
    {
        private readonly AppFixture fx;

        public CommandTests(AppFixture fx)
        {
            this.fx = fx;
        }

        /// <summary>
        /// PerformClick raises the item's Click event synchronously, so the test can assert right
        /// after the call; Menu finds the item at any depth.
        /// </summary>
        private void Click(string name)
        {
            fx.Menu(name).PerformClick();
        }

        private static T OpenForm<T>() where T : Form
        {
            // The last open form of the type is taken as the one the command just showed.
            return Application.OpenForms.OfType<T>().Last();
        }

        private static T Child<T>(Control parent, string name) where T : Control
        {
            // Find with true also searches nested containers; Single fails the test when the name
            // is missing or repeated.
            return (T)parent.Controls.Find(name, true).Single();
        }

        // Answers the next file dialog as a user would: types the path and presses Save or Open.
        private static void AnswerFileDialog(string path)
        {
            // Call this before the click that opens the dialog: ShowDialog blocks, but the timer's
            // ticks still run in its modal loop. Every 200 ms it looks for a modal form with a
            // combo box.
            Timer timer = new Timer { Interval = 200 };
            int ticks = 0;
            timer.Tick += (s, e) =>
            {
                Form dlg = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Controls.OfType<ComboBox>().Any());
                // After 25 ticks, about 5 seconds, without a dialog the timer stops and answers
                // nothing.
                if (dlg == null && ++ticks < 25)
                    return;
                timer.Stop();
                timer.Dispose();
                if (dlg == null)
                    return;
                // The editable combo box, with DropDown style, takes the path; the button labelled
                // Save or Open then closes the dialog.
                dlg.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                dlg.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
            };
            timer.Start();
        }

        private string TempPath(string extension)
        {
            // A fresh name in the fixture's folder keeps the files of different tests apart.
            return Path.Combine(fx.Folder, Guid.NewGuid().ToString("N") + extension);
        }

        [Fact]
        public void ExportHtmlWritesThePageWithTheColouredCode()
        {
            fx.Ui(() =>
            {
                DocLisp doc = fx.OpenText("(defun f (a) \"s\")\n");
                string html = TempPath(".html");
                AnswerFileDialog(html);
                Click("导出HTMLToolStripMenuItem");
                // The page is read right after the click, so the export has written it by the time
                // the click returns.
                string page = File.ReadAllText(html);
                Assert.Contains("<html", page);
                Assert.Contains("defun", page);
                // The string has a style class of its own, which the page's style tag colours.
                Match span = Regex.Match(page, "<span class=\"(fctb\\d+)\">\"s\"</span>");
                Assert.True(span.Success, page);
                Assert.Matches("\\." + span.Groups[1].Value + "\\{[^}]*color:", page);
                AppFixture.Close(doc);
            });
        }

        [Fact]
        public void PasteAsStringQuotesTheClipboardInItsThreeModes()
        {
            fx.Ui(() =>
            {
                DocLisp doc = fx.OpenText("");
                // The clipboard text holds a quote, a CRLF line break and a backslash.
                Clipboard.SetText("a\"b\r\nc\\d");
                Click("单行字符串ToolStripMenuItem");
                // Single-line mode escapes the quote as \", the break as \n and the backslash as
                // \\, and wraps the whole text in quotes.
                Assert.Equal("\"a\\\"b\\nc\\\\d\"", doc.Editor.Text);
                doc.Editor.Text = "";
                Click("多行字符串ToolStripMenuItem");
                // Multi-line mode keeps the break as a real line and puts quotes only at the start
                // and the end.
                Assert.Equal(new[] { "\"a\\\"b", "c\\\\d\"" }, doc.Editor.Lines.ToArray());
                doc.Editor.Text = "";
                Click("逐行字符串ToolStripMenuItem");
                // Per-line mode quotes each line on its own.
                Assert.Equal(new[] { "\"a\\\"b\"", "\"c\\\\d\"" }, doc.Editor.Lines.ToArray());
                AppFixture.Close(doc);
            });
        }

        [Fact]
        public void CleanUpCommandsRemoveBlankLinesAndLineEndBlanks()
        {
            fx.Ui(() =>
            {
                DocLisp doc = fx.OpenText("(a)  \n\n   \n(b)\t\n(c)");
                Click("删除行尾空白ToolStripMenuItem");
                // Trailing blanks go: "(a)  " becomes "(a)", "(b)\t" becomes "(b)", and the line
                // of three blanks becomes empty but stays.
                Assert.Equal(new[] { "(a)", "", "", "(b)", "(c)" }, doc.Editor.Lines.ToArray());
                Click("删除空行ToolStripMenuItem");
                // The two empty lines are removed, leaving the three calls.
                Assert.Equal(new[] { "(a)", "(b)", "(c)" }, doc.Editor.Lines.ToArray());
                AppFixture.Close(doc);
            });
        }

        [Fact]
        public void PinYinAndBlockCommentWorkOnTheSelection()
        {
            fx.Ui(() =>
            {
                DocLisp doc = fx.OpenText("(princ \"中文\")\n");
                // "(princ \"" is 8 characters, so columns 8 to 10 select the two Chinese
                // characters.
                AppFixture.Select(doc.Editor, 8, 0, 10, 0);
                Click("转拼音ToolStripMenuItem");
                // Each syllable of the pinyin starts with a capital letter.
                Assert.Equal("(princ \"ZhongWen\")", doc.Editor.Lines[0]);
                // The line "(princ \"ZhongWen\")" is 18 characters long, so 0 to 18 selects all of
                // it.
                AppFixture.Select(doc.Editor, 0, 0, 18, 0);
                Click("块注释ToolStripMenuItem");
                Assert.Equal(";|(princ \"ZhongWen\")|;", doc.Editor.Lines[0]);
                AppFixture.Close(doc);
            });
        }

        [Fact]
        public void CheckArgumentsListsAWrongCallInTheErrorList()
        {
            fx.Ui(() =>
            {
                // f takes one parameter; only the call on the third line passes two.
                DocLisp doc = fx.OpenText("(defun f (a) a)\n(f 1)\n(f 1 2)\n");
                Click("检查参数ToolStripMenuItem");
                Assert.True(fx.Main.ErrWinIsShow);
                ListViewItem row = fx.Main.errorWindow.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Single();
                Assert.Equal("f 参数个数不正确。", row.Text);
                // The second column holds the line number counted from 1.
                Assert.Equal("3", row.SubItems[1].Text);
                AppFixture.Close(doc);
            });
        }

        [Fact]
        public void ErrorListCommandShowsThePaneAtTheBottom()
        {
            fx.Ui(() =>
            {
                // The window is shared, so an earlier test may have left the pane open; it is
                // closed first so the command is seen to show it.
                if (fx.Main.ErrWinIsShow)
                    fx.Main.errorWindow.Close();
                Assert.False(fx.Main.ErrWinIsShow);
                Click("错误列表ToolStripMenuItem");
                Assert.True(fx.Main.ErrWinIsShow);
                Assert.Same(fx.Main.dockPanel1, fx.Main.errorWindow.DockPanel);
                Assert.Equal(WeifenLuo.WinFormsUI.Docking.DockState.DockBottom, fx.Main.errorWindow.DockState);
            });
        }

        [Fact]
        public void RunAndWatchStopWhereNoCadProgramRuns()
        {
            fx.Ui(() =>
            {
                DocLisp doc = fx.OpenText("(princ 1)\n");
                Click("运行ToolStripMenuItem");
                Assert.Equal("Autocad 未打开", fx.Message);
                // Clearing the message makes the next assertion see the watch command's own
                // message rather than the run's.
                MainForm.ShowMessage("");
                // Column 7 to 8 selects the "1" of "(princ 1)".
                AppFixture.Select(doc.Editor, 7, 0, 8, 0);
                Click("表达式监视ToolStripMenuItem");
                Assert.Equal("Autocad 未打开", fx.Message);
                AppFixture.Close(doc);
            });
        }

        [Fact]
        public void DebugNumbersTheDocumentThatEnterBreakStopsIn()
        {
            fx.Ui(() =>
            {
                // With "loadall" on the first line the code is shown instead of sent.
                DocLisp doc = fx.OpenText("loadall\n(princ 1)\n");
                DocLisp other = fx.OpenText("(princ 2)\n");
                doc.Activate();
                AppFixture.Pump(100);
                Click("调试ToolStripMenuItem");
                // The hex number after "0x#id" is read as the index that EnterBreak takes to find
                // this document.
                Match m = Regex.Match(fx.Message, "#debug 0x#id 0x([0-9A-F]+) 0x1 0x1 \\(princ 1\\)");
                Assert.True(m.Success, fx.Message);
                int fileIndex = Convert.ToInt32(m.Groups[1].Value, 16);

                // The other document is made active so the test can see EnterBreak switch back to
                // doc.
                other.Activate();
                AppFixture.Pump(100);
                bool frozen = false;
                DocLisp active = null;
                // EnterBreak does not return until the break ends, so a timer tick inside it
                // records the editor's state and then presses Escape.
                Timer timer = new Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    timer.Stop();
                    frozen = doc.Editor.ReadOnly;
                    active = fx.Main.ActivateDoc;
                    // Escape resumes, as the user does.
                    AppFixture.Press(doc.Editor, Keys.Escape);
                };
                timer.Start();
                fx.Main.EnterBreak("断点", fileIndex, 1, 1);
                // During the break doc was read-only and active; after Escape it is editable
                // again.
                Assert.True(frozen);
                Assert.Same(doc, active);
                Assert.False(doc.Editor.ReadOnly);
                AppFixture.Close(doc);
                AppFixture.Close(other);
            });
        }

        [Fact]
        public void MultiSearchOpensWithTheSelectedWord()
        {
            fx.Ui(() =>
            {
                DocLisp doc = fx.OpenText("(setq abc 1)\n");
                // Columns 6 to 9 select "abc".
                AppFixture.Select(doc.Editor, 6, 0, 9, 0);
                Click("多文件查找ToolStripMenuItem");
                FrmMultiSearch search = OpenForm<FrmMultiSearch>();
                Assert.Equal("abc", Child<TextBox>(search, "tbFind").Text);
                // A pattern that is no regex is reported, and the dialog stays for the user to mend it.
                Child<TextBox>(search, "tbFind").Text = "(a";
                Child<CheckBox>(search, "cbRegex").Checked = true;
                // "(a" has an unclosed group, so it is not a valid regex.
                Child<Button>(search, "buttonOpenFiles").PerformClick();
                Assert.StartsWith("正则表达式有误", fx.Message);
                Assert.True(search.Visible);
                search.Close();
                AppFixture.Close(doc);
            });
        }

        [Fact]
        public void OptionsOpenWithTheCurrentValuesAndOkIsRefused()
        {
            fx.Ui(() =>
            {
                Click("选项OToolStripMenuItem");
                FrmOptionsForm options = OpenForm<FrmOptionsForm>();
                // Both boxes show the values stored in the options file as Options.LoadXml reads
                // it.
                Assert.Equal(Options.LoadXml().Debug, Child<CheckBox>(options, "checkBoxDebug").Checked);
                Assert.Equal(Options.LoadXml().SaveInfo, Child<CheckBox>(options, "checkBoxSaveInfo").Checked);
                // OK is refused while the editor runs: the message asks to close the editor first,
                // and the dialog stays open.
                Child<Button>(options, "buttonYes").PerformClick();
                Assert.Equal("LISP文件编辑器正在工作,请先关闭编辑器，再执行LISPEDIT命令进行设置！", fx.Message);
                Assert.True(options.Visible);
                options.Close();
            });
        }

        [Fact]
        public void SystemLibraryFailsOnItsHiddenSqlAndTheEditorGoesOn()
        {
            // Mono hands an exception that escapes a click to Application.OnThreadException; the
            // fixture sees it too.
            Assert.Throws<AggregateException>(() => fx.Ui(() =>
            {
                MainForm.ShowMessage("");
                Click("选项OToolStripMenuItem");
                FrmOptionsForm options = OpenForm<FrmOptionsForm>();
                // The exception from the button is recorded so the dialog can be closed before it
                // is raised again.
                Exception error = Record.Exception(() => Child<Button>(options, "buttonEditSysLib").PerformClick());
                options.Close();
                // Application.OnThreadException hands the exception to the fixture's
                // ThreadException handler, so this Ui call throws an AggregateException.
                typeof(Application).GetMethod("OnThreadException", BindingFlags.Public | BindingFlags.Static).Invoke(null, new object[] { error });
            }));
            // The window is still visible and answers a further Ui call, so the UI thread still
            // runs.
            Assert.Contains("5374", fx.Message);
            Assert.True(fx.Ui(() => fx.Main.Visible));
        }

        [Fact]
        public void ThemesDialogChangesTheOpenEditorsColours()
        {
            fx.Ui(() =>
            {
                DocLisp doc = fx.OpenText("(setq a 1)\n");
                Click("主题ToolStripMenuItem");
                FrmThemeSystem themes = OpenForm<FrmThemeSystem>();
                // The grid edits the ThemeSystem object itself, so setting BackColor here acts as
                // an edit in the grid.
                ThemeSystem theme = (ThemeSystem)Child<PropertyGrid>(themes, "propertyGridTheme").SelectedObject;
                theme.BackColor = Color.FromArgb(10, 20, 30);
                string file = TempPath(".xml");
                AnswerFileDialog(file);
                // Saving writes the theme file and applies the colours to the open editor.
                Child<Button>(themes, "buttonSave").PerformClick();
                Assert.Equal(Color.FromArgb(10, 20, 30), doc.Editor.BackColor);
                Assert.True(File.Exists(file));
                themes.Close();
                // The window's Theme is assigned to itself, running its setter once more after the
                // dialog.
                fx.Main.Theme = fx.Main.Theme;
                AppFixture.Close(doc);
            });
        }

        [Fact]
        public void CompileVlxNeedsTheCadProgram()
        {
            fx.Ui(() =>
            {
                // An empty .prv file answers the dialog; without a CAD program the command reports
                // that it needs autocad.
                string prv = TempPath(".prv");
                File.WriteAllText(prv, "");
                AnswerFileDialog(prv);
                Click("编译VLXToolStripMenuItem");
                Assert.Equal("此功能需autocad支持", fx.Message);
            });
        }

        [Fact]
        public void ProjectFileFunctionsAreColouredElsewhereRemovedAndSaved()
        {
            fx.Ui(() =>
            {
                // The library file is written but not opened, so only the project can make projfun
                // known.
                string lib = fx.WriteFile("(defun projfun (a b) (+ a b))\n");
                DocLisp doc = fx.OpenText("(projfun 1 2)\n");
                AnswerFileDialog(lib);
                Click("添加文件ToolStripMenuItem");
                AppFixture.Pump(100);
                Assert.True(Project.IsInPrject(lib));
                Assert.NotEqual(TextStyleIndex.DEFAULT, doc.Editor[new Place(1, 0)].textStyle);
                Assert.NotNull(doc.LastRead.GetFunction("projfun"));

                string list = TempPath(".txt");
                AnswerFileDialog(list);
                Click("保存函数列表ToolStripMenuItem");
                // The saved function list names projfun.
                Assert.Contains("projfun", File.ReadAllText(list));

                // Opening the library makes it the current document, which the remove command then
                // takes out of the project.
                DocLisp libDoc = fx.Main.OpenFile(lib);
                Click("移除当前文件ToolStripMenuItem");
                Assert.False(Project.IsInPrject(lib));
                AppFixture.Close(libDoc);
                AppFixture.Close(doc);
            });
        }
    }
}
