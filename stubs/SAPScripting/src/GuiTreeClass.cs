// Stand-in for SAP GUI Scripting: a tree shell (a simple tree).
using System.Collections;
using System.Runtime.InteropServices;

namespace Interop.SAPScripting
{
	/// <summary>
	/// A tree (GuiShell, SubType Tree) of the simple kind (tree type 0): nodes with keys and
	/// texts (node lines, children indented below), their expansion, the selected and focused
	/// nodes and the top node. A node's path is its place among its siblings, from 1, joined with
	/// "\" ("2\1" is the first child of the second top node). Each node has one item, the
	/// hierarchy item, named "" or "&amp;Hierarchy"; the tree has no columns.
	/// Attributes: SelectionMode (0 single node, 1 multiple nodes), HierarchyHeaderWidth.
	/// </summary>
	public class GuiTreeClass : GuiShellClass
	{
		private const string HierarchyItem = "&Hierarchy";
		private ArrayList roots = new ArrayList();
		private Hashtable nodes = new Hashtable();
		private ArrayList selected = new ArrayList();
		private string focused = "";
		private string topNode;

		internal GuiTreeClass()
		{
		}

		/// <summary>
		/// Takes a node line, "node | key | Text=... | Expanded=...", below the tree or a node.
		/// </summary>
		internal TreeNode AddNode(TreeNode parent, string[] fields)
		{
			Hashtable attributes = SessionFile.ReadAttributes(fields, 2);
			TreeNode node = new TreeNode(fields[1], attributes.ContainsKey("Text") ? (string)attributes["Text"] : "", parent, attributes.ContainsKey("Expanded") && bool.Parse((string)attributes["Expanded"]));
			(parent == null ? roots : parent.Children).Add(node);
			nodes[node.Key] = node;
			return node;
		}

		public int SelectionMode
		{
			get { return GetInt("SelectionMode", 0); }
		}

		public int GetSelectionMode()
		{
			return SelectionMode;
		}

		public int GetTreeType()
		{
			return 0;
		}

		/// <summary>
		/// The selected node's key ("" when none); setting it selects that node alone.
		/// </summary>
		public string SelectedNode
		{
			get { return selected.Count > 0 ? (string)selected[0] : ""; }
			set
			{
				Node(value);
				selected.Clear();
				SelectNode(value);
			}
		}

		public string TopNode
		{
			get { return topNode ?? (roots.Count > 0 ? ((TreeNode)roots[0]).Key : ""); }
			set { topNode = Node(value).Key; }
		}

		public int HierarchyHeaderWidth
		{
			get { return GetInt("HierarchyHeaderWidth", 0); }
			set { Set("HierarchyHeaderWidth", value); }
		}

		/// <summary>
		/// The tree has no columns, so its column order is empty.
		/// </summary>
		public object ColumnOrder
		{
			get { return new GuiCollectionClass(); }
			set
			{
				foreach (object name in (IEnumerable)value)
				{
					throw new COMException(Id + " has no column " + name);
				}
			}
		}

		public GuiCollection GetNodesCol()
		{
			return Keys(roots);
		}

		public GuiCollection GetSubNodesCol(string NodeKey)
		{
			return Keys(Node(NodeKey).Children);
		}

		public GuiCollection GetSelectedNodes()
		{
			return new GuiCollectionClass(selected);
		}

		public string GetNodeTextByKey(string NodeKey)
		{
			return Node(NodeKey).Text;
		}

		/// <summary>
		/// The text of the node at a path; "" when no node is there.
		/// </summary>
		public string GetNodeTextByPath(string Path)
		{
			TreeNode node = NodeAt(Path);
			return node == null ? "" : node.Text;
		}

		public string GetNodeKeyByPath(string Path)
		{
			TreeNode node = NodeAt(Path);
			return node == null ? "" : node.Key;
		}

		public string FindNodeKeyByPath(string Path)
		{
			return GetNodeKeyByPath(Path);
		}

		public string GetNodePathByKey(string NodeKey)
		{
			TreeNode node = Node(NodeKey);
			string path = "";
			for (; node != null; node = node.Parent)
			{
				ArrayList siblings = node.Parent == null ? roots : node.Parent.Children;
				path = (siblings.IndexOf(node) + 1) + (path.Length > 0 ? "\\" + path : "");
			}
			return path;
		}

		public int GetNodeChildrenCount(string NodeKey)
		{
			return Node(NodeKey).Children.Count;
		}

		public int GetNodeChildrenCountByPath(string Path)
		{
			TreeNode node = NodeAt(Path);
			if (node == null)
			{
				throw new COMException(Id + " has no node at " + Path);
			}
			return node.Children.Count;
		}

		/// <summary>
		/// The key of the node's next sibling; "" for the last.
		/// </summary>
		public string GetNextNodeKey(string NodeKey)
		{
			TreeNode node = Node(NodeKey);
			ArrayList siblings = node.Parent == null ? roots : node.Parent.Children;
			int index = siblings.IndexOf(node);
			return index + 1 < siblings.Count ? ((TreeNode)siblings[index + 1]).Key : "";
		}

		public string GetFocusedNodeKey()
		{
			return focused;
		}

		public bool IsFolder(string NodeKey)
		{
			return Node(NodeKey).Children.Count > 0;
		}

		public bool IsFolderExpandable(string NodeKey)
		{
			return IsFolder(NodeKey);
		}

		public bool IsFolderExpanded(string NodeKey)
		{
			return IsFolder(NodeKey) && Node(NodeKey).Expanded;
		}

		public void ExpandNode(string NodeKey)
		{
			if (!IsFolder(NodeKey))
			{
				throw new COMException("The node " + NodeKey + " of " + Id + " is no folder");
			}
			Node(NodeKey).Expanded = true;
		}

		public void CollapseNode(string NodeKey)
		{
			if (!IsFolder(NodeKey))
			{
				throw new COMException("The node " + NodeKey + " of " + Id + " is no folder");
			}
			Node(NodeKey).Expanded = false;
		}

		/// <summary>
		/// Selects the node (alone, in single node mode) and gives it the focus.
		/// </summary>
		public void SelectNode(string NodeKey)
		{
			Node(NodeKey);
			if (SelectionMode == 0)
			{
				selected.Clear();
			}
			if (!selected.Contains(NodeKey))
			{
				selected.Add(NodeKey);
			}
			focused = NodeKey;
		}

		public void UnselectNode(string NodeKey)
		{
			Node(NodeKey);
			selected.Remove(NodeKey);
		}

		public void UnselectAll()
		{
			selected.Clear();
		}

		/// <summary>
		/// A double click on a node selects it; what it means is the server's business.
		/// </summary>
		public void DoubleClickNode(string NodeKey)
		{
			SelectNode(NodeKey);
		}

		public void DoubleClickNodeByKey(string NodeKey)
		{
			DoubleClickNode(NodeKey);
		}

		/// <summary>
		/// Opens the tree's context menu on a node.
		/// </summary>
		public void NodeContextMenu(string NodeKey)
		{
			Node(NodeKey);
			OpenContextMenu();
		}

		public void DefaultContextMenu()
		{
			OpenContextMenu();
		}

		/// <summary>
		/// Chooses an item of the open context menu by its function code.
		/// </summary>
		public void SelectMenuItem(string Id)
		{
			SelectContextMenuItem(Id);
		}

		public void SelectMenuItemByText(string Text)
		{
			SelectContextMenuItemByText(Text);
		}

		/// <summary>
		/// A key pressed in the tree (F1, F4, Delete, Insert, Enter ...), which the server is told of.
		/// </summary>
		public void PressKey(string Key)
		{
		}

		public string GetItemText(string NodeKey, string ItemName)
		{
			return HierarchyNode(NodeKey, ItemName).Text;
		}

		/// <summary>
		/// 0, the hierarchy item's type (1 image, 2 text, 3 check box, 4 button, 5 link).
		/// </summary>
		public int GetItemType(string NodeKey, string ItemName)
		{
			HierarchyNode(NodeKey, ItemName);
			return 0;
		}

		public void DoubleClickItem(string NodeKey, string ItemName)
		{
			DoubleClickNode(HierarchyNode(NodeKey, ItemName).Key);
		}

		public void ItemContextMenu(string NodeKey, string ItemName)
		{
			HierarchyNode(NodeKey, ItemName);
			OpenContextMenu();
		}

		public void EnsureVisibleHorizontalItem(string NodeKey, string ItemName)
		{
			HierarchyNode(NodeKey, ItemName);
		}

		/// <summary>
		/// Items are selected only in the item selection modes, which a simple tree lacks.
		/// </summary>
		public void SelectItem(string NodeKey, string ItemName)
		{
			HierarchyNode(NodeKey, ItemName);
			throw new COMException(Id + " selects nodes, not items");
		}

		public string SelectedItemNode()
		{
			return "";
		}

		public string SelectedItemColumn()
		{
			return "";
		}

		public void ClickLink(string NodeKey, string ItemName)
		{
			throw NoItemOfKind(NodeKey, ItemName, "link");
		}

		public void PressButton(string NodeKey, string ItemName)
		{
			throw NoItemOfKind(NodeKey, ItemName, "button");
		}

		public int GetCheckBoxState(string NodeKey, string ItemName)
		{
			throw NoItemOfKind(NodeKey, ItemName, "check box");
		}

		public void SetCheckBoxState(string NodeKey, string ItemName, int State)
		{
			throw NoItemOfKind(NodeKey, ItemName, "check box");
		}

		public void ChangeCheckbox(string NodeKey, string ItemName, bool Checked)
		{
			throw NoItemOfKind(NodeKey, ItemName, "check box");
		}

		public GuiCollection GetColumnNames()
		{
			return new GuiCollectionClass();
		}

		public GuiCollection GetColumnHeaders()
		{
			return new GuiCollectionClass();
		}

		public GuiCollection GetColumnTitles()
		{
			return new GuiCollectionClass();
		}

		public GuiCollection GetColumnCol(string ColumnName)
		{
			throw NoColumn(ColumnName);
		}

		public string GetColumnTitleFromName(string ColumnName)
		{
			throw NoColumn(ColumnName);
		}

		public void PressHeader(string HeaderName)
		{
			throw NoColumn(HeaderName);
		}

		public void SelectColumn(string ColumnName)
		{
			throw NoColumn(ColumnName);
		}

		public void UnselectColumn(string ColumnName)
		{
			throw NoColumn(ColumnName);
		}

		public void SetColumnWidth(string ColumnName, int Width)
		{
			throw NoColumn(ColumnName);
		}

		private TreeNode Node(string key)
		{
			TreeNode node = key == null ? null : (TreeNode)nodes[key];
			if (node == null)
			{
				throw new COMException(Id + " has no node " + key);
			}
			return node;
		}

		private TreeNode NodeAt(string path)
		{
			ArrayList level = roots;
			TreeNode node = null;
			foreach (string step in path.Split('\\'))
			{
				int index;
				if (!int.TryParse(step, out index) || index < 1 || index > level.Count)
				{
					return null;
				}
				node = (TreeNode)level[index - 1];
				level = node.Children;
			}
			return node;
		}

		private TreeNode HierarchyNode(string key, string item)
		{
			TreeNode node = Node(key);
			if (item != "" && item != HierarchyItem)
			{
				throw new COMException("The node " + key + " of " + Id + " has no item " + item);
			}
			return node;
		}

		private COMException NoItemOfKind(string key, string item, string kind)
		{
			HierarchyNode(key, item);
			return new COMException("The item " + item + " of node " + key + " of " + Id + " is no " + kind);
		}

		private COMException NoColumn(string name)
		{
			return new COMException(Id + " has no column " + name);
		}

		private static GuiCollection Keys(ArrayList list)
		{
			GuiCollectionClass keys = new GuiCollectionClass();
			foreach (TreeNode node in list)
			{
				keys.Add(node.Key);
			}
			return keys;
		}
	}
}
