// Stand-in for SAP GUI Scripting: a table control (a dynpro step loop with columns and rows).
namespace Interop.SAPScripting
{
	/// <summary>
	/// A table control: its columns, visible rows, selection modes and scrollbars.
	/// </summary>
	public interface GuiTableControl : GuiVContainer
	{
		GuiCollection Columns { get; }

		GuiCollection Rows { get; }

		int ColSelectMode { get; }

		int RowSelectMode { get; }

		GuiScrollbar VerticalScrollbar { get; }

		GuiScrollbar HorizontalScrollbar { get; }

		GuiTableRow GetAbsoluteRow(int Row);

		void ReorderTable(string Permutation);

		void ConfigureLayout();

		void SelectAllColumns();

		void DeselectAllColumns();
	}
}
