namespace Rational.Test.Ft.Value
{
	/// <summary>
	/// A method that a script can call on a test object, as a proxy lists it.
	/// </summary>
	public class MethodInfo
	{
	}
}
