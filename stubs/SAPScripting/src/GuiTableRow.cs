// Stand-in for SAP GUI Scripting: a row of a table control.
namespace Interop.SAPScripting
{
	/// <summary>
	/// A row of a table control, a collection of its cells while it is visible.
	/// </summary>
	public interface GuiTableRow : GuiComponentCollection
	{
		bool Selected { get; set; }
	}
}
