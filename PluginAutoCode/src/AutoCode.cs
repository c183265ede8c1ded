/*
 * Adds two menu commands that collapse or expand all folding blocks in the active editor, and
 * attaches a key handler to the editor of each document created after Start runs. Typing a
 * semicolon on a line that trims to ";;" directly above a function replaces that line with a
 * comment template. A semicolon with a selection comments the selection, and Shift plus the pipe
 * key with a selection comments a block.
 */
using System;
using Jalvimex.LispEdit;
using System.Windows.Forms;
using FastColoredTextBoxNS;
using System.Linq;

namespace Plugin_AutoCode
{
    public class AutoCode : Jalvimex.LispEdit.Plugin
    {
        public override void Start()
        {
            ToolStripMenuItem item = Plugin.AddMenuItem("全部折叠");
            item.Click += new EventHandler(item_Click);
            ToolStripMenuItem item2 =Plugin.AddMenuItem("全部展开");
            item2.Click += new EventHandler(item2_Click);
            Plugin.EditApp.DocumentManager.DocumentCreated += new DocumentCollection.DocumentCollectionEventHandler(DocumentManager_DocumentCreated);
        }

        void FCTB_KeyDown(object sender, KeyEventArgs e)
        {
            LispTextBox FCTB = sender as LispTextBox;
            DocLisp doc = FCTB.Doc;
            if (e.KeyCode == Keys.OemSemicolon && FCTB.Selection.IsEmpty)//键入分号
            {
                string currLineText = FCTB[FCTB.Selection.Start.iLine].Text.Trim();
                if (currLineText == ";;")
                {
                    foreach (Function func in doc.LastRead.DocPublicUsers.Values.Union(doc.LastRead.DocPrivateUsers.Values))
                    {
                        if (func.Location.iLine - 1 == FCTB.Selection.Start.iLine && func.style == TextStyleIndex.WORD2)//是否是双分号说明的函数
                        {
                            e.Handled = true;
                            string conment = ";;说明:";
                            var Tre = DocLisp.FindBlock(func.Location, doc.LastRead.Root);
                            // Tre[2] is read as the parameter list, and names are taken until a
                            // "/" entry, so for (a b / c) only a and b get a parameter line.
                            for (int i = 0; i < Tre[2].Count; i++)
                            {
                                string parName = Tre[2][i].Data.Value;
                                if (parName == "/")
                                {
                                    break;
                                }
                                conment += string.Format("\n;;参数:{0}:", parName);
                            }
                            // The return line is left out for names starting with "c:" in any
                            // case, or when Control is held.
                            if (!func.Name.StartsWith("c:", StringComparison.CurrentCultureIgnoreCase) && !e.Control)
                            {
                                conment += "\n;;返回:";
                            }
                            // These Begin calls pair with the End calls below, so the insertion
                            // and re-indent form one undo step and one redraw.
                            FCTB.BeginAutoUndo();
                            FCTB.Selection.BeginUpdate();
                            FCTB.BeginUpdate();
                            // Widens the empty selection to the whole current line, so the
                            // inserted template replaces the ";;" text.
                            FCTB.Selection.Expand();
                            int firstLine = FCTB.Selection.Start.iLine;
                            FCTB.InsertText(conment);
                            int lastLine = FCTB.Selection.Start.iLine;
                            for (int i = firstLine; i <= lastLine; i++)
                            {
                                FCTB.DoAutoIndent(i);
                            }
                            // Puts the caret at the end of the first template line, right after
                            // its label.
                            int length = FCTB[firstLine].Count;
                            FCTB.Selection = new Range(FCTB, length, firstLine, length, firstLine);

                            FCTB.EndAutoUndo();
                            FCTB.Selection.EndUpdate();
                            FCTB.EndUpdate();
                            break;
                        }
                        else
                        {
                            continue;
                        }
                    }
                }
            }
            // Needs a non-empty selection, so it never overlaps the template branch, which
            // requires an empty selection.
            if (e.KeyCode == Keys.OemSemicolon && !FCTB.Selection.IsEmpty)//反选注释
            {
                e.Handled = true;
                FCTB.CommentSelected();
            }
            else if (!FCTB.Selection.IsEmpty && e.KeyCode == Keys.OemPipe && e.Shift)
            {
                e.Handled = true;
                doc.CommentBlock();
            }
        }

        void DocumentManager_DocumentCreated(object sender, DocumentCollection.DocumentCollectionEventArgs e)
        {
            e.Document.Editor.KeyDown += new KeyEventHandler(FCTB_KeyDown);
        }

        void item_Click(object sender, EventArgs e)
        {
            LispTextBox edit = Plugin.ActivateEdit;
            // Does nothing when no editor is active.
            edit?.CollapseAllFoldingBlocks();
        }

        void item2_Click(object sender, EventArgs e)
        {
            LispTextBox edit = Plugin.ActivateEdit;
            edit?.ExpandAllFoldingBlocks();
        }
    }
}
