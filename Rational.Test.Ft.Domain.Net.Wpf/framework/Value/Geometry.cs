/*
 * Keeps a shape only as its bounding box of four doubles, compared and hashed field by field, so
 * two shapes with the same box are equal.
 */
namespace Rational.Test.Ft.Value
{
	/// <summary>
	/// A shape, kept as its bounding box: the top-left corner and the size.
	/// </summary>
	public class Geometry
	{
		private double x;
		private double y;
		private double width;
		private double height;

		public Geometry(double x, double y, double width, double height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public override bool Equals(object other)
		{
			Geometry that = other as Geometry;
			// The as cast yields null for a null or non-Geometry argument, so such a comparison
			// returns false instead of throwing.
			return that != null && x.Equals(that.x) && y.Equals(that.y) && width.Equals(that.width) && height.Equals(that.height);
		}

		public override int GetHashCode()
		{
			return x.GetHashCode() ^ y.GetHashCode() ^ width.GetHashCode() ^ height.GetHashCode();
		}

		public override string ToString()
		{
			return "Geometry(" + x + ", " + y + ", " + width + ", " + height + ")";
		}
	}
}
