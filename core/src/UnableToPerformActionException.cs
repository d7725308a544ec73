namespace Rational.Test.Ft
{
	/// <summary>
	/// Thrown when an action cannot be done, such as a click on a part that is not on screen.
	/// </summary>
	public class UnableToPerformActionException : RationalTestException
	{
		public UnableToPerformActionException() : base("unable to perform action")
		{
		}

		public UnableToPerformActionException(string message) : base(message)
		{
		}
	}
}
