/*
 * Maps a WPF ribbon application menu into the test domain. The menu's Label serves as its text and
 * descriptive name, and its bounds come from its automation peer. FindSubitem resolves a List path
 * one menu level at a time: it starts at the application menu and searches each next step inside
 * the item found at the step before. When a middle level is still closed, it throws a
 * ChannelSwitchException carrying the point that opens that level instead of returning a result.
 * GetItemDataUsingPeers collects item text and image tags from an element's automation children.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Media;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Markup;
using System.Drawing;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Value;
using Point = System.Windows.Point;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
    [ThreadingModel(ThreadingModel.STA)]
    public class RibbonApplicationMenuProxy : RibbonMenuButtonProxy
    {
        /// <summary>
        /// Set only when the wrapped object is a RibbonApplicationMenu; otherwise it stays null.
        /// </summary>
        RibbonApplicationMenu ribbonApplicationMenu;
        FtDebug dbg = new FtDebug("RibbonApplicationMenuProxy");
        public RibbonApplicationMenuProxy(NetTestDomainImplementation domain, IChannel channel,
                                            object theTestObject) :
            base(domain, channel, theTestObject)
        {
            if (theTestObject is RibbonApplicationMenu)
                ribbonApplicationMenu = theTestObject as RibbonApplicationMenu;
        }

        public override string GetRole ()
        {
            return "RibbonApplicationMenu";
        }


        public override object GetProperty(string propertyName)
        {
            // "Text" maps to the ribbon Label. A null label falls through to the base lookup, but
            // an empty label is returned as is.
            if (propertyName.Equals("Text"))
            {
                string label = (ribbonApplicationMenu.Label);
                if (label != null)
                    return label;
            }

            return (base.GetProperty(propertyName));

        }

        public override string GetDescriptiveName()
        {
            string label = ribbonApplicationMenu.Label;
            // A null or whitespace-only label defers to the base name; any other label is passed
            // through ProxyUtilities.GetIdentifier.
            if (label == null || label.Trim().Length == 0)
                return base.GetDescriptiveName();
            return ProxyUtilities.GetIdentifier(label);
        }

        public override Rectangle GetScreenRectangle ()

        {
            try
            {
                RibbonApplicationMenuAutomationPeer peer = new RibbonApplicationMenuAutomationPeer(ribbonApplicationMenu);
               
                if(peer != null)
                {
                    System.Windows.Rect bounds = peer.GetBoundingRectangle();
                    // Each value is truncated by the int cast, so bounds of (10.7, 4.2, 80.9,
                    // 30.5) become (10, 4, 80, 30).
                    return new Rectangle((int)bounds.X, (int)bounds.Y, (int)bounds.Width, (int)bounds.Height);
                }
            }
            catch (InvalidOperationException )
            {

            }
           
            // Reached when the peer threw InvalidOperationException.
            Rectangle rect = base.GetScreenRectangle ();
            return rect;
        }

        protected override WpfSubitemInfo FindSubitem(Subitem subitem)
        {
            MenuItem parentItem = null;
            WpfSubitemInfo subitemInfo = new WpfSubitemInfo();
                
            if (subitem is Rational.Test.Ft.Script.List)
            {
                Rational.Test.Ft.Script.List list = (Rational.Test.Ft.Script.List)subitem;
                int nSubitems = list.GetSubitemCount();
                // A negative count yields null. A count of zero skips the loop and ends in
                // UnsupportedSubitemException below.
                if (nSubitems < 0)
                    return null;

                Subitem[] subitems = list.GetSubitems();

                // Example: for the path File > Export > PDF, step 0 searches the application menu
                // for File, step 1 searches inside File for Export, and step 2 searches inside
                // Export for PDF and returns its rectangle.
                for (int i = 0; i < nSubitems; i++)
                {
                    Subitem item = subitems[i];
                    ItemsControl itemContainer;
                    if (i == 0)
                        itemContainer = ribbonApplicationMenu;
                    else
                        itemContainer = parentItem;

                    parentItem = FindMenuItem(item, itemContainer);

                    // A step that matches nothing leaves the loop, and the method then throws
                    // UnsupportedSubitemException.
                    if (parentItem == null)
                        break;

                    // Only the last step produces a result; earlier steps only need their submenu
                    // to be open.
                    if (i == (nSubitems - 1))
                    {
                        //Convert to screen point
                        Point screenPt = getTextClickablePoint(parentItem);  
                        
                        // The automation clickable point is in screen coordinates, so it is
                        // converted to coordinates relative to the wrapped element before the
                        // rectangle is built.
                        Point wpfPoint = this.myTestObject.PointFromScreen (screenPt);
                       
                        // Builds a 2x2 box centered on the point. For example, a point at (50, 20)
                        // gives the rectangle from (49, 19) to (51, 21).
                        subitemInfo.SetSubitemRect(new Rect(new Point(wpfPoint.X - 1, wpfPoint.Y - 1), new Point(wpfPoint.X + 1, wpfPoint.Y + 1)));
                        return (subitemInfo);
                    }

                    // A middle level whose submenu is closed cannot be searched further, so the
                    // search stops and hands back the point that opens it.
                    if (!parentItem.IsSubmenuOpen)
                    {
                        // the user want to select a sub-item of the next level
                        // but the current menu is not the pop-up menu yet. 
                        Point clickPt ;

                        // A split menu item opens its submenu from its toggle part, so the toggle
                        // button's point is used rather than the text's.
                        if (parentItem is RibbonApplicationSplitMenuItem)
                            clickPt = getToggleClickablePoint((RibbonApplicationSplitMenuItem)parentItem);
                        else
                            clickPt = getTextClickablePoint(parentItem);
                        
                        // The exception carries the whole original subitem along with the point,
                        // not just the current step.
                        throw new ChannelSwitchException(
                                    new SubItemNotFoundRunnable(
                                        subitem, clickPt));
                    }
                }
            }
            else if (subitem is Rational.Test.Ft.Script.Text || subitem is Rational.Test.Ft.Script.Index)
            {
                // A single Text or Index is wrapped into a one-step List and passed to the base
                // class's FindSubitem, not to this override's path walk.
                return base.FindSubitem(new Rational.Test.Ft.Script.List(subitem));
            }

            // Reached for any other subitem type, and for List paths that did not resolve.
            throw new UnsupportedSubitemException(subitem);
        }

        Point getToggleClickablePoint(RibbonApplicationSplitMenuItem nodeItem)
        {
            // Takes the first RibbonToggleButton under the split item and asks the domain's proxy
            // for that button for its clickable point.
            Visual toggleButton = WpfUtil.GetDescendantByType(nodeItem,
                                typeof(RibbonToggleButton));

            return ((RibbonToggleButtonProxy)domain.GetProxy(toggleButton)).getClickablePoint();
        }

        Point getTextClickablePoint(MenuItem nodeItem)
        {
            // The menu item's automation peer supplies the point, which is in screen coordinates.
            MenuItemAutomationPeer peer = new MenuItemAutomationPeer(nodeItem);
            return peer.GetClickablePoint();

        }

        public override object GetChildAtPoint(DPoint pt)
        {
            // Reports no child at any point, so hit testing never yields a child object of this
            // menu.
            return (null);
        }


        /// <summary>
        /// Getting the properties and visuals from the UI Automation propertes and PeerTree
        /// textonly tells is only requested for textual data.
        /// </summary>
        protected override ArrayList GetItemDataUsingPeers(FrameworkElement element, bool textOnly)
        {
           
            // Stays empty when no child name or image passes the filters below.
            ArrayList list = new ArrayList();

            // RibbonAutomation Chain: RibbonAutoMAtionPeer>>RibbonApplicationMenuAutomationPeer>>FrameworkElementAutomationPeer>>UIElementAutomationPeer>>AutomationPeer
            FrameworkElementAutomationPeer fWpeer = new FrameworkElementAutomationPeer(element);

            // For retrieving text only need to go one level down the Peer tree : FrameworkElementAutomationPeer>>FrameworkElementAutomationPeer>>TextAutomationPeer

            System.Collections.Generic.List<AutomationPeer> peerList = fWpeer.GetChildren ();
            if (peerList != null)
            {
                foreach (AutomationPeer peer in peerList)
                {
                    // Text-only mode keeps the names of text block and ribbon button children;
                    // other child peers are skipped.
                    if (textOnly)
                    {
                        if (peer is TextBlockAutomationPeer || peer is RibbonButtonAutomationPeer)
                        {
                            string text = peer.GetName();
                            // Names that are null or contain only whitespace are dropped.
                            if (text != null && text.Trim().Length > 0)
                                list.Add(text);
                        }
                    }
                    else
                    {
                        // In full mode, an image child contributes the tag that GetTagForImage
                        // returns for its owning Image, and every other child contributes its
                        // name.
                        if (peer is ImageAutomationPeer)
                        {
                            UIElement owner = ((ImageAutomationPeer)peer).Owner;
                            if (owner is System.Windows.Controls.Image)
                            {
                                list.Add(GetTagForImage((System.Windows.Controls.Image)owner));
                            }
                        }
                        else
                        {
                            string text = peer.GetName();
                            if (text != null && text.Trim().Length > 0)
                                list.Add(text);
                        }
                    }
                }
            }
            else
            {
                // With no automation children, the element's own name is the only candidate.
                string text = fWpeer.GetName();
                if (text != null && text.Trim().Length > 0)
                    list.Add(text);
            }
            
            return list;
        }

    }
}
