namespace Rational.Test.Ft.Object.Interfaces
{
	/// <summary>
	/// A proxy of a framed window, which can be minimized (iconified).
	/// </summary>
	public interface IFrame
	{
		bool IsIconified();

		void Restore();
	}
}
