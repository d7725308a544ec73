/*
 * Lets the test framework record and replay actions on WPF ribbon menu buttons and read their
 * gallery contents. When the button has a gallery, FindSubitem resolves script subitems to a tiny
 * rectangle around the clickable point of the matching part. Those subitems are the OPEN button, a
 * text, or a list whose first element is a text or image, and matches are found by searching each
 * RibbonGallery's categories while the drop-down is open. Test data adds the label as text content
 * and the text of every gallery item, gathered through logical-tree lookups. Recording can turn a
 * press into a clickDropDown call, which ClickDropDown replays by clicking the inner
 * RibbonToggleButton through its proxy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Domain.Net;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Value;
using Rational.Test.Ft.Vp;
using System.Windows.Controls.Ribbon;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Automation.Peers;
using System.Windows.Automation;


namespace Rational.Test.Ft.Domain.Net.Wpf
{
    public class RibbonMenuButtonProxy : MenuProxy
    {
        /// <summary>
        /// Typed view of the wrapped object, assigned only when the constructor receives a
        /// RibbonMenuButton; the methods below read it without a null check, so they require that
        /// case.
        /// </summary>
        private RibbonMenuButton ribbonMenuButton;
        /// <summary>
        /// Class name returned by GetTestObjectClassName.
        /// </summary>
        private String WPFRIBBONMENUBUTTONTESTOBJECT_CLASSNAME = "WpfRibbonMenuButtonTestObject";
        private FtDebug debug = new FtDebug("RibbonMenuButtonProxy");

        public RibbonMenuButtonProxy(NetTestDomainImplementation domain,
                                        IChannel channel,
                                        object theTestObject)
            : base(domain, channel, theTestObject)
        {
            if (theTestObject is RibbonMenuButton)
            {
                ribbonMenuButton = theTestObject as RibbonMenuButton;
            }
        }


        /// <summary>
        /// Prefers the button's Label. A label that is non-blank after trimming is passed with 128
        /// to ProxyUtilities.GetIdentifier, and a null or blank label falls back to the inherited
        /// name.
        /// </summary>
        public override string GetDescriptiveName()
        {
            String itemTextMaybe = null;

            itemTextMaybe = ribbonMenuButton.Label;

            if ((itemTextMaybe != null) && (itemTextMaybe.Trim().Length > 0))
            {
                return ProxyUtilities.GetIdentifier(itemTextMaybe, 128);
            }
            return base.GetDescriptiveName();
        }


        /// <summary>
        /// Converts the screen point to client coordinates through the base PointToClient and
        /// returns it as a single DPoint with fractions truncated; for example, a client point of
        /// (12.7, 4.2) becomes DPoint(12, 4).
        /// </summary>
        protected override ArrayList GetDefaultActionArgs(System.Drawing.Point point)
        {
            System.Collections.ArrayList arrayList = new System.Collections.ArrayList(2);

            Point tmp = base.PointToClient(point);

            arrayList.Add(new DPoint((int)tmp.X, (int)tmp.Y));
            return arrayList;
        }


        /// <summary>
        /// Uses the position of the first mouse event to decide whether the drop-down toggle was
        /// hit. If so, it records a clickDropDown call with no click arguments and the modifiers of
        /// the last event; otherwise the inherited recording runs.
        /// </summary>
        protected override void ProcessPreDownMouseEvent(IMouseActionInfo action)
        {
            debug.fatal("ProcessPreDownMouseevent called for " + this.GetType().ToString());
            IMouseEventInfo firstInterestingMouseEvent = action.GetEventInfo(0);
            int lastMouseEventIndex = action.GetEventCount() - 1;
            IMouseEventInfo lastMouseEvent = action.GetEventInfo(lastMouseEventIndex);

            System.Drawing.Point preMouseDownPoint = new System.Drawing.Point(firstInterestingMouseEvent.GetX(),
                                                firstInterestingMouseEvent.GetY());

            if (IsToggleButtonClicked(preMouseDownPoint))
            {
                // The method name is fixed here and passed on to SetMethodSpecification together
                // with the command flags captured just before it.
                currentMethod = "clickDropDown";
                clickArgs = null;
                this.SetRecordCache(clickArgs, preMouseDownPoint);
                preDownState = this.GetScriptCommandFlags();
                this.SetMethodSpecification(action, currentMethod, this.SetClickArgs(lastMouseEvent.GetModifiers()), preDownState);
            }
            else
            {
                base.ProcessPreDownMouseEvent(action);
            }

        }

        /// <summary>
        /// Hook for the toggle hit test. As written it returns false, so ProcessPreDownMouseEvent
        /// takes the inherited path unless a subclass overrides it.
        /// </summary>
        protected virtual Boolean IsToggleButtonClicked(System.Drawing.Point pt)
        {
            return false;
        }

        /// <summary>
        /// Buttons without a gallery use the inherited lookup. With a gallery, each type check
        /// below replaces containerInfo, and for any non-null subitem that value is returned. It is
        /// an empty WpfSubitemInfo if no branch matched, or null if the matching branch found
        /// nothing; only a null subitem reaches the base lookup.
        /// </summary>
        protected override WpfSubitemInfo FindSubitem(Subitem subitem)
        {
            if (!ribbonMenuButton.HasGallery)
            {
                if (FtDebug.DEBUG)
                {
                    debug.verbose("The RibbonButton " + this.GetType().ToString() + " doesn't hv gallery , going to base");
                }
                return base.FindSubitem(subitem);
            }

            WpfSubitemInfo containerInfo = new WpfSubitemInfo();

            if (subitem is Rational.Test.Ft.Script.Button)
            {
                containerInfo = GetOpenButtonSubItemInfo(subitem);
            }

            if (subitem is Rational.Test.Ft.Script.Text)
            {
                // look for the Text in Ribbon Gallery - if any
                containerInfo = GetTextSubitemInfo(subitem as Rational.Test.Ft.Script.Text);
            }

            if (subitem is Rational.Test.Ft.Script.List)
            {
                // the ItemsContainer should be RibbonGallery
                containerInfo = GetListSubitem(subitem as Rational.Test.Ft.Script.List);
            }

            if (subitem != null)
            {
                return containerInfo;
            }


            return base.FindSubitem(subitem);
        }

        /// <summary>
        /// Only the list's first subitem is used: a Text is searched by its text and an Image by
        /// its tag. An empty list, or any other kind of first subitem, yields null.
        /// </summary>
        private WpfSubitemInfo GetListSubitem(Rational.Test.Ft.Script.List subitem)
        {
            WpfSubitemInfo containerInfo = null;
            if (subitem.GetSubitemCount() > 0)
            {
                Subitem firstSubitem = subitem.GetFirstSubitem();
                if (firstSubitem is Rational.Test.Ft.Script.Text)
                {
                    containerInfo = GetTextSubitemInfo(firstSubitem as Rational.Test.Ft.Script.Text);
                }
                if (firstSubitem is Rational.Test.Ft.Script.Image)
                {
                    containerInfo = GetWpfSubitemForImage(firstSubitem as Rational.Test.Ft.Script.Image);
                }
            }
            return containerInfo;
        }

        /// <summary>
        /// Looks up the image's tag among gallery items, with textOnly false, and only while the
        /// drop-down is open; when it is closed the result is null. There is no break, so if
        /// several galleries hold a match, the last one's position is returned.
        /// </summary>
        private WpfSubitemInfo GetWpfSubitemForImage(Rational.Test.Ft.Script.Image subitem)
        {
            WpfSubitemInfo si = null;
            String toSearch = subitem.GetTag();
            if (ribbonMenuButton.IsDropDownOpen)
            {
                ItemCollection items = ribbonMenuButton.Items;
                for (int i = 0; i < items.Count; i++)
                {
                    if (items[i] is RibbonGallery)
                    {
                        // Search in this gallery for our text.
                        RibbonGalleryItem galleryItem = GetGalleryItemWithText(items[i] as RibbonGallery, toSearch, false);
                        if (galleryItem != null)
                        {

                            RibbonGalleryItemAutomationPeer peer = new RibbonGalleryItemAutomationPeer(galleryItem);
                            Rect boundingRect = peer.GetBoundingRectangle();
                            Point pt = peer.GetClickablePoint();
                            Point clientPoint = myTestObject.PointFromScreen(pt);
                            si = new WpfSubitemInfo();
                            debug.verbose("Found Image subitem ");
                            // The subitem area is a 2x2 rectangle centred on the clickable point
                            // in client coordinates; a point mapped to (50, 20) gives the
                            // rectangle from (49, 19) to (51, 21).
                            si.SetSubitemRect(new Rect(new Point(clientPoint.X - 1, clientPoint.Y - 1), new Point(clientPoint.X + 1, clientPoint.Y + 1)));
                        }

                    }
                }
            }

            return si;
        }

        /// <summary>
        /// Finds the gallery item whose text data equals the subitem's text. It searches the
        /// galleries in item order while the drop-down is open and stops at the first gallery with
        /// a match; a closed drop-down or no match gives null.
        /// </summary>
        private WpfSubitemInfo GetTextSubitemInfo(Rational.Test.Ft.Script.Text subitem)
        {

            WpfSubitemInfo si = null;
            String text = subitem.GetText();
            //Check if the Gallery is Opened
            if (ribbonMenuButton.IsDropDownOpen)
            {
                ItemCollection items = ribbonMenuButton.Items;
                for (int i = 0; i < items.Count; i++)
                {
                    if (items[i] is RibbonGallery)
                    {
                        //Search in this gallery for our text.
                        RibbonGalleryItem galleryItem = GetGalleryItemWithText(items[i] as RibbonGallery, text, true);
                        if (galleryItem != null)
                        {
                            RibbonGalleryItemAutomationPeer peer =
                                new RibbonGalleryItemAutomationPeer(galleryItem);
                            Rect boundingRect = peer.GetBoundingRectangle();
                            Point pt = peer.GetClickablePoint();
                            Point clientPt = myTestObject.PointFromScreen(pt);

                            si = new WpfSubitemInfo();
                            si.SetSubitemRect(new Rect(new Point(clientPt.X - 1, clientPt.Y - 1), new Point(clientPt.X + 1, clientPt.Y + 1)));
                            if (FtDebug.DEBUG)
                                debug.verbose("Found TEXT subitem ,breakout");
                            break; // break since all items in gallery r not unique
                        }

                    }
                }
            }

            return si;
        }


        /// <summary>
        /// Adds the textcontent type to the inherited table. Hashtable.Add throws if the key is
        /// already present, so the base table must not register it too.
        /// </summary>
        public override Hashtable GetTestDataTypes()
        {
            Hashtable types = base.GetTestDataTypes();
            types.Add("textcontent", TESTDATA_TEXT_CONTENT_DESCRIPTION);
            return types;
        }

        /// <summary>
        /// textcontent is answered from the Label alone and returns null for a null or empty label
        /// without trying the base. allitemstext falls back to the base only when no gallery is
        /// found.
        /// </summary>
        public override ITestData GetTestData(string testDataType)
        {
            if (testDataType.Equals("textcontent"))
            {
                String text = ribbonMenuButton.Label;
                if ((text != null) && (text.Length > 0))
                {
                    return VpUtil.GetTestData(text);
                }
                return null;
            }
            if (testDataType.Equals("allitemstext"))
            {
                ITestData itemstext = GetAllItemsTextData();
                if (itemstext != null)
                {
                    return itemstext;
                }
            }

            return base.GetTestData(testDataType);
        }

        private ITestData GetAllItemsTextData()
        {
            return GetAllItemsTextFromGallery(ribbonMenuButton);
        }

        /// <summary>
        /// Collects the text of every item in every RibbonGallery logically under parent. With no
        /// galleries it returns null so callers can fall back, while galleries without any text
        /// still produce test data from an empty list.
        /// </summary>
        protected ITestData GetAllItemsTextFromGallery(DependencyObject parent)
        {

            RibbonGallery[] galleries = WpfRibbonUtil.GetLogicalChildByType<RibbonGallery>(parent);

            if (galleries.Length > 0)
            {
                ArrayList itemsTextList = new ArrayList();
                foreach (RibbonGallery g in galleries)
                {
                    itemsTextList.AddRange(GetAllGalleryItemsText(g));
                }
                return VpUtil.GetTestData(itemsTextList);
            }

            return null;
        }

        /// <summary>
        /// Handles only a Button subitem named exactly OPEN. It locates the first
        /// RibbonToggleButton among the menu button's descendants and returns the 2x2 area around
        /// its clickable point; any other name, or no toggle button, gives null.
        /// </summary>
        private WpfSubitemInfo GetOpenButtonSubItemInfo(Subitem subitem)
        {
            WpfSubitemInfo si = null;
            if ((subitem as Rational.Test.Ft.Script.Button).GetName().Equals("OPEN"))
            {
                //we need to get the Open Button of the menu.
                Visual testObj = WpfUtil.GetDescendantByType(ribbonMenuButton, typeof(RibbonToggleButton));
                if ((testObj != null) && (testObj is RibbonToggleButton))
                {
                    RibbonToggleButtonAutomationPeer peer =
                        new RibbonToggleButtonAutomationPeer(testObj as RibbonToggleButton);
                    if (peer != null)
                    {
                        si = new WpfSubitemInfo();
                        Rect boundingRect = peer.GetBoundingRectangle();
                        if (FtDebug.DEBUG)
                            debug.verbose("Bounding RECT  tglbtn " + boundingRect.ToString());
                        Point pt = peer.GetClickablePoint();
                        Point clientPoint = myTestObject.PointFromScreen(pt);

                        si.SetSubitemRect(new Rect(new Point(clientPoint.X - 1, clientPoint.Y - 1), new Point(clientPoint.X + 1, clientPoint.Y + 1)));
                    }


                }
            }
            return si;
        }


        /// <summary>
        /// Searches only the gallery's RibbonGalleryCategory children, in order, and returns the
        /// first category match. Items placed directly in the gallery are not examined, and null
        /// means no category held the text.
        /// </summary>
        protected RibbonGalleryItem GetGalleryItemWithText(RibbonGallery gallery, String text, Boolean textOnly)
        {
            ItemCollection items = gallery.Items;
            RibbonGalleryItem galleryItem = null;
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i] is RibbonGalleryCategory)
                {
                    if (FtDebug.DEBUG)
                        debug.verbose("Found Gallery Category , going to get its items");
                    galleryItem = GetGalleryItemWithText(items[i] as RibbonGalleryCategory,
                                                    text, textOnly);

                    if (galleryItem != null)
                        return galleryItem;
                }

            }

            return galleryItem;
        }

        /// <summary>
        /// Compares each category item's data, as computed by the base for the given textOnly flag,
        /// with the search string using exact, case-sensitive equality. Items that are not
        /// FrameworkElements reach GetItemData as null, and a match that is not a RibbonGalleryItem
        /// comes back as null.
        /// </summary>
        private RibbonGalleryItem GetGalleryItemWithText(RibbonGalleryCategory category, String texttoSearch, Boolean textOnly)
        {
            ItemCollection items = category.Items;
            for (int i = 0; i < items.Count; i++)
            {
                String itemData = base.GetItemData(items[i] as FrameworkElement, textOnly);
                if ((itemData != null) && (itemData.Equals(texttoSearch)))
                {
                    debug.fatal("Text " + itemData + " match found");
                    return items[i] as RibbonGalleryItem;
                }

            }
            debug.error("NO Gallery item found with text " + texttoSearch);
            return null;
        }



        /// <summary>
        /// Returns every RibbonGallery found as a logical child of parent, using the same lookup as
        /// the gallery text collection.
        /// </summary>
        public RibbonGallery[] GetGallery(DependencyObject parent)
        {
            return WpfRibbonUtil.GetLogicalChildByType<RibbonGallery>(parent);
        }

        private RibbonGalleryCategory[] GetGalleryCategories(RibbonGallery gallery)
        {
            return WpfRibbonUtil.GetLogicalChildByType<RibbonGalleryCategory>(gallery);
        }

        /// <summary>
        /// Walks the logical tree from gallery to categories to items and keeps each item's
        /// non-empty text content in tree order. Items placed directly in the gallery without a
        /// category are not included.
        /// </summary>
        protected virtual ArrayList GetAllGalleryItemsText(RibbonGallery g)
        {
            ArrayList itemsText = new ArrayList();
            RibbonGalleryCategory[] categories = WpfRibbonUtil.GetLogicalChildByType<RibbonGalleryCategory>(g);
            foreach (RibbonGalleryCategory c in categories)
            {
                RibbonGalleryItem[] items = WpfRibbonUtil.GetLogicalChildByType<RibbonGalleryItem>(c);
                foreach (RibbonGalleryItem item in items)
                {
                    String text = base.GetTextContent(item);
                    if ((text != null) && (text.Length > 0))
                    {
                        itemsText.Add(text);
                    }
                }
            }

            return itemsText;
        }

        /// <summary>
        /// Reports the fixed test object class name held in the field above.
        /// </summary>
        public override string GetTestObjectClassName()
        {
            return WPFRIBBONMENUBUTTONTESTOBJECT_CLASSNAME;
        }

        /// <summary>
        /// Replays the recorded clickDropDown by clicking the first RibbonToggleButton under the
        /// menu button through its own proxy. The domain must return a RibbonToggleButtonProxy for
        /// that element, or the cast throws.
        /// </summary>
        public void ClickDropDown()
        {
            Visual descendant = WpfUtil.GetDescendantByType(this.ribbonMenuButton,
                                                    typeof(RibbonToggleButton));
            RibbonToggleButtonProxy toggleButtonProxy = (RibbonToggleButtonProxy)
                domain.GetProxy(descendant);
            toggleButtonProxy.Click();
        }
    }
}
