/*
 * Proxy for a WPF RibbonGallery, built on ItemsControlProxy, that reports its own role and can
 * gather the gallery's contents through the logical tree. Categories are found as logical children
 * of the gallery, and items as logical children of each category. GetAllGalleryItemsText walks
 * both levels in order and collects each item's text content into one list, category by category.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Controls.Ribbon;

using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
    public class RibbonGalleryProxy : ItemsControlProxy
    {
        /// <summary>
        /// Set only when the wrapped object is a RibbonGallery; both helpers pass it to
        /// WpfRibbonUtil, so they depend on that cast having succeeded.
        /// </summary>
        RibbonGallery ribbonGallery;

        public RibbonGalleryProxy(Rational.Test.Ft.Domain.Net.NetTestDomainImplementation domain, IChannel channel,
            object theTestObject) : base (domain,channel,theTestObject)
        {
            if (theTestObject is RibbonGallery)
                ribbonGallery = theTestObject as RibbonGallery;
        }


        public override String GetRole()
        {
            return "RibbonGallery";
        }


        private RibbonGalleryCategory [] GetGalleryCategories()
        {
            RibbonGalleryCategory[] cList = WpfRibbonUtil.GetLogicalChildByType<RibbonGalleryCategory>(ribbonGallery);
            return cList;
        }

        /// <summary>
        /// The text order follows logical-tree order: categories A (items x, y) and B (item z) give
        /// the list x, y, z.
        /// </summary>
        private ArrayList GetAllGalleryItemsText()
        {
            ArrayList list = new ArrayList();

            RibbonGalleryCategory[] categoryList = WpfRibbonUtil.GetLogicalChildByType<RibbonGalleryCategory>(ribbonGallery);
            // Only items under a category are visited, so items placed directly in the gallery are
            // not counted.
            foreach (RibbonGalleryCategory item in categoryList)
            {
                RibbonGalleryItem[] galleryItemList = WpfRibbonUtil.GetLogicalChildByType<RibbonGalleryItem>(item);
                foreach (RibbonGalleryItem galleryItem in galleryItemList)
                {
                    string text = GetTextContent(galleryItem);
                    // Null texts are skipped but empty strings are kept.
                    if (text != null)
                    {
                        list.Add(text);
                    }
                }
            }

            return list;
        }
    }
}
