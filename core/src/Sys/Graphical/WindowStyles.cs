namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// Window styles (WS_*).
	/// </summary>
	public static class WindowStyles
	{
		public const uint WS_POPUP = 0x80000000;
	}
}
