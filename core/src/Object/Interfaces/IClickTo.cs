namespace Rational.Test.Ft.Object.Interfaces
{
	/// <summary>
	/// A proxy of a control that a script clicks to a position (track bar).
	/// </summary>
	public interface IClickTo
	{
	}
}
