/*
 * Mouse event arguments that also carry the marker a click landed on. Both classes copy button,
 * click count, position and wheel delta from the original mouse event, then add the marker.
 */
using System;
using System.Windows.Forms;

namespace FastColoredTextBoxNS
{
    /// <summary>
    /// EventArgs for VisualMarkerClick event
    /// </summary>
    public class VisualMarkerEventArgs : MouseEventArgs
    {
        public Style Style { get; private set; }
        public StyleVisualMarker Marker { get; private set; }

        /// <summary>
        /// The style is stored alongside the marker, so handlers can tell which style produced the
        /// clicked marker.
        /// </summary>
        public VisualMarkerEventArgs(Style style, StyleVisualMarker marker, MouseEventArgs args)
            : base(args.Button, args.Clicks, args.X, args.Y, args.Delta)
        {
            Style = style;
            Marker = marker;
        }
    }

    /// <summary>
    /// EventArgs for VisualMarkerClick event
    /// </summary>
    public class MarkerEventArgs : MouseEventArgs
    {
        public VisualMarker Marker { get; private set; }

        public MarkerEventArgs(VisualMarker marker, MouseEventArgs args)
            : base(args.Button, args.Clicks, args.X, args.Y, args.Delta)
        {
            Marker = marker;
        }
    }
}
