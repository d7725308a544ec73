/*
 * Wraps a WPF ListBox so recorded clicks become item subitems and scripts can select, read and
 * data-drive list entries. A screen point is hit-tested and mapped to the enclosing ListBoxItem,
 * then turned into a Text or Index subitem. Playback resolves such subitems to an item container
 * through FindSubitem: it tries direct content matches per container first and falls back to
 * automation-peer searches. Text reads take the first non-empty content string of each item
 * container. Whenever this class cannot handle a subitem or item type, the SelectorProxy base
 * implementation is used instead.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Windows.Automation.Peers;

using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
    /// <summary>
    /// <para>Child Controls: <see cref="ListItemProxy"/></para>
    /// </summary>
    [ThreadingModel(ThreadingModel.STA)]
    public class ListBoxProxy : SelectorProxy, ISelect
    {
        /// <summary>
        /// Shared tracer for every ListBoxProxy instance; it only writes diagnostic messages.
        /// </summary>
        private static FtDebug debug = new FtDebug("ListBoxProxy");
        /// <summary>
        /// Typed copy of the wrapped control, cast once in the constructor; a non-ListBox object
        /// fails there with InvalidCastException.
        /// </summary>
        private ListBox myTestObject;

        /// <summary>
        /// ListBoxProxy constructor for attaching to TestObjects
        /// </summary>
        /// <param name="domain"></param>
        /// <param name="channel"></param>
        /// <param name="theTestObject"></param>
        public ListBoxProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
            : base(domain, channel, theTestObject)
        {
            this.myTestObject = (ListBox)theTestObject;
        }

        #region Proxy Implementation

        /// <summary>
        /// Reports the role "List" for every list box, whatever its items hold.
        /// </summary>
        public override string GetRole()
        {
            return "List";
        }


        public override string GetTestObjectClassName()
        {
            return WPFSELECTGUISUBITEMTESTOBJECT_CLASSNAME;
        }

        /// <summary>
        /// Builds the recording arguments for a click at screen point pt; an empty result means no
        /// ListBoxItem was hit, and the base class decides.
        /// </summary>
        protected override ArrayList GetActionArgs(System.Drawing.Point pt)
        {
            ArrayList result = new ArrayList();

            Subitem subitem = null;
            DependencyObject element = null;
            string str;
            int index = -1;

            // WPF hit testing works in element coordinates, so the screen point is first converted
            // relative to the list box.
            System.Windows.Point hitPoint = ((UIElement)((this.theTestObject))).PointFromScreen(new System.Windows.Point(pt.X, pt.Y));

            // Hit test Information (Drill down to the child node)
            HitTestResult hitResult = VisualTreeHelper.HitTest((Visual)this.theTestObject, hitPoint);
            debug.Debug(this.theTestObject + "->GetActionArgs HitTest = " + hitResult);
            if (hitResult != null)
            {
                element = hitResult.VisualHit;
                // Walks up the visual tree from the hit visual and stops at the first ListBoxItem,
                // at the ListBox itself, or at the root (null); a hit on the list's own border or
                // scrollbar stops at the ListBox and adds nothing.
                while (element != null &&
                        element is ListBox == false &&
                        element is ListBoxItem == false)
                {
                    debug.Debug(this.theTestObject + "->GetActionArgs Visual Parent = " + element);
                    element = VisualTreeHelper.GetParent(element);
                }
            }

            // Item text picks the subitem: null text records the item's ToString as Text, empty
            // text records its position as Index, and any other text is recorded as Text.
            if (element is ListBoxItem)
            {
                ListBoxItem logicalElement = (ListBoxItem)element;
                str = GetTextContent(logicalElement);
                if (str == null)
                {
                    result.Add(new Text(logicalElement.ToString()));
                }
                else if (str == "")
                {
                    index = this.myTestObject.ItemContainerGenerator.IndexFromContainer(logicalElement);
                    result.Add(new Index(index));
                }
                else
                {
                    result.Add(new Text(str));
                }
                debug.Debug(this.theTestObject + "->GetActionArgs found ListBoxItem = " + element);
            }

            // Nothing was recorded when the hit landed outside every item, so SelectorProxy builds
            // the arguments instead.
            if (result.Count == 0)
            {
                result = base.GetActionArgs(pt);
            }
            return result;
        }

        #endregion

        #region ISelect Implementation

        /// <summary>
        /// Joins the text of the listed items with "\n" and gives no trailing separator, so items
        /// "a", "b" give "a\nb"; a null array gives an empty string.
        /// </summary>
        public string GetText()
        {
            string[] vals = GetAllText(GetItemsCount());
            int numItems = vals == null ? 0 : vals.Length;
            System.Text.StringBuilder txt = new System.Text.StringBuilder();

            for (int i = 0; i < numItems; i++)
            {
                if (i != 0)
                    txt.Append("\n");
                txt.Append(vals[i]);
            }

            return txt.ToString();
        }

        /// <summary>
        /// Joins the text of the selected items with "\n", or returns an empty string when nothing
        /// is selected.
        /// </summary>
        public string GetSelectedText()
        {
            string[] vals = GetSelectedItemsData(true);
            int numItems = vals == null ? 0 : vals.Length;
            if (numItems == 0)
                return String.Empty;
            System.Text.StringBuilder txt = new System.Text.StringBuilder();

            for (int i = 0; i < numItems; i++)
            {
                if (i != 0)
                    txt.Append("\n");
                txt.Append(vals[i]);
            }

            return txt.ToString();
        }

        /// <summary>
        /// Selects by clicking the item whose text matches; the click resolves the Text subitem
        /// through FindSubitem.
        /// </summary>
        public void Select(string item)
        {
            Click(new Text(item));
        }

        /// <summary>
        /// Selects by clicking the item at a zero-based position, resolved through the Index branch
        /// of FindSubitem.
        /// </summary>
        public void Select(int item)
        {
            Click(new Index(item));
        }
        #endregion

        #region Private Utility Methods

        /// <summary>
        /// ListBoxItems are read through their content; any other element goes to the base
        /// implementation.
        /// </summary>
        protected override string GetItemData(FrameworkElement element, bool textOnly)
        {
            if (!(element is ListBoxItem))
                return base.GetItemData(element, textOnly);

            return GetContentDataInStringFormat((ContentControl)element, textOnly);
        }

        /// <summary>
        /// Returns the first non-empty string in the content data of the container at the given
        /// position, or an empty string when there is no ListBoxItem container or no non-empty
        /// value.
        /// </summary>
        protected string GetDataDriveContentAtIndex(int selected, bool textOnly)
        {
            string data = String.Empty;
            Visual visual = GetItemContainerAtIndex(selected);
            if (visual is ListBoxItem)
            {
                string[] values = GetContentData((ListBoxItem)visual, textOnly);
                if (values != null)
                {
                    for (int iIndex = 0; iIndex < values.Length; iIndex++)
                    {
                        if (values[iIndex].Length > 0)
                        {
                            data = values[iIndex];
                            break;
                        }
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// Returns one entry per item container, each the first non-empty content string of that
        /// container or empty; returns null when the list has no items.
        /// </summary>
        protected virtual string[] GetAllDataDriveContents(bool textOnly)
        {
            string[] result = null;
            if (this.myTestObject.HasItems)
            {
                ArrayList children = GetItemContainers();
                result = new string[children.Count];
                for (int index = 0; index < children.Count; ++index)
                {
                    string value = String.Empty;
                    DependencyObject aChild = (DependencyObject)children[index];
                    if (aChild is FrameworkElement)
                    {
                        string[] values = GetContentData((ListBoxItem)aChild, textOnly);
                        if (values != null)
                        {
                            for (int iIndex = 0; iIndex < values.Length; iIndex++)
                            {
                                if (values[iIndex].Length > 0)
                                {
                                    value = values[iIndex];
                                    break;
                                }
                            }
                        }
                    }
                    result[index] = value;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns at most limit texts: with 150 items and a limit of 100, only positions 0 to 99
        /// are read one by one; otherwise every container is read.
        /// </summary>
        protected string[] GetAllText(int limit)
        {
            string[] result = null;
            if (this.myTestObject.Items.Count > limit)
            {
                result = new String[limit];
                for (int index = 0; index < limit; ++index)
                {                    
                    result[index] = GetDataDriveContentAtIndex(index, true);
                }
            }
            else
            {
                result = GetAllDataDriveContents(true);
            }
            return result;
        }

        /// <summary>
        /// Builds the data-driven Select command for the current state; returns null for a list
        /// with no items.
        /// </summary>
        public override MethodSpecification GetDataDrivableCommand()
        {
            if (GetItemsCount() == 0) 
            {
                return null;
            }
            

            int selected = ((ListBox)(this.theTestObject)).SelectedIndex;

            string toVerifyValue = null;

            // With a selection, the selected item's text is used; with none, the first item's text
            // is used.
            if (selected >= 0)
            {
                toVerifyValue = GetDataDriveContentAtIndex(selected, true);
            }
            else
            {
                toVerifyValue = GetItemsCount() >= 0 ? GetDataDriveContentAtIndex(0, true) : null;
            }

            // Text selection is used when nothing is selected or the text is non-empty, with up to
            // 100 item texts offered as choices; a selected item at position 2 whose text is empty
            // is recorded as Select(2) instead.
            if (selected < 0 || (toVerifyValue != null && !toVerifyValue.Equals("")))
            {
                return MethodSpecification.ProxyMethod(this, "Select",
                    MethodSpecification.DatapoolRef(
                        toVerifyValue, GetAllText(100)));
            } 
            else
            {
                return MethodSpecification.ProxyMethod(this, "Select",
                    MethodSpecification.DatapoolRef(
                        selected));   
            }
        }

        /// <summary>
        /// <para>If there are ListBoxItems that have children, need to scroll
        /// to the found item to find the Peers</para>
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        protected override Rectangle ScrollIntoView(WpfSubitemInfo info)
        {
            // Only combo-box style subitem infos with a non-negative item index are scrolled here;
            // any other info goes to the base class.
            Rectangle result = Rectangle.Empty;

            if (info is WpfComboBoxSubitemInfo)
            {
                WpfComboBoxSubitemInfo fInfo = (WpfComboBoxSubitemInfo)info;
                int index = fInfo.GetItemIndex();

                if (index > -1)
                {
                    Visual containerGeneric = this.GetItemContainerAtIndex(index);
                    if ((containerGeneric is System.Windows.Controls.ListBoxItem) && (containerGeneric is ListBoxItem))
                    {
                        // Item Exist
                        this.myTestObject.ScrollIntoView(containerGeneric);
                        // After scrolling, a ChannelSwitchException carrying a runnable is raised
                        // instead of returning; that runnable's Send throws
                        // SubitemNotFoundException for the index.
                        throw new ChannelSwitchException(
                                    new ScrollIntoViewChannelRunnable(
                                            this.myTestObject,
                                            (ListBoxItem)containerGeneric,
                                            new Index(index)));
                    }
                }
            }

            result = base.ScrollIntoView(info);
            return result;
        }
        #region Subitem Find/Verify Operation

        /// <summary>
        /// Searches one item container for a Text or Image subitem through automation peers and
        /// returns the base result when nothing matched.
        /// </summary>
        protected override WpfSubitemInfo FindSubitemInfoUsingPeers(FrameworkElement fElement, Subitem subitem)
        {
            ListBoxItem lbItmsCtrl = null;
            if (fElement is ListBoxItem)
                lbItmsCtrl = (ListBoxItem)fElement;

            WpfComboBoxSubitemInfo info = new WpfComboBoxSubitemInfo();

            // Items without content, or elements that are not ListBoxItems, skip the search and
            // leave info empty, which triggers the base fallback.
            if (lbItmsCtrl != null && lbItmsCtrl.HasContent)
            {
                string str = String.Empty;
                int index = 0;
                if (subitem is Text)
                {
                    str = ((Text)subitem).GetText();
                    index = ((Text)subitem).GetIndex();

                    ListBoxAutomationPeer listBoxAutomationPeer = new ListBoxAutomationPeer(this.myTestObject);
                    ListBoxItemAutomationPeer listBoxItemAutomationPeer = new ListBoxItemAutomationPeer(lbItmsCtrl, listBoxAutomationPeer);

                    // Peers are built fresh from the ListBox and the item on each call, so the
                    // child list reflects the item's current visual content.
                    List<AutomationPeer> childPeers = listBoxItemAutomationPeer.GetChildren();
                    if (childPeers != null)
                    {
                        foreach (AutomationPeer peer in childPeers)
                        {
                            if (peer is TextBlockAutomationPeer)
                            {
                                string peerName = peer.GetName();
                                // The subitem index counts matching TextBlocks: index 0 takes the
                                // first match and index 1 skips one match, so with two TextBlocks
                                // named "A" and index 1 the second one is taken.
                                if (peerName != null && peerName.Trim().Length > 0 && peerName.Equals(str))
                                {
                                    if (index == 0)
                                    {
                                        TextBlockAutomationPeer txtBlkPeer = (TextBlockAutomationPeer)peer;
                                        info.SetSubitemRect(GetChildRectWRTParent(txtBlkPeer.Owner, myTestObject));
                                        int idx = this.myTestObject.ItemContainerGenerator.IndexFromContainer(lbItmsCtrl);
                                        info.SetItemIndex(idx);
                                        info.SetUIElement(this.myTestObject);
                                        info.SetSubitemUIElement(txtBlkPeer.Owner);
                                        break;
                                    }
                                    else
                                    {
                                        index--;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Text in ListBoxItem may be of other peer types
                        // therefore the content itself would be the Subitem
                        string peerName = listBoxItemAutomationPeer.GetName();
                        // The whole item becomes the subitem when its own peer name equals the
                        // text; this path does not use the index and sets no item index.
                        if (peerName != null && peerName.Trim().Length > 0 && peerName.Equals(str))
                        {
                            info.SetSubitemUIElement(lbItmsCtrl);
                            info.SetUIElement(this.myTestObject);
                            info.SetSubitemRect(GetClickableRect(lbItmsCtrl));
                        }
                    }
                }
                else if (subitem is Rational.Test.Ft.Script.Image)
                {
                    str = ((Rational.Test.Ft.Script.Image)subitem).GetTag();
                    index = ((Rational.Test.Ft.Script.Image)subitem).GetIndex();

                    ListBoxAutomationPeer listBoxAutomationPeer = new ListBoxAutomationPeer(this.myTestObject);
                    ListBoxItemAutomationPeer listBoxItemAutomationPeer = new ListBoxItemAutomationPeer(lbItmsCtrl, listBoxAutomationPeer);

                    List<AutomationPeer> childPeers = listBoxItemAutomationPeer.GetChildren();
                    if (childPeers != null)
                    {
                        foreach (AutomationPeer peer in childPeers)
                        {
                            if (peer is ImageAutomationPeer)
                            {
                                UIElement uieChild = ((ImageAutomationPeer)peer).Owner;
                                if (uieChild is System.Windows.Controls.Image)
                                {
                                    string tag = GetTagForImage((System.Windows.Controls.Image)uieChild);
                                    // Images match on their tag, and the index counts matching
                                    // images in the same way as for text.
                                    if (str.Equals(tag))
                                    {
                                        if (index == 0)
                                        {
                                            info.SetSubitemRect(GetChildRectWRTParent(uieChild, myTestObject));
                                            info.SetSubitemUIElement(uieChild);
                                            info.SetUIElement(this.myTestObject);
                                            break;
                                        }
                                        else
                                        {
                                            index--;
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
            }

            // An unset UIElement is the marker for no match, so the base search gets the element
            // and subitem unchanged.
            if (info.GetUIElement() == null)
            {
                return base.FindSubitemInfoUsingPeers(fElement, subitem);
            }

            return info;
        }

        /// <summary>
        /// Matches a subitem against one container's direct content and returns an info whose
        /// UIElement stays null when it does not match, which lets FindSubitem move on to the next
        /// container.
        /// </summary>
        private WpfSubitemInfo findSubitemInfoForSubitem(ListBoxItem lbItmsCtrl, Subitem subitem)
        {
            WpfComboBoxSubitemInfo info = new WpfComboBoxSubitemInfo();
            if (lbItmsCtrl.HasContent)
            {
                string str = String.Empty;
                int index = 0;
                if (subitem is Text)
                {
                    str = ((Text)subitem).GetText();
                    index = ((Text)subitem).GetIndex();
                    object content = lbItmsCtrl.Content;
                    // Plain string content is compared exactly, case included; a matching item
                    // becomes both subitem element and click area.
                    if (content is String)
                    {
                        if (content.ToString().Equals(str))
                        {
                            // One content value can hold only one match, so a match with a
                            // non-zero index throws SubitemNotFoundException and ends the whole
                            // search instead of trying later containers.
                            if (index == 0)
                            {
                                info.SetUIElement(this.myTestObject);
                                int idx = this.myTestObject.ItemContainerGenerator.IndexFromContainer(lbItmsCtrl);
                                info.SetItemIndex(idx);
                                info.SetSubitemUIElement(lbItmsCtrl);
                                info.SetSubitemRect(GetClickableRect(lbItmsCtrl));
                            }
                            else
                            {
                                throw new SubitemNotFoundException("Not able to find text at index " + index);
                            }
                        }
                    }
                    else if (content is TextBlock)
                    {
                        TextBlock txtBlk = (TextBlock)content;
                        if (str.Equals(txtBlk.Text))
                        {
                            if (index == 0)
                            {
                                info.SetSubitemRect(GetChildRectWRTParent(txtBlk, myTestObject));
                                int idx = this.myTestObject.ItemContainerGenerator.IndexFromContainer(lbItmsCtrl);
                                info.SetItemIndex(idx);
                                info.SetSubitemUIElement(txtBlk);
                                info.SetUIElement(this.myTestObject);
                            }
                            else
                            {
                                throw new SubitemNotFoundException("Not able to find text at index " + index);
                            }
                        }
                    }
                    else
                    {
                         // Content is Unknown type. Take it and try Looking up for peers
                        return FindSubitemInfoUsingPeers(lbItmsCtrl, subitem);
                    }
                }
                else if (subitem is Rational.Test.Ft.Script.Image)
                {
                    str = ((Rational.Test.Ft.Script.Image)subitem).GetTag();
                    index = ((Rational.Test.Ft.Script.Image)subitem).GetIndex();

                    // Image content must equal the tag exactly; content that is not an Image is
                    // searched through peers instead.
                    if (lbItmsCtrl.Content is System.Windows.Controls.Image)
                    {
                        System.Windows.Controls.Image img = (System.Windows.Controls.Image)lbItmsCtrl.Content;
                        string tag = GetTagForImage(img);
                        if (tag.Equals(str))
                        {
                            if (index == 0)
                            {
                                info.SetSubitemRect(GetChildRectWRTParent(img, myTestObject));
                                int idx = this.myTestObject.ItemContainerGenerator.IndexFromContainer(lbItmsCtrl);
                                info.SetItemIndex(idx);
                                info.SetSubitemUIElement(img);
                                info.SetUIElement(this.myTestObject);
                            }
                            else
                            {
                                throw new SubitemNotFoundException("Not able to find image at index " + index);
                            }
                        }
                    }
                    else
                    {
                        return FindSubitemInfoUsingPeers(lbItmsCtrl, subitem);
                    }
                }


            }
            return info;
        }

        /// <summary>
        /// Resolves Text and Image subitems by scanning containers in order and keeping the first
        /// match; Index subitems are taken by position.
        /// </summary>
        protected override WpfSubitemInfo FindSubitem(Subitem subitem)
        {
            WpfSubitemInfo info = new WpfComboBoxSubitemInfo();
            if (subitem is Text || subitem is Rational.Test.Ft.Script.Image)
            {
                ArrayList arrayList = GetItemContainers(myTestObject);
                for (int i = 0; i < arrayList.Count; i++)
                {
                    ListBoxItem lbItmsCtrl = (ListBoxItem)arrayList[i];
                    info = findSubitemInfoForSubitem(lbItmsCtrl, subitem);
                    // The loop stops at the first container that sets a UIElement; if none
                    // matches, the last container's empty info is returned.
                    if (info != null && info.GetUIElement() != null)
                        break;
                }
            }
            else if (subitem is Index)
            {
                Index indx = (Index)subitem;
                ArrayList container = GetItemContainers(myTestObject);
                // An index equal to or past the container count, such as 5 with five containers,
                // throws UnsupportedSubitemException.
                if (container.Count <= indx.GetIndex())
                {
                    throw new UnsupportedSubitemException("Index value greater than children count");
                }
                ListBoxItem lbItmsCtrl = (ListBoxItem)container[indx.GetIndex()];
                info.SetUIElement(this.myTestObject);
                info.SetSubitemUIElement(lbItmsCtrl);
                ((WpfComboBoxSubitemInfo)info).SetItemIndex(indx.GetIndex());
                info.SetSubitemRect(GetClickableRect(lbItmsCtrl));
            }
            else
            {
                // Subitem kinds other than Text, Image and Index are left to the base class.
                return base.FindSubitem(subitem);
            }
            return info;

        }

        #endregion

        /// <summary>
        /// Maps each selected item to its position in Items and returns null when nothing is
        /// selected; an object listed twice in Items reports its first position.
        /// </summary>
        protected override object[] GetSelectedIndices()
        {
            object[] blResult = null;
            if (myTestObject.SelectedItems.Count > 0)
            {
                blResult = new object[myTestObject.SelectedItems.Count];
                int iCount = -1;
                for (int i = 0; i < myTestObject.SelectedItems.Count; i++)
                {
                    object itm = myTestObject.SelectedItems[i];
                    iCount = myTestObject.Items.IndexOf(itm);
                    blResult[i] = iCount;
                }
            }
            return blResult;
        }

        /// <summary>
        /// Returns one string per selected item, in SelectedItems order, or null when nothing is
        /// selected.
        /// </summary>
        protected override string[] GetSelectedItemsData(bool textOnly)
        {
            string[] result = null;
            if (myTestObject.SelectedItems.Count > 0)
            {
                result = new string[myTestObject.SelectedItems.Count];
                // The text variable is reset for each item, so a selected item without a
                // usable container is reported as an empty string.
                string text = String.Empty;
                for (int i = 0; i < myTestObject.SelectedItems.Count; i++)
                {
                    text = String.Empty;
                    object item = myTestObject.SelectedItems[i];
                    // Items.IndexOf finds the position used to fetch the container; an item not
                    // found gives -1 and stays an empty string.
                    int iIndex = myTestObject.Items.IndexOf(item);
                    if (iIndex > -1)
                    {
                        Visual container = this.GetItemContainerAtIndex(iIndex);
                        if (container is FrameworkElement)
                        {
                            text = GetItemData((FrameworkElement)container, textOnly);
                        }
                    }
                    result[i] = text;
                }
            }
            return result;
        }

        #endregion

        /// <summary>
        /// Runnable passed in the ChannelSwitchException from ScrollIntoView; it keeps the list,
        /// item and subitem, and its Send only reports the subitem as not found.
        /// </summary>
        public class ScrollIntoViewChannelRunnable : ChannelRunnable
        {
            private ListBoxItem lbItem;
            private ListBox lb;
            private Subitem subitem;

            public ScrollIntoViewChannelRunnable(ListBox lb, ListBoxItem item, Subitem subitem)
            {
                this.lb = lb;
                this.lbItem = lbItem;
                this.subitem = subitem;
            }

            public override object Send()
            {
                throw new SubitemNotFoundException(subitem);
            }
        }
    }
}
