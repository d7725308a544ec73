/*
 * Proxy for the root element of popup content, which attributes its actions and lookups to its
 * logical parent. The child lookup falls back to the parent's proxy when no child is under the
 * point. Method specifications target the parent's templated owner when there is one. GetParent
 * also resolves through the logical tree.
 */
using System.Collections;
using System.Drawing;

using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Value;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using rsys = Rational.Test.Ft.Sys;
using System.Windows;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	/// <summary> Definition class for the tesdata of a WPF control. Please note that
	/// this is an internal class that should not be used outside the .NET Win
	/// library. </summary>
    [ThreadingModel(ThreadingModel.STA)]
    public class PopupRootProxy : FrameworkElementProxy
    {
        public PopupRootProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
            : base(domain, channel, theTestObject)
        {
        }

        /// <summary>
        /// Sets the inherited methodSpecBelongToOtherProxy flag before the base proxy builds the
        /// arguments. The flag is not reset here.
        /// </summary>
        protected override ArrayList GetActionArgs(System.Drawing.Point pt)
        {
            methodSpecBelongToOtherProxy = true;
            return base.GetActionArgs(pt);
        }

        /// <summary>
        /// When the base proxy finds no child under the point, the proxy for the logical parent is
        /// returned instead, so the hit is attributed to the popup root's owner.
        /// </summary>
        public override object GetChildAtPoint(DPoint pt)
        {
            ProxyTestObject proxy = null;
            proxy = (ProxyTestObject)base.GetChildAtPoint(pt);
            if (proxy == null)
            {
                System.Windows.DependencyObject parentControl = GetParentControl();
                proxy = domain.GetProxy(parentControl, channel);
                debug.Debug(theTestObject + "->GetChildAtPoint result = " + proxy);
            }
            return proxy;
        }

        /// <summary>
        /// Prefers the control whose template created the parent, and otherwise uses the parent
        /// itself. It returns null when there is no logical parent.
        /// </summary>
        protected override ProxyTestObject GetTestObjectForMethodSpec()
        {
            ProxyTestObject proxy = null;
            System.Windows.FrameworkElement parentControl = (System.Windows.FrameworkElement)GetParentControl();
            if (parentControl != null)
            {
                if (parentControl.TemplatedParent != null)
                    proxy = domain.GetProxy(parentControl.TemplatedParent, channel);
                else
                    proxy = domain.GetProxy(parentControl, channel);
            }
            return proxy;
        }

        /// <summary>
        /// Uses the logical tree, not the visual tree, and can return null.
        /// </summary>
        public System.Windows.DependencyObject GetParentControl()
        {
            System.Windows.DependencyObject dependencyControl = (System.Windows.DependencyObject)theTestObject;
            System.Windows.DependencyObject parentControl = null;
            parentControl = System.Windows.LogicalTreeHelper.GetParent(dependencyControl);
            return parentControl;
        }

        /// <summary>
        /// Returns null rather than a proxy when there is no logical parent.
        /// </summary>
        public override ProxyTestObject GetParent()
        {
            ProxyTestObject result = null;
            System.Windows.DependencyObject parentControl = GetParentControl();
            if (parentControl != null)
            {
                result = domain.GetProxy(parentControl, channel);
            }
            return result;
        }
	}
}
