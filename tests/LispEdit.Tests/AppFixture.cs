using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using FastColoredTextBoxNS;
using Jalvimex.LispEdit;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LispEdit.Tests
{
    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<AppFixture>
    {
    }

    /// <summary>
    /// One main window for all tests of the "App" collection, owned by a UI thread of its own that
    /// runs its message loop; tests run their steps on that thread through Ui.
    /// </summary>
    public class AppFixture : IDisposable
    {
        private readonly Thread thread;
        private Exception stopError;
        private Exception uiError;
        public MainForm Main { get; private set; }
        public string Folder { get; } = Path.Combine(Path.GetTempPath(), "lispedit-tests-" + Guid.NewGuid().ToString("N"));

        public AppFixture()
        {
            Directory.CreateDirectory(Folder);
            var ready = new ManualResetEvent(false);
            thread = new Thread(() =>
            {
                try
                {
                    // An exception that escapes a window message reaches the next Ui call instead of
                    // Mono's exception dialog, which would leave the window unusable.
                    Application.ThreadException += (s, e) => uiError = e.Exception;
                    Main = new MainForm();
                    Main.Shown += (s, e) => ready.Set();
                    Application.Run(Main);
                }
                catch (Exception ex)
                {
                    stopError = ex;
                    ready.Set();
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne(TimeSpan.FromSeconds(60));
            if (stopError != null)
                throw new InvalidOperationException("MainForm did not start", stopError);
            Ui(() => Pump(200));
        }

        /// <summary>Runs a step on the UI thread; its exception reaches the test.</summary>
        public void Ui(Action action)
        {
            Ui<object>(() => { action(); return null; });
        }

        public T Ui<T>(Func<T> func)
        {
            T result = default(T);
            Exception error = null;
            if (stopError != null)
                throw new InvalidOperationException("MainForm stopped", stopError);
            Main.Invoke(new Action(() =>
            {
                try { result = func(); }
                catch (Exception ex) { error = ex; }
            }));
            if (error == null && uiError != null)
            {
                error = uiError;
                uiError = null;
            }
            if (error != null)
                throw new AggregateException(error.Message, error);
            return result;
        }

        /// <summary>Processes window messages and timers for a while (call it on the UI thread).</summary>
        public static void Pump(int milliseconds = 100)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            do
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            while (DateTime.Now < end);
        }

        /// <summary>The text of the status bar's label with the name.</summary>
        public string Status(string name)
        {
            return Ui(() => Main.Controls.OfType<StatusStrip>().First().Items[name].Text);
        }

        /// <summary>The text that MainForm.ShowMessage last put into the status bar.</summary>
        public string Message
        {
            get { return Status("toolStripStatusLabelMessage"); }
        }

        /// <summary>The main menu's item with the name, at any depth (call it on the UI thread).</summary>
        public ToolStripMenuItem Menu(string name)
        {
            return Find(Main.MainMenuStrip.Items, name);
        }

        private static ToolStripMenuItem Find(ToolStripItemCollection items, string name)
        {
            foreach (ToolStripMenuItem item in items.OfType<ToolStripMenuItem>())
            {
                if (item.Name == name)
                    return item;
                ToolStripMenuItem found = Find(item.DropDownItems, name);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>Writes a new .lsp file with the text into the test folder and returns its path.</summary>
        public string WriteFile(string text, string name = null)
        {
            string path = Path.Combine(Folder, (name ?? Guid.NewGuid().ToString("N")) + (name != null && Path.HasExtension(name) ? "" : ".lsp"));
            File.WriteAllText(path, text, Encoding.Default);
            return path;
        }

        /// <summary>Opens the text as a new file through MainForm.OpenFile and waits for its parse (call it on the UI thread).</summary>
        public DocLisp OpenText(string text, string name = null)
        {
            DocLisp doc = Main.OpenFile(WriteFile(text, name));
            Pump(300);
            return doc;
        }

        /// <summary>
        /// Opens the text as OpenText does and waits for its background read, which hands its keys
        /// to the parser and has it parse the visible lines (call it on the UI thread).
        /// </summary>
        public DocLisp OpenRead(string text)
        {
            DocLisp doc = OpenText(text);
            for (int i = 0; i < 50 && doc.LastRead.Root.Count == 0; i++)
                Pump(100);
            doc.WaitRead();
            Pump(100);
            return doc;
        }

        /// <summary>
        /// Closes the document without asking, once the delayed background parse of its last change
        /// is done (call it on the UI thread).
        /// </summary>
        public static void Close(DocLisp doc)
        {
            Pump(400);
            doc.WaitRead();
            doc.Editor.IsChanged = false;
            doc.Close();
        }

        /// <summary>Selects from (c1, l1) to (c2, l2), as a drag of the mouse would.</summary>
        public static void Select(FastColoredTextBox tb, int c1, int l1, int c2, int l2)
        {
            tb.Selection = new Range(tb, new Place(c1, l1), new Place(c2, l2));
        }

        /// <summary>
        /// A key as the keyboard gives it: KeyDown, then KeyPress for a character. Returns the
        /// KeyDown arguments.
        /// </summary>
        public static KeyEventArgs Press(Control control, Keys key, char c = '\0')
        {
            var down = new KeyEventArgs(key);
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { down });
            if (c != '\0')
                typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { new KeyPressEventArgs(c) });
            return down;
        }

        public void Dispose()
        {
            try
            {
                Ui(() =>
                {
                    foreach (DocLisp doc in System.Linq.Enumerable.ToArray(Main.DocumentManager))
                    {
                        doc.Editor.IsChanged = false;
                    }
                    Main.Close();
                });
            }
            catch (Exception)
            {
            }
            // The UI thread ends with its message loop; the run must not end while it is inside
            // the window system.
            thread.Join(TimeSpan.FromSeconds(10));
        }
    }
}
