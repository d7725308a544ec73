/*
 * Represents a WPF RibbonSplitMenuItem to the test domain as a ribbon menu item with its own role
 * and no child lookup by point.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using System.Drawing.Design;


using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Value;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Util;
using System.Windows.Controls.Ribbon;
using System.Windows.Automation.Peers;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
    /// <summary>
    // This is a Proxy Class for a System.Windows.Controls.Ribbon.RibbonSplitMenuItem Class.
    // This proxy class supports Record and playback of Ribbon application
    // </summary>
    [ThreadingModel(ThreadingModel.STA)]
	
	public class RibbonSplitMenuItemProxy : RibbonMenuItemProxy
	{
        /// <summary>
        /// Typed view of the wrapped object, left null when the test object is not a
        /// RibbonSplitMenuItem.
        /// </summary>
        private RibbonSplitMenuItem ribbonSplitMenuItem;

        public RibbonSplitMenuItemProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
            : base(domain, channel, theTestObject)
        {
            if (theTestObject is System.Windows.Controls.Ribbon.RibbonSplitMenuItem)
            {
                ribbonSplitMenuItem = (RibbonSplitMenuItem)theTestObject;
            }
        }

        public override string GetRole()
        {
            return "RibbonSplitMenuItem";
        }


        /// <summary>
        /// Returns null for every point, so a location inside this item never resolves to a child
        /// object through this proxy.
        /// </summary>
        public override object GetChildAtPoint(DPoint pt)
        {
            return null;
        }

	}
}
