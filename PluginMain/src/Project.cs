using System.IO;

namespace PluginMain
{
    /// <summary>
    /// 工程文件 (.prj)
    /// </summary>
    public class Project
    {
        private string fileName;

        public Project(string fileName)
        {
            this.fileName = fileName;
        }

        /// <summary>
        /// 保存; a new project holds no files yet, so its file is empty.
        /// </summary>
        public void Save()
        {
            File.WriteAllText(fileName, string.Empty);
        }
    }
}
