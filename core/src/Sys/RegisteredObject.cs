using Rational.Test.Ft.Domain;

namespace Rational.Test.Ft.Sys
{
	/// <summary>
	/// What the registry keeps of a proxy: the object it stands beside and the channel its calls
	/// run on.
	/// </summary>
	public interface RegisteredObject
	{
		object GetObject();

		IChannel GetChannel();
	}
}
