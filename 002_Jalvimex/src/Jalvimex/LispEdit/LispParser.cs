using System;
using System.Collections.Generic;
using System.Threading;
using System.Runtime.CompilerServices;
using FastColoredTextBoxNS;

namespace Jalvimex.LispEdit
{
    /// <summary>
    /// Highlighting parser for one open file; FilePath is the key under which this file's function
    /// styles sit in the shared FunsList.
    /// </summary>
    public class LispParser : DefaultParser, IDisposable
    {
        internal string FilePath;

        /// <summary>
        /// Shared by every parser and keyed by file path without regard to case, so two spellings
        /// of the same path share one entry.
        /// </summary>
        public static Dictionary<string, Dictionary<string, TextStyleIndex>> FunsList = new Dictionary<string, Dictionary<string, TextStyleIndex>>(StringComparer.OrdinalIgnoreCase);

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
            // The lock is taken on the dictionary object itself, so any other writer has to lock
            // the same instance for the update to be serialized.
            Monitor.Enter(funsList = FunsList);
            try
            {
                FunsList[this.FilePath] = keys;
            }
            finally
            {
                Monitor.Exit(funsList);
            }
            // Invoke runs the reparse on the editor's UI thread and blocks until it finishes, so
            // the new keys show up in the visible lines at once.
            this.fctb.Invoke(new Action(this.ParseVisibleRange));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // The key check runs outside the lock, so if the file has no entry the lock is never
            // taken.
            if (FunsList.ContainsKey(this.FilePath))
            {
                Dictionary<string, Dictionary<string, TextStyleIndex>> funsList;
                Monitor.Enter(funsList = FunsList);
                try
                {
                    LispParser.FunsList.Remove(this.FilePath);
                }
                finally
                {
                    Monitor.Exit(funsList);
                }
            }
        }
        
        private RegionParser functionRegionParser;

        private RegionParser parenRegionParser;

        private FoldingParser defunFoldingParser;

        private RegionParser braceRegionParser;

        private ItemParser itemParser;
        private KeyWordParser keyWordParser;
        private FoldingParser foldingParser;

        private ItemParser commentParser;
        //获取可见区域  执行各种解析
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ParseVisibleRange()
        {
            // Only the visible range is reparsed, so the cost of a refresh does not grow with the
            // length of the file.
            this.Parse(this.fctb.VisibleRange);
        }
    }
}
