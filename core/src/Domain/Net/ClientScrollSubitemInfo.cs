namespace Rational.Test.Ft.Domain.Net
{
	/// <summary>
	/// A subitem that is a part (arrow, thumb, page area) of a scroll bar in the control's client
	/// area, rather than in its window's frame.
	/// </summary>
	public class ClientScrollSubitemInfo : SubitemInfo
	{
	}
}
