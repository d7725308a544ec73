namespace Rational.Test.Ft.Domain.Net
{
	/// <summary>
	/// A subitem that is a named place of the control (Location), such as a part of its scroll bars.
	/// </summary>
	public class LocationSubitemInfo : SubitemInfo
	{
	}
}
