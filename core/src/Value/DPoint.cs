namespace Rational.Test.Ft.Value
{
	/// <summary>
	/// A point with double coordinates, relative to an object (WPF works in device-independent
	/// units, which need not be whole pixels).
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

		public DPoint(System.Drawing.Point pt) : this(pt.X, pt.Y)
		{
		}

		public double GetX()
		{
			return X;
		}

		public double GetY()
		{
			return Y;
		}

		/// <summary>
		/// The whole-pixel point, each coordinate rounded.
		/// </summary>
		public System.Drawing.Point GetPoint()
		{
			return new System.Drawing.Point((int)System.Math.Round(X), (int)System.Math.Round(Y));
		}

		public override string ToString()
		{
			return "DPoint(" + X + ", " + Y + ")";
		}
	}
}
