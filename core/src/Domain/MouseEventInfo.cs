/*
 * Stores one mouse event's screen point and modifier bits once, for MouseActionInfo to compare
 * each event with the first in IsDrag.
 */
namespace Rational.Test.Ft.Domain
{
	public class MouseEventInfo : IMouseEventInfo
	{
		private int x;
		private int y;
		private int modifiers;

		public MouseEventInfo(int x, int y, int modifiers)
		{
			this.x = x;
			this.y = y;
			this.modifiers = modifiers;
		}

		public int GetX()
		{
			return x;
		}

		public int GetY()
		{
			return y;
		}

		public int GetModifiers()
		{
			return modifiers;
		}
	}
}
