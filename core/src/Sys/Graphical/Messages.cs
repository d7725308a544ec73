namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// Window messages (WM_*).
	/// </summary>
	public static class Messages
	{
		public const int WM_SYSCOMMAND = 0x0112;
	}
}
