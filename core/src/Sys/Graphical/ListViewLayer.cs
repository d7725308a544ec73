using System;
using System.Runtime.InteropServices;

namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// Messages of Windows' list-view control (Windows only; elsewhere they throw DllNotFoundException).
	/// Rows and columns are 0-based indexes; rectangles are in the control's client coordinates.
	/// </summary>
	public static class ListViewLayer
	{
		/// <summary>
		/// Windows' LVHITTESTINFO.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct ListViewHitTestInfo
		{
			public System.Drawing.Point pt;
			public uint flags;
			public int item;
			public int subItem;
		}

		[StructLayout(LayoutKind.Sequential)]
		private struct LVITEM
		{
			public uint mask;
			public int iItem;
			public int iSubItem;
			public uint state;
			public uint stateMask;
			public IntPtr pszText;
			public int cchTextMax;
			public int iImage;
			public IntPtr lParam;
			public int iIndent;
		}

		[StructLayout(LayoutKind.Sequential)]
		private struct LVCOLUMN
		{
			public uint mask;
			public int fmt;
			public int cx;
			public IntPtr pszText;
			public int cchTextMax;
			public int iSubItem;
			public int iImage;
			public int iOrder;
		}

		public const uint LVS_REPORT = 0x0001;
		public const uint LVS_SINGLESEL = 0x0004;
		public const uint LVS_EX_CHECKBOXES = 0x00000004;
		public const uint LVS_EX_FULLROWSELECT = 0x00000020;

		private const uint LVS_TYPEMASK = 0x0003;

		private const int LVM_GETIMAGELIST = 0x1002;
		private const int LVM_GETITEMRECT = 0x100E;
		private const int LVM_GETEXTENDEDLISTVIEWSTYLE = 0x1037;
		private const int LVM_GETSUBITEMRECT = 0x1038;
		private const int LVM_GETCOLUMNORDERARRAY = 0x103B;
		private const int LVM_SETITEMSTATE = 0x102B;
		private const int LVM_GETITEMSTATE = 0x102C;
		private const int LVM_GETCOLUMNW = 0x105F;
		private const int LVM_GETITEMTEXTW = 0x1073;

		private const uint LVIS_SELECTED = 0x0002;
		private const uint LVIS_STATEIMAGEMASK = 0xF000;
		private const uint LVCF_TEXT = 0x0004;

		private const int GWL_STYLE = -16;

		/// <summary>
		/// Item and column texts are cut to this length.
		/// </summary>
		private const int TEXT_LENGTH = 1024;

		[DllImport("user32.dll", EntryPoint = "SendMessageW")]
		private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll", EntryPoint = "SendMessageW")]
		private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref LVITEM lParam);

		[DllImport("user32.dll", EntryPoint = "SendMessageW")]
		private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref LVCOLUMN lParam);

		[DllImport("user32.dll", EntryPoint = "SendMessageW")]
		private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref Rect lParam);

		[DllImport("user32.dll", EntryPoint = "SendMessageW")]
		private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, [Out] int[] lParam);

		[DllImport("user32.dll", EntryPoint = "GetWindowLongW")]
		private static extern int GetWindowLong(IntPtr hWnd, int index);

		/// <summary>
		/// For a view (LVS_ICON, LVS_REPORT, LVS_SMALLICON, LVS_LIST) whether the control shows it;
		/// for other style bits whether all of them are set.
		/// </summary>
		public static bool IsViewStyle(IntPtr hWnd, uint style)
		{
			uint current = (uint)GetWindowLong(hWnd, GWL_STYLE);
			if ((style & ~LVS_TYPEMASK) == 0)
				return (current & LVS_TYPEMASK) == style;
			return (current & style) == style;
		}

		/// <summary>
		/// Whether all the given extended list-view style bits (LVS_EX_*) are set.
		/// </summary>
		public static bool IsViewStyleExtended(IntPtr hWnd, uint style)
		{
			uint current = (uint)SendMessage(hWnd, LVM_GETEXTENDEDLISTVIEWSTYLE, IntPtr.Zero, IntPtr.Zero).ToInt64();
			return (current & style) == style;
		}

		public static bool IsItemSelected(IntPtr hWnd, int item)
		{
			return (GetItemState(hWnd, item, LVIS_SELECTED) & LVIS_SELECTED) != 0;
		}

		/// <summary>
		/// True when the item's state image is the checked box (state image 2).
		/// </summary>
		public static bool IsItemChecked(IntPtr hWnd, int item)
		{
			return (GetItemState(hWnd, item, LVIS_STATEIMAGEMASK) & LVIS_STATEIMAGEMASK) >> 12 == 2;
		}

		/// <summary>
		/// Selects or deselects the item; item -1 means every item.
		/// </summary>
		public static void SelectItem(IntPtr hWnd, int item, bool select)
		{
			SetItemState(hWnd, item, select ? LVIS_SELECTED : 0, LVIS_SELECTED);
		}

		public static void CheckItem(IntPtr hWnd, int item, bool check)
		{
			SetItemState(hWnd, item, (check ? 2u : 1u) << 12, LVIS_STATEIMAGEMASK);
		}

		/// <summary>
		/// The text of a cell (subItem 0 is the item's own label).
		/// </summary>
		public static string GetItemText(IntPtr hWnd, int item, int subItem)
		{
			LVITEM lvItem = new LVITEM();
			lvItem.iSubItem = subItem;
			lvItem.cchTextMax = TEXT_LENGTH;
			lvItem.pszText = Marshal.AllocHGlobal(TEXT_LENGTH * 2);
			try
			{
				int length = SendMessage(hWnd, LVM_GETITEMTEXTW, new IntPtr(item), ref lvItem).ToInt32();
				return Marshal.PtrToStringUni(lvItem.pszText, length);
			}
			finally
			{
				Marshal.FreeHGlobal(lvItem.pszText);
			}
		}

		/// <summary>
		/// The header text of the column, "" if it can't be read.
		/// </summary>
		public static string GetColumnText(IntPtr hWnd, int column)
		{
			LVCOLUMN lvColumn = new LVCOLUMN();
			lvColumn.mask = LVCF_TEXT;
			lvColumn.cchTextMax = TEXT_LENGTH;
			lvColumn.pszText = Marshal.AllocHGlobal(TEXT_LENGTH * 2);
			try
			{
				if (SendMessage(hWnd, LVM_GETCOLUMNW, new IntPtr(column), ref lvColumn) == IntPtr.Zero)
					return string.Empty;
				return Marshal.PtrToStringUni(lvColumn.pszText);
			}
			finally
			{
				Marshal.FreeHGlobal(lvColumn.pszText);
			}
		}

		/// <summary>
		/// The column indexes in display order, left to right.
		/// </summary>
		public static int[] GetColumnOrder(IntPtr hWnd, int count)
		{
			int[] order = new int[count];
			SendMessage(hWnd, LVM_GETCOLUMNORDERARRAY, new IntPtr(count), order);
			return order;
		}

		/// <summary>
		/// The item's rectangle of that part (LVIR_BOUNDS 0, LVIR_ICON 1, LVIR_LABEL 2,
		/// LVIR_SELECTBOUNDS 3); non-zero on success.
		/// </summary>
		public static int GetItemRectangle(IntPtr hWnd, int item, int code, ref System.Drawing.Rectangle rectangle)
		{
			Rect rect = new Rect();
			rect.left = code;
			int result = SendMessage(hWnd, LVM_GETITEMRECT, new IntPtr(item), ref rect).ToInt32();
			rectangle = System.Drawing.Rectangle.FromLTRB(rect.left, rect.top, rect.right, rect.bottom);
			return result;
		}

		/// <summary>
		/// The rectangle of that part (LVIR_BOUNDS 0, LVIR_ICON 1, LVIR_LABEL 2) of a cell;
		/// non-zero on success.
		/// </summary>
		public static int GetSubItemRectangle(IntPtr hWnd, int item, int subItem, int code, ref System.Drawing.Rectangle rectangle)
		{
			Rect rect = new Rect();
			rect.top = subItem;
			rect.left = code;
			int result = SendMessage(hWnd, LVM_GETSUBITEMRECT, new IntPtr(item), ref rect).ToInt32();
			rectangle = System.Drawing.Rectangle.FromLTRB(rect.left, rect.top, rect.right, rect.bottom);
			return result;
		}

		/// <summary>
		/// The image size of that image list (LVSIL_NORMAL 0, LVSIL_SMALL 1, LVSIL_STATE 2) as a
		/// boxed Point (x width, y height), or null when the control has none.
		/// </summary>
		public static object GetImageIconSize(IntPtr hWnd, int imageList)
		{
			IntPtr himl = SendMessage(hWnd, LVM_GETIMAGELIST, new IntPtr(imageList), IntPtr.Zero);
			Point size = new Point();
			if (himl == IntPtr.Zero || !CommonControlLayer.ImageList_GetIconSize(himl, ref size.x, ref size.y))
				return null;
			return size;
		}

		private static uint GetItemState(IntPtr hWnd, int item, uint mask)
		{
			return (uint)SendMessage(hWnd, LVM_GETITEMSTATE, new IntPtr(item), new IntPtr(mask)).ToInt64();
		}

		private static void SetItemState(IntPtr hWnd, int item, uint state, uint mask)
		{
			LVITEM lvItem = new LVITEM();
			lvItem.state = state;
			lvItem.stateMask = mask;
			SendMessage(hWnd, LVM_SETITEMSTATE, new IntPtr(item), ref lvItem);
		}
	}
}
