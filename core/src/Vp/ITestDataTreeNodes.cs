namespace Rational.Test.Ft.Vp
{
	/// <summary>
	/// The root nodes of tree test data, in order.
	/// </summary>
	public interface ITestDataTreeNodes
	{
		int GetNodeCount();

		ITestDataTreeNode[] GetRootNodes();
	}
}
