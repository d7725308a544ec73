namespace Rational.Test.Ft.Object.Interfaces
{
	/// <summary>
	/// A proxy of a control with a state that a script sets (check box, radio button).
	/// </summary>
	public interface IToggle
	{
	}
}
