namespace Rational.Test.Ft.Domain
{
	/// <summary>
	/// One mouse event of a recorded action: where (screen coordinates) and with which buttons
	/// and keys (a MouseModifiers bit map).
	/// </summary>
	public interface IMouseEventInfo
	{
		int GetX();

		int GetY();

		int GetModifiers();
	}
}
