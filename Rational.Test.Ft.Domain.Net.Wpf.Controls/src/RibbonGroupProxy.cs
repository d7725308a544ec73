/*
 * Supplies item data for WPF ribbon groups to the test framework through UI Automation peers. When
 * the element asked about is a RibbonControl, GetItemDataUsingPeers wraps it in a new
 * RibbonControlAutomationPeer, and GetRibbonControlsData reads text or image tags from the peers
 * one level below its first child. Any other element goes to the inherited peer logic. The proxy
 * reports its role as RibbonGroup.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls.Ribbon;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Domain.Net;
using System.Windows;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp;
using System.Collections;
using Rational.Test.Ft;
using Rational.Test.Ft.Value;
using Rational.Test.Ft.Script;
using System.Windows.Automation.Peers;
using System.Windows.Controls;


namespace Rational.Test.Ft.Domain.Net.Wpf
{
    public class RibbonGroupProxy : HeaderedItemsControlProxy
    {
        /// <summary>
        /// Typed view of the wrapped object, set only when the constructor receives a RibbonGroup;
        /// otherwise it stays null.
        /// </summary>
        private RibbonGroup ribbonGroup;

        public RibbonGroupProxy(NetTestDomainImplementation domain,
                                IChannel channel,
                                object theTestObject)
            : base(domain, channel, theTestObject)
        {
            if (theTestObject is RibbonGroup)
            {
                ribbonGroup = theTestObject as RibbonGroup;
            }
        }

        /// <summary>
        /// Fixed role string reported for every ribbon group, whatever it contains.
        /// </summary>
        public override string GetRole()
        {
            return "RibbonGroup";
        }

        protected override ArrayList GetItemDataUsingPeers(FrameworkElement element, bool textOnly)
        {
           
            // Only RibbonControl elements are handled here, and a fresh peer is built on the
            // element on every call.
            if (element is RibbonControl)
            {
                FrameworkElementAutomationPeer p = new RibbonControlAutomationPeer(element);
                return GetRibbonControlsData(p as RibbonControlAutomationPeer, textOnly);
            }

            if (FtDebug.DEBUG)
                UIElementProxy.debug.verbose("RibbonGroup-GetItemDataUsing peers  calling the base");
            return base.GetItemDataUsingPeers(element, textOnly);
        }

        /// <summary>
        /// Returns strings from the first child peer's children. With textOnly, only the names of
        /// text-block and two-line-text peers are kept; otherwise it keeps image tags from Image
        /// owners and the names of all other peers. Names that are null or blank after trimming,
        /// and tags that are null or empty, are dropped, so the list can be empty.
        /// </summary>
        private ArrayList GetRibbonControlsData(RibbonControlAutomationPeer ribbonControlPeer, bool textOnly)
        {
            ArrayList itemData = new ArrayList();
            List<AutomationPeer> children = ribbonControlPeer.GetChildren();
            // Only the first child's children are read; a missing or empty child list falls
            // through to the null branch.
            children = (children != null && children.Count > 0) ? children[0].GetChildren() : null;
            if (children != null)
            {
                foreach (AutomationPeer p in children)
                {
                    if (textOnly)
                    {
                        if (p is TextBlockAutomationPeer || p is RibbonTwoLineTextAutomationPeer)
                        {
                            string name = p.GetName();
                            if ((name != null) && (name.Trim().Length > 0))
                            {
                                itemData.Add(name);
                            }
                        }
                    }
                    else
                    {
                        // Image peers contribute their Image's tag instead of a name, and an image
                        // peer whose owner is not an Image adds nothing.
                        if (p is ImageAutomationPeer)
                        {
                            UIElement elemOwner = ((ImageAutomationPeer)p).Owner;
                            if (elemOwner is System.Windows.Controls.Image)
                            {
                                string tag = GetTagForImage((System.Windows.Controls.Image)elemOwner);
                                if ((tag != null) && (tag.Length > 0))
                                {
                                    itemData.Add(tag);
                                }
                            }
                        }
                        else
                        {
                            string name = p.GetName();
                            if ((name != null) && (name.Trim().Length > 0))
                            {
                                itemData.Add(name);
                            }
                        }
                    }
                }
            }
            else
            {
                // With no grandchildren to read, the control's own peer name is used, so the list
                // holds at most one entry.
                string name = ribbonControlPeer.GetName();
                if ((name != null) && (name.Trim().Length > 0))
                {
                    itemData.Add(name);
                }
            }
            return itemData;
        }


    }
}
