namespace Rational.Test.Ft.Sys
{
	/// <summary>
	/// Names of the script methods that proxies of windows record.
	/// </summary>
	public class StandardMethods
	{
		public const string M_CLICK = "click";
		public const string M_CLICK_DISABLED = "clickDisabled";
		public const string M_MINIMIZE = "minimize";
		public const string M_MAXIMIZE = "maximize";
		public const string M_RESTORE = "restore";
	}
}
