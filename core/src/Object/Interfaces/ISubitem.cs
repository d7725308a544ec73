using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Object.Interfaces
{
	/// <summary>
	/// A proxy of an object made of subitems, which gives the object a subitem names.
	/// </summary>
	public interface ISubitem
	{
		object GetSubitem(Subitem subitem);
	}
}
