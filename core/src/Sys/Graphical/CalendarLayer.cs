using System;
using System.Runtime.InteropServices;

namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// Messages of Windows' month calendar control (Windows only; elsewhere they throw
	/// DllNotFoundException). Points and rectangles are in the control's client coordinates.
	/// </summary>
	public static class CalendarLayer
	{
		public const int MCS_MULTISELECT = 0x0002;
		public const int MCS_NOTODAY = 0x0010;

		public const uint MCHT_TITLEMONTH = 0x00010001;
		public const uint MCHT_TITLEYEAR = 0x00010002;
		public const uint MCHT_CALENDARDATE = 0x00020001;
		public const uint MCHT_CALENDARDATENEXT = 0x01020001;
		public const uint MCHT_CALENDARDATEPREV = 0x02020001;
		public const uint MCHT_TODAYLINK = 0x00030000;

		private const int MCM_GETCURSEL = 0x1001;
		private const int MCM_SETCURSEL = 0x1002;
		private const int MCM_GETMAXSELCOUNT = 0x1003;
		private const int MCM_GETSELRANGE = 0x1005;
		private const int MCM_SETSELRANGE = 0x1006;
		private const int MCM_GETMONTHRANGE = 0x1007;
		private const int MCM_GETCOLOR = 0x100B;
		private const int MCM_GETTODAY = 0x100D;
		private const int MCM_HITTEST = 0x100E;
		private const int MCM_GETFIRSTDAYOFWEEK = 0x1010;
		private const int MCM_GETRANGE = 0x1011;

		private const int MCSC_TEXT = 1;
		private const int MCSC_MONTHBK = 4;
		private const int GMR_VISIBLE = 0;

		[DllImport("user32.dll", EntryPoint = "SendMessageW")]
		private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll", EntryPoint = "SendMessageW")]
		private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref SYSTEMTIME lParam);

		[DllImport("user32.dll", EntryPoint = "SendMessageW")]
		private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, [In, Out] SYSTEMTIME[] lParam);

		[DllImport("user32.dll", EntryPoint = "SendMessageW")]
		private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref MCHITTESTINFO lParam);

		[DllImport("user32.dll", EntryPoint = "FindWindowExW", CharSet = CharSet.Unicode)]
		private static extern IntPtr FindWindowEx(IntPtr parent, IntPtr childAfter, string className, string windowName);

		[DllImport("user32.dll")]
		private static extern bool IsWindowVisible(IntPtr hWnd);

		[DllImport("user32.dll")]
		private static extern bool GetWindowRect(IntPtr hWnd, ref Rect rect);

		[DllImport("user32.dll")]
		private static extern int MapWindowPoints(IntPtr from, IntPtr to, ref Rect rect, int count);

		/// <summary>
		/// The boxed MCHITTESTINFO of the client point.
		/// </summary>
		public static object HitTest(IntPtr hWnd, System.Drawing.Point pt)
		{
			MCHITTESTINFO info = new MCHITTESTINFO();
			info.cbSize = (uint)Marshal.SizeOf(typeof(MCHITTESTINFO));
			info.pt = pt;
			SendMessage(hWnd, MCM_HITTEST, IntPtr.Zero, ref info);
			return info;
		}

		/// <summary>
		/// The selected date (single-selection calendar); non-zero on success.
		/// </summary>
		public static int GetCurrentSelectedDate(IntPtr hWnd, ref SYSTEMTIME date)
		{
			return SendMessage(hWnd, MCM_GETCURSEL, IntPtr.Zero, ref date).ToInt32();
		}

		/// <summary>
		/// Selects the date (single-selection calendar); non-zero on success.
		/// </summary>
		public static int SetCurrentSelectedDate(IntPtr hWnd, SYSTEMTIME date)
		{
			return SendMessage(hWnd, MCM_SETCURSEL, IntPtr.Zero, ref date).ToInt32();
		}

		/// <summary>
		/// The first and last selected dates into range[0] and range[1] (multi-selection
		/// calendar); non-zero on success.
		/// </summary>
		public static int GetSelectedDateRange(IntPtr hWnd, SYSTEMTIME[] range)
		{
			return SendMessage(hWnd, MCM_GETSELRANGE, IntPtr.Zero, range).ToInt32();
		}

		/// <summary>
		/// Selects range[0] to range[1] (multi-selection calendar); non-zero on success.
		/// </summary>
		public static int SetSelectedDateRange(IntPtr hWnd, SYSTEMTIME[] range)
		{
			return SendMessage(hWnd, MCM_SETSELRANGE, IntPtr.Zero, range).ToInt32();
		}

		/// <summary>
		/// The number of months shown wholly; their first and last days go into range[0] and
		/// range[1].
		/// </summary>
		public static int GetMonthRange(IntPtr hWnd, SYSTEMTIME[] range)
		{
			return SendMessage(hWnd, MCM_GETMONTHRANGE, new IntPtr(GMR_VISIBLE), range).ToInt32();
		}

		/// <summary>
		/// The minimum and maximum allowed dates into range[0] and range[1]; the result says which
		/// are set (GDTR_MIN 1, GDTR_MAX 2).
		/// </summary>
		public static int GetRange(IntPtr hWnd, SYSTEMTIME[] range)
		{
			return SendMessage(hWnd, MCM_GETRANGE, IntPtr.Zero, range).ToInt32();
		}

		/// <summary>
		/// The date the calendar takes as today; non-zero on success.
		/// </summary>
		public static int GetToday(IntPtr hWnd, ref SYSTEMTIME date)
		{
			return SendMessage(hWnd, MCM_GETTODAY, IntPtr.Zero, ref date).ToInt32();
		}

		public static int GetMaxSelCount(IntPtr hWnd)
		{
			return SendMessage(hWnd, MCM_GETMAXSELCOUNT, IntPtr.Zero, IntPtr.Zero).ToInt32();
		}

		/// <summary>
		/// The English name of the first day of the week, e.g. "Monday".
		/// </summary>
		public static string GetFirstDayOfWeek(IntPtr hWnd)
		{
			// The low word is 0 for Monday to 6 for Sunday; DayOfWeek counts from Sunday.
			int day = SendMessage(hWnd, MCM_GETFIRSTDAYOFWEEK, IntPtr.Zero, IntPtr.Zero).ToInt32() & 0xFFFF;
			return ((DayOfWeek)((day + 1) % 7)).ToString();
		}

		/// <summary>
		/// The color of the text within months.
		/// </summary>
		public static System.Drawing.Color GetTextColor(IntPtr hWnd)
		{
			return GetColor(hWnd, MCSC_TEXT);
		}

		/// <summary>
		/// The background color within months.
		/// </summary>
		public static System.Drawing.Color GetBackGroundColor(IntPtr hWnd)
		{
			return GetColor(hWnd, MCSC_MONTHBK);
		}

		/// <summary>
		/// The rectangle of the year up-down control the calendar shows while the year is edited,
		/// in the calendar's client coordinates; empty when it isn't shown.
		/// </summary>
		public static System.Drawing.Rectangle GetUpDownClientRectangle(IntPtr hWnd)
		{
			IntPtr upDown = FindWindowEx(hWnd, IntPtr.Zero, "msctls_updown32", null);
			if (upDown == IntPtr.Zero || !IsWindowVisible(upDown))
				return System.Drawing.Rectangle.Empty;
			Rect rect = new Rect();
			GetWindowRect(upDown, ref rect);
			MapWindowPoints(IntPtr.Zero, hWnd, ref rect, 2);
			return System.Drawing.Rectangle.FromLTRB(rect.left, rect.top, rect.right, rect.bottom);
		}

		private static System.Drawing.Color GetColor(IntPtr hWnd, int part)
		{
			int colorRef = SendMessage(hWnd, MCM_GETCOLOR, new IntPtr(part), IntPtr.Zero).ToInt32();
			return System.Drawing.ColorTranslator.FromWin32(colorRef);
		}
	}
}
