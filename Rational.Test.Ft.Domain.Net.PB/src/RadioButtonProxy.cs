/*
 * Exposes a radio button as a toggle test object, reading and writing its checked flag through
 * RadioButtonPBWrapper. Select, Deselect and GetState map between that flag and State values. The
 * current state is also offered as the "state" test data type, alongside the types from
 * UserControlProxy. For data-driven testing, the command comes from the mappable parent, the group
 * is the parent control, and recognition uses the Text property.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Domain.Net;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Object.Interfaces;
using Message = Rational.Test.Ft.Util.Message;

namespace Rational.Test.Ft.Domain.Net.PB
{
	/// <summary>
	/// Summary description for RadioButtonProxy.
	/// </summary>
	[ThreadingModelAttribute(ThreadingModel.DEDICATED)]
	internal class RadioButtonProxy : UserControlProxy, IToggle, IRadioButtonProxy
	{
        private FtDebug debug = new FtDebug("RadioButtonProxy");
        /// <summary>
        /// Built in the constructor over the same object as theTestObject. Every state read and
        /// write passes through it.
        /// </summary>
        private RadioButtonPBWrapper myTestObject;

        public RadioButtonProxy(NetTestDomainImplementation domain,IChannel channel,object theTestObject) : base(domain,channel,theTestObject)
		{
			myTestObject = new RadioButtonPBWrapper(theTestObject);
		}

		public override String GetTestObjectClassName()  {
			return "ToggleTestObject";			
		}

		public override String GetRole() {
			return "RadioButton";
		}

		/// <summary>
		/// Throws for the indeterminate state; a requested state that is already set is left as is.
		/// </summary>
		public void SetState(State state) 
		{
			if (state.IsSelected()) {
				myTestObject.Checked = true;
			} else if (state.IsNotSelected()) {
				myTestObject.Checked = false;
			} else{
				throw new UnsupportedActionException(Message.Fmt("pb.dotnet.radiobutton.intermediatestate.exception"));
			}
		}

		public State GetState() {
			// Only two outcomes are possible, so the indeterminate state is never reported.
			if (!myTestObject.Checked) {
				return State.NotSelected();
			}else {
				return State.Selected();
			}
		}

		public void Select() {
			SetState(State.Selected());
		}
 
		public void Deselect() {
			SetState(State.NotSelected());
		}

		public void Indeterminate() {
			// Goes through SetState, which throws UnsupportedActionException unless the given
			// state reports either selected or not selected.
			SetState(State.Indeterminate());
		}

		protected const String TESTDATA_STATE = "state";

		/**
		 * Returns an identification for the data types that this object
		 * can return as test data.
		 */
		public override Hashtable GetTestDataTypes() {
			Hashtable result = base.GetTestDataTypes();
			// Hashtable.Add throws ArgumentException if the base table already holds the key
			// "state".
			result.Add(TESTDATA_STATE, Message.Fmt("net.radiobuttonproxy.datavp_state"));
			return result;
		}

		public override ITestData GetTestData(String testDataType) {
			ITestData data = null;
			// C# string == compares values, so any string equal to "state" takes this branch, not
			// only this constant.
			if (testDataType == TESTDATA_STATE) {
				data = new Rational.Test.Ft.Vp.Impl.TestData();
				data.SetData(GetState());
				return data;
			} else
				data = base.GetTestData(testDataType);
			return data;
		}

        //
        //  IDatapoolProxy implements
        //

        override public MethodSpecification[] GetDataDrivableCommands(int includeChildren)
        {
            // If the role of the control is RadioButton, the command is mapped to its parent.
            MethodSpecification command = (this.GetRole().Equals("RadioButton"))?
                this.GetMappableParent().GetDataDrivableCommand() : this.GetDataDrivableCommand();
            // When no command exists, the result is null rather than an empty array.
            if (command != null)
                return new MethodSpecification[]{command};
            return null;
        }

        public object GetRadioButtonGroup()
        {
            return (theTestObject as Control).Parent;
        }

        public Property[] GetDataDrivenRecognitionProperties(Hashtable radiobuttonGroups)
        {
            return DatapoolUtilities.GetDataDrivenRecognitionProperties(radiobuttonGroups,this,"Text");
        }

        public string GetVariableDataDrivenRecognitionProperty(Property[] properties)
        {
            // Expects at least one element; an empty array throws IndexOutOfRangeException.
            return properties[0].GetPropertyName();
        }

        public bool IsRadioSelected()
        {
            return GetState().IsSelected();
        }
	}
}
