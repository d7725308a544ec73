// Stand-in for Siebel Test Automation (CAS): an item of a Siebel control.
using System.Collections.Generic;

namespace Interop.cascomLib
{
	/// <summary>
	/// An entry a control offers that is no object of its own: a picklist value, a saved query, a
	/// toolbar or menu item, a tree node, an applet tab, a task of the task assistant (its steps
	/// below it), a time zone; or, made as they are asked for, a page tab, a screen view or a
	/// thread item (Target is then the screen or view it goes to).
	/// </summary>
	internal class SiebelItem
	{
		internal string RepositoryName;
		internal string UIName;
		internal readonly Dictionary<string, string> Attributes = new Dictionary<string, string>();
		internal readonly List<SiebelItem> Children = new List<SiebelItem>();
		internal SiebelItem Parent;
		internal SiebelObject Target;

		internal SiebelItem(string repositoryName, string uiName)
		{
			RepositoryName = repositoryName;
			UIName = uiName;
		}

		/// <summary>
		/// False when the item says Enabled=false (or, of the communications toolbar, State=Disabled).
		/// </summary>
		internal bool Enabled
		{
			get { return Attribute("Enabled", "true") != "false" && Attribute("State", "") != "Disabled"; }
		}

		internal bool Expanded
		{
			get { return Attribute("Expanded", "false") == "true"; }
			set { Attributes["Expanded"] = value ? "true" : "false"; }
		}

		internal string Attribute(string name, string otherwise)
		{
			string value;
			return Attributes.TryGetValue(name, out value) ? value : otherwise;
		}

		/// <summary>
		/// Whether the item is the one named (by repository or UI name).
		/// </summary>
		internal bool Is(string name)
		{
			return RepositoryName == name || UIName == name;
		}
	}
}
