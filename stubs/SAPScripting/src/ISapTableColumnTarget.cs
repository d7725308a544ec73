// Stand-in for SAP GUI Scripting: the dual interface of a table control's column.
namespace Interop.SAPScripting
{
	/// <summary>
	/// A column of a table control: its title, width and selection.
	/// </summary>
	public interface ISapTableColumnTarget : GuiComponentCollection
	{
		string Title { get; }

		bool Selected { get; set; }

		int Width { get; set; }

		bool Fixed { get; }
	}
}
