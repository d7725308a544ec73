// Stand-in for SAP GUI Scripting: a tab of a tab strip.
namespace Interop.SAPScripting
{
	/// <summary>
	/// A tab page; only the selected tab of a strip shows its children.
	/// </summary>
	public interface GuiTab : GuiVContainer
	{
		void Select();

		void ScrollToLeft();
	}
}
