namespace Rational.Test.Ft
{
	/// <summary>
	/// Thrown when an object has no property of that name.
	/// </summary>
	public class PropertyNotFoundException : RationalTestException
	{
		public PropertyNotFoundException() : base("no such property")
		{
		}

		public PropertyNotFoundException(string propertyName) : base("no property " + propertyName)
		{
		}
	}
}
