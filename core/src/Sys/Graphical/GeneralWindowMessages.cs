namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// Window messages (WM_*).
	/// </summary>
	public enum GeneralWindowMessages
	{
		WM_GETFONT = 0x0031,
		WM_SYSCOMMAND = 0x0112
	}
}
