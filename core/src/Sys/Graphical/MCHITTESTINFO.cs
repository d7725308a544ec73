using System.Runtime.InteropServices;

namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// Windows' MCHITTESTINFO (the original fields, without the Vista additions): what a point of a
	/// month calendar shows (uHit, an MCHT_* code) and, on a day, its date (st).
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct MCHITTESTINFO
	{
		public uint cbSize;
		public System.Drawing.Point pt;
		public uint uHit;
		public SYSTEMTIME st;
	}
}
