/*
 * Holds a rectangle as four doubles with value equality: instances are equal only when all four
 * fields match. The hash reads the same fields. ToString lists them in constructor order.
 */
namespace Rational.Test.Ft.Value
{
	/// <summary>
	/// A rectangle with double coordinates: its top-left corner and its size.
	/// </summary>
	public class DRectangle
	{
		private double x;
		private double y;
		private double width;
		private double height;

		public DRectangle(double x, double y, double width, double height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public override bool Equals(object other)
		{
			DRectangle that = other as DRectangle;
			// double.Equals counts NaN as equal to NaN, so a rectangle with a NaN field still
			// equals a copy of itself.
			return that != null && x.Equals(that.x) && y.Equals(that.y) && width.Equals(that.width) && height.Equals(that.height);
		}

		public override int GetHashCode()
		{
			return x.GetHashCode() ^ y.GetHashCode() ^ width.GetHashCode() ^ height.GetHashCode();
		}

		public override string ToString()
		{
			return "DRectangle(" + x + ", " + y + ", " + width + ", " + height + ")";
		}
	}
}
