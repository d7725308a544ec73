namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// Commands of WM_SYSCOMMAND (SC_*).
	/// </summary>
	public static class SysCommands
	{
		public const int SC_MINIMIZE = 0xF020;
		public const int SC_MAXIMIZE = 0xF030;
		public const int SC_CLOSE = 0xF060;
		public const int SC_RESTORE = 0xF120;
	}
}
