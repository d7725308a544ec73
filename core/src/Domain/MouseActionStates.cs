namespace Rational.Test.Ft.Domain
{
	/// <summary>
	/// Mouse event filters (IMouseActionInfo.SetMouseEventFilter): none of the action's later
	/// events.
	/// </summary>
	public class MouseActionStates
	{
		public const int MAS_NONE = 0;
	}
}
