// Stand-in for a DockPanelSuite theme package (ThemeVS2005, ThemeVS2015, ...), which no registry
// serves: a plain ThemeBase that sets the 11 extender factories the served DockPanelSuite 3.1.1
// needs. Tabs and captions are painted plainly with the contents' TabText. Two Mono traps are met
// here: the auto-hide strip is kept at zero size (Mono ignores Control.Region), and the tab strip
// makes the panel re-layout when its content changes (Mono has no focus hook, so ActiveDocument
// would not follow Activate() or tab clicks otherwise).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    public class StandInTheme : ThemeBase
    {
        private static readonly bool IsMono = Type.GetType("Mono.Runtime") != null;

        public StandInTheme()
        {
            Extender.DockPaneStripFactory = new Factory();
            Extender.DockPaneCaptionFactory = new Factory();
            Extender.AutoHideStripFactory = new Factory();
            Extender.AutoHideWindowFactory = new Factory();
            Extender.DockWindowFactory = new Factory();
            Extender.DockPaneSplitterControlFactory = new Factory();
            Extender.WindowSplitterControlFactory = new Factory();
            Extender.DockIndicatorFactory = new Factory();
            Extender.DockOutlineFactory = new Factory();
            Extender.PaneIndicatorFactory = new Factory();
            Extender.PanelIndicatorFactory = new Factory();
        }

        private class Factory : DockPanelExtender.IDockPaneStripFactory, DockPanelExtender.IDockPaneCaptionFactory,
            DockPanelExtender.IAutoHideStripFactory, DockPanelExtender.IAutoHideWindowFactory,
            DockPanelExtender.IDockWindowFactory, DockPanelExtender.IDockPaneSplitterControlFactory,
            DockPanelExtender.IWindowSplitterControlFactory, DockPanelExtender.IDockIndicatorFactory,
            DockPanelExtender.IDockOutlineFactory, DockPanelExtender.IPaneIndicatorFactory,
            DockPanelExtender.IPanelIndicatorFactory
        {
            public DockPaneStripBase CreateDockPaneStrip(DockPane pane) { return new TabStrip(pane); }
            public DockPaneCaptionBase CreateDockPaneCaption(DockPane pane) { return new Caption(pane); }
            public AutoHideStripBase CreateAutoHideStrip(DockPanel panel) { return new AutoHideStrip(panel); }
            public DockPanel.AutoHideWindowControl CreateAutoHideWindow(DockPanel panel) { return new DockPanel.AutoHideWindowControl(panel); }
            public DockWindow CreateDockWindow(DockPanel dockPanel, DockState dockState) { return new Window(dockPanel, dockState); }
            public DockPane.SplitterControlBase CreateSplitterControl(DockPane pane) { return new DockPane.SplitterControlBase(pane); }
            public SplitterBase CreateSplitterControl(ISplitterHost host) { return new WindowSplitter(host); }
            public DockPanel.DockDragHandler.DockIndicator CreateDockIndicator(DockPanel.DockDragHandler handler) { return new DockPanel.DockDragHandler.DockIndicator(handler); }
            public DockOutlineBase CreateDockOutline() { return new Outline(); }
            public DockPanel.IPaneIndicator CreatePaneIndicator(ThemeBase theme) { return new Indicator(); }
            public DockPanel.IPanelIndicator CreatePanelIndicator(DockStyle style, ThemeBase theme) { return new Indicator(); }
        }

        // The length of a tab along its strip: its text and a margin.
        private static int TabLength(IDockContent content, Font font)
        {
            return TextRenderer.MeasureText(content.DockHandler.TabText ?? "", font).Width + 12;
        }

        private class Window : DockWindow
        {
            public Window(DockPanel dockPanel, DockState dockState) : base(dockPanel, dockState) { }
        }

        private class WindowSplitter : SplitterBase
        {
            private readonly ISplitterHost host_;

            public WindowSplitter(ISplitterHost host) { host_ = host; }

            protected override void StartDrag()
            {
                host_.DockPanel.BeginDrag(host_, host_.DragControl.RectangleToScreen(Bounds));
            }
        }

        // The document tabs (top of a document pane) and tool window tabs (bottom of a tool pane).
        private class TabStrip : DockPaneStripBase
        {
            private int offset_;
            private bool relayout_;

            /// <summary>
            /// The strip draws plain tabs only, with no close or window-list buttons, unlike the
            /// document tab strips of DockPanelSuite's VS2005 and VS2015 themes, which have both.
            /// </summary>
            public TabStrip(DockPane pane) : base(pane)
            {
                SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            }

            protected override int MeasureHeight()
            {
                return Font.Height + 8;
            }

            protected override Rectangle GetTabBounds(Tab tab)
            {
                int x = offset_;
                foreach (Tab t in Tabs)
                {
                    int width = TabLength(t.Content, Font);
                    if (t == tab)
                        return new Rectangle(x, 0, width, Height);
                    x += width;
                }
                return Rectangle.Empty;
            }

            protected override int HitTest(Point point)
            {
                for (int i = 0; i < Tabs.Count; i++)
                    if (GetTabBounds(Tabs[i]).Contains(point))
                        return i;
                return -1;
            }

            public override GraphicsPath GetOutline(int index)
            {
                GraphicsPath path = new GraphicsPath();
                path.AddRectangle(RectangleToScreen(GetTabBounds(Tabs[index])));
                return path;
            }

            protected override void EnsureTabVisible(IDockContent content)
            {
                int index = Tabs.IndexOf(content);
                if (index < 0)
                    return;
                Rectangle r = GetTabBounds(Tabs[index]);
                if (r.Left < 0)
                    offset_ -= r.Left;
                else if (r.Right > ClientSize.Width && r.Width <= ClientSize.Width)
                    offset_ -= r.Right - ClientSize.Width;
                Invalidate();
            }

            protected override void OnRefreshChanges()
            {
                base.OnRefreshChanges();
                Invalidate();
                // Mono has no focus hook: a re-layout of the panel brings ActiveDocument up to date.
                if (relayout_ || DockPane.DockPanel == null)
                    return;
                relayout_ = true;
                try
                {
                    DockPane.DockPanel.SuspendLayout(true);
                    DockPane.DockPanel.ResumeLayout(true, true);
                }
                finally
                {
                    relayout_ = false;
                }
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.Clear(SystemColors.Control);
                foreach (Tab tab in Tabs)
                {
                    Rectangle r = GetTabBounds(tab);
                    r.Width -= 1;
                    r.Height -= 1;
                    bool active = tab.Content == DockPane.ActiveContent;
                    using (Brush back = new SolidBrush(active ? SystemColors.Window : SystemColors.ControlLight))
                        e.Graphics.FillRectangle(back, r);
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, r);
                    TextRenderer.DrawText(e.Graphics, tab.Content.DockHandler.TabText, Font, r, SystemColors.ControlText,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
                }
            }
        }

        // The caption of a tool window pane: its text and a close box.
        private class Caption : DockPaneCaptionBase
        {
            /// <summary>
            /// Only a close box is drawn here. DockPanelSuite's VS2005 caption also has auto-hide
            /// and options buttons, so a tool pane here cannot be switched to auto-hide from its
            /// caption.
            /// </summary>
            public Caption(DockPane pane) : base(pane)
            {
                SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            }

            private Rectangle CloseBox
            {
                get { return new Rectangle(ClientSize.Width - ClientSize.Height, 0, ClientSize.Height, ClientSize.Height); }
            }

            protected override int MeasureHeight()
            {
                return Font.Height + 6;
            }

            protected override void OnRefreshChanges()
            {
                base.OnRefreshChanges();
                Invalidate();
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                if (e.Button == MouseButtons.Left && CloseBox.Contains(e.Location) && DockPane.ActiveContent != null)
                {
                    DockPane.CloseActiveContent();
                    return;
                }
                base.OnMouseUp(e);
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.Clear(DockPane.IsActivated ? SystemColors.ActiveCaption : SystemColors.InactiveCaption);
                Color fore = DockPane.IsActivated ? SystemColors.ActiveCaptionText : SystemColors.InactiveCaptionText;
                string text = DockPane.ActiveContent == null ? "" : DockPane.ActiveContent.DockHandler.TabText;
                Rectangle r = new Rectangle(3, 0, ClientSize.Width - ClientSize.Height - 3, ClientSize.Height);
                TextRenderer.DrawText(e.Graphics, text, Font, r, fore, TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
                TextRenderer.DrawText(e.Graphics, "×", Font, CloseBox, fore, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }

        // The tabs of auto-hidden windows along the panel's edges.
        private class AutoHideStrip : AutoHideStripBase
        {
            private static readonly DockState[] States = { DockState.DockTopAutoHide, DockState.DockBottomAutoHide, DockState.DockLeftAutoHide, DockState.DockRightAutoHide };

            public AutoHideStrip(DockPanel panel) : base(panel)
            {
                SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            }

            // The panel sizes this strip to itself and clips it with Region, which Mono ignores.
            protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
            {
                if (IsMono)
                    width = height = 0;
                base.SetBoundsCore(x, y, width, height, specified);
            }

            protected override int MeasureHeight()
            {
                return Font.Height + 8;
            }

            private IEnumerable<KeyValuePair<Tab, Rectangle>> Layout()
            {
                foreach (DockState state in States)
                {
                    Rectangle strip = GetTabStripRectangle(state);
                    bool vertical = state == DockState.DockLeftAutoHide || state == DockState.DockRightAutoHide;
                    int pos = vertical ? strip.Top : strip.Left;
                    foreach (Pane pane in GetPanes(state))
                        foreach (Tab tab in pane.AutoHideTabs)
                        {
                            int length = TabLength(tab.Content, Font);
                            yield return new KeyValuePair<Tab, Rectangle>(tab, vertical
                                ? new Rectangle(strip.Left, pos, strip.Width, length)
                                : new Rectangle(pos, strip.Top, length, strip.Height));
                            pos += length + 2;
                        }
                }
            }

            protected override Rectangle GetTabBounds(Tab tab)
            {
                foreach (KeyValuePair<Tab, Rectangle> item in Layout())
                    if (item.Key == tab)
                        return item.Value;
                return Rectangle.Empty;
            }

            protected override IDockContent HitTest(Point point)
            {
                foreach (KeyValuePair<Tab, Rectangle> item in Layout())
                    if (item.Value.Contains(point))
                        return item.Key.Content;
                return null;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.Clear(SystemColors.Control);
                foreach (KeyValuePair<Tab, Rectangle> item in Layout())
                {
                    Rectangle r = item.Value;
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
                    using (StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                    {
                        if (r.Height > r.Width)
                            format.FormatFlags = StringFormatFlags.DirectionVertical;
                        e.Graphics.DrawString(item.Key.Content.DockHandler.TabText, Font, SystemBrushes.ControlText, r, format);
                    }
                }
            }
        }

        // The shape shown where a dragged window would dock.
        private class Outline : DockOutlineBase
        {
            private DragForm form_;

            protected override void OnShow()
            {
                if (form_ == null)
                    form_ = new DragForm();
                Rectangle r = FloatWindowBounds;
                if (DockTo != null)
                {
                    r = DockTo.RectangleToScreen(DockTo.ClientRectangle);
                    if (Dock == DockStyle.Left || Dock == DockStyle.Right)
                        r.Width /= 2;
                    if (Dock == DockStyle.Top || Dock == DockStyle.Bottom)
                        r.Height /= 2;
                    if (Dock == DockStyle.Right)
                        r.X += r.Width;
                    if (Dock == DockStyle.Bottom)
                        r.Y += r.Height;
                }
                form_.Bounds = r;
                form_.Show(false);
            }

            protected override void OnClose()
            {
                if (form_ != null)
                    form_.Close();
                form_ = null;
            }
        }

        // Drag-docking targets; drawn by nobody here, they only answer where a point falls.
        private class Indicator : DockPanel.IPaneIndicator, DockPanel.IPanelIndicator
        {
            public DockStyle Status { get; set; }
            public Point Location { get; set; }
            public bool Visible { get; set; }
            public int Width { get { return 0; } }
            public int Height { get { return 0; } }
            public int Left { get { return Location.X; } }
            public int Top { get { return Location.Y; } }
            public int Right { get { return Location.X; } }
            public int Bottom { get { return Location.Y; } }
            public Rectangle Bounds { get { return new Rectangle(Location, Size.Empty); } }
            public Rectangle ClientRectangle { get { return Rectangle.Empty; } }
            public GraphicsPath DisplayingGraphicsPath { get { return new GraphicsPath(); } }

            public DockStyle HitTest(Point pt)
            {
                // Every point answers None here, unlike the pane and panel indicators of
                // DockPanelSuite's themes, which return the dock style of the indicator part under
                // the point.
                return DockStyle.None;
            }
        }
    }
}
