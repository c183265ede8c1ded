namespace Jalvimex.LispEdit
{
    /// <summary>
    /// The word "defun" at the head of a bracket: an element whose value is the keyword.
    /// </summary>
    public class LispNodeDefun : LispNode
    {
        public LispNodeDefun(int line, int ch) : base(ElementType.Elements, "defun", line, ch)
        {
        }
    }

    /// <summary>
    /// The word "lambda" at the head of a bracket.
    /// </summary>
    public class LispNodeLambda : LispNode
    {
        public LispNodeLambda(int line, int ch) : base(ElementType.Elements, "lambda", line, ch)
        {
        }
    }

    /// <summary>
    /// The word "setq" at the head of a bracket.
    /// </summary>
    public class LispNodeSetq : LispNode
    {
        public LispNodeSetq(int line, int ch) : base(ElementType.Elements, "setq", line, ch)
        {
        }
    }
}
