namespace Rational.Test.Ft.Vp.Impl
{
	/// <summary>
	/// One node of tree test data: its data (a TestDataMenu, a string or null) and its children.
	/// A masked node leaves its own data out of the comparison, not its children.
	/// </summary>
	public class TestDataTreeNode : ITestDataTreeNode
	{
		private object data;
		private ITestDataTreeNode[] childNodes;
		private TestDataTreeNodes children;
		private ITestDataTreeNode parent;
		private bool masked;

		public TestDataTreeNode(object data)
		{
			this.data = data;
		}

		/// <summary>
		/// A node below that parent, its data set later.
		/// </summary>
		public TestDataTreeNode(ITestDataTreeNode parent) : this((object)null)
		{
			SetParent(parent);
		}

		public TestDataTreeNode(ITestDataTreeNode parent, object data, ITestDataTreeNode[] children, bool masked) : this(data)
		{
			SetParent(parent);
			SetChildren(children);
			SetMasked(masked);
		}

		/// <summary>
		/// The node's data.
		/// </summary>
		public object GetNode()
		{
			return data;
		}

		public void SetNode(object data)
		{
			this.data = data;
		}

		/// <summary>
		/// The children as they were set, or null for a leaf.
		/// </summary>
		public ITestDataTreeNode[] GetChildren()
		{
			return childNodes;
		}

		public int GetChildCount()
		{
			return childNodes == null ? 0 : childNodes.Length;
		}

		public ITestDataTreeNode GetChild(int index)
		{
			return childNodes[index];
		}

		/// <summary>
		/// Sets the children in order; null or none makes the node a leaf.
		/// </summary>
		public void SetChildren(ITestDataTreeNode[] children)
		{
			this.childNodes = children == null || children.Length == 0 ? null : children;
			this.children = childNodes == null ? null : new TestDataTreeNodes(children);
		}

		public void SetParent(ITestDataTreeNode parent)
		{
			this.parent = parent;
		}

		public void SetMasked(bool masked)
		{
			this.masked = masked;
		}

		public override bool Equals(object other)
		{
			TestDataTreeNode otherNode = other as TestDataTreeNode;
			return otherNode != null && (masked || otherNode.masked || object.Equals(data, otherNode.data))
				&& object.Equals(children, otherNode.children);
		}

		/// <summary>
		/// Constant: a masked node equals a node of any data, so the hash cannot depend on the data.
		/// </summary>
		public override int GetHashCode()
		{
			return 0;
		}

		public override string ToString()
		{
			string text = data == null ? "null" : data.ToString();
			if (masked)
			{
				text += " [masked]";
			}
			return children == null ? text : text + children.ToString();
		}
	}
}
