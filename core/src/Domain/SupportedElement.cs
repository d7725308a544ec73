namespace Rational.Test.Ft.Domain
{
	/// <summary>
	/// Elements a proxy can support; the controls by their accessible role.
	/// </summary>
	public enum SupportedElement
	{
		REBAR = 10,
		RICHEDIT = 42,
		SCROLLBAR_AMOUNT = 1000
	}
}
