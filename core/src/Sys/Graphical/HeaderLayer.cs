using System;
using System.Runtime.InteropServices;

namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// Messages of Windows' header control (Windows only; elsewhere they throw DllNotFoundException).
	/// </summary>
	public static class HeaderLayer
	{
		/// <summary>
		/// Windows' HDHITTESTINFO.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct HeaderHitTestInfo
		{
			public System.Drawing.Point pt;
			public uint flags;
			public int iItem;
		}

		private const int HDM_GETITEMRECT = 0x1207;

		[DllImport("user32.dll", EntryPoint = "SendMessageW")]
		private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref Rect lParam);

		/// <summary>
		/// The rectangle of the header item, in the header's client coordinates; non-zero on success.
		/// </summary>
		public static int GetItemRectangle(IntPtr hWnd, int index, ref System.Drawing.Rectangle rectangle)
		{
			Rect rect = new Rect();
			int result = SendMessage(hWnd, HDM_GETITEMRECT, new IntPtr(index), ref rect).ToInt32();
			rectangle = System.Drawing.Rectangle.FromLTRB(rect.left, rect.top, rect.right, rect.bottom);
			return result;
		}
	}
}
