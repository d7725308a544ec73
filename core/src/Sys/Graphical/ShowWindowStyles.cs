namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// Commands of ShowWindow (SW_*).
	/// </summary>
	public enum ShowWindowStyles
	{
		SW_SHOWMAXIMIZED = 3,
		SW_MINIMIZE = 6,
		SW_RESTORE = 9
	}
}
