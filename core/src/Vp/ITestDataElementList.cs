namespace Rational.Test.Ft.Vp
{
	/// <summary>
	/// The elements of list test data.
	/// </summary>
	public interface ITestDataElementList
	{
	}
}
