namespace Rational.Test.Ft.Script
{
	/// <summary>
	/// The header cell in the top left corner of a table, where the row and column headers meet.
	/// </summary>
	public class TopLeftHeader : Subitem
	{
		private Subitem subitem;

		public TopLeftHeader(Subitem subitem)
		{
			this.subitem = subitem;
		}

		public override string ToString()
		{
			return "atTopLeftHeader()";
		}
	}
}
