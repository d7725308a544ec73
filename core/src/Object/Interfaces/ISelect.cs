namespace Rational.Test.Ft.Object.Interfaces
{
	/// <summary>
	/// A proxy of a control whose items a script selects (list box, list view).
	/// </summary>
	public interface ISelect
	{
	}
}
