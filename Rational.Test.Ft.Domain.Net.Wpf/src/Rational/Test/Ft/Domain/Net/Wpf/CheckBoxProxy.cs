using System;
using System.Collections;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Value;
using Value = Rational.Test.Ft.Value;
using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using System.Windows.Automation;
using System.Windows.Forms;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Point = System.Drawing.Point;
using Message = Rational.Test.Ft.Util.Message;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	[ThreadingModel(ThreadingModel.STA)]
	public class CheckBoxProxy : ToggleButtonProxy, Rational.Test.Ft.Object.Interfaces.IToggleGUI, Rational.Test.Ft.Object.Interfaces.IToggle
	{
		protected State initState;
		/// <summary>
		/// Click-count values compared against GetClickCount.
		/// </summary>
		private const int SINGLE_CLICK=1;
		private const int DOUBLE_CLICK=2;
		public CheckBoxProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base (domain, channel, theTestObject)
		{
		}			
		public override string GetRole() {
			return "CheckBox";
		}
		public override string GetTestObjectClassName() {
			return WPFTOGGLEGUITESTOBJECT_CLASSNAME;
		}	

		protected ArrayList GetStateActionArgs(Point point) {
			ArrayList args = new ArrayList();
			State state=GetState();
			args.Add(state);
			return args;
		}

		/// <summary>
		/// Middle-button actions go to the generic handler. Of the single clicks, only the post-up
		/// that ends inside the box is recorded, so the toggle state is read after it has changed.
		/// </summary>
		public override void ProcessMouseEvent(IMouseActionInfo action) {
			currentMethod=null;
			// Assumes the action has at least one event, otherwise the index becomes -1.
			int IMouseEventInfoCount = action.GetEventCount() - 1;
			IMouseEventInfo IMouseEventInfo = action.GetEventInfo(0);
			IMouseEventInfo lastIMouseEventInfo = action.GetEventInfo(IMouseEventInfoCount);

			if (lastIMouseEventInfo.GetModifiers() == MouseModifiers.MIDDLE) {
				base.ProcessMouseEvent(action);
				return;
		}
			
			Point firstPoint = new Point(IMouseEventInfo.GetX(), IMouseEventInfo.GetY());
			Point lastPoint = new Point(lastIMouseEventInfo.GetX(), lastIMouseEventInfo.GetY());
 
			int eventState = action.GetEventState();
 
			switch (eventState) {
				case (MouseEventArgs.PRE_DOWN) :
					// Multi-clicks and drags are handled at pre-up, and single clicks at post-up.
					if (action.GetClickCount() != SINGLE_CLICK) {
						return;		
					}
					ProcessPreDownMouseEvent (action);
					break;					
				case (MouseEventArgs.PRE_UP) :
					if ((action.GetClickCount() == SINGLE_CLICK) && (!action.IsDrag())) {
						return;		
					}
					ProcessPreUpMouseEvent (action);
					break;
				case  (MouseEventArgs.POST_UP) :
					if ((action.GetClickCount() != SINGLE_CLICK) || (!IsPointInObject (lastPoint))) {
						return;		
					}				
					ProcessPostUpMouseEvent (action);
					break;
				case  (MouseEventArgs.HOVER) :
					ProcessHoverMouseEvent (action);
					break;
			}
		}

		protected virtual void ProcessPostUpMouseEvent (IMouseActionInfo action) {				
			ArrayList args = null;
			int IMouseEventInfoCount = action.GetEventCount() - 1;
			IMouseEventInfo IMouseEventInfo = action.GetEventInfo(0);
			IMouseEventInfo lastIMouseEventInfo = action.GetEventInfo(IMouseEventInfoCount);
			int modifiers = lastIMouseEventInfo.GetModifiers();
			Point firstPoint = new Point(IMouseEventInfo.GetX(), IMouseEventInfo.GetY());
			Point lastPoint = new Point(lastIMouseEventInfo.GetX(), lastIMouseEventInfo.GetY());

			State currentState=GetState();
			int	clicks = action.GetClickCount();
			if (action.IsDrag() && (clicks == 1)) {
				base.SetDrag(action, modifiers, firstPoint, lastPoint);
			} 
			if (clicks > 1) {
				SetMultiClickAction (action, clicks, modifiers, action.IsDrag(), firstPoint, lastPoint);
			}									
		
			// A plain click, or nothing yet chosen, is recorded as clickToState with the resulting
			// state so that playback reaches the same state whatever the start state was.
			if (currentMethod == null || currentMethod.Equals("click")) {
				args=GetStateActionArgs(firstPoint);
				currentMethod = "clickToState";
			}
			if (currentMethod != null) {
				SetMethodSpecification(action, currentMethod, args, preDownState);
			}
		}
		public void ClickToState(State state) {
			ClickToState(MouseModifiers.Left(), state);
		}

		/**
		 * A version of ClickToState() that takes modifiers.
		 * <p>
		 * This method is used by the recorder.  It is meant to be called when
		 * all of these conditions are met: 1) Object is guaranteed to be in View.
		 * 2) The parent container is guaranteed to be in View, is not obstructed,
		 * and is specified to the left of this method in the method specification.
		 * <p>
		 * @param modifiers MouseModifiers - modifiers used for the click
		 * @param state State - state to click to
		 * @exception UnableToPerformActionException
		 */
		public void ClickToState(MouseModifiers modifiers, State state) {
			// An indeterminate state cannot be reached by clicking, so it is rejected before any
			// input is sent.
			if (state == null || state.IsIndeterminate()) {
				throw new UnableToPerformActionException(Message.Fmt("net.control.invalid_state", state));
			}

			GetObjectReadyForAction();

			bool isInCurrentState = GetState().Equals(state);
			// Being already in the target state gives two clicks, which toggle away and back.
			// Otherwise a single click is sent, which assumes a two-state toggle.
			int clicks = isInCurrentState ? 2 : 1;
			SetClickToStateOperator.SetArgs(clicks, ObjectPointToScreen(GetCenterPoint()), modifiers, false);
		}

		public void DragToState(State state) {
			DragToState(MouseModifiers.Left(), state);
		}
		public void DragToState(MouseModifiers modifiers, State state) {
			if (state == null || state.IsIndeterminate()) {
				throw new UnableToPerformActionException(Message.Fmt("net.control.invalid_state", state));
			}
			// The state is read before the drag; already in it, the first drag toggles away, so a
			// hover and a second drag bring it back.
			bool isInCurrentState = GetState().Equals(state);
			Drag(modifiers);
			if (isInCurrentState) {
				Hover(.05);
				Drag(modifiers);
			}
		}

		/// <summary>
		/// Data-driven playback replays ClickToState with the current state taken from a datapool.
		/// </summary>
		public override MethodSpecification GetDataDrivableCommand() {
			State state=GetState();		
			return MethodSpecification.ProxyMethod(this, "ClickToState", new object[] { MethodSpecification.DatapoolRef(state) } );
		}			 		
	}
}
