// Stand-in for SAP GUI Scripting: a calendar shell.
using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Interop.SAPScripting
{
	/// <summary>
	/// A calendar (GuiShell, SubType Calendar): its focus date, first visible date and selected
	/// interval (attributes FocusDate, FirstVisibleDate, SelectionInterval), dates written
	/// "yyyyMMdd", an interval "start,end". Selecting dates focuses the first. Weeks are ISO weeks
	/// (from Monday; week 1 holds the year's first Thursday); today is the computer's.
	/// </summary>
	public class GuiCalendarClass : GuiShellClass
	{
		internal GuiCalendarClass()
		{
		}

		public string FocusDate
		{
			get { return Get("FocusDate", Today); }
			set { Set("FocusDate", DateText(Parse(value))); }
		}

		public string FirstVisibleDate
		{
			get { return Get("FirstVisibleDate", FocusDate); }
			set { Set("FirstVisibleDate", DateText(Parse(value))); }
		}

		/// <summary>
		/// The selected dates, "start,end"; a single date selects that day.
		/// </summary>
		public string SelectionInterval
		{
			get { return Get("SelectionInterval", FocusDate + "," + FocusDate); }
			set
			{
				string[] dates = value.Split(',');
				SelectRange(dates[0], dates[dates.Length - 1]);
			}
		}

		public string Today
		{
			get { return DateText(DateTime.Today); }
		}

		public void SelectRange(string From, string To)
		{
			if (Parse(To) < Parse(From))
			{
				throw new COMException(To + " comes before " + From);
			}
			FocusDate = From;
			Set("SelectionInterval", DateText(Parse(From)) + "," + DateText(Parse(To)));
		}

		public void SelectMonth(int Month, int Year)
		{
			DateTime first = new DateTime(Year, Month, 1);
			SelectRange(DateText(first), DateText(first.AddMonths(1).AddDays(-1)));
		}

		public void SelectWeek(int Week, int Year)
		{
			DateTime fourth = new DateTime(Year, 1, 4);
			DateTime monday = fourth.AddDays(-(((int)fourth.DayOfWeek + 6) % 7) + 7 * (Week - 1));
			if (GetWeekNumber(DateText(monday)) != Week)
			{
				throw new COMException(Year + " has no week " + Week);
			}
			SelectRange(DateText(monday), DateText(monday.AddDays(6)));
		}

		public string CreateDate(int Day, int Month, int Year)
		{
			return DateText(new DateTime(Year, Month, Day));
		}

		public int GetDay(string Date)
		{
			return Parse(Date).Day;
		}

		public int GetMonth(string Date)
		{
			return Parse(Date).Month;
		}

		public int GetYear(string Date)
		{
			return Parse(Date).Year;
		}

		public int GetWeekNumber(string Date)
		{
			DateTime day = Parse(Date);
			return (day.AddDays(3 - ((int)day.DayOfWeek + 6) % 7).DayOfYear - 1) / 7 + 1;
		}

		public string GetWeekday(string Date)
		{
			return Parse(Date).DayOfWeek.ToString();
		}

		/// <summary>
		/// 1 for a Saturday or Sunday, else 0.
		/// </summary>
		public int IsWeekend(string Date)
		{
			DayOfWeek day = Parse(Date).DayOfWeek;
			return day == DayOfWeek.Saturday || day == DayOfWeek.Sunday ? 1 : 0;
		}

		private static DateTime Parse(string date)
		{
			return DateTime.ParseExact(date.Trim(), "yyyyMMdd", CultureInfo.InvariantCulture);
		}

		private static string DateText(DateTime date)
		{
			return date.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
		}
	}
}
