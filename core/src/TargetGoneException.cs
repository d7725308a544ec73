namespace Rational.Test.Ft
{
	/// <summary>
	/// Thrown when the object under test went away during the call (a window that closed).
	/// </summary>
	public class TargetGoneException : RationalTestException
	{
		public TargetGoneException(string message) : base(message)
		{
		}
	}
}
