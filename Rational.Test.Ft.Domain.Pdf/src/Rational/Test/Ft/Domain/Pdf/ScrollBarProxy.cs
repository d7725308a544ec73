/*
 * Handles scroll bars: it turns script locations into the part texts the base lookup takes, and
 * tells a vertical bar from a horizontal one. A static table maps each of eight SCROLL_* locations
 * to a text such as "page down" or "line up". GetSubitem rewrites every Location through that
 * table before calling the base. The constructor sets the orientation from the control name. When
 * the name is empty, it instead probes for the line-down part through that same GetSubitem. A bar
 * is mapped unless its mappable parent supports scroll amounts itself.
 */
using System.Windows.Forms;
using System.Collections;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Script;
using Accessibility;
using System;

namespace Rational.Test.Ft.Domain.Pdf
{
	public class ScrollBarProxy : MappableProxy
	{
		#region Location Constants
		private static string LINE_UP = "line up";
		private static string PAGE_UP = "page up";
		private static string PAGE_DOWN = "page down";
		private static string LINE_DOWN = "line down";
		private static string COLUMN_LEFT = "column left";
		private static string PAGE_LEFT = "page left";
		private static string PAGE_RIGHT = "page right";
		private static string COLUMN_RIGHT = "column right";
		#endregion
		/// <summary>
		/// Shared by all instances and filled once in the static constructor. Its keys are the
		/// eight SCROLL_* texts, and its values are the part texts below.
		/// </summary>
		private static Hashtable locationMappings;
		private ScrollBarType type;

		private enum ScrollBarType
		{
			NONE = 0,
			VERTICAL = 1,
			HORIZONTAL = 2
		}

		static ScrollBarProxy()
		{
			ScrollBarProxy.locationMappings = new Hashtable(8);
            ScrollBarProxy.locationMappings["SCROLL_DOWN"] = PAGE_DOWN;
            ScrollBarProxy.locationMappings["SCROLL_DOWNBUTTON"] = LINE_DOWN;
            ScrollBarProxy.locationMappings["SCROLL_UP"] = PAGE_UP;
            ScrollBarProxy.locationMappings["SCROLL_UPBUTTON"] = LINE_UP;
            ScrollBarProxy.locationMappings["SCROLL_LEFT"] = PAGE_LEFT;
            ScrollBarProxy.locationMappings["SCROLL_LEFTBUTTON"] = COLUMN_LEFT;
            ScrollBarProxy.locationMappings["SCROLL_RIGHT"] = PAGE_RIGHT;
            ScrollBarProxy.locationMappings["SCROLL_RIGHTBUTTON"] = COLUMN_RIGHT;
		}

		/// <summary>
		/// Gives "Vertical" for the four up/down locations and "Horizontal" for the four left/right
		/// ones. Any other location gives null.
		/// </summary>
		public static Name GetScrollBarName(Location loc)
        {
            string location = loc.GetLocation();
            Name name = null;

            // First, we must determine if this is something that can be recorded
            // by a scrollbar
            if ((location == "SCROLL_DOWN") ||
                (location == "SCROLL_DOWNBUTTON") ||
                (location == "SCROLL_UP") ||
                (location == "SCROLL_UPBUTTON"))
            {
                name = new Name("Vertical");
            }
            else if ((location == "SCROLL_LEFT") ||
                (location == "SCROLL_LEFTBUTTON") ||
                (location == "SCROLL_RIGHT") ||
                (location == "SCROLL_RIGHTBUTTON"))
            {
                name = new Name("Horizontal");
            }

            return name;
        }

        public ScrollBarProxy(PdfTestDomainImplementation domain, IChannel channel, IWinControl theTestObject) : base(domain, channel, theTestObject)
		{
			string name = theTestObject.Name;

			if (name.Length == 0)
			{
				Location name1 = new Location("SCROLL_DOWNBUTTON");
				// The lookup throws when the bar has no such part, and the bar is then horizontal.
				object lineDown = null;
				try { lineDown = GetSubitem(name1); } catch (System.Exception) { }
				// A null result also counts as horizontal. For example, a bar whose
				// SCROLL_DOWNBUTTON lookup finds "line down" is vertical.
				this.type = (lineDown != null ? ScrollBarProxy.ScrollBarType.VERTICAL : ScrollBarProxy.ScrollBarType.HORIZONTAL);
			}
			else
			{
				// Only "vertical" in any letter case gives VERTICAL. Any other name, such as
				// "Horizontal" or "Bar", gives HORIZONTAL.
				this.type = (name.ToUpper().Equals("VERTICAL") ? ScrollBarProxy.ScrollBarType.VERTICAL : ScrollBarProxy.ScrollBarType.HORIZONTAL);
			}
		}

		public override bool ShouldBeMapped()
		{
			// A bar with no mappable parent is always mapped. Otherwise it is left out when that
			// parent supports scroll amounts itself.
			WinProxy mappableParent = (WinProxy)this.GetMappableParent();
			if (mappableParent == null)
			{
				return true;
			}
			return !mappableParent.Supports(SupportedElement.SCROLLBAR_AMOUNT);
		}

		public bool IsVerticalScrollBar
		{
			get
			{
				return (ScrollBarProxy.ScrollBarType.VERTICAL == this.type);
			}

		}

		public bool IsHorizontalScrollBar
		{
			get
			{
				return (ScrollBarProxy.ScrollBarType.HORIZONTAL == this.type);
			}
		}

		public override object GetSubitem(Subitem item)
		{
			if (!(item is Location))
			{
				throw new UnsupportedSubitemException(item);
			}
			// For example, SCROLL_UPBUTTON becomes a Location of "line up". A location that is not
			// in the table maps to null, and that null goes into the new Location.
			Location location = new Location((string) locationMappings[((Location) item).GetLocation()]);
			return base.GetSubitem(location);
		}
	}


}
