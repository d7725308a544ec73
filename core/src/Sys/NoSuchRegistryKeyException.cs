namespace Rational.Test.Ft.Sys
{
	/// <summary>
	/// Thrown when a registry key or value asked for is not there.
	/// </summary>
	public class NoSuchRegistryKeyException : RationalTestException
	{
		public NoSuchRegistryKeyException(string path) : base("no registry value " + path)
		{
		}
	}
}
