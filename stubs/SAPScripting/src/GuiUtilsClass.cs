// Stand-in for SAP GUI Scripting: the application's utilities object.
namespace Interop.SAPScripting
{
	/// <summary>
	/// The utilities object the application hands out (its helpers are not used here).
	/// </summary>
	public class GuiUtilsClass : GuiUtils
	{
		internal GuiUtilsClass()
		{
		}
	}
}
