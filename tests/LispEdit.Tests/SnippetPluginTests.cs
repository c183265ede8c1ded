/*
 * Exercises the snippet plug-in on the UI thread. Files named keyword.lsp, with a keyword.txt
 * note, appear as rows in the Form1 list pane, and its context-menu commands open the Form3 editor
 * to add, edit or copy a snippet, or to cancel. Each test gets a fresh folder, set into the static
 * altalixPlugin.pSnippetPath before any pane is shown, while the plug-in is started only once per
 * run. The editor runs its own modal loop, so the steps to take in it are queued first on a timer
 * that waits for it to appear; the command is clicked next and returns only after the editor
 * closes.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Jalvimex.LispEdit;
using Plugin_altalix;
using Xunit;

namespace LispEdit.Tests
{
    // The snippet plug-in (Pluginaltalix): the snippet list pane (Form1) and the snippet editor
    // (Form3) joined by altalixPlugin.
    [Collection("App")]
    public class SnippetPluginTests
    {
        /// <summary>
        /// Static, because xUnit creates a new instance of the class for each test; the plug-in is
        /// started by the first test only.
        /// </summary>
        private static bool started;
        private readonly AppFixture fx;
        private readonly string folder;

        public SnippetPluginTests(AppFixture fx)
        {
            this.fx = fx;
            // A fresh folder for each test, ending with a separator, so names are joined by plain
            // concatenation.
            folder = Path.Combine(fx.Folder, "snippets-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            fx.Ui(() =>
            {
                if (!started)
                {
                    new altalixPlugin().Start();
                    started = true;
                }
                // Set for every test, so the list and the editor use this test's folder.
                altalixPlugin.pSnippetPath = folder;
            });
        }

        private void Write(string name, string code, string note)
        {
            // The .lsp file holds the code and the .txt file holds the note; a null note writes no
            // .txt.
            File.WriteAllText(folder + name + ".lsp", code, Encoding.Default);
            if (note != null)
                File.WriteAllText(folder + name + ".txt", note, Encoding.Default);
        }

        private string Read(string file)
        {
            return File.ReadAllText(folder + file, Encoding.Default);
        }

        // Clicks the plug-in's command in the plug-in menu and returns the list pane it shows.
        private Form1 ShowList()
        {
            fx.Main.插件PToolStripMenuItem.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == "代码片段").PerformClick();
            AppFixture.Pump(100);
            // Last takes the newest list pane in the dock panel.
            return fx.Main.dockPanel1.Contents.OfType<Form1>().Last();
        }

        private static DataGridView Grid(Form1 list)
        {
            return (DataGridView)list.Controls.Find("DataGridView1", true)[0];
        }

        private static string[] Rows(Form1 list)
        {
            // The grid's placeholder row is skipped. Rows are joined as "keyword|note|number":
            // e.g. setq~2.lsp with no note gives "setq||2", and defun.lsp gives "defun|a
            // function|".
            return Grid(list).Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow)
                .Select(r => r.Cells[0].Value + "|" + r.Cells[1].Value + "|" + r.Cells[2].Value).ToArray();
        }

        private static void Select(Form1 list, string keyword, int column = 0)
        {
            DataGridView grid = Grid(list);
            // First throws if the keyword is not listed; setting the current cell selects the row
            // that the commands act on.
            DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[0].Value == keyword);
            grid.CurrentCell = row.Cells[column];
        }

        private static void Command(Form1 list, string item)
        {
            Grid(list).ContextMenuStrip.Items[item].PerformClick();
        }

        // Runs the step on the snippet editor once the editor is shown (inside its modal loop).
        private static void OnEditor(Action<Form3> step)
        {
            // Must be called before the command that opens the editor, because that call does not
            // return until the editor closes.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                if (!altalixPlugin.pf代码片段编辑器.Visible)
                    return;
                timer.Dispose();
                step(altalixPlugin.pf代码片段编辑器);
            };
            timer.Start();
        }

        private static void Fill(Form3 editor, string keyword, string note, string code)
        {
            editor.Controls.Find("TextBox1", true)[0].Text = keyword;
            editor.Controls.Find("TextBox2", true)[0].Text = note;
            // The code goes into the plug-in's static code box, not into a control found on the
            // editor.
            altalixPlugin.pc片段编辑框.FCTB.Text = code;
        }

        private static void Press(Form3 editor, string name)
        {
            ((ToolStrip)editor.Controls.Find("ToolStrip1", true)[0]).Items[name].PerformClick();
        }

        [Fact]
        public void MenuShowsTheSnippetFilesWithTheirNotes()
        {
            Write("defun", "(defun ^ ())", "a function");
            Write("setq~2", "(setq a ^)", null);
            fx.Ui(() =>
            {
                Form1 list = ShowList();
                Assert.True(list.Visible);
                // Sorted, because the test does not fix the grid's row order.
                Assert.Equal(new[] { "defun|a function|", "setq||2" }, Rows(list).OrderBy(r => r).ToArray());
            });
        }

        [Fact]
        public void AddWritesANewNameBesideAnExistingSnippet()
        {
            Write("cond", "(cond)", "old");
            fx.Ui(() =>
            {
                Form1 list = ShowList();
                string listed = null;
                OnEditor(editor =>
                {
                    // A keyword that no file name can hold lists no snippet.
                    editor.Controls.Find("TextBox1", true)[0].Text = "co/nd";
                    // Record.Exception catches a throw from sub设置label1, so either its message or
                    // Label1's text is kept; the check below expects an empty string.
                    listed = Record.Exception(() => editor.sub设置label1())?.Message ?? editor.Controls.Find("Label1", true)[0].Text;
                    Fill(editor, "cond", "new note", "(cond (t ^))");
                    Press(editor, "ToolStripButton1确定");
                });
                Command(list, "添加ToolStripMenuItem");
                Assert.Equal("", listed);
                // Because cond.lsp already exists, the new snippet goes to cond~1 and the old file
                // is left unchanged.
                Assert.Equal("(cond (t ^))", Read("cond~1.lsp"));
                Assert.Equal("new note", Read("cond~1.txt"));
                Assert.Equal("(cond)", Read("cond.lsp"));
                Assert.Contains("cond|new note|1", Rows(list));
            });
        }

        [Fact]
        public void EditShowsTheCodeAndSavesOverTheSnippet()
        {
            Write("if~1", "(if a b)", "old note");
            fx.Ui(() =>
            {
                Form1 list = ShowList();
                // The file if~1 is listed under the keyword "if" with number 1.
                Select(list, "if");
                string shown = null;
                OnEditor(editor =>
                {
                    shown = altalixPlugin.pc片段编辑框.FCTB.Text;
                    Fill(editor, "if", "new note", "(if a b c)");
                    Press(editor, "ToolStripButton1确定");
                });
                Command(list, "修改ToolStripMenuItem");
                Assert.Equal("(if a b)", shown);
                Assert.Equal("(if a b c)", Read("if~1.lsp"));
                // The edit is written over if~1 instead of a new file, so the list still holds one
                // row.
                Assert.Equal("if|new note|1", Rows(list).Single());
            });
        }

        [Fact]
        public void CancelLeavesTheSnippetAsItWas()
        {
            Write("while", "(while a)", "note");
            fx.Ui(() =>
            {
                Form1 list = ShowList();
                Select(list, "while");
                OnEditor(editor =>
                {
                    Fill(editor, "while", "changed", "(while b)");
                    Press(editor, "ToolStripButton2取消");
                });
                Command(list, "修改ToolStripMenuItem");
                // After Cancel, both files keep their old content.
                Assert.Equal("(while a)", Read("while.lsp"));
                Assert.Equal("note", Read("while.txt"));
            });
        }

        [Fact]
        public void CloneOffersTheCodeAndWritesACopy()
        {
            Write("repeat", "(repeat 3 ^)", "loop");
            fx.Ui(() =>
            {
                Form1 list = ShowList();
                Select(list, "repeat");
                string shown = null;
                OnEditor(editor =>
                {
                    shown = altalixPlugin.pc片段编辑框.FCTB.Text;
                    // OK is pressed without changing the fields the editor showed.
                    Press(editor, "ToolStripButton1确定");
                });
                Command(list, "C复制ToolStripMenuItem");
                Assert.Equal("(repeat 3 ^)", shown);
                // The copy goes to the next free number, repeat~1, with the same code and note.
                Assert.Equal("(repeat 3 ^)", Read("repeat~1.lsp"));
                Assert.Equal("loop", Read("repeat~1.txt"));
                Assert.Equal(new[] { "repeat|loop|", "repeat|loop|1" }, Rows(list).OrderBy(r => r).ToArray());
            });
        }

        [Fact]
        public void DoubleClickOnTheKeywordInsertsTheCodeWithoutCaret()
        {
            Write("princ", "(princ ^)", null);
            fx.Ui(() =>
            {
                DocLisp doc = fx.OpenText("");
                Form1 list = ShowList();
                Select(list, "princ");
                // The private handler is invoked directly with column 0, the keyword, and the
                // current row, in place of a real double click.
                typeof(Form1).GetMethod("DataGridView1_CellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(list, new object[] { Grid(list), new DataGridViewCellEventArgs(0, Grid(list).CurrentCell.RowIndex) });
                // The ^ marker is dropped on insertion: "(princ ^)" becomes "(princ )" in the open
                // document.
                Assert.Equal("(princ )", doc.Editor.Text);
                AppFixture.Close(doc);
            });
        }

        [Fact]
        public void WrapButtonTogglesWrappingInTheCodeBox()
        {
            fx.Ui(() =>
            {
                // The editor is used without being opened; only its toolbar and the code box are
                // touched.
                Form3 editor = altalixPlugin.pf代码片段编辑器;
                bool before = altalixPlugin.pc片段编辑框.FCTB.WordWrap;
                ToolStripItem wrap = ((ToolStrip)editor.Controls.Find("ToolStrip1", true)[0]).Items["ToolStripButton3换行"];
                Assert.True(wrap.Available);
                wrap.PerformClick();
                // A single click flips WordWrap on the code box.
                Assert.NotEqual(before, altalixPlugin.pc片段编辑框.FCTB.WordWrap);
            });
        }
    }
}
