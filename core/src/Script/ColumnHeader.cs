namespace Rational.Test.Ft.Script
{
	/// <summary>
	/// The header of a table's column, named by another subitem (its text or index).
	/// </summary>
	public class ColumnHeader : Subitem
	{
		private Subitem header;

		public ColumnHeader(Subitem header)
		{
			this.header = header;
		}

		public Subitem GetHeader()
		{
			return header;
		}

		public override string ToString()
		{
			return "atColumnHeader(" + header + ")";
		}
	}
}
