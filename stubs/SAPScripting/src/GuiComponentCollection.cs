// Stand-in for SAP GUI Scripting: a collection of components.
namespace Interop.SAPScripting
{
	/// <summary>
	/// A read-only collection of components, such as a container's children.
	/// </summary>
	public interface GuiComponentCollection : ISapCollectionTarget
	{
	}
}
