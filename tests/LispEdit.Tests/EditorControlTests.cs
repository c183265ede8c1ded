/*
 * Drives the Lisp editor control through open documents to check how it edits. The tests cover
 * block commenting with undo, snippet insertion with reindent, blank-line removal, mouse word
 * lookup, Enter auto-indent with bracket pairing, point and place conversion under word wrap, and
 * folding. Each test runs its body through the fixture's Ui call, opens a document from text with
 * OpenText, acts on its Editor and checks Lines or Selection. It then closes the document with
 * AppFixture.Close so the fixture shared by the App collection does not keep it open. Keys go in
 * through ProcessKey or AppFixture.Press, and the fold click calls the protected
 * Control.OnMouseDown through reflection.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using FastColoredTextBoxNS;
using Jalvimex.LispEdit;
using Xunit;

namespace LispEdit.Tests
{
    // The editor control (stubs/FastColoredTextBox) as DocLisp and LispTextBox use it.
    [Collection("App")]
    public class EditorControlTests
    {
        /// <summary>
        /// Protected members are NonPublic to reflection, so these flags are what find
        /// Control.OnMouseDown on the editor.
        /// </summary>
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// Fixture shared by the App collection, which supplies Ui, OpenText and the document
        /// helpers.
        /// </summary>
        private readonly AppFixture fx;

        public EditorControlTests(AppFixture fx)
        {
            this.fx = fx;
        }

        [Fact]
        public void CommentBlockTogglesAndEachToggleIsOneUndoStep()
        {
            fx.Ui(() =>
            {
                DocLisp doc = fx.OpenText("(a b)\n(c)");
                LispTextBox tb = doc.Editor;
                AppFixture.Select(tb, 0, 0, 5, 0);
                doc.CommentBlock();
                // The markers wrap only the selected text, and the selection then covers the whole
                // wrapped block, so the next CommentBlock sees it as commented and strips it.
                Assert.Equal(";|(a b)|;", tb.Lines[0]);
                Assert.Equal(";|(a b)|;", tb.Selection.Text);
                doc.CommentBlock();
                Assert.Equal("(a b)", tb.Lines[0]);
                // ProcessKey returning true shows the control handled Ctrl+Z, and one undo takes
                // back only the second CommentBlock.
                Assert.True(tb.ProcessKey(Keys.Control | Keys.Z));
                Assert.Equal(";|(a b)|;", tb.Lines[0]);
                tb.ProcessKey(Keys.Control | Keys.Z);
                Assert.Equal("(a b)", tb.Lines[0]);
                AppFixture.Close(doc);
            });
        }

        [Fact]
        public void InsertSnippetReindentsAndPutsTheCaretAtTheMark()
        {
            fx.Ui(() =>
            {
                DocLisp doc = fx.OpenText("(defun f ()\n)");
                LispTextBox tb = doc.Editor;
                AppFixture.Select(tb, 11, 0, 11, 0);
                // The leading \n starts a new line and ^ marks the caret spot without being
                // inserted; the inserted lines are reindented inside the open defun.
                tb.InsertSnippet("\n(if ^\nx)");
                // Two spaces for (if under the defun, then four for x inside the open (if.
                Assert.Equal("  (if ", tb.Lines[1]);
                Assert.Equal("    x)", tb.Lines[2]);
                Assert.Equal(new Place(6, 1), tb.Selection.Start);
                Assert.True(tb.Selection.IsEmpty);
                AppFixture.Close(doc);
            });
        }

        [Fact]
        public void CleanBlankLineRemovesEmptyAndBlankLines()
        {
            fx.Ui(() =>
            {
                DocLisp doc = fx.OpenText("(a)\n\n   \n(b)");
                // The empty line and the line of only spaces both go, leaving the two forms
                // adjacent.
                doc.CleanBlankLine();
                Assert.Equal(new[] { "(a)", "(b)" }, doc.Editor.Lines);
                AppFixture.Close(doc);
            });
        }

        [Fact]
        public void MouseRangeIsTheWordOfWordPatternOrNullPastTheText()
        {
            fx.Ui(() =>
            {
                DocLisp doc = fx.OpenText("(setq $abc_1 2)");
                LispTextBox tb = doc.Editor;
                // Char 8 of "(setq $abc_1 2)" lies inside $abc_1, which spans chars 6 to 11.
                Point inWord = tb.PlaceToPoint(new Place(8, 0));
                // The $, _ and digit count as part of the word, so the whole token comes back, not
                // only "abc".
                Assert.Equal("$abc_1", tb.GetMouseRange(inWord).Text);
                // Forty character widths to the right is beyond the 15-char line, so there is no
                // word there and the range is null.
                Assert.Null(tb.GetMouseRange(new Point(inWord.X + 40 * tb.CharWidth, inWord.Y)));
                AppFixture.Close(doc);
            });
        }

        [Fact]
        public void TypingEnterIndentsUnderTheBracketAndCtrlZUndoes()
        {
            fx.Ui(() =>
            {
                DocLisp doc = fx.OpenText("(setq a");
                LispTextBox tb = doc.Editor;
                AppFixture.Select(tb, 7, 0, 7, 0);
                AppFixture.Press(tb, Keys.Enter);
                Assert.Equal("  ", tb.Lines[1]);
                // Typing ( also inserts its ), leaving the caret between them at char 3.
                AppFixture.Press(tb, Keys.D9 | Keys.Shift, '(');
                Assert.Equal("  ()", tb.Lines[1]);
                Assert.Equal(new Place(3, 1), tb.Selection.Start);
                AppFixture.Press(tb, Keys.B, 'b');
                Assert.Equal("  (b)", tb.Lines[1]);
                // Three undos take back the b, the bracket pair and the Enter with its indent,
                // restoring the single original line.
                AppFixture.Press(tb, Keys.Control | Keys.Z);
                AppFixture.Press(tb, Keys.Control | Keys.Z);
                AppFixture.Press(tb, Keys.Control | Keys.Z);
                Assert.Equal(new[] { "(setq a" }, tb.Lines);
                AppFixture.Close(doc);
            });
        }

        [Fact]
        public void EnterBeforeAClosingBracketOpensAnIndentedLineForTheCaret()
        {
            fx.Ui(() =>
            {
                DocLisp doc = fx.OpenText("(progn)");
                LispTextBox tb = doc.Editor;
                // Char 6 is just before the closing bracket of "(progn)".
                AppFixture.Select(tb, 6, 0, 6, 0);
                AppFixture.Press(tb, Keys.Enter);
                Assert.Equal(new[] { "(progn", "  ", ")" }, tb.Lines);
                Assert.Equal(new Place(2, 1), tb.Selection.Start);
                AppFixture.Close(doc);
            });
        }

        [Fact]
        public void PointToPlaceInvertsPlaceToPointWrappedAndUnwrapped()
        {
            fx.Ui(() =>
            {
                DocLisp doc = fx.OpenText("(princ \"" + new string('x', 300) + "\")\n\t(a\t中文 b)");
                LispTextBox tb = doc.Editor;
                // The round trip must hold both with wrapping on and with it off.
                foreach (bool wrap in new[] { true, false })
                {
                    tb.WordWrap = wrap;
                    // x runs up to Count inclusive, so the place after the last char of each line
                    // is checked too.
                    for (int y = 0; y < tb.LinesCount; y++)
                        for (int x = 0; x <= tb[y].Count; x++)
                            Assert.Equal(new Place(x, y), tb.PointToPlace(tb.PlaceToPoint(new Place(x, y))));
                }
                tb.WordWrap = true;
                Assert.True(tb.PlaceToPoint(new Place(300, 0)).Y > tb.PlaceToPoint(new Place(0, 0)).Y);
                AppFixture.Close(doc);
            });
        }

        [Fact]
        public void ClickOnTheFoldingMarkerHidesTheBlockFromVisibleRange()
        {
            fx.Ui(() =>
            {
                var text = new System.Text.StringBuilder("(defun f ()\n");
                for (int i = 0; i < 200; i++)
                    text.Append("  (princ " + i + ")\n");
                text.Append(")\n(defun g ()\n)");
                DocLisp doc = fx.OpenText(text.ToString());
                LispTextBox tb = doc.Editor;
                Assert.True(tb.VisibleRange.End.iLine < 200);
                Point marker = new Point(tb.LeftOffset - 8, tb.PlaceToPoint(new Place(0, 0)).Y + tb.CharHeight / 2);
                typeof(Control).GetMethod("OnMouseDown", Private).Invoke(tb, new object[] { new MouseEventArgs(MouseButtons.Left, 1, marker.X, marker.Y, 0) });
                Assert.Equal(VisibleState.StartOfHiddenBlock, tb[0].LineInfo.VisibleState);
                Assert.Equal(tb.LinesCount - 1, tb.VisibleRange.End.iLine);
                Assert.Equal(202, tb.PointToPlace(tb.PlaceToPoint(new Place(0, 0)) + new Size(0, tb.CharHeight)).iLine);
                AppFixture.Close(doc);
            });
        }
    }
}
