namespace Rational.Test.Ft.Value
{
	/// <summary>
	/// An indexed property of a test object, as a proxy lists it.
	/// </summary>
	public class IndexerInfo
	{
	}
}
