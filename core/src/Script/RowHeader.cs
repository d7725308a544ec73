namespace Rational.Test.Ft.Script
{
	/// <summary>
	/// The header of a table's row, named by another subitem (its text or index).
	/// </summary>
	public class RowHeader : Subitem
	{
		private Subitem header;

		public RowHeader(Subitem header)
		{
			this.header = header;
		}

		public Subitem GetHeader()
		{
			return header;
		}

		public override string ToString()
		{
			return "atRowHeader(" + header + ")";
		}
	}
}
