/*
 * Holds a width and height as doubles with value equality and a matching hash; the constructor
 * checks nothing, so negative or NaN sizes are kept as given.
 */
namespace Rational.Test.Ft.Value
{
	/// <summary>
	/// A size with double width and height.
	/// </summary>
	public class Size
	{
		private double width;
		private double height;

		public Size(double width, double height)
		{
			this.width = width;
			this.height = height;
		}

		public override bool Equals(object other)
		{
			Size that = other as Size;
			return that != null && width.Equals(that.width) && height.Equals(that.height);
		}

		public override int GetHashCode()
		{
			return width.GetHashCode() ^ height.GetHashCode();
		}

		public override string ToString()
		{
			return "Size(" + width + ", " + height + ")";
		}
	}
}
