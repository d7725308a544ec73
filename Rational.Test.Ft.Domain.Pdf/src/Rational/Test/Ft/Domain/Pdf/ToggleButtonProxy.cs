using System;
using System.Collections;
using Rational.Test.Ft;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Domain.Pdf;
namespace Rational.Test.Ft.Domain.Pdf 
{
    /// <summary>
    /// <br>This proxy supports the PDFDomain Proxy IToggleGUI which defines programmatic 
    /// interaction with the GUI rendering of a PDF test object.</br>
    /// </summary>
    public class ToggleButtonProxy : GenericProxy, IToggleGUI, IToggle
    {
        /// <summary>
        /// Property name this proxy adds on top of the base properties; its value is derived from
        /// bit 16 of the state bitmask.
        /// </summary>
        protected const string PROPERTY_CHECKED = ".checked";
        protected const string TESTDATA_STATE = "state";
        /// <summary>
        /// Localized description paired with the "state" key in GetTestDataTypes.
        /// </summary>
        protected string TESTDATA_STATE_DESCRIPTION =Rational.Test.Ft.Util.Message.Fmt("pdfsupport.togglebuttonproxy.state"); 

        public ToggleButtonProxy(PdfTestDomainImplementation domain, IChannel channel, IWinControl theTestObject)
            : base(domain, channel, theTestObject)
        {
        }

        public override String GetTestObjectClassName()
        {
            return "ToggleGUITestObject";
        }

        /// <summary>
        /// Only ".checked" is computed here, as a bool from bit 16 of the state bitmask. For
        /// example, state 16 or 48 gives true and state 0 or 32 gives false. Every other name goes
        /// to the base class.
        /// </summary>
        public override object GetProperty(string propertyName)
        {
            if (propertyName.Equals(PROPERTY_CHECKED))
            {
                object state = base.GetProperty(PropertyNames.PROPERTY_STATE);
                int bitmask = (int)state;
                bool result = ((bitmask & 16) == 16);
                return result;
            }
            return base.GetProperty(propertyName);
        }

        public override Hashtable GetProperties()
        {
            Hashtable properties = base.GetProperties();
            // The ".checked" entry is added only when the state entry exists and holds an int.
            // Otherwise the table comes back with no ".checked" key.
            if (properties.Contains(PropertyNames.PROPERTY_STATE))
            {
                object bitmaskobj = properties[PropertyNames.PROPERTY_STATE];
                if (bitmaskobj is int)
                {
                    int bitmask = (int)bitmaskobj;
                    bool result = ((bitmask & 16) == 16);
                    // Hashtable.Add throws if the key already exists, so this relies on the base
                    // table not already holding ".checked".
                    properties.Add(PROPERTY_CHECKED, result);
                }
            }
            return properties;
        }
        /// <summary>
        /// Only check and uncheck actions are accepted. Any other action, including one that names
        /// subitems, throws UnsupportedActionException.
        /// </summary>
        public override void SetState (Rational.Test.Ft.Script.Action action, Subitem start, Subitem end)
        {
            if (action.IsCheck())
            {
                SetChecked(MouseModifiers.Left(), true);
                return;
            }
            if (action.IsUncheck())
            {
                SetChecked(MouseModifiers.Left(), false);
                return;
            }
            throw new UnsupportedActionException(action);
        }

        /// <summary>
        /// Clicks only when the current state differs from the requested one, so calling this twice
        /// with the same value toggles at most once. If the state property is not an int, nothing
        /// is clicked.
        /// </summary>
        protected void SetChecked(MouseModifiers modifiers, bool checkIt)
        {
            object state = GetProperty(PropertyNames.PROPERTY_STATE);
            if (state is int)
            {
                int bitmask = (int)state;
                bool isChecked = ((bitmask & 16) == 16);
                if (checkIt && !isChecked)
                {
                    Click();
                }
                else
                    if (!checkIt)
                    {
                        if (isChecked)
                        {
                            Click();
                        }
                    }
            }
        }

        /// <summary>
        /// Tests bit 32 of the same state bitmask that holds the checked flag in bit 16. A non-int
        /// state counts as false.
        /// </summary>
        private bool IsThreeState()
        {
            object state = GetProperty(PropertyNames.PROPERTY_STATE);
            if (state is int)
            {
                int bitmask = (int)state;
                return ((bitmask & 32) == 32);
            }
            return false;
        }
        /// <summary>
        /// Returns a hashtable table containing all of the hashtable indices and data types for this proxy.
        /// </summary>
        /// <returns>Returns a hash table containing all of the hashtable indices and data types for this proxy.</returns>
        public override Hashtable GetTestDataTypes()
        {
            // Adds the "state" test data type alongside whatever types the base class reports.
            Hashtable testDataTypes = base.GetTestDataTypes();
            testDataTypes.Add(TESTDATA_STATE, TESTDATA_STATE_DESCRIPTION);
            return testDataTypes;
        }

        /// <summary>
        /// Returns the testdata for the testdata type specified in nestResult.  If the test date type of 
        /// <i>state</i> is given,
        /// then the GetState() method is invoked to obtain the state of the control and return it as test data.  
        /// The text test date type is also supported, and comes from the super class.
        /// </summary>
        /// <param name="testDataType">The test data type for which test data is requested.</param>
        /// <returns>The test data for the test data type specified in nestResult.</returns>
        public override ITestData GetTestData(string testDataType)
        {
            ITestData testData = null;
            switch (testDataType)
            {

                case TESTDATA_STATE:
                    testData = new TestData();
                    testData.SetData(GetState());
                    break;
                case TESTDATA_TEXT:
                    testData = new TestDataText(
                        (string)GetProperty(PropertyNames.PROPERTY_TEXT));
                    break;
                default:
                    testData = base.GetTestData(testDataType);
                    break;
            }
            return testData;
        }
        /// <summary>
        /// Returns the state of this toggle button.
        /// </summary>
        /// <returns>The state of this toggle button.</returns>
        public virtual State GetState()
        {
            // The GetProperty override returns a boxed bool for this name. A null result falls
            // through to Indeterminate.
            object selected = GetProperty(PROPERTY_CHECKED);
            if (selected != null)
            {
                return (((bool)selected) ? State.Selected() : State.NotSelected());
            }
            return State.Indeterminate();
        }

        /// <summary>
        /// Clicks to the given state of the toggle button.
        /// </summary>
        /// <param name="state">the state to click to</param>
        public void ClickToState(State state)
        {
            ClickToState(MouseModifiers.Left(), state);
        }

        /// <summary>
        /// Clicks to the given state of the toggle button.
        /// </summary>
        /// <param name="modifiers">Any modifiers to hold down while clicking</param>
        /// <param name="state">the state to click to</param>
        public virtual void ClickToState(MouseModifiers modifiers, State state)
        {
            // Indeterminate cannot be reached by clicking, so a null or indeterminate target is
            // rejected rather than ignored.
            if (state == null || state.IsIndeterminate())
            {
                throw new UnableToPerformActionException(Message.Fmt("net.control.invalid_state", state));
            }
            else if (state.IsSelected())
            {
                this.SetChecked(MouseModifiers.Left(), true);
            }
            else if (state.IsNotSelected())
            {
                this.SetChecked(MouseModifiers.Left(), false);
            }
        }

        /// <summary>
        /// Records the current state as a datapool reference, so a data-driven playback calls
        /// clickToState with the recorded value.
        /// </summary>
        public override MethodSpecification GetDataDrivableCommand()
        {
            State state = GetState();
            return MethodSpecification.ProxyMethod(this, "clickToState", MethodSpecification.DatapoolRef(state));
        }

        public void Select()
        {
            this.SetState(State.Selected());
        }

        public void Deselect()
        {
            this.SetState(State.NotSelected());
        }

        public void Indeterminate()
        {
            this.SetState(State.Indeterminate());
        }

        /// <summary>
        /// When bit 32 is set, this returns without changing anything. An indeterminate request
        /// never clicks either way.
        /// </summary>
        public void SetState(State state)
        {
            if (IsThreeState())
            {
                return;
            }
            else if (state.IsSelected())
            {
                this.SetChecked(MouseModifiers.Left(), true);
            }
            else if (state.IsNotSelected())
            {
                this.SetChecked(MouseModifiers.Left(), false);
            }
        }

        public void DragToState(State state)
        {
            DragToState(MouseModifiers.Left(), state);
        }

        public void DragToState(MouseModifiers modifiers, State state)
        {
            if (state == null || state.IsIndeterminate())
            {
                throw new UnableToPerformActionException(Message.Fmt("net.control.invalid_state", state));
            }
            // The state is read before dragging, because the drag itself can change it.
            bool alreadyInState = (this.GetState().Equals(state));
            // One drag is expected to toggle the control. When it was already in the requested
            // state, that first drag moves it away, so a short hover and a second drag bring it
            // back.
            this.Drag(modifiers);
            if (alreadyInState)
            {
                Hover(0.05);
                this.Drag(modifiers);
            }
        }

    }


}
