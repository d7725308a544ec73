namespace Rational.Test.Ft.Script
{
	/// <summary>
	/// The subitem that is the link with this text.
	/// </summary>
	public class Link : Subitem
	{
		private string link;

		public Link(string link)
		{
			this.link = link;
		}

		public string GetLink()
		{
			return link;
		}

		public override string ToString()
		{
			return "atLink(" + Rational.Test.Ft.Sys.MethodSpecification.Literal(link) + ")";
		}
	}
}
