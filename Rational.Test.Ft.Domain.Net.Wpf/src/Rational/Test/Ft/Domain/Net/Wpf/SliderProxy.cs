/*
 * Records and plays back user actions on a WPF Slider. While recording, ProcessMouseEvent sends
 * each mouse event state to a handler. A single press calls SetRecordCache, which notes in
 * thumbArg whether the press hit the thumb and stores the value at press time in trackBarValue.
 * The release handlers compare against these cached fields to choose among click, doubleClick,
 * clickTo, drag and n-click forms, usually recording the slider's resulting value as a DPosition.
 * For playback, ClickTo and Drag set Value directly and also queue a SetPositionRunnable.
 * FindSubitem and the rectangle helpers locate the thumb and value positions through the slider's
 * automation peers.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Security;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Value;
using Rational.Test.Ft.Util;
	
namespace Rational.Test.Ft.Domain.Net.Wpf {

    [ThreadingModel(ThreadingModel.STA)]
    public class SliderProxy : RangeBaseProxy, IClickTo {

        /// <summary>
        /// Modifier values are compared by equality with the last event's modifiers, so only a
        /// value exactly equal to MODIFIERS_SHIFT takes the plain, non-position branches below.
        /// </summary>
        private const int MODIFIERS_NONE = 0;
        private const int MODIFIERS_LEFT = 1;
        private const int MODIFIERS_SHIFT = 4;

        /// <summary>
        /// Aliases for the event states that ProcessMouseEvent switches on.
        /// </summary>
        private const int EVENT_PRE_DOWN = MouseEventArgs.PRE_DOWN;
        private const int EVENT_PRE_UP = MouseEventArgs.PRE_UP;
        private const int EVENT_POST_UP = MouseEventArgs.POST_UP;
        private const int EVENT_HOVER = MouseEventArgs.HOVER;

        private Slider myTestObject;
        /// <summary>
        /// Set by SetRecordCache when the press lands on the thumb, and cleared by any other
        /// press; it holds the thumb Location and is used as the head of the recorded argument
        /// list.
        /// </summary>
        protected ArrayList thumbArg = null;
        /// <summary>
        /// The slider value truncated to int by SetRecordCache at press time; for example, 12.9 is
        /// stored as 12. The release handlers compare it with the current Value to tell whether the
        /// press moved the slider.
        /// </summary>
        protected int trackBarValue = 0;

        public SliderProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
            :
            base(domain, channel, theTestObject) {
            this.myTestObject = (Slider)theTestObject;
        }

        public override string GetTestObjectClassName() {
            return WPFTRACKBARTESTOBJECT_CLASSNAME;
        }

        public override String GetRole() {
            return "Slider";
        }

        /// <summary>
        /// Builds the argument list for a single-button drag. When both points are inside, the
        /// method is "drag": the start is thumbArg if the press hit the thumb without exactly
        /// Shift, else the base args of firstPoint, and the end args are appended. When only the
        /// first point is inside, the method is "dragToScreenPoint" with the drop point appended.
        /// For example, a thumb drag ending at value 40 records [thumb Location, DPosition(40)].
        /// </summary>
        protected override ArrayList SetDrag(IMouseActionInfo action, int modifiers, Point firstPoint, Point nthPoint) {
            if (FtDebug.DEBUG) {
                debug.Verbose(GetType().FullName + ".setDrag firstPoint=" + firstPoint + " secondPoint=" + nthPoint);
            }

            ArrayList drag = null;

            bool isP1InControl = IsPointInObject(firstPoint);
            bool isP2InControl = IsPointInObject(nthPoint);
            
            if (isP1InControl && isP2InControl) {
                currentMethod = "drag";
                // Attempted Drag is being performed with an initially clicked point on Thumb.
                if (thumbArg != null && modifiers != MODIFIERS_SHIFT) {
                    // drag is the cached thumbArg list itself, so the appends extend the cached
                    // list too; SetRecordCache replaces it on the next press.
                    drag = thumbArg;
                    ArrayList thumbPtArgs = GetActionArgs(nthPoint);
                    // A null args list counts as zero items, so nothing is appended.
                    for (int i = 0; i < ((thumbPtArgs != null) ? thumbPtArgs.Count : 0); i++) {
                        drag.Add(thumbPtArgs[i]);
                    }
                    
                } else {
                    drag = base.GetActionArgs(firstPoint);
                    ArrayList thumbPtArgs = base.GetActionArgs(nthPoint);
                    for (int i = 0; i < ((thumbPtArgs != null) ? thumbPtArgs.Count : 0); i++) {
                        drag.Add(thumbPtArgs[i]);
                    }
                    
                }
            } else if (isP1InControl) {
                if (FtDebug.DEBUG) {
                    debug.Verbose(GetType().FullName + ".setDrag - about to call GetDropPointMethodSpecification()");
                }
                if (thumbArg != null && modifiers != MODIFIERS_SHIFT) {
                    drag = thumbArg;
                } else {
                    drag = base.GetActionArgs(firstPoint);
                }
                // Returning here, before currentMethod is set, leaves the method null for this
                // branch.
                if (drag == null || drag.Count == 0) {
                    return null;
                }
                currentMethod = "dragToScreenPoint";
                drag.Add(action.GetDropPointMethodSpecification());
            } else {
                if (FtDebug.DEBUG) {
                    debug.Verbose("firstpoint is not within object!");
                }
            }

            // With the first point outside the control nothing is recorded.
            if (drag == null) {
                return null;
            }
            // Left and no-modifier presses add nothing. Any other value becomes a leading
            // MouseModifiers argument, e.g. Shift gives [MouseModifiers(4), ...].
            if (modifiers != MODIFIERS_LEFT && modifiers != MODIFIERS_NONE) {
                drag.Insert(0, new MouseModifiers(modifiers));
            }
            return drag;
        }        

        /// <summary>
        /// Builds arguments for multi-click actions. Drags follow SetDrag's layout under the names
        /// "nClickDrag" and "nClickDragToScreenPoint". A non-drag inside the control records
        /// "nClick" with base args when exactly Shift is held. Otherwise it records "clickTo" and
        /// returns straight from SetClickArgs, without the click count. For example, a Shift
        /// triple-click on the track gives [3, MouseModifiers(4), base args].
        /// </summary>
        protected override ArrayList SetMultiClickAction(IMouseActionInfo action, int clicks, int modifiers, bool isDrag, Point firstPoint, Point lastPoint) {
            if (FtDebug.DEBUG) {
                debug.Verbose(GetType().FullName + ".SetMultiClickAction firstPoint=" + firstPoint + " secondPoint=" + lastPoint);
            }
            
            ArrayList multiClickAction = null;

            bool isP1InControl = IsPointInObject(firstPoint);
            bool isP2InControl = IsPointInObject(lastPoint);

            if (isDrag) {
                if (isP1InControl && isP2InControl) {
                    currentMethod = "nClickDrag";
                    if (FtDebug.DEBUG) {
                        debug.Verbose(GetType().FullName + ".SetMultiClickAction - about to call nClickDrag()");
                    }
                    if (thumbArg != null && modifiers != MODIFIERS_SHIFT) {
                        multiClickAction = thumbArg;
                        ArrayList thumbPtArgs = GetActionArgs(lastPoint);
                        for (int i = 0; i < ((thumbPtArgs != null) ? thumbPtArgs.Count : 0); i++) {
                            multiClickAction.Add(thumbPtArgs[i]);
                        }

                    } else {
                        multiClickAction = base.GetActionArgs(firstPoint);
                        ArrayList thumbPtArgs = base.GetActionArgs(lastPoint);
                        for (int i = 0; i < ((thumbPtArgs != null) ? thumbPtArgs.Count : 0); i++) {
                            multiClickAction.Add(thumbPtArgs[i]);
                        }

                    }

                    if (multiClickAction == null || multiClickAction.Count == 0) {
                        return null;
                    }
                } else if (isP1InControl) {
                    if (FtDebug.DEBUG) {
                        debug.Verbose(GetType().FullName + ".SetMultiClickAction - about to call GetDropPointMethodSpecification()");
                    }
                    if (thumbArg != null && modifiers != MODIFIERS_SHIFT) {
                        multiClickAction = thumbArg;
                    } else {
                        multiClickAction = base.GetActionArgs(firstPoint);
                    }
                    if (multiClickAction == null || multiClickAction.Count == 0) {
                        return null;
                    }
                    currentMethod = "nClickDragToScreenPoint";
                    multiClickAction.Add(action.GetDropPointMethodSpecification());
                } else {
                    if (FtDebug.DEBUG) {
                        debug.Verbose("firstpoint is not within object!");
                    }
                }
            } else {
                if (isP1InControl) {
                    if (FtDebug.DEBUG) {
                        debug.Verbose("record as simple object based NClick");
                    }
                    if (modifiers == MODIFIERS_SHIFT) {
                        multiClickAction = base.GetActionArgs(firstPoint);
                        currentMethod = "nClick";
                    } else {
                        // An unchanged value with a press off the thumb means the clicks moved
                        // nothing, so no action is recorded.
                        if ((trackBarValue == myTestObject.Value) && (thumbArg == null))
                        {
                            return null;
                        }
                        // clickArgs is the field SetClickArgs reads, so it must be set before that
                        // call.
                        clickArgs = GetActionArgs(firstPoint);
                        multiClickAction = SetClickArgs(modifiers);
                        currentMethod = "clickTo";
                        return multiClickAction;
                    }
                }
            }
            // With the first point outside the control nothing is recorded.
            if (multiClickAction == null) {
                return null;
            }
            // Unlike SetDrag, only a zero value is left out here, so a left-button value of 1 is
            // also recorded as a MouseModifiers argument.
            if (modifiers != MODIFIERS_NONE) {
                multiClickAction.Insert(0, new MouseModifiers(modifiers));
            }
            // The click count always goes first, ahead of any modifiers.
            multiClickAction.Insert(0, clicks);
            return multiClickAction;
        }

        /// <summary>
        /// Runs on each single-click press. It clears thumbArg, and if the press is on the thumb it
        /// starts a fresh list holding the thumb Location. It then caches the truncated value
        /// before handing the arguments on to the base class.
        /// </summary>
        protected override void SetRecordCache(ArrayList args, Point firstPoint) {
            Subitem cls = null;
            thumbArg = null;
            if (IsPointWithinThumb(firstPoint))
            {
                // A fresh list each time the thumb is pressed; a press elsewhere clears it.
                thumbArg = new ArrayList();
                cls = Location.GetThumb();
                thumbArg.Add(cls);
            }
            trackBarValue = (int)myTestObject.Value;
            base.SetRecordCache(args, firstPoint);
        }

        /// <summary>
        /// firstPoint is a screen point; GetThumbScreenRect returns Rect.Empty when there is no
        /// thumb peer, and Rect.Empty contains no point.
        /// </summary>
        private bool IsPointWithinThumb(Point firstPoint) {
            if (GetThumbScreenRect().Contains(WpfConverter.GetWpfPoint(firstPoint)) == true) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Ignores the point and returns a one-element list holding the slider's current Value. A
        /// click that moves the slider to 30 therefore records DPosition(30), not the mouse
        /// location.
        /// </summary>
        protected override ArrayList GetActionArgs(Point point) {
            Subitem cls = null;
            ArrayList arguments = new ArrayList();

            cls = new DPosition(myTestObject.Value);

            if (cls != null){
                arguments.Add(cls);
            }
            return arguments;
        }

        /// <summary>
        /// Single presses are cached at pre-down. Multi-clicks and drags are recorded at pre-up,
        /// and a plain single click at post-up. For example, a double-click passes through pre-down
        /// with count 1, then pre-up with count 2. currentMethod starts null, so branches that
        /// choose nothing record nothing.
        /// </summary>
        public override void ProcessMouseEvent(IMouseActionInfo action) {
            if (FtDebug.DEBUG) {
                debug.Verbose("Process Mouse Event: event=" + action.GetEventState());
            }
            currentMethod = null;
            switch (action.GetEventState()) {
                case EVENT_PRE_DOWN:
                    if (action.GetClickCount() == 1) {
                        ProcessPreDownMouseEvent(action);
                    }
                    break;

                case EVENT_PRE_UP:
                    if (action.GetClickCount() != 1 || action.IsDrag()) {
                        ProcessPreUpMouseEvent(action);
                    }
                    break;

                case EVENT_POST_UP:
                    if (action.GetClickCount() == 1 && !action.IsDrag()) {
                        ProcessPostUpMouseEvent(action);
                    }
                    break;

                case EVENT_HOVER:
                    ProcessHoverMouseEvent(action);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Caches press state from the first event, records a provisional "click" with no
        /// arguments, and captures the command flags in preDownState for the release handlers.
        /// </summary>
        protected override void ProcessPreDownMouseEvent(IMouseActionInfo action) {
            IMouseEventInfo mei = action.GetEventInfo(0);
            int lastEvent = action.GetEventCount() - 1;
            IMouseEventInfo lastEventInfo = action.GetEventInfo(lastEvent);
            Point pt = new Point(mei.GetX(), mei.GetY());
            SetRecordCache(null, pt);

            currentMethod = "click";
            preDownState = GetScriptCommandFlags();
            SetMethodSpecification(action, currentMethod, null, preDownState);
        }

        /// <summary>
        /// Picks the recording at release. Counts above 2, or drags with a count above 1, go to
        /// SetMultiClickAction. A double-click without drag becomes doubleClick or clickTo, and a
        /// single drag goes to SetDrag. For example, a double-click that moves the value from 10 to
        /// 20 records clickTo with DPosition(20).
        /// </summary>
        protected override void ProcessPreUpMouseEvent(IMouseActionInfo action) {
            if (FtDebug.DEBUG) {
                debug.Verbose(GetType().FullName + ".ProcessPreUpMouseEvent()");
            }
            
            ArrayList arguments = null;
            int lastEvent = action.GetEventCount() - 1;

            IMouseEventInfo firstEventInfo = action.GetEventInfo(0);
            IMouseEventInfo lastEventInfo = action.GetEventInfo(lastEvent);

            int modifiers = lastEventInfo.GetModifiers();

            Point firstPoint = new Point(firstEventInfo.GetX(), firstEventInfo.GetY());
            Point lastPoint = new Point(lastEventInfo.GetX(), lastEventInfo.GetY());

            int preUpClickCount = action.GetClickCount();

            if (preUpClickCount > 2 || ((action.IsDrag() && (preUpClickCount > 1)))) {
                if (FtDebug.DEBUG) {
                    debug.Verbose("Recording NClick or NClickDrag");
                }
                arguments = SetMultiClickAction(action, preUpClickCount, modifiers,
                        action.IsDrag(), firstPoint, lastPoint);
                // A null result means nothing should be recorded, so the method specification is
                // skipped.
                if (arguments == null) {
                    return;
                }
            } else if (preUpClickCount == 2 && !action.IsDrag()) {              
                if (modifiers == MODIFIERS_SHIFT) {
                    clickArgs = base.GetActionArgs(firstPoint);
                    currentMethod = "doubleClick";
                }
                else {
                    // If the value is unchanged and the press missed the thumb, a plain
                    // doubleClick with no position arguments is recorded.
                    if ((trackBarValue == myTestObject.Value) && (thumbArg == null))
                    {
                        clickArgs = null;
                        currentMethod = "doubleClick";
                    }
                    else
                    {
                        clickArgs = GetActionArgs(firstPoint);
                        currentMethod = "clickTo";
                    }
                }
                arguments = SetClickArgs(modifiers);
            } else if (action.IsDrag()) {
                if (FtDebug.DEBUG) {
                    debug.Verbose("Recording drag");
                }
                arguments = SetDrag(action, modifiers, firstPoint, lastPoint);
            }
            if (currentMethod != null) {
                SetMethodSpecification(action, currentMethod, arguments, preDownState);
            }
        }
        
        /// <summary>
        /// Records a plain single click. Exactly Shift gives "click" with base args at the press
        /// point; anything else gives "clickTo" with the slider's resulting value. The command
        /// flags are captured again at this point.
        /// </summary>
        protected void ProcessPostUpMouseEvent(IMouseActionInfo action) {
            IMouseEventInfo firstEventInfo = action.GetEventInfo(0);
            int lastIndex = action.GetEventCount() - 1;
            IMouseEventInfo lastEventInfo = action.GetEventInfo(lastIndex);
            Point firstPoint = new Point(firstEventInfo.GetX(), firstEventInfo.GetY());
            Point lastPoint = new Point(0, 0);

            if (lastEventInfo.GetModifiers() == MODIFIERS_SHIFT) {
                clickArgs = base.GetActionArgs(firstPoint);
                currentMethod = "click";
            } else {
                clickArgs = GetActionArgs(firstPoint);
                currentMethod = "clickTo";
            }
            preDownState = GetScriptCommandFlags();
            SetMethodSpecification(action, currentMethod, SetClickArgs(lastEventInfo.GetModifiers()), preDownState);
        }

        /// <summary>
        /// Resolves playback subitems. A thumb Location maps to thumb info, and any other Location
        /// or subitem type throws. A Position or DPosition maps to a position rectangle only if it
        /// lies within Minimum..Maximum inclusive; otherwise the result is null. For example, with
        /// range 0..10, Position(11) gives null.
        /// </summary>
        protected override WpfSubitemInfo FindSubitem(Subitem subitem) {
            TrackBarSubitemInfo  sliderSubItemInfo = null;
            if (subitem is Location) {
                if (((Location)subitem).IsThumb()) {
                    sliderSubItemInfo = GetThumbInfo();
                }
                else {
                    throw new UnsupportedSubitemException(subitem);
                }
            } else if (subitem is Position) {
                Int32 val = ((Position)subitem).GetPosition();
                if ((val >= (myTestObject.Minimum)) && (val <= (myTestObject.Maximum))) {
                    sliderSubItemInfo = GetPositionInfo(val);
                }
                else {
                    return null;
                }
            } else if (subitem is DPosition) {
                Double doubleVal = ((DPosition)subitem).GetPosition();
                if ((doubleVal >= (myTestObject.Minimum)) && (doubleVal <= (myTestObject.Maximum))) {
                    sliderSubItemInfo = GetPositionInfo(doubleVal);
                }
                else {
                    return null;
                }
            } else {
                throw new UnsupportedSubitemException(subitem);
            }

            return sliderSubItemInfo;
        }

        private TrackBarSubitemInfo GetPositionInfo(double val) {
            TrackBarSubitemInfo  sliderSubitemInfo = new TrackBarSubitemInfo();
            sliderSubitemInfo.SetValue(val);
            System.Windows.Rect rect = GetPositionRect(val);
            sliderSubitemInfo.SetSubitemRect(rect);
            
            sliderSubitemInfo.SetPosition(true);
            return sliderSubitemInfo;
        }

        /// <summary>
        /// Maps a value to a one-pixel line across the track, inset by half the thumb.
        /// Horizontally, the offset is (width - thumbWidth) / range * (value - min); with width
        /// 200, thumb 20, range 0..100 and value 50 this gives 90, so x = rect.X + 10 + 90.
        /// Vertically, the value is measured from Maximum, so Maximum lies at the top.
        /// </summary>
        protected System.Windows.Rect GetPositionRect(double plyVal) {
            System.Windows.Rect rect = GetClientRectangle();
            double min = myTestObject.Minimum;
            double max = myTestObject.Maximum;
            double range = max - min;
            System.Windows.Rect ptRect = System.Windows.Rect.Empty;

            double thumbWidth = 0;
            double delta = 0;
            if (myTestObject.Orientation == Orientation.Horizontal)
            {

            
                // The thumb rectangle comes from GetThumbInfo, already converted to
                // slider-relative coordinates.
                thumbWidth = GetThumbInfo().GetSubitemRect().Width;
                delta = rect.Width - thumbWidth;

                double posV = (delta / range) * (plyVal - min);
                ptRect = new System.Windows.Rect(posV + rect.X + thumbWidth / 2, rect.Y, 1, rect.Height);
            }
            else {
                System.Windows.Rect thumbRect = GetThumbInfo().GetSubitemRect();
                thumbWidth = thumbRect.Height;
                delta = rect.Height - thumbWidth;

                double posV = (delta / range) * (max - plyVal);
                ptRect = new System.Windows.Rect(thumbRect.X, rect.Y + thumbWidth / 2 + posV, thumbRect.Width, 1);
            }
            return ptRect;
        }

        /// <summary>
        /// Returns the bounding rectangle, in screen coordinates, of the first Thumb peer among the
        /// slider peer's children, or Rect.Empty if there is none.
        /// </summary>
        private System.Windows.Rect GetThumbScreenRect() {
            System.Windows.Rect thumbRect = System.Windows.Rect.Empty;

            SliderAutomationPeer peer = new SliderAutomationPeer(myTestObject);
            System.Collections.Generic.List<AutomationPeer> liPeers = peer.GetChildren();
            
            foreach (AutomationPeer p in liPeers) {
                if (p is ThumbAutomationPeer) {
                    ThumbAutomationPeer thumbPeer = (ThumbAutomationPeer)p;
                    thumbRect = thumbPeer.GetBoundingRectangle();
                    break;
                }
            }

            return thumbRect;
        }
        
        /// <summary>
        /// Searches for the same Thumb peer, converting its clickable point and rectangle origin
        /// from screen to slider-relative coordinates with PointFromScreen; the size is copied as
        /// is. Returns null if no Thumb peer is found.
        /// </summary>
        private TrackBarSubitemInfo GetThumbInfo() {
            TrackBarSubitemInfo  sliderSubitemInfo = null;

            SliderAutomationPeer peer = new SliderAutomationPeer(myTestObject);
            System.Collections.Generic.List<AutomationPeer> liPeers = peer.GetChildren();

            foreach (AutomationPeer p in liPeers) {
                if (p is ThumbAutomationPeer) {
                    ThumbAutomationPeer thumbPeer = (ThumbAutomationPeer)p;
                    sliderSubitemInfo = new TrackBarSubitemInfo();
                    sliderSubitemInfo.SetClikablePoint(myTestObject.PointFromScreen(thumbPeer.GetClickablePoint()));
                    System.Windows.Rect rect = thumbPeer.GetBoundingRectangle();
                    System.Windows.Rect convertedRect = new System.Windows.Rect(myTestObject.PointFromScreen(rect.Location), new System.Windows.Size(rect.Width, rect.Height));
                    sliderSubitemInfo.SetSubitemRect(convertedRect);
                    sliderSubitemInfo.SetThumb(true);
                    break;
                }
            }
            return sliderSubitemInfo;
        }

        #region Private helper class
        
        /// <summary>
        /// Carries a target value for a slider. Send assigns Value only when it differs from the
        /// target, then clears the proxy's pending post-action request. ClickTo and Drag queue it
        /// through SetPostActionRequest.
        /// </summary>
        private class SetPositionRunnable : ChannelRunnable {
            // The attributes

            private double position;
            private object theTestObject;
            private ProxyTestObject proxy;
            /// <summary>
            /// Static loggers shared by all instances, one for the channel category and one for the
            /// proxy category.
            /// </summary>
            private static FtDebug debugChannel = new FtDebug("channel");		// tell the channel what to log
            private static FtDebug debugProxy = new FtDebug("proxy");		// tell the proxy what to log

            // Constructor
            public SetPositionRunnable(double position, object theTestObject, ProxyTestObject proxy) {
                this.position = position;
                this.theTestObject = theTestObject;
                this.proxy = proxy;
            }
            // Operations
            public override object Send() {
                if (FtDebug.DEBUG) {
                    debugChannel.Debug("TrackBar proxy running PostActionRequest: SetPositionRunnable");
                    debugProxy.Debug("TrackBar proxy running PostActionRequest: SetPositionRunnable");
                }
                double currentPosition = position;

                if (((Slider)theTestObject).Value != currentPosition) {
                    ((Slider)theTestObject).Value = currentPosition;
                }
                ((SliderProxy)proxy).ClearPostActionRequest();
                return null;
            }
        }
        #endregion

        #region IClickTo Members

        /// <summary>
        /// Clicking a subitem at a point always throws UnsupportedMethodException.
        /// </summary>
        public void ClickTo(MouseModifiers modifiers, Subitem subitem, Point pt) {
            throw new UnsupportedMethodException(GetObjectClassName(), "ClickTo(modifiers,subitem,pt)");
        }

        /// <summary>
        /// Only left-button modifiers do anything. Position and DPosition are read as doubles,
        /// other subitems throw, and values outside Minimum..Maximum are silently ignored. For
        /// example, with range 0..100, DPosition(42.5) queues a runnable and sets Value to 42.5.
        /// </summary>
        public void ClickTo(MouseModifiers modifiers, Subitem subitem) {
            GetObjectReadyForAction();
            if (modifiers.IsLeft()) {
                double val = 0.0;

                if (subitem is DPosition) {
                    val = ((DPosition)subitem).GetPosition();
                }
                else if (subitem is Position) {
                    val = ((Position)subitem).GetPosition();
                }
                else {
                    throw new UnsupportedSubitemException(subitem);
                }
                
                if (val <= (myTestObject.Maximum) && val >= (myTestObject.Minimum)) {
                    SetPostActionRequest(new SetPositionRunnable(val, myTestObject, this));
                    myTestObject.Value = val;
                }
            }
        }

        public void ClickTo(Subitem subitem) {
            ClickTo(MouseModifiers.Left(), subitem);
        }

        #endregion

        #region functions to send click to various parts of slider
        
        private Point GetSliderEdgePoint() {
            Point edgePoint = new Point(1,1);
            return edgePoint;
        }

        /// <summary>
        /// Acts only when the drag starts at the thumb Location. It reads the target from a
        /// Position or DPosition, queues a runnable, and assigns Value when the truncated current
        /// value differs. For example, with Value 7.6 and target 7, the truncated 7 equals 7.0, so
        /// only the queued runnable changes the value.
        /// </summary>
        public override void Drag(MouseModifiers modifiers, Subitem subitem1, Subitem subitem2) {
            GetObjectReadyForAction();
            double val = 0.0;
            if (subitem1 is Location && ((Location)subitem1).IsThumb()) {
                if (subitem2 is Position) {
                    val = ((Position)subitem2).GetPosition();
                }
                else if (subitem2 is DPosition) {
                    val = ((DPosition)subitem2).GetPosition();
                }
                else {
                    throw new UnsupportedSubitemException(subitem2);
                }
                
                SetPostActionRequest(new SetPositionRunnable(val, myTestObject, this));

                int val1 = (int)myTestObject.Value;
                if (val1 != val) {
                    myTestObject.Value = val;
                }
            }

        }

        /// <summary>
        /// A click with no point always goes to the fixed point (1,1) from GetSliderEdgePoint.
        /// </summary>
        public override void Click(MouseModifiers modifiers) {
            Click(modifiers, GetSliderEdgePoint());
        }

        public override void DoubleClick(MouseModifiers modifiers) {
            DoubleClick(modifiers, GetSliderEdgePoint());
        }

        /// <summary>
        /// Clicks on a subitem at a point always throw, as does the DoubleClick form below.
        /// </summary>
        public override void Click(MouseModifiers modifiers, Subitem subitem, DPoint pt) {
            throw new UnsupportedMethodException(GetType().Name, "Click(modifiers,subitem,pt)");
        }

        public override void DoubleClick(MouseModifiers modifiers, Subitem subitem, DPoint pt) {
            throw new UnsupportedMethodException(GetType().Name, "DoubleClick(modifiers,subitem,pt)");
        }

        #endregion
    }
        
    /// <summary>
    /// Subitem details for slider playback. GetThumbInfo marks the thumb flag, and GetPositionInfo
    /// stores the value and marks the position flag.
    /// </summary>
    public class TrackBarSubitemInfo : WpfSubitemInfo {
        protected bool isThumb = false;
        protected bool isPosition = false;

        private double Value;

        public TrackBarSubitemInfo() {
        }

        public TrackBarSubitemInfo(double Val) {

            this.Value = Val;
        }

        public void SetValue(double Val) {
            this.Value = Val;
        }

        public double GetValue() {
            return this.Value;
        }

        public void SetThumb(Boolean Thumb) {
            this.isThumb = Thumb;
        }

        public Boolean IsThumb() {
            return isThumb;
        }

        public void SetPosition(Boolean Position) {
            this.isPosition = Position;
        }

        public Boolean IsPosition() {
            return isPosition;
        }
    }
}
