namespace Rational.Test.Ft.Value
{
	/// <summary>
	/// A recognition property value that matches by a regular expression instead of equality.
	/// </summary>
	public class RegularExpression
	{
		private string pattern;

		public RegularExpression(string pattern)
		{
			this.pattern = pattern;
		}

		public override string ToString()
		{
			return pattern;
		}
	}
}
