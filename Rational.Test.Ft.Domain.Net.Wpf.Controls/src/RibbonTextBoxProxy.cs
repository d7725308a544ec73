/*
 * Represents a WPF RibbonTextBox to the test domain as a text box that takes its descriptive name
 * from the ribbon Label and records default actions as a client-relative point.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using System.Drawing;
using System.Drawing.Design;


using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Value;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Util;
using System.Windows.Controls.Ribbon;
using System.Collections;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	/// <summary>
    // This is a Proxy Class for a System.Windows.Controls.Ribbon.RibbonTextBox Class.
    // This proxy class supports Record and playback of Ribbon application
    // </summary>
   
	public class RibbonTextBoxProxy : TextBoxProxy
	{
		/// <summary>
		/// Typed view of the wrapped object, read by GetDescriptiveName; null when the test object
		/// is not a RibbonTextBox.
		/// </summary>
		private RibbonTextBox ribbonTextBox = null;

        public RibbonTextBoxProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
            : base(domain, channel, theTestObject)
        {
            if (theTestObject is System.Windows.Controls.Ribbon.RibbonTextBox)
            {
                ribbonTextBox = theTestObject as System.Windows.Controls.Ribbon.RibbonTextBox;
            }
        }

        public override string GetDescriptiveName()
        {
            string identifier = null;
            string label = ribbonTextBox.Label;
            identifier = label;
            // A blank label counts as missing, so the text box's base naming is used.
            if (identifier != null && identifier.Trim().Length > 0)
            {
                return ProxyUtilities.GetIdentifier(identifier, 128);
            }
            return base.GetDescriptiveName();
        }

        protected override ArrayList GetDefaultActionArgs(System.Drawing.Point point)
        {
            ArrayList actionArgs = new ArrayList(2);
            // The screen point is turned into a client point and truncated, e.g. a client position
            // of (12.6, 4.2) becomes DPoint(12, 4).
            System.Windows.Point innerPoint = this.PointToClient(point);
            actionArgs.Add(new DPoint((int)innerPoint.X, (int)innerPoint.Y));
            return actionArgs;
        }
	}
}
