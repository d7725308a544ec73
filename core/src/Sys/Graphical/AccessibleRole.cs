namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// MSAA roles of menus (AccessibilityLayer's ROLE_SYSTEM_* values).
	/// </summary>
	public class AccessibleRole
	{
		public const int ROLE_SYSTEM_MENUPOPUP = AccessibilityLayer.ROLE_SYSTEM_MENUPOPUP;
		public const int ROLE_SYSTEM_MENUITEM = AccessibilityLayer.ROLE_SYSTEM_MENUITEM;
		public const int ROLE_SYSTEM_SEPARATOR = AccessibilityLayer.ROLE_SYSTEM_SEPARATOR;
	}
}
