/*
 * Checks the styles and folding data that the Lisp grammar gives each character of a document
 * opened with the fixture's OpenRead. Each test opens a short text and reads the textStyle of
 * single characters through At, or the FoldingMarker and EndState of lines. It compares them with
 * the expected TextStyleIndex values. The last test builds a RegionParser directly and reads its
 * private StopParser by reflection to check how the end pattern is anchored.
 */
using System.Reflection;
using FastColoredTextBoxNS;
using Jalvimex.LispEdit;
using Xunit;

namespace LispEdit.Tests
{
    // The Lisp grammar that LispParser builds, as an open document shows it.
    [Collection("App")]
    public class GrammarTests
    {
        private readonly AppFixture fx;

        public GrammarTests(AppFixture fx)
        {
            this.fx = fx;
        }

        /// <summary>
        /// Style of one character; line and char are both zero-based.
        /// </summary>
        private static TextStyleIndex At(DocLisp doc, int iLine, int iChar)
        {
            return doc.Editor[iLine][iChar].textStyle;
        }

        [Fact]
        public void BracketsGetTheBracketStyle()
        {
            fx.Ui(() =>
            {
                DocLisp doc = fx.OpenRead("(princ)");
                // Char 0 is ( and char 6 is ), so both brackets of "(princ)" take BRACKET1.
                Assert.Equal(TextStyleIndex.BRACKET1, At(doc, 0, 0));
                Assert.Equal(TextStyleIndex.BRACKET1, At(doc, 0, 6));
            });
        }

        [Fact]
        public void BracketInAStringIsString()
        {
            fx.Ui(() =>
            {
                DocLisp doc = fx.OpenRead("(princ \"a(b\")");
                // Char 9 is the ( between a and b inside the string, so the string context wins
                // over the bracket.
                Assert.Equal(TextStyleIndex.STRING1, At(doc, 0, 9));
                // Char 12 is the form's closing ), after the string ended at char 11.
                Assert.Equal(TextStyleIndex.BRACKET1, At(doc, 0, 12));
            });
        }

        [Fact]
        public void EscapedQuoteDoesNotEndTheString()
        {
            fx.Ui(() =>
            {
                DocLisp doc = fx.OpenRead("(princ \"a\\\"b\")");
                // Char 10 is the escaped quote, which stays string; char 12 is the quote that
                // really closes it, and ) at 13 is a bracket again.
                Assert.Equal(TextStyleIndex.STRING1, At(doc, 0, 10));
                Assert.Equal(TextStyleIndex.STRING1, At(doc, 0, 12));
                Assert.Equal(TextStyleIndex.BRACKET1, At(doc, 0, 13));
            });
        }

        [Fact]
        public void LineCommentEndsAtTheLineEnd()
        {
            fx.Ui(() =>
            {
                DocLisp doc = fx.OpenRead("(a) ; (b\n(c)");
                Assert.Equal(TextStyleIndex.COMMENT1, At(doc, 0, 6));
                Assert.Equal(0, doc.Editor[0].FoldingMarker);
                Assert.Equal(TextStyleIndex.BRACKET1, At(doc, 1, 0));
            });
        }

        [Fact]
        public void BlockCommentRunsOverLinesUntilItsEnd()
        {
            fx.Ui(() =>
            {
                DocLisp doc = fx.OpenRead("(a) ;| (b\nc) |; (d)");
                Assert.Equal(EndState.MultiComment, doc.Editor[0].EndState);
                Assert.Equal(TextStyleIndex.COMMENT1, At(doc, 0, 7));
                Assert.Equal(TextStyleIndex.COMMENT1, At(doc, 1, 1));
                Assert.Equal(0, doc.Editor[1].FoldingMarker);
                Assert.Equal(TextStyleIndex.BRACKET1, At(doc, 1, 6));
            });
        }

        [Fact]
        public void NumbersAreNumbersButOnePlusIsASymbol()
        {
            fx.Ui(() =>
            {
                DocLisp doc = fx.OpenRead("(1+ -2.5)");
                // Char 4 is the minus sign and char 7 the last digit of -2.5, so the whole signed
                // decimal is a number.
                Assert.Equal(TextStyleIndex.NUMBER1, At(doc, 0, 4));
                Assert.Equal(TextStyleIndex.NUMBER1, At(doc, 0, 7));
                // Char 1 is the 1 of "1+", which is read as one symbol, not as a number followed
                // by +.
                Assert.NotEqual(TextStyleIndex.NUMBER1, At(doc, 0, 1));
            });
        }

        [Fact]
        public void DefunNameTakesItsStyleFromTheRead()
        {
            fx.Ui(() =>
            {
                DocLisp doc = fx.OpenRead("(defun c:grammar8 () (princ))\n(c:grammar8)");
                Assert.Equal(TextStyleIndex.WORD2, At(doc, 1, 1));
                Assert.Equal(TextStyleIndex.WORD2, At(doc, 0, 7));
            });
        }

        [Fact]
        public void FoldingMarkerCountsOpenMinusClosedBrackets()
        {
            fx.Ui(() =>
            {
                DocLisp doc = fx.OpenRead("(defun f (x)\n  x)");
                Assert.Equal(1, doc.Editor[0].FoldingMarker);
                Assert.Equal(-1, doc.Editor[1].FoldingMarker);
            });
        }

        [Fact]
        public void EveryAlternativeOfARegionEndStartsAtTheCursor()
        {
            var region = new RegionParser("<", "a|b", '\0', false, false, TextStyleIndex.DEFAULT);
            // StopParser is private, so it is read by reflection to test its Reg directly.
            var stop = (EndParser)typeof(RegionParser).GetField("StopParser", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(region);
            // "bx" matches from 0 through the second alternative, while "xb" fails although it has
            // b at 1, so the b alternative is anchored at the start just like a.
            Assert.True(stop.Reg.Match("bx", 0).Success);
            Assert.False(stop.Reg.Match("xb", 0).Success);
        }
    }
}
