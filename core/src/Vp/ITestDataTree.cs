namespace Rational.Test.Ft.Vp
{
	/// <summary>
	/// Test data laid out as a tree, such as the items of a menu.
	/// </summary>
	public interface ITestDataTree : ITestData
	{
		ITestDataTreeNodes GetTreeNodes();
	}
}
