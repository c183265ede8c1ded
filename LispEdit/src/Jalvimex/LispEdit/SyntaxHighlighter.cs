/*
 * Highlights text in a FastColoredTextBox by running a list of match rules over a range of lines.
 * DefaultParser owns a StateMakeList, which wraps each rule in a StateTransition bound to one
 * shared ReadCursor. Parse resets that cursor with Init and then tries the transitions in
 * insertion order until the cursor reaches EOF. Plain rules are registered with state 0.
 * AddMatch(RegionParser) allocates a new state number, so a region's inner rules carry that number
 * while its start and stop rules move into and out of it. ChineseString is a separate helper that
 * maps strings through the Windows LCMapString call.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using FastColoredTextBoxNS;
using System.Drawing;
using System.Text.RegularExpressions;

namespace Jalvimex.LispEdit
{
    /// <summary>
    /// 简体/繁体互转
    /// </summary>
    public static class ChineseString
    {
        /// <summary>
        /// 繁体转简体
        /// </summary>
        /// <param name="source">要转换的字符串</param>
        public static string ToSimplified(string source)
        {
            // The destination is a string of spaces as long as the source, and both lengths passed
            // are source.Length, so the returned string has the input's length; a null source
            // throws here.
            string target = new string(' ', source.Length);
            LCMapString(0x0800, 0x02000000, source, source.Length, target, source.Length);
            return target;
        }

        /// <summary>
        /// 简体转繁体
        /// </summary>
        /// <param name="source">要转换的字符串</param>
        public static string ToTraditional(string source)
        {
            string target = new string(' ', source.Length);
            // ToTraditional differs from ToSimplified only in the map flag passed.
            LCMapString(0x0800, 0x04000000, source, source.Length, target, source.Length);
            return target;
        }
        /// <summary>
        /// 转换字符串lpSrcStr为 simple/Tranditional
        /// </summary>
        /// <param name="locale">区域设置标识符</param>
        /// <param name="dwMapFlags">标识转换类型,如是简体/繁体等等</param>
        /// <param name="lpSrcStr">要转换的字符串</param>
        /// <param name="cchSrc">lpSrcStr的长度.注意,不是byte[]数组长度</param>
        /// <param name="lpDestStr">目标新字符串</param>
        /// <param name="cchDest">转换后字符串lpDestStr的长度</param>
        [DllImport("kernel32", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int LCMapString(int locale, int dwMapFlags, string lpSrcStr, int cchSrc, [Out] string lpDestStr, int cchDest);
    }

    /// <summary>
    /// 语法解析器 默认使用此解析器
    /// </summary>
    public class DefaultParser
    {
        /// <summary>
        /// 蓝带加粗体样式
        /// </summary>
        public static readonly TextStyle BlueBoldStyle = new TextStyle(Brushes.Blue, null, FontStyle.Bold) { Name = AlString.BlueBoldStyle };
        /// <summary>
        /// 蓝色样式
        /// </summary>
        public static readonly TextStyle BlueStyle = new TextStyle(Brushes.Blue, null, FontStyle.Regular) { Name = AlString.BlueStyle };
        /// <summary>
        /// 加粗体样式
        /// </summary>
        public static readonly TextStyle BoldStyle = new TextStyle(null, null, FontStyle.Bold) { Name = AlString.BoldStyle };
        /// <summary>
        /// 棕色样式
        /// </summary>
        public static readonly TextStyle BrownStyle = new TextStyle(Brushes.Brown, null, FontStyle.Regular) { Name = AlString.BrownStyle };
        /// <summary>
        /// 灰色样式
        /// </summary>
        public static readonly TextStyle GrayStyle = new TextStyle(Brushes.Gray, null, FontStyle.Regular) { Name = AlString.GrayStyle };
        /// <summary>
        /// 绿色样式
        /// </summary>
        public static readonly TextStyle GreenStyle = new TextStyle(Brushes.Green, null, FontStyle.Regular) { Name = AlString.GreenStyle };
        /// <summary>
        /// 紫红样式
        /// </summary>
        public static readonly TextStyle MagentaStyle = new TextStyle(Brushes.Magenta, null, FontStyle.Regular) { Name = AlString.MagentaStyle };
        /// <summary>
        /// 褐色样式
        /// </summary>
        public static readonly TextStyle MaroonStyle = new TextStyle(Brushes.Maroon, null, FontStyle.Regular) { Name = AlString.MaroonStyle };
        /// <summary>
        /// 红色样式
        /// </summary>
        public static readonly TextStyle RedStyle = new TextStyle(Brushes.Red, null, FontStyle.Regular) { Name = AlString.RedStyle };
        /// <summary>
        /// 超链样式
        /// </summary>
        public static readonly TextStyle UrlStyle = new TextStyle(Brushes.Blue, null, FontStyle.Underline) { Name = AlString.UrlStyle };

        /// <summary>
        /// 语法解析器,状态列表
        /// </summary>
        protected readonly StateMakeList list;
        /// <summary>
        /// 文本框
        /// </summary>
        protected readonly FastColoredTextBox fctb;

        /// <summary>
        /// 构造
        /// </summary>
        public DefaultParser(FastColoredTextBox fctb)
        {
            this.fctb = fctb;
            // Each parser gets its own StateMakeList and cursor bound to this text box, while the
            // static styles above are one set of instances shared by all parsers.
            list = new StateMakeList(fctb);
        }

        /// <summary>
        /// 添加匹配
        /// </summary>
        public void AddMatch(RegionParser rp)
        {
            // Rules are tried in the order they are added, so earlier rules get the first try at
            // each position.
            list.AddMatch(rp);
        }

        /// <summary>
        /// 添加匹配
        /// </summary>
        public void AddMatch(MatchClass rp)
        {
            list.AddMatch(rp);
        }

        /// <summary>
        /// 解析
        /// </summary>
        public void Parse(int startLine, int endLine)
        {
            try
            {
                int state = 0;
                // State carries over from the end of the line before startLine, clamped so that a
                // negative EndState such as -1 starts at 0; the first line always starts at 0.
                if (startLine != 0)
                    state = Math.Max(0, list.Cursor.fctb[startLine - 1].EndState);

                list.Init(startLine, endLine, state);
                bool matched;
                do
                {
                    matched = false;
                    // Every transition is tried once per pass, and more than one can apply in the
                    // same pass because they all read the same shared cursor.
                    for (int i = 0; i < list.Items.Count; i++)
                    {
                        if (list.Items[i].TryApply())
                        {
                            matched = true;
                        }
                        // Checking EOF after each try stops the pass as soon as a rule reaches the
                        // end of the range.
                        if (list.Cursor.IsEOF) break;
                    }
                    if (list.Cursor.IsEOF) break;
                    // When no rule applied during the whole pass, MakeFor is called with length 1
                    // and the unchanged state; this is the only step the loop takes on its own
                    // when nothing matched.
                    if (!matched)
                    {
                        list.Cursor.MakeFor(1, list.Cursor.State);
                    }

                } while (!list.Cursor.IsEOF);
                // The repaint happens once, after the whole range; if any step throws, the catch
                // below ends the parse and this call is skipped.
                list.Cursor.fctb.Invalidate();
            }
            catch (Exception)
            {
                
            }

        }
        /// <summary>
        /// 解析
        /// </summary>
        public void Parse(Range range)
        {
            // Only line numbers are used, and Init starts at column 0, so parsing always covers
            // whole lines from the range's start line to its end line.
            Parse(range.Start.iLine, range.End.iLine);
        }

    }

    /// <summary>
    /// 单个匹配类
    /// </summary>
    public abstract class MatchClass
    {
        /// <summary>
        /// 折叠类型,启动/标记/结束
        /// </summary>
        public int Folding;
        /// <summary>
        /// 风格
        /// </summary>
        public TextStyleIndex Style;
        /// <summary>
        /// 状态(StateTransition 设置的目标状态)
        /// </summary>
        public int State;
        /// <summary>
        /// 匹配索引
        /// </summary>
        internal int MatchIndex;
        /// <summary>
        /// 是否匹配(从当前位置开始比对)
        /// </summary>
        public abstract bool Match(ReadCursor cur);

        /// <summary>
        /// 构造函数
        /// </summary>
        protected MatchClass()
        {
            // MatchIndex starts at -1 for every rule.
            MatchIndex = -1;
        }
    }

    /// <summary>
    /// 语法解析器,状态列表
    /// </summary>
    public class StateMakeList
    {
        /// <summary>
        /// 读文本器
        /// </summary>
        internal readonly ReadCursor Cursor;
        /// <summary>
        /// 状态列表机
        /// </summary>
        internal List<StateTransition> Items;
        /// <summary>
        /// 状态列表机,带文本框实例
        /// </summary>
        public StateMakeList(FastColoredTextBox fctb)
        {
            Items = new List<StateTransition>();
            Cursor = new ReadCursor();
            // One cursor is shared by every transition in Items; StateMap index 0 is DEFAULT, and
            // a state number is an index into this list.
            Cursor.fctb = fctb;
            //添加默认段种类
            Cursor.StateMap.Add(TextStyleIndex.DEFAULT);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="startLine">开始行</param>
        /// <param name="endLine">结束行</param>
        /// <param name="startState">起始状态</param>
        public void Init(int startLine, int endLine, int startState)
        {
            // These assignments reset the shared cursor to the first column of startLine, and
            // EndLine bounds the pass.
            Cursor.State = startState;
            Cursor.iLine = startLine;
            Cursor.EndLine = endLine;
            Cursor.LineString = Cursor.fctb[startLine].Text;
            Cursor.iChar = 0;
            Cursor.IsEOF = false;
            // The start line's folding marker is cleared before the rules run over it again.
            Cursor.fctb[startLine].FoldingMarker = (int)FoldingMarker.None;
        }

        /// <summary>
        /// 添加匹配行解析器
        /// </summary>
        public void AddMatch(MatchClass item)
        {
            // A plain rule gets 0 for both state arguments of its transition.
            Items.Add(new StateTransition(Cursor, item, 0, 0));
        }
        /// <summary>
        /// 添加范围匹配行解析器
        /// </summary>
        public void AddMatch(RegionParser rg)
        {
            // The new state number is read from StateMap.Count before the region's style is
            // appended, so it equals that style's index: with only DEFAULT present, the first
            // region gets state 1 and the next one state 2.
            StateTransition startTransition = new StateTransition(Cursor, rg.StartParser, 0, Cursor.StateMap.Count);

            //增加一个种类
            Cursor.StateMap.Add(rg.StartParser.Style);
            Items.Add(startTransition); //使用原状态
            // Items order is start, stop, then inner rules, so at each position the stop rule is
            // tried before the inner ones; the stop transition leads back to state 0.
            Items.Add(new StateTransition(Cursor, rg.StopParser, startTransition.toState, 0)); //RegionEnd使用开始状态
            foreach (ItemParser item in rg)
            {
                // Inner rules get the region's state for both state arguments, so they never leave
                // the region themselves.
                Items.Add(new StateTransition(Cursor, item, startTransition.toState, startTransition.toState)); //组件使用开始状态
            }
        }


    }

}
