/*
 * Exposes a WPF TabItem to the test tool as a tabbed-page proxy. Its actions, method specs and
 * clipping are handed to the proxy of the enclosing TabControl, which it finds by walking up the
 * visual tree. Recorded actions become Header subitems on that tab control: a Header around the
 * subitem under the point, or a Header(Index) for the tab's own position. Subitem rectangles are
 * resolved against the tab's header, whether that header is a string, an image, a panel of text
 * blocks and images, or something else named by its automation peer. Where content must be read or
 * an action performed, the tab is selected first, because WPF realizes content only for the
 * selected tab.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections;
using System.Windows.Automation.Peers;

using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;

using Image = System.Windows.Controls.Image;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
    /// <summary>
    /// Proxy for WPF Tabitem.
    /// </summary>
    [ThreadingModel(ThreadingModel.STA)]
    public class TabItemProxy : HeaderedContentControlProxy
    {
        /// <summary>
        /// Typed reference to the wrapped tab. It is set once in the constructor and read by the
        /// members below that need TabItem properties.
        /// </summary>
        private TabItem myTabItemtObject;
        public TabItemProxy(NetTestDomainImplementation domain, Rational.Test.Ft.Domain.IChannel channel, object theTestObject)
            : base(domain, channel, theTestObject)
        {
            // The cast throws InvalidCastException when the test object is not a TabItem, so this
            // proxy cannot be built around any other control.
            this.myTabItemtObject = (TabItem)theTestObject;
        }

        /// <summary>
        /// Returns Role TabbedPage for Tabitem
        /// </summary>
        /// <returns>Role</returns>
        public override string GetRole()
        {
            return "TabbedPage";
        }

        /// <summary>
        /// Tabs are clipped to the area of their parent tab control.
        /// </summary>
        public override System.Drawing.Rectangle GetClippedScreenRectangle()
        {

            // The tab reports the clipped rectangle of its enclosing tab control, obtained from
            // that control's proxy, rather than computing its own.
            TabControl tabControl = this.getTabControlParent();
            TabControlProxy tabControlProxy = (TabControlProxy)domain.GetProxy(tabControl, channel);
            return tabControlProxy.GetClippedScreenRectangle();
        }

        /// <summary>
        /// Method specs are attributed to the enclosing tab control. When the tab is not inside
        /// one, null is returned.
        /// </summary>
        protected override ProxyTestObject GetTestObjectForMethodSpec()
        {
            ProxyTestObject testObject = null;
            TabControl parent = this.getTabControlParent();
            if (parent != null)
            {
                testObject = domain.GetProxy(parent, channel);
            }
            return testObject;
        }

        /// <summary>
        /// Returns the proxy of the enclosing tab control, found the same way as in
        /// GetTestObjectForMethodSpec.
        /// </summary>
        protected ProxyTestObject GetProxyTestObject()
        {
            TabControl prn = this.getTabControlParent();
            return domain.GetProxy(prn, channel);
        }

        /// <summary>
        /// The action is recorded against the parent tab control: Header(subitem at point), or
        /// Header(Index) for the tab's own position.
        /// </summary>
        protected override ArrayList GetActionArgs(System.Drawing.Point point)
        {
            ArrayList args = new ArrayList();
            // The method spec is marked as belonging to another proxy, the tab control.
            this.methodSpecBelongToOtherProxy = true;
            // The screen point is converted to a WPF point before asking which subitem of the
            // header lies under it.
            Rational.Test.Ft.Script.Subitem subitem = GetSubitemAtPoint(WpfConverter.GetWpfPoint(point));
            if (subitem == null)
            {
                // When no subitem is under the point, the tab is identified by its position in the
                // parent tab control instead.
                TabControl prn = this.getTabControlParent();
                subitem = this.getIndexSubitem(prn, myTabItemtObject);
                if (subitem == null)
                {
                    // If that position cannot be found either, the base class's action arguments
                    // are used and no Header is built.
                    return base.GetActionArgs(point);
                }
            }
            if (subitem != null)
            {
                // Wrapping in Header matches what TabControlProxy.FindSubitem accepts, namely
                // Header(Text), Header(Image) or Header(Index).
                args.Add(new Rational.Test.Ft.Script.Header(subitem));
            }

            return args;
        }

        /// <summary>
        /// Tries the generator mapping first, then the tab itself, its header and finally its
        /// content as the data item. This covers item-bound tab controls. Returns null when nothing
        /// is found.
        /// </summary>
        private Rational.Test.Ft.Script.Subitem getIndexSubitem(TabControl parent, TabItem child)
        {
            Rational.Test.Ft.Script.Subitem subitem = null;
            // IndexFromContainer returns -1 when the generator has no mapping for this tab.
            int index = parent.ItemContainerGenerator.IndexFromContainer(child);
            if (index == -1)
            {
                // The fallbacks look for the tab itself in Items, then its header, then its
                // content, which covers tab controls whose items are data objects.
                index = parent.Items.IndexOf(child);
                if (index == -1 && child.HasHeader)
                {
                    index = parent.Items.IndexOf(child.Header);
                }
                if (index == -1 && child.HasContent)
                {
                    index = parent.Items.IndexOf(child.Content);
                }
            }
            
            if (index != -1)
            {
                // For example, a tab found at position 2 in Items becomes Index(2), because
                // positions are zero-based.
                subitem = new Rational.Test.Ft.Script.Index(index);
            }
            else
            {
                debug.Error("Error situation:child = " + child + ", parent = " + parent);
            }
        
            return subitem;
        }

        /// <summary>
        /// A Text, Index or Image inside a Header resolves to a rectangle on this tab. A Header
        /// around any other kind gives Rect.Empty, and any subitem that is not a Header goes to the
        /// base class.
        /// </summary>
        protected override Rect GetSubitemRect(Subitem subitem)
        {
            Rect subitemRect = Rect.Empty;

            if (subitem is Rational.Test.Ft.Script.Header)
            {
                Rational.Test.Ft.Script.Header headerItem = (Rational.Test.Ft.Script.Header)subitem;
                Subitem next = headerItem.GetHeader();
                if (next is Rational.Test.Ft.Script.Text)
                {
                    subitemRect = getRectForTextSubitem((Rational.Test.Ft.Script.Text)next);
                }
                else if (next is Rational.Test.Ft.Script.Index)
                {
                    subitemRect = getRectForIndexSubitem((Rational.Test.Ft.Script.Index)next);

                }
                else if (next is Rational.Test.Ft.Script.Image)
                {
                    subitemRect = getRectForImageSubitem((Rational.Test.Ft.Script.Image)next);
                }
            }
            else
            {
                subitemRect = base.GetSubitemRect(subitem);
            }

            return subitemRect;
        }

        /// <summary>
        /// A temporary pair of automation peers yields the name UI Automation would report for the
        /// tab. This covers headers that are neither strings nor panels.
        /// </summary>
        private String getTabItemHeaderName(TabItem tabItem, TabControl prn)
        {
            TabControlAutomationPeer parent = new TabControlAutomationPeer(prn);
            TabItemAutomationPeer peer = new TabItemAutomationPeer(tabItem, parent);
            return peer.GetName();
        }

        /// <summary>
        /// Returns Rect.Empty unless an image whose tag matches sits directly as the header or in a
        /// header panel.
        /// </summary>
        private Rect getRectForImageSubitem(Rational.Test.Ft.Script.Image subitem)
        {
            Rect rect = Rect.Empty;
            TabItem currentItem = (TabItem)this.theTestObject;
            string tag = subitem.GetTag();
            if (currentItem.HasHeader)
            {
                string headerTag = string.Empty;
                // An image used directly as the header matches with the whole client rectangle of
                // the tab.
                if (currentItem.Header is Image)
                {
                    headerTag = GetTagForImage((Image)currentItem.Header);
                    if (headerTag.Equals(tag))
                    {
                        rect = GetClientRectangle();
                    }
                }
                else if (currentItem.Header is Panel)
                {
                    Panel panel = (Panel)currentItem.Header;
                    // Within a panel header only its direct children are searched, and the first
                    // image whose tag matches wins.
                    foreach (UIElement element in panel.Children)
                    {
                        if (element is Image)
                        {
                            headerTag = GetTagForImage((Image)element);
                            if (headerTag.Equals(tag))
                            {
                                // The image bounds are mapped into the tab item's coordinate
                                // space, so the rectangle is relative to the tab.
                                GeneralTransform transform = element.TransformToVisual(currentItem);
                                rect = transform.TransformBounds(new Rect(element.RenderSize));
                                break;
                            }
                        }
                    }
                }
            }

            return rect;
        }
        /// <summary>
        /// A string header must be non-blank to match. Headers that are neither a string nor a
        /// panel are compared by the automation peer name.
        /// </summary>
        private Rect getRectForTextSubitem(Rational.Test.Ft.Script.Text subitem)
        {
            Rect rect = Rect.Empty;
            string text = subitem.GetText();
            TabItem currentItem = (TabItem)this.theTestObject;
            string header = string.Empty;
            if (currentItem.HasHeader)
            {
                if (currentItem.Header is string)
                {
                    header = currentItem.Header.ToString();
                    // A blank header never matches, so a whitespace-only text subitem cannot pick
                    // a tab with a string header.
                    if (header.Trim().Length > 0 && header.Equals(text))
                    {
                        rect = GetClientRectangle();
                    }
                }
                else if (currentItem.Header is Panel)
                {
                    Panel panel = (Panel)currentItem.Header;
                    foreach (UIElement element in panel.Children)
                    {
                        // Only TextBlock children directly inside the panel are compared, using
                        // exact, case-sensitive string equality.
                        if (element is TextBlock && ((TextBlock)element).Text.Equals(text))
                        {
                            GeneralTransform transform = element.TransformToVisual(currentItem);
                            rect = transform.TransformBounds(new Rect(element.RenderSize));
                            break;
                        }
                    }
                }
                else
                {
                    // Other header kinds, such as a custom element, are matched by their
                    // automation peer name.
                    TabControl prn = this.getTabControlParent();
                    header = getTabItemHeaderName(currentItem, prn);
                    if (header.Equals(text))
                    {
                        rect = GetClientRectangle();
                    }
                }

            }

            return rect;
        }

        private Rect getRectForIndexSubitem(Index subitem)
        {
            // The Index subitem already names this tab, so its value is not read and the whole
            // client rectangle is returned.
            return GetClientRectangle();
        }

        public override ProxyTestObject GetParent()
        {
            // The logical parent is used first. When Parent is null, the enclosing tab control
            // from the visual tree is used instead.
            DependencyObject parent = this.myTabItemtObject.Parent;
            if (parent == null)
            {
                parent = this.getTabControlParent();
                
            }
            if (parent != null)
            {
                return domain.GetProxy(parent, channel);
            }
            return null;
        }

        /// <summary>
        /// The header is always a child when present, but the content only when the tab is
        /// selected, because unselected content is not realized. Non-visual header or content is
        /// reached through its ContentPresenter.
        /// </summary>
        public override ProxyTestObject[] GetChildren()
        {
            ArrayList childrenArrayList = new ArrayList();
            ProxyTestObject[] children = null;
            if (this.myTabItemtObject.HasHeader)
            {
                // A visual header is itself a child. A data header such as a string is represented
                // by the ContentPresenter that FindVisualChild finds inside the tab.
                if (this.myTabItemtObject.Header is Visual)
                {
                    childrenArrayList.Add(domain.GetProxy(this.myTabItemtObject.Header, channel));
                }
                else
                {
                    ContentPresenter presenter = FindVisualChild<ContentPresenter>(this.myTabItemtObject);
                    childrenArrayList.Add(domain.GetProxy(presenter, channel));
                }
            }
            if (myTabItemtObject.IsSelected && this.myTabItemtObject.HasContent)
            {
                if (this.myTabItemtObject.Content is Visual)
                {
                    childrenArrayList.Add(domain.GetProxy(this.myTabItemtObject.Content, channel));

                }
                else if (this.myTabItemtObject.IsSelected)
                {
                    // Non-visual content is displayed by a presenter in the tab control, not in
                    // the tab, so the search starts from the parent tab control.
                    TabControl parent = this.getTabControlParent();
                    ContentPresenter presenter = FindVisualChild<ContentPresenter>(parent);
                    childrenArrayList.Add(domain.GetProxy(presenter, channel));
                }
            }

            // When the tab has neither a header nor realized content, the base class decides the
            // children.
            if (childrenArrayList.Count > 0)
            {
                children = new ProxyTestObject[childrenArrayList.Count];
                childrenArrayList.CopyTo(children);
            }
            else
            {
                children = base.GetChildren();
            }
            return children;
        }

        /// <summary>
        /// Walks up the visual tree. Returns null when the tab is not hosted in a TabControl.
        /// </summary>
        private TabControl getTabControlParent()
        {
            // Each step moves one visual parent up, until a TabControl or the root of the tree is
            // reached.
            DependencyObject parent = VisualTreeHelper.GetParent(this.myTabItemtObject);
            while (parent != null && !(parent is TabControl))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }
            if (parent != null)
            {
                return (TabControl)parent;
            }
            return null;
        }

        /// <summary>
        /// An unselected tab has no realized content. The tab is therefore selected for the moment,
        /// with layout and template forced, so its content and peers exist. The old selection is
        /// restored at the end.
        /// </summary>
        protected override System.Collections.ArrayList GetContentDataUsingPeers(ContentControl contentCtrl, bool textOnly)
        {
            
            // Only this tab's own content gets the temporary selection; any other content control
            // is handled by the base class.
            if (contentCtrl != this.myTabItemtObject)
            {
                return base.GetContentDataUsingPeers(contentCtrl, textOnly);
            }

            ArrayList dataList = new ArrayList()     ;
            TabControl parent = null;
            // -100 marks that the selection was not changed and so needs no restoring.
            int selectedIndex = -100;

            // For example, if tab 0 is selected and data is read from tab 2, SelectedItem is set
            // to tab 2 and selectedIndex keeps 0 for the restore below.
            if (!this.myTabItemtObject.IsSelected)
            {
                parent = getTabControlParent();
                selectedIndex = parent.SelectedIndex;
                parent.SelectedItem = this.myTabItemtObject;
                // Both layout passes and the template are forced, so the newly selected content
                // and its presenter exist before peers are read.
                this.myTabItemtObject.UpdateLayout();
                parent.UpdateLayout();
                parent.ApplyTemplate();
            }

            if (this.myTabItemtObject.HasContent && this.myTabItemtObject.Content is System.Windows.FrameworkElement)
            {
                // Only FrameworkElement content is walked. Data content such as a string leaves
                // the list empty, which triggers the peer fallback below.
                dataList = GetDataUsingPeers((System.Windows.FrameworkElement)this.myTabItemtObject.Content, textOnly);
            }

            // When the content yields nothing, the tab item's automation peer children are used.
            // Only non-blank names are kept, and images are reported by tag unless textOnly is
            // set.
            if (dataList.Count == 0)
            {
                if (parent == null)
                {
                    parent = getTabControlParent();
                }
                TabControlAutomationPeer parentPeer = new TabControlAutomationPeer(parent);
                TabItemAutomationPeer peer = new TabItemAutomationPeer(this.myTabItemtObject, parentPeer);

                System.Collections.Generic.List<AutomationPeer> items = peer.GetChildren();

                if (items != null)
                {
                    foreach (AutomationPeer item in items)
                    {
                        if (textOnly)
                        {

                            // In text-only mode only TextBlock peers contribute. Otherwise images
                            // add their tag and every other peer adds its non-blank name.
                            if (item is TextBlockAutomationPeer)
                            {
                                String data = item.GetName();
                                if (data != null && data.Trim().Length > 0)
                                {
                                    dataList.Add(data);
                                }
                            }
                        }
                        else
                        {
                            if (item is ImageAutomationPeer)
                            {
                                UIElement owner = ((ImageAutomationPeer)item).Owner;
                                if (owner is Image)
                                {
                                    dataList.Add(GetTagForImage((Image)owner));
                                }
                            }
                            else
                            {
                                String data = item.GetName();
                                if (data != null && data.Trim().Length > 0)
                                {
                                    dataList.Add(data);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // With no peer children, the tab's own peer name is the single value, if it is
                    // not blank.
                    String name = peer.GetName();
                    if (name != null && name.Trim().Length > 0)
                    {
                        dataList.Add(name);
                    }
                }
            }
            // The earlier selection is restored only when it was changed above, followed by a
            // layout pass so the original page is shown again.
            if (selectedIndex != -100)
            {
                parent.SelectedIndex = selectedIndex;
                parent.UpdateLayout();
            }

            return dataList;
        }

        public override Hashtable GetTestDataTypes()
        {
            // Tab placement is added to the test data types inherited from the base proxy.
            // Hashtable.Add throws if that key is already present.
            Hashtable typeHash = base.GetTestDataTypes();
            typeHash.Add(TESTDATA_TAB_PLACEMENT, TESTDATA_TAB_PLACEMENT_DESCRIPTION);
            return typeHash;

        }

        public override ITestData GetTestData(string testDataType)
        {
            ITestData anyData = null;
            debug.Debug("getting testdata: "+testDataType);
            if (testDataType == TESTDATA_TAB_PLACEMENT)
            {
                // Placement is reported as the name of the TabStripPlacement value, such as Top or
                // Left.
                anyData = new TestDataText(myTabItemtObject.TabStripPlacement.ToString());
            }
            else
            {
                anyData = base.GetTestData(testDataType);
            }
            return anyData;
        }

        /// <summary>
        /// Before an action, a visible tab that is not yet selected is made selected. The lookup
        /// falls back to the header for item-bound tab controls.
        /// </summary>
        protected override bool GetObjectReadyForAction()
        {
            // The base result is returned unchanged; selecting the tab is a side effect and does
            // not alter it.
            bool readyForAction = base.GetObjectReadyForAction();
            if (myTabItemtObject.IsVisible && !myTabItemtObject.IsSelected)
            {
                TabControl tabControl = getTabControlParent();
                if (tabControl != null)
                {
                    // Tabs held as data items are found by their header, as in getIndexSubitem,
                    // but here not by their content.
                    int index = tabControl.Items.IndexOf(myTabItemtObject);
                    if (index == -1)
                    {
                        index = tabControl.Items.IndexOf(myTabItemtObject.Header);
                    }
                    if (index != -1)
                    {
                        // The selection is left changed, unlike in GetContentDataUsingPeers, so
                        // the action runs on the page that is now shown.
                        tabControl.SelectedIndex = index;
                    }
                }
            }

            return readyForAction;
        }
    }
}
