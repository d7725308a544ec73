// Stand-in for SAP GUI Scripting: the part every object of the stand-in's component tree has.
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Interop.SAPScripting
{
	/// <summary>
	/// A node of the in-memory SAP GUI: its Id part, SAP type, attributes (the state read from
	/// session.txt and changed since) and children. Its Id is its parent's Id, "/" and its own part.
	/// </summary>
	public class GuiComponentClass : GuiComponent
	{
		/// <summary>
		/// SAP's GuiComponentType numbers of the type names.
		/// </summary>
		private static readonly Hashtable TypeNumbers = new Hashtable
		{
			{ "GuiComponent", 0 }, { "GuiVComponent", 1 }, { "GuiVContainer", 2 },
			{ "GuiApplication", 10 }, { "GuiConnection", 11 }, { "GuiSession", 12 },
			{ "GuiFrameWindow", 20 }, { "GuiMainWindow", 21 }, { "GuiModalWindow", 22 }, { "GuiMessageWindow", 23 },
			{ "GuiLabel", 30 }, { "GuiTextField", 31 }, { "GuiCTextField", 32 }, { "GuiPasswordField", 33 },
			{ "GuiComboBox", 34 }, { "GuiOkCodeField", 35 }, { "GuiButton", 40 }, { "GuiRadioButton", 41 },
			{ "GuiCheckBox", 42 }, { "GuiStatusPane", 43 }, { "GuiCustomControl", 50 }, { "GuiContainerShell", 51 },
			{ "GuiBox", 62 }, { "GuiContainer", 70 }, { "GuiSimpleContainer", 71 }, { "GuiScrollContainer", 72 },
			{ "GuiListContainer", 73 }, { "GuiUserArea", 74 }, { "GuiSplitterContainer", 75 },
			{ "GuiTableControl", 80 }, { "GuiTableColumn", 81 }, { "GuiTableRow", 82 },
			{ "GuiTabStrip", 90 }, { "GuiTab", 91 }, { "GuiScrollbar", 100 }, { "GuiToolbar", 101 },
			{ "GuiTitlebar", 102 }, { "GuiStatusbar", 103 }, { "GuiMenu", 110 }, { "GuiMenubar", 111 },
			{ "GuiCollection", 120 }, { "GuiSessionInfo", 121 }, { "GuiShell", 122 }, { "GuiGOSShell", 123 },
			{ "GuiSplitterShell", 124 }, { "GuiDialogShell", 125 }, { "GuiDockShell", 126 },
			{ "GuiContextMenu", 127 }, { "GuiComponentCollection", 128 }
		};

		internal GuiComponentClass Owner;
		internal ArrayList Items = new ArrayList();
		internal Hashtable Attributes = new Hashtable();
		private string idPart;
		private string type;

		internal GuiComponentClass(string type)
		{
			this.type = type;
		}

		/// <summary>
		/// The last part of the Id, such as "txtNAME" or "wnd[0]".
		/// </summary>
		internal virtual string IdPart
		{
			get { return idPart; }
			set { idPart = value; }
		}

		public string Id
		{
			get { return Owner == null ? IdPart : Owner.Id + "/" + IdPart; }
		}

		/// <summary>
		/// The Name attribute, or the Id part without its index and its lower-case type prefix
		/// ("txtNAME" gives "NAME", "wnd[0]" gives "wnd").
		/// </summary>
		public string Name
		{
			get { return Get("Name", NameOf(IdPart)); }
		}

		public string Type
		{
			get { return type; }
		}

		public int TypeAsNumber
		{
			get { return GetInt("TypeAsNumber", TypeNumbers.ContainsKey(type) ? (int)TypeNumbers[type] : -1); }
		}

		public object Parent
		{
			get { return Owner; }
		}

		public virtual bool ContainerType
		{
			get { return false; }
		}

		/// <summary>
		/// The children that are there now (a tab shows its children only while selected).
		/// </summary>
		internal virtual ArrayList VisibleItems()
		{
			return Items;
		}

		/// <summary>
		/// Takes a line of session.txt that is not a component (column, row, button).
		/// </summary>
		internal virtual void AddData(string[] fields)
		{
			throw new FormatException("session.txt: a " + type + " takes no '" + fields[0] + "' line");
		}

		internal GuiComponentClass Root
		{
			get { return Owner == null ? this : Owner.Root; }
		}

		internal GuiSessionClass Session
		{
			get { return this is GuiSessionClass ? (GuiSessionClass)this : Owner == null ? null : Owner.Session; }
		}

		/// <summary>
		/// The component at an Id: absolute ("/app/con[0]/...") or relative to this one
		/// ("wnd[0]/usr/txtNAME"); null when there is none.
		/// </summary>
		internal GuiComponentClass Resolve(string id)
		{
			GuiComponentClass current = this;
			if (id.StartsWith("/"))
			{
				current = Root;
				if (id == current.IdPart)
				{
					return current;
				}
				if (!id.StartsWith(current.IdPart + "/"))
				{
					return null;
				}
				id = id.Substring(current.IdPart.Length + 1);
			}
			foreach (string part in id.Split('/'))
			{
				GuiComponentClass next = null;
				foreach (GuiComponentClass child in current.VisibleItems())
				{
					if (child.IdPart == part)
					{
						next = child;
						break;
					}
				}
				if (next == null)
				{
					return null;
				}
				current = next;
			}
			return current;
		}

		/// <summary>
		/// FindById as SAP does it: null or an exception when nothing has the Id, as Raise says.
		/// </summary>
		internal GuiComponent FindComponent(string id, object raise)
		{
			GuiComponentClass found = Resolve(id);
			if (found == null && IsTrue(raise))
			{
				throw new COMException("The control could not be found by id: " + id);
			}
			return found;
		}

		/// <summary>
		/// The descendants (depth first, the visible ones) with a name and a type, or a type number
		/// when the type is null.
		/// </summary>
		internal ArrayList FindAll(string name, string type, int typeNumber)
		{
			ArrayList found = new ArrayList();
			foreach (GuiComponentClass child in VisibleItems())
			{
				if (child.Name == name && (type != null ? child.Type == type : child.TypeAsNumber == typeNumber))
				{
					found.Add(child);
				}
				found.AddRange(child.FindAll(name, type, typeNumber));
			}
			return found;
		}

		internal GuiComponent FindFirst(string name, string type, int typeNumber)
		{
			ArrayList found = FindAll(name, type, typeNumber);
			if (found.Count == 0)
			{
				throw new COMException("The control could not be found by name: " + name);
			}
			return (GuiComponent)found[0];
		}

		internal string Get(string name, string fallback)
		{
			return Attributes.ContainsKey(name) ? (string)Attributes[name] : fallback;
		}

		internal int GetInt(string name, int fallback)
		{
			return Attributes.ContainsKey(name) ? int.Parse((string)Attributes[name], CultureInfo.InvariantCulture) : fallback;
		}

		internal bool GetBool(string name, bool fallback)
		{
			return Attributes.ContainsKey(name) ? bool.Parse((string)Attributes[name]) : fallback;
		}

		internal void Set(string name, object value)
		{
			Attributes[name] = Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// A Raise argument: true when missing, as in SAP's optional parameters.
		/// </summary>
		internal static bool IsTrue(object raise)
		{
			return raise == null || raise is Missing || Convert.ToBoolean(raise, CultureInfo.InvariantCulture);
		}

		internal static string NameOf(string idPart)
		{
			string name = idPart.TrimStart('/');
			int bracket = name.IndexOf('[');
			if (bracket >= 0)
			{
				name = name.Substring(0, bracket);
			}
			int prefix = 0;
			while (prefix < name.Length && char.IsLower(name[prefix]))
			{
				prefix++;
			}
			return prefix > 0 && prefix < name.Length ? name.Substring(prefix) : name;
		}
	}
}
