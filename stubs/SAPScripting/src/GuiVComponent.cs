// Stand-in for SAP GUI Scripting: a visual component.
namespace Interop.SAPScripting
{
	/// <summary>
	/// A component shown on the screen: its text, place, size and state.
	/// </summary>
	public interface GuiVComponent : GuiComponent
	{
		string Text { get; set; }

		int Width { get; }

		int Height { get; }

		int ScreenLeft { get; }

		int ScreenTop { get; }

		string Tooltip { get; }

		bool Changeable { get; }

		bool Modified { get; }

		string IconName { get; }

		void SetFocus();

		void ShowContextMenu();

		GuiCollection DumpState(string InnerObject);

		bool Visualize(bool On, string InnerObject);
	}
}
