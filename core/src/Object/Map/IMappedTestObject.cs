using System.Collections;

namespace Rational.Test.Ft.Object.Map
{
	/// <summary>
	/// One object of a script's object map, as a domain that finds its own objects reads it: its
	/// recognition property names and values.
	/// </summary>
	public interface IMappedTestObject
	{
		ICollection GetPropertyNames();

		bool HasProperty(string propertyName);

		object GetProperty(string propertyName);
	}
}
