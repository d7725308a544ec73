// Stand-in for SAP GUI Scripting: a grid view shell (an ALV grid).
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text;

namespace Interop.SAPScripting
{
	/// <summary>
	/// A grid view (GuiShell, SubType GridView): its columns (column lines), rows of cell values
	/// (row lines; "X" is a checked check box), toolbar buttons (button lines), current cell,
	/// selection and first visible row and column. Rows are counted from 0; a set of rows is
	/// written as SAP does, such as "1,3-5".
	/// </summary>
	public class GuiGridViewClass : GuiShellClass
	{
		private ArrayList columns = new ArrayList();
		private ArrayList order = new ArrayList();
		private ArrayList rows = new ArrayList();
		private ArrayList buttons = new ArrayList();
		private ArrayList selectedRows = new ArrayList();
		private ArrayList selectedColumns = new ArrayList();
		private ArrayList selectedCells = new ArrayList();
		private int currentRow = -1;
		private string currentColumn = "";
		private int firstRow;
		private string firstColumn;
		private GridViewButton openMenu;

		internal GuiGridViewClass()
		{
		}

		internal override void AddData(string[] fields)
		{
			if (fields[0] == "column")
			{
				GridViewColumn column = new GridViewColumn(fields[1], columns.Count, SessionFile.ReadAttributes(fields, 2));
				columns.Add(column);
				order.Add(column);
			}
			else if (fields[0] == "row")
			{
				string[] values = new string[columns.Count];
				for (int i = 0; i < values.Length; i++)
				{
					values[i] = i + 1 < fields.Length ? fields[i + 1] : "";
				}
				rows.Add(values);
			}
			else if (fields[0] == "button")
			{
				buttons.Add(new GridViewButton(fields[1], SessionFile.ReadAttributes(fields, 2)));
			}
			else
			{
				base.AddData(fields);
			}
		}

		public int RowCount
		{
			get { return rows.Count; }
		}

		public int ColumnCount
		{
			get { return columns.Count; }
		}

		public int VisibleRowCount
		{
			get { return Math.Min(GetInt("VisibleRowCount", rows.Count), rows.Count - firstRow); }
		}

		public int FrozenColumnCount
		{
			get { return GetInt("FrozenColumnCount", 0); }
		}

		public string Title
		{
			get { return Get("Title", ""); }
		}

		public string SelectionMode
		{
			get { return Get("SelectionMode", ""); }
		}

		public int ToolbarButtonCount
		{
			get { return buttons.Count; }
		}

		public int CurrentCellRow
		{
			get { return currentRow; }
			set { SetCurrentCell(value, currentColumn.Length > 0 ? currentColumn : ((GridViewColumn)order[0]).Name); }
		}

		public string CurrentCellColumn
		{
			get { return currentColumn; }
			set { SetCurrentCell(currentRow >= 0 ? currentRow : 0, value); }
		}

		public string SelectedRows
		{
			get { return RowsText(selectedRows); }
			set { selectedRows = RowList(value); }
		}

		public GuiCollection SelectedColumns
		{
			get { return new GuiCollectionClass(selectedColumns); }
		}

		/// <summary>
		/// The selected cells, each "row,column".
		/// </summary>
		public object SelectedCells
		{
			get { return new GuiCollectionClass(selectedCells); }
			set
			{
				ArrayList cells = new ArrayList();
				foreach (string cell in (IEnumerable)value)
				{
					string[] parts = cell.Split(',');
					CheckRow(int.Parse(parts[0]));
					cells.Add(int.Parse(parts[0]) + "," + Column(parts[1].Trim()).Name);
				}
				selectedCells = cells;
			}
		}

		public int FirstVisibleRow
		{
			get { return firstRow; }
			set
			{
				CheckRow(value);
				firstRow = value;
			}
		}

		public string FirstVisibleColumn
		{
			get { return firstColumn ?? (order.Count > 0 ? ((GridViewColumn)order[0]).Name : ""); }
			set { firstColumn = Column(value).Name; }
		}

		/// <summary>
		/// The column names in the order shown; set with a collection of all of them.
		/// </summary>
		public object ColumnOrder
		{
			get
			{
				ArrayList names = new ArrayList();
				foreach (GridViewColumn column in order)
				{
					names.Add(column.Name);
				}
				return new GuiCollectionClass(names);
			}
			set
			{
				ArrayList reordered = new ArrayList();
				foreach (object name in (IEnumerable)value)
				{
					GridViewColumn column = Column((string)name);
					if (!reordered.Contains(column))
					{
						reordered.Add(column);
					}
				}
				if (reordered.Count != columns.Count)
				{
					throw new COMException("A column order must name every column of " + Id);
				}
				order = reordered;
			}
		}

		public void SetCurrentCellRow(int Row)
		{
			CurrentCellRow = Row;
		}

		public void SetCurrentCellColumn(string Column)
		{
			CurrentCellColumn = Column;
		}

		public void SetSelectedRows(string Rows)
		{
			SelectedRows = Rows;
		}

		public void SetFirstVisibleRow(int Row)
		{
			FirstVisibleRow = Row;
		}

		public void SetFirstVisibleColumn(string Column)
		{
			FirstVisibleColumn = Column;
		}

		public void SetCurrentCell(int Row, string Column)
		{
			CheckRow(Row);
			currentColumn = this.Column(Column).Name;
			currentRow = Row;
		}

		public void ClearSelection()
		{
			selectedRows.Clear();
			selectedColumns.Clear();
			selectedCells.Clear();
		}

		public void SelectAll()
		{
			selectedRows.Clear();
			for (int row = 0; row < rows.Count; row++)
			{
				selectedRows.Add(row);
			}
		}

		public void SelectColumn(string Column)
		{
			string name = this.Column(Column).Name;
			if (!selectedColumns.Contains(name))
			{
				selectedColumns.Add(name);
			}
		}

		public void DeselectColumn(string Column)
		{
			selectedColumns.Remove(this.Column(Column).Name);
		}

		public void SetColumnWidth(string Column, int Width)
		{
			this.Column(Column).Width = Width;
		}

		/// <summary>
		/// Only the current cell moves; nothing goes to the server, unlike SAP GUI, where the click
		/// is sent to the server as an event of the grid.
		/// </summary>
		public void Click(int Row, string Column)
		{
			SetCurrentCell(Row, Column);
		}

		/// <summary>
		/// Only the current cell moves, as in Click; SAP GUI sends the double click to the server.
		/// </summary>
		public void DoubleClick(int Row, string Column)
		{
			SetCurrentCell(Row, Column);
		}

		public void ClickCurrentCell()
		{
			CheckCurrentCell();
		}

		public void DoubleClickCurrentCell()
		{
			CheckCurrentCell();
		}

		/// <summary>
		/// Presses the button in a cell of a Button column.
		/// </summary>
		public void PressButton(int Row, string Column)
		{
			if (GetCellType(Row, Column) != "Button")
			{
				throw new COMException("The cell " + Row + "," + Column + " of " + Id + " is no button");
			}
			SetCurrentCell(Row, Column);
		}

		public void PressButtonCurrentCell()
		{
			CheckCurrentCell();
			PressButton(currentRow, currentColumn);
		}

		/// <summary>
		/// The grid has no total rows.
		/// </summary>
		public void PressTotalRow(int Row, string Column)
		{
			CheckRow(Row);
			throw new COMException("The row " + Row + " of " + Id + " is no total row");
		}

		public void PressTotalRowCurrentCell()
		{
			CheckCurrentCell();
			PressTotalRow(currentRow, currentColumn);
		}

		public int GetRowTotalLevel(int Row)
		{
			CheckRow(Row);
			return 0;
		}

		/// <summary>
		/// A click on a column header, which the server is told of.
		/// </summary>
		public void PressColumnHeader(string Column)
		{
			// Only checks that the column exists, which throws if it does not; in this stub
			// nothing is sent to the server.
			this.Column(Column);
		}

		/// <summary>
		/// An empty body: nothing happens, unlike SAP GUI, where Enter in the grid goes to the
		/// server.
		/// </summary>
		public void PressEnter()
		{
		}

		public void PressF1()
		{
			// Only checks that there is a current cell; no help is shown, unlike SAP GUI, where F1
			// opens help for the current cell.
			CheckCurrentCell();
		}

		public void PressF4()
		{
			// Only checks that there is a current cell; no value help is shown, unlike SAP GUI,
			// where F4 opens the value help of the current cell.
			CheckCurrentCell();
		}

		/// <summary>
		/// The events the grid tells the server of; the state changed already.
		/// </summary>
		public void SelectionChanged()
		{
		}

		public void CurrentCellMoved()
		{
		}

		public void ContextMenu()
		{
			OpenContextMenu();
		}

		/// <summary>
		/// Chooses an item of the open context menu by its function code.
		/// </summary>
		public void SelectMenuItem(string Id)
		{
			SelectContextMenuItem(Id);
		}

		public void SelectMenuItemByText(string Text)
		{
			SelectContextMenuItemByText(Text);
		}

		public string GetCellValue(int Row, string Column)
		{
			CheckRow(Row);
			return ((string[])rows[Row])[this.Column(Column).Index];
		}

		public string GetCellType(int Row, string Column)
		{
			CheckRow(Row);
			return this.Column(Column).CellType;
		}

		public bool GetCellCheckBoxChecked(int Row, string Column)
		{
			if (GetCellType(Row, Column) != "Checkbox")
			{
				throw new COMException("The cell " + Row + "," + Column + " of " + Id + " is no check box");
			}
			return GetCellValue(Row, Column) == "X";
		}

		public int GetCellMaxLength(int Row, string Column)
		{
			CheckRow(Row);
			return this.Column(Column).MaxLength;
		}

		public bool GetCellChangeable(int Row, string Column)
		{
			CheckRow(Row);
			return this.Column(Column).Changeable;
		}

		/// <summary>
		/// The column's place among those shown, from 1.
		/// </summary>
		public int GetColumnPosition(string Column)
		{
			return order.IndexOf(this.Column(Column)) + 1;
		}

		public string GetDisplayedColumnTitle(string Column)
		{
			return this.Column(Column).Title;
		}

		public string GetColumnName(string Title)
		{
			foreach (GridViewColumn column in order)
			{
				if (column.Title == Title)
				{
					return column.Name;
				}
			}
			throw new COMException(Id + " has no column titled " + Title);
		}

		public void ModifyCell(int Row, string Column, string Value)
		{
			GridViewColumn column = ChangeableColumn(Row, Column);
			if (column.MaxLength > 0 && Value.Length > column.MaxLength)
			{
				throw new COMException("The value is longer than the " + column.MaxLength + " characters of column " + Column);
			}
			((string[])rows[Row])[column.Index] = Value;
		}

		public void ModifyCheckBox(int Row, string Column, bool Checked)
		{
			GridViewColumn column = ChangeableColumn(Row, Column);
			if (column.CellType != "Checkbox")
			{
				throw new COMException("The cell " + Row + "," + Column + " of " + Id + " is no check box");
			}
			((string[])rows[Row])[column.Index] = Checked ? "X" : "";
		}

		/// <summary>
		/// Inserts an empty row at each of the rows given.
		/// </summary>
		public void InsertRows(string Rows)
		{
			foreach (int row in RowList(Rows, rows.Count))
			{
				rows.Insert(row, new string[columns.Count]);
				Fill((string[])rows[row]);
			}
			RowsChanged();
		}

		public void DeleteRows(string Rows)
		{
			ArrayList list = RowList(Rows);
			list.Reverse();
			foreach (int row in list)
			{
				rows.RemoveAt(row);
			}
			RowsChanged();
		}

		/// <summary>
		/// Puts a copy of each of the rows given below it.
		/// </summary>
		public void DuplicateRows(string Rows)
		{
			ArrayList list = RowList(Rows);
			list.Reverse();
			foreach (int row in list)
			{
				rows.Insert(row + 1, ((string[])rows[row]).Clone());
			}
			RowsChanged();
		}

		/// <summary>
		/// Moves the rows FromRow to ToRow before the row DestRow.
		/// </summary>
		public void MoveRows(int FromRow, int ToRow, int DestRow)
		{
			CheckRow(FromRow);
			CheckRow(ToRow);
			if (FromRow > ToRow || DestRow < 0 || DestRow > rows.Count || (DestRow > FromRow && DestRow <= ToRow))
			{
				throw new COMException("Rows " + FromRow + "-" + ToRow + " of " + Id + " cannot be moved before row " + DestRow);
			}
			ArrayList block = new ArrayList(rows.GetRange(FromRow, ToRow - FromRow + 1));
			rows.RemoveRange(FromRow, block.Count);
			rows.InsertRange(DestRow > ToRow ? DestRow - block.Count : DestRow, block);
			RowsChanged();
		}

		public void PressToolbarButton(string Id)
		{
			// Only a CheckBox button changes (its Checked flips); no function code goes to the
			// server, unlike SAP GUI, where pressing a toolbar button sends its function code.
			GridViewButton button = Button(Id);
			if (button.ButtonType == "CheckBox")
			{
				button.Checked = !button.Checked;
			}
		}

		/// <summary>
		/// Opens the menu of a ButtonAndMenu or Menu button.
		/// </summary>
		public void PressToolbarContextButton(string Id)
		{
			GridViewButton button = Button(Id);
			if (button.ButtonType != "ButtonAndMenu" && button.ButtonType != "Menu")
			{
				throw new COMException("The toolbar button " + Id + " of " + this.Id + " has no menu");
			}
			openMenu = button;
		}

		/// <summary>
		/// Chooses an item of the toolbar menu that is open, which closes it.
		/// </summary>
		public void SelectToolbarMenuItem(string Id)
		{
			// Id is ignored: any text is taken, and the call only closes the open menu, unlike SAP
			// GUI, which chooses the item with that function code.
			if (openMenu == null)
			{
				throw new COMException("No toolbar menu of " + this.Id + " is open");
			}
			openMenu = null;
		}

		public string GetToolbarButtonId(int ButtonPos)
		{
			return ButtonAt(ButtonPos).Id;
		}

		public string GetToolbarButtonText(int ButtonPos)
		{
			return ButtonAt(ButtonPos).Text;
		}

		public string GetToolbarButtonTooltip(int ButtonPos)
		{
			return ButtonAt(ButtonPos).Tooltip;
		}

		public string GetToolbarButtonType(int ButtonPos)
		{
			return ButtonAt(ButtonPos).ButtonType;
		}

		public bool GetToolbarButtonEnabled(int ButtonPos)
		{
			return ButtonAt(ButtonPos).Enabled;
		}

		public bool GetToolbarButtonChecked(int ButtonPos)
		{
			return ButtonAt(ButtonPos).Checked;
		}

		private GridViewColumn Column(string name)
		{
			foreach (GridViewColumn column in columns)
			{
				if (column.Name == name)
				{
					return column;
				}
			}
			throw new COMException(Id + " has no column " + name);
		}

		private GridViewColumn ChangeableColumn(int row, string name)
		{
			CheckRow(row);
			GridViewColumn column = Column(name);
			if (!column.Changeable)
			{
				throw new COMException("The column " + name + " of " + Id + " cannot be changed");
			}
			return column;
		}

		private GridViewButton Button(string id)
		{
			foreach (GridViewButton button in buttons)
			{
				if (button.Id == id)
				{
					if (!button.Enabled)
					{
						throw new COMException("The toolbar button " + id + " of " + Id + " is disabled");
					}
					return button;
				}
			}
			throw new COMException(Id + " has no toolbar button " + id);
		}

		private GridViewButton ButtonAt(int position)
		{
			if (position < 0 || position >= buttons.Count)
			{
				throw new COMException(Id + " has no toolbar button at " + position);
			}
			return (GridViewButton)buttons[position];
		}

		private void CheckRow(int row)
		{
			if (row < 0 || row >= rows.Count)
			{
				throw new COMException(Id + " has no row " + row);
			}
		}

		private void CheckCurrentCell()
		{
			if (currentRow < 0)
			{
				throw new COMException(Id + " has no current cell");
			}
		}

		private void Fill(string[] values)
		{
			for (int i = 0; i < values.Length; i++)
			{
				values[i] = "";
			}
		}

		/// <summary>
		/// After rows were added, removed or moved: the selection no longer means the same rows.
		/// </summary>
		private void RowsChanged()
		{
			selectedRows.Clear();
			selectedCells.Clear();
			if (currentRow >= rows.Count)
			{
				currentRow = rows.Count - 1;
			}
			if (firstRow >= rows.Count)
			{
				firstRow = Math.Max(0, rows.Count - 1);
			}
		}

		private ArrayList RowList(string text)
		{
			return RowList(text, rows.Count - 1);
		}

		/// <summary>
		/// The rows of a text such as "1,3-5", in ascending order; none may be above the last.
		/// </summary>
		private ArrayList RowList(string text, int last)
		{
			ArrayList list = new ArrayList();
			foreach (string part in text.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] range = part.Split('-');
				int from = int.Parse(range[0].Trim());
				int to = range.Length > 1 ? int.Parse(range[1].Trim()) : from;
				for (int row = from; row <= to; row++)
				{
					if (row < 0 || row > last)
					{
						throw new COMException(Id + " has no row " + row);
					}
					if (!list.Contains(row))
					{
						list.Add(row);
					}
				}
			}
			list.Sort();
			return list;
		}

		private static string RowsText(ArrayList list)
		{
			StringBuilder text = new StringBuilder();
			for (int i = 0; i < list.Count; i++)
			{
				int from = (int)list[i];
				while (i + 1 < list.Count && (int)list[i + 1] == (int)list[i] + 1)
				{
					i++;
				}
				text.Append(text.Length > 0 ? "," : "").Append(from);
				if ((int)list[i] != from)
				{
					text.Append("-").Append((int)list[i]);
				}
			}
			return text.ToString();
		}
	}
}
