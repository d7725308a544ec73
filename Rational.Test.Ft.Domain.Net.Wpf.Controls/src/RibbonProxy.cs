/*
 * Wraps a WPF Ribbon for the test domain: it reports the role "Ribbon", turns Header sub-items
 * into small click rectangles over the matching tab header, and lists extra child proxies. The
 * constructor stores the ribbon in theRibbon, which FindSubitem, the toolbar and menu getters and
 * getHelpContent then read. FindSubitem walks the automation peers of the tab header strip and
 * matches each header by its TextBlock text or its Image tag through the two peer helpers.
 * GetChildren starts from the inherited children and appends proxies for the quick access toolbar,
 * application menu and help pane content. The STA attribute marks the proxy as tied to a
 * single-threaded apartment.
 */
using System;
using System.Collections.Generic;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Domain.Net;
using System.Collections;
using Rational.Test.Ft.Script;
using System.Windows.Controls.Ribbon;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation.Peers;



namespace Rational.Test.Ft.Domain.Net.Wpf
{
    // Thread affinity
    [ThreadingModel(ThreadingModel.STA)]
    public class RibbonProxy : SelectorProxy
    {
        /// <summary>
        /// Null unless the wrapped object is a Ribbon; GetChildren and getHelpContent read it.
        /// </summary>
        private Ribbon theRibbon;

        /// <summary>
        /// The base constructor always receives the object, but theRibbon is assigned only when
        /// that object really is a Ribbon.
        /// </summary>
        public RibbonProxy(NetTestDomainImplementation domain,
                               IChannel channel,
                               object theTestObject) :
            base(domain, channel, theTestObject)
        {

            if (theTestObject is Ribbon)
            {
                this.theRibbon = (Ribbon)theTestObject;
            }
        }

        /// <summary>
        /// The role is a fixed string and does not depend on the wrapped object.
        /// </summary>
        public override string GetRole()
        {
            return "Ribbon";
        }

        /// <summary>
        /// This static tracer is shared by every RibbonProxy and is used by FindSubitem and the
        /// peer helpers; GetChildren logs through UIElementProxy.debug instead.
        /// </summary>
        private static FtDebug dbg = new FtDebug("RibbonProxy");

        /// <summary>
        /// Only Header sub-items are accepted; the tab header matching the header's text or image
        /// tag gives a 2x2 click rectangle around its clickable point.
        /// </summary>
        protected override WpfSubitemInfo FindSubitem(Subitem subitem)
        {
            if (FtDebug.DEBUG)
                dbg.verbose("FindSubitem - " + subitem);

            // A ribbon will only show Headers
            if ((subitem == null) || !(subitem is Header))
            {
                // Rejecting null and non-Header sub-items here means the code below always has a
                // Header to unwrap.
                throw new SubitemNotFoundException(subitem);
            }

            WpfSubitemInfo subItemInfo = new WpfSubitemInfo();
            Subitem subitemText = null;

            // This check always holds after the guard above; it pulls out the header's inner
            // sub-item, which selects text or image matching.
            if (subitem is Header)
            {
                subitemText = (subitem as Header).GetHeader();
            }

            // A header whose content is neither Text nor Image makes this cast yield null and the
            // GetTag call throw.
            string subitemTextStr = (subitemText is Text) ? (subitemText as Text).GetText()
                                                            : (subitemText as Rational.Test.Ft.Script.Image).GetTag();

            // Will find the first one
            DependencyObject ribbonTabHeaders = WpfUtil.GetDescendantByType(theRibbon, typeof(RibbonTabHeaderItemsControl));
            // If the ribbon has no tab header strip, the search is skipped and the empty info
            // object is returned.
            if ((ribbonTabHeaders != null) && (ribbonTabHeaders is RibbonTabHeaderItemsControl))
            {
                if (FtDebug.DEBUG)
                    dbg.verbose("Found the RibbonTabHeadersItemsControl");
                // The children of this peer are the per-tab header peers, which are visited in
                // order.
                RibbonTabHeaderItemsControlAutomationPeer peer =
                    new RibbonTabHeaderItemsControlAutomationPeer(ribbonTabHeaders as RibbonTabHeaderItemsControl);

                foreach (AutomationPeer p in peer.GetChildren())
                {
                    if (FtDebug.DEBUG)
                        dbg.verbose("Automation child  " + p.GetType().ToString() + ", " + p.GetClassName());
                    if (subitemText is Text)
                    { // get the Text from TextBlock
                        // The text comes from the first TextBlock below the header peer, so a
                        // header with no TextBlock gives null and is skipped.
                        String data = getStringForTextAutomationPeer(p);
                        // A header matches when equal either exactly or after trimming both sides.
                        if (data != null && (data.Equals(subitemTextStr) || ((data.Trim()).Equals(subitemTextStr.Trim()))))
                        {
                            // The bounding rectangle result is discarded; only the clickable point
                            // sets the rectangle.
                            p.GetBoundingRectangle();
                            Point pt = p.GetClickablePoint();
                            // The screen point becomes coordinates relative to myTestObject, e.g.
                            // a client point of (50, 12) gives a rectangle from (49, 11) to (51,
                            // 13).
                            Point clientPoint = myTestObject.PointFromScreen(pt);
                            subItemInfo.SetSubitemRect(new Rect(new Point(clientPoint.X - 1, clientPoint.Y - 1),
                                new Point(clientPoint.X + 1, clientPoint.Y + 1)));
                            // Leaving the loop makes the first matching tab header the result,
                            // even when later headers have the same text.
                            break;
                        }
                    }
                    if (subitemText is Rational.Test.Ft.Script.Image)
                    {
                        // The tag comes from the first Image child of the header peer through the
                        // inherited GetTagForImage, and it is compared with the same
                        // exact-or-trimmed rule used for text.
                        String tag = getStringForImageAutomationPeer(p);
                        if (tag != null && ((tag.Equals(subitemTextStr) ||
                                                    ((tag.Trim()).Equals(subitemTextStr.Trim())))))
                        {
                            p.GetBoundingRectangle();
                            Point pt = p.GetClickablePoint();
                            Point clientPoint = myTestObject.PointFromScreen(pt);
                            subItemInfo.SetSubitemRect(new Rect(new Point(clientPoint.X - 1, clientPoint.Y - 1),
                                                        new Point(clientPoint.X + 1, clientPoint.Y + 1)));
                            break;
                        }
                    }

                }
            }
            // When no header matches, the returned info has no rectangle set rather than raising
            // an error.
            return subItemInfo;
        }


        /// <summary>
        /// Converts the tab's Header object to text with the inherited GetTextContent, so both
        /// plain strings and richer header content go through one path.
        /// </summary>
        private string getRibbonTabHeaderText(RibbonTab ribbonTab)
        {
            object header = ribbonTab.Header;
            return this.GetTextContent(header);
        }

        private RibbonApplicationMenu getApplicationMenu()
        {
            // Returns null both when no Ribbon is wrapped and when the ribbon has no application
            // menu, so callers need only one null check.
            if ((theRibbon != null) && (theRibbon.ApplicationMenu != null))
            {
                return theRibbon.ApplicationMenu;
            }
            return null;
        }

        private RibbonQuickAccessToolBar getQuickAccessToolBar()
        {
            if ((theRibbon != null) && (theRibbon.QuickAccessToolBar != null))
            {
                return theRibbon.QuickAccessToolBar;
            }
            return null;
        }
        /// <summary>
        /// Returns the text of the first TextBlock directly below the peer, or null when there is
        /// none.
        /// </summary>
        private string getStringForTextAutomationPeer(AutomationPeer parent)
        {
            // Stays null unless the loop below returns early with a TextBlock's text.
            String text = null;
            foreach (AutomationPeer p in parent.GetChildren())
            {
                if (FtDebug.DEBUG)
                    dbg.verbose("Automation peer child " + p.GetType().ToString());
                if (p is TextBlockAutomationPeer)
                {
                    // A TextBlock peer whose owner is not a TextBlock is passed over and the
                    // search goes on to the next child.
                    UIElement e = (p as TextBlockAutomationPeer).Owner;
                    if (e is TextBlock)
                        return (e as TextBlock).Text;
                }
            }
            return text;
        }
        /// <summary>
        /// Returns the tag of the first direct Image child peer, or null when the peer has none.
        /// </summary>
        private string getStringForImageAutomationPeer(AutomationPeer parent)
        {
            foreach (AutomationPeer p in parent.GetChildren())
            {
                if (FtDebug.DEBUG)
                    dbg.verbose("Automation peer child: " + p.GetType().ToString());
                if (p is ImageAutomationPeer)
                {
                    UIElement i = (p as ImageAutomationPeer).Owner;
                    if (i is System.Windows.Controls.Image)
                    {
                        return GetTagForImage(i as System.Windows.Controls.Image);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Children are the inherited tab children followed by the quick access toolbar, the
        /// application menu and the help content, each added only when present and a proxy exists
        /// for it.
        /// </summary>
        public override ProxyTestObject[] GetChildren()
        {
            // The inherited children are copied into a growable list so the extra parts can be
            // added after the tabs.
            ArrayList tabs = new ArrayList(base.GetChildren());
            RibbonQuickAccessToolBar qat = getQuickAccessToolBar();
            if (qat != null)
            {
                // The domain may return null for an object it has no proxy for; in that case the
                // toolbar is left out.
                ProxyTestObject peerProxy =
                    domain.GetProxy(qat, channel);

                if (peerProxy != null)
                {
                    if (FtDebug.DEBUG)
                        UIElementProxy.debug.verbose("Adding " +
                                                    peerProxy.GetType().ToString() + " for " +
                                                    qat.GetType().ToString() + " to Ribbon's children list");
                    tabs.Add(peerProxy);
                }
            }

            RibbonApplicationMenu appMenu = getApplicationMenu();
            if (appMenu != null)
            {
                ProxyTestObject peerProxy =
                    domain.GetProxy(appMenu, channel);
                if (peerProxy != null)
                {
                    if (FtDebug.DEBUG)
                        UIElementProxy.debug.fatal("Adding " +
                                                    peerProxy.GetType().ToString() + " for " +
                                                    appMenu.GetType().ToString() + " to Ribbon's Children List");
                    tabs.Add(peerProxy);
                }
            }

            // The help pane content can be any object, so whether it appears as a child depends
            // entirely on the domain supplying a proxy for it.
            object helpObj = getHelpContent();
            if (helpObj != null)
            {
                ProxyTestObject helpProxy =
                    domain.GetProxy(helpObj, channel);
                if (helpProxy != null)
                {

                    if (FtDebug.DEBUG)
                        UIElementProxy.debug.verbose("Got help content proxy as " + helpProxy.GetType().ToString());
                    tabs.Add(helpProxy);
                }
                else
                {
                    // A missing help proxy is only traced and does not affect the other children.
                    if (FtDebug.DEBUG)
                        UIElementProxy.debug.verbose("Help Content proxy was null");
                }
            }


            // The result keeps the order inherited children, toolbar, application menu, then help
            // content, skipping any part that is absent.
            ProxyTestObject[] ptoArr = new ProxyTestObject[tabs.Count];
            tabs.CopyTo(ptoArr);
            return ptoArr;
        }

        /// <summary>
        /// Reads theRibbon without a null check, unlike the toolbar and menu getters.
        /// </summary>
        private object getHelpContent()
        {
            return theRibbon.HelpPaneContent;
        }
    }
}
