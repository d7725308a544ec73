/*
 * Represents a WPF RibbonControl to the test domain and reports its screen bounds from the
 * control's UI Automation peer. When the peer throws InvalidOperationException, it drops back to
 * the inherited ContentControlProxy bounds. The constructor stores the typed reference that
 * GetScreenRectangle reads.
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
    // This is a Proxy Class for a System.Windows.Controls.Ribbon.RibbonControl Class.
    // This proxy class supports Record and playback of Ribbon application
    // </summary>
    [ThreadingModel(ThreadingModel.STA)]
	
	public class RibbonControlProxy : ContentControlProxy
	{
        /// <summary>
        /// Typed view of the wrapped object, left null when the test object is not a RibbonControl.
        /// </summary>
        private RibbonControl ribbonControl;

        public RibbonControlProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
            : base(domain, channel, theTestObject)
        {
            if (theTestObject is System.Windows.Controls.Ribbon.RibbonControl)
            {
                ribbonControl = theTestObject as System.Windows.Controls.Ribbon.RibbonControl;
            }
        }

        
        public override System.Drawing.Rectangle GetScreenRectangle()
        {
            try
            {
                RibbonControlAutomationPeer peer = new RibbonControlAutomationPeer(ribbonControl);
                Rect rect = peer.GetBoundingRectangle();

                // Each double is truncated toward zero, so a peer rectangle at X 10.7 with width
                // 99.9 becomes X 10, width 99.
                return new System.Drawing.Rectangle((int)rect.X, (int)rect.Y, (int)rect.Width, (int)rect.Height);
            }
            catch (System.InvalidOperationException e)
            {
            }

            return base.GetScreenRectangle();
        }
    }
}
