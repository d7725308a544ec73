namespace Rational.Test.Ft.Object.Interfaces
{
	/// <summary>
	/// A proxy that sets its control's text itself, on the control's own thread.
	/// </summary>
	public interface ISetTextCallback
	{
		void SetTextOnObject(string text);
	}
}
