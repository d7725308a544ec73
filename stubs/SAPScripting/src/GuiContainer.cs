// Stand-in for SAP GUI Scripting: a component holding others.
namespace Interop.SAPScripting
{
	/// <summary>
	/// A component with children, which it can search by Id.
	/// </summary>
	public interface GuiContainer : GuiComponent
	{
		GuiComponentCollection Children { get; }

		GuiComponent FindById(string Id, object Raise);
	}
}
