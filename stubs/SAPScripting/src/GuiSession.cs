// Stand-in for SAP GUI Scripting: a session (one SAP GUI window set of a connection).
namespace Interop.SAPScripting
{
	/// <summary>
	/// A session, /app/con[n]/ses[m]: its windows, whether it records, and its events.
	/// </summary>
	public interface GuiSession : GuiContainer
	{
		GuiFrameWindow ActiveWindow { get; }

		bool Record { get; set; }

		bool Busy { get; }

		event GuiSession_ChangeEventHandler Change;

		event GuiSession_DestroyEventHandler Destroy;
	}
}
