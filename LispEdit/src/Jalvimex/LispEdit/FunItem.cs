/*
 * Wraps a Function as an autocomplete entry. The entry's text is the function name, its icon is
 * chosen from the function's text style, and its tooltip is the function's ToString.
 */
namespace Jalvimex.LispEdit
{
  using FastColoredTextBoxNS;
  using System;
  using System.Runtime.CompilerServices;

  public class FunItem : AutocompleteItem
  {
    private Function function;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public FunItem(Function fun)
    {
      this.function = fun;
      this.Text = fun.Name;
      // POI1 and WORD1 share icon 0. Any style not listed leaves ImageIndex at its default.
      switch (fun.style)
      {
        case TextStyleIndex.POI1:
          this.ImageIndex = 0;
          break;

        case TextStyleIndex.POI2:
          this.ImageIndex = 1;
          break;

        case TextStyleIndex.WORD1:
          this.ImageIndex = 0;
          break;

        case TextStyleIndex.WORD2:
          this.ImageIndex = 5;
          break;
      }
    }

    public override string ToolTipText { [MethodImpl(MethodImplOptions.NoInlining)] get => 
        this.function.ToString(); [MethodImpl(MethodImplOptions.NoInlining)] set => 
        throw new NotSupportedException(); }

    /// <summary>
    /// Every item reports itself visible and selected whatever fragment was typed, so no item is
    /// filtered out here.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override CompareResult Compare(string fragmentText) => 
        CompareResult.VisibleAndSelected;
  }
}
