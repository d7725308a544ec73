using System;
using Rational.Test.Ft.Value;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	/// <summary>
	/// Framework piece of the WPF proxies (here, as it needs WPF's types): converts between WPF's
	/// points and rectangles (device-independent, double) and the screen's whole-pixel ones.
	/// </summary>
	public class WpfConverter
	{
		public static System.Windows.Point GetWpfPoint(System.Drawing.Point pt)
		{
			return new System.Windows.Point(pt.X, pt.Y);
		}

		public static System.Windows.Point GetWpfPoint(DPoint pt)
		{
			return new System.Windows.Point(pt.X, pt.Y);
		}

		public static System.Drawing.Point GetNetPoint(System.Windows.Point pt)
		{
			return new System.Drawing.Point((int)Math.Round(pt.X), (int)Math.Round(pt.Y));
		}

		/// <summary>
		/// The whole-pixel rectangle of a WPF rectangle; an empty one stays empty.
		/// </summary>
		public static System.Drawing.Rectangle GetNetRectangle(System.Windows.Rect rect)
		{
			if (rect.IsEmpty)
				return System.Drawing.Rectangle.Empty;
			return new System.Drawing.Rectangle((int)Math.Round(rect.X), (int)Math.Round(rect.Y), (int)Math.Round(rect.Width), (int)Math.Round(rect.Height));
		}
	}
}
