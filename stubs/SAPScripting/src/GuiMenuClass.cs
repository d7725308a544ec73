// Stand-in for SAP GUI Scripting: a menu of a window's menu bar.
namespace Interop.SAPScripting
{
	/// <summary>
	/// A menu, below the menu bar (mbar) or below another menu: selecting one with menus below it
	/// opens it; selecting an item sends its function code (attribute FunctionCode) to the server
	/// as the command field does, unless the item is disabled (Changeable=false).
	/// </summary>
	public class GuiMenuClass : GuiVContainerClass
	{
		internal GuiMenuClass() : base("GuiMenu")
		{
		}

		public void Select()
		{
			CheckChangeable();
			if (Items.Count == 0)
			{
				Session.SendCommand(Get("FunctionCode", ""));
			}
		}
	}
}
