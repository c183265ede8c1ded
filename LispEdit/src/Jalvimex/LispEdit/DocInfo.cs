/*
 * Captures a document's editor view state (collapsed fold lines, bookmarked lines and selection
 * start), writes it as XML to a file named from the document's file name plus a fixed suffix, and
 * restores it later. The DocLisp constructor takes the snapshot and Save writes it. The static
 * LoadInfo reads the same path and applies folds, bookmarks and cursor inside paired editor update
 * calls. The parameterless constructor lets XmlSerializer create instances.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Jalvimex.Net;
using FastColoredTextBoxNS;

namespace Jalvimex.LispEdit
{
    public class DocInfo
    {
        /// <summary>
        /// Set only by the DocLisp constructor, so Save needs an instance built that way;
        /// XmlSerializer skips private fields, so this is never stored.
        /// </summary>
        private DocLisp document;
        /// <summary>
        /// Ascending line indices of collapsed fold starts, because the constructor scans lines in
        /// order; LoadInfo relies on this order to stop early.
        /// </summary>
        private List<int> foldingLines;
        private List<int> bookmarkLines;
        private Place cursor;

        public List<int> FoldingList
        {
            get => foldingLines;
            set => foldingLines = value;
        }

        public List<int> BookmakList
        {
            get => bookmarkLines;
            set => bookmarkLines = value;
        }

        public Place Cur
        {
            get => cursor;
            set => cursor = value;
        }

        public DocInfo()
        {
        }

        public DocInfo(DocLisp doc)
        {
            document = doc;
            List<int> list = new List<int>();
            for (int i = 0; i < doc.Editor.LinesCount; i++)
            {
                if (doc.Editor[i].LineInfo.VisibleState == VisibleState.StartOfHiddenBlock)
                {
                    list.Add(i);
                }
            }
            FoldingList = list;
            BookmakList = (from Bookmark bookmark in doc.Editor.Bookmarks
                           select bookmark.LineIndex).ToList();
            Cur = doc.Editor.Selection.Start;
        }

        public bool Save()
        {
            string path = document.FileName + StringResources.Strings.x18ZyIKtY(40);
            // Any earlier info file is removed before writing; File.Delete does not throw when the
            // file is absent.
            System.IO.File.Delete(path);
            return SerializeHelper.XmlSerialize<DocInfo>(this, path);
        }

        public static void LoadInfo(DocLisp doc)
        {
            try
            {
                doc.Editor.BeginUpdate();
                doc.Editor.Selection.BeginUpdate();
                // Cloned before any changes so the selection the editor already had can be kept.
                Range range = doc.Editor.Selection.Clone();
                DocInfo docInfo = SerializeHelper.XmlDeserialize<DocInfo>(doc.FileName + StringResources.Strings.x18ZyIKtY(40));
                foreach (int foldingItem in docInfo.FoldingList)
                {
                    // The list is ascending, so once one index is past the end, all later ones are
                    // too.
                    if (foldingItem >= doc.Editor.LinesCount)
                    {
                        break;
                    }
                    // Collapses only lines that still start a folding block, so a line whose text
                    // changed since saving is skipped.
                    if (doc.Editor[foldingItem].FoldingMarker > 0)
                    {
                        doc.Editor.CollapseFoldingBlock(foldingItem);
                    }
                }
                foreach (int bookmakItem in docInfo.BookmakList)
                {
                    // Bookmarks are saved in the order they were set, so one past the end says
                    // nothing of the next.
                    if (bookmakItem >= doc.Editor.LinesCount)
                    {
                        continue;
                    }
                    doc.Editor.BookmarkLine(bookmakItem);
                }
                // The saved cursor is used only when the current selection is empty and at
                // Place.Empty.
                if (range.IsEmpty && range.Start == FastColoredTextBoxNS.Place.Empty)
                {
                    range = new Range(doc.Editor, docInfo.Cur, docInfo.Cur);
                }
                doc.Editor.Selection = range;
                doc.Editor.DoSelectionVisible();
            }
            finally
            {
                // Both updates end in reverse order even when reading the file throws; the
                // exception still reaches the caller.
                doc.Editor.Selection.EndUpdate();
                doc.Editor.EndUpdate();
            }
        }

    }
}
