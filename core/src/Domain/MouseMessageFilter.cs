namespace Rational.Test.Ft.Domain
{
	/// <summary>
	/// Mouse event filters (IMouseActionInfo.SetMouseEventFilter): every later event of the
	/// action but its mouse messages.
	/// </summary>
	public class MouseMessageFilter
	{
		public const int AllButMouseEvents = ~((int)MouseState.DOWN | (int)MouseState.UP | (int)MouseState.HOVER | (int)MouseState.MOTION);
	}
}
