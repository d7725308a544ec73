namespace Rational.Test.Ft.Domain.Net
{
	/// <summary>
	/// A row header of a grid, by row index.
	/// </summary>
	public class RowHeaderSubitemInfo : DataGridSubitemInfo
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
