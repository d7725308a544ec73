using System.Runtime.InteropServices;

namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// Windows' POINT, as the window calls take it.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct Point
	{
		public int x;
		public int y;
	}
}
