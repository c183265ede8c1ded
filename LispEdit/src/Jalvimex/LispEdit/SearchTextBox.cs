/*
 * Text box that fills the whole rectangle of every line whose FoldingMarker is above zero with
 * light blue, before the base class paints the line as usual.
 */
using FastColoredTextBoxNS;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace Jalvimex.LispEdit
{
    public class SearchTextBox : FastColoredTextBox
    {
        private Brush foldingBrush = Brushes.LightBlue;
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnPaintLine(PaintLineEventArgs e)
        {
            if (this[e.LineIndex].FoldingMarker > 0)
            {
                e.Graphics.FillRectangle(this.foldingBrush, e.LineRect);
            }
            base.OnPaintLine(e);
        }
    }
}
