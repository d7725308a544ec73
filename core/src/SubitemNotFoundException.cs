using Rational.Test.Ft.Script;

namespace Rational.Test.Ft
{
	/// <summary>
	/// Thrown when a test object has no subitem (item, cell, path ...) that an action names.
	/// </summary>
	public class SubitemNotFoundException : RationalTestException
	{
		public SubitemNotFoundException(Subitem subitem) : base("subitem not found: " + subitem)
		{
		}

		public SubitemNotFoundException(string message) : base(message)
		{
		}
	}
}
