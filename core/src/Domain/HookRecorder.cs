using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Rational.Test.Ft.Domain.Net;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Sys.Graphical;

namespace Rational.Test.Ft.Domain
{
	/// <summary>
	/// Records the mouse actions on the windows of the domains other than the .NET forms of this
	/// process (Windows only): a low-level mouse hook (user32 WH_MOUSE_LL), on a thread of its own,
	/// hands each action to the proxy under the point in the domain whose top-level object the
	/// window there shows, the way NetRecorder does on the forms, and writes the script commands
	/// the proxies make.
	/// </summary>
	public class HookRecorder : NetRecorder
	{
		private Win32Layer.HookProc hookProc;
		private IntPtr hook;
		private Control invokeControl;

		public HookRecorder(TextWriter output) : base(null, output)
		{
			hookProc = Hook;
		}

		/// <summary>
		/// Sets the hook on the recorder's thread, which then runs its messages; where user32 has no
		/// hook, throws what the call threw (EntryPointNotFoundException, DllNotFoundException).
		/// </summary>
		public void Start()
		{
			Exception failure = null;
			ManualResetEvent set = new ManualResetEvent(false);
			Thread recorder = new Thread(delegate ()
			{
				try
				{
					hook = Win32Layer.SetWindowsHookEx(Win32Layer.WH_MOUSE_LL, hookProc, Marshal.GetHINSTANCE(typeof(HookRecorder).Module), 0);
					invokeControl = new Control();
					invokeControl.CreateControl();
				}
				catch (Exception e)
				{
					failure = e;
				}
				set.Set();
				if (failure == null)
					Application.Run();
			});
			recorder.IsBackground = true;
			recorder.Start();
			set.WaitOne();
			if (failure != null)
				throw failure;
		}

		private IntPtr Hook(int code, IntPtr wParam, IntPtr lParam)
		{
			if (code >= 0)
			{
				Sys.Graphical.Point at = (Sys.Graphical.Point)Marshal.PtrToStructure(lParam, typeof(Sys.Graphical.Point));
				System.Drawing.Point point = new System.Drawing.Point(at.x, at.y);
				Keys keys = (Win32Layer.GetAsyncKeyState((int)Keys.ShiftKey) < 0 ? Keys.Shift : Keys.None)
					| (Win32Layer.GetAsyncKeyState((int)Keys.ControlKey) < 0 ? Keys.Control : Keys.None)
					| (Win32Layer.GetAsyncKeyState((int)Keys.Menu) < 0 ? Keys.Alt : Keys.None);
				switch (wParam.ToInt32())
				{
					case WM_LBUTTONDOWN:
						Press(MouseModifiers.LEFT, at, point, keys);
						break;
					case WM_RBUTTONDOWN:
						Press(MouseModifiers.RIGHT, at, point, keys);
						break;
					case WM_MBUTTONDOWN:
						Press(MouseModifiers.MIDDLE, at, point, keys);
						break;
					case WM_MOUSEMOVE:
						if (action != null)
							action.AddEvent(EventAt(point, keys));
						break;
					case WM_LBUTTONUP:
					case WM_RBUTTONUP:
					case WM_MBUTTONUP:
						if (action != null)
							Release(point, keys, invokeControl);
						break;
				}
			}
			return Win32Layer.CallNextHookEx(hook, code, wParam, lParam);
		}

		/// <summary>
		/// A press on the top-level window under the point: the first domain that has a top-level
		/// object there gets the action. The forms of this process are NetRecorder's.
		/// </summary>
		private void Press(int button, Sys.Graphical.Point at, System.Drawing.Point point, Keys keys)
		{
			IntPtr hwnd = Win32Layer.GetAncestor(Win32Layer.WindowFromPoint(at), Win32Layer.GA_ROOT);
			if (Control.FromChildHandle(hwnd) != null)
				return;
			Window window = new Window(hwnd.ToInt64());
			foreach (TestDomainImplementation domain in TestContext.GetRunningTestContext().GetDomainImplementations())
			{
				ProxyTestObject topLevel = domain.GetTopLevelObject(window, point) ?? domain.GetTopLevelObject(window);
				if (topLevel != null)
				{
					Press(button, point, keys, topLevel);
					return;
				}
			}
		}
	}
}
