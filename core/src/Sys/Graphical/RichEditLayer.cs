/*
 * Reads a rich edit control's default character format and its selected text by sending it
 * messages through SendMessageW, with structures laid out the way the control fills them in.
 * GetFontInfo turns the returned effect bits and twip height into a FontInfo. GetSelectedText
 * first asks for the selection range to size an unmanaged buffer, then has the control copy the
 * text into it.
 */
using System;
using System.Runtime.InteropServices;

namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// Messages of Windows' rich edit control (Windows only; elsewhere they throw DllNotFoundException).
	/// </summary>
	public static class RichEditLayer
	{
		[StructLayout(LayoutKind.Sequential)]
		private struct CHARRANGE
		{
			public int cpMin;
			public int cpMax;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct CHARFORMAT
		{
			public uint cbSize;
			public uint dwMask;
			public uint dwEffects;
			public int yHeight;
			public int yOffset;
			public int crTextColor;
			public byte bCharSet;
			public byte bPitchAndFamily;
			/// <summary>
			/// The Unicode CharSet makes the face name an inline array of 32 UTF-16 characters, the
			/// form the control writes.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
			public string szFaceName;
		}

		private const int EM_EXGETSEL = 0x0434;
		private const int EM_GETCHARFORMAT = 0x043A;
		private const int EM_GETSELTEXT = 0x043E;

		private const int SCF_DEFAULT = 0x0000;
		private const uint CFE_BOLD = 0x0001;
		private const uint CFE_ITALIC = 0x0002;
		private const uint CFE_UNDERLINE = 0x0004;
		private const uint CFE_STRIKEOUT = 0x0008;

		[DllImport("user32.dll", EntryPoint = "SendMessageW")]
		private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll", EntryPoint = "SendMessageW")]
		private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref CHARRANGE lParam);

		[DllImport("user32.dll", EntryPoint = "SendMessageW", CharSet = CharSet.Unicode)]
		private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref CHARFORMAT lParam);

		/// <summary>
		/// The control's default character format as a FontInfo: face, styles and height in points.
		/// </summary>
		public static FontInfo GetFontInfo(IntPtr hWnd)
		{
			CHARFORMAT format = new CHARFORMAT();
			// The control reads cbSize to tell which format structure it was given, so it is set
			// before sending.
			format.cbSize = (uint)Marshal.SizeOf(typeof(CHARFORMAT));
			SendMessage(hWnd, EM_GETCHARFORMAT, new IntPtr(SCF_DEFAULT), ref format);
			FontStyles styles = 0;
			// Each CFE bit that is set adds its matching style; a plain font leaves styles at 0.
			styles |= (format.dwEffects & CFE_BOLD) != 0 ? FontStyles.Bold : 0;
			styles |= (format.dwEffects & CFE_ITALIC) != 0 ? FontStyles.Italic : 0;
			styles |= (format.dwEffects & CFE_UNDERLINE) != 0 ? FontStyles.Underline : 0;
			styles |= (format.dwEffects & CFE_STRIKEOUT) != 0 ? FontStyles.Strikethrough : 0;
			// yHeight is in twips, 20 to the point.
			return new FontInfo(format.szFaceName, styles, format.yHeight / 20);
		}

		/// <summary>
		/// The selected text, "" when nothing is selected.
		/// </summary>
		public static string GetSelectedText(IntPtr hWnd)
		{
			CHARRANGE range = new CHARRANGE();
			SendMessage(hWnd, EM_EXGETSEL, IntPtr.Zero, ref range);
			// Room for the selection's UTF-16 characters plus a terminator: cpMin 3 and cpMax 8
			// give (5 + 1) * 2 = 12 bytes. Max keeps a reversed range from giving a negative size.
			IntPtr buffer = Marshal.AllocHGlobal((Math.Max(range.cpMax - range.cpMin, 0) + 1) * 2);
			try
			{
				// The reply is the number of characters copied, so exactly that many are read
				// back.
				int length = SendMessage(hWnd, EM_GETSELTEXT, IntPtr.Zero, buffer).ToInt32();
				return Marshal.PtrToStringUni(buffer, length);
			}
			finally
			{
				Marshal.FreeHGlobal(buffer);
			}
		}
	}
}
