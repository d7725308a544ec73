namespace Rational.Test.Ft
{
	/// <summary>
	/// Thrown when a property cannot be read or set.
	/// </summary>
	public class PropertyAccessException : RationalTestException
	{
		public PropertyAccessException(string message) : base(message)
		{
		}
	}
}
