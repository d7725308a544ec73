using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Rational.Test.Ft.Sys.Graphical;

namespace Rational.Test.Ft.Domain.Net
{
	/// <summary>
	/// A control's own (non-client) scroll bar, vertical or horizontal: the screen rectangles of
	/// its arrows and its thumb, as Windows reports them when the bar is made.
	/// </summary>
	public class NCScrollBar
	{
		private bool vertical;
		private Win32Layer.ScrollBarInfo info;

		public NCScrollBar(Control control, bool vertical)
		{
			this.vertical = vertical;
			info = new Win32Layer.ScrollBarInfo();
			info.rgstate = new int[6];
			info.cbSize = Marshal.SizeOf(typeof(Win32Layer.ScrollBarInfo));
			Win32Layer.GetScrollBarInfo(control.Handle, (uint)(vertical ? Win32Layer.OBJID_VSCROLL : Win32Layer.OBJID_HSCROLL), ref info);
		}

		public bool IsVertical
		{
			get { return vertical; }
		}

		private Rectangle Bar
		{
			get { return Rectangle.FromLTRB(info.rectScrollBar.left, info.rectScrollBar.top, info.rectScrollBar.right, info.rectScrollBar.bottom); }
		}

		public Rectangle TopArrow
		{
			get { return new Rectangle(Bar.Left, Bar.Top, Bar.Width, info.dxyLineButton); }
		}

		public Rectangle BottomArrow
		{
			get { return new Rectangle(Bar.Left, Bar.Bottom - info.dxyLineButton, Bar.Width, info.dxyLineButton); }
		}

		public Rectangle LeftArrow
		{
			get { return new Rectangle(Bar.Left, Bar.Top, info.dxyLineButton, Bar.Height); }
		}

		public Rectangle RightArrow
		{
			get { return new Rectangle(Bar.Right - info.dxyLineButton, Bar.Top, info.dxyLineButton, Bar.Height); }
		}

		/// <summary>
		/// The thumb: its ends are given from the bar's top (vertical) or left (horizontal) edge.
		/// </summary>
		public Rectangle Thumb
		{
			get
			{
				int length = info.xyThumbBottom - info.xyThumbTop;
				return vertical ? new Rectangle(Bar.Left, Bar.Top + info.xyThumbTop, Bar.Width, length)
					: new Rectangle(Bar.Left + info.xyThumbTop, Bar.Top, length, Bar.Height);
			}
		}
	}
}
