/*
 * Orders Place values with Place's own <= and != operators, giving -1, 0 or 1.
 */
namespace Jalvimex.LispEdit
{
  using FastColoredTextBoxNS;
  using System.Collections.Generic;
  using System.Runtime.CompilerServices;

  public class PlaceSort : IComparer<Place>
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public int Compare(Place x, Place y) => 
        ((x <= y) ? ((x != y) ? -1 : 0) : 1);
  }
}
