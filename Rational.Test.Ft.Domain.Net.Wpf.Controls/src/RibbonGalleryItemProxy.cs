/*
 * Handles a WPF RibbonGalleryItem that may live inside a ribbon menu. GetPotentialMenuParent walks
 * the logical tree up to the nearest RibbonMenuButton or RibbonContextMenu. When such a parent
 * exists, recorded actions are attributed to the parent's proxy, and the item is described as a
 * Text or Image subitem of it. That subitem is wrapped in a List unless the parent is a
 * RibbonComboBox. Without such a parent, the base ContentControlProxy behavior applies.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Controls.Ribbon;
using System.Windows.Automation.Peers;
using System.Drawing;
using System.Windows.Markup;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Value;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Util;


namespace Rational.Test.Ft.Domain.Net.Wpf
{
    public class RibbonGalleryItemProxy : ContentControlProxy
    {
        RibbonGalleryItem galleryItem;
        FtDebug debug = new FtDebug("RibbonGalleryItemProxy");

        public RibbonGalleryItemProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
            : base(domain, channel, theTestObject)
        {
            // The field stays null when the wrapped object is not a RibbonGalleryItem.
            if (theTestObject is RibbonGalleryItem)
                galleryItem = theTestObject as RibbonGalleryItem;
        }

        private string getText()
        {
            string text = GetTextContent(galleryItem);   
                      
            // When the text content is null or blank, the item data is used instead.
            if (text == null || text.Trim().Length == 0)
            {
                text = GetItemData(galleryItem, false);
            }

            return text;

        }


        protected override ProxyTestObject GetTestObjectForMethodSpec()
        {
            ProxyTestObject pto = null;
            DependencyObject galleryParent = GetPotentialMenuParent();
            debug.verbose("For MethodSpec got potential Menu parent " + (galleryParent != null ? galleryParent.GetType().ToString() : "<NULL>"));
            if (galleryParent != null)
            {
                pto = domain.GetProxy(galleryParent, channel);
            }
            
            // With no menu parent, or no proxy for it, the base choice of test object is used.
            if (pto != null)
                return pto;
            
            return (base.GetTestObjectForMethodSpec());
        }

        public override String GetRole()
        {
            return "RibbonGalleryItem";
        }

        protected override ArrayList GetActionArgs (System.Drawing.Point point)   
        {

            if (FtDebug.DEBUG)
                debug.verbose("GetActionArgs called for Point " + point.ToString ());
            
            Subitem subitem = GetSubitemAtPoint(WpfConverter.GetWpfPoint(point));
            if (subitem != null)
            {
                ArrayList mList = new ArrayList();
                // Marks the method spec as belonging to the menu parent's proxy, which
                // GetTestObjectForMethodSpec returns.
                methodSpecBelongToOtherProxy = true;
                mList.Add(subitem);
                return mList;
            } 
            if(FtDebug.DEBUG)
                debug.verbose("Going to call base for action args");
             
            // No subitem means no menu parent, so the base arguments are used.
            return (base.GetActionArgs(point));
        }

        protected override Subitem GetSubitemAtPoint(System.Windows.Point screenPt)
        {
            if (FtDebug.DEBUG)
                debug.verbose("GetSubitemAtPoint called for point " + screenPt.ToString ());

            Subitem result = null;
            // The point is only logged; the subitem is built from this item's own text or image
            // data.
            DependencyObject galleryParent =  GetPotentialMenuParent();
            
            if(galleryParent == null)
            {
                if(FtDebug.DEBUG)
                    debug.debug("Did not get a menu as parent , will let the base class get subitem for me");
                // Returning null makes GetActionArgs fall back to the base arguments.
                return null;
                
            }
            string str = "";
            str = GetTextContent(galleryItem);
            // Here whitespace-only text counts as text, since the length is checked without
            // trimming.
            if (str!= null && str.Length > 0)
            {
                result = new Text(str);
            }
            else
            {
                if (FtDebug.DEBUG)
                    debug.verbose("TEXT could not be found , will try image");
               
                    // the item might be a image
                    str = GetItemData(galleryItem, false);
                    // If both the text and the item data are empty, the result stays null.
                    if (str != null && str.Length > 0)
                    {
                        result = (new Rational.Test.Ft.Script.Image(str));
                    }
                
            }

            // RibbonComboBox derives from RibbonMenuButton, so the walk can stop at one; a combo
            // box takes the bare subitem, and any other menu parent gets it wrapped in a one-step
            // List.
            if (galleryParent is RibbonComboBox)
                return result;
            else
                return new Rational.Test.Ft.Script.List(result);
           
        }

        /// <summary>
        /// This will find the parent for the gallery item.
        /// </summary>
        DependencyObject GetPotentialMenuParent()
        {
            // The walk starts at the logical Parent, so the item itself is never tested.
            DependencyObject parent = galleryItem.Parent;
            
            while (parent != null)
            {
                // Stops at the first menu button, such as a combo box or the application menu, or
                // at a context menu. Reaching the root of the logical tree returns null.
                if (parent is RibbonMenuButton || parent is RibbonContextMenu)
                    break;
                parent = LogicalTreeHelper.GetParent(parent);
            }

            if (FtDebug.DEBUG)
                debug.verbose("GetPotentialMenuParent , returns " + (parent != null ? parent.GetType().ToString() : "<NULL>"));
            return parent;
        }
    }
}
