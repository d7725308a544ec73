/*
 * Wraps a WPF TreeViewItem as a test proxy: it records mouse clicks, finds recorded subitems again
 * during playback, and builds tree-hierarchy test data. A click on the expander is recorded as a
 * setState with Expand or Collapse. Any other click gets arguments that describe the path from the
 * enclosing TreeView down to the item, and the method spec is attributed to the TreeView's proxy.
 * On playback, findSubitemInfoForPath walks such a path level by level. When a level is collapsed,
 * it throws a ChannelSwitchException that carries a SubItemNotFoundRunnable, which clicks the
 * expander and then throws SubitemNotFoundException. Child containers are made available by
 * BuildImmediateTree, which expands an item for one layout pass. Most header lookups build a
 * TreeViewItemAutomationPeer and scan its children.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Threading;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Point = System.Drawing.Point;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
    /// <summary>
    /// Declares the STA threading model for this proxy, whose methods read and change the wrapped
    /// WPF item directly.
    /// </summary>
    [ThreadingModel(ThreadingModel.STA)]
    public class TreeViewItemProxy : HeaderedItemsControlProxy
    {
        /// <summary>
        /// The wrapped item, assigned once in the constructor and used by every method as the
        /// starting point for parent, header and container lookups.
        /// </summary>
        private TreeViewItem myTreeViewItemObject;

        public TreeViewItemProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) :
            base(domain, channel, theTestObject)
        {
            // A test object that is not a TreeViewItem fails this cast with InvalidCastException,
            // so the proxy is never built around another control type.
            myTreeViewItemObject = (TreeViewItem)theTestObject;
        }

        /// <summary>
        /// The logical Parent is tried first. When it is null, the nearest visual ancestor that is
        /// a TreeView or TreeViewItem is used instead, and null is returned when neither exists.
        /// </summary>
        public override ProxyTestObject GetParent()
        {
            System.Windows.DependencyObject parent = myTreeViewItemObject.Parent;
            if (parent == null)
            {
                parent = getParent(myTreeViewItemObject);
            }
            if (parent != null)
            {
                return domain.GetProxy(parent, channel);
            }
            return null;
        }

        protected override void GenerateContainersForItems()
        {
            // Child containers exist only after a layout pass, so they are forced here even when
            // the item is collapsed.
            BuildImmediateTree(myTreeViewItemObject);
        }

        public override string GetRole()
        {
            // Reports the same role string for each item that this proxy wraps.
            return "Tree";
        }

        /// <summary>
        /// Only PRE_DOWN events are handled here, and only when the click count is 1. A PRE_DOWN
        /// with any other click count is neither recorded here nor passed to base. Every other
        /// event state goes to base unchanged.
        /// </summary>
        public override void ProcessMouseEvent(IMouseActionInfo action)
        {
            int eventState = action.GetEventState();
            switch (eventState)
            {
                case MouseEventArgs.PRE_DOWN:
                    {
                        if (action.GetClickCount() == 1)
                        {
                            //Condition implemented to determine if the event has to be recorded
                            //here or in base. If the mouse is clicked on the expander, the 
                            //expander state has to be recorded. If not, the command has to be 
                            //recorded using the base
                            IMouseEventInfo mouseEvtInfo = action.GetEventInfo(0);
                            System.Drawing.Point pt = new System.Drawing.Point(mouseEvtInfo.GetX(),
                                mouseEvtInfo.GetY());
                            // The point is in screen coordinates, the same space as the automation
                            // bounding rectangles that the expander test compares against.
                            if (isPointInExpandCollapseRegion(pt))
                            {
                                if (FtDebug.DEBUG)
                                {
                                    debug.verbose("Processing PreDown for TreeviewItem as the expander has been clicked");
                                }
                                ProcessPreDownMouseEvent(action);
                            }
                            else
                            {
                                if (FtDebug.DEBUG)
                                {
                                    debug.verbose("Forwarding PreDown for TreeviewItem to base");
                                }
                                // The base class's pre-down handler is called explicitly, because
                                // this class's own ProcessPreDownMouseEvent records something only
                                // for expander hits.
                                base.ProcessPreDownMouseEvent(action);
                            }
                        }
                        break;
                    }

                default:
                    base.ProcessMouseEvent(action); break;
            }
        }

        /// <summary>
        /// Records a setState call whose first argument is the state the expander click will
        /// produce, followed by the path arguments from GetActionArgs. Nothing is recorded when the
        /// point misses the expander.
        /// </summary>
        protected void ProcessPreDownMouseEvent(IMouseActionInfo action)
        {
            // The flags are read again after GetActionArgs has run, and only that later value is
            // passed to SetMethodSpecification.
            preDownState = GetScriptCommandFlags();
            IMouseEventInfo mouseEvtInfo = action.GetEventInfo(0);
            Point pt = new Point(mouseEvtInfo.GetX(),
                mouseEvtInfo.GetY());
            if (isPointInExpandCollapseRegion(pt))
            {
                currentMethod = "setState";
                ArrayList additionalArgs = new ArrayList();
                // The state is read before the click toggles it, so the opposite is recorded. For
                // example, an item that is expanded at PRE_DOWN records Collapse.
                Script.Action newExpandCollapseStatus = myTreeViewItemObject.IsExpanded ?
                    Script.Action.Collapse() : Script.Action.Expand();
                additionalArgs.Add(newExpandCollapseStatus);
                // Also kept in the inherited clickArgs field. Calling GetActionArgs sets
                // methodSpecBelongToOtherProxy, so the spec goes to the TreeView proxy.
                clickArgs = GetActionArgs(pt);
                additionalArgs.AddRange(clickArgs);
                preDownState = GetScriptCommandFlags();
                SetMethodSpecification(action, currentMethod, additionalArgs, preDownState);
            }
        }

        /// <summary>
        /// Identifies the header by its first TextBlock with a non-blank name, returned as Text. An
        /// Image is used only when no such text exists, so an image that comes before the text
        /// still loses. Returns null for other controls or when neither is found.
        /// </summary>
        protected override Subitem GetHeaderSubitemUsingPeers(HeaderedItemsControl hdrItmsCtrl)
        {
            Subitem attribute = null;
            if (hdrItmsCtrl is TreeViewItem)
            {
                string imgTag = string.Empty;
                TreeViewItemAutomationPeer peer = new TreeViewItemAutomationPeer(
                    (TreeViewItem)hdrItmsCtrl);
                System.Collections.Generic.List<AutomationPeer> children = peer.GetChildren();

                foreach (AutomationPeer childPeer in children)
                {
                    if (childPeer is TextBlockAutomationPeer)
                    {
                        string text = childPeer.GetName();
                        if (text != null && text.Trim().Length > 0)
                        {
                            attribute = new Text(text);
                            break;
                        }
                    }
                    else if (childPeer is ImageAutomationPeer &&
                        imgTag.Trim().Length == 0)
                    {
                        System.Windows.UIElement owner = ((ImageAutomationPeer)childPeer).Owner;
                        if (owner is System.Windows.Controls.Image)
                        {
                            imgTag = GetTagForImage((System.Windows.Controls.Image)owner);
                        }
                    }
                }
                if (attribute == null && imgTag != null && imgTag.Trim().Length > 0)
                {
                    attribute = new Script.Image(imgTag);
                }
            }
            return attribute;
        }

        /// <summary>
        /// Recorded method specs belong to the enclosing TreeView, which matches the
        /// methodSpecBelongToOtherProxy flag set in GetActionArgs. Returns null when no TreeView is
        /// a visual ancestor.
        /// </summary>
        protected override ProxyTestObject GetTestObjectForMethodSpec()
        {
            ProxyTestObject treeViewProxy = null;
            TreeView tv = getTreeViewParent();
            if (tv != null)
            {
                treeViewProxy = domain.GetProxy(tv, channel);
            }
            return treeViewProxy;
        }

        /// <summary>
        /// Builds the path from the tree root down to this item, inserting each level at position 0
        /// so the root comes first. The clicked level uses the subitem under the point, falling
        /// back to its index in the parent. Each ancestor contributes its header subitem or,
        /// failing that, its index. For example, a click resolving to Text "b" under an ancestor
        /// whose header is Text "a" yields one List(a, b).
        /// </summary>
        protected override ArrayList GetActionArgs(System.Drawing.Point pt)
        {
            ArrayList result = new ArrayList();
            ItemsControl parent = null;
            ItemsControl child = null;
            // Marks the spec as belonging to the TreeView proxy returned by
            // GetTestObjectForMethodSpec.
            methodSpecBelongToOtherProxy = true;

            parent = getParent(myTreeViewItemObject);
            Subitem subitem;
            child = myTreeViewItemObject;
            subitem = GetSubitemAtPoint(WpfConverter.GetWpfPoint(pt));
            if (subitem != null)
            {
                result.Insert(0, subitem);
            }
            else
            {
                // getIndexSubitem returns null when the item cannot be located in its parent, and
                // that null is inserted as the leaf.
                subitem = getIndexSubitem(parent, (TreeViewItem)child);
                result.Insert(0, subitem);
            }

            // The walk stops at the TreeView, or when no TreeView or TreeViewItem ancestor is
            // left.
            while (parent != null && !(parent is TreeView))
            {
                child = parent;
                parent = getParent(parent);
                // getParent only returns a TreeView or a TreeViewItem, and the loop condition
                // excludes TreeView, so this cast holds.
                subitem = GetHeaderSubitem((TreeViewItem)child);
                if (subitem == null)
                {
                    subitem = getIndexSubitem(parent, (TreeViewItem)child);
                }
                result.Insert(0, subitem);
            }

            ArrayList arguments = new ArrayList();
            // A single-level path is passed as the bare subitem, while deeper paths are wrapped in
            // one List argument.
            if (result.Count == 1)
            {
                arguments.Add((Subitem)result[0]);
            }
            else
            {
                Subitem[] subitemList = new Subitem[result.Count];
                result.CopyTo(subitemList);
                arguments.Add(new List(subitemList));
            }
            return arguments;
        }

        /// <summary>
        /// Walks visual parents until it reaches a TreeView, and returns null when there is none.
        /// </summary>
        private TreeView getTreeViewParent()
        {
            System.Windows.DependencyObject parent = VisualTreeHelper.GetParent(myTreeViewItemObject);
            while (parent != null && !(parent is TreeView))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }
            if (parent != null)
            {
                return (TreeView)parent;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Finds the first ToggleButton child peer with automation id "Expander" and tests whether
        /// that peer's screen-space bounding rectangle contains the point. The search stops at that
        /// expander whether or not it is hit. Returns false when no such child exists.
        /// </summary>
        private bool isPointInExpandCollapseRegion(System.Drawing.Point screenPt)
        {
            bool result = false;
            TreeViewItemAutomationPeer peer = new TreeViewItemAutomationPeer(myTreeViewItemObject);
            System.Collections.Generic.List<AutomationPeer> children = peer.GetChildren();
            foreach (AutomationPeer childPeer in children)
            {
                if (childPeer is ToggleButtonAutomationPeer)
                {
                    ToggleButtonAutomationPeer tbPeer =
                        (ToggleButtonAutomationPeer)childPeer;
                    if (tbPeer.GetAutomationId().Equals("Expander"))
                    {
                        if (tbPeer.GetBoundingRectangle().Contains(screenPt.X, screenPt.Y))
                        {
                            result = true;
                            break;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns an Index for the container. If IndexFromContainer succeeds, that index is used.
        /// Otherwise Items is searched, and the result stays null when nothing matches.
        /// </summary>
        private Subitem getIndexSubitem(ItemsControl parent, TreeViewItem child)
        {
            Subitem subitem = null;
            // The container generator lookup comes first, which covers generated containers. The
            // Items lookups below cover items that were added directly, and then items whose Items
            // entry is the header object.
            int index = parent.ItemContainerGenerator.IndexFromContainer(child);
            if (-1 == index)
            {
                index = parent.Items.IndexOf(child);
                if (-1 == index && child.HasHeader)
                {
                    index = parent.Items.IndexOf(child.Header);
                }
                if (-1 == index)
                {
                    // Only logged; the caller receives null.
                    debug.Error("Error situation:child = " + child + ", parent = " + parent);
                }
                else
                {
                    subitem = new Index(index);
                }
            }
            else
            {
                subitem = new Index(index);
            }
            return subitem;
        }

        /// <summary>
        /// Skips intermediate visual elements such as presenters and panels. It stops at the first
        /// TreeView or TreeViewItem, and both are ItemsControls, so the cast holds.
        /// </summary>
        private ItemsControl getParent(System.Windows.DependencyObject visualChild)
        {
            System.Windows.DependencyObject parent = VisualTreeHelper.GetParent(visualChild);
            while (parent != null && !(parent is TreeView) && !(parent is TreeViewItem))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }
            if (parent != null)
            {
                return (ItemsControl)parent;
            }
            else
            {
                return null;
            }
        }

        public override Hashtable GetTestDataTypes()
        {
            // Hashtable.Add throws ArgumentException if the base table already contains the
            // tree-hierarchy key.
            Hashtable testDataTypes = base.GetTestDataTypes();
            testDataTypes.Add(TESTDATA_TREE_HIERARCHY, TESTDATA_TREE_HIERARCHY_DESCRIPTION);
            return testDataTypes;
        }

        public override ITestData GetTestData(string testDataType)
        {
            ITestData testData = null;
            UIElementProxy.debug.Debug("getting testdata: " + testDataType);
            // The hierarchy is taken from this item downward. Both flags are false, so every node
            // of the subtree is included.
            if (testDataType == TESTDATA_TREE_HIERARCHY)
            {
                testData = new TestDataTree(GetRootNodes(false, false));
            }
            else
            {
                testData = base.GetTestData(testDataType);
            }
            return testData;
        }

        /// <summary>
        /// With isSelected, nodeCache holds the tree's selected TreeViewItem and all its
        /// TreeViewItem ancestors, and only nodes on that path are kept. With isChecked, every node
        /// is kept and built with attribute objects. With both false, every node is kept.
        /// </summary>
        private ITestDataTreeNodes GetRootNodes(bool isSelected, bool isChecked)
        {
            ArrayList nodeCache = new ArrayList(20);
            if (isSelected)
            {
                TreeView tree = getTreeViewParent();
                if (tree.SelectedItem != null && tree.SelectedItem is TreeViewItem)
                {
                    TreeViewItem selectedItem = tree.SelectedItem as TreeViewItem;
                    nodeCache.Add(selectedItem);
                    ItemsControl parent = getParent(selectedItem);
                    // Stops at the TreeView, so the cache holds only the item chain.
                    while (parent != null && parent is TreeViewItem)
                    {
                        nodeCache.Add(parent);
                        parent = getParent(parent);
                    }
                }
            }

            ArrayList nodes = new ArrayList();
            if (isChecked)
            {
                nodes.Add(GetNode(myTreeViewItemObject, null, isSelected, nodeCache, isChecked));
            }
            else if (!isSelected || nodeCache.Contains(myTreeViewItemObject))
            {
                nodes.Add(GetNode(myTreeViewItemObject, null, isSelected, nodeCache, false));
            }
            // The untyped ArrayList is copied into a typed array because TestDataTreeNodes takes
            // the array.
            ITestDataTreeNode[] rootNodes = new TestDataTreeNode[nodes.Count]; ;
            Array tempArray = nodes.ToArray();
            for (int i = 0; i < tempArray.Length; i++)
            {
                rootNodes[i] = (ITestDataTreeNode)tempArray.GetValue(i);
            }
            TestDataTreeNodes treeNodes = new TestDataTreeNodes(rootNodes);
            return treeNodes;
        }

        /// <summary>
        /// Builds one node from the item's header text, then recurses into the item's child
        /// containers, filtering them the same way as GetRootNodes. Every level temporarily expands
        /// a collapsed item to get its containers, so building a deep tree triggers one layout pass
        /// per node.
        /// </summary>
        private ITestDataTreeNode GetNode(object item, ITestDataTreeNode parent, bool
            isSelected, ArrayList selectedNodeCache, bool isChecked)
        {
            string nodeHeader = getHeaderDataInTextFormat((TreeViewItem)item, false);
            ITestDataTreeAttributes attrs = new TestDataTreeAttributes(nodeHeader);
            ITestDataTreeNode newNode = null;
            if (isChecked)
            {
                // The checked mode wraps the header in attributes, while the plain mode passes the
                // header string directly.
                newNode = new TestDataTreeNode(parent, attrs, null, false);
            }
            else
            {
                newNode = new TestDataTreeNode(parent, nodeHeader, null, false);
            }
            if (isSelected)
            {
                // In selection mode only the selected item itself is unmasked. Its ancestors
                // appear in the tree only to give it a position and are masked.
                newNode.SetMasked(!((TreeViewItem)item).IsSelected);
            }
            ArrayList children = new ArrayList(20);
            // This must run before GetItemContainers, because a collapsed item has no generated
            // child containers.
            BuildImmediateTree((TreeViewItem)item);
            ArrayList childRecords = GetItemContainers((TreeViewItem)item);
            object[] itemContainers = null;
            if (childRecords != null && childRecords.Count > 0)
            {
                itemContainers = new object[childRecords.Count];
                for (int i = 0; i < childRecords.Count; i++)
                {
                    itemContainers[i] = childRecords[i];
                }
            }
            if (itemContainers != null)
            {
                int length = itemContainers.Length;
                if (length > 0)
                {
                    for (int c = 0; c < length; c++)
                    {
                        if (isChecked)
                        {
                            children.Add(GetNode(itemContainers[c], newNode, isSelected,
                                                    selectedNodeCache, isChecked));
                        }
                        else if (!isSelected || selectedNodeCache.Contains(itemContainers[c]))
                        {
                            children.Add(GetNode(itemContainers[c], newNode, isSelected,
                                                    selectedNodeCache, false));
                        }
                    }
                    int nodesAdded = children.Count;
                    if (nodesAdded > 0)
                    {
                        ITestDataTreeNode[] childNodes = new ITestDataTreeNode[nodesAdded];
                        Array tempArray = children.ToArray();
                        for (int i = 0; i < nodesAdded; i++)
                        {
                            childNodes[i] = (ITestDataTreeNode)tempArray.GetValue(i);
                        }
                        newNode.SetChildren(childNodes);
                    }
                }
            }
            return newNode;
        }

        /// <summary>
        /// With textOnly, only non-blank TextBlock names are collected. Otherwise, image tags are
        /// collected, along with the non-blank names of every child peer that is not a TreeItem,
        /// which includes TextBlocks. Nested tree items are excluded, so a node's data never
        /// includes its children's headers.
        /// </summary>
        protected override ArrayList GetHeaderDataUsingPeers(HeaderedItemsControl hdrItmsCtrl,
            bool textOnly)
        {
            ArrayList data = new ArrayList();
            TreeViewItem tvItem = (TreeViewItem)hdrItmsCtrl;
            TreeViewItemAutomationPeer peer=new TreeViewItemAutomationPeer(tvItem);
            System.Collections.Generic.List<AutomationPeer> children = peer.GetChildren();
            foreach (AutomationPeer childPeer in children)
            {
                if (textOnly)
                {
                    if (childPeer is TextBlockAutomationPeer)
                    {
                        string text = childPeer.GetName();
                        if (text != null && text.Trim().Length > 0)
                        {
                            data.Add(childPeer.GetName());
                        }
                        continue;
                    }
                }
                else if (childPeer is ImageAutomationPeer)
                {
                    System.Windows.UIElement owner = ((ImageAutomationPeer)childPeer).Owner;
                    {
                        if (owner is System.Windows.Controls.Image)
                        {
                            data.Add(GetTagForImage((System.Windows.Controls.Image)owner));
                        }
                        continue;
                    }
                }
                else if(childPeer.GetAutomationControlType() !=
                    AutomationControlType.TreeItem)
                {
                    //We will not be including the childPeers for a TreeViewItem
                    string name=childPeer.GetName();
                    if (name != null && name.Trim().Length > 0)
                    {
                        data.Add(childPeer.GetName());
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// A single header part is returned as its plain string. Several parts are each wrapped in
        /// angle brackets and joined, so ["Docs", "folder.png"] becomes
        /// "&lt;Docs&gt;&lt;folder.png&gt;". A null or empty array gives an empty string.
        /// </summary>
        private string getHeaderDataInTextFormat(TreeViewItem tvItem, bool textOnly)
        {
            string headerData = string.Empty;
            object[] temp;
            object[] headerContent = GetHeaderData(tvItem, textOnly);
            temp = headerContent;
            if (temp != null)
            {
                if (temp.Length == 1)
                {
                    headerData = temp[0].ToString();
                }
                else
                {
                    for (int i = 0; i < temp.Length; i++)
                    {
                        headerData += string.Format("<{0}>", temp[i]);
                    }
                }
            }
            return headerData;
        }

        /// <summary>
        /// Produces one string per child container of this item. Non-TreeViewItem containers get an
        /// empty string, so positions in the array keep matching container indexes.
        /// </summary>
        protected override string[] GetAllItemsData(bool textOnly)
        {
            BuildImmediateTree(myTreeViewItemObject);
            ArrayList itemContainers = GetItemContainers();
            string[] itemsData = new String[itemContainers.Count];
            for (int i = 0; i < itemContainers.Count; i++)
            {
                if (itemContainers[i] is TreeViewItem)
                {
                    itemsData[i] = getHeaderDataInTextFormat((TreeViewItem)itemContainers[i], textOnly);
                }
                else
                {
                    itemsData[i] = string.Empty;
                }
            }
            return itemsData;
        }

        /// <summary>
        /// Expanding and calling UpdateLayout forces a measure and arrange pass, so the item
        /// container generator creates the child containers. The item is then collapsed again, so
        /// its visible expand state is left as it was.
        /// </summary>
        private void BuildImmediateTree(TreeViewItem treeViewItem)
        {
            bool isExpandedBeganFalse = false;
            if (treeViewItem != null && treeViewItem.IsExpanded == false)
            {
                treeViewItem.IsExpanded = true;
                isExpandedBeganFalse = true;
            }
            treeViewItem.UpdateLayout();
            if (isExpandedBeganFalse == true)
                treeViewItem.IsExpanded = false;
        }

        /// <summary>
        /// Looks the subitem up only in this item's own header, not among its children.
        /// </summary>
        protected override System.Windows.Rect GetSubitemRect(
           Script.Subitem subitem)
        {
            WpfSubitemInfo subitemInfo =
                FindSubitemInHeader(myTreeViewItemObject, subitem);
            return GetSubitemRect(subitemInfo);
        }

        /// <summary>
        /// For a TreeViewItem, the rectangle of its first TextBlock is used, then its first Image,
        /// and then its whole render size. Peer rectangles are in screen coordinates, so their
        /// locations are converted into the item's local coordinates. Other elements are handled by
        /// base.
        /// </summary>
        protected override System.Windows.Rect GetClickableRect(System.Windows.FrameworkElement nodeItem)
        {
            if (!(nodeItem is TreeViewItem))
            {
                return base.GetClickableRect(nodeItem);
            }
            System.Windows.Rect nodeItemBounds = new System.Windows.Rect(0, 0,
                nodeItem.RenderSize.Width, nodeItem.RenderSize.Height);
            System.Windows.Rect textRect = System.Windows.Rect.Empty;
            System.Windows.Rect imageRect = System.Windows.Rect.Empty;
            TreeViewItemAutomationPeer peer = new TreeViewItemAutomationPeer((TreeViewItem)nodeItem);
            System.Collections.Generic.List<AutomationPeer> children = peer.GetChildren();
            foreach (AutomationPeer childPeer in children)
            {
                if (childPeer is TextBlockAutomationPeer)
                {
                    textRect = childPeer.GetBoundingRectangle();
                    textRect = new System.Windows.Rect(nodeItem.PointFromScreen(
                        textRect.Location),
                        textRect.Size);
                    break;
                }
                else if (imageRect == System.Windows.Rect.Empty &&
                    childPeer is ImageAutomationPeer)
                {
                    imageRect = childPeer.GetBoundingRectangle();
                    imageRect = new System.Windows.Rect(nodeItem.PointFromScreen(
                        imageRect.Location),
                        imageRect.Size);
                }
            }
            if (textRect != System.Windows.Rect.Empty)
            {
                nodeItemBounds = textRect;
            }
            else if (imageRect != System.Windows.Rect.Empty)
            {
                nodeItemBounds = imageRect;
            }
            return nodeItemBounds;
        }

        /// <summary>
        /// Uses the rectangle that the lookup found. When it is empty, the clickable rectangle of
        /// the found TreeViewItem is used, and failing that, this item's.
        /// </summary>
        protected override System.Windows.Rect GetSubitemRect(
            WpfSubitemInfo subitemInfo)
        {
            System.Windows.Rect subitemRect =
                subitemInfo.GetSubitemRect();
            if (subitemRect == System.Windows.Rect.Empty)
            {
                System.Windows.UIElement uiElement = subitemInfo.GetUIElement();
                if (uiElement is TreeViewItem)
                {
                    subitemRect =
                        GetClickableRect((TreeViewItem)uiElement);
                }
                else
                {
                    subitemRect =
                        GetClickableRect(myTreeViewItemObject);
                }
            }
            return subitemRect;
        }

        /// <summary>
        /// A Header subitem must wrap Text or Image, and anything else throws. A valid Header is
        /// looked up in this item's header and its result is returned.
        /// </summary>
        protected override WpfSubitemInfo FindSubitem(Script.Subitem subitem)
        {
            WpfSubitemInfo subitemInfo = null;
            if (subitem is Header)
            {
                Header headerSubitem = (Header)subitem;
                Subitem subcomponent = headerSubitem.GetHeader();
                if (subcomponent is Text ||
                    subcomponent is Script.Image)
                {
                    subitemInfo =
                        FindSubitemInHeader(myTreeViewItemObject, subcomponent);
                }
                else
                {
                    throw new UnsupportedSubitemException(subitem);
                }
            }
            else if (subitem is Text ||
                    subitem is Script.Image)
            {
                // A bare Text, Image or Index names a child of this item, not this item's header,
                // so it is resolved as a one-step path.
                subitemInfo =
                    findSubitemInfoForPath(new List(subitem));
            }
            else if (subitem is Index)
            {
                subitemInfo =
                    findSubitemInfoForPath(new List(subitem));
            }
            else if (subitem is List)
            {
                subitemInfo =
                    findSubitemInfoForPath((List)subitem);
            }
            else
            {
                throw new UnsupportedSubitemException(subitem);
            }
            return subitemInfo;
        }

        /// <summary>
        /// Resolves each path step among the current item's child containers. Text and Image steps
        /// are matched by header, and Index steps by position. The final match's rectangle is
        /// returned in this item's coordinates, and this item is the UI element. Returns null when
        /// the last step matches nothing or yields an empty rectangle.
        /// </summary>
        private WpfSubitemInfo findSubitemInfoForPath(List subitem)
        {
            TreeViewItem currTreeViewItem = myTreeViewItemObject;
            System.Windows.Point pt;
            // A collapsed starting item has no child containers that can be clicked, so control
            // switches to a runnable that clicks its expander and then reports the subitem as not
            // found.
            if (!currTreeViewItem.IsExpanded)
            {
                pt = getExpanderClickablePoint(currTreeViewItem);
                throw new ChannelSwitchException(
                    new SubItemNotFoundRunnable(subitem, pt));
            }

            List subitemList = subitem;
            for (int i = 0; i < subitemList.GetSubitemCount(); i++)
            {
                Subitem currentSubitem = subitemList.GetSubitem(i);

                TreeViewItem nextLevelTreeViewItem = null;
                BuildImmediateTree(currTreeViewItem);
                ArrayList itemContainers = GetItemContainers(currTreeViewItem);

                if (currentSubitem is Text ||
                    currentSubitem is Script.Image)
                {
                    for (int k = 0; k < itemContainers.Count; k++)
                    {
                        WpfSubitemInfo subitemInfo = FindSubitemInHeader(
                            (TreeViewItem)itemContainers[k], currentSubitem);
                        if (subitemInfo != null && subitemInfo.GetUIElement() != null)
                        {
                            nextLevelTreeViewItem = (TreeViewItem)itemContainers[k];
                            break;
                        }
                    }
                }
                else if (currentSubitem is Index)
                {
                    Index indexSubitem = (Index)currentSubitem;
                    // Indexes are zero-based, so with 3 containers Index(3) or higher throws.
                    if (itemContainers.Count <= indexSubitem.GetIndex())
                    {
                        throw new UnsupportedSubitemException("Index value greater than children count");
                    }
                    nextLevelTreeViewItem = (TreeViewItem)itemContainers[indexSubitem.GetIndex()];
                }
                else
                {
                    throw new UnsupportedSubitemException("Subitem not supported " +
                        currentSubitem);
                }

                if (nextLevelTreeViewItem != null)
                {
                    if (i == subitemList.GetSubitemCount() - 1)
                    {
                        // On the last step, an Index uses the item's clickable rectangle. Text and
                        // Image use the matched header part, falling back to the clickable
                        // rectangle when it is empty.
                        System.Windows.Rect subitemRect = System.Windows.Rect.Empty;
                        if (currentSubitem is Index)
                        {
                            subitemRect = GetClickableRect(nextLevelTreeViewItem);
                        }
                        else
                        {
                            WpfSubitemInfo info =
                                FindSubitemInHeader(nextLevelTreeViewItem, currentSubitem);
                            subitemRect = info.GetSubitemRect();
                            if (subitemRect == System.Windows.Rect.Empty)
                            {
                                subitemRect = GetClickableRect(nextLevelTreeViewItem);
                            }
                        }
                        if (subitemRect != System.Windows.Rect.Empty)
                        {
                            // The rectangle is in the target item's local coordinates and is
                            // transformed into this item's coordinate space, because the result
                            // names this item as its element.
                            GeneralTransform ct =
                            nextLevelTreeViewItem.TransformToVisual(myTreeViewItemObject);
                            System.Windows.Rect resultRect = ct.TransformBounds(subitemRect);
                            WpfSubitemInfo result = new WpfSubitemInfo();
                            result.SetSubitemRect(resultRect);
                            result.SetUIElement(myTreeViewItemObject);
                            return result;
                        }
                    }
                    else
                    {
                        // An intermediate level that is collapsed stops the walk. The runnable
                        // carries the whole path, not just the remaining steps.
                        if (!nextLevelTreeViewItem.IsExpanded)
                        {
                            pt = getExpanderClickablePoint(nextLevelTreeViewItem);
                            throw new ChannelSwitchException(
                                new SubItemNotFoundRunnable(subitemList, pt));
                        }
                        else
                        {
                            currTreeViewItem = nextLevelTreeViewItem;
                            nextLevelTreeViewItem = null;
                            continue;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the clickable point, in screen coordinates, of the first child ToggleButton with
        /// automation id "Expander". When there is none, it returns the default point (0,0).
        /// </summary>
        private System.Windows.Point getExpanderClickablePoint(
            System.Windows.Controls.TreeViewItem nodeItem)
        {
            System.Windows.Point clickablePt=new System.Windows.Point();
            TreeViewItemAutomationPeer peer = new TreeViewItemAutomationPeer(nodeItem);
            System.Collections.Generic.List<AutomationPeer> children = peer.GetChildren();
            foreach (AutomationPeer childPeer in children)
            {
                if (childPeer is ToggleButtonAutomationPeer)
                {
                    ToggleButtonAutomationPeer tbPeer =
                        (ToggleButtonAutomationPeer)childPeer;
                    if (tbPeer.GetAutomationId().Equals("Expander"))
                    {
                        clickablePt = tbPeer.GetClickablePoint();
                        break;
                    }
                }
            }
            return clickablePt;
        }


        /// <summary>
        /// Searches only this item's own header peers, not its children. The Index carried by the
        /// Text or Image picks the nth exact match: Text "Item" with index 1 skips the first "Item"
        /// TextBlock and takes the second. When nothing matches, or the control is not a
        /// TreeViewItem, or it has no header, the info comes back with no element, which callers
        /// test through GetUIElement.
        /// </summary>
        protected override WpfSubitemInfo FindSubitemInHeaderUsingPeers(System.Windows.Controls.HeaderedItemsControl hdrItmsCtrl,
            Subitem subitem)            
        {
            WpfSubitemInfo subitemInfo = new WpfSubitemInfo();
            if (!(hdrItmsCtrl is TreeViewItem))
                return subitemInfo;
            TreeViewItem treeViewItem = (TreeViewItem)hdrItmsCtrl;
            if (treeViewItem.HasHeader)
            {
                string subitemToSearch = string.Empty;
                int index = 0;
                if (subitem is Text)
                {
                    subitemToSearch = ((Text)subitem).GetText();
                    index = ((Text)subitem).GetIndex();
                    TreeViewItemAutomationPeer peer = new TreeViewItemAutomationPeer(treeViewItem);
                    System.Collections.Generic.List<AutomationPeer> children = peer.GetChildren();
                    foreach (AutomationPeer childPeer in children)
                    {
                        if (childPeer is TextBlockAutomationPeer)
                        {
                            string peerText = childPeer.GetName();
                            // The comparison is exact and case-sensitive. The trim is used only to
                            // skip blank peers, and the search text itself is not trimmed.
                            if (peerText != null && peerText.Trim().Length > 0 &&
                               peerText.Equals(subitemToSearch))
                            {
                                if (index == 0)
                                {
                                    // A TextBlock owner is measured relative to the item by
                                    // GetChildRectWRTParent. Any other owner falls back to
                                    // converting the peer's screen bounding rectangle.
                                    if (((TextBlockAutomationPeer)childPeer).Owner is TextBlock)
                                    {
                                        subitemInfo.SetSubitemRect(GetChildRectWRTParent(
                                            ((TextBlockAutomationPeer)childPeer).Owner, treeViewItem));
                                        subitemInfo.SetUIElement(((TextBlockAutomationPeer)childPeer).Owner);
                                    }
                                    else
                                    {
                                        //Owner is not of type TextBlock. We need to get the rectangle from the peer
                                        System.Windows.Rect textRect = childPeer.GetBoundingRectangle();
                                        System.Windows.Point pt = treeViewItem.PointFromScreen(textRect.Location);
                                        subitemInfo.SetUIElement(((TextBlockAutomationPeer)childPeer).Owner);
                                        subitemInfo.SetSubitemRect(new System.Windows.Rect(pt, textRect.Size));
                                    }
                                    break;
                                }
                                // Each earlier match uses up one step of the requested index.
                                index--;
                            }
                        }
                    }
                }
                else if (subitem is Script.Image)
                {
                    subitemToSearch = ((Script.Image)subitem).GetTag();
                    index = ((Script.Image)subitem).GetIndex();
                    TreeViewItemAutomationPeer peer = new TreeViewItemAutomationPeer(treeViewItem);
                    System.Collections.Generic.List<AutomationPeer> children = peer.GetChildren();
                    foreach (AutomationPeer childPeer in children)
                    {
                        if (childPeer is ImageAutomationPeer)
                        {
                            System.Windows.UIElement owner = ((ImageAutomationPeer)childPeer).Owner;
                            if (owner is System.Windows.Controls.Image)
                            {
                                string tag = GetTagForImage((System.Windows.Controls.Image)owner);
                                // Tags come from GetTagForImage and are compared exactly.
                                if (subitemToSearch.Equals(tag))
                                {
                                    if (index == 0)
                                    {
                                        subitemInfo.SetSubitemRect(GetChildRectWRTParent(owner, hdrItmsCtrl));
                                        subitemInfo.SetUIElement(owner);
                                        break;
                                    }
                                    index--;
                                }
                            }
                        }
                    }
                }
            }
            return subitemInfo;
        }

        /// <summary>
        /// When the item is hidden, the ancestor chain is climbed up to the first visible ancestor.
        /// Every collapsed ancestor on the way is collected, including that visible one. Insertion
        /// at position 0 puts the outermost first, because an inner expander is only on screen
        /// after its outer level opens. For example, with a visible but collapsed Root above a
        /// collapsed A above this item, Root's expander is clicked and then A's. The returned value
        /// is the base result, computed before any of these clicks.
        /// </summary>
        protected override bool GetObjectReadyForAction()
        {
            bool retval = base.GetObjectReadyForAction();
            if (!myTreeViewItemObject.IsVisible)
            {
                //We need to make all the parents visible
                ArrayList parents = new ArrayList();
                ItemsControl parent = getParent(myTreeViewItemObject);
                while (parent != null && !(parent is TreeView))
                {
                    if (parent.IsVisible)
                    {
                        // getParent returns only a TreeView or a TreeViewItem, and the loop
                        // excludes TreeView, so this cast holds.
                        if (!((TreeViewItem)parent).IsExpanded)
                        {
                            parents.Insert(0, parent);
                        }
                        break;
                    }
                    else if (!((TreeViewItem)parent).IsExpanded)
                    {
                        parents.Insert(0, parent);
                    }
                    parent = getParent(parent);
                }
                for (int index = 0; index < parents.Count; index++)
                {
                    // Each expander point is read only after the previous click, since the earlier
                    // expansion can move the later expanders.
                    System.Windows.Point pt = getExpanderClickablePoint((TreeViewItem)parents[index]);
                    Screen.Get().Click(Script.MouseModifiers.Left(),
                        WpfConverter.GetNetPoint(pt));
                    // Leaves a short pause after each click before the next expander point is
                    // looked up.
                    Thread.Sleep(10);
                }
            }
            return retval;
        }

    }

    /// <summary>
    /// Carried by a ChannelSwitchException when a path runs through a collapsed item. Send clicks
    /// the left button at the stored point and then always throws SubitemNotFoundException for the
    /// stored subitem, so the caller still gets a not-found failure after the expander has been
    /// clicked.
    /// </summary>
    public class SubItemNotFoundRunnable : ChannelRunnable
    {
        private Subitem subitem;
        //Clickable pt is any pt from where the mouse
        //can be moved to the selectable item
        private System.Drawing.Point clickablePt;

        public SubItemNotFoundRunnable(Subitem subitem, System.Windows.Point clickablePt)
        {
            this.subitem = subitem;
            // The WPF point is converted to a System.Drawing point once, here, because
            // Screen.Click takes that type.
            this.clickablePt = WpfConverter.GetNetPoint(clickablePt);
        }

        public override object Send()
        {
            Screen.Get().Click(Script.MouseModifiers.Left(), this.clickablePt);
            throw new SubitemNotFoundException(subitem);
        }
    }
}
