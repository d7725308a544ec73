// Stand-in for SAP GUI Scripting: the information about a session.
namespace Interop.SAPScripting
{
	/// <summary>
	/// A session's information: the system, client, user and language it is logged on with and
	/// the transaction, program and screen it is at (the session's attributes).
	/// </summary>
	public class GuiSessionInfoClass
	{
		private GuiSessionClass session;

		internal GuiSessionInfoClass(GuiSessionClass session)
		{
			this.session = session;
		}

		public string SystemName
		{
			get { return session.Get("SystemName", ""); }
		}

		public string Client
		{
			get { return session.Get("Client", ""); }
		}

		public string User
		{
			get { return session.Get("User", ""); }
		}

		public string Language
		{
			get { return session.Get("Language", ""); }
		}

		public string Transaction
		{
			get { return session.Get("Transaction", ""); }
		}

		public string Program
		{
			get { return session.Get("Program", ""); }
		}

		public int ScreenNumber
		{
			get { return session.GetInt("ScreenNumber", 0); }
		}

		/// <summary>
		/// The session's number as SAP GUI shows it, from 1.
		/// </summary>
		public int SessionNumber
		{
			get { return int.Parse(session.IdPart.Substring(4, session.IdPart.Length - 5)) + 1; }
		}
	}
}
