/*
 * Hosts one control in a ToolStripDropDown so it opens as a popup anchored to another control.
 * Show sizes the popup to the content plus padding, which depends on CanResize and ChangeRegion.
 * It then places the popup below an anchor rectangle, moving it left or flipping it above to stay
 * on screen, and records those moves in shiftedLeft and openedAbove. WndProc uses those flags to
 * make the edges and the corner facing away from the anchor act as resize handles. With
 * ChangeRegion set, the popup's window region follows the content's region while it is open, and
 * no border is drawn.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Jalvimex.Net
{
    /// <summary>
    /// Hosts a control inside a drop-down popup.
    /// example: Form f = new Form(); f.Show(); new PopupControlHost(new PopupForm()).Show(f);
    ///		PopupControlHost popup; popup = new PopupControlHost(new PopupForm()); popup.Show(this.button1);
    /// </summary>
    public class PopupControlHost : ToolStripDropDown
    {
        /// <summary>
        /// The only item in Items. OnSizeChanged keeps it at the client size minus padding, and a
        /// child popup uses it as its OwnerItem.
        /// </summary>
        private ToolStripControlHost controlHost;
        private Control content;
        /// <summary>
        /// When true, padding is zero, no border is painted and resizing is off, because
        /// ProcessResizeMessage and OnNcHitTest both require it to be false.
        /// </summary>
        private bool changeRegion;
        private bool openFocused;
        private bool acceptAlt;
        /// <summary>
        /// Set by each Show call and read by OnNcHitTest, which makes the top edge resizable
        /// instead of the bottom.
        /// </summary>
        private bool openedAbove;
        /// <summary>
        /// Set by each Show call and read by OnNcHitTest, which makes the left edge resizable
        /// instead of the right.
        /// </summary>
        private bool shiftedLeft;
        private bool canResize;
        /// <summary>
        /// Set by FindOwnerPopup, together with childPopup on the other popup, when this popup is
        /// shown from inside another one.
        /// </summary>
        private PopupControlHost ownerPopup;
        private PopupControlHost childPopup;

		private Color borderColor;

		/// <summary>
		/// AutoSize is off so that Show controls the size. Padding is still empty when SetContent
		/// runs, so the first size equals the content size.
		/// </summary>
		public PopupControlHost(Control control) : base()
		{
			this.borderColor = Color.FromArgb(0x17, 0xa9, 0xfe);
			base.DoubleBuffered = true;
			base.ResizeRedraw = true;
			this.AutoSize = false;
			this.Padding = Padding.Empty;
			this.Margin = Padding.Empty;
			this.SetContent(control);
		}

		/// <summary>
		/// With AcceptAlt, Alt combinations other than Alt+F4 return false and are not treated as
		/// dialog keys. Alt+F4 closes the popup and then still reaches base.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			if (this.acceptAlt && ((keyData & Keys.Alt) == Keys.Alt))
			{
				if ((keyData & Keys.KeyCode) != Keys.F4)
				{
					return false;
				}
				this.Close();
			}
			return base.ProcessDialogKey(keyData);
		}

		/// <summary>
		/// A disposed content cancels the opening. Otherwise the RegionChanged subscription made
		/// here lasts only until OnClosing removes it, and the region is applied before the popup
		/// appears.
		/// </summary>
		protected override void OnOpening(CancelEventArgs e)
		{
			if (!this.content.IsDisposed && !this.content.Disposing)
			{
				this.content.RegionChanged += new EventHandler(this.Content_RegionChanged);
				this.UpdateRegion();
				base.OnOpening(e);
			}
			else
			{
				e.Cancel = true;
				base.OnOpening(e);
			}
		}

		protected override void OnOpened(EventArgs e)
		{
			if (this.openFocused)
			{
				this.content.Focus();
			}
			base.OnOpened(e);
		}

		protected override void OnClosing(ToolStripDropDownClosingEventArgs e)
		{
			this.content.RegionChanged -= new EventHandler(this.Content_RegionChanged);
			base.OnClosing(e);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			// For a 202x102 popup with Padding 1, the host becomes 200x100. The null check covers
			// any size change raised before SetContent has created the host.
			base.OnSizeChanged(e);
			if (this.controlHost != null)
			{
				this.controlHost.Size = new Size(base.Width - base.Padding.Horizontal, base.Height - base.Padding.Vertical);
			}
		}

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
		protected override void WndProc(ref Message m)
		{
			// Messages that ProcessResizeMessage handles are not passed on to the default
			// handling.
			if (!this.ProcessResizeMessage(ref m))
			{
				base.WndProc(ref m);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// The border lies in the padding ring set by Show, which is 1 pixel, or 3 pixels when
			// resizable.
			if (!this.changeRegion)
			{
				ControlPaint.DrawBorder(e.Graphics, base.ClientRectangle, this.borderColor, ButtonBorderStyle.Solid);
			}
		}

		/// <summary>
		/// The old region is disposed before it is replaced. A clone is stored so the popup owns
		/// its own copy. If the content has no region, the popup keeps a null region and is not
		/// clipped.
		/// </summary>
		protected void UpdateRegion()
		{
			if (this.changeRegion)
			{
				if (base.Region != null)
				{
					base.Region.Dispose();
					base.Region = null;
				}
				if (this.content.Region != null)
				{
					base.Region = this.content.Region.Clone();
				}
			}
		}

		public void Show(Control control)
		{
			// Uses the whole client area of the control as the anchor, so the popup opens just
			// below it.
			this.Show(control, control.ClientRectangle);
		}

		public void Show(Control control, bool center)
		{
			this.Show(control, control.ClientRectangle, center);
		}

		public void Show(Control control, Rectangle rect)
		{
			this.Show(control, rect, false);
		}

		/// <summary>
		/// Example: content 200x100 with Padding 1 gives a 202x102 popup. If the anchor's
		/// bottom-left is at screen X 1800 and the working area ends at 1920, then 2002 &gt; 1920,
		/// so X becomes 1718 and shiftedLeft is set. If the bottom would pass the working area, Y
		/// moves up by 102 plus the anchor height, so the popup sits above the anchor.
		/// </summary>
		public void Show(Control control, Rectangle rect, bool center)
		{
			if (control == null)
			{
				throw new ArgumentNullException("control");
			}
			// This runs before sizing so the link exists once the popup is shown.
			this.FindOwnerPopup(control);
			if (this.canResize && !this.changeRegion)
			{
				this.Padding = new Padding(3);
			}
			else if (!this.changeRegion)
			{
				this.Padding = new Padding(1);
			}
			else
			{
				this.Padding = Padding.Empty;
			}
			int horizontal = this.Padding.Horizontal;
			int vertical = this.Padding.Vertical;
			base.Size = new Size(this.content.Width + horizontal, this.content.Height + vertical);
			this.openedAbove = false;
			this.shiftedLeft = false;
			Point position = control.PointToScreen(new Point(rect.Left, rect.Bottom));
			Rectangle workingArea = Screen.FromControl(control).WorkingArea;
			if (center)
			{
				// This tests the right edge of the centered popup. For an 80-wide anchor and a
				// 202-wide popup, X moves left by (202-80)/2 = 61.
				if ((position.X + ((rect.Width + base.Size.Width) / 2)) > workingArea.Right)
				{
					position.X = workingArea.Right - base.Size.Width;
					this.shiftedLeft = true;
				}
				else
				{
					position.X -= (base.Size.Width - rect.Width) / 2;
				}
			}
			else if ((position.X + base.Size.Width) > (workingArea.Left + workingArea.Width))
			{
				this.shiftedLeft = true;
				position.X = (workingArea.Left + workingArea.Width) - base.Size.Width;
			}
			if ((position.Y + base.Size.Height) > (workingArea.Top + workingArea.Height))
			{
				this.openedAbove = true;
				position.Y -= base.Size.Height + rect.Height;
			}
			// base.Show expects a point in the anchor control's client coordinates, so the screen
			// point is converted back.
			position = control.PointToClient(position);
            base.Show(control, position, ToolStripDropDownDirection.BelowRight);
        }

		/// <summary>
		/// Walks up the Parent chain to the nearest PopupControlHost. It links the two popups both
		/// ways and uses that popup's host item as OwnerItem. If none is found, nothing changes.
		/// </summary>
		private void FindOwnerPopup(Control control)
		{
			if (control != null)
			{
				if (control is PopupControlHost)
				{
					PopupControlHost popup = control as PopupControlHost;
					this.ownerPopup = popup;
					this.ownerPopup.childPopup = this;
					this.OwnerItem = popup.Items[0];
				}
				else if (control.Parent != null)
				{
					this.FindOwnerPopup(control.Parent);
				}
			}
		}

		/// <summary>
		/// The size uses the current Padding, which Show later recomputes.
		/// </summary>
		private void SetContent(Control control)
		{
			if (control == null)
			{
				throw new ArgumentException("control");
			}
			this.content = control;
			this.controlHost = new ToolStripControlHost(control, "popupControlHost");
			this.controlHost.AutoSize = false;
			this.controlHost.Padding = Padding.Empty;
			this.controlHost.Margin = Padding.Empty;
			this.Size = new Size(control.Size.Width + this.Padding.Horizontal, control.Size.Height + this.Padding.Vertical);
			base.Items.Add(this.controlHost);
		}

		private void Content_RegionChanged(object sender, EventArgs e)
		{
			this.UpdateRegion();
		}
		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
		private bool ProcessResizeMessage(ref Message m)
		{
			if (this.canResize && !this.changeRegion)
			{
				switch (m.Msg)
				{
					case 0x24:
						return this.OnGetMinMaxInfo(ref m);

					case 0x84:
						return this.OnNcHitTest(ref m);
				}
			}
			return false;
		}

		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
		private bool OnGetMinMaxInfo(ref Message m)
		{
			Control control = this.content;
			if (control != null)
			{
				WinApi.MINMAXINFO structure = (WinApi.MINMAXINFO) Marshal.PtrToStructure(m.LParam, typeof(WinApi.MINMAXINFO));
				// A zero maximum means no limit, so the system value is kept. The padding is added
				// as it is to the minimum below.
				if (control.MaximumSize.Width != 0)
				{
					structure.maxTrackSize.Width = control.MaximumSize.Width + this.Padding.Horizontal;
				}
				if (control.MaximumSize.Height != 0)
				{
					structure.maxTrackSize.Height = control.MaximumSize.Height + this.Padding.Vertical;
				}
				structure.minTrackSize = new Size(100, 100);
				if (control.MinimumSize.Width > structure.minTrackSize.Width)
				{
					structure.minTrackSize.Width = control.MinimumSize.Width + this.Padding.Horizontal;
				}
				if (control.MinimumSize.Height > structure.minTrackSize.Height)
				{
					structure.minTrackSize.Height = control.MinimumSize.Height + this.Padding.Vertical;
				}
                Marshal.StructureToPtr(structure, m.LParam, false);
			}
			return true;
		}

		private bool OnNcHitTest(ref Message m)
		{
			// LParam carries screen coordinates in its low and high words, which are converted
			// here to client coordinates.
			Point clientCoord = this.PointToClient(new Point(WinApi.LOWORD(m.LParam), WinApi.HIWORD(m.LParam)));
			Rectangle grip = Rectangle.Empty;
			// A 6x6 grip goes in the corner away from the anchor. Example: a 202x102 popup that
			// was not moved gets its grip at (196,96).
			if (this.canResize && !this.changeRegion)
			{
				if (this.shiftedLeft)
				{
					if (this.openedAbove)
					{
						grip = new Rectangle(0, 0, 6, 6);
					}
					else
					{
						grip = new Rectangle(0, base.Height - 6, 6, 6);
					}
				}
				else if (this.openedAbove)
				{
					grip = new Rectangle(base.Width - 6, 0, 6, 6);
				}
				else
				{
					grip = new Rectangle(base.Width - 6, base.Height - 6, 6, 6);
				}
			}
			if (grip.Contains(clientCoord))
			{
				if (this.shiftedLeft)
				{
					if (this.openedAbove)
					{
						m.Result = (IntPtr) WinApi.HTTOPLEFT;
					}
					else
					{
						m.Result = (IntPtr) WinApi.HTBOTTOMLEFT;
					}
				}
				else if (this.openedAbove)
				{
					m.Result = (IntPtr) WinApi.HTTOPRIGHT;
				}
				else
				{
					m.Result = (IntPtr) WinApi.HTBOTTOMRIGHT;
				}
				return true;
			}
			// Next come 3-pixel edge bands, only on the sides that face away from the anchor.
			// Anything outside the grip and bands returns false and gets default handling.
			Rectangle clientRectangle = base.ClientRectangle;
			if (((clientCoord.X > (clientRectangle.Right - 3)) && (clientCoord.X <= clientRectangle.Right)) && !this.shiftedLeft)
			{
				m.Result = (IntPtr) WinApi.HTRIGHT;
				return true;
			}
			if (((clientCoord.Y > (clientRectangle.Bottom - 3)) && (clientCoord.Y <= clientRectangle.Bottom)) && !this.openedAbove)
			{
				m.Result = (IntPtr) WinApi.HTBOTTOM;
				return true;
			}
			if (((clientCoord.X > -1) && (clientCoord.X < 3)) && this.shiftedLeft)
			{
				m.Result = (IntPtr) WinApi.HTLEFT;
				return true;
			}
			if (((clientCoord.Y > -1) && (clientCoord.Y < 3)) && this.openedAbove)
			{
				m.Result = (IntPtr) WinApi.HTTOP;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Read by OnPaint. Setting it does not repaint the popup.
		/// </summary>
		public Color BorderColor
		{
			get
			{
				return this.borderColor;
			}
			set
			{
				this.borderColor = value;
			}
		}

        /// <summary>
        /// Read by Show for padding, by UpdateRegion, and by the resize and paint paths.
        /// </summary>
        public bool ChangeRegion 
        {
            get
            {
                return this.changeRegion;
            }
            set
            {
                this.changeRegion = value;
            }
        }

		public bool OpenFocused
		{
			get
			{
				return this.openFocused;
			}
			set
			{
				this.openFocused = value;
			}
		}

		public bool AcceptAlt
		{
			get
			{
				return this.acceptAlt;
			}
			set
			{
				this.acceptAlt = value;
			}
		}



        /// <summary>
        /// Read by Show to choose a 3-pixel padding, and by each resize message.
        /// </summary>
        public bool CanResize
        {
            get
            {
                return this.canResize;
            }
            set
            {
                this.canResize = value;
            }
        }

    }
}
