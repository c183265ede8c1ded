/*
 * Turns a parsed Lisp tree back into source text and checks argument counts in calls. WriteTree is
 * the entry point: it sends defun, cond, lambda and one resource-named form to their own writers,
 * and those writers call WriteTree again for child nodes. With debug on, a call form is wrapped in
 * a DEBUGFUN form that carries the file index and the start line and column of its head symbol.
 * Quoting switches debug off for everything beneath it. CheckError walks the same tree separately,
 * comparing each call's argument count against the function found by Read.GetFunction.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;


namespace Jalvimex.LispEdit {
    public static class TreeCode {
        public const string DEBUGFUN = "#debug";
        public const string LOCATION = "#id";
        public const string BREAKPOINT = "断点";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteTree(this Tree<LispNode> tree, int fileIndex, StringBuilder sb, bool debug) {
            // Only bracketed nodes have children; atoms are written further down.
            if (tree.Data.Type == ElementType.Brackets) {
                var name = GetName(tree);
                switch (name) {
                    case "defun":
                        tree.WriteDefun(fileIndex, sb, debug);
                        return;
                    case "cond":
                        tree.WriteCond(fileIndex, sb, debug);
                        return;
                    case "lambda":
                        tree.WriteLambda(fileIndex, sb, debug);
                        return;
                }
                // The name compared here comes from the string resource table, and this branch
                // runs after the switch.
                if (name == StringResources.Strings.x18ZyIKtY(12602)) {
                    tree.WriteFunction(fileIndex, sb, debug);
                    return;
                }
                var needEnd = false;
                if (debug && !tree.Data.IsQuote && tree.Count > 0 && tree.First.Data.Type == ElementType.Elements) {
                    needEnd = true;
                    sb.Append(string.Format("({0} 0x{1} 0x{2:X} 0x{3:X} 0x{4:X} ", DEBUGFUN, LOCATION, fileIndex, tree.First.Data.StartLine, tree.First.Data.StartChar));
                }
                if (tree.Data.IsQuote) {
                    sb.Append('\'');
                }
                sb.Append('(');
                int i = 0;
                foreach (var node in tree) {
                    // Inside a quoted list, debug is passed as false, so no wrappers appear
                    // anywhere in quoted data.
                    node.WriteTree(fileIndex, sb, debug && !tree.Data.IsQuote);
                    // A space goes between elements, with none after the last one.
                    if (i != tree.Count - 1) {
                        sb.Append(' ');
                    }
                    ++i;
                }
                sb.Append(')');
                if (needEnd) {
                    sb.Append(')');
                }
                return;
            }
            if (tree.Data.IsQuote) {
                sb.Append('\'');
            }
            // Any spelling of nil, whatever its case, is written as the empty list "()".
            if (tree.Data.Value.ToUpper() == "NIL".ToUpper()) {
                sb.Append("()");
            }
            else {
                sb.Append(tree.Data.Value);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteFunction(this Tree<LispNode> tree, int fileIndex, StringBuilder sb, bool debug) {
            if (tree.Data.IsQuote) {
                sb.Append('\'');
            }
            // Assumes at least one child, since First is read without a Count check.
            sb.Append("(" + tree.First.Data.Value + " ");
            for (int i = 1; i < tree.Count; ++i) {
                sb.Append(' ');
                tree[i].WriteTree(fileIndex, sb, debug);
            }
            sb.Append(')');
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteDefun(this Tree<LispNode> tree, int fileIndex, StringBuilder sb, bool debug) {
            if (tree.Data.IsQuote) {
                sb.Append('\'');
            }
            // The defun name at index 1 and the parameter list at index 2 are written with debug
            // off, so they are never wrapped as calls; only the body forms from index 3 on use the
            // caller's debug flag.
            sb.Append("(" + tree.First.Data.Value + " ");
            if (tree.Count > 1) {
                tree[1].WriteTree(fileIndex, sb, false);
                sb.Append(' ');
            }
            if (tree.Count > 2) {
                tree[2].WriteTree(fileIndex, sb, false);
                sb.Append(' ');
            }
            for (int i = 3; i < tree.Count; ++i) {
                sb.Append(' ');
                tree[i].WriteTree(fileIndex, sb, debug);
            }
            sb.Append(')');
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteLambda(this Tree<LispNode> tree, int fileIndex, StringBuilder sb, bool debug) {
            if (tree.Data.IsQuote) {
                sb.Append('\'');
            }
            // The parameter list at index 1 is written without debug, and only the body from index
            // 2 on can be wrapped.
            sb.Append("(" + tree.First.Data.Value + " ");
            if (tree.Count > 1) {
                tree[1].WriteTree(fileIndex, sb, false);
            }
            for (int i = 2; i < tree.Count; ++i) {
                sb.Append(' ');
                tree[i].WriteTree(fileIndex, sb, debug);
            }
            sb.Append(')');
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteCond(this Tree<LispNode> tree, int fileIndex, StringBuilder sb, bool debug) {
            // A quoted cond is data, written without wrappers like any other quoted list.
            debug &= !tree.Data.IsQuote;
            // The whole cond form is wrapped once, located by its own head symbol.
            if (debug) {
                sb.Append(string.Format("({0} 0x{1} 0x{2:X} 0x{3:X} 0x{4:X} ", DEBUGFUN, LOCATION, fileIndex, tree.First.Data.StartLine, tree.First.Data.StartChar, tree.First.Data.Value));
            }
            if (tree.Data.IsQuote) {
                sb.Append('\'');
            }
            sb.Append("(" + tree.First.Data.Value + " ");
            // Each clause's own brackets are written here rather than through WriteTree, so the
            // clause list itself is never treated as a call or wrapped; its elements still go
            // through WriteTree with debug.
            for (int i = 1; i < tree.Count; ++i) {
                sb.Append('(');
                foreach (var n in tree[i]) {
                    sb.Append(' ');
                    n.WriteTree(fileIndex, sb, debug);
                }
                sb.Append(')');
            }
            sb.Append(')');
            if (debug) {
                sb.Append(')');
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetCode(this Tree<LispNode> tree, int fileIndex) {
            var sb = new StringBuilder();
            // A node with no parent is the root, so its children are the top-level forms and each
            // one is written on its own line.
            if (tree.Parent == null) {
                foreach (var t in tree) {
                    t.WriteTree(fileIndex, sb, true);
                    sb.Append('\n');
                }
            }
            else {
                tree.WriteTree(0, sb, true);
            }
            return sb.ToString();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetNodeCode(this Tree<LispNode> node) {
            var sb = new StringBuilder();
            // Debug is off, so this yields plain source with no DEBUGFUN wrappers.
            node.WriteTree(0, sb, false);
            return sb.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetName(Tree<LispNode> tree) {
            return GetName(tree, 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetName(Tree<LispNode> tree, int i) {
            // Returns the lowercased symbol at child i, or "" when that child is missing or is not
            // a symbol, as with an atom or a list whose head is itself a list.
            if (tree.Count > i && tree[i].Data.Type == ElementType.Elements) {
                return tree[i].Data.Value.ToLower();
            }
            return "";
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CheckError(this Read read) {
            CheckArgCounts(read, read.Root, 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void CheckArgCounts(Read read, Tree<LispNode> tree, int i) {
            // Starting at i lets a caller skip children that are not arguments to check, such as a
            // defun's name and parameter list.
            for (; i < tree.Count; ++i) {
                var n = tree[i];
                var name = TreeCode.GetName(n);
                switch (name) {
                    // With no symbol head there is no function to check, so all children are
                    // searched for nested calls.
                    case "":
                        CheckArgCounts(read, n, 0);
                        continue;
                    case "defun":
                        CheckArgCounts(read, n, 3);
                        continue;
                    case "lambda":
                        CheckArgCounts(read, n, 2);
                        continue;
                }
                Function f = read.GetFunction(name);
                if (f != null) {
                    // Arguments are the children after the head. A MaxArgConut of -1 means no
                    // upper limit. For example, with a minimum of 1 and a maximum of 2, (f a b c)
                    // has Count 4, giving 3 arguments, so an error is recorded.
                    if (n.Count - 1 < f.MinArgConut || f.MaxArgConut > -1 && n.Count - 1 > f.MaxArgConut) {
                        read.Errors.Add(new Read.Error(f.Name + " 参数个数不正确。" , n[0].Data));
                    }
                }
                // Arguments are searched for nested calls whether or not the function was found.
                CheckArgCounts(read, n, 1);
            }
        }
    }
}
