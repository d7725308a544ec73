namespace Rational.Test.Ft.Vp
{
	/// <summary>
	/// A check of one kind of test data of a test object against an expected value.
	/// </summary>
	public interface IFtVerificationPoint
	{
		string GetName();

		string GetTestDataType();

		ITestData GetExpectedData();
	}
}
