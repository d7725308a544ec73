// Stand-in for SAP GUI Scripting: the handler of a session's Destroy event.
namespace Interop.SAPScripting
{
	/// <summary>
	/// Called when the session has been closed.
	/// </summary>
	public delegate void GuiSession_DestroyEventHandler(GuiSession Session);
}
