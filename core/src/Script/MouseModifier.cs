namespace Rational.Test.Ft.Script
{
	/// <summary>
	/// Single values of the MouseModifiers bit map: nothing held, or the left button alone.
	/// </summary>
	public enum MouseModifier
	{
		None = 0,
		LEFT = MouseModifiers.LEFT
	}
}
