namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// Flags of GetAncestor (GA_*).
	/// </summary>
	public enum AncestorFlags : uint
	{
		GA_PARENT = 1
	}
}
