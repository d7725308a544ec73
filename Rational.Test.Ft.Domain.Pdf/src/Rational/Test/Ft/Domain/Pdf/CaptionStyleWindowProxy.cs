using System;
using System.Collections;
using System.Drawing;

using Rational.Test.Ft.Util;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Sys.Graphical;
using static Rational.Test.Ft.Sys.Graphical.Win32Layer;
using Rational.Test.Ft.Script;

using Rational.Test.Ft.Object.Interfaces;
using Point = System.Drawing.Point;

#nullable enable

namespace Rational.Test.Ft.Domain.Pdf;

/// <summary>
/// Proxy for a caption-style top-level window that maps title-bar clicks and drags onto script
/// steps such as close, minimize, maximize, restore, move, resize and button drags.
/// </summary>
public class CaptionStyleWindowProxy : SubitemProxy, IFrame, IGraphical
{
	/// <summary>
	/// Child-type codes passed to GetChildObjectOfType to pick a button under the visible title
	/// bar.
	/// </summary>
	private const int SystemButtonProxy = 0;
	private const int MinimizeButtonProxy = 1;
	private const int MaximizeButtonProxy = 2;
	private const int ContextHelpButtonProxy = 3;
	private const int CloseButtonProxy = 4;

	private const string TitleBarClassName = ".Titlebar";
	private const string VisibleProperty = ".visible";
	private const int BrowserRole = 12;
	private const long EnsureFramePresentFlag = 32L;

	private const int MouseDownState = 1;
	private const int MouseUpState = 2;
	private const int TransparentMouseUpState = 4;
	private const int MouseHoverState = 8;

	private const int MouseUpFilter = 2;
	private const int TransparentMouseUpFilter = 4;
	private const int DisabledClickFilter = 7;

	private const int ShiftModifier = 1;

	/// <summary>
	/// Set when a mouse-down lands on the caption or a caption button, and never cleared in the
	/// code shown here, so it carries over into later actions.
	/// </summary>
	private bool captionButtonEventOccurred;
	private bool closeEventOccurred;
	/// <summary>
	/// Flags captured on mouse-down and reused for every method specification set later in the same
	/// action.
	/// </summary>
	private ScriptCommandFlags preDownState;

	protected ArrayList clickArgs;
	protected string? currentMethod;
	protected Rectangle windowLocation;
	protected NonClientObject ncObject;

	public CaptionStyleWindowProxy(PdfTestDomainImplementation domain, IChannel channel, IWinControl theTestObject) : base(domain, channel, theTestObject)
	{
	}

	public override bool ShouldBeMapped()
	{
		// Returning false keeps this proxy out of the object map.
		return false;
	}

	/// <summary>
	/// GetRole
	/// </summary>
	/// <returns>String representation of the Role for this proxy type.</returns>
	public override string GetRole()
	{
		return "Window";
	}

	public override string GetTestObjectClassName()
	{
		return "FrameSubitemTestObject";
	}

	/// <summary>
	/// This method performs a runtime lookup to get the Window to which this proxy corresponds.
	/// </summary>
	/// <returns>The Window corresponding to this proxy.</returns>
	protected TopLevelWindow GetWindow()
	{
		return new TopLevelWindow((long)theTestObject.HWND);
	}

	/// <summary>
	/// Closes the top level window.
	/// </summary>
	public void Close()
	{
		// Null when no title bar or close button is found; Closer then closes the window directly.
		ProxyTestObject? close = GetWindowActionProxy(CloseButtonProxy);
		CaptionWindowChannelActions.Close(this, close, IsIconified());
	}

	private ProxyTestObject? GetWindowActionProxy(int proxyType)
	{
		ProxyTestObject? titleBar = GetVisibleWindowTitleBar();
		return GetChildObjectOfType(titleBar, proxyType);
	}

	/// <summary>
	/// Maximizes the window.
	/// </summary>
	public void Maximize()
	{
		ProxyTestObject? maxmize = GetWindowActionProxy(MaximizeButtonProxy);
		CaptionWindowChannelActions.Maximize(this, maxmize, IsIconified());
	}

	/// <summary>
	/// Reduces the window to an icon at the bottom of the display.
	/// </summary>
	public void Minimize()
	{
		ProxyTestObject? minimize = GetWindowActionProxy(MinimizeButtonProxy);
		CaptionWindowChannelActions.Minimize(this, minimize, IsIconified());
	}

	/// <summary>
	/// Restores the window to its normal size and position.
	/// </summary>
	public void Restore()
	{
		// Restore looks up the maximize button as well, because that button serves as both
		// maximize and restore.
		ProxyTestObject? restore = GetWindowActionProxy(MaximizeButtonProxy);
		CaptionWindowChannelActions.Restore(this, restore, IsIconified());
	}

	public bool IsIconified()
	{
		return theTestObject.IsIconified;
	}

	/// <summary>
	/// Resize the window
	/// </summary>
	/// <param name="width">the new requested width of the window</param>
	/// <param name="height">the new requested height of the window</param>
	public void Resize(int width, int height)
	{
		TopLevelWindow window = GetWindow();
		window.Resize(width, height);
	}

	/// <summary>
	/// Moves the window to a new specified point given in screen coordinates.
	/// </summary>
	/// <param name="screenPt">the new requested screenPt of the window</param>
	public void Move(Point screenPt)
	{
		TopLevelWindow window = GetWindow();
		window.Move(screenPt);
	}

	////////////////////////////////////////////////////////////////////////
	// ClickDisabled (for TopLevel Window)
	////////////////////////////////////////////////////////////////////////	
	public void ClickDisabled() {
		this.GetWindow().ClickDisabled();
	}

	public void ContextHelp()
	{
		ProxyTestObject? help = GetWindowActionProxy(ContextHelpButtonProxy);
		if (help != null && help is GuiProxy)
		{
			((GuiProxy)help).Click();
		}
	}

	/// <summary>
	/// The title bar's child of that type (its children come in the order of the type codes), or
	/// null when there is no title bar or no such child.
	/// </summary>
	private ProxyTestObject? GetChildObjectOfType(ProxyTestObject? titleBar, int proxyType)
	{
		ProxyTestObject[]? children = titleBar?.GetChildren();
		return children != null && proxyType < children.Length ? children[proxyType] : null;
	}

	private ProxyTestObject? GetVisibleWindowTitleBar()
	{
		// Returns the first child whose class name is the title-bar class, or null when there is
		// none or there are no children.
		ProxyTestObject[] gProxies = GetChildren();
		int index = 0;
		for (; index < gProxies.Length; index++)
		{
			if (((IWinControl)((RegisteredObject)gProxies[index]).GetObject()).ClassName.Equals(TitleBarClassName))
			{
				break;
			}
		}
		if (index >= gProxies.Length)
		{
			return null;
		}
		return gProxies[index];
	}

	/// <returns>
	/// An object with: ncObject at point  point
	/// </returns>
	private object? GetSubitemObject(Point point)
	{
		object? subitem = null;

		// Any hit other than the caption or the four caption buttons returns null and leaves the
		// flags unchanged.
		NonClientObject nc = GetNonClientObject(point);

		switch (nc)
		{
			case NonClientObject.HTCAPTION:
				subitem = Location.GetCaption();
				captionButtonEventOccurred = true;
				break;

			case NonClientObject.HTCLOSE:
				subitem = Location.GetCloseButton();
				captionButtonEventOccurred = true;
				// closeEventOccurred makes the single-click mouse-up add EnsureFramePresentFlag to
				// the recorded step.
				closeEventOccurred = true;
				break;

			case NonClientObject.HTHELP:
				subitem = Location.GetContextHelpButton();
				captionButtonEventOccurred = true;
				break;

			case NonClientObject.HTMAXIMIZE:
				subitem = Location.GetMaximizeButton();
				captionButtonEventOccurred = true;
				break;

			case NonClientObject.HTMINBUTTON:
				subitem = Location.GetMinimizeButton();
				captionButtonEventOccurred = true;
				break;

			default:
				// do nothing
				break;
		}

		return subitem;
	}

	/// <param name="subitem"> one of the acceptable location(s) as defined in Location class
	/// </param>
	/// <returns> an object based on the SubitemType which in this case would be a NonClientObject
	/// </returns>
	/// @throws UnsupportedSubitemException when the parameter is not a valid subitem type
	public override object? GetSubitem(Subitem subitem)
	{
		ProxyTestObject? gProxy = null;

		// A Location that matches none of the checks returns null instead of throwing.
		if (subitem is Location)
		{
			if (((Location)subitem).IsCloseButton())
			{
				gProxy = GetWindowActionProxy(CloseButtonProxy);
			}
			else if (((Location)subitem).IsMaximizeButton())
			{
				gProxy = GetWindowActionProxy(MaximizeButtonProxy);
			}
			else if (((Location)subitem).IsMinimizeButton())
			{
				gProxy = GetWindowActionProxy(MinimizeButtonProxy);
			}
			else if (((Location)subitem).IsIMEButton())
			{
				// The IME button resolves to the system button child.
				gProxy = GetWindowActionProxy(SystemButtonProxy);
			}
			else if (((Location)subitem).IsContextHelpButton())
			{
				gProxy = GetWindowActionProxy(ContextHelpButtonProxy);
			}
			else if (((Location)subitem).IsCaption())
			{
				gProxy = GetVisibleWindowTitleBar();
			}
		}
		else
		{
			throw new UnsupportedSubitemException(subitem);
		}
		return gProxy;
	}

	/// <param name="pt">point where the child element is located.
	/// </param>
	/// <returns> child which contains the given point
	/// </returns>
	public override object? GetChildAtPoint(Point pt)
	{
		NonClientObject nc = GetNonClientObject(pt);

		object? child = null;

		switch (nc)
		{
			// only do this in the case of non-client objects.

			case NonClientObject.HTHELP:
			case NonClientObject.HTMINBUTTON:
			case NonClientObject.HTMAXIMIZE:
			case NonClientObject.HTCLOSE:
			case NonClientObject.HTCAPTION:
				// Hits on the caption and its buttons only return a real button child. A hit that
				// resolves to the title bar itself returns null.
				child = base.GetChildAtPoint(pt);

				if (child is GuiProxy
					&& !((IWinControl)((GuiProxy)child).GetObject()).ClassName.Equals(
						TitleBarClassName))
				{
					return child;
				}
				else
				{
					return null;
				}

			case NonClientObject.HTNOWHERE:
			case NonClientObject.HTERROR:
			case NonClientObject.HTTOPLEFT:
			case NonClientObject.HTBOTTOMLEFT:
			case NonClientObject.HTLEFT:
			case NonClientObject.HTTRANSPARENT:
			case NonClientObject.HTTOP:
			case NonClientObject.HTTOPRIGHT:
			case NonClientObject.HTRIGHT:
			case NonClientObject.HTBOTTOMRIGHT:
			case NonClientObject.HTBOTTOM:
			default:
				return base.GetChildAtPoint(pt);
		}
	}

	/// <summary>
	/// Process the mouse events
	/// </summary>
	/// <param name="action">the action being processed</param>
	public override void ProcessMouseEvent(IMouseActionInfo action)
	{
		ProxyTestObject? parent = GetOwner();

		// When the owner is a browser window that supports this role, the whole event goes to the
		// browser and none of the recording below runs.
		if (parent != null && parent is WinProxy)
		{
			// sometimes the browser delegates to us.
			// always delegate back to the browser if possible.
			WinProxy winParent = (WinProxy)parent;

			if ((int)winParent.GetProperty(PropertyNames.PROPERTY_ROLE) == BrowserRole
				&& winParent.Supports((int)GetProperty(PropertyNames.PROPERTY_ROLE))
			)
			{
				winParent.ProcessMouseEvent(action);
				return;
			}
		}

		WinProxy.debug.Verbose("Process Mouse Event: event=" + action.GetEventState());

		// Cleared on every event so a method name from an earlier action cannot leak into this
		// one.
		currentMethod = null;

		switch (action.GetEventState())
		{
			case MouseDownState:
				if (action.GetClickCount() == 1)
					ProcessPreDownMouseEvent(action);
				// After a down, only the matching up is wanted next.
				action.SetMouseEventFilter(MouseUpFilter);
				break;

			case MouseUpState:
			case TransparentMouseUpState:
				bool isDrag = action.IsDrag();
				// Multi-clicks and drags are decided at mouse-up. A plain single click was already
				// recorded on mouse-down.
				if (action.GetClickCount() != 1 || isDrag)
				{
					ProcessPreUpMouseEvent(action, action.GetClickCount(), isDrag);
				}
				else if (closeEventOccurred)
				{
					MethodSpecification mSpec = action.GetActionMethodSpecification();
					mSpec.UpdateScriptCommandFlags(mSpec.GetCommandFlags() | EnsureFramePresentFlag);
					action.SetActionMethodSpecification(mSpec);
				}

				// Only the real up gets this filter. A transparent up leaves the filter as it is.
				if (action.GetEventState() == MouseUpState)
					action.SetMouseEventFilter(TransparentMouseUpFilter);
				break;

			case MouseHoverState:
				ProcessHoverMouseEvent(action);
				break;

			default:
				// do nothing
				break;
		}
	}

	protected virtual void ProcessPreDownMouseEvent(IMouseActionInfo action)
	{
		// These flags are captured before anything else, so an aborted action still carries the
		// pending Ready state.
		preDownState = GetScriptCommandFlags();	// we need to know the pending state when we abort the action
																					// otherwise we lose the Ready information when
																					// we abort (although for now we don't have any real
																					// information to abort).

		if (action.GetEventCount() == 1 && preDownState is not null && !preDownState.IsEnabled())
		{
			preDownState.SetReady(0);
			SetMethodSpecification(action, "clickDisabled", null, preDownState);
			action.SetMouseEventFilter(DisabledClickFilter);
			return;
		}

		// Saved for SetDrag, which measures the drag deltas against the window rectangle as it was
		// at mouse-down.
		windowLocation = GetScreenRectangle();
		IMouseEventInfo firstMouse = action.GetEventInfo(0);
		int max = action.GetEventCount() - 1;
		IMouseEventInfo nthMouse = action.GetEventInfo(max);

		Point downPoint = new Point(firstMouse.GetX(), firstMouse.GetY());

		ncObject = GetNonClientObject(downPoint);
		clickArgs = GetActionArgs(downPoint);

		// Minimize on an iconified window, or maximize on a maximized one, is recorded as Restore,
		// which matches what the button does in that state.
		if (clickArgs is not null && clickArgs[0] is Location
			&& (((Location)clickArgs[0]).IsMaximizeButton()
				|| ((Location)clickArgs[0]).IsMinimizeButton()))
		{
			if (((Location)clickArgs[0]).IsMinimizeButton())
			{
				if (GetWindow().IsIconified())
				{
					currentMethod = "Restore";
				}
				else
				{
					currentMethod = "Minimize";
				}
			}
			else
			{
				// max or restore,

				if (GetWindow().IsMaximized())
				{
					currentMethod = "Restore";
				}
				else
				{
					currentMethod = "Maximize";
				}
			}

			SetMethodSpecification(action, currentMethod, null, preDownState);
		}
		// special case for non-displayable close buttons
		else if (clickArgs is not null && clickArgs[0] is Location && ((Location)clickArgs[0]).IsCloseButton() && (GetWindowActionProxy(CloseButtonProxy) is not ProxyTestObject closeProxy || !(bool)closeProxy.GetProperty(VisibleProperty)))
		{
			SetMethodSpecification(action, "Close", null, preDownState);
		}
		else
		{
			ArrayList? specialClickArgs = SetClickArgs(nthMouse.GetModifiers());
			SetMethodSpecification(action, "click", specialClickArgs, preDownState);
		}

		WinProxy.debug.Debug("Action method set to {0}", currentMethod);
	}

	protected virtual void ProcessPreUpMouseEvent(IMouseActionInfo action, int clicks, bool isDrag)
	{
		ArrayList? preUpMethodArgs = null;

		int max = action.GetEventCount() - 1;
		IMouseEventInfo firstMouse = action.GetEventInfo(0);
		IMouseEventInfo nthMouse = action.GetEventInfo(max);

		int modifiers = nthMouse.GetModifiers();

		Point downPoint = new Point(firstMouse.GetX(), firstMouse.GetY());
		Point upPoint = new Point(nthMouse.GetX(), nthMouse.GetY());

		if (clicks <= 2)
		{
			// A multi-click drag records nothing.
			if (isDrag && clicks > 1)
			{
			}
			else if (clicks == 2 && !isDrag)
			{
				// check for the double click on the caption, which does a maximize/restore action
				if (clickArgs is null)
				{
					//we MUST have missed the down event earlier since we had hit a
					//client area in addition to hitting the caption for a double click
					//event.  Therefore, we will never get an event in ProcessMouseDown
					//and so the clickArgs are going to be null.
					clickArgs = GetActionArgs(downPoint);
				}

				// A double-click on the caption toggles the window. The recorded method is the
				// inverse of the current state, because the toggle has already run by mouse-up.
				// currentMethod is then reset so the step is not set twice below.
				if (clickArgs is not null && clickArgs[0] is Location && ((Location)clickArgs[0]).IsCaption())
				{
					if (GetWindow().IsMaximized())
					{
						currentMethod = "Maximize";
					}
					else
					{
						currentMethod = "Restore";
					}

					SetMethodSpecification(action, currentMethod, null, preDownState);
					currentMethod = null;
				}
				else
				{
					preUpMethodArgs = SetClickArgs(modifiers);
					currentMethod = "doubleClick";
				}
			}
			else if (isDrag)
			{
				preUpMethodArgs = SetDrag(action, modifiers, downPoint, upPoint);
			}

			// special case for non-client events. The action has been recorded from the mouse down,
			// so just return on the mouse up.
			else if (captionButtonEventOccurred)
			{
				// some sort of button
				action.SetMouseEventFilter(TransparentMouseUpFilter);
			}
		}

		if (currentMethod is not null)
		{
			SetMethodSpecification(action, currentMethod, preUpMethodArgs, preDownState);
			WinProxy.debug.Debug("Action method set to {0}", currentMethod);
		}
	}

	/// <param name="action">a generic MouseActionInfo object.</param>
	protected void ProcessHoverMouseEvent(IMouseActionInfo action)
	{
	}

	/// <param name="point">the point at which to retrieve the subitem(s)
	/// </param>
	/// <returns> the action args as an ArrayList
	/// </returns>
	protected virtual ArrayList GetActionArgs(Point point)
	{
		ArrayList args = new ArrayList(3);

		// the point will be absolute in the case of the NC items
		if (!IsNCTopLevelWindowEvent(point))
		{
			// first get the frame so we can get its offset point
			Rectangle objRect = GetScreenRectangle();
			args.Add(new Point(point.X - objRect.Left, point.Y - objRect.Top));
		}
		else
		{
			args.Add(GetSubitemObject(point));
		}

		return args;
	}

		/// <param name="pt">the point at which to retrieve the subitem(s)
		/// </param>
		/// <returns> true or false depending on whether the point returns a non-client object
		/// and it is of type: HTMINBUTTON, HTCLOSE, HTHELP, HTMAXIMIZE or HTCAPTION
		/// </returns>
		private bool IsNCTopLevelWindowEvent(Point pt)
	{
		NonClientObject nc = GetNonClientObject(pt);

		switch (nc)
		{
			case NonClientObject.HTCAPTION:
			case NonClientObject.HTMINBUTTON:
			case NonClientObject.HTMAXIMIZE:
			case NonClientObject.HTCLOSE:
			case NonClientObject.HTHELP:
				return true;

			default:
				return false;
		}
	}

	protected virtual ArrayList? SetDrag(IMouseActionInfo action, int modifiers, Point firstPoint, Point nthPoint)
	{
		ArrayList? preUpMethodArgs = null;
		int deltaY = nthPoint.Y - firstPoint.Y;
		int deltaX = nthPoint.X - firstPoint.X;

		if (windowLocation == NullRectangle)
		{
			WinProxy.debug.Debug("Never retrieved the window location on the mouse down.");
		}

		// get the last known top level window location
		Rectangle topLevelLocation = windowLocation != NullRectangle ? windowLocation : GetScreenRectangle();

		preUpMethodArgs = new ArrayList(2);
		// resize is the default method name, so an unknown hit keeps "resize" with an empty
		// argument list.
		currentMethod = "resize";

		NonClientObject drag = GetNonClientObject(nthPoint);

		// The branch follows the hit at mouse-down. Top and left edges shrink the window as the
		// pointer moves toward positive coordinates. For example, dragging the top edge of a
		// window 400 high down by 30 records a height of 370.
		switch (ncObject)
		{
			case NonClientObject.HTCAPTION:
				// move the window
				currentMethod = "move";
				// A caption drag moves the window's top-left by the same delta: (100,200) dragged
				// by (+20,-5) becomes (120,195).
				preUpMethodArgs.Add(new Point(topLevelLocation.X + deltaX, topLevelLocation.Y + deltaY));
				break;

			case NonClientObject.HTBOTTOM:
				preUpMethodArgs.Add(topLevelLocation.Width);
				preUpMethodArgs.Add(topLevelLocation.Height + deltaY);
				break;

			case NonClientObject.HTTOP:
				preUpMethodArgs.Add(topLevelLocation.Width);
				preUpMethodArgs.Add(topLevelLocation.Height - deltaY);
				break;

			case NonClientObject.HTLEFT:
				preUpMethodArgs.Add(topLevelLocation.Width - deltaX);
				preUpMethodArgs.Add(topLevelLocation.Height);
				break;

			case NonClientObject.HTRIGHT:
				preUpMethodArgs.Add(topLevelLocation.Width + deltaX);
				preUpMethodArgs.Add(topLevelLocation.Height);
				break;

			case NonClientObject.HTBOTTOMLEFT:
				preUpMethodArgs.Add(topLevelLocation.Width - deltaX);
				preUpMethodArgs.Add(topLevelLocation.Height + deltaY);
				break;

			case NonClientObject.HTBOTTOMRIGHT:
				preUpMethodArgs.Add(topLevelLocation.Width + deltaX);
				preUpMethodArgs.Add(topLevelLocation.Height + deltaY);
				break;

			case NonClientObject.HTTOPLEFT:
				preUpMethodArgs.Add(topLevelLocation.Width - deltaX);
				preUpMethodArgs.Add(topLevelLocation.Height - deltaY);
				break;

			case NonClientObject.HTTOPRIGHT:
				preUpMethodArgs.Add(topLevelLocation.Width + deltaX);
				preUpMethodArgs.Add(topLevelLocation.Height - deltaY);
				break;

			case NonClientObject.HTMAXIMIZE:
				if (drag == NonClientObject.HTMINBUTTON)
				{
					currentMethod = "drag";
					preUpMethodArgs.Add(Location.GetMaximizeButton());
					preUpMethodArgs.Add(Location.GetMinimizeButton());
				}
				else if (drag == NonClientObject.HTCLOSE)
				{
					currentMethod = "drag";
					preUpMethodArgs.Add(Location.GetMaximizeButton());
					preUpMethodArgs.Add(Location.GetCloseButton());
				}
				else if (drag == NonClientObject.HTHELP)
				{
					currentMethod = "drag";
					preUpMethodArgs.Add(Location.GetMaximizeButton());
					preUpMethodArgs.Add(Location.GetContextHelpButton());
				}
				else if (drag == NonClientObject.HTMAXIMIZE)
				{
					// do nothing
				}
				else
				{
					currentMethod = "dragToScreenPoint";
					preUpMethodArgs.Add(Location.GetMaximizeButton());
					preUpMethodArgs.Add(nthPoint);
				}
				break;

			case NonClientObject.HTHELP:
				if (drag == NonClientObject.HTMINBUTTON)
				{
					currentMethod = "drag";
					preUpMethodArgs.Add(Location.GetContextHelpButton());
					preUpMethodArgs.Add(Location.GetMinimizeButton());
				}
				else if (drag == NonClientObject.HTCLOSE)
				{
					currentMethod = "drag";
					preUpMethodArgs.Add(Location.GetContextHelpButton());
					preUpMethodArgs.Add(Location.GetCloseButton());
				}
				else if (drag == NonClientObject.HTMAXIMIZE)
				{
					currentMethod = "drag";
					preUpMethodArgs.Add(Location.GetContextHelpButton());
					preUpMethodArgs.Add(Location.GetMaximizeButton());
				}
				else if (drag == NonClientObject.HTHELP)
				{
					// do nothing
				}
				else
				{
					currentMethod = "dragToScreenPoint";
					preUpMethodArgs.Add(Location.GetContextHelpButton());
					preUpMethodArgs.Add(nthPoint);
				}
				break;

			case NonClientObject.HTMINBUTTON:
				if (drag == NonClientObject.HTHELP)
				{
					currentMethod = "drag";
					preUpMethodArgs.Add(Location.GetMinimizeButton());
					preUpMethodArgs.Add(Location.GetContextHelpButton());
				}
				else if (drag == NonClientObject.HTCLOSE)
				{
					currentMethod = "drag";
					preUpMethodArgs.Add(Location.GetMinimizeButton());
					preUpMethodArgs.Add(Location.GetCloseButton());
				}
				else if (drag == NonClientObject.HTMAXIMIZE)
				{
					currentMethod = "drag";
					preUpMethodArgs.Add(Location.GetMinimizeButton());
					preUpMethodArgs.Add(Location.GetMaximizeButton());
				}
				else if (drag == NonClientObject.HTMINBUTTON)
				{
					// do nothing
				}
				else
				{
					currentMethod = "dragToScreenPoint";
					preUpMethodArgs.Add(Location.GetMinimizeButton());
					preUpMethodArgs.Add(nthPoint);
				}
				break;

			case NonClientObject.HTCLOSE:
				if (drag == NonClientObject.HTHELP)
				{
					currentMethod = "drag";
					preUpMethodArgs.Add(Location.GetCloseButton());
					preUpMethodArgs.Add(Location.GetContextHelpButton());
				}
				else if (drag == NonClientObject.HTMINBUTTON)
				{
					currentMethod = "drag";
					preUpMethodArgs.Add(Location.GetCloseButton());
					preUpMethodArgs.Add(Location.GetMinimizeButton());
				}
				else if (drag == NonClientObject.HTMAXIMIZE)
				{
					currentMethod = "drag";
					preUpMethodArgs.Add(Location.GetCloseButton());
					preUpMethodArgs.Add(Location.GetMaximizeButton());
				}
				else if (drag == NonClientObject.HTCLOSE)
				{
					// do nothing
				}
				else
				{
					currentMethod = "dragToScreenPoint";
					preUpMethodArgs.Add(Location.GetCloseButton());
					preUpMethodArgs.Add(nthPoint);
				}
				break;

			case NonClientObject.HTCLIENT:
				currentMethod = "drag";
				preUpMethodArgs.Add(new Point(firstPoint.X - topLevelLocation.Left, firstPoint.Y - topLevelLocation.Top));
				preUpMethodArgs.Add(new Point(nthPoint.X - topLevelLocation.Left, nthPoint.Y - topLevelLocation.Top));
				break;

			default:
				// do nothing
				break;
		}

		// Shift alone is not recorded as a modifier. Any other combination is placed first in the
		// argument list.
		if (modifiers != 0 && modifiers != ShiftModifier)
		{
			preUpMethodArgs.Insert(0, new MouseModifiers(modifiers));
		}

		return preUpMethodArgs;
	}

	/// <returns> clickargs with modifiers inserted
	/// </returns>
	protected ArrayList? SetClickArgs(int modifiers)
	{
		ArrayList? preUpMethodArgs = SetDownPointArgs(modifiers);

		if (modifiers != 0 && modifiers != ShiftModifier)
		{
			preUpMethodArgs.Insert(0, new MouseModifiers(modifiers));
		}

		return preUpMethodArgs;
	}

	/// <param name="action">action to set the method name for</param>
	/// <param name="method">method name to be performed on the test object</param>
	/// <param name="args">method arguments for the test object</param>
	/// <param name="flags">actual scriptcommand flags that allow us to
	/// abort playback</param>
	protected void SetMethodSpecification(IMouseActionInfo action, string method, ArrayList? args, ScriptCommandFlags flags)
	{
		int argsLength = 0;
		if (args is not null)
		{
			argsLength = args.Count;
		}

		// Copies the arguments into an array. A null list gives an empty array.
		object[] temp = new object[argsLength];
		for (int i = 0; i < argsLength; i++)
		{
			temp[i] = args[i];
		}

		action.SetActionMethodSpecification(MethodSpecification.ProxyMethod(this, method, temp, flags));
	}

	/// <param name="modifiers">modifier keys .</param>
	/// <returns> the second set of args to be sent to the callee
	/// </returns>
	protected ArrayList SetDownPointArgs(int modifiers)
	{
		ArrayList returnVal;

		int clickArgsLen = 0;
		// clickArgs is null when no mouse-down was seen. In that case the result is an empty list.
		if (clickArgs is not null)
		{
			clickArgsLen = clickArgs.Count;
		}

		returnVal = new ArrayList(clickArgsLen);
		for (int i = 0; i < clickArgsLen; i++)
		{
			returnVal.Add(clickArgs[i]);
		}

		return returnVal;
	}
}
