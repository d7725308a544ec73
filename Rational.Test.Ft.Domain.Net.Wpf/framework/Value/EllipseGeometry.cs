/*
 * Holds an ellipse as four doubles with value equality: instances match only when the centre and
 * both radii match. Equal instances get equal hashes because both methods read the same fields.
 */
namespace Rational.Test.Ft.Value
{
	/// <summary>
	/// An ellipse: its center and its two radii.
	/// </summary>
	public class EllipseGeometry
	{
		private double centerX;
		private double centerY;
		private double radiusX;
		private double radiusY;

		public EllipseGeometry(double centerX, double centerY, double radiusX, double radiusY)
		{
			this.centerX = centerX;
			this.centerY = centerY;
			this.radiusX = radiusX;
			this.radiusY = radiusY;
		}

		public override bool Equals(object other)
		{
			EllipseGeometry that = other as EllipseGeometry;
			return that != null && centerX.Equals(that.centerX) && centerY.Equals(that.centerY) && radiusX.Equals(that.radiusX) && radiusY.Equals(that.radiusY);
		}

		public override int GetHashCode()
		{
			// Combines the four field hashes with XOR; equal ellipses hash alike, while different
			// ones may share a hash.
			return centerX.GetHashCode() ^ centerY.GetHashCode() ^ radiusX.GetHashCode() ^ radiusY.GetHashCode();
		}

		public override string ToString()
		{
			// Each double is formatted by the current culture, so 1.5 may print as "1,5".
			return "EllipseGeometry(" + centerX + ", " + centerY + ", " + radiusX + ", " + radiusY + ")";
		}
	}
}
