using System;
using System.Collections;

namespace Rational.Test.Ft.Vp.Impl
{
	/// <summary>
	/// Table test data: column headers and rows of cells. Two tables are equal when they have the
	/// same headers and the same cells in the comparison regions of the left (expected) table.
	/// </summary>
	public class TestDataTable : TestData, ITestDataTable
	{
		private string name;
		private string testDataType;
		private string description;
		private ArrayList headers = new ArrayList();
		private ArrayList rows = new ArrayList();
		private ArrayList regions = new ArrayList();
		private bool compareBothByLeftRegions;
		private int[] keyColumns;

		public TestDataTable(string name, string testDataType, string description)
		{
			this.name = name;
			this.testDataType = testDataType;
			this.description = description;
		}

		/// <summary>
		/// A table without a name, type or description of its own.
		/// </summary>
		public TestDataTable() : this(null, null, null)
		{
		}

		/// <summary>
		/// The number of columns: of the headers, or else of the first row.
		/// </summary>
		public int GetColumnCount()
		{
			return headers.Count > 0 ? headers.Count : rows.Count > 0 ? ((object[])rows[0]).Length : 0;
		}

		public object GetCell(int row, int column)
		{
			return ((object[])rows[row])[column];
		}

		public void SetColumnHeaders(object[] headers)
		{
			this.headers = new ArrayList(headers);
		}

		public void SetColumnHeader(int column, object header)
		{
			while (headers.Count <= column)
			{
				headers.Add(null);
			}
			headers[column] = header;
		}

		/// <summary>
		/// Adds a copy of the row, so the caller may reuse the array.
		/// </summary>
		public void Add(object[] row)
		{
			rows.Add(row.Clone());
		}

		public void AddComparisonRegion(TestDataTableRegion region)
		{
			regions.Add(region);
		}

		public void SetCompareBothByLeftRegions(bool compareBothByLeftRegions)
		{
			this.compareBothByLeftRegions = compareBothByLeftRegions;
		}

		/// <summary>
		/// Pairs rows by the values of these columns instead of by position.
		/// </summary>
		public void SetKeyColumns(int[] keyColumns)
		{
			this.keyColumns = keyColumns;
		}

		public override bool Equals(object other)
		{
			TestDataTable otherTable = other as TestDataTable;
			if (otherTable == null || !SameCells(headers.ToArray(), otherTable.headers.ToArray()))
			{
				return false;
			}
			bool[] paired = new bool[otherTable.rows.Count];
			for (int i = 0; i < rows.Count; i++)
			{
				if (!InRegions(i, -1))
				{
					continue;
				}
				object[] row = (object[])rows[i];
				int match = FindRow(row, i, otherTable.rows, paired);
				if (match < 0 || !SameCells(row, (object[])otherTable.rows[match], i))
				{
					return false;
				}
				paired[match] = true;
			}
			// Every row of the other table inside the regions must have a partner here too.
			for (int i = 0; i < paired.Length; i++)
			{
				if (InRegions(i, -1) && !paired[i])
				{
					return false;
				}
			}
			return true;
		}

		public override int GetHashCode()
		{
			return Join(headers.ToArray(), ", ").GetHashCode();
		}

		public override string ToString()
		{
			ArrayList lines = new ArrayList();
			if (headers.Count > 0)
			{
				lines.Add(Join(headers.ToArray(), ", "));
			}
			foreach (object[] row in rows)
			{
				lines.Add(Join(row, ", "));
			}
			return "[" + Join(lines.ToArray(), " | ") + "]";
		}

		/// <summary>
		/// Whether the comparison looks at the cell (or, with column -1, at the row).
		/// </summary>
		private bool InRegions(int row, int column)
		{
			if (regions.Count == 0)
			{
				return true;
			}
			foreach (TestDataTableRegion region in regions)
			{
				if (region.Covers(row, column))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The index of the not yet paired row of otherRows that goes with the row at this index,
		/// or -1.
		/// </summary>
		private int FindRow(object[] row, int index, ArrayList otherRows, bool[] paired)
		{
			if (keyColumns == null || keyColumns.Length == 0)
			{
				return index < otherRows.Count ? index : -1;
			}
			for (int i = 0; i < otherRows.Count; i++)
			{
				if (!paired[i] && SameKey(row, (object[])otherRows[i]))
				{
					return i;
				}
			}
			return -1;
		}

		private bool SameKey(object[] row, object[] otherRow)
		{
			foreach (int column in keyColumns)
			{
				if (Cell(row, column) != Cell(otherRow, column))
				{
					return false;
				}
			}
			return true;
		}

		private static bool SameCells(object[] cells, object[] otherCells)
		{
			for (int i = 0; i < Math.Max(cells.Length, otherCells.Length); i++)
			{
				if (Cell(cells, i) != Cell(otherCells, i))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Whether the cells of the row at this index that the comparison looks at are the same.
		/// </summary>
		private bool SameCells(object[] cells, object[] otherCells, int row)
		{
			for (int i = 0; i < Math.Max(cells.Length, otherCells.Length); i++)
			{
				if (InRegions(row, i) && Cell(cells, i) != Cell(otherCells, i))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// The string form of a cell; a missing cell reads as empty.
		/// </summary>
		private static string Cell(object[] cells, int column)
		{
			return column >= 0 && column < cells.Length ? Convert.ToString(cells[column]) : "";
		}

		private static string Join(object[] cells, string separator)
		{
			string[] texts = new string[cells.Length];
			for (int i = 0; i < cells.Length; i++)
			{
				texts[i] = Cell(cells, i);
			}
			return string.Join(separator, texts);
		}
	}
}
