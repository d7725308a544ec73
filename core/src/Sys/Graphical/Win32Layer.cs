using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text;

namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// Calls of Windows' user32 (Windows only; elsewhere they throw DllNotFoundException).
	/// </summary>
	public static class Win32Layer
	{
		/// <summary>
		/// Callback of EnumChildWindows and EnumWindows; returning false stops the enumeration.
		/// </summary>
		public delegate bool EnumChildProc(IntPtr hwnd, IntPtr lParam);

		/// <summary>
		/// Callback of SetWindowsHookEx; for WH_MOUSE_LL, lParam points to an MSLLHOOKSTRUCT, which
		/// begins with the point on screen.
		/// </summary>
		public delegate IntPtr HookProc(int code, IntPtr wParam, IntPtr lParam);

		/// <summary>
		/// The results of WM_NCHITTEST: the part of the window under a point.
		/// </summary>
		public enum NonClientObject
		{
			HTERROR = -2,
			HTTRANSPARENT = -1,
			HTNOWHERE = 0,
			HTCLIENT = 1,
			HTCAPTION = 2,
			HTSYSMENU = 3,
			HTSIZE = 4,
			HTHSCROLL = 6,
			HTVSCROLL = 7,
			HTMINBUTTON = 8,
			HTMAXIMIZE = 9,
			HTLEFT = 10,
			HTRIGHT = 11,
			HTTOP = 12,
			HTTOPLEFT = 13,
			HTTOPRIGHT = 14,
			HTBOTTOM = 15,
			HTBOTTOMLEFT = 16,
			HTBOTTOMRIGHT = 17,
			HTBORDER = 18,
			HTCLOSE = 20,
			HTHELP = 21
		}

		/// <summary>
		/// SCROLLINFO.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct ScrollInfo
		{
			public uint cbSize;
			public uint fMask;
			public int nMin;
			public int nMax;
			public uint nPage;
			public int nPos;
			public int nTrackPos;
		}

		/// <summary>
		/// SCROLLBARINFO; rgstate must be an int[6] before the call.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct ScrollBarInfo
		{
			public int cbSize;
			public Rect rectScrollBar;
			public int dxyLineButton;
			public int xyThumbTop;
			public int xyThumbBottom;
			public int reserved;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
			public int[] rgstate;
		}

		/// <summary>
		/// INPUT of SendInput: a mouse event (type INPUT_MOUSE) or a key event (INPUT_KEYBOARD).
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct Input
		{
			public int type;
			public InputEvent data;
		}

		[StructLayout(LayoutKind.Explicit)]
		public struct InputEvent
		{
			[FieldOffset(0)]
			public MouseInput mouse;
			[FieldOffset(0)]
			public KeyboardInput keyboard;
		}

		/// <summary>
		/// MOUSEINPUT; with MOUSEEVENTF_ABSOLUTE, dx and dy run from 0 to 65535 over the screen.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct MouseInput
		{
			public int dx;
			public int dy;
			public int mouseData;
			public int dwFlags;
			public int time;
			public IntPtr dwExtraInfo;
		}

		/// <summary>
		/// KEYBDINPUT: a virtual key, or with KEYEVENTF_UNICODE a character in wScan.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct KeyboardInput
		{
			public ushort wVk;
			public ushort wScan;
			public int dwFlags;
			public int time;
			public IntPtr dwExtraInfo;
		}

		public const int INPUT_MOUSE = 0;
		public const int INPUT_KEYBOARD = 1;
		public const int MOUSEEVENTF_MOVE = 0x0001;
		public const int MOUSEEVENTF_LEFTDOWN = 0x0002;
		public const int MOUSEEVENTF_RIGHTDOWN = 0x0008;
		public const int MOUSEEVENTF_MIDDLEDOWN = 0x0020;
		public const int MOUSEEVENTF_VIRTUALDESK = 0x4000;
		public const int MOUSEEVENTF_ABSOLUTE = 0x8000;
		public const int KEYEVENTF_KEYUP = 0x0002;
		public const int KEYEVENTF_UNICODE = 0x0004;

		public const uint GA_PARENT = 1;
		public const uint GA_ROOT = 2;

		public const uint GW_HWNDFIRST = 0;
		public const uint GW_HWNDNEXT = 2;
		public const uint GW_OWNER = 4;
		private const uint GW_CHILD = 5;

		public const int SW_SHOWMAXIMIZED = 3;
		public const int SW_MINIMIZE = 6;
		public const int SW_RESTORE = 9;

		public const int WM_NCHITTEST = 0x0084;

		public const int WH_MOUSE_LL = 14;

		public const int LB_GETCURSEL = 0x0188;
		public const int LB_GETSELCOUNT = 0x0190;
		public const int LBS_MULTIPLESEL = 0x0008;
		public const int LBS_EXTENDEDSEL = 0x0800;

		public const int LVM_GETITEMCOUNT = 0x1004;
		public const int LVM_ENSUREVISIBLE = 0x1013;
		public const int LVM_GETHEADER = 0x101F;
		public const int LVM_GETSELECTEDCOUNT = 0x1032;
		public const int LVM_SUBITEMHITTEST = 0x1039;
		public const int LVM_GETSTRINGWIDTHW = 0x1057;

		public const int HDM_GETITEMCOUNT = 0x1200;
		public const int HDM_HITTEST = 0x1206;

		public const int TB_BUTTONCOUNT = 0x0418;

		public const int OBJID_VSCROLL = -5;
		public const int OBJID_HSCROLL = -6;

		public const int SB_HORZ = 0;
		public const int SB_VERT = 1;

		private const int WS_CAPTION = 0x00C00000;
		private const int GWL_STYLE = -16;
		private const int SPI_GETMENUSHOWDELAY = 0x006A;

		[DllImport("user32.dll", EntryPoint = "SendMessageW")]
		private static extern IntPtr SendMessage(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll", EntryPoint = "SendMessageW", CharSet = CharSet.Unicode)]
		private static extern IntPtr SendMessage(IntPtr hwnd, int msg, IntPtr wParam, StringBuilder lParam);

		[DllImport("user32.dll", EntryPoint = "SendMessageW", CharSet = CharSet.Unicode)]
		private static extern IntPtr SendMessage(IntPtr hwnd, int msg, IntPtr wParam, string lParam);

		[DllImport("user32.dll", EntryPoint = "SendMessageW")]
		private static extern IntPtr SendMessage(IntPtr hwnd, int msg, IntPtr wParam, ref ListViewLayer.ListViewHitTestInfo lParam);

		[DllImport("user32.dll", EntryPoint = "SendMessageW")]
		private static extern IntPtr SendMessage(IntPtr hwnd, int msg, IntPtr wParam, ref HeaderLayer.HeaderHitTestInfo lParam);

		[DllImport("user32.dll", EntryPoint = "PostMessageW")]
		private static extern bool PostMessage(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll")]
		private static extern bool EnumWindows(EnumChildProc callback, IntPtr lParam);

		[DllImport("user32.dll", CharSet = CharSet.Unicode, EntryPoint = "GetClassNameW")]
		private static extern int GetClassName(IntPtr hwnd, StringBuilder className, int maxCount);

		[DllImport("user32.dll", CharSet = CharSet.Unicode, EntryPoint = "GetWindowTextW")]
		private static extern int GetWindowText(IntPtr hwnd, StringBuilder text, int maxCount);

		[DllImport("user32.dll", CharSet = CharSet.Unicode, EntryPoint = "GetWindowModuleFileNameW")]
		private static extern int GetWindowModuleFileName(IntPtr hwnd, StringBuilder fileName, int maxCount);

		[DllImport("user32.dll")]
		public static extern IntPtr GetFocus();

		[DllImport("user32.dll")]
		public static extern IntPtr SetFocus(IntPtr hwnd);

		[DllImport("user32.dll", EntryPoint = "GetWindowTextLengthW")]
		private static extern int GetWindowTextLength(IntPtr hwnd);

		[DllImport("user32.dll")]
		private static extern bool GetCursorPos(out System.Drawing.Point point);

		[DllImport("user32.dll")]
		private static extern int MapWindowPoints(IntPtr from, IntPtr to, ref System.Drawing.Point point, int count);

		[DllImport("user32.dll", EntryPoint = "SystemParametersInfoW")]
		private static extern bool SystemParametersInfo(int action, int param, out int value, int winIni);

		[DllImport("user32.dll")]
		public static extern bool EnumChildWindows(IntPtr parent, EnumChildProc callback, IntPtr lParam);

		[DllImport("user32.dll")]
		public static extern int GetWindowThreadProcessId(IntPtr hwnd, out int processId);

		[DllImport("user32.dll")]
		public static extern IntPtr GetWindow(IntPtr hwnd, uint command);

		[DllImport("user32.dll")]
		public static extern IntPtr GetAncestor(IntPtr hwnd, uint flags);

		[DllImport("user32.dll")]
		public static extern IntPtr GetDesktopWindow();

		[DllImport("user32.dll")]
		public static extern IntPtr GetForegroundWindow();

		[DllImport("user32.dll")]
		public static extern IntPtr WindowFromPoint(Point point);

		[DllImport("user32.dll")]
		public static extern bool IsWindow(IntPtr hwnd);

		[DllImport("user32.dll")]
		public static extern bool IsWindowEnabled(IntPtr hwnd);

		[DllImport("user32.dll")]
		public static extern bool IsWindowVisible(IntPtr hwnd);

		[DllImport("user32.dll")]
		public static extern bool IsIconic(IntPtr hwnd);

		[DllImport("user32.dll")]
		public static extern bool IsZoomed(IntPtr hwnd);

		[DllImport("user32.dll")]
		public static extern bool BringWindowToTop(IntPtr hwnd);

		[DllImport("user32.dll")]
		public static extern bool SetForegroundWindow(IntPtr hwnd);

		[DllImport("user32.dll")]
		public static extern bool MoveWindow(IntPtr hwnd, int x, int y, int width, int height, bool repaint);

		[DllImport("user32.dll")]
		public static extern IntPtr SendMessageTimeout(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, int flags, int timeout, out IntPtr result);

		[DllImport("user32.dll")]
		public static extern bool ShowWindow(IntPtr hwnd, int command);

		[DllImport("user32.dll")]
		public static extern bool GetWindowRect(IntPtr hwnd, ref Rect rect);

		[DllImport("user32.dll")]
		public static extern bool GetClientRect(IntPtr hwnd, ref Rect rect);

		[DllImport("user32.dll")]
		public static extern bool ClientToScreen(IntPtr hwnd, ref Point point);

		[DllImport("user32.dll")]
		public static extern bool ScreenToClient(IntPtr hwnd, ref Point point);

		[DllImport("user32.dll", EntryPoint = "GetDlgCtrlID")]
		public static extern int GetCtrlId(IntPtr hwnd);

		[DllImport("user32.dll")]
		public static extern int GetSystemMetrics(int index);

		[DllImport("user32.dll")]
		public static extern int SendInput(int count, Input[] inputs, int size);

		[DllImport("user32.dll", EntryPoint = "SetWindowsHookExW")]
		public static extern IntPtr SetWindowsHookEx(int hookId, HookProc proc, IntPtr module, int threadId);

		[DllImport("user32.dll")]
		public static extern IntPtr CallNextHookEx(IntPtr hook, int code, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll")]
		public static extern short GetAsyncKeyState(int virtualKey);

		[DllImport("user32.dll")]
		public static extern IntPtr GetDC(IntPtr hwnd);

		[DllImport("user32.dll")]
		public static extern int ReleaseDC(IntPtr hwnd, IntPtr dc);

		[DllImport("user32.dll")]
		public static extern bool GetScrollInfo(IntPtr hwnd, int bar, ref ScrollInfo info);

		[DllImport("user32.dll")]
		public static extern bool GetScrollBarInfo(IntPtr hwnd, uint objectId, ref ScrollBarInfo info);

		/// <summary>
		/// A 32-bit window value such as GWL_STYLE (GetWindowLongW, exported on 32- and 64-bit Windows).
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "GetWindowLongW")]
		public static extern int GetWindowLongPtr(IntPtr hwnd, int index);

		[DllImport("user32.dll", EntryPoint = "SetWindowLongW")]
		public static extern int SetWindowLongPtr(IntPtr hwnd, int index, int value);

		/// <summary>
		/// A 32-bit class value such as GCL_STYLE (GetClassLongW, exported on 32- and 64-bit Windows).
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "GetClassLongW")]
		public static extern int GetClassLongPtr(IntPtr hwnd, int index);

		[DllImport("user32.dll", EntryPoint = "SetClassLongW")]
		public static extern int SetClassLongPtr(IntPtr hwnd, int index, int value);

		public static int SendMessage(IntPtr hwnd, int msg, int wParam, int lParam)
		{
			return (int)SendMessage(hwnd, msg, new IntPtr(wParam), new IntPtr(lParam)).ToInt64();
		}

		public static bool PostMessage(IntPtr hwnd, int msg, int wParam, int lParam)
		{
			return PostMessage(hwnd, msg, new IntPtr(wParam), new IntPtr(lParam));
		}

		/// <summary>
		/// The class name, or null when there is none (as for a destroyed window).
		/// </summary>
		public static string GetClassName(IntPtr hwnd)
		{
			StringBuilder name = new StringBuilder(256);
			return GetClassName(hwnd, name, name.Capacity) == 0 ? null : name.ToString();
		}

		public static string GetWindowText(IntPtr hwnd)
		{
			StringBuilder text = new StringBuilder(GetWindowTextLength(hwnd) + 1);
			GetWindowText(hwnd, text, text.Capacity);
			return text.ToString();
		}

		/// <summary>
		/// Sets a control's text with WM_SETTEXT, which Windows carries into other processes.
		/// </summary>
		public static void SetWindowText(IntPtr hwnd, string text)
		{
			SendMessage(hwnd, 0x000C, IntPtr.Zero, text);
		}

		/// <summary>
		/// The file of the module that made the window (GetWindowModuleFileName).
		/// </summary>
		public static string GetModuleFileName(IntPtr hwnd)
		{
			StringBuilder name = new StringBuilder(260);
			return GetWindowModuleFileName(hwnd, name, name.Capacity) == 0 ? null : name.ToString();
		}

		public static System.Drawing.Point GetCursorPos()
		{
			GetCursorPos(out System.Drawing.Point point);
			return point;
		}

		/// <summary>
		/// The menu show delay in milliseconds (SPI_GETMENUSHOWDELAY).
		/// </summary>
		public static int GetMenuShowDelay()
		{
			SystemParametersInfo(SPI_GETMENUSHOWDELAY, 0, out int delay, 0);
			return delay;
		}

		/// <summary>
		/// The part of the window under a screen point (WM_NCHITTEST).
		/// </summary>
		public static NonClientObject GetNonClientObject(IntPtr hwnd, System.Drawing.Point point)
		{
			return (NonClientObject)SendMessage(hwnd, WM_NCHITTEST, 0, (point.Y << 16) | (point.X & 0xFFFF));
		}

		public static bool IsDesktopWindow(IntPtr hwnd)
		{
			return hwnd == GetDesktopWindow();
		}

		public static bool HasCaption(IntPtr hwnd)
		{
			return (GetWindowLongPtr(hwnd, GWL_STYLE) & WS_CAPTION) == WS_CAPTION;
		}

		/// <summary>
		/// The handles (IntPtr) of the direct child windows, topmost first.
		/// </summary>
		public static ArrayList GetChildren(IntPtr parent)
		{
			ArrayList children = new ArrayList();
			for (IntPtr child = GetWindow(parent, GW_CHILD); child != IntPtr.Zero; child = GetWindow(child, GW_HWNDNEXT))
				children.Add(child);
			return children;
		}

		/// <summary>
		/// The handles (IntPtr) of all top-level windows.
		/// </summary>
		public static ArrayList GetTopLevelWindows()
		{
			ArrayList windows = new ArrayList();
			EnumWindows(delegate (IntPtr hwnd, IntPtr lParam)
			{
				windows.Add(hwnd);
				return true;
			}, IntPtr.Zero);
			return windows;
		}

		/// <summary>
		/// The handles (IntPtr) of the top-level windows of that process, and of any process when
		/// their class name is in the whitelist.
		/// </summary>
		public static ArrayList GetTopLevelWindows(int processId, ArrayList whitelist)
		{
			ArrayList windows = new ArrayList();
			foreach (IntPtr hwnd in GetTopLevelWindows())
			{
				GetWindowThreadProcessId(hwnd, out int owner);
				if (owner == processId || whitelist.Contains(GetClassName(hwnd)))
					windows.Add(hwnd);
			}
			return windows;
		}

		/// <summary>
		/// The handles (IntPtr) of the descendant windows of that class; with directChildrenOnly,
		/// only of the children.
		/// </summary>
		public static ArrayList FindDescendentWindowMatchingClass(IntPtr parent, string className, bool directChildrenOnly)
		{
			ArrayList found = new ArrayList();
			EnumChildWindows(parent, delegate (IntPtr hwnd, IntPtr lParam)
			{
				if (GetClassName(hwnd) == className && (!directChildrenOnly || GetAncestor(hwnd, GA_PARENT) == parent))
					found.Add(hwnd);
				return true;
			}, IntPtr.Zero);
			return found;
		}

		/// <summary>
		/// A point of the source window's client area in the destination window's client area.
		/// </summary>
		public static System.Drawing.Point MapWindowPointUsingDestination(IntPtr source, IntPtr destination, System.Drawing.Point point)
		{
			MapWindowPoints(source, destination, ref point, 1);
			return point;
		}

		/// <summary>
		/// LB_GETTEXT into the buffer, which must hold the text and its terminator; returns the length.
		/// </summary>
		public static int LBGetText(IntPtr hwnd, int msg, int index, StringBuilder buffer)
		{
			return (int)SendMessage(hwnd, msg, new IntPtr(index), buffer).ToInt64();
		}

		/// <summary>
		/// LB_ITEMFROMPOINT: the item index in the low word, 1 in the high word when outside every item.
		/// </summary>
		public static int LBItemFromPoint(IntPtr hwnd, int msg, int wParam, int point)
		{
			return SendMessage(hwnd, msg, wParam, point);
		}

		public static int LVMGetStringWidth(IntPtr hwnd, int msg, int wParam, string text)
		{
			return (int)SendMessage(hwnd, msg, new IntPtr(wParam), text).ToInt64();
		}

		public static int LVMSubItemHitTest(IntPtr hwnd, int msg, int wParam, ref ListViewLayer.ListViewHitTestInfo info)
		{
			return (int)SendMessage(hwnd, msg, new IntPtr(wParam), ref info).ToInt64();
		}

		public static int HDMHitTest(IntPtr hwnd, int msg, int wParam, ref HeaderLayer.HeaderHitTestInfo info)
		{
			return (int)SendMessage(hwnd, msg, new IntPtr(wParam), ref info).ToInt64();
		}
	}
}
