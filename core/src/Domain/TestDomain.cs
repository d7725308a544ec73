namespace Rational.Test.Ft.Domain
{
	/// <summary>
	/// A GUI technology as the rest of the tool names it.
	/// </summary>
	public interface TestDomain
	{
		string GetName();
	}
}
