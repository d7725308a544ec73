/*
 * Turns a WPF MenuItem into the path that a recorded click uses, and into menu hierarchy data. The
 * path is built by climbing the item's parents and collecting header texts or positions, then
 * reversing them. GetActionArgs marks the resulting method spec as belonging to another proxy.
 * GetTestObjectForMethodSpec then resolves that proxy by walking the logical tree to the nearest
 * Menu or ContextMenu. Header text always passes through the GetTextContent override, which
 * removes the first underscore, so both paths and tree nodes show labels without the mnemonic
 * marker.
 */
namespace Rational.Test.Ft.Domain.Net.Wpf
{
    using Rational.Test.Ft.Domain;
    using Rational.Test.Ft.Vp;
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Automation.Provider;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using Rational.Test.Ft;
    using Rational.Test.Ft.Vp.Impl;
    using Rational.Test.Ft.Util;
    using System.Collections.Generic;
    using Rational.Test.Ft.Script;
    using Point = System.Windows.Point;

    /// <summary>
    /// Proxy for a single WPF MenuItem. A click on it is recorded against the enclosing menu as a
    /// path of labels or positions.
    /// </summary>
    [ThreadingModel(ThreadingModel.STA)]
    public class MenuItemProxy : HeaderedItemsControlProxy
    {
        /// <summary>
        /// Typed view of theTestObject, set once by the constructor. Every member reads the menu
        /// item through this field.
        /// </summary>
        private MenuItem myMenuItemObject;
        /// <summary>
        /// Separator between the steps of a menu path.
        /// </summary>
        protected const string PATH_SEPARATOR = "->";

        public MenuItemProxy(NetTestDomainImplementation domain, Rational.Test.Ft.Domain.IChannel channel, object theTestObject)
            : base(domain, channel, theTestObject)
        {
            this.myMenuItemObject = (MenuItem)theTestObject;
        }

        /// <summary>
        /// Only a MenuBase or MenuItem counts as a parent. An item hosted anywhere else yields
        /// null.
        /// </summary>
        protected virtual ProxyTestObject GetParentMenu()
        {
            // An item inside a submenu has its owning MenuItem here, so GetParent and
            // GetTopMappableParent climb one menu level at a time.
            DependencyObject parent = this.myMenuItemObject.Parent;
            ProxyTestObject parentMenu = null;
            if (parent is MenuBase || parent is MenuItem)
            {
                parentMenu = domain.GetProxy(parent, channel);
            }

            return parentMenu;
        }

        public override ProxyTestObject GetParent()
        {
            return this.GetParentMenu();
        }

        public String GetText()
        {
            // This goes through this class's GetTextContent override, so a header of "_Open" comes
            // back as "Open".
            String s = this.GetTextContent(this.myMenuItemObject.Header);
            return s;
        }

        public virtual ProxyTestObject[] GetMenuChildrenArray()
        {
            ItemCollection items = null;
            // An item without sub-items returns null rather than an empty array. Callers check for
            // both.
            if (this.myMenuItemObject.HasItems)
            {
                items = this.myMenuItemObject.Items;
                int numItems;
                if (items != null && (numItems = items.Count) > 0)
                {
                    ProxyTestObject[] children = new ProxyTestObject[numItems];
                    for (int ctr = 0; ctr < numItems; ctr++)
                    {
                        debug.Debug("item[" + ctr + "] is: " + items[ctr]);
                        // Each entry is resolved by the domain whatever its type. GetRootNodes and
                        // GetNode keep only the entries that come back as MenuItemProxy.
                        children[ctr] = domain.GetProxy(items[ctr], channel);
                    }

                    return children;
                }
            }

            return null;
        }

        /// <summary>
        /// Mapping is passed on to the containing menu. Returns null when the item has no menu
        /// parent.
        /// </summary>
        public override ProxyTestObject GetTopMappableParent()
        {
            ProxyTestObject parent = this.GetParentMenu();
            if (parent != null)
            {
                // Each menu level delegates further up in turn, so the result is whatever the
                // outermost mappable menu reports.
                parent = parent.GetTopMappableParent();
            }

            return parent;
        }

        public override Hashtable GetTestDataTypes()
        {
            Hashtable dataTypes = base.GetTestDataTypes();
            // The menu hierarchy type is added on top of every type the base class offers.
            dataTypes.Add(TESTDATA_MENU_HIERARCHY, TESTDATA_MENU_HIERARCHY_DESCRIPTION);
            return dataTypes;
        }

        public override Rational.Test.Ft.Vp.ITestData GetTestData(String testDataType)
        {
            Rational.Test.Ft.Vp.ITestData data = null;
            if (testDataType == TESTDATA_MENU_HIERARCHY)
            {
                // The tree is rebuilt from the item's current sub-items on each call.
                data = new TestDataTree(GetRootNodes());

            }
            else
                data = base.GetTestData(testDataType);
            return data;
        }

        /// <summary>
        /// Unlike the menu version, this result has a single root: this item, with its sub-items
        /// beneath it.
        /// </summary>
        protected virtual Rational.Test.Ft.Vp.ITestDataTreeNodes GetRootNodes()
        {
            ArrayList nodes = new ArrayList(80);
            Rational.Test.Ft.Domain.ProxyTestObject[] childMenus = GetMenuChildrenArray();
            Rational.Test.Ft.Domain.ProxyTestObject thisItem = domain.GetProxy(myMenuItemObject, channel);
            // The item's text is read through the domain's proxy for this same item.
            Rational.Test.Ft.Vp.ITestDataTreeNode menuData = new TestDataTreeNode(new TestDataMenu(((MenuItemProxy)thisItem).GetText()));

            // A leaf item gives a single node with no children.
            if (childMenus == null || childMenus.Length == 0)
            {
                return new TestDataTreeNodes(menuData);
            }

            int children = default(System.Int32);
            for (children = 0; children < childMenus.Length; children++)
            {
                // Children whose proxies are not MenuItemProxy are left out, so the node list can
                // be shorter than childMenus.
                if (childMenus[children] is MenuItemProxy)
                {
                    nodes.Add(GetNode((MenuItemProxy)childMenus[children], menuData));
                }
            }

            // The nodes are copied into a typed array because SetChildren takes
            // ITestDataTreeNode[].
            Rational.Test.Ft.Vp.ITestDataTreeNode[] tmpNodes = new TestDataTreeNode[nodes.Count];
            for (children = 0; children < tmpNodes.Length; children++)
            {
                tmpNodes[children] = (Rational.Test.Ft.Vp.ITestDataTreeNode)nodes[children];
            }

            menuData.SetChildren(tmpNodes);
            return new TestDataTreeNodes(menuData);
        }

        /// <summary>
        /// Builds the node depth-first. Each sub-item's node is completed, with all of its own
        /// descendants, before the next sibling is visited.
        /// </summary>
        protected Rational.Test.Ft.Vp.ITestDataTreeNode GetNode(MenuItemProxy item, Rational.Test.Ft.Vp.ITestDataTreeNode parent)
        {
            TestDataMenu menu = new TestDataMenu(item.GetText());

            Rational.Test.Ft.Vp.ITestDataTreeNode menuData = new TestDataTreeNode(menu);
            ArrayList children = new ArrayList(20);

            Rational.Test.Ft.Domain.ProxyTestObject[] childMenus = item.GetMenuChildrenArray();
            if (childMenus != null)
            {
                for (int ctr = 0; ctr < childMenus.Length; ctr++)
                {
                    if (childMenus[ctr] is MenuItemProxy)
                    {
                        children.Add(GetNode((MenuItemProxy)childMenus[ctr], menuData));
                    }
                }
            }

            int count = children.Count;

            // A leaf gets no SetChildren call at all, rather than an empty array.
            if (count > 0)
            {
                Rational.Test.Ft.Vp.ITestDataTreeNode[] childrenData;
                childrenData = new TestDataTreeNode[count];
                for (int ctr = 0; ctr < count; ctr++)
                {
                    childrenData[ctr] = (Rational.Test.Ft.Vp.ITestDataTreeNode)children[ctr];
                }

                menuData.SetChildren(childrenData);
            }

            return menuData;
        }

        ///////////////////////////////////////////////////////////////////////////////////////////////////
        //
        //
        //  Mouse actions
        //
        //
        ///////////////////////////////////////////////////////////////////////////////////////////////////

        public override void ProcessMouseEvent(IMouseActionInfo action)
        {
            if (Rational.Test.Ft.Util.FtDebug.DEBUG) debug.Verbose("Process Mouse Event: event=" + action.GetEventState());
            // A press is processed only for a single click. A release is processed unless it is a
            // plain single click with no drag.
            currentMethod = null;

            switch (action.GetEventState())
            {
                case 1:
                    if (action.GetClickCount() == 1)
                    {
                        this.ProcessPreDownMouseEvent(action);
                    }
                    break;

                case 2:
                    if (!((action.GetClickCount() == 1) && !action.IsDrag()))
                    {
                        this.ProcessPreUpMouseEvent(action);
                    }
                    break;

                case 8:
                    // A hover is processed whatever the click count or drag state.
                    this.ProcessHoverMouseEvent(action);
                    break;

                default:
                    // Every other event state is ignored, and currentMethod stays null.
                    break;
            }
        }

        protected override System.Collections.ArrayList GetActionArgs(System.Drawing.Point pt)
        {
            System.Collections.ArrayList args = new System.Collections.ArrayList();
            // The point is converted to WPF coordinates, but GetSubitemAtPoint does not use it, so
            // every click on this item records the same path.
            Rational.Test.Ft.Script.Subitem subitem = GetSubitemAtPoint(WpfConverter.GetWpfPoint(pt));
            // Marks the method spec as belonging to another proxy, the enclosing menu chosen by
            // GetTestObjectForMethodSpec.
            methodSpecBelongToOtherProxy = true;
            // The list always holds exactly one entry. That entry is null only when there is no
            // menu item.
            args.Add(subitem);
            return args;
        }

        /// <summary>
        /// The point is ignored. The subitem is always the full path of this item.
        /// </summary>
        protected override Subitem GetSubitemAtPoint(Point screenPt)
        {
            Subitem subitem = null;

            if (myMenuItemObject != null)
            {
                subitem = GetPathSubItemForMenuItem(myMenuItemObject);
            }

            return subitem;
        }

        protected override string GetTextContent(object element)
        {
            string s = base.GetTextContent(element);
            // GetMnemonicIndex returns one past the underscore's position. For "Save _As", IndexOf
            // gives 5, the method returns 6, and Remove(5, 1) gives "Save As". Only the first
            // underscore is removed, so "A__B" becomes "A_B".
            int mnemonicIndex = this.GetMnemonicIndex(s);
            if (mnemonicIndex > 0)
            {
                s = s.Remove(mnemonicIndex - 1, 1);
            }

            return s;
        }

        private int GetMnemonicIndex(string str)
        {
            int mnemonicIndex = -1;
            // An empty string returns -1 and a string with no underscore returns 0. The caller
            // treats both as having no mnemonic.
            if (String.Empty.Equals(str) == false)
            {
                mnemonicIndex = str.IndexOf("_") + 1;
            }

            return mnemonicIndex;
        }

        ///////////////////////////////////////////////////////////////////////////////////////////////////
        //
        //
        //  Helper methods
        //
        //
        ///////////////////////////////////////////////////////////////////////////////////////////////////

        protected virtual Subitem GetPathSubItemForMenuItem(MenuItem menuItem)
        {
            // Steps are gathered from the clicked item upward, so subList is leaf first.
            List subList = new List();
            MenuItem curItem = menuItem;
            MenuBase topLevelMenu = null;

            string itemHeader = null;
            int index = -1;
            while (curItem != null)
            {
                itemHeader = GetTextContent(curItem.Header);

                // Header text takes priority. A position is recorded only when the header text is
                // null or empty.
                if (itemHeader != null && itemHeader != "")
                {
                    subList.Append(new Text(itemHeader));
                }
                else if (curItem.Parent != null && curItem.Parent is ItemsControl)
                {
                    // The position is the item's index among the containers generated by its
                    // parent, counting every item, including ones that have text.
                    index = ((ItemsControl)curItem.Parent).ItemContainerGenerator.IndexFromContainer(curItem);
                    if (index > -1)
                    {
                        subList.Append(new Index(index));
                    }
                    else
                    {
                        // In this case the level adds nothing, so the path has one step fewer than
                        // the menu depth.
                        debug.Error("May be some issue in Menu ItemsContainerGenerator code. Not able to get IndexFromContainer value for child menuitem.");
                    }
                }

                // The climb stops at a null parent, at a MenuBase, or at any parent that is not a
                // MenuItem.
                if (curItem.Parent == null)
                {
                    if (FtDebug.DEBUG)
                    {
                        debug.warning("Menuitem - " + curItem.GetType() + " has NULL Parent, breaking out now ");
                    }
                    break;
                }
                else if (curItem.Parent is MenuItem)
                {
                    // Moving to the parent MenuItem repeats the header or position lookup one
                    // level higher.
                    curItem = (MenuItem)curItem.Parent;
                }
                else if (curItem.Parent is MenuBase)
                {
                    topLevelMenu = (MenuBase)curItem.Parent;
                    break;
                }
                else
                {
                    break;
                }
            }

            List list = new List();
            int n = subList.GetSubitemCount();
            // The list is reversed so the path reads top-down. Clicking "Doc" under "Recent" under
            // "File" gives subList [Doc, Recent, File] and returns [File, Recent, Doc].
            for (int ctr = n - 1; ctr >= 0; ctr--)
            {
                list.Append(subList.GetSubitem(ctr));
            }

            return list;
        }

        /// <summary>
        /// Walks the logical tree up to the nearest Menu or ContextMenu. That control's proxy is
        /// given the recorded action.
        /// </summary>
        protected override Rational.Test.Ft.Domain.ProxyTestObject GetTestObjectForMethodSpec()
        {
            DependencyObject curObject = myMenuItemObject;
            if (curObject is ToolBar)
            {
                return domain.GetProxy(curObject, channel);
            }
            else
            {
                // The first step uses the item's Parent property. Later steps use
                // LogicalTreeHelper, so the walk can pass through parents that are not menu items.
                DependencyObject parent = myMenuItemObject.Parent;
                while (parent != null)
                {
                    if (parent is System.Windows.Controls.Menu || parent is System.Windows.Controls.ContextMenu )
                    {
                        curObject = parent;
                        break;
                    }
                    parent = System.Windows.LogicalTreeHelper.GetParent(parent);
                }

                // After the break, parent holds the Menu or ContextMenu. If the walk reaches the
                // top without finding one, parent is null and null is what gets passed to
                // GetProxy.
                return domain.GetProxy(parent, channel);
            }
        }
    }

}	
