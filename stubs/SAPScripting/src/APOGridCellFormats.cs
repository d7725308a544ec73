// Stand-in for SAP GUI Scripting: an APO grid shell's indexed property CellFormat.
using System.Runtime.CompilerServices;

namespace Interop.SAPScripting
{
	/// <summary>
	/// The formats of an APO grid's cells, read as SAP's indexed property CellFormat
	/// (get_CellFormat); "" where the session gives none.
	/// </summary>
	public class APOGridCellFormats : APOGridCellValues
	{
		internal APOGridCellFormats()
		{
		}

		[IndexerName("CellFormat")]
		public new string this[int Column, int Row]
		{
			get
			{
				CheckCell(Column, Row);
				string[] formats = (string[])Formats[Row];
				return Column < formats.Length ? formats[Column] ?? "" : "";
			}
		}
	}
}
