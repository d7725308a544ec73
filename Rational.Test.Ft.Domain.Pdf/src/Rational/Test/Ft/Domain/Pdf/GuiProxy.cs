using System;using System.Drawing;using Point = System.Drawing.Point;using Rational.Test.Ft.Object.Interfaces;using Rational.Test.Ft.Script;using Rational.Test.Ft.Sys;using Rational.Test.Ft.Sys.Graphical;using Rational.Test.Ft.Util;using Rational.Test.Ft;using System.Collections;using System.Windows.Forms;using System.Runtime.InteropServices;namespace Rational.Test.Ft.Domain.Pdf{/// <summary>
/// Proxy representing a generic GUI object.
/// </summary>
public class GuiProxy : WinProxy, IGraphical{private MouseModifiers LEFT = MouseModifiers.Left();public GuiProxy(PdfTestDomainImplementation domain, IChannel channel, IWinControl theTestObject) : base(domain, channel, theTestObject) {}/// <summary>
/// Rectangle returned when object's rectangle is clipped by its ancestors.
/// </summary>
public readonly Rectangle NullRectangle = new Rectangle(0, 0, 0, 0);/// <summary>
/// Returns the name of the type of test object represented by this class.
/// 
/// This must be defined by subclasses of <code>ProxyTestObject</code>.
/// </summary>
/// <returns>the name of the Test Object class for this proxy class</returns>
public override string GetTestObjectClassName(){return "GuiTestObject";}/// <summary>
/// Indicates whether this window is showing.
/// </summary>
/// <returns>whether this window is showing</returns>
public bool IsShowing(){return theTestObject.Visible;}/// <summary>
/// Indicates whether this window is enabled.
/// </summary>
/// <returns>whether this window is enabled</returns>
public bool IsEnabled(){return theTestObject.Enabled;}/// <summary>
/// Indicates whether this object is opaque.
/// 
/// opaque is DEFINED to be true for MS Windows.
/// </summary>
/// <returns> whether this object is opaque</returns>
public bool IsOpaque(){return true;}/// <summary>
/// Indicates whether this window has focus.
/// </summary>
/// <returns>true if this window has focus</returns>
public bool HasFocus(){return theTestObject.HasFocus;}/// <summary>
/// Indicates whether the given point is within this object's display area.
/// </summary>
/// <param name="pt">the screen-based point to check</param>
/// <returns>whether the given point is within this object's display</returns>
public override bool IsPointInObject(Point pt){return theTestObject.Rectangle.Contains(pt);}/// <summary>
/// Returns the object which is visible at the given (screen) point.
/// </summary>
/// <param name="pt">screen-based point</param>
/// <returns>object at point or null if not found</returns>
public virtual object GetChildAtPoint(Point pt) {ProxyTestObject proxy = null;IWinControl temp = theTestObject; do {int appProcID = 0; 
// Walks down from this control one child at a time until a proxy that should be mapped is reached.
// Each pass records the current window's process id so that a child owned by another process can
// be handed to a cross-domain proxy rather than a local one. If a pass finds no window child, the
// accessible children of the last window are searched for a tab strip. Null is returned when no
// window child exists and the first accessible child is not a ".Pagetablist", when the point hits
// no ".Pagetab", or when no proxy can be made for the child.
Win32Layer.GetWindowThreadProcessId(temp.HWND, out appProcID);IWinControl prevTemp = temp;temp = temp.GetChildAtPoint(pt);if (temp != null) {string s = (string) temp.ClassName;IntPtr hWnd = temp.GetWindow();if ("ComboBoxEx32".Equals(s)){// ComboBoxEx32 is the standard Windows control comprised of a ComboBox and an EditControl// We only want to deal with the ComboBox, and not the Edit
// Only ComboBox descendants of the ComboBoxEx32 are collected. When none exist, the walk goes on
// with the ComboBoxEx32 itself.
ArrayList childList = Win32Layer.FindDescendentWindowMatchingClass(hWnd, "ComboBox", false);if (childList.Count >= 1){// We are not expecting there to be multiple ComboBox's so we just take the first one
// Only the first match is used, and it is wrapped as a Win32Object so the domain can build a proxy
// for it.
IWinControl child = new Win32Object((IntPtr) childList[0]);
// This proxy is made without a channel and is returned at once, skipping the ShouldBeMapped check
// at the bottom of the loop.
proxy = domain.GetProxy(child, null);return proxy;}}}if (temp == null) {IWinControl[] childrenAt = prevTemp.AccessibleChildren;if (childrenAt == null || childrenAt.Length== 0)return null;if (!".Pagetablist".Equals(childrenAt[0].ClassName))return null;childrenAt = childrenAt[0].AccessibleChildren;for (int i = 0; i < childrenAt.Length; i++){IWinControl child = childrenAt[i];if (".Pagetab".Equals(child.ClassName)){if (child.Rectangle.Contains(pt)) {IWinControl temp1 = child.GetChildAtPoint(pt);if (temp1 != null && ".Pagetab".Equals(temp1.ClassName)){temp = temp1;break;}}}if (!".Pagetab".Equals(child.ClassName)){if (child.Rectangle.Contains(pt)) {return new DocumentNavigatorProxy(domain, channel, child);}}}if (temp == null)return null;} // if
// The process id of the child is compared with that of its parent, which was read at the top of
// this pass. A zero on either side means the id could not be read, and the child is then treated
// as local.
int cwpID = 0; 
// When neither id is zero and the two differ, the child lives in another process. It is handed to
// a cross-domain proxy and the walk stops there.
Win32Layer.GetWindowThreadProcessId(temp.HWND, out cwpID);
// The loop repeats while the proxy found reports that it should not be mapped, so unmapped wrapper
// windows are passed through. The next pass starts from that child.
if (cwpID != 0 && appProcID != 0 && cwpID != appProcID) {proxy = domain.GetCrossDomainProxy(temp.HWND, true);return proxy;} proxy = domain.GetProxy(temp, channel);
// A missing proxy ends the walk with null instead of looping on a child that has no proxy.
if (proxy == null) {debug.Warning(" no proxy for child: " + temp, new object[0]);return proxy;}} while (!proxy.ShouldBeMapped());return proxy;}/// <summary>
/// Gets the child of this <code>Proxy</code> at the given point.
/// </summary>
/// <param name="pt">a point relative to this <code>Proxy</code></param>
/// <returns>the child at <code>pt</code> or null</returns>
public object GetChildAtPointInternal(Point pt) {IWinControl frontmost = theTestObject.GetChildAtPoint(pt);if (frontmost == null)
return null;return domain.GetProxy(frontmost, channel);}/// <summary>
/// Returns the rectangle describing this object in screen coordinates.
/// </summary>
/// For example, if this object is at the screen origin and is 100 pixels wide
/// and tall, the rectangle constructed as follows should be returned:
/// new Rectangle(0, 0, 100, 100);
/// 
/// <returns>rectangular screen coordinates</returns>
public virtual Rectangle GetScreenRectangle(){
// Values are in screen coordinates and are not clipped by any parent.
return theTestObject.Rectangle;}/// <summary> Returns the rectangle describing the portion of this object visible on the
/// screen in screen coordinates.
/// <p>
/// For example, if this object is 100 pixels wide by 100 pixels high, but half 
/// of the object is off the screen (such as its parent), the rectangle constructed 
/// as follows should be returned:
/// <code>new Rectangle(0, 0, 50, 100)</code> or<br>
/// <code>new Rectangle(50, 0, 50, 100)</code>, depending on which side of the 
/// window is clipped.
/// </p> <p>
/// If this object is fully offscreen, the rectangle at screen origin
/// should be returned.
/// </p>
/// </summary>
/// <returns>rectangular screen coordinates</returns>
public virtual Rectangle GetClippedScreenRectangle() {
// The parent's rectangle is clipped in turn, so the result is the object's rectangle cut by every
// ancestor. A popup parent gives its full rectangle, because a popup is not clipped by what lies
// under it. An empty rectangle from a parent makes the result empty. When there is no parent, or
// the parent is not IGraphical, the unclipped rectangle is returned.
Rectangle myRect = GetScreenRectangle();debug.Debug("GetClippedScreenRectangle Input myRect: " + myRect, new object[0]);if (!myRect.Equals(NullRectangle)) {ProxyTestObject parent = GetParent();if (parent != null && parent is IGraphical) {Rectangle parentRect = ((IWinControl)((RegisteredObject)parent).GetObject()).IsPopup ? ((IGraphical)parent).GetScreenRectangle() : ((IGraphical)parent).GetClippedScreenRectangle();debug.Debug("GetClippedScreenRectangle: {0}: {1}",
new object[2] {parent.GetDescriptiveName(), parentRect});if (!parentRect.Equals(NullRectangle))
myRect = Rectangle.Intersect(myRect, parentRect); else
myRect = NullRectangle;}}debug.Debug("GetClippedScreenRectangle Output myRect: " + myRect, new object[0]);return myRect;}/// <summary>
/// Returns the default point with respect to which events will
/// be dispatched.
/// 
/// While the underlying Test Object protocol (e.g., the semantic model) may still use 
/// the unclipped rectangle, the user may only see a portion of the widget, as it may
/// be clipped by one of its parents.  SilkTest will generate input 
/// events with respect to the point returned by this method, using 
/// GetClippedScreenRectangle().  To determine if this point is clipped by a parent window,
/// use IsPointInObject().
/// 
/// Note that this method always returns a non-null value.
/// 
/// For example, if you want to dispatch events to the center of the 
/// object, return new Point(rect.width / 2, rect.height / 2);
/// </summary>
/// <returns> default screen-based point at which to dispatch events</returns>
public virtual Point GetScreenPoint() {return GetScreenCenter();}/// <summary>
/// Returns the screen point which represents the given point pt within
/// this object.
/// </summary>
/// <param name="pt">a point with respect to this object</param>
/// <returns>a screen point</returns>
public virtual Point GetScreenPoint(Point pt) {Rectangle   r = GetScreenRectangle();return new Point(r.X + pt.X, r.Y + pt.Y);}/// <summary>
/// Returns the screen coordinates of the center point of this object.
/// </summary>
/// <returns>the center point of this object</returns>
public Point GetScreenCenter() {Rectangle   r = GetScreenRectangle();
// Integer division rounds down. For a rectangle at (10, 20) that is 101 wide and 51 tall, the
// centre is (60, 45).
return new Point(r.Left + (r.Width / 2), r.Top + (r.Height / 2));}/// <summary>
/// Returns the point centered with respect to the frame of this object.
/// </summary>
/// <returns>the center point with respect to this object</returns>
public Point GetCenterPoint() {Rectangle r = GetScreenRectangle(); return new Point(r.Width / 2, r.Height / 2);}/// <summary>
/// Single-left-clicks on this Proxy.
/// 
/// The location of the click is the point described by GetScreenPoint().
/// </summary>
/// <supported>Win</supported>
public void Click() {Click(LEFT);}/// <summary> Single-clicks on this Proxy.
/// 
/// The location of the click is the point described by GetScreenPoint().
/// </summary>
/// <param name="modifiers">the combination of mouse buttons to use for this event</param>
/// <supported>Win</supported>
public virtual void Click(MouseModifiers modifiers){Click(modifiers, null);}/// <summary>
/// Single-left-clicks on this Proxy.
/// </summary>
/// <param name="pt">the point relative to the upper-left corner of this Proxy</param>
/// <supported>Win</supported>
public void Click(Point pt) {Click(MouseModifiers.Left(), pt);}/// <summary> Single-clicks on this Proxy.
/// 
/// The location of the event is <code>pt</code>.
/// </summary>
/// <param name="modifiers">the combination of mouse buttons to use for this event</param>
/// <param name="pt">the point relative to the upper-left corner of this Proxy</param>
/// <supported>Win</supported>
public virtual void Click(MouseModifiers modifiers, Point pt) {Click(modifiers, (object) pt); }private void Click(MouseModifiers modifiers, object pt) {NClick(1, modifiers, pt);}/// <summary> 
/// Double-left-clicks on this Proxy.
/// 
/// The location of the double-click is the point described by GetScreenPoint().
/// </summary>
/// <supported>Win</supported>
public void DoubleClick() {DoubleClick(MouseModifiers.Left());}/// <summary> Double-clicks on this Proxy.
/// 
/// The location of the double-click is the point described by
/// GetScreenPoint().
/// </summary>
/// <param name="modifiers">the combination of mouse buttons to use for this event</param>
/// <supported>Win</supported>
public virtual void DoubleClick(MouseModifiers modifiers) {DoubleClick(modifiers, null);}/// <summary>
/// Double-left-clicks on this Proxy.
/// </summary>
/// <param name="pt">the point relative to the upper-left corner of this Proxy</param>
/// <supported>Win</supported>
public void DoubleClick(Point pt) {DoubleClick(MouseModifiers.Left(), (object) pt);}/// <summary> Double-clicks on this Proxy.
/// 
/// The location of the event is <code>pt</code>.
/// </summary>
/// <param name="modifiers">the combination of mouse buttons to use for this event</param>
/// <param name="pt">the point relative to the upper-left corner of this Proxy</param>
/// <supported>Win</supported>
public virtual void DoubleClick(MouseModifiers modifiers, Point pt) {DoubleClick(modifiers, (object) pt);}private void DoubleClick(MouseModifiers modifiers, object pt) {NClick(2, modifiers, pt);}/// <summary> N-clicks on this Proxy with a given combination of modifier keys.
/// 
/// The mouse is moved to the object, and the event is dispatched to the given
/// location on the screen. This means, whatever window is at the given location
/// will receive the event, and must have focus in order to process it.
/// 
/// GUIs process N-clicks (commonly called "multiclicks") differently: on many window
/// systems, entire sentences will be selected at a triple-click, for example.
/// Some window systems may or may not send the MouseUp events between clicks, but
/// always send the proper MouseMove and MouseDown events to simulate an actual 
/// N-click.
/// 
/// </summary>
/// <param name="clickCount">the number of times the Proxy is clicked</param>
/// <param name="modifiers">the combination of mouse buttons to use for this event</param>
/// <param name="pt">coordinates relative to this Proxy</param>
/// <supported>Win</supported>
public virtual void NClick(int clickCount, MouseModifiers modifiers, Point pt)
{NClick(clickCount, modifiers, (object) pt);}protected void NClick(int clickCount, MouseModifiers modifiers, object pt) {NClick(clickCount, modifiers, pt, false);}/// <summary> N-clicks on this Proxy at a given location with a given combination of modifier keys.
/// WARNING!!! Set needComeBack to TRUE ONLY in Gui.SelectableClick.
/// </summary>
/// <param name="clickCount">the number of times the Proxy is clicked</param>
/// <param name="modifiers">the combination of mouse buttons to use for this event</param>
/// <param name="pt">coordinates relative to this Proxy or NULL by default</param>
/// <param name="needComeBack">FALSE by default</param>
/// <supported>Win</supported>
public void NClick(int clickCount, MouseModifiers modifiers, object pt, bool needComeBack) {BringWindowToFront();object clickPoint = GetClickPointForClippedRectangle(pt);
// A caller's point is used as given. When the caller passes none, the middle of the visible part
// of the control is used, so a partly hidden control is not clicked in a covered area. A point
// that falls outside the control falls back to the unclipped centre. GetClickPoint then moves the
// screen point off any child window that lies over it.
object screenPoint = null;if (clickPoint != null){if( !IsPointInObject(GetScreenPoint((Point)clickPoint)) ) 
// sometimes GetClickPointForClippedRectangle returns shitty point. See TopLevelWindowProxy.GetClickPointForClippedRectangle().
clickPoint = GetCenterPoint();screenPoint = GetScreenPoint((Point)clickPoint);screenPoint = GetClickPoint(screenPoint);}else{// if clickPoint is null there is default behavior we shouldn't care about.  
// A null point is passed on unchanged, and GetClickPoint then returns null. This happens when the
// clipped rectangle is empty because the control is wholly hidden by its parents.
screenPoint = GetClickPoint(clickPoint);}if (screenPoint != null) {BaseChannelScreen.NClick(clickCount, modifiers, (Point) screenPoint, needComeBack);} else {
// No usable screen point exists, so the action cannot be carried out and no mouse event is sent.
throw new UnableToPerformActionException();}}/// <summary>
/// Drags the center of this Proxy to the center of the Proxy.
/// </summary>
/// <supported>Win</supported>
public void Drag() {Drag(MouseModifiers.Left());}/// <summary>
/// Drags the center of this Proxy to the bottom right point of the object
/// </summary>
/// <param name="modifiers">the combination of mouse buttons to use for this event</param>
/// <supported>Win</supported>
public virtual void Drag(MouseModifiers modifiers) {Rectangle screen = GetScreenRectangle();Point p = new Point(screen.Width-1, screen.Height-1);
// The drag runs from the centre to the last pixel inside the rectangle. For a control 100 wide and
// 40 tall, the drag goes from (50, 20) to (99, 39), both relative to the control.
Drag(modifiers, GetCenterPoint(), p);}/// <summary> Drags from one point on this Proxy to another point on this Proxy.
/// 
/// The points passed should be relative to this Proxy and will be translated to
/// screen coordinates.
/// </summary>
/// <param name="pt1">coordinates of start of drag on this Proxy</param>
/// <param name="pt2">coordinates of end of drag on this Proxy</param>
/// <supported>Win</supported>
public void Drag(Point pt1, Point pt2) {Drag(MouseModifiers.Left(), pt1, pt2);}/// <summary> Drags from one point on this Proxy to another point on this Proxy using a specified mouse button.
/// 
/// The points passed should be relative to this Proxy and will be translated to
/// screen coordinates.
/// </summary>
/// <param name="modifiers">the combination of mouse buttons to use for this event</param>
/// <param name="pt1">coordinates of start of drag on this Proxy</param>
/// <param name="pt2">coordinates of end of drag on this Proxy</param>
/// <supported>Win</supported>
public virtual void Drag(MouseModifiers modifiers, Point pt1, Point pt2) {BaseChannelScreen.Drag(modifiers, GetScreenPoint(pt1), GetScreenPoint(pt2));}/// <summary> N-clicks at one location on this Proxy and drags to another location on this Proxy.
/// 
/// The locations passed should be relative to this Proxy and will be translated
/// to screen coordinates.
/// </summary>
/// <param name="clickCount">the number of times the Proxy is clicked</param>
/// <param name="modifiers">the combination of mouse buttons to use for this event</param>
/// <param name="pt1">coordinates of start of drag on this Proxy</param>
/// <param name="pt2">coordinates of end of drag on this Proxy</param>
/// <exception cref="RemoteException">if remote error occurred on Agent side</exception>
/// <supported>Win</supported>
public virtual void NClickDrag(int clickCount, MouseModifiers modifiers, Point pt1, Point pt2) {BaseChannelScreen.NClickDrag(clickCount, modifiers, GetScreenPoint(pt1), GetScreenPoint(pt2));}/// <summary>
/// Drags from the center point of this Proxy to a point on the desktop.
/// </summary>
/// <param name="screenPt">screen coordinates of the object to drag to</param>
/// <supported>Win</supported>
public void DragToScreenPoint(Point screenPt) {DragToScreenPoint(GetCenterPoint(), screenPt);}/// <summary>
/// Drags from the specified point in this Proxy to a point on the desktop.
/// </summary>
/// <param name="objectPt">coordinates of start of drag on this Proxy</param>
/// <param name="screenPt">screen coordinates of the object to drag to</param>
/// <supported>Win</supported>
public void DragToScreenPoint(Point objectPt, Point screenPt) {DragToScreenPoint(MouseModifiers.Left(), objectPt, screenPt);}/// <summary>
/// Drags from the specified point in this Proxy to a point on the desktop
/// using the specified mouse button.
/// </summary>
/// <param name="modifiers">the combination of mouse buttons to use for this event</param>
/// <param name="objectPt">coordinates of start of drag on this Proxy</param>
/// <param name="screenPt">screen coordinates of the object to drag to</param>
/// <supported>Win</supported>
public virtual void DragToScreenPoint(MouseModifiers modifiers, Point objectPt, Point screenPt) {BaseChannelScreen.DragToScreenPoint(modifiers, GetScreenPoint(objectPt), screenPt);}/// <summary>
/// N-Clicks on this Proxy and then drags on this Proxy to a desktop location
/// </summary>
/// <param name="clickCount">the number of times the Proxy is clicked</param>
/// <param name="modifiers">the combination of mouse buttons to use for this event</param>
/// <param name="objectPt">coordinates of the start of drag on this Proxy</param>
/// <param name="screenPt">screen coordinates of the object to drag to</param>
/// <supported>Win</supported>
public virtual void NClickDragToScreenPoint(int clickCount, MouseModifiers modifiers, Point objectPt, Point screenPt) {BaseChannelScreen.NClickDragToScreenPoint(clickCount, modifiers, GetScreenPoint(objectPt), screenPt);}/// <summary>
/// Moves to a certain screen point on this Proxy
/// </summary>
/// <param name="pt">screen coordinates to move to</param>
/// <supported>Win</supported>
public void MouseMove(Point pt) {MouseMove(MouseModifiers.Left(), pt);}/// <summary> Moves to a certain screen point on this Proxy, and clicks down with the specified mouse button if necessary.
/// 
/// MouseModifiers.Left(), MouseModifiers.Middle(), MouseModifiers.Right() are equivalent to MouseMove(point).
/// </summary>
/// <param name="modifiers">the combination of mouse buttons to use for this event</param>
/// <param name="pt">coordinates relative to screen to move the mouse to</param>
/// <supported>Win</supported>
public virtual void MouseMove(MouseModifiers modifiers, Point pt) {BaseChannelScreen.MouseMove(modifiers, GetScreenPoint(pt));}/// <summary> Hovers the mouse over the center of this Proxy for a given number of milliseconds.
/// 
/// The default hover time is .5 seconds.
/// </summary>
/// <param name="secondDelay">the number of milliseconds for mouse to hover over</param>
/// <supported>Win</supported>
public void Hover(double secondDelay) {Hover(secondDelay, null);}/// <summary> Hovers the mouse over the center of this Proxy for a given number of milliseconds.</summary>  
/// <summary>
/// A delay of 0 is passed down unchanged; what the channel does with it decides the real hover
/// time.
/// </summary>
public void Hover() {Hover(0, null);}/// <summary> Hovers the mouse over a location on this Proxy for a given number of milliseconds.
/// 
/// The location passed should be relative to this Proxy and will be translated
/// to screen coordinates; the default hover time is .5 seconds.
/// </summary>
/// <param name="pt">coordinates relative to this Proxy to hover at</param>
/// <supported>Win</supported>
public void Hover(Point pt) {Hover(0, (object) pt);}/// <summary> Hovers the mouse over a location on this Proxy for a given number of milliseconds.
/// 
/// The location passed should be relative to this Proxy and will be translated
/// to screen coordinates.
/// </summary>
/// <param name="secondDelay">the number of milliseconds for mouse to hover over</param>
/// <param name="pt">coordinates relative to this Proxy to hover at</param>
/// <supported>Win</supported>
public virtual void Hover(double secondDelay, Point pt) {Hover(secondDelay, (object) pt);}protected void Hover(double secondDelay, object pt) {BringWindowToFront();object clickPoint = GetClickPointForClippedRectangle(pt);
// This follows the same point selection as NClick, so a hover lands where a click would land.
object screenPoint = null;if (clickPoint != null)
{if( !IsPointInObject(GetScreenPoint((Point)clickPoint)) ) 
// sometimes GetClickPointForClippedRectangle returns shitty point. See TopLevelWindowProxy.GetClickPointForClippedRectangle().
clickPoint = GetCenterPoint();screenPoint = GetScreenPoint((Point)clickPoint);screenPoint = GetClickPoint(screenPoint);}else{// if clickPoint is null there is default behavior we shouldn't care about.  
// A null point means the control is wholly clipped, and GetClickPoint returns null for it.
screenPoint = GetClickPoint(clickPoint);}if (screenPoint != null) {BaseChannelScreen.Hover(secondDelay, (Point) screenPoint);} else {
// The hover is refused when there is no screen point to move the mouse to.
throw new UnableToPerformActionException();}}/// <summary>
/// Brings object's top-level parent window to the front.
/// This method should be called before any Gui interaction occurs on window controls.
/// </summary>
public void BringWindowToFront(){ProxyTestObject top = GuiActions.GetTopParent(this);if(((IWinControl)((RegisteredObject)top).GetObject()).IsPopup && !top.GetObjectClassName().Equals("#32770")){return;}if (top is ITopWindow){if(((IFrame)(ITopWindow) top).IsIconified())
throw new ChannelSwitchException(new Restorer(top, true));((ITopWindow)top).Activate();}}/// <summary>
/// Get the script command flags for this Test Object.
/// </summary>
/// <returns>The ScriptCommandFlags indicating additional information about this TestObject.</returns>
public override ScriptCommandFlags GetScriptCommandFlags(){long flags = (IsEnabled() ? 0 : 1) /* ENABLED */ |
  (IsShowing() ? 0 : 2); /* IN_BACKGROUND */
// Bit 1 is set when the control is disabled and bit 2 when it is hidden. A disabled and hidden
// control gives flags of 3.
return new ScriptCommandFlags(flags);}/// <summary>
/// Passes the input event on to the mappable parent, filtered for children.
/// </summary>
public override void ProcessMouseEvent(IMouseActionInfo action){action.SetMouseEventFilter(2);ProxyTestObject parent = GetMappableParent();if (parent != null) {parent.ProcessMouseEvent(action);}}/// <summary>
/// Method returns default click point for clipped rect.
/// </summary>
/// <param name="pt">point to get default click point</param>
/// <returns>default click point or null if necessary</returns>
public virtual object GetClickPointForClippedRectangle(object pt){object result = pt;if(pt == null){Rectangle clippedRect = GetClippedScreenRectangle();if (clippedRect != NullRectangle){Rectangle screenRect = GetScreenRectangle();result = new Point(clippedRect.Left - screenRect.Left + clippedRect.Width / 2, clippedRect.Top - screenRect.Top + clippedRect.Height / 2);}}debug.Debug("Click Point : " + result, new object[0]);return result;}/// <summary>
/// Method determines whether input point event points to TopLevelWindow proxy.
/// </summary>
/// <param name="point">point to check</param>
/// <returns>true if input event points to top level window proxy;
/// false - otherwise</returns>
protected bool IsTopLevelWindowEvent(Point point){// getChildAtPointInternal implementation doesn't return a instrumentation proxy
// in this case: contained titlebar and system menu
ProxyTestObject childAtPoint = this;ProxyTestObject childAtPoint0 = null;while ((childAtPoint = (ProxyTestObject) ((GuiProxy) childAtPoint).GetChildAtPointInternal(point)) != null) {childAtPoint0 = childAtPoint;}if (childAtPoint0 != null && IsTopWindowEvent(childAtPoint0) || IsTopWindowNCEvent(point)) {return true;} else {return ((IWinControl) GetObject()).ClassName.Equals("." + "Titlebar");}}/// <summary>
/// Method returns a child of the parent of the specified type.
/// </summary>
/// <param name="parent">parent</param>
/// <param name="type">child type defined in AbstractWinProxy</param>
/// <returns>child object or null if not found</returns>
protected ProxyTestObject GetChildObjectOfType(ProxyTestObject parent, int type) {ProxyTestObject result = null;if (parent != null) {ProxyTestObject[] childList = parent.GetChildren();result = childList[type];}return result;}/// <summary>
/// Method determines the argument is corresponding top level window proxy
/// object or not.
/// </summary>
/// <param name="childAtPoint">check argument</param>
/// <returns>true if argument is top level window proxy; false - otherwise</returns>
private bool IsTopWindowEvent(ProxyTestObject childAtPoint) {IWinControl win = (IWinControl)((RegisteredObject) childAtPoint).GetObject();ProxyTestObject parent = childAtPoint.GetParent();return (win != null && win.ClassName.Equals("."+"Pushbutton") && parent != null
&& ((IWinControl)((RegisteredObject) parent).GetObject()).ClassName.Equals("."+"Titlebar")
|| parent != null && ((IWinControl)((RegisteredObject) parent).GetObject()).ClassName.Equals("."+"Titlebar"));}/// <summary>
/// Method determines whether non client existed at screen point is top window
/// non client object.
/// </summary>
/// <param name="screenPt">screen point</param>
/// <returns>true if non client object under point is top window non client object</returns>
private bool IsTopWindowNCEvent(Point screenPt) {bool result = false;if (theTestObject.HWND != IntPtr.Zero) {Win32Layer.NonClientObject non = GetNonClientObject(screenPt);switch (non) {case Win32Layer.NonClientObject.HTCAPTION:case Win32Layer.NonClientObject.HTSIZE:case Win32Layer.NonClientObject.HTBOTTOM:case Win32Layer.NonClientObject.HTBOTTOMLEFT:case Win32Layer.NonClientObject.HTBOTTOMRIGHT:case Win32Layer.NonClientObject.HTLEFT:case Win32Layer.NonClientObject.HTRIGHT:case Win32Layer.NonClientObject.HTTOP:case Win32Layer.NonClientObject.HTTOPLEFT: 
case Win32Layer.NonClientObject.HTTOPRIGHT:result = true; break;default:result = false; break;}}return result;}/// <summary>
/// Method computes non client object by screen point.
/// </summary>
/// <param name="screenPt">screen point</param>
/// <returns>non client object that corresponds to the passed point</returns>
protected Win32Layer.NonClientObject GetNonClientObject(Point screenPt) {if (theTestObject.HWND == IntPtr.Zero) return default(Win32Layer.NonClientObject);return (Win32Layer.NonClientObject) Win32Layer.SendMessage(theTestObject.HWND,
Win32Layer.WM_NCHITTEST, 0, screenPt.X + (screenPt.Y << 16));}/// <summary>
/// Method that returns arguments for default action 'win:mouseLeftClick' on
/// this proxy.
/// </summary>
/// <param name="point">screen point</param>
/// <returns>array list containing Point object</returns>
protected ArrayList GetDefaultActionArgs(Point point) {ArrayList args = new ArrayList(3);Rectangle scrRect = GetScreenRectangle();args.Add(new Point(point.X - scrRect.Left,
point.Y - scrRect.Top));return args;}protected virtual object GetClickPoint(object screenPoint) {if (screenPoint != null) {Point pt = (Point) screenPoint;GuiProxy p = this;GuiProxy prev = null;int i = 0;while ((p = (GuiProxy) p.GetChildAtPointInternal(pt)) != null) {if ((int)p.GetProperty(PropertyNames.PROPERTY_ROLE) == 18 || (int)p.GetProperty(PropertyNames.PROPERTY_ROLE) == 10){continue;}
// The point is moved off each child window found under it, and the object's own bounds are not
// left. Up to four tries are made, in order: just above the child, just left of it, just right of
// it, and just below it. When a try lands outside this object, the point is reset and the next
// side is tried. After a fifth try the action fails. Children whose role is 18 or 10 are skipped.
// The search stops when the same child is found twice in a row. If the last child found is a
// ".Titlebar" on a top-level window, the original point is kept. A null point yields null.
if (prev != null && prev.Equals(p)) {break;}prev = p;Rectangle r = p.GetScreenRectangle();switch (i) {case 0: 
pt = new Point(pt.X, r.Top - 1);break;case 1: 
pt = new Point(r.Left - 1, pt.Y);break;case 2: 
pt = new Point(r.Right + 1, pt.Y);break;case 3: 
pt = new Point(pt.X, r.Bottom + 1);break;default:throw new UnableToPerformActionException();}if (!IsPointInObject(pt)) {i++;pt = (Point) screenPoint;}}if (prev != null
&& prev.GetProperty(".class").Equals(".Titlebar")
&& this is TopLevelWindowProxy) {pt = (Point) screenPoint;}return pt;} return null;}/// <summary>
/// Method return non client scroll bar.
/// </summary>
/// <param name="vertical">is scroll bar vertical</param>
/// <returns>non client scroll bar</returns>
protected virtual NCScrollBar GetNCScrollBar(bool vertical) {return new NCScrollBar(theTestObject, vertical);}/// <summary>
/// Method computes non client subobject that corresponds to the passed screen point.
/// </summary>
/// <param name="screenPt">screen point</param>
/// <returns>non client subobject</returns>
protected NonClientSubobject GetNonClientSubitem(Point screenPt) {NonClientSubobject subobject = null;Win32Layer.NonClientObject nco = GetNonClientObject(screenPt);switch (nco) {case Win32Layer.NonClientObject.HTVSCROLL:subobject = GetNCScrollBar(true); break;case Win32Layer.NonClientObject.HTHSCROLL:subobject = GetNCScrollBar(false); break;}return subobject;}/// <summary>
/// Actions class.
/// </summary>
public class GuiActions{/// <summary>
/// Method returns top level parent - direct or indirect owner of the target object.
/// </summary>
/// <param name="proxy">target object</param>
/// <returns>top level parent</returns>
public static GuiProxy GetTopParent(ProxyTestObject proxy) {return (GuiProxy) ((RegisteredObject) proxy).GetChannel().Send(new TopParentRunnable(proxy));}private class TopParentRunnable : ChannelRunnable{private ProxyTestObject proxy;public TopParentRunnable(ProxyTestObject proxy) {this.proxy = proxy;}
/// <summary>
/// This is run through the proxy's channel, so the top parent is looked up on the channel that owns
/// the proxy.
/// </summary>
public override object Send() {return proxy.GetTopParent();}}}private class Restorer : ChannelRunnable{private ProxyTestObject topProxy; private  bool needComeback = false;   public Restorer(ProxyTestObject Proxy, bool comeBack){topProxy = Proxy;needComeback = comeBack;}
/// <summary>
/// The owning top window is restored from its minimised state. When a come-back was asked for,
/// ReturnToChannelException returns control to the channel that threw ChannelSwitchException.
/// BringWindowToFront always asks for this.
/// </summary>
public override object Send(){((IWinControl)((RegisteredObject) topProxy).GetObject()).Restore();if (needComeback)throw new ReturnToChannelException();return null;}}}}
