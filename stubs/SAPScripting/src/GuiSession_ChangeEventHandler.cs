// Stand-in for SAP GUI Scripting: the handler of a session's Change event.
namespace Interop.SAPScripting
{
	/// <summary>
	/// Called while recording, after the user changed a component: CommandArray is an object[] of
	/// commands, each an object[] {type, name, arguments...}.
	/// </summary>
	public delegate void GuiSession_ChangeEventHandler(GuiSession Session, GuiComponent Component, object CommandArray);
}
