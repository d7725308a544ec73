namespace Rational.Test.Ft.Domain
{
	/// <summary>
	/// The states of a recorded mouse action (IMouseActionInfo.GetEventState()) by the names the
	/// proxies use.
	/// </summary>
	public class MouseEventArgs
	{
		public const int PRE_DOWN = MouseActionInfo.MOUSE_EVENT_DOWN;
		public const int PRE_UP = MouseActionInfo.MOUSE_EVENT_UP;
		public const int POST_UP = MouseActionInfo.MOUSE_EVENT_AFTER_UP;
		public const int HOVER = MouseActionInfo.MOUSE_EVENT_HOVER;
	}
}
