namespace Rational.Test.Ft.Vp.Impl
{
	/// <summary>
	/// Tree test data, such as the items of a menu: equal when the root nodes are equal.
	/// </summary>
	public class TestDataTree : TestData, ITestDataTree
	{
		private ITestDataTreeNodes rootNodes;

		public TestDataTree(ITestDataTreeNodes rootNodes)
		{
			this.rootNodes = rootNodes;
		}

		/// <summary>
		/// A tree with no nodes.
		/// </summary>
		public TestDataTree() : this(new TestDataTreeNodes((ITestDataTreeNode[])null))
		{
		}

		public ITestDataTreeNodes GetTreeNodes()
		{
			return rootNodes;
		}

		public override bool Equals(object other)
		{
			TestDataTree otherTree = other as TestDataTree;
			return otherTree != null && object.Equals(rootNodes, otherTree.rootNodes);
		}

		public override int GetHashCode()
		{
			return rootNodes == null ? 0 : rootNodes.GetHashCode();
		}

		public override string ToString()
		{
			return rootNodes == null ? "{}" : rootNodes.ToString();
		}
	}
}
