using System;
using System.Collections;
using System.Reflection;
using Interop.SAPScripting;

namespace Rational.Test.Ft.Domain.SAP
{
	/// <summary>
	/// Proxy over a GuiSession: the container of a connection's windows, through which the
	/// domain finds its objects by Id path and by screen position.
	/// </summary>
	public class SAPGuiSessionProxy : SAPGuiContainerProxy
	{
		protected const string PROPERTY_BUSY = "Busy";

		public SAPGuiSessionProxy(SAPTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
		{
		}

		public override string GetTestObjectClassName()
		{
			return "SAPGuiSessionTestObject";
		}

		public override object GetProperty(string propertyName)
		{
			if (propertyName == PROPERTY_BUSY)
				return ((GuiSession)theTestObject).Busy;
			return base.GetProperty(propertyName);
		}

		public ProxyTestObject FindById(string id)
		{
			return FindById(id, true);
		}

		/// <summary>
		/// The proxy of the innermost component at that screen point, or null.
		/// </summary>
		public ProxyTestObject FindByPosition(int x, int y)
		{
			return domain.GetProxy(Invoke("FindByPosition", null, new object[] { x, y, false }), channel);
		}

		public void CreateSession()
		{
			Invoke("CreateSession", null, new object[0]);
		}

		public void SendCommand(string command)
		{
			Invoke("SendCommand", null, new object[] { command });
		}

		public void StartTransaction(string transaction)
		{
			Invoke("StartTransaction", null, new object[] { transaction });
		}

		public void EndTransaction()
		{
			Invoke("EndTransaction", null, new object[0]);
		}

		public string GetVKeyDescription(int vKey)
		{
			return (string)Invoke("GetVKeyDescription", null, new object[] { vKey });
		}

		/// <summary>
		/// The properties of the session's information (its Info), by name.
		/// </summary>
		public Hashtable GetSessionInfo()
		{
			object info = Invoke("get_Info");
			Hashtable properties = new Hashtable();
			foreach (string name in new[] { "SystemName", "Client", "User", "Language", "Transaction", "Program", "ScreenNumber", "SessionNumber" })
				properties[name] = info.GetType().InvokeMember(name, BindingFlags.GetProperty, null, info, null);
			return properties;
		}
	}
}
