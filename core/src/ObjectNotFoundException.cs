namespace Rational.Test.Ft
{
	/// <summary>
	/// Thrown when no object of the application matches a mapped test object.
	/// </summary>
	public class ObjectNotFoundException : RationalTestException
	{
		public ObjectNotFoundException(string name) : base("object not found: " + name)
		{
		}
	}
}
