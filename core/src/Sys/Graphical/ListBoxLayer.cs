using System;
using System.Runtime.InteropServices;

namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// Messages of Windows' list box (Windows only; elsewhere they throw DllNotFoundException).
	/// </summary>
	public static class ListBoxLayer
	{
		private const int LB_SETSEL = 0x0185;
		private const int LB_SETCURSEL = 0x0186;
		private const int LB_GETSEL = 0x0187;
		private const int LB_GETITEMRECT = 0x0198;

		private const int LBS_MULTIPLESEL = 0x0008;
		private const int LBS_EXTENDEDSEL = 0x0800;

		private const int GWL_STYLE = -16;

		[DllImport("user32.dll", EntryPoint = "SendMessageW")]
		private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll", EntryPoint = "SendMessageW")]
		private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref Rect lParam);

		[DllImport("user32.dll", EntryPoint = "GetWindowLongW")]
		private static extern int GetWindowLong(IntPtr hWnd, int index);

		/// <summary>
		/// Whether all the given window style bits (LBS_*) are set.
		/// </summary>
		public static bool hasStyle(IntPtr hWnd, int style)
		{
			return (GetWindowLong(hWnd, GWL_STYLE) & style) == style;
		}

		public static bool IsItemSelected(IntPtr hWnd, int item)
		{
			return SendMessage(hWnd, LB_GETSEL, new IntPtr(item), IntPtr.Zero).ToInt32() > 0;
		}

		/// <summary>
		/// Selects or deselects the item; item -1 means every item. A single-selection list box
		/// only has "select this one" and "select none".
		/// </summary>
		public static void SelectItem(IntPtr hWnd, int item, bool select)
		{
			if (hasStyle(hWnd, LBS_MULTIPLESEL) || hasStyle(hWnd, LBS_EXTENDEDSEL))
				SendMessage(hWnd, LB_SETSEL, new IntPtr(select ? 1 : 0), new IntPtr(item));
			else
				SendMessage(hWnd, LB_SETCURSEL, new IntPtr(select ? item : -1), IntPtr.Zero);
		}

		/// <summary>
		/// The item's rectangle in client coordinates; -1 (LB_ERR) on failure.
		/// </summary>
		public static int GetItemRectangle(IntPtr hWnd, int item, ref System.Drawing.Rectangle rectangle)
		{
			Rect rect = new Rect();
			int result = SendMessage(hWnd, LB_GETITEMRECT, new IntPtr(item), ref rect).ToInt32();
			rectangle = System.Drawing.Rectangle.FromLTRB(rect.left, rect.top, rect.right, rect.bottom);
			return result;
		}
	}
}
