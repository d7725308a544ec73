namespace Rational.Test.Ft.Sys
{
	/// <summary>
	/// Toolbar messages, button styles and button states of Windows' common controls.
	/// </summary>
	public static class Win32Constants
	{
		public const int TB_BUTTONCOUNT = 0x0418;
		public const int TB_GETTOOLTIPS = 0x0423;
		public const int TB_HITTEST = 0x0445;

		public const int TBSTYLE_BUTTON = 0x0000;
		public const int TBSTYLE_SEP = 0x0001;
		public const int TBSTYLE_CHECK = 0x0002;
		public const int TBSTYLE_DROPDOWN = 0x0008;

		public const int TBSTATE_HIDDEN = 0x08;
	}
}
