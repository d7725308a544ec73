// Stand-in for SAP GUI Scripting: the coclass interface of a shell.
namespace Interop.SAPScripting
{
	/// <summary>
	/// A shell (the coclass interface over ISapShell).
	/// </summary>
	public interface GuiShell : ISapShell
	{
	}
}
