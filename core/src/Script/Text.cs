namespace Rational.Test.Ft.Script
{
	/// <summary>
	/// The subitem shown with this text; the index picks among several with the same text.
	/// </summary>
	public class Text : Subitem
	{
		private string text;
		private int index;

		public Text(string text) : this(text, 0)
		{
		}

		public Text(string text, int index)
		{
			this.text = text;
			this.index = index;
		}

		public string GetText()
		{
			return text;
		}

		public int GetIndex()
		{
			return index;
		}

		public override string ToString()
		{
			return index == 0 ? "atText(" + Rational.Test.Ft.Sys.MethodSpecification.Literal(text) + ")" : "atText(" + Rational.Test.Ft.Sys.MethodSpecification.Literal(text) + ", " + index + ")";
		}
	}
}
