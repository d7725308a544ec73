// Stand-in for SAP GUI Scripting: a column of a table control.
using System;
using System.Collections;
using System.Globalization;

namespace Interop.SAPScripting
{
	/// <summary>
	/// A table control's column: its cells' name part and type (attribute Type, else
	/// GuiTextField), Title, Width (pixels), Fixed and Selected; as a collection, its visible cells.
	/// </summary>
	public class GuiTableColumnClass : GuiComponentClass, GuiTableColumn
	{
		internal int DataIndex;
		internal string CellIdPart;
		private GuiTableControlClass table;

		internal GuiTableColumnClass(GuiTableControlClass table, int dataIndex, string cellIdPart, Hashtable attributes) : base("GuiTableColumn")
		{
			this.table = table;
			DataIndex = dataIndex;
			CellIdPart = cellIdPart;
			Owner = table;
			Attributes = attributes;
			if (!Attributes.ContainsKey("Name"))
			{
				Set("Name", NameOf(cellIdPart));
			}
		}

		/// <summary>
		/// "columns[n]", n being its position, as scripts reach it (columns.elementAt(n)).
		/// </summary>
		internal override string IdPart
		{
			get { return "columns[" + table.ColumnList.IndexOf(this) + "]"; }
		}

		public string Title
		{
			get { return Get("Title", ""); }
		}

		public bool Selected
		{
			get { return GetBool("Selected", false); }
			set { table.Select(table.ColumnList, this, table.ColSelectMode, value); }
		}

		public int Width
		{
			get { return GetInt("Width", 0); }
			set { Set("Width", value); }
		}

		public bool Fixed
		{
			get { return GetBool("Fixed", false); }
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
			if (table.IsVisible(this))
			{
				for (int row = 0; row < table.VisibleRows; row++)
				{
					cells.Add(table.Cell(this, row));
				}
			}
			return cells;
		}
	}
}
