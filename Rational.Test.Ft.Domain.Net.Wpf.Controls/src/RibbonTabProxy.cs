/*
 * Represents a WPF RibbonTab to the test domain as a headered items control whose role is reported
 * as "RibbonTab".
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


namespace Rational.Test.Ft.Domain.Net.Wpf
{
	[ThreadingModel(ThreadingModel.STA)]
	public class RibbonTabProxy : HeaderedItemsControlProxy
	{
        /// <summary>
        /// Typed view of the wrapped object, left null when the test object is not a RibbonTab.
        /// </summary>
        private RibbonTab ribbonTab = null;
		
        public RibbonTabProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
            : base(domain, channel, theTestObject)
        {
            if (theTestObject is System.Windows.Controls.Ribbon.RibbonTab)
            {
                ribbonTab = theTestObject as System.Windows.Controls.Ribbon.RibbonTab;
            }
        }

        public override string GetRole()
        {
            return "RibbonTab";
        }
	}
}
