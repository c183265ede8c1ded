/*
 * Runs the two editor plug-ins inside the shared running application and checks what they add: the
 * menu items with their shortcuts, the comment template that AutoCode writes when a third
 * semicolon is typed above a defun, and the dialog that makes a project file or folder. Each test
 * runs its body on the UI thread through the fixture's Ui call. Plug-ins are created the way the
 * host creates them, from the type named by their assembly's PluginClass attribute. AutoCode is
 * started at most once per run because of a static flag. The dialog's modal message boxes are
 * counted and closed by a timer, so the test does not wait for a click.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FastColoredTextBoxNS;
using Jalvimex.LispEdit;
using Xunit;

namespace LispEdit.Tests
{
    // The plug-ins PluginAutoCode and PluginMain in the running editor.
    [Collection("App")]
    public class PluginTests
    {
        /// <summary>
        /// Shared by the "App" collection; gives the main form, file helpers and the UI-thread
        /// runner.
        /// </summary>
        private readonly AppFixture fx;
        /// <summary>
        /// Static, because xUnit makes a new instance of the class for each test, and both tests
        /// start AutoCode through StartAutoCode.
        /// </summary>
        private static bool autoCodeStarted;

        public PluginTests(AppFixture fx)
        {
            this.fx = fx;
        }

        // The shortcut of the plug-in menu's item with the label; fails if there is no such item.
        private Keys PluginMenuItem(string label)
        {
            // OfType skips separators and other non-menu items; First throws when no item's Text
            // matches, so a missing item fails the test instead of reading as Keys.None.
            return fx.Main.插件PToolStripMenuItem.DropDownItems.OfType<ToolStripMenuItem>().First(i => i.Text == label).ShortcutKeys;
        }

        // The plug-in that the assembly's PluginClass attribute names, created as the host does.
        private static Plugin Create(Type inAssembly)
        {
            // Single throws if the assembly carries no PluginClass attribute or more than one; the
            // false argument leaves inherited attributes out. The type passed in only locates the
            // assembly, and the object created is the type that the attribute names.
            var attribute = (PluginClassAttribute)inAssembly.Assembly.GetCustomAttributes(typeof(PluginClassAttribute), false).Single();
            return (Plugin)Activator.CreateInstance(attribute.Type);
        }

        // AutoCode hooks only documents created after its Start, so it starts once, before them.
        private static void StartAutoCode()
        {
            // The flag is set only after Start returns, so a Start that throws leaves it false and
            // the next test tries again.
            if (!autoCodeStarted)
                Create(typeof(Plugin_AutoCode.AutoCode)).Start();
            autoCodeStarted = true;
        }

        // Runs the action while a timer closes every dialog that it opens; returns their count.
        private static int DismissingDialogs(Form owner, Action action)
        {
            int closed = 0;
            // A Windows Forms timer ticks on the UI thread's message loop, so Tick runs only while
            // action() sits in a modal loop or while Pump processes messages.
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    // ToArray copies the open forms first, because Close changes
                    // Application.OpenForms during the loop; the owner is skipped so the form
                    // under test is never counted or closed.
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                        if (form.Modal && form != owner)
                        {
                            closed++;
                            form.Close();
                        }
                };
                timer.Start();
                action();
                // The pump gives late ticks 300 ms to close a dialog opened near the end of the
                // action, before the timer is disposed.
                AppFixture.Pump(300);
            }
            return closed;
        }

        [Fact]
        public void EachPluginStartAddsItsMenuItems()
        {
            fx.Ui(() =>
            {
                StartAutoCode();
                Create(typeof(global::PluginMain.ProjectManage)).Start();
                // Both plug-ins are started at this point, so these labels are checked on the host
                // menu: the two fold items have no shortcut, and the other two are bound to F7 and
                // F8.
                Assert.Equal(Keys.None, PluginMenuItem("全部折叠"));
                Assert.Equal(Keys.None, PluginMenuItem("全部展开"));
                Assert.Equal(Keys.F7, PluginMenuItem("复制变量或者运算结果值"));
                Assert.Equal(Keys.F8, PluginMenuItem("项目管理器"));
            });
        }

        /// <summary>
        /// With no modifier, the template has a description line, one line for each parameter
        /// before "/" (a and b, not the local c) and a return line; Control drops the return line;
        /// a C: command with only locals gets the description line alone.
        /// </summary>
        [Theory]
        [InlineData("(defun foo (a b / c) (+ a b))", Keys.None, ";;说明:|;;参数:a:|;;参数:b:|;;返回:")]
        [InlineData("(defun foo (a b / c) (+ a b))", Keys.Control, ";;说明:|;;参数:a:|;;参数:b:")]
        [InlineData("(defun C:cmd ( / x) (princ))", Keys.None, ";;说明:")]
        public void ThirdSemicolonAboveDefunInsertsTheCommentTemplate(string defun, Keys modifier, string template)
        {
            fx.Ui(() =>
            {
                StartAutoCode();
                DocLisp doc = fx.OpenRead(";;\n" + defun + "\n");
                LispTextBox editor = doc.Editor;
                editor.Selection = new Range(editor, 2, 0, 2, 0);
                KeyEventArgs key = AppFixture.Press(editor, Keys.OemSemicolon | modifier);
                string[] lines = template.Split('|');
                Assert.True(key.Handled);
                Assert.Equal(lines.Concat(new[] { defun }), Enumerable.Range(0, lines.Length + 1).Select(i => editor[i].Text));
                // The caret is expected at the end of the first template line, e.g. column 5 after
                // the five characters of ";;说明:".
                Assert.Equal(new Place(lines[0].Length, 0), editor.Selection.Start);
                AppFixture.Close(doc);
            });
        }

        /// <summary>
        /// Bit 1 makes a "demo.prj" file shown with image 1; bit 0 makes a "demo" folder shown with
        /// image 0.
        /// </summary>
        [Theory]
        [InlineData(1, "demo.prj")]
        [InlineData(0, "demo")]
        public void InputDirsNameCreatesTheProjectFileOrFolderAndRefusesAnExistingOne(int bit, string made)
        {
            fx.Ui(() =>
            {
                // A fresh folder for each case, so the first pass never finds an earlier "demo".
                // The folder path ends with a separator, so the paths below are made by plain
                // concatenation.
                string dir = Path.Combine(fx.Folder, Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
                Directory.CreateDirectory(dir);
                // The tree is never shown; its Nodes collection is handed to the dialog, which
                // adds a node there.
                TreeView tree = new TreeView();
                for (int i = 0; i < 2; i++)
                {
                    using (global::PluginMain.InputDirsName input = new global::PluginMain.InputDirsName(dir, tree.Nodes, bit))
                    {
                        input.Show();
                        input.Controls["tx_DirName"].Text = "demo";
                        // Controls["..."] only looks at direct children; a missing name gives null
                        // and the cast or Text access throws.
                        int dialogs = DismissingDialogs(input, () => ((Button)input.Controls["btn_Accept"]).PerformClick());
                        // The first run makes it; the second finds it and says so.
                        Assert.Equal(i, dialogs);
                    }
                }
                Assert.True(bit == 1 ? File.Exists(dir + made) : Directory.Exists(dir + made));
                // Single fails if the refused second pass also added a node.
                TreeNode node = Assert.Single(tree.Nodes.Cast<TreeNode>());
                Assert.Equal(made, node.Text);
                Assert.Equal(bit == 1 ? 1 : 0, node.ImageIndex);
            });
        }
    }
}
