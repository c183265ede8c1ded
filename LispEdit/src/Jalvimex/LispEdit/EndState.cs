namespace Jalvimex.LispEdit
{
    /// <summary>
    /// 行尾状态 (Line.EndState): the state numbers that the order of LispParser's region rules gives.
    /// </summary>
    public static class EndState
    {
        /// <summary>
        /// The line ends inside an open string.
        /// </summary>
        public const int MultiString = 1;

        /// <summary>
        /// The line ends inside an open ;| ... |; comment.
        /// </summary>
        public const int MultiComment = 2;
    }
}
