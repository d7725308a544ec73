namespace Rational.Test.Ft.Domain
{
	/// <summary>
	/// The states of a recorded mouse action (IMouseActionInfo.GetEventState()) by the names the
	/// UI Automation proxies use.
	/// </summary>
	public class ActionState
	{
		public const int STATE_PRE_DOWN = MouseActionInfo.MOUSE_EVENT_DOWN;
		public const int STATE_PRE_UP = MouseActionInfo.MOUSE_EVENT_UP;
		public const int STATE_POST_UP = MouseActionInfo.MOUSE_EVENT_AFTER_UP;
		public const int STATE_HOVER = MouseActionInfo.MOUSE_EVENT_HOVER;
	}
}
