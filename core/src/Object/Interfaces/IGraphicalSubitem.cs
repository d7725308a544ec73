namespace Rational.Test.Ft.Object.Interfaces
{
	/// <summary>
	/// A proxy of a graphical object whose subitems a script acts on.
	/// </summary>
	public interface IGraphicalSubitem
	{
	}
}
