/*
 * Lists the snippet files in altalixPlugin.pSnippetPath in a grid and acts on them. Each ".lsp"
 * file is one row: the name before the first "~" is the keyword, the rest goes into the hidden
 * third column, and a ".txt" file with the same name holds the note. The handlers rebuild the file
 * name from the current row with ff得到文件名. They then insert the code into the active editor, open
 * the snippet editor to edit, add or clone, or delete both files. After changes they call
 * sub读取代码片段 so the rows match the folder again.
 */
using System;
using System.Linq;
using Jalvimex.LispEdit;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Diagnostics;
using file = System.IO.File;

namespace Plugin_altalix
{
    public partial class Form1
    {
        /// <summary>
        /// Cancelling the close and hiding the form keeps this instance and its loaded grid alive
        /// for reuse, rather than disposing it.
        /// </summary>
        private void Form1_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            e.Cancel = true;
            Hide();
        }
        /// <summary>
        /// Builds a tooltip from the current row, not from e. A click in column 0 shows no tip;
        /// other columns show the keyword, then the note, then the code or "无代码片段".
        /// </summary>
        private void DataGridView1_CellClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            string path;
            string key;
            string keyword;
            string tip;
            var grid = DataGridView1;
            if (grid.CurrentCellAddress.X == 0)
                return;
            tip = "";
            var row = grid.CurrentRow;
            keyword = Conversions.ToString(row.Cells[0].Value);
            key = keyword;
            {
                var currentRow = DataGridView1.CurrentRow;
                // Under these Visual Basic operators an unset suffix cell compares equal to "", so
                // the keyword alone is used. For example, keyword "defun" with suffix "2" gives
                // key "defun~2", and the files read are "defun~2.txt" and "defun~2.lsp".
                if (Operators.ConditionalCompareObjectNotEqual(currentRow.Cells[2].Value, "", false))
                    key = Conversions.ToString(Operators.ConcatenateObject(key + "~", currentRow.Cells[2].Value));
            }
            path = altalixPlugin.pSnippetPath + key + ".txt";
            if (file.Exists(path))
                tip = "关键词: " + keyword + "\r\n=========================\r\n" + file.ReadAllText(path, System.Text.Encoding.Default);
            else
                tip = "关键词: " + keyword;
            path = altalixPlugin.pSnippetPath + key + ".lsp";
            if (!file.Exists(path))
            {
                tip += "\r\n=========================\r\n无代码片段";
            }
            else
                tip = tip + "\r\n=========================\r\n" + file.ReadAllText(path, System.Text.Encoding.Default);
            ToolTip1.Show(tip, DataGridView1);
        }


        private void 插入ToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            sub插入片段();
        }

        /// <summary>
        /// Returns without inserting anything when no editor is active or the row's ".lsp" file is
        /// missing. The file name is read from the current row before either check.
        /// </summary>
        private void sub插入片段()
        {
            string code;
            string path;
            string fileName;

            fileName = ff得到文件名();
            if ( object.ReferenceEquals(Jalvimex.LispEdit.Plugin.ActivateEdit, null) ){
                return;
            }

            path = altalixPlugin.pSnippetPath + fileName + ".lsp";
            if (!file.Exists(path))
            {
                return;
            }
            code = file.ReadAllText(path, System.Text.Encoding.Default);
            code = code.Replace("^", "");
            Plugin.ActivateEdit.InsertText(code);
        }
        /// <summary>
        /// Rebuilds every row from scratch, in the order GetFiles returns. i is the index of the
        /// row just added, so the cell writes land on that row. An empty folder leaves the grid
        /// empty.
        /// </summary>
        public void sub读取代码片段()
        {
            int i = 0;
            var root = new DirectoryInfo(altalixPlugin.pSnippetPath);
            string key;
            DataGridView1.Rows.Clear();
            foreach (var vFile in root.GetFiles("*.lsp"))
            {
                DataGridView1.Rows.Add();
                key = vFile.Name;
                // Strips the 4-character ".lsp" extension; only the text before the first "~"
                // shows as the keyword, and all after it, further "~" parts included, goes into
                // the hidden column.
                key = key.Substring(0, key.Length - 4);
                string[] keyStr = key.Split(new[] { '~' }, 2);
                DataGridView1[0, i].Value = keyStr[0];
                if (keyStr.Count() > 1)
                    DataGridView1[2, i].Value = keyStr[1];

                // The note file uses the full name, suffix included, so each "~" variant has its
                // own note.
                var path = altalixPlugin.pSnippetPath + key + ".txt";
                if (file.Exists(path))
                {
                    var note = file.ReadAllText(path, System.Text.Encoding.Default);
                    // An empty note file is deleted while loading, so only non-empty notes stay on
                    // disk.
                    if (Operators.CompareString(note, "", false) == 0)
                    {
                        file.Delete(path);
                        DataGridView1[1, i].Value = "";
                    }
                    else
                    { 
                        DataGridView1[1, i].Value = note;
                    }
                }
                else
                    DataGridView1[1, i].Value = "";
                i += 1;
            }

        }

        private void 修改ToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            sub修改代码片段();
        }

        /// <summary>
        /// Needs a current row and returns if its ".lsp" file is gone. The title and
        /// pInFilenameSnippet are set before the editor is entered; pInFilenameSnippet is the full
        /// path without an extension. The third argument is "" here, whereas the clone handler
        /// passes the code text. The grid reloads after the editor call.
        /// </summary>
        private void sub修改代码片段()
        {
            string fileName;            
            string path;
            string inText;
            string txtPath;
            string key = Conversions.ToString(DataGridView1.CurrentRow.Cells[0].Value);            
            fileName = ff得到文件名();
            path = altalixPlugin.pSnippetPath + fileName + ".lsp";
            txtPath = altalixPlugin.pSnippetPath + fileName + ".txt";

            if (!file.Exists(path))
            {
                return;
            }
            if (file.Exists(txtPath))
            {
                inText = file.ReadAllText(txtPath, System.Text.Encoding.Default);
            }
            else
            {
                inText = "";
            }
            altalixPlugin.pf代码片段编辑器.Text = "代码片段编辑器   <" + fileName + ">";
            altalixPlugin.pInFilenameSnippet = altalixPlugin.pSnippetPath + fileName;
            altalixPlugin.sub进入片段编辑器(key, inText, "");
            sub读取代码片段();
        }




        /// <summary>
        /// Clears pInFilenameSnippet and passes empty keyword, note and code, then reloads the grid
        /// after the editor call.
        /// </summary>
        private void 添加ToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            altalixPlugin.pInFilenameSnippet = "";
            altalixPlugin.sub进入片段编辑器("", "","");
            sub读取代码片段();
        }

        private void 进入snippet目录ToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            Process.Start(altalixPlugin.pSnippetPath);
        }

        /// <summary>
        /// Reverses the split in sub读取代码片段. Keyword "abc" with an unset or empty suffix gives
        /// "abc"; with suffix "x" it gives "abc~x".
        /// </summary>
        private string ff得到文件名()
        {
            if (Operators.ConditionalCompareObjectEqual(DataGridView1.CurrentRow.Cells[2].Value, "", false))
                return Conversions.ToString(DataGridView1.CurrentRow.Cells[0].Value);
            else
                return Conversions.ToString(Operators.ConcatenateObject(Operators.ConcatenateObject(DataGridView1.CurrentRow.Cells[0].Value, "~"),DataGridView1.CurrentRow.Cells[2].Value));

        }

        private void 刷新ToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            sub读取代码片段();
        }

        /// <summary>
        /// The prompt shows only the keyword, but both files named by the full name, suffix
        /// included, are deleted. The grid reloads whether or not the user confirms.
        /// </summary>
        private void 删除ToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            string fileName;
            string key = Conversions.ToString(DataGridView1.CurrentRow.Cells[0].Value);            
            if (Interaction.MsgBox("确定要删除<" + key + ">", MsgBoxStyle.YesNo | MsgBoxStyle.Information, null) == MsgBoxResult.Yes)
            {
                fileName = ff得到文件名();
                string path = altalixPlugin.pSnippetPath + fileName + ".lsp";
                if (file.Exists(path))
                    file.Delete(path);

                path = altalixPlugin.pSnippetPath + fileName + ".txt";
                if (file.Exists(path))
                    file.Delete(path);
            }
            sub读取代码片段();
        }



        /// <summary>
        /// Uses the current cell rather than e: a double-click on the keyword column inserts the
        /// code, and any other column opens it for editing.
        /// </summary>
        private void DataGridView1_CellDoubleClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            if (DataGridView1.CurrentCell.ColumnIndex == 0)
                sub插入片段();
            else
            {
                sub修改代码片段();
            }
        }


        /// <summary>
        /// Follows the edit handler, but clears pInFilenameSnippet, leaves the file name out of the
        /// title and passes the existing ".lsp" text as the code.
        /// </summary>
        private void C复制ToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            string fileName;
            string path;
            string inText;
            string txtPath;
            string key = Conversions.ToString(DataGridView1.CurrentRow.Cells[0].Value);
            fileName = ff得到文件名();
            path = altalixPlugin.pSnippetPath + fileName + ".lsp";
            txtPath = altalixPlugin.pSnippetPath + fileName + ".txt";
            if (!file.Exists(path))
            {
                return;
            }
            if (file.Exists(txtPath))
            {
                inText = file.ReadAllText(txtPath, System.Text.Encoding.Default);
            }
            else
            {
                inText = "";
            }
            altalixPlugin.pf代码片段编辑器.Text = "代码片段编辑器";
            altalixPlugin.pInFilenameSnippet = "";
            altalixPlugin.sub进入片段编辑器(key, inText, file.ReadAllText(path, System.Text.Encoding.Default));
            sub读取代码片段();
        }
        

        
        private void DataGridView1_CellContentClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {

        }

    }

}
