using System;
using System.IO;
using System.Windows.Forms;
using Jalvimex.LispEdit;
using Jalvimex.Net;
using WeifenLuo.WinFormsUI.Docking;

namespace PluginMain
{
    /// <summary>
    /// 项目管理器: the subfolders (image 0) and .prj project files (image 1) of the personal
    /// project folder of the options, else of the program's folder.
    /// </summary>
    public partial class ProjectManage : DockContent
    {
        public ProjectManage()
        {
            InitializeComponent();
            treeView1.PathSeparator = Path.DirectorySeparatorChar.ToString();
            string meDir = Path.GetDirectoryName(typeof(Options).Assembly.Location);
            string root = PathHelp.MakeAbsolutePath(meDir, Options.LoadXml().UserLib ?? "");
            if (!Directory.Exists(root))
            {
                root = meDir;
            }
            TreeNode rootNode = treeView1.Nodes.Add(root, root, 0);
            rootNode.SelectedImageIndex = 0;
            AddNodes(rootNode.Nodes, root);
            rootNode.Expand();
            treeView1.SelectedNode = rootNode;
        }

        /// <summary>
        /// 加载文件夹和项目文件
        /// </summary>
        private static void AddNodes(TreeNodeCollection nodes, string dir)
        {
            foreach (string sub in Directory.GetDirectories(dir))
            {
                TreeNode node = nodes.Add(Path.GetFileName(sub), Path.GetFileName(sub), 0);
                node.SelectedImageIndex = 0;
                AddNodes(node.Nodes, sub);
            }
            foreach (string file in Directory.GetFiles(dir, "*.prj"))
            {
                TreeNode node = nodes.Add(Path.GetFileName(file), Path.GetFileName(file), 1);
                node.SelectedImageIndex = 1;
            }
        }

        /// <summary>
        /// 新建文件夹 (Bit 0) 或工程文件 (Bit 1) in the selected folder
        /// </summary>
        private void NewItem(int bit)
        {
            TreeNode node = treeView1.SelectedNode ?? treeView1.Nodes[0];
            // A selected project file stands for the folder that holds it.
            if (!Directory.Exists(node.FullPath))
            {
                node = node.Parent;
            }
            using (InputDirsName input = new InputDirsName(node.FullPath + treeView1.PathSeparator, node.Nodes, bit))
            {
                input.ShowDialog(this);
            }
            node.Expand();
        }

        private void 新建文件夹ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            NewItem(0);
        }

        private void 新建项目ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            NewItem(1);
        }

        private void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // A right click selects the node that the menu then works on.
            treeView1.SelectedNode = e.Node;
        }
    }
}
