/*
 * Represents the WPF RibbonTwoLineText to the test domain as a text element: its Text gives the
 * descriptive name and a "text" test data type. Like the ribbon toggle button proxy, it is
 * mappable only when its nearest parent control is a RibbonControl. Otherwise mouse events are
 * forwarded up to the first mappable ancestor proxy.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using System.Windows.Media;
using System.Drawing.Design;


using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Value;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft.Util;

using System.Windows.Controls.Ribbon;
using System.Collections;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
    /// <summary>
    /// Proxy Class for System.Windows.Controls.Ribbon.RibbonTwoLineText
    /// </summary>
    [ThreadingModel(ThreadingModel.STA)]
    public class RibbonTwoLineTextProxy : ControlProxy
    {
        /// <summary>
        /// Typed view of the wrapped object read by most overrides; null when the test object is
        /// not a RibbonTwoLineText.
        /// </summary>
        private RibbonTwoLineText twoLineText = null;

        public RibbonTwoLineTextProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
            : base(domain, channel, theTestObject)
        {
            if (theTestObject is System.Windows.Controls.Ribbon.RibbonTwoLineText)
            {
                twoLineText = theTestObject as System.Windows.Controls.Ribbon.RibbonTwoLineText;
            }
        }

        public override string GetDescriptiveName()
        {
            string text = twoLineText.Text;
            // A blank text such as "  " counts as missing and the base descriptive name is used.
            if (text != null && text.Trim().Length > 0)
            {
                return ProxyUtilities.GetIdentifier(text, 128);
            }

            return base.GetDescriptiveName();

        }

        public override string GetRole()
        {
            return "Text";
        }

        /// <summary>
        /// True only when the nearest parent control is a RibbonToggleButton.
        /// </summary>
        public bool isParentToggle()
        {
            return (GetParentControl(twoLineText) is RibbonToggleButton) ? true : false;
        }

        public override void ProcessMouseEvent(IMouseActionInfo action)
        {
            if (FtDebug.DEBUG) UIElementProxy.debug.verbose("RibbonTwoLineTextProxy::ProcessMouseEvent Called ");
            // Same condition as ShouldBeMapped, so a mapped element processes its own events
            // through ControlProxy.
            if (GetParentControl(twoLineText) is RibbonControl)
            {
                if (FtDebug.DEBUG) UIElementProxy.debug.verbose("RibbonTwoTextLineProxy- I will process the mouseevent myself");
                base.ProcessMouseEvent(action);
            }
            else
            {
                // let anscestor process 
                DependencyObject parent = GetParentControl(twoLineText);
                ProxyTestObject ancestor = null;
                while (parent != null)
                {
                    if (parent is Visual)
                    {
                        ancestor = domain.GetProxy(parent, channel);
                        if (ancestor.ShouldBeMapped())
                        {
                            if (FtDebug.DEBUG) UIElementProxy.debug.verbose("RibbonTwoTextLineProxy-Found visual mappable parent ");
                            break;
                        }
                    }
                    if (FtDebug.DEBUG) UIElementProxy.debug.verbose("RibbonTwoTextLineProxy-ParentControl not found, getting parent of " + parent.GetType().ToString());
                    // This walk climbs by parent controls with GetParentControl, not by
                    // WpfUtil.GetParent as the toggle button proxy does.
                    parent = this.GetParentControl(parent);

               } 

                // As in the toggle button proxy, ancestor keeps the last Visual's proxy if none
                // was mappable; when it is null the event is dropped without a warning.
                if (ancestor != null)
                {
                    if (FtDebug.DEBUG) UIElementProxy.debug.verbose("RibbonTwoTextLineProxy-ParentTO " + ancestor.GetType().ToString() + " going to process the mouseevent");
                    ancestor.ProcessMouseEvent(action);
                }
            }
        }

        public override Hashtable GetTestDataTypes()
        {
            Hashtable testDataTypes = base.GetTestDataTypes();
            // Hashtable.Add throws ArgumentException if the base table already contains a "text"
            // key.
            testDataTypes.Add("text", TESTDATA_TEXT_DESCRIPTION);
            return testDataTypes;
        }

        public override ITestData GetTestData(string testDataType)
        {
            ITestData testData = null;
            // String == compares values, so only the exact, case-sensitive name "text" takes the
            // Text path.
            if (testDataType == "text")
            {
                testData = new TestDataText(twoLineText.Text);
            }
            else
            {
                testData = base.GetTestData(testDataType);
            }
            return testData;
        }
        /**
         * Indicates whether the target should be mapped.
         * @return Boolean indicating whether the target should be mapped or not.
         */
        public override bool ShouldBeMapped()
        {
            // A null parent or any control other than a RibbonControl gives false.
            Control parent = GetParentControl(twoLineText);

            if (FtDebug.DEBUG)
                UIElementProxy.debug.verbose("RibbonToggleButton- in shouldbemapped.Parent control " + ((parent != null) ? parent.GetType().ToString() : "<NULL>"));
            if ( parent is RibbonControl)
            {
                return true;
            }
            return false;
        }
    }
}
