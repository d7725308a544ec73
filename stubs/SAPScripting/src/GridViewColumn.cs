// Stand-in for SAP GUI Scripting: a column of a grid view.
using System.Collections;
using System.Globalization;

namespace Interop.SAPScripting
{
	/// <summary>
	/// A grid view column: its name, title, cell type (Normal, Checkbox or Button), whether its
	/// cells can be changed, their maximum length and the column's width.
	/// </summary>
	internal class GridViewColumn
	{
		internal string Name;
		internal int Index;
		internal string Title;
		internal string CellType;
		internal bool Changeable;
		internal int MaxLength;
		internal int Width;

		internal GridViewColumn(string name, int index, Hashtable attributes)
		{
			Name = name;
			Index = index;
			Title = attributes.ContainsKey("Title") ? (string)attributes["Title"] : name;
			CellType = attributes.ContainsKey("Type") ? (string)attributes["Type"] : "Normal";
			Changeable = attributes.ContainsKey("Changeable") && bool.Parse((string)attributes["Changeable"]);
			MaxLength = attributes.ContainsKey("MaxLength") ? int.Parse((string)attributes["MaxLength"], CultureInfo.InvariantCulture) : 0;
			Width = attributes.ContainsKey("Width") ? int.Parse((string)attributes["Width"], CultureInfo.InvariantCulture) : 0;
		}
	}
}
