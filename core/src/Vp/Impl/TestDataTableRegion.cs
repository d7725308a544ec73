using System;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Vp.Impl
{
	/// <summary>
	/// The part of a table that a comparison looks at: every cell, or the cells of one row.
	/// </summary>
	public class TestDataTableRegion
	{
		private const int ALL_ROWS = -1;

		private int row;

		private TestDataTableRegion(int row)
		{
			this.row = row;
		}

		/// <summary>
		/// The region holding every cell of the table.
		/// </summary>
		public static TestDataTableRegion AllCells()
		{
			return new TestDataTableRegion(ALL_ROWS);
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
			return new TestDataTableRegion(index.GetIndex());
		}

		/// <summary>
		/// Whether the region holds the cells of the row at this index.
		/// </summary>
		internal bool Covers(int rowIndex)
		{
			return row == ALL_ROWS || row == rowIndex;
		}
	}
}
