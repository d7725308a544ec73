using Rational.Test.Ft.Sys;

namespace Rational.Test.Ft.Domain
{
	/// <summary>
	/// A mouse action being recorded: its events from the first press to the last release, the
	/// state it is in (MouseActionInfo.MOUSE_EVENT_*), and the script command a proxy makes of it.
	/// </summary>
	public interface IMouseActionInfo
	{
		int GetEventState();

		int GetEventCount();

		IMouseEventInfo GetEventInfo(int index);

		int GetClickCount();

		bool IsDrag();

		void SetActionMethodSpecification(MethodSpecification methodSpecification);

		MethodSpecification GetActionMethodSpecification();

		MethodSpecification GetDropPointMethodSpecification();

		/// <summary>
		/// Which of the action's later events (a bit map of MouseState values) the proxy that set
		/// it still takes.
		/// </summary>
		void SetMouseEventFilter(int mouseEventFilter);
	}
}
