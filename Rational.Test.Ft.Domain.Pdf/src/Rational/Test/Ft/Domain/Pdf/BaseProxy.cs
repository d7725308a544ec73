using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Domain.Pdf;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Sys.Graphical;
using Accessibility;
using Point = System.Drawing.Point;

namespace Rational.Test.Ft.Domain.Pdf
{
    /// <summary>
    ///  This is the base proxy class for all PDF serializable objects.
    /// </summary>
    public class BaseProxy : MappableProxy
    {
        /* the first point parameters when doing drag operation */
        protected ArrayList firstPointArgs = null;

        /* The screen point1 object used for drag operation */
        Point dragPoint1 = new Point();

        /* The screen point2 object used for drag operation */
        Point dragPoint2 = new Point();


        /// <summary>
        /// Creates a  base proxy for a <see cref="IWinControl"/>
        /// </summary>
        public BaseProxy(PdfTestDomainImplementation domain, IChannel channel, IWinControl theTestObject)
            : base(domain, channel, theTestObject)
        {
        }

        #region GuiProxy overrides

        /// <summary>
        /// Get the Action Arguments.
        /// </summary>
        /// <param name="point">this window to set down point.</param>
        /// <returns></returns>
        protected override ArrayList GetActionArgs(Point point)
        {
            IntPtr hwnd = theTestObject.GetWindow();
            ArrayList args = new ArrayList(3);
            // The recorded argument is the point in client coordinates of the control's window.
            // GetScreenPoint(Point) maps it back to the screen with ClientToScreen.
            args.Add(ScreenToClient(point));
            return args;
        }

        /// <summary>
        /// Gets the subitem from the test object
        /// </summary>
        /// <param name="item">SubItem object</param>
        /// <returns>
        /// The ProxyTestObject containing the element corresponding to legacy Subitem, or the point for Location subitems.
        /// </returns>
        /// <exception cref="SubitemNotFoundException">If the subitem is not recognized by this control.</exception>
        /// <exception cref="UnsupportedSubitemException">If the subitem is not supported for this control.</exception>
        public override object GetSubitem(Rational.Test.Ft.Script.Subitem item)
        {
            // Name subitems resolve through the base class. Every other subitem is located from
            // GetSubitemRectangle, which in this class always throws SubitemNotFoundException, so
            // subclasses that support subitems must override it.
            if (item is Rational.Test.Ft.Script.Name)
                return base.GetSubitem(item);

            // Get the sub item's screen point from GetSubitemScreenPoint();
            Rectangle rect = (Rectangle)GetSubitemRectangle(item);
            // The centre uses integer division, so odd sizes round down. For example, rect (10,
            // 20, 31, 11) gives (25, 25).
            Point pt = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);

            // A Location subitem gets the client-relative centre, not a screen point and not a
            // proxy.
            if (item is Rational.Test.Ft.Script.Location)
            {
                return pt;
            }

            // Now find the child at that point and create a subitem for it
            GuiProxy proxy = (GuiProxy)GetChildAtPointInternal(GetScreenPoint(pt));
            GuiProxy childProxy = null;
            // Walks down to the deepest descendant under the centre. Each level hit-tests the same
            // screen point, and the last non-null proxy wins.
            while (proxy != null)
            {
                childProxy = proxy;
                proxy = (GuiProxy)proxy.GetChildAtPointInternal(GetScreenPoint(pt));
            }

            // If nothing lies under the point at the first level, no subitem proxy is created.
            if (null == childProxy)
                return null;

            // The subitem proxy wraps the deepest child but is parented to this proxy, so mapping
            // places it under this object.
            SubitemObjectProxy subitemObjectProxy = new SubitemObjectProxy(domain, channel, (IWinControl)childProxy.GetObject());
            subitemObjectProxy.SetSubitem(item);
            subitemObjectProxy.SetMappableParent(this);
            return subitemObjectProxy;
        }

        /// <summary>
        /// Ensures that a visible portion of the object is visible.
        /// </summary>
        /// <returns>true</returns>
        public bool EnsureObjectIsVisible()
        {
            // Performs no scrolling, so callers always get true.
            return true;
        }

        /// <summary>
        /// Get Sub item rectangle.
        /// </summary>
        /// <param name="item">SubItem object</param>
        /// <returns>SubItem screen rectangle.</returns>
        /// <exception cref="SubitemNotFoundException"></exception>
        virtual protected object GetSubitemRectangle(Rational.Test.Ft.Script.Subitem item)
        {
            // Default for controls without geometric subitems. GetSubitem, GetScreenPoint and
            // GetScreenRectangle therefore throw here for any non-Name subitem.
            throw new SubitemNotFoundException(item);
        }

        /// <summary>
        /// Scroll into view of the test object, using the optimal clientRectangle.
        /// </summary>
        /// <param name="clientRectangle">Assumed to be the rectangle for which to optimize the scrolling to view.</param>
        virtual public void ScrollIntoView(Rectangle clientRectangle)
        {
            // Only a negative left edge triggers scrolling, one page left per call. Items to the
            // right, above or below are left as they are.
            if (clientRectangle.X < 0)
            {
                // Paging the horizontal scrollbar to the left is about the best we can do
                // in trying to scroll the window so as to view the item.
                Win32Layer.SendMessage(theTestObject.HWND, WinMessages.WM_HSCROLL, 2, 0);
            }
        }

        /// <summary>
        /// Returns the screen cordinates of the particular <see cref="Subitem"/>.
        /// </summary>
        /// <param name="subitem"><see cref="Subitem"/> object.</param>
        /// <returns>screen cordinates of the <see cref="Subitem"/></returns>		
        public override Point GetScreenPoint(Subitem subitem)
        {
            if (subitem is Rational.Test.Ft.Script.Name)
                return base.GetScreenPoint(subitem);

            // The rectangle is treated as client-relative, and its centre is converted to screen
            // coordinates.
            Rectangle rect = (Rectangle)GetSubitemRectangle(subitem);
            Point pt = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
            return GetScreenPoint(pt);
        }

        /// <summary>
        /// Returns the screen rectangle of the particular <see cref="Subitem"/>.
        /// </summary>
        /// <param name="subitem"><see cref="Subitem"/> object.</param>
        /// <param name="pt">The point within the <see cref="Subitem"/>. If null the absolute point is taken as reference.</param>
        /// <returns>screen rectangle of the <see cref="Subitem"/></returns>		
        public override Point GetScreenPoint(Subitem subitem, Point pt)
        {
            if (subitem is Rational.Test.Ft.Script.Name)
                return base.GetScreenPoint(subitem, pt);

            Rectangle rect = (Rectangle)GetSubitemRectangle(subitem);
            Point ptVal = new Point(rect.X + pt.X, rect.Y + pt.Y);
            // An offset that falls outside the subitem falls back to its centre. Contains excludes
            // the right and bottom edges. For example, rect (0, 0, 20, 10) with offset (25, 5)
            // gives (10, 5).
            if (!rect.Contains(ptVal))
                ptVal = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
            return GetScreenPoint(ptVal);
        }

        #endregion GuiProxy overrides

        /// <summary> Get the screen rectangle of the sub item.
        /// </summary>
        /// <param name="subitem">SubItem object.</param>
        /// <returns> Screen rectangle of the SubItem.</returns>
        public override Rectangle GetScreenRectangle(Subitem subitem)
        {
            if (subitem is Rational.Test.Ft.Script.Name)
                return base.GetScreenRectangle(subitem);

            Rectangle rect = (Rectangle)GetSubitemRectangle(subitem);

            // The two corners are converted separately and then re-ordered, so width and height
            // stay non-negative even if the mapping swaps them.
            Point p1 = new Point(rect.Left, rect.Top);
            Point p2 = new Point(rect.Right, rect.Bottom);
            Point pc1 = GetScreenPoint(p1);
            Point pc2 = GetScreenPoint(p2);

            // For example, pc1 = (300, 50) and pc2 = (200, 80) give x = 200, width = 100, y = 50,
            // height = 30.
            int x = pc1.X < pc2.X ? pc1.X : pc2.X;
            int width = x == pc1.X ? pc2.X - pc1.X : pc1.X - pc2.X;
            int y = pc1.Y < pc2.Y ? pc1.Y : pc2.Y;
            int height = y == pc1.Y ? pc2.Y - pc1.Y : pc1.Y - pc2.Y;

            Rectangle subitemRectangle = new Rectangle(x, y, width, height);
            return subitemRectangle;
        }

        /// <summary> Transforms the object-realtive point (<i>pt</i>) into a
        /// screen-relative point.
        /// </summary>
        /// <param name="pt">Object-relative point.</param>
        /// <returns> Screen-relative point.</returns>
        public override Point GetScreenPoint(Point pt)
        {
            Rational.Test.Ft.Sys.Graphical.Point point;
            point.x = pt.X;
            point.y = pt.Y;
            Win32Layer.ClientToScreen(theTestObject.GetWindow(), ref point);
            return new Point(point.x, point.y);
        }

        /// <summary> Determines if the screen-relative point (<i>point</i>) is contained within
        /// test object in client co-ordinates.
        /// </summary>
        /// <param name="screenPoint">Screen co-ordinates</param>
        /// <returns> The corresponding client coordinates</returns>
        protected virtual Point GetClientPoint(Point screenPoint)
        {
            // Returns (0, 0) when there is no handle or the conversion fails, which cannot be told
            // apart from a real client origin.
            Point clientPoint = Point.Empty;
            IntPtr hWnd = theTestObject.HWND;

            // Convert the screenPoint to client coordinates, if we have a handle.
            if (hWnd != IntPtr.Zero)
            {
                Rational.Test.Ft.Sys.Graphical.Point point;
                point.x = screenPoint.X;
                point.y = screenPoint.Y;
                if (Win32Layer.ScreenToClient(hWnd, ref point))
                {
                    clientPoint.X = point.x;
                    clientPoint.Y = point.y;
                }
            }
            return clientPoint;
        }

        /// <summary>
        /// Return the screen click Point object to where a command will next be issued
        /// </summary>
        /// <param name="screenPoint">Screen point to the where to next issue a command</param>
        /// <returns>The screen click point</returns>
        protected override object GetClickPoint(object screenPoint)
        {
            object clickPoint = screenPoint;
            // If the x,y point isn't specified, use the center point of the object.
            if (null == clickPoint)
            {
                Rectangle r = theTestObject.Rectangle;
                clickPoint = new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
            }
            return clickPoint;
        }

        /// <summary>
        /// Gets the Drag first point arguments when a scroll bar interaction occurs.
        /// </summary>
        /// <param name="firstPoint">first point parameter for drag action</param>
        /// <returns>argument list for scrolling</returns>
        protected override ArrayList GetScrollBarAndSubitemFirstDragArgs(Point firstPoint)
        {
            ArrayList args = new ArrayList();
            // If the first point parameter is a scroll bar.
            if (IsPointWithinScrollBar(firstPoint))
            {
                args = GetScrollbarFirstDragArgs();
            }
            else if (firstPointArgs == null)
            {
                args = GetActionArgs(firstPoint);
                firstPointArgs = args;
            }
            else
            {
                args = firstPointArgs;
            }

            return args;
        }

        /// <summary>
        /// Gets the Drag second point arguments when a scroll bar interaction occurs.
        /// </summary>
        /// <param name="nthPoint">second point parameter for drag action</param>
        /// <returns>argument list for scrolling</returns>
        protected override ArrayList GetScrollBarAndSubitemSecondDragArgs(Point nthPoint)
        {
            // The end point is never cached and is recomputed on each call.
            ArrayList args = GetActionArgs(nthPoint);
            return args;
        }

        /// <summary>
        /// To filter Mouse Up Event when drag action is made.
        /// </summary>
        /// <param name="action">IMouseActionInfo</param>
        /// <param name="mouseActionStates">Mouse action states</param>
        public override void FilterEvents(IMouseActionInfo action, int mouseActionStates)
        {
            action.SetMouseEventFilter(4);
        }

        /// <summary>
        /// This method sets the drag method name and arguments
        /// </summary>
        /// <param name="action">IMouseActionInfo</param>
        /// <param name="modifiers">modifier (ctrl key or return key)</param>
        /// <param name="firstPoint">drag first point argument</param>
        /// <param name="nthPoint">drag second point argument.</param>
        protected override ArrayList SetDrag(IMouseActionInfo action, int modifiers, Point firstPoint, Point nthPoint)
        {
            ArrayList args = null;
            // Both points must lie inside the object for an object-relative drag. Otherwise the
            // end point is recorded in screen form.
            if (IsPointInObject(firstPoint) && IsPointInObject(nthPoint))// Within the object.
            {
                currentMethod = "drag";
                args = SetDownPointArgs(modifiers);
                // Falls back to default arguments at the first point when no down-point arguments
                // were stored.
                args = (args == null) ? GetDefaultActionArgs(firstPoint) : args;
                // A drag that starts and ends on a scroll bar replaces all earlier arguments with
                // scroll bar arguments, using the end point relative to the object's screen
                // rectangle.
                if (IsPointWithinScrollBar(firstPoint) && IsPointWithinScrollBar(nthPoint))
                {
                    Rectangle rect = GetScreenRectangle();
                    // For example, rect left 100, top 40 and end point (130, 55) give (30, 15).
                    Point pt = new Point(nthPoint.X - rect.Left, nthPoint.Y - rect.Top);
                    WinProxy.debug.Verbose(GetType().FullName + ".setDrag - about to call SetActionMethodSpecification()");
                    args = GetScrollBarDragArgs(pt);
                }
                else
                {
                    args = GetScrollBarAndSubitemDragArgs(action, firstPoint, nthPoint);
                    // Clears the cached first-point arguments so the next drag computes its own.
                    firstPointArgs = null;
                    // Empty drag arguments mean no action is recorded, and the caller gets null.
                    if (args == null || (args.Count == 0))
                        return null;
                    // DragMethod decides between the object-relative and the screen-point form of
                    // the method.
                    currentMethod = DragMethod ? "drag" : "dragToScreenPoint";
                }
            }
            else// One or both specified drag points are outside the object.
            {
                // so default to a common point of single drag method.
                currentMethod = "dragToScreenPoint";
                args = SetDownPointArgs(modifiers);
                args.Add(nthPoint);
            }
            // If there are modifiers (keys held down during the drag) add them to the ArrayList.
            if (modifiers != 0 && modifiers != 1)
            {
                args.Insert(0, new MouseModifiers(modifiers));
            }
            return args;
        }

        /// <summary>
        /// This method sets the nClick/nClickDrag method name and arguments.
        /// </summary>
        /// <param name="action">Mouse action parameter object.</param>
        /// <param name="clicks">Click count</param>
        /// <param name="modifiers">modifier (ctrl key or return key)</param>
        /// <param name="isDrag">Flag that determines between nClick or nClickDrag</param>
        /// <param name="firstPoint">first point argument</param>
        /// <param name="nthPoint">second point argument.</param>
        protected override ArrayList SetMultiClickAction(IMouseActionInfo action, int clicks, int modifiers, bool isDrag, Point firstPoint, Point nthPoint)
        {
            ArrayList args = null;
            // Within the object.
            if (IsPointInObject(firstPoint) && IsPointInObject(nthPoint))
            {
                if (isDrag)
                    currentMethod = "nClickDrag";
                else
                    currentMethod = "nClick";

                args = SetDownPointArgs(modifiers);
                args = (args == null) ? GetDefaultActionArgs(firstPoint) : args;
                if (IsPointWithinScrollBar(firstPoint) && IsPointWithinScrollBar(nthPoint))
                {
                    Rectangle rect = GetScreenRectangle();
                    Point pt = new Point(nthPoint.X - rect.Left, nthPoint.Y - rect.Top);
                    WinProxy.debug.Verbose(GetType().FullName + ".setDrag - about to call SetActionMethodSpecification()");
                    if (isDrag)
                        args = GetScrollBarDragArgs(pt);
                    else
                        args = GetScrollbarFirstDragArgs();
                }
                else if (isDrag)
                {
                    args = GetScrollBarAndSubitemDragArgs(action, firstPoint, nthPoint);
                    firstPointArgs = null;
                    // check if the drag actions are same, return false  if found those two are same point.
                    if (args == null || (args.Count == 0))
                        return null;
                    currentMethod = DragMethod ? "nClickDrag" : "nClickDragToScreenPoint";
                }
                else
                    args = base.GetActionArgs(firstPoint);
            }
            // One or both specified points are outside the object.
            else
            {
                // so default to a common point of single nClickDrag method.
                currentMethod = "nClickDragToScreenPoint";
                args = SetDownPointArgs(modifiers);
                args.Add(nthPoint);
            }
            // If there are modifiers (keys held down during the drag) add them to the ArrayList.
            args.Insert(0, new MouseModifiers(modifiers));

            // Add the click count to the front of the arguments
            args.Insert(0, clicks);
            return args;
        }

        /// <summary>
        /// Calls the drag method in the client agent.
        /// </summary>
        /// <param name="modifiers">DragModifier</param>
        /// <param name="subitem1">Subitem object</param>
        /// <param name="pt1">From object.</param>
        /// <param name="subitem2">Subitem object</param>
        /// <param name="pt2">To object.</param>
        protected override void Drag(MouseModifiers modifiers, Subitem subitem1, object pt1, Subitem subitem2, object pt2)
        {
            Point screenPoint1 = new Point();
            Point screenPoint2 = new Point();

            if (subitem1 != null)
            {
                // If the signature has not already been called.
                if (dragPoint1.IsEmpty)
                {
                    screenPoint1 = pt1 == null ? GetScreenPoint(subitem1) : GetScreenPoint(subitem1, (Point)pt1);
                    dragPoint1 = screenPoint1;
                }
                else
                {
                    screenPoint1 = dragPoint1;
                }
            }
            if (subitem2 != null)
            {
                // If the signature has not already been called.
                if (dragPoint2.IsEmpty)
                {
                    screenPoint2 = pt2 == null ? GetScreenPoint(subitem2) : GetScreenPoint(subitem2, (Point)pt2);
                    dragPoint2 = screenPoint2;
                }
                else
                {
                    screenPoint2 = dragPoint2;
                }
            }

            // Both stored points are cleared before dispatch, so every call starts from empty
            // points.
            dragPoint1 = new Point();
            dragPoint2 = new Point();
            if (subitem1 != null && subitem2 != null)
            {
                BaseChannelScreen.Drag(modifiers, screenPoint1, screenPoint2);
            }
            else if (subitem1 != null && subitem2 == null)
            {
                // Single point drag.
                BaseChannelScreen.Drag(modifiers, screenPoint1, screenPoint1);
            }
        }

        /// <summary>
        /// Calls the nClickDrag method in the client agent.
        /// </summary>
        /// <param name="clickCount">Click count</param>
        /// <param name="modifiers">DragModifier</param>
        /// <param name="subitem1">Subitem object</param>
        /// <param name="pt1">From object.</param>
        /// <param name="subitem2">Subitem object</param>
        /// <param name="pt2">To object.</param>
        protected override void NClickDrag(int clickCount, MouseModifiers modifiers, Subitem subitem1, object pt1, Subitem subitem2, object pt2)
        {
            Point screenPoint1 = new Point();
            Point screenPoint2 = new Point();

            if (subitem1 != null)
            {
                // If the signature has not already been called.
                if (dragPoint1.IsEmpty)
                {
                    screenPoint1 = pt1 == null ? GetScreenPoint(subitem1) : GetScreenPoint(subitem1, (Point)pt1);
                    dragPoint1 = screenPoint1;
                }
                else
                {
                    screenPoint1 = dragPoint1;
                }
            }
            if (subitem2 != null)
            {
                // If the signature has not already been called.
                if (dragPoint2.IsEmpty)
                {
                    screenPoint2 = pt2 == null ? GetScreenPoint(subitem2) : GetScreenPoint(subitem2, (Point)pt2);
                    dragPoint2 = screenPoint2;
                }
                else
                {
                    screenPoint2 = dragPoint2;
                }
            }

            dragPoint1 = new Point();
            dragPoint2 = new Point();
            if (subitem1 != null && subitem2 != null)
            {
                BaseChannelScreen.NClickDrag(clickCount, modifiers, screenPoint1, screenPoint2);
            }
            else if (subitem1 != null && subitem2 == null)
            {
                // Single point drag.
                BaseChannelScreen.NClickDrag(clickCount, modifiers, screenPoint1, screenPoint1);
            }
        }

        /// <summary>
        /// Determines if the native HWND for this Proxy has the specified window style.
        /// </summary>
        /// <param name="style">One of the WS_ constants</param>
        /// <returns>
        /// 	<c>true</c> if the specified window style is set; otherwise, <c>false</c>.
        /// </returns>
        public bool HasStyle(int style)
        {
            // Every bit of the mask must be set. A multi-bit mask with only some bits present
            // gives false, and a style of 0 always gives true.
            IntPtr hwnd = theTestObject.HWND;
            long windowStyles = Win32Layer.GetWindowLongPtr(hwnd, GetWindowLong.GWL_STYLE);
            return style == (windowStyles & style);
        }

        /// <summary>
        /// Determines if the native HWND for this Proxy has the specified extended window style.
        /// Note: this method will not work on Win 95 and 98 Operating Systems (lacking the specified extended styles)
        /// </summary>
        /// <param name="style">One of the WS_EX constants</param>
        /// <returns>
        /// 	<c>true</c> if the specified extended window style is set; otherwise, <c>false</c>.
        /// </returns>
        public bool HasStyleEx(int style)
        {
            // Same all-bits rule as HasStyle, applied to the extended style word.
            IntPtr hwnd = theTestObject.HWND;
            long windowStyles = Win32Layer.GetWindowLongPtr(hwnd, GetWindowLong.GWL_EXSTYLE);
            return style == (windowStyles & style);
        }

        /// <summary>
        /// Returns the client rectangle, relative to the native HWND for this Proxy.
        /// </summary>
        public virtual Rectangle GetClientRectangle()
        {
            IntPtr hwnd = theTestObject.HWND;
            Rectangle clientRc = Rectangle.Empty;

            Rect rc = new Rect();
            // Returns Rectangle.Empty if GetClientRect fails.
            if (Win32Layer.GetClientRect(hwnd, ref rc))
            {
                clientRc = new Rectangle(rc.left, rc.top, rc.right - rc.left, rc.bottom - rc.top);
            }
            return clientRc;
        }
    }
}
