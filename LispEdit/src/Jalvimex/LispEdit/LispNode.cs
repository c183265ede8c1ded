/*
 * A syntax-tree node holding an element type, its text and a zero-based start line and column. By
 * default its end lies on the start line, shifted by the value's length; LispBlock overrides this.
 * AddComment attaches comment nodes found on the lines directly above the node, one line at a time
 * going upward, and GetComment joins them in reading order.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using FastColoredTextBoxNS;

namespace Jalvimex.LispEdit
{
    //语法树节点
    public class LispNode
    {
        /// <summary>
        /// Created on the first accepted comment; holds at most 20 entries.
        /// </summary>
        private Stack<string> comments;
        private ElementType type;
        private string value;
        private int startLine;
        private int startChar;

        public ElementType Type
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.type;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.type = value;
            }
        }

        //节点值
        public string Value
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.value = value;
            }
        }

        //开始行
        public int StartLine
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.startLine;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.startLine = value;
            }
        }

        //开始列
        public int StartChar
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.startChar;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.startChar = value;
            }
        }

        //标记是否quote'
        private bool isQuote;
        public bool IsQuote
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isQuote;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.isQuote = value;
            }
        }

        //结束的行数
        public virtual int EndLine
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.StartLine;
            }
        }

        //结束的列数
        public virtual int EndChar
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Assumes a token on a single line. For example, "defun" starting at column 3 ends
                // at column 8.
                return this.StartChar + this.Value.Length;
            }
        }

        //开始位置的place对象
        public Place Start
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Place takes the column first and the line second.
                return new Place(this.StartChar, this.StartLine);
            }
        }

        //结束位置的place对象
        public Place End
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return new Place(this.EndChar, this.EndLine);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool AddComment(LispNode comNode)
        {
            int commentCount = this.comments == null ? 0 : this.comments.Count;
            if (comNode.EndLine != this.StartLine - 1 - commentCount)
            {
                return false;
            }
            // Long comments are cut to 200 characters before the markers are stripped.
            if (comNode.Value.Length > 200)
            {
                comNode.Value = comNode.Value.Substring(0, 200);
            }
            if (comNode.Value.StartsWith(";|"))
            {
                // ";||;" and shorter values carry no text inside the block markers. For example,
                // ";|ab|;" (length 6) becomes Substring(2, 2), which is "ab".
                if (comNode.Value.Length <= 4)
                {
                    return false;
                }
                // Strips the opening block marker and the closing one, which the cap above may
                // have cut off.
                comNode.Value = comNode.Value.Substring(2, comNode.Value.Length - (comNode.Value.EndsWith("|;") ? 4 : 2));

            }
            else if (comNode.Value.StartsWith(";"))
            {
                // Every leading semicolon is removed, so ";;; note" becomes " note". A comment
                // made only of semicolons is rejected.
                comNode.Value = comNode.Value.TrimStart(new char[]
                {
                    ';'
                });
                if (comNode.Value == "")
                {
                    return false;
                }
            }
            if (this.comments == null)
            {
                this.comments = new Stack<string>();
            }
            // Comments arrive nearest-first, so the stack's pop order, which ToArray follows, runs
            // from the topmost line down.
            this.comments.Push(comNode.Value);
            if (this.comments.Count > 20)
            {
                // The entry removed is the one just pushed, so the 20 lines nearest the node are
                // kept.
                this.comments.Pop();
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetComment()
        {
            if (this.comments == null)
            {
                return "";
            }
            // Returns "" when no comment was ever accepted; otherwise the lines are joined with
            // single spaces.
            return string.Join(" ", this.comments.ToArray());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LispNode(ElementType type, string value, int row, int col)
        {
            this.Value = value;
            this.Type = type;
            this.StartLine = row;
            this.StartChar = col;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return string.Format("(doc count ={0} value={1})", base.ToString(), this.Value);
        }
    }
}
