/*
 * Represents a WPF RibbonMenuItem to the test domain on top of the general menu item proxy,
 * changing only the role it reports and how its screen bounds are found. Bounds come from a
 * RibbonMenuItemAutomationPeer and fall back to MenuItemProxy when the peer throws
 * InvalidOperationException.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using System.Drawing;
using System.Drawing.Design;


using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Value;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Util;
using System.Windows.Shapes;
using System.Windows.Controls.Ribbon;
using System.Windows.Automation.Peers;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
    /// <summary>
    // This is a Proxy Class for a System.Windows.Controls.Ribbon.RibbonMenuItem Class.
    // This proxy class supports Record and playback of Ribbon application
    // </summary>
    [ThreadingModel(ThreadingModel.STA)]
	
	public class RibbonMenuItemProxy : MenuItemProxy
	{
        /// <summary>
        /// Typed view of the wrapped object, left null when the test object is not a
        /// RibbonMenuItem; GetScreenRectangle builds its peer from it.
        /// </summary>
        private RibbonMenuItem ribbonMenuItem;

        public RibbonMenuItemProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
            : base(domain, channel, theTestObject)
        {
            if (theTestObject is System.Windows.Controls.Ribbon.RibbonMenuItem)
            {
                ribbonMenuItem = (RibbonMenuItem)theTestObject;
            }
        }
        
        public override string  GetRole()
        {
            return "RibbonMenuItem";
        }

        public override  System.Drawing.Rectangle GetScreenRectangle()
        {
            try
            {
                RibbonMenuItemAutomationPeer peer = new RibbonMenuItemAutomationPeer(ribbonMenuItem);
                if (peer != null)
                {
                    Rect rect = peer.GetBoundingRectangle();

                    // The int casts truncate the peer's coordinates to whole pixels, as in the
                    // other ribbon proxies.
                    return new System.Drawing.Rectangle((int)rect.X, (int)rect.Y, (int)rect.Width, (int)rect.Height);
                }
            }
            catch (System.InvalidOperationException e)
            {
            }

            return base.GetScreenRectangle();
        }
	}
}
