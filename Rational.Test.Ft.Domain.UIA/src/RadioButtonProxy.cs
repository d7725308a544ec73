/*
 * Represents a UI Automation radio button as a toggle test object whose state comes from its
 * SelectionItemPattern. Only selecting is supported: Deselect and Indeterminate throw
 * UnsupportedActionException, and SetState acts only on the Selected state. The IRadioButtonProxy
 * members support data-driven recording. In these, the button's group is its UIAHelper parent,
 * recognition goes through the name property, and data-drivable commands come from the mappable
 * parent.
 */
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using System;
using System.Collections;
using System.Windows.Automation;
using System.Windows.Interop;
using System.Windows.Media;


namespace Rational.Test.Ft.Domain.UIA
{
	/// <summary>
	/// Proxy for a radio button.
	/// </summary>
	public class RadioButtonProxy : AutomationElementProxy, IToggle,IRadioButtonProxy
	{
		/// <summary>
		/// Key added by GetTestDataTypes and answered in GetTestData with the current State.
		/// </summary>
		protected const string TESTDATA_STATE = "state";
		public RadioButtonProxy(UIATestDomainImplementation domain,  object theTestObject)
			: base(domain, theTestObject)
		{
		}

		public override string GetRole()
		{
			return "RadioButton";
		}

		public override string GetTestObjectClassName()
		{
			return "ToggleGUITestObject";
		}

		public override bool ShouldBeMapped()
		{
			return true;
		}
		
		/// <summary>
		/// Actions on a radio button carry no subitem arguments, so the point is not used.
		/// </summary>
		protected override ArrayList GetActionArgs(System.Drawing.Point point)
		{
			return new ArrayList();
		}

		public override Hashtable GetTestDataTypes()
		{
			Hashtable h = base.GetTestDataTypes();
			h.Add(TESTDATA_STATE, Util.Message.Fmt("net.radiobuttonproxy.datavp_state"));
			return h;
		}

		public override ITestData GetTestData(string testDataType)
		{
			ITestData td = null;

			if (testDataType == TESTDATA_STATE)
			{
				td = new TestData();
				td.SetData(GetState());
				return td;
			}

			td = base.GetTestData(testDataType);
			return td;
		}

		public State GetState()
		{			
			// A button without SelectionItemPattern is reported as not selected.
			State theState = State.NotSelected();
			SelectionItemPattern isp = AutomationHelper.GetControlPattern(myTestObject,SelectionItemPattern.Pattern) as SelectionItemPattern;
            if (isp != null)
            {
                theState = (isp.Current.IsSelected) ? State.Selected() : State.NotSelected();                
            }            
			return theState;
		}

		public void Deselect()
		{
			throw new UnsupportedActionException(Rational.Test.Ft.Script.Action.Deselect());
		}

		public void Indeterminate()
		{
			throw new UnsupportedActionException(Rational.Test.Ft.Script.Action.Undetermined());
		}		

		public void Select()
		{
            // Select is invoked only when the button is not already selected, so a selected button
            // is left as it is.
            SelectionItemPattern isp = AutomationHelper.GetControlPattern(myTestObject, SelectionItemPattern.Pattern) as SelectionItemPattern;
            if (isp != null)
            {
                if (!isp.Current.IsSelected)
                {
                    isp.Select();
                }
            }
			
		}

		public void SetState(State state)
		{
			// Any state not equal to State.Selected() is ignored, since clearing a radio button is
			// not supported here.
			if (state == State.Selected())
			{
				Select();
			}
		}

			#region IRadioButtonProxy Members

		Property[] IRadioButtonProxy.GetDataDrivenRecognitionProperties(Hashtable radiobuttonGroups)
		{
            if (Rational.Test.Ft.Util.FtDebug.DEBUG)
            {

                debug.debug("RadioButtonProxy, get data driven recognition properties : " + radiobuttonGroups);
            }
			// The identifier string names AutomationElement's Name property as the recognition
			// property that DatapoolUtilities varies across the groups.
			Property[] props = DatapoolUtilities.GetDataDrivenRecognitionProperties(radiobuttonGroups, this,"AutomationElementIdentifiers.NameProperty");
           
            if (Rational.Test.Ft.Util.FtDebug.DEBUG)
            {

                debug.debug("RadioButtonProxy, get data driven recognition properties props: " + props);
            }
			return props;
		}

		object IRadioButtonProxy.GetRadioButtonGroup()
		{            
			// The element's parent is used as the group object; the debug line casts it to
			// AutomationElement.
			object o = UIAHelper.GetParent(myTestObject);
            if (Rational.Test.Ft.Util.FtDebug.DEBUG)
            {

                debug.debug("RadioButtonProxy, get radio button group : " + ((AutomationElement)o).Current.ControlType.ProgrammaticName);
            }
			return o;
		}

		string IRadioButtonProxy.GetVariableDataDrivenRecognitionProperty(Property[] properties)
		{
			// Uses the first property's name, so the array must hold at least one element.
			string val = properties[0].GetPropertyName();
            if (Rational.Test.Ft.Util.FtDebug.DEBUG)
            {

                debug.debug("RadioButtonProxy, get variable data driven recog. prop. : " + val);
            }
			return val;
		}
        bool IRadioButtonProxy.IsRadioSelected()
        {
            bool result = GetState().IsSelected();
            if (Rational.Test.Ft.Util.FtDebug.DEBUG)
            {
                debug.debug("RadioButtonProxy, is radio selected : " + result);
            }
            return result;
        }            
        /// <summary>
        /// includeChildren is only logged. In this class GetRole always returns "RadioButton", so
        /// the command comes from the mappable parent. The result is a one-element array, or null
        /// when there is no mappable parent or that parent returns no command.
        /// </summary>
        public override MethodSpecification[] GetDataDrivableCommands(int includeChildren)
		{
            if (Rational.Test.Ft.Util.FtDebug.DEBUG)
            {
                debug.debug("RadioButtonProxy, get data drivable commands : " + includeChildren + " " + (GetRole() == "RadioButton"));

            }
			MethodSpecification ms = null;
			if (GetRole() == "RadioButton")
			{
				ProxyTestObject parent = GetMappableParent();
                
				if (parent != null)
				{				
                    if (Rational.Test.Ft.Util.FtDebug.DEBUG)
                    {
                        debug.debug("RadioButtonProxy, get data drivable commands radio : " + parent.GetProperties());
                                   }
                    ms = parent.GetDataDrivableCommand();
				}
			}
			else
			{
                if (Rational.Test.Ft.Util.FtDebug.DEBUG)
                {
                    debug.debug("RadioButtonProxy, get data drivable commands not radio");
                }
				ms = GetDataDrivableCommand();
			}
			
            if (Rational.Test.Ft.Util.FtDebug.DEBUG)
            {
                debug.debug("RadioButtonProxy, get data drivable commands ms : " + ms);

            }
			if (ms != null)
			{
				return new MethodSpecification[] { ms };
			}
			else
			{
				return null;
			}

		}

		#endregion
	}
}
