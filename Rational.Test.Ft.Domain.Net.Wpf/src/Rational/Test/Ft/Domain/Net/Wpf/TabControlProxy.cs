/*
 * Exposes a WPF TabControl to the test framework as a page tab list. It turns each tab's header
 * into item data and resolves script subitems to a tab's position and on-screen bounds. Header
 * reads go through GetHeaderAt, which needs the tab's item container to exist.
 * GenerateContainerForItemIndex produces a missing container by briefly selecting that tab and
 * forcing a layout pass. FindSubitem is the entry point for subitems: header-wrapped text and
 * images are matched by header content or automation name, header-wrapped indexes by position, and
 * other kinds go to the base proxy.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Automation.Peers;

using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
    [ThreadingModel(ThreadingModel.STA)]
    public class TabControlProxy : SelectorProxy
    {
        /// <summary>
        /// TabControlProxy Constructor
        /// </summary>
        public TabControlProxy(NetTestDomainImplementation domain, Rational.Test.Ft.Domain.IChannel channel, object theTestObject)
            : base(domain, channel, theTestObject) { }

        /// <summary>
        /// Gets role for TabControl
        /// </summary>
        public override string GetRole()
        {
            return "PageTabList";
        }

        /// <summary>
        /// Reports exactly one entry, which is the header of the tab at the control's
        /// SelectedIndex.
        /// </summary>
        protected override string[] GetSelectedItemsData(bool textOnly)
        {
            string[] data = new string[1];
            TabControl ctrl = (TabControl)theTestObject;
            string txt = GetHeaderAt(ctrl.SelectedIndex, textOnly);
            data[0] = txt;
            return data;
        }

        /// <summary>
        /// Containers are generated first because headers are read from each tab's TabItem
        /// container. The array has one entry per item, in item order.
        /// </summary>
        protected override string[] GetAllItemsData(bool textOnly)
        {
            GenerateContainersForItems();
            TabControl tabControl = (TabControl)theTestObject;
            string[] data = new string[tabControl.Items.Count];
            for (int i = 0; i < tabControl.Items.Count; i++)
            {
                data[i] = GetHeaderAt(i, textOnly);
            }
            return data;
        }

        /// <summary>
        /// Returns an empty string when the tab has no header. It also returns an empty string,
        /// after logging an error, when the container is not a TabItem, including when it is null.
        /// </summary>
        private string GetHeaderAt(int index, bool textOnly)
        {
            string header = String.Empty;
            TabControl tabControl = (TabControl)theTestObject;
            DependencyObject container = GetItemContainerAtIndex(index);
            
            if (container is TabItem)
            {
                TabItem tabItem = (TabItem)container;
                if (tabItem.HasHeader)
                {
                    header = GetHeaderDataInStringFormat(tabItem, textOnly);
                }
            }
            else
            {
                debug.Error("Container is not TabItem."+container);
            }
            return header;
        }
        /// <summary>
        /// Builds temporary automation peers for the control and the tab so that the tab's name is
        /// the one UI Automation would report. This name is used when the header holds no matching
        /// text or image element.
        /// </summary>
        private String getTabItemHeaderName(TabItem tabItem, TabControl prn)
        {
            TabControlAutomationPeer parent = new TabControlAutomationPeer(prn);
            TabItemAutomationPeer peer = new TabItemAutomationPeer(tabItem, parent);
            return peer.GetName();
        }


        /// <summary>
        /// Returns the match picked by the subitem's occurrence index, counting matching tabs in
        /// container order; subitems other than text and image give null. Example: headers "A",
        /// "B", "A" with Text "A" at index 1. Tab 0 matches and the count drops to 0, tab 1 does
        /// not match, and tab 2 matches and is returned with tab index 2.
        /// </summary>
        private WpfSubitemInfo findSubitemInfoForSubitem(Subitem subitem)
        {
            if (!(subitem is Rational.Test.Ft.Script.Text || subitem is Rational.Test.Ft.Script.Image))
            {
                return null;
            }

            WpfTabControlSubitemInfo theSubitemInfo = null;
            TabControl prn = (TabControl)theTestObject;

            //Traverse through generated TabItemContainers
            ArrayList arrayList = GetItemContainers();
            string subItemToBeSearched = string.Empty;
            int occuranceIndex = 0;
            if (subitem is Rational.Test.Ft.Script.Text)
            {
                subItemToBeSearched = ((Rational.Test.Ft.Script.Text)subitem).GetText();
                occuranceIndex = ((Rational.Test.Ft.Script.Text)subitem).GetIndex();
            }
            else if (subitem is Rational.Test.Ft.Script.Image)
            {
                // An image is looked up by its tag, which the fallback below compares with the
                // tab's automation name in the same way as text.
                subItemToBeSearched = ((Rational.Test.Ft.Script.Image)subitem).GetTag();
                occuranceIndex = ((Rational.Test.Ft.Script.Image)subitem).GetIndex();
            }
            
            for (int i = 0; i < arrayList.Count; i++)
            {
                object container = arrayList[i];
                if (container is TabItem)
                {
                    TabItem tabItem = (TabItem)container;

                    // First looks for the subitem among the elements inside the tab's header. Only
                    // when that finds nothing is the tab's automation name compared.
                    WpfSubitemInfo subitemInfo = FindSubitemInfoInHeaderedContentControl(tabItem, subitem);
                    if (subitemInfo != null)
                    {
                        if (occuranceIndex == 0)
                        {
                            theSubitemInfo = new WpfTabControlSubitemInfo();
                            theSubitemInfo.SetTabIndex(i);

                            // The bounds are those of the whole tab, while the subitem element is
                            // the one found inside the header.
                            theSubitemInfo.SetSubitemRect(GetChildRectWRTParent(tabItem));
                            theSubitemInfo.SetSubitemUIElement(subitemInfo.GetSubitemUIElement());
                            theSubitemInfo.SetUIElement(subitemInfo.GetUIElement());
                            break;

                        }
                        else
                        {
                            occuranceIndex--;
                        }
                    }
                    else
                    {
                        //Get TabItemHeader using AP
                        string header = this.getTabItemHeaderName(tabItem, prn);

                        if (header.Equals(subItemToBeSearched))
                        {
                            if (occuranceIndex == 0)
                            {
                                theSubitemInfo = new WpfTabControlSubitemInfo();
                                theSubitemInfo.SetTabIndex(i);
                                // Maps the tab's own rectangle, placed at its origin with its
                                // rendered size, into the tab control's coordinate space.
                                GeneralTransform transform = tabItem.TransformToVisual(prn);
                                Rect rect = transform.TransformBounds(new Rect(tabItem.RenderSize));
                                theSubitemInfo.SetSubitemRect(rect);
                                theSubitemInfo.SetSubitemUIElement(tabItem);
                                theSubitemInfo.SetUIElement(tabItem);
                                break;

                            }
                            else
                            {
                                occuranceIndex--;
                            }
                        }
                    }
                }
                else
                {
                    debug.Error("Error Container is not TabItem."+container);
                }
                
            }

            return theSubitemInfo;
        }


        /// <summary>
        /// Checks the index against the item count before touching containers. An out-of-range
        /// index raises InvalidSubitemException; for example, index 3 on a control with three tabs.
        /// </summary>
        private WpfSubitemInfo findInfoForIndexSubitem(Index subitem)
        {
            
            TabControl tabControl = (TabControl)theTestObject;
            int index = subitem.GetIndex();
            if (index < 0 || index >= tabControl.Items.Count)
            {
                throw new InvalidSubitemException("Index value exceeds the TabControls Items count");
            }
            DependencyObject container = GetItemContainerAtIndex(index);
            if (container is TabItem)
            {
                TabItem tabItem = (TabItem)container;
               
                WpfTabControlSubitemInfo subitemInfo = new WpfTabControlSubitemInfo();
                subitemInfo.SetSubitemRect(GetChildRectWRTParent(tabItem));
                subitemInfo.SetUIElement(tabItem);
                subitemInfo.SetSubitemUIElement(tabItem);
                subitemInfo.SetTabIndex(index);
                return subitemInfo;
            }
            else
            {
                debug.Debug("Dana:Error Container is not TabItem."+container.GetType());
                debug.Debug("Container = "+container);
                return null;
            }
        }

        /// <summary>
        /// A bare Index subitem is rejected, and bare Text or Image subitems fall through and
        /// return null, because those kinds are resolved only inside a Header. Any other header
        /// content also gives null, while other subitem kinds go to the base proxy.
        /// </summary>
        protected override WpfSubitemInfo FindSubitem(Subitem subitem)
        {
            WpfSubitemInfo subitemInfo = null;
            if (subitem is Rational.Test.Ft.Script.Header)
            {
                Rational.Test.Ft.Script.Header header = (Rational.Test.Ft.Script.Header)subitem;
                Subitem next = header.GetHeader();
                if (next is Rational.Test.Ft.Script.Text || next is Rational.Test.Ft.Script.Image)
                {
                    subitemInfo = findSubitemInfoForSubitem(next);

                }
                else if (next is Rational.Test.Ft.Script.Index)
                {
                    subitemInfo = findInfoForIndexSubitem((Index)next);
                }
                return subitemInfo;
            }
            else if (!(subitem is Rational.Test.Ft.Script.Text || subitem is Rational.Test.Ft.Script.Image))
            {
                if (subitem is Rational.Test.Ft.Script.Index)
                {
                    throw new UnsupportedSubitemException(subitem);
                }
                subitemInfo = base.FindSubitem(subitem);
            }

            return subitemInfo;
        }

        /// <summary>
        /// Changing the selection and calling UpdateLayout makes WPF create the tab's container,
        /// and the previous selection is then restored. When the index differs from the current
        /// selection, the control therefore sees two selection changes. When the passed control is
        /// not this TabControl, no selection change is made, but the container is still read from
        /// this TabControl's generator.
        /// </summary>
        protected override DependencyObject GenerateContainerForItemIndex(ItemsControl itemsControl, int index)
        {
            DependencyObject container = null;
            TabControl tabControl = (TabControl)theTestObject;
            if (itemsControl == tabControl)
            {
                int selectedIndex = tabControl.SelectedIndex;
                tabControl.SelectedIndex = index;
                tabControl.UpdateLayout();
                tabControl.SelectedIndex = selectedIndex;

                
            }

            // Anything other than a TabItem, including a missing container, yields null.
            DependencyObject con = tabControl.ItemContainerGenerator.ContainerFromIndex(index);
            if (con is TabItem)
            {
                container = con;
            }

            return container;
        }


    }
}
