/*
 * Shows multi-file search results in a read-only dockable text pane. Callers fill the pane and
 * register each result line through AddResult. Double-clicking a line opens that match's file and
 * selects the matched span. The context menu collapses or expands every folding block in the pane.
 */
using FastColoredTextBoxNS;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace Jalvimex.LispEdit
{
    public class DockMultiSearch : DockContent
    {
        /// <summary>
        /// Keys are line indices in the result pane; Dictionary.Add throws on a repeated key, and
        /// this class never removes entries.
        /// </summary>
        private System.Collections.Generic.Dictionary<int, FrmMultiSearch.LineMatch> matchesByLine = new System.Collections.Generic.Dictionary<int, FrmMultiSearch.LineMatch>();

        private System.ComponentModel.IContainer components;

        internal SearchTextBox searchBox;

        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;

        private System.Windows.Forms.ToolStripMenuItem tsmi_全部折叠;

        private ToolStripMenuItem tsmi_全部展开;

        public DockMultiSearch()
        {
            InitializeComponent();
            // Runs after InitializeComponent because searchBox is created there.
            searchBox.SetTextStyle(TextStyleIndex.HIGHLIGHT1, DefaultParser.RedStyle);
        }

        private void searchBox_DoubleClick(object sender, System.EventArgs e)
        {
            // Converts the screen mouse position to client coordinates, then to a text place;
            // lines without a registered match do nothing.
            Place place = searchBox.PointToPlace(searchBox.PointToClient(System.Windows.Forms.Control.MousePosition));
            if (place.iLine >= 0 && matchesByLine.TryGetValue(place.iLine, out FrmMultiSearch.LineMatch match))
            {
                bool selected = false;
                if (Function.OpenTarget(match.owner.FilePath, new FastColoredTextBoxNS.Place(match.startIndex, match.lineIndex)))
                {
                    try
                    {
                        LispTextBox activateEdit = Plugin.ActivateEdit;
                        // Any failure here leaves selected false, so the user gets a message
                        // rather than an exception.
                        activateEdit.Selection.End = (new FastColoredTextBoxNS.Place(match.endIndex, match.lineIndex));
                        selected = true;
                    }
                    catch
                    {
                    }
                }
                if (!selected)
                {
                    // Shown both when the file cannot be opened and when selecting the span fails.
                    MainForm.ShowMessage(StringResources.Strings.x18ZyIKtY(54));
                }
            }
        }

        /// <summary>
        /// Each result line may be registered only once.
        /// </summary>
        internal void AddResult(int line, FrmMultiSearch.LineMatch match)
        {
            matchesByLine.Add(line, match);
        }

        private void tsmi_全部折叠_Click(object sender, EventArgs e)
        {
            searchBox.CollapseAllFoldingBlocks();
        }

        private void tsmi_全部展开_Click(object sender, EventArgs e)
        {
            searchBox.ExpandAllFoldingBlocks();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.searchBox = new SearchTextBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmi_全部折叠 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_全部展开 = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.searchBox)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // searchBox
            // 
            this.searchBox.AutoCompleteBracketsList = new char[] {
        '\"',
        '\"',
        '\'',
        '\'',
        '(',
        ')',
        '<',
        '>',
        '[',
        ']',
        '{',
        '}',
        '\"',
        '\"',
        '\'',
        '\'',
        '（',
        '）'};
            this.searchBox.AutoScrollMinSize = new System.Drawing.Size(27, 17);
            this.searchBox.BackBrush = null;
            this.searchBox.CharHeight = 17;
            this.searchBox.CharWidth = 8;
            this.searchBox.ContextMenuStrip = this.contextMenuStrip1;
            this.searchBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.searchBox.DisabledColor = System.Drawing.Color.Empty;
            this.searchBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.searchBox.Font = new System.Drawing.Font("宋体", 10.5F);
            this.searchBox.IsReplaceMode = false;
            this.searchBox.Location = new System.Drawing.Point(0, 0);
            this.searchBox.Name = "fctb";
            this.searchBox.Paddings = new System.Windows.Forms.Padding(0);
            this.searchBox.ReadOnly = true;
            this.searchBox.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(155)))));
            this.searchBox.SelectionHighlightingForLineBreaksEnabled = false;
            this.searchBox.Size = new System.Drawing.Size(446, 127);
            this.searchBox.TabIndex = 0;
            this.searchBox.TabLength = 2;
            this.searchBox.Zoom = 100;
            this.searchBox.DoubleClick += new System.EventHandler(this.searchBox_DoubleClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmi_全部折叠,
            this.tsmi_全部展开});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(153, 70);
            // 
            // tsmi_全部折叠
            // 
            this.tsmi_全部折叠.Name = "tsmi_全部折叠";
            this.tsmi_全部折叠.Size = new System.Drawing.Size(152, 22);
            this.tsmi_全部折叠.Text = "全部折叠";
            this.tsmi_全部折叠.Click += new System.EventHandler(this.tsmi_全部折叠_Click);
            // 
            // tsmi_全部展开
            // 
            this.tsmi_全部展开.Name = "tsmi_全部展开";
            this.tsmi_全部展开.Size = new System.Drawing.Size(152, 22);
            this.tsmi_全部展开.Text = "全部展开";
            this.tsmi_全部展开.Click += new System.EventHandler(this.tsmi_全部展开_Click);
            // 
            // DockMultiSearch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(446, 127);
            this.Controls.Add(this.searchBox);
            this.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Name = "DockMultiSearch";
            this.Text = "全部搜索结果";
            ((System.ComponentModel.ISupportInitialize)(this.searchBox)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
