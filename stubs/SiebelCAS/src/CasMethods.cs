// Stand-in for Siebel Test Automation (CAS): the CAS methods, by name and class.
using System.Collections.Generic;

namespace Interop.cascomLib
{
	/// <summary>
	/// Does a CAS method on an object: the ones of every class (GetChildren, GetProperty,
	/// GetProperties, GetTextData), of containers (GetClassCount, GetRepositoryNameByIndex and
	/// GetRepositoryName of their shown children of a class), of the application and view; the
	/// others by the object's class.
	/// </summary>
	internal static class CasMethods
	{
		internal static object Invoke(SiebelApplication app, SiebelObject o, string method, CasArguments a)
		{
			switch (method)
			{
				case "GetChildren":
					a.Count(0);
					return app.Live(o).ConvertAll<string>(app.Ods).ToArray();
				case "GetProperty":
					a.Count(1);
					return ObjectProperties.Get(app, o, a.String(0));
				case "GetProperties":
					return ObjectProperties.Table(app, o, a.Strings());
				case "GetTextData":
					a.Count(0);
					return ObjectProperties.TextData(app, o);
			}
			if (ClassTable.HasMethod(o.ClassName, "GetClassCount"))
			{
				switch (method)
				{
					case "GetClassCount":
						a.Count(1);
						return OfClass(app, o, a.String(0)).Count;
					case "GetRepositoryNameByIndex":
						a.Count(2);
						List<SiebelObject> children = OfClass(app, o, a.String(0));
						int index = a.Int(1);
						if (index < 0 || index >= children.Count)
						{
							throw new CasException(CasException.InvalidArgValue, "The " + o + " shows no " + a.String(0) + " " + index + "; it shows " + children.Count);
						}
						return children[index].RepositoryName;
					case "GetRepositoryName":
						a.Count(2);
						string uiName = a.String(1);
						SiebelObject child = OfClass(app, o, a.String(0)).Find(delegate (SiebelObject c) { return c.UIName == uiName; });
						if (child == null)
						{
							throw new CasException(CasException.InvalidArgValue, "The " + o + " shows no " + a.String(0) + " \"" + uiName + "\"");
						}
						return child.RepositoryName;
				}
			}
			switch (o.ClassName)
			{
				case "SiebApplication":
					return Application(app, method, a);
				case "SiebView":
					a.Count(0);
					return method == "AppletCount" ? (object)o.ChildrenOf("SiebApplet").Count : o.Active == null ? "" : o.Active.RepositoryName;
				case "SiebList":
					return ListMethods.Invoke(app, o, method, a);
				case "SiebTree":
					return TreeMethods.Invoke(o, method, a);
				case "SiebPicklist":
				case "SiebPDQ":
				case "SiebMenu":
				case "SiebPageTabs":
				case "SiebScreenViews":
				case "SiebThreadbar":
				case "SiebToolbar":
				case "SiebCommunicationsToolbar":
				case "SiebViewApplets":
					return ItemMethods.Invoke(app, o, method, a);
				case "SiebTaskUIPane":
				case "SiebTaskLink":
				case "SiebTaskAssistant":
					return TaskMethods.Invoke(app, o, method, a);
				default:
					return ControlMethods.Invoke(app, o, method, a);
			}
		}

		/// <summary>
		/// The application's own methods: its accelerators (done on the active applet), Sync (the
		/// stand-in has nothing pending), the last error, the timeout, and the time and number of
		/// the user's and test's actions.
		/// </summary>
		private static object Application(SiebelApplication app, string method, CasArguments a)
		{
			a.Count(method == "ProcessKeyboardAccelerator" || method == "SetTimeOut" ? 1 : 0);
			switch (method)
			{
				case "ProcessKeyboardAccelerator":
					return Actions.Accelerator(app, a.String(0), app.ActiveApplet);
				case "Sync":
					return null;
				case "GetLastErrorCode":
					return app.LastErrorCode;
				case "GetLastErrorMessage":
					return app.LastErrorMessage;
				case "SetTimeOut":
					int seconds = a.Int(0);
					if (seconds < 0)
					{
						throw new CasException(CasException.InvalidArgValue, "A timeout is no less than 0 seconds, not " + seconds);
					}
					app.Timeout = seconds;
					return seconds;
				case "GetLastOpTime":
					return app.LastOpTime;
				case "GetBusyTime":
					return app.BusyTime;
				case "GetLastOpId":
					return app.LastOpId;
				default:
					return app.Root.Attribute("SessionId", "");
			}
		}

		private static List<SiebelObject> OfClass(SiebelApplication app, SiebelObject o, string className)
		{
			return app.Live(o).FindAll(delegate (SiebelObject c) { return c.ClassName == className; });
		}
	}
}
