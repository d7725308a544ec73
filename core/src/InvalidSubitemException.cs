namespace Rational.Test.Ft
{
	/// <summary>
	/// Thrown when a subitem is out of the test object's range, such as an index past its items.
	/// </summary>
	public class InvalidSubitemException : RationalTestException
	{
		public InvalidSubitemException(string message) : base(message)
		{
		}
	}
}
