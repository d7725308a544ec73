namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// GDI object types of GetCurrentObject (OBJ_*).
	/// </summary>
	public static class ObjectDefinitions
	{
		public const uint OBJ_FONT = 6;
	}
}
