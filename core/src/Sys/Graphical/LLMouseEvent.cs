using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// One low-level mouse event at a screen point: 1 presses the button of the modifiers (with
	/// their keys), 2 releases it (and the keys), 3 moves the mouse, the buttons as they are.
	/// </summary>
	public class LLMouseEvent
	{
		private int kind;
		private int modifiers;
		private System.Drawing.Point point;

		public LLMouseEvent(int kind, int modifiers, System.Drawing.Point point)
		{
			this.kind = kind;
			this.modifiers = modifiers;
			this.point = point;
		}

		public void Emit()
		{
			Screen.Get().MouseEvent(kind == 1 ? "mousedown" : kind == 2 ? "mouseup" : null, new MouseModifiers(modifiers), point);
		}
	}
}
