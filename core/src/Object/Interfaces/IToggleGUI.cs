namespace Rational.Test.Ft.Object.Interfaces
{
	/// <summary>
	/// A proxy of a toggle that a script sets by clicking it.
	/// </summary>
	public interface IToggleGUI
	{
	}
}
