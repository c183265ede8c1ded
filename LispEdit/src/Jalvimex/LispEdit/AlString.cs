namespace Jalvimex.LispEdit
{
    /// <summary>
    /// Fixed names: the names of the default parser's text styles and the file extensions that a
    /// personal folder is searched for.
    /// </summary>
    public static class AlString
    {
        public const string BlueBoldStyle = "BlueBoldStyle";
        public const string BlueStyle = "BlueStyle";
        public const string BoldStyle = "BoldStyle";
        public const string BrownStyle = "BrownStyle";
        public const string GrayStyle = "GrayStyle";
        public const string GreenStyle = "GreenStyle";
        public const string MagentaStyle = "MagentaStyle";
        public const string MaroonStyle = "MaroonStyle";
        public const string RedStyle = "RedStyle";
        public const string UrlStyle = "UrlStyle";

        /// <summary>Lisp source files.</summary>
        public const string FileExt = ".lsp";
        /// <summary>Library files (DLL).</summary>
        public const string DllFileExt = ".dll";
    }
}
