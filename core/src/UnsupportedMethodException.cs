namespace Rational.Test.Ft
{
	/// <summary>
	/// Thrown when an object has no method that a script's call names.
	/// </summary>
	public class UnsupportedMethodException : RationalTestException
	{
		public UnsupportedMethodException(string method) : base("no method " + method)
		{
		}

		public UnsupportedMethodException(string className, string method) : base(className + " has no method " + method)
		{
		}

		public UnsupportedMethodException(string className, string method, string reason) : base(className + " has no method " + method + ": " + reason)
		{
		}
	}
}
