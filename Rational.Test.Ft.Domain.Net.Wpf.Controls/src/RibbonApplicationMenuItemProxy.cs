/*
 * Proxy for a WPF RibbonApplicationMenuItem that takes all of its behaviour from
 * RibbonMenuItemProxy except two answers: it reports its own role name, and it returns null from
 * GetChildAtPoint whatever the point, so no child object is reported inside the item.
 */
using System;

using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Value;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using System.Windows.Controls.Ribbon;
using System.Windows;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
    [ThreadingModel(ThreadingModel.STA)]
    public class RibbonApplicationMenuItemProxy : RibbonMenuItemProxy
    {
        /// <summary>
        /// Typed view of the wrapped object, set only by the constructor; no member of this class
        /// reads it.
        /// </summary>
        RibbonApplicationMenuItem ribbonApplicationMenuItem;

        public RibbonApplicationMenuItemProxy
            (NetTestDomainImplementation domain, IChannel channel, object theTestObject) : 
               base(domain, channel, theTestObject)
        {
            // The field stays null when the object is not a RibbonApplicationMenuItem; the base
            // proxy still handles it.
            if (theTestObject is RibbonApplicationMenuItem)
            {
                ribbonApplicationMenuItem = (RibbonApplicationMenuItem)theTestObject;
            }
        }

        public override string GetRole()
        {
            return "RibbonApplicationMenuItem";
        }

        public override object GetChildAtPoint(DPoint pt)
        {
            return (null);
        }
    }
}
