// Stand-in for SAP GUI Scripting: the coclass interface of a component.
namespace Interop.SAPScripting
{
	/// <summary>
	/// A component of the SAP GUI Scripting tree (the coclass interface over ISapComponentTarget).
	/// </summary>
	public interface GuiComponent : ISapComponentTarget
	{
	}
}
