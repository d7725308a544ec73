/*
 * Records and replays mouse actions on a SplitContainer. While recording, ProcessMouseEvent clears
 * currentMethod and then passes each event either to the inherited pre-down handling or to
 * ProcessPostUpMouseEvent. ProcessPostUpMouseEvent sorts the gesture into a multi-click, a double
 * click or a drag, builds the argument list, and records it only if currentMethod has been set.
 * During playback, FindSubitem turns an Index into a panel and a Position into a clamped splitter
 * distance. Drag then moves the splitter from its bar centre to a screen point derived from that
 * distance. Most other subitem-based actions throw UnsupportedMethodException.
 */
namespace Rational.Test.Ft.Domain.Net
{
    using System;
    using Collections = System.Collections;
    using System.Windows.Forms;
    using System.Drawing;
    
    using Rational.Test.Ft.Domain;
    using Rational.Test.Ft;
    using Rational.Test.Ft.Sys.Graphical;
    using Rational.Test.Ft.Util;
    using Rational.Test.Ft.Sys;
    using Rational.Test.Ft.Vp;
    using Rational.Test.Ft.Script;
    using Action = Rational.Test.Ft.Script.Action;
    using Screen = Rational.Test.Ft.Sys.Graphical.Screen;
    using Point = System.Drawing.Point;
    
    /// <summary>proxy for SplitContainer</summary>
	
    public class SplitContainerProxy : ControlWithSubobjectsProxy
    {
        /// <summary>
        /// Name of the pseudo-property that reports splitter orientation as 0 (Horizontal) or 1
        /// (Vertical).
        /// </summary>
        protected const String ORIENTATIONPROPERTY = ".orientation";

        /// <summary>
        /// These values mirror the order of Orientation, so the casts to int in FindSubitem compare
        /// correctly against them.
        /// </summary>
        protected const int Horizontal = 0;
        protected const int Vertical = 1;

        /// <summary>
        /// No type-specific field is kept. Every member casts theTestObject to SplitContainer or
        /// Control again on each use, so each of those calls throws when the wrapped object is not
        /// a SplitContainer.
        /// </summary>
        public SplitContainerProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) 
            : base(domain, channel, theTestObject)
        {

        }

        public override String GetDescriptiveName()
        {
            String result = null;
         
            result = ((Control)theTestObject).Name;
         
            if (result == null || result.Length == 0)
            {
                result = base.GetDescriptiveName();
            }
         
            // Falls back to the base name when the control has no Name, then limits the identifier
            // to 128 characters.
            return ProxyUtilities.GetIdentifier(result, 128);
        }

        public override String GetRole()
        {
            return "SplitPane";
        }

        public override System.Collections.Hashtable GetTestDataTypes()
        {
            // No data verification types are offered for split panels.
            System.Collections.Hashtable result = new HashtableEx();
            return result;
        }

        /// <summary>
        /// Only the exact, case-sensitive name ".orientation" is handled here and returns a boxed
        /// int. Any other name, including a differently cased one, goes to the base proxy.
        /// </summary>
        public override object GetProperty(String propertyName)
        {
            object result = null;
         
            if(propertyName == ORIENTATIONPROPERTY)
            {
                 result = GetSplitterOrientation();
            }
            else
            {
                result = base.GetProperty(propertyName);
            }
         
            return result;
        }

        /// <summary>
        /// Any orientation other than Vertical reports Horizontal, so callers only ever see the
        /// values 0 and 1.
        /// </summary>
        private int GetSplitterOrientation()
        {
            return ((SplitContainer)theTestObject).Orientation == Orientation.Vertical ? Vertical : Horizontal;
        }

        public override void ProcessMouseEvent(IMouseActionInfo action)
        {
            if (FtDebug.DEBUG) debug.Verbose("Process Mouse Event: event=" + action.GetEventState());
         
            // Clear target method specification (used to specify special action methods)
            currentMethod = null;
         
            // Event state 1 handles a single-click press and state 4 handles the release of a
            // multi-click or drag; other states are ignored.
            switch(action.GetEventState())
            {
                // Multi-click presses in state 1 are ignored here; the release in state 4 is what
                // records them.
                case 1:                
                    if(action.GetClickCount() == 1) ProcessPreDownMouseEvent(action);
                    break;
            
                case 4:                
                    // A release with click count 1 and no drag does nothing here, so a plain
                    // single click is recorded only through the press handled in state 1.
                    if(action.GetClickCount() != 1 || action.IsDrag()) 	ProcessPostUpMouseEvent(action);
                    break;
            }
         
        }

        protected override Collections.ArrayList GetActionArgs(Point point)
        {
            Collections.ArrayList result = new Collections.ArrayList(3);

            // The container's screen rectangle is used only to offset points that fall in panel 1.
            Rectangle splitContainerScreenRect = GetScreenRectangle();

            Subitem panelSubitem = null;
            Point panelPoint = Point.Empty;

            Control panel1 = ((SplitContainer)theTestObject).Panel1;
            Control panel2 = ((SplitContainer)theTestObject).Panel2;

            // Panel 2 is converted through panel1's coordinate mapping, so its rectangle depends
            // on panel1's position.
            Rectangle panel1Rect = panel1.RectangleToScreen(panel1.Bounds);
            Rectangle panel2Rect = panel1.RectangleToScreen(panel2.Bounds);

            Point clientpoint = new Point(point.X - splitContainerScreenRect.Left, point.Y - splitContainerScreenRect.Top);

            // For panel 1 the point is made relative to the container, while for panel 2 it is
            // made client-relative to the panel itself.
            if (panel1Rect.Contains(point))
            {
                // Panel 1 is tested first, so a point inside both rectangles is assigned to panel
                // 1. Example: container top-left at screen (100,50) and a click at (130,70) give
                // Index(1) with point (30,20).
                panelSubitem = new Index(1);
                panelPoint.X = point.X - splitContainerScreenRect.Left;
                panelPoint.Y = point.Y - splitContainerScreenRect.Top;
            }
            else if (panel2Rect.Contains(point))
            {
                Point pt = panel2.PointToClient(point);
                panelSubitem = new Index(2);
                panelPoint.X = pt.X;
                panelPoint.Y = pt.Y;
            }

            // When the point lies in neither panel, a null subitem and an empty point are still
            // added, so the list always has two entries.
            result.Add(panelSubitem);
            result.Add(panelPoint);

            return result;
        }

        /// <summary>
        /// The rectangle returned for a panel is its Bounds, in the container's client coordinates
        /// rather than screen coordinates. Any other SubitemInfo kind is left to the base proxy.
        /// </summary>
        public override Rectangle GetSubitemRect(SubitemInfo info)
        {
            Rectangle result = Rectangle.Empty;
            
            if(info is PanelSubitemInfo)
            {
                PanelSubitemInfo panelInfo = (PanelSubitemInfo)info;
                
                // Indices other than 1 and 2 yield an empty rectangle.
                if (panelInfo.GetIndex() == 1)
                    result = ((SplitContainer)theTestObject).Panel1.Bounds;
                else if (panelInfo.GetIndex() == 2)
                    result = ((SplitContainer)theTestObject).Panel2.Bounds;
                
                return result;
            }
            else
                return base.GetSubitemRect(info);
        }

        /// <summary>
        /// The argument list is built from SplitterDistance as read at the moment of the call, not
        /// from the point passed in. Example: a distance of 150 gives a one-entry list holding
        /// Position(150).
        /// </summary>
        private Collections.ArrayList GetDragActionArgs(Point point)
        {
            Collections.ArrayList result = new Collections.ArrayList();
            int splitterdistance = ((SplitContainer)theTestObject).SplitterDistance;
           
            // A splitter position is recorded as a Position subitem; the list is null when the
            // distance is -1.
            if (splitterdistance != -1)
                result.Add(new Position(splitterdistance));
            else
                result = null;

            return result;
        }

        protected void ProcessPostUpMouseEvent(IMouseActionInfo action)
        {
            if (FtDebug.DEBUG) debug.Verbose(GetType().FullName + ".ProcessPreUpMouseEvent()");

            Collections.ArrayList actionArgs = null;

            // The action must hold at least one event. Index 0 is where the gesture started and
            // the last index is where it ended.
            int mouseEventCount = action.GetEventCount();

            IMouseEventInfo firstMouseEvent = action.GetEventInfo(0);
            IMouseEventInfo lastMouseEvent = action.GetEventInfo(mouseEventCount-1);

            // Modifiers are taken from the final event, so the key state at release is what gets
            // recorded.
            int modifiers = lastMouseEvent.GetModifiers();
            
            Point firstPoint = new Point(firstMouseEvent.GetX(), firstMouseEvent.GetY());
            Point lastPoint = new Point(lastMouseEvent.GetX(), lastMouseEvent.GetY());

            // Example routing: 3 clicks go to the multi-click branch; 2 clicks with a drag go
            // there too, flagged as a drag; 2 clicks without a drag become a double click; 1 click
            // with a drag becomes a plain drag.
            int clickCount = action.GetClickCount();

            // Three or more clicks, or a drag with two or more clicks, are recorded as NClick or
            // NClickDrag.
            if (clickCount > 2 || (action.IsDrag() && clickCount > 1))
            {
                if (FtDebug.DEBUG) debug.Verbose("Recording NClick or NClickDrag");
                
                actionArgs = SetMultiClickAction(action, clickCount, modifiers, action.IsDrag(), firstPoint, lastPoint);
            }
            else if (clickCount == 2 && !action.IsDrag())
            {
                // The splitter position is captured only if no click arguments were collected
                // earlier.
                if(clickArgs == null)
                    clickArgs = GetDragActionArgs(firstPoint);

                actionArgs = SetClickArgs(modifiers);

                // This branch sets the method name itself, whereas SetMultiClickAction and SetDrag
                // set currentMethod inside their own code.
                currentMethod = "doubleClick";
            }
            else if (action.IsDrag())
            {
                if (FtDebug.DEBUG) debug.Verbose("Recording drag");
                
                actionArgs = SetDrag(action, modifiers, firstPoint, lastPoint);
            }

            // Nothing is recorded unless one of the branches chose a method name.
            if (currentMethod != null)
            {
                SetMethodSpecification(action, currentMethod, actionArgs, preDownState);
            }
        }

        /// <summary>
        /// Clicks without a subitem target the centre of the splitter bar, e.g. a bar at X=100,
        /// width 4 gives X=102.
        /// </summary>
        private Point GetSplitterCenterPoint()
        {
            // SplitterRectangle is in the container's client coordinates, so the returned point is
            // as well. Integer division rounds down, so a width of 5 at X=100 also gives X=102.
            Rectangle splitterRect = ((SplitContainer)theTestObject).SplitterRectangle;
            return new Point(
            splitterRect.X + splitterRect.Width / 2, 
            splitterRect.Y + splitterRect.Height / 2);
        }

        /// <summary>
        /// The parameterless click chains to the left-button overload, which targets the splitter
        /// centre.
        /// </summary>
        public override void Click()
        {
            Click(MouseModifiers.Left());
        }

        public override void Click(MouseModifiers modifiers)
        {
            Click(modifiers, GetSplitterCenterPoint());
        }

        /// <summary>
        /// Like Click, the parameterless double click ends at the splitter centre with the left
        /// button.
        /// </summary>
        public override void DoubleClick()
        {
            DoubleClick(MouseModifiers.Left());
        }

        public override void DoubleClick(MouseModifiers modifiers)
        {
            DoubleClick(modifiers, GetSplitterCenterPoint());
        }

        protected override Collections.ArrayList SetDrag(IMouseActionInfo action, int modifiers, Point firstPoint, Point nthPoint)
        {
            if (FtDebug.DEBUG) debug.Verbose(GetType().FullName + ".setDrag firstPoint=" + firstPoint + " secondPoint=" + nthPoint);
         
            Collections.ArrayList result = null;
         
            // Check if drag begins with object
            Point clientpoint = GetClientPoint(firstPoint);
            
            // A drag that starts outside the control leaves the result null and currentMethod
            // untouched. On the recording path, where currentMethod was just cleared, nothing is
            // therefore recorded.
            if (IsPointWithinObject(clientpoint))
            {
                result = GetDragActionArgs(firstPoint);
                // A drag is recorded only when a splitter position is available; otherwise the
                // drag is dropped.
                if (result == null  || result.Count == 0 ) return null;
                currentMethod = "drag";
            }
            else
            {
                if (FtDebug.DEBUG) debug.Verbose("firstpoint is not within object!");
            }
         
            // Add modifiers as arguments (if any)
            if (result != null && modifiers != 0 && modifiers != 1)
            {
                // Modifier values 0 and 1 are left out of the arguments; any other value goes
                // first. Example: modifiers 5 and distance 150 give [MouseModifiers(5),
                // Position(150)].
                result.Insert(0, new MouseModifiers(modifiers));
            }
         
            return result;
        }

        protected override Collections.ArrayList SetMultiClickAction(IMouseActionInfo action, int clicks, int modifiers, bool isDrag, Point firstPoint, Point lastPoint)
        {
            if (FtDebug.DEBUG) debug.Verbose(GetType().FullName + ".SetMultiClickAction firstPoint=" + firstPoint
                         + " secondPoint=" + lastPoint);
         
            Collections.ArrayList result = null;
         
            // Check if drag begins with object
            Point clientpoint = GetClientPoint(firstPoint);

            // A multi-click drag records the same "drag" method and Position argument as a single
            // drag, so the click count is not kept.
            if (isDrag)
            {
                if (IsPointWithinObject(clientpoint))
                {
                    result = GetDragActionArgs(firstPoint);
                    if (result == null  || result.Count == 0 ) return null;
                    currentMethod = "drag";
            
                    // Add modifiers as arguments (if any)
                    if (modifiers != 0 && modifiers != 1)
                    {
                        result.Insert(0, new MouseModifiers(modifiers));
                    }
                }
                else
                {
                    if (FtDebug.DEBUG) debug.Verbose("firstpoint is not within object!");
                }
            }
            else if (IsPointWithinObject(clientpoint))
            {
                // just a regular mouse NClick
                if (FtDebug.DEBUG) debug.Verbose("record as simple object based NClick");
                currentMethod = "nClick";
                // nClick arguments come from the base point mapping, not from this class's
                // panel-based GetActionArgs.
                result = base.GetActionArgs(firstPoint);
         
                // Add modifiers as arguments (if any)
                if (modifiers != 0)
                {
                    // Unlike drags, only the modifier value 0 is omitted here. Example: 3 clicks
                    // with modifiers 5 give [3, MouseModifiers(5), base arguments...].
                    result.Insert(0, new MouseModifiers(modifiers));
                }
         
                // The click count is inserted last so it ends up first, ahead of any modifiers and
                // the base arguments.
                result.Insert(0, clicks);
            }
         
            // The result is null when the start point lies outside the control, and in that case
            // currentMethod stays unset.
            return result;
        }

        protected override SubitemInfo FindSubitem(Subitem subitem)
        {
            SplitContainerSubitemInfo result = null;
            // Index subitems name a panel by number and get no range check. Index(3) is accepted
            // here and only later gives an empty rectangle in GetSubitemRect.
            if (subitem is Index)
            {
                result = FindSubitemForPanel((Index)subitem);
            }
            else if (subitem is Position || subitem is Index)
            {
                Rectangle parentRect = ((SplitContainer)theTestObject).Parent.ClientRectangle;
                Rectangle clientRectangle = ((SplitContainer)theTestObject).ClientRectangle;

                // A Position subitem carries the target splitter distance.
                int splitterDistance = ((Position)subitem).GetPosition();

                // validate our position/datum
                if (splitterDistance < 0) splitterDistance = 0;

                // The upper clamp uses the parent's client size, not the container's own. Example:
                // vertical orientation, parent width 600, distance 800 becomes 600, while -20 was
                // already raised to 0.
                if((int)((SplitContainer)theTestObject).Orientation == Vertical && splitterDistance > parentRect.Width)
                        splitterDistance = parentRect.Width;

                // With horizontal orientation the clamp uses the parent's height instead.
                if(((SplitContainer)theTestObject).Orientation == Horizontal && splitterDistance > parentRect.Height)
                        splitterDistance = parentRect.Height;

                result = new SplitContainerSubitemInfo(splitterDistance);
            }
            else
            {
                // Any other subitem kind is rejected before any geometry is read.
                throw new UnsupportedSubitemException(subitem);
            }

            return result;
        }

        private PanelSubitemInfo FindSubitemForPanel(Index panel)
        {         
            PanelSubitemInfo result = new PanelSubitemInfo(panel);
            return result;
        }

        /// <summary>
        /// Converts a target splitter distance into a screen point by offsetting the splitter
        /// centre by the difference from the current distance, e.g. current 200, target 150, centre
        /// X 302 gives X 252.
        /// </summary>
        protected Point GetScreenPointFromPosition(SplitContainerSubitemInfo info, Rectangle screenRect)
        {
            int newposition = info.GetPosition();
            int currentSplitterLocation = ((SplitContainer)theTestObject).SplitterDistance;
            // The point stays Point.Empty when neither orientation case matches, and Drag treats
            // an empty point as no move.
            Point point = Point.Empty;
            Rectangle rect = ((SplitContainer)theTestObject).ClientRectangle;
            Rectangle boundary = ((SplitContainer)theTestObject).RectangleToScreen(rect);

            int minscreenX = boundary.X;
            int minscreenY = boundary.Y;

            int maxscreenX = boundary.X + boundary.Width;
            int maxscreenY = boundary.Y + boundary.Height;

            switch (((SplitContainer)theTestObject).Orientation)
            {
                // Horizontal orientation moves along Y. Example: current 200, target 260, centre Y
                // 402 gives Y 462, lowered to the container's bottom screen edge if it would go
                // beyond it.
                case Orientation.Horizontal:
                     if (newposition < currentSplitterLocation)
                     {
                         point = new Point(
                            screenRect.X + screenRect.Width/2,  
                            screenRect.Y - (currentSplitterLocation - newposition) + screenRect.Height/2);
                     }
                     else 
                     {
                         point = new Point(
                             screenRect.X + screenRect.Width/2, 
                             screenRect.Y + (newposition - currentSplitterLocation) + screenRect.Height/2);

                         // Only moves past the far edge are clamped to the control's screen
                         // boundary; moves toward the near edge are not.
                         if (point.Y > maxscreenY) point.Y = maxscreenY;
                     }

                     break;

                // Vertical orientation applies the same offset along X, clamped only at the right
                // screen edge.
                case Orientation.Vertical:
                     if (newposition < currentSplitterLocation)
                     {
                         point = new Point(
                             screenRect.X + screenRect.Width/2 - (currentSplitterLocation - newposition), 
                             screenRect.Y + screenRect.Height/2);
                     }
                     else 
                     {
                         point = new Point(
                             screenRect.X + screenRect.Width/2 + (newposition - currentSplitterLocation),  
                             screenRect.Y + screenRect.Height/2);

                         if (point.X > maxscreenX) point.X = maxscreenX;
                     }
                    break;
            }
            return point;
        }

        public override void Drag(MouseModifiers modifiers, Subitem subitem)
        {
            GetObjectReadyForAction();

            SplitContainerSubitemInfo info = (SplitContainerSubitemInfo)FindSubitem(subitem);
         
            if(info == null)
                throw new SubitemNotFoundException(subitem);
         
            // SplitterRectangle is in client coordinates and is converted to screen coordinates
            // before any points are taken from it.
            Rectangle rectangle = ((SplitContainer)theTestObject).SplitterRectangle;
         
            Rectangle boundingRect = ((Control)theTestObject).RectangleToScreen(rectangle);

            // A zero-sized splitter rectangle means there is no point to drag from, so the action
            // fails.
            if (boundingRect.Width != 0 && boundingRect.Height != 0)
            {
                // The drag starts at the bar's centre, and the destination offsets that same
                // centre, so the two points differ only along the axis of the orientation.
                Point srcPt = new Point(boundingRect.X + boundingRect.Width / 2, boundingRect.Y + boundingRect.Height / 2);
                Point dstPt = GetScreenPointFromPosition(info, boundingRect);

                // An empty destination point skips the drag without error.
                if (!dstPt.IsEmpty)
                    Screen.Get().Drag(modifiers, srcPt, dstPt);
            }
            else
                throw new UnableToPerformActionException("No point found for subobject");
        }

        /// <summary>
        /// Of the single-click subitem overloads, only the one taking an explicit point is
        /// supported; this one always throws.
        /// </summary>
        public override void Click(MouseModifiers modifiers, Subitem subitem)
        {
            throw new UnsupportedMethodException(GetType().Name, "Click(modifiers,subitem)");
        }

        public override void Click(MouseModifiers modifiers, Subitem subitem, Point pt)
        {
            GetObjectReadyForAction();

            Point result = Point.Empty;
            Point suppliedPt = Point.Empty;

            SubitemInfo info = FindSubitem(subitem);

            if(info == null)
                throw new SubitemNotFoundException(subitem);
            
            suppliedPt = CheckPointInSubitem(info, ref pt);
         
            Rectangle rect = GetClippedSubitemRect(info);

            // The checked point is treated as relative to the control and mapped to screen
            // coordinates before the visibility test.
            result =  this.PointToScreen(suppliedPt);

            // When the point already lies in the visible subitem area it is clicked directly;
            // otherwise the subitem is scrolled into view first.
            if (!rect.IsEmpty && rect.Contains(result))
            {
                BaseChannelScreen.NClick(1, modifiers, result);
                return;
            }

            // This is the fallback path. An empty result throws unless the subitem is a scroll
            // subitem, in which case the call returns without clicking.
            result = ScrollIntoView(info, pt);

            if (!result.IsEmpty)
            {
                Screen.Get().Click(modifiers, result);
            }
            else if (! IsScrollSubitem(info))
            {
                throw new UnableToPerformActionException("No point found for subobject");
            }
        }

        /// <summary>
        /// From here on, every subitem-based double click, NClick, drag variant, hover and mouse
        /// move throws UnsupportedMethodException. Among this class's subitem overloads, only Click
        /// with a point and Drag with one subitem do any work.
        /// </summary>
        public override void DoubleClick(MouseModifiers modifiers, Subitem subitem)
        {
            throw new UnsupportedMethodException(GetType().Name, "DoubleClick(modifiers,subitem)");
        }

        public override void DoubleClick(MouseModifiers modifiers, Subitem subitem, Point pt)
        {
            throw new UnsupportedMethodException(GetType().Name, "DoubleClick(modifiers,subitem,pt)");
        }

        public override void NClick(int clickCount, MouseModifiers modifiers, Subitem subitem, Point pt)
        {
            throw new UnsupportedMethodException(GetType().Name, "NClick(clickCount,modifiers,subitem,pt)");
        }

        public override void Drag(MouseModifiers modifiers, Subitem subitem1, Subitem subitem2)
        {
            throw new UnsupportedMethodException(GetType().Name, "Drag(modifiers,subitem1,subitem2)");
        }

        public override void Drag(MouseModifiers modifiers, Subitem subitem1, Point pt1, Subitem subitem2, Point pt2)
        {
            throw new UnsupportedMethodException(GetType().Name, "Drag(modifiers,subitem1,pt1,subitem2,pt2)");
        }

        public override void DragToScreenPoint(MouseModifiers modifiers, Subitem subitem, Point screenPt)
        {
            throw new UnsupportedMethodException(GetType().Name, "DragToScreenPoint(modifiers,subitem,screenPt)");
        }

        public override void DragToScreenPoint(MouseModifiers modifiers, Subitem subitem, Point subitemPt, Point screenPt)
        {
            throw new UnsupportedMethodException(GetType().Name, "DragToScreenPoint(modifiers,subitem,subitemPt,screenPt)");
        }

        public override void NClickDrag(int clickCount, MouseModifiers modifiers, Subitem subitem1, Subitem subitem2)
        {
            throw new UnsupportedMethodException(GetType().Name, "NClickDrag(clickCount,modifiers,subitem1,subitem2)");
        }

        public override void NClickDrag(int clickCount, MouseModifiers modifiers, Subitem subitem1, Point pt1, Subitem subitem2, Point pt2)
        {
            throw new UnsupportedMethodException(GetType().Name, "NClickDrag(clickCount,modifiers,subitem1,pt1,subitem2,pt2)");
        }

        public override void NClickDragToScreenPoint(int clickCount, MouseModifiers modifiers, Subitem subitem, Point screenPt)
        {
            throw new UnsupportedMethodException(GetType().Name, "NClickDragToScreenPoint(clickCount,modifiers,subitem,screenPt)");
        }

        public override void NClickDragToScreenPoint(int clickCount, MouseModifiers modifiers, Subitem subitem, Point subitemPt, Point screenPt)
        {
            throw new UnsupportedMethodException(GetType().Name, "NClickDragToScreenPoint(clickCount,modifiers,subitem,subitemPt,screenPt)");
        }

        public override void Hover(double secondDelay, Subitem subitem)
        {
            throw new UnsupportedMethodException(GetType().Name, "Hover(secondDelay,subitem)");
        }

        public override void Hover(double secondDelay, Subitem subitem, Point pt)
        {
            throw new UnsupportedMethodException(GetType().Name, "Hover(secondDelay,subitem,pt)");
        }

        public override void Hover(Subitem subitem, Point pt)
        {
            throw new UnsupportedMethodException(GetType().Name, "Hover(subitem,pt)");
        }

        public override void Hover(Subitem subitem)
        {
            throw new UnsupportedMethodException(GetType().Name, "Hover(subitem)");
        }

        public override void MouseMove(MouseModifiers modifiers, Subitem subitem)
        {
            throw new UnsupportedMethodException(GetType().Name, "MouseMove(modifiers,subitem)");
        }

        public override void MouseMove(MouseModifiers modifiers, Subitem subitem, Point pt)
        {
            throw new UnsupportedMethodException(GetType().Name, "MouseMove(modifiers,subitem,pt)");
        }

        /// <summary>
        /// Screen-geometry queries by subitem are unsupported too, even though GetSubitemRect can
        /// resolve panel bounds.
        /// </summary>
        public override Rectangle GetScreenRectangle(Subitem subitem)
        {
            throw new UnsupportedMethodException(GetType().Name, "GetScreenRectangle(subitem)");
        }

        public override Point GetScreenPoint(Subitem subitem)
        {
            throw new UnsupportedMethodException(GetType().Name, "GetScreenPoint(subitem)");
        }

        public override Point GetScreenPoint(Subitem subitem, Point pt)
        {
            throw new UnsupportedMethodException(GetType().Name, "GetScreenPoint(subitem,pt)");
        }

        public void SetState(Action action)
        {
            // A horizontal splitter only accepts horizontal scroll actions and a vertical one only
            // vertical scroll actions; the position is assigned to SplitterDistance as given.
            if (GetSplitterOrientation() == Horizontal)
            {
                if(action.IsHScroll())
                {
                    // The position is not clamped here, unlike the Position handling in
                    // FindSubitem, so the value goes to the control unchanged.
                    int position = action.GetHScrollPosition();
                    ((SplitContainer)theTestObject).SplitterDistance = position;

                }
                
                else
                    throw new UnableToPerformActionException(GetType().Name + ".SetState");
            }
            else if (GetSplitterOrientation() == Vertical)
            {
                if (action.IsVScroll())
                {
                    int position = action.GetVScrollPosition();
                    ((SplitContainer)theTestObject).SplitterDistance = position;
                }
                else
                    throw new UnableToPerformActionException(GetType().Name + ".SetState");
            }
            else
                throw new UnsupportedActionException(action);
            
        }

        /// <summary>
        /// Subitem forms of SetState always throw; only the whole-splitter form changes the
        /// distance.
        /// </summary>
        public void SetState(Action action, Subitem item)
        {
            throw new UnsupportedMethodException(GetType().Name, "SetState(Action action, Subitem item)");
        }

        public void SetState(Action action, Subitem start, Subitem end)
        {
            throw new UnsupportedMethodException(GetType().Name, "SetState(Action action, Subitem start, Subitem end)");
        }
    }
}
