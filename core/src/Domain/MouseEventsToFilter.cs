namespace Rational.Test.Ft.Domain
{
	/// <summary>
	/// Mouse event filters (IMouseActionInfo.SetMouseEventFilter) of menu items: the release and
	/// the rest, once the menu is open.
	/// </summary>
	public class MouseEventsToFilter
	{
		public const int MENUITEM = (int)MouseState.UP | (int)MouseState.HOVER;
	}
}
