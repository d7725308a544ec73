// Stand-in for SAP GUI Scripting: a table control.
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Interop.SAPScripting
{
	/// <summary>
	/// A table control: its columns (column lines), its rows of values (row lines), and the cells
	/// that show the part of them the scrollbars leave visible. A cell's Id is the column's cell
	/// name with [column, visible row], as in SAP GUI ("txtCITY[1,0]").
	/// Attributes: VisibleRowCount, VisibleColumnCount, RowHeight (pixels), RowSelectMode and
	/// ColSelectMode (0 none, 1 single, 2 multiple).
	/// </summary>
	public class GuiTableControlClass : GuiVContainerClass, GuiTableControl
	{
		internal ArrayList ColumnList = new ArrayList();
		internal ArrayList Data = new ArrayList();
		private ArrayList rowList = new ArrayList();
		private Hashtable cells = new Hashtable();
		private GuiScrollbarClass vertical;
		private GuiScrollbarClass horizontal;

		internal GuiTableControlClass() : base("GuiTableControl")
		{
		}

		internal override void AddData(string[] fields)
		{
			if (fields[0] == "column")
			{
				ColumnList.Add(new GuiTableColumnClass(this, ColumnList.Count, fields[1], SessionFile.ReadAttributes(fields, 2)));
			}
			else if (fields[0] == "row")
			{
				string[] values = new string[ColumnList.Count];
				for (int i = 0; i < values.Length; i++)
				{
					values[i] = i + 1 < fields.Length ? fields[i + 1] : "";
				}
				Data.Add(values);
				rowList.Add(new GuiTableRowClass(this, rowList.Count));
			}
			else
			{
				base.AddData(fields);
			}
		}

		public GuiCollection Columns
		{
			get { return new GuiCollectionClass(ColumnList); }
		}

		/// <summary>
		/// The visible rows.
		/// </summary>
		public GuiCollection Rows
		{
			get { return new GuiCollectionClass(rowList.GetRange(FirstRow, VisibleRows)); }
		}

		public int RowCount
		{
			get { return Data.Count; }
		}

		public int VisibleRowCount
		{
			get { return GetInt("VisibleRowCount", Data.Count); }
		}

		public int ColSelectMode
		{
			get { return GetInt("ColSelectMode", 0); }
		}

		public int RowSelectMode
		{
			get { return GetInt("RowSelectMode", 0); }
		}

		/// <summary>
		/// Its position is the first visible row.
		/// </summary>
		public GuiScrollbar VerticalScrollbar
		{
			get
			{
				if (vertical == null)
				{
					vertical = new GuiScrollbarClass(0, Math.Max(0, Data.Count - 1), VisibleRowCount);
				}
				return vertical;
			}
		}

		/// <summary>
		/// Its position is the first visible column.
		/// </summary>
		public GuiScrollbar HorizontalScrollbar
		{
			get
			{
				if (horizontal == null)
				{
					horizontal = new GuiScrollbarClass(0, Math.Max(0, ColumnList.Count - 1), GetInt("VisibleColumnCount", ColumnList.Count));
				}
				return horizontal;
			}
		}

		public GuiTableRow GetAbsoluteRow(int Row)
		{
			if (Row < 0 || Row >= rowList.Count)
			{
				throw new COMException(Id + " has no row " + Row);
			}
			return (GuiTableRow)rowList[Row];
		}

		/// <summary>
		/// The cell at a visible row and a column.
		/// </summary>
		public GuiVComponent GetCell(int Row, int Column)
		{
			if (Row < 0 || Row >= VisibleRows || Column < FirstColumn || Column >= FirstColumn + VisibleColumns)
			{
				throw new COMException(Id + " shows no cell " + Column + "," + Row);
			}
			return Cell((GuiTableColumnClass)ColumnList[Column], Row);
		}

		/// <summary>
		/// Puts the columns in a new order: their present positions, separated by blanks.
		/// </summary>
		public void ReorderTable(string Permutation)
		{
			string[] positions = Permutation.Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
			ArrayList reordered = new ArrayList();
			foreach (string position in positions)
			{
				object column = ColumnList[int.Parse(position)];
				if (reordered.Contains(column))
				{
					throw new COMException("The permutation " + Permutation + " names a column twice");
				}
				reordered.Add(column);
			}
			if (reordered.Count != ColumnList.Count)
			{
				throw new COMException("The permutation " + Permutation + " does not name every column");
			}
			ColumnList = reordered;
		}

		public void ConfigureLayout()
		{
			throw new NotSupportedException("The stand-in SAP GUI has no table layout dialog");
		}

		public void SelectAllColumns()
		{
			SelectColumns(true);
		}

		public void DeselectAllColumns()
		{
			SelectColumns(false);
		}

		internal int FirstRow
		{
			get { return VerticalScrollbar.Position; }
		}

		internal int VisibleRows
		{
			get { return Math.Max(0, Math.Min(VisibleRowCount, Data.Count - FirstRow)); }
		}

		internal int FirstColumn
		{
			get { return HorizontalScrollbar.Position; }
		}

		internal int VisibleColumns
		{
			get { return Math.Max(0, Math.Min(HorizontalScrollbar.PageSize, ColumnList.Count - FirstColumn)); }
		}

		internal bool IsVisible(GuiTableColumnClass column)
		{
			int position = ColumnList.IndexOf(column);
			return position >= FirstColumn && position < FirstColumn + VisibleColumns;
		}

		/// <summary>
		/// The cell of a column in a visible row (one object for each place).
		/// </summary>
		internal TableCellField Cell(GuiTableColumnClass column, int row)
		{
			string key = column.DataIndex + "," + row;
			if (!cells.ContainsKey(key))
			{
				cells[key] = new TableCellField(this, column, row);
			}
			return (TableCellField)cells[key];
		}

		internal override ArrayList VisibleItems()
		{
			ArrayList items = new ArrayList(Items);
			for (int row = 0; row < VisibleRows; row++)
			{
				for (int column = FirstColumn; column < FirstColumn + VisibleColumns; column++)
				{
					items.Add(Cell((GuiTableColumnClass)ColumnList[column], row));
				}
			}
			return items;
		}

		/// <summary>
		/// Selects a row or column in a table whose select mode allows it; single mode first
		/// deselects the others.
		/// </summary>
		internal void Select(ArrayList all, GuiComponentClass one, int mode, bool selected)
		{
			if (mode == 0)
			{
				throw new COMException(Id + " does not let " + one.Type + "s be selected");
			}
			if (selected && mode == 1)
			{
				foreach (GuiComponentClass other in all)
				{
					other.Set("Selected", false);
				}
			}
			one.Set("Selected", selected);
		}

		internal ArrayList RowList
		{
			get { return rowList; }
		}

		private void SelectColumns(bool selected)
		{
			if (ColSelectMode != 2)
			{
				throw new COMException(Id + " does not let all columns be selected");
			}
			foreach (GuiTableColumnClass column in ColumnList)
			{
				column.Set("Selected", selected);
			}
		}
	}
}
