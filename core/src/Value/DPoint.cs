namespace Rational.Test.Ft.Value
{
	/// <summary>
	/// A point with double coordinates.
	/// </summary>
	public class DPoint
	{
		public double X;
		public double Y;

		public DPoint(double x, double y)
		{
			X = x;
			Y = y;
		}

		public override string ToString()
		{
			return "DPoint(" + X + ", " + Y + ")";
		}
	}
}
