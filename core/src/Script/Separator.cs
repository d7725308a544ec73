namespace Rational.Test.Ft.Script
{
	/// <summary>
	/// The n-th separator of a menu or tool bar, counted from 1.
	/// </summary>
	public class Separator : Subitem
	{
		private int separator;

		public Separator(int separator)
		{
			this.separator = separator;
		}

		public int GetSeparator()
		{
			return separator;
		}

		public override string ToString()
		{
			return "atSeparator(" + separator + ")";
		}
	}
}
