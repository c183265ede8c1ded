/*
 * Tests the autocomplete menu of documents opened in the shared main window. Each test opens Lisp
 * text, puts the caret after a fragment and reads the rows that the menu offers, then presses a
 * key to accept a row and checks the line. Offered reaches the private state of DocLisp and
 * AutocompleteListView by reflection and calls the delayed selection handler directly, so the test
 * does not wait for the editor's delay. All steps run on the fixture's UI thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using FastColoredTextBoxNS;
using Jalvimex.LispEdit;
using Xunit;

namespace LispEdit.Tests
{
    // The autocomplete menu as DocLisp.UpdateAutocomplete fills it after typing.
    [Collection("App")]
    public class AutocompleteTests
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        private readonly AppFixture fx;

        public AutocompleteTests(AppFixture fx)
        {
            this.fx = fx;
        }

        // Puts the caret at (iChar, iLine) as typing there would, runs the editor's delayed
        // selection change and returns the rows that the open menu shows.
        private static string[] Offered(DocLisp doc, int iChar, int iLine)
        {
            Place caret = new Place(iChar, iLine);
            doc.Editor.Selection = new Range(doc.Editor, caret, caret);
            // The private field editState is set to 3 before the handler is invoked, as it is
            // before every call in these tests.
            typeof(DocLisp).GetField("editState", Private).SetValue(doc, 3);
            typeof(DocLisp).GetMethod("fctb_SelectionChangedDelayed", Private).Invoke(doc, new object[] { doc.Editor, EventArgs.Empty });
            var menu = (AutocompleteMenu)typeof(DocLisp).GetField("autocompleteMenu", Private).GetValue(doc);
            // A menu that did not open gives no rows, so an assertion on its contents fails.
            if (!menu.Visible)
                return new string[0];
            // The rows come from the list view's private visibleItems list, turned to text with
            // ToString.
            var rows = (List<AutocompleteItem>)typeof(AutocompleteListView).GetField("visibleItems", Private).GetValue(menu.Items);
            return rows.Select(a => a.ToString()).ToArray();
        }

        [Fact]
        public void HeadPositionOffersDefunAndEnterReplacesTheFragment()
        {
            fx.Ui(() =>
            {
                DocLisp doc = fx.OpenText("(defun mytest (a) (+ a 1))\n(my");
                Assert.Contains("mytest", Offered(doc, 3, 1));
                // Enter on the open menu replaces "my" with "mytest" and keeps the parenthesis.
                AppFixture.Press(doc.Editor, Keys.Enter);
                Assert.Equal("(mytest", doc.Editor.Lines[1]);
                AppFixture.Close(doc);
            });
        }

        [Fact]
        public void ArgumentPositionOffersTheDefunsParameter()
        {
            fx.Ui(() =>
            {
                // OpenRead waits for the background read, so the parser knows the parameters of
                // foo.
                DocLisp doc = fx.OpenRead("(defun foo (alpha beta)\n  (+ al 1))");
                Assert.Contains("alpha", Offered(doc, 7, 1));
                AppFixture.Close(doc);
            });
        }

        [Fact]
        public void SnippetIsInsertedWithTheCaretAtTheMarker()
        {
            // The snippet file is written into the folder SnippetAutocompleteItem.code beside the
            // DocLisp assembly, before the document opens.
            string folder = Path.Combine(Path.GetDirectoryName(typeof(DocLisp).Assembly.Location), "SnippetAutocompleteItem.code");
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "zqloop.lsp");
            File.WriteAllText(file, "(foreach x ^ lst)", Encoding.Default);
            try
            {
                fx.Ui(() =>
                {
                    DocLisp doc = fx.OpenText("zql");
                    // The row shows the snippet with its blanks removed.
                    Assert.Equal(new[] { "(foreachx^lst)" }, Offered(doc, 3, 0));
                    AppFixture.Press(doc.Editor, Keys.Tab);
                    // The ^ marker is removed from the text: "(foreach x " is 11 characters, so
                    // the caret stands at column 11, between the two blanks.
                    Assert.Equal("(foreach x  lst)", doc.Editor.Lines[0]);
                    Assert.Equal(new Place(11, 0), doc.Editor.Selection.Start);
                    AppFixture.Close(doc);
                });
            }
            finally
            {
                // The snippet file is deleted even when an assertion fails; the folder stays.
                File.Delete(file);
            }
        }
    }
}
