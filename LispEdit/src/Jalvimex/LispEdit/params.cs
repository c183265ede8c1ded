/*
 * Gathers the names in scope at a Lisp syntax-tree node by walking from that node up to the root.
 * It collects the parameter names of each enclosing defun or lambda, and the macro names from
 * define-syntax forms, each as a WORD2-styled Function keyed case-insensitively.
 */
using System;
using System.Collections.Generic;

namespace Jalvimex.LispEdit {
   public class Params {
      static void CollectParams(Tree<LispNode> node, Dictionary<string, Function> pas) {
         if (node == null)
            return;
         var parent = node.Parent;
         var i = 0;
         switch (TreeCode.GetName(node)) {
            case "defun":
               // A defun's parameter list is its third child and a lambda's is its second;
               // define-syntax leaves i at 0, so no list is read.
               i = 2;
               break;
            case "lambda":
               i = 1;
               break;
            case "define-syntax":
            case "define-syntax-rule":
               var f = new Function();
               f.Name = node[1].Data.Value;
               f.style = FastColoredTextBoxNS.TextStyleIndex.WORD2;
               pas[f.Name] = f;
               break;
         }
         if (i > 0) {
            node = node[i];
            for (int k = 0; k < node.Count; k++) {
               var name = node[k].Data.Value;
               if (name != "args") {
                  Function fun = new Function();
                  fun.Name = node[k].Data.Value;
                  fun.style = FastColoredTextBoxNS.TextStyleIndex.WORD2;
                  // A name seen again in an outer form overwrites the inner entry, so each name
                  // appears only once.
                  pas[name] = fun;
               }
            }
         }
         CollectParams(parent, pas);
      }
      public static IEnumerable<Function> GetParams(Tree<LispNode> node) {
         var pas = new Dictionary<string, Function>(StringComparer.OrdinalIgnoreCase);
         CollectParams(node, pas);
         return pas.Values;
      }
   }
}
