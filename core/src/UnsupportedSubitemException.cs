using Rational.Test.Ft.Script;

namespace Rational.Test.Ft
{
	/// <summary>
	/// Thrown when a test object does not take this kind of subitem.
	/// </summary>
	public class UnsupportedSubitemException : RationalTestException
	{
		public UnsupportedSubitemException(Subitem subitem) : base("unsupported subitem: " + subitem)
		{
		}

		public UnsupportedSubitemException(string message) : base(message)
		{
		}
	}
}
