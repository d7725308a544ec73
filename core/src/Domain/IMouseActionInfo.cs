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

		/// <summary>
		/// Which of the action's later events (a bit map of MouseState values) the proxy that set
		/// it still takes.
		/// </summary>
		void SetMouseEventFilter(int mouseEventFilter);

		/// <summary>
		/// The screen point where the action's last event was (where a drag dropped), as a script
		/// argument.
		/// </summary>
		MethodSpecification GetDropPointMethodSpecification();
	}
}
