using System;
using System.Runtime.InteropServices;

namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// Messages of Windows' toolbar control (Windows only; elsewhere they throw DllNotFoundException).
	/// Buttons (separators included) are 0-based indexes; rectangles are in client coordinates.
	/// </summary>
	public static class ToolBarLayer
	{
		public const int TBSTATE_CHECKED = 0x01;
		public const int TBSTATE_ENABLED = 0x04;
		public const int TBSTATE_HIDDEN = 0x08;

		/// <summary>
		/// Windows' TBBUTTON; its reserved bytes are the padding before dwData.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private struct TBBUTTON
		{
			public int iBitmap;
			public int idCommand;
			public byte fsState;
			public byte fsStyle;
			public IntPtr dwData;
			public IntPtr iString;
		}

		private const int TB_GETBUTTON = 0x0417;
		private const int TB_GETITEMRECT = 0x041D;
		private const int TB_GETBUTTONTEXTW = 0x044B;
		private const int TBSTYLE_SEP = 0x0001;

		[DllImport("user32.dll", EntryPoint = "SendMessageW")]
		private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll", EntryPoint = "SendMessageW")]
		private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref TBBUTTON lParam);

		[DllImport("user32.dll", EntryPoint = "SendMessageW")]
		private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref Rect lParam);

		[DllImport("user32.dll", EntryPoint = "SendMessageW")]
		private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref Point lParam);

		/// <summary>
		/// Sends a message whose lParam is a POINT, as TB_HITTEST (which gives the button index,
		/// negative for a separator or nothing).
		/// </summary>
		public static int SendMessageWithPoint(IntPtr hWnd, int msg, int wParam, ref Point point)
		{
			return SendMessage(hWnd, msg, new IntPtr(wParam), ref point).ToInt32();
		}

		/// <summary>
		/// The button's rectangle; non-zero on success.
		/// </summary>
		public static int GetButtonRectangle(IntPtr hWnd, int index, ref System.Drawing.Rectangle rectangle)
		{
			Rect rect = new Rect();
			int result = SendMessage(hWnd, TB_GETITEMRECT, new IntPtr(index), ref rect).ToInt32();
			rectangle = System.Drawing.Rectangle.FromLTRB(rect.left, rect.top, rect.right, rect.bottom);
			return result;
		}

		/// <summary>
		/// The button's text, "" when it has none.
		/// </summary>
		public static string GetButtonText(IntPtr hWnd, int index)
		{
			IntPtr command = new IntPtr(GetButton(hWnd, index).idCommand);
			int length = SendMessage(hWnd, TB_GETBUTTONTEXTW, command, IntPtr.Zero).ToInt32();
			if (length <= 0)
				return string.Empty;
			IntPtr buffer = Marshal.AllocHGlobal((length + 1) * 2);
			try
			{
				length = SendMessage(hWnd, TB_GETBUTTONTEXTW, command, buffer).ToInt32();
				return length > 0 ? Marshal.PtrToStringUni(buffer, length) : string.Empty;
			}
			finally
			{
				Marshal.FreeHGlobal(buffer);
			}
		}

		/// <summary>
		/// Whether the button has all the given style bits (TBSTYLE_*); style 0 (TBSTYLE_BUTTON)
		/// means a button that is not a separator.
		/// </summary>
		public static bool hasStyle(IntPtr hWnd, int index, uint style)
		{
			uint buttonStyle = GetButton(hWnd, index).fsStyle;
			return style == 0 ? (buttonStyle & TBSTYLE_SEP) == 0 : (buttonStyle & style) == style;
		}

		/// <summary>
		/// Whether the button has all the given state bits (TBSTATE_*).
		/// </summary>
		public static bool IsState(IntPtr hWnd, int index, uint state)
		{
			return (GetButton(hWnd, index).fsState & state) == state;
		}

		private static TBBUTTON GetButton(IntPtr hWnd, int index)
		{
			TBBUTTON button = new TBBUTTON();
			SendMessage(hWnd, TB_GETBUTTON, new IntPtr(index), ref button);
			return button;
		}
	}
}
