// Stand-in for SAP GUI Scripting: the cells of an APO grid shell, read as its indexed property CellValue.
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Interop.SAPScripting
{
	/// <summary>
	/// The cells of an APO grid: its rows of values (row lines) and the formats of each row's
	/// cells (a format line after the row), addressed by column and row from 0. The values are
	/// read as SAP's indexed property CellValue (get_CellValue); the grid's other indexed property
	/// stands in APOGridCellFormats, as a class names one indexed property.
	/// </summary>
	public class APOGridCellValues : GuiShellClass
	{
		internal ArrayList Rows = new ArrayList();
		internal ArrayList Formats = new ArrayList();

		internal APOGridCellValues()
		{
		}

		internal override void AddData(string[] fields)
		{
			if (fields[0] == "row" || fields[0] == "format")
			{
				string[] values = new string[fields.Length - 1];
				System.Array.Copy(fields, 1, values, 0, values.Length);
				if (fields[0] == "row")
				{
					Rows.Add(values);
					Formats.Add(new string[values.Length]);
				}
				else
				{
					Formats[Formats.Count - 1] = values;
				}
			}
			else
			{
				base.AddData(fields);
			}
		}

		[IndexerName("CellValue")]
		public string this[int Column, int Row]
		{
			get
			{
				CheckCell(Column, Row);
				return ((string[])Rows[Row])[Column];
			}
		}

		internal void CheckCell(int column, int row)
		{
			if (row < 0 || row >= Rows.Count || column < 0 || column >= ((string[])Rows[row]).Length)
			{
				throw new COMException(Id + " has no cell " + column + "," + row);
			}
		}
	}
}
