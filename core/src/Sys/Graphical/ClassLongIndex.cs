namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// Indexes of GetClassLong (GCL_*).
	/// </summary>
	public static class ClassLongIndex
	{
		public const int GCL_STYLE = -26;
	}
}
