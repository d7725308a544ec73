using System;
using System.Windows.Controls;
using System.Drawing;
using System.Collections;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Media;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Script;
using Button = System.Windows.Controls.Button;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft.Value;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
    [ThreadingModel(ThreadingModel.STA)]
    class DatePickerProxy : ControlWithSubobjectsProxy
    {
        DatePicker myTestObject = null;
        /// <summary>
        /// One format is shared by GetText and SetText, so a value written to a datapool by GetText
        /// parses back exactly in SetText, e.g. "03/07/2012 14:05:00".
        /// </summary>
        const string dpDateFormatString = "MM/dd/yyyy HH:mm:ss";

        public DatePickerProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : 
            base(domain, channel, theTestObject)
        {
            this.myTestObject = (DatePicker)theTestObject;
        }

        public override string GetRole()
        {
            return "Calendar";
        }

        /// <summary>
        /// The hit test result is discarded and the list is always empty, so recorded actions on a
        /// DatePicker carry no arguments.
        /// </summary>
        protected override ArrayList GetActionArgs(System.Drawing.Point pt)
        {
            ArrayList actionArgs = new ArrayList();

            System.Windows.Point pt1 = ((UIElement)this.theTestObject).PointFromScreen(
                new System.Windows.Point(pt.X, pt.Y));
            VisualTreeHelper.HitTest((Visual)this.theTestObject, pt1);

            return actionArgs;
        }

        System.Drawing.Rectangle GetDropDownButtonRectangle()
        {
            ButtonAutomationPeer b = new ButtonAutomationPeer(
              (Button)WpfUtil.GetDescendantByType(myTestObject, typeof(Button)));
            return WpfConverter.GetNetRectangle(b.GetBoundingRectangle());
        }

        // This new Click(MouseModifiers) method is used instead of inheriting from FrameworkElementProxy
        // because we don't want the built-in DatePicker editbox clicked; instead we want the calendar to
        // be displayed for choosing the date.

        public override void Click(MouseModifiers modifiers)
        {
            // Clicks the drop-down button's centre rather than the control's centre, which would
            // land in the edit box.
            base.Click(modifiers, GetDatePickerCenterPoint());
        }

        // This new Click(DPoint) method is used instead of inheriting from FrameworkElementProxy
        // because the user passed point pt value is relative to calculateVisualBounds, and not of the
        // DatePicker textbox as expected, and hence the coordinates outside the textbox are considered.
        public override void Click(DPoint pt)
        {
            base.Click(MouseModifiers.Left(), pt);
        }

        // All positoins of DatePicker are relative to top-left of UI Window.
        protected virtual System.Drawing.Point GetDatePickerCenterPoint()
        {
            // Returned only when no TextBoxAutomationPeer child is found; (1,1) is near the
            // top-left corner, not the button.
            System.Drawing.Point centerPt = new System.Drawing.Point(1, 1);   // (1,1) bcz the aut center passed to DatePicker is calculated as (Width/2, Height/2)
                                               // and hence clicks the DropDownButton which is on the extreme right.
                                               // Later after the calendar pops up, the calendar object (which pops up next) will be
                                               // dropdown button by default.

            DatePickerAutomationPeer dpPeer = new DatePickerAutomationPeer(myTestObject);
            System.Collections.Generic.List<AutomationPeer> peerList = dpPeer.GetChildren();
            if (peerList != null)
            {
                foreach (AutomationPeer childPeer in peerList)
                {
                    if (childPeer is TextBoxAutomationPeer)
                    {
                        System.Windows.Rect tboxRect = childPeer.GetBoundingRectangle();
                        System.Windows.Rect dpRect = dpPeer.GetBoundingRectangle();
                        // The button width is taken as the DatePicker width minus the text box
                        // width, on the assumption that the button fills the rest of the row.
                        System.Windows.Size buttonSize = new System.Windows.Size(dpRect.Width - tboxRect.Width, dpRect.Height);
                        // Set the drop drown button Rect as Top-Right of DatePicker and equal to calculated size
                        System.Windows.Rect buttonRect = new System.Windows.Rect (tboxRect.TopRight, buttonSize);
                        // return the center of the drop drown button to click on
                        return WpfConverter.GetNetPoint(
                            new System.Windows.Point((int)(tboxRect.Width + buttonRect.Width / 2),
                                                    (int)(buttonRect.Height / 2)));
                    }
                }
            }

            return centerPt;
        }

        public override Hashtable GetTestDataTypes()
        {
            return new HashtableEx() { { "selectedDate", TESTDATA_SELECTED_DESCRIPTION } };
        }

        public override ITestData GetTestData(string testDataType)
        {
            ITestData returnData = null;

            if (testDataType == "selectedDate")
            {
                // Note that SelectedDate could be null
                // Value of DatePicker is String.empty in such a case
                returnData = new TestDataText(this.myTestObject.Text);
            }
            else
            {
                returnData = base.GetTestData(testDataType);
            }

            return returnData;
        }

        #region Data Driven Support
        public override string GetTestObjectClassName()
        {
            return "WpfTextGuiSubitemTestObject";
        }

        public string GetText()
        {
            DatePicker dp = myTestObject;
            try
            {
                // SelectedDate.Value throws when SelectedDate is null; the catch below relies on
                // that.
                DateTime currentDate = dp.SelectedDate.Value;
               return currentDate.ToString(dpDateFormatString);
            }
            catch (Exception)
            {
                // return current text as is becoz:
                // SelectedDate could be null or current text is not a valid date yet (user is typing)
                return dp.Text;
            }
        }

        /// <summary>
        /// Data-driven setter. Text in dpDateFormatString sets SelectedDate; any other text,
        /// including an empty string, is written to Text as is.
        /// </summary>
        public void SetText(string text)
        {
            // First try: is this a date string of the correct format?
            try 
            {
                // A null provider means the current culture is used, so the "/" and ":" separators
                // follow that culture.
                DateTime d = System.DateTime.ParseExact(text, dpDateFormatString, null);
                ((DatePicker)this.theTestObject).SelectedDate = d;
            }
            catch (Exception)
            {
                // Second try: set the DatePicker with text as is
                ((DatePicker)this.theTestObject).Text = text;
            }
        }

        public override MethodSpecification GetDataDrivableCommand()
        {
            // Records a SetText call whose argument is the current value, in the same format that
            // SetText parses.
            return MethodSpecification.ProxyMethod(this, "SetText",
                    MethodSpecification.DatapoolRef(GetText())
                    );
        }
        #endregion /* Data Driven Support */

    }
}
