namespace Rational.Test.Ft.Object.Library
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
