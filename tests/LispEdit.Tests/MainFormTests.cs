/*
 * Drives the main window through its menu items, document collection and static state to check
 * document lifetime, navigation, status text and guards. Tests open documents through the fixture,
 * click menu items found by name with Menu, and pump the message loop with Pump so queued UI work
 * runs. They then check ActivateDoc, DocumentManager, files on disk or label text. Documents are
 * closed with AppFixture.Close or the close menu, so the shared window carries none into the next
 * test of the App collection. Event handlers, the static isInitializing flag and the saved
 * SaveInfo option are put back in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using FastColoredTextBoxNS;
using Jalvimex.LispEdit;
using Xunit;

namespace LispEdit.Tests
{
    // The main window, its documents, caret history, status bar and guards.
    [Collection("App")]
    public class MainFormTests
    {
        private readonly AppFixture fx;

        public MainFormTests(AppFixture fx)
        {
            this.fx = fx;
        }

        [Fact]
        public void TwoOpenFilesSwitchSaveAndClose()
        {
            fx.Ui(() =>
            {
                var created = new List<DocLisp>();
                var activated = new List<DocLisp>();
                var closed = new List<DocLisp>();
                // Lists record each document the collection reports as created, activated and
                // closed, so order and identity can be checked.
                DocumentCollection.DocumentCollectionEventHandler onCreated = (s, e) => created.Add(e.Document);
                DocumentCollection.DocumentCollectionEventHandler onActive = (s, e) => activated.Add(e.Document);
                DocumentCollection.DocumentCollectionEventHandler onClosed = (s, e) => closed.Add(e.Document);
                fx.Main.DocumentManager.DocumentCreated += onCreated;
                fx.Main.DocumentManager.ActiveDocumentChanged += onActive;
                fx.Main.DocumentManager.DocumentClosed += onClosed;
                try
                {
                    DocLisp a = fx.OpenText("(setq a 1)\n");
                    DocLisp b = fx.OpenText("(setq b 2)\n");
                    // Each OpenText raises DocumentCreated once, in opening order, and the last
                    // one opened becomes active.
                    Assert.Equal(new[] { a, b }, created);
                    Assert.Same(b, fx.Main.ActivateDoc);
                    Assert.Contains(a, fx.Main.DocumentManager);

                    a.Activate();
                    // Pumping lets the activation go through before ActivateDoc and the last event
                    // are checked.
                    AppFixture.Pump(100);
                    Assert.Same(a, fx.Main.ActivateDoc);
                    Assert.Same(a, activated.Last());

                    AppFixture.Select(a.Editor, 0, 1, 0, 1);
                    a.Editor.InsertText("(princ)");
                    // Save writes the file and clears IsChanged.
                    fx.Menu("保存SToolStripMenuItem").PerformClick();
                    Assert.False(a.Editor.IsChanged);
                    // The file may start with a BOM and use CRLF line ends, so both are normalized
                    // before comparing.
                    Assert.Equal("(setq a 1)\n(princ)", File.ReadAllText(a.FileName).TrimStart('\uFEFF').Replace("\r\n", "\n"));

                    AppFixture.Pump(300);
                    a.WaitRead();
                    fx.Menu("关闭CToolStripMenuItem").PerformClick();
                    AppFixture.Pump(100);
                    // a was saved, so closing it raises DocumentClosed once, removes it from the
                    // collection and leaves b active.
                    Assert.Equal(new[] { a }, closed);
                    Assert.DoesNotContain(a, fx.Main.DocumentManager);
                    Assert.Same(b, fx.Main.ActivateDoc);

                    // OK on the close prompt of a changed document saves it first.
                    AppFixture.Select(b.Editor, 0, 1, 0, 1);
                    b.Editor.InsertText("(princ)");
                    AppFixture.Pump(300);
                    b.WaitRead();
                    // Closing the changed b opens a modal prompt and PerformClick does not return
                    // until it is answered. The timer's ticks still run in that modal loop, so a
                    // tick finds the modal form and clicks its OK button.
                    Timer timer = new Timer { Interval = 200 };
                    timer.Tick += (s, e) =>
                    {
                        Form prompt = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                        // The timer stops on its first tick, so OK is clicked at most once; if no
                        // modal form is found, nothing is clicked.
                        timer.Stop();
                        prompt?.Controls.OfType<Button>().First(button => button.Text == "OK").PerformClick();
                    };
                    timer.Start();
                    fx.Menu("关闭CToolStripMenuItem").PerformClick();
                    timer.Dispose();
                    Assert.Equal(new[] { a, b }, closed);
                    Assert.Equal("(setq b 2)\n(princ)", File.ReadAllText(b.FileName).TrimStart('\uFEFF').Replace("\r\n", "\n"));
                }
                finally
                {
                    // Handlers come off in finally, so later tests on the same window do not add
                    // to these lists.
                    fx.Main.DocumentManager.DocumentCreated -= onCreated;
                    fx.Main.DocumentManager.ActiveDocumentChanged -= onActive;
                    fx.Main.DocumentManager.DocumentClosed -= onClosed;
                }
            });
        }

        [Fact]
        public void NewMenuShowsAnEmptyDocumentThatTheFileMenuCloses()
        {
            fx.Ui(() =>
            {
                // Counts are compared with this baseline, not as absolute numbers, because the
                // window is shared.
                int before = fx.Main.DocumentManager.Count();
                fx.Menu("新建NToolStripMenuItem").PerformClick();
                AppFixture.Pump(200);
                DocLisp doc = fx.Main.ActivateDoc;
                Assert.NotNull(doc);
                // New gives an untitled document: active, with no FileName and empty text.
                Assert.Null(doc.FileName);
                Assert.Equal("", doc.Editor.Text);
                Assert.Equal(before + 1, fx.Main.DocumentManager.Count());
                fx.Menu("关闭CToolStripMenuItem").PerformClick();
                AppFixture.Pump(100);
                Assert.Equal(before, fx.Main.DocumentManager.Count());
            });
        }

        [Fact]
        public void OpenFileAndGetDocByFileFindTheOpenDocument()
        {
            fx.Ui(() =>
            {
                DocLisp doc = fx.OpenText("(setq x 1)\n");
                Assert.Same(doc, fx.Main.GetDocByFile(doc.FileName));
                // OpenFile on a path that is already open returns that same document rather than
                // opening it twice.
                Assert.Same(doc, fx.Main.OpenFile(doc.FileName));
                // A file that was written but never opened has no document.
                Assert.Null(fx.Main.GetDocByFile(fx.WriteFile("(setq y 2)\n")));
                AppFixture.Close(doc);
            });
        }

        [Fact]
        public void OpenedFileIsListedInRecentFiles()
        {
            fx.Ui(() =>
            {
                DocLisp doc = fx.OpenText("(setq r 1)\n");
                // The last opened path is the first entry of the recent files menu.
                ToolStripItem first = fx.Menu("最近打开的文件RToolStripMenuItem").DropDownItems[0];
                Assert.Equal(doc.FileName, first.Text);
                AppFixture.Close(doc);
                // Clicking the entry after the document was closed opens the file again from that
                // path.
                first.PerformClick();
                AppFixture.Pump(200);
                Assert.NotNull(fx.Main.GetDocByFile(first.Text));
                AppFixture.Close(fx.Main.GetDocByFile(first.Text));
            });
        }

        [Fact]
        public void CopyDataMessageTagged100OpensTheFilesItNames()
        {
            string first = fx.WriteFile("(setq m 1)\n");
            // The second file name contains a space and the paths are joined with a space, so both
            // opening shows a space inside a path does not split it.
            string second = fx.WriteFile("(setq n 2)\n", "with space.lsp");
            // dwData carries the tag 100, and lpData carries the paths of the files to open.
            var data = new Jalvimex.LispEdit.Program.COPYDATASTRUCT { dwData = (IntPtr)100, lpData = first + " " + second };
            data.cbData = data.lpData.Length * 4;
            // WM_COPYDATA passes the structure by pointer in lParam, so it is marshaled into
            // unmanaged memory first.
            IntPtr lParam = Marshal.AllocHGlobal(Marshal.SizeOf(data));
            try
            {
                Marshal.StructureToPtr(data, lParam, false);
                fx.Ui(() =>
                {
                    Message m = Message.Create(fx.Main.Handle, Jalvimex.LispEdit.Program.WM_COPYDATA, IntPtr.Zero, lParam);
                    // WndProc is protected on Form, so the message is handed to the window
                    // procedure by reflection instead of being sent through Windows.
                    typeof(Form).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(fx.Main, new object[] { m });
                    AppFixture.Pump(200);
                    DocLisp a = fx.Main.GetDocByFile(first);
                    DocLisp b = fx.Main.GetDocByFile(second);
                    Assert.NotNull(a);
                    Assert.NotNull(b);
                    AppFixture.Close(a);
                    AppFixture.Close(b);
                });
            }
            finally
            {
                // DestroyStructure frees the marshaled lpData string before the memory block
                // itself is freed.
                Marshal.DestroyStructure(lParam, typeof(Jalvimex.LispEdit.Program.COPYDATASTRUCT));
                Marshal.FreeHGlobal(lParam);
            }
        }

        [Fact]
        public void BackAndForwardWalkTheRecordedCaretPlaces()
        {
            fx.Ui(() =>
            {
                DocLisp a = fx.OpenText("(setq a 1)\n(setq b 2)\n");
                DocLisp b = fx.OpenText("(setq c 3)\n");
                a.Activate();
                a.GoTo(new Place(3, 1));
                MainForm.AddCursor(a);
                b.Activate();
                b.GoTo(new Place(2, 0));
                MainForm.AddCursor(b);

                // Back goes to the earlier record, activating a and restoring its caret;
                // isRecording is true once the jump is done.
                fx.Menu("后退BToolStripMenuItem").PerformClick();
                AppFixture.Pump(100);
                Assert.Same(a, fx.Main.ActivateDoc);
                Assert.Equal(new Place(3, 1), a.Editor.Selection.Start);
                Assert.True(MainForm.isRecording);

                // Forward goes to the later record, b and its caret.
                fx.Menu("前进FToolStripMenuItem").PerformClick();
                AppFixture.Pump(100);
                Assert.Same(b, fx.Main.ActivateDoc);
                Assert.Equal(new Place(2, 0), b.Editor.Selection.Start);
                AppFixture.Close(a);
                AppFixture.Close(b);
            });
        }

        [Fact]
        public void StatusBarFollowsTheCaret()
        {
            fx.Ui(() =>
            {
                DocLisp doc = fx.OpenText("(setq a 1)\n(setq bb 2)\n");
                AppFixture.Select(doc.Editor, 2, 1, 6, 1);
                AppFixture.Pump(300);
                Assert.Equal("行: 2 列: 3", fx.Status("toolStripStatusLabelPlace"));
                Assert.Equal("选中: 1 行 4 字符", fx.Status("toolStripStatusLabelSelection"));
                Assert.Equal("共 3 行", fx.Status("toolStripStatusLabelLines"));
                AppFixture.Close(doc);
            });
        }

        [Fact]
        public void RegistrationRefusesAndGoToShowsItsMessage()
        {
            string path = fx.WriteFile("(defun f () 1)\n");
            fx.Ui(() =>
            {
                // Unregistered, GoTo on a Function for a file that is not open opens no document;
                // it shows a message instead, which the fixture holds as Message and which is
                // checked after Ui returns.
                Assert.False(MainForm.IsRegistered());
                int count = fx.Main.DocumentManager.Count();
                new Function(path, new Place(0, 0)).GoTo();
                Assert.Equal(count, fx.Main.DocumentManager.Count());
            });
            Assert.Equal("编辑器没有打开任何文件", fx.Message);
        }

        [Fact]
        public void TamperGuardLetsTheEditorsOwnImageChangesPass()
        {
            fx.Ui(() =>
            {
                DocLisp doc = fx.OpenText("(setq a 1)\n(setq b 2)\n");
                // isInitializing is set while the editor's BackgroundImage is changed and reset in
                // finally because it is static and shared by every test. The document is still
                // open afterwards, so the guard let the change pass.
                MainForm.isInitializing = true;
                try
                {
                    doc.Editor.BackgroundImage = new Bitmap(4, 4);
                    doc.Editor.BackgroundImage = null;
                }
                finally
                {
                    MainForm.isInitializing = false;
                }
                Assert.Contains(doc, fx.Main.DocumentManager);
                AppFixture.Close(doc);
            });
        }

        [Fact]
        public void SaveWritesTheViewStateFileWhenSaveInfoIsOn()
        {
            fx.Ui(() =>
            {
                // SaveInfo is turned on in the options file before the document is opened and
                // saved, and the old value is read back and restored in finally.
                Options ops = Options.LoadXml();
                bool saveInfo = ops.SaveInfo;
                ops.SaveInfo = true;
                ops.SaveToXml();
                try
                {
                    DocLisp doc = fx.OpenText("(defun f (a) a)\n");
                    // The text goes on the empty line after the trailing \n, so the saved file
                    // gets a second line.
                    AppFixture.Select(doc.Editor, 0, 1, 0, 1);
                    doc.Editor.InsertText("(f 1)");
                    fx.Menu("保存SToolStripMenuItem").PerformClick();
                    // The suffix of the view-state file is a hidden string ("40" here).
                    Assert.True(File.Exists(doc.FileName + "40"));
                    Assert.Equal("(defun f (a) a)\n(f 1)", File.ReadAllText(doc.FileName).TrimStart('\uFEFF').Replace("\r\n", "\n"));
                    AppFixture.Close(doc);
                }
                finally
                {
                    ops = Options.LoadXml();
                    ops.SaveInfo = saveInfo;
                    ops.SaveToXml();
                }
            });
        }
    }
}
