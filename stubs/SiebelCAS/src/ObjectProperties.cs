// Stand-in for Siebel Test Automation (CAS): the properties of Siebel objects.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Interop.cascomLib
{
	/// <summary>
	/// Reads an object's properties: those its state gives (Text, IsChecked, Count, ActiveRow ...)
	/// and the attributes it was given. A property named Is... is a bool, a count or a date part
	/// an int, any other a string.
	/// </summary>
	internal static class ObjectProperties
	{
		private static readonly List<string> numbers = new List<string>(new string[]
		{
			"Count", "RowsCount", "ColumnsCount", "ActiveRow", "ScreenCount", "ViewCount", "L2Count", "L3Count", "L4Count",
			"Day", "Month", "Year", "TimeZoneCount", "StepCount", "TaskCount", "ActiveStepNum", "ActiveTaskId", "AppletCount"
		});

		internal static object Get(SiebelApplication app, SiebelObject o, string name)
		{
			if (Array.IndexOf(ClassTable.Properties(o.ClassName), name) < 0 && name != "HtmlId" && !o.Attributes.ContainsKey(name))
			{
				throw new CasException(CasException.InvalidArgValue, name + " is no property of the " + o.ClassName);
			}
			switch (name)
			{
				case "ClassName":
					return o.ClassName;
				case "RepositoryName":
					return o.RepositoryName;
				case "UIName":
					return o.UIName;
				case "HtmlId":
					return o.HtmlId;
				case "Text":
					return o.ClassName == "SiebCommunicationsToolbar" ? o.Attribute("Text", "") : SiebelApplication.Value(o);
				case "Amount":
					return SiebelApplication.Value(o);
				case "IsChecked":
					return SiebelApplication.Value(o) == "Y";
				case "IsOpen":
					return o.IsOpen;
				case "ActiveItem":
					return o.ClassName == "SiebPicklist" ? SiebelApplication.Value(o) : o.Attribute("ActiveItem", "");
				case "Count":
					return o.ClassName == "SiebPageTabs" ? app.Screens.Count : ItemMethods.Entries(app, o, "").Count;
				case "ScreenCount":
				case "ViewCount":
				case "L2Count":
				case "L3Count":
				case "L4Count":
					return ItemMethods.Entries(app, o, name.Substring(0, name.Length - 5)).Count;
				case "ActiveScreen":
					return app.ActiveScreen == null ? "" : app.ActiveScreen.RepositoryName;
				case "ActiveView":
					SiebelObject screen = o.ClassName == "SiebScreen" ? o : o.ClassName == "SiebScreenViews" ? o.Parent : app.ActiveScreen;
					return screen == null || screen.Active == null ? "" : screen.Active.RepositoryName;
				case "ActiveApplet":
					SiebelObject holder = o.ClassName == "SiebViewApplets" ? o.Parent : o;
					return holder.Active == null ? "" : holder.Active.RepositoryName;
				case "AppletCount":
					return o.ChildrenOf("SiebApplet").Count;
				case "ActiveThreadItem":
					return app.Thread.Count == 0 ? "" : app.Thread[app.Thread.Count - 1].UIName;
				case "ThreadItems":
					return ItemMethods.ThreadText(app);
				case "RecordCounter":
					SiebelObject list = o.FirstChildOf("SiebList");
					return list == null ? o.Attribute("RecordCounter", "") : ListMethods.RecordCounter(list);
				case "RowsCount":
				case "ColumnsCount":
				case "ActiveRow":
				case "SelectedRows":
					return ListMethods.Property(o, name);
				case "ActiveTreeItem":
					return o.SelectedItem == null ? "" : o.SelectedItem.UIName;
				case "Day":
					return ControlMethods.Date(o).Day;
				case "Month":
					return ControlMethods.Date(o).Month;
				case "Year":
					return ControlMethods.Date(o).Year;
				case "Time":
					return ControlMethods.Time(o);
				case "TimeZoneCount":
					return o.Items.Count;
				case "TaskStepTitle":
					return o.UIName;
				case "StepCount":
				case "TaskCount":
				case "ActiveTask":
				case "ActiveStepNum":
				case "ActiveTaskId":
					return TaskMethods.Property(o, name);
			}
			return Typed(name, o.Attribute(name, name == "IsEnabled" || name == "IsVisible" ? "true" : name.StartsWith("Is") ? "false" : ""));
		}

		/// <summary>
		/// GetProperties: a table of name and value, one row a property (all the class's when no
		/// names are asked for).
		/// </summary>
		internal static object[,] Table(SiebelApplication app, SiebelObject o, string[] names)
		{
			if (names.Length == 0)
			{
				names = ClassTable.Properties(o.ClassName);
			}
			object[,] table = new object[names.Length, 2];
			for (int i = 0; i < names.Length; i++)
			{
				table[i, 0] = names[i];
				table[i, 1] = Get(app, o, names[i]);
			}
			return table;
		}

		/// <summary>
		/// GetTextData: the text an object shows (its value, or the label of a button, link, task
		/// or step, or the thread bar's items); null when it shows none of its own.
		/// </summary>
		internal static string TextData(SiebelApplication app, SiebelObject o)
		{
			switch (o.ClassName)
			{
				case "SiebText":
				case "SiebTextArea":
				case "SiebRichText":
				case "SiebCheckbox":
				case "SiebPicklist":
				case "SiebCalendar":
				case "SiebCalculator":
				case "SiebCurrency":
					return SiebelApplication.Value(o);
				case "SiebButton":
				case "SiebTaskLink":
				case "SiebTask":
				case "SiebTaskStep":
					return o.UIName;
				case "SiebThreadbar":
					return ItemMethods.ThreadText(app);
				case "SiebCommunicationsToolbar":
					return o.Attribute("Text", "");
			}
			return null;
		}

		private static object Typed(string name, string value)
		{
			bool flag;
			int number;
			if (name.StartsWith("Is") && bool.TryParse(value, out flag))
			{
				return flag;
			}
			if (numbers.Contains(name) && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
			{
				return number;
			}
			return value;
		}
	}
}
