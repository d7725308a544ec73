// Stand-in for SAP GUI Scripting: the user area (the screen's working area) of a window.
using System;
using System.Globalization;

namespace Interop.SAPScripting
{
	/// <summary>
	/// The user area, usr: a container with scrollbars (attributes VerticalScrollbar and
	/// HorizontalScrollbar, "minimum,maximum,page size").
	/// </summary>
	public class GuiUserAreaClass : GuiVContainerClass
	{
		private GuiScrollbarClass vertical;
		private GuiScrollbarClass horizontal;

		internal GuiUserAreaClass() : base("GuiUserArea")
		{
		}

		public GuiScrollbar VerticalScrollbar
		{
			get
			{
				if (vertical == null)
				{
					vertical = GuiScrollbarClass.Parse(Get("VerticalScrollbar", "0,0,0"));
				}
				return vertical;
			}
		}

		public GuiScrollbar HorizontalScrollbar
		{
			get
			{
				if (horizontal == null)
				{
					horizontal = GuiScrollbarClass.Parse(Get("HorizontalScrollbar", "0,0,0"));
				}
				return horizontal;
			}
		}

		/// <summary>
		/// Scrolls to a position (a number, or a script Position), kept within the range.
		/// </summary>
		public void SetVerticalScrollBar(object Position)
		{
			((GuiScrollbarClass)VerticalScrollbar).Scroll(PositionOf(Position));
		}

		public void SetHorizontalScrollBar(object Position)
		{
			((GuiScrollbarClass)HorizontalScrollbar).Scroll(PositionOf(Position));
		}

		/// <summary>
		/// The number in a position argument: a number, or an object with GetPosition() (the
		/// scripts' Position subitem).
		/// </summary>
		internal static int PositionOf(object position)
		{
			if (position is IConvertible)
			{
				return Convert.ToInt32(position, CultureInfo.InvariantCulture);
			}
			return (int)position.GetType().GetMethod("GetPosition", System.Type.EmptyTypes).Invoke(position, null);
		}
	}
}
