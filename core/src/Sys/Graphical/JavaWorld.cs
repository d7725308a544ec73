namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// Widget families that proxies can name as supported.
	/// </summary>
	public class JavaWorld
	{
		public const string Swing = "Swing";
	}
}
