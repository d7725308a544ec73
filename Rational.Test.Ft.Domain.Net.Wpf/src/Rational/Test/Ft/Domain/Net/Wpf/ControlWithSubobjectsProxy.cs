using System;
using System.Collections;
using System.Drawing;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Domain.Net;
using Rational.Test.Ft.Object.Interfaces.WPF;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Value;
using Rational.Test.Ft.Util;

using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Automation.Peers;

using Point = System.Drawing.Point;
using Image = Rational.Test.Ft.Script.Image;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
    /// <summary>
    /// Implements ControlWithSubobjectsProxy.
    /// </summary>
    [ThreadingModel (ThreadingModel.STA)]
    public class ControlWithSubobjectsProxy : ControlProxy, IWpfGraphicalSubitem
    {
        /// <summary>
        /// Arguments cached at a recorded press on a scroll bar part: the Location subitem,
        /// followed by the press offset from that part's client rectangle. SetMultiClickAction and
        /// GetScrollBarDragArgs copy it when it is set, so its non-null state is what marks a press
        /// as a scroll press.
        /// </summary>
        protected ArrayList ScrollArgs;
        /// <summary>
        /// Set only by SetCurrentMethod. When true, SetDrag records "drag" with the press and
        /// release arguments in one flat list. When false, it records "dragToScreenPoint", and the
        /// release arguments are wrapped in a getScreenPoint method specification.
        /// </summary>
        protected bool DragMethod;
        /// <summary>
        /// Rectangles of the scroll bar parts, in the control's coordinates, filled by
        /// CacheScrollBarSubitemRect at a press on a visible scroll bar and matched by
        /// GetScrollbarSecondDragArgs against a drag end point. They start as Rect.Empty, for which
        /// Contains is false at every point, and the parts of a hidden bar keep whatever value they
        /// last had.
        /// </summary>
        protected System.Windows.Rect H_ThumbRect = System.Windows.Rect.Empty;
        protected System.Windows.Rect V_ThumbRect = System.Windows.Rect.Empty;
        protected System.Windows.Rect ScrollRect = System.Windows.Rect.Empty;
        protected System.Windows.Rect ScrollUpRect = System.Windows.Rect.Empty;
        protected System.Windows.Rect ScrollDownRect = System.Windows.Rect.Empty;
        protected System.Windows.Rect ScrollLeftRect = System.Windows.Rect.Empty;
        protected System.Windows.Rect ScrollRightRect = System.Windows.Rect.Empty;
        protected System.Windows.Rect UpButtonRect = System.Windows.Rect.Empty;
        protected System.Windows.Rect DownButtonRect = System.Windows.Rect.Empty;
        protected System.Windows.Rect LeftButtonRect = System.Windows.Rect.Empty;
        protected System.Windows.Rect RightButtonRect = System.Windows.Rect.Empty;

        /// <summary>
        /// Returned by GetClippedSubitemRect when nothing of a subitem is visible; it is
        /// Rectangle.Empty, so the callers' width and height checks see zero.
        /// </summary>
        protected System.Drawing.Rectangle NullRectangle = System.Drawing.Rectangle.Empty;
        /// <summary>
        /// Runnable passed to BaseChannelScreen by the two-subitem Drag and NClickDrag overloads
        /// that take no points, and only when the subitems were visible without scrolling or, for
        /// Drag, after scrolling. It is null until SetPostActionRequest is called.
        /// </summary>
        protected ChannelRunnable PostActionRequest;

        /// <summary>
        /// Hands domain, channel and the wrapped object to ControlProxy. The methods below cast
        /// theTestObject to WPF element types up to System.Windows.Controls.Control.
        /// </summary>
        public ControlWithSubobjectsProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
            : base(domain, channel, theTestObject)
        {
        }

        public override string GetTestObjectClassName()
        {
            // Every instance reports the WPFGUISUBITEMTESTOBJECT_CLASSNAME constant, whatever the
            // wrapped control's type.
            return WPFGUISUBITEMTESTOBJECT_CLASSNAME;
        }

        #region SetRecordCache() stuff
        /// <summary>
        /// Runs at each recorded press, after clickArgs has been set. The scroll cache is filled
        /// only when the screen point lies in a visible scroll bar, args is non-empty, and args[0]
        /// is a Location that IsScrollLocation accepts. In every other case ScrollArgs stays null.
        /// </summary>
        protected virtual void SetRecordCache(ArrayList args, System.Drawing.Point firstPoint)
        {
            SetRecordCache();
            // Reset first so that a ScrollArgs value from an earlier press never reaches
            // SetMultiClickAction for this one.
            ScrollArgs = null;

            Subitem subitem = null;
            // IsPointWithinScrollBar runs first, so args is only inspected for presses on a scroll
            // bar. The null and count tests guard the args[0] reads below.
            if (IsPointWithinScrollBar (firstPoint) && (args != null) && (args.Count != 0))
            {
                if (FtDebug.DEBUG) UIElementProxy.debug.Debug("args[0] is: " + args[0].GetType());

                if (args[0] is Subitem)
                {
                    subitem = (Subitem)(args[0]);
                    if (subitem is Location && ((Location)subitem).IsScrollLocation())
                    {
                        // The whole set of part rectangles is refreshed here, so a later drag end
                        // point is matched against where the parts were at the press.
                        // CachePredownScrollArgs then records the offset inside the pressed part.
                        CacheScrollBarSubitemRect();
                        CachePredownScrollArgs(subitem, PointToClient(firstPoint));
                    }
                }

            }
        }

        /// <summary>
        /// Takes a screen point. It tests the point against the vertical scroll bar's ScreenRect,
        /// and against the horizontal bar's only when the first test fails. A hidden bar is never
        /// tested, so with both bars hidden the result is false.
        /// </summary>
        protected virtual bool IsPointWithinScrollBar(System.Drawing.Point point)
        {
            bool result = false;

            NCScrollBar vscroll = GetNCScrollBar(true);
            // GetWpfPoint turns the System.Drawing point into a WPF point for Rect.Contains, which
            // counts points on the edges as inside.
            if (vscroll.isVisible()) result = vscroll.ScreenRect.Contains(WpfConverter.GetWpfPoint(point));
                if (!result)
                {
                    NCScrollBar hscroll = GetNCScrollBar(false);
                    if (hscroll.isVisible()) result = hscroll.ScreenRect.Contains(WpfConverter.GetWpfPoint(point));
                }
            return result;
        }

        /// <summary>
        /// Refreshes the five vertical part rectangles when the vertical bar is visible, and the
        /// five horizontal ones when the horizontal bar is visible. Each goes through
        /// GetScrollSubitemRect(Subitem), so all are in the control's coordinates. A hidden bar's
        /// fields are left as they were, not reset.
        /// </summary>
        protected virtual void CacheScrollBarSubitemRect()
        {
            NCScrollBar scrollbar = GetNCScrollBar(true);
            if (scrollbar.isVisible())
            {
                // The thumb is captured where it sits at the press. Moving it during the drag does
                // not update this field, so a drag end point is classified against the layout at
                // the press.
                V_ThumbRect = GetScrollSubitemRect(new Location("SCROLL_VERTICAL_ELEVATOR"));
                ScrollUpRect = GetScrollSubitemRect(new Location("SCROLL_UP"));
                ScrollDownRect = GetScrollSubitemRect(new Location("SCROLL_DOWN"));
                UpButtonRect = GetScrollSubitemRect(new Location("SCROLL_UPBUTTON"));
                DownButtonRect = GetScrollSubitemRect(new Location("SCROLL_DOWNBUTTON"));
            }

            NCScrollBar hscrollbar = GetNCScrollBar(false);
            if (hscrollbar.isVisible())
            {
                H_ThumbRect = GetScrollSubitemRect(new Location("SCROLL_HORIZONTAL_ELEVATOR"));
                ScrollLeftRect = GetScrollSubitemRect(new Location("SCROLL_LEFT"));
                ScrollRightRect = GetScrollSubitemRect(new Location("SCROLL_RIGHT"));
                LeftButtonRect = GetScrollSubitemRect(new Location("SCROLL_LEFTBUTTON"));
                RightButtonRect = GetScrollSubitemRect(new Location("SCROLL_RIGHTBUTTON"));
            }
        }

        /// <summary>
        /// Builds a non-client WpfScrollSubitemInfo for a scroll Location and returns the part's
        /// rectangle in the control's coordinates. subitem is cast to Location without a check, so
        /// it must be one. The five vertical names select the vertical bar and every other name the
        /// horizontal bar; for example, "SCROLL_LEFT" is not in the list, so GetNCScrollBar(false)
        /// is used.
        /// </summary>
        protected virtual System.Windows.Rect GetScrollSubitemRect(Subitem subitem)
        {

            bool vertical = false;

            Location locObj = (Location)subitem;
            String locStr = locObj.GetLocation();
            // String.Equals compares case-sensitively, so only these exact names pick the vertical
            // bar.
            vertical = locStr.Equals("SCROLL_DOWN") ||
            locStr.Equals("SCROLL_UP") ||
            locStr.Equals("SCROLL_VERTICAL_ELEVATOR") ||
            locStr.Equals("SCROLL_DOWNBUTTON") ||
            locStr.Equals("SCROLL_UPBUTTON");
            
            NCScrollBar scrollbar = GetNCScrollBar(vertical);
            
            WpfScrollSubitemInfo subitemInfo = new WpfScrollSubitemInfo(scrollbar, vertical, locStr);

            // Marks the info as a scroll bar part rather than a client-area item.
            subitemInfo.SetClientSubitem(false);
            // The WpfScrollSubitemInfo overload does the geometry and also stores the rectangle in
            // subitemInfo, which is dropped after this call.
            return GetScrollSubitemRect(subitemInfo);
        }
#endregion

        /// <summary>
        /// Records the pressed scroll part and the press point relative to that part's top-left
        /// corner, so replay can press at the same spot within the part. Example: a client point
        /// (190,50) in a part whose rectangle starts at (180,17) gives DPoint(10,33), and
        /// ScrollArgs becomes [subitem, DPoint(10,33)].
        /// </summary>
        protected virtual void CachePredownScrollArgs(Subitem subitem, System.Windows.Point clientPoint)
        {
            ScrollArgs = new ArrayList();
            ScrollArgs.Add(subitem);

            // Resolved through GetScrollSubitemRect(Subitem), which needs a Location;
            // SetRecordCache only calls this method for scroll Locations.
            System.Windows.Rect clientRect = GetScrollSubitemRect(subitem);
            ScrollArgs.Add(new DPoint(clientPoint.X - clientRect.X, clientPoint.Y - clientRect.Y));
        }

        /// <summary>
        /// Turns the visual under a screen point into a subitem. A TextBlock with non-blank text
        /// gives Text, an Image gives Image tagged by GetTagForImage, and a Hyperlink gives Link
        /// with its Tag text. No hit, blank text or any other visual returns null.
        /// </summary>
        protected virtual Subitem GetSubitemAtPoint(System.Windows.Point screenPt)
        {
            Subitem result = null;

            // VisualTreeHelper.HitTest works in the control's own coordinates, so the screen point
            // is converted first.
            System.Windows.Point pt = ((System.Windows.UIElement)theTestObject).PointFromScreen(screenPt);

            System.Windows.Media.HitTestResult ht = System.Windows.Media.VisualTreeHelper.HitTest((System.Windows.Media.Visual)theTestObject, pt);
            string value = "";

            if (ht != null)
            {
                // Only the type of the visual that was hit decides the subitem kind; its ancestors
                // are not examined.
                System.Windows.DependencyObject clickedPart = ht.VisualHit;

                if (clickedPart is System.Windows.Controls.TextBlock)
                {
                    value = ((System.Windows.Controls.TextBlock)clickedPart).Text;

                    // Whitespace-only text is not turned into a Text subitem, so result stays
                    // null.
                    if (value.Trim().Length > 0)
                        result = new Text(value);
                       
                }
                else if (clickedPart is System.Windows.Controls.Image)
                {
                    string tag = GetTagForImage((System.Windows.Controls.Image)(clickedPart));
                    result = new Image(tag);
                }
                else if (clickedPart is System.Windows.Documents.Hyperlink)
                {
                    System.Windows.Documents.Hyperlink link = (System.Windows.Documents.Hyperlink)clickedPart;
                    value = link.Tag.ToString();

                    if (value.Trim().Length > 0)
                        result = new Link(value);                   
                }
               
            }
            return result;
        }

        /// <summary>
        /// Handles a recorded press. The first event gives the press point and the last event
        /// supplies the modifiers. A provisional "click" specification is then recorded with the
        /// script command flags captured before the press; SetMultiClickAction and SetDrag set
        /// their own method names when they run.
        /// </summary>
        protected override void ProcessPreDownMouseEvent (IMouseActionInfo action)
        {
            IMouseEventInfo info = action.GetEventInfo (0);
            // GetEventCount() - 1 is the index of the last event. With a single event it is 0, so
            // the first and last events are the same one.
            int eventCount = action.GetEventCount () - 1;
            IMouseEventInfo lastEventInfo = action.GetEventInfo (eventCount);

            // Treated as a screen point below: it is compared with scroll bar ScreenRect values
            // and converted with PointToClient.
            Point firstPoint = new Point (info.GetX (), info.GetY ());

            ArrayList args = GetActionArgs(firstPoint);

            // Assigned before anything else reads it, because GetScrollBarAndSubitemFirstDragArgs
            // copies clickArgs as the press half of a recorded drag.
            clickArgs = args;
            
            SetRecordCache(args, firstPoint);

            currentMethod = "click";
            // The flags as they are before the press, passed to SetMethodSpecification together
            // with the click arguments built from the last event's modifiers.
            preDownState = GetScriptCommandFlags();

            SetMethodSpecification(action, currentMethod, SetClickArgs(lastEventInfo.GetModifiers()), preDownState);
        }

        /// <summary>
        /// Builds the recorded arguments for a click sequence or a click-drag. A drag starting
        /// inside the object records "nClickDragToScreenPoint", and a non-drag press inside the
        /// object records "nClick". Any other case returns null. The finished list is [clicks,
        /// modifiers when nonzero, subitem arguments...].
        /// </summary>
        protected override ArrayList SetMultiClickAction(IMouseActionInfo action, int clicks, int modifiers, bool isDrag, Point firstPoint, Point lastPoint)
        {

           if (FtDebug.DEBUG) UIElementProxy.debug.Verbose(GetType().FullName + ".SetMultiClickAction firstPoint=" + firstPoint + " secondPoint=" + lastPoint);

            ArrayList args = null;

            System.Windows.Point firstClientPoint = PointToClient(firstPoint);
            System.Windows.Point secondClientPoint = PointToClient(lastPoint);


            if (isDrag)
            {
                if (IsPointWithinObject(firstClientPoint))
                {

                    if (FtDebug.DEBUG) UIElementProxy.debug.Verbose(GetType().FullName + ".SetMultiClickAction - about to call GetDropPointMethodSpecification()");

                    // SetDownPointArgs supplies the press-point arguments. A null or empty result,
                    // or a missing drop specification below, drops the recording of this step by
                    // returning null.
                    args = SetDownPointArgs();

                    if (args == null || args.Count == 0) return null;

                    Rational.Test.Ft.Sys.MethodSpecification dropMs = action.GetDropPointMethodSpecification();
                    if (dropMs == null) return null;

                    currentMethod = "nClickDragToScreenPoint";
                    // The drop point is recorded as a nested method specification, the last
                    // element of the list, rather than as fixed coordinates.
                    args.Add(dropMs);
                }
                else
                {
                    if (FtDebug.DEBUG) UIElementProxy.debug.Verbose("firstpoint is not within object!");
                }

            }
            else if (IsPointWithinObject(firstClientPoint))
            {
                if (FtDebug.DEBUG) UIElementProxy.debug.Verbose("record as simple object based NClick");

                currentMethod = "nClick";
               
                // args is always null at this point, so the scroll arguments are used whenever this
                // press was cached as a scroll press. SetRecordCache clears ScrollArgs at each
                // mouse-down.
                if (ScrollArgs != null && args == null)
                {
                    // A copy is used so the Insert calls below add the click count to the new list
                    // and leave the cached ScrollArgs as it was.
                    args = GetScrollbarFirstDragArgs ();
                }
                else
                {
                    // Non-scroll press: the arguments found at the press point, with a client
                    // offset appended when they consist of a single Subitem.
                    args = GetActionArgs(firstPoint);

                    //rect relative to item
                    if (args.Count == 1 && args[0] is Subitem)
                    {
                        // GetSubitemRect(Subitem) returns Rect.Empty in this class, so unless a
                        // subclass overrides it the offset is the client point itself. Example: a
                        // press at client (30,12) on Text("OK") gives [Text("OK"), DPoint(30,12)].
                        System.Windows.Rect rect = GetSubitemRect((Subitem)args[0]);
                        if (!rect.IsEmpty)
                            args.Add(new DPoint(firstClientPoint.X - rect.X, firstClientPoint.Y - rect.Y));
                        else
                            args.Add(new DPoint(firstClientPoint.X, firstClientPoint.Y));

                    }
                    
                }
            }

            // Null here means the press, or the start of the drag, was not inside the object.
            if (args == null) return null;

            // Modifiers go in front of the subitem arguments and the click count in front of
            // everything. A double-click with modifiers m becomes [2, MouseModifiers(m), ...], and
            // with modifiers 0 it becomes [2, ...].
            if (modifiers != 0)
            {
                args.Insert(0, new MouseModifiers(modifiers));
            }

            args.Insert(0, clicks);
            return args;
        }
        
        
        /// <summary>
        /// Returns a new list holding the elements of ScrollArgs, or an empty list when ScrollArgs
        /// is null, so callers can append to it without changing the cache.
        /// </summary>
        protected virtual ArrayList GetScrollbarFirstDragArgs ()
        {
            int nargs = 0;
            if (ScrollArgs != null)
            {
                nargs = ScrollArgs.Count;
            }
            ArrayList nArgs = new ArrayList(nargs);
            for (int i=0; i < nargs; ++i)
            {
                nArgs.Add(ScrollArgs[i]);
            }
            return nArgs;
        }

        /// <summary>
        /// Builds the recorded arguments for a drag and sets currentMethod, testing three cases in
        /// order. If both points are on a scroll bar, it records "drag" with the cached press part
        /// and the end part. If both points are inside the object, it combines the press and
        /// release arguments. If only the start is inside, it records "dragToScreenPoint" with a
        /// drop-point specification. A drag starting outside the object returns null.
        /// </summary>
        protected override ArrayList SetDrag(IMouseActionInfo action, int modifiers, System.Drawing.Point firstPoint, System.Drawing.Point nthPoint)
        {
            if (FtDebug.DEBUG) UIElementProxy.debug.Verbose(GetType().FullName + ".setDrag firstPoint=" + firstPoint + " secondPoint=" + nthPoint);
            ArrayList args = null;

            System.Windows.Point firstClientPoint = PointToClient(firstPoint);
            System.Windows.Point nthClientPoint = PointToClient(nthPoint);
            
            // The scroll bar test takes screen points while IsPointWithinObject takes client
            // points. This case comes first, so a drag with both points on a scroll bar never
            // reaches the object cases.
            if (IsPointWithinScrollBar(firstPoint) && IsPointWithinScrollBar(nthPoint))
            {
                if (FtDebug.DEBUG) UIElementProxy.debug.Verbose(GetType().FullName + ".setDrag - about to call SetActionMethodSpecification()");
                // The press half comes from ScrollArgs. If the press was not cached as a scroll
                // press, that half is empty and only the end part is recorded.
                currentMethod = "drag";

                args = GetScrollBarDragArgs(nthClientPoint);
            }
            else if (IsPointWithinObject(firstClientPoint) && IsPointWithinObject(nthClientPoint))
            {
                args = GetScrollBarAndSubitemDragArgs(action, firstPoint, nthPoint);
                if (args == null || args.Count == 0) return null;

                // Read only after the arguments are built, because GetScrollBarAndSubitemDragArgs
                // sets DragMethod through SetCurrentMethod.
                currentMethod = (DragMethod == true) ? "drag" : "dragToScreenPoint";

            }
            else if (IsPointWithinObject(firstClientPoint))
            {
                 if (FtDebug.DEBUG) UIElementProxy.debug.Verbose(GetType().FullName + ".setDrag - about to call GetDropPointMethodSpecification()");

                // Same down-point and drop-point construction as the drag case of
                // SetMultiClickAction, without a click count.
                args = SetDownPointArgs();

                if (args == null || args.Count == 0) return null;
                
                Rational.Test.Ft.Sys.MethodSpecification dropMs = action.GetDropPointMethodSpecification();
                if (dropMs == null) return null;

                currentMethod = "dragToScreenPoint";
                args.Add(dropMs); 

            }
            else
            {
                if (FtDebug.DEBUG) UIElementProxy.debug.Verbose("firstpoint is not within object!");
            }

            if (args == null) return null;

            // Modifier values 0 and 1 add no MouseModifiers entry here, while SetMultiClickAction
            // adds one for any nonzero value. No count is inserted for a drag.
            if (modifiers != 0 && modifiers != 1)
            {
                args.Insert(0, new MouseModifiers(modifiers));
            }

            return args;
        }
        
        /// <summary>
        /// Gets argument list for replaying a drag recorded along the scrollbar:
        /// the cached scroll arguments of the first point, followed by the
        /// scrollbar subitem and offset of the end point.
        /// </summary>
        /// <param name="clientPoint">End drag point, relative to the client area.</param>
        /// <returns>ArrayList of VOs that params the drag method</returns>
        protected virtual ArrayList GetScrollBarDragArgs(System.Windows.Point clientPoint)
        {
            // Example: a press at offset (10,33) in SCROLL_UP, released at client (185,60) inside
            // V_ThumbRect starting at (180,55), gives [Location("SCROLL_UP"), DPoint(10,33),
            // Location("SCROLL_VERTICAL_ELEVATOR"), DPoint(5,5)].
            ArrayList args = GetScrollbarFirstDragArgs ();
            ArrayList betweenArgs = GetScrollbarSecondDragArgs(clientPoint);
            int nargs = (betweenArgs!=null) ? betweenArgs.Count : 0;
            for (int i = 0; i < nargs; ++i)
            {
                args.Add(betweenArgs[i]);
            }

            return args;
        }

        /// <summary>
        /// Matches a client end point against the cached part rectangles and returns the first part
        /// containing it, with the point's offset from that part's corner. The order is: horizontal
        /// thumb, vertical thumb, up, down, down button, up button, left, right, left button, right
        /// button. Rect.Contains counts edges, so a point on a shared border goes to the part
        /// tested first. When no part contains the point, the list is empty.
        /// </summary>
        protected virtual ArrayList GetScrollbarSecondDragArgs(System.Windows.Point clientPoint)
        {
            ArrayList args = new ArrayList(2);
            
            if (H_ThumbRect.Contains(clientPoint))
            {
                args.Add(new Location("SCROLL_HORIZONTAL_ELEVATOR"));
                args.Add(new DPoint(clientPoint.X - H_ThumbRect.X, clientPoint.Y - H_ThumbRect.Y));
            }
            else if (V_ThumbRect.Contains(clientPoint))
            {
                args.Add(new Location("SCROLL_VERTICAL_ELEVATOR"));
                args.Add(new DPoint(clientPoint.X - V_ThumbRect.X, clientPoint.Y - V_ThumbRect.Y));
            }
            else if (ScrollUpRect.Contains(clientPoint))
            {
                args.Add(new Location("SCROLL_UP"));
                args.Add(new DPoint(clientPoint.X - ScrollUpRect.X, clientPoint.Y - ScrollUpRect.Y));
            }
            else if (ScrollDownRect.Contains(clientPoint))
            {
                args.Add(new Location("SCROLL_DOWN"));
                args.Add(new DPoint(clientPoint.X - ScrollDownRect.X, clientPoint.Y - ScrollDownRect.Y));
            }
            else if (DownButtonRect.Contains(clientPoint))
            {
                args.Add(new Location("SCROLL_DOWNBUTTON"));
                args.Add(new DPoint(clientPoint.X - DownButtonRect.X, clientPoint.Y - DownButtonRect.Y));
            }
            else if (UpButtonRect.Contains(clientPoint))
            {
                args.Add(new Location("SCROLL_UPBUTTON"));
                args.Add(new DPoint(clientPoint.X - UpButtonRect.X, clientPoint.Y - UpButtonRect.Y));
            }
            else if (ScrollLeftRect.Contains(clientPoint))
            {
                args.Add(new Location("SCROLL_LEFT"));
                args.Add(new DPoint(clientPoint.X - ScrollLeftRect.X, clientPoint.Y - ScrollLeftRect.Y));
            }
            else if (ScrollRightRect.Contains(clientPoint))
            {
                args.Add(new Location("SCROLL_RIGHT"));
                args.Add(new DPoint(clientPoint.X - ScrollRightRect.X, clientPoint.Y - ScrollRightRect.Y));
            }
            else if (LeftButtonRect.Contains(clientPoint))
            {
                args.Add(new Location("SCROLL_LEFTBUTTON"));
                args.Add(new DPoint(clientPoint.X - LeftButtonRect.X, clientPoint.Y - LeftButtonRect.Y));
            }
            else if (RightButtonRect.Contains(clientPoint))
            {
                args.Add(new Location("SCROLL_RIGHTBUTTON"));
                args.Add(new DPoint(clientPoint.X - RightButtonRect.X, clientPoint.Y - RightButtonRect.Y));
            }
            
            return args;
        }
        
        /// <summary>
        /// Combines the press arguments, a copy of clickArgs, with the arguments found at the
        /// release point; either half being empty returns null. When DragMethod comes out true, the
        /// halves are concatenated. Otherwise the release arguments become the parameters of a
        /// getScreenPoint proxy specification, which is stored on the action and appended after the
        /// press arguments as a single element.
        /// </summary>
        protected virtual ArrayList GetScrollBarAndSubitemDragArgs(IMouseActionInfo action, System.Drawing.Point firstPoint, System.Drawing.Point nthPoint)
        {
            ArrayList args = GetScrollBarAndSubitemFirstDragArgs();
            if (args == null || args.Count == 0) return null;

            ArrayList nthPointArgs = GetScrollBarAndSubitemSecondDragArgs(nthPoint);
            if (nthPointArgs == null || nthPointArgs.Count == 0) return null;
            
            // Example: press arguments [Text("A")] and release arguments [Text("B")] have equal
            // length and both start with a Subitem, so DragMethod is true and the result is
            // [Text("A"), Text("B")]. If only one side starts with a Subitem, the result is
            // [Text("A"), getScreenPoint(...)].
            SetCurrentMethod(args, nthPointArgs);

            if (DragMethod == false && nthPointArgs != null)
            {
                // The release arguments are copied in their recorded order into the parameter
                // array of the getScreenPoint call.
                object[] bracketArgs = new object[nthPointArgs.Count];
                for (int i = 0; i < nthPointArgs.Count; ++i)
                    bracketArgs[i] = nthPointArgs[i];

                // Build up the prologue that gets set as the method specification
                // for the grab operation.
                action.SetActionMethodSpecification(Rational.Test.Ft.Sys.MethodSpecification.ProxyMethod(this, "getScreenPoint", bracketArgs));

                // The getScreenPoint method will be the (only) bracket arg
                args.Add(action.GetActionMethodSpecification());

                return args;
            }


            // Reached only when DragMethod is true: the release arguments follow the press
            // arguments in one flat list.
            int nargs = (nthPointArgs != null) ? nthPointArgs.Count : 0;
            for (int i = 0; i < nargs; ++i)
            {
                args.Add(nthPointArgs[i]);
            }

            if (FtDebug.DEBUG) UIElementProxy.debug.Verbose("record as simple object based drag");

            return args;
        }
        
        /// <summary>
        /// Copies clickArgs, the arguments captured at the last recorded press, or returns an empty
        /// list if none were captured. Appending to the copy leaves clickArgs unchanged for later
        /// steps.
        /// </summary>
        protected virtual ArrayList GetScrollBarAndSubitemFirstDragArgs()
        {
            ArrayList args = null;

            int nargs = 0;
            if (clickArgs != null)
            {
                nargs = clickArgs.Count;
            }
            args = new ArrayList(nargs);
            for (int i = 0; i < nargs; ++i)
            {
                args.Add(clickArgs[i]);
            }

            return args;
        }

        /// <summary>
        /// Uses the same GetActionArgs lookup as the press, so both halves have the same form when
        /// they land on the same kind of subitem.
        /// </summary>
        protected virtual ArrayList GetScrollBarAndSubitemSecondDragArgs(System.Drawing.Point nthPoint)
        {
            return GetActionArgs(nthPoint);
        }


        
        /// <summary>
        /// Sets DragMethod only. It is false when the lists differ in length or exactly one of them
        /// starts with a Subitem, and true otherwise. Both lists are read at index 0, so both must
        /// be non-empty; GetScrollBarAndSubitemDragArgs checks that first.
        /// </summary>
        protected void SetCurrentMethod(ArrayList args, ArrayList nthPointArgs)
        {
            if (args.Count != nthPointArgs.Count || (args[0] is Subitem && !(nthPointArgs[0] is Subitem)) ||
                (!(args[0] is Subitem) && (nthPointArgs[0] is Subitem)))
            {
                DragMethod = false;
            }
            else
            {
                DragMethod = true;
            }
        }
        
       

        #region  Subobject FIND & CLIP RECT stuff

        /// <Summary>
        /// Determines subitem based on subitem specification
        /// </Summary>
        /// <param name="subitem">Subitem</param>
        /// <returns></returns>
        protected virtual WpfSubitemInfo FindSubitem(Subitem subitem)
        {
            // A Text subitem that is not found falls through to the final return null, which
            // callers turn into SubitemNotFoundException, while an Image that is not found throws
            // here. A Link always gives null. A scroll Location gives a non-client info whose
            // rectangle is computed later by GetSubitemRect, and any other Location gives null.
            // Any other subitem type raises UnsupportedSubitemException.
            String subitemText = null;
           
            WpfSubitemInfo info = null;

            if (subitem is Text)
            {
                subitemText = ((Text)subitem).GetText();

                info = FindTextSubitemInfo(subitemText);
                if (info != null)
                    return info;
            }
            else if (subitem is Image)
            {
                subitemText = ((Image)subitem).GetTag();

                // The image search runs on the control itself, using the tag stored in the Image
                // subitem.
                info = FindImageOnSubitem((FrameworkElement)theTestObject, subitemText);

                if (info != null)
                    return info;
                else
                    throw new SubitemNotFoundException(subitem);
            }
            else if (subitem is Link)
            {
                return null;
            }
            else if (subitem is Location) //Finding scrollbars
            {
                Location location = (Location)subitem;
                if (location.IsScrollLocation())
                {
                    // The five vertical locations select the vertical scroll bar and every other
                    // scroll location the horizontal one, the same split that
                    // GetScrollSubitemRect(Subitem) makes by name.
                    bool vertical = location.IsScrollDown() || location.IsScrollDownButton() || location.IsScrollUp()
                        || location.IsScrollUpButton() || location.IsVerticalScrollElevator();

                    NCScrollBar nscroll = GetNCScrollBar(vertical);

                    WpfScrollSubitemInfo scrollinfo = new WpfScrollSubitemInfo(nscroll, vertical, location.GetLocation());
                    // Non-client marking makes GetClippedSubitemRect offset this part by the
                    // object's screen origin instead of clipping it to the client area.
                    scrollinfo.SetClientSubitem(false);
                    return scrollinfo;
                }
                else return null;
 
            }
            else
                throw new UnsupportedSubitemException(subitem);

            return null;
        }

        /// <summary>
        /// Looks for the first ImageAutomationPeer whose image tag, from GetTagForImage, equals
        /// fileName exactly, and returns null if there is none. The result keeps the peer's screen
        /// width and height, and its top-left corner is moved into theTestObject's coordinates.
        /// </summary>
        protected WpfSubitemInfo FindImageOnSubitem(System.Windows.FrameworkElement parent, string fileName)
        {
            WpfSubitemInfo info = null;
            // A new peer is made for parent on every call, and GetChildren lists the automation
            // peers of its children.
            FrameworkElementAutomationPeer peer = new FrameworkElementAutomationPeer(parent);

            System.Collections.Generic.IList<AutomationPeer> childList = peer.GetChildren();

            //first look only within direct children
            foreach (AutomationPeer child in childList)
            {
                if (child is ImageAutomationPeer)
                {
                    ImageAutomationPeer iPeer = (ImageAutomationPeer)child;

                    // The peer's owner is cast to System.Windows.Controls.Image so its tag can be
                    // read.
                    System.Windows.Controls.Image img = (System.Windows.Controls.Image)iPeer.Owner;

                    if (GetTagForImage(img).Equals(fileName))
                    {
                        //found it!!
                        info = new WpfSubitemInfo();

                        //client info is stored relative to window.
                        System.Windows.Rect wRect = iPeer.GetBoundingRectangle();
                        // PointFromScreen is called on theTestObject rather than on parent, so the
                        // corner is relative to the control; the only caller here passes
                        // theTestObject as parent.
                        System.Windows.Point wPoint = ((UIElement)theTestObject).PointFromScreen(wRect.TopLeft);

                        info.SetSubitemRect(new System.Windows.Rect(wPoint.X, wPoint.Y, wRect.Width, wRect.Height) );
                        break;
                    }
                }
            }
            return info;
        }

        /// <summary>
        /// Returns info for the first TextBlockAutomationPeer among the control's direct automation
        /// children whose name equals subitemText, using a case-sensitive ordinal comparison. The
        /// rectangle is relative to the control, as for images. Returns null when nothing matches.
        /// </summary>
        protected WpfSubitemInfo FindTextSubitemInfo(string subitemText)
        {
            WpfSubitemInfo result = null;

            FrameworkElementAutomationPeer peer = new FrameworkElementAutomationPeer((FrameworkElement)theTestObject);
            System.Collections.Generic.IList<AutomationPeer> childList = peer.GetChildren();
            foreach (AutomationPeer child in childList)
            {
                
                if (child is TextBlockAutomationPeer)
                {
                    TextBlockAutomationPeer tPeer = (TextBlockAutomationPeer)child;
                    if (tPeer.GetName().Equals(subitemText))
                    {
                        result = new WpfSubitemInfo();

                        //client info is stored relative to window.
                        System.Windows.Rect wRect = tPeer.GetBoundingRectangle();
                        System.Windows.Point wPoint = ((UIElement)theTestObject).PointFromScreen(wRect.TopLeft);

                        result.SetSubitemRect(new System.Windows.Rect(wPoint.X, wPoint.Y, wRect.Width, wRect.Height));
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Stores the runnable that the two-subitem drag overloads without points hand to
        /// BaseChannelScreen. It stays in place until ClearPostActionRequest.
        /// </summary>
        public void SetPostActionRequest(ChannelRunnable PostActionRequest)
        {           
            FtDebug debug = new FtDebug("channel");

            if (FtDebug.DEBUG)
            {
                debug.Debug("ControlWithSubobjectsProxy: SetPostActionRequest");
                UIElementProxy.debug.Debug("ControlWithSubobjectsProxy: SetPostActionRequest");
            }
            // The parameter has the same name as the field, so this. is needed to assign the
            // field.
            this.PostActionRequest = PostActionRequest;
        }

        /// <summary>
        /// After this, the drag overloads pass null as the post-action request.
        /// </summary>
        public void ClearPostActionRequest()
        {
            FtDebug debug = new FtDebug("channel");
            
            if (FtDebug.DEBUG)
            {
                debug.Debug("ControlWithSubobjectsProxy: ClearPostActionRequest");
                UIElementProxy.debug.Debug("ControlWithSubobjectsProxy: ClearPostActionRequest");
            }
            PostActionRequest = null;
        }

        /// <Summary>
        /// Scrolls subitem in as visible area of the control. Returns subitem rectangle
        /// within bounds of the screen.
        /// </Summary>
        /// <param name="info">Subitem info of the subitem to scroll into object client area.</param>
        /// <returns></returns>
        protected virtual System.Drawing.Rectangle ScrollIntoView(WpfSubitemInfo info)
        {
            // Reads the rectangle stored in info rather than calling GetSubitemRect, so for a
            // scroll part it is whatever the last GetScrollSubitemRect call stored. The returned
            // screen rectangle is computed from that same rectangle after the bring-into-view
            // request, not measured again. An empty rectangle gives Rectangle.Empty, which the
            // callers' zero-size checks treat as a failure.
            System.Windows.Rect wRect = info.GetSubitemRect();

            if (wRect != System.Windows.Rect.Empty)
            {
                ScrollIntoView(wRect);
                return RectangleToScreen(wRect);
            }
            return System.Drawing.Rectangle.Empty;
        }

        /// <summary>
        /// pt is relative to the subitem's top-left corner and is moved into control coordinates by
        /// adding that corner. The base ScrollIntoView(Point) is used only when the result lies in
        /// the subitem rectangle; otherwise Point.Empty is returned, which callers treat as not
        /// found. Example: a subitem at (10,40) of size 80x20 with pt (5,5) gives controlPt
        /// (15,45).
        /// </summary>
        protected virtual System.Drawing.Point ScrollIntoView(WpfSubitemInfo info, System.Windows.Point pt)
        {
            System.Windows.Rect wRect = info.GetSubitemRect();

            System.Windows.Point controlPt = new System.Windows.Point(wRect.X + pt.X, wRect.Y + pt.Y);
            // Rect.Contains includes the edges. The callers in this class pass offsets already
            // clamped by CheckPointInSubitem.
            if ((wRect != System.Windows.Rect.Empty) && wRect.Contains(controlPt))
            {
                return base.ScrollIntoView(controlPt);
            }
            
            return System.Drawing.Point.Empty;
        }

        /// <summary>
        /// Converts GetSubitemRect(subitem) to a System.Drawing rectangle without calling
        /// BringIntoView; in this class that rectangle is Rect.Empty.
        /// </summary>
        protected virtual System.Drawing.Rectangle ScrollIntoView(Subitem subitem)
        {
            System.Windows.Rect wRect = GetSubitemRect(subitem);

            return WpfConverter.GetNetRectangle(wRect);
        }

        /// <summary>
        /// Raises the WPF bring-into-view request on the control for rect, given in the control's
        /// coordinates, and returns rect unchanged rather than a position measured after scrolling.
        /// </summary>
        protected System.Windows.Rect ScrollIntoView(System.Windows.Rect rect)
        {
            System.Windows.FrameworkElement parent = (System.Windows.FrameworkElement)theTestObject;
            parent.BringIntoView(rect);

            return rect;
        }

        /// <summary>
        /// Uses the clickable point from info. When its X is -100, the control's own clickable
        /// point is used instead, and the result is converted to a System.Drawing point.
        /// </summary>
        protected virtual System.Drawing.Point FindSubitemPoint_New(WpfSubitemInfo info)
        {
            System.Windows.Point p = info.GetClickablePoint();

            if (p.X == -100)
            {
                p = GetClickablePoint();
            }
            return WpfConverter.GetNetPoint(p);
        }

        /// <Summary>
        /// Returns point in the center of the visible area of specified rectangle
        /// </Summary>
        /// <param name="clippedScreenRect">Screen area.</param>
        /// <returns>Point in the center of the screen of the specified area</returns>
        protected virtual System.Drawing.Point FindSubitemPoint(System.Drawing.Rectangle clippedScreenRect)
        {
            // Integer division rounds toward the left and top: a rectangle at (100,200) of size
            // 51x30 gives (125,215). Rectangle.Empty gives its own corner, (0,0).
            return new System.Drawing.Point(
                clippedScreenRect.Left + clippedScreenRect.Width / 2,
                clippedScreenRect.Top + clippedScreenRect.Height / 2);
        }

        /// <summary>
        /// Single click through FindSubitemPoint_New, with no clipping or per-subitem scrolling.
        /// The whole control is scrolled into view only when IsOffScreen reports it, and
        /// needComeback is passed on to BaseChannelScreen.NClick.
        /// </summary>
        protected virtual void Click_New_Approach(MouseModifiers modifiers, Subitem subitem, bool needComeback)
        {
            //Get any waiting-game over with before getting subitem
            GetObjectReadyForAction();

            if (IsOffScreen()) ScrollIntoView();

            // FindSubitem itself throws for a missing image or an unsupported subitem type; a null
            // result is turned into SubitemNotFoundException here, as in every action method
            // below.
            WpfSubitemInfo info = FindSubitem(subitem);
            if (info == null)
            {
                throw new SubitemNotFoundException(subitem);
            }

            System.Drawing.Point absPopupPoint = FindSubitemPoint_New(info);
            BaseChannelScreen.NClick(1, modifiers, absPopupPoint, needComeback);
        }

        /// <summary>
        /// Returns Rect.Empty in this class. The recording offsets, GetScreenRectangle(Subitem) and
        /// ScrollIntoView(Subitem) all use this overload, so they get an empty rectangle unless a
        /// subclass overrides it.
        /// </summary>
        protected virtual System.Windows.Rect GetSubitemRect(Subitem subitem)
        {
            return System.Windows.Rect.Empty;
        }

        /// <summary>
        /// A scroll part is recomputed from the live scroll bar on every call, so a moved thumb is
        /// seen. Any other info returns its stored rectangle, and null returns Rect.Empty. The
        /// scroll test comes first because scroll info arrives through the same WpfSubitemInfo
        /// parameter.
        /// </summary>
        protected virtual System.Windows.Rect GetSubitemRect(WpfSubitemInfo subitemInfo)
        {
            if (subitemInfo is WpfScrollSubitemInfo)
                return GetScrollSubitemRect((WpfScrollSubitemInfo)subitemInfo);

            if (subitemInfo != null)
                return subitemInfo.GetSubitemRect();

            return System.Windows.Rect.Empty;
        }

        /// <summary>
        /// Computes a scroll part rectangle from the NCScrollBar geometry in screen coordinates,
        /// converts it to control coordinates, stores it in info and returns it. A hidden bar
        /// returns Rect.Empty and leaves info untouched. Thumbs and arrows are taken as they are,
        /// and the track areas are the gaps between an arrow and the thumb.
        /// </summary>
        protected virtual System.Windows.Rect GetScrollSubitemRect(WpfScrollSubitemInfo info)
        {
            System.Windows.Rect subitemRect = System.Windows.Rect.Empty;
            // A bar stored in info is used once. When none is stored, as after an earlier call
            // cleared it, the current bar is fetched by orientation.
            NCScrollBar scrollbar = info.GetScrollBar();
            if (scrollbar == null)
            {
                scrollbar = GetNCScrollBar(info.GetVertical());
            }

            if (!scrollbar.isVisible()) return subitemRect;

            switch (info.GetLocation())
            {
                case "SCROLL_VERTICAL_ELEVATOR":
                    // The same Thumb property serves both elevators; the bar was already chosen by
                    // orientation.
                    subitemRect = scrollbar.Thumb;
                    break;
                case "SCROLL_DOWNBUTTON":
                    subitemRect = scrollbar.BottomArrow;
                    break;
                case "SCROLL_DOWN":
                    {
                        System.Windows.Rect arrowRect = scrollbar.BottomArrow;
                        System.Windows.Rect thumbRect = scrollbar.Thumb;
                        // The page-down area spans from the thumb's bottom edge to the bottom
                        // arrow's top edge, across the arrow's width. Example: thumb bottom 150
                        // and arrow top 300 give y 150 and height 150. Math.Abs keeps the height
                        // positive if the edges cross.
                        subitemRect = new System.Windows.Rect(arrowRect.Left, thumbRect.Bottom, arrowRect.Width, Math.Abs(arrowRect.Top - thumbRect.Bottom));
                        break;
                    }
                case "SCROLL_UP":
                    {
                        System.Windows.Rect topArrowRect = scrollbar.TopArrow;
                        System.Windows.Rect thumbRect = scrollbar.Thumb;
                        // The page-up area spans from the top arrow's bottom edge to the thumb's
                        // top edge. Example: arrow bottom 117 and thumb top 140 give y 117 and
                        // height 23.
                        subitemRect = new System.Windows.Rect(topArrowRect.Left, topArrowRect.Bottom, topArrowRect.Width, Math.Abs(thumbRect.Top - topArrowRect.Bottom));
                        break;
                    }
                case "SCROLL_UPBUTTON":
                    subitemRect = scrollbar.TopArrow;
                    break;
                case "SCROLL_HORIZONTAL_ELEVATOR":
                    subitemRect = scrollbar.Thumb;
                    break;
                case "SCROLL_LEFT":
                    {
                        System.Windows.Rect leftRect = scrollbar.LeftArrow;
                        System.Windows.Rect thumbRect = scrollbar.Thumb;

                        // The page-left area spans from the left arrow's right edge to the thumb's
                        // left edge, using the arrow's top and height.
                        subitemRect = new System.Windows.Rect(leftRect.Right, leftRect.Top,
                            Math.Abs(thumbRect.Left - leftRect.Right), leftRect.Height);
                        break;
                    }
                case "SCROLL_LEFTBUTTON":
                    subitemRect = scrollbar.LeftArrow;
                    break;
                case "SCROLL_RIGHT":
                    {
                        System.Windows.Rect rightRect = scrollbar.RightArrow;
                        System.Windows.Rect thumbRect = scrollbar.Thumb;

                        // The page-right area spans from the thumb's right edge to the right
                        // arrow's left edge, using the arrow's top and height.
                        subitemRect = new System.Windows.Rect(thumbRect.Right, rightRect.Top,
                            Math.Abs(rightRect.Left - thumbRect.Right), rightRect.Height);
                        break;
                    }
                case "SCROLL_RIGHTBUTTON":
                    subitemRect = scrollbar.RightArrow;
                    break;
            }

            // The NCScrollBar geometry is in screen coordinates, while drag recording and
            // GetClippedSubitemRect expect the control's coordinates.
            subitemRect = GetScrollbarSubitemClientRect(subitemRect);
            // Storing the rectangle lets ScrollIntoView(WpfSubitemInfo) read it from info.
            // Clearing the bar makes the next call fetch a fresh one.
            info.SetSubitemRect(subitemRect);
            info.SetScrollBar(null);
            return subitemRect;
        }

        /// <summary>
        /// Moves the rectangle's top-left corner from screen coordinates into the control's with
        /// PointFromScreen and keeps the width and height. theTestObject must be a Control for this
        /// cast.
        /// </summary>
        protected virtual System.Windows.Rect GetScrollbarSubitemClientRect(System.Windows.Rect screenRect)
        {
            System.Windows.Point p = ((System.Windows.Controls.Control)theTestObject).PointFromScreen(screenRect.Location);
            System.Windows.Rect rect = new System.Windows.Rect(p, screenRect.Size);

            return rect;
        }

        /// <Summary>
        /// Determines subobject's screen rectangle, clipped to the client area (for client
        /// subitems) and to the visible screen area of the object.
        /// </Summary>
        /// <param name="info">Subitem info</param>
        /// <returns>Clipped screen rectangle of the subitem, or an empty rectangle
        /// if no part of the subitem is visible.
        /// </returns>
        public virtual Rectangle GetClippedSubitemRect(WpfSubitemInfo info)
        {
            // A client subitem is clipped to GetClientRectangle in control coordinates and then
            // moved to the screen. A scroll part skips that clip and is moved by adding the
            // object's screen origin. Either way, the result is then cut to the visible screen
            // area.
            System.Windows.Rect subobjectRect = GetSubitemRect(info);
            System.Drawing.Rectangle subobjectNetRect = WpfConverter.GetNetRectangle(subobjectRect);

            if (FtDebug.DEBUG) UIElementProxy.debug.Verbose("GetClippedSubitemRect: " + info + "  -  " + subobjectNetRect);

            if (info.IsClientSubitem())
            {
                if (FtDebug.DEBUG) UIElementProxy.debug.Verbose("GetClippedSubitemRect - clip ClientArea");

                System.Windows.Rect clientRect = GetClientRectangle();
                    
                // When the two rectangles do not overlap, Rect.Intersect turns subobjectRect into
                // Rect.Empty.
                subobjectRect.Intersect(clientRect);
                subobjectNetRect = RectangleToScreen(subobjectRect);
            }
            else //scroll bar
            {
                // Example: a scroll part at (180,10) of size 17x100, with the object's screen
                // rectangle at (400,300), becomes (580,310,17,100) before the final clip.
                System.Drawing.Rectangle sRect = GetScreenRectangle();
                    
                subobjectNetRect.X += sRect.X;
                subobjectNetRect.Y += sRect.Y;
            }

            // A subitem lying outside the visible area ends with zero width or height and is
            // replaced by NullRectangle.
            subobjectNetRect.Intersect(GetClippedScreenRectangle());
            if (subobjectNetRect.Height == 0 || subobjectNetRect.Width == 0)
                subobjectNetRect = this.NullRectangle;

            return subobjectNetRect;
        }

        #endregion

        /// <summary>
        /// Clamps pt, which is relative to the subitem, to the inside of the subitem rectangle and
        /// returns it in control coordinates. pt is passed by reference, so the caller's point is
        /// changed too, and later ScrollIntoView calls use the clamped value. Example: rectangle
        /// (10,40) of size 80x20 with pt (100,-5) makes pt (79,1) and returns (89,41).
        /// </summary>
        protected virtual System.Windows.Point CheckPointInSubitem(WpfSubitemInfo Info, ref System.Windows.Point pt)
        {
            System.Windows.Rect subitemRr = GetSubitemRect(Info);

            System.Windows.Point absPt = new System.Windows.Point();
            // An empty subitem rectangle has no point to clamp into, so the else branch raises
            // UnableToPerformActionException.
            if (!subitemRr.IsEmpty)
            {
                // Values at or beyond the size become size minus 1, and zero or negative values
                // become 1.
                if (pt.X >= subitemRr.Width)
                {
                    pt.X = subitemRr.Width - 1;
                }
                if (pt.X <= 0)
                {
                    pt.X = 1;
                }
                if (pt.Y >= subitemRr.Height)
                {
                    pt.Y = subitemRr.Height - 1;
                }
                if (pt.Y <= 0)
                {
                    pt.Y = 1;
                }
            }
            else
            {
                throw new UnableToPerformActionException("No point found for subobject.");
            }
            // Adds the subitem's origin to the clamped offset.
            absPt.X = pt.X + subitemRr.X;
            absPt.Y = pt.Y + subitemRr.Y;

            return absPt;
        }

        /// <summary>
        /// Clicks clickCount times at pt, relative to the subitem. The clamped point is converted
        /// to the screen and clicked through BaseChannelScreen when the visible rectangle contains
        /// it. Otherwise the control is scrolled to that point and the click goes through
        /// Screen.Get(). An unreachable point raises UnableToPerformActionException, except for
        /// scroll parts, where nothing is clicked.
        /// </summary>
        protected virtual void NClick(int clickCount, MouseModifiers modifiers, Subitem subitem, Value.DPoint pt, bool needComeback)
        {
            //Get any waiting-game over with before getting subitem
            GetObjectReadyForAction();

            Point absPoint = Point.Empty;
            
            // Resolved before the point is examined, so an unknown subitem fails before any mouse
            // action.
            WpfSubitemInfo info = FindSubitem(subitem);
            if (info == null)
            {
                throw new SubitemNotFoundException(subitem);
            }

            System.Windows.Point subitemPoint = new System.Windows.Point(pt.X, pt.Y);

            System.Windows.Point absSubitemPoint = CheckPointInSubitem(info, ref subitemPoint);

            Rectangle subitemClippedRect = GetClippedSubitemRect(info);

            //lets get the point this corresponds to on the screen
            absPoint = GetScreenPoint(absSubitemPoint);

            //If the designated subitem is visible in the client area, then just click on it.
            if (!subitemClippedRect.IsEmpty && subitemClippedRect.Contains(absPoint))
            {
                // System.Drawing.Rectangle.Contains excludes the right and bottom edges, so a
                // point on those edges takes the scrolling branch.
                BaseChannelScreen.NClick(clickCount, modifiers, absPoint);
            }
            else //Scroll the subitem into the client area
            {
                // Uses subitemPoint as clamped in place by CheckPointInSubitem.
                absPoint = ScrollIntoView(info, subitemPoint);
                if (!absPoint.IsEmpty)
                {
                    Screen.Get().NClick(clickCount, modifiers, absPoint);
                }
                else
                {
                    //Item was not found in the scrollbars
                    if (!IsScrollSubitem(info))
                        //Item was not visible, and it cannot be scrolled into view, display exception
                        throw new UnableToPerformActionException("No point found for subobject");
                }
            }
        }
        
        /// <summary>
        /// Clicks at the centre of the visible part of the subitem, not of the whole subitem. If
        /// nothing is visible, the subitem is brought into view and the centre of its screen
        /// rectangle is clicked through Screen.Get(). needComeback only reaches the first path.
        /// </summary>
        protected virtual void NClick(int clickCount, MouseModifiers modifiers, Subitem subitem, bool needComeback)
        {
            //Get any waiting-game over with before getting subitem
            GetObjectReadyForAction();
            
            WpfSubitemInfo info = FindSubitem(subitem);
            if (info == null)
            {
                throw new SubitemNotFoundException(subitem);
            }

            Rectangle subitemClippedRect = GetClippedSubitemRect(info); 

            if (subitemClippedRect.Width != 0 && subitemClippedRect.Height != 0)
            {
                Point absPopupPoint = FindSubitemPoint(subitemClippedRect);

                BaseChannelScreen.NClick(clickCount, modifiers, absPopupPoint, needComeback);
            }
            else//Scroll the subitem into the client area
            {
                // The rectangle after the bring-into-view request, in screen coordinates, or
                // Rectangle.Empty when the stored rectangle is empty.
                subitemClippedRect = ScrollIntoView(info);
                if (subitemClippedRect.Width != 0 && subitemClippedRect.Height != 0)
                {
                    Point absPopupPoint = FindSubitemPoint(subitemClippedRect);
                    Screen.Get().NClick(clickCount, modifiers, absPopupPoint);
                }

                else
                {
                    //Item was not found in the scrollbars.
                    if (!IsScrollSubitem(info))
                        //Item was not visible, and it cannot be scrolled into view, display exception
                        throw new UnableToPerformActionException("No point found for subobject");
                }
            }
        }

        /// <summary>
        /// True for WPF or client scroll bar info. Callers use it to let a scroll part that cannot
        /// be shown pass without an exception.
        /// </summary>
        protected virtual bool IsScrollSubitem(SubitemInfo info)
        {
            if (info is WpfScrollSubitemInfo ||
                    info is ClientScrollSubitemInfo)
                return true;
            
            return false;
        }

        /// <summary>
        /// Two-subitem form: true when either end is a scroll part, so a drag with one scroll bar
        /// end does not raise the failure.
        /// </summary>
        protected virtual bool IsScrollSubitem(SubitemInfo info1, SubitemInfo info2)
        {
            if (info1 is WpfScrollSubitemInfo ||
                    info1 is ClientScrollSubitemInfo ||
                    info2 is WpfScrollSubitemInfo ||
                    info2 is ClientScrollSubitemInfo)
                return true;

            return false;
        }

        /// <summary>
        /// SIV_WasCalled_0 caps how often the base readiness step can run before it is reset.
        /// SIV_WasCalled_1 and SIV_WasCalled_2 record that the first or second subitem of a
        /// two-subitem drag has already been scrolled once. Each two-subitem Drag and NClickDrag
        /// clears them when it starts.
        /// </summary>
        protected const int SIV_MaxRetry = 1000;
        protected int SIV_WasCalled_0 = 0;
        protected bool SIV_WasCalled_1 = false;
        protected bool SIV_WasCalled_2 = false;

        /// <summary>
        /// The counter is set back to zero on every return, so a call that starts with it at zero
        /// always runs the base step and returns its result. The SIV_MaxRetry limit therefore only
        /// applies to calls made while another call has not yet returned, and such a skipped call
        /// returns false.
        /// </summary>
        protected override bool GetObjectReadyForAction()
        {
            bool result = false;
            if (SIV_WasCalled_0 < SIV_MaxRetry)
            {
                SIV_WasCalled_0++;
                result = base.GetObjectReadyForAction();
            }
            SIV_WasCalled_0 = 0;
            return result;
        }

        /// <Summary>
        /// Implements IGraphicalGUISubitem.getScreenPoint(MouseModifiers, Subitem)
        /// with modifiers ignored.
        /// </Summary>
        /// <param name="subitem">Subitem type.</param>
        /// <returns></returns>
        public virtual Point GetScreenPoint(Subitem subitem)
        {
            //Get any waiting-game over with before getting subitem
            GetObjectReadyForAction();
     
            // Returns the centre of the visible part of the subitem, bringing it into view first
            // when nothing of it is visible. A scroll part that stays hidden returns Point.Empty,
            // (0,0), instead of raising an exception.
            WpfSubitemInfo info = FindSubitem(subitem);
            if (info == null)
            {
                throw new SubitemNotFoundException(subitem);
            }

            Rectangle subitemClippedRect = GetClippedSubitemRect(info);
 
            if (subitemClippedRect.Width == 0 || subitemClippedRect.Height == 0)
            {
                subitemClippedRect = ScrollIntoView(info);
            }

            if (subitemClippedRect.Width != 0 && subitemClippedRect.Height != 0)
            {
                return FindSubitemPoint(subitemClippedRect);
            }
            else //Item was not visible and cannot be scrolled into view
            {
                if (!IsScrollSubitem(info))
                    //Item was not visible, and it cannot be scrolled into view, display exception
                    throw new UnableToPerformActionException("No point found for subobject");
            }

            return Point.Empty;
        }
        
        /// <Summary>
        /// Implements IGUIGUISubitem.getScreenpoint(MouseModifiers, Subitem, Point).
        /// </Summary>
        /// <param name="subitem">Subitem type.</param>
        /// <param name="pt">Subitem point</param>
        /// <returns></returns>
        public virtual Point GetScreenPoint(Subitem subitem, Point pt)
        {
            // The int casts truncate toward zero, so (12.7, 30.2) becomes (12, 30).
            DPoint p = GetScreenPoint(subitem, new DPoint(pt));
            return new Point((int)p.GetX(), (int)p.GetY());
        }

        /// <Summary>
        /// Implements IGraphicalGUISubitem.getScreenRectangle(Subitem).
        /// </Summary>
        /// <param name="subitem"></param>
        /// <returns></returns>
        public virtual Rectangle GetScreenRectangle(Subitem subitem)
        {
            // Uses the Subitem overload of GetSubitemRect directly, so no automation search or
            // scrolling takes place.
            return RectangleToScreen(GetSubitemRect(subitem));
        }

        /// <Summary>
        /// Implements IGUIGUISubitem.getSubitem(Subitem).
        /// This method is not supported.
        /// </Summary>
        /// <param name="subitem">Subitem type.</param>
        /// <returns></returns>
        public virtual object GetSubitem(Subitem subitem)
        {
            // No object is exposed for a subitem; the result is null for every input.
            return null;
        }

        /// <Summary>
        /// Implements IGUIGUISubitem.Click(MouseModifiers, Subitem, Point)
        /// Click a point relative to a subitem, using a combination of mouse buttons
        /// and keyboard presses.
        /// </Summary>
        /// <param name="modifiers"></param>
        /// <param name="subitem">Subitem to click</param>
        /// <param name="pt">Point relative to menu item</param>
        public void Click(MouseModifiers modifiers, Subitem subitem, Point pt)
        {
            // The System.Drawing.Point overloads convert to DPoint and forward to the DPoint
            // overloads further down, which do the clamping and scrolling.
            Click(modifiers, subitem, new DPoint(pt));
        }

        /// <Summary>
        /// Implements IGUIGUISubitem.Click(Subitem, Point)
        /// </Summary>
        /// <param name="subitem"></param>
        /// <param name="pt"></param>
        public void Click(Subitem subitem, Point pt)
        {
            Click(subitem, new DPoint(pt));
        }
        
        /// <Summary>
        /// Implements IGUIGUISubitem.Click(MouseModifiers, Subitem)
        /// Click subitem, using a combination of mouse buttons
        /// and keyboard presses.
        /// </Summary>
        /// <param name="modifiers"></param>
        /// <param name="subitem">Subitem</param>
        public virtual void Click(MouseModifiers modifiers, Subitem subitem)
        {
            // All the public click overloads here pass false for needComeback.
            NClick(1, modifiers, subitem, false);
        }

        /// <Summary>
        /// Implements IGUIGUISubitem.Click(Subitem)
        /// Click subitem with the left mouse button.
        /// </Summary>
        /// <param name="subitem">Subitem</param>
        public virtual void Click(Subitem subitem)
        {
            Click(MouseModifiers.Left(), subitem);
        }

        /// <Summary>
        /// Implements IGUIGUISubitem.doubleClick(MouseModifiers, Subitem, Point)
        /// Double-click subitem at the specified point, using a combination of mouse buttons
        /// and keyboard presses.
        /// </Summary>
        /// <param name="modifiers"></param>
        /// <param name="subitem"></param>
        /// <param name="pt"></param>
        public void DoubleClick(MouseModifiers modifiers, Subitem subitem, Point pt)
        {
            DoubleClick(modifiers, subitem, new DPoint(pt));
        }

        /// <Summary>
        /// Implements IGUIGUISubitem.doubleClick(Subitem, Point)
        /// </Summary>
        /// <param name="subitem"></param>
        /// <param name="pt"></param>
        public void DoubleClick(Subitem subitem, Point pt)
        {
            DoubleClick(subitem, new DPoint(pt));
        }

        /// <Summary>
        /// Implements IGUIGUISubitem.doubleClick(MouseModifiers, Subitem)
        /// </Summary>
        /// <param name="modifiers"></param>
        /// <param name="subitem"></param>
        public virtual void DoubleClick(MouseModifiers modifiers, Subitem subitem)
        {
            // A double-click is NClick with a count of 2 at the centre of the visible subitem.
            NClick(2, modifiers, subitem, false);
        }

        /// <Summary>
        /// Implements IGUIGUISubitem.doubleClick(Subitem)
        /// </Summary>
        /// <param name="subitem"></param>
        public virtual void DoubleClick(Subitem subitem)
        {
            DoubleClick(MouseModifiers.Left(), subitem);
        }

        /// <Summary>
        /// Implements IGUIGUISubitem.Drag(MouseModifiers, Subitem, Point, Subitem, Point).
        /// </Summary>
        /// <param name="modifiers"></param>
        /// <param name="subitem1"></param>
        /// <param name="pt1"></param>
        /// <param name="subitem2"></param>
        /// <param name="pt2"></param>
        public void Drag(MouseModifiers modifiers, Subitem subitem1, Point pt1, Subitem subitem2, Point pt2)
        {
            Drag(modifiers, subitem1, new DPoint(pt1), subitem2, new DPoint(pt2));
        }

        /// <Summary>
        /// Implements IGUIGUISubitem.Drag(Subitem, Point, Subitem, Point).
        /// </Summary>
        /// <param name="subitem1"></param>
        /// <param name="pt1"></param>
        /// <param name="subitem2"></param>
        /// <param name="pt2"></param>
        public void Drag(Subitem subitem1, Point pt1, Subitem subitem2, Point pt2)
        {
            Drag(subitem1, new DPoint(pt1), subitem2, new DPoint(pt2));
        }

        /// <Summary>
        /// Implements IGUIGUISubitem.drag(MouseModifiers, Subitem, Subitem).
        /// </Summary>
        /// <param name="modifiers"></param>
        /// <param name="subitem1"></param>
        /// <param name="subitem2"></param>
        public virtual void Drag(MouseModifiers modifiers, Subitem subitem1, Subitem subitem2)
        {
            //Get any waiting-game over with before getting subitem
            GetObjectReadyForAction();

            SIV_WasCalled_1 = false;
            SIV_WasCalled_2 = false;

            // Both ends are resolved before any scrolling, so a missing second subitem fails
            // before the view moves.
            WpfSubitemInfo info1 = FindSubitem(subitem1);
            if (info1 == null)
            {
                throw new SubitemNotFoundException(subitem1);
            }

            WpfSubitemInfo info2 = FindSubitem(subitem2);
            if (info2 == null)
            {
                throw new SubitemNotFoundException(subitem2);
            }

            // Each end is measured separately, and the direct drag needs both to have a visible
            // area.
            Rectangle itemRect = GetClippedSubitemRect(info1);
            Rectangle item2Rect = GetClippedSubitemRect(info2);

            // Both flags are cleared when this method starts, so the drag runs here only when both
            // clipped rectangles are visible. FindSubitemPoint on an empty rectangle gives its
            // top-left corner, which is (0,0) for NullRectangle.
            if (itemRect.Width != 0 && itemRect.Height != 0 && item2Rect.Width != 0 && item2Rect.Height != 0 ||
                (SIV_WasCalled_1 && SIV_WasCalled_2))
            {
                // The drag runs from the centre of the first visible part to the centre of the
                // second.
                Point itemPoint = FindSubitemPoint(itemRect);
                Point item2Point = FindSubitemPoint(item2Rect);

                // The proxy itself and PostActionRequest go along with the points.
                // PostActionRequest may be null when none was set.
                BaseChannelScreen.Drag(modifiers, itemPoint, item2Point, this, PostActionRequest);
                return;
            }
            else
            {
                // The first end is brought into view once. The second end is measured again
                // afterwards, because scrolling the first may have moved or hidden it.
                if (itemRect.Width == 0 || itemRect.Height == 0)
                {
                    if (!SIV_WasCalled_1)
                    {
                        SIV_WasCalled_1 = true;
                        itemRect = ScrollIntoView(info1);
                    }
                    item2Rect = GetClippedSubitemRect(info2);
                }
                // The second end is scrolled only if it is still not visible. That may push the
                // first end out again, so both are measured once more below.
                if ((item2Rect.Width == 0) || (item2Rect.Height == 0))
                {
                    if (!SIV_WasCalled_2)
                    {
                        SIV_WasCalled_2 = true;
                        item2Rect = ScrollIntoView(info2);
                    }
                }
                itemRect = GetClippedSubitemRect(info1);
                item2Rect = GetClippedSubitemRect(info2);
                // With both ends visible after scrolling, the drag runs through BaseChannelScreen
                // as before. Otherwise it fails unless either end is a scroll part, in which case
                // the method returns without dragging.
                if (itemRect.Width != 0 && itemRect.Height != 0 &&
                        item2Rect.Width != 0 && item2Rect.Height != 0)
                {
                    Point itemPoint = FindSubitemPoint(itemRect);
                    Point item2Point = FindSubitemPoint(item2Rect);

                    BaseChannelScreen.Drag(modifiers, itemPoint, item2Point, this, PostActionRequest);
                    return;
                }
                else
                    if (!IsScrollSubitem(info1, info2))
                        throw new UnableToPerformActionException("No point found for subobject");
            }
        }

        /// <Summary>
        /// Implements IGUIGUISubitem.drag(Subitem, Subitem).
        /// </Summary>
        /// <param name="subitem1"></param>
        /// <param name="subitem2"></param>
        public virtual void Drag(Subitem subitem1, Subitem subitem2)
        {
            Drag(MouseModifiers.Left(), subitem1, subitem2);
        }

        /// <Summary>
        /// Implements Rational.Test.Ft.Sys.Graphical.Screen.drag(MouseModifiers, Subitem)
        /// </Summary>
        /// <param name="subitem"></param>
        public virtual void Drag(MouseModifiers modifiers, Subitem subitem)
        {
            //Get any waiting-game over with before getting subitem
            GetObjectReadyForAction();

            // Presses on the centre of the subitem and moves two pixels down and right: a
            // rectangle at (100,200) of size 50x30 gives a drag from (124,214) to (126,216). The
            // visible case uses the base class Drag, and the case after scrolling uses
            // Screen.Get().
            WpfSubitemInfo info = FindSubitem(subitem);
            if (info == null)
            {
                throw new SubitemNotFoundException(subitem);
            }

            Rectangle subitemClippedRect = GetClippedSubitemRect(info);

            if (subitemClippedRect.Width != 0 && subitemClippedRect.Height != 0)
            {
                Point itemPoint = FindSubitemPoint(subitemClippedRect);

                //Assume the rect is much bigger than 3x3 pixels.
                base.Drag(modifiers,
                    new Point(subitemClippedRect.Left + subitemClippedRect.Width / 2 - 1, subitemClippedRect.Top + subitemClippedRect.Height / 2 - 1),
                    new Point(subitemClippedRect.Left + subitemClippedRect.Width / 2 + 1, subitemClippedRect.Top + subitemClippedRect.Height / 2 + 1));
            }
            else //Scroll the subitem into the client area
            {
                subitemClippedRect = ScrollIntoView(info);
                if (subitemClippedRect.Width != 0 && subitemClippedRect.Height != 0)
                {
                    Point itemPoint = FindSubitemPoint(subitemClippedRect);

                    // Same small drag around the centre, through Screen.Get() after bringing the
                    // subitem into view.
                    Screen.Get().Drag(modifiers,
                        new Point(subitemClippedRect.Left + subitemClippedRect.Width / 2 - 1, subitemClippedRect.Top + subitemClippedRect.Height / 2 - 1),
                        new Point(subitemClippedRect.Left + subitemClippedRect.Width / 2 + 1, subitemClippedRect.Top + subitemClippedRect.Height / 2 + 1));
                    return;
                }
                else
                {
                    if (!IsScrollSubitem(info))
                        throw new UnableToPerformActionException("No point found for subobject");
                }
            }
        }

        /// <Summary>
        /// Implements IGUIGUISubitem.drag(Subitem)
        /// </Summary>
        /// <param name="subitem"></param>
        public virtual void Drag(Subitem subitem)
        {
            Drag(MouseModifiers.Left(), subitem);
        }

        /// <Summary>
        /// Implements IGUIGUISubitem.dragToScreenPoint(MouseModifiers, Subitem, Point, Point)
        /// </Summary>
        /// <param name="modifiers"></param>
        /// <param name="subitem"></param>
        /// <param name="subitemPt"></param>
        /// <param name="screenPt"></param>
        public void DragToScreenPoint(MouseModifiers modifiers, Subitem subitem, Point subitemPt, Point screenPt)
        {
            DragToScreenPoint(modifiers, subitem, new DPoint(subitemPt), new DPoint(screenPt));
        }

        /// <Summary>
        /// Implements IGUIGUISubitem.dragToScreenPoint(Subitem, Point, Point)
        /// </Summary>
        /// <param name="subitem"></param>
        /// <param name="subitemPt"></param>
        /// <param name="screenPt"></param>
        public void DragToScreenPoint(Subitem subitem, Point subitemPt, Point screenPt)
        {
            DragToScreenPoint(subitem, new DPoint(subitemPt), new DPoint(screenPt));
        }

        /// <Summary>
        /// Implements IGUIGUISubitem.dragToScreenPoint(MouseModifiers, Subitem, Point).
        /// </Summary>
        /// <param name="modifiers"></param>
        /// <param name="subitem"></param>
        /// <param name="screenPt"></param>
        public void DragToScreenPoint(MouseModifiers modifiers, Subitem subitem, Point screenPt)
        {
            DragToScreenPoint(modifiers, subitem, new DPoint(screenPt));
        }

        /// <Summary>
        /// Implements IGUIGUISubitem.dragToScreenPoint(Subitem, Point).
        /// </Summary>
        /// <param name="subitem"></param>
        /// <param name="screenPt"></param>
        public void DragToScreenPoint(Subitem subitem, Point screenPt)
        {
            DragToScreenPoint(subitem, new DPoint(screenPt));
        }

        /// <Summary>
        /// Implements IGUIGUISubitem.hover(Subitem, Point).
        /// </Summary>
        /// <param name="subitem"></param>
        /// <param name="pt"></param>
        public void Hover(Subitem subitem, Point pt)
        {
            Hover(subitem, new DPoint(pt));
        }

        /// <Summary>
        /// Implements IGUIGUISubitem.hover(Subitem).
        /// </Summary>
        /// <param name="subitem"></param>
        public virtual void Hover(Subitem subitem)
        {
            // Hover(subitem) uses a delay of 0.
            Hover(0, subitem);
        }

        /// <Summary>
        /// Implements IGUIGUISubitem.hover(double, Subitem, Point).
        /// </Summary>
        /// <param name="secondDelay"></param>
        /// <param name="subitem"></param>
        /// <param name="pt"></param>
        public void Hover(double secondDelay, Subitem subitem, Point pt)
        {
            Hover(secondDelay, subitem, new DPoint(pt));
        }

        /// <Summary>
        /// Implements IGUIGUISubitem.hover(double, Subitem).
        /// </Summary>
        /// <param name="secondDelay"></param>
        /// <param name="subitem"></param>
        public virtual void Hover(double secondDelay, Subitem subitem)
        {
            GetObjectReadyForAction();

            WpfSubitemInfo info = FindSubitem(subitem);
            if (info == null)
            {
                throw new SubitemNotFoundException(subitem);
            }

            // Hovers at the centre of the visible part, bringing the subitem into view first when
            // nothing of it is visible; secondDelay is passed to BaseChannelScreen.Hover
            // unchanged.
            Rectangle subitemClippedRect = GetClippedSubitemRect(info);

            if (subitemClippedRect.Width == 0 || subitemClippedRect.Height == 0)
            {
                subitemClippedRect = ScrollIntoView(info);
            }

            if (subitemClippedRect.Width != 0 && subitemClippedRect.Height != 0)
            {
                BaseChannelScreen.Hover(secondDelay, new Point(subitemClippedRect.Left + subitemClippedRect.Width / 2,
                    subitemClippedRect.Top + subitemClippedRect.Height / 2));
            }
            else //Item was not visible and cannot be scrolled into view
            {
                if (!IsScrollSubitem(info))
                    throw new UnableToPerformActionException("No point found for subobject");
            }
        }

        /// <Summary>
        /// Implements IGUIGUISubitem.mouseMove(Subitem)
        /// Move mouse pointer to a subitem.
        /// </Summary>
        /// <param name="subitem">Subitem to move the mouse to</param>
        public virtual void MouseMove(Subitem subitem)
        {
            MouseMove(MouseModifiers.Left(), subitem);
        }

        /// <Summary>
        /// IGUIGUISubitem.mouseMove(MouseModifiers, Subitem).
        /// Move mouse pointer to a subitem with the given
        /// mouse buttons and keys down.
        /// </Summary>
        /// <param name="modifiers">The button to move the mouse with</param>
        /// <param name="subitem">The subitem to move the mouse to</param>
        public virtual void MouseMove(MouseModifiers modifiers, Subitem subitem)
        {
            // Moves the pointer to the centre of the visible part of the subitem, bringing it into
            // view first when nothing of it is visible.
            GetObjectReadyForAction();

            WpfSubitemInfo info = FindSubitem(subitem);
            if (info == null)
            {
                throw new SubitemNotFoundException(subitem);
            }

            Rectangle subitemClippedRect = GetClippedSubitemRect(info);

            if (subitemClippedRect.Width == 0 || subitemClippedRect.Height == 0)
            {
                subitemClippedRect = ScrollIntoView(info);
            }

            // The pointer is moved through Screen.Get() before the size check, and again through
            // BaseChannelScreen to the same centre when the rectangle has area.
            Screen.Get().MouseMove(modifiers, new Point(subitemClippedRect.Left + subitemClippedRect.Width / 2,
                subitemClippedRect.Top + subitemClippedRect.Height / 2));

            if (subitemClippedRect.Width != 0 && subitemClippedRect.Height != 0)
            {
                BaseChannelScreen.MouseMove(modifiers, new Point(subitemClippedRect.Left + subitemClippedRect.Width / 2,
                    subitemClippedRect.Top + subitemClippedRect.Height / 2));
            }
            else // Item was not visible and cannot be scrolled into view.
            {
                if (!IsScrollSubitem(info))
                    throw new UnableToPerformActionException("No point found for subobject");
            }
        }

        /// <Summary>
        /// Implements IGUIGUISubitem.mouseMove(Subitem, Point)
        /// </Summary>
        /// <param name="subitem"></param>
        /// <param name="subitemPt"></param>
        public void MouseMove(Subitem subitem, Point subitemPt)
        {
            MouseMove(subitem, new DPoint(subitemPt));
        }

        /// <Summary>
        /// Implements IGUIGUISubitem.mouseMove(MouseModifiers, Subitem, Point).
        /// </Summary>
        /// <param name="modifiers"></param>
        /// <param name="subitem"></param>
        /// <param name="pt"></param>
        public void MouseMove(MouseModifiers modifiers, Subitem subitem, Point pt)
        {
            MouseMove(modifiers, subitem, new DPoint(pt));
        }

        /// <Summary>
        /// Implements IGraphicalGUISubitem.nClick(MouseModifiers, Subitem, Point)
        /// Click at point relative to a subitem.
        /// </Summary>
        /// <param name="clickCount">Number of clicks</param>
        /// <param name="modifiers"></param>
        /// <param name="subitem">Subitem to click</param>
        /// <param name="pt">Point relative to subitem</param>
        public void NClick(int clickCount, MouseModifiers modifiers, Subitem subitem, Point pt)
        {
            NClick(clickCount, modifiers, subitem, new DPoint(pt));
        }

        /// <Summary>
        /// Implements IGraphicalGUISubitem.nClickDrag(MouseModifiers, Subitem, Point, Subitem, Point).
        /// </Summary>
        /// <param name="clickCount"></param>
        /// <param name="modifiers"></param>
        /// <param name="subitem1"></param>
        /// <param name="pt1"></param>
        /// <param name="subitem2"></param>
        /// <param name="pt2"></param>
        public void NClickDrag(int clickCount, MouseModifiers modifiers, Subitem subitem1, Point pt1, Subitem subitem2, Point pt2)
        {
            NClickDrag(clickCount, modifiers, subitem1, new DPoint(pt1), subitem2, new DPoint(pt2));
        }

        /// <Summary>
        /// Implements IGraphicalGUISubitem.nClickDrag(MouseModifiers, Subitem, Subitem).
        /// </Summary>
        /// <param name="clickCount"></param>
        /// <param name="modifiers"></param>
        /// <param name="subitem1"></param>
        /// <param name="subitem2"></param>
        public virtual void NClickDrag(int clickCount, MouseModifiers modifiers, Subitem subitem1, Subitem subitem2)
        {
            //Get any waiting-game over with before getting subitem
            GetObjectReadyForAction();

            SIV_WasCalled_1 = false;
            SIV_WasCalled_2 = false;
      
            // Same visibility checks and one-scroll-per-end sequence as the two-subitem Drag, with
            // clickCount passed on. The visible case goes through BaseChannelScreen with this
            // proxy and PostActionRequest, and the case after scrolling through Screen.Get()
            // without them.
            WpfSubitemInfo info1 = FindSubitem(subitem1);
            if (info1 == null)
            {
                throw new SubitemNotFoundException(subitem1);
            }

            WpfSubitemInfo info2 = FindSubitem(subitem2);
            if (info2 == null)
            {
                throw new SubitemNotFoundException(subitem2);
            }

            Rectangle itemRect = GetClippedSubitemRect(info1);
            Rectangle item2Rect = GetClippedSubitemRect(info2);

            if (itemRect.Width != 0 && itemRect.Height != 0 && item2Rect.Width != 0 && item2Rect.Height != 0 ||
                (SIV_WasCalled_1 && SIV_WasCalled_2))
            {
                Point itemPoint = FindSubitemPoint(itemRect);
                Point item2Point = FindSubitemPoint(item2Rect);
 
               BaseChannelScreen.NClickDrag(clickCount, modifiers, itemPoint, item2Point, this, PostActionRequest);
                return;
            }
            else//Scroll the subitem into the client area
            {
                if (itemRect.Width == 0 || itemRect.Height == 0)
                {
                    if (!SIV_WasCalled_1)
                    {
                        SIV_WasCalled_1 = true;
                        itemRect = ScrollIntoView(info1);
                    }
                    // Measured again because scrolling the first end can move the second.
                    item2Rect = GetClippedSubitemRect(info2);
                }
                if ((item2Rect.Width == 0) || (item2Rect.Height == 0))
                {
                    if (!SIV_WasCalled_2)
                    {
                        SIV_WasCalled_2 = true;
                        item2Rect = ScrollIntoView(info2);
                    }
                }
                itemRect = GetClippedSubitemRect(info1);
                item2Rect = GetClippedSubitemRect(info2);
                if (itemRect.Width != 0 && itemRect.Height != 0 &&
                        item2Rect.Width != 0 && item2Rect.Height != 0)
                {
                    Point itemPoint = FindSubitemPoint(itemRect);
                    Point item2Point = FindSubitemPoint(item2Rect);

                    Screen.Get().NClickDrag(clickCount, modifiers, itemPoint, item2Point);
                    return;
                }
                else
                {
                    if (!IsScrollSubitem(info1, info2))
                        throw new UnableToPerformActionException("No point found for subobject");
                }
            }
        }

        /// <Summary>
        /// Implements IGraphicalGUISubitem.nClickDragToScreenPoint(MouseModifiers, Subitem, Point, Point)
        /// </Summary>
        /// <param name="clickCount"></param>
        /// <param name="modifiers"></param>
        /// <param name="subitem"></param>
        /// <param name="subitemPt"></param>
        /// <param name="screenPt"></param>
        public void NClickDragToScreenPoint(int clickCount, MouseModifiers modifiers, Subitem subitem, Point subitemPt, Point screenPt)
        {
            NClickDragToScreenPoint(clickCount, modifiers, subitem, new DPoint(subitemPt), new DPoint(screenPt));
        }

        /// <Summary>
        /// Implements IGraphicalGUISubitem.nClickDragToScreenPoint(MouseModifiers, Subitem, Point).
        /// </Summary>
        /// <param name="clickCount"></param>
        /// <param name="modifiers"></param>
        /// <param name="subitem"></param>
        /// <param name="screenPt"></param>
        public void NClickDragToScreenPoint(int clickCount, MouseModifiers modifiers, Subitem subitem, Point screenPt)
        {
            NClickDragToScreenPoint(clickCount, modifiers, subitem, new DPoint(screenPt));
        }

        /// <Summary>
        /// Implements IGraphicalGUISubitem.click(Subitem, Point)
        /// </Summary>
        /// <param name="subitem"></param>
        /// <param name="pt"></param>
        public virtual void Click(Subitem subitem, DPoint pt)
        {
            // Left-button click at pt relative to the subitem.
            Click(MouseModifiers.Left(), subitem, pt);
        }

        /// <Summary>
        /// Implements IGraphicalGUISubitem.click(MouseModifiers, Subitem, Point)
        /// </Summary>
        /// <param name="modifiers"></param>
        /// <param name="subitem"></param>
        /// <param name="pt"></param>
        public virtual void Click(MouseModifiers modifiers, Subitem subitem, DPoint pt)
        {
            // The protected NClick does the clamping, clipping and scrolling.
            NClick(1, modifiers, subitem, pt, false);
        }

        /// <Summary>
        /// Implements IGraphicalGUISubitem.doubleClick(Subitem, Point)
        /// </Summary>
        /// <param name="subitem"></param>
        /// <param name="pt"></param>
        public virtual void DoubleClick(Subitem subitem, DPoint pt)
        {
            DoubleClick(MouseModifiers.Left(), subitem, pt);
        }

        /// <Summary>
        /// Implements IGraphicalGUISubitem.doubleClick()
        /// </Summary>
        /// <param name="modifiers"></param>
        /// <param name="subitem"></param>
        /// <param name="pt"></param>
        public virtual void DoubleClick(MouseModifiers modifiers, Subitem subitem, DPoint pt)
        {
            NClick(2, modifiers, subitem, pt, false);
        }

        /// <Summary>
        /// Implements IGraphicalGUISubitem.nClick(int, MouseModifiers, Subitem, Point)
        /// </Summary>
        /// <param name="clickCount"></param>
        /// <param name="modifiers"></param>
        /// <param name="subitem"></param>
        /// <param name="pt"></param>
        public virtual void NClick(int clickCount, MouseModifiers modifiers, Subitem subitem, DPoint pt)
        {
            NClick(clickCount, modifiers, subitem, pt, false);
        }

        /// <Summary>
        /// Implements IGraphicalGUISubitem.drag(Subitem, Point, Subitem, Point).
        /// </Summary>
        /// <param name="subitem1"></param>
        /// <param name="pt1"></param>
        /// <param name="subitem2"></param>
        /// <param name="pt2"></param>
        public virtual void Drag(Subitem subitem1, DPoint pt1, Subitem subitem2, DPoint pt2)
        {
            Drag(MouseModifiers.Left(), subitem1, pt1, subitem2, pt2);
        }

        /// <Summary>
        /// Implements IGraphicalGUISubitem.drag(MouseModifiers, Subitem, Point, Subitem, Point).
        /// </Summary>
        /// <param name="modifiers"></param>
        /// <param name="subitem1"></param>
        /// <param name="dpt1"></param>
        /// <param name="subitem2"></param>
        /// <param name="dpt2"></param>
        public virtual void Drag(MouseModifiers modifiers, Subitem subitem1, DPoint dpt1, Subitem subitem2, DPoint dpt2)
        {
            //Get any waiting-game over with before getting subitem
            GetObjectReadyForAction();

            SIV_WasCalled_1 = false;
            SIV_WasCalled_2 = false;

            // The DPoint offsets become WPF points so CheckPointInSubitem can clamp them in place.
            // The clamped values are what the ScrollIntoView calls below receive.
            System.Windows.Point pt1 = new System.Windows.Point(dpt1.X, dpt1.Y);
            System.Windows.Point pt2 = new System.Windows.Point(dpt2.X, dpt2.Y);

            WpfSubitemInfo info1 = FindSubitem(subitem1);
            if (info1 == null)
            {
                throw new SubitemNotFoundException(subitem1);
            }

            WpfSubitemInfo info2 = FindSubitem(subitem2);
            if (info2 == null)
            {
                throw new SubitemNotFoundException(subitem2);
            }

            // Example: subitem1 at (10,40) of size 80x20 with dpt1 (100,5) makes pt1 (79,5) and
            // the control point (89,45), which GetScreenPoint then turns into a screen point.
            System.Windows.Point absSubitemPoint1 = CheckPointInSubitem(info1, ref pt1);
            System.Windows.Point absSubitemPoint2 = CheckPointInSubitem(info2, ref pt2);

            Rectangle itemSubitemClippedRect = GetClippedSubitemRect(info1);
            Rectangle item2SubitemClippedRect = GetClippedSubitemRect(info2);

            Point point1 = GetScreenPoint(absSubitemPoint1);
            Point point2 = GetScreenPoint(absSubitemPoint2);

            // The drag runs without scrolling only when each end's screen point lies in that end's
            // visible rectangle.
            if (!itemSubitemClippedRect.IsEmpty && itemSubitemClippedRect.Contains(point1) && 
                !item2SubitemClippedRect.IsEmpty && item2SubitemClippedRect.Contains(point2)
                || (SIV_WasCalled_1 && SIV_WasCalled_2))
            {
                // Unlike the two-subitem drag without points, this call passes no proxy and no
                // PostActionRequest.
                BaseChannelScreen.Drag(modifiers, point1, point2);
                return;
            }
            else //Scroll the subitem into the client area
            {
                // The first end is scrolled when its visible rectangle has no area or misses its
                // point. ScrollIntoView(info, pt) returns the point's screen position after
                // scrolling, or Point.Empty when the point falls outside the subitem.
                if ((itemSubitemClippedRect.Width == 0) || (itemSubitemClippedRect.Height == 0) ||
                    !itemSubitemClippedRect.Contains(point1))
                {
                    if (!SIV_WasCalled_1)
                    {
                        SIV_WasCalled_1 = true;
                        point1 = ScrollIntoView(info1, pt1);
                    }
                    
                    if (point1.IsEmpty && !IsScrollSubitem(info1))
                        throw new UnableToPerformActionException("No point found for subobject");

                    // The second end's rectangle and point are recomputed after the first scroll,
                    // which may have moved it.
                    item2SubitemClippedRect = GetClippedSubitemRect(info2);

                    absSubitemPoint2 = CheckPointInSubitem(info2, ref pt2);
                    point2 = GetScreenPoint(absSubitemPoint2);
                }

                if ((item2SubitemClippedRect.Width == 0) || (item2SubitemClippedRect.Height == 0) ||
                    !item2SubitemClippedRect.Contains(point2))
                {
                    if (!SIV_WasCalled_2)
                    {
                        SIV_WasCalled_2 = true;
                        point2 = ScrollIntoView(info2, pt2);
                    }
                    if (point2.IsEmpty && !IsScrollSubitem(info2))
                        throw new UnableToPerformActionException("No point found for subobject");
                }

                // Both ends are measured and converted again. The drag happens only if both points
                // now fall in their visible rectangles; otherwise it fails unless either end is a
                // scroll part.
                itemSubitemClippedRect = GetClippedSubitemRect(info1);
                item2SubitemClippedRect = GetClippedSubitemRect(info2);
                if (itemSubitemClippedRect.Width != 0 && itemSubitemClippedRect.Height != 0 &&
                        item2SubitemClippedRect.Width != 0 && item2SubitemClippedRect.Height != 0)
                {
                    absSubitemPoint1 = CheckPointInSubitem(info1, ref pt1);
                    absSubitemPoint2 = CheckPointInSubitem(info2, ref pt2);

                    point1 = GetScreenPoint(absSubitemPoint1);
                    point2 = GetScreenPoint(absSubitemPoint2);

                    if (!itemSubitemClippedRect.IsEmpty && itemSubitemClippedRect.Contains(point1) && 
                        !item2SubitemClippedRect.IsEmpty && item2SubitemClippedRect.Contains(point2))
                    {
                        BaseChannelScreen.Drag(modifiers, point1, point2);
                        return;
                    }

                    if (!IsScrollSubitem(info1, info2))
                        throw new UnableToPerformActionException("No point found for subobject");
                }
                else
                    if (!IsScrollSubitem(info1, info2))
                        throw new UnableToPerformActionException("No point found for subobject");
            }
        }

        /// <Summary>
        /// Implements IGraphicalGUISubitem.nClickDrag(MouseModifiers, Subitem, Point, Subitem, Point).
        /// </Summary>
        /// <param name="clickCount"></param>
        /// <param name="modifiers"></param>
        /// <param name="subitem1"></param>
        /// <param name="dpt1"></param>
        /// <param name="subitem2"></param>
        /// <param name="dpt2"></param>
        public virtual void NClickDrag(int clickCount, MouseModifiers modifiers, Subitem subitem1, DPoint dpt1, Subitem subitem2, DPoint dpt2)
        {
            //Get any waiting-game over with before getting subitem
            GetObjectReadyForAction();

            SIV_WasCalled_1 = false;
            SIV_WasCalled_2 = false;

            // Follows the same steps as the two-point Drag overload, with clickCount passed on.
            // The visible case uses BaseChannelScreen.NClickDrag, and the case after scrolling
            // uses Screen.Get().NClickDrag.
            System.Windows.Point pt1 = new System.Windows.Point(dpt1.X, dpt1.Y);
            System.Windows.Point pt2 = new System.Windows.Point(dpt2.X, dpt2.Y);

            WpfSubitemInfo info1 = FindSubitem(subitem1);
            if (info1 == null)
            {
                throw new SubitemNotFoundException(subitem1);
            }

            WpfSubitemInfo info2 = FindSubitem(subitem2);
            if (info2 == null)
            {
                throw new SubitemNotFoundException(subitem2);
            }


            System.Windows.Point absSubitemPoint1 = CheckPointInSubitem(info1, ref pt1);
            System.Windows.Point absSubitemPoint2 = CheckPointInSubitem(info2, ref pt2);

            Rectangle itemSubitemClippedRect = GetClippedSubitemRect(info1);
            Rectangle item2SubitemClippedRect = GetClippedSubitemRect(info2);

            Point point1 = Point.Empty;
            Point point2 = Point.Empty;

            point1 = GetScreenPoint(absSubitemPoint1);
            point2 = GetScreenPoint(absSubitemPoint2);

            if (!itemSubitemClippedRect.IsEmpty && itemSubitemClippedRect.Contains(point1) && 
                !item2SubitemClippedRect.IsEmpty && item2SubitemClippedRect.Contains(point2)
                || (SIV_WasCalled_1 && SIV_WasCalled_2))
            {
                BaseChannelScreen.NClickDrag(clickCount, modifiers, point1, point2);
                return;
            }
            else //Scroll the subitem into the client area
            {
                if ((itemSubitemClippedRect.Width == 0) || (itemSubitemClippedRect.Height == 0) ||
                    !itemSubitemClippedRect.Contains(point1))
                {
                    if (!SIV_WasCalled_1)
                    {
                        SIV_WasCalled_1 = true;
                        // ScrollIntoView receives the clamped offset inside the subitem, not a
                        // screen point.
                        point1 = ScrollIntoView(info1, pt1);
                    }

                    if (point1.IsEmpty && !IsScrollSubitem(info1))
                        throw new UnableToPerformActionException("No point found for subobject");

                    // The second end is measured after the first scroll, as in Drag.
                    item2SubitemClippedRect = GetClippedSubitemRect(info2);

                    absSubitemPoint2 = CheckPointInSubitem(info2, ref pt2);
                    point2 = GetScreenPoint(absSubitemPoint2);
                }

                if ((item2SubitemClippedRect.Width == 0) || (item2SubitemClippedRect.Height == 0) ||
                    !item2SubitemClippedRect.Contains(point2))
                {
                    if (!SIV_WasCalled_2)
                    {
                        SIV_WasCalled_2 = true;

                        point2 = ScrollIntoView(info2, pt2);
                    }

                    if (point2.IsEmpty && !IsScrollSubitem(info2))
                        throw new UnableToPerformActionException("No point found for subobject");
                }

                itemSubitemClippedRect = GetClippedSubitemRect(info1);
                item2SubitemClippedRect = GetClippedSubitemRect(info2);
                if (itemSubitemClippedRect.Width != 0 && itemSubitemClippedRect.Height != 0 &&
                        item2SubitemClippedRect.Width != 0 && item2SubitemClippedRect.Height != 0)
                {
                    // Clamped again against the rectangles as they are after scrolling.
                    absSubitemPoint1 = CheckPointInSubitem(info1, ref pt1);
                    absSubitemPoint2 = CheckPointInSubitem(info2, ref pt2);

                    point1 = GetScreenPoint(absSubitemPoint1);
                    point2 = GetScreenPoint(absSubitemPoint2);

                    if (!itemSubitemClippedRect.IsEmpty && itemSubitemClippedRect.Contains(point1) && 
                            !item2SubitemClippedRect.IsEmpty && item2SubitemClippedRect.Contains(point2))
                    {
                        // After scrolling, the click-drag goes through Screen.Get() instead of
                        // BaseChannelScreen.
                        Screen.Get().NClickDrag(clickCount, modifiers, point1, point2);
                        return;
                    }
                    if (!IsScrollSubitem(info1, info2))
                        throw new UnableToPerformActionException("No point found for subobject");

                }
                else
                    if (!IsScrollSubitem(info1, info2))
                        throw new UnableToPerformActionException("No point found for subobject");
            }
        }

        ///<Summary>
        ///Implements IGraphicalGUISubitem.dragToScreenPoint(Subitem, Point, Point).
        ///</Summary>
        public virtual void DragToScreenPoint(Subitem subitem, DPoint subitemPt, DPoint screenPt)
        {
            DragToScreenPoint(MouseModifiers.Left(), subitem, subitemPt, screenPt);
        }

        ///<Summary>
        ///Implements IGraphicalGUISubitem.dragToScreenPoint(Subitem, Point).
        ///</Summary>
        public virtual void DragToScreenPoint(Subitem subitem, DPoint screenPt)
        {
            DragToScreenPoint(MouseModifiers.Left(), subitem, screenPt);
        }

        ///<Summary>
        ///Implements IGraphicalGUISubitem.dragToScreenPoint(MouseModifiers, Subitem, Point).
        ///</Summary>
        public virtual void DragToScreenPoint(MouseModifiers modifiers, Subitem subitem, DPoint dscreenPt)
        {
            //Get any waiting-game over with before getting subitem
            GetObjectReadyForAction();

            // Drags from the centre of the visible part of the subitem to screenPt, bringing the
            // subitem into view once if nothing of it is visible.
            WpfSubitemInfo info = FindSubitem(subitem);

            if (info == null)
            {
                throw new SubitemNotFoundException(subitem);
            }

            Point screenPt = dscreenPt.GetPoint();

            Rectangle subitemClippedRect = GetClippedSubitemRect(info);

            if (subitemClippedRect.Width == 0 || subitemClippedRect.Height == 0)
            {
                subitemClippedRect = ScrollIntoView(info);
            }

            // Point.IsEmpty is true for (0,0), so a target at the screen origin is handled like a
            // missing target and no drag is made.
            if (subitemClippedRect.Width != 0 && subitemClippedRect.Height != 0 && !screenPt.IsEmpty)
            {
                Point itemPoint = FindSubitemPoint(subitemClippedRect);
                BaseChannelScreen.DragToScreenPoint(modifiers, itemPoint, screenPt);
            }
            else //Item was not visible and cannot be scrolled into view.
            {
                if (!IsScrollSubitem(info))
                    throw new UnableToPerformActionException("No point found for subobject");
            }
        }

        ///<Summary>
        ///Implements IGraphicalGUISubitem.dragToScreenPoint(MouseModifiers, Subitem, Point, Point).
        ///</Summary>
        public virtual void DragToScreenPoint(MouseModifiers modifiers, Subitem subitem, DPoint dsubitemPt, DPoint dscreenPt)
        {
            //Get any waiting-game over with before getting subitem
            GetObjectReadyForAction();

            // Drags from subitemPt, relative to the subitem and clamped into it, to screenPt. When
            // the clamped point is visible, the drag goes through BaseChannelScreen. Otherwise the
            // control is scrolled to the point and Screen.Get() drags, provided both points are
            // non-empty.
            Point screenPt = dscreenPt.GetPoint();

            System.Windows.Point subitemPt = new System.Windows.Point(dsubitemPt.X, dsubitemPt.Y);
            
            WpfSubitemInfo info = FindSubitem(subitem);
            if (info == null)
            {
                throw new SubitemNotFoundException(subitem);
            }
    
            System.Windows.Point absSubitemPoint = CheckPointInSubitem(info, ref subitemPt);

            Rectangle subitemClippedRect = GetClippedSubitemRect(info);

            Point point = GetScreenPoint(absSubitemPoint);

            if (!subitemClippedRect.IsEmpty && subitemClippedRect.Contains(point))
            {
                BaseChannelScreen.DragToScreenPoint(modifiers, point, screenPt);
            }
            else //Scroll the subitem into the client area
            {
                // The screen position of the clamped point after scrolling, or Point.Empty if the
                // point is outside the subitem.
                point = ScrollIntoView(info, subitemPt);
                if (!point.IsEmpty && !screenPt.IsEmpty)
                {
                    Screen.Get().DragToScreenPoint(modifiers, point, screenPt);
                }
                else
                {
                    if (!IsScrollSubitem(info))
                        throw new UnableToPerformActionException("No point found for subobject");
                }
            }
        }

        ///<Summary>
        ///Implements IGraphicalGUISubitem.nClickDragToScreenPoint(MouseModifiers, Subitem, Point).
        ///</Summary>
        public virtual void NClickDragToScreenPoint(int clickCount, MouseModifiers modifiers, Subitem subitem, DPoint dscreenPt)
        {
            //Get any waiting-game over with before getting subitem
            GetObjectReadyForAction();
       
            // Same as the DragToScreenPoint overload without a subitem point, with clickCount
            // passed to NClickDragToScreenPoint.
            Point screenPt = dscreenPt.GetPoint();

            WpfSubitemInfo info = FindSubitem(subitem);

            if (info == null)
            {
                throw new SubitemNotFoundException(subitem);
            }

            Rectangle subitemClippedRect = GetClippedSubitemRect(info);

            if (subitemClippedRect.Width == 0 || subitemClippedRect.Height == 0)
            {
                subitemClippedRect = ScrollIntoView(info);
            }

            if (subitemClippedRect.Width != 0 && subitemClippedRect.Height != 0 && !screenPt.IsEmpty)
            {
                Point itemPoint = FindSubitemPoint(subitemClippedRect);
                BaseChannelScreen.NClickDragToScreenPoint(clickCount, modifiers, itemPoint, screenPt);
            }
            else//Item was not visible and cannot be scrolled into view.
            {
                if (!IsScrollSubitem(info))
                    throw new UnableToPerformActionException("No point found for subobject");
            }
        }

        ///<Summary>
        ///Implements IGraphicalGUISubitem.nClickDragToScreenPoint(MouseModifiers, Subitem, Point, Point).
        ///</Summary>
        public virtual void NClickDragToScreenPoint(int clickCount, MouseModifiers modifiers, Subitem subitem, DPoint dsubitemPt, DPoint dscreenPt)
        {
            //Get any waiting-game over with before getting subitem
            GetObjectReadyForAction();

            // Clamps dsubitemPt into the subitem, then click-drags directly when the point is
            // visible, or after ScrollIntoView(info, subitemPt) otherwise.
            Point screenPt = dscreenPt.GetPoint();

            System.Windows.Point subitemPt = new System.Windows.Point(dsubitemPt.X, dsubitemPt.Y);

            WpfSubitemInfo info = FindSubitem(subitem);
            if (info == null)
            {
                throw new SubitemNotFoundException(subitem);
            }
            
            System.Windows.Point absSubitemPoint = CheckPointInSubitem(info, ref subitemPt);

            Rectangle subitemClippedRect = GetClippedSubitemRect(info);

            Point point = GetScreenPoint(absSubitemPoint);

            if (!subitemClippedRect.IsEmpty && subitemClippedRect.Contains(point))
            {
                BaseChannelScreen.NClickDragToScreenPoint(clickCount, modifiers, point, screenPt);
            }
            else //Scroll the subitem into the client area
            {
                point = ScrollIntoView(info, subitemPt);
                if (!point.IsEmpty && !screenPt.IsEmpty)
                {
                    Screen.Get().NClickDragToScreenPoint(clickCount, modifiers, point, screenPt);
                }
                else
                {
                    if (!IsScrollSubitem(info))
                        throw new UnableToPerformActionException("No point found for subobject");
                }
            }
        }

        /// <Summary>
        /// Implements IGraphicalGUISubitem.mouseMove(Subitem, Point)
        /// </Summary>
        /// <param name="subitem"></param>
        /// <param name="subitemPt"></param>
        public virtual void MouseMove(Subitem subitem, DPoint subitemPt)
        {
            MouseMove(MouseModifiers.Left(), subitem, subitemPt);
        }

        /// <Summary>
        /// Implements IGraphicalGUISubitem.mouseMove(MouseModifiers, Subitem, Point).
        /// </Summary>
        /// <param name="modifiers"></param>
        /// <param name="subitem"></param>
        /// <param name="dpt"></param>
        public virtual void MouseMove(MouseModifiers modifiers, Subitem subitem, DPoint dpt)
        {
            //Get any waiting-game over with before getting subitem
            GetObjectReadyForAction();

            // Moves to a point relative to the subitem, clamped into it. When the point is not in
            // the visible rectangle, the control is scrolled to it and the move goes through
            // Screen.Get().
            System.Windows.Point pt = new System.Windows.Point(dpt.X, dpt.Y);

            WpfSubitemInfo info = FindSubitem(subitem);

            if (info == null)
            {
                throw new SubitemNotFoundException(subitem);
            }
            
            System.Windows.Point absSubitemPoint = CheckPointInSubitem(info, ref pt);

            Rectangle subitemClippedRect = GetClippedSubitemRect(info);

            Point point = GetScreenPoint(absSubitemPoint);

            if (!subitemClippedRect.IsEmpty && subitemClippedRect.Contains(point))
            {
                BaseChannelScreen.MouseMove(modifiers, point);
            }
            else //Scroll the subitem into the client area
            {
                point = ScrollIntoView(info, pt);
                if (!point.IsEmpty)
                {
                    Screen.Get().MouseMove(modifiers, point);
                }
                else
                {
                    if (!IsScrollSubitem(info))
                        throw new UnableToPerformActionException("No point found for subobject");
                }
            }
        }

        /// <Summary>
        /// Implements IGraphicalGUISubitem.hover(double, Subitem, Point).
        /// </Summary>
        /// <param name="secondDelay"></param>
        /// <param name="subitem"></param>
        /// <param name="dpt"></param>
        public virtual void Hover(double secondDelay, Subitem subitem, DPoint dpt)
        {
            //Get any waiting-game over with before getting subitem
            GetObjectReadyForAction();

            // Same steps as MouseMove with a point, ending in a hover of secondDelay at the
            // clamped point.
            System.Windows.Point pt = new System.Windows.Point(dpt.X, dpt.Y);

            WpfSubitemInfo info = FindSubitem(subitem);

            if (info == null)
            {
                throw new SubitemNotFoundException(subitem);
            }

            System.Windows.Point absSubitemPoint = CheckPointInSubitem(info, ref pt);
            
            Rectangle subitemClippedRect = GetClippedSubitemRect(info);
            
            Point point = GetScreenPoint(absSubitemPoint);

            if (!subitemClippedRect.IsEmpty && subitemClippedRect.Contains(point))
            {
                // Visible point: the hover goes straight through BaseChannelScreen without
                // scrolling.
                BaseChannelScreen.Hover(secondDelay, point);
            }
            else //Scroll the subitem into the client area
            {
                point = ScrollIntoView(info, pt);
                if (!point.IsEmpty)
                {
                    Screen.Get().Hover(secondDelay, point);
                }
                else
                {
                    if (!IsScrollSubitem(info))
                        throw new UnableToPerformActionException("No point found for subobject");
                }
            }
        }

        /// <Summary>
        /// Implements IGraphicalGUISubitem.hover(Subitem, Point).
        /// </Summary>
        /// <param name="subitem"></param>
        /// <param name="pt"></param>
        public virtual void Hover(Subitem subitem, DPoint pt)
        {
            // Hover at a point with a delay of 0.
            Hover(0, subitem, pt);
        }

        /// <Summary>
        /// Implements IGraphicalGUISubitem.getScreenPoint(Subitem, Point).
        /// </Summary>
        /// <param name="subitem"></param>
        /// <param name="pt"></param>
        /// <returns></returns>
        public DPoint GetScreenPoint(Subitem subitem, DPoint pt)
        {
           // pt is converted from the control's coordinates to the screen with
           // UIElement.PointToScreen. Example: pt (10,20) on an untransformed control whose
           // top-left is at screen (400,300) gives (410,320).
           System.Windows.Point saved = ((System.Windows.UIElement)theTestObject).PointToScreen (WpfConverter.GetWpfPoint(pt));
            return new DPoint(saved.X, saved.Y);
        }
    }
}
