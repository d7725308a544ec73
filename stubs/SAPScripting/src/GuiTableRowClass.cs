// Stand-in for SAP GUI Scripting: a row of a table control.
using System;
using System.Collections;
using System.Globalization;

namespace Interop.SAPScripting
{
	/// <summary>
	/// A table control's row (by its absolute index): whether it is selected; as a collection,
	/// its cells while it is visible.
	/// </summary>
	public class GuiTableRowClass : GuiComponentClass, GuiTableRow
	{
		private GuiTableControlClass table;
		private int index;

		internal GuiTableRowClass(GuiTableControlClass table, int index) : base("GuiTableRow")
		{
			this.table = table;
			this.index = index;
			Owner = table;
			IdPart = "rows[" + index + "]";
		}

		public bool Selected
		{
			get { return GetBool("Selected", false); }
			set { table.Select(table.RowList, this, table.RowSelectMode, value); }
		}

		public bool Selectable
		{
			get { return table.RowSelectMode != 0; }
		}

		public int Count
		{
			get { return Cells().Count; }
		}

		public int Length
		{
			get { return Cells().Count; }
		}

		public object ElementAt(int Index)
		{
			return Cells()[Index];
		}

		public object Item(object Index)
		{
			return Cells()[Convert.ToInt32(Index, CultureInfo.InvariantCulture)];
		}

		public IEnumerator GetEnumerator()
		{
			return Cells().GetEnumerator();
		}

		private ArrayList Cells()
		{
			ArrayList cells = new ArrayList();
			int row = index - table.FirstRow;
			if (row >= 0 && row < table.VisibleRows)
			{
				for (int column = table.FirstColumn; column < table.FirstColumn + table.VisibleColumns; column++)
				{
					cells.Add(table.Cell((GuiTableColumnClass)table.ColumnList[column], row));
				}
			}
			return cells;
		}
	}
}
