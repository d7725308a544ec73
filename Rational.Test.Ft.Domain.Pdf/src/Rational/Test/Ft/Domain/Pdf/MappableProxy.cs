/*
 * Turns recorded mouse actions on a PDF-domain test object into proxy method specifications such
 * as click, doubleClick, drag, nClick, hover and their screen-point variants, and decides whether
 * the object should be mapped at all. ProcessMouseEvent first hands the action to a mappable
 * parent or a combo list box parent when one applies, then dispatches by mouse state: the down
 * event builds and caches the click arguments, and motion or up events only override the method
 * for multi-clicks and drags. Drag and multi-click argument building finds the child subitems
 * under the first and last points and rebases points onto those subitems or onto scrollbar parts.
 * Scrollbar part rectangles and the pre-down scroll arguments are cached in fields during the down
 * event and read back when the drag completes, so the down handling must run first.
 */
using System;
using System.Collections;
using Rational.Test.Ft;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Util;
using System.Drawing;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;
namespace Rational.Test.Ft.Domain.Pdf
{
	/// <summary>
	/// Does all the work for mouse event mapping for objects that do not do their own custom mapping.  Can also
	/// map key events
	/// </summary>
	public class MappableProxy : SubitemProxy
	{
        /// <summary>
        /// Scrollbar part rectangles in client coordinates of the object's window, filled by
        /// CacheScrollBarSubitemRect when a press starts on a scroll part and hit-tested by
        /// GetScrollbarSecondDragArgs at drag end; a bar that is not visible leaves its rectangles
        /// at their earlier value, Rectangle.Empty at first, which contains no point.
        /// </summary>
        protected Rectangle H_ThumbRect  = Rectangle.Empty;
        protected Rectangle V_ThumbRect  = Rectangle.Empty;
        protected Rectangle ScrollRect   = Rectangle.Empty;
        protected Rectangle ScrollUpRect = Rectangle.Empty;
        protected Rectangle ScrollDownRect = Rectangle.Empty;
        protected Rectangle ScrollLeftRect   = Rectangle.Empty;
        protected Rectangle ScrollRightRect  = Rectangle.Empty;
        protected Rectangle UpButtonRect     = Rectangle.Empty;
        protected Rectangle DownButtonRect   = Rectangle.Empty;
        protected Rectangle LeftButtonRect   = Rectangle.Empty;
        protected Rectangle RightButtonRect  = Rectangle.Empty;

        /// <summary>
        /// Scroll part Location under the press plus the press point relative to that part's
        /// rectangle, set by CachePredownScrollArgs and copied as the first half of a
        /// scrollbar-to-scrollbar drag's arguments.
        /// </summary>
        protected ArrayList ScrollArgs = null;

        /// <summary>
        /// Script command flags captured just before each method specification is set and passed
        /// along with it.
        /// </summary>
        protected Rational.Test.Ft.Script.ScriptCommandFlags preDownState = null;
        /// <summary>
        /// Set by SetCurrentMethod: true when the start and end argument lists of a child-to-child
        /// drag have the same shape, which selects drag; false selects dragToScreenPoint with the
        /// end wrapped in a getScreenPoint specification.
        /// </summary>
        protected bool DragMethod = false;
        /// <summary>
        /// Arguments resolved from the press point; filled only while null, so once computed they
        /// are reused by later down, double-click, drag and multi-click handling on this proxy.
        /// </summary>
        protected ArrayList clickArgs = null;
        /// <summary>
        /// Name of the proxy method chosen for the current action; reset to null before dispatch in
        /// ProcessMouseEvent so a pre-up pass that picks no method sets no specification.
        /// </summary>
        protected string currentMethod = null;
        /// <summary>
        /// Window class names whose objects are never mapped; matched exactly and case-sensitively
        /// against the class property in ShouldBeMapped, after the combobox and role checks.
        /// </summary>
        static private ArrayList ignorableClasses;
        static MappableProxy() {
            ignorableClasses = new ArrayList();
            ignorableClasses.Add("MDIClient");
            ignorableClasses.Add("AcrobatMDIChildWnd");
            ignorableClasses.Add("AVL_AVView");
            ignorableClasses.Add("AVEaselBarWindow");
            ignorableClasses.Add("GroupBox");
            ignorableClasses.Add(".Grouping");
            ignorableClasses.Add(".Pane");
            ignorableClasses.Add("ShockwaveFlashLibrary");
            ignorableClasses.Add("CtrlNotifySink");
        }
		/// <summary>
		/// Constructs the MappableProxy.  
		/// </summary>
		/// <param name="channel">Channel to talk to the remote test object</param>
		/// <param name="theTestObject">The test object this proxy is acting upon</param>
        public MappableProxy(PdfTestDomainImplementation domain, IChannel channel, IWinControl theTestObject)
            : base(domain, channel, theTestObject) {
        }

        /// <summary>
        /// Decides mapping in a fixed order: a class name containing combobox in any case always
        /// maps; an integer role of 18, 10, 1, 2 or 22 never maps; a .Statictext object whose
        /// lowercased name holds .pdf after its first character does not map; then any class in
        /// ignorableClasses does not map; everything else maps. A null class skips the combobox and
        /// list tests and maps unless its role excludes it.
        /// </summary>
        public override bool ShouldBeMapped() {
            object objRole = GetProperty(PropertyNames.PROPERTY_ROLE);
            string sClass = (string)GetProperty(PropertyNames.PROPERTY_CLASS);

            if (sClass != null && sClass.ToLower().IndexOf("combobox") != -1) {
                return true;
            }
            if (objRole is int) {
                if ((int)objRole == 18 || (int)objRole == 10 || (int)objRole == 1 || (int)objRole == 2 || (int)objRole == 22) {
                    return false;
                }
                else {
                    IWinControl theTestObject = (IWinControl)GetObject();
                    try {
                        string sName = theTestObject.Name;
                        string nameLower = sName == null ? "" : sName.ToLower();
                        // IndexOf greater than zero means a name that starts with .pdf does not
                        // count; an exception while reading Name is swallowed and the object falls
                        // through to the class list check.
                        if (sClass == ".Statictext" && nameLower.IndexOf(".pdf")>0) {
                            return false;
                        }
                    }
                    catch (Exception ) { }
                }
            }
            if (ignorableClasses.Contains(sClass)) {
                return false;
            }
            return true;
        }
		/// <summary>
		/// Processes the mouse event specified
		/// </summary>
		/// <param name="action">The mouse action being recorded</param>
        public override void ProcessMouseEvent(IMouseActionInfo action) {
            // A mappable parent that supports this object's role takes the whole action, so
            // nothing is recorded against this proxy.
            WinProxy parent = (WinProxy)GetMappableParent();

            if (parent != null && parent.Supports(GetProperty(PropertyNames.PROPERTY_ROLE))) {
                parent.ProcessMouseEvent(action);
                return;
            }
            
			// Only when there is no mappable parent is the direct parent checked; a combo box list
			// parent then handles the action itself.
			if (parent == null)
			{
                parent = (WinProxy) GetParent();
                if (parent != null && (parent is ComboListBoxProxy))
                {
                    parent.ProcessMouseEvent(action);
                    return;
                }
            }

            WinProxy.debug.Verbose("Process Mouse Event: event=" + action.GetEventState(),new object[0]);
            currentMethod = null;

            // A down with one click records click or setState at once, and every down also goes
            // through FilterEvents with the motion state. Motion and up only act for double and
            // multi-clicks or drags, so a plain single click keeps the specification set on down.
            switch (action.GetEventState()) {
                case (int) Rational.Test.Ft.Domain.MouseState.DOWN:
                    if (action.GetClickCount() == 1)
                        ProcessPreDownMouseEvent(action);
                    FilterEvents(action, (int) Rational.Test.Ft.Domain.MouseState.MOTION);
                    break;
                case (int) Rational.Test.Ft.Domain.MouseState.MOTION:
                case (int) Rational.Test.Ft.Domain.MouseState.UP:
                    if (action.GetClickCount() != 1 || action.IsDrag())
                        ProcessPreUpMouseEvent(action, action.GetClickCount(), action.IsDrag());
                    break;
                case (int) Rational.Test.Ft.Domain.MouseState.HOVER:
                    ProcessHoverMouseEvent(action);
                    break;
            }
        }
        /// <summary>
        /// Chooses the single-click method. If the first point belongs to the top-level window, the
        /// top mappable parent processes the action instead. Otherwise the cached click arguments
        /// decide the method: a leading Script.Action becomes setState, anything else click.
        /// </summary>
        protected virtual void ProcessPreDownMouseEvent(IMouseActionInfo action) {
            IMouseEventInfo firstEvent = action.GetEventInfo(0);
            int count = action.GetEventCount() - 1;
            IMouseEventInfo nthEvent = action.GetEventInfo(count);
            
            Point firstPoint = new Point(firstEvent.GetX(),firstEvent.GetY());
            bool isTopMostWindowMouseEvent = IsTopLevelWindowEvent(firstPoint);
            if(isTopMostWindowMouseEvent) {
                ProxyTestObject tempProxyObject = GetTopMappableParent();
                tempProxyObject.ProcessMouseEvent(action);
                return;
            } 

            if (clickArgs == null) {
                clickArgs = GetActionArgs(firstPoint);
            }

            // Must run before the method is set: when the press lands on a scroll part it caches
            // the scrollbar rectangles and ScrollArgs that a later scrollbar drag reads.
            SetRecordCache(clickArgs, firstPoint);

            // clickArgs is still null only if an override of GetActionArgs returns null; the
            // method then falls back to click.
            if (clickArgs != null && clickArgs[0] is Rational.Test.Ft.Script.Action) {
                currentMethod = "setState";
            }else{
                currentMethod = "click";
            }

            preDownState = GetScriptCommandFlags();
            // Modifiers come from the last event of the action, not from the press event.
            SetMethodSpecification(action, currentMethod, SetClickArgs(nthEvent.GetModifiers()),preDownState);

           WinProxy.debug.Debug("Action method set to {0}", currentMethod);

        }

		/// <summary>
		/// Processes the "pre up" state of the mouse.  This is actually the same as 
		/// the mouse down state except for when a it is a click with more than two clicks
		/// or when the action is a drag.
		/// </summary>
		/// <param name="action"></param>
        protected virtual void ProcessPreUpMouseEvent(IMouseActionInfo action, int clicks, bool isDrag) {
            ArrayList methodArgs = null;
            int count = action.GetEventCount() - 1;
            IMouseEventInfo firstEvent = action.GetEventInfo(0);
            IMouseEventInfo nthEvent = action.GetEventInfo(count);
            int modifiers = nthEvent.GetModifiers();
            Point firstPoint = new Point(firstEvent.GetX(),firstEvent.GetY());
            Point nthPoint = new Point(nthEvent.GetX(),nthEvent.GetY());
            
            bool isTopMostWindowMouseEvent = IsTopLevelWindowEvent(firstPoint);
            if(isTopMostWindowMouseEvent) {
                ProxyTestObject tempProxyObject = GetTopMappableParent();
                tempProxyObject.ProcessMouseEvent(action);
                return;
            }
            // Branch order: three or more clicks, or a drag with at least two clicks, goes to
            // SetMultiClickAction; exactly two clicks without drag is doubleClick; a single-click
            // drag goes to SetDrag. For example two clicks with isDrag true takes the first branch
            // and becomes nClickDrag.
            if (clicks > 2 || (isDrag && clicks>1)) {
                methodArgs = SetMultiClickAction(action, clicks, modifiers, isDrag, firstPoint, nthPoint);
            } else if (clicks == 2 && !isDrag) {
                // A double click reuses the press arguments cached by the first click's down,
                // computing them here only if they are still missing.
                if (clickArgs == null) {
                    clickArgs = GetActionArgs(firstPoint);
                }
                methodArgs = SetClickArgs(modifiers);
                currentMethod = "doubleClick";
            }else if (isDrag) {
                methodArgs = SetDrag(action, modifiers, firstPoint, nthPoint);
                    
            }
            // Each helper sets currentMethod only when it records something; while it is still
            // null, as for a drag that starts outside the object, no specification is set.
            if (currentMethod != null) {
                preDownState = GetScriptCommandFlags();
                SetMethodSpecification(action, currentMethod,methodArgs,preDownState);

                WinProxy.debug.Debug("Action method set to {0}", currentMethod);
                               
            }
        }
        /// <summary>
        /// Hover (mouse over) is a state that this proxy object does support
        /// </summary>
        /// <param name="action">the action being performed</param>
        protected virtual void ProcessHoverMouseEvent(IMouseActionInfo action) {
            // Hover arguments come fresh from GetActionArgs for the first point rather than from
            // clickArgs, so they are neither read from nor written to the cache.
            ArrayList args = null;
            IMouseEventInfo firstEvent = action.GetEventInfo(0);
            Point firstPoint = new Point(firstEvent.GetX(),firstEvent.GetY());

            args = GetActionArgs(firstPoint); 

            currentMethod = "hover";
            preDownState = GetScriptCommandFlags();
            SetMethodSpecification(action, currentMethod, args, preDownState);
        }
		/// <summary>
		/// Determines the what to use as arguments based up clicking a certain portion of the
		/// test object.  Defaults to using the Point as the way to resolve the the item to 
		/// be clicked.  Subclasses can override for more precise behavior.  If a point is 
		/// returned it is expected to be relative to the screen rectangle of the object.
		/// </summary>
		/// <param name="point">The screen point that was clicked.</param>
		/// <returns>An arraylist containing the action arguments.</returns>
		protected virtual ArrayList GetActionArgs(Point point) {
            // The base version returns one Point offset from the object's screen rectangle: a
            // press at screen (150, 220) on an object whose rectangle starts at (100, 200) gives
            // (50, 20).
            ArrayList args = new ArrayList(3);

            //x/y represents the screen coordinates of the object and x/y passed in aren't.  Need to
            //correct point to be actual click point
            Rectangle r = GetScreenRectangle();
            args.Add(new Point(point.X - r.Left, point.Y - r.Top));
            return args;
        }

        /// <summary>
        /// Copies clickArgs and, for any modifier value other than None and LEFT, puts a
        /// MouseModifiers object at index 0, so [(50, 20)] becomes [MouseModifiers, (50, 20)]; with
        /// None or LEFT the copy is returned unchanged.
        /// </summary>
        protected ArrayList SetClickArgs(int modifiers) {
            ArrayList args = SetDownPointArgs(modifiers);

            //Modifier Key like Shift/Control makes scripted click fails, So, just make column 
            //is clickable without Shift Key  
            
            if (modifiers != (int) MouseModifier.None && modifiers != (int) MouseModifier.LEFT)
                args.Insert(0, new MouseModifiers(modifiers));

            return args;
        }
        /// <summary>
        /// Flattens the list into an object array, empty when the list is null, and stores on the
        /// action a proxy method specification targeting this proxy with the given flags.
        /// </summary>
        protected virtual void SetMethodSpecification(IMouseActionInfo action, string method,  ArrayList args, Rational.Test.Ft.Script.ScriptCommandFlags flags) {
            int count = 0;

            if (args != null) {
                count = args.Count;
            }
            object[] objArgs = new object[count];
            for (int i = 0; i < count; i++) {
                objArgs[i] = args[i];
            }
            action.SetActionMethodSpecification(MethodSpecification.ProxyMethod(this, method, objArgs, flags)); ;

        }

        /// <summary>
        /// Returns a new list holding clickArgs' elements, or an empty list when clickArgs is null,
        /// so callers can append without changing the cache; it never returns null.
        /// </summary>
        protected ArrayList SetDownPointArgs(int modifiers) {
            ArrayList args = null;
            int count = 0;

            if (clickArgs != null) {
                count = clickArgs.Count;
            }
            args = new ArrayList(count);

            for (int i = 0; i < count; i++) {
                args.Add(clickArgs[i]);
            }
            return args;
        }

        /// <summary>
        /// With both points inside the object it picks among: both points on a scrollbar; start in
        /// a child subitem and end outside any child; both ends in children; start outside children
        /// but end in one; neither on a child; any other combination keeps the plain copy of
        /// clickArgs. A start inside with the end outside gives dragToScreenPoint. A start outside
        /// the object sets no method.
        /// </summary>
        protected virtual ArrayList SetDrag(IMouseActionInfo action, int modifiers, Point firstPoint, Point nthPoint) {
            ArrayList args = null;
            if (IsPointInObject(firstPoint) && IsPointInObject(nthPoint)) {
                currentMethod = "drag";
                args = SetDownPointArgs(modifiers);
                args = (args == null) ? GetDefaultActionArgs(firstPoint) : args;
                
                ProxyTestObject firstChild = (ProxyTestObject)GetChildAtPointInternal(firstPoint);
                ProxyTestObject nthChild = (ProxyTestObject)GetChildAtPointInternal(nthPoint);
                bool inFirstChild = firstChild != null ? firstChild.IsPointInObject(firstPoint) : false;
                bool inNthChild = nthChild != null ? nthChild.IsPointInObject(nthPoint) : false;                

                //check if both points are in the scrollbar
                if (IsPointWithinScrollBar(firstPoint) && IsPointWithinScrollBar(nthPoint)) {
                    //adjust nthPoint so that it's relative to the scrollbar instead of the parent
                    Rectangle nchostRect = ((GuiProxy)firstChild.GetParent()).GetScreenRectangle();
                    // The end point is rebased onto the screen rectangle of the first child's
                    // parent and then hit-tested against the scroll part rectangles cached at
                    // press time; the args become ScrollArgs plus the part found under the end.
                    Point adjustedPoint = new Point(nthPoint.X - nchostRect.Left, nthPoint.Y - nchostRect.Top);
                    WinProxy.debug.Verbose(GetType().FullName + ".setDrag - about to call SetActionMethodSpecification()", new object[0]);
                    currentMethod = "drag";
                    args = GetScrollBarDragArgs(adjustedPoint);
                //check id firstpoint is in one subitem and nthpoint is in the same subitem
                } else if (firstChild != null && inFirstChild && ((nthChild != null && !inNthChild) || nthChild == null)) {
                    Rectangle subitemRect = ((GuiProxy)firstChild).GetScreenRectangle();
                    Point firstAdjustedPoint = new Point(firstPoint.X - subitemRect.Left, firstPoint.Y - subitemRect.Top);
                    Point nthAdjustedPoint = new Point(nthPoint.X - subitemRect.Left, nthPoint.Y - subitemRect.Top);

                    // With clickArgs [A] and the child starting at screen (100, 200), a drag from
                    // (110, 205) to (160, 240) gives [A, (10, 5), A, (60, 40)]: start item, start
                    // offset, the same item again as end target, and the end offset, both offsets
                    // relative to the first child.
                    args.Add(firstAdjustedPoint);
                    args.Add(args[0]);
                    args.Add(nthAdjustedPoint);
                    
                    //check if firstPoint is in one subitem and nthPoint is in another subitem
                }else if (firstChild != null && inFirstChild && nthChild != null && inNthChild) {
                    // Both ends on children: GetScrollBarAndSubitemDragArgs builds start and end
                    // lists and sets DragMethod, which then picks drag or dragToScreenPoint; an
                    // empty result returns null before any modifiers are added.
                    args = GetScrollBarAndSubitemDragArgs(action, firstPoint, nthPoint);
                    if (args == null || args.Count == 0) {
                        return null;
                    }
                    currentMethod = DragMethod ? "drag" : "dragToScreenPoint";
                } else if (firstChild == null && nthChild != null && inNthChild) {
                    //firstpoint is not in subitem, so adjust both points to be in nthsubitem
                    Rectangle nthSubitemRect = ((GuiProxy)nthChild).GetScreenRectangle();
                    Point firstAdjustedPoint = new Point(firstPoint.X - nthSubitemRect.Left, firstPoint.Y - nthSubitemRect.Top);
                    Point nthAdjustedPoint = new Point(nthPoint.X - nthSubitemRect.Left, nthPoint.Y - nthSubitemRect.Top);
                    
                    //clear args of if firstpoint default args are added (happens when clickable subitem isn't found)
                    args.Clear();
                    // Arguments for the end point from GetActionArgs replace the copied press
                    // arguments, followed by both points relative to the end child with that
                    // list's first element repeated between them, e.g. [B, (-20, 5), B, (30, 10)]
                    // when the start lies left of the end child.
                    args = GetActionArgs(nthPoint);
                    args.Add(firstAdjustedPoint);
                    args.Add(args[0]);
                    args.Add(nthAdjustedPoint);
                } else if (firstChild == null && nthChild == null) {
                    //add args for determining a non clickable subitem
                    ArrayList nthArgs = GetActionArgs(nthPoint);
                    // Neither point on a child: the end point's arguments are appended after the
                    // copied press arguments, e.g. [(10, 5), (60, 40)] with the base
                    // GetActionArgs.
                    args.AddRange(nthArgs);
                }
            }else if(IsPointInObject(firstPoint)){
                // End outside the object: the end stays in raw screen coordinates after the press
                // arguments.
                currentMethod = "dragToScreenPoint";
                args = SetDownPointArgs(modifiers);
                args.Add(nthPoint);
            }

            // Modifiers are prepended only when they differ from None and LEFT, the same rule as
            // SetClickArgs.
            if (modifiers != (int) MouseModifier.None && modifiers != (int)MouseModifier.LEFT)
                args.Insert(0, new MouseModifiers(modifiers));
            return args;
        }

        /// <summary>
        /// Merges end arguments into start arguments for a drag: a lone end Point after a lone
        /// non-Point start is dropped, keeping the start; a lone end Subitem after a lone start
        /// Point replaces the list; otherwise the end list is appended to the list passed in,
        /// changing it in place. E.g. [A] with [(5, 5)] stays [A], and [(5, 5)] with [B] becomes
        /// [B].
        /// </summary>
        protected ArrayList AddDragArgs(ArrayList args, ArrayList endArgs) {
            bool addArg = true;

            if (endArgs != null && endArgs.Count == 1 && endArgs[0] is Point && args != null && args.Count == 1 && !(args[0] is Point)) {
                addArg = false;
            }
            if (endArgs != null && endArgs.Count == 1 && endArgs[0] is Subitem && args != null && args.Count == 1 && args[0] is Point) {
                args = new ArrayList();
                args.AddRange(endArgs);
                addArg = false;
            }

            if (addArg) {
                args.AddRange(endArgs);
            }
            return args;
        }

        /// <summary>
        /// Same point classification as SetDrag, for three or more clicks or multi-click drags,
        /// with nClick or nClickDrag inside the object and nClickDragToScreenPoint when only the
        /// start is inside. Unlike SetDrag, the result always starts with the click count and a
        /// MouseModifiers object, even for None: a triple click with clickArgs [(50, 20)] and no
        /// child under either point gives [3, MouseModifiers, (50, 20)].
        /// </summary>
        protected virtual ArrayList SetMultiClickAction(IMouseActionInfo action, int clicks, int modifiers, bool isDrag, Point firstPoint, Point nthPoint) {
            ArrayList args = null;
            if (IsPointInObject(firstPoint) && IsPointInObject(nthPoint)) {
                if (isDrag) {
                    currentMethod = "nClickDrag";
                } else {
                    currentMethod = "nClick";
                }
                args = SetDownPointArgs(modifiers);
                args = (args == null) ? GetDefaultActionArgs(firstPoint) : args;

                ProxyTestObject firstChild = (ProxyTestObject)GetChildAtPointInternal(firstPoint);
                ProxyTestObject nthChild = (ProxyTestObject)GetChildAtPointInternal(nthPoint);
                bool inFirstChild = firstChild != null ? firstChild.IsPointInObject(firstPoint) : false;
                bool inNthChild = nthChild != null ? nthChild.IsPointInObject(nthPoint) : false;

                if (firstChild != null && inFirstChild && ((nthChild != null && !inNthChild) || nthChild == null)) {
                    Rectangle subitemRect = ((GuiProxy)firstChild).GetScreenRectangle();
                    Point firstAdjustedPoint = new Point(firstPoint.X - subitemRect.Left, firstPoint.Y - subitemRect.Top);
                    Point nthAdjustedPoint = new Point(nthPoint.X - subitemRect.Left, nthPoint.Y - subitemRect.Top);

                    args.Add(firstAdjustedPoint);
                    args.Add(args[0]);
                    args.Add(nthAdjustedPoint);

                    //check if firstPoint is in one subitem and nthPoint is in another subitem
                } else if (firstChild != null && inFirstChild && nthChild != null && inNthChild) {
                    // For nClick across two children only the start point is added, relative to
                    // the screen rectangle of the leading Subitem, and only when the list does not
                    // already end with a Point; nClickDrag instead uses the scrollbar-and-subitem
                    // drag arguments and keeps the name nClickDrag whatever DragMethod becomes.
                    if (currentMethod.ToString() == "nClick") {
                        if (!(args[args.Count - 1] is Point)) {
                            //add the firstpoint as the screen point rel. to the .Row TOI
                            Point firstPointTemp = firstPoint;
                            Rectangle subitemRect = GetScreenRectangle((Subitem)args[0]);
                            Point firstAdjustedPoint = new Point(firstPointTemp.X - subitemRect.Left, firstPointTemp.Y - subitemRect.Top);
                            args.Add(firstAdjustedPoint);
                        }
                    } else {
                        args = GetScrollBarAndSubitemDragArgs(action, firstPoint, nthPoint);
                        if (args == null || args.Count == 0) {
                            return null;
                        }
                    }
                } else if (firstChild == null && nthChild != null && inNthChild) {
                    //firstpoint is not in subitem, so adjust both points to be in nthsubitem
                    Rectangle nthSubitemRect = ((GuiProxy)nthChild).GetScreenRectangle();
                    Point firstAdjustedPoint = new Point(firstPoint.X - nthSubitemRect.Left, firstPoint.Y - nthSubitemRect.Top);
                    Point nthAdjustedPoint = new Point(nthPoint.X - nthSubitemRect.Left, nthPoint.Y - nthSubitemRect.Top);

                    //clear args of if firstpoint default args are added (happens when clickable subitem isn't found)
                    args.Clear();
                    args = GetActionArgs(nthPoint);
                    args.Add(firstAdjustedPoint);
                    args.Add(args[0]);
                    args.Add(nthAdjustedPoint);
                } else if (firstChild == null && nthChild == null && currentMethod.ToString() == "nClickDrag") {
                    //add args for determining a non clickable subitem
                    ArrayList nthArgs = GetActionArgs(nthPoint);
                    // Points off any child extend only nClickDrag this way; an nClick then keeps
                    // just the copied press arguments.
                    args.AddRange(nthArgs);
                }
            } else if (IsPointInObject(firstPoint)) {
                currentMethod = "nClickDragToScreenPoint";
                args = SetDownPointArgs(modifiers);
                args.Add(nthPoint);
            }

            // With the first point outside the object nothing is recorded.
            if (args == null) {
                return null;
            }
            //add mouse modifiers and click count
            args.Insert(0, new MouseModifiers(modifiers));
            // Inserting the modifiers first and then the count leaves the count at index 0 and the
            // modifiers at index 1.
            args.Insert(0, clicks);

            return args;
        }

        /// <summary>
        /// Tests the vertical bar first and the horizontal bar only if the point missed it; a
        /// hidden bar is skipped, and the point is compared with each bar's screen rectangle.
        /// </summary>
        protected virtual bool IsPointWithinScrollBar(Point point) {
            bool withinScrollBar = false;
            NCScrollBar scrollbar = GetNCScrollBar(true);
            if (scrollbar.Visible) {
                withinScrollBar = scrollbar.ScreenRect.Contains(point);
            }
            if (!withinScrollBar) {
                scrollbar = GetNCScrollBar(false);
                if (scrollbar.Visible) {
                    withinScrollBar = scrollbar.ScreenRect.Contains(point);
                }
            }
            return withinScrollBar;
        }

        /// <summary>
        /// Maps a scroll Location to that part's rectangle in client coordinates: the five vertical
        /// names select the vertical bar, any other name the horizontal one. Track areas between an
        /// arrow and the thumb are built from both: for SCROLL_DOWN with the thumb bottom at 150
        /// and the bottom arrow top at 300 the area has height 150 and the arrow's width. A hidden
        /// bar throws SubitemNotFoundException; an unknown name on a visible bar gives
        /// Rectangle.Empty.
        /// </summary>
        protected virtual Rectangle GetScrollBarSubitemRect(Subitem subitem) {
            bool vertical = false;
            string locationString = ((Rational.Test.Ft.Script.Location)subitem).GetLocation();
            if (locationString.Equals("SCROLL_DOWN") || locationString.Equals("SCROLL_UP") ||
                locationString.Equals("SCROLL_VERTICAL_ELEVATOR") || locationString.Equals("SCROLL_DOWNBUTTON") ||
                locationString.Equals("SCROLL_UPBUTTON"))
            {
                vertical = true;
            }
            NCScrollBar scrollbar = GetNCScrollBar(vertical);
            if (scrollbar.Visible) {
                String key = ((Rational.Test.Ft.Script.Location)subitem).GetLocation();
                switch (key)
                {
                    case "SCROLL_DOWNBUTTON":
                        {
                            return GetScrollBarSubitemClientRect(scrollbar.BottomArrow);
                        }
                    case "SCROLL_DOWN":
                        {
                            Rectangle arrowRect = scrollbar.BottomArrow;
                            Rectangle belowThumbRect = new Rectangle(arrowRect.Left, scrollbar.Thumb.Bottom, arrowRect.Width, arrowRect.Top - scrollbar.Thumb.Bottom);
                            return GetScrollBarSubitemClientRect(belowThumbRect);
                        }
                    case "SCROLL_UP":
                        {
                            Rectangle arrowRect = scrollbar.TopArrow;
                            Rectangle aboveThumbRect = new Rectangle(arrowRect.Left, arrowRect.Bottom, arrowRect.Width, scrollbar.Thumb.Top - arrowRect.Bottom);
                            return GetScrollBarSubitemClientRect(aboveThumbRect);
                        }
                    case "SCROLL_UPBUTTON":
                        {
                            return GetScrollBarSubitemClientRect(scrollbar.TopArrow);
                        }
                    case "SCROLL_VERTICAL_ELEVATOR":
                        {
                            return GetScrollBarSubitemClientRect(scrollbar.Thumb);
                        }
                    case "SCROLL_LEFTBUTTON":
                        {
                            return GetScrollBarSubitemClientRect(scrollbar.LeftArrow);
                        }
                    case "SCROLL_RIGHT":
                        {
                            Rectangle arrowRect = scrollbar.RightArrow;
                            // SCROLL_RIGHT spans from the thumb's right edge to the right arrow's
                            // left edge at the arrow's height; SCROLL_LEFT mirrors it between the
                            // left arrow's right edge and the thumb's left edge.
                            Rectangle rightThumbRect = new Rectangle(scrollbar.Thumb.Right, scrollbar.Thumb.Top, arrowRect.Left - scrollbar.Thumb.Right, arrowRect.Height);
                            return GetScrollBarSubitemClientRect(rightThumbRect);
                        }
                    case "SCROLL_LEFT":
                        {
                            Rectangle arrowRect = scrollbar.LeftArrow;
                            Rectangle leftThumbRect = new Rectangle(arrowRect.Right, arrowRect.Top, scrollbar.Thumb.Left - arrowRect.Right, arrowRect.Height);
                            return GetScrollBarSubitemClientRect(leftThumbRect);
                        }
                    case "SCROLL_RIGHTBUTTON":
                        {
                            return GetScrollBarSubitemClientRect(scrollbar.RightArrow);
                        }
                    case "SCROLL_HORIZONTAL_ELEVATOR":
                        {
                            return GetScrollBarSubitemClientRect(scrollbar.Thumb);
                        }
                    default:
                        break;
                }
            }else {
                throw new SubitemNotFoundException(subitem);
            }
            return Rectangle.Empty;
        }

		/// <summary>
		/// Converts both corners through ScreenToClient and rebuilds the rectangle from the smaller
		/// coordinates and absolute differences, so width and height stay non-negative even if the
		/// conversion reverses an axis. When conversion yields (0, 0) for both corners the result
		/// is an empty rectangle at the origin.
		/// </summary>
		protected virtual Rectangle GetScrollBarSubitemClientRect(Rectangle screenRect) {
			Point topLeft = this.ScreenToClient(new Point(screenRect.X, screenRect.Y));
			Point bottomRight = this.ScreenToClient(new Point(screenRect.Right, screenRect.Bottom));
			return new Rectangle(
				(topLeft.X<bottomRight.X)?topLeft.X:bottomRight.X, 
				(topLeft.Y<bottomRight.Y)?topLeft.Y:bottomRight.Y, 
				Math.Abs(topLeft.X-bottomRight.X),
				Math.Abs(topLeft.Y-bottomRight.Y)
				);
		}
        
        /// <summary>
        /// Hit-tests a point against the non-client scrollbar under it, in the order arrow, track
        /// before thumb, other arrow, track after thumb, thumb; because the arrow is tested first,
        /// a point in the top arrow, which also lies above the thumb, reads as SCROLL_UPBUTTON
        /// rather than SCROLL_UP. Returns null when the point is not on a scrollbar or matches no
        /// part.
        /// </summary>
        protected virtual Subitem GetScrollbarSubitem(Point point)
        {
            Subitem subitem = null;
            NonClientSubobject nonclientItem =  GetNonClientSubitem(point);
            if (nonclientItem is NCScrollBar) {
                if (((NCScrollBar)nonclientItem).IsVertical) {
                    if (((NCScrollBar)nonclientItem).TopArrow.Contains(point)) {
                        subitem = new Location("SCROLL_UPBUTTON");                            
                    } else if (point.Y < ((NCScrollBar)nonclientItem).Thumb.Top) {
                        subitem = new Location("SCROLL_UP");                            
                    } else if (((NCScrollBar)nonclientItem).BottomArrow.Contains(point)) {
                        subitem = new Location("SCROLL_DOWNBUTTON");                            
                    } else if (point.Y > ((NCScrollBar)nonclientItem).Thumb.Bottom) {
                        subitem = new Location("SCROLL_DOWN");                            
                    } else if (((NCScrollBar)nonclientItem).Thumb.Contains(point)) {
                        subitem = new Location("SCROLL_VERTICAL_ELEVATOR");                            
                    }
                } else {
                    if (((NCScrollBar)nonclientItem).LeftArrow.Contains(point)) {
                        subitem = new Location("SCROLL_LEFTBUTTON");
                    } else if (point.X < ((NCScrollBar)nonclientItem).Thumb.Left) {
                        subitem = new Location("SCROLL_LEFT");
                    } else if (((NCScrollBar)nonclientItem).RightArrow.Contains(point)) {
                        subitem = new Location("SCROLL_RIGHTBUTTON");
                    } else if (point.X > ((NCScrollBar)nonclientItem).Thumb.Right) {
                        subitem = new Location("SCROLL_RIGHT");
                    } else if (((NCScrollBar)nonclientItem).Thumb.Contains(point)) {
                        subitem = new Location("SCROLL_HORIZONTAL_ELEVATOR");
                    }
                }
            }
            return subitem;
        }
        
        /// <summary>
        /// Runs only when the press is on a visible scrollbar and the first argument is a scroll
        /// Location. It refreshes the cached part rectangles, then stores ScrollArgs with the press
        /// point offset from the object's screen rectangle, e.g. (110, 205) on a rectangle at (100,
        /// 200) gives (10, 5).
        /// </summary>
        protected virtual void SetRecordCache(ArrayList args, Point firstPoint) {
            if (IsPointWithinScrollBar(firstPoint) && args != null && args[0] is Location && ((Location)args[0]).IsScrollLocation())
            {
                CacheScrollBarSubitemRect();
                Rectangle screenRect = GetScreenRectangle();
                if (screenRect.Contains(firstPoint)) {
                    Point clientPoint = new Point(firstPoint.X - screenRect.X, firstPoint.Y - screenRect.Y);
                    CachePredownScrollArgs((Subitem) args[0], clientPoint);
                }
            }
        }
        
        /// <summary>
        /// Refreshes the five part rectangles of each visible bar; the fields of a hidden bar keep
        /// their previous values.
        /// </summary>
        protected virtual void CacheScrollBarSubitemRect() {
            NCScrollBar scrollbar = GetNCScrollBar(true);
            if (scrollbar.Visible) {
                V_ThumbRect = GetScrollBarSubitemRect(new Location("SCROLL_VERTICAL_ELEVATOR"));
                ScrollUpRect = GetScrollBarSubitemRect(new Location("SCROLL_UP"));
                ScrollDownRect = GetScrollBarSubitemRect(new Location("SCROLL_DOWN"));
                UpButtonRect = GetScrollBarSubitemRect(new Location("SCROLL_UPBUTTON"));
                DownButtonRect = GetScrollBarSubitemRect(new Location("SCROLL_DOWNBUTTON"));
            }
            scrollbar = GetNCScrollBar(false);
            if (scrollbar.Visible) {
                H_ThumbRect = GetScrollBarSubitemRect(new Location("SCROLL_HORIZONTAL_ELEVATOR"));
                ScrollLeftRect = GetScrollBarSubitemRect(new Location("SCROLL_LEFT"));
                ScrollRightRect = GetScrollBarSubitemRect(new Location("SCROLL_RIGHT"));
                LeftButtonRect = GetScrollBarSubitemRect(new Location("SCROLL_LEFTBUTTON"));
                RightButtonRect = GetScrollBarSubitemRect(new Location("SCROLL_RIGHTBUTTON"));                
            }
        }

        /// <summary>
        /// Replaces ScrollArgs with the part and the point rebased onto that part's rectangle: a
        /// point (10, 150) on a part whose rectangle starts at (2, 140) gives (8, 10).
        /// </summary>
        protected virtual void CachePredownScrollArgs(Subitem subitem, Point clientPoint) {
            ScrollArgs = new ArrayList();
            ScrollArgs.Add(subitem);
            Rectangle r = GetScrollBarSubitemRect(subitem);
            ScrollArgs.Add(new Point(clientPoint.X - r.X, clientPoint.Y - r.Y));
        }

        /// <summary>
        /// Concatenates a copy of the pre-down ScrollArgs with the part found under the end point,
        /// e.g. [SCROLL_VERTICAL_ELEVATOR, (3, 10), SCROLL_DOWN, (5, 40)]; if the end point matches
        /// no cached part only the start pair is returned.
        /// </summary>
        protected virtual ArrayList GetScrollBarDragArgs(Point clientPoint) {
            
            ArrayList args = GetScrollbarFirstDragArgs();
            ArrayList args2 = GetScrollbarSecondDragArgs(clientPoint);
            args.AddRange(args2);
            return args;
        }

        /// <summary>
        /// Start arguments for a drag between children are a copy of the cached press arguments.
        /// </summary>
        protected virtual ArrayList GetScrollBarAndSubitemFirstDragArgs(Point firstPoint) {
            return SetDownPointArgs(1);
        }
        /// <summary>
        /// End arguments come from GetActionArgs for the end point.
        /// </summary>
        protected virtual ArrayList GetScrollBarAndSubitemSecondDragArgs(Point nthPoint) {
            return GetActionArgs(nthPoint);
        }

        /// <summary>
        /// Returns null when either side yields nothing. SetCurrentMethod then compares the two
        /// lists; when their shapes differ the end arguments are wrapped in a getScreenPoint proxy
        /// specification, which is set on the action and read straight back to be appended as a
        /// single argument. That replaces the action's specification for the moment, so the caller
        /// must set the final method specification afterwards, as ProcessPreUpMouseEvent does.
        /// </summary>
        protected virtual ArrayList GetScrollBarAndSubitemDragArgs(IMouseActionInfo action, Point firstPoint, Point nthPoint) {
            ArrayList args = GetScrollBarAndSubitemFirstDragArgs(firstPoint);
            if (args == null || args.Count == 0) {                
                return null;
            } 
            ArrayList endArgs = GetScrollBarAndSubitemSecondDragArgs(nthPoint);
            if (endArgs == null || endArgs.Count == 0) {                
                return null;
            }
            SetCurrentMethod(args, endArgs);
            if (!DragMethod && endArgs != null) {
                object[] parmArgs = new object[endArgs.Count];
                for (int i = 0; i < endArgs.Count; i++) {
                    parmArgs[i] = endArgs[i];
                }
                action.SetActionMethodSpecification(MethodSpecification.ProxyMethod(this, "getScreenPoint", parmArgs));
                args.Add(action.GetActionMethodSpecification());
            } else {
                args.AddRange(endArgs);
            }
            return args;
        }

        protected virtual ArrayList GetScrollbarFirstDragArgs() {
            return new ArrayList(ScrollArgs);
        }

        /// <summary>
        /// Checks the cached rectangles in a fixed order, horizontal thumb first, and returns the
        /// first matching part with the point rebased onto it; a point in no part gives an empty
        /// list, and Rectangle.Empty fields never match.
        /// </summary>
        protected virtual ArrayList GetScrollbarSecondDragArgs(Point clientPoint) {
            ArrayList args = new ArrayList(2);
            if (H_ThumbRect.Contains(clientPoint)) {
                args.Add(new Location("SCROLL_HORIZONTAL_ELEVATOR"));
                args.Add(new Point(clientPoint.X - H_ThumbRect.X, clientPoint.Y - H_ThumbRect.Y));
            } else if (V_ThumbRect.Contains(clientPoint)) {
                args.Add(new Location("SCROLL_VERTICAL_ELEVATOR"));
                args.Add(new Point(clientPoint.X - V_ThumbRect.X, clientPoint.Y - V_ThumbRect.Y));
            } else if (ScrollUpRect.Contains(clientPoint)) {
                args.Add(new Location("SCROLL_UP"));
                args.Add(new Point(clientPoint.X - ScrollUpRect.X, clientPoint.Y - ScrollUpRect.Y));
            } else if (ScrollDownRect.Contains(clientPoint)) {
                args.Add(new Location("SCROLL_DOWN"));
                args.Add(new Point(clientPoint.X - ScrollDownRect.X, clientPoint.Y - ScrollDownRect.Y));
            } else if (DownButtonRect.Contains(clientPoint)) {
                args.Add(new Location("SCROLL_DOWNBUTTON"));
                args.Add(new Point(clientPoint.X - DownButtonRect.X, clientPoint.Y - DownButtonRect.Y));
            } else if (UpButtonRect.Contains(clientPoint)) {
                args.Add(new Location("SCROLL_UPBUTTON"));
                args.Add(new Point(clientPoint.X - UpButtonRect.X, clientPoint.Y - UpButtonRect.Y));
            } else if (ScrollLeftRect.Contains(clientPoint)) {
                args.Add(new Location("SCROLL_LEFT"));
                args.Add(new Point(clientPoint.X - ScrollLeftRect.X, clientPoint.Y - ScrollLeftRect.Y));
            } else if (ScrollRightRect.Contains(clientPoint)) {
                args.Add(new Location("SCROLL_RIGHT"));
                args.Add(new Point(clientPoint.X - ScrollRightRect.X, clientPoint.Y - ScrollRightRect.Y));
            } else if (LeftButtonRect.Contains(clientPoint)) {
                args.Add(new Location("SCROLL_LEFTBUTTON"));
                args.Add(new Point(clientPoint.X - LeftButtonRect.X, clientPoint.Y - LeftButtonRect.Y));
            } else if (RightButtonRect.Contains(clientPoint)) {
                args.Add(new Location("SCROLL_RIGHTBUTTON"));
                args.Add(new Point(clientPoint.X - RightButtonRect.X, clientPoint.Y - RightButtonRect.Y));
            }
            return args;
        }
        /// <summary>
        /// DragMethod becomes true only when both lists have the same length and both or neither
        /// start with a Subitem: [A, (3, 4)] against [B, (6, 7)] gives true, [A] against [(60, 40)]
        /// gives false. Both lists must be non-empty, which the caller checks first.
        /// </summary>
        protected void SetCurrentMethod(ArrayList args, ArrayList nthPointArgs) {

            if (args.Count != nthPointArgs.Count ||
                (args[0] is Subitem && !(nthPointArgs[0] is Subitem)) ||
                (!(args[0] is Subitem) && nthPointArgs[0] is Subitem)) {
                DragMethod = false;
            } else {
                DragMethod = true;
            }
        }

        /// <summary>
        /// Uses the Win32 ScreenToClient conversion on the test object's window; with no window
        /// handle or a failed call it returns Point.Empty, i.e. (0, 0).
        /// </summary>
        protected virtual Point ScreenToClient(Point point) {
            Point clientPoint = Point.Empty;
            IntPtr windowHandle = theTestObject.GetWindow();
            if (windowHandle != IntPtr.Zero) {
                Rational.Test.Ft.Sys.Graphical.Point p = new Rational.Test.Ft.Sys.Graphical.Point();
                p.x = point.X;
                p.y = point.Y;
                if (Win32Layer.ScreenToClient(windowHandle, ref p)) {
                    clientPoint.X = p.x;
                    clientPoint.Y = p.y;
                }
            }
            return clientPoint;
        }
        /// <summary>
        /// Reverse conversion through Win32 ClientToScreen, with the same (0, 0) result when there
        /// is no window handle or the call fails.
        /// </summary>
        protected virtual Point ClientToScreen(Point point) {
            Point screenPoint = Point.Empty;
            IntPtr windowHandle = theTestObject.GetWindow();
            if (windowHandle != IntPtr.Zero) {
                Rational.Test.Ft.Sys.Graphical.Point p = new Rational.Test.Ft.Sys.Graphical.Point();
                p.x = point.X;
                p.y = point.Y;
                if (Win32Layer.ClientToScreen(windowHandle, ref p)) {
                    screenPoint = new Point(p.x, p.y);
                }
            }
            return screenPoint;
        }
    }
    
}
