/*
 * Exposes a WindowsFormsHost element as a panel whose hosted Windows Forms control can be reached
 * in the object tree. When the base proxy finds no children, or nothing at a point, GetChildProxy
 * wraps the hosted control instead. If the control should not be mapped, its nearest mappable
 * parent is used.
 */
using System;
using System.Windows;
using System.Windows.Forms.Integration;
using System.Windows.Forms;
using System.Resources;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Script;
using static Rational.Test.Ft.Sys.Graphical.Win32Layer;
using Rational.Test.Ft.Value;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	[ThreadingModel(ThreadingModel.STA)]
	public class WindowsFormsHostProxy : HwndHostProxy
	{
		public WindowsFormsHostProxy(NetTestDomainImplementation domain, IChannel channel, System.Object theTestObject)
			: base(domain, channel, theTestObject)
		{
		}

		public override string GetRole()
		{
			return "Panel";
		}

		public override ProxyTestObject GetParent()
		{
			return base.GetParent();
		}

        public override ProxyTestObject[] GetChildren()
        {
            ProxyTestObject[] children = base.GetChildren();
            if (children == null || children.Length == 0)
            {
                ProxyTestObject child = GetChildProxy();
                if (child != null)
                    children = new ProxyTestObject[] { child };
            }
            return children;
        }

        /// <summary>
        /// The fallback returns the hosted control's proxy without checking that the point lies
        /// inside it.
        /// </summary>
        public override object GetChildAtPoint(DPoint pt)
        {
            object childAtPoint = base.GetChildAtPoint(pt);
            if (childAtPoint == null)
            {
                childAtPoint = GetChildProxy();
            }
            return childAtPoint;
        }

        /// <summary>
        /// Returns null when there is no hosted control, or when the mappable parent turns out to
        /// be this proxy, so the host never reports itself as its own child.
        /// </summary>
        ProxyTestObject GetChildProxy()
        {
            WindowsFormsHost winForm = (WindowsFormsHost)theTestObject;
            Control child = winForm.Child;
            if (child != null)
            {
                ProxyTestObject proxy = domain.GetProxy(child, channel);
                if(!proxy.ShouldBeMapped())
                    proxy = proxy.GetMappableParent();
                if (Equals(proxy))
                    return null;
                else
                    return proxy;
            }
            else return null;
        }
    }

}
