// Stand-in for SAP GUI Scripting: the dual interface of a shell (an ActiveX control in the screen).
namespace Interop.SAPScripting
{
	/// <summary>
	/// A shell: a control such as a grid view or a tree, told apart by its SubType.
	/// </summary>
	public interface ISapShell : GuiVContainer
	{
		string SubType { get; }

		int Handle { get; }

		object CurrentContextMenu { get; }

		void SelectContextMenuItem(string FunctionCode);

		void SelectContextMenuItemByText(string Text);

		void SelectContextMenuItemByPosition(string PositionDesc);
	}
}
