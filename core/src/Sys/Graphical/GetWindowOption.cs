namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// Commands of GetWindow (GW_*).
	/// </summary>
	public static class GetWindowOption
	{
		public const uint GW_HWNDNEXT = 2;
		public const uint GW_OWNER = 4;
	}
}
