/*
 * Treats the control as a container of native windows. Hit testing and child listing return
 * Win32DescribedObject wrappers built from window handles that Win32Layer finds, rather than .NET
 * proxies. Enabled and visible state come straight from the Control, and the proxy always asks to
 * be mapped.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Rational.Test.Ft;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Domain.Pdf;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Object.Interfaces;

namespace Rational.Test.Ft.Domain.Net.PB {
    /// <summary>
    /// Summary description for RichEditControlProxy.
    /// </summary>
    [ThreadingModelAttribute(ThreadingModel.DEDICATED)]
    public class RichEditControlProxy : ControlProxy
    {
        public RichEditControlProxy(NetTestDomainImplementation domain,IChannel channel,object theTestObject) : base(
            domain,channel,theTestObject) 
        {
        }

        public override bool IsEnabled() 
        {
            return (theTestObject as Control).Enabled;
        }

        public override bool IsShowing() 
        {
            return (theTestObject as Control).Visible;
        }

        public override object GetChildAtPoint(System.Drawing.Point pt) 
        {
            object retVal = null;
            Rational.Test.Ft.Sys.Graphical.Point pnt;
                  pnt.x = pt.X;
                  pnt.y = pt.Y;
		    IntPtr hWnd = Win32Layer.WindowFromPoint(pnt);
            // A point over the control's own window yields null. Any other window found there is
            // wrapped by its handle.
            if (hWnd != (theTestObject as Control).Handle) 
            {
                retVal = new Win32DescribedObject((long) hWnd);
            }
            return retVal;
        }

        public override bool ShouldBeMapped() 
        {
            return true;
        }

        public override ProxyTestObject[] GetChildren() 
        {
            ProxyTestObject[] children = null;

            ArrayList childWindows = Win32Layer.GetChildren((theTestObject as Control).Handle);
            // Returns null, not an empty array, when there are no child windows.
            if ( (childWindows != null) && (childWindows.Count!=0)) 
            {
                children = new ProxyTestObject[childWindows.Count];
                for (int i=0; i<childWindows.Count; i++) 
                {
                    // Each entry is unboxed to IntPtr before widening to long, so the list must
                    // hold boxed IntPtr values.
                    children[i] = new Win32DescribedObject((long)(IntPtr) childWindows[i]);
                }
            }
            return children;
        }
    }
}
