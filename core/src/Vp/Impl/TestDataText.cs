/*
 * Wraps a string as verification-point data, equal when the strings match ordinally, two nulls
 * included.
 */
namespace Rational.Test.Ft.Vp.Impl
{
	/// <summary>
	/// Text test data.
	/// </summary>
	public class TestDataText : TestData
	{
		private string text;

		public TestDataText(string text)
		{
			this.text = text;
		}

		public override bool Equals(object other)
		{
			TestDataText otherText = other as TestDataText;
			return otherText != null && otherText.text == text;
		}

		public override int GetHashCode()
		{
			return text == null ? 0 : text.GetHashCode();
		}

		public override string ToString()
		{
			// A null text prints as empty quotes, the same as an empty string.
			return "\"" + text + "\"";
		}
	}
}
