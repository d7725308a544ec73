using System;
using System.Runtime.InteropServices;

namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// Messages of Windows' tooltip control (Windows only; elsewhere they throw DllNotFoundException).
	/// </summary>
	public static class ToolTipLayer
	{
		[StructLayout(LayoutKind.Sequential)]
		private struct TOOLINFO
		{
			public uint cbSize;
			public uint uFlags;
			public IntPtr hwnd;
			public IntPtr uId;
			public Rect rect;
			public IntPtr hinst;
			public IntPtr lpszText;
			public IntPtr lParam;
			public IntPtr lpReserved;
		}

		private const int TTM_GETTEXTW = 0x0438;
		private const int TTM_GETCURRENTTOOLW = 0x043B;

		/// <summary>
		/// Tool texts are cut to this length.
		/// </summary>
		private const int TEXT_LENGTH = 1024;

		[DllImport("user32.dll", EntryPoint = "SendMessageW")]
		private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref TOOLINFO lParam);

		/// <summary>
		/// The text of the tooltip's current tool (the one it shows or is about to show) when that
		/// tool belongs to the window owner; "" otherwise.
		/// </summary>
		public static string GetText(IntPtr toolTip, IntPtr owner)
		{
			TOOLINFO info = new TOOLINFO();
			info.cbSize = (uint)Marshal.SizeOf(typeof(TOOLINFO));
			if (SendMessage(toolTip, TTM_GETCURRENTTOOLW, IntPtr.Zero, ref info) == IntPtr.Zero || info.hwnd != owner)
				return string.Empty;
			info.lpszText = Marshal.AllocHGlobal(TEXT_LENGTH * 2);
			try
			{
				Marshal.WriteInt16(info.lpszText, 0);
				SendMessage(toolTip, TTM_GETTEXTW, new IntPtr(TEXT_LENGTH), ref info);
				return Marshal.PtrToStringUni(info.lpszText);
			}
			finally
			{
				Marshal.FreeHGlobal(info.lpszText);
			}
		}
	}
}
