/*
 * Represents a WPF RibbonSplitButton to the test domain, building on the ribbon menu button proxy.
 * The button's Label supplies the Text property and the descriptive name, and screen bounds come
 * from its automation peer. Item data is collected from the automation peers of a given element's
 * children. To decide whether a point hit the drop-down part, it asks WpfRibbonUtil whether the
 * point lies inside the RibbonToggleButton found within the split button.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Automation.Peers;
using System.Drawing;
using System.Collections;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Value;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Util;
using System.Windows.Shapes;
using System.Windows.Controls.Ribbon;

namespace Rational.Test.Ft.Domain.Net.Wpf
{

    /// <summary>
    // This is a Proxy Class for a System.Windows.Controls.Ribbon.RibbonSplitButton Class.
    // This proxy class supports Record and playback of Ribbon application
    // </summary>
    [ThreadingModel(ThreadingModel.STA)]
    public class RibbonSplitButtonProxy : RibbonMenuButtonProxy
	{
        /// <summary>
        /// Typed view of the wrapped object, read by the Text, name, bounds and toggle checks; left
        /// null when the test object is not a RibbonSplitButton.
        /// </summary>
        private RibbonSplitButton ribbonSplitButton;


        protected const String TEXTPROPERTY = "Text";

        public RibbonSplitButtonProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
            : base(domain, channel, theTestObject)
        {
            if (theTestObject is System.Windows.Controls.Ribbon.RibbonSplitButton)
            {
                ribbonSplitButton = theTestObject as System.Windows.Controls.Ribbon.RibbonSplitButton;
            }
        }

        public override object GetProperty(string propertyName)
        {
            if (propertyName.Equals(TEXTPROPERTY))
            {
                String text = ribbonSplitButton.Label;
                // Any non-null Label is returned, even an empty one: Label "" yields "", and only
                // a null Label falls through to the base property.
                if (text != null) return text;
            }
            return base.GetProperty(propertyName);
        }

        public override string GetDescriptiveName()
        {
            String strDescName = ribbonSplitButton.Label;
            // Unlike the Text property, a blank label such as "   " counts as missing here and the
            // base descriptive name is used.
            if (strDescName == null || strDescName.Trim().Length == 0)
            {
                return base.GetDescriptiveName();
            }

            return ProxyUtilities.GetIdentifier(strDescName, 128);

        }
        public override System.Drawing.Rectangle GetScreenRectangle()
        {
            try
            {
                RibbonSplitButtonAutomationPeer peer = new RibbonSplitButtonAutomationPeer(ribbonSplitButton);
                if (peer != null)
                {
                    Rect rect = peer.GetBoundingRectangle();

                    return new System.Drawing.Rectangle((int)rect.X, (int)rect.Y, (int)rect.Width, (int)rect.Height);
                }
            }
            catch (System.InvalidOperationException e)
            {
            }

            return base.GetScreenRectangle();
        }
        public override string GetRole()
        {
            return "SplitButton";
        }

        /// <summary>
        /// With textOnly set, only TextBlock and RibbonButton children contribute their non-blank
        /// names; otherwise images contribute their tag and every other child its non-blank name.
        /// </summary>
        override protected ArrayList GetItemDataUsingPeers(FrameworkElement element, bool textOnly)
        {
            ArrayList values = new ArrayList();
            FrameworkElementAutomationPeer peer = new FrameworkElementAutomationPeer(element);
            System.Collections.Generic.List<AutomationPeer> children = peer.GetChildren();
            // When the peer returns no child list, the element's own automation name is used
            // instead, if it is not blank.
            if (children != null)
            {
                foreach (AutomationPeer child in children)
                {
                    // Example: children TextBlock "Paste" and an Image give ["Paste"] when
                    // textOnly is true, and ["Paste", the image's tag] when it is false.
                    if (textOnly)
                    {
                        if (child is TextBlockAutomationPeer || child is RibbonButtonAutomationPeer)
                        {
                            String name = child.GetName();
                            if (name != null && name.Trim().Length > 0)
                            {
                                values.Add(name);
                            }
                        }
                        continue;
                    }

                    // The image peer's owner must be a WPF Image for its tag to be read through
                    // GetTagForImage.
                    if (child is ImageAutomationPeer)
                    {
                        System.Windows.UIElement ele = ((ImageAutomationPeer)child).Owner;
                        if (ele is System.Windows.Controls.Image)
                        {
                            string Tag = GetTagForImage((System.Windows.Controls.Image)ele);
                            values.Add(Tag);
                        }

                    }
                    else
                    {
                        String name = child.GetName();
                        if (name != null && name.Trim().Length > 0)
                        {
                            values.Add(name);
                        }
                    }
                }
            }
            else
            {
                String name = peer.GetName();
                if (name != null && name.Trim().Length > 0)
                {
                    values.Add(name);
                }

            }

            return values;
        }

        /// <summary>
        /// Delegates the hit check to WpfRibbonUtil, which tests the point against the bounds of
        /// the RibbonToggleButton inside this split button.
        /// </summary>
        protected override bool IsToggleButtonClicked(System.Drawing.Point pt)
        {
            return WpfRibbonUtil.IsToggleButtonClicked(ribbonSplitButton, pt);
        }
	}
}
