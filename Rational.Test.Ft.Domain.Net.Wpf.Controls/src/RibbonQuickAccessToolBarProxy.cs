/*
 * Exposes a WPF ribbon quick-access toolbar to the test framework as an ordinary items control
 * that reports the ToolBar role, keeping a typed reference when the wrapped object is a
 * RibbonQuickAccessToolBar.
 */
using System;
using Rational.Test.Ft.Domain.Net;
using Rational.Test.Ft.Domain;
using System.Windows.Controls.Ribbon;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
    // Thread affinity
    [ThreadingModel(ThreadingModel.STA)]
    public class RibbonQuickAccessToolBarProxy : ItemsControlProxy 
    {
        private RibbonQuickAccessToolBar qat;

		public RibbonQuickAccessToolBarProxy(NetTestDomainImplementation domain,
                                IChannel channel,
                                object theTestObject)
			: base(domain, channel, theTestObject)
		{
            if (theTestObject is RibbonQuickAccessToolBar)
            {
                qat = theTestObject as RibbonQuickAccessToolBar;
            }

		}

        /// <summary>
        /// The quick-access toolbar reports the same role string as other toolbars.
        /// </summary>
        public override string GetRole()
        {
            return "ToolBar";
        }
    }
}
