namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// MSAA roles of menus (oleacc's ROLE_SYSTEM_* values).
	/// </summary>
	public class AccessibleRole
	{
		public const int ROLE_SYSTEM_MENUPOPUP = 11;
		public const int ROLE_SYSTEM_MENUITEM = 12;
		public const int ROLE_SYSTEM_SEPARATOR = 21;
	}
}
