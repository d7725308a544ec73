namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// MSAA roles as an enum, so a role property value (an int) can be cast to it.
	/// </summary>
	public enum BaseRoles
	{
		/// <summary>ROLE_SYSTEM_CELL.</summary>
		CELL_ROLE = AccessibilityLayer.ROLE_SYSTEM_CELL
	}
}
