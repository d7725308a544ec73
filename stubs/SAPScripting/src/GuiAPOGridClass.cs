// Stand-in for SAP GUI Scripting: an APO grid shell (a planning table).
using System;
using System.Collections;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Interop.SAPScripting
{
	/// <summary>
	/// An APO grid (GuiShell, SubType APOGrid): the cells of APOGridCellValues, with fixed rows at
	/// its top and bottom and fixed columns at its left and right (attributes FixedRowsTop,
	/// FixedRowsBottom, FixedColumnsLeft, FixedColumnsRight), which cannot be changed and stay in
	/// view while the rest scrolls from the first visible row and column. Cells are RowHeight by
	/// ColumnWidth pixels. Rows, columns and cells are selected; selected cells can be cut, and
	/// values pasted from the first selected cell on. A set of rows or columns is written "1,3-5".
	/// </summary>
	public class GuiAPOGridClass : APOGridCellFormats
	{
		private ArrayList selectedRows = new ArrayList();
		private ArrayList selectedColumns = new ArrayList();
		private ArrayList selectedCells = new ArrayList();
		private ArrayList cut = new ArrayList();
		private int firstRow = -1;
		private int firstColumn = -1;

		internal GuiAPOGridClass()
		{
		}

		public int RowCount
		{
			get { return Rows.Count; }
		}

		public int ColumnCount
		{
			get { return Rows.Count > 0 ? ((string[])Rows[0]).Length : 0; }
		}

		public int FixedRowsTop
		{
			get { return GetInt("FixedRowsTop", 0); }
		}

		public int FixedRowsBottom
		{
			get { return GetInt("FixedRowsBottom", 0); }
		}

		public int FixedColumnsLeft
		{
			get { return GetInt("FixedColumnsLeft", 0); }
		}

		public int FixedColumnsRight
		{
			get { return GetInt("FixedColumnsRight", 0); }
		}

		public int FirstVisibleRow
		{
			get { return firstRow < 0 ? FixedRowsTop : firstRow; }
			set
			{
				CheckCell(0, value);
				firstRow = value;
			}
		}

		public int FirstVisibleColumn
		{
			get { return firstColumn < 0 ? FixedColumnsLeft : firstColumn; }
			set
			{
				CheckCell(value, 0);
				firstColumn = value;
			}
		}

		public string SelectedRows
		{
			get { return Ranges(selectedRows); }
			set
			{
				ArrayList rows = new ArrayList();
				foreach (string part in value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
				{
					string[] range = part.Split('-');
					for (int row = int.Parse(range[0].Trim()); row <= int.Parse(range[range.Length - 1].Trim()); row++)
					{
						CheckCell(0, row);
						rows.Add(row);
					}
				}
				selectedRows = rows;
			}
		}

		public string SelectedColumns
		{
			get { return Ranges(selectedColumns); }
		}

		/// <summary>
		/// The selected cells, each "column,row".
		/// </summary>
		public GuiCollection SelectedCells
		{
			get { return new GuiCollectionClass(selectedCells); }
		}

		public void SelectRow(int Row)
		{
			CheckCell(0, Row);
			Add(selectedRows, Row);
		}

		public void DeselectRow(int Row)
		{
			selectedRows.Remove(Row);
		}

		public void SelectColumn(int Column)
		{
			CheckCell(Column, 0);
			Add(selectedColumns, Column);
		}

		public void DeselectColumn(int Column)
		{
			selectedColumns.Remove(Column);
		}

		public void SelectCell(int Column, int Row)
		{
			CheckCell(Column, Row);
			Add(selectedCells, Column + "," + Row);
		}

		public void DeselectCell(int Column, int Row)
		{
			selectedCells.Remove(Column + "," + Row);
		}

		public void SelectAll()
		{
			ClearSelection();
			for (int row = 0; row < Rows.Count; row++)
			{
				selectedRows.Add(row);
			}
		}

		public void ClearSelection()
		{
			selectedRows.Clear();
			selectedColumns.Clear();
			selectedCells.Clear();
		}

		/// <summary>
		/// Sets a cell's value (SAP's CellValue call with the value).
		/// </summary>
		public void CellValue(int Column, int Row, string Value)
		{
			CheckCell(Column, Row);
			if (!Changeable || Row < FixedRowsTop || Row >= RowCount - FixedRowsBottom || Column < FixedColumnsLeft || Column >= ColumnCount - FixedColumnsRight)
			{
				throw new COMException("The cell " + Column + "," + Row + " of " + Id + " cannot be changed");
			}
			((string[])Rows[Row])[Column] = Value;
			MarkModified();
		}

		/// <summary>
		/// Marks the selected cells cut: the next paste empties them.
		/// </summary>
		public void Cut()
		{
			if (selectedCells.Count == 0)
			{
				throw new COMException("No cell of " + Id + " is selected");
			}
			cut = new ArrayList(selectedCells);
		}

		public void CancelCut()
		{
			cut.Clear();
		}

		/// <summary>
		/// Pastes the values, ColumnCount to a row, from the first selected cell on.
		/// </summary>
		public void Paste(object CellValues, int ColumnCount)
		{
			if (selectedCells.Count == 0)
			{
				throw new COMException("No cell of " + Id + " is selected");
			}
			string[] start = ((string)selectedCells[0]).Split(',');
			ArrayList values = new ArrayList((ICollection)CellValues);
			foreach (string cell in cut)
			{
				string[] place = cell.Split(',');
				CellValue(int.Parse(place[0]), int.Parse(place[1]), "");
			}
			cut.Clear();
			for (int i = 0; i < values.Count; i++)
			{
				CellValue(int.Parse(start[0]) + i % ColumnCount, int.Parse(start[1]) + i / ColumnCount, Convert.ToString(values[i], CultureInfo.InvariantCulture));
			}
		}

		/// <summary>
		/// The cell at a point of the screen, "column,row"; "" when no cell is there.
		/// </summary>
		public string HitTest(int XScreen, int YScreen)
		{
			int column = Shown((XScreen - ScreenLeft) / GetInt("ColumnWidth", 1), FixedColumnsLeft, FirstVisibleColumn);
			int row = Shown((YScreen - ScreenTop) / GetInt("RowHeight", 1), FixedRowsTop, FirstVisibleRow);
			return XScreen < ScreenLeft || YScreen < ScreenTop || XScreen >= ScreenLeft + Width || YScreen >= ScreenTop + Height || column >= ColumnCount || row >= RowCount ? "" : column + "," + row;
		}

		/// <summary>
		/// The row or column shown at a place: the fixed ones first, then from the first visible.
		/// </summary>
		private static int Shown(int place, int fixedCount, int first)
		{
			return place < fixedCount ? place : first + place - fixedCount;
		}

		private static void Add(ArrayList list, object item)
		{
			if (!list.Contains(item))
			{
				list.Add(item);
			}
		}

		/// <summary>
		/// Numbers written as SAP does, such as "1,3-5".
		/// </summary>
		private static string Ranges(ArrayList numbers)
		{
			ArrayList sorted = new ArrayList(numbers);
			sorted.Sort();
			string text = "";
			for (int i = 0; i < sorted.Count; i++)
			{
				int from = (int)sorted[i];
				while (i + 1 < sorted.Count && (int)sorted[i + 1] == (int)sorted[i] + 1)
				{
					i++;
				}
				text += (text.Length > 0 ? "," : "") + from + ((int)sorted[i] > from ? "-" + sorted[i] : "");
			}
			return text;
		}
	}
}
