using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// Calls of Windows' gdi32 (Windows only; elsewhere they throw DllNotFoundException).
	/// </summary>
	public static class GDILayer
	{
		/// <summary>
		/// Indexes of GetDeviceCaps.
		/// </summary>
		public enum DeviceInfoType
		{
			LOGPIXELSX = 88,
			LOGPIXELSY = 90
		}

		/// <summary>
		/// Mapping modes of a device context (MM_*).
		/// </summary>
		public enum MappingModes
		{
			MM_TEXT = 1
		}

		[DllImport("gdi32.dll", EntryPoint = "GetObjectW", CharSet = CharSet.Unicode)]
		private static extern int GetObject(IntPtr handle, int size, out LogFont logFont);

		[DllImport("gdi32.dll")]
		private static extern int GetBkColor(IntPtr dc);

		[DllImport("gdi32.dll")]
		private static extern int GetTextColor(IntPtr dc);

		[DllImport("gdi32.dll")]
		public static extern IntPtr GetCurrentObject(IntPtr dc, uint objectType);

		[DllImport("gdi32.dll")]
		public static extern MappingModes GetMapMode(IntPtr dc);

		[DllImport("gdi32.dll")]
		public static extern int GetDeviceCaps(IntPtr dc, DeviceInfoType index);

		/// <summary>
		/// The LOGFONT of a font handle; false if it can't be read.
		/// </summary>
		public static bool GetFontObject(IntPtr font, out LogFont logFont)
		{
			return GetObject(font, Marshal.SizeOf(typeof(LogFont)), out logFont) != 0;
		}

		/// <summary>
		/// The background color of the window's device context.
		/// </summary>
		public static Color GetBackGroundColor(IntPtr window)
		{
			IntPtr dc = Win32Layer.GetDC(window);
			Color color = ColorTranslator.FromWin32(GetBkColor(dc));
			Win32Layer.ReleaseDC(window, dc);
			return color;
		}

		/// <summary>
		/// The text color of the window's device context.
		/// </summary>
		public static Color GetDisplayedTextColor(IntPtr window)
		{
			IntPtr dc = Win32Layer.GetDC(window);
			Color color = ColorTranslator.FromWin32(GetTextColor(dc));
			Win32Layer.ReleaseDC(window, dc);
			return color;
		}
	}
}
