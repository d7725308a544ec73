namespace Rational.Test.Ft.Vp.Impl
{
	/// <summary>
	/// List test data, such as the items of a list box: equal when the elements are.
	/// </summary>
	public class TestDataList : TestData, ITestDataList
	{
		private ITestDataElementList elements;

		public TestDataList(ITestDataElementList elements)
		{
			this.elements = elements;
		}

		public override bool Equals(object other)
		{
			TestDataList otherList = other as TestDataList;
			return otherList != null && object.Equals(elements, otherList.elements);
		}

		public override int GetHashCode()
		{
			return elements == null ? 0 : elements.GetHashCode();
		}

		public override string ToString()
		{
			return elements == null ? "[]" : elements.ToString();
		}
	}
}
