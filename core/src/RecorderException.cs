namespace Rational.Test.Ft
{
	/// <summary>
	/// Thrown when a proxy cannot make a script step of what the user did.
	/// </summary>
	public class RecorderException : RationalTestException
	{
		public RecorderException(string message) : base(message)
		{
		}
	}
}
