// Stand-in for Siebel Test Automation (CAS): an object of the Siebel application.
using System;
using System.Collections.Generic;

namespace Interop.cascomLib
{
	/// <summary>
	/// One object of the application (a screen, view, applet, control ...) with its names, its
	/// HTML id, its children and items, and its state: the attributes it was given and changes
	/// (Text, IsEnabled, ActivePDQ ...), the child that is active (the application's screen, a
	/// screen's view, a view's applet, a running task, a task's step), whether its popup is open,
	/// and the rows of a list.
	/// </summary>
	internal class SiebelObject
	{
		internal readonly string ClassName;
		internal readonly string RepositoryName;
		internal string UIName;
		internal string HtmlId;
		internal SiebelObject Parent;
		internal readonly List<SiebelObject> Children = new List<SiebelObject>();
		internal readonly List<SiebelItem> Items = new List<SiebelItem>();
		internal readonly Dictionary<string, string> Attributes = new Dictionary<string, string>();

		internal SiebelObject Active;
		internal bool IsOpen;
		internal string ActiveControl = "";

		/// <summary>
		/// While a calendar's popup is open: the date and time picked in it. While a calculator's
		/// is: its display.
		/// </summary>
		internal DateTime PendingDate;
		internal string PendingText = "";

		/// <summary>
		/// A list's rows (one value a column), the first row of the row set shown, the active row
		/// and the selected ones (indexes into Rows), the rows expanded, the sort, the frozen
		/// columns.
		/// </summary>
		internal readonly List<string[]> Rows = new List<string[]>();
		internal int FirstRow;
		internal int CurrentRow = -1;
		internal readonly List<int> SelectedRows = new List<int>();
		internal readonly List<string[]> ExpandedRows = new List<string[]>();
		internal string SortColumn = "";
		internal string SortOrder = "";
		internal readonly List<string> FrozenColumns = new List<string>();

		/// <summary>
		/// A tree's selected node; the task assistant's task (-1 none) and step (from 1; 0 none).
		/// </summary>
		internal SiebelItem SelectedItem;
		internal int TaskIndex = -1;
		internal int StepNumber;

		internal SiebelObject(string className, string repositoryName)
		{
			ClassName = className;
			RepositoryName = repositoryName;
			UIName = repositoryName;
		}

		internal string Attribute(string name, string otherwise)
		{
			string value;
			return Attributes.TryGetValue(name, out value) ? value : otherwise;
		}

		internal bool IsEnabled
		{
			get { return Attribute("IsEnabled", "true") != "false"; }
		}

		/// <summary>
		/// The children of a class, in order.
		/// </summary>
		internal List<SiebelObject> ChildrenOf(string className)
		{
			return Children.FindAll(delegate (SiebelObject child) { return child.ClassName == className; });
		}

		/// <summary>
		/// The first child of a class, or null.
		/// </summary>
		internal SiebelObject FirstChildOf(string className)
		{
			return Children.Find(delegate (SiebelObject child) { return child.ClassName == className; });
		}

		/// <summary>
		/// The nearest of this object and its parents that is of a class (null if none).
		/// </summary>
		internal SiebelObject Ancestor(string className)
		{
			SiebelObject o = this;
			while (o != null && o.ClassName != className)
			{
				o = o.Parent;
			}
			return o;
		}

		public override string ToString()
		{
			return ClassName + " \"" + RepositoryName + "\"";
		}
	}
}
