/*
 * Names a part of a test object by a fixed upper-case string. The static factories build the
 * common parts. Each Is method compares the string exactly, except IsScrollLocation, which tests
 * only a prefix. ToString writes the string back as an atLocation literal. Two Locations built
 * from the same text answer every question alike, however each was made.
 */
namespace Rational.Test.Ft.Script
{
	/// <summary>
	/// A named part of a test object, such as its overflow button, the right edge of a header, a
	/// caption button, a scroll bar's arrow (SCROLL_UPBUTTON ...) or the area beside its thumb
	/// (SCROLL_UP ...).
	/// </summary>
	public class Location : Subitem
	{
		private const string RIGHT_EDGE = "RIGHT_EDGE";
		private const string BOTTOM_EDGE = "BOTTOM_EDGE";
		/// <summary>
		/// Every scroll-bar part name begins with this prefix, which is all IsScrollLocation relies
		/// on.
		/// </summary>
		private const string SCROLL = "SCROLL_";

		private string location;

		/// <summary>
		/// Any string is accepted. Parts with no factory, such as PLUS_MINUS, the scroll parts,
		/// YEAR, MONTH, TODAY and IME_BUTTON, are made here. A null string makes IsScrollLocation
		/// throw at StartsWith.
		/// </summary>
		public Location(string location)
		{
			this.location = location;
		}

		public string GetLocation()
		{
			return location;
		}

		public static Location GetRightEdge()
		{
			return new Location(RIGHT_EDGE);
		}

		public static Location GetBottomEdge()
		{
			return new Location(BOTTOM_EDGE);
		}

		public static Location GetCloseButton()
		{
			return new Location("CLOSE_BUTTON");
		}

		public static Location GetMinimizeButton()
		{
			return new Location("MINIMIZE_BUTTON");
		}

		public static Location GetMaximizeButton()
		{
			return new Location("MAXIMIZE_BUTTON");
		}

		public static Location GetContextHelpButton()
		{
			return new Location("CONTEXT_HELP_BUTTON");
		}

		public static Location GetCaption()
		{
			return new Location("CAPTION");
		}

		public static Location GetSystemMenu()
		{
			return new Location("SYSTEM_MENU");
		}

		public static Location GetCheckbox()
		{
			return new Location("CHECKBOX");
		}

		public static Location GetThumb()
		{
			return new Location("THUMB");
		}

		public bool IsRightEdge()
		{
			// String == compares by value in C#, so new Location("RIGHT_EDGE") also answers true.
			// Case must match exactly.
			return location == RIGHT_EDGE;
		}

		public bool IsBottomEdge()
		{
			return location == BOTTOM_EDGE;
		}

		/// <summary>
		/// Whether this is a part of a scroll bar.
		/// </summary>
		public bool IsScrollLocation()
		{
			// This is case-sensitive: "SCROLL_UPBUTTON" and "SCROLL_VERTICAL_ELEVATOR" pass, while
			// "scroll_up" does not.
			return location.StartsWith(SCROLL);
		}

		public bool IsCloseButton()
		{
			return location == "CLOSE_BUTTON";
		}

		public bool IsMinimizeButton()
		{
			return location == "MINIMIZE_BUTTON";
		}

		public bool IsMaximizeButton()
		{
			return location == "MAXIMIZE_BUTTON";
		}

		public bool IsContextHelpButton()
		{
			return location == "CONTEXT_HELP_BUTTON";
		}

		public bool IsCaption()
		{
			return location == "CAPTION";
		}

		public bool IsCheckbox()
		{
			return location == "CHECKBOX";
		}

		public bool IsThumb()
		{
			return location == "THUMB";
		}

		public bool IsPlusMinus()
		{
			return location == "PLUS_MINUS";
		}

		public bool IsScrollUpButton()
		{
			return location == "SCROLL_UPBUTTON";
		}

		public bool IsScrollDownButton()
		{
			return location == "SCROLL_DOWNBUTTON";
		}

		public bool IsScrollLeftButton()
		{
			return location == "SCROLL_LEFTBUTTON";
		}

		public bool IsScrollRightButton()
		{
			return location == "SCROLL_RIGHTBUTTON";
		}

		public bool IsScrollUp()
		{
			// This is an exact match, unlike the prefix test. For "SCROLL_UPBUTTON", IsScrollUp is
			// false while IsScrollUpButton is true.
			return location == "SCROLL_UP";
		}

		public bool IsScrollDown()
		{
			return location == "SCROLL_DOWN";
		}

		public bool IsScrollLeft()
		{
			return location == "SCROLL_LEFT";
		}

		public bool IsScrollRight()
		{
			return location == "SCROLL_RIGHT";
		}

		public bool IsVerticalScrollElevator()
		{
			return location == "SCROLL_VERTICAL_ELEVATOR";
		}

		public bool IsHorizontalScrollElevator()
		{
			return location == "SCROLL_HORIZONTAL_ELEVATOR";
		}

		/// <summary>
		/// The window's system menu (its icon at the left of the caption).
		/// </summary>
		public bool IsSystemMenu()
		{
			return location == "SYSTEM_MENU";
		}

		public bool IsYear()
		{
			return location == "YEAR";
		}

		public bool IsMonth()
		{
			return location == "MONTH";
		}

		public bool IsToday()
		{
			return location == "TODAY";
		}

		public bool IsIMEButton()
		{
			return location == "IME_BUTTON";
		}

		public override string ToString()
		{
			// The string goes through MethodSpecification.Literal, so new Location("THUMB") is
			// written with THUMB as the script literal inside atLocation( ).
			return "atLocation(" + Rational.Test.Ft.Sys.MethodSpecification.Literal(location) + ")";
		}
	}
}
