// Stand-in for SAP GUI Scripting: a push button.
namespace Interop.SAPScripting
{
	/// <summary>
	/// A push button: pressing it (while changeable) sends the screen to the server.
	/// </summary>
	public class GuiButtonClass : GuiVComponentClass
	{
		internal GuiButtonClass() : base("GuiButton")
		{
		}

		public void Press()
		{
			CheckChangeable();
			Session.Roundtrip();
		}
	}
}
