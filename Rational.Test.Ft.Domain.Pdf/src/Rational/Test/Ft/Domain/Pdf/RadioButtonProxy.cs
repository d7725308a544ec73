/*
 * Narrows a toggle-button proxy so it can only be set, never cleared. Only a check action, or a
 * request to reach the selected state, is carried out. It offers no data-driven command, and its
 * only test data is its visible text.
 */
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Domain.Pdf
{
    public class RadioButtonProxy : ToggleButtonProxy
    {
        public RadioButtonProxy(PdfTestDomainImplementation domain, IChannel channel, IWinControl theTestObject) : base(domain, channel, theTestObject)
        {
        }

        /// <summary>
        /// Only a check action goes to the base. An uncheck or any other action throws.
        /// </summary>
        public override void SetState(Action action, Subitem start, Subitem end)
        {
            if (action.IsCheck())
            {
                base.SetState(action, start, end);
            }
            else
            {
                throw new UnsupportedActionException(action);
            }
        }

        public override void ClickToState(MouseModifiers modifiers, State state)
        {
            // A null, indeterminate or not-selected target throws. Only the selected state leads
            // to a left-button check, and the modifiers passed in are ignored. A state matching
            // none of these does nothing.
            if (state == null || state.IsIndeterminate() || state.IsNotSelected())
            {
                throw new UnableToPerformActionException(Message.Fmt("net.control.invalid_state", state));
            }
            else if (state.IsSelected())
            {
                SetChecked(MouseModifiers.Left(), true);
            }
        }

        public override Sys.MethodSpecification GetDataDrivableCommand()
        {
            // Null means this control gives no data-driven command.
            return null;
        }

        public override ITestData GetTestData(string testDataType)
        {
            ITestData result = null;

            switch (testDataType)
            {
                case TESTDATA_TEXT:
                    {
                        string value = GetVisibleText();
                        // A null visible text becomes an empty text entry. Any test-data type
                        // other than text gives null.
                        result = value == null ? new TestDataText("") : new TestDataText(value);
                        break;
                    }
            }

            return result;
        }
    }
}
