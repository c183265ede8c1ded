using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using FastColoredTextBoxNS;
using Jalvimex.Net;
using WeifenLuo.WinFormsUI.Docking;

namespace Jalvimex.LispEdit
{
    /// <summary>
    /// 主窗口：停靠面板中的文档、菜单、状态栏
    /// </summary>
    public partial class MainForm : Form
    {
        public static MainForm Instance { get; private set; }

        /// <summary>
        /// Off while the caret history is walked, so the places visited then are not recorded.
        /// </summary>
        public static bool isRecording = true;
        /// <summary>
        /// Raised by the code that changes an editor's background image itself; ExitIfNotReady
        /// lets such a change pass.
        /// </summary>
        public static bool isInitializing;

        private static List<string> history = new List<string>();
        private static List<KeyValuePair<DocLisp, Place>> cursors = new List<KeyValuePair<DocLisp, Place>>();
        private static int cursorIndex = -1;

        private ThemeSystem theme;
        private DocLisp mergedDoc;
        private int newCount;
        /// <summary>
        /// The documents sent by 调试, numbered by their place in the list; EnterBreak maps the
        /// number back.
        /// </summary>
        private List<DocLisp> debugDocs = new List<DocLisp>();
        public DockErrowWindow errorWindow;
        private DockWatchWindow watchWindow;

        public MainForm()
        {
            Instance = this;
            // An exception that escapes a command (编辑系统库 on the hidden SQL) is shown and the
            // editor goes on, as .NET's own dialog lets it; Mono's default ends the program.
            Application.ThreadException += (s, e) => ShowMessage(e.Exception.Message);
            InitializeComponent();
            DocumentManager = new DocumentCollection(this);
            // The theme packages of the dock panel are not served: every Options.Theme value uses
            // the stand-in; Options.Theme names the editor colours only.
            dockPanel1.Theme = new StandInTheme();
            // The autocomplete items use the icons 0-5; they are blank placeholders.
            for (int i = 0; i < 6; i++)
                imageList.Images.Add(new Bitmap(16, 16));

            Options ops = Options.LoadXml();
            if (ops.Size.Width > 0 && ops.Size.Height > 0)
            {
                StartPosition = FormStartPosition.Manual;
                Location = ops.Location;
                Size = ops.Size;
            }
            if (ops.WindowState == FormWindowState.Maximized)
                WindowState = FormWindowState.Maximized;
            // Load falls back to the default theme when the file is missing.
            Theme = ThemeSystem.Load(PathHelp.GetMePath("Themes\\" + ops.Theme + ".xml"));
        }

        public DocumentCollection DocumentManager { get; private set; }

        public DocLisp ActivateDoc
        {
            get { return dockPanel1.ActiveDocument as DocLisp; }
        }

        /// <summary>
        /// Setting a theme builds its styles and applies it to every open document.
        /// </summary>
        public ThemeSystem Theme
        {
            get { return theme; }
            set
            {
                theme = value;
                theme.BuildStyles();
                theme.ApplyTheme();
            }
        }

        public bool ErrWinIsShow
        {
            get { return errorWindow != null && !errorWindow.IsDisposed && errorWindow.DockPanel != null && !errorWindow.IsHidden; }
        }

        public bool ImeControl
        {
            get { return 输入法控制ToolStripMenuItem.Checked; }
        }

        #region 静态方法
        public static void ShowMessage(string msg)
        {
            if (Instance != null)
                Instance.toolStripStatusLabelMessage.Text = msg;
        }

        /// <summary>
        /// 注册检查
        /// </summary>
        public static bool IsRegistered()
        {
            return FormLic.IsLicNoForm(StringTable.StringTable.x18ZyIKtY(10), StringTable.StringTable.x18ZyIKtY(10));
        }

        public static bool AcadIsOpen
        {
            get { return Process.GetProcessesByName("acad").Length > 0; }
        }

        public static IntPtr FindAcadWindow()
        {
            Process[] processes = Process.GetProcessesByName("acad");
            return processes.Length > 0 ? processes[0].MainWindowHandle : IntPtr.Zero;
        }

        /// <summary>
        /// The editor's background image is changed only with isInitializing raised; any other
        /// change ends the program.
        /// </summary>
        public static void ExitIfNotReady(object sender, EventArgs e)
        {
            if (!isInitializing)
                Environment.Exit(0);
        }

        /// <summary>
        /// 最近打开的文件
        /// </summary>
        public static void AddToHistory(string fileName)
        {
            history.RemoveAll(x => string.Equals(x, fileName, StringComparison.OrdinalIgnoreCase));
            history.Insert(0, fileName);
            if (history.Count > 10)
                history.RemoveAt(10);
            if (Instance != null)
                Instance.UpdateHistoryMenu();
        }

        /// <summary>
        /// 记录光标位置; a new place drops the places ahead of the current one.
        /// </summary>
        public static void AddCursor(DocLisp doc)
        {
            if (!isRecording)
                return;
            Place place = doc.Editor.Selection.Start;
            if (cursorIndex >= 0 && cursors[cursorIndex].Key == doc && cursors[cursorIndex].Value == place)
                return;
            cursors.RemoveRange(cursorIndex + 1, cursors.Count - cursorIndex - 1);
            cursors.Add(new KeyValuePair<DocLisp, Place>(doc, place));
            cursorIndex = cursors.Count - 1;
        }
        #endregion

        #region 状态栏
        public void UpdateSelectionInfo(int lines, int chars)
        {
            toolStripStatusLabelSelection.Text = string.Format("选中: {0} 行 {1} 字符", lines, chars);
        }

        public void UpdateCursorPlace(Place place)
        {
            toolStripStatusLabelPlace.Text = string.Format("行: {0} 列: {1}", place.iLine + 1, place.iChar + 1);
        }

        public void UpdateLineCount(int count)
        {
            toolStripStatusLabelLines.Text = string.Format("共 {0} 行", count);
        }
        #endregion

        #region 文档
        private DocLisp CreateDoc(string text)
        {
            DocLisp doc = new DocLisp(text);
            Theme.ApplyTheme(doc);
            doc.Show(dockPanel1, DockState.Document);
            return doc;
        }

        private void RaiseDocumentCreated(DocLisp doc)
        {
            DocumentManager.RaiseDocumentCreated(DocumentManager, new DocumentCollection.DocumentCollectionEventArgs(doc));
        }

        /// <summary>
        /// Activates the document already open for the file, or shows a new one and loads the
        /// file into it (the document's Load has to run before LoadFile).
        /// </summary>
        public DocLisp OpenFile(string fileName)
        {
            DocLisp doc = GetDocByFile(fileName);
            if (doc == null)
            {
                doc = CreateDoc(Path.GetFileNameWithoutExtension(fileName));
                doc.LoadFile(fileName, Encoding.Default);
                AddToHistory(fileName);
                RaiseDocumentCreated(doc);
            }
            doc.Activate();
            return doc;
        }

        public DocLisp GetDocByFile(string fileName)
        {
            return DocumentManager.FirstOrDefault(doc => string.Equals(doc.FileName, fileName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Opens the named files. With a separator the parts come from one text whose names were
        /// joined by it (WM_COPYDATA), so a name holding spaces is joined again until it names an
        /// existing file; without one each part is a name (the command line, a recent file) and a
        /// missing file is reported.
        /// </summary>
        private void OpenFiles(IEnumerable<string> parts, string separator)
        {
            string path = "";
            foreach (string part in parts)
            {
                path = path.Length == 0 ? part : path + separator + part;
                if (File.Exists(path))
                {
                    OpenFile(Path.GetFullPath(path));
                    path = "";
                }
                else if (separator == null)
                {
                    ShowMessage(string.Format("文件不存在{0}", path));
                    path = "";
                }
            }
        }

        public void EnterBreak(string msg, int fileIndex, int line, int ichar)
        {
            if (fileIndex < 0 || fileIndex >= debugDocs.Count || debugDocs[fileIndex].IsDisposed)
                return;
            DocLisp doc = debugDocs[fileIndex];
            doc.Activate();
            doc.EnterBreak(msg, line, ichar);
        }

        private void UpdateHistoryMenu()
        {
            最近打开的文件RToolStripMenuItem.DropDownItems.Clear();
            foreach (string file in history)
            {
                ToolStripItem item = 最近打开的文件RToolStripMenuItem.DropDownItems.Add(file);
                item.Click += (s, e) => OpenFiles(new[] { file }, null);
            }
        }

        private void MoveCursor(int step)
        {
            for (int i = cursorIndex + step; i >= 0 && i < cursors.Count; i += step)
            {
                DocLisp doc = cursors[i].Key;
                if (doc.IsDisposed)
                    continue;
                cursorIndex = i;
                isRecording = false;
                doc.Activate();
                doc.GoTo(cursors[i].Value);
                isRecording = true;
                return;
            }
        }
        #endregion

        #region 窗口事件
        private void MainForm_Load(object sender, EventArgs e)
        {
            // A step that fails is shown and the next one still runs.
            foreach (Action step in new Action[] { ClientEdit.Open, FrmEditSysFuns.LoadSysLib, Plugin.LoadPlugins })
            {
                try
                {
                    step();
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                }
            }
            // Only LispEdit.exe's own command line names files; a host that starts this window
            // has arguments of its own.
            if (Assembly.GetEntryAssembly() == typeof(MainForm).Assembly)
                OpenFiles(Environment.GetCommandLineArgs().Skip(1), null);
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Each document asks about its unsaved changes; one that stays open keeps the window.
            foreach (DocLisp doc in DocumentManager.ToArray())
            {
                doc.Close();
                if (DocumentManager.Contains(doc))
                {
                    e.Cancel = true;
                    return;
                }
            }
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            Options ops = Options.LoadXml();
            if (WindowState == FormWindowState.Normal)
            {
                ops.Location = Location;
                ops.Size = Size;
            }
            ops.WindowState = WindowState == FormWindowState.Minimized ? FormWindowState.Normal : WindowState;
            ops.SaveToXml();
            ClientEdit.Close();
        }

        /// <summary>
        /// WM_COPYDATA tagged 100 names the files that a second copy of the program was started
        /// with.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == Program.WM_COPYDATA)
            {
                Program.COPYDATASTRUCT data = (Program.COPYDATASTRUCT)m.GetLParam(typeof(Program.COPYDATASTRUCT));
                if (data.dwData == (IntPtr)100)
                {
                    OpenFiles(data.lpData.Split(' '), " ");
                    return;
                }
            }
            base.WndProc(ref m);
        }

        private void dockPanel1_ActiveDocumentChanged(object sender, EventArgs e)
        {
            DocLisp doc = ActivateDoc;
            // The active document's own menu (函数列表) is merged into the main menu while it is
            // active.
            if (mergedDoc != doc)
            {
                if (mergedDoc != null)
                    ToolStripManager.RevertMerge(menuStrip1, mergedDoc.MainMenuStrip);
                mergedDoc = null;
                if (doc != null && doc.MainMenuStrip != null)
                {
                    ToolStripManager.Merge(doc.MainMenuStrip, menuStrip1);
                    mergedDoc = doc;
                }
            }
            if (doc != null)
                doc.UpdateStatusBar();
            DocumentManager.RaiseActiveDocumentChanged(DocumentManager, new DocumentCollection.DocumentCollectionEventArgs(doc));
        }
        #endregion

        #region 文件菜单
        private void 新建NToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DocLisp doc = CreateDoc("新建" + (++newCount));
            RaiseDocumentCreated(doc);
            doc.Activate();
        }

        private void 打开OToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog
            {
                Filter = "Lisp 文件(*.lsp)|*.lsp|所有文件(*.*)|*.*",
                Multiselect = true
            };
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                foreach (string file in dlg.FileNames)
                    OpenFile(file);
            }
        }

        private void 保存SToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ActivateDoc != null)
                ActivateDoc.Save();
        }

        private void 另存为AToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ActivateDoc != null)
                ActivateDoc.Save(true);
        }

        private void 关闭CToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ActivateDoc != null)
                ActivateDoc.Close();
        }

        private void 导出HTMLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ActivateDoc != null)
                ActivateDoc.ExportToHTML();
        }

        private void 退出XToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        #region 编辑菜单
        private void 后退BToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MoveCursor(-1);
        }

        private void 前进FToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MoveCursor(1);
        }

        private void 单行字符串ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ActivateDoc != null)
                ActivateDoc.PasteAsString(0);
        }

        private void 多行字符串ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ActivateDoc != null)
                ActivateDoc.PasteAsString(1);
        }

        private void 逐行字符串ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ActivateDoc != null)
                ActivateDoc.PasteAsString(2);
        }

        private void 块注释ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ActivateDoc != null)
                ActivateDoc.CommentBlock();
        }

        private void 删除空行ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ActivateDoc != null)
                ActivateDoc.CleanBlankLine();
        }

        private void 删除行尾空白ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ActivateDoc != null)
                ActivateDoc.CleanEndBlank();
        }

        private void 转拼音ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ActivateDoc != null)
                ActivateDoc.InsertPinYin();
        }

        private void 多文件查找ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string word = ActivateDoc != null ? ActivateDoc.Editor.Selection.Text : "";
            new FrmMultiSearch(word).Show(this);
        }
        #endregion

        #region 视图菜单
        private void ShowErrorWindow()
        {
            if (errorWindow == null || errorWindow.IsDisposed)
                errorWindow = new DockErrowWindow();
            errorWindow.Show(dockPanel1, DockState.DockBottom);
        }

        private void 错误列表ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowErrorWindow();
        }

        private void 表达式监视ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DocLisp doc = ActivateDoc;
            if (doc == null)
                return;
            // The watch lives in the CAD program.
            if (!AcadIsOpen)
            {
                ShowMessage("Autocad 未打开");
                return;
            }
            if (watchWindow == null || watchWindow.IsDisposed)
                watchWindow = new DockWatchWindow(this);
            watchWindow.Show(dockPanel1, DockState.DockBottom);
            try
            {
                watchWindow.AddItem(doc.Editor.Selection.Text);
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message);
            }
        }
        #endregion

        #region Lisp菜单
        private void 运行ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DocLisp doc = ActivateDoc;
            if (doc == null)
                return;
            ServiceAcad.LoadCode(doc.Editor.Selection.IsEmpty ? doc.Editor.Text : doc.Editor.Selection.Text);
        }

        private void 调试ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DocLisp doc = ActivateDoc;
            if (doc == null)
                return;
            int fileIndex = debugDocs.IndexOf(doc);
            if (fileIndex < 0)
            {
                debugDocs.Add(doc);
                fileIndex = debugDocs.Count - 1;
            }
            doc.WaitRead();
            ServiceAcad.LoadCode(doc.LastRead.Root.GetCode(fileIndex));
        }

        private void 检查参数ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DocLisp doc = ActivateDoc;
            if (doc == null)
                return;
            // The document's own functions are known once its background parse is done; the
            // check runs on a fresh read, so its errors are not added twice.
            doc.WaitRead();
            Read read = new Read(doc.Key, doc.Editor.Lines.ToArray());
            read.ReadToEnd();
            read.CheckError();
            ShowErrorWindow();
            errorWindow.ShowErrors(read.Errors, doc);
        }

        private void 编译VLXToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog
            {
                Filter = "VLX 工程文件(*.prv)|*.prv"
            };
            if (dlg.ShowDialog(this) == DialogResult.OK)
                Project.CombPrvToVlx(dlg.FileName);
        }
        #endregion

        #region 项目菜单
        private void 添加文件ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog
            {
                Filter = "Lisp 文件(*.lsp)|*.lsp|函数列表(*.txt)|*.txt",
                Multiselect = true
            };
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                foreach (string file in dlg.FileNames)
                    Project.AddFile(file);
                // The open documents colour the project's functions from now on.
                foreach (DocLisp doc in DocumentManager)
                    doc.Parser.Parse(doc.Editor.VisibleRange);
            }
        }

        private void 移除当前文件ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ActivateDoc != null && ActivateDoc.FileName != null)
                Project.RemoveFile(ActivateDoc.FileName);
        }

        private void 保存函数列表ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog
            {
                Filter = "函数列表(*.txt)|*.txt"
            };
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                if (!Project.SaveFunsToXml(dlg.FileName))
                    ShowMessage("保存失败：" + dlg.FileName);
            }
        }
        #endregion

        #region 工具菜单
        private void 选项OToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new FrmOptionsForm().Show(this);
        }

        private void 主题ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new FrmThemeSystem().Show(this);
        }
        #endregion
    }
}
