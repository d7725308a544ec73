using System;
using System.Drawing;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// A top-level window of Windows (user32): its state, placement and keyboard input, which is
	/// emitted on the screen once the window is in front.
	/// </summary>
	public class TopLevelWindow : Window
	{
		public TopLevelWindow(long handle) : base(handle)
		{
		}

		private IntPtr Hwnd
		{
			get { return new IntPtr(GetHandle()); }
		}

		public bool IsNullWindow()
		{
			return GetHandle() == 0;
		}

		public void Activate()
		{
			Win32Layer.SetForegroundWindow(Hwnd);
		}

		public bool IsIconified()
		{
			return Win32Layer.IsIconic(Hwnd);
		}

		public bool IsMaximized()
		{
			return Win32Layer.IsZoomed(Hwnd);
		}

		public void Maximize()
		{
			Win32Layer.ShowWindow(Hwnd, Win32Layer.SW_SHOWMAXIMIZED);
		}

		public void Minimize()
		{
			Win32Layer.ShowWindow(Hwnd, Win32Layer.SW_MINIMIZE);
		}

		public void Restore()
		{
			Win32Layer.ShowWindow(Hwnd, Win32Layer.SW_RESTORE);
		}

		public void Move(System.Drawing.Point screenPt)
		{
			Rectangle bounds = GetBounds();
			Win32Layer.MoveWindow(Hwnd, screenPt.X, screenPt.Y, bounds.Width, bounds.Height, true);
		}

		public void Resize(int width, int height)
		{
			Rectangle bounds = GetBounds();
			Win32Layer.MoveWindow(Hwnd, bounds.X, bounds.Y, width, height, true);
		}

		/// <summary>
		/// Clicks the middle of the window, as a user does on a window that a modal one disables.
		/// </summary>
		public void ClickDisabled()
		{
			Rectangle bounds = GetBounds();
			Screen.Get().Click(MouseModifiers.Left(), new System.Drawing.Point(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2));
		}

		/// <summary>
		/// Types the keys into the window; {NAME} stands for a named key, such as {ENTER}.
		/// </summary>
		public void KeyEmit(string keys)
		{
			Activate();
			Screen.Get().KeyEmit(keys, true);
		}

		/// <summary>
		/// Types the characters into the window as they are.
		/// </summary>
		public void KeyEmitUninterpreted(string chars)
		{
			Activate();
			Screen.Get().KeyEmit(chars, false);
		}

		public override string ToString()
		{
			return "TopLevelWindow 0x" + GetHandle().ToString("X");
		}

		private Rectangle GetBounds()
		{
			Rect rect = new Rect();
			Win32Layer.GetWindowRect(Hwnd, ref rect);
			return Rectangle.FromLTRB(rect.left, rect.top, rect.right, rect.bottom);
		}
	}
}
