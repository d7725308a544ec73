// Stand-in for SAP GUI Scripting: a window of a session.
namespace Interop.SAPScripting
{
	/// <summary>
	/// A main or modal window: its handle, window state, focus and virtual keys.
	/// </summary>
	public interface GuiFrameWindow : GuiVContainer
	{
		int Handle { get; }

		bool Iconic { get; }

		bool ElementVisualizationMode { get; set; }

		int WorkingPaneWidth { get; }

		int WorkingPaneHeight { get; }

		GuiVComponent SystemFocus { get; }

		GuiVComponent GuiFocus { get; }

		void MoveWindow(int X, int Y, int Width, int Height);

		void Maximize();

		void Iconify();

		void Restore();

		void Close();

		bool IsVKeyAllowed(int VKey);

		void SendVKey(int VKey);

		string HardCopy(string Filename);

		int ShowMessageBox(string Title, string Text, int MsgIcon, int MsgType);
	}
}
