// Stand-in for Siebel Test Automation (CAS): the running Siebel application.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Interop.cascomLib
{
	/// <summary>
	/// The application's objects and where the user is: the screen and view shown (only the
	/// active screen, its active view, a running task's active step and the children of an open
	/// popup are shown, and only shown objects can be named), and the thread bar's items. Names
	/// objects by ODS and by HTML id, and writes the screen dump and the class definitions.
	/// </summary>
	internal class SiebelApplication
	{
		internal readonly SiebelObject Root;
		internal readonly List<SiebelItem> Thread = new List<SiebelItem>();

		/// <summary>
		/// The application's timeout (SetTimeOut, in seconds), the last failed call's error, and
		/// the actions done (their number, the last one's time and all their time, in ms).
		/// </summary>
		internal int Timeout;
		internal int LastErrorCode;
		internal string LastErrorMessage = "";
		internal int Operations;
		internal int LastOpTime;
		internal int BusyTime;

		internal string LastOpId
		{
			get { return Operations == 0 ? "" : Operations.ToString(CultureInfo.InvariantCulture); }
		}

		internal SiebelApplication(SiebelObject root)
		{
			Root = root;
			Start(root);
			if (ActiveView != null)
			{
				GotoView(ActiveView, true);
			}
		}

		internal string Version
		{
			get { return Root.Attribute("Version", ""); }
		}

		internal SiebelObject ActiveScreen
		{
			get { return Root.Active; }
		}

		internal SiebelObject ActiveView
		{
			get { return Root.Active == null ? null : Root.Active.Active; }
		}

		/// <summary>
		/// The active applet of the view shown: the one the toolbar, menu and accelerators act on.
		/// </summary>
		internal SiebelObject ActiveApplet
		{
			get { return ActiveView == null ? null : ActiveView.Active; }
		}

		internal List<SiebelObject> Screens
		{
			get { return Root.ChildrenOf("SiebScreen"); }
		}

		/// <summary>
		/// Whether the object has a popup, whose children are shown only while it is open.
		/// </summary>
		internal static bool HasPopup(SiebelObject o)
		{
			return o.ClassName == "SiebText" || o.ClassName == "SiebCalendar" || o.ClassName == "SiebCalculator" || o.ClassName == "SiebCurrency";
		}

		/// <summary>
		/// The children of an object that are shown now.
		/// </summary>
		internal List<SiebelObject> Live(SiebelObject o)
		{
			List<SiebelObject> live = new List<SiebelObject>();
			if (HasPopup(o) && !o.IsOpen)
			{
				return live;
			}
			foreach (SiebelObject child in o.Children)
			{
				switch (child.ClassName)
				{
					case "SiebScreen":
					case "SiebView":
					case "SiebTask":
					case "SiebTaskStep":
						if (o.Active == child)
						{
							live.Add(child);
						}
						break;
					case "SiebTaskLink":
						if (o.IsOpen)
						{
							live.Add(child);
						}
						break;
					default:
						live.Add(child);
						break;
				}
			}
			return live;
		}

		/// <summary>
		/// The shown object an ODS names: from the application (whose RepositoryName may be left
		/// empty) down, each Obj a shown child of the one around it.
		/// </summary>
		internal SiebelObject Resolve(string ods)
		{
			if (ods == null || ods.Trim().Length == 0)
			{
				throw new CasException(CasException.OdsEmpty, "The ODS is empty");
			}
			XmlDocument doc = new XmlDocument();
			try
			{
				doc.LoadXml(ods);
			}
			catch (XmlException e)
			{
				throw new CasException(CasException.InvalidOds, "The ODS is no XML: " + e.Message);
			}
			XmlElement element = doc.DocumentElement;
			if (element.Name != "Obj" || element.GetAttribute("ClassName") != "SiebApplication")
			{
				throw new CasException(CasException.InvalidOds, "The ODS does not begin with the SiebApplication: " + ods);
			}
			string name = element.GetAttribute("RepositoryName");
			if (name.Length > 0 && name != Root.RepositoryName)
			{
				throw new CasException(CasException.ApplicationNotFound, "The application \"" + name + "\" is not running; \"" + Root.RepositoryName + "\" is");
			}
			SiebelObject o = Root;
			for (element = LastObj(element); element != null; element = LastObj(element))
			{
				string className = element.GetAttribute("ClassName");
				string repositoryName = element.GetAttribute("RepositoryName");
				SiebelObject child = Live(o).Find(delegate (SiebelObject c) { return c.ClassName == className && c.RepositoryName == repositoryName; });
				if (child == null)
				{
					throw new CasException(CasException.InvalidOds, "No " + className + " \"" + repositoryName + "\" is shown in the " + o);
				}
				o = child;
			}
			return o;
		}

		/// <summary>
		/// The shown object a user's path names: repository names from below the application down,
		/// separated by "/" ("Accounts Screen/Account List View/Account List Applet/NewRecord").
		/// </summary>
		internal SiebelObject ResolvePath(string path)
		{
			SiebelObject o = Root;
			foreach (string part in path.Split('/'))
			{
				string name = part.Trim();
				if (name.Length == 0)
				{
					continue;
				}
				SiebelObject child = Live(o).Find(delegate (SiebelObject c) { return c.RepositoryName == name; });
				if (child == null)
				{
					throw new CasException(CasException.InvalidOds, "Nothing named \"" + name + "\" is shown in the " + o);
				}
				o = child;
			}
			return o;
		}

		/// <summary>
		/// The ODS of an object: the Obj of each of its parents from the application, and its own.
		/// </summary>
		internal string Ods(SiebelObject o)
		{
			List<SiebelObject> path = new List<SiebelObject>();
			for (SiebelObject p = o; p != null; p = p.Parent)
			{
				path.Insert(0, p);
			}
			XmlDocument doc = new XmlDocument();
			XmlNode node = doc;
			foreach (SiebelObject p in path)
			{
				node = node.AppendChild(Obj(doc, p));
			}
			return doc.OuterXml;
		}

		/// <summary>
		/// The shown object with an HTML id, or null.
		/// </summary>
		internal SiebelObject FindHtmlId(SiebelObject o, string htmlId)
		{
			if (o.HtmlId == htmlId)
			{
				return o;
			}
			foreach (SiebelObject child in Live(o))
			{
				SiebelObject found = FindHtmlId(child, htmlId);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		/// <summary>
		/// The screen dump of an object: &lt;SiebelObjTree&gt; holding the Obj of each of its parents
		/// and its own, with all its shown descendants; each Obj with its children first and then
		/// its Properties (its class's properties, HtmlId last).
		/// </summary>
		internal string Contents(SiebelObject o)
		{
			XmlDocument doc = new XmlDocument();
			XmlNode node = doc.AppendChild(doc.CreateElement("SiebelObjTree"));
			List<SiebelObject> parents = new List<SiebelObject>();
			for (SiebelObject p = o.Parent; p != null; p = p.Parent)
			{
				parents.Insert(0, p);
			}
			foreach (SiebelObject p in parents)
			{
				node = node.AppendChild(Obj(doc, p));
			}
			AppendTree(doc, node, o);
			return doc.OuterXml;
		}

		/// <summary>
		/// The class definitions: &lt;SiebelObjectsConfig Version=".."&gt; with a Class for each Siebel
		/// class and a Method and Property for each it offers.
		/// </summary>
		internal string Definitions()
		{
			XmlDocument doc = new XmlDocument();
			XmlElement config = (XmlElement)doc.AppendChild(doc.CreateElement("SiebelObjectsConfig"));
			config.SetAttribute("Version", Version);
			foreach (string className in ClassTable.Classes)
			{
				XmlElement element = (XmlElement)config.AppendChild(doc.CreateElement("Class"));
				element.SetAttribute("Name", className);
				foreach (string method in ClassTable.Methods(className))
				{
					((XmlElement)element.AppendChild(doc.CreateElement("Method"))).SetAttribute("Name", method);
				}
				foreach (string property in ClassTable.Properties(className))
				{
					((XmlElement)element.AppendChild(doc.CreateElement("Property"))).SetAttribute("Name", property);
				}
			}
			return doc.OuterXml;
		}

		/// <summary>
		/// Shows a view (and its screen). A new thread begins with it, or it is added to the
		/// thread (unless the thread ends with it already).
		/// </summary>
		internal void GotoView(SiebelObject view, bool newThread)
		{
			Root.Active = view.Parent;
			view.Parent.Active = view;
			if (newThread)
			{
				Thread.Clear();
			}
			if (Thread.Count == 0 || Thread[Thread.Count - 1].Target != view)
			{
				SiebelItem item = new SiebelItem(view.RepositoryName, view.UIName);
				item.Target = view;
				Thread.Add(item);
			}
		}

		/// <summary>
		/// Shows a screen, with the view it showed last, in a new thread.
		/// </summary>
		internal void GotoScreen(SiebelObject screen)
		{
			if (screen.Active == null)
			{
				throw new CasException(CasException.ExecutionFailure, "The " + screen + " has no view");
			}
			GotoView(screen.Active, true);
		}

		/// <summary>
		/// The view with a repository name, of any screen (null if none).
		/// </summary>
		internal SiebelObject FindView(string name)
		{
			foreach (SiebelObject screen in Screens)
			{
				SiebelObject view = screen.ChildrenOf("SiebView").Find(delegate (SiebelObject v) { return v.RepositoryName == name; });
				if (view != null)
				{
					return view;
				}
			}
			return null;
		}

		/// <summary>
		/// The value a control shows: in a list, its column's value in the active row; else its
		/// Text (of a check box: Y, N, or empty when indeterminate).
		/// </summary>
		internal static string Value(SiebelObject o)
		{
			SiebelObject list = o.Parent;
			if (list != null && list.ClassName == "SiebList")
			{
				return list.CurrentRow < 0 ? "" : list.Rows[list.CurrentRow][list.Children.IndexOf(o)];
			}
			return o.Attribute("Text", "");
		}

		internal static void SetValue(SiebelObject o, string value)
		{
			SiebelObject list = o.Parent;
			if (list != null && list.ClassName == "SiebList")
			{
				if (list.CurrentRow < 0)
				{
					throw new CasException(CasException.ExecutionFailure, "The " + list + " has no active row");
				}
				list.Rows[list.CurrentRow][list.Children.IndexOf(o)] = value;
			}
			else
			{
				o.Attributes["Text"] = value;
			}
		}

		/// <summary>
		/// The user acts on an object in an applet: the applet's active control becomes the
		/// applet's child it is in, and the applet becomes its view's (or task step's) active one.
		/// </summary>
		internal static void Focus(SiebelObject o)
		{
			SiebelObject child = o;
			SiebelObject applet = o.Parent;
			while (applet != null && applet.ClassName != "SiebApplet")
			{
				child = applet;
				applet = applet.Parent;
			}
			if (applet == null)
			{
				return;
			}
			applet.ActiveControl = child.RepositoryName;
			if (applet.Parent.ClassName == "SiebView" || applet.Parent.ClassName == "SiebTaskStep")
			{
				applet.Parent.Active = applet;
			}
		}

		/// <summary>
		/// The first screen, the first view of each screen and the first applet of each view and
		/// task step are the active ones; task panes and the task assistant are open.
		/// </summary>
		private static void Start(SiebelObject o)
		{
			switch (o.ClassName)
			{
				case "SiebApplication":
					o.Active = o.FirstChildOf("SiebScreen");
					break;
				case "SiebScreen":
					o.Active = o.FirstChildOf("SiebView");
					break;
				case "SiebView":
				case "SiebTaskStep":
					o.Active = o.FirstChildOf("SiebApplet");
					break;
				case "SiebTaskUIPane":
				case "SiebTaskAssistant":
					o.IsOpen = true;
					break;
			}
			foreach (SiebelObject child in o.Children)
			{
				Start(child);
			}
		}

		private void AppendTree(XmlDocument doc, XmlNode parent, SiebelObject o)
		{
			XmlElement element = (XmlElement)parent.AppendChild(Obj(doc, o));
			element.SetAttribute("UIName", o.UIName);
			foreach (SiebelObject child in Live(o))
			{
				AppendTree(doc, element, child);
			}
			XmlElement properties = (XmlElement)element.AppendChild(doc.CreateElement("Properties"));
			foreach (string name in ClassTable.Properties(o.ClassName))
			{
				AppendProperty(doc, properties, name, ObjectProperties.Get(this, o, name));
			}
			AppendProperty(doc, properties, "HtmlId", o.HtmlId);
		}

		private static void AppendProperty(XmlDocument doc, XmlElement properties, string name, object value)
		{
			XmlElement property = (XmlElement)properties.AppendChild(doc.CreateElement("Property"));
			property.SetAttribute("Name", name);
			property.SetAttribute("Value", Convert.ToString(value, CultureInfo.InvariantCulture));
		}

		private static XmlElement Obj(XmlDocument doc, SiebelObject o)
		{
			XmlElement element = doc.CreateElement("Obj");
			element.SetAttribute("ClassName", o.ClassName);
			element.SetAttribute("RepositoryName", o.RepositoryName);
			return element;
		}

		private static XmlElement LastObj(XmlElement element)
		{
			for (XmlNode node = element.LastChild; node != null; node = node.PreviousSibling)
			{
				if (node is XmlElement && node.Name == "Obj")
				{
					return (XmlElement)node;
				}
			}
			return null;
		}
	}
}
