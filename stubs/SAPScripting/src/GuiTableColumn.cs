// Stand-in for SAP GUI Scripting: the coclass interface of a table control's column.
namespace Interop.SAPScripting
{
	/// <summary>
	/// A column of a table control, a collection of its visible cells.
	/// </summary>
	public interface GuiTableColumn : ISapTableColumnTarget
	{
	}
}
