/*
 * Adapts the form proxy to forms whose multiple-document (MDI) layout needs special handling.
 * Clicks on the system menu of a maximized MDI child go to the proxy of the MDI parent's menu. Hit
 * testing treats the non-client strip of an MdiClient as scroll bar and returns either nothing or
 * a proxy for the native window under the point. Native lookups go through Win32Layer, with the
 * base FormProxy as the fallback.
 */
using System;
using System.Windows.Forms;
using Rational.Test.Ft.Util;
using Rational.Test.Ft;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Domain;

namespace Rational.Test.Ft.Domain.Net.PB
{
	/// <summary>
	/// Summary description for PbFormProxy.
	/// </summary>
	[ThreadingModelAttribute(ThreadingModel.DEDICATED)]
	public class PbFormProxy : FormProxy
	{
        private FtDebug debug = new FtDebug("PBFormProxy");
        private Form myTestObject;

		public PbFormProxy(NetTestDomainImplementation domain,IChannel channel,object theTestObject) : base(domain,channel,theTestObject)
		{
			// Throws InvalidCastException for any object that is not a Form, so this proxy can
			// only be built over a Form.
			myTestObject = (Form)theTestObject;
		}

        public void Click(Subitem subitem)
        {
            // A maximized MDI child shows its system menu in the parent frame's menu bar, so the
            // click is forwarded there. When the parent's menu has a type name other than
            // WinOwnerdrawMainMenu, no click is made at all.
            if ((myTestObject.IsMdiChild) && (myTestObject.WindowState == FormWindowState.Maximized)
                     && (subitem is Location) && (((Location)subitem).IsSystemMenu())) 
            {
                Type parentType = myTestObject.MdiParent.Menu.GetType();
                if (parentType.Name.CompareTo("WinOwnerdrawMainMenu") == 0) 
                {
                    ((MenuProxy)domain.GetProxy(myTestObject.MdiParent.Menu,channel)).Click(
                        MouseModifiers.Left(),subitem);
                }
            }
            else
            {
                base.Click(subitem);
            }
        }

        protected override Win32Layer.NonClientObject GetNonClientObject(System.Drawing.Point point) 
        {
            try 
            {
                IntPtr hWnd = Win32Layer.WindowFromPoint(new Rational.Test.Ft.Sys.Graphical.Point() {
                    x = point.X, y = point.Y});
                // Uses the window actually under the point rather than this form. If that lookup
                // throws, the message is logged and the base lookup answers instead.
                return Win32Layer.GetNonClientObject(hWnd, point);
            } 
            catch (Exception e) 
            {
                debug.Debug(e.Message);
                return base.GetNonClientObject(point);
            }
        }

        public override object GetChildAtPoint(System.Drawing.Point point) 
        {
            if (IsPointWithinScrollBar(point)) 
            {
                IntPtr hWnd = Win32Layer.WindowFromPoint(new Rational.Test.Ft.Sys.Graphical.Point() {
                    x = point.X, y = point.Y});
                if (hWnd == (theTestObject as Form).Handle) 
                {
                    // The point is on the form's own window, so no child is reported.
                    return null;
                } 
                else 
                {
                    Control c = Control.FromHandle(hWnd);
                    return domain.GetProxy(c,channel);
                }
            }
            return base.GetChildAtPoint(point);
        }

        protected override bool IsPointWithinScrollBar(System.Drawing.Point point) 
        {
            bool retVal = false;
            // Bounds is compared in the form's client coordinates, ClientRectangle in the MDI client's.
            System.Drawing.Point pt = (theTestObject as Form).PointToClient(point);
            Control subControl = (theTestObject as Form).GetChildAtPoint(pt);
            if (subControl is MdiClient) 
            {
                // A point inside the MdiClient's Bounds but outside its ClientRectangle lies on
                // its border or scroll bars, and the method returns true. A point in the client
                // area returns false.
                if ( subControl.Bounds.Contains(pt) ) 
                {
                    if ( !subControl.ClientRectangle.Contains(subControl.PointToClient(point)) ) 
                    {
                        retVal = true;
                    }
                }
            } 
            else 
            {
                // This branch is also taken when no child is at the point, since null is not an
                // MdiClient.
                return base.IsPointWithinScrollBar(point);
            }
            return retVal;
        }
	}
}
