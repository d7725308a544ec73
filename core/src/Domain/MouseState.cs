namespace Rational.Test.Ft.Domain
{
	/// <summary>
	/// The states of a recorded mouse action (IMouseActionInfo.GetEventState), as the recorder
	/// sets them (MouseActionInfo.MOUSE_EVENT_*), and the motion between press and release.
	/// </summary>
	public enum MouseState
	{
		DOWN = MouseActionInfo.MOUSE_EVENT_DOWN,
		UP = MouseActionInfo.MOUSE_EVENT_UP,
		HOVER = MouseActionInfo.MOUSE_EVENT_HOVER,
		MOTION = 16
	}
}
