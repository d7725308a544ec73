namespace Rational.Test.Ft.Vp
{
	/// <summary>
	/// A verification point as a script writes it: a name, the test data type the proxy is asked
	/// for (such as "text"), and the expected data.
	/// </summary>
	public class VerificationPoint : IFtVerificationPoint
	{
		private string name;
		private string testDataType;
		private ITestData expectedData;

		public VerificationPoint(string name, string testDataType, ITestData expectedData)
		{
			this.name = name;
			this.testDataType = testDataType;
			this.expectedData = expectedData;
		}

		public string GetName()
		{
			return name;
		}

		public string GetTestDataType()
		{
			return testDataType;
		}

		public ITestData GetExpectedData()
		{
			return expectedData;
		}
	}
}
