namespace Rational.Test.Ft.Script
{
	/// <summary>
	/// The header of a list's or a table's column, named by another subitem (its text or index).
	/// </summary>
	public class Header : Subitem
	{
		private Subitem header;

		public Header(Subitem header)
		{
			this.header = header;
		}

		public Subitem GetHeader()
		{
			return header;
		}

		public override string ToString()
		{
			return "atHeader(" + header + ")";
		}
	}
}
