/*
 * Records and plays back user actions on a UI Automation slider for a functional test tool. When
 * recording, ProcessMouseEvent routes each mouse phase to a handler. A press caches whether it hit
 * the thumb, in thumbArg, and the slider's value, in trackBarValue. Later handlers compare against
 * these to choose among clickTo, click, drag and their multi-click forms, and to build the
 * argument lists. When playing back, ClickTo and Drag do not move the mouse. They check the
 * requested position against the slider's minimum and maximum and then call SetValue.
 */
using System;
using System.Windows.Automation;
using System.Drawing;
using System.Collections;


using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Value;

namespace Rational.Test.Ft.Domain.UIA {

	public class SliderProxy : RangeBaseProxy, IClickTo
	{

		/// <summary>
		/// Set by SetRecordCache on each single-click press: a one-item list holding the thumb
		/// Location when the press landed on the thumb, otherwise null. A non-null value means the
		/// gesture started on the thumb.
		/// </summary>
		protected ArrayList thumbArg;
		/// <summary>
		/// Slider value captured at the press, stored as an int. It is compared with GetValue()
		/// later to tell whether the click changed anything.
		/// </summary>
		protected int trackBarValue;

		public SliderProxy(UIATestDomainImplementation domain, object theTestObject) : base(domain, theTestObject)
		{
		}

        public override string GetTestObjectClassName()
        {
            return "TrackbarTestObject";
        }

        public override string GetRole()
        {
            return "Slider";
        }

        public override ProxyTestObject[] GetChildren()
        {
            // Returning null exposes the thumb and other parts only through Location subitems, not
            // as child test objects.
            if (FtDebug.DEBUG)
            {
                debug.debug("SliderProxy, getchildren, returning nothing for slider.");
            }
            return null;
        }

        public override MethodSpecification GetDataDrivableCommand()
        {
            // Builds ClickTo(AtDPosition(<datapool ref of current value>)), so a data-driven
            // script can replay a click to whatever value the datapool supplies.
            MethodSpecification clicktoarg1 = MethodSpecification.DatapoolRef(GetValue());
    
            MethodSpecification result = MethodSpecification.ScriptMethod("AtDPosition",new object[] { clicktoarg1});

            return MethodSpecification.ProxyMethod(this, "ClickTo", new object[] { result });
        }

		protected override ArrayList SetDrag(IMouseActionInfo action, int modifiers, Point firstPoint, Point nthPoint)
		{
			if (FtDebug.DEBUG) debug.Verbose(this.GetType().FullName + ".setDrag firstPoint=" + firstPoint + " secondPoint=" + nthPoint);
			ArrayList args = null;
			// "Date region" here means the point lies inside the slider's bounds.
			bool firstIsDateRegion = IsPointInObject(firstPoint);
			bool secondIsDateRegion = IsPointInObject(nthPoint);
			// A drag counts as in-object if both points are inside, or if it began on the thumb of
			// an enabled slider even though it ended outside.
			if (firstIsDateRegion && (secondIsDateRegion || (thumbArg != null && IsEnabled())))
			{
                currentMethod = "drag";
                // Unless the modifier value is 4, a drag from the thumb is recorded as
                // thumb-to-value. GetActionArgs ignores the point and yields the value after the
                // drag. Otherwise both ends are recorded as point-based args.
                if (thumbArg != null && modifiers != 4){
                    // args is the cached list itself, so the appended items also stay in thumbArg.
                    args = thumbArg;
                    ArrayList actionArgs = GetActionArgs(nthPoint);
                    int count = actionArgs != null ? actionArgs.Count : 0;
                    for (int i = 0; i < count; i++) {
                        args.Add(actionArgs[i]);
                    }
                }else{
                    args= base.GetActionArgs(firstPoint);
                    ArrayList actionArgs = base.GetActionArgs(nthPoint);
                    int count = actionArgs != null ? actionArgs.Count : 0;
                for (int i = 0; i < count; i++) {
                        args.Add(actionArgs[i]);
                    }
                }
            }
			else
			{
				// Drag left the object: only the start is recorded, followed by the drop-point
				// spec, giving dragToScreenPoint.
				if (firstIsDateRegion)
				{
					if (FtDebug.DEBUG) debug.Verbose(GetType().FullName + ".setDrag - about to call GetDropPointMethodSpecification()");
                    if (thumbArg != null && modifiers != 4){
                        args = thumbArg;
                    }else{
                        args = base.GetActionArgs(firstPoint);
                    }
				    if (args == null || args.Count == 0)
					{
						return null;
					}
                    currentMethod = "dragToScreenPoint";
					args.Add(action.GetDropPointMethodSpecification());
				}
				else if (FtDebug.DEBUG)
				{
					debug.verbose("SliderProxy, firstpoint is not within object!");
				}
			}
			// Modifier values 0 and 1 are not written into the script; any other value is
			// prepended as a MouseModifiers argument.
			if (modifiers != 0 && modifiers != 1)
			{
				args.Insert(0, new MouseModifiers(modifiers));
			}
			return args;
		}
		
		
		protected override ArrayList SetMultiClickAction(IMouseActionInfo action, int clicks, int modifiers, bool isDrag, Point firstPoint, Point lastPoint)
		{
			if (FtDebug.DEBUG) debug.Verbose(this.GetType().FullName + ".SetMultiClickAction firstPoint=" + firstPoint + " secondPoint=" + lastPoint);
			ArrayList args = null;
			bool firstIsDateRegion = IsPointInObject(firstPoint);
			bool secondIsDateRegion = IsPointInObject(lastPoint);
			// Same region and thumb logic as SetDrag, but for gestures with a click count. The
			// count is placed at index 0, so the final order is [clicks, modifiers?, subitems...].
			bool hasModifiers = modifiers != 0;
			if (isDrag)
			{
				if (firstIsDateRegion & secondIsDateRegion)
				{
					currentMethod = "nClickDrag";
					if (FtDebug.DEBUG) debug.Verbose(this.GetType().FullName + ".SetMultiClickAction - about to call nClickDrag()");
                    if (thumbArg != null && modifiers != 4){
                        args = thumbArg;
                        ArrayList actionArgs = GetActionArgs(lastPoint);
                        int count = actionArgs != null ? actionArgs.Count : 0;
                        for (int i = 0; i < count; i++) {
                            args.Add(actionArgs[i]);
                        }
                    }else{
                        args= base.GetActionArgs(firstPoint);
                        ArrayList actionArgs = base.GetActionArgs(lastPoint);
                        int count = actionArgs != null ? actionArgs.Count : 0;
                        for (int i = 0; i < count; i++) {
                            args.Add(actionArgs[i]);
                        }
                    }
				    if (args == null || args.Count == 0)
					{
						return null;
					}
				}
				else if (firstIsDateRegion)
				{
					if (FtDebug.DEBUG) debug.Verbose(this.GetType().FullName + ".SetMultiClickAction - about to call GetDropPointMethodSpecification()");
                    if (thumbArg != null && modifiers != 4){
                        args = thumbArg;
                    }else{
                        args = base.GetActionArgs(firstPoint);
                    }
				    if (args == null || args.Count == 0)
					{
						return null;
					}
					currentMethod = "nClickDragToScreenPoint";
					args.Add(action.GetDropPointMethodSpecification());
				}
				else if (FtDebug.DEBUG)
				{
					debug.verbose("SliderProxy, firstpoint is not within object!");
				}
			}
			else if (firstIsDateRegion)
			{
				if (FtDebug.DEBUG)
				{
					debug.verbose("SliderProxy, record as simple object based NClick");
				}
                //for the slider, record click, if modifier received is scrollbar
                //in all other cases, the method should be clickTo instead
                if (modifiers == 4){
                    args = base.GetActionArgs(firstPoint);
                    currentMethod = "nClick"; 
                }else{
                    // A press and release that did not change the value and did not start on the
                    // thumb yields null, so nothing is recorded.
                    if (trackBarValue == GetValue() && thumbArg == null){//no drag and the same value then record nothing
                        return null;
                    }else if (IsEnabled()){ // if not disabled then record clickTo(position)
				        // clickArgs is assigned before SetClickArgs runs. This path returns early,
				        // so neither the click count nor the modifier insert below is applied.
				        clickArgs = GetActionArgs(firstPoint);
                        args = SetClickArgs(modifiers);
				        currentMethod = "clickTo";
				        return args;
                    }else{ //if disabled then fall back to simple click
                        args = base.GetActionArgs(firstPoint);
                        currentMethod = "nClick";
				    }
                }
			}
			if (hasModifiers)
			{
				args.Insert(0, new MouseModifiers(modifiers));
			}
			args.Insert(0, clicks);
			return args;
		}
		
		/// <summary>
		/// The args parameter is not read. Only the press point matters: it resets thumbArg and
		/// then refills it if the point lies on the thumb.
		/// </summary>
		protected virtual void SetRecordCache(ArrayList args, Point firstPoint)
		{
			Subitem subitem = null;
			thumbArg = null;
			if (IsPointWithinThumb(firstPoint))
			{
				thumbArg = new ArrayList();
				subitem = Location.GetThumb();
				thumbArg.Add(subitem);
			}
			// Captured at the press, so the release handlers can compare it with the value after
			// the gesture.
			trackBarValue = (int) GetValue();
            if (FtDebug.DEBUG) debug.debug("SliderProxy, SetRecordCache(System.Collections.ArrayList args, System.Drawing.Point firstPoint)");
        }
		
		private bool IsPointWithinThumb(Point firstPoint)
		{
			// The rect is Rect.Empty when no thumb child exists, and Contains is then false, so a
			// missing thumb reads as "not on thumb".
			System.Windows.Rect r = GetThumbScreenRect();

			// Converts the System.Drawing point to a WPF point so it can be tested against the
			// automation bounding rectangle; both are treated as screen coordinates.
			System.Windows.Point firstPointP = new System.Windows.Point(firstPoint.X, firstPoint.Y);
            if (r.Contains(firstPointP))
			{			
				return true;
			}
			return false;
		}
		

		/// <summary>
		/// Ignores the point and returns the slider's current value as a DPosition. Calling it
		/// after the gesture therefore records the resulting value, not where the mouse was.
		/// Callers that need the point use base.GetActionArgs instead.
		/// </summary>
		protected override ArrayList GetActionArgs(Point point)
		{
			
			Subitem subitem = null;
			ArrayList args = new ArrayList();
			
            subitem = new DPosition(GetValue());
			if (subitem != null)
			{
				args.Add(subitem);
			}
			return args;
		}

        public override MethodSpecification GetMethodSpecForPoint(Point pt)
        {
            Subitem subitem = null;
            ArrayList args = new ArrayList();
            // A point on the thumb maps to the thumb Location; any other point uses the base
            // class's point-based subitems.
            if (IsPointWithinThumb(pt))
			{
				subitem = Location.GetThumb();
				args.Add(subitem);
			}
            else
			{
                args = base.GetActionArgs(pt);
			}
            if (args != null)
			{
				// Copies the ArrayList into an object array for getScreenPoint. The base fallback
				// below runs only when base.GetActionArgs returned null.
				object[] stringArray = new object[args.Count];
				for (int i = 0;i < args.Count;i++)
				{
					stringArray[i] = args[i];
				}

                return MethodSpecification.ProxyMethod(this, "getScreenPoint", stringArray, GetScriptCommandFlags());
			}
            return base.GetMethodSpecForPoint(pt);
        }

		
		
		public override void  ProcessMouseEvent(IMouseActionInfo action)
		{
			if (FtDebug.DEBUG) debug.verbose("SliderProxy, Process Mouse Event: event=" + action.GetEventState());
			
			// Cleared on every event so a handler that decides nothing leaves currentMethod null
			// and records nothing.
			currentMethod = null;
			
			switch (action.GetEventState())
			{
				
				// Press phase. Only a single press caches thumb and value state; later presses of
				// a multi-click keep the first press's cache.
				case 1: 
					if (action.GetClickCount() == 1)
					{
						ProcessPreDownMouseEvent(action);
					}
					break;
				
				// Pre-release phase handles multi-clicks and drags. A plain single click waits for
				// the post-release phase (case 4), when the final value is known.
				case 2: 
					if (action.GetClickCount() != 1 || action.IsDrag())
					{
						ProcessPreUpMouseEvent(action);
					}
					break;
				
				case 4: 
					if (action.GetClickCount() == 1 && !action.IsDrag())
					{
						ProcessPostUpMouseEvent(action);
					}
					break;
				
				case 3: 
					break;
				
				case 8: 
					ProcessHoverMouseEvent(action);
					break;
				}
		}
		
		protected override void  ProcessHoverMouseEvent(IMouseActionInfo action)
		{
			IMouseEventInfo firstEvent = action.GetEventInfo(0);

			Point firstPoint = new Point(firstEvent.GetX(), firstEvent.GetY());
			ArrayList args = new ArrayList();
			if (IsPointWithinThumb(firstPoint))
			{
				args.Add(Location.GetThumb());
			}
			SetMethodSpecification(action, "hover", args, GetScriptCommandFlags());
		}
		
		/// <summary>
		/// Caches the thumb hit and value through SetRecordCache, then records a provisional
		/// "click" with the current script flags. Those flags are saved in preDownState for the
		/// later handlers to reuse.
		/// </summary>
		protected override void  ProcessPreDownMouseEvent(IMouseActionInfo action)
		{
			IMouseEventInfo firstEvent = action.GetEventInfo(0);
			
            IMouseEventInfo lastEvent = action.GetEventInfo(action.GetEventCount() - 1);
			
            Point firstPoint = new Point(firstEvent.GetX(), firstEvent.GetY());
            SetRecordCache(null, firstPoint);
            
            currentMethod = "click";
            preDownState = GetScriptCommandFlags();
            SetMethodSpecification(action, currentMethod, null, preDownState);
		}
		
		protected override void  ProcessPreUpMouseEvent(IMouseActionInfo action)
        {
            if (FtDebug.DEBUG) debug.Verbose(this.GetType().FullName + ".ProcessPreUpMouseEvent()");
            ArrayList args = null;
            int eventCount = action.GetEventCount();
            IMouseEventInfo firstEvent = action.GetEventInfo(0);
            IMouseEventInfo lastEvent = action.GetEventInfo(eventCount - 1);
            int modifiers = lastEvent.GetModifiers();
            Point firstPoint = new Point(firstEvent.GetX(), firstEvent.GetY());
            Point secondPoint = new Point(lastEvent.GetX(), lastEvent.GetY());
            int clicks = action.GetClickCount();
            // Triple or higher clicks, or double-click drags, go through SetMultiClickAction. A
            // null result means nothing should be recorded.
            if (clicks > 2 || (action.IsDrag() && clicks > 1))
            {
                if (FtDebug.DEBUG) debug.verbose("SliderProxy, Recording NClick or NClickDrag");
                args = SetMultiClickAction(action, clicks, modifiers, action.IsDrag(), firstPoint, secondPoint);
                if (args == null)
                {
                    return;
                }
            }
            else if (clicks == 2 && !action.IsDrag())
            {
                // For a plain double-click: modifier value 4 gives a point-based doubleClick, an
                // unchanged value with no thumb press gives a doubleClick without subitems, an
                // enabled slider gives clickTo the new value, and otherwise a click is recorded.
                if (modifiers == 4)
                {
                    clickArgs = base.GetActionArgs(firstPoint);
                    currentMethod = "doubleClick";
                }
                else if (trackBarValue == GetValue() && thumbArg == null){
                    clickArgs = null;
                    currentMethod = "doubleClick";
                }
                else if (IsEnabled()){
                     clickArgs = GetActionArgs(firstPoint);
                    currentMethod = "clickTo";
                }else{
                    currentMethod = "click";

                }
                args = SetClickArgs(modifiers);
            }
            else if (action.IsDrag())
            {
                if (FtDebug.DEBUG) debug.verbose("SliderProxy, Recording drag");
                args = SetDrag(action, modifiers, firstPoint, secondPoint);
            }

            // currentMethod stays null when no branch chose a method. In that case the provisional
            // spec from the press is not overwritten.
            if (currentMethod != null)
            {
                SetMethodSpecification(action, currentMethod, args, preDownState);
            }
        }

        /// <summary>
        /// Runs after a single non-drag release, when the slider already holds its new value. The
        /// click is then recorded as clickTo that value, unless the modifier value is 4 or the
        /// slider is disabled.
        /// </summary>
        protected void ProcessPostUpMouseEvent(IMouseActionInfo action)
		{
			IMouseEventInfo firstEvent = action.GetEventInfo(0);
			
			int eventCount = action.GetEventCount();
			IMouseEventInfo lastEvent = action.GetEventInfo(eventCount - 1);

            Point firstPoint = new Point(firstEvent.GetX(), firstEvent.GetY());
			
			if (lastEvent.GetModifiers() == 4)
			{
				clickArgs = base.GetActionArgs(firstPoint);
				currentMethod = "click";
			}
            else if (IsEnabled())
			{
				clickArgs = GetActionArgs(firstPoint);
				currentMethod = "clickTo";
			}else{
                currentMethod = "click";
            }

            // The flags are refreshed here instead of reusing the press-time preDownState.
            preDownState = GetScriptCommandFlags();
  			ArrayList args = SetClickArgs(lastEvent.GetModifiers());
			SetMethodSpecification(action, currentMethod, args, preDownState);
		}
		
		


		
		
		/// <summary>
		/// Only the thumb Location resolves to an element, namely the first Thumb child. Any other
		/// subitem type or Location raises UnsupportedSubitemException.
		/// </summary>
		protected override System.Windows.Automation.AutomationElement FindSubItemElement(Subitem subitem)
		{
			if (FtDebug.DEBUG)
			{
				debug.debug("SliderProxy, findSubItemElement(Subitem subitem)");
			}
			
			System.Windows.Automation.AutomationElement retVal;
			if (subitem is Location)
			{
				if (((Location) subitem).IsThumb())
				{
					retVal = GetThumb();
				}
				else
				{
					throw new UnsupportedSubitemException(subitem);
				}
			}
			else
			{
				throw new UnsupportedSubitemException(subitem);
			}
			
			return retVal;
		}
		
		private System.Windows.Rect GetThumbScreenRect()
		{
			if (FtDebug.DEBUG)
			{
				debug.debug("SliderProxy, get thumb screen rect");
			}
            System.Windows.Rect retVal = System.Windows.Rect.Empty;
            // Searches direct children only; the first element whose control type is Thumb is
            // taken as the thumb.
            System.Windows.Automation.AutomationElement thumb = myTestObject.FindFirst(TreeScope.Children, new PropertyCondition(System.Windows.Automation.AutomationElement.ControlTypeProperty, ControlType.Thumb));
            
            if (thumb != null)
			{
				retVal = thumb.Current.BoundingRectangle;
			}
			if (FtDebug.DEBUG)
			{
                debug.debug("SliderProxy, get thumb screen rect:" + retVal);
			}
			return retVal;
		}

        private System.Windows.Automation.AutomationElement GetThumb()
        {
            if (FtDebug.DEBUG)
            {
                debug.debug("SliderProxy, get thumb");
            }
            System.Windows.Automation.AutomationElement thumb = myTestObject.FindFirst(TreeScope.Children, new PropertyCondition(System.Windows.Automation.AutomationElement.ControlTypeProperty, ControlType.Thumb));

            if (FtDebug.DEBUG)
            {
                debug.debug("SliderProxy, get thumb:" + thumb);
            }
            return thumb;
        }

		
		/// <summary>
		/// Point-offset clicks are not supported for sliders; this overload always throws.
		/// </summary>
		public void ClickTo(MouseModifiers modifiers, Subitem subitem, Point pt)
		{
			throw new UnsupportedMethodException(GetObjectClassName(), "ClickTo(modifiers,subitem,pt)");
		}
		
		/// <summary>
		/// Acts only for left-button modifiers and is silently a no-op otherwise. The position is
		/// set directly through SetValue rather than by clicking.
		/// </summary>
		public void ClickTo(MouseModifiers modifiers, Subitem subitem)
		{
			GetObjectReadyForAction();
			if (FtDebug.DEBUG) debug.debug("SliderProxy, click to : " + subitem);
			
			if (modifiers.IsLeft())
			{
				double pos = 0;
				if (subitem is DPosition)
				{
					pos = ((DPosition) subitem).GetPosition();
				}
				else if (subitem is Position)
				{
					pos = ((Position) subitem).GetPosition();
				}
				else
				{
					throw new UnsupportedSubitemException(subitem);
				}
				double max = GetMaximum();
				double min = GetMinimum();
				// Bounds are inclusive. With min 0 and max 10, a position of 10 is applied, while
				// 10.5 or -1 throws InvalidSubitemException with both limits in the message.
				if (pos <= max && pos >= min)
				{
					if (FtDebug.DEBUG) debug.debug("SliderProxy, setting position to : " + pos);
					SetValue(pos);
				}
				else
				{
					if (FtDebug.DEBUG) debug.debug("SliderProxy, ClickTo, Invalid value : " + pos + " (Max:" + max + ", Min:" + min + ")");
					throw new InvalidSubitemException(("Invalid value : " + pos + " (Max:" + max + ", Min:" + min + ")"));
				}
			}
		}
		
		/// <summary>
		/// Script-facing shortcut that assumes a left click.
		/// </summary>
		public  void  ClickTo(Subitem subitem)
		{
			ClickTo(MouseModifiers.Left(), subitem);
		}
		
		private System.Drawing.Point GetSliderEdgePoint()
		{
			return new System.Drawing.Point(1, 1);
		}

        /// <summary>
        /// Plays back a recorded thumb drag: subitem1 must be the thumb Location and subitem2 a
        /// Position or DPosition. As with ClickTo, the value is set directly after the same
        /// inclusive range check.
        /// </summary>
        public override void Drag(MouseModifiers modifiers, Subitem subitem1, Subitem subitem2)
        {
            GetObjectReadyForAction();
            double pos = 0;
            if (subitem1 is Location)
            {
                if (((Location)subitem1).IsThumb())
                {
                    if (subitem2 is Position)
                    {
                        pos = ((Position)subitem2).GetPosition();
                    }
                    else if (subitem2 is DPosition)
                    {
                        pos = ((DPosition)subitem2).GetPosition();
                    }
                    else
                    {
                        throw new UnsupportedSubitemException(subitem2);
                    }
                    if (FtDebug.DEBUG) debug.debug("SliderProxy, Drag(MouseModifiers modifiers, Subitem subitem1, Subitem subitem2)");
                    double max = GetMaximum();
                    double min = GetMinimum();
                    if (pos <= max && pos >= min)
                    {
                        if (FtDebug.DEBUG) debug.debug("SliderProxy, setting position to : " + pos);
                        SetValue(pos);
                    }
                    else
                    {
                        if (FtDebug.DEBUG) debug.debug("SliderProxy, Drag, Invalid value : " + pos + " (Max:" + max + ", Min:" + min + ")");
                        throw new InvalidSubitemException(("Invalid value : " + pos + " (Max:" + max + ", Min:" + min + ")"));
                    }
                }
                else
                {
                    throw new UnsupportedSubitemException(subitem1);
                }
            }
            else
            {
                throw new UnsupportedSubitemException(subitem1);
            }
        }

		public void Click(MouseModifiers modifiers)
		{
			// Clicks at a fixed point within the slider instead of at its default click point.
			base.Click(modifiers, GetSliderEdgePoint());
		}
		
		public void DoubleClick(MouseModifiers modifiers)
		{
			base.DoubleClick(modifiers, GetSliderEdgePoint());
		}
		
		/// <summary>
		/// Point-offset clicks and double-clicks with a subitem always throw
		/// UnsupportedMethodException.
		/// </summary>
		public void Click(MouseModifiers modifiers, Subitem subitem, DPoint pt)
		{
			throw new UnsupportedMethodException(this.GetType().Name, "Click(modifiers,subitem,pt)");
		}
		
		public void DoubleClick(MouseModifiers modifiers, Subitem subitem, DPoint pt)
		{
			throw new UnsupportedMethodException(this.GetType().Name, "DoubleClick(modifiers,subitem,pt)");
		}
	}
}
