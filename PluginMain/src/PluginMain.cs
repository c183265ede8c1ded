/*
 * Plugin entry that registers two editor menu commands: F7 evaluates the selected Lisp text and
 * puts the printed result on the clipboard, and F8 shows or focuses one project manager window
 * docked on the right. Two further handlers collapse or expand all folding blocks of the active
 * editor.
 */
using System;
using Jalvimex.LispEdit;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;


namespace PluginMain
{
    public class PluginMain : Plugin
    {
        
        /// <summary>
        /// 启动入口
        /// </summary>
        public override void Start()
        {
            //添加菜单
            ToolStripMenuItem menu = AddMenuItem("复制变量或者运算结果值", null);
            menu.Click += new EventHandler(menu_GetVarValue_Click);
            menu.ShortcutKeys = Keys.F7;

            // Created once here and captured by the menu delegate, so every F8 press reuses this
            // same window.
            ProjectManage projectForm = new ProjectManage();
            ToolStripMenuItem project = AddMenuItem("项目管理器", delegate
            {
                if (!projectForm.Visible)
                {
                    // The window is docked into the host control named dockPanel1 whenever it is
                    // hidden, including the first press.
                    DockPanel dockPanel = EditApp.Controls["dockPanel1"] as DockPanel;
                    projectForm.Show(dockPanel, DockState.DockRight);
                }
                else
                {
                    projectForm.Activate();
                }

            });
            project.ShortcutKeys = Keys.F8;
            
        }
        /// <summary>
        /// 复制变量或求值
        /// </summary>
        private void menu_GetVarValue_Click (object sender, EventArgs e)
        {
            LispTextBox edit =ActivateEdit;
            if (edit == null)
                return;

            // Backslashes are doubled before quotes are escaped so the added escapes are not
            // doubled again; the selection (strcat "a") becomes (strcat \"a\") and can sit inside
            // a Lisp string literal.
            string selected = (edit.SelectedText ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\"");
            // The escaped text is read back into an expression, evaluated, printed with
            // vl-prin1-to-string and passed to setClipText.
            LoadCode ("(setClipText (vl-prin1-to-string(eval(read(progn\"" + selected  + "\")))))");
        }
        
        /// <summary>
        /// 全部折叠
        /// </summary>
        private void FoldingAll_Click(object sender, EventArgs e)
        {
            LispTextBox edit = ActivateEdit;
            // Both folding handlers do nothing when no editor is active.
            if (edit == null) return;
            edit.CollapseAllFoldingBlocks();
        }
        /// <summary>
        /// 全展开
        /// </summary>
        private void ExpandAll_Click(object sender, EventArgs e)
        {
            LispTextBox edit = ActivateEdit;
            if (edit == null) return;
            edit.ExpandAllFoldingBlocks();
        }
        
    }
}
