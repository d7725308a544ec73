namespace Rational.Test.Ft.Script
{
	/// <summary>
	/// The cell where a row and a column of a table meet.
	/// </summary>
	public class Cell : Subitem
	{
		private Row row;
		private Column column;

		public Cell(Row row, Column column)
		{
			this.row = row;
			this.column = column;
		}

		public Cell(Column column, Row row) : this(row, column)
		{
		}

		public Row GetRow()
		{
			return row;
		}

		public Column GetColumn()
		{
			return column;
		}

		public override string ToString()
		{
			return "atCell(" + row + ", " + column + ")";
		}
	}
}
