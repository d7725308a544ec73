using System;
using System.Collections;

using Rational.Test.Ft;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using System.Drawing;
using Point = System.Drawing.Point;

namespace Rational.Test.Ft.Domain.Pdf {
	/// <summary>
	/// Summary description for TrackBarProxy.
	/// </summary>
	[Supports (43)]
	[Supports (51)]
	public class TrackBarProxy : BaseProxy, IClickTo {
		protected const String PROPERTY_ORIENTATION = ".orientation";
	
		// Test data type names
		private const String TESTDATA_PROPERTIES 		= "trackBarValues";
		private const String TESTDATA_PROPERTIES_DESCRIPTION 	= "TrackBar value properties";

		protected ArrayList cachedArgs;
		protected int trackBarPosition;

		public TrackBarProxy(PdfTestDomainImplementation domain, IChannel channel, IWinControl theTestObject) : base(domain, channel, theTestObject) {}
		protected Rectangle CachedHotSpotRectangle;

		int lastPosition;

		//------------------------------------------------------------------
		// Object Dependent functions 
		//------------------------------------------------------------------
		public override String GetRole() {
			return "Slider";
		}

		public override string GetTestObjectClassName() {
			return "TrackbarTestObject";
		}


		//------------------------------------------------------------------
		// Implicit testing methods ...
		//------------------------------------------------------------------

		public override object GetChildAtPoint(Point pt) {
			return null;
		}

		//------------------------------------------------------------------
		// Active testing methods ... 
		//------------------------------------------------------------------
		/** Method used to get the bounds of a subitem.
		 *
		 * @param item a subitem reference embedded within the TrackBar control.
		 *
		 * @return Object the bounds of the specified subitem.
		 *
		 * @exception Rational.Test.Ft.UnsupportedSubitemException if the reference is of an unsupported
		 *	      type.
		 * @exception Rational.Test.Ft.SubitemNotFoundException if the subitem cannot be found.
		 */
		protected override object GetSubitemRectangle(Subitem item) {
			object ret = null;
			IntPtr hWnd = theTestObject.HWND;
			if (item is Location) {
				if (((Location)item).IsThumb()) {
					ret = TrackBarLayer.GetThumbRectangle(hWnd);
				} else
					throw new UnsupportedSubitemException(item);
			} else if (item is Position) {
				ret = GetPositionRectangle((Position)item);
			} else
				throw new UnsupportedSubitemException(item);

			if (ret == null) {
				throw new SubitemNotFoundException(item);
			}
			return ret;
		}

		private object GetPositionRectangle(Position position) {
			IntPtr hWnd = theTestObject.HWND;
			// Null means the position is outside the control's range; the caller turns that into
			// SubitemNotFoundException.
			object position_rect = null;
			int pos = position.GetPosition();

			int min = TrackBarLayer.GetRangeMin(hWnd);
			int max = TrackBarLayer.GetRangeMax(hWnd);
			if ((pos >= min) && (pos <= max)) {
				Rectangle thumb_rectangle = TrackBarLayer.GetThumbRectangle(hWnd);
				// Index of the last tic mark. A range of min..max has max-min-1 interior tics
				// indexed from 0, so the last is max-min-2; for 0..10 that is index 8. A -1 result
				// means the slider draws no tic marks.
				int last = max - min - 2;
				if (TrackBarLayer.GetTicPosition(hWnd, last) != -1) {
					// Slider has Tic Marks.
					int tic_index = GetTicIndex(position);
					int pos_tic = 0;
					if (tic_index == -1) {
						// Indent outside tic marks.
						int tic_width = TrackBarLayer.GetTicPosition(hWnd, 1) - TrackBarLayer.GetTicPosition(hWnd, 0);
						if (pos == min) {
							// Left/Top
							pos_tic = TrackBarLayer.GetTicPosition(hWnd, 0) - tic_width+1;
						} else {
							// Right/Bottom
							pos_tic = TrackBarLayer.GetTicPosition(hWnd, max - min - 2) + tic_width;
						}
					} else {
						pos_tic = TrackBarLayer.GetTicPosition(hWnd, tic_index);
					}
					if (HasStyle(TrackBarLayer.TBS_VERT)) {
						int vertical = pos_tic;
						// Only the minimum end keeps the tic coordinate as its start edge; every
						// other position is centred on its tic.
						if (pos != min) {
							vertical -= thumb_rectangle.Height/2;
						}
						position_rect = new Rectangle(thumb_rectangle.X, vertical,
															thumb_rectangle.Width,
															(pos == min || pos == max) ? thumb_rectangle.Height/2 : thumb_rectangle.Height);
					} else {
						int horizontal = pos_tic;
						if (pos != min) {
							horizontal -= thumb_rectangle.Width/2;
						}
						position_rect = new Rectangle(horizontal, thumb_rectangle.Y,
															(pos == min || pos == max) ? thumb_rectangle.Width/2 : thumb_rectangle.Width,
															thumb_rectangle.Height);
					}
				} else {
					// No Tic Marks. Calculate Position.
					Rectangle slider_rectangle = GetSliderRectangle();
					// Fraction of the range, 0.0 at min and 1.0 at max. For 0..100 with pos 25 it
					// is 0.25. The cast to float keeps integer division from truncating it to 0.
					float percent_of_slider = (pos - min) / (float)(max - min);
					if (HasStyle(TrackBarLayer.TBS_VERT)) {
						// The thumb is centred on the computed point by subtracting half its
						// height.
						int y = slider_rectangle.Y + (int)(slider_rectangle.Height * percent_of_slider) - thumb_rectangle.Height/2;
						position_rect = new Rectangle(thumb_rectangle.X, y, thumb_rectangle.Width, thumb_rectangle.Height);
					} else {
						int x = slider_rectangle.X + (int)(slider_rectangle.Width * percent_of_slider) - thumb_rectangle.Width/2;
						position_rect = new Rectangle(x, thumb_rectangle.Y, thumb_rectangle.Width, thumb_rectangle.Height);
					}
				}
			}
			return position_rect;
		}

		private int GetTicIndex(Position position) {
			IntPtr hWnd = theTestObject.HWND;
			int index = -1;
			int pos = position.GetPosition();
			int min = TrackBarLayer.GetRangeMin(hWnd);
			int max = TrackBarLayer.GetRangeMax(hWnd);
			// Start and end positions are not tics.
			if (pos > min && pos < max) {
				// First position is offset by one.
				index = pos - min -1;
			}
			// -1 is returned for both end positions and for anything outside the range.
			return index;
		}


		//------------------------------------------------------------------
		// Recording methods ...
		//------------------------------------------------------------------
		protected override ArrayList GetActionArgs(Point point) {
			IntPtr hWnd = theTestObject.HWND;
			ArrayList args = null;
			// The base result only supplies the client-relative point in args[0]; the list is then
			// rebuilt from scratch.
			args = base.GetActionArgs(point);
			Point localPosition = (Point) args[0];
			args = new ArrayList();
			// The thumb is checked first because it lies inside the slider rectangle. Otherwise a
			// thumb click would be recorded as a position.
			if (IsPointWithinThumb(point)) {
				// Pick the thumb.
				args.Add(Location.GetThumb());
			} else if (GetSliderRectangle().Contains(localPosition)) {
				// Pick the position.
				args.Add(new Position(TrackBarLayer.GetPosition(hWnd)));
			} else {
				// Pick out of the slock rectangle...this is a CLICK_TO action.
				args.Add(localPosition);
			}
			return args;
		}

		private Rectangle GetSliderRectangle() {
			IntPtr hWnd = theTestObject.HWND;
			Rectangle slider_rectangle = TrackBarLayer.GetChannelRectangle(hWnd);
			Rectangle thumb_rectangle = TrackBarLayer.GetThumbRectangle(hWnd);
			if (HasStyle(TrackBarLayer.TBS_VERT)) {
				// For a vertical slider the length is taken from the channel width here.
				// AdjustSliderRectangleUsingThumb trims that Height.
				slider_rectangle.Height = slider_rectangle.Width;
				slider_rectangle.X = thumb_rectangle.X;
				slider_rectangle.Width = thumb_rectangle.Width;
			} else {
				slider_rectangle.Y = thumb_rectangle.Y;
				slider_rectangle.Height = thumb_rectangle.Height;
			}
			// The same last-tic probe as GetPositionRectangle, so both methods agree on whether
			// tic marks exist.
			int last = TrackBarLayer.GetRangeMax(hWnd) - TrackBarLayer.GetRangeMin(hWnd) - 2;
			if (TrackBarLayer.GetTicPosition(hWnd, last) != -1) {
				// Adjust Rectangle using Tic Marks.
				slider_rectangle = AdjustSliderRectangleUsingTicMarks(slider_rectangle, last);
			} else {
				// Adjust Rectangle using Thumb.
				slider_rectangle = AdjustSliderRectangleUsingThumb(slider_rectangle);
			}
			return slider_rectangle;
		}

		private Rectangle AdjustSliderRectangleUsingTicMarks(Rectangle rectangle, int lastTicIndex) {
			IntPtr hWnd = theTestObject.HWND;
			int firstTicPosition = TrackBarLayer.GetTicPosition(hWnd, 0);
			int ticWidth = TrackBarLayer.GetTicPosition(hWnd, 1) - firstTicPosition;
			if (HasStyle(TrackBarLayer.TBS_VERT)) {
				// The usable span starts one tic spacing before the first tic, which covers the
				// minimum position.
				rectangle.Y = firstTicPosition - ticWidth;
			} else {
				rectangle.X = firstTicPosition - ticWidth;
			}
			int lastTicPosition = TrackBarLayer.GetTicPosition(hWnd, lastTicIndex);
			if (HasStyle(TrackBarLayer.TBS_VERT)) {
				// The usable span ends one spacing plus one pixel past the last tic, which covers
				// the maximum position. It stays consistent with the end offsets in
				// GetPositionRectangle.
				rectangle.Height = (lastTicPosition + ticWidth + 1) - rectangle.Y;
			} else {
				rectangle.Width = (lastTicPosition + ticWidth + 1) - rectangle.X;
			}
			return rectangle;
		}

		private Rectangle AdjustSliderRectangleUsingThumb(Rectangle rectangle) {
			IntPtr hWnd = theTestObject.HWND;
			Rectangle thumb_rectangle = TrackBarLayer.GetThumbRectangle(hWnd);
			if (HasStyle(TrackBarLayer.TBS_VERT)) {
				// Half a thumb is trimmed from each end, because the thumb centre can only travel
				// that far along the channel.
				rectangle.Y += thumb_rectangle.Height/2;
				rectangle.Height -= thumb_rectangle.Height;
			} else {
				rectangle.X += thumb_rectangle.Width/2;
				rectangle.Width -= thumb_rectangle.Width;
			}
			return rectangle;
		}

		public override void ProcessMouseEvent(IMouseActionInfo action) {
			/*
			 * As the slider repositions we need to clear the action buffer of all events.
			 * We only want the final up event from a click.
			 */
			int actState = action.GetEventState();
			// While the slider is moving the intermediate events are discarded. Only a single
			// non-drag up event is turned into a script action.
			if (actState == 4) {
				if (action.GetClickCount() == 1 && ! action.IsDrag())
					ProcessPostUpMouseEvent(action);
			} else {
				base.ProcessMouseEvent(action);
			}
		}


		/* Generates all the events received for this test object into a specific filter state.
		 * This is a big optimization for controls that can be grossly simplified in the test
		 * script. That is all the events are filtered into a simple action or method.
		 * 
		 * Note: This method is only called in RECORD mode.
		 * 
		 * @param action the IMouseActionInfo action holding the picked events.
		 * @param mouseActionStates the flag of states to check. 
		 */
		public override void FilterEvents(IMouseActionInfo action, int mouseActionStates) {
			// All recorder filtering is turned off for this control; ProcessMouseEvent alone
			// decides what gets recorded.
			action.SetMouseEventFilter(MouseActionStates.MAS_NONE);
		}

		// Can't have a synchronous mouse event, so send what is remaining in the action buffer.
		protected void ProcessPostUpMouseEvent(IMouseActionInfo action) {
			IntPtr hWnd = theTestObject.HWND;
			IMouseEventInfo firstEvent = action.GetEventInfo(0);
			int lastEventIndex = action.GetEventCount() - 1;
			IMouseEventInfo event1 = action.GetEventInfo(lastEventIndex);
			Point firstPoint = new Point(firstEvent.GetX(), firstEvent.GetY());
			currentMethod = "click";
			// With modifier value 4 the click is recorded at the original press point, not as a
			// slider position.
			if (event1.GetModifiers() == 4) {
				clickArgs = base.GetActionArgs(firstPoint);
			} else if (clickArgs != null && (clickArgs[clickArgs.Count-1] is Position)){
				clickArgs = new ArrayList();
				clickArgs.Add(new Position(TrackBarLayer.GetPosition(hWnd)));
				currentMethod = "clickTo";
			}
			preDownState = GetScriptCommandFlags();
			SetMethodSpecification(action, currentMethod, SetClickArgs(event1.GetModifiers()), preDownState);
		}


		/*
		 * Takes the mouse location and the arguments and sets up the parameters for the first mouse drag event.
		 * 
		 * @param args The Action arguments.
		 * @param firstPoint the origin of the mouse drag command.
		 */
		protected override void SetRecordCache(ArrayList args, Point firstPoint) {
			IntPtr hWnd = theTestObject.HWND;
			/*
			 * First mouse event before drag does not give correct information,
			 * therefore, we store the arguments and the thumb rectangle along with the position at
			 * the first mouse event.
			 */
			cachedArgs = new ArrayList();
			// The arguments are copied so that later changes to the caller's list do not change
			// the drag start.
			cachedArgs.AddRange(args);
			trackBarPosition = TrackBarLayer.GetPosition(hWnd);
			CachedHotSpotRectangle = GetSliderRectangle();
		}

		/**
		 * Determine if the mouse click is located within the thumb.
		 * 
		 * @return true If the mouse click is located withing the thumb.
		 */
		private bool IsPointWithinThumb(Point firstPoint) {
			IntPtr hWnd = theTestObject.HWND;
			Rectangle thumb = TrackBarLayer.GetThumbRectangle(hWnd);
			Point pt = GetClientPoint(firstPoint);
			if (thumb.Contains(pt)) {
				return true;
			}
			return false;
		}

		/*
		 * Takes the mouse location and sets up the parameters for either
		 * mouse drag or scrollbar position command.
		 * 
		 * @param firstPoint the origin of the mouse drag command.
		 */
		protected override ArrayList GetScrollBarAndSubitemFirstDragArgs(Point firstPoint) {
			ArrayList firstDragArgs = new ArrayList();
			if (IsPointWithinScrollBar(firstPoint)) {
				firstDragArgs = GetScrollbarFirstDragArgs();
			} else {
				// Can be null if SetRecordCache has not run yet.
				firstDragArgs = cachedArgs;
			}
			return firstDragArgs;
		}

		/*
		 * Takes the mouse location and sets up the parameters for either
		 * mouse drag or scrollbar position command.
		 * 
		 * @param nthPoint The latest mouse location in the mouse drag command.
		 */
		protected override ArrayList GetScrollBarAndSubitemSecondDragArgs(Point nthPoint) {
			IntPtr hWnd = theTestObject.HWND;
			ArrayList secondPostArgs = GetActionArgs(nthPoint);
			// A drag that both starts and ends on the thumb is recorded as the final position, not
			// thumb to thumb.
			if (cachedArgs != null && cachedArgs[cachedArgs.Count - 1] is Location &&
				secondPostArgs != null && secondPostArgs[secondPostArgs.Count - 1] is Location) {
				secondPostArgs = new ArrayList();
				secondPostArgs.Add(new Position(TrackBarLayer.GetPosition(hWnd)));
			}
			return secondPostArgs;
		}

		//------------------------------------------------------------------
		// Property access ...
		//------------------------------------------------------------------
		public override object GetProperty(String propertyName  /* IN - name of property to get */) {
			IntPtr hWnd = theTestObject.HWND;
			if (propertyName.Equals(PROPERTY_ORIENTATION)) {
				// The value is 1 for vertical and 0 for horizontal. GetTestData casts it to int.
				return HasStyle(TrackBarLayer.TBS_VERT) ? 1 : 0;
			}
			return base.GetProperty(propertyName);
		}

		public override Hashtable GetProperties() {
			Hashtable ret = base.GetProperties();
			ret.Add(PROPERTY_ORIENTATION,GetProperty(PROPERTY_ORIENTATION));
			return ret;
		}

		//------------------------------------------------------------------
		// Set State functions. 
		//------------------------------------------------------------------
		public override void SetState(Script.Action action, Subitem start, Subitem end) {
			IntPtr hWnd = theTestObject.HWND;

			// Perform standard verifications
			if (start != null || end != null)
				throw new UnsupportedMethodException(GetType().Name, "SetState");

			if (action.IsHScroll()) {
				int position = action.GetHScrollPosition();
				// A horizontal scroll is accepted only on a horizontal slider, and only within
				// [min, max] inclusive. Anything else is rejected instead of being clamped.
				if (! HasStyle(TrackBarLayer.TBS_VERT) && position >= TrackBarLayer.GetRangeMin(hWnd) && position <= TrackBarLayer.GetRangeMax(hWnd)) {
					TrackBarLayer.SetPosition(hWnd, position);
					return;
				} else {
					throw new UnableToPerformActionException(GetType().Name + ".SetState");
				}
			}

			if (action.IsVScroll()) {
				int position = action.GetVScrollPosition();
				if (HasStyle(TrackBarLayer.TBS_VERT) && position >= TrackBarLayer.GetRangeMin(hWnd) && position <= TrackBarLayer.GetRangeMax(hWnd)) {
					TrackBarLayer.SetPosition(hWnd, position);
					return;
				} else {
					throw new UnableToPerformActionException(GetType().Name + ".SetState");
				}
			}

			throw new UnsupportedActionException(action);
		}

		//------------------------------------------------------------------
		// Verification point methods ...
		//------------------------------------------------------------------
		public override Hashtable GetTestDataTypes() {
			Hashtable ret = new HashtableEx();

			// Create and return a list of our datapool sources
			ret.Add(TESTDATA_PROPERTIES, TESTDATA_PROPERTIES_DESCRIPTION);

			return ret;
		}

		public override ITestData GetTestData(String testDataType) {
			IntPtr hWnd = theTestObject.HWND;
			ITestData td = new TestData();

			switch (testDataType) {
				case TESTDATA_PROPERTIES: {
					MaskedPropertySet ret = new MaskedPropertySet();
					ret.AddProperty("Maximum", TrackBarLayer.GetRangeMax(hWnd), false);
					ret.AddProperty("Minimum", TrackBarLayer.GetRangeMin(hWnd), false);
					ret.AddProperty("Orientation", (int)GetProperty(PROPERTY_ORIENTATION), false);
					// LargeChange is filled from the line size and SmallChange from the page size.
					ret.AddProperty("LargeChange", TrackBarLayer.GetLineSize(hWnd), false);
					ret.AddProperty("SmallChange", TrackBarLayer.GetPageSize(hWnd), false);
					ret.AddProperty("Value", TrackBarLayer.GetPosition(hWnd), false);
					td.SetData(ret);
				}
					break;
				default:
					td = base.GetTestData(testDataType);
					break;
			}

			return td;
		}

		#region IClickTo registration

		public void ClickTo(Subitem subitem) {
			ClickTo(MouseModifiers.Left(), subitem);
		}

		public void ClickTo(MouseModifiers modifiers,Subitem subitem) {
			IntPtr hWnd = theTestObject.HWND;
			Point pt = GetScreenPoint(subitem);
			// The subitem must be a Position; any other subitem type throws InvalidCastException.
			int position = ((Position)subitem).GetPosition();
			int remainder = 0;
			// Checks whether the distance from the current thumb to the target is a whole number
			// of pages, which a channel click can cover. A page size of 0 throws
			// DivideByZeroException here.
			Math.DivRem(Math.Abs(TrackBarLayer.GetPosition(hWnd) - position), TrackBarLayer.GetPageSize(hWnd), out remainder);
			// lastPosition stops the mouse path being taken twice in a row from the same thumb
			// position. If the thumb did not move after a click, the next call sets the position
			// directly.
			if (position != TrackBarLayer.GetPosition(hWnd) && remainder == 0 && lastPosition != TrackBarLayer.GetPosition(hWnd)) {
				lastPosition = TrackBarLayer.GetPosition(hWnd);
				// Current thumb position incorrect. Thumb is in transitional state. Must use Mouse Click to move the slider.
				BaseChannelScreen.NClick(1, modifiers, pt, true);
			} else {
				// Set thumb position using TrackBar message.
				TrackBarLayer.SetPosition(hWnd, position);
				// -1 resets the guard, so the next qualifying call may use a mouse click again.
				lastPosition = -1;
				// No mouse action needed.
				BaseChannelScreen.NClick(1, modifiers, pt, false);
			}
		}
		
		public void ClickTo(MouseModifiers modifiers,Subitem subitem, Point pt) {
			throw new UnsupportedMethodException(GetObjectClassName(), "ClickTo(modifiers,subitem,pt)");
		}
		#endregion
		#region DataDrivable Command creation

		public override Rational.Test.Ft.Sys.MethodSpecification GetDataDrivableCommand() {
			IntPtr hWnd = theTestObject.HWND;
			int position = TrackBarLayer.GetPosition(hWnd);
			// The current thumb position becomes the datapool value, replayed through
			// ClickTo(AtPosition(...)).
			return Rational.Test.Ft.Sys.MethodSpecification.ProxyMethod(this,"ClickTo",
				Rational.Test.Ft.Sys.MethodSpecification.ScriptMethod("AtPosition",Rational.Test.Ft.Sys.MethodSpecification.DatapoolRef(position)));
		}
		#endregion
	}
}
