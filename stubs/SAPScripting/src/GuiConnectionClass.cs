// Stand-in for SAP GUI Scripting: a connection to an SAP system (/app/con[n]).
using System.Runtime.InteropServices;

namespace Interop.SAPScripting
{
	/// <summary>
	/// A connection: its sessions and its Description and ConnectionString attributes.
	/// </summary>
	public class GuiConnectionClass : GuiContainerClass, GuiConnection
	{
		internal int SessionsOpened;

		internal GuiConnectionClass() : base("GuiConnection")
		{
		}

		public GuiComponentCollection Sessions
		{
			get { return Children; }
		}

		public bool DisabledByServer
		{
			get { return GetBool("DisabledByServer", false); }
		}

		public string Description
		{
			get { return Get("Description", ""); }
		}

		public string ConnectionString
		{
			get { return Get("ConnectionString", ""); }
		}

		/// <summary>
		/// Closes the session with the Id.
		/// </summary>
		public void CloseSession(string Id)
		{
			GuiSessionClass session = Resolve(Id) as GuiSessionClass;
			if (session == null)
			{
				throw new COMException(this.Id + " has no session " + Id);
			}
			session.Close();
		}
	}
}
