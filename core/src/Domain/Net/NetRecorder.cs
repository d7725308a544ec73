using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;

namespace Rational.Test.Ft.Domain.Net
{
	/// <summary>
	/// Records the mouse actions on a running WinForms application: it filters the mouse
	/// messages of the application's thread, hands each action to the proxy under the pointer in
	/// turn at the press, at the release and after the application has handled the release, and
	/// writes the script command the proxy makes of it. A double click replaces the click before
	/// it.
	/// </summary>
	public class NetRecorder : IMessageFilter
	{
		protected const int WM_MOUSEMOVE = 0x200;
		protected const int WM_LBUTTONDOWN = 0x201;
		protected const int WM_LBUTTONUP = 0x202;
		private const int WM_LBUTTONDBLCLK = 0x203;
		protected const int WM_RBUTTONDOWN = 0x204;
		protected const int WM_RBUTTONUP = 0x205;
		private const int WM_RBUTTONDBLCLK = 0x206;
		protected const int WM_MBUTTONDOWN = 0x207;
		protected const int WM_MBUTTONUP = 0x208;
		private const int WM_MBUTTONDBLCLK = 0x209;

		private NetTestDomainImplementation domain;
		private TextWriter output;
		protected MouseActionInfo action;
		private ProxyTestObject proxy;
		private int button;
		private int clickCount;
		private int lastPressTime;
		private Point lastPressPoint;
		private MethodSpecification pending;

		public NetRecorder(NetTestDomainImplementation domain, TextWriter output)
		{
			this.domain = domain;
			this.output = output;
		}

		public bool PreFilterMessage(ref Message m)
		{
			switch (m.Msg)
			{
				case WM_LBUTTONDOWN:
				case WM_LBUTTONDBLCLK:
					Press(ref m, MouseModifiers.LEFT);
					break;
				case WM_RBUTTONDOWN:
				case WM_RBUTTONDBLCLK:
					Press(ref m, MouseModifiers.RIGHT);
					break;
				case WM_MBUTTONDOWN:
				case WM_MBUTTONDBLCLK:
					Press(ref m, MouseModifiers.MIDDLE);
					break;
				case WM_MOUSEMOVE:
					if (action != null)
						action.AddEvent(EventAt(ScreenPoint(ref m), Control.ModifierKeys));
					break;
				case WM_LBUTTONUP:
				case WM_RBUTTONUP:
				case WM_MBUTTONUP:
					if (action != null)
						Release(ScreenPoint(ref m), Control.ModifierKeys, Control.FromChildHandle(m.HWnd));
					break;
			}
			return false;
		}

		private void Press(ref Message m, int pressedButton)
		{
			Control control = Control.FromChildHandle(m.HWnd);
			Press(pressedButton, ScreenPoint(ref m), Control.ModifierKeys, domain.GetProxy(control.TopLevelControl ?? control));
		}

		/// <summary>
		/// The press of the button at the screen point, with the keys held, on the object of the
		/// top-level proxy (its innermost object there gets the action).
		/// </summary>
		protected void Press(int pressedButton, Point point, Keys keys, ProxyTestObject topLevel)
		{
			button = pressedButton;
			IMouseEventInfo pressEvent = EventAt(point, keys);
			Size doubleClickSize = SystemInformation.DoubleClickSize;
			bool again = Environment.TickCount - lastPressTime <= SystemInformation.DoubleClickTime
				&& Math.Abs(point.X - lastPressPoint.X) <= doubleClickSize.Width && Math.Abs(point.Y - lastPressPoint.Y) <= doubleClickSize.Height;
			clickCount = again ? clickCount + 1 : 1;
			lastPressTime = Environment.TickCount;
			lastPressPoint = point;
			if (clickCount == 1)
				Flush();
			action = new MouseActionInfo(clickCount, SystemInformation.DragSize.Width);
			action.AddEvent(pressEvent);
			proxy = ProxyAt(topLevel, point);
			Process(MouseActionInfo.MOUSE_EVENT_DOWN);
		}

		/// <summary>
		/// The release of the pressed action's button; its step after the application has handled
		/// the release runs through afterUp.
		/// </summary>
		protected void Release(Point point, Keys keys, ISynchronizeInvoke afterUp)
		{
			action.AddEvent(EventAt(point, keys));
			Process(MouseActionInfo.MOUSE_EVENT_UP);
			MouseActionInfo released = action;
			ProxyTestObject releasedProxy = proxy;
			action = null;
			// After the application has handled the release.
			afterUp.BeginInvoke(new MethodInvoker(delegate
			{
				action = released;
				proxy = releasedProxy;
				Process(MouseActionInfo.MOUSE_EVENT_AFTER_UP);
				pending = released.GetActionMethodSpecification();
				action = null;
			}), null);
		}

		private void Process(int eventState)
		{
			action.SetEventState(eventState);
			proxy.ProcessMouseEvent(action);
		}

		/// <summary>
		/// The message's point on screen, mapped from the window the message belongs to (a child
		/// window that no control owns, such as a combo box's edit, through Windows).
		/// </summary>
		private Point ScreenPoint(ref Message m)
		{
			int lParam = m.LParam.ToInt32();
			Point point = new Point((short)(lParam & 0xFFFF), (short)(lParam >> 16));
			Control control = Control.FromHandle(m.HWnd);
			return control != null ? control.PointToScreen(point) : Sys.Graphical.Win32Layer.MapWindowPointUsingDestination(m.HWnd, IntPtr.Zero, point);
		}

		/// <summary>
		/// The event at the point on screen, with the pressed button and the keys held.
		/// </summary>
		protected IMouseEventInfo EventAt(Point point, Keys keys)
		{
			int modifiers = button | ((keys & Keys.Shift) != 0 ? MouseModifiers.SHIFT : 0) | ((keys & Keys.Control) != 0 ? MouseModifiers.CTRL : 0) | ((keys & Keys.Alt) != 0 ? MouseModifiers.ALT : 0);
			return new MouseEventInfo(point.X, point.Y, modifiers);
		}

		/// <summary>
		/// The proxy of the innermost object under the point, from the top-level one down.
		/// </summary>
		private ProxyTestObject ProxyAt(ProxyTestObject topLevel, Point point)
		{
			ProxyTestObject found = topLevel;
			while (found is IGraphical)
			{
				ProxyTestObject child = Sys.Graphical.DescribedObject.FindInDomains(((IGraphical)found).GetChildAtPoint(point) as ProxyTestObject);
				if (child == null || child == found)
					break;
				found = child;
			}
			return found;
		}

		/// <summary>
		/// Writes the last action's script command, if it made one.
		/// </summary>
		public void Flush()
		{
			if (pending != null)
				output.WriteLine(pending + ";");
			pending = null;
		}
	}
}
