// Stand-in for Siebel Test Automation (CAS): the methods of controls that offer items.
using System;
using System.Collections.Generic;

namespace Interop.cascomLib
{
	/// <summary>
	/// The CAS methods of the picklist, saved queries (PDQ), menu, page tabs, screen views, thread
	/// bar, toolbar, communications toolbar and view applets, on their items.
	/// </summary>
	internal static class ItemMethods
	{
		internal static object Invoke(SiebelApplication app, SiebelObject o, string method, CasArguments a)
		{
			switch (o.ClassName)
			{
				case "SiebPicklist":
					return Picklist(app, o, method, a);
				case "SiebPDQ":
					return Pdq(app, o, method, a);
				case "SiebMenu":
					return Menu(app, o, method, a);
				case "SiebPageTabs":
				case "SiebScreenViews":
					return Tabs(app, o, method, a);
				case "SiebThreadbar":
					return Threadbar(app, o, method, a);
				case "SiebToolbar":
					return Toolbar(app, o, method, a);
				case "SiebCommunicationsToolbar":
					return CommunicationsToolbar(app, o, method, a);
				default:
					return ViewApplets(app, o, method, a);
			}
		}

		/// <summary>
		/// The items of a control. The menu's in order with each item's subitems after it; the
		/// page tabs' screens (level "Screen"), the active screen's views ("View") or both ("");
		/// the screen views' views of its screen at a level (L2, L3, L4; a view's Level, L2 unless
		/// said) or all (""); the view applets' applets of its view; the thread bar's thread; the
		/// task pane's tasks.
		/// </summary>
		internal static List<SiebelItem> Entries(SiebelApplication app, SiebelObject o, string level)
		{
			List<SiebelItem> entries = new List<SiebelItem>();
			switch (o.ClassName)
			{
				case "SiebMenu":
					Flatten(o.Items, entries);
					return entries;
				case "SiebPageTabs":
					if (level != "View")
					{
						entries.AddRange(Derived(app.Screens));
					}
					if (level != "Screen" && app.ActiveScreen != null)
					{
						entries.AddRange(Derived(app.ActiveScreen.ChildrenOf("SiebView")));
					}
					return entries;
				case "SiebScreenViews":
					return Derived(o.Parent.ChildrenOf("SiebView").FindAll(delegate (SiebelObject v) { return level == "" || v.Attribute("Level", "L2") == level; }));
				case "SiebViewApplets":
					return Derived(o.Parent.ChildrenOf("SiebApplet"));
				case "SiebThreadbar":
					return app.Thread;
				case "SiebTaskUIPane":
					return Derived(o.ChildrenOf("SiebTask"));
				default:
					return o.Items;
			}
		}

		/// <summary>
		/// The thread bar's text: its items' names joined by " > ".
		/// </summary>
		internal static string ThreadText(SiebelApplication app)
		{
			return string.Join(" > ", app.Thread.ConvertAll<string>(delegate (SiebelItem item) { return item.UIName; }).ToArray());
		}

		/// <summary>
		/// The item named (by repository or UI name); fails when there is none.
		/// </summary>
		internal static SiebelItem Find(List<SiebelItem> entries, string name, SiebelObject o)
		{
			SiebelItem item = entries.Find(delegate (SiebelItem i) { return i.Is(name); });
			if (item == null)
			{
				throw new CasException(CasException.InvalidArgValue, "The " + o + " has no item \"" + name + "\"");
			}
			return item;
		}

		/// <summary>
		/// The item at an index; fails when there is none.
		/// </summary>
		internal static SiebelItem At(List<SiebelItem> entries, int index, SiebelObject o)
		{
			if (index < 0 || index >= entries.Count)
			{
				throw new CasException(CasException.InvalidArgValue, "The " + o + " has no item " + index + "; it has " + entries.Count);
			}
			return entries[index];
		}

		/// <summary>
		/// A table of one column: the items' names.
		/// </summary>
		internal static object[,] Column(List<SiebelItem> entries, bool uiNames)
		{
			object[,] data = new object[entries.Count, 1];
			for (int i = 0; i < entries.Count; i++)
			{
				data[i, 0] = uiNames ? entries[i].UIName : entries[i].RepositoryName;
			}
			return data;
		}

		private static object Picklist(SiebelApplication app, SiebelObject o, string method, CasArguments a)
		{
			switch (method)
			{
				case "Select":
					a.Count(1);
					SiebelItem item = Find(o.Items, a.String(0), o);
					ControlMethods.Enabled(o);
					SiebelApplication.SetValue(o, item.UIName);
					return null;
				case "SetText":
					a.Count(1);
					ControlMethods.Enabled(o);
					SiebelApplication.SetValue(o, a.String(0));
					return null;
				case "GetItemByIndex":
					a.Count(1);
					return At(o.Items, a.Int(0), o).UIName;
				case "IsExists":
					a.Count(1);
					string name = a.String(0);
					return o.Items.Exists(delegate (SiebelItem i) { return i.Is(name); });
				case "GetData":
					a.Count(0);
					return Column(o.Items, true);
				default:
					return ControlMethods.Invoke(app, o, method, a);
			}
		}

		private static object Pdq(SiebelApplication app, SiebelObject o, string method, CasArguments a)
		{
			a.Count(method == "GetData" ? 0 : 1);
			switch (method)
			{
				case "Select":
					o.Attributes["ActivePDQ"] = Find(o.Items, a.String(0), o).UIName;
					return null;
				case "GetPDQByIndex":
					return At(o.Items, a.Int(0), o).UIName;
				case "IsExists":
					string name = a.String(0);
					return o.Items.Exists(delegate (SiebelItem i) { return i.Is(name); });
				default:
					return Column(o.Items, true);
			}
		}

		/// <summary>
		/// A menu item is named by its path: the UI (or repository) names of the items from the
		/// top, separated by "-" ("File - New Record"). Anything up to the last backslash is left
		/// out ("Menu\\File\\File - New Record" names the same item).
		/// </summary>
		private static object Menu(SiebelApplication app, SiebelObject o, string method, CasArguments a)
		{
			a.Count(method == "GetData" ? 0 : 1);
			List<SiebelItem> all = Entries(app, o, "");
			switch (method)
			{
				case "Select":
					SiebelItem item = MenuItem(o, a.String(0), true);
					if (!item.Enabled || item.Children.Count > 0)
					{
						throw new CasException(CasException.ExecutionFailure, "The menu item \"" + a.String(0) + "\" " + (item.Enabled ? "opens a submenu" : "is disabled"));
					}
					Actions.Do(app, item.Attribute("Action", ""), app.ActiveApplet);
					return null;
				case "IsExists":
					return MenuItem(o, a.String(0), false) != null;
				case "IsEnabled":
					return MenuItem(o, a.String(0), true).Enabled;
				case "GetRepositoryName":
					string uiName = a.String(0);
					SiebelItem named = MenuItem(o, uiName, false) ?? all.Find(delegate (SiebelItem i) { return i.UIName == uiName; });
					if (named == null)
					{
						throw new CasException(CasException.InvalidArgValue, "The " + o + " has no item \"" + uiName + "\"");
					}
					return named.RepositoryName;
				case "GetUIName":
					string repositoryName = a.String(0);
					SiebelItem found = all.Find(delegate (SiebelItem i) { return i.RepositoryName == repositoryName; });
					if (found == null)
					{
						throw new CasException(CasException.InvalidArgValue, "The " + o + " has no item \"" + repositoryName + "\"");
					}
					return found.UIName;
				case "GetRepositoryNameByIndex":
					return At(all, a.Int(0), o).RepositoryName;
				default:
					object[,] data = new object[all.Count, 1];
					for (int i = 0; i < all.Count; i++)
					{
						data[i, 0] = MenuPath(all[i]);
					}
					return data;
			}
		}

		/// <summary>
		/// The page tabs (items at the origin "Screen", "View" or "") and the screen views (items
		/// at the level "L2", "L3" or "L4"); Goto shows the screen or view of an item.
		/// </summary>
		private static object Tabs(SiebelApplication app, SiebelObject o, string method, CasArguments a)
		{
			bool pageTabs = o.ClassName == "SiebPageTabs";
			if (method == "GetData")
			{
				a.Count(0);
				string[] levels = pageTabs ? new string[] { "Screen", "View" } : new string[] { "L2", "L3", "L4" };
				List<SiebelItem>[] columns = new List<SiebelItem>[levels.Length];
				int rows = 0;
				for (int j = 0; j < levels.Length; j++)
				{
					columns[j] = Entries(app, o, levels[j]);
					rows = Math.Max(rows, columns[j].Count);
				}
				object[,] data = new object[rows, levels.Length];
				for (int j = 0; j < levels.Length; j++)
				{
					for (int i = 0; i < columns[j].Count; i++)
					{
						data[i, j] = columns[j][i].RepositoryName;
					}
				}
				return data;
			}
			if (method == "GotoScreen" || method == "GotoView")
			{
				a.Count(1);
				SiebelItem target = Find(Entries(app, o, method.Substring(4)), a.String(0), o);
				Show(app, target.Target);
				return null;
			}
			a.Count(pageTabs && method == "Goto" ? 1 : 2);
			string level = pageTabs && method == "Goto" ? "" : a.String(1);
			if (pageTabs ? level != "" && level != "Screen" && level != "View" : level != "L2" && level != "L3" && level != "L4")
			{
				throw new CasException(CasException.InvalidArgValue, (pageTabs ? "The origin is Screen, View or empty, not \"" : "The level is L2, L3 or L4, not \"") + level + "\"");
			}
			List<SiebelItem> entries = Entries(app, o, level);
			switch (method)
			{
				case "Goto":
					SiebelItem item = Find(entries, a.String(0), o);
					Show(app, item.Target);
					return null;
				case "GetRepositoryName":
					string uiName = a.String(0);
					SiebelItem named = entries.Find(delegate (SiebelItem i) { return i.UIName == uiName; });
					if (named == null)
					{
						throw new CasException(CasException.InvalidArgValue, "The " + o + " has no item \"" + uiName + "\" at " + level);
					}
					return named.RepositoryName;
				case "GetRepositoryNameByIndex":
					return At(entries, a.Int(0), o).RepositoryName;
				case "GetUIName":
					string repositoryName = a.String(0);
					SiebelItem found = entries.Find(delegate (SiebelItem i) { return i.RepositoryName == repositoryName; });
					if (found == null)
					{
						throw new CasException(CasException.InvalidArgValue, "The " + o + " has no item \"" + repositoryName + "\" at " + level);
					}
					return found.UIName;
				default:
					string name = a.String(0);
					return entries.Exists(delegate (SiebelItem i) { return i.RepositoryName == name; });
			}
		}

		/// <summary>
		/// Goto shows the view of a thread item, and the items after it leave the thread.
		/// </summary>
		private static object Threadbar(SiebelApplication app, SiebelObject o, string method, CasArguments a)
		{
			switch (method)
			{
				case "Goto":
					a.Count(1);
					SiebelItem item = Find(app.Thread, a.String(0), o);
					int index = app.Thread.IndexOf(item);
					app.Thread.RemoveRange(index + 1, app.Thread.Count - index - 1);
					app.GotoView(item.Target, false);
					return null;
				case "GetThreadItemByIndex":
					a.Count(1);
					return At(app.Thread, a.Int(0), o).UIName;
				case "IsExists":
					a.Count(1);
					string name = a.String(0);
					return app.Thread.Exists(delegate (SiebelItem i) { return i.Is(name); });
				default:
					a.Count(0);
					return ThreadText(app);
			}
		}

		/// <summary>
		/// Clicking a toolbar item does its Action on the active applet.
		/// </summary>
		private static object Toolbar(SiebelApplication app, SiebelObject o, string method, CasArguments a)
		{
			a.Count(method == "GetData" ? 0 : 1);
			switch (method)
			{
				case "Click":
					SiebelItem item = Find(o.Items, a.String(0), o);
					if (!item.Enabled)
					{
						throw new CasException(CasException.ExecutionFailure, "The toolbar item \"" + item.RepositoryName + "\" is disabled");
					}
					Actions.Do(app, item.Attribute("Action", ""), app.ActiveApplet);
					return null;
				case "IsControlExists":
					string name = a.String(0);
					return o.Items.Exists(delegate (SiebelItem i) { return i.RepositoryName == name; });
				case "IsControlEnabled":
					return Find(o.Items, a.String(0), o).Enabled;
				case "GetRepositoryNameByIndex":
					return At(o.Items, a.Int(0), o).RepositoryName;
				case "GetRepositoryName":
					string uiName = a.String(0);
					SiebelItem named = o.Items.Find(delegate (SiebelItem i) { return i.UIName == uiName; });
					if (named == null)
					{
						throw new CasException(CasException.InvalidArgValue, "The " + o + " has no item \"" + uiName + "\"");
					}
					return named.RepositoryName;
				case "GetUIName":
					return Find(o.Items, a.String(0), o).UIName;
				default:
					return Column(o.Items, false);
			}
		}

		/// <summary>
		/// The communications toolbar: its text box (Text), its buttons (items with Tooltip and
		/// State) and its work items (WorkItems, separated by ";"). Showing a button's tooltip puts
		/// it in Message; clicking a button does its Action.
		/// </summary>
		private static object CommunicationsToolbar(SiebelApplication app, SiebelObject o, string method, CasArguments a)
		{
			a.Count(method == "GetData" ? 0 : 1);
			switch (method)
			{
				case "SetText":
					ControlMethods.Enabled(o);
					o.Attributes["Text"] = a.String(0);
					return null;
				case "Click":
					SiebelItem button = Find(o.Items, a.String(0), o);
					ControlMethods.Enabled(o);
					if (!button.Enabled)
					{
						throw new CasException(CasException.ExecutionFailure, "The button \"" + button.RepositoryName + "\" is disabled");
					}
					Actions.Do(app, button.Attribute("Action", ""), app.ActiveApplet);
					return null;
				case "GetButtonTooltip":
					return Find(o.Items, a.String(0), o).Attribute("Tooltip", "");
				case "GetButtonState":
					SiebelItem item = Find(o.Items, a.String(0), o);
					return item.Attribute("State", item.Enabled ? "Enabled" : "Disabled");
				case "ShowButtonTooltip":
					o.Attributes["Message"] = Find(o.Items, a.String(0), o).Attribute("Tooltip", "");
					return null;
				case "SelectWorkItem":
					string[] workItems = o.Attribute("WorkItems", "").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
					int index = a.Int(0);
					if (index < 0 || index >= workItems.Length)
					{
						throw new CasException(CasException.InvalidArgValue, "The " + o + " has no work item " + index + "; it has " + workItems.Length);
					}
					o.Attributes["CurrentWorkItem"] = workItems[index].Trim();
					return null;
				default:
					return Column(o.Items, false);
			}
		}

		/// <summary>
		/// The view applets choose the active applet of their view.
		/// </summary>
		private static object ViewApplets(SiebelApplication app, SiebelObject o, string method, CasArguments a)
		{
			a.Count(method == "GetData" ? 0 : 1);
			List<SiebelItem> entries = Entries(app, o, "");
			switch (method)
			{
				case "Select":
					o.Parent.Active = Find(entries, a.String(0), o).Target;
					return null;
				case "IsExists":
					string name = a.String(0);
					return entries.Exists(delegate (SiebelItem i) { return i.RepositoryName == name; });
				case "GetRepositoryName":
					string uiName = a.String(0);
					SiebelItem named = entries.Find(delegate (SiebelItem i) { return i.UIName == uiName; });
					if (named == null)
					{
						throw new CasException(CasException.InvalidArgValue, "The " + o + " has no applet \"" + uiName + "\"");
					}
					return named.RepositoryName;
				case "GetUIName":
					return Find(entries, a.String(0), o).UIName;
				case "GetRepositoryNameByIndex":
					return At(entries, a.Int(0), o).RepositoryName;
				default:
					return Column(entries, false);
			}
		}

		/// <summary>
		/// The menu item a path names, or null (or a failure when it must exist).
		/// </summary>
		private static SiebelItem MenuItem(SiebelObject o, string path, bool mustExist)
		{
			string names = path.Substring(path.LastIndexOf('\\') + 1);
			List<SiebelItem> level = o.Items;
			SiebelItem item = null;
			foreach (string part in names.Split('-'))
			{
				string name = part.Trim();
				item = level.Find(delegate (SiebelItem i) { return i.Is(name); });
				if (item == null)
				{
					break;
				}
				level = item.Children;
			}
			if (item == null && mustExist)
			{
				throw new CasException(CasException.InvalidArgValue, "The " + o + " has no item \"" + path + "\"");
			}
			return item;
		}

		private static string MenuPath(SiebelItem item)
		{
			return item.Parent == null ? item.UIName : MenuPath(item.Parent) + " - " + item.UIName;
		}

		/// <summary>
		/// Shows a screen (in a new thread) or a view (added to the thread).
		/// </summary>
		private static void Show(SiebelApplication app, SiebelObject target)
		{
			if (target.ClassName == "SiebScreen")
			{
				app.GotoScreen(target);
			}
			else
			{
				app.GotoView(target, false);
			}
		}

		private static void Flatten(List<SiebelItem> items, List<SiebelItem> all)
		{
			foreach (SiebelItem item in items)
			{
				all.Add(item);
				Flatten(item.Children, all);
			}
		}

		private static List<SiebelItem> Derived(List<SiebelObject> objects)
		{
			return objects.ConvertAll<SiebelItem>(delegate (SiebelObject o)
			{
				SiebelItem item = new SiebelItem(o.RepositoryName, o.UIName);
				item.Target = o;
				return item;
			});
		}
	}
}
