/*
 * A syntax node that spans a range, such as a bracketed block, whose end is set explicitly through
 * SetEnd instead of being derived from the length of its value.
 */
using FastColoredTextBoxNS;

namespace Jalvimex.LispEdit
{
    //语法代码块
    public class LispBlock : LispNode
    {
        public LispBlock(ElementType type, string value, int row, int col)
            : base(type, value, row, col)
        {
        }

        /// <summary>
        /// Until this is called, EndLine and EndChar both return 0, and so does the End place
        /// inherited from LispNode.
        /// </summary>
        public void SetEnd(int endLine, int endChar)
        {
            this.endLine = endLine;
            this.endChar = endChar;
        }

        //本代码块结束位置的行数
        private int endLine;
       
        public override int EndLine
        {
            get
            {
                return this.endLine;
            }
        }

        //本代码块结束位置的列数
        private int endChar;
        
        public override int EndChar
        {
            get
            {
                return this.endChar;
            }
        }
    }
}
