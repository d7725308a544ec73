// Stand-in for SAP GUI Scripting: a scrollbar of a user area or table control.
namespace Interop.SAPScripting
{
	/// <summary>
	/// A scrollbar: its range, page size and position.
	/// </summary>
	public interface GuiScrollbar
	{
		int Position { get; set; }

		int Maximum { get; }

		int Minimum { get; }

		int PageSize { get; }
	}
}
