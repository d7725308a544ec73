/*
 * Maps actions on a WPF RibbonTabHeader onto the Ribbon that contains it. GetParentRibbon walks
 * the visual tree up from the header, and GetSubitemAtPoint hit-tests that Ribbon at a screen
 * point, naming what was hit as a text or image subitem. GetActionArgs wraps such a subitem in a
 * Header and marks the method spec as belonging to another proxy, while GetTestObjectForMethodSpec
 * supplies the Ribbon's proxy as that target. Each step defers to ContentControlProxy when no
 * Ribbon or subitem is found.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation.Peers;
using System.Windows.Media;
using System.Drawing;

using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Value;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Script;
using System.Windows.Controls.Ribbon;
using System.Collections;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
    /// <summary>
    // This is a Proxy Class for a System.Windows.Controls.Ribbon.RibbonTabHeader Class.
    // This proxy class supports Record and playback of Ribbon application
    // </summary>
    [ThreadingModel(ThreadingModel.STA)]
    public class RibbonTabHeaderProxy : ContentControlProxy
    {
        /// <summary>
        /// Typed view of the wrapped object and the starting point of GetParentRibbon; stays null
        /// when the test object is not a RibbonTabHeader.
        /// </summary>
        private RibbonTabHeader ribbonTabHeader = null;
		private FtDebug dbg = new FtDebug("RibbonTabHeaderProxy");

        public RibbonTabHeaderProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject) 
        {
            if (theTestObject is System.Windows.Controls.Ribbon.RibbonTabHeader)
            {
                ribbonTabHeader = theTestObject as System.Windows.Controls.Ribbon.RibbonTabHeader;
            }
        }

        

        override protected ArrayList GetActionArgs(System.Drawing.Point point)
        {
            if (FtDebug.DEBUG) dbg.verbose("GetActionArgs called for Point " + point.ToString());

            // Set before any lookup, so the flag is raised on both the Header path and the
            // base-call path.
            methodSpecBelongToOtherProxy = true;

            ArrayList actionArgs = new ArrayList();
            // The drawing point is converted to a WPF point because GetSubitemAtPoint treats it as
            // a screen point for PointFromScreen.
            Subitem si = this.GetSubitemAtPoint(WpfConverter.GetWpfPoint(point));
            if (si != null)
            {
                Header h = new Header(si);
                actionArgs.Add(h);
                return actionArgs;
            }

            if (FtDebug.DEBUG) dbg.debug("Going to call base for action args");
            return base.GetActionArgs(point);
        }

        override protected ProxyTestObject GetTestObjectForMethodSpec()
        {
            System.Windows.Controls.Ribbon.Ribbon parentRibbon = GetParentRibbon();
            // The method spec is attributed to the enclosing Ribbon's proxy rather than to the
            // header; only a null proxy falls back to the header's own target.
            ProxyTestObject parentRibbonProxyObject = domain.GetProxy(parentRibbon, channel);
            if (parentRibbonProxyObject != null)
            {
                if (FtDebug.DEBUG) dbg.verbose("Returning object for methodspec " + parentRibbonProxyObject.GetType().ToString());
                return parentRibbonProxyObject;
            }
            return base.GetTestObjectForMethodSpec();

        }

        override protected Subitem GetSubitemAtPoint(System.Windows.Point screenPt)
        {
            if (FtDebug.DEBUG) dbg.verbose("GetSubitemAtPoint called for point " + screenPt.ToString());
            Subitem item = null;
            // get Ribbon parent
            System.Windows.Controls.Ribbon.Ribbon parentRibbon = GetParentRibbon();
            if (parentRibbon != null)
            {
                // Get client point relative to ribbon
                System.Windows.Point innerPoint = parentRibbon.PointFromScreen(screenPt);
                // Hit-testing the whole Ribbon rather than the header lets a point anywhere on the
                // Ribbon resolve to whatever element is drawn there.
                System.Windows.Media.HitTestResult result =  VisualTreeHelper.HitTest(parentRibbon, innerPoint);
                String text = "";
                if (result != null)
                {
                    DependencyObject visHit = result.VisualHit;
                    if (FtDebug.DEBUG) dbg.verbose("VISUAL HIT OBJ " + visHit.GetType().ToString());
                    if (visHit != null)
                    {
                        // Text wins over image: an image is checked only when the hit element
                        // gives no non-blank text, e.g. if GetTextContent returns "Home" the
                        // subitem is Text("Home").
                        text = GetTextContent(visHit);
                        if (text != null && text.Trim().Length > 0)
                        {
                            item = new Text(text);
                        }
                        else
                        {
                            // check for image
                            if (visHit is System.Windows.Controls.Image)
                            {
                                text = GetTagForImage(visHit as System.Windows.Controls.Image);
                                if (text != null && !text.Trim().Equals(""))
                                {
                                    item = new Rational.Test.Ft.Script.Image(text);
                                }
                            }
                        }
                    } 
                    if (FtDebug.DEBUG) dbg.verbose("Returning subitem " + (item == null ? "!!NULL!!" : item.ToString()));
                    // Once the hit test returns a result, its answer is final, including null; the
                    // base lookup runs only when there is no Ribbon or no hit.
                    return item;
                }
            }
            return base.GetSubitemAtPoint(screenPt);
        }

        private Ribbon GetParentRibbon()
        {
            DependencyObject parent = ribbonTabHeader;
            // The do-while moves to the parent before testing, so the header itself is never
            // returned; the walk ends at a Ribbon or at the visual root, giving null.
            do
            {
                parent = VisualTreeHelper.GetParent(parent);    

            } while (parent != null && !(parent is Ribbon));

            if (parent != null && parent is Ribbon)
            {
                if (FtDebug.DEBUG) dbg.verbose("Returning the parent Ribbon now");
                return parent as Ribbon;
            }
           
            return null;

        }

    }
}
