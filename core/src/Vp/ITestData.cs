namespace Rational.Test.Ft.Vp
{
	/// <summary>
	/// Data a proxy gives for a verification point; two equal values pass.
	/// </summary>
	public interface ITestData
	{
	}
}
