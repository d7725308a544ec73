namespace Rational.Test.Ft.Vp
{
	/// <summary>
	/// Data a proxy gives for a verification point; two equal values pass.
	/// </summary>
	public interface ITestData
	{
		/// <summary>
		/// Sets the value of data that holds any value (a state, a property set).
		/// </summary>
		void SetData(object data);
	}
}
