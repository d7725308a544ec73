namespace Rational.Test.Ft
{
	/// <summary>
	/// Thrown when the arguments do not describe what a call needs.
	/// </summary>
	public class BadArgumentException : RationalTestException
	{
		public BadArgumentException(string message) : base(message)
		{
		}
	}
}
