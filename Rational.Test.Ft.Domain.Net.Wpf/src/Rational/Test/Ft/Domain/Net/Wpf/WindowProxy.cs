/*
 * Wraps a WPF Window so the test framework can query it, drive it and record actions against it.
 * Queries read the window's title, bounds, owner and owned windows, and wrap related objects
 * through the domain's GetProxy. Playback methods act on the window directly or through its native
 * handle; key input is deferred with a ChannelSwitchException when the base channel is not
 * current. During recording, a press goes through ProcessMouseEvent to ProcessPreDownMouseEvent,
 * which caches the click arguments and the non-client hit-test result in ncObject. Later up events
 * and SetDrag read that state to record click, double click, maximize, minimize, restore, move,
 * drag or resize commands.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Resources;
using System.Drawing;
using System.Collections;
using System.Windows.Input;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft.Value;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Sys.Graphical;
using static Rational.Test.Ft.Sys.Graphical.Win32Layer;
using Rect = System.Windows.Rect;
using Window = System.Windows.Window;
using Rational.Test.Ft;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	/// <summary>
	/// Proxy for a top-level WPF Window. The fields captionButtonEventOccurred and ncObject are set
	/// while a mouse press is handled and are read by later events of the same gesture.
	/// </summary>
	[ThreadingModel(ThreadingModel.STA)]
	public class WindowProxy : ContentControlProxy, Rational.Test.Ft.Object.Interfaces.ITopWindow, Rational.Test.Ft.Object.Interfaces.IFrame, Rational.Test.Ft.Object.Interfaces.IGraphical
	{
		#region Constants
		/// <summary>
		/// GetProperty answers this property name itself, using the current process's main module
		/// name, instead of passing it to the base proxy.
		/// </summary>
		protected const
		string PROCESSNAMEPROPERTY = ".processName";
		protected const
		string PRODUCTNAMEPROPERTY = "ProductName";
		#endregion

		#region Member Data
		/// <summary>
		/// Set by GetActionArgs when the pressed point hits a caption button, and reset at the
		/// start of each single-click press. ProcessMouseEvent checks it right after the press to
		/// set an event filter for the rest of the gesture.
		/// </summary>
		protected bool captionButtonEventOccurred = false;
		/// <summary>
		/// The wrapped window, cast once in the constructor. The cast throws InvalidCastException
		/// if the object is not a Window, so the other members can use it without checks.
		/// </summary>
		private
		System.Windows.Window myTestObject;
		/// <summary>
		/// Hit-test result for the point where the current gesture started, stored by
		/// SetRecordCache. After the button is released, SetDrag uses it to choose between move,
		/// drag and resize, and ProcessMouseEvent uses it to detect caption double clicks.
		/// </summary>
		protected NonClientObject ncObject;
		#endregion

		#region Constructors
		public WindowProxy(NetTestDomainImplementation domain, IChannel channel, System.Object theTestObject)
			: base(domain, channel, theTestObject)
		{
			myTestObject = (System.Windows.Window)theTestObject;
		}
		#endregion

		#region Basic and Property Feature Support
		public override string GetRole()
		{
			return "Window";
		}

		public override string GetTestObjectClassName()
		{
			return WPFTOPLEVELSUBITEMTESTOBJECT_CLASSNAME;
		}
		#endregion

		#region Basic and Property Feature Support
		/// <summary>
		/// Uses the window title, limited through ProxyUtilities.GetIdentifier with 128. A null or
		/// empty title falls back to the base descriptive name.
		/// </summary>
		public override string GetDescriptiveName()
		{
			string id = myTestObject.Title;

			if (id == null || id.Length == 0)
				return base.GetDescriptiveName();

			return ProxyUtilities.GetIdentifier(id, 128);
		}
		/// <summary>
		/// Reports the process this code runs in, taking the file name of its main module, rather
		/// than a process looked up from the window handle.
		/// </summary>
		public ProcessName GetProcessName()
		{
			System.Diagnostics.Process process = System.Diagnostics.Process.GetCurrentProcess();
			return new ProcessName(process.MainModule.ModuleName);
		}
		public override System.Object GetProperty(string propertyName)
		{
			System.Object result = null;
			if (propertyName == PROCESSNAMEPROPERTY)
			{
				result = this.GetProcessName();
			}
			else
				result = base.GetProperty(propertyName);
			return result;
		}
		#endregion


		#region Bounds Support
		/// <summary>
		/// Asks a fresh WindowAutomationPeer for the screen bounding rectangle and truncates each
		/// double to an int, so an X of 10.7 becomes 10. Top, Left and RenderSize are used only by
		/// the other branch.
		/// </summary>
		public override System.Drawing.Rectangle GetScreenRectangle()
		{
			int top = (int)myTestObject.Top;
			int left = (int)myTestObject.Left;
			System.Windows.Automation.Peers.WindowAutomationPeer winPeer =
				new System.Windows.Automation.Peers.WindowAutomationPeer(myTestObject);

			if (winPeer != null)
			{
				Rect bounds = winPeer.GetBoundingRectangle();
				return new System.Drawing.Rectangle(
					(int)bounds.X,
					(int)bounds.Y,
					(int)bounds.Width,
					(int)bounds.Height);
			}
			else
			{
				return new System.Drawing.Rectangle(left, top, (int)myTestObject.RenderSize.Width,
					(int)myTestObject.RenderSize.Height);
			}
		}
		#endregion

		#region Interface IFrame
		/// <summary>
		/// Wraps the window's native handle, as a 64-bit value, in a TopLevelWindow used for key
		/// emission, activation and disabled clicks. WindowInteropHelper reports a zero handle
		/// until the window's native window exists.
		/// </summary>
		protected TopLevelWindow GetWindow()
		{
			System.Windows.Interop.WindowInteropHelper wih = new System.Windows.Interop.WindowInteropHelper((System.Windows.Window)theTestObject);
			if (wih != null)
				return new TopLevelWindow(wih.Handle.ToInt64());
			else
				return null;
		}

		/// <summary>
		/// Activates the window, then emits the keys on the base channel. If another channel is
		/// current, it throws ChannelSwitchException carrying an InputKeysMessage so that the
		/// emission runs after the switch. The activation has already happened on the current
		/// channel by then.
		/// </summary>
		public void InputKeys(string keys)
		{
			TopLevelWindow window = GetWindow();
			Activate();
			if (TestContext.GetBaseChannel().IsCurrentChannel())
			{
				if (window != null)
				{
					window.KeyEmit(keys);

				}
				else
					debug.Error("InputKeys failed, top level window has null handle");
			}
			else
				throw new ChannelSwitchException(new InputKeysMessage(window, keys));
		}

		/// <summary>
		/// Follows the same flow as InputKeys, but calls KeyEmitUninterpreted and defers through an
		/// InputCharsMessage.
		/// </summary>
		public void InputChars(string characters)
		{
			TopLevelWindow window = GetWindow();
			Activate();
			if (TestContext.GetBaseChannel().IsCurrentChannel())
			{
				if (window != null)
				{
					window.KeyEmitUninterpreted(characters);
				}
				else
					debug.Error("InputChars failed! Toplevel window has null window handle.");
			}
			else
				throw new ChannelSwitchException(new InputCharsMessage(window, characters));
		}

		public void Activate()
		{
			TopLevelWindow win = GetWindow();
			win.Activate();
		}

		public void Close()
		{
			myTestObject.Close();
		}

		public void Maximize()
		{
			myTestObject.WindowState = System.Windows.WindowState.Maximized;
		}

		public void Minimize()
		{
			myTestObject.WindowState = System.Windows.WindowState.Minimized;
		}

		/// <summary>
		/// A minimized window is restored by calling ShowWindow with SW_RESTORE on its native
		/// handle. A maximized window is restored by setting WindowState to Normal. A window
		/// already in the Normal state is left as it is.
		/// </summary>
		public void Restore()
		{
			if (myTestObject.WindowState == System.Windows.WindowState.Minimized)
			{
				System.Windows.Interop.WindowInteropHelper wih = new System.Windows.Interop.WindowInteropHelper(myTestObject);
				Win32Layer.ShowWindow(wih.Handle, Win32Layer.SW_RESTORE);
			}
			else if (myTestObject.WindowState == System.Windows.WindowState.Maximized)
				myTestObject.WindowState = System.Windows.WindowState.Normal;
		}

		public bool IsIconified()
		{
			return myTestObject.WindowState == System.Windows.WindowState.Minimized;
		}

		/// <summary>
		/// Applies the size only when ResizeMode is exactly CanResize. With CanResizeWithGrip,
		/// CanMinimize or NoResize, the call does nothing.
		/// </summary>
		public void Resize(int width, int height)
		{
			if (myTestObject.ResizeMode == System.Windows.ResizeMode.CanResize)
			{
				myTestObject.Width = width;
				myTestObject.Height = height;
			}
		}

		/// <summary>
		/// Left and Top are in WPF device-independent units, so the screen point maps one to one
		/// onto pixels only at 96 DPI.
		/// </summary>
		public void Move(System.Drawing.Point screenPt)
		{
			myTestObject.Left = screenPt.X;
			myTestObject.Top = screenPt.Y;
		}


		public void ContextHelp()
		{

		}
		public void ClickDisabled()
		{
			TopLevelWindow window = GetWindow();
			window.ClickDisabled();
		}

		#endregion

		#region Interface IMouseEvents

		#region PRE_DOWN

		#region Post Down Methods
		/// <summary>
		/// Hit-tests the press point before the base cache is filled, so ncObject describes where
		/// this gesture began for the later up and drag handling.
		/// </summary>
		protected override void SetRecordCache(System.Collections.ArrayList args, System.Drawing.Point firstPoint)
		{
			ncObject = GetNonClientObject(firstPoint);
			base.SetRecordCache(args, firstPoint);
		}

		/// <summary>
		/// Sends WM_NCHITTEST synchronously with the screen point packed as x in the low 16 bits
		/// and y in the high 16 bits. For example, (100, 200) gives 100 + 200 * 65536 = 13107300.
		/// The returned hit-test code is cast to NonClientObject.
		/// </summary>
		protected virtual NonClientObject GetNonClientObject(System.Drawing.Point screenPt)
		{
			System.Windows.Interop.WindowInteropHelper wih = new System.Windows.Interop.WindowInteropHelper((System.Windows.Window)theTestObject);
			return (NonClientObject)Win32Layer.SendMessage(wih.Handle,
				Win32Layer.WM_NCHITTEST, 0,
				screenPt.X + (screenPt.Y << 16));
		}
		//--------------------------------------------------------------
		protected WpfNonClientSubobject GetNonClientSubitem(System.Drawing.Point screenPt)
		{
			//Check for hit test command
			WpfNonClientSubobject nc = null;
			// This local hides the field, so hit-testing here leaves the recorded ncObject
			// unchanged.
			NonClientObject ncObject = GetNonClientObject(screenPt);
			// Only caption, system menu, minimize, maximize, close and help hits are passed to
			// NCButton.GetButton. Borders, the client area and every other code leave nc null.
			switch (ncObject)
			{
				case NonClientObject.HTCAPTION:
				case NonClientObject.HTSYSMENU:
				case NonClientObject.HTMINBUTTON:
				case NonClientObject.HTMAXIMIZE:
				case NonClientObject.HTCLOSE:
				case NonClientObject.HTHELP:
					nc = NCButton.GetButton(myTestObject, ncObject);
					break;
			}

			return nc;
		}
		//-----------------------------------------------------
		protected override System.Collections.ArrayList GetActionArgs(System.Drawing.Point point)
		{
			// A non-client button hit gives a one-element list holding its Location and sets
			// captionButtonEventOccurred. A null subitem falls back to the base arguments. A
			// non-null subitem that is not an NCButton leaves args null.
			System.Collections.ArrayList args = null;
			WpfNonClientSubobject nc = GetNonClientSubitem(point);
			if (nc != null)
			{
				if (nc is NCButton)
				{
					args = new System.Collections.ArrayList();
					args.Add(((NCButton)nc).Location);

					captionButtonEventOccurred = true;

				}
			}
			else
			{
				args = base.GetActionArgs(point);
			}


			return args;
		}
		#endregion


		#region Key Mask Determination
		/// <summary>
		/// Treats any point at or above the client origin's screen Y as title bar. For example,
		/// with the origin at Y 130, points at Y 120 and 130 count and Y 131 does not. The X
		/// coordinate is not checked.
		/// </summary>
		protected bool IsPointInTitleBar(System.Drawing.Point screenPt)
		{
			System.Windows.Point origin = ((System.Windows.UIElement)theTestObject).PointToScreen(
				new System.Windows.Point(0, 0));
			if (screenPt.Y <= origin.Y)
				return true;
			else
				return false;
		}
		#endregion

		#endregion

		/// <summary>
		/// Dispatches on the gesture state. currentMethod is cleared first so that a command chosen
		/// for an earlier gesture is not carried into this one.
		/// </summary>
		public override void ProcessMouseEvent(IMouseActionInfo action)
		{
			debug.Debug("Process Mouse Event: event=" + action.GetEventState());

			currentMethod = null;

			int gestureState = action.GetEventState();
			switch (gestureState)
			{
				case MouseEventArgs.PRE_DOWN:
					// Only single-click presses are recorded here. The second press of a double
					// click is handled later, on the up events.
					if (action.GetClickCount() == 1)
					{
						// record single click mouse down attributes
						ProcessPreDownMouseEvent(action);
					}
					// Do not post down event if the event was on the caption button.
					if (this.captionButtonEventOccurred == true)
					{
						action.SetMouseEventFilter(2);
						break;
					}

					break;

				case MouseEventArgs.PRE_UP:
				case MouseEventArgs.POST_UP:

					// Double clicks and drags are recorded on release. A plain single click was
					// already recorded when the button went down.
					bool isDrag = action.IsDrag();
					// generate pre-mouse-up event
					if (action.GetClickCount() != 1 || isDrag == true)
					{
						ProcessPreUpMouseEvent(action);
					}

					int evtCount1 = action.GetEventCount() - 1;
					IMouseEventInfo lastEvent2 = action.GetEventInfo(evtCount1);

					System.Drawing.Point pt = new System.Drawing.Point(lastEvent2.GetX(), lastEvent2.GetY());

					if (action.GetEventState() != MouseEventArgs.POST_UP
						&& this.ncObject != NonClientObject.HTCAPTION)
					{
						action.SetMouseEventFilter(4);
					}

					// Handle Double Click of the Nonclient area of the window by dispatching
					// an additional action.
					if (action.GetEventState() == MouseEventArgs.POST_UP
						&& action.GetClickCount() == 2
						&& !isDrag
						&& ncObject == NonClientObject.HTCAPTION)
					{
						// A non-drag double click on the caption also records maximize or restore,
						// based on the window state after the click.
						ProcessPostUpMouseEvent(action);
					}

					break;

				case MouseEventArgs.HOVER:

					ProcessHoverMouseEvent(action);

					break;
			}
		}

		/// <summary>
		/// Builds the command at press time. It resets captionButtonEventOccurred, computes the
		/// click arguments from the first event's point and reads the command flags once. An
		/// enabled window fills the record cache, which sets ncObject. It then records either a
		/// window-state command for the minimize or maximize button, or a click with the last
		/// event's modifiers. A disabled window records clickDisabled instead.
		/// </summary>
		protected override void ProcessPreDownMouseEvent(IMouseActionInfo action)
		{
			// save mouse down info so we can use it for single clicks
			IMouseEventInfo firstEvent = action.GetEventInfo(0);
			int lastEventIndex = action.GetEventCount() - 1;

			IMouseEventInfo lastEvent = action.GetEventInfo(lastEventIndex);

			System.Drawing.Point pt = new System.Drawing.Point(firstEvent.GetX(), firstEvent.GetY());

			// set click args
			captionButtonEventOccurred = false;
			clickArgs = this.GetActionArgs(pt);

			// get flags
			// force update to screen rect
			preDownState = GetScriptCommandFlags();

			// we are only interested in single clicks, so save a mouseDown if
			// is a single click.
			// all of the other flags should not be modified after mouse down
			if (preDownState.IsEnabled())
			{
				// need pre downcache for right mouse clicks at least
				SetRecordCache(clickArgs, pt);

				// Do not record click invocation for minimize or maximize buttons.
				// Auto-Test will invoke a resize command instead.
				if (clickArgs != null && clickArgs.Count > 0 && clickArgs[0] is Location
					&& (((Location)clickArgs[0]).IsMaximizeButton() || ((Location)clickArgs[0]).IsMinimizeButton()))
				{
					// The minimize button records minimize. The maximize button records restore on
					// a maximized window and maximize otherwise, so the command reflects the
					// window state before the click.
					if (((Location)clickArgs[0]).IsMinimizeButton())
					{
						currentMethod = StandardMethods.M_MINIMIZE;
					}
					else if (((System.Windows.Window)theTestObject).WindowState == System.Windows.WindowState.Maximized)
					{
						currentMethod = StandardMethods.M_RESTORE;
					}
					else
					{
						currentMethod = StandardMethods.M_MAXIMIZE;
					}

					// get method and add to compound command
					SetMethodSpecification(action, currentMethod, null, preDownState);

					// Returns before the click is set up, so only the window-state command is
					// recorded for this press.
					return;
				}


				currentMethod = StandardMethods.M_CLICK;

				// get method and add to compound command
				SetMethodSpecification(action, currentMethod, SetClickArgs(lastEvent.GetModifiers()), preDownState);
			}
			else
			{
				SetMethodSpecification(action, StandardMethods.M_CLICK_DISABLED, null, preDownState);

				// setup filter mask so that we only get note
				// that a double mouse down occurred
				action.SetMouseEventFilter(MouseEventArgs.PRE_UP | MouseEventArgs.POST_UP);
			}
		}

		// Handle Double Mouse Click Gestures

		protected override void ProcessPreUpMouseEvent(IMouseActionInfo action)
		{
			// A non-drag double click is recorded as doubleClick with the last event's modifiers.
			// If the press left clickArgs null, they are computed from the last event's point.
			// Every other case goes to the base class.
			int cnt = action.GetClickCount();

			if (cnt == 2 && !action.IsDrag())
			{
				System.Collections.ArrayList args = null;

				// if this is a second mouse up event then emit the click command
				int lastEventIndex = action.GetEventCount() - 1;
				IMouseEventInfo lastEvent = action.GetEventInfo(lastEventIndex);

				int modifiers = lastEvent.GetModifiers();
				System.Drawing.Point pt = new System.Drawing.Point(lastEvent.GetX(), lastEvent.GetY());

				if (clickArgs == null)
				{
					clickArgs = this.GetActionArgs(pt);
				}

				// A double click whose first argument is the maximize button's Location records no
				// doubleClick here.
				if (!(clickArgs[0] is Location) || !(((Location)clickArgs[0]).IsMaximizeButton()))
				{
					args = SetClickArgs(modifiers);
					currentMethod = "doubleClick";

					// get method and add to compound command
					SetMethodSpecification(action, currentMethod, args, preDownState);
				}
			}
			else
				base.ProcessPreUpMouseEvent(action);
		}

		/// <summary>
		/// Turns a drag into command arguments based on ncObject. Movement runs from the press
		/// point to the release point. The base size is the rectangle cached at press time, or the
		/// current one if none was cached. For example, dragging the bottom-right corner from
		/// (500,400) to (530,380) on a 300x200 window gives movedX 30 and movedY -20, which records
		/// resize(330, 180).
		/// </summary>
		protected override System.Collections.ArrayList SetDrag(IMouseActionInfo action, int modifiers, System.Drawing.Point firstPoint, System.Drawing.Point nthPoint)
		{
			System.Collections.ArrayList decodedData = null;
			// For Resize or Drag, calculate the amount moved based on the mouse down and mouse up
			// not the preUp screen rect, because when a window is resized it's coordinate area starts
			// at (0,0); so we need to calculate the movement directly.


			int movedY = nthPoint.Y - firstPoint.Y;
			int movedX = nthPoint.X - firstPoint.X;
			if (PredownScreenRect == NullRectangle && FtDebug.DEBUG)
			{
				debug.Debug("Never retrieved the window location on the mouse down.");
			}
			System.Drawing.Rectangle screenRect = PredownScreenRect != NullRectangle ? PredownScreenRect : GetScreenRectangle();

			decodedData = new System.Collections.ArrayList(2);

			// The caption case renames the method; every border case keeps resize.
			currentMethod = "resize";
			NonClientObject nc = ncObject;
			switch (nc)
			{
				case NonClientObject.HTCAPTION:
					currentMethod = (1 == modifiers) ? "move" : "drag";
					// A modifiers value of 1 records a move to the new top-left corner. For
					// example, a window at (100,50) dragged by (+40,+10) moves to (140,60). Any
					// other value records a drag.
					if (1 == modifiers)
					{
						//Input requires that MOVE use top-left of the window as a relative position
						// instead of using absolute x,y screen coordinate. Since we calculated the
						// amount moved, we need to add this to the last position to determine where
						// to put the window


						decodedData.Add(new System.Drawing.Point(screenRect.X + movedX, screenRect.Y + movedY));
					}
					else
					{
						//Assumption:
						// DRAG target must use screen coordinate of where the mouse was initially
						// when it started to move. This is to determine which title bar this refers
						// the drag operation to.

						System.Drawing.Rectangle postUpRect = GetScreenRectangle();

						// The start point is made relative to the window's origin before the drag,
						// and the end point relative to its origin afterwards. For example, with
						// the window at (100,50) before and (140,60) after, pressing at (150,60)
						// and releasing at (190,70) gives (50,10) and (50,10).
						decodedData.Add(new System.Drawing.Point(firstPoint.X - screenRect.X, firstPoint.Y - screenRect.Y));

						decodedData.Add(new System.Drawing.Point(nthPoint.X - postUpRect.X, nthPoint.Y - postUpRect.Y));
					}
					break;
				case NonClientObject.HTBOTTOM:
					decodedData.Add(screenRect.Width);
					decodedData.Add(screenRect.Height + movedY);
					break;
				// Edges that move with the pointer add the movement, while top and left edges
				// subtract it. Dragging the top edge up by 15 pixels (movedY -15) on a 200-high
				// window gives a height of 215.
				case NonClientObject.HTTOP:
					decodedData.Add(screenRect.Width);
					decodedData.Add(screenRect.Height - movedY);
					break;
				case NonClientObject.HTLEFT:
					decodedData.Add(screenRect.Width - movedX);
					decodedData.Add(screenRect.Height);
					break;
				case NonClientObject.HTRIGHT:
					decodedData.Add(screenRect.Width + movedX);
					decodedData.Add(screenRect.Height);
					break;

				// Corner cases combine the matching horizontal and vertical edge rules.
				case NonClientObject.HTBOTTOMLEFT:
					decodedData.Add(screenRect.Width - movedX);
					decodedData.Add(screenRect.Height + movedY);
					break;
				case NonClientObject.HTBOTTOMRIGHT:
					decodedData.Add(screenRect.Width + movedX);
					decodedData.Add(screenRect.Height + movedY);
					break;
				case NonClientObject.HTTOPLEFT:
					decodedData.Add(screenRect.Width - movedX);
					decodedData.Add(screenRect.Height - movedY);
					break;
				case NonClientObject.HTTOPRIGHT:
					decodedData.Add(screenRect.Width + movedX);
					decodedData.Add(screenRect.Height - movedY);
					break;

				// Any other hit-test code, including the client area, uses the base drag handling.
				default:
					decodedData = base.SetDrag(action, modifiers, firstPoint, nthPoint);
					break;
			}

			// Modifier values 0 and 1 add nothing. Any other value is kept by inserting a
			// MouseModifiers as the first argument.
			if ((modifiers != 0) && (modifiers != 1))
				decodedData.Insert(0, new MouseModifiers(modifiers));

			return decodedData;
		}


		/// <summary>
		/// Reads WindowState after the caption double click has taken effect. A maximized window
		/// records maximize, and any other state records restore. preDownState is re-read so the
		/// command carries flags taken after the double click.
		/// </summary>
		protected void ProcessPostUpMouseEvent(IMouseActionInfo action)
		{
			if (((System.Windows.Window)theTestObject).WindowState == System.Windows.WindowState.Maximized)
			{
				currentMethod = StandardMethods.M_MAXIMIZE;
			}
			else
			{
				currentMethod = StandardMethods.M_RESTORE;
			}

			preDownState = GetScriptCommandFlags();

			// get method and add to compound command
			SetMethodSpecification(action, currentMethod, null, preDownState);
		}
		#endregion

		#region Retrieve bounds of decorations
		/// <summary>
		/// The height is the client origin's screen Y minus the window's Top. For example, Top 100
		/// with the client origin at 131 gives a rectangle 31 high. X and Y are 0, so the rectangle
		/// is relative to the window's top-left corner.
		/// </summary>
		System.Windows.Rect GetTitleBarRect()
		{
			System.Windows.Point origin = myTestObject.PointToScreen(
				new System.Windows.Point(0, 0));

			System.Windows.Rect bounds = new System.Windows.Rect(0, 0, 
						myTestObject.RenderSize.Width,
						origin.Y - myTestObject.Top);
			
			return bounds;
		}

		/// <summary>
		/// Returns the first child of a fresh WindowAutomationPeer whose control type is TitleBar,
		/// or null if there is none.
		/// </summary>
		System.Windows.Automation.Peers.AutomationPeer GetTitleBarAutomationPeer()
		{
			AutomationPeer result = null;

			System.Windows.Automation.Peers.WindowAutomationPeer winPeer =
				new System.Windows.Automation.Peers.WindowAutomationPeer(myTestObject);

			System.Collections.Generic.List<System.Windows.Automation.Peers.AutomationPeer> winChildren = winPeer.GetChildren();

			foreach(System.Windows.Automation.Peers.AutomationPeer child in winChildren)
			{
				if(child.GetAutomationControlType() ==
					   System.Windows.Automation.Peers.AutomationControlType.TitleBar)
				{
					result = child;
					break;
				}
			}
			
			return result;
		}

		/// <summary>
		/// Searches the title bar peer's children by control type and automation id. Returns
		/// Rectangle.Empty when the title bar or the matching child is missing. The maximize,
		/// minimize and system-menu lookups below work the same way.
		/// </summary>
		System.Drawing.Rectangle GetCloseButtonRect()
		{
			System.Drawing.Rectangle rect = System.Drawing.Rectangle.Empty;
			System.Windows.Automation.Peers.AutomationPeer titleBar = GetTitleBarAutomationPeer();
			if (titleBar != null)
			{
				System.Collections.Generic.List<System.Windows.Automation.Peers.AutomationPeer> children = titleBar.GetChildren();

				foreach (System.Windows.Automation.Peers.AutomationPeer child in children)
				{
					if (child.GetAutomationControlType() == System.Windows.Automation.Peers.AutomationControlType.Button &&
						child.GetAutomationId().Equals("Close"))
					{
						rect = WpfConverter.GetNetRectangle(child.GetBoundingRectangle());
						break;
					}
				}
			}

			return rect;
		}

		System.Drawing.Rectangle GetMaximizeButtonRect()
		{
			System.Drawing.Rectangle rect = System.Drawing.Rectangle.Empty;
			System.Windows.Automation.Peers.AutomationPeer titleBar = GetTitleBarAutomationPeer();
			if (titleBar != null)
			{
				System.Collections.Generic.List<System.Windows.Automation.Peers.AutomationPeer> children = titleBar.GetChildren();

				foreach (System.Windows.Automation.Peers.AutomationPeer child in children)
				{
					if (child.GetAutomationControlType() == System.Windows.Automation.Peers.AutomationControlType.Button &&
						child.GetAutomationId().Equals("Maximize"))
					{
						rect = WpfConverter.GetNetRectangle(child.GetBoundingRectangle());
						break;
					}
				}
			}

			return rect;
		}

		/// <summary>
		/// Accepts either the "Minimize" or the "Restore" automation id.
		/// </summary>
		System.Drawing.Rectangle GetMinimizeButtonRect()
		{
			System.Drawing.Rectangle rect = System.Drawing.Rectangle.Empty;
			System.Windows.Automation.Peers.AutomationPeer titleBar = GetTitleBarAutomationPeer();
			if (titleBar != null)
			{
				System.Collections.Generic.List<System.Windows.Automation.Peers.AutomationPeer> children = titleBar.GetChildren();
				
				foreach (System.Windows.Automation.Peers.AutomationPeer child in children)
				{
					if (child.GetAutomationControlType() == System.Windows.Automation.Peers.AutomationControlType.Button)
					{
						if (child.GetAutomationId().Equals("Minimize") || child.GetAutomationId().Equals("Restore"))
						{
							rect = WpfConverter.GetNetRectangle(child.GetBoundingRectangle());
							break;
						}
					}
				}
			}

			return rect;
		}

		System.Drawing.Rectangle GetSystemMenuBarRect()
		{
			System.Drawing.Rectangle rect = System.Drawing.Rectangle.Empty;
			System.Windows.Automation.Peers.AutomationPeer titleBar = GetTitleBarAutomationPeer();
			if (titleBar != null)
			{
				System.Collections.Generic.List<System.Windows.Automation.Peers.AutomationPeer> children 
					= titleBar.GetChildren();

				foreach (System.Windows.Automation.Peers.AutomationPeer child in children)
				{
					if (child.GetAutomationControlType() == System.Windows.Automation.Peers.AutomationControlType.MenuBar &&
						child.GetAutomationId().Equals("SystemMenuBar"))
					{
						rect = WpfConverter.GetNetRectangle(child.GetBoundingRectangle());
						break;
					}
				}
			}

			return rect;
		}
        

		/// <summary>
		/// Spans from the window's top to the top of the client area, using the client area's X and
		/// width. For example, a window at Y 100 with the client area at Y 131 gives a caption 31
		/// high.
		/// </summary>
		System.Drawing.Rectangle GetCaptionRect()
		{
			System.Drawing.Rectangle windowRect = GetScreenRectangle();
			System.Drawing.Rectangle clientRect
				= RectangleToScreen(GetClientRectangle());

			System.Drawing.Rectangle captionRect =
				new System.Drawing.Rectangle(clientRect.X, windowRect.Y, clientRect.Width, clientRect.Y - windowRect.Y);
			return captionRect;
        }
		#endregion

		#region Subitem Support
		/// <summary>
		/// Scroll locations go to the base class. Any other Location must name a non-client part,
		/// or UnsupportedSubitemException is thrown. Windows with style None, and parts whose
		/// bounds stay empty, return null. A part that is found comes back as a non-client
		/// WpfSubitemInfo.
		/// </summary>
		protected override WpfSubitemInfo FindSubitem(Subitem subitem)
		{
			if (subitem is Location)
			{
				if (((Location)subitem).IsScrollLocation())
					return base.FindSubitem(subitem);

				if (!(((Location)subitem).IsCloseButton() ||
					((Location)subitem).IsMaximizeButton() ||
					((Location)subitem).IsMinimizeButton() ||
					((Location)subitem).IsContextHelpButton() ||
					((Location)subitem).IsCaption() ||
					((Location)subitem).IsSystemMenu()))
					throw new UnsupportedSubitemException(subitem);

				// Windows with no style have no non-client area at all.
				if (myTestObject.WindowStyle ==
					System.Windows.WindowStyle.None)
				{
					return null;
				}

				NCButton button = null;

				Rect bounds = Rect.Empty;
				if (((Location)subitem).IsCaption())
				{
					bounds = GetTitleBarRect();
				}
				else if (((Location)subitem).IsCloseButton())
				{
					button = new NCClose(myTestObject);
				}
				else if (((Location)subitem).IsMaximizeButton() &&
					(myTestObject.WindowStyle == System.Windows.WindowStyle.SingleBorderWindow ||
					myTestObject.WindowStyle == System.Windows.WindowStyle.ThreeDBorderWindow))
				{
					// Maximize and minimize buttons are looked up only for SingleBorderWindow and
					// ThreeDBorderWindow styles. For other styles, and for context help, bounds
					// stay empty and null is returned.
					button = new NCMaximize(myTestObject);
				}
				else if (((Location)subitem).IsMinimizeButton() &&
					(myTestObject.WindowStyle == System.Windows.WindowStyle.SingleBorderWindow ||
					myTestObject.WindowStyle == System.Windows.WindowStyle.ThreeDBorderWindow))
				{
					button = new NCMinimize(myTestObject);
				}
				else if(((Location)subitem).IsSystemMenu())
				{
					button = new NCSystemMenu(myTestObject);
				}

				if (button != null)
				{
					bounds = button.ClientRect;
				}

				if (bounds != Rect.Empty)
				{
					WpfSubitemInfo info = new WpfSubitemInfo();
					info.SetSubitemRect(bounds);
					info.SetClientSubitem(false);
					return info;
				}
				else
				{
					// Some style of title bar probably don't have decorations
					// like a CloseButton.
					return null;
				}
			}

			return base.FindSubitem(subitem);
		}

		/// <summary>
		/// Scroll subitem infos use the overload that takes the info. Every other subitem,
		/// including non-client parts, goes through the base overload that takes the Subitem.
		/// </summary>
		protected override Rect GetSubitemRect(Subitem subitem)
		{
			WpfSubitemInfo info = this.FindSubitem(subitem);
			if (info != null && info is WpfScrollSubitemInfo)
			{
				if (FtDebug.DEBUG)
					debug.verbose("WindowProxy:GetSubitemRect");
				return GetSubitemRect(info);
			}
			else
				return base.GetSubitemRect(subitem);
		}

		
		/// <summary>
		/// For scroll subitems, the rectangle is converted to screen coordinates and intersected
		/// with the clipped screen rectangle. No overlap gives Rectangle.Empty.
		/// </summary>
		public override System.Drawing.Rectangle GetClippedSubitemRect(WpfSubitemInfo info)
		{
			if (info is WpfScrollSubitemInfo)
			{
				if (FtDebug.DEBUG)
					debug.Debug("WindowProxy:GetClippedSubitemRect");
				Rect winRect = GetSubitemRect(info);
				System.Drawing.Rectangle fbnds = WpfConverter.GetNetRectangle( winRect);
				System.Drawing.Rectangle newr = RectangleToScreen(winRect);
				System.Drawing.Rectangle clippedClientR = GetClippedScreenRectangle();
				newr.Intersect(clippedClientR);
				return newr;
			}
			else
			{
				return base.GetClippedSubitemRect(info);
			}
		}
		#endregion


		#region Object Hierarchy Support

		/// <summary>
		/// Only a parent that is a Visual is wrapped. A null or non-visual parent gives null.
		/// </summary>
		public override ProxyTestObject GetParent()
		{
			ProxyTestObject proxy = null;
			System.Windows.DependencyObject parent = myTestObject.Parent;
			if (parent != null && parent is System.Windows.Media.Visual)
			{
				proxy = this.domain.GetProxy(parent, channel);
			}
			return proxy;
		}

		/// <summary>
		/// Collects proxies for WPF windows owned within this process. It then scans every
		/// top-level native window whose owner handle equals this window's handle and adds that
		/// window's cross-domain proxies. Returns null, not an empty array, when neither search
		/// finds anything.
		/// </summary>
		public override ProxyTestObject[] GetOwnedObjects()
		{
			if (FtDebug.DEBUG)
				debug.Debug("Retrieving Owned Objects");
			System.Collections.ArrayList children = new System.Collections.ArrayList(10);

			// Get Owned Windows
			System.Windows.WindowCollection windows = myTestObject.OwnedWindows;
			if (windows != null)
			{
				System.Collections.IEnumerator enumerator = windows.GetEnumerator();
				while (enumerator.MoveNext())
				{
					Window child = enumerator.Current as System.Windows.Window;
					children.Add(this.domain.GetProxy(child, channel));
				}
			}

			// Get Owned Windows In Another Process
			IntPtr[] allTopWindows = NetTestDomainImplementation.GetTopLevelWindows();
			ArrayList foundWindows = new ArrayList();
			System.Windows.Interop.WindowInteropHelper wih = new System.Windows.Interop.WindowInteropHelper(myTestObject);
			IntPtr windowHandle = wih.Handle;
			for (int i = 0; i < allTopWindows.Length; i++)
			{
				// GW_OWNER returns the owner's handle, so a match means this window owns that
				// top-level window.
				IntPtr ownedWindow = Win32Layer.GetWindow(allTopWindows[i], GW_OWNER);
				if (windowHandle.Equals(ownedWindow))
				{
					foundWindows.Add(allTopWindows[i]);
				}
			}

			// Null is returned when neither in-process nor cross-process owned windows were found.
			ProxyTestObject[] proxies = null;
			if (foundWindows.Count > 0 || children.Count > 0)
			{
				System.Collections.IEnumerator foundEnumerator =
					foundWindows.GetEnumerator();
				for (int i = 0; foundEnumerator.MoveNext(); i++)
				{
					ProxyTestObject crossOwner = null;
					// A null result from GetCrossDomainProxies adds nothing for that window.
					ProxyTestObject[] crossProxies = this.domain.GetCrossDomainProxies((IntPtr)foundEnumerator.Current);
					for (int j = 0; crossProxies != null && j < crossProxies.Length; j++)
					{
						children.Add(crossProxies[j]);
					}
				}

				proxies = (ProxyTestObject[])children.ToArray(typeof(ProxyTestObject));
			}

			if (FtDebug.DEBUG)
				debug.Debug("Retrieved {0} owned objects for owner {1}", (proxies == null ? 0 : proxies.Length), this.ToString());

			return proxies;
		}

		public override ProxyTestObject GetOwner()
		{
			ProxyTestObject proxy = null;
			System.Windows.Window owner = myTestObject.Owner;
			if (owner != null)
			{
				proxy = this.domain.GetProxy(owner, channel);
			}

			return proxy;
		}
		#endregion

		#region TESTDATA Support

		/// <summary>
		/// Hashtable.Add throws ArgumentException if the base types already include the title key.
		/// </summary>
		public override System.Collections.Hashtable GetTestDataTypes()
		{
			System.Collections.Hashtable types = base.GetTestDataTypes();

			types.Add(TESTDATA_TITLE, TESTDATA_TITLE_DESCRIPTION);

			return types;
		}


		/// <summary>
		/// The title test data is the window's Title wrapped as text. Other types are passed to the
		/// base class.
		/// </summary>
		public override ITestData GetTestData(string testDataType)
		{
			ITestData testData = null;

			if (testDataType == TESTDATA_TITLE)
			{
				testData = new TestDataText(myTestObject.Title);
			}
			else
			{
				testData = base.GetTestData(testDataType);
			}
			return testData;
		}
		#endregion

        /// <summary>
        /// Carries the window and keys across a channel switch. Send repeats the KeyEmit call from
        /// InputKeys on the other channel and returns null.
        /// </summary>
        private class InputKeysMessage : ChannelRunnable
        {
            private TopLevelWindow top;
            private string keys;
            
            public InputKeysMessage(TopLevelWindow top, string keys)
            {
                this.top = top;
                this.keys = keys;
            }
            public override object Send()
            {
                if(top!=null)
                    top.KeyEmit(keys);
                else
                    debug.Error("InputKeys failed! Toplevel window has null window handle.");
                    
                return null;
            }
        }
        /// <summary>
        /// Same as InputKeysMessage, but Send calls KeyEmitUninterpreted.
        /// </summary>
        private class InputCharsMessage : ChannelRunnable
        {
            private TopLevelWindow top;
            private string keys;

            public InputCharsMessage(TopLevelWindow top, string keys)
            {
                this.top = top;
                this.keys = keys;
            }
            public override object Send()
            {
                if (top != null)
                    top.KeyEmitUninterpreted(keys);
                else
                    debug.Error("InputChars failed! Toplevel window has null window handle.");

                return null;
            }
        }

	}
}
