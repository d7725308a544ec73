namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// Window messages (WM_*).
	/// </summary>
	public static class WinMessages
	{
		public const int WM_HSCROLL = 0x0114;
	}
}
