// Stand-in for SAP GUI Scripting: a shell (an ActiveX control on a screen).
namespace Interop.SAPScripting
{
	/// <summary>
	/// What every shell has: its SubType and its window handle.
	/// </summary>
	public class GuiShellClass : GuiVContainerClass, GuiShell
	{
		internal GuiShellClass() : base("GuiShell")
		{
		}

		public string SubType
		{
			get { return Get("SubType", ""); }
		}

		public int Handle
		{
			get { return GetInt("Handle", 0); }
		}
	}
}
