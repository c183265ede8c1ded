/*
 * Dialog that asks for a name and, depending on a mode flag, creates either a project file or a
 * folder under a given directory, then appends a matching node to the caller's tree node
 * collection. The constructor stores the directory, target collection and mode, and relabels the
 * dialog for projects; the accept handler builds the path, rejects existing targets and creates
 * the item. File system and project errors are shown in a message box instead of propagating.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace PluginMain
{
    public partial class InputDirsName : Form
    {
        private string DirPath;
        private int Bit;
        private TreeNodeCollection _treeNodeCol = null;
        /// <summary>
        /// Bit 1 selects project creation and Bit 0 folder creation; any other value keeps the
        /// designer labels and makes the accept click do nothing.
        /// </summary>
        public InputDirsName( string DirPath ,TreeNodeCollection treeNodeCol,int Bit)
        {
            InitializeComponent();
            this.Bit = Bit;
            this._treeNodeCol = treeNodeCol;
            if (Bit == 1)
            {
                this.Text = "创建工程文件";
                this.lb_DirName.Text = "工程名:";
            }
            this.DirPath = DirPath;
           
        }

        private void btn_Accept_Click(object sender, EventArgs e)
        {
            if (Bit == 1)
            {

                try
                {
                    // DirPath is joined by plain concatenation, so it must end with a separator:
                    // "C:\work\" plus "demo" gives "C:\work\demo.prj".
                    string projectName = DirPath + tx_DirName.Text + ".prj";
                    if (File.Exists(projectName))
                    {
                        MessageBox.Show("已经存在项目!");
                    }
                    else
                    {
                        Project project = new Project(projectName);
                        project.Save();
                        // Key and text are both the bare file name, such as "demo.prj"; image
                        // index 1 marks project nodes.
                        TreeNode pnode = _treeNodeCol.Add(Path.GetFileName(projectName), Path.GetFileName(projectName), 1);
                        pnode.SelectedImageIndex = 1;
                        pnode.ImageIndex = 1;
                        this.Close();
                    }
                }
                catch (Exception err)
                {
                    MessageBox.Show(err.Message);
                }
            }
            else if (Bit == 0)
            {
                // With an empty name this is DirPath itself, so an existing directory triggers the
                // already-exists message.
                string dirPath = DirPath +tx_DirName.Text;
                
                try
                {
                    if (Directory.Exists(dirPath))
                    {
                        MessageBox.Show("已经存在文件夹!");
                        return;
                    }
                    Directory.CreateDirectory(dirPath);
                    TreeNode pnode = _treeNodeCol.Add(Path.GetFileName(dirPath),Path.GetFileName(dirPath),1);
                    // Image index 0 marks folder nodes, overriding the 1 passed to Add.
                    pnode.SelectedImageIndex = 0;
                    pnode.ImageIndex = 0;
                }
                catch (Exception err)
                {
                    MessageBox.Show(err.Message);
                }
            }
           
        }

        private void btn_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
