/*
 * Holds an ordered list of tree nodes and compares it element by element with object.Equals, so
 * order matters and a null entry equals only another null. A null array becomes an empty one, so
 * the members never meet a null list.
 */
namespace Rational.Test.Ft.Vp.Impl
{
	/// <summary>
	/// A list of tree nodes (the roots of a tree, or the children of a node), compared in order.
	/// </summary>
	public class TestDataTreeNodes : ITestDataTreeNodes
	{
		private ITestDataTreeNode[] nodes;

		public TestDataTreeNodes(ITestDataTreeNode[] rootNodes)
		{
			this.nodes = rootNodes == null ? new ITestDataTreeNode[0] : rootNodes;
		}

		/// <summary>
		/// No nodes.
		/// </summary>
		public TestDataTreeNodes() : this((ITestDataTreeNode[])null)
		{
		}

		public TestDataTreeNodes(ITestDataTreeNode rootNode) : this(new ITestDataTreeNode[] { rootNode })
		{
		}

		public ITestDataTreeNode[] GetRootNodes()
		{
			return nodes;
		}

		public int GetNodeCount()
		{
			return nodes.Length;
		}

		public override bool Equals(object other)
		{
			TestDataTreeNodes otherNodes = other as TestDataTreeNodes;
			if (otherNodes == null || otherNodes.nodes.Length != nodes.Length)
			{
				return false;
			}
			for (int i = 0; i < nodes.Length; i++)
			{
				if (!object.Equals(nodes[i], otherNodes.nodes[i]))
				{
					return false;
				}
			}
			return true;
		}

		public override int GetHashCode()
		{
			// The hash is the count alone, which equal lists always share; it cannot use node
			// data, since masked nodes equal nodes with other data.
			return nodes.Length;
		}

		public override string ToString()
		{
			string[] texts = new string[nodes.Length];
			for (int i = 0; i < nodes.Length; i++)
			{
				// Null entries print as null instead of throwing.
				texts[i] = nodes[i] == null ? "null" : nodes[i].ToString();
			}
			return "{" + string.Join(", ", texts) + "}";
		}
	}
}
