using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text;

namespace Rational.Test.Ft.Domain
{
	/// <summary>
	/// Calls of Windows' user32 (Windows only; elsewhere they throw DllNotFoundException).
	/// </summary>
	public class Win32Layer
	{
		private delegate bool EnumWindowsProc(IntPtr hwnd, IntPtr lParam);

		[DllImport("user32.dll")]
		private static extern bool EnumChildWindows(IntPtr parent, EnumWindowsProc callback, IntPtr lParam);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		private static extern int GetClassName(IntPtr hwnd, StringBuilder className, int maxCount);

		[DllImport("user32.dll")]
		private static extern IntPtr GetParent(IntPtr hwnd);

		/// <summary>
		/// The handles (as longs) of the descendant windows of that class; with directChildrenOnly,
		/// only of the children.
		/// </summary>
		public static ArrayList FindDescendentWindowMatchingClass(IntPtr parent, string className, bool directChildrenOnly)
		{
			ArrayList found = new ArrayList();
			EnumChildWindows(parent, delegate (IntPtr hwnd, IntPtr lParam)
			{
				StringBuilder name = new StringBuilder(256);
				GetClassName(hwnd, name, name.Capacity);
				if (name.ToString() == className && (!directChildrenOnly || GetParent(hwnd) == parent))
					found.Add(hwnd.ToInt64());
				return true;
			}, IntPtr.Zero);
			return found;
		}
	}
}
