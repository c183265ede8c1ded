/*
 * Searches many files at once for the dialog's find text and shows the hits in a docked results
 * panel. GetRegex turns the text and check boxes into a Regex, and each button chooses the scope:
 * open documents, project files, or .lsp/.txt files under a chosen folder. SearchLines turns one
 * file's lines into a FileResult holding LineMatch entries. ShowResult writes every hit into a
 * DockMultiSearch editor, with one folding block per file and the matched span highlighted.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using FastColoredTextBoxNS;
using Jalvimex.Net;

namespace Jalvimex.LispEdit
{
    public class FrmMultiSearch : Form
    {
        /// <summary>
        /// Holds the results of the last open-documents search; only buttonOpenFiles_Click writes
        /// it.
        /// </summary>
        List<FileResult> list;

        /// <summary>
        /// Stays null until a folder is picked with buttonSelDir_Click; while it is null or
        /// missing, the folder search only shows a message.
        /// </summary>
        string searchDir;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox cbWholeWord;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox cbMatchCase;
        private System.Windows.Forms.CheckBox cbRegex;
        internal System.Windows.Forms.TextBox tbFind;
        private System.Windows.Forms.Button buttonOpenFiles;
        private System.Windows.Forms.Button buttonFolder;
        private System.Windows.Forms.Button buttonProject;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button buttonSelDir;
        private System.Windows.Forms.ToolTip toolTip;

        public FrmMultiSearch(string word)
        {
            InitializeComponent();
            this.tbFind.Text = word;
        }

        /// <summary>
        /// Case-insensitive unless match-case is ticked; outside regex mode the text is escaped so
        /// it matches literally.
        /// </summary>
        public Regex GetRegex()
        {
            var pattern = tbFind.Text;
            var options = cbMatchCase.Checked ? RegexOptions.None : RegexOptions.IgnoreCase;

            if (!cbRegex.Checked)
            {
                pattern = Regex.Escape(pattern);
            }

            if (cbWholeWord.Checked)
            {
                // With whole word ticked, the literal text "a.b" becomes \ba\.b\b, so "xa.b" does
                // not match but "a.b" does.
                pattern = @"\b" + pattern + @"\b";
            }

            // In regex mode an invalid pattern is reported, and null leaves the dialog open.
            try
            {
                return new Regex(pattern, options);
            }
            catch (ArgumentException ex)
            {
                MainForm.ShowMessage("正则表达式有误：" + ex.Message);
                return null;
            }
        }

        private void buttonOpenFiles_Click(object sender, EventArgs e)
        {
            // Empty find text returns without searching and leaves the dialog open.
            if (tbFind.Text == "")
            {
                return;
            }

            var reg = GetRegex();
            if (reg == null)
            {
                return;
            }
            list = new List<FileResult>();
            foreach (var doc in MainForm.Instance.DocumentManager)
            {
                // doc.Key becomes the FilePath and the display source is the file name, or the tab
                // text for an unsaved document; the lines come from the editor, not from disk.
                FileResult f = SearchLines(doc.Key, doc.FileName ?? doc.Text, reg, doc.Editor.Lines);
                if (f.matches.Count > 0)
                {
                    list.Add(f);
                }
            }

            ShowResult(tbFind.Text, list);
            Close();
        }

        private void buttonProject_Click(object sender, EventArgs e)
        {
            if (tbFind.Text == "")
            {
                return;
            }
            Regex reg = GetRegex();
            if (reg == null)
            {
                return;
            }

            // Passing true searches open documents from their editor text first, and the file pass
            // then skips any project file that is already open.
            MultiSearch(tbFind.Text, reg, true, Project.Files);

            this.Close();
        }

        private void buttonFolder_Click(object sender, EventArgs e)
        {
            if (tbFind.Text == "")
            {
                return;
            }

            List<string> files = new List<string>();
            int fileCount = 0;
            if (searchDir != null && System.IO.Directory.Exists(searchDir))
            {
                // Collects .lsp and .txt files under the folder, passing 200 as a limit and
                // counting into fileCount.
                Options.GetDirFiles(searchDir, ref fileCount, 200, files, new[] { "*.lsp", "*.txt" });
                // Going over 500 only shows a warning; the search still goes on with the collected
                // files.
                if (fileCount > 500)
                {
                    MainForm.ShowMessage("当前文件夹下的文件过多！！！");
                }
                // The regex is built only after the files are collected; a bad pattern returns
                // here and the dialog stays open.
                Regex reg = GetRegex();
                if (reg == null)
                {
                    return;
                }
                MultiSearch(tbFind.Text, reg, false, files);
                this.Close();
            }
            else
            {
                MainForm.ShowMessage("请选择工作文件夹！！！");
            }
        }

        /// <summary>
        /// 搜索
        /// </summary>
        public static void MultiSearch(string title, Regex reg, bool searchOpen, IEnumerable<string> files)
        {
            var results = new List<FileResult>();

            // When set, open documents are searched from their live editor lines before the file
            // list is read.
            if (searchOpen)
            {
                foreach (var doc in MainForm.Instance.DocumentManager)
                {
                    var f = SearchLines(doc.Key, doc.FileName ?? doc.Text, reg, doc.Editor.Lines);
                    if (f.matches.Count > 0)
                    {
                        results.Add(f);
                    }
                }
            }

            foreach (var file in files)
            {
                // Any file that GetDocByFile reports as open is skipped in this pass, so it is
                // never read from disk here.
                var openDoc = MainForm.Instance.GetDocByFile(file);
                if (openDoc == null)
                {
                    // Closed files are read line by line with the system default encoding.
                    var f = SearchLines(file, file, reg, DirFile.ReadTextFileByLine(file, System.Text.Encoding.Default));
                    if (f.matches.Count > 0)
                    {
                        results.Add(f);
                    }
                }
            }

            ShowResult(title, results);
        }

        static void ShowResult(string title, IList<FileResult> fileResults)
        {
            // A null or empty list shows "no results" and opens no panel.
            if (fileResults != null && fileResults.Count > 0)
            {
                var result = new DockMultiSearch();
                result.Text += "：" + title;
                result.Show(MainForm.Instance.dockPanel1, WeifenLuo.WinFormsUI.Docking.DockState.DockBottom);
                var fctb = result.searchBox;
                fctb.BeginUpdate();
                fctb.Selection.BeginUpdate();

                // Aggregate has no seed and would throw on an empty list, which the count check
                // above prevents; for files with 3 and 2 matches this gives 5.
                var matchCount = fileResults.Select(x => x.matches.Count).Aggregate((x, y) => x + y);

                fctb.InsertText("一共找到结果：" + fileResults.Count + " 次，源文件结果：" + matchCount + " 处。\n");
                
                foreach (var fileResult in fileResults)
                {
                    // Marks the file header line as the start of a folding block; the block is
                    // closed on the last match line below.
                    fctb[fctb.Selection.Start.iLine].FoldingMarker = 1;
                    fctb.InsertText("在源文件：" + fileResult.source + "中，找到" + fileResult.matches.Count + "处。\n");
                    foreach (var r in fileResult.matches)
                    {
                        // The caret line is read before the text is inserted, so AddResult links
                        // this editor line to the match.
                        var line = fctb.Selection.Start.iLine;
                        result.AddResult(line, r);
                        fctb.InsertText(r.lineText);
                        // The highlight is applied while the line holds only the raw line text, so
                        // startIndex and endIndex line up; the prefix inserted after this moves
                        // the styled characters along with it.
                        fctb[line].SetStyle((byte)TextStyleIndex.HIGHLIGHT1, StyleIndex.None, r.startIndex, r.endIndex);
                        fctb.Selection.GoHome(false);
                        // Line numbers are stored from zero and shown from one, so lineIndex 4 is
                        // shown as "行：5".
                        fctb.InsertText("  行：" + (r.lineIndex + 1) + " ");
                        fctb.Selection.GoEnd(false);
                        fctb.InsertText("\n");
                    }
                    // After the trailing newline the caret sits on an empty line, so the line
                    // above it, the last match, closes the fold.
                    fctb[fctb.Selection.Start.iLine - 1].FoldingMarker = -1;
                }
                fctb.EndUpdate();
                fctb.Selection.EndUpdate();
            }
            else
            {
                MainForm.ShowMessage("未找到结果！");
            }
        }

        internal static FileResult SearchLines(string key, object source, Regex reg, IEnumerable<string> lines)
        {
            var r = new FileResult();
            r.FilePath = key;
            r.source = source;
            int line = 0;
            foreach (var t in lines)
            {
                var ms = reg.Matches(t);
                foreach (Match m in ms)
                {
                    r.AddMatch(line, m.Index, m.Index + m.Length, t);
                }
                line++;
            }
            return r;
        }

        internal class FileResult
        {
            /// <summary>
            /// The key used to find the file again: the path for disk files, the document key for
            /// open documents.
            /// </summary>
            public string FilePath;

            /// <summary>
            /// Display text for the results header: a file name, or a document's tab text.
            /// </summary>
            public object source;

            public List<LineMatch> matches;

            public FileResult()
            {
                this.matches = new List<LineMatch>();
            }
            public void AddMatch(int position, int start, int end, string text)
            {
                LineMatch r = new LineMatch();
                r.owner = this;
                r.lineIndex = position;
                r.startIndex = start;
                r.endIndex = end;
                r.lineText = text;
                this.matches.Add(r);
            }
        }

        internal class LineMatch
        {
            /// <summary>
            /// Back reference to the FileResult that holds this match, set by AddMatch.
            /// </summary>
            public FileResult owner;

            public int lineIndex;

            public int startIndex;

            /// <summary>
            /// Exclusive end, computed as Index + Length of the match.
            /// </summary>
            public int endIndex;

            /// <summary>
            /// 搜索时行的原文本
            /// </summary>
            public string lineText;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void buttonSelDir_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folder = new FolderBrowserDialog();
            // The browser starts at the last chosen folder; on cancel the old value is kept, and
            // the tooltips are refreshed either way.
            folder.SelectedPath = searchDir;
            if (folder.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                searchDir = folder.SelectedPath;
            }
            toolTip.SetToolTip(buttonFolder, searchDir);
            toolTip.SetToolTip(buttonSelDir, searchDir);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Whole word starts ticked; Enter triggers the project search as AcceptButton, and Escape
        /// closes through CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cbWholeWord = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbMatchCase = new System.Windows.Forms.CheckBox();
            this.cbRegex = new System.Windows.Forms.CheckBox();
            this.tbFind = new System.Windows.Forms.TextBox();
            this.buttonOpenFiles = new System.Windows.Forms.Button();
            this.buttonFolder = new System.Windows.Forms.Button();
            this.buttonProject = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonSelDir = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // cbWholeWord
            // 
            this.cbWholeWord.AutoSize = true;
            this.cbWholeWord.Checked = true;
            this.cbWholeWord.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbWholeWord.Location = new System.Drawing.Point(162, 50);
            this.cbWholeWord.Name = "cbWholeWord";
            this.cbWholeWord.Size = new System.Drawing.Size(72, 16);
            this.cbWholeWord.TabIndex = 8;
            this.cbWholeWord.Text = "全字匹配";
            this.cbWholeWord.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(25, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 10;
            this.label1.Text = "查找：";
            // 
            // cbMatchCase
            // 
            this.cbMatchCase.AutoSize = true;
            this.cbMatchCase.Location = new System.Drawing.Point(72, 50);
            this.cbMatchCase.Name = "cbMatchCase";
            this.cbMatchCase.Size = new System.Drawing.Size(84, 16);
            this.cbMatchCase.TabIndex = 7;
            this.cbMatchCase.Text = "区分大小写";
            this.cbMatchCase.UseVisualStyleBackColor = true;
            // 
            // cbRegex
            // 
            this.cbRegex.AutoSize = true;
            this.cbRegex.Location = new System.Drawing.Point(292, 50);
            this.cbRegex.Name = "cbRegex";
            this.cbRegex.Size = new System.Drawing.Size(84, 16);
            this.cbRegex.TabIndex = 9;
            this.cbRegex.Text = "正则表达式";
            this.cbRegex.UseVisualStyleBackColor = true;
            // 
            // tbFind
            // 
            this.tbFind.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbFind.Location = new System.Drawing.Point(72, 23);
            this.tbFind.Name = "tbFind";
            this.tbFind.Size = new System.Drawing.Size(301, 21);
            this.tbFind.TabIndex = 6;
            // 
            // buttonOpenFiles
            // 
            this.buttonOpenFiles.Location = new System.Drawing.Point(72, 103);
            this.buttonOpenFiles.Name = "buttonOpenFiles";
            this.buttonOpenFiles.Size = new System.Drawing.Size(150, 37);
            this.buttonOpenFiles.TabIndex = 11;
            this.buttonOpenFiles.Text = "打开的文件";
            this.buttonOpenFiles.UseVisualStyleBackColor = true;
            this.buttonOpenFiles.Click += new System.EventHandler(this.buttonOpenFiles_Click);
            // 
            // buttonFolder
            // 
            this.buttonFolder.Location = new System.Drawing.Point(112, 146);
            this.buttonFolder.Name = "buttonFolder";
            this.buttonFolder.Size = new System.Drawing.Size(110, 37);
            this.buttonFolder.TabIndex = 11;
            this.buttonFolder.Text = "文件夹";
            this.buttonFolder.UseVisualStyleBackColor = true;
            this.buttonFolder.Click += new System.EventHandler(this.buttonFolder_Click);
            // 
            // buttonProject
            // 
            this.buttonProject.Location = new System.Drawing.Point(228, 103);
            this.buttonProject.Name = "buttonProject";
            this.buttonProject.Size = new System.Drawing.Size(150, 37);
            this.buttonProject.TabIndex = 11;
            this.buttonProject.Text = "项目文件";
            this.buttonProject.UseVisualStyleBackColor = true;
            this.buttonProject.Click += new System.EventHandler(this.buttonProject_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(228, 146);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(150, 37);
            this.buttonCancel.TabIndex = 11;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(25, 128);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 12;
            this.label2.Text = "范围";
            // 
            // buttonSelDir
            // 
            this.buttonSelDir.Image = Jalvimex.LispEdit.Properties.Resources.Folder;
            this.buttonSelDir.Location = new System.Drawing.Point(72, 146);
            this.buttonSelDir.Name = "buttonSelDir";
            this.buttonSelDir.Size = new System.Drawing.Size(34, 37);
            this.buttonSelDir.TabIndex = 13;
            this.buttonSelDir.UseVisualStyleBackColor = true;
            this.buttonSelDir.Click += new System.EventHandler(this.buttonSelDir_Click);
            // 
            // FrmMultiSearch
            // 
            this.AcceptButton = this.buttonProject;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(401, 203);
            this.Controls.Add(this.buttonSelDir);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonProject);
            this.Controls.Add(this.buttonFolder);
            this.Controls.Add(this.buttonOpenFiles);
            this.Controls.Add(this.cbWholeWord);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbMatchCase);
            this.Controls.Add(this.cbRegex);
            this.Controls.Add(this.tbFind);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "FrmMultiSearch";
            this.Text = "多文件查找";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

}
