namespace Rational.Test.Ft.Vp.Impl
{
	/// <summary>
	/// Test data of any value, such as a state or a property set: equal when the values are.
	/// The kinds of test data with a form of their own derive from it.
	/// </summary>
	public class TestData : ITestData
	{
		private object data;

		public void SetData(object data)
		{
			this.data = data;
		}

		public override bool Equals(object other)
		{
			TestData otherData = other as TestData;
			return otherData != null && otherData.GetType() == GetType() && object.Equals(data, otherData.data);
		}

		public override int GetHashCode()
		{
			return data == null ? 0 : data.GetHashCode();
		}

		public override string ToString()
		{
			return data == null ? "null" : data.ToString();
		}
	}
}
