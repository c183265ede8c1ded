/*
 * Static file-system helpers: recursive folder copy, opening Windows Explorer on a file or path,
 * and two text readers. The methods share no state and can be called in any order. Each reader
 * opens its own StreamReader with the caller's encoding and disposes of it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Diagnostics;

namespace Jalvimex.Net
{
    /// <summary>
    /// 文件夹用的组合类
    /// </summary>
    public static class DirFile
    {
        public static void CopyFolder(string varFromDirectory, string varToDirectory)
        {
            // A missing source is not an error: the method returns without creating the target.
            if (!Directory.Exists(varFromDirectory)) return;
            Directory.CreateDirectory(varToDirectory);

            string[] directories = Directory.GetDirectories(varFromDirectory);
            if (directories.Length > 0)
            {
                foreach (string d in directories)
                {
                    // Each subfolder keeps its name in the target, whichever separator the path uses.
                    CopyFolder(d, Path.Combine(varToDirectory, Path.GetFileName(d)));
                }
            }
            string[] files = Directory.GetFiles(varFromDirectory);
            if (files.Length > 0)
            {
                foreach (string s in files)
                {
                    // Passing true overwrites files that already exist in the target; target files
                    // with no source counterpart are left in place.
                    File.Copy(s, Path.Combine(varToDirectory, Path.GetFileName(s)), true);
                }
            }
        }
        /// <summary>
        /// 选中文件
        /// </summary>
        /// <param name="filePath"></param>
        public static void ExploreFile(string filePath)
        {
            new Process()
            {
                // Double quotes are stripped before the path is wrapped in quotes, so an embedded
                // quote cannot end the argument early; null becomes an empty string.
                StartInfo = { FileName = "explorer.exe", Arguments = "/e,/select " + "\"" + (filePath ?? string.Empty).Replace("\"", string.Empty) + "\"" }
            }.Start();
        }
        /// <summary>
        /// 打开路径
        /// </summary>
        /// <param name="path">可以是文件夹或文件</param>
        public static void ExplorePath(string path)
        {
            Process.Start("explorer.exe", path);
        }
        /// <summary>
        /// 逐行读取txt文本信息
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static IEnumerable<string> ReadTextFileByLine(string file, Encoding code)
        {
            // As an iterator, this opens the file only when enumeration starts and closes it when
            // enumeration finishes or the enumerator is disposed.
            using (StreamReader reader = new StreamReader(file, code))
            {
                while (!reader.EndOfStream)
                {
                    yield return reader.ReadLine();
                }
            }
        }
        /// <summary>
        /// 读取指定长度文件
        /// </summary>
        /// <param name="file">文件名</param>
        /// <param name="len">读取的最大字符数</param>
        /// <param name="code">编码格式</param>
        /// <returns></returns>
        public static string ReadTextFileLen(string file, int len, Encoding code)
        {
            using (StreamReader reader = new StreamReader(file, code))
            {
                Char[] buffer = new Char[len];
                // If the file holds fewer than len characters, the rest of the buffer stays '\0'
                // and is trimmed below; for example, len 10 with a 4-character file yields those 4
                // characters.
                reader.Read(buffer, 0, len);

                string strBuf = new String(buffer);//把字符数组映射到字符串
                return strBuf.TrimEnd('\0');//去掉字符：\0
            }
        }
    }
}
