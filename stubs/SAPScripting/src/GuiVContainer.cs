// Stand-in for SAP GUI Scripting: a visual container.
namespace Interop.SAPScripting
{
	/// <summary>
	/// A visual component with children, which it can search by Id, name and type.
	/// </summary>
	public interface GuiVContainer : GuiVComponent, GuiContainer
	{
		GuiComponent FindByName(string Name, string Type);

		GuiComponent FindByNameEx(string Name, int Type);

		GuiComponentCollection FindAllByName(string Name, string Type);

		GuiComponentCollection FindAllByNameEx(string Name, int Type);
	}
}
