/*
 * Keeps a dockable list of read errors, each row showing a description and a 1-based line and
 * column. Each row's Tag holds the key of the document that owns it, and its first subitem's Tag
 * holds the error's node. Both ShowErrors overloads first remove the rows of one document and then
 * add a row for each error. A double-click reads the key and node back out of the selected row and
 * opens that target at the node's start place.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace Jalvimex.LispEdit
{
    public class DockErrowWindow : DockContent
    {
        IContainer components;
        /// <summary>
        /// Shown in Details view, where a row's own text fills the first column and its two added
        /// subitems fill the line and column columns.
        /// </summary>
        ListView listView1;
        ColumnHeader descriptionColumn;
        ColumnHeader lineColumn;
        ColumnHeader charColumn;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DockErrowWindow()
        {
            this.InitializeComponent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowErrors(IEnumerable<Read.Error> errs, DocLisp doc)
        {
            // Walks from the end so that RemoveAt(i) only shifts rows that were already visited;
            // walking forward would skip the row after each one removed.
            for (int i = this.listView1.Items.Count - 1; i >= 0; i--)
            {
                ListViewItem item = this.listView1.Items[i];
                string key = (string)item.Tag;
                // A row is kept unless its key equals the document's FileName or its Handle as
                // text. New rows below are tagged with doc.Key.
                if (!(key == doc.FileName) && !(key == doc.Handle.ToString()))
                {
                    continue;
                }
                this.listView1.Items.RemoveAt(i);
            }
            // The old rows are cleared before this check, so passing null just empties this
            // document's part of the list.
            if (errs == null)
            {
                return;
            }
            foreach (Read.Error err in errs)
            {
                ListViewItem newItem = this.listView1.Items.Add(err.ErrorString);
                string line = (err.ErrorNode.StartLine + 1).ToString();
                string column = (err.ErrorNode.StartChar + 1).ToString();
                newItem.SubItems.AddRange(new string[]
                {
                    line,
                    column
                });
                // Keeps the node itself so that the double-click handler can recover its Start
                // place.
                newItem.SubItems[0].Tag = err.ErrorNode;
                newItem.Tag = doc.Key;
            }
        }

        /// <summary>
        /// Same flow as the other overload, but rows are owned by the exact file string, and read's
        /// Errors are listed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowErrors(Read read, string file)
        {
            for (int i = this.listView1.Items.Count - 1; i >= 0; i--)
            {
                ListViewItem item = this.listView1.Items[i];
                string key = (string)item.Tag;
                if (key == file)
                {
                    this.listView1.Items.RemoveAt(i);
                }
            }
            if (read == null)
            {
                return;
            }
            foreach (Read.Error err in read.Errors)
            {
                ListViewItem newItem = this.listView1.Items.Add(err.ErrorString);
                string line = (err.ErrorNode.StartLine + 1).ToString();
                string column = (err.ErrorNode.StartChar + 1).ToString();
                newItem.SubItems.AddRange(new string[]
                {
                    line,
                    column
                });
                newItem.SubItems[0].Tag = err.ErrorNode;
                newItem.Tag = file;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void listView1_DoubleClick(object sender, EventArgs e)
        {
            // A double-click with no row selected does nothing.
            if (this.listView1.SelectedItems.Count == 0)
            {
                return;
            }
            ListViewItem listViewItem = this.listView1.SelectedItems[0];
            LispNode node = (LispNode)listViewItem.SubItems[0].Tag;
            // The row's Tag names the target, and the node stored on the first subitem gives the
            // place to jump to.
            Function.OpenTarget(listViewItem.Tag.ToString(), node.Start);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the three columns (description, line number, column number), fills the panel with
        /// the list, enables full-row select, and wires the double-click handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DockErrowWindow));
            this.listView1 = new ListView();
            this.descriptionColumn = new ColumnHeader();
            this.lineColumn = new ColumnHeader();
            this.charColumn = new ColumnHeader();
            base.SuspendLayout();
            this.listView1.Columns.AddRange(new ColumnHeader[]
            {
                this.descriptionColumn,
                this.lineColumn,
                this.charColumn
            });
            this.listView1.Dock = DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.Location = new Point(0, 0);
            this.listView1.Name = "listView1";
            this.listView1.Size = new Size(344, 191);
            this.listView1.TabIndex = 1;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = View.Details;
            this.listView1.DoubleClick += new EventHandler(this.listView1_DoubleClick);
            this.descriptionColumn.Text = "描述";
            this.descriptionColumn.Width = 200;
            this.lineColumn.Text = "行号";
            this.charColumn.Text = "列号";
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(344, 191);
            base.Controls.Add(this.listView1);
            base.DockAreas = DockAreas.DockBottom | DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.Float;
            base.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            base.Icon = (Icon)resources.GetObject("$this.Icon");
            base.Name = "DockErrowWindow";
            this.TabText = (this.Text = "错误列表");
            base.ResumeLayout(false);
        }
    }
}
