using Rational.Test.Ft.Script;

namespace Rational.Test.Ft
{
	/// <summary>
	/// Thrown when a test object cannot be set to the state an action names.
	/// </summary>
	public class UnsupportedActionException : RationalTestException
	{
		public UnsupportedActionException(Action action) : base("unsupported action: " + action)
		{
		}

		public UnsupportedActionException(string message) : base(message)
		{
		}
	}
}
