/*
 * Names a calendar day by month, day and year, stored as given with no range check.
 */
namespace Rational.Test.Ft.Script
{
	/// <summary>
	/// The day of a calendar.
	/// </summary>
	public class Date : Subitem
	{
		private int month;
		private int day;
		private int year;

		public Date(int month, int day, int year)
		{
			this.month = month;
			this.day = day;
			this.year = year;
		}

		public int GetMonth()
		{
			return month;
		}

		public int GetDay()
		{
			return day;
		}

		public int GetYear()
		{
			return year;
		}

		/// <summary>
		/// Writes the fields in constructor order, month first: Date(7, 4, 30) gives "atDate(7, 4,
		/// 30)".
		/// </summary>
		public override string ToString()
		{
			return "atDate(" + month + ", " + day + ", " + year + ")";
		}
	}
}
