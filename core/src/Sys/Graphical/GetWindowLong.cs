namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// Indexes of GetWindowLong (GWL_*).
	/// </summary>
	public static class GetWindowLong
	{
		public const int GWL_STYLE = -16;
		public const int GWL_EXSTYLE = -20;
	}
}
