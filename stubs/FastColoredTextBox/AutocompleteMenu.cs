// Stands in for the autocomplete menu of the FastColoredTextBox editor control library
// (AutocompleteItem, AutocompleteListView, AutocompleteMenu, SelectedEventArgs); written from
// the callers in this code.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace FastColoredTextBoxNS
{
    /// <summary>
    /// An entry of the autocomplete list. The list shows ToString() (MenuText, else Text).
    /// </summary>
    public class AutocompleteItem
    {
        public AutocompleteItem()
        {
            ImageIndex = -1;
        }

        public AutocompleteItem(string text)
            : this()
        {
            Text = text;
        }

        public AutocompleteItem(string text, int imageIndex)
            : this(text)
        {
            ImageIndex = imageIndex;
        }

        public virtual string Text { get; set; }

        public string MenuText { get; set; }

        public int ImageIndex { get; set; }

        public string ToolTipTitle { get; set; }

        public virtual string ToolTipText { get; set; }

        /// <summary>
        /// Shown and selected when the text begins with the fragment (in any case) and is not the
        /// fragment itself.
        /// </summary>
        public virtual CompareResult Compare(string fragmentText)
        {
            if (Text.StartsWith(fragmentText, StringComparison.InvariantCultureIgnoreCase) && Text != fragmentText)
                return CompareResult.VisibleAndSelected;
            return CompareResult.Hidden;
        }

        /// <summary>
        /// The text that replaces the fragment.
        /// </summary>
        public virtual string GetTextForReplace()
        {
            return Text;
        }

        /// <summary>
        /// Runs after the fragment was replaced.
        /// </summary>
        public virtual void OnSelected(AutocompleteMenu popupMenu, SelectedEventArgs e)
        {
        }

        public override string ToString()
        {
            return MenuText ?? Text;
        }
    }

    public class SelectedEventArgs : EventArgs
    {
        public FastColoredTextBox Tb { get; internal set; }
    }

    /// <summary>
    /// The painted list inside the menu: the items that Compare does not hide, an icon from the
    /// menu's ImageList and the item's text on each row.
    /// </summary>
    public class AutocompleteListView : UserControl
    {
        internal const int MaxVisibleItems = 10;
        private readonly AutocompleteMenu menu;
        private List<AutocompleteItem> allItems = new List<AutocompleteItem>();
        private readonly List<AutocompleteItem> visibleItems = new List<AutocompleteItem>();
        private int selectedIndex = -1;

        internal AutocompleteListView(AutocompleteMenu menu)
        {
            this.menu = menu;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
            // The caret stays in the editor: the list never takes the focus.
            SetStyle(ControlStyles.Selectable, false);
            BackColor = SystemColors.Window;
            AutoScroll = true;
        }

        public void SetAutocompleteItems(IEnumerable<AutocompleteItem> items)
        {
            allItems = items.ToList();
        }

        private int RowHeight
        {
            get { return Math.Max(Font.Height, 16) + 2; }
        }

        internal AutocompleteItem SelectedItem
        {
            get { return selectedIndex >= 0 && selectedIndex < visibleItems.Count ? visibleItems[selectedIndex] : null; }
        }

        internal Rectangle SelectedRectangle
        {
            get { return new Rectangle(0, AutoScrollPosition.Y + Math.Max(selectedIndex, 0) * RowHeight, ClientSize.Width, RowHeight); }
        }

        /// <summary>
        /// Keeps the items that Compare shows for the fragment; the first VisibleAndSelected one
        /// is selected. Sizes the list for them and returns their count.
        /// </summary>
        internal int Filter(string fragmentText)
        {
            visibleItems.Clear();
            selectedIndex = -1;
            foreach (AutocompleteItem item in allItems)
            {
                CompareResult result = item.Compare(fragmentText);
                if (result == CompareResult.Hidden)
                    continue;
                if (result == CompareResult.VisibleAndSelected && selectedIndex < 0)
                    selectedIndex = visibleItems.Count;
                visibleItems.Add(item);
            }
            int width = 120;
            foreach (AutocompleteItem item in visibleItems)
                width = Math.Max(width, TextRenderer.MeasureText(RowText(item), Font).Width);
            width = Math.Min(width + TextLeft + SystemInformation.VerticalScrollBarWidth + 6, 500);
            AutoScrollMinSize = new Size(0, visibleItems.Count * RowHeight);
            Size = new Size(width, Math.Min(visibleItems.Count, MaxVisibleItems) * RowHeight);
            AutoScrollPosition = Point.Empty;
            Invalidate();
            return visibleItems.Count;
        }

        /// <summary>
        /// Moves the selection by delta rows, within the list, and scrolls it into view.
        /// </summary>
        internal void MoveSelection(int delta)
        {
            if (visibleItems.Count == 0)
                return;
            selectedIndex = Math.Max(0, Math.Min(visibleItems.Count - 1, selectedIndex + delta));
            int top = selectedIndex * RowHeight;
            int scroll = -AutoScrollPosition.Y;
            if (top < scroll)
                scroll = top;
            else if (top + RowHeight > scroll + ClientSize.Height)
                scroll = top + RowHeight - ClientSize.Height;
            AutoScrollPosition = new Point(0, scroll);
            Invalidate();
        }

        private int TextLeft
        {
            get { return menu.ImageList != null ? menu.ImageList.ImageSize.Width + 4 : 2; }
        }

        // A row is one line: a menu text of several lines (a snippet's) is joined with spaces.
        private static string RowText(AutocompleteItem item)
        {
            return (item.ToString() ?? "").Replace("\r\n", " ").Replace('\n', ' ');
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            int h = RowHeight;
            int y0 = AutoScrollPosition.Y;
            ImageList images = menu.ImageList;
            int left = TextLeft;
            for (int i = Math.Max(0, -y0 / h); i < visibleItems.Count; i++)
            {
                int y = y0 + i * h;
                if (y > ClientSize.Height)
                    break;
                AutocompleteItem item = visibleItems[i];
                bool selected = i == selectedIndex;
                if (selected)
                    e.Graphics.FillRectangle(SystemBrushes.Highlight, 0, y, ClientSize.Width, h);
                if (images != null && item.ImageIndex >= 0 && item.ImageIndex < images.Images.Count)
                    e.Graphics.DrawImage(images.Images[item.ImageIndex], 2, y + (h - images.ImageSize.Height) / 2, images.ImageSize.Width, images.ImageSize.Height);
                TextRenderer.DrawText(e.Graphics, RowText(item), Font, new Rectangle(left, y, ClientSize.Width - left, h),
                    selected ? SystemColors.HighlightText : ForeColor,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis);
            }
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            Invalidate();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            int index = (e.Y - AutoScrollPosition.Y) / RowHeight;
            if (index >= 0 && index < visibleItems.Count)
            {
                selectedIndex = index;
                Invalidate();
                menu.ShowToolTip();
            }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            menu.InsertSelected();
        }
    }

    /// <summary>
    /// The drop-down list of completions under the caret. It never takes the focus: typing goes
    /// on in the editor, and the keys that move in the list or choose from it are taken from the
    /// editor's KeyDown while the list is open.
    /// </summary>
    public class AutocompleteMenu : ToolStripDropDown
    {
        private readonly FastColoredTextBox tb;
        private readonly AutocompleteListView listView;
        private readonly ToolStripControlHost host;
        private readonly ToolTip toolTip = new ToolTip();

        public AutocompleteMenu(FastColoredTextBox tb)
        {
            this.tb = tb;
            AutoClose = false;
            Padding = Padding.Empty;
            listView = new AutocompleteListView(this);
            host = new ToolStripControlHost(listView);
            host.AutoSize = false;
            // Mono keeps the list where it was centred in the host's first size otherwise.
            host.ControlAlign = ContentAlignment.TopLeft;
            host.Margin = Padding.Empty;
            host.Padding = Padding.Empty;
            base.Items.Add(host);
            // The host gives the list the drop-down's font when it is shown; it is set now so that
            // the rows are measured with it.
            listView.Font = Font;
            ToolTipDuration = 3000;
            tb.KeyDown += tb_KeyDown;
            tb.TextChanged += tb_TextChanged;
            tb.MouseDown += tb_MouseDown;
            tb.LostFocus += tb_LostFocus;
        }

        public new AutocompleteListView Items
        {
            get { return listView; }
        }

        /// <summary>
        /// The word at the caret (by the editor's WordPattern) that a chosen item replaces.
        /// </summary>
        public Range Fragment { get; private set; }

        public int ToolTipDuration { get; set; }

        /// <summary>
        /// When false, the menu opens only when the code calls Show.
        /// </summary>
        public bool AutoShow { get; set; } = true;

        public bool AllowTabKey { get; set; }

        public new ImageList ImageList { get; set; }

        /// <summary>
        /// Opens (or updates) the list under the fragment at the caret. Unless forced, an empty
        /// fragment closes it; so does a fragment that every item hides.
        /// </summary>
        public void Show(bool forced)
        {
            Fragment = tb.Selection.GetFragment(tb.WordPattern);
            string text = Fragment.Text;
            if ((!forced && text.Length == 0) || listView.Filter(text) == 0)
            {
                Close();
                return;
            }
            host.Size = listView.Size;
            Point point = tb.PlaceToPoint(Fragment.Start);
            // Above the line when the screen has no room for the list under it.
            if (tb.PointToScreen(point).Y + tb.CharHeight + 2 + host.Height > Screen.FromControl(tb).WorkingArea.Bottom)
                Show(tb, point, ToolStripDropDownDirection.AboveRight);
            else
                Show(tb, new Point(point.X, point.Y + tb.CharHeight + 2));
            ShowToolTip();
        }

        /// <summary>
        /// Shows the selected item's tooltip beside the list.
        /// </summary>
        internal void ShowToolTip()
        {
            AutocompleteItem item = listView.SelectedItem;
            string text = item == null ? null : item.ToolTipText;
            if (string.IsNullOrEmpty(text))
            {
                toolTip.Hide(tb);
                return;
            }
            toolTip.ToolTipTitle = item.ToolTipTitle ?? "";
            // Placed through the editor: Mono's ToolTip cannot be shown on a control inside a
            // drop-down.
            Point point = tb.PointToClient(listView.PointToScreen(new Point(listView.Width + 3, listView.SelectedRectangle.Top)));
            toolTip.Show(text, tb, point, ToolTipDuration);
        }

        /// <summary>
        /// Replaces the fragment with the selected item's text and lets the item finish. False
        /// when no item is selected.
        /// </summary>
        internal bool InsertSelected()
        {
            AutocompleteItem item = listView.SelectedItem;
            if (item == null)
                return false;
            Close();
            tb.BeginUpdate();
            try
            {
                tb.Selection = new Range(tb, Fragment.Start, Fragment.End);
                tb.InsertText(item.GetTextForReplace());
            }
            finally
            {
                tb.EndUpdate();
            }
            item.OnSelected(this, new SelectedEventArgs { Tb = tb });
            return true;
        }

        private void tb_KeyDown(object sender, KeyEventArgs e)
        {
            if (!Visible || e.Modifiers != Keys.None)
                return;
            switch (e.KeyCode)
            {
                case Keys.Up:
                    listView.MoveSelection(-1);
                    ShowToolTip();
                    break;
                case Keys.Down:
                    listView.MoveSelection(1);
                    ShowToolTip();
                    break;
                case Keys.PageUp:
                    listView.MoveSelection(-AutocompleteListView.MaxVisibleItems);
                    ShowToolTip();
                    break;
                case Keys.PageDown:
                    listView.MoveSelection(AutocompleteListView.MaxVisibleItems);
                    ShowToolTip();
                    break;
                case Keys.Enter:
                    if (!InsertSelected())
                        return;
                    break;
                case Keys.Tab:
                    if (!AllowTabKey || !InsertSelected())
                        return;
                    break;
                case Keys.Escape:
                    Close();
                    break;
                default:
                    return;
            }
            e.Handled = true;
            e.SuppressKeyPress = true;
        }

        private void tb_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The open list follows the fragment as typing goes on.
            if (Visible || AutoShow)
                Show(false);
        }

        private void tb_MouseDown(object sender, MouseEventArgs e)
        {
            Close();
        }

        private void tb_LostFocus(object sender, EventArgs e)
        {
            Close();
        }

        protected override void OnOpened(EventArgs e)
        {
            FastColoredTextBox.ReleaseKeyboard(this);
            base.OnOpened(e);
        }

        protected override void OnClosed(ToolStripDropDownClosedEventArgs e)
        {
            toolTip.Hide(tb);
            base.OnClosed(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                tb.KeyDown -= tb_KeyDown;
                tb.TextChanged -= tb_TextChanged;
                tb.MouseDown -= tb_MouseDown;
                tb.LostFocus -= tb_LostFocus;
                toolTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
