// Stand-in for the PowerBuilder .NET runtime: the DataWindow's unit conversions.
using System;

namespace Sybase.DataWindow
{
	/// <summary>
	/// Converts between pixels and PowerBuilder units; in this runtime a unit is a quarter of a
	/// pixel on either axis.
	/// </summary>
	public class Utility
	{
		public const int UnitsPerPixel = 4;

		public int UnitsToPixels(int unitValue, Enum axis)
		{
			return unitValue / UnitsPerPixel;
		}

		public int PixelsToUnits(int pixelValue, Enum axis)
		{
			return pixelValue * UnitsPerPixel;
		}
	}
}
