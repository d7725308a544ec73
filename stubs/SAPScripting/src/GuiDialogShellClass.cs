// Stand-in for SAP GUI Scripting: a dialog shell (a window of its own over a window).
namespace Interop.SAPScripting
{
	/// <summary>
	/// A dialog shell: a frame window below a window, moved and sized as a window is, with a
	/// title.
	/// </summary>
	public class GuiDialogShellClass : GuiFrameWindowClass
	{
		internal GuiDialogShellClass() : base("GuiDialogShell")
		{
		}

		public string Title
		{
			get { return Get("Title", ""); }
		}
	}
}
