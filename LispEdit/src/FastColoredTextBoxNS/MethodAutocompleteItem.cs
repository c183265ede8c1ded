/*
 * Matches the text after the last dot in a fragment against a method name, and rebuilds the full
 * dotted text for insertion from the prefix saved while matching.
 */
using System;

namespace FastColoredTextBoxNS {
   public class MethodAutocompleteItem : AutocompleteItem {
      string firstPart;
      string lowercaseText;

      public MethodAutocompleteItem(string text)
         : base(text) {
         lowercaseText = Text.ToLower();
      }

      public override CompareResult Compare(string fragmentText) {
         var i = fragmentText.LastIndexOf('.');
         if (i < 0)
            return CompareResult.Hidden;
         var lastPart = fragmentText.Substring(i + 1);

         // Saved for GetTextForReplace, so Compare must run first. For example, "obj.ToSt" stores
         // "obj"; with Text "ToString" the item is visible and selected, and the replacement
         // becomes "obj.ToString".
         firstPart = fragmentText.Substring(0, i);

         if (lastPart == "")
            return CompareResult.Visible;

         if (Text.StartsWith(lastPart, StringComparison.InvariantCultureIgnoreCase))
            return CompareResult.VisibleAndSelected;

         if (lowercaseText.Contains(lastPart.ToLower()))
            return CompareResult.Visible;

         return CompareResult.Hidden;
      }

      public override string GetTextForReplace() {
         return firstPart + "." + Text;
      }
   }
}
