// Stand-in for SAP GUI Scripting: a cell of a table control.
using System.Collections;

namespace Interop.SAPScripting
{
	/// <summary>
	/// A table control's cell at a column and a visible row: its text is the value in the table's
	/// row now shown there, and its place follows the visible columns and the row height.
	/// </summary>
	public class TableCellField : GuiTextFieldClass
	{
		private GuiTableControlClass table;
		private GuiTableColumnClass column;
		private int row;

		internal TableCellField(GuiTableControlClass table, GuiTableColumnClass column, int row) : base(column.Get("Type", "GuiTextField"))
		{
			this.table = table;
			this.column = column;
			this.row = row;
			Owner = table;
			foreach (string name in new string[] { "Changeable", "MaxLength", "Numerical", "Required", "Tooltip" })
			{
				if (column.Attributes.ContainsKey(name))
				{
					Attributes[name] = column.Attributes[name];
				}
			}
		}

		internal override string IdPart
		{
			get { return column.CellIdPart + "[" + table.ColumnList.IndexOf(column) + "," + row + "]"; }
		}

		internal override string Value
		{
			get { return ((string[])table.Data[table.FirstRow + row])[column.DataIndex]; }
			set { ((string[])table.Data[table.FirstRow + row])[column.DataIndex] = value; }
		}

		public override int Left
		{
			get
			{
				int left = 0;
				for (int position = table.FirstColumn; position < table.ColumnList.IndexOf(column); position++)
				{
					left += ((GuiTableColumnClass)table.ColumnList[position]).Width;
				}
				return left;
			}
		}

		/// <summary>
		/// Below the header line and the rows above.
		/// </summary>
		public override int Top
		{
			get { return (row + 1) * table.GetInt("RowHeight", 0); }
		}

		public override int Width
		{
			get { return column.Width; }
		}

		public override int Height
		{
			get { return table.GetInt("RowHeight", 0); }
		}
	}
}
