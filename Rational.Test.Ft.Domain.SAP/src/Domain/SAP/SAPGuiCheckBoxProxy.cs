/*
 * Wraps an SAP GUI check box as a toggle test object. It reports the Selected property and offers
 * the checked state as verification data. It drives the box either by writing Selected or by
 * clicking or dragging until the box shows the wanted state. Every action that takes a State first
 * refuses indeterminate and zero states, since the box is driven only as selected or not selected.
 */
using System;
using System.Collections;

using Rational.Test.Ft;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Value;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;

using Interop.SAPScripting;

namespace Rational.Test.Ft.Domain.SAP {
	public class SAPGuiCheckBoxProxy : SAPGuiVComponentProxy {
		// properties
		protected const String PROPERTY_SELECTED = "Selected";
		
		// test data
		protected const string TESTDATA_STATE = "state";

		protected readonly string TESTDATA_STATE_DESCRIPTION
			= Message.Fmt("sap.checkbox.datavp_state");

		public SAPGuiCheckBoxProxy(SAPTestDomainImplementation domain, IChannel channel, System.Object theTestObject)
		: base(domain, channel, theTestObject) {
		}

		public override String GetTestObjectClassName() {
			return "SAPGuiToggleTestObject";
		}

		// SAPGuiVComponentProxy overrides
		public override String GetRole() {
			return "CheckBox";
		}

		// ProxyTestObject overrides
		public override Hashtable GetProperties() {
			Hashtable parentProps = base.GetProperties();
			
			parentProps.Add(PROPERTY_SELECTED, GetPropertyInternal(PROPERTY_SELECTED));

			return parentProps;
		}
		
		public override Hashtable GetTestDataTypes() {
			Hashtable parentTypes = base.GetTestDataTypes();

			parentTypes.Add(TESTDATA_STATE, TESTDATA_STATE_DESCRIPTION);

			return parentTypes;
		}

		public override ITestData GetTestData(String testDataType) {
			ITestData td=null;
			// The state test data holds a State built from the live Selected value.
			if (testDataType == TESTDATA_STATE) {
				td= new TestData();
				td.SetData(GetState());
				return td;
			}
				
			td = base.GetTestData(testDataType);
			return td;
			}
		public override MethodSpecification GetDataDrivableCommand() {
			if (!IsChangeable())
				return null;
			
			State state = GetState();
			// The datapool is seeded with the current state, and replay calls SetSelected(State);
			// a box that cannot be changed gets no data-driven command.
			MethodSpecification methodSpec = MethodSpecification.ProxyMethod(this, "SetSelected", MethodSpecification.DatapoolRef(state));
			return methodSpec;
		}

		/// <summary>
		/// Selected or NotSelected, as the check box is.
		/// </summary>
		public virtual State GetState() {
			// Invoke with the get_ prefix reads the Selected property by late binding, and the
			// result must be a boxed bool.
			return (bool)Invoke("get_Selected") ? State.Selected() : State.NotSelected();
		}

		public virtual void SetSelected(bool selected) {
			Invoke("set_Selected", null, new object[] { selected });
		}

		// Action method
		public virtual void SetSelected(State state) {
			if (state.IsIndeterminate() || state.GetState() == 0) {
				throw new UnsupportedActionException(Message.Fmt("sap.checkbox.state.invalid", state));
			}
			
			if (state.IsSelected()) {
				SetSelected(true);
				return;
			}
			
			// Every other accepted state means not selected.
			SetSelected(false);
		}

		// Action method
		public virtual void SetState(State state) {
			SetSelected(state);
		}
		
		public virtual void ClickToState(MouseModifiers modifiers, State state) {
			if (state.IsIndeterminate() || state.GetState() == 0) {
				throw new UnsupportedActionException(Message.Fmt("sap.checkbox.state.invalid", state));
			}
			
			// The state is read before clicking. One click toggles the box, and if the box already
			// matched, a second click toggles it back, so a selected box asked for Selected gets
			// two clicks and ends selected.
			bool isAlreadyTheSame = GetState().Equals(state);
			Click(modifiers);

			if (isAlreadyTheSame) {
				Click(modifiers);
			}
		}

		public virtual void ClickToState(State state) {
			ClickToState(MouseModifiers.Left(), state);
		}

		public virtual void DragToState(MouseModifiers modifiers, State state) {
			if (state.IsIndeterminate() || state.GetState() == 0) {
				throw new UnsupportedActionException(Message.Fmt("sap.checkbox.state.invalid", state));
			}
			
			// Same toggle logic as ClickToState, but with drags.
			bool isAlreadyTheSame = GetState().Equals(state);
			Drag(modifiers);

			if (isAlreadyTheSame) {
				Drag(modifiers);
			}
		}

		public virtual void DragToState(State state) {
			DragToState(MouseModifiers.Left(), state);
		}

		public void Select() {
			SetState(State.Selected());
		}

		public void Deselect() {
			SetState(State.NotSelected());
		}

		public void Indeterminate() {
			// SetState passes the indeterminate state on to SetSelected, which throws
			// UnsupportedActionException, so this call never changes the box.
			SetState(State.Indeterminate());
        }
	}
}
