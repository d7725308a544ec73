/*
 * Records WPF mouse actions against a FrameworkElement and works out which element lies under a
 * screen point. ProcessMouseEvent routes each action by its event state. The pre-down path
 * snapshots the element's screen rectangle and click arguments, and the pre-up path reuses both to
 * choose a double-click, multi-click or drag variant before writing a MethodSpecification back
 * onto the action. Argument lists come from GetActionArgs, which names a scrollbar part when the
 * point lies on a scrollbar and otherwise gives a client-relative point. Child lookup runs a
 * visual hit test that fills potentialHitTestRslts, then filters that list through
 * IsProxyCandidate and an automation peer bounds check.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Windows.Interop;
using System.Windows.Forms.Integration;

using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Value;
using Rational.Test.Ft.Services;

using System.Windows.Automation.Peers;
using Point = System.Drawing.Point;
using Button = System.Windows.Controls.Button;
using ComboBox = System.Windows.Controls.ComboBox;
using MenuItem = System.Windows.Controls.MenuItem;
using ScrollBar = System.Windows.Controls.Primitives.ScrollBar;
using ToolTip = System.Windows.Controls.ToolTip;
using ListBox = System.Windows.Controls.ListBox;


namespace Rational.Test.Ft.Domain.Net.Wpf
{
	[ThreadingModel (ThreadingModel.STA)]
	public class FrameworkElementProxy : UIElementProxy
	{
		/// <summary>
		/// When true, SetMethodSpecification records the action against the proxy returned by
		/// GetTestObjectForMethodSpec instead of against this proxy.
		/// </summary>
		protected bool methodSpecBelongToOtherProxy;

		/// <summary>
		/// Screen rectangle captured by SetRecordCache at pre-down time; IsObjectMoved compares
		/// against it, and the nClick fallbacks subtract its Left and Top to turn a screen point
		/// into an element-relative offset.
		/// </summary>
		protected Rectangle PredownScreenRect = Rectangle.Empty;
		/// <summary>
		/// Filled by GetChildAtPointFilter during each hit test in visit order and cleared at the
		/// start of every GetChildAtPoint call, so it only ever holds the most recent hit test's
		/// elements.
		/// </summary>
		protected ArrayList potentialHitTestRslts = new ArrayList ();
		/// <summary>
		/// Typed copy of theTestObject; the cast in the constructor throws InvalidCastException if
		/// the wrapped object is not a FrameworkElement.
		/// </summary>
		protected FrameworkElement myTestObject;
		/// <summary>
		/// Property name that GetProperty answers locally from the element's ToolTip instead of
		/// passing it to the base class.
		/// </summary>
		private const string TOOLTIPTEXTPROPERTY = "ToolTipText";

		public FrameworkElementProxy (NetTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base (domain, channel, theTestObject)
		{
			this.myTestObject = (FrameworkElement) theTestObject;
		}

		/// <summary>
		/// Brings the rect into view before converting, so the returned screen point reflects any
		/// scrolling that BringIntoView caused.
		/// </summary>
		protected virtual Point ScrollIntoView (Rect clientRect) 
		{
			((FrameworkElement) this.theTestObject).BringIntoView (clientRect);
			// The centre of the rect, including its X and Y offset. For a rect of 40x20 at (10,5)
			// the point asked for is (30,15) in this element's space.
			return this.GetScreenPoint (new DPoint (clientRect.X + clientRect.Width / 2, clientRect.Y + clientRect.Height / 2));
		}
		
		/// <summary>
		/// True when the element was created from another element's control template.
		/// </summary>
		protected virtual bool HasTemplateParent () 
		{
			FrameworkElement monitoredObject = this.theTestObject as FrameworkElement;
			return monitoredObject.TemplatedParent != null;			
		}

		/// <summary>
		/// Gets the test object for method spec. If the children take over recording, then this must be
		/// overwritten.
		/// </summary>
		protected virtual ProxyTestObject GetTestObjectForMethodSpec ()
		{
			return this;
		}
		/// <summary>
		/// Clears currentMethod first so that a state handler which picks no method leaves nothing
		/// to record; states other than 1, 2 and 8 are ignored.
		/// </summary>
		public override void ProcessMouseEvent (IMouseActionInfo action)
		{
			if (FtDebug.DEBUG) {
				debug.Verbose ("Process Mouse Event: event=" + action.GetEventState (), null);
			}
			this.currentMethod = null;
			switch (action.GetEventState ()) {
			// State 1 is processed only for a single-click sequence, so the click spec and the
			// pre-down snapshot are taken on the first press.
			case 1:
				if (action.GetClickCount () == 1) {
					this.ProcessPreDownMouseEvent (action);
				}
				break;
			case 2:
				// A single non-drag click in state 2 is skipped here, leaving the "click" spec
				// recorded at state 1 in place.
				if (action.GetClickCount () != 1 || action.IsDrag ()) {
					this.ProcessPreUpMouseEvent (action);
				}
				break;
			case 8:
				this.ProcessHoverMouseEvent (action);
				break;
			}
		}
		/// <summary>
		/// Order matters: SetRecordCache must run before the pre-up path calls IsObjectMoved, and
		/// clickArgs set here are reused by SetDownPointArgs in every later drag or click variant.
		/// </summary>
		protected virtual void ProcessPreDownMouseEvent (IMouseActionInfo action)
		{
			IMouseEventInfo Firstinfo = action.GetEventInfo (0);
			int Index = action.GetEventCount () - 1;
			IMouseEventInfo Lastinfo = action.GetEventInfo (Index);
			System.Drawing.Point firstPoint = new System.Drawing.Point (Firstinfo.GetX (), Firstinfo.GetY ());
			this.SetRecordCache ();
			this.clickArgs = this.GetActionArgs (firstPoint);
			this.currentMethod = "click";
			this.preDownState = this.GetScriptCommandFlags ();
			// Records a "click" spec with the copied down-point args and the last event's
			// modifiers; a later pre-up event may record a different spec on the same action.
			SetMethodSpecification (action, this.currentMethod, this.SetClickArgs (Lastinfo.GetModifiers ()),
				this.preDownState);
		}
		/// <summary>
		/// Copies the cached down-point args and prefixes a MouseModifiers value unless modifiers
		/// is 0 or 1; for modifiers 2 and args [DPoint(5,5)] the result is [MouseModifiers(2),
		/// DPoint(5,5)].
		/// </summary>
		protected ArrayList SetClickArgs (int modifiers)
		{
			ArrayList args = this.SetDownPointArgs ();
			if (!(modifiers == 0 || modifiers == 1))
			{
				args.Insert (0, new MouseModifiers (modifiers));
			}
			return args;
		}
		/// <summary>
		/// Picks the recorded method from the click count and drag flag; when no branch sets
		/// currentMethod, no specification is written.
		/// </summary>
		protected virtual void ProcessPreUpMouseEvent (IMouseActionInfo action)
		{
			if (FtDebug.DEBUG) {
				debug.Verbose (this.GetType ().FullName + ".ProcessPreUpMouseEvent()", null);
			}
			ArrayList actionArgs = null;
			int lastIndex = action.GetEventCount () - 1;
			IMouseEventInfo Firstinfo = action.GetEventInfo (0);
			IMouseEventInfo Lastinfo = action.GetEventInfo (lastIndex);
			int modifiers = Lastinfo.GetModifiers ();
			System.Drawing.Point firstPoint = new System.Drawing.Point (Firstinfo.GetX (), Firstinfo.GetY ());
			System.Drawing.Point lastPoint = new System.Drawing.Point (Lastinfo.GetX (), Lastinfo.GetY ());
			int clicks = action.GetClickCount ();
			// Three or more clicks, or a drag after two or more clicks, goes to the n-click path;
			// a triple click and a double-click drag both land here.
			if (clicks > 2 || (action.IsDrag () && clicks > 1))
			{
				if (FtDebug.DEBUG)
				{
					debug.Verbose ("Recording NClick or NClickDrag", null);
				}
				actionArgs = this.SetMultiClickAction (action, clicks, modifiers, action.IsDrag (), firstPoint, lastPoint);
			}
			else if (clicks == 2 && !action.IsDrag ())
			{
				// clickArgs can be null when no pre-down event was processed for this proxy, so
				// they are rebuilt from the first event's point.
				if (this.clickArgs == null)
				{
					this.clickArgs = this.GetActionArgs (firstPoint);
				}
				actionArgs = this.SetClickArgs (modifiers);
				this.currentMethod = "doubleClick";
			}
			else if (action.IsDrag ())
			{
				if (FtDebug.DEBUG)
				{
					debug.Verbose ("Recording drag", null);
				}
				// A single-click drag ends up here, since two or more clicks with a drag are
				// caught by the first branch.
				actionArgs = this.SetDrag (action, modifiers, firstPoint, lastPoint);
			}
			if (this.currentMethod != null)
			{
				this.SetMethodSpecification (action, this.currentMethod, actionArgs, this.preDownState);
			}
		}
		/// <summary>
		/// Uses only the first event's position and refreshes preDownState so the hover spec
		/// carries the element's current enabled and showing flags.
		/// </summary>
		protected virtual void ProcessHoverMouseEvent (IMouseActionInfo action)
		{
			IMouseEventInfo info = action.GetEventInfo (0);
			this.preDownState = this.GetScriptCommandFlags ();
			SetMethodSpecification (action, "hover", this.GetActionArgs (new Point (info.GetX (), info.GetY ())),
				this.preDownState);
		}
		/// <summary>
		/// Converts the integer point to DPoint so both overloads share one search.
		/// </summary>
		protected  ProxyTestObject GetProxyAtPoint (Point point)
		{
			return GetProxyAtPoint (new DPoint (point.X, point.Y));
		}
		/// <summary>
		/// Starting from each top-level FrameworkElementProxy, descends through GetChildAtPoint at
		/// the same point and returns the proxy directly above this proxy's test object on that
		/// path; returns null when no chain reaches this object.
		/// </summary>
		protected  ProxyTestObject GetProxyAtPoint (DPoint point)
		{
			ProxyTestObject parent = null;
			ProxyTestObject ret = null;
			IEnumerator items = this.GetTestDomain ().GetTopLevelObjects ();
			while (items.MoveNext ()) {
				ProxyTestObject child = (ProxyTestObject) items.Current;
				if (child is FrameworkElementProxy) {
					parent = child;
					ret = (ProxyTestObject)((FrameworkElementProxy)child).GetChildAtPoint (point);
					while (ret != null) {
						// When the hit chain reaches this object, the proxy that led to it is
						// returned, not the object itself.
						if (!ret.IsSameObject (base.theTestObject)) {
							parent = ret;
							ret = (ProxyTestObject)((FrameworkElementProxy)ret).GetChildAtPoint (point);
						} else {
							return parent;
						}
					}
				}
			}
			return null;
		}
		/// <summary>
		/// Builds args for n-click and n-click drag recordings and sets currentMethod to match;
		/// returns null when the down point is outside the object, leaving currentMethod unset by
		/// this method.
		/// </summary>
		protected virtual ArrayList SetMultiClickAction (IMouseActionInfo action, int clicks, int modifiers, bool isDrag, Point firstPoint, Point lastPoint)
		{
			if (FtDebug.DEBUG) {
				debug.Verbose (this.GetType ().FullName + ".SetMultiClickAction firstPoint=" + firstPoint + " secondPoint=" + lastPoint, null);
			}
			ArrayList dargs = null;
			// A moved object means the element shifted since pre-down and now covers the release
			// point, so the drop target is resolved through GetProxyAtPoint instead of the drop
			// spec.
			bool bFlag = this.IsObjectMoved (lastPoint);
			if (isDrag && !bFlag) {
				bool firstPointInObj = this.IsPointInObject (firstPoint);
				bool secondPointInObj = this.IsPointInObject (lastPoint);
				if (firstPointInObj && secondPointInObj) {
					this.currentMethod = "nClickDrag";
					dargs = this.SetDownPointArgs ();
					// Falls back to a client-relative start point when no down-point args were
					// cached.
					if (dargs == null || dargs.Count == 0) {
						dargs = this.GetDefaultActionArgs (firstPoint);
					}
					ArrayList obj_args = this.GetActionArgs (lastPoint);
					if (obj_args == null || obj_args.Count == 0) {
						obj_args = this.GetDefaultActionArgs (lastPoint);
					}
					// The end-point args are appended after the start-point args, giving
					// [start..., end...] before the click count and modifiers are prefixed.
					int size = obj_args == null ? 0 : obj_args.Count;
					for (int i = 0; i < size; i++) {
						dargs.Add (obj_args [i]);
					}
					if (FtDebug.DEBUG) {
						debug.Verbose ("record as simple object based nClickDrag", null);
					}
				} else if (firstPointInObj) {
					if (FtDebug.DEBUG) {
						debug.Verbose (this.GetType ().FullName + ".SetMultiClickAction - about to call GetDropPointMethodSpecification()",
							null);
					}
					this.currentMethod = "nClickDragToScreenPoint";
					dargs = this.SetDownPointArgs ();
					if (dargs.Count == 0) {
						// With no cached args, the start is given as an offset from the pre-down
						// rectangle; a press at screen (110,220) with the rect at (100,200) gives
						// (10,20).
						dargs.Add (new Point (firstPoint.X - this.PredownScreenRect.Left, firstPoint.Y - this.PredownScreenRect.Top));
					}
					dargs.Add (action.GetDropPointMethodSpecification ());
				} else {
					if (FtDebug.DEBUG) {
						debug.Verbose ("firstpoint is not within object!", null);
					}
				}
			} else if (isDrag && bFlag) {
				if (FtDebug.DEBUG) {
					debug.Verbose (this.GetType ().FullName + ".SetMultiClickAction - about to call GetMethodSpecForPoint()", null);
				}
				this.currentMethod = "nClickDragToScreenPoint";
				dargs = this.SetDownPointArgs ();
				ProxyTestObject proxy = GetProxyAtPoint (lastPoint);
				// The drop target is described by the enclosing proxy's screen-point spec for the
				// release point.
				dargs.Add (((FrameworkElementProxy)proxy).GetMethodSpecForPoint (lastPoint));
			} else if (!isDrag && this.IsPointInObject (firstPoint)) {
				if (FtDebug.DEBUG) {
					debug.Verbose ("record as simple object based NClick", null);
				}
				this.currentMethod = "nClick";
				dargs = this.GetActionArgs (firstPoint);
				if (dargs.Count == 0) {
					// Same offset fallback as the drag case, but stored as a DPoint.
					dargs.Add (new DPoint (firstPoint.X - this.PredownScreenRect.Left, firstPoint.Y - this.PredownScreenRect.Top));
				}
			} else {
				if (FtDebug.DEBUG) {
					debug.Verbose ("firstpoint is not within object!", null);
				}
			}
			if (dargs == null) {
				return null;
			}
			// Unlike SetClickArgs and SetDrag, only modifiers 0 is skipped here.
			if (modifiers != 0)
			{
				dargs.Insert (0, new MouseModifiers (modifiers));
			}
			// Inserted after the modifiers so the click count ends up first; 3 clicks with
			// modifiers 2 and [DPoint] give [3, MouseModifiers(2), DPoint].
			dargs.Insert (0, clicks);
			return dargs;
		}
		/// <summary>
		/// True only when the top-left corner differs from the pre-down snapshot and the current
		/// rectangle contains endPoint; a rect moved from (100,100) to (150,100) with endPoint
		/// (160,110) inside it returns true, while a pure resize returns false.
		/// </summary>
		protected bool IsObjectMoved (Point endPoint)
		{
			Rectangle predownRect = this.PredownScreenRect;
			Rectangle screenRect = this.GetScreenRectangle ();
			if (screenRect.Top != predownRect.Top || screenRect.Left != predownRect.Left) {
				if (screenRect.Contains (endPoint)) {
					return true;
				}
			}
			return false;
		}
		protected bool IsObjectMoved (DPoint endPoint)
		{
			Point pt = endPoint.GetPoint ();
			return this.IsObjectMoved (pt);
		}
		/// <summary>
		/// Describes a point as a "getScreenPoint" call on this proxy with the GetActionArgs list
		/// as parameters; the base implementation is used only when that list is null.
		/// </summary>
		public override MethodSpecification GetMethodSpecForPoint (Point pt)
		{
			if (FtDebug.DEBUG) {
				debug.Verbose (this.GetType ().FullName + ".GetMethodSpecForPoint()", null);
			}
			ArrayList posArgs = this.GetActionArgs (pt);
			if (posArgs != null) {
				object[] posArgArray = new object[posArgs.Count];
				for (int i = 0; i < posArgs.Count; i++) {
					posArgArray [i] = posArgs [i];
				}
				return MethodSpecification.ProxyMethod (this, "getScreenPoint", posArgArray, this.GetScriptCommandFlags ());
			}
			return base.GetMethodSpecForPoint (pt);
		}
		public override ScriptCommandFlags GetScriptCommandFlags ()
		{
			// Bit 1 marks a disabled element and bit 2 a hidden one; a disabled, hidden element
			// yields 3, and an enabled, showing element yields 0.
			ScriptCommandFlags flags = new ScriptCommandFlags (((!this.IsEnabled()) ? 1 : 0) | ((!this.IsShowing()) ? 2 : 0));
			return flags;
		}
		/// <summary>
		/// On a scrollbar the list holds the scrollbar subitem, or stays empty when no part
		/// matched; callers treat an empty list as a cue to fall back to a point.
		/// </summary>
		protected virtual ArrayList GetActionArgs (System.Drawing.Point point) {
			ArrayList args = new ArrayList ();
			Subitem si = null;
			if (this.IsPointWithinScrollBar (WpfConverter.GetWpfPoint (point))) {
				si = this.GetScrollbarSubitem (WpfConverter.GetWpfPoint (point));
				if (si != null) {
					args.Add (si);
				}				
				return args;			
			}
			return GetDefaultActionArgs (point);
		}
		/// <summary>
		/// Arrows are tested before the regions around the thumb, so a point on an arrow is never
		/// reported as a page region; the vertical branch compares Y against the thumb, the
		/// horizontal branch X.
		/// </summary>
		protected virtual Subitem GetScrollbarSubitem (System.Windows.Point pt)
		{
			Subitem item = null;
			NCScrollBar ncScrollBar = new NCScrollBar(myTestObject, pt);
			if (ncScrollBar.isVertical ()) {
				if(ncScrollBar.TopArrow.Contains(pt)){
					item = new Location ("SCROLL_UPBUTTON");
				} else if (ncScrollBar.BottomArrow.Contains (pt)) {
					item = new Location ("SCROLL_DOWNBUTTON");
				} else if (pt.Y < ncScrollBar.Thumb.Top) {
					item = new Location ("SCROLL_UP");
				} else if (pt.Y > ncScrollBar.Thumb.Bottom) {
					item = new Location ("SCROLL_DOWN");
				} else if (ncScrollBar.Thumb.Contains (pt)) {
					item = new Location ("SCROLL_VERTICAL_ELEVATOR");
				}
			} else if(ncScrollBar.LeftArrow.Contains(pt)){
				item = new Location ("SCROLL_LEFTBUTTON");
			} else if (ncScrollBar.RightArrow.Contains (pt)) {
				item = new Location ("SCROLL_RIGHTBUTTON");
			} else if (pt.X < ncScrollBar.Thumb.Left) {
				item = new Location ("SCROLL_LEFT");
			} else if (pt.X > ncScrollBar.Thumb.Right) {
				item = new Location ("SCROLL_RIGHT");
			} else if (ncScrollBar.Thumb.Contains (pt)) {
				item = new Location ("SCROLL_HORIZONTAL_ELEVATOR");
			}
			return item;
		}
		/// <summary>
		/// The first NCScrollBar is built from the point; if that misses, the horizontal scrollbar
		/// is checked as well, so a point on either bar returns true.
		/// </summary>
		protected virtual Boolean IsPointWithinScrollBar (System.Windows.Point pt) {
			Boolean contains = false;
			NCScrollBar ncScrollBar = new NCScrollBar(myTestObject, pt);
			if (ncScrollBar.isVisible ()) {
				contains = ncScrollBar.ScreenRect.Contains(pt);
			}
			// Chances are that we initiated the ncScrollBar with a vertical parameter.
			// Check another scrollbar to see if it's a horizontal scrollbar.
			if (!contains) {
				ncScrollBar = GetNCScrollBar (false);
				if (ncScrollBar.isVisible ()) {
					contains = ncScrollBar.ScreenRect.Contains (pt);					
				}
			}
			return contains;
		}
		protected virtual NCScrollBar GetNCScrollBar (Boolean isVetical)
		{
			return new NCScrollBar (this.myTestObject, isVetical);
		}
		/// <summary>
		/// Converts the screen point to client coordinates and wraps it in a DPoint, so the list
		/// always holds exactly one entry.
		/// </summary>
		protected virtual ArrayList GetDefaultActionArgs (Point point)
		{
			ArrayList args = new ArrayList (2);
			System.Windows.Point containerPt = this.PointToClient (point);
			args.Add (new DPoint (containerPt.X, containerPt.Y));
			return args;
		}
   
		/***
		* <p>
		* Sets up drag-to-object method spec.
		* </p>
		* 
		* @param action mouse action info object
		* @param modifiers contains keyboard mouse state info
		* @param firstPoint the point where the drag starts
		* @param nthPoint the point where the drag ends
		*
		* @return resulting args
		* 
		*/
		protected virtual ArrayList SetDrag (IMouseActionInfo action, int modifiers, Point firstPoint, Point nthPoint)
		{
			// Mirrors SetMultiClickAction for single-click drags, choosing between "drag" and
			// "dragToScreenPoint" and leaving currentMethod untouched when the start point is
			// outside the object.
			if (FtDebug.DEBUG) {
				debug.Verbose (this.GetType ().FullName + ".setDrag firstPoint=" + firstPoint + " secondPoint=" + nthPoint, null);
			}
			ArrayList args = null;
			if (!this.IsObjectMoved (nthPoint)) {
				bool firstPointInObj = this.IsPointInObject (firstPoint);
				bool secondPointInObj = this.IsPointInObject (nthPoint);
				if (firstPointInObj && secondPointInObj) {
					this.currentMethod = "drag";
					args = this.SetDownPointArgs ();
					if (args == null || args.Count == 0) {
						args = this.GetDefaultActionArgs (firstPoint);
					}
					// End-point args are appended after the start args, so a drag inside the
					// object records [start, end].
					ArrayList obj_args = this.GetActionArgs (nthPoint);
					if (obj_args == null || obj_args.Count == 0) {
						obj_args = this.GetDefaultActionArgs (nthPoint);
					}
					int size = obj_args == null ? 0 : obj_args.Count;
					for (int i = 0; i < size; i++) {
						args.Add (obj_args [i]);
					}
					if (FtDebug.DEBUG) {
						debug.Verbose ("record as simple object based drag", null);
					}
				} else if (firstPointInObj) {
					if (FtDebug.DEBUG) {
						debug.Verbose (this.GetType ().FullName + ".setDrag - about to call GetDropPointMethodSpecification()",
							null);
					}
					args = this.SetDownPointArgs ();
					MethodSpecification spec = action.GetDropPointMethodSpecification ();
					// Without a drop spec no drag-to-point can be described, so null is returned
					// and currentMethod keeps its earlier value.
					if (spec is null) {
						return null;
					} else {
						this.currentMethod = "dragToScreenPoint";
						args.Add (spec);
					}
				} else {
					if (FtDebug.DEBUG) {
						debug.Verbose ("firstpoint is not within object!", null);
					}
				}
			} else {
				if (FtDebug.DEBUG) {
					debug.Verbose (this.GetType ().FullName + ".setDrag - about to call GetDropPointMethodSpecification()", null);
				}
				this.currentMethod = "dragToScreenPoint";
				args = this.SetDownPointArgs ();
				ProxyTestObject proxy = GetProxyAtPoint (nthPoint);
				// When the object moved, the drop is described through the proxy above this one at
				// the release point.
				args.Add (((FrameworkElementProxy)proxy).GetMethodSpecForPoint (nthPoint));
			}
			if (args == null) {
				return null;
			}
			// Modifiers 0 and 1 add no MouseModifiers argument, matching SetClickArgs.
			if (!(modifiers == 0 || modifiers == 1)) {
				args.Insert (0, new MouseModifiers (modifiers));
			}
			return args;
		}

		/// <summary>
		/// Returns a fresh copy so callers can append or insert without changing the cached
		/// clickArgs; the result is empty, never null, when nothing was cached.
		/// </summary>
		protected virtual ArrayList SetDownPointArgs ()
		{
			ArrayList clickargs = new ArrayList ();
			if (this.clickArgs != null && this.clickArgs.Count > 0) {
				for (int i = 0; i < this.clickArgs.Count; i++) {
					clickargs.Add (this.clickArgs [i]);
				}
			}
			return clickargs;
		}

		/***
		* <p>
		* Sets the object's predown screen rect.
		* </p>
		*
		*/
		protected virtual void SetRecordCache ()
		{
			// Must run at pre-down so IsObjectMoved and the offset fallbacks compare against where
			// the element was when the press began.
			this.PredownScreenRect = this.GetScreenRectangle ();
		}
		/***
		* <p>
		* Sets method specification.
		* </p>
		* 
		* @param action the mouse info object
		* @param method the method to call
		* @param args method args
		*/
		protected virtual void SetMethodSpecification (IMouseActionInfo action, string method, ArrayList args, ScriptCommandFlags flags)
		{
			// A null or empty args list becomes an empty array, so the recorded spec always has a
			// parameter array.
			object[] iargs = null;
			if (args != null && args.Count > 0) {
				iargs = new object[args.Count];
				for (int i = 0; i < args.Count; i++) {
					iargs [i] = args [i];
				}
			} else {
				iargs = new object[0];
			}

			// When the spec belongs to another proxy and GetTestObjectForMethodSpec gives null,
			// only an error is logged and no spec is set on the action.
			if (this.methodSpecBelongToOtherProxy) {
				ProxyTestObject proxy = this.GetTestObjectForMethodSpec ();
				if(proxy!= null){
					action.SetActionMethodSpecification (MethodSpecification.ProxyMethod (proxy, method, iargs, flags));
				} else {
					debug.Error ("GetTestObjectForMethodSpec returns null");
				}
			} else {
				action.SetActionMethodSpecification (MethodSpecification.ProxyMethod (this, method, iargs, flags));
			}
		}
		/// <summary>
		/// Records against an explicitly given proxy; null args produce an empty parameter array.
		/// </summary>
		protected virtual void SetMethodSpecification (ProxyTestObject proxy, IMouseActionInfo action, string method, ArrayList args, ScriptCommandFlags flags)
		{
			int size = 0;
			if (args != null) {
				size = args.Count;
			}
			object[] iargs = new object[size];
			for (int i = 0; i < size; i++) {
				iargs [i] = args [i];
			}
			action.SetActionMethodSpecification (MethodSpecification.ProxyMethod (proxy, method, iargs, flags));
		}
                
		/// <summary>
		/// Walks visual parents until the first IsProxyCandidate ancestor and returns it only if it
		/// is a Control; a non-candidate chain ends at null.
		/// </summary>
		public virtual Control GetParentControl (DependencyObject child)
		{
			DependencyObject parent = null;
			try
			{
				parent = VisualTreeHelper.GetParent (child);
				while (parent!=null && !IsProxyCandidate(parent)){
					parent = VisualTreeHelper.GetParent(parent);
				}
			}
			catch (Exception e)
			{
				debug.Debug (e.Message);
				debug.Debug (e.StackTrace);
			}
			if (parent!=null && parent is Control)
			{
				debug.Debug("GetParentControl returned parent for " + child + " = " + parent);
				return (Control)parent;
			}
			debug.Debug ("GetParentControl returned null parent for " + child);
			return null;
		}    

		/// <summary>
		/// This method returns the parent for the proxy. For wpf proxies we want to traverse the proxies tree starting from the app.
		/// In case of mapping property value of "rational.test.ft.Wpf.visual.enabled" is false then we should behave following RRFT 8.0.5 model.
		/// i.e. only for applications where exposing vsiual tree is important like grid can be covered under this option.
		/// </summary>
		public override ProxyTestObject GetParent ()
		{
			ProxyTestObject parent = null;
			DependencyObject parentObj = null;

			FrameworkElement element = (FrameworkElement)theTestObject;
			// With the option set to the exact string "false", the logical Parent wins over
			// TemplatedParent and both fall back to the base parent.
			string visualEnabled = FtInstallOptions.GetOption("rational.test.ft.Wpf.visual.enabled");
			if (visualEnabled != null && visualEnabled.Equals("false")) {
				if (element.Parent != null) {
					parentObj = element.Parent;
				} else if (element.TemplatedParent != null) {
					parentObj = element.TemplatedParent;
				}
				if (parentObj != null) {
					parent = domain.GetProxy (parentObj, channel);
				} else {
					parent = base.GetParent ();
				}
			} else {
				Visual visualParent = GetVisualParent (element);
				// In the visual mode only a TabControl parent is redirected, to the container of
				// its selected tab; every other case uses the base parent.
				if (visualParent is TabControl) {
					TabControl parentControl = (TabControl)visualParent;
					TabItem container = (TabItem)parentControl.ItemContainerGenerator.ContainerFromIndex (parentControl.SelectedIndex);
					parentObj = container;							
				}
				if (parentObj != null) {
					parent = domain.GetProxy (parentObj, channel);
				} else {
					parent = base.GetParent ();
				}
			}
			return parent;
		}
		protected override Boolean ScrollIntoView ()
		{
			myTestObject.BringIntoView ();
			return true;
		}
		/// <summary>
		/// Brings a 4x4 rect centred on the point into view; point (100,50) gives the rect
		/// (98,48,4,4).
		/// </summary>
		protected override Point ScrollIntoView(DPoint Pt)
		{
			System.Windows.Rect dPt = new System.Windows.Rect (Pt.X - 2, Pt.Y - 2, 4, 4);
			myTestObject.BringIntoView (dPt);
			return GetScreenPoint (Pt.GetPoint ());
		}

		/// <summary>
		/// Converts the screen point to element coordinates, hit tests the visual subtree, and
		/// hands the recorded elements plus the InputHitTest result to getPotentialChildHit;
		/// returns null when the test does not run or nothing qualifies.
		/// </summary>
		public override object GetChildAtPoint (DPoint pt)
		{
			ProxyTestObject result = null;
			DependencyObject dpResult=null;
			System.Windows.Point screenPt= WpfConverter.GetWpfPoint(pt);
			System.Windows.Point ptLocation = myTestObject.PointFromScreen(screenPt);
			
			if(FtDebug.DEBUG){
				debug.Debug("GetChildAtPoint(" + pt + ") called for " + theTestObject + " ClientPt="+ptLocation);
			}

			// The hit test runs when either coordinate is non-negative.
			if (ptLocation.X >= 0 || ptLocation.Y >= 0)
			{
				System.Windows.IInputElement iinputResult = myTestObject.InputHitTest (ptLocation);
				if(FtDebug.DEBUG && iinputResult is FrameworkElement){
					debug.Debug (string.Format ("InputHitTest = {0}", iinputResult));
				}
				
				// Both lists are cleared so candidates from an earlier call cannot leak into this
				// result.
				hitTestRslts.Clear();
				potentialHitTestRslts.Clear();
				VisualTreeHelper.HitTest
					(
					myTestObject,
					new HitTestFilterCallback (GetChildAtPointFilter),
					new HitTestResultCallback (GetChildAtPointResult),
					new System.Windows.Media.PointHitTestParameters (ptLocation)
					);

				result = getPotentialChildHit(screenPt, iinputResult as DependencyObject);
			}

			if (FtDebug.DEBUG) {
				debug.Verbose (theTestObject + "->GetChildAtPoint result = " + result);
			}

			return result;
		}
		/// <summary>
		/// Returns Continue for every element, so the whole subtree is visited and each visited
		/// element is added to potentialHitTestRslts in visit order.
		/// </summary>
		protected virtual HitTestFilterBehavior GetChildAtPointFilter (System.Windows.DependencyObject potentialHitTestTarget)
		{
			HitTestFilterBehavior behavior = HitTestFilterBehavior.Continue;
			if (FtDebug.DEBUG)
			{
				debug.Debug ("GetChildAtPointFilter called for " + potentialHitTestTarget);
			}
			potentialHitTestRslts.Add(potentialHitTestTarget);
			return behavior;
		}
		/// <summary>
		/// Only logs and continues; candidate selection relies on the filter's list, not on these
		/// results.
		/// </summary>
		protected virtual HitTestResultBehavior GetChildAtPointResult (HitTestResult result)
		{
			if (FtDebug.DEBUG)
			{
				debug.Debug ("GetChildAtPointResult HitTestResult = " + result);
			}
			return HitTestResultBehavior.Continue;
		}

		protected virtual bool CanProcessMouseEvent ()
		{
			return true;
		}
		/// <summary>
		/// Returns true for objects that qualify for a proxy. This list takes into consideration what the default 
		/// visual tree buidling in a Canonical List output was. There are certain elements included while building versus 
		/// those that were not. Our aim was to list out all the elements that we want to proxy and build a tree accoordingly.
		/// The magic to get the right element in all cases like others must be done in GetChildAtPoint.
		/// </summary>
		/// <param name="element"></param>
		public virtual bool IsProxyCandidate (DependencyObject element)
		{
			// This object is offscreen, don't map
			if (!(element is UIElement))
				return false;
			if (IsOffScreen ((UIElement)element))
				return false;
			// HwndHost = Windows Forms / IE
			if (element is System.Windows.Interop.HwndHost)
				return true;
			
			// Type names containing "MS.Internal" are rejected before any FrameworkElement test.
			if (element.GetType ().FullName.Contains ("MS.Internal"))
				return false;
			
			if (element is FrameworkElement) {
				FrameworkElement fwElement = (FrameworkElement)element;
				// These item and menu types are accepted outright, even when they are template
				// parts.
				if(fwElement is System.Windows.Controls.MenuItem ||
					fwElement is System.Windows.Controls.TreeViewItem ||
					fwElement is System.Windows.Controls.Slider ||
					fwElement is System.Windows.Controls.Menu ||
					fwElement is System.Windows.Controls.TabItem ||  
					fwElement is System.Windows.Controls.ComboBoxItem ||
                    // adding ListBoxItem and ListViewItem as official controls.
					fwElement is System.Windows.Controls.ListBoxItem || fwElement is System.Windows.Controls.ListViewItem
				    
				    )
					return true;
                
				// Template part not included
				// Except for Repeat button and Toggle Button
				// RepeatButton and Toggle Buttons are templateparts of the ScrollBar and
				// so their templateParents are being ScrollBar. 
				// They are to be Mapped though. But other templateparts must be ignored.
				// The static readonly values of TemplateParts are microsoft copyrighted
				// so we cannot directly compare them. So let us use string comparison.
				if (fwElement.TemplatedParent != null 
					&& !(fwElement.TemplatedParent is System.Windows.Controls.FlowDocumentReader) 
					&& !(fwElement.TemplatedParent is System.Windows.Controls.TreeView) 
					&& !(fwElement.TemplatedParent is System.Windows.Controls.Primitives.DocumentViewerBase)
					&& !(fwElement.TemplatedParent is System.Windows.Controls.FlowDocumentScrollViewer)
					&& fwElement.TemplatedParent is Control)
				{					
					//PopupRenderers and CalendarItems fall in the same categories of Button/TextBox/Viewbox,etc in terms of parameters
					if (((fwElement is System.Windows.Controls.Primitives.ToggleButton 
						|| fwElement is System.Windows.Controls.Primitives.RepeatButton
						|| fwElement is System.Windows.Controls.Viewbox
						|| fwElement is System.Windows.Controls.Grid
						|| fwElement is System.Windows.Controls.Primitives.ScrollBar 
						|| fwElement is System.Windows.Controls.ScrollViewer
						|| fwElement is System.Windows.Controls.TextBox)
					    && (fwElement.TemplatedParent is System.Windows.Controls.ComboBox 
						|| fwElement.TemplatedParent is System.Windows.Controls.Slider 
						|| fwElement.TemplatedParent is System.Windows.Controls.Primitives.RepeatButton 
						|| fwElement.TemplatedParent is System.Windows.Controls.Primitives.ScrollBar 
						|| fwElement.TemplatedParent is System.Windows.Controls.ScrollViewer
						|| fwElement.TemplatedParent is System.Windows.Controls.ListBox
						|| fwElement.TemplatedParent is System.Windows.Controls.Expander
						|| fwElement.TemplatedParent is System.Windows.Controls.TreeViewItem))
					    || (fwElement.TemplatedParent != null 
					         && fwElement.TemplatedParent.GetType().ToString().Equals("System.Windows.Controls.Ribbon.RibbonComboBox")))
					{
						if (FtDebug.DEBUG){
						    debug.verbose ("isProxyCandidate : Element is " + fwElement + " and template parent is " 
						                   + fwElement.TemplatedParent.GetType().ToString()
						                   + " , hence returning false");
					    }
						return false;
					}
				}

				
			}
			// Thumb not included
			if (element is System.Windows.Controls.Primitives.Thumb 
				&& !(element is System.Windows.Controls.GridSplitter))
				return false;
			// from the Generic.xaml generated, we identified that neither the ComboBox is an immediate template part for
			// the calendar(custom), nor is the button part of the "CalendarNavigationDirectionButtonTemplateKey" (i.e. year navigation in calendar)
			// so if any of these buttons show up in visual tree, we need to ignore them.
			if (element.GetType().ToString().Equals("System.Windows.Controls.Primitives.CalendarDayButton") ||
			    element.GetType().ToString().Equals("System.Windows.Controls.Primitives.CalendarButton") ||
			    (element.GetType().ToString().Equals("System.Windows.Controls.Button") 
			                  && ((FrameworkElement)element).TemplatedParent != null 
			                  && ((FrameworkElement)element).TemplatedParent.GetType().ToString()
			                  .Equals("System.Windows.Controls.Primitives.CalendarItem"))){
				return false;
			}
			
			// DataGrid caused some MS.Internal.NamedObject to show up in the visual tree, which breaks
			// any attempts to walk the visual tree during unmap if the mouse is over any DataGrid related 
			// element. If this is a problem then the implementation of VisualTreeHelper.GetParent
			// needs to be fixed. For now, we are going to exclude the elements that cause the crash.
			if (element.GetType().ToString().Equals("System.Windows.Controls.DataGridCell") ||
				element.GetType().ToString().Equals("System.Windows.Controls.Primitives.DataGridCellsPresenter") ||
				element.GetType().ToString().Equals("System.Windows.Controls.DataGridRow") ||
				element.GetType().ToString().Equals("System.Windows.Controls.Primitives.DataGridRowsPresenter") ||
            	element.GetType().ToString().Equals("System.Windows.Controls.Primitives.DataGridColumnHeader") ||
            	element.GetType().ToString().Equals("System.Windows.Controls.Primitives.DataGridColumnHeadersPresenter") ||
            	element.GetType().ToString().Equals("System.Windows.Controls.Primitives.DataGridRowHeader")||
				element.GetType().ToString().Equals("System.Windows.Controls.Primitives.DataGridRowsPresenter"))
			{
				return false;
			}
			
			// the button is TemplatedParent of the DatePicker.
			if (element is System.Windows.Controls.Button 
			    && ((FrameworkElement)element).TemplatedParent != null 
				&& ((FrameworkElement)element).TemplatedParent.GetType().ToString().Equals("System.Windows.Controls.DatePicker"))
            {
				 return false;
			}
			// An Expander is rejected when it or any visual ancestor has the exact type name of
			// DataGrid, as the walk starts at the Expander itself.
			if (element is System.Windows.Controls.Expander){
				DependencyObject parent = element;
				while (parent != null && 
					!parent.GetType().ToString().Equals("System.Windows.Controls.DataGrid")){
					parent = VisualTreeHelper.GetParent(parent);
				}
				if (parent != null){
					return false;
				}
			}
			// Only controls and grid splitters that are not scroll viewers, separators or group
			// items pass as candidates.
			return ((element is System.Windows.Controls.Control || element is System.Windows.Controls.GridSplitter)
				&& !(element is System.Windows.Controls.Image 
				|| element is System.Windows.Controls.TextBlock 
				|| element is System.Windows.Controls.ScrollViewer
				|| element is System.Windows.Controls.Separator
				|| element is System.Windows.Controls.GroupItem));
		}
		/// <summary>
		/// Scans the recorded hit-test list backwards from a chosen start and returns the first
		/// mappable candidate whose automation bounds contain the screen point; reaching this
		/// proxy's own element returns null.
		/// </summary>
		private ProxyTestObject getPotentialChildHit(System.Windows.Point screenPt, DependencyObject inpuHitResult) {
			ProxyTestObject child = null;
			if(FtDebug.DEBUG){
				for (int counter = potentialHitTestRslts.Count -1; counter >= 0; counter--) {
					if(potentialHitTestRslts[counter] is FrameworkElement){
						FrameworkElement fwElem = (FrameworkElement)potentialHitTestRslts[counter];
						debug.Debug(string.Format("Element at index {0} = {1},Name = {2}",counter, fwElem, fwElem.Name));
					} else {
						debug.Debug(string.Format("Element at index {0} = {1}",counter, potentialHitTestRslts[counter]));						
					}
				}
			}

			// By default the scan starts one below the last entry, so the last recorded element is
			// skipped; for a list of 5 it scans indices 3 to 0.
			int startIndex = potentialHitTestRslts.Count - 1;
			
			if(potentialHitTestRslts.Count > 0 && potentialHitTestRslts[startIndex] is WindowsFormsHost){
				if(FtDebug.DEBUG){
					debug.Debug("Found winforms host, resetting start index");
				}
				// With a WindowsFormsHost last, the scan includes it: a list of 5 scans indices 4
				// to 0.
				startIndex = potentialHitTestRslts.Count;
			} else if(potentialHitTestRslts.IndexOf(inpuHitResult) != -1) {
				// When the InputHitTest result was recorded, the scan starts just below it; at
				// index 3 it scans 2, 1 and 0.
				startIndex = potentialHitTestRslts.IndexOf(inpuHitResult);
			}

			if(FtDebug.DEBUG){
				debug.Debug(string.Format("Element index to start search from = {0}", startIndex -1));
			}

			for (int counter = startIndex - 1; counter >= 0; counter--) {
				DependencyObject potentialHitTestRslt = (DependencyObject) potentialHitTestRslts[counter];
				if(IsProxyCandidate(potentialHitTestRslt)){
					// WpfInputProxy overrides getChildAtPoint so we can safely handle this special case
					// only for window	
					if (potentialHitTestRslt == this.myTestObject) {
						return null;
					}
					UIElement potentialControl = (UIElement)potentialHitTestRslt;
					System.Windows.Point potentialTestClientPt = potentialControl.PointFromScreen(screenPt);
					// Conditions are set to false w/o more computation since 4 comparisons are enough. Rect.Contains does 24 comps.
					if (potentialTestClientPt.X >= 0) {
						if (potentialTestClientPt.Y >= 0) {
							AutomationPeer clientAP;
							// Zero-sized elements are skipped before an automation peer is built.
							if (potentialControl.RenderSize.Width > 0) {
								if (potentialControl.RenderSize.Height > 0) {
									// Workaround to Rect initialized as 0,0,0,0 (instead of 0,0,-inf,-inf) as in all other cases when no geom transform
									// even though actual visual height and width are -inf. If AP not available reqd rect initilized to just 1x1 (not -inf,-inf) and seems OK.
									clientAP = new UIElementAutomationPeer(potentialControl);
									if (clientAP.GetBoundingRectangle().Contains(screenPt)) {
										child = domain.GetProxy (potentialHitTestRslt, channel);
										// A candidate that should not be mapped is dropped and the
										// scan continues toward index 0.
										if (child.ShouldBeMapped ()) {
											break;
										} else {
											child = null;
										}
									}
								}
							}
						}
					}
				}
			}
			return child;
		}

		public override object GetProperty(string propertyName)
		{
			// Only the tooltip property is handled here; every other name goes to the base class.
			if(propertyName == TOOLTIPTEXTPROPERTY)
			{
				return GetToolTipText();
			}
			else
			{
				return base.GetProperty(propertyName);
			}
		}
		/// <summary>
		/// Reads a string, TextBlock, AccessText, or the text children of a Panel; a Panel holding
		/// TextBlocks "Open" and " file" gives "Open file", and other child types are ignored.
		/// </summary>
		protected virtual String GetToolTipText(){
			string tooltipText = string.Empty;
			if(myTestObject.ToolTip!= null){
				object toolTip = myTestObject.ToolTip;
				if(toolTip is String){
					tooltipText = toolTip as String;
				}
				else if(toolTip is TextBlock){
					tooltipText = (toolTip as TextBlock).Text;
				}
				else if(toolTip is AccessText){
					tooltipText = (toolTip as AccessText).Text;
				}
				else if(toolTip is Panel){
					Panel pANEReference = toolTip as Panel;
					for(int i = 0 ; i < pANEReference.Children.Count; i ++){
						if(pANEReference.Children[i] is TextBlock){
							tooltipText+= (pANEReference.Children[i] as TextBlock).Text;
						}
						else if(pANEReference.Children[i] is AccessText){
							tooltipText+= (pANEReference.Children[i] as AccessText).Text;
						}
					}
				}
				// Blank text falls back to the automation peer name, so a ToolTip or other
				// FrameworkElement with no direct text still yields a name; with no ToolTip at all
				// the result is the empty string.
				if(tooltipText == null||tooltipText.Trim().Length == 0){
					if(toolTip is ToolTip){
						// Need to make a ToolTipPeer.
						ToolTipAutomationPeer ToolTipPeer = new ToolTipAutomationPeer(toolTip as ToolTip);
						tooltipText = ToolTipPeer.GetName();						
					}else if(toolTip is FrameworkElement) {
						FrameworkElementAutomationPeer peer = new FrameworkElementAutomationPeer((FrameworkElement)toolTip);
						tooltipText = peer.GetName();
					}
				}
			}
			return tooltipText;
		}
		/// <summary>
		/// Prefers the element Name, then tooltip text, then the type name, and passes the first
		/// non-empty one to ProxyUtilities.GetIdentifier with a limit of 128.
		/// </summary>
		public override string GetDescriptiveName ()
		{
			string identifier = this.myTestObject.Name;
			if(identifier == null||identifier.Length==0){
				identifier = GetToolTipText();
			}
			if(identifier == null || identifier.Length ==0){
				identifier = myTestObject.GetType().Name;
			}
			if(identifier == null || identifier.Length == 0){
				return null;
			}
			return ProxyUtilities.GetIdentifier(identifier, 128);
		}
	}
}
