namespace Rational.Test.Ft.Domain
{
	/// <summary>
	/// How a proxy supports its object: on its own, shared with its parts, or through the focus.
	/// </summary>
	public enum SupportLevel
	{
		INDEPENDENT,
		DISTRIBUTED,
		FOCUSED
	}
}
