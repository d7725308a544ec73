namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// Extended window styles (WS_EX_*).
	/// </summary>
	public enum WindowExStyles
	{
		WS_EX_TOOLWINDOW = 0x80
	}
}
