/*
 * Wraps a check box for recording and playback, and reports it under the "CheckBox" role and the
 * toggle test object class. Playback goes through ClickToState: a script State is mapped to a
 * toggle state and clicked with the given modifiers, while drags are refused. Recording runs in
 * two steps. ProcessMouseEvent decides which mouse phase counts, and ProcessPostUpMouseEvent turns
 * a finished single click into a clickToState call that carries the state read at that moment. The
 * currentMethod field links the two steps.
 */
using System;
using System.Collections;
using System.Windows.Automation;

using Rational.Test.Ft;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Vp;
using System.Drawing;

namespace Rational.Test.Ft.Domain.UIA
{
	public class CheckBoxProxy : ToggleButtonProxy, IToggleGUI, IToggle, INestedControl
	{
		public CheckBoxProxy(UIATestDomainImplementation domain, object theTestObject): base(domain, theTestObject)
		{
		}

		public override string GetRole()
		{
			return "CheckBox";
		}
		
		public override string GetTestObjectClassName()
		{
			return "ToggleGUITestObject";
		}
		
		/// <summary>
		/// A null state is rejected before the control is touched, so a bad script call never moves
		/// the mouse.
		/// </summary>
		public void ClickToState(MouseModifiers modifiers, Rational.Test.Ft.Script.State state)
		{
			if (FtDebug.DEBUG)
				debug.debug("click to state : " + state);
			if (state == null)
			{
				throw new UnableToPerformActionException(Message.Fmt("net.control.invalid_state", state));
			}
			// The control is prepared before the toggle so the click lands on a ready target;
			// getToggleState then turns the script State into the value that toggleState clicks
			// to.
			GetObjectReadyForAction();
			toggleState(getToggleState(state), modifiers);
		}

		public void ClickToState(Rational.Test.Ft.Script.State state)
		{
			ClickToState(MouseModifiers.Left(), state);
		}

		public void DragToState(MouseModifiers modifiers, Rational.Test.Ft.Script.State state)
		{
			throw new UnsupportedMethodException(this.GetType().Name, "DragToState(MouseModifiers modifiers, State state)");
		}

		/// <summary>
		/// Forwards to the overload above with the left button, so it throws as well.
		/// </summary>
		public void DragToState(Rational.Test.Ft.Script.State state)
		{
			DragToState(MouseModifiers.Left(), state);
		}

		/// <summary>
		/// Data-driven playback gets a ClickToState call whose argument is a datapool reference
		/// holding the state read now, so each datapool row can drive the box to its own state.
		/// </summary>
		public override MethodSpecification GetDataDrivableCommand()
		{
			State state = this.GetState();
			MethodSpecification methodSpec = MethodSpecification.ProxyMethod(this, "ClickToState", new object[]{MethodSpecification.DatapoolRef(state)});
			return methodSpec;
		}

		/// <summary>
		/// The point is not used; the list always holds exactly one item, the current state.
		/// </summary>
		protected ArrayList GetStateActionArgs(Point point)
		{
			ArrayList args = new ArrayList();
			State state = GetState();
			args.Add(state);
			return args;
		}

		public override void ProcessMouseEvent(IMouseActionInfo action)
		{
			// Cleared first so a method chosen for an earlier action cannot carry over into this
			// one.
			currentMethod = null;
			int eventCount = action.GetEventCount();
			int lastEventIndex = eventCount-1;
			IMouseEventInfo firstEvent = action.GetEventInfo(0);
			IMouseEventInfo lastEvent = action.GetEventInfo(lastEventIndex);
			// When the last event's modifier value is 4, the whole action goes to the base class
			// and none of the check box handling below runs.
			if (lastEvent.GetModifiers() == 4)
			{
				base.ProcessMouseEvent(action);
				return;
			}
			new Point(firstEvent.GetX(), firstEvent.GetY());
			Point pt2 = new Point(lastEvent.GetX(), lastEvent.GetY());
			// A single click is taken at press time and again at release only if it ends inside
			// the control. The release-before-handling phase runs only for multi-clicks or drags,
			// and hover is always passed on.
			switch (action.GetEventState()) 
			{ 
				case MouseEventArgs.PRE_DOWN:
					if (action.GetClickCount() == 1)
						ProcessPreDownMouseEvent(action);
					break; 
    
				case MouseEventArgs.PRE_UP: 
					if ((action.GetClickCount() != 1) || action.IsDrag())
						ProcessPreUpMouseEvent(action);
					break; 
    
				case MouseEventArgs.POST_UP: 
					if ((action.GetClickCount() == 1) && IsPointInObject(pt2)) 
						ProcessPostUpMouseEvent(action); 
					break; 

				case MouseEventArgs.HOVER: 
					ProcessHoverMouseEvent(action); 
					break; 
			}  			
		}

		/// <summary>
		/// Turns a completed action into a recorded call. A drag or a multi-click may first set
		/// currentMethod through the base helpers. A plain single click leaves it null, so it
		/// becomes clickToState with the state list, which is [Checked] for a box that reads
		/// checked after the click.
		/// </summary>
		protected virtual void ProcessPostUpMouseEvent(IMouseActionInfo action)
		{
			ArrayList args = null;
			int eventCount = action.GetEventCount();
			int lastEventIndex = eventCount-1;
			IMouseEventInfo firstEvent = action.GetEventInfo(0);
			IMouseEventInfo lastEvent = action.GetEventInfo(lastEventIndex);
			int modifiers = lastEvent.GetModifiers();
			Point firstPt = new Point(firstEvent.GetX(), firstEvent.GetY()); 
			Point lastPt = new Point(lastEvent.GetX(), lastEvent.GetY()); 
			int clickCount = action.GetClickCount();
			if (action.IsDrag() && clickCount == 1)
			{
				base.SetDrag(action, modifiers, firstPt, lastPt);
			}
			if (clickCount > 1)
			{
				this.SetMultiClickAction(action, clickCount, modifiers, action.IsDrag(), firstPt, lastPt);
			}
			if (currentMethod == null || currentMethod.Equals("click"))
			{
				args = this.GetStateActionArgs(firstPt);
				currentMethod = "clickToState";
			}
			// Args stays null when a drag or multi-click helper chose the method, so only the
			// clickToState path passes the state.
			if (currentMethod != null)
			{
				this.SetMethodSpecification(action, currentMethod, args, preDownState);
			}
		}

		/// <summary>
		/// A check box inside a data grid cell is mapped through the proxy of the enclosing grid. A
		/// box outside any grid cell gives null, so it keeps its own proxy.
		/// </summary>
		public ProxyTestObject UseNestedProxyForControl()
		{
			AutomationElement cell = UIAHelper.IsContainedInDataGridCell(myTestObject);
			
			if (cell != null)
			{
				AutomationElement grid = UIAHelper.IsContainedInDataGrid(cell);
		
				return GetMappableProxy(grid);
			}
			return null;
		}
	}
}
