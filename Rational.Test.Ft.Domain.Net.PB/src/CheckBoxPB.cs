/*
 * Exposes a check box control as a toggle test object: it reads and sets the check state, plays
 * back clicks and drags that reach a requested state, and turns recorded mouse actions into script
 * commands. State is read and written through CheckBoxPBWrapper, so two-state boxes use Checked
 * and three-state boxes use CheckState. During recording, ProcessMouseEvent clears currentMethod
 * and routes each mouse phase to a handler. The pre-down handler captures initState, and the
 * post-up handler compares against it to choose between dragToState and clickToState.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Message = Rational.Test.Ft.Util.Message;

namespace Rational.Test.Ft.Domain.Net.PB{
	[ThreadingModel(ThreadingModel.JOM)]
	public class CheckBoxPB : UserControlProxy, IToggleGUI {
		
		/// <summary>
		/// Wrapper through which every state read and write is done; built once in the constructor
		/// from the same object handed to the base proxy.
		/// </summary>
		private CheckBoxPBWrapper myTestObject;

		private const int SINGLE_CLICK = 1;
		private const int DOUBLE_CLICK = 2;

		/// <summary>
		/// State seen at the first recorded press; it is set only while null, so later presses keep
		/// the original value for the post-up comparison.
		/// </summary>
		protected Rational.Test.Ft.Script.State initState;

		protected const string TESTDATA_STATE = "state";

		public CheckBoxPB(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
		{
			myTestObject = new CheckBoxPBWrapper(theTestObject);
		}

		/// <summary>
		/// Returns a one-element list holding the control's current state, as it is after the
		/// action, so a recorded command replays to that state.
		/// </summary>
		protected ArrayList GetStateActionArgs(Point point)
		{
			ArrayList args = new ArrayList();
			Rational.Test.Ft.Script.State st = GetState();
			args.Add(st);
			return args;
		}
		
		public override string GetRole()
		{
			return "CheckBox";
		}

		public override string GetTestObjectClassName()
		{
			return "ToggleGUITestObject";
		}		
		
		public void ClickToState(Rational.Test.Ft.Script.State state)
		{
			ClickToState(MouseModifiers.Left(), state);
		}
			
		public void ClickToState(MouseModifiers modifiers, Rational.Test.Ft.Script.State state)
		{
			// A null state is always rejected; Indeterminate is rejected only when the box is not
			// three-state.
			if(state == null || (!myTestObject.ThreeState && state.IsIndeterminate())) {
				throw new UnableToPerformActionException(Message.Fmt("net.control.invalid_state", state));
			}
			GetObjectReadyForAction();
			// Passes a click count of 2 when the box already shows the target state and 1
			// otherwise, aimed at the control's centre converted to screen coordinates; e.g. a box
			// already Selected asked for Selected gets 2.
			SetClickToStateOperator.SetArgs(GetState().Equals(state) ? DOUBLE_CLICK : SINGLE_CLICK, 
					PointToScreen(GetCenterPoint()), modifiers, false);
		}

		public void DragToState(MouseModifiers modifiers, Rational.Test.Ft.Script.State state) {
			// Unlike ClickToState, Indeterminate is refused here even for three-state boxes.
			if(state == null || state.IsIndeterminate()) {
				throw new UnableToPerformActionException(Message.Fmt("net.control.invalid_state", state));
			}
			// The flag is true when the box is already in the target state, which makes the
			// runnable drag twice.
			ChannelRunnable op = new DragToStateRunnable(GetState().Equals(state), modifiers, this);
			// switch the thread of control to the ChannelImpl thread to prevent deadlocks
			// that would otherwise occur. This will cause SendAndWaitReplyInterruptible to
			// return dummy result. Once the switch has occurred the op will be run
			// the control will switch back to this thread when the SendAndWaitReplyInterruptible 
			// is called again at the end of execution of the data driven command.
			throw new ChannelSwitchException(op);			
		}
		
		public void DragToState(Rational.Test.Ft.Script.State state) {
			DragToState(MouseModifiers.Left(), state);
		}

		private class DragToStateRunnable : ChannelRunnable {
private static FtDebug debugChannel = new FtDebug("channel");
private static FtDebug debugProxy = new FtDebug("proxy");
			/// <summary>
			/// Set from whether the box was already in the target state when the drag was
			/// requested.
			/// </summary>
			private bool needTwo;
			private MouseModifiers modifiers;
			private ProxyTestObject Proxy;
			public DragToStateRunnable(bool needTwo, MouseModifiers modifiers, ProxyTestObject Proxy) {
				this.needTwo = needTwo;
				this.modifiers = modifiers;
				this.Proxy = Proxy;
			}
			/// <summary>
			/// Sends one drag over the proxy's channel; when needTwo is set it sends a hover and
			/// then a second drag, each as its own channel message in that order.
			/// </summary>
			public override object Send() {
				if(FtDebug.DEBUG) {
					debugChannel.Debug("CheckBoxProxy running DragToStateRunnable");
					debugProxy.Debug("CheckBoxProxy running DragToStateRunnable");
				}
				Proxy.GetChannel().Send(new DragRunnable(modifiers, Proxy));
				// we are double checking
				if(needTwo) {
					Proxy.GetChannel().Send(new HoverRunnable(Proxy));
					Proxy.GetChannel().Send(new DragRunnable(modifiers, Proxy));
				}
				return null;
			}

			private class DragRunnable : ChannelRunnable {
				private MouseModifiers modifiers;
				private ProxyTestObject Proxy;

				public DragRunnable(MouseModifiers modifiers, ProxyTestObject Proxy) {
					this.modifiers = modifiers;
					this.Proxy = Proxy;
				}

				public override object Send() {
					((CheckBoxPB)Proxy).Drag(modifiers);
					return null;
				}
			}

			private class HoverRunnable : ChannelRunnable {
				private ProxyTestObject Proxy;

				public HoverRunnable(ProxyTestObject Proxy) {
					this.Proxy = Proxy;
				}

				public override object Send() {
					((CheckBoxPB)Proxy).Hover(.05);
					return null;
				}
			}
		}

		public void Deselect()
		{
			SetState(Rational.Test.Ft.Script.State.NotSelected());
		}

		public Rational.Test.Ft.Script.State GetState()
		{
			// Two-state boxes map Checked straight to Selected or NotSelected; three-state boxes
			// map any CheckState other than Unchecked or Checked to Indeterminate.
			if(!myTestObject.ThreeState)
			{
				if(!myTestObject.Checked)
					return Rational.Test.Ft.Script.State.NotSelected();
				else
					return Rational.Test.Ft.Script.State.Selected();
			}
			else
			{
				switch(myTestObject.CheckState)
				{
					case CheckState.Unchecked:
						return Rational.Test.Ft.Script.State.NotSelected();
					case CheckState.Checked:
						return Rational.Test.Ft.Script.State.Selected();
					default:
						return Rational.Test.Ft.Script.State.Indeterminate();
				}
			}
		}

		public void Indeterminate()
		{
			SetState(Rational.Test.Ft.Script.State.Indeterminate());
		}

		public void Select()
		{
			SetState(Rational.Test.Ft.Script.State.Selected());
		}

		public void SetState(Rational.Test.Ft.Script.State state)
		{
			if(!myTestObject.ThreeState)
			{
				// Checked is written only when it differs from the request; an Indeterminate
				// request matches neither branch, so a two-state box is left unchanged.
				if(state.IsSelected())
				{
					if(!myTestObject.Checked)
						myTestObject.Checked=true;
				}
				else if(state.IsNotSelected())
				{
					if(myTestObject.Checked)
						myTestObject.Checked=false;
				}
			}
			else
			{
				if(state.IsSelected())
				{
					myTestObject.CheckState=CheckState.Checked;
				}
				else if(state.IsNotSelected())
				{
					myTestObject.CheckState=CheckState.Unchecked;
				}
				else
				{
					// Any state that is neither selected nor not selected sets Indeterminate.
					myTestObject.CheckState=CheckState.Indeterminate;
				}
			}
		}

		protected void ProcessPostUpMouseEvent(IMouseActionInfo action)
		{
			ArrayList args = null;
			// get boundaries to start and end mouse action
			int lastEvent = action.GetEventCount() - 1;
			IMouseEventInfo info = action.GetEventInfo(0);
			IMouseEventInfo end = action.GetEventInfo(lastEvent);
			// determine if any modifier keys were also pressed
			int modifiers = end.GetModifiers();
			Point start = new Point(info.GetX(), info.GetY());
			Point stop = new Point(end.GetX(), end.GetY());
			// get current state
			GetState();
			int clicks = action.GetClickCount();
			// if this was indeed a drag
			if (action.IsDrag())
			{
				// For a drag, the drag arguments are kept unless the state now differs from the
				// one captured at the first press; in that case a dragToState with the new state
				// is recorded instead.
				args = SetDrag(action, modifiers, start, stop);		
				
				if(!(GetState().Equals(initState)))
				{
					args=GetStateActionArgs(start);
					currentMethod="dragToState";
				}	
			}
			// if all the events were over this object and this was one click or a double click
			if(this.currentMethod == null || this.currentMethod.Equals("click"))
			{
				args = GetStateActionArgs(start);
				currentMethod = "clickToState";
			}
			if(currentMethod != null)
			{	
				this.SetMethodSpecification(action, currentMethod, args, preDownState);
			}
		}

		protected override void ProcessPreUpMouseEvent(IMouseActionInfo action)
		{
			debug.Verbose(GetType().FullName + ".ProcessPreUpMouseEvent()");
			ArrayList args = null;
			// get boundaries to start and end mouse action
			int lastEvent = action.GetEventCount() - 1;
			IMouseEventInfo info = action.GetEventInfo(0);
			IMouseEventInfo end = action.GetEventInfo(lastEvent);
			// determine if any modifier keys were also pressed
			int modifiers = end.GetModifiers();
			Point start = new Point(info.GetX(), info.GetY());
			Point stop = new Point(end.GetX(), end.GetY());
			// get current state
			GetState();
			int clicks = action.GetClickCount();
			// if the click count is greater than SINGLE_PLUS or if it is greater than SINGLE_DRAG and drag is true
			if(clicks > DOUBLE_CLICK || (action.IsDrag() && clicks > SINGLE_CLICK))
			{
				debug.Verbose("Recording NClick or NClickDrag");
			}
			// else if all the events were over this object and this was one click or a double click
			else if(clicks == DOUBLE_CLICK && !action.IsDrag())
			{
				if(clickArgs == null)
					clickArgs = GetActionArgs(start);
				args = SetClickArgs(modifiers);
				currentMethod = "doubleClick";
			}
			// otherwise if this was indeed a drag
			else if(action.IsDrag())
			{
				// For a drag, currentMethod is not set here, so a method is specified below only
				// if SetDrag has set it.
				args = SetDrag(action, modifiers, start, stop);								
			}	
			if(currentMethod != null)
			{	
				this.SetMethodSpecification(action, currentMethod, args, preDownState);	
			}
		}

		protected override void ProcessPreDownMouseEvent(IMouseActionInfo action)
		{
			IMouseEventInfo info = action.GetEventInfo(0);
			// get boundaries to start and end mouse action
			int lastEvent = action.GetEventCount() - 1;
			IMouseEventInfo end = action.GetEventInfo(lastEvent);
			Point point = new Point(info.GetX(), info.GetY());
			// Click arguments are computed once and reused by later events.
			if(clickArgs == null)
				clickArgs = GetActionArgs(point);
			ArrayList args = SetClickArgs(end.GetModifiers());
			
			// record the state before doing anything to it
			if(initState == null)
			{			
				// Captured before the press acts on the control, so the post-up handler can tell
				// whether the state changed.
				initState = GetState();
			}
			
			preDownState = GetScriptCommandFlags();
			currentMethod = "click";
			this.SetMethodSpecification(action, currentMethod, args, preDownState);
		}

		public override void ProcessMouseEvent(IMouseActionInfo action)
		{
			IMouseEventInfo start = action.GetEventInfo(0);
			int stopIndex = action.GetEventCount() - 1;
			IMouseEventInfo stop = action.GetEventInfo(stopIndex);
			Point stopPoint = new Point(stop.GetX(), stop.GetY());
			// Cleared on every event so each handler starts without a method left from a previous
			// action.
			currentMethod = null;

			switch(action.GetEventState())
			{
				case MouseEventArgs.PRE_DOWN:
					// Only single presses are handled at the press phase.
					if(action.GetClickCount() != SINGLE_CLICK)
						return;
					ProcessPreDownMouseEvent(action);
					break;
				case MouseEventArgs.PRE_UP:
					// A plain single click without a drag is skipped here and handled at POST_UP
					// instead.
					if(action.GetClickCount() == SINGLE_CLICK && !action.IsDrag())
						return;
					ProcessPreUpMouseEvent(action);
					break;
				case MouseEventArgs.POST_UP:
					if(action.GetClickCount() != SINGLE_CLICK)
						return;
					// A release outside the control's bounds records nothing.
					if(IsPointInObject(stopPoint))
					{
						ProcessPostUpMouseEvent(action);
					}
					break;
				case MouseEventArgs.HOVER:
					ProcessHoverMouseEvent(action);
					break;
				default:
					break;
			}
		}

		public override Hashtable GetTestDataTypes()
		{
			Hashtable types = base.GetTestDataTypes();
			// Adds the check state to the inherited data types under the "state" key, with a
			// localized description.
			types.Add(TESTDATA_STATE, Rational.Test.Ft.Util.Message.Fmt("net.checkboxproxy.datavp_state"));
			return types;
		}

		public override ITestData GetTestData(string testDataType)
		{
			ITestData data = null;
			// Matches on the "state" key and returns a snapshot of the current state; any other
			// key is left to the base proxy.
			if(testDataType == TESTDATA_STATE)
			{
				data=new TestData();
				data.SetData(GetState());
				return data;
			}
			data = base.GetTestData(testDataType);
			return data;
		}

		public override MethodSpecification GetDataDrivableCommand()
		{
			Rational.Test.Ft.Script.State state = GetState();
			// Replays as ClickToState, with the argument taken from a datapool reference that
			// starts from the current state.
			object[] args = new object[] { MethodSpecification.DatapoolRef(state) };
			return MethodSpecification.ProxyMethod(this, "ClickToState", args);
		}
	}
}
