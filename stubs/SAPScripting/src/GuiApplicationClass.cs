// Stand-in for SAP GUI Scripting: the application, SAP Logon's scripting engine (/app).
using System.Collections;
using System.Runtime.InteropServices;

namespace Interop.SAPScripting
{
	/// <summary>
	/// The root of the in-memory SAP GUI: its connections, version (attributes MajorVersion,
	/// MinorVersion, Revision, Patchlevel), screen size (ScreenWidth, ScreenHeight, where windows
	/// maximize) and input history. The systems it can connect to are the connections of
	/// session.txt: opening one again builds it anew from its lines.
	/// </summary>
	public class GuiApplicationClass : GuiContainerClass, GuiApplication, _Dsapfewse
	{
		internal ArrayList Systems = new ArrayList();
		private Hashtable history = new Hashtable();
		private GuiUtilsClass utils = new GuiUtilsClass();
		private int connectionsOpened;

		internal GuiApplicationClass() : base("GuiApplication")
		{
		}

		public GuiComponentCollection Connections
		{
			get { return Children; }
		}

		public int MajorVersion
		{
			get { return GetInt("MajorVersion", 0); }
		}

		public int MinorVersion
		{
			get { return GetInt("MinorVersion", 0); }
		}

		public int Revision
		{
			get { return GetInt("Revision", 0); }
		}

		public int Patchlevel
		{
			get { return GetInt("Patchlevel", 0); }
		}

		public bool NewVisualDesign
		{
			get { return GetBool("NewVisualDesign", false); }
		}

		public GuiUtils Utils
		{
			get { return utils; }
		}

		public bool HistoryEnabled
		{
			get { return GetBool("HistoryEnabled", false); }
			set { Set("HistoryEnabled", value); }
		}

		/// <summary>
		/// Opens a new connection to the system with the description: a connection of
		/// session.txt with that Description.
		/// </summary>
		public GuiConnection OpenConnection(string Description, bool Sync, bool Raise)
		{
			return Open("Description", Description, Raise);
		}

		public GuiConnection OpenConnectionByConnectionString(string ConnectString, bool Sync, bool Raise)
		{
			return Open("ConnectionString", ConnectString, Raise);
		}

		/// <summary>
		/// Remembers a value entered in a field, while the history is on.
		/// </summary>
		public bool AddHistoryEntry(string Fieldname, string Value)
		{
			if (!HistoryEnabled)
			{
				return false;
			}
			if (!history.ContainsKey(Fieldname))
			{
				history[Fieldname] = new ArrayList();
			}
			ArrayList values = (ArrayList)history[Fieldname];
			if (!values.Contains(Value))
			{
				values.Add(Value);
			}
			return true;
		}

		public bool DropHistory()
		{
			history.Clear();
			return true;
		}

		internal void Loaded()
		{
			connectionsOpened = Items.Count;
		}

		private GuiConnection Open(string attribute, string value, bool raise)
		{
			foreach (SessionEntry system in Systems)
			{
				if (SessionFile.ReadAttributes(system.Fields, 2)[attribute] as string == value)
				{
					return (GuiConnection)SessionFile.Build(system, this, "con[" + connectionsOpened++ + "]");
				}
			}
			if (raise)
			{
				throw new COMException("SAP Logon knows no system with the " + attribute + " " + value);
			}
			return null;
		}
	}
}
