namespace Rational.Test.Ft.Object.Interfaces
{
	/// <summary>
	/// A proxy of a top-level window.
	/// </summary>
	public interface ITopWindow
	{
		void Activate();
	}
}
