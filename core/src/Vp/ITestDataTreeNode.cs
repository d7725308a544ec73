namespace Rational.Test.Ft.Vp
{
	/// <summary>
	/// One node of tree test data: its data, its children and whether it is left out of the comparison.
	/// </summary>
	public interface ITestDataTreeNode
	{
		object GetNode();
		ITestDataTreeNode[] GetChildren();
		int GetChildCount();

		void SetChildren(ITestDataTreeNode[] children);

		void SetParent(ITestDataTreeNode parent);

		void SetMasked(bool masked);
	}
}
