/*
 * Offers code snippets in the autocomplete menu. GetSnippet makes one item for each .lsp file in
 * the snippet folder whose name starts with the typed text. A file's content is read only when
 * Text is first asked for, and is then kept. That content is what gets inserted. OnSelected then
 * re-indents the inserted lines and moves the caret to a '^' marker, deleting the marker.
 */
using FastColoredTextBoxNS;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Jalvimex.Net;

namespace Jalvimex.LispEdit
{
    public class SnippetAutocompleteItem : AutocompleteItem
    {
        private string snippetFile;
        private string snippetText;
        //用于提示的集合
        public static IEnumerable<AutocompleteItem> GetSnippet(string text)
        {
            // No text, or fewer than two characters, yields no items. Because this is an iterator,
            // the folder is created only when the result is enumerated, not when the method is
            // called.
            if (string.IsNullOrEmpty(text) || text.Length < 2)
            {
                yield break;
            }
            string snippetFolder = PathHelp.GetMePath("SnippetAutocompleteItem.code");
            if (!Directory.Exists(snippetFolder))
            {
                Directory.CreateDirectory(snippetFolder);
            }
            // The typed text is used as a file-name prefix, so "de" matches every .lsp file whose
            // name starts with "de".
            string[] snippetFiles = Directory.GetFiles(snippetFolder, text + "*.lsp");
            foreach (string currentFile in snippetFiles)
            {
                string snippetTitle;
                string descriptionFile = Path.ChangeExtension(currentFile, ".txt");
                if (File.Exists(descriptionFile) && new FileInfo(descriptionFile).Length > 0)
                {
                    // A non-empty .txt file with the same name supplies the menu title from its
                    // first line. Without one, the title is taken from the first 100 characters of
                    // the snippet with the spaces removed.
                    snippetTitle = DirFile.ReadTextFileByLine(descriptionFile, Encoding.Default).First<string>();
                }
                else
                {
                    snippetTitle = DirFile.ReadTextFileLen(currentFile, 100, Encoding.Default).Replace(" ", "");
                }
                yield return new SnippetAutocompleteItem(snippetTitle, currentFile);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SnippetAutocompleteItem(string menuText, string insertFile)
        {
            base.ToolTipTitle = "选择替换！";
            base.MenuText = menuText;
            this.snippetFile = insertFile;
            base.ImageIndex = 2;
        }
        /// <summary>
        /// Tooltip and Text share one value, so the tooltip shows the whole snippet and setting it
        /// replaces the content.
        /// </summary>
        public override string ToolTipText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.Text;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.Text = value;
            }
        }
        public override string Text
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Read on first use and cached. Setting Text to null makes the next get read the
                // file again.
                if (this.snippetText == null)
                {
                    this.snippetText = File.ReadAllText(this.snippetFile, Encoding.Default);
                }
                return this.snippetText;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.snippetText = value;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return base.MenuText;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GetTextForReplace()
        {
            // The text inserted on selection is therefore the snippet file's content, unless Text
            // or ToolTipText was set.
            return ToolTipText;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnSelected(AutocompleteMenu popupMenu, SelectedEventArgs e)
        {
            e.Tb.BeginUpdate();
            e.Tb.Selection.BeginUpdate();
            Place start = popupMenu.Fragment.Start;
            // start is where the typed fragment began. insertEnd is the caret position when this
            // runs, which marks the last inserted line.
            Place insertEnd = e.Tb.Selection.Start;
            if (e.Tb.AutoIndent)
            {
                // Every inserted line after the first is re-indented; the first line keeps the
                // indentation it already had.
                for (int i = start.iLine + 1; i <= insertEnd.iLine; i++)
                {
                    e.Tb.Selection.Start = new Place(0, i);
                    e.Tb.DoAutoIndent(i, int.MaxValue);
                }
            }
            e.Tb.Selection.Start = start;
            char[] array = this.Text.ToArray<char>();
            if (array.Contains('^'))   //定位到 ^ 标记处并删除标记
            {
                // Walks right from start until the character before the caret is '^' or the text
                // ends. GoLeft(true) then selects that character, and inserting an empty string
                // deletes it, leaving the caret where the marker was. Only the first '^' is
                // handled.
                while (e.Tb.Selection.CharBeforeStart != '^')
                {
                    if (!e.Tb.Selection.GoRightThroughFolded())
                    {
                        break;
                    }
                }
                e.Tb.Selection.GoLeft(true);
                e.Tb.InsertText("");
            }
            e.Tb.Selection.EndUpdate();
            e.Tb.EndUpdate();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override CompareResult Compare(string fragmentText)
        {
            // Every item is shown and selected whatever the fragment, since the file-name prefix
            // in GetSnippet already did the filtering.
            return CompareResult.VisibleAndSelected;
        }
    }
}
