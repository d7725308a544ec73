using System;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Vp.Impl
{
	/// <summary>
	/// The part of a table that a comparison looks at: every cell, the cells of one row, or the
	/// cells of one column.
	/// </summary>
	public class TestDataTableRegion
	{
		private const int ALL = -1;

		private int row;
		private int column;

		private TestDataTableRegion(int row, int column)
		{
			this.row = row;
			this.column = column;
		}

		/// <summary>
		/// The region holding every cell of the table.
		/// </summary>
		public static TestDataTableRegion AllCells()
		{
			return new TestDataTableRegion(ALL, ALL);
		}

		/// <summary>
		/// The region holding the cells of one row, given by its index (Row(int) or Row(Index)).
		/// </summary>
		public static TestDataTableRegion Row(Rational.Test.Ft.Script.Row row)
		{
			Index index = row == null ? null : row.IsIndex() ? row.GetIndex() : row.GetSubitem() as Index;
			if (index == null)
			{
				throw new ArgumentException("A table region row must be given by its index: " + row);
			}
			return new TestDataTableRegion(index.GetIndex(), ALL);
		}

		/// <summary>
		/// The region holding the cells of one column, given by its index (Column(int) or
		/// Column(Index)).
		/// </summary>
		public static TestDataTableRegion Column(Rational.Test.Ft.Script.Column column)
		{
			Index index = column == null ? null : column.IsIndex() ? column.GetIndex() : column.GetSubitem() as Index;
			if (index == null)
			{
				throw new ArgumentException("A table region column must be given by its index: " + column);
			}
			return new TestDataTableRegion(ALL, index.GetIndex());
		}

		/// <summary>
		/// Whether the region holds the cell at these indexes; a column index of -1 asks whether it
		/// holds any cell of the row.
		/// </summary>
		internal bool Covers(int rowIndex, int columnIndex)
		{
			return (row == ALL || row == rowIndex) && (column == ALL || columnIndex == ALL || column == columnIndex);
		}
	}
}
