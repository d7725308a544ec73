using System;
using System.Collections;
using System.Runtime.InteropServices;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// Messages of Windows' tree-view control (Windows only; elsewhere they throw DllNotFoundException).
	/// Item handles are HTREEITEMs; points and rectangles are in the control's client coordinates.
	/// </summary>
	public static class TreeViewLayer
	{
		/// <summary>
		/// Where a hit test landed (TVHT_*).
		/// </summary>
		public enum HitTestFlags : uint
		{
			TVHT_ONITEMBUTTON = 0x0010,
			TVHT_ONITEMRIGHT = 0x0020,
			TVHT_ONITEMSTATEICON = 0x0040
		}

		/// <summary>
		/// Windows' TVHITTESTINFO.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct TVHITTESTINFO
		{
			public System.Drawing.Point pt;
			public uint flags;
			public IntPtr hItem;
		}

		[StructLayout(LayoutKind.Sequential)]
		private struct TVITEM
		{
			public uint mask;
			public IntPtr hItem;
			public uint state;
			public uint stateMask;
			public IntPtr pszText;
			public int cchTextMax;
			public int iImage;
			public int iSelectedImage;
			public int cChildren;
			public IntPtr lParam;
		}

		private const int TVM_EXPAND = 0x1102;
		private const int TVM_GETITEMRECT = 0x1104;
		private const int TVM_GETINDENT = 0x1106;
		private const int TVM_GETIMAGELIST = 0x1108;
		private const int TVM_GETNEXTITEM = 0x110A;
		private const int TVM_SELECTITEM = 0x110B;
		private const int TVM_HITTEST = 0x1111;
		private const int TVM_ENSUREVISIBLE = 0x1114;
		private const int TVM_GETITEMSTATE = 0x1127;
		private const int TVM_GETITEMW = 0x113E;
		private const int TVM_SETITEMW = 0x113F;

		private const int TVGN_ROOT = 0x0;
		private const int TVGN_NEXT = 0x1;
		private const int TVGN_PREVIOUS = 0x2;
		private const int TVGN_PARENT = 0x3;
		private const int TVGN_CHILD = 0x4;
		private const int TVGN_NEXTVISIBLE = 0x6;
		private const int TVGN_CARET = 0x9;

		private const int TVE_COLLAPSE = 0x1;
		private const int TVE_EXPAND = 0x2;

		private const int TVSIL_NORMAL = 0;
		private const int TVSIL_STATE = 2;

		private const uint TVIF_TEXT = 0x0001;
		private const uint TVIF_STATE = 0x0008;
		private const uint TVIF_HANDLE = 0x0010;

		private const uint TVIS_SELECTED = 0x0002;
		private const uint TVIS_EXPANDED = 0x0020;
		private const uint TVIS_STATEIMAGEMASK = 0xF000;

		private const int TVS_HASBUTTONS = 0x0001;
		private const int TVS_CHECKBOXES = 0x0100;
		private const int TVS_NOSCROLL = 0x2000;
		private const int TVS_NOHSCROLL = 0x8000;

		private const int GWL_STYLE = -16;

		/// <summary>
		/// Item texts read to find and name path elements are cut to this length.
		/// </summary>
		private const int TEXT_LENGTH = 1024;

		[DllImport("user32.dll", EntryPoint = "SendMessageW")]
		private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll", EntryPoint = "SendMessageW")]
		private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref TVITEM lParam);

		[DllImport("user32.dll", EntryPoint = "SendMessageW")]
		private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref TVHITTESTINFO lParam);

		[DllImport("user32.dll", EntryPoint = "SendMessageW")]
		private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref Rect lParam);

		[DllImport("user32.dll", EntryPoint = "GetWindowLongW")]
		private static extern int GetWindowLong(IntPtr hWnd, int index);

		public static bool HasButtons(IntPtr hWnd)
		{
			return (GetWindowLong(hWnd, GWL_STYLE) & TVS_HASBUTTONS) != 0;
		}

		public static bool HasCheckBoxes(IntPtr hWnd)
		{
			return (GetWindowLong(hWnd, GWL_STYLE) & TVS_CHECKBOXES) != 0;
		}

		/// <summary>
		/// False when the style forbids horizontal scrolling (TVS_NOSCROLL or TVS_NOHSCROLL).
		/// </summary>
		public static bool SupportsHScrolling(IntPtr hWnd)
		{
			return (GetWindowLong(hWnd, GWL_STYLE) & (TVS_NOSCROLL | TVS_NOHSCROLL)) == 0;
		}

		/// <summary>
		/// False when the style forbids scrolling (TVS_NOSCROLL).
		/// </summary>
		public static bool SupportsVScrolling(IntPtr hWnd)
		{
			return (GetWindowLong(hWnd, GWL_STYLE) & TVS_NOSCROLL) == 0;
		}

		public static bool IsItemExpanded(IntPtr hWnd, IntPtr hItem)
		{
			return (GetItemState(hWnd, hItem, TVIS_EXPANDED) & TVIS_EXPANDED) != 0;
		}

		public static bool IsItemSelected(IntPtr hWnd, IntPtr hItem)
		{
			return (GetItemState(hWnd, hItem, TVIS_SELECTED) & TVIS_SELECTED) != 0;
		}

		/// <summary>
		/// True when the item's state image is the checked box (state image 2).
		/// </summary>
		public static bool IsItemChecked(IntPtr hWnd, IntPtr hItem)
		{
			return (GetItemState(hWnd, hItem, TVIS_STATEIMAGEMASK) & TVIS_STATEIMAGEMASK) >> 12 == 2;
		}

		public static bool IsItemRoot(IntPtr hWnd, IntPtr hItem)
		{
			return GetItemParent(hWnd, hItem) == IntPtr.Zero;
		}

		public static void CheckItem(IntPtr hWnd, IntPtr hItem)
		{
			SetStateImage(hWnd, hItem, 2);
		}

		public static void UncheckItem(IntPtr hWnd, IntPtr hItem)
		{
			SetStateImage(hWnd, hItem, 1);
		}

		public static void ExpandItem(IntPtr hWnd, IntPtr hItem)
		{
			SendMessage(hWnd, TVM_EXPAND, new IntPtr(TVE_EXPAND), hItem);
		}

		public static void CollapseItem(IntPtr hWnd, IntPtr hItem)
		{
			SendMessage(hWnd, TVM_EXPAND, new IntPtr(TVE_COLLAPSE), hItem);
		}

		/// <summary>
		/// Removes the selection (selects no item).
		/// </summary>
		public static void DeselectAll(IntPtr hWnd)
		{
			SendMessage(hWnd, TVM_SELECTITEM, new IntPtr(TVGN_CARET), IntPtr.Zero);
		}

		public static void MakeItemVisible(IntPtr hWnd, IntPtr hItem)
		{
			SendMessage(hWnd, TVM_ENSUREVISIBLE, IntPtr.Zero, hItem);
		}

		public static IntPtr GetItemParent(IntPtr hWnd, IntPtr hItem)
		{
			return GetNextItem(hWnd, hItem, TVGN_PARENT);
		}

		public static IntPtr GetSubitemNextVisible(IntPtr hWnd, IntPtr hItem)
		{
			return GetNextItem(hWnd, hItem, TVGN_NEXTVISIBLE);
		}

		/// <summary>
		/// The item's text, at most maxlen characters.
		/// </summary>
		public static string GetItemText(IntPtr hWnd, IntPtr hItem, int maxlen = TEXT_LENGTH)
		{
			TVITEM item = new TVITEM();
			item.mask = TVIF_TEXT | TVIF_HANDLE;
			item.hItem = hItem;
			item.cchTextMax = maxlen + 1;
			item.pszText = Marshal.AllocHGlobal(item.cchTextMax * 2);
			try
			{
				Marshal.WriteInt16(item.pszText, 0);
				SendMessage(hWnd, TVM_GETITEMW, IntPtr.Zero, ref item);
				return Marshal.PtrToStringUni(item.pszText);
			}
			finally
			{
				Marshal.FreeHGlobal(item.pszText);
			}
		}

		/// <summary>
		/// The children (IntPtr handles) of the item, in order; IntPtr.Zero gives the root items.
		/// </summary>
		public static ArrayList GetChildren(IntPtr hWnd, IntPtr hItem)
		{
			ArrayList children = new ArrayList();
			IntPtr child = hItem == IntPtr.Zero ? GetNextItem(hWnd, IntPtr.Zero, TVGN_ROOT) : GetNextItem(hWnd, hItem, TVGN_CHILD);
			for (; child != IntPtr.Zero; child = GetNextItem(hWnd, child, TVGN_NEXT))
				children.Add(child);
			return children;
		}

		/// <summary>
		/// Every item in the tree that has the selected state, in tree order (empty when none).
		/// </summary>
		public static ArrayList GetSelectedItems(IntPtr hWnd)
		{
			ArrayList selected = new ArrayList();
			AddSelectedItems(hWnd, IntPtr.Zero, selected);
			return selected;
		}

		/// <summary>
		/// The child of hItem (IntPtr.Zero: the root items) named by a path element: a Text (its
		/// index-th occurrence among the children) or an Index; IntPtr.Zero if there is none.
		/// </summary>
		public static IntPtr GetSubitem(IntPtr hWnd, IntPtr hItem, object subitem)
		{
			ArrayList children = GetChildren(hWnd, hItem);
			if (subitem is Index)
			{
				int index = ((Index)subitem).GetIndex();
				return index >= 0 && index < children.Count ? (IntPtr)children[index] : IntPtr.Zero;
			}
			if (subitem is Text)
			{
				Text text = (Text)subitem;
				int occurrence = 0;
				foreach (IntPtr child in children)
					if (GetItemText(hWnd, child, TEXT_LENGTH) == text.GetText() && occurrence++ == text.GetIndex())
						return child;
			}
			return IntPtr.Zero;
		}

		/// <summary>
		/// The path from the root to the item as a List of Texts; an item sharing its text with
		/// earlier siblings gets the occurrence index, so GetSubitem finds it again.
		/// </summary>
		public static List GetPathToSubitem(IntPtr hWnd, IntPtr hItem)
		{
			ArrayList path = new ArrayList();
			for (IntPtr item = hItem; item != IntPtr.Zero; item = GetItemParent(hWnd, item))
			{
				string text = GetItemText(hWnd, item, TEXT_LENGTH);
				int occurrence = 0;
				for (IntPtr sibling = GetNextItem(hWnd, item, TVGN_PREVIOUS); sibling != IntPtr.Zero; sibling = GetNextItem(hWnd, sibling, TVGN_PREVIOUS))
					if (GetItemText(hWnd, sibling, TEXT_LENGTH) == text)
						occurrence++;
				path.Insert(0, new Text(text, occurrence));
			}
			return new List((Subitem[])path.ToArray(typeof(Subitem)));
		}

		/// <summary>
		/// The boxed TVHITTESTINFO of the client point.
		/// </summary>
		public static object HitTest(IntPtr hWnd, System.Drawing.Point pt)
		{
			TVHITTESTINFO info = new TVHITTESTINFO();
			info.pt = pt;
			SendMessage(hWnd, TVM_HITTEST, IntPtr.Zero, ref info);
			return info;
		}

		/// <summary>
		/// The item on the row at the client point, or IntPtr.Zero.
		/// </summary>
		public static IntPtr GetSubitemAtPoint(IntPtr hWnd, System.Drawing.Point pt)
		{
			return ((TVHITTESTINFO)HitTest(hWnd, pt)).hItem;
		}

		/// <summary>
		/// The boxed Rect of the item's whole row, or null.
		/// </summary>
		public static object GetItemRect(IntPtr hWnd, IntPtr hItem)
		{
			return GetItemRect(hWnd, hItem, false);
		}

		/// <summary>
		/// The boxed Rect of the item's text, or null.
		/// </summary>
		public static object GetItemTextRect(IntPtr hWnd, IntPtr hItem)
		{
			return GetItemRect(hWnd, hItem, true);
		}

		/// <summary>
		/// The boxed Rect of the item's icon, just left of its text (the control has no message for
		/// it), or null.
		/// </summary>
		public static object GetItemIconRect(IntPtr hWnd, IntPtr hItem)
		{
			object text = GetItemTextRect(hWnd, hItem);
			if (text == null)
				return null;
			Rect rect = (Rect)text;
			return MakeRect(rect.left - GetImageWidth(hWnd, TVSIL_NORMAL), rect.top, rect.left, rect.bottom);
		}

		/// <summary>
		/// The boxed Rect of the item's icon and text together, or null.
		/// </summary>
		public static object GetItemIconAndTextRect(IntPtr hWnd, IntPtr hItem)
		{
			object text = GetItemTextRect(hWnd, hItem);
			if (text == null)
				return null;
			Rect rect = (Rect)text;
			return MakeRect(rect.left - GetImageWidth(hWnd, TVSIL_NORMAL), rect.top, rect.right, rect.bottom);
		}

		/// <summary>
		/// The boxed Rect of the item's state image (its checkbox), left of the icon, or null.
		/// </summary>
		public static object GetItemStateIconRect(IntPtr hWnd, IntPtr hItem)
		{
			object text = GetItemTextRect(hWnd, hItem);
			if (text == null)
				return null;
			Rect rect = (Rect)text;
			int right = rect.left - GetImageWidth(hWnd, TVSIL_NORMAL);
			return MakeRect(right - GetImageWidth(hWnd, TVSIL_STATE), rect.top, right, rect.bottom);
		}

		/// <summary>
		/// The boxed Rect of the item's plus/minus button: one indent wide, left of the state image
		/// and icon, or null.
		/// </summary>
		public static object GetItemButtonRect(IntPtr hWnd, IntPtr hItem)
		{
			object text = GetItemTextRect(hWnd, hItem);
			if (text == null)
				return null;
			Rect rect = (Rect)text;
			int right = rect.left - GetImageWidth(hWnd, TVSIL_NORMAL) - GetImageWidth(hWnd, TVSIL_STATE);
			int indent = SendMessage(hWnd, TVM_GETINDENT, IntPtr.Zero, IntPtr.Zero).ToInt32();
			return MakeRect(right - indent, rect.top, right, rect.bottom);
		}

		private static IntPtr GetNextItem(IntPtr hWnd, IntPtr hItem, int relation)
		{
			return SendMessage(hWnd, TVM_GETNEXTITEM, new IntPtr(relation), hItem);
		}

		private static uint GetItemState(IntPtr hWnd, IntPtr hItem, uint mask)
		{
			return (uint)SendMessage(hWnd, TVM_GETITEMSTATE, hItem, new IntPtr(mask)).ToInt64();
		}

		private static void SetStateImage(IntPtr hWnd, IntPtr hItem, int image)
		{
			TVITEM item = new TVITEM();
			item.mask = TVIF_STATE | TVIF_HANDLE;
			item.hItem = hItem;
			item.stateMask = TVIS_STATEIMAGEMASK;
			item.state = (uint)image << 12;
			SendMessage(hWnd, TVM_SETITEMW, IntPtr.Zero, ref item);
		}

		private static void AddSelectedItems(IntPtr hWnd, IntPtr hItem, ArrayList selected)
		{
			foreach (IntPtr child in GetChildren(hWnd, hItem))
			{
				if (IsItemSelected(hWnd, child))
					selected.Add(child);
				AddSelectedItems(hWnd, child, selected);
			}
		}

		/// <summary>
		/// TVM_GETITEMRECT: the item handle goes in the first bytes of the RECT.
		/// </summary>
		private static object GetItemRect(IntPtr hWnd, IntPtr hItem, bool textOnly)
		{
			Rect rect = new Rect();
			long handle = hItem.ToInt64();
			rect.left = (int)handle;
			rect.top = (int)(handle >> 32);
			if (SendMessage(hWnd, TVM_GETITEMRECT, new IntPtr(textOnly ? 1 : 0), ref rect) == IntPtr.Zero)
				return null;
			return rect;
		}

		/// <summary>
		/// The width of the images of that image list, 0 when there is none.
		/// </summary>
		private static int GetImageWidth(IntPtr hWnd, int imageList)
		{
			IntPtr himl = SendMessage(hWnd, TVM_GETIMAGELIST, new IntPtr(imageList), IntPtr.Zero);
			int cx = 0, cy = 0;
			return himl != IntPtr.Zero && CommonControlLayer.ImageList_GetIconSize(himl, ref cx, ref cy) ? cx : 0;
		}

		private static Rect MakeRect(int left, int top, int right, int bottom)
		{
			Rect rect = new Rect();
			rect.left = left;
			rect.top = top;
			rect.right = right;
			rect.bottom = bottom;
			return rect;
		}
	}
}
