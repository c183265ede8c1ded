/*
 * Turns a sequence of Lisp source lines into a tree of nodes in one pass, records syntax errors,
 * and gathers the names that defun and setq forms define, so an editor can colour words and offer
 * completions. ReadToEnd drives a character-level state machine in ReadNext, which passes each
 * token it finds to HandleNode. HandleNode moves a cursor through the tree and remembers each
 * bracket whose first element is defun or setq. After the pass, those brackets become Function
 * entries: top-level ones go into DocPublicUsers and nested ones into DocPrivateUsers. The public
 * tables of every document registered with AddToAll are shared through the static AllPublicUsers
 * under a lock, and lookups and completion lists draw on these tables.
 */
using FastColoredTextBoxNS;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
namespace Jalvimex.LispEdit
{
    //读取Lisp语言
    public class Read : KeyIsMatch
    {
        /// <summary>
        /// Root is the top of the tree and carries no node of its own. tree is the open bracket
        /// that new nodes are added to: it moves down on '(' and back up on ')', and ReadToEnd
        /// checks whether it got back to Root.
        /// </summary>
        public readonly Tree<LispNode> Root;
        Tree<LispNode> tree;

        /// <summary>
        /// Filled in this order: extra right brackets as they are read, then an unclosed string or
        /// comment, then unclosed brackets from the innermost out, then defun problems, then setq
        /// problems.
        /// </summary>
        public readonly List<Error> Errors;
        /// <summary>
        /// Keyed by the name given to AddToAll, ignoring case. Each value is a document's own
        /// DocPublicUsers, so a lookup here sees the top-level definitions of every registered
        /// document.
        /// </summary>
        public static Dictionary<string, Dictionary<string, Function>> AllPublicUsers { get; private set; } = new Dictionary<string, Dictionary<string, Function>>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Holds the top-level defun and setq names of this document; the private table gets those
        /// nested inside another bracket. Both tables ignore case, so the key casing used in
        /// ReadToEnd does not affect lookups.
        /// </summary>
        public Dictionary<string, Function> DocPublicUsers { get; private set; }
        public Dictionary<string, Function> DocPrivateUsers { get; private set; }
        /// <summary>
        /// Passed into every Function created here, together with the start position of the
        /// defining name.
        /// </summary>
        string file;
        ReadSource source;
        bool quotePending;

        /// <summary>
        /// Holds the most recent node created. When a string or block comment runs over many
        /// characters or lines, the String and Comment states finish this same block; that works
        /// because no other node is created while those states last.
        /// </summary>
        LispNode node;

        /// <summary>
        /// Pairs a message with the node whose position the editor can mark.
        /// </summary>
        public class Error
        {
            public string ErrorString;
            public LispNode ErrorNode;
            public Error(string str, LispNode node)
            {
                this.ErrorString = str;
                this.ErrorNode = node;
            }
        }

        /// <summary>
        /// Reading starts at the first line, numbered 0, from its first character, in the NONE
        /// state.
        /// </summary>
        public Read(string file, IEnumerable<string> lines)
        {
            this.file = file;
            Errors = new List<Error>();
            Root = tree = new Tree<LispNode>(null);
            if (lines != null)
            {
                this.source = new ReadSource(lines);
            }
            DocPublicUsers = new Dictionary<string, Function>(StringComparer.OrdinalIgnoreCase);
            DocPrivateUsers = new Dictionary<string, Function>(StringComparer.OrdinalIgnoreCase);
        }


        /// <summary>
        /// Lets node positions match a larger text. startLine is only the number given to the first
        /// enumerated line; no lines are skipped.
        /// </summary>
        public Read(string file, IEnumerable<string> lines, int startChar, int startLine) : this(file, lines)
        {
            source.charIndex = startChar;
            source.lineNumber = startLine;
        }
        string allName;
        public void AddToAll(string key)
        {
            // The stored key lets RemoveInAll drop the same entry. A second call with a name
            // already present, in any casing, replaces that entry.
            this.allName = key;
            // The same dictionary is shared, not copied, so later reads into DocPublicUsers show
            // up under this key until RemoveInAll.
            // Documents parse on their own threads: one thread at a time on AllPublicUsers.
            lock (AllPublicUsers) AllPublicUsers[allName] = DocPublicUsers;
        }
        public void RemoveInAll()
        {
            // Before the first AddToAll there is nothing to remove.
            if (allName != null)
                lock (AllPublicUsers) AllPublicUsers.Remove(allName);
        }
        void AddErr(string str, LispNode node)
        {
            Errors.Add(new Error(str, node));
        }

        //Lisp高亮
        public TextStyleIndex IsMatch(string key, ReadCursor cur, int index)
        {
            // Built-in names from LispParser.FunsList are tried first and win. Of this document's
            // own names, only entries styled WORD2 (the nested defun and setq names) change the
            // style here.
            var style = TextStyleIndex.DEFAULT;
            if (LispParser.FunsList.Values.Any(a => a.TryGetValue(key, out style))) return style;
            if (DocPrivateUsers.TryGetValue(key.ToLower(), out Function fun)) if (fun.style == TextStyleIndex.WORD2)/*局部保留的关键词区分开*/ return fun.style;
            return style;
        }
        public Function GetFunction(string key)
        {
            // The public tables of all registered documents are searched before this document's
            // private one, so a top-level name hides a nested one with the same spelling. Returns
            // null when neither has it.
            Function fun = null;
            lock (AllPublicUsers)
                if (AllPublicUsers.Values.Any(a => a.TryGetValue(key, out fun)))
                    return fun;
            if (DocPrivateUsers.TryGetValue(key, out Function _fun))
                return _fun;
            return null;
        }
        
        //查找符合输入的列表
        public IEnumerable<AutocompleteItem> GetFunPopupList(string key)
        {
            // Offers nested names from this document plus WORD1 and WORD2 names from every
            // registered document. A name equal to the typed text is left out, since there would
            // be nothing to complete.
            var list = Enumerable.Empty<AutocompleteItem>();
            key = key.ToLower();
            list = list.Concat(
                DocPrivateUsers.Values.Where(a => a.Name.ToLower().Contains(key) && a.Name.ToLower() != key && a.style == TextStyleIndex.WORD2).Select(a => new FunItem(a)));
            // Taken as a list under the lock, so no lazy walk runs over AllPublicUsers later.
            lock (AllPublicUsers)
                list = list.Concat(
                    AllPublicUsers.Values.SelectMany(dir => dir.Values.Where(a => (a.Name.ToLower().Contains(key) && a.Name.ToLower() != key) && (a.style == TextStyleIndex.WORD1 || a.style == TextStyleIndex.WORD2)).Select(a => new FunItem(a))).ToList());
            // Example for key "set": "setx" and "setvar" both start with it and come first, the
            // shorter "setx" ahead, then "myset".
            return list.OrderByDescending(a => a.Text.ToLower().StartsWith(key))/*开头的内容最上*/.ThenBy(a => a.Text.Length);
        }
        public IEnumerable<AutocompleteItem> GetVarPopupList(Range ran)
        {
            // As an iterator, this runs nothing and takes no lock until the caller starts
            // enumerating. Candidates come from names in scope at the range start, then this
            // document's private names, then all registered public ones.
            List<AutocompleteItem> items = new List<AutocompleteItem>(10);
            string key = ran.Text.ToLower();

            var blocks = DocLisp.FindBlock(ran.Start, Root);

            // The name must contain key, so a different length is the same test as "not equal
            // ignoring case": containment plus equal length means the same text.
            foreach (var v in Params.GetParams(blocks))
                if (v.Name.ToLower().Contains(key) && v.Name.Length != key.Length) items.Add(new FunItem(v));

            foreach (var v in DocPrivateUsers.Values)
            {
                string name = v.Name.ToLower();
                if ((v.style == TextStyleIndex.DEFAULT/*可能是全局变量*/|| v.style == TextStyleIndex.WORD2) && name.Contains(key) && name != key)
                    items.Add(new FunItem(v));
            }

            lock (AllPublicUsers)
                foreach (var dir in AllPublicUsers.Values)
                {
                    foreach (var v in dir.Values)
                    {
                        string name = v.Name.ToLower();
                        // Public entries of every style used here are accepted, so top-level
                        // variables (WORD1) show up alongside functions.
                        if ((v.style == TextStyleIndex.DEFAULT || v.style == TextStyleIndex.WORD1 || v.style == TextStyleIndex.WORD2) && name.Contains(key) && name != key)
                            items.Add(new FunItem(v));
                    }
                }
            var ordered = items.OrderByDescending(a => a.Text.ToLower().StartsWith(key))/*开头的内容最上*/.ThenBy(a => a.Text.Length);

            //同名的内容只保留一个
            AutocompleteItem previous = new AutocompleteItem();
            foreach (var item in ordered)
            {
                // Each item is compared with the last one yielded, ignoring case. Equal texts
                // share both sort keys, so a run of the same name gives a single entry.
                if (item.Text.Equals(previous.Text, StringComparison.OrdinalIgnoreCase)) continue;
                previous = item;
                yield return item;
            }
        }
        //文件读取
        public void ReadToEnd()
        {
            // ReadNext consumes the whole input before anything below runs. The checks and the
            // defun and setq scans need the finished tree and the final state.
            ReadNext();
            if (source.state != ReadState.NONE)//字符串或者纯注释
            {
                var err = source.state == ReadState.String ? "[字符串无法闭合]" : "[注释无法闭合]";
                AddErr(err, node);
                // Example: a file ending inside "abc keeps the text read so far, line breaks
                // included, as the node's value, so the editor can still show it.
                node.Value = source.textBuffer.ToString();
                source.state = ReadState.NONE;
            }
            // Each bracket still open adds one error on its opening node, innermost first. For the
            // input ((a, two errors are added and tree ends at Root.
            while (tree != Root)
            {
                AddErr("[小括号不闭合]", tree.Data);
                tree = tree.Parent;
            }

            foreach (var b in defuns)
            {
                if (b.Count < 3)
                {
                    AddErr("[defun没有加任何内容]", b[0].Data);
                    continue;
                }

                // b is the bracket whose first child is defun: b[1] is the name, b[2] the
                // parameter list, and the rest is the body.
                Function function = new Function(file, b[1].Data.Start);
                function.style = TextStyleIndex.WORD2;
                function.Name = b[1].Data.Value;
                function.Description = b.Data.GetComment();
                List<string> arsNames = new List<string>();
                for (int i = 0; i < b[2].Count; i++)
                {
                    string name = b[2][i].Data.Value;
                    // Names after "/" are not counted. For (defun add (a b / tmp) ...) the
                    // arguments are a and b, both counts are 2, and Example is (add a b).
                    if (name == "/") break;
                    arsNames.Add(name);
                }
                function.MaxArgConut = function.MinArgConut = arsNames.Count;
                string str = string.Join(" ", arsNames.ToArray());
                if (!string.IsNullOrEmpty(str))
                    function.Example = $"({function.Name} {str})";
                else function.Example = $"({function.Name}) 执行函数";
                // A defun directly under Root is public and shared; one nested in another form
                // stays private. Functions are handled before the setq loop, so a setq of the same
                // name at the same level replaces the entry.
                if (b.Parent == Root) DocPublicUsers[function.Name.ToLower()] = function;
                else DocPrivateUsers[function.Name]= function;

            }
            foreach (var b in setqs)
            {
                if (b.Count < 3)
                {
                    AddErr("[setq没有加任何内容]", b[0].Data);
                    continue;
                }
                // A valid setq has an odd child count: the keyword plus name-and-value pairs.
                // (setq a 1 b 2) has 5 children and defines a at index 1 and b at index 3; (setq a
                // 1 b) has 4 and is rejected as a whole.
                if (b.Count % 2 == 0)
                {
                    AddErr("[setq仅能给变量赋值]", b[0].Data);
                    continue;
                }

                for (int i = 1; i < b.Count; i += 2)
                {
                    Function variable = new Function(file, b[i].Data.Start);
                    variable.Name = b[i].Data.Value;
                    variable.style = TextStyleIndex.WORD2;
                    variable.Description = b.Data.GetComment();
                    if (b.Parent == Root)
                    {
                        // Only top-level variables get an Example, which shows the code of the
                        // assigned value, and they get WORD1 instead of WORD2.
                        variable.Example = "(setq " + variable.Name + " " + TreeCode.GetNodeCode(b[i + 1]) + ")";
                        variable.style = TextStyleIndex.WORD1;
                        DocPublicUsers[variable.Name.ToLower()] = variable;
                    }
                    else DocPrivateUsers[variable.Name.ToLower()] = variable;
                }
            }
        }

        //负责链接各种节点，同时检查错误
        void HandleNode(LispNode node)
        {
            // A quote sets quotePending for whatever node follows, so '(a b) marks the bracket and 'x
            // marks the element; the flag is cleared on first use, so it covers one node only.
            if (quotePending)
            {
                node.IsQuote = true;
                quotePending = false;
            }
            // Every node from ReadNext passes through here. Brackets, elements and strings enter
            // the tree; comments are held aside, and right brackets only move the cursor.
            switch (node.Type)
            {
                case ElementType.Brackets:
                    {
                        Tree<LispNode> child = new Tree<LispNode>(node);
                        tree.Add(child);
                        tree = child;
                        // Comments cached since the last opening bracket attach to this one. A
                        // Stack enumerates newest first, so they are added in reverse reading
                        // order.
                        if (cache.Count > 0)
                        {
                            foreach (var c in cache)
                            {
                                node.AddComment(c);
                            }
                            cache.Clear();
                        }
                    }
                    break;
                case ElementType.RightBrackets:
                    {
                        var upper = tree.Parent;
                        // At Root there is no bracket to close, so the node is reported and the
                        // cursor stays where it is.
                        if (upper == null) AddErr("[多余的右括号]", node);
                        else
                        {
                            // Only Brackets nodes open a child tree, so the current tree's data is
                            // the LispBlock that this parenthesis closes.
                            var block = tree.Data as LispBlock;
                            block.SetEnd(node.EndLine, node.EndChar);
                            tree = tree.Parent;
                        }
                    }
                    break;
                case ElementType.Comment:
                    // lastLine holds the start line of the last non-comment node. A comment that
                    // trails code on the same line is dropped, and only comments on their own
                    // lines wait for the next bracket. Returning early keeps comments out of the
                    // tree and out of lastLine.
                    if (lastLine != node.StartLine)
                        cache.Push(node);
                    return;
                default:
                    {
                        Tree<LispNode> child = new Tree<LispNode>(node);
                        tree.Add(child);
                        // Only a bracket's first child is checked, so (defun ...) is recorded but
                        // (foo defun) is not. What gets recorded is the enclosing bracket, not the
                        // keyword.
                        if (tree.Count > 1) break;
                        if (node is LispNodeSetq)
                        {
                            setqs.Add(tree);
                            break;
                        }
                        if (node is LispNodeDefun)
                        {
                            defuns.Add(tree);
                            break;
                        }
                    }
                    break;
            }
            lastLine = node.StartLine;
        }
        /// <summary>
        /// -1 matches no line number, so a comment on the first line is cached.
        /// </summary>
        int lastLine = -1;
        List<Tree<LispNode>> defuns = new List<Tree<LispNode>>();
        List<Tree<LispNode>> setqs = new List<Tree<LispNode>>();

        /// <summary>
        /// Holds comments waiting for the next opening bracket.
        /// </summary>
        Stack<LispNode> cache = new Stack<LispNode>();
        //主要的处理流程如下
        void ReadNext()
        {
            //自动移动位置
            if (source.charIndex >= Text.Length)
            {
                // Skips an empty or already finished first line, so Text can be indexed below.
                if (HandleLineMove()) return;//没有下一行
            }

            // Each pass reads at the current position and then advances. The loop ends only when
            // HandleLineMove reports the end of input, so each branch checks it and returns.
            while (true)
            {
                switch (source.state)
                {
                    //空状态
                    case ReadState.NONE:
                        //左括号
                        if (Text[source.charIndex] == '(')
                        {
                            node = new LispBlock(ElementType.Brackets, "(", source.lineNumber, source.charIndex);
                            HandleNode(node);
                            if (HandleLineMove()) return;
                            break;
                        }

                        //右括号
                        if (Text[source.charIndex] == ')')
                        {
                            node = new LispNode(ElementType.RightBrackets, ")", source.lineNumber, source.charIndex);
                            HandleNode(node);
                            if (HandleLineMove()) return;
                            break;
                        }

                        //单引号
                        if (Text[source.charIndex] == '\'')
                        {
                            quotePending = true;
                            if (HandleLineMove()) return;
                            break;
                        }

                        //字符串
                        if (Text[source.charIndex] == '\"')
                        {
                            node = new LispBlock(ElementType.String, "\"", source.lineNumber, source.charIndex);
                            HandleNode(node);
                            // The buffer collects the string's text, starting with its opening
                            // quote, until the String state finds the closing one.
                            source.textBuffer = new StringBuilder("\"");
                            source.state = ReadState.String;
                            if (HandleLineMove()) return;
                            break;
                        }

                        //纯注释
                        var comm = commentSearch.MatchAt(Text, source.charIndex);
                        // ;| opens a block comment that may span lines. It is tested before the
                        // plain ; branch because it also starts with ;.
                        if (comm.Success)
                        {
                            node = new LispBlock(ElementType.Comment, comm.Value, source.lineNumber, source.charIndex);
                            HandleNode(node);
                            source.textBuffer = new StringBuilder(comm.Value);
                            if (source.endReached) return;
                            source.state = ReadState.Comment;
                            if (HandleLineMove(comm.Length)) return;
                            break;
                        }
                        if (Text[source.charIndex] == ';')
                        {
                            // A ; comment runs to the end of the line, so moving by its length
                            // always lands at the start of the next line.
                            var commment = Text.Substring(source.charIndex);
                            node = new LispNode(ElementType.Comment, commment, source.lineNumber, source.charIndex);
                            HandleNode(node);
                            if (HandleLineMove(commment.Length)) return;
                            break;
                        }

                        //元素（数字，变量，函数）
                        {
                            // A quote at the position itself was handled above, so this only
                            // matches whitespace followed by a quote. Moving by the length minus
                            // one stops on the quote, and the next pass opens the string there.
                            // Example: for two spaces and a quote, the match length is 3 and the
                            // move is 2.
                            var stringSearch = startStringSearch.MatchAt(Text, source.charIndex);
                            if (stringSearch.Success)
                            {
                                source.textBuffer = new StringBuilder(stringSearch.Value);
                                if (HandleLineMove(stringSearch.Length - 1)) return;
                                break;
                            }

                            var elementSearch = elementmSearch.MatchAt(Text, source.charIndex);
                            // Every other excluded character has its own branch above, so a failed
                            // match here means whitespace, which is skipped one step at a time.
                            if (!elementSearch.Success)
                            {
                                if (HandleLineMove()) return;
                                break;
                            }

                            // Keywords are recognised in any case. defun and setq get their own
                            // node types so that HandleNode can record their brackets.
                            switch (elementSearch.Value.ToLower())
                            {
                                case "defun":
                                    node = new LispNodeDefun(source.lineNumber, source.charIndex);
                                    break;
                                case "lambda":
                                    node = new LispNodeLambda(source.lineNumber, source.charIndex);
                                    break;
                                case "setq":
                                    node = new LispNodeSetq(source.lineNumber, source.charIndex);
                                    break;
                                default:
                                    node = new LispNode(ElementType.Elements, elementSearch.Value, source.lineNumber, source.charIndex);
                                    break;
                            }
                            HandleNode(node);
                            source.textBuffer = new StringBuilder(elementSearch.Value);
                            if (HandleLineMove(elementSearch.Length)) return;
                        }
                        break;
                    //字符串的情况，只寻找字符串的结尾
                    case ReadState.String:
                        var stringEndMatch = endStringSearch.MatchAt(Text, source.charIndex);
                        // Copies text one character at a time until a quote sits at the current
                        // position. Line breaks crossed in this state are added to the buffer by
                        // Advance.
                        while (!stringEndMatch.Success)
                        {
                            // A backslash escapes the next character, so \" does not end the string.
                            if (Text[source.charIndex] == '\\')
                            {
                                // Both the backslash and the character after it go into the
                                // buffer, and the second one is never tested as an end quote.
                                source.textBuffer.Append('\\');
                                if (HandleLineMove()) return;
                            }
                            source.textBuffer.Append(Text[source.charIndex]);
                            if (HandleLineMove()) return;
                            stringEndMatch = endStringSearch.MatchAt(Text, source.charIndex);
                        }
                        source.state = ReadState.NONE;
                        LispBlock stringBlock = node as LispBlock;
                        // The end position lies just past the closing quote, on the line where the
                        // quote was found.
                        stringBlock.SetEnd(source.lineNumber, source.charIndex + stringEndMatch.Length);
                        source.textBuffer.Append(stringEndMatch.Value);
                        node.Value = source.textBuffer.ToString();
                        if (HandleLineMove(stringEndMatch.Length)) return;
                        break;
                    case ReadState.Comment:
                        // Works like the string case but looks for |; and has no escape handling.
                        var commentEndMatch = endCommentSearch.MatchAt(Text, source.charIndex);
                        while (!commentEndMatch.Success)
                        {
                            source.textBuffer.Append(Text[source.charIndex]);
                            if (HandleLineMove()) return;
                            commentEndMatch = endCommentSearch.MatchAt(Text, source.charIndex);
                        }
                        source.state = ReadState.NONE;
                        //注释块框
                        {
                            LispBlock commentBlock = node as LispBlock;
                            commentBlock.SetEnd(source.lineNumber, source.charIndex + commentEndMatch.Length);
                            source.textBuffer.Append(commentEndMatch.Value);
                            node.Value = source.textBuffer.ToString();
                            if (HandleLineMove(commentEndMatch.Length)) return;
                        }
                        break;
                }
            }
        }
        //匹配用的正则表达式
        static RegexMatcher endStringSearch = new RegexMatcher("\"", true);
        /// <summary>
        /// RegexMatcher escapes these two literal patterns, so | is a plain character here, not an
        /// alternation.
        /// </summary>
        static RegexMatcher commentSearch = new RegexMatcher(";|", false);
        static RegexMatcher endCommentSearch = new RegexMatcher("|;", false);
        static RegexMatcher startStringSearch = new RegexMatcher("\\s*\"", true);
        /// <summary>
        /// An element is a run of characters other than whitespace, parentheses, quote marks and
        /// semicolons. For (setq x 10) the elements are setq, x and 10.
        /// </summary>
        static RegexMatcher elementmSearch = new RegexMatcher("[^\\s()';\"]+", true);

        //当前文本行
        string Text => source.CurrentLine;

        /// <summary>
        /// NONE reads fresh tokens; String and Comment mean the reader is inside a token that may
        /// span lines.
        /// </summary>
        public enum ReadState { NONE, String, Comment }

        //移动位置，到达文件末尾时返回true
        bool HandleLineMove(int charMove = 1)
        {
            // Callers only need to know whether the input has ended, not whether the line changed.
            source.Advance(charMove);
            return source.endReached;
        }

        //底层功能，用于返回当前文本行,以及位置的移动
        private class ReadSource
        {
            /// <summary>
            /// Holds the reader's position and its in-token state. lineNumber counts every line
            /// moved past, empty ones included.
            /// </summary>
            public IEnumerator<string> lineEnumerator;
            public int lineNumber;
            public int charIndex;
            public bool endReached;
            public StringBuilder textBuffer;
            public ReadState state;

            public ReadSource(IEnumerable<string> lines)
            {
                lineEnumerator = lines.GetEnumerator();
                // Moves to the first line at once, so CurrentLine can be read before any Advance.
                lineEnumerator.MoveNext();
            }

            public string CurrentLine => lineEnumerator.Current;
            public string RemainingText => CurrentLine.Substring(charIndex);

            public bool Advance(int charMove)
            {
                bool move = false;
                // Any part of a move that goes past the line end is dropped, because the next line
                // starts at 0. Example: on "abc" at index 2, Advance(3) gives 5, which moves to
                // the next line at index 0. Empty lines are passed over by the loop.
                charIndex += charMove;
                //自动换行
                while (charIndex >= CurrentLine.Length)
                {
                    // Inside a string or block comment the line break becomes part of the text, so
                    // a multi-line string keeps its breaks.
                    if (state != ReadState.NONE)
                        textBuffer.AppendLine();//非正常情况下，自动换行
                    move = true;
                    lineNumber++;
                    charIndex = 0;
                    //到尾行了
                    if (!lineEnumerator.MoveNext())
                    {
                        // endReached is never reset, so every later HandleLineMove also reports
                        // the end.
                        endReached = true;
                        return true;
                    }
                }
                // True when at least one line was moved past.
                return move;
            }
        }

        //在指定位置匹配的正则表达式
        private class RegexMatcher
        {
            public readonly Regex Pattern;

            public RegexMatcher(string pattern, bool isRegex)
            {
                if (!isRegex)
                    pattern = Regex.Escape(pattern);
                // \G anchors the match to the index given to MatchAt, so a token must start
                // exactly there rather than anywhere later in the line.
                Pattern = new Regex("\\G(" + pattern + ")", RegexOptions.Compiled);
            }

            public Match MatchAt(string text, int index)
            {
                return Pattern.Match(text, index);
            }
        }
    }
}
