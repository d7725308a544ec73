using System.Runtime.InteropServices;

namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// Windows' SYSTEMTIME: a date and time by fields.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct SYSTEMTIME
	{
		public ushort wYear;
		public ushort wMonth;
		public ushort wDayOfWeek;
		public ushort wDay;
		public ushort wHour;
		public ushort wMinute;
		public ushort wSecond;
		public ushort wMilliseconds;
	}
}
