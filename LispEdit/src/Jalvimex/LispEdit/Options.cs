/*
 * Holds the editor settings and round-trips them as XML in a file whose path comes from
 * PathHelp.GetMePath(".ini"). The user folder is stored relative to the program directory by
 * SetUserLib and turned back into an absolute path by GetUserLibPath. AddDirectoryFiles walks that
 * folder with GetDirFiles under a limit of 200 and hands each found file to Project.AddFile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalvimex.Net;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing;

namespace Jalvimex.LispEdit
{
    /// <summary>
    /// 选项类
    /// </summary>
    [Serializable]
    public class Options
    {
        /// <summary>
        /// 个人项目库文件夹
        /// </summary>
        public string UserLib { get; set; }

        /// <summary>
        /// 获取绝对地址
        /// </summary>
        internal string GetUserLibPath()
        {
            // A null UserLib is replaced in the object itself, so later reads and saves see an
            // empty string rather than null.
            if (this.UserLib == null) this.UserLib = "";
            return PathHelp.MakeAbsolutePath(PathHelp.GetMeDirectory(), this.UserLib);
        }
        /// <summary>
        /// 设置绝对地址
        /// </summary>
        internal void SetUserLib(string value)
        {
            // The path is kept relative to the program directory; a value that is null or not an
            // existing folder becomes an empty string.
            if (value != null && Directory.Exists(value))
            {
                this.UserLib = PathHelp.MakeRelativePath(PathHelp.GetMeDirectory(), value);
            }
            else
            {
                this.UserLib = "";
            }
        }

        /// <summary>
        /// 位置字段
        /// </summary>
        public Point Location { get; set; }
        /// <summary>
        /// 尺寸字段
        /// </summary>
        public Size Size { get; set; }
        /// <summary>
        /// 状态字段
        /// </summary>
        public FormWindowState WindowState { get; set; }
        /// <summary>
        /// 文本编辑器主题 vs2013/dark  vs2015/blue
        /// </summary>
        public string Theme { get; set; }
        /// <summary>
        /// 调试时,AutoCAD是否自动退出
        /// </summary>
        public bool Debug { get; set; }
        /// <summary>
        /// 保存项目文件信息到列表中
        /// </summary>
        public bool SaveInfo { get; set; }

        /// <summary>
        /// These are the defaults used when no settings file exists or reading it fails: Theme is
        /// vs2013 and Debug is on, and the other properties keep their type defaults.
        /// </summary>
        private Options()
        {
            this.Theme = "vs2013";
            this.Debug = true;
        }
        /// <summary>
        /// 读取Xml
        /// </summary>
        public static Options LoadXml()
        {
            string path = PathHelp.GetMePath(".ini");
            // LoadXml never returns null, because a missing file, a null result and any exception
            // all give a new default object.
            if (!File.Exists(path))
            {
                return new Options();
            }
            try
            {
                Options ops = SerializeHelper.XmlDeserialize<Options>(path);
                if (ops == null) ops = new Options();
                return ops;
            }
            catch
            {
                return new Options();
            }
        }
        /// <summary>
        /// 写入Xml
        /// </summary>
        public void SaveToXml()
        {
            string path = PathHelp.GetMePath(".ini");
            // The whole object is written to the same path that LoadXml reads; exceptions are not
            // caught here.
            SerializeHelper.XmlSerialize<Options>(this, path);
        }

        /// <summary>
        /// 读取文件夹中的所有文件
        /// </summary>
        internal static bool AddDirectoryFiles(string folder)
        {
            List<string> addFiles = new List<string>();
            int count = 0;
            if (folder != null && Directory.Exists(folder))
            {
                // Only files matching the two extension patterns are collected, and count is
                // shared across the recursion and counts subfolders as well as files.
                GetDirFiles(folder, ref count, 200, addFiles, "*" + AlString.FileExt, "*" + AlString.DllFileExt);
                foreach (string item in addFiles)
                {
                    // Files are added before the limit check, so a folder over the limit still
                    // contributes the files gathered so far.
                    Project.AddFile(item);
                }
                // For example, a single folder with exactly 200 matching files and no subfolders
                // ends with count 200 and is reported as over the limit.
                if (count >= 200)
                {
                    MainForm.ShowMessage(string.Format("文件夹{0}下\".lsp,.dll,.vlx,.mnl,.fas,.arx\"超过规定文件 ;请缩减[个人辅助文件夹]的内容、筛选后使用.", folder));
                    return false;
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// 读取文件夹中的所有文件
        /// </summary>
        public static void GetDirFiles(string path, ref int count, int max, List<string> addFiles, params string[] fileExt)
        {
            // Each pattern is searched in this folder only; subfolders are handled by the
            // recursion below, after this folder's own files.
            IEnumerable<string> retfiles = fileExt.SelectMany(ext => Directory.GetFiles(path, ext));
            foreach (string file in retfiles)
            {
                addFiles.Add(file);
                count++;
                // Returning here ends only this level; the caller's loop then increments the
                // shared count, finds it at or over max, and stops too.
                if (count >= max) return;
            }
            string[] directorys = Directory.GetDirectories(path);
            foreach (string dir in directorys)
            {
                GetDirFiles(dir, ref count, max, addFiles, fileExt);
                // Each subfolder adds one after its own files are counted, so count can end above
                // max.
                count++;
                if (count >= max) break;
            }
        }
    }
}
