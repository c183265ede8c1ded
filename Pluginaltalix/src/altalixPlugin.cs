using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using FastColoredTextBoxNS;
using Jalvimex.LispEdit;
using Jalvimex.Net;
using WeifenLuo.WinFormsUI.Docking;

namespace Plugin_altalix
{
    /// <summary>
    /// 代码片段插件: the plug-in menu shows the snippet list (Form1) in the editor's dock panel;
    /// Form3 edits a snippet, "&lt;keyword&gt;[~n].lsp" with the code and ".txt" with the note.
    /// </summary>
    public class altalixPlugin : Plugin
    {
        /// <summary>The snippet folder, ending with a separator.</summary>
        public static string pSnippetPath;
        /// <summary>The snippet being edited, without extension; empty for add and clone.</summary>
        public static string pInFilenameSnippet = "";
        public static Form3 pf代码片段编辑器;
        public static 片段编辑框 pc片段编辑框;

        public override void Start()
        {
            pSnippetPath = PathHelp.GetMePath("SnippetAutocompleteItem.code") + "\\";
            Directory.CreateDirectory(pSnippetPath);

            pf代码片段编辑器 = new Form3();
            pc片段编辑框 = new 片段编辑框();
            pc片段编辑框.Dock = DockStyle.Fill;
            // The code box takes the place of the hidden TextBox3.
            pf代码片段编辑器.GroupBox3.Controls.Add(pc片段编辑框);

            Form1 pf代码片段 = new Form1();
            pf代码片段.Text = "代码片段";
            AddMenuItem("代码片段", delegate
            {
                pf代码片段.sub读取代码片段();
                pf代码片段.Show(EditApp.dockPanel1, DockState.DockRight);
            });
        }

        /// <summary>
        /// Fills the editor and shows it; returns once sub退出片段编辑器 has left it. When a snippet
        /// is edited (pInFilenameSnippet set) its code is read from its file.
        /// </summary>
        public static void sub进入片段编辑器(string key, string text, string code)
        {
            if (pInFilenameSnippet != "")
                code = File.ReadAllText(pInFilenameSnippet + ".lsp", Encoding.Default);
            pf代码片段编辑器.TextBox1.Text = key;
            pf代码片段编辑器.TextBox2.Text = text;
            pc片段编辑框.FCTB.Text = code;
            pf代码片段编辑器.sub设置label1();
            // Mono leaves the other forms disabled when a modal form ends by being hidden.
            Form[] forms = Application.OpenForms.Cast<Form>().Where(f => f.Enabled).ToArray();
            pf代码片段编辑器.ShowDialog(EditApp);
            foreach (Form form in forms)
                form.Enabled = true;
        }

        /// <summary>
        /// After OK writes the snippet over pInFilenameSnippet, or as a new "keyword" or
        /// "keyword~n" that no snippet has yet; then leaves the editor. (Under Mono hiding the
        /// editor raises its FormClosing, which cancels and calls this again.)
        /// </summary>
        public static void sub退出片段编辑器()
        {
            if (pf代码片段编辑器.pb确定)
            {
                string key = pf代码片段编辑器.TextBox1.Text;
                string fileName = pInFilenameSnippet;
                if (fileName == "")
                {
                    fileName = pSnippetPath + key;
                    for (int i = 1; File.Exists(fileName + ".lsp"); i++)
                        fileName = pSnippetPath + key + "~" + i;
                }
                File.WriteAllText(fileName + ".lsp", pc片段编辑框.FCTB.Text, Encoding.Default);
                File.WriteAllText(fileName + ".txt", pf代码片段编辑器.TextBox2.Text, Encoding.Default);
            }
            pf代码片段编辑器.Visible = false;
        }
    }

    /// <summary>The code box of the snippet editor.</summary>
    public class 片段编辑框 : FastColoredTextBox
    {
        public FastColoredTextBox FCTB
        {
            get { return this; }
        }
    }
}
