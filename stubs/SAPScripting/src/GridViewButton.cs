// Stand-in for SAP GUI Scripting: a button of a grid view's toolbar or of a toolbar shell.
using System.Collections;

namespace Interop.SAPScripting
{
	/// <summary>
	/// A toolbar button of a grid view or a toolbar shell: its function code (Id), text, tooltip, type (Button,
	/// ButtonAndMenu, Menu or CheckBox), whether it is enabled and whether it is checked.
	/// </summary>
	internal class GridViewButton
	{
		internal string Id;
		internal string Text;
		internal string Tooltip;
		internal string ButtonType;
		internal bool Enabled;
		internal bool Checked;

		internal GridViewButton(string id, Hashtable attributes)
		{
			Id = id;
			Text = attributes.ContainsKey("Text") ? (string)attributes["Text"] : "";
			Tooltip = attributes.ContainsKey("Tooltip") ? (string)attributes["Tooltip"] : "";
			ButtonType = attributes.ContainsKey("Type") ? (string)attributes["Type"] : "Button";
			Enabled = !attributes.ContainsKey("Enabled") || bool.Parse((string)attributes["Enabled"]);
			Checked = attributes.ContainsKey("Checked") && bool.Parse((string)attributes["Checked"]);
		}
	}
}
