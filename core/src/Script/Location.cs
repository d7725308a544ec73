namespace Rational.Test.Ft.Script
{
	/// <summary>
	/// A named part of a test object, such as its overflow button or the right edge of a header.
	/// </summary>
	public class Location : Subitem
	{
		private const string RIGHT_EDGE = "RIGHT_EDGE";
		private const string BOTTOM_EDGE = "BOTTOM_EDGE";

		private string location;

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

		public bool IsRightEdge()
		{
			return location == RIGHT_EDGE;
		}

		public bool IsBottomEdge()
		{
			return location == BOTTOM_EDGE;
		}

		public override string ToString()
		{
			return "atLocation(\"" + location + "\")";
		}
	}
}
