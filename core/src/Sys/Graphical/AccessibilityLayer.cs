/*
 * Declares the oleacc calls that link a window to the IAccessible object of its contents, and the
 * MSAA numbers used to read those objects. AccessibleObjectFromWindow gets the object of a window,
 * AccessibleChildren lists what sits under it, and WindowFromAccessibleObject maps an object back
 * to its window. The role and state constants are the values Windows uses for IAccessible's
 * accRole and accState, and the navigation ones are for accNavigate.
 */
using System;
using System.Runtime.InteropServices;
using Accessibility;

namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// Calls of Windows' oleacc (MSAA) and its constants (Windows only; elsewhere the calls throw
	/// DllNotFoundException).
	/// </summary>
	public static class AccessibilityLayer
	{
		/// <summary>
		/// Both are success HRESULTs; failures are negative, so S_FALSE is not an error.
		/// </summary>
		public const int S_OK = 0;
		public const int S_FALSE = 1;

		/// <summary>
		/// IID_IAccessible; a field, not readonly, because callers pass it by ref.
		/// </summary>
		public static Guid IAccessibleGuid = new Guid("618736E0-3C3D-11CF-810C-00AA00389B71");

		/// <summary>
		/// Role numbers run without gaps from 0x01 to 0x3D and are compared with what accRole gives
		/// for an object or child.
		/// </summary>
		public const int ROLE_SYSTEM_TITLEBAR = 0x01;
		public const int ROLE_SYSTEM_MENUBAR = 0x02;
		public const int ROLE_SYSTEM_SCROLLBAR = 0x03;
		public const int ROLE_SYSTEM_GRIP = 0x04;
		public const int ROLE_SYSTEM_SOUND = 0x05;
		public const int ROLE_SYSTEM_CURSOR = 0x06;
		public const int ROLE_SYSTEM_CARET = 0x07;
		public const int ROLE_SYSTEM_ALERT = 0x08;
		public const int ROLE_SYSTEM_WINDOW = 0x09;
		public const int ROLE_SYSTEM_CLIENT = 0x0A;
		public const int ROLE_SYSTEM_MENUPOPUP = 0x0B;
		public const int ROLE_SYSTEM_MENUITEM = 0x0C;
		public const int ROLE_SYSTEM_TOOLTIP = 0x0D;
		public const int ROLE_SYSTEM_APPLICATION = 0x0E;
		public const int ROLE_SYSTEM_DOCUMENT = 0x0F;
		public const int ROLE_SYSTEM_PANE = 0x10;
		public const int ROLE_SYSTEM_CHART = 0x11;
		public const int ROLE_SYSTEM_DIALOG = 0x12;
		public const int ROLE_SYSTEM_BORDER = 0x13;
		public const int ROLE_SYSTEM_GROUPING = 0x14;
		public const int ROLE_SYSTEM_SEPARATOR = 0x15;
		public const int ROLE_SYSTEM_TOOLBAR = 0x16;
		public const int ROLE_SYSTEM_STATUSBAR = 0x17;
		public const int ROLE_SYSTEM_TABLE = 0x18;
		public const int ROLE_SYSTEM_COLUMNHEADER = 0x19;
		public const int ROLE_SYSTEM_ROWHEADER = 0x1A;
		public const int ROLE_SYSTEM_COLUMN = 0x1B;
		public const int ROLE_SYSTEM_ROW = 0x1C;
		public const int ROLE_SYSTEM_CELL = 0x1D;
		public const int ROLE_SYSTEM_LINK = 0x1E;
		public const int ROLE_SYSTEM_HELPBALLOON = 0x1F;
		public const int ROLE_SYSTEM_CHARACTER = 0x20;
		public const int ROLE_SYSTEM_LIST = 0x21;
		public const int ROLE_SYSTEM_LISTITEM = 0x22;
		public const int ROLE_SYSTEM_OUTLINE = 0x23;
		public const int ROLE_SYSTEM_OUTLINEITEM = 0x24;
		public const int ROLE_SYSTEM_PAGETAB = 0x25;
		public const int ROLE_SYSTEM_PROPERTYPAGE = 0x26;
		public const int ROLE_SYSTEM_INDICATOR = 0x27;
		public const int ROLE_SYSTEM_GRAPHIC = 0x28;
		public const int ROLE_SYSTEM_STATICTEXT = 0x29;
		public const int ROLE_SYSTEM_TEXT = 0x2A;
		public const int ROLE_SYSTEM_PUSHBUTTON = 0x2B;
		public const int ROLE_SYSTEM_CHECKBUTTON = 0x2C;
		public const int ROLE_SYSTEM_RADIOBUTTON = 0x2D;
		public const int ROLE_SYSTEM_COMBOBOX = 0x2E;
		public const int ROLE_SYSTEM_DROPLIST = 0x2F;
		public const int ROLE_SYSTEM_PROGRESSBAR = 0x30;
		public const int ROLE_SYSTEM_DIAL = 0x31;
		public const int ROLE_SYSTEM_HOTKEYFIELD = 0x32;
		public const int ROLE_SYSTEM_SLIDER = 0x33;
		public const int ROLE_SYSTEM_SPINBUTTON = 0x34;
		public const int ROLE_SYSTEM_DIAGRAM = 0x35;
		public const int ROLE_SYSTEM_ANIMATION = 0x36;
		public const int ROLE_SYSTEM_EQUATION = 0x37;
		public const int ROLE_SYSTEM_BUTTONDROPDOWN = 0x38;
		public const int ROLE_SYSTEM_BUTTONMENU = 0x39;
		public const int ROLE_SYSTEM_BUTTONDROPDOWNGRID = 0x3A;
		public const int ROLE_SYSTEM_WHITESPACE = 0x3B;
		public const int ROLE_SYSTEM_PAGETABLIST = 0x3C;
		public const int ROLE_SYSTEM_CLOCK = 0x3D;

		/// <summary>
		/// State values are single bits of accState, which often has several set, so test them with
		/// a mask: 0x00008004 is invisible and focused at once.
		/// </summary>
		public const int STATE_SYSTEM_UNAVAILABLE = 0x00000001;
		public const int STATE_SYSTEM_FOCUSED = 0x00000004;
		public const int STATE_SYSTEM_READONLY = 0x00000040;
		public const int STATE_SYSTEM_INVISIBLE = 0x00008000;
		public const int STATE_SYSTEM_OFFSCREEN = 0x00010000;

		/// <summary>
		/// With accNavigate, FIRSTCHILD goes from a container to its first child and NEXT from a
		/// child to its next sibling.
		/// </summary>
		public const int NAVDIR_NEXT = 5;
		public const int NAVDIR_FIRSTCHILD = 7;

		/// <summary>
		/// The objectId picks which object of the window comes back, and riid is passed by ref,
		/// which is why IAccessibleGuid is a plain static field. The int result is an HRESULT to
		/// compare with S_OK.
		/// </summary>
		[DllImport("oleacc.dll")]
		public static extern int AccessibleObjectFromWindow(IntPtr hwnd, int objectId, ref Guid riid, [MarshalAs(UnmanagedType.Interface)] out IAccessible accessible);

		/// <summary>
		/// Up to count children from index start: S_OK, S_FALSE when fewer came back, or an error.
		/// </summary>
		[DllImport("oleacc.dll")]
		public static extern int AccessibleChildren(IAccessible container, int start, int count, [Out] object[] children, out int obtained);

		/// <summary>
		/// Kept private under another name so that the public wrapper can keep the Windows name.
		/// </summary>
		[DllImport("oleacc.dll", EntryPoint = "WindowFromAccessibleObject")]
		private static extern int WindowFromAccessibleObjectNative(IAccessible accessible, out IntPtr hwnd);

		/// <summary>
		/// The window of the object (or of its nearest windowed ancestor); a failing call sets
		/// isInvalid and gives IntPtr.Zero.
		/// </summary>
		public static IntPtr WindowFromAccessibleObject(IAccessible accessible, ref bool isInvalid)
		{
			IntPtr hwnd;
			// Any result but S_OK counts as failure here, S_FALSE included.
			if (WindowFromAccessibleObjectNative(accessible, out hwnd) != S_OK)
			{
				// Only failure writes isInvalid; success leaves it as it was, so the caller must
				// set it to false first, and one flag can collect failures over several calls.
				isInvalid = true;
				return IntPtr.Zero;
			}
			return hwnd;
		}
	}
}
