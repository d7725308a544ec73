namespace Rational.Test.Ft.Object.Map
{
	/// <summary>
	/// Pairs of a mapped object and the object found for it.
	/// </summary>
	public class SpyMappedPair
	{
		/// <summary>
		/// A mapped object and the proxy found for it.
		/// </summary>
		public struct MappedPair
		{
		}
	}
}
