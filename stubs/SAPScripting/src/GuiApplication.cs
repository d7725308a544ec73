// Stand-in for SAP GUI Scripting: the application (SAP Logon's scripting engine).
namespace Interop.SAPScripting
{
	/// <summary>
	/// The root of the tree, /app: its connections, version and history.
	/// </summary>
	public interface GuiApplication : GuiContainer
	{
		GuiComponentCollection Connections { get; }

		int MajorVersion { get; }

		int MinorVersion { get; }

		int Revision { get; }

		int Patchlevel { get; }

		bool NewVisualDesign { get; }

		GuiUtils Utils { get; }

		bool HistoryEnabled { get; set; }

		GuiConnection OpenConnection(string Description, bool Sync, bool Raise);

		GuiConnection OpenConnectionByConnectionString(string ConnectString, bool Sync, bool Raise);

		bool AddHistoryEntry(string Fieldname, string Value);

		bool DropHistory();
	}
}
