using System;
using System.Runtime.InteropServices;

namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// Messages of Windows' trackbar control (Windows only; elsewhere they throw DllNotFoundException).
	/// Rectangles and tic positions are in the control's client coordinates.
	/// </summary>
	public static class TrackBarLayer
	{
		public const int TBS_VERT = 0x0002;

		private const int TBM_GETPOS = 0x0400;
		private const int TBM_GETRANGEMIN = 0x0401;
		private const int TBM_GETRANGEMAX = 0x0402;
		private const int TBM_SETPOS = 0x0405;
		private const int TBM_GETTICPOS = 0x040F;
		private const int TBM_GETPAGESIZE = 0x0416;
		private const int TBM_GETLINESIZE = 0x0418;
		private const int TBM_GETTHUMBRECT = 0x0419;
		private const int TBM_GETCHANNELRECT = 0x041A;

		[DllImport("user32.dll", EntryPoint = "SendMessageW")]
		private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll", EntryPoint = "SendMessageW")]
		private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref Rect lParam);

		public static int GetPosition(IntPtr hWnd)
		{
			return SendMessage(hWnd, TBM_GETPOS, IntPtr.Zero, IntPtr.Zero).ToInt32();
		}

		/// <summary>
		/// Moves the thumb to the position (TBM_SETPOS, redrawn; the parent gets no notification).
		/// </summary>
		public static void SetPosition(IntPtr hWnd, int position)
		{
			SendMessage(hWnd, TBM_SETPOS, new IntPtr(1), new IntPtr(position));
		}

		public static int GetRangeMin(IntPtr hWnd)
		{
			return SendMessage(hWnd, TBM_GETRANGEMIN, IntPtr.Zero, IntPtr.Zero).ToInt32();
		}

		public static int GetRangeMax(IntPtr hWnd)
		{
			return SendMessage(hWnd, TBM_GETRANGEMAX, IntPtr.Zero, IntPtr.Zero).ToInt32();
		}

		public static int GetLineSize(IntPtr hWnd)
		{
			return SendMessage(hWnd, TBM_GETLINESIZE, IntPtr.Zero, IntPtr.Zero).ToInt32();
		}

		public static int GetPageSize(IntPtr hWnd)
		{
			return SendMessage(hWnd, TBM_GETPAGESIZE, IntPtr.Zero, IntPtr.Zero).ToInt32();
		}

		/// <summary>
		/// The client x (y for a vertical trackbar) of the tic mark at that index (the end tics have
		/// none); -1 when there is no such tic.
		/// </summary>
		public static int GetTicPosition(IntPtr hWnd, int index)
		{
			return SendMessage(hWnd, TBM_GETTICPOS, new IntPtr(index), IntPtr.Zero).ToInt32();
		}

		public static System.Drawing.Rectangle GetThumbRectangle(IntPtr hWnd)
		{
			return GetRectangle(hWnd, TBM_GETTHUMBRECT);
		}

		public static System.Drawing.Rectangle GetChannelRectangle(IntPtr hWnd)
		{
			return GetRectangle(hWnd, TBM_GETCHANNELRECT);
		}

		private static System.Drawing.Rectangle GetRectangle(IntPtr hWnd, int msg)
		{
			Rect rect = new Rect();
			SendMessage(hWnd, msg, IntPtr.Zero, ref rect);
			return System.Drawing.Rectangle.FromLTRB(rect.left, rect.top, rect.right, rect.bottom);
		}
	}
}
