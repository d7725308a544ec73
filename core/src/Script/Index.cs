namespace Rational.Test.Ft.Script
{
	/// <summary>
	/// The subitem at this position among its siblings, counted from 0.
	/// </summary>
	public class Index : Subitem
	{
		private int index;

		public Index(int index)
		{
			this.index = index;
		}

		public int GetIndex()
		{
			return index;
		}

		public override string ToString()
		{
			return "atIndex(" + index + ")";
		}
	}
}
