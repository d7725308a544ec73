namespace Rational.Test.Ft.Domain.Net
{
	/// <summary>
	/// A row of a grid, by row index.
	/// </summary>
	public class RowSubitemInfo : DataGridSubitemInfo
	{
		private int rowIndex;

		public int GetRowIndex()
		{
			return rowIndex;
		}

		public void SetRowIndex(int rowIndex)
		{
			this.rowIndex = rowIndex;
		}
	}
}
