/*
 * Shows a hover popup holding a wrapped text label beside a rectangle of a control, and closes it
 * once the mouse leaves that rectangle. ShowToolTip places the popup below the rectangle, or above
 * it when asked or when it would pass the bottom of the primary screen's working area, then starts
 * a polling timer. The Range overloads build that rectangle from a text box position. With
 * AllowClick set, the mouse over the popup keeps it open and a click on the label runs
 * ClickAction.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace FastColoredTextBoxNS
{
	public class MyToolTip : ToolStripDropDown
	{
		/// <summary>
		/// Polls the mouse every 100 ms while the popup is shown, and only after a show with a
		/// non-zero-width rectangle.
		/// </summary>
		private Timer timer;

		private Label label;

		/// <summary>
		/// In client coordinates of targetControl; the popup stays open while the mouse is inside
		/// it.
		/// </summary>
		private Rectangle hoverRect;

		private Control targetControl;

		/// <summary>
		/// The font is set once, from the first control's font family at 10 points; later calls
		/// with other controls keep it.
		/// </summary>
		private bool fontInitialized;
		/// <summary>
		/// Lets a repeat request for the same rectangle while visible return early without updating
		/// the text.
		/// </summary>
		private Rectangle lastRect;
		private string toolTipText;
		private bool allowClick;
		private EventHandler clickAction;
		private string toolTipTitle;
		private ToolTipIcon toolTipIcon;
		/// <summary>Mode word of the tooltip; while it is "拾取" (picking) DocLisp shows no hover tooltip.</summary>
		public string Tog { get; set; }
		public string ToolTipText
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.toolTipText;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.toolTipText = value;
			}
		}
		public bool AllowClick
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.allowClick;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.allowClick = value;
			}
		}
		public EventHandler ClickAction
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.clickAction;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.clickAction = value;
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MyToolTip()
		{
			this.timer = new Timer();
			this.label = new Label();
			base.AutoSize = true;
			// Closing is left to Timer_Tick and Close instead of the dropdown's automatic closing.
			base.AutoClose = false;
			base.BackColor = SystemColors.Info;
			this.label.AutoSize = true;
			// Caps the label at half the primary screen's working area, so long text wraps.
			this.label.MaximumSize = new Size(Screen.PrimaryScreen.WorkingArea.Width / 2, Screen.PrimaryScreen.WorkingArea.Height / 2);
			ToolStripControlHost toolStripControlHost = new ToolStripControlHost(this.label, StringTable.StringTable.x18ZyIKtY(23158));
			base.Items.Add(toolStripControlHost);
			this.timer.Interval = 100;
			this.timer.Tick += this.Timer_Tick;
			this.label.Click += this.Label_Click;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Label_Click(object sender, EventArgs e)
		{
			// Clicks are ignored unless AllowClick is set; the popup itself is passed as sender.
			if (this.AllowClick && this.ClickAction != null)
			{
				this.ClickAction(this, EventArgs.Empty);
			}
		}
		public string ToolTipTitle
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.toolTipTitle;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.toolTipTitle = value;
			}
		}
		public ToolTipIcon ToolTipIcon
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.toolTipIcon;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.toolTipIcon = value;
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Timer_Tick(object sender, EventArgs e)
		{
			Point point = this.targetControl.PointToClient(Control.MousePosition);
			// When clickable, the mouse resting on the popup keeps it open so the user can reach
			// the label.
			if (this.AllowClick)
			{
				Point pt = base.PointToClient(Control.MousePosition);
				if (base.ClientRectangle.Contains(pt))
				{
					return;
				}
			}
			if (!this.hoverRect.Contains(point))
			{
				this.timer.Stop();
				this.Close();
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public new void Close()
		{
			// Clearing AllowClick here means each new show starts non-clickable until the caller
			// sets it again.
			this.AllowClick = false;
			this.ToolTipText = null;
			base.Close();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ShowToolTip(string msg, Control ctr, Rectangle rect, bool bottom)
		{
			if (string.IsNullOrEmpty(msg))
			{
				this.Close();
				return;
			}
			if (this.lastRect == rect && base.Visible)
			{
				return;
			}
			this.lastRect = rect;
			if (!this.fontInitialized)
			{
				this.label.Font = new Font(ctr.Font.FontFamily, 10f);
				this.fontInitialized = true;
			}
			this.label.Text = msg;
			this.hoverRect = rect;
			this.targetControl = ctr;
			// Default anchor is the rectangle's bottom-left corner in the control's client
			// coordinates.
			Point point = new Point(rect.Left, rect.Bottom);
			Point screenPoint = ctr.PointToScreen(point);
			Screen primaryScreen = Screen.PrimaryScreen;
			int height = primaryScreen.WorkingArea.Height;
			// Example: rect Top 100, Bottom 116, label preferred height 20 gives popupHeight 26,
			// so the above placement sets Y to 74.
			int popupHeight = this.label.PreferredHeight + 6;
			if (!bottom || screenPoint.Y + popupHeight > height)
			{
				point.Y = rect.Top - popupHeight;
			}
			base.Show(ctr, point);
			// A zero-width rectangle, as built by ShowInTop, starts no timer, so the popup stays
			// until Close or another show.
			if (rect.Width != 0)
			{
				this.timer.Start();
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ShowToolTip(string msg, Range r, bool bottom)
		{
			if (string.IsNullOrEmpty(msg))
			{
				this.Close();
			}
			Point point = r.tb.PlaceToPoint(r.Start);
			// The rectangle starts at the range's first character and is sized by
			// Style.GetSizeOfRange.
			Rectangle rect = new Rectangle(point, Style.GetSizeOfRange(point.X, r));
			this.ShowToolTip(msg, r.tb, rect, bottom);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ShowInTop(string msg, Range r)
		{
			if (string.IsNullOrEmpty(msg))
			{
				this.Close();
			}
			Point point = r.tb.PlaceToPoint(r.Start);
			// Zero width and one text line high, shown above that line.
			Rectangle rect = new Rectangle(point, new Size(0, r.tb.TextHeight));
			this.ShowToolTip(msg, r.tb, rect, bottom: false);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Show(string msg, Control ctr, Rectangle rect, bool bottom)
		{
			// Each call creates a new popup; an empty message shows nothing.
			if (!string.IsNullOrEmpty(msg))
			{
				new MyToolTip().ShowToolTip(msg, ctr, rect, bottom);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			// The label and timer are disposed only on explicit disposal, after the base dropdown.
			if (disposing)
			{
				this.label.Dispose();
				this.timer.Dispose();
			}
		}
	}
}
