namespace Rational.Test.Ft.Domain.Swing.Impl
{
	/// <summary>
	/// Kinds of controls that proxies can name as supported.
	/// </summary>
	public class ControlType
	{
		public const string Calendar = "Calendar";
	}
}
