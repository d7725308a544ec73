namespace Rational.Test.Ft.Domain.Net
{
	/// <summary>
	/// A cell of a grid, by column and row index.
	/// </summary>
	public class CellSubitemInfo : DataGridSubitemInfo
	{
		private int columnIndex;
		private int rowIndex;

		public void SetIndices(int columnIndex, int rowIndex)
		{
			this.columnIndex = columnIndex;
			this.rowIndex = rowIndex;
		}

		public int GetColumnIndex()
		{
			return columnIndex;
		}

		public int GetRowIndex()
		{
			return rowIndex;
		}
	}
}
