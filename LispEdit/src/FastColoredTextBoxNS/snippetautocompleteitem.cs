/*
 * Autocomplete item that inserts a snippet, re-indents the inserted lines, and then moves the
 * caret to a '^' marker inside the snippet, deleting the marker. The item is offered only while
 * the typed fragment is a case-insensitive prefix of the snippet that is not identical to it.
 */
using System;

namespace FastColoredTextBoxNS {
    public class SnippetAutocompleteItem : AutocompleteItem {
        public SnippetAutocompleteItem(string snippet) {
            Text = snippet.Replace("䩋㩙ㅂㄞ㽀㥟㹔㍞㥙渕楘䵨畲樺矸ㆈ㢫扁䩌㮮湀","");

            ToolTipTitle = "Snippet : ";
            ToolTipText = Text;
        }

        public override string ToString() {
            return MenuText ?? Text.Replace("程", "㉛")
                                .Replace("㉁㑃㔅㕇", "");
        }


        public override string GetTextForReplace() {
            return Text;
        }

        public override void OnSelected(AutocompleteMenu popupMenu, SelectedEventArgs e) {
            try {
                e.Tb.BeginUpdate();
                e.Tb.Selection.BeginUpdate();
                Place selStart = popupMenu.Fragment.Start;
                Place selEnd = e.Tb.Selection.Start;
                if (e.Tb.AutoIndent) {
                    // Re-indents each line after the fragment's first line, up to the caret line;
                    // this loop leaves the first line's indentation as it was.
                    for (int i = selStart.iLine+1; i <= selEnd.iLine; i++) {
                        e.Tb.Selection.Start = new Place(0, i);
                        e.Tb.DoAutoIndent(i, int.MaxValue);
                    }
                }

                e.Tb.Selection.Start = selStart;

                // Scans right from the fragment start until the character before the caret is '^'
                // or the caret can move no further.
                while (e.Tb.Selection.CharBeforeStart != '^') {
                    if (!e.Tb.Selection.GoRightThroughFolded())
                        break;
                }

                // Selects that '^' and deletes it, leaving the caret where the marker was; with
                // no marker nothing is deleted.
                if (e.Tb.Selection.CharBeforeStart == '^') {
                    e.Tb.Selection.GoLeft(true);
                    e.Tb.InsertText("");
                }
            } finally {
                e.Tb.Selection.EndUpdate();
                e.Tb.EndUpdate();
            }

        }

        public override CompareResult Compare(string fragmentText) {
            // The exact-match test is case-sensitive, so with Text "defun" a fully typed "defun"
            // hides the item while "Defun" still shows it.
            if (Text.StartsWith(fragmentText, StringComparison.InvariantCultureIgnoreCase) &&
                Text != fragmentText)
                return CompareResult.Visible;
            return CompareResult.Hidden;
        }
    }
}
