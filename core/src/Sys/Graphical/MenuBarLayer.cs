using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// Calls of Windows' user32 on menus (Windows only; elsewhere they throw DllNotFoundException).
	/// Items are given by position (byPosition true) or by command id; points and rectangles are in
	/// screen coordinates.
	/// </summary>
	public static class MenuBarLayer
	{
		[StructLayout(LayoutKind.Sequential)]
		private struct MENUITEMINFO
		{
			public uint cbSize;
			public uint fMask;
			public uint fType;
			public uint fState;
			public uint wID;
			public IntPtr hSubMenu;
			public IntPtr hbmpChecked;
			public IntPtr hbmpUnchecked;
			public IntPtr dwItemData;
			public IntPtr dwTypeData;
			public uint cch;
			public IntPtr hbmpItem;
		}

		private const uint MF_BYCOMMAND = 0x0000;
		private const uint MF_BYPOSITION = 0x0400;
		private const uint MF_GRAYED = 0x0001;
		private const uint MF_DISABLED = 0x0002;
		private const uint MF_CHECKED = 0x0008;
		private const uint MFT_RADIOCHECK = 0x0200;
		private const uint MIIM_FTYPE = 0x0100;
		private const uint MENU_ERROR = 0xFFFFFFFF;

		/// <summary>
		/// MN_GETHMENU: the menu shown by a popup menu window.
		/// </summary>
		private const int MN_GETHMENU = 0x01E1;
		private const string POPUP_MENU_CLASS = "#32768";

		[DllImport("user32.dll", EntryPoint = "GetMenu")]
		private static extern IntPtr GetMenuBar(IntPtr hWnd);

		[DllImport("user32.dll")]
		private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool revert);

		[DllImport("user32.dll")]
		private static extern uint GetMenuState(IntPtr hMenu, uint item, uint flags);

		[DllImport("user32.dll", EntryPoint = "GetMenuStringW", CharSet = CharSet.Unicode)]
		private static extern int GetMenuString(IntPtr hMenu, uint item, StringBuilder text, int maxCount, uint flags);

		[DllImport("user32.dll", EntryPoint = "GetMenuItemInfoW")]
		private static extern bool GetMenuItemInfo(IntPtr hMenu, uint item, bool byPosition, ref MENUITEMINFO info);

		[DllImport("user32.dll", EntryPoint = "GetMenuItemRect")]
		private static extern bool GetMenuItemRectNative(IntPtr hWnd, IntPtr hMenu, uint item, ref Rect rect);

		[DllImport("user32.dll", EntryPoint = "GetClassNameW", CharSet = CharSet.Unicode)]
		private static extern int GetClassName(IntPtr hWnd, StringBuilder className, int maxCount);

		[DllImport("user32.dll", EntryPoint = "SendMessageW")]
		private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		/// <summary>
		/// The menu of the window: for a popup menu window (class #32768) the menu it shows, for
		/// other windows their menu bar.
		/// </summary>
		public static IntPtr GetMenu(IntPtr hWnd)
		{
			return IsPopupMenuWindow(hWnd) ? SendMessage(hWnd, MN_GETHMENU, IntPtr.Zero, IntPtr.Zero) : GetMenuBar(hWnd);
		}

		/// <summary>
		/// The window's system menu (the popup with Restore, Move, ... Close); for a popup menu
		/// window the menu it shows.
		/// </summary>
		public static IntPtr GetSystemMenuPopup(IntPtr hWnd)
		{
			return IsPopupMenuWindow(hWnd) ? SendMessage(hWnd, MN_GETHMENU, IntPtr.Zero, IntPtr.Zero) : GetSystemMenu(hWnd, false);
		}

		[DllImport("user32.dll")]
		public static extern IntPtr GetSubMenu(IntPtr hMenu, int position);

		[DllImport("user32.dll")]
		public static extern int GetMenuItemCount(IntPtr hMenu);

		/// <summary>
		/// The item's text as the menu holds it (with "&amp;" and any tab-separated accelerator);
		/// "" when it has none.
		/// </summary>
		public static string GetMenuItemText(IntPtr hMenu, uint item, bool byPosition)
		{
			uint flags = byPosition ? MF_BYPOSITION : MF_BYCOMMAND;
			StringBuilder text = new StringBuilder(GetMenuString(hMenu, item, null, 0, flags) + 1);
			GetMenuString(hMenu, item, text, text.Capacity, flags);
			return text.ToString();
		}

		public static bool IsMenuItemEnabled(IntPtr hMenu, uint item, bool byPosition)
		{
			return (GetMenuState(hMenu, item, byPosition ? MF_BYPOSITION : MF_BYCOMMAND) & (MF_GRAYED | MF_DISABLED)) == 0;
		}

		public static bool IsMenuItemChecked(IntPtr hMenu, uint item, bool byPosition)
		{
			uint state = GetMenuState(hMenu, item, byPosition ? MF_BYPOSITION : MF_BYCOMMAND);
			return state != MENU_ERROR && (state & MF_CHECKED) != 0;
		}

		/// <summary>
		/// Whether the item shows a check mark now (Windows keeps no "checkable" flag, so an
		/// unchecked check item can't be told from a plain one).
		/// </summary>
		public static bool IsCheckMarkMenuItem(IntPtr hMenu, uint item, bool byPosition)
		{
			return IsMenuItemChecked(hMenu, item, byPosition);
		}

		/// <summary>
		/// Whether the item is a radio item (MFT_RADIOCHECK), checked or not.
		/// </summary>
		public static bool IsRadioMarkMenuItem(IntPtr hMenu, uint item, bool byPosition)
		{
			MENUITEMINFO info = new MENUITEMINFO();
			info.cbSize = (uint)Marshal.SizeOf(typeof(MENUITEMINFO));
			info.fMask = MIIM_FTYPE;
			return GetMenuItemInfo(hMenu, item, byPosition, ref info) && (info.fType & MFT_RADIOCHECK) != 0;
		}

		/// <summary>
		/// The boxed screen Rectangle of the item at that position, or null (as when the menu is
		/// not shown). hWnd may be IntPtr.Zero for a popup menu.
		/// </summary>
		public static object GetMenuItemRect(IntPtr hWnd, IntPtr hMenu, uint position)
		{
			Rect rect = new Rect();
			if (!GetMenuItemRectNative(hWnd, hMenu, position, ref rect))
				return null;
			return System.Drawing.Rectangle.FromLTRB(rect.left, rect.top, rect.right, rect.bottom);
		}

		/// <summary>
		/// The position of the item at the screen point, -1 if none.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern int MenuItemFromPoint(IntPtr hWnd, IntPtr hMenu, System.Drawing.Point screenPoint);

		private static bool IsPopupMenuWindow(IntPtr hWnd)
		{
			StringBuilder className = new StringBuilder(16);
			GetClassName(hWnd, className, className.Capacity);
			return className.ToString() == POPUP_MENU_CLASS;
		}
	}
}
