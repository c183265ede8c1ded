/*
 * Colours Lisp source for one document by registering, in order, string, block-comment and
 * line-comment regions, a bracket folding matcher, a number matcher and a symbol matcher on the
 * base parser. The symbol matcher's Check delegate is exposed through KeyCheckClass. Function-name
 * styles from every file live in the static FunsList, keyed by file path. UpdateKeys replaces this
 * document's entry and re-parses the visible lines on the editor's thread, and Dispose removes the
 * entry again.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Runtime.CompilerServices;
using FastColoredTextBoxNS;

namespace Jalvimex.LispEdit
{
    public class LispParser : DefaultParser, IDisposable
    {
        /// <summary>
        /// Key of this document's entry in FunsList, taken from the document's Key.
        /// </summary>
        internal string FilePath;

        /// <summary>
        /// Shared by every parser: maps a file path to a map of function name to style, and both
        /// levels compare keys without regard to case. UpdateKeys and Dispose lock on this
        /// dictionary while writing it.
        /// </summary>
        public static Dictionary<string, Dictionary<string, TextStyleIndex>> FunsList = new Dictionary<string, Dictionary<string, TextStyleIndex>>(StringComparer.OrdinalIgnoreCase);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LispParser(DocLisp doc) : base(doc.Editor)
        {
            this.FilePath = doc.Key;
            // The regions are added first and in this order, so their states are 1 (string,
            // EndState.MultiString), 2 (block comment, EndState.MultiComment) and 3 (line
            // comment); ";|" has to come before ";".
            this.stringRegionParser = new RegionParser("\"", "\"", '\\', false, true, TextStyleIndex.STRING1);
            this.blockCommentRegionParser = new RegionParser(";\\|", "\\|;", '\0', false, true, TextStyleIndex.COMMENT1);
            this.lineCommentRegionParser = new RegionParser(";", "", '\0', false, false, TextStyleIndex.COMMENT1);
            // Only real brackets move a line's FoldingMarker, which bracket matching counts, so
            // the multi-line regions open no fold.
            this.stringRegionParser.StartParser.Folding = this.stringRegionParser.StopParser.Folding = 0;
            this.blockCommentRegionParser.StartParser.Folding = this.blockCommentRegionParser.StopParser.Folding = 0;
            this.AddMatch(this.stringRegionParser);
            this.AddMatch(this.blockCommentRegionParser);
            this.AddMatch(this.lineCommentRegionParser);
            this.foldingParser = new FoldingParser("\\(", "\\)", false, TextStyleIndex.BRACKET1);
            this.AddMatch(this.foldingParser);
            // A number ends where a symbol would: "1+" is a symbol.
            this.itemParser = new ItemParser(@"[-+]?(\d+\.?\d*|\.\d+)([eE][-+]?\d+)?(?=[\s()'"";]|$)", false, TextStyleIndex.NUMBER1);
            this.AddMatch(this.itemParser);
            // Takes any run of characters other than whitespace, parentheses, quote, double quote
            // and semicolon. That also covers numbers, so it is added after the number matcher.
            this.keyWordParser = new KeyWordParser(@"[^\s()'"";]+", true, TextStyleIndex.DEFAULT, doc.LastRead);
            this.AddMatch(this.keyWordParser);
        }

        /// <summary>
        /// Gives callers the symbol matcher's Check delegate, so they can swap how symbols are
        /// tested.
        /// </summary>
        public KeyIsMatch KeyCheckClass
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.keyWordParser.Check;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.keyWordParser.Check = value;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateKeys(Dictionary<string,TextStyleIndex> keys)
        {
            Dictionary<string, Dictionary<string, TextStyleIndex>> funsList;
            // The dictionary is held in a local so that Exit releases the very object that Enter
            // locked.
            Monitor.Enter(funsList = FunsList);
            try
            {
                FunsList[this.FilePath] = keys;
            }
            finally
            {
                Monitor.Exit(funsList);
            }
            // Control.Invoke runs the re-parse on the editor's thread and waits for it, so the
            // visible range is re-coloured with the new keys before this returns.
            this.fctb.Invoke(new Action(this.ParseVisibleRange));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // The key check and the removal run under the lock that UpdateKeys writes under.
            Dictionary<string, Dictionary<string, TextStyleIndex>> funsList;
            Monitor.Enter(funsList = FunsList);
            try
            {
                if (FunsList.ContainsKey(this.FilePath))
                {
                    LispParser.FunsList.Remove(this.FilePath);
                }
            }
            finally
            {
                Monitor.Exit(funsList);
            }
        }
        
        private RegionParser stringRegionParser;

        private RegionParser lineCommentRegionParser;

        private FoldingParser defunFoldingParser;

        private RegionParser blockCommentRegionParser;

        private ItemParser itemParser;
        private KeyWordParser keyWordParser;
        private FoldingParser foldingParser;

        private ItemParser commentParser;
        //获取可见区域  执行各种解析
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ParseVisibleRange()
        {
            this.Parse(this.fctb.VisibleRange);
        }
    }
}
