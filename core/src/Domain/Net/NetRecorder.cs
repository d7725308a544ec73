using System;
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
		private const int WM_MOUSEMOVE = 0x200;
		private const int WM_LBUTTONDOWN = 0x201;
		private const int WM_LBUTTONUP = 0x202;
		private const int WM_LBUTTONDBLCLK = 0x203;
		private const int WM_RBUTTONDOWN = 0x204;
		private const int WM_RBUTTONUP = 0x205;
		private const int WM_RBUTTONDBLCLK = 0x206;
		private const int WM_MBUTTONDOWN = 0x207;
		private const int WM_MBUTTONUP = 0x208;
		private const int WM_MBUTTONDBLCLK = 0x209;

		private NetTestDomainImplementation domain;
		private TextWriter output;
		private MouseActionInfo action;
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
						action.AddEvent(EventAt(ref m));
					break;
				case WM_LBUTTONUP:
				case WM_RBUTTONUP:
				case WM_MBUTTONUP:
					if (action != null)
						Release(ref m);
					break;
			}
			return false;
		}

		private void Press(ref Message m, int pressedButton)
		{
			button = pressedButton;
			IMouseEventInfo pressEvent = EventAt(ref m);
			Point point = new Point(pressEvent.GetX(), pressEvent.GetY());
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
			Control control = Control.FromChildHandle(m.HWnd);
			proxy = ProxyAt(control.TopLevelControl ?? control, point);
			Process(MouseActionInfo.MOUSE_EVENT_DOWN);
		}

		private void Release(ref Message m)
		{
			action.AddEvent(EventAt(ref m));
			Process(MouseActionInfo.MOUSE_EVENT_UP);
			MouseActionInfo released = action;
			ProxyTestObject releasedProxy = proxy;
			action = null;
			// After the application has handled the release.
			Control.FromChildHandle(m.HWnd).BeginInvoke(new MethodInvoker(delegate
			{
				action = released;
				proxy = releasedProxy;
				Process(MouseActionInfo.MOUSE_EVENT_AFTER_UP);
				pending = released.GetActionMethodSpecification();
				action = null;
			}));
		}

		private void Process(int eventState)
		{
			action.SetEventState(eventState);
			proxy.ProcessMouseEvent(action);
		}

		/// <summary>
		/// The event at the message's point on screen, with the pressed button and the keys held.
		/// </summary>
		private IMouseEventInfo EventAt(ref Message m)
		{
			int lParam = m.LParam.ToInt32();
			Point point = Control.FromChildHandle(m.HWnd).PointToScreen(new Point((short)(lParam & 0xFFFF), (short)(lParam >> 16)));
			Keys keys = Control.ModifierKeys;
			int modifiers = button | ((keys & Keys.Shift) != 0 ? MouseModifiers.SHIFT : 0) | ((keys & Keys.Control) != 0 ? MouseModifiers.CTRL : 0) | ((keys & Keys.Alt) != 0 ? MouseModifiers.ALT : 0);
			return new MouseEventInfo(point.X, point.Y, modifiers);
		}

		/// <summary>
		/// The proxy of the innermost object under the point, from the top-level control down.
		/// </summary>
		private ProxyTestObject ProxyAt(Control topLevel, Point point)
		{
			ProxyTestObject found = domain.GetProxy(topLevel);
			while (found is IGraphical)
			{
				ProxyTestObject child = ((IGraphical)found).GetChildAtPoint(point) as ProxyTestObject;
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
