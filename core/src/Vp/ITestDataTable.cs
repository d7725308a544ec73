namespace Rational.Test.Ft.Vp
{
	/// <summary>
	/// Test data laid out as a table of rows and columns.
	/// </summary>
	public interface ITestDataTable : ITestData
	{
		object GetCell(int row, int column);
	}
}
