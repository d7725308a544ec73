using System;
using System.Collections;

namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// A window of the screen, by its handle (user32).
	/// </summary>
	public class Window
	{
		private const string MENU_CLASS = "#32768";
		private const string COMBO_LIST_CLASS = "ComboLBox";

		private long handle;

		public Window(long handle)
		{
			this.handle = handle;
		}

		/// <summary>
		/// The window that has the keyboard focus now (of the calling thread's input).
		/// </summary>
		public Window() : this(Win32Layer.GetFocus().ToInt64())
		{
		}

		public void SetFocus()
		{
			Win32Layer.SetFocus(Hwnd);
		}

		/// <summary>
		/// The window at that point of the screen.
		/// </summary>
		public Window(System.Drawing.Point screenPoint) : this(WindowAt(screenPoint))
		{
		}

		private static long WindowAt(System.Drawing.Point screenPoint)
		{
			Point point;
			point.x = screenPoint.X;
			point.y = screenPoint.Y;
			return Win32Layer.WindowFromPoint(point).ToInt64();
		}

		public long GetHandle()
		{
			return handle;
		}

		private IntPtr Hwnd
		{
			get { return new IntPtr(handle); }
		}

		public int GetPid()
		{
			int pid;
			Win32Layer.GetWindowThreadProcessId(Hwnd, out pid);
			return pid;
		}

		public string GetWindowClassname()
		{
			return Win32Layer.GetClassName(Hwnd);
		}

		/// <summary>
		/// The window's title, or null when it has none.
		/// </summary>
		public string GetWindowCaption()
		{
			string caption = Win32Layer.GetWindowText(Hwnd);
			return caption.Length == 0 ? null : caption;
		}

		public bool IsMenu()
		{
			return MENU_CLASS == GetWindowClassname();
		}

		public bool IsComboListBox()
		{
			return COMBO_LIST_CLASS == GetWindowClassname();
		}

		/// <summary>
		/// The window that owns this one, or null.
		/// </summary>
		public Window GetOwnerWindow()
		{
			IntPtr owner = Win32Layer.GetWindow(Hwnd, Win32Layer.GW_OWNER);
			return owner == IntPtr.Zero ? null : new Window(owner.ToInt64());
		}

		public Window GetParentWindow()
		{
			return new Window(Win32Layer.GetAncestor(Hwnd, Win32Layer.GA_PARENT).ToInt64());
		}

		public Window[] EnumChildWindows()
		{
			ArrayList children = new ArrayList();
			foreach (IntPtr child in Win32Layer.GetChildren(Hwnd))
				children.Add(new Window(child.ToInt64()));
			return (Window[])children.ToArray(typeof(Window));
		}
	}
}
