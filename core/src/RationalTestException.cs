namespace Rational.Test.Ft
{
	/// <summary>
	/// The base of the tool's own exceptions.
	/// </summary>
	public class RationalTestException : System.Exception
	{
		public RationalTestException(string message) : base(message)
		{
		}
	}
}
