/*
 * Proxy for a WPF RibbonApplicationSplitMenuItem that inherits all of its behaviour from
 * RibbonSplitMenuItemProxy and overrides only the role it reports.
 */
using System;

using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Value;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using System.Windows.Controls.Ribbon;
using System.Windows;
using System.Windows.Automation.Peers;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
    [ThreadingModel(ThreadingModel.STA)]
    public class RibbonApplicationSplitMenuItemProxy : RibbonSplitMenuItemProxy
    {
        /// <summary>
        /// Typed copy of the wrapped object, assigned only when the type check in the constructor
        /// passes.
        /// </summary>
        RibbonApplicationSplitMenuItem ribbonApplicationSplitMenuItem;

        public RibbonApplicationSplitMenuItemProxy
            (NetTestDomainImplementation domain, IChannel channel, object theTestObject) : 
               base(domain, channel, theTestObject)
        {
            // A non-matching object leaves the field null; it is never read here.
            if (theTestObject is RibbonApplicationSplitMenuItem)
            {
                ribbonApplicationSplitMenuItem = (RibbonApplicationSplitMenuItem)theTestObject;
            }
        }

        /// <summary>
        /// The role string is the control's class name, in the same way as the other ribbon proxies
        /// here.
        /// </summary>
        public override string GetRole()
        {
            return "RibbonApplicationSplitMenuItem";
        }
    }
}
