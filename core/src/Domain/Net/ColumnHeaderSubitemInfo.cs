namespace Rational.Test.Ft.Domain.Net
{
	/// <summary>
	/// A column header of a grid, by column index.
	/// </summary>
	public class ColumnHeaderSubitemInfo : DataGridSubitemInfo
	{
		private int columnIndex;

		public int GetColumnIndex()
		{
			return columnIndex;
		}

		public void SetColumnIndex(int columnIndex)
		{
			this.columnIndex = columnIndex;
		}
	}
}
