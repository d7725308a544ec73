// Stand-in for Siebel Test Automation (CAS): the methods of a tree.
using System;
using System.Collections.Generic;

namespace Interop.cascomLib
{
	/// <summary>
	/// The CAS methods of a tree (SiebTree), whose nodes are its items. A node is named by its
	/// position: the numbers (from 1) of it and its parents among their siblings, from the top,
	/// joined by "." ("1.2.1"). A node is shown when its parents are expanded; a collapsed node
	/// has no children to count.
	/// </summary>
	internal static class TreeMethods
	{
		internal static object Invoke(SiebelObject tree, string method, CasArguments a)
		{
			if (method == "NextPage" || method == "PreviousPage")
			{
				a.Count(0);
				throw new CasException(CasException.ExecutionFailure, "The " + tree + " shows all its nodes on one page");
			}
			a.Count(1);
			string position = a.String(0);
			SiebelItem node = Node(tree, position);
			if (method == "IsExists")
			{
				return node != null;
			}
			if (node == null)
			{
				throw new CasException(CasException.InvalidArgValue, "The " + tree + " shows no node " + position);
			}
			switch (method)
			{
				case "GetChildCount":
					return node.Expanded ? node.Children.Count : 0;
				case "GetTreeItemName":
					return node.UIName;
				case "Expand":
					if (node.Children.Count == 0)
					{
						throw new CasException(CasException.ExecutionFailure, "The node " + position + " of the " + tree + " has no children");
					}
					node.Expanded = true;
					return null;
				case "Collapse":
					node.Expanded = false;
					for (SiebelItem p = tree.SelectedItem; p != null; p = p.Parent)
					{
						if (p.Parent == node)
						{
							tree.SelectedItem = node;
						}
					}
					return null;
				case "Select":
					tree.SelectedItem = node;
					return null;
				case "IsExpanded":
					return node.Expanded;
				default:
					return tree.SelectedItem == node;
			}
		}

		/// <summary>
		/// The shown node at a position, or null.
		/// </summary>
		private static SiebelItem Node(SiebelObject tree, string position)
		{
			List<SiebelItem> level = tree.Items;
			SiebelItem node = null;
			foreach (string part in position.Split('.'))
			{
				int number;
				if (node != null && !node.Expanded || !int.TryParse(part, out number) || number < 1 || number > level.Count)
				{
					return null;
				}
				node = level[number - 1];
				level = node.Children;
			}
			return node;
		}
	}
}
