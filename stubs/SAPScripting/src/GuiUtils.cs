// Stand-in for SAP GUI Scripting: the utilities object of the application.
namespace Interop.SAPScripting
{
	/// <summary>
	/// The application's utilities object (its file and message box helpers are not used here).
	/// </summary>
	public interface GuiUtils
	{
	}
}
