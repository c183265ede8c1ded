// Options.cs imports Jalvimex.Lisp and TreeCode.cs imports Tokens.FreeLisp; neither file uses a
// type from them, so each namespace holds only an empty class that makes it exist.

namespace Jalvimex.Lisp
{
    internal static class NamespaceAnchor
    {
    }
}

namespace Tokens.FreeLisp
{
    internal static class NamespaceAnchor
    {
    }
}
