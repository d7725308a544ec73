namespace Rational.Test.Ft
{
	/// <summary>
	/// Thrown by objects that must not be used as keys of hash tables.
	/// </summary>
	public class NotHashableObjectException : RationalTestException
	{
		public NotHashableObjectException(string message) : base(message)
		{
		}
	}
}
