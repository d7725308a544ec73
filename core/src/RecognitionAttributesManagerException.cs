namespace Rational.Test.Ft
{
	/// <summary>
	/// Thrown when the recognition properties of a class are not known.
	/// </summary>
	public class RecognitionAttributesManagerException : RationalTestException
	{
		public RecognitionAttributesManagerException(string message) : base(message)
		{
		}
	}
}
