namespace Rational.Test.Ft.Object.Interfaces
{
	/// <summary>
	/// A proxy of a control whose text a script sets and reads.
	/// </summary>
	public interface IText
	{
	}
}
