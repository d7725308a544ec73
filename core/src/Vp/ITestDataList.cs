namespace Rational.Test.Ft.Vp
{
	/// <summary>
	/// Test data laid out as a list, such as the items of a list box.
	/// </summary>
	public interface ITestDataList : ITestData
	{
	}
}
