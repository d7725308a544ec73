namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// Button styles (BS_*).
	/// </summary>
	public enum ButtonStyles
	{
		BS_GROUPBOX = 0x0007,
		BS_OWNERDRAW = 0x000B
	}
}
