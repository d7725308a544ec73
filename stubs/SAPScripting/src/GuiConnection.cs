// Stand-in for SAP GUI Scripting: a connection to an SAP system.
namespace Interop.SAPScripting
{
	/// <summary>
	/// A connection, /app/con[n]: its sessions and how it was opened.
	/// </summary>
	public interface GuiConnection : GuiContainer
	{
		GuiComponentCollection Sessions { get; }

		bool DisabledByServer { get; }

		string Description { get; }

		string ConnectionString { get; }

		void CloseSession(string Id);
	}
}
