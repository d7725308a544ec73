// Stand-in for SAP GUI Scripting: a node of a tree shell.
using System.Collections;

namespace Interop.SAPScripting
{
	/// <summary>
	/// A tree node: its key, text, parent, child nodes and whether it is expanded.
	/// </summary>
	internal class TreeNode
	{
		internal string Key;
		internal string Text;
		internal TreeNode Parent;
		internal ArrayList Children = new ArrayList();
		internal bool Expanded;

		internal TreeNode(string key, string text, TreeNode parent, bool expanded)
		{
			Key = key;
			Text = text;
			Parent = parent;
			Expanded = expanded;
		}
	}
}
