/*
 * Exposes a WPF MenuBase control to the test framework as a proxy with the role "Menu". It adds a
 * menu-hierarchy test data type and a way to locate menu items from a subitem path. For the
 * hierarchy, GetMenuChildrenArray turns the control's items into proxies through the domain, and
 * GetRootNodes and the recursive GetNode keep only MenuItemProxy children and build a TestDataTree
 * from their text. For lookup, FindSubitem walks a path level by level with FindMenuItem, starting
 * at the menu itself and descending into each matched item, and returns a small rectangle around
 * the last item's clickable text point. Text comparisons go through GetTextContent, which drops
 * the first underscore so access-key markers do not affect matching.
 */
namespace Rational.Test.Ft.Domain.Net.Wpf
{
    using Rational.Test.Ft.Domain;
    using Rational.Test.Ft.Vp;
    using Rational.Test.Ft.Vp.Impl;
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Automation.Provider;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using Rational.Test.Ft;
    using Rational.Test.Ft.Util;
    using System.Collections.Generic;
    using Rational.Test.Ft.Script;
    using Point = System.Windows.Point;

    [ThreadingModel(ThreadingModel.STA)]
    public class MenuBaseProxy : ItemsControlProxy
    {
        /// <summary>
        /// The wrapped control, cast once in the constructor, so constructing the proxy throws
        /// InvalidCastException if the test object is not a MenuBase.
        /// </summary>
        private MenuBase myMenuBaseObject;

        public MenuBaseProxy(NetTestDomainImplementation domain, Rational.Test.Ft.Domain.IChannel channel, object theTestObject)
            : base(domain, channel, theTestObject)
        {
            this.myMenuBaseObject = (MenuBase)theTestObject;
        }

        public override string GetRole()
        {
            return "Menu";
        }

        public override Hashtable GetTestDataTypes()
        {
            Hashtable dataTypes = base.GetTestDataTypes();
            // Hashtable.Add throws ArgumentException if the base table already holds this key.
            dataTypes.Add(TESTDATA_MENU_HIERARCHY, TESTDATA_MENU_HIERARCHY_DESCRIPTION);
            return dataTypes;
        }

        public override ITestData GetTestData(string testDataType)
        {
            ITestData data = null;
            // Only the hierarchy type is built here; every other type is delegated to the base
            // proxy.
            if (testDataType == TESTDATA_MENU_HIERARCHY)
            {
                data = new TestDataTree(GetRootNodes());

            }
            else
                data = base.GetTestData(testDataType);
            return data;
        }

        /// <summary>
        /// Builds the top level of the hierarchy; children that are not MenuItemProxy are skipped,
        /// and a menu with no items yields an empty node collection rather than null.
        /// </summary>
        protected virtual ITestDataTreeNodes GetRootNodes()
        {
            ArrayList nodes = new ArrayList(80);
            ProxyTestObject[] childMenus = GetMenuChildrenArray();
            if (childMenus == null || childMenus.Length == 0)
            {
                return (new TestDataTreeNodes());
            }

            for (int ctr = 0; ctr < childMenus.Length; ctr++)
            {
                if (childMenus[ctr] is MenuItemProxy)
                {
                    nodes.Add(this.GetNode((MenuItemProxy)childMenus[ctr], null));
                }

            }

            // Copies the untyped ArrayList into a typed node array for the array constructor of
            // TestDataTreeNodes.
            ITestDataTreeNode[] children = new TestDataTreeNode[nodes.Count];
            for (int ctr = 0; ctr < children.Length; ctr++)
            {
                children[ctr] = (ITestDataTreeNode)nodes[ctr];
            }
            return new TestDataTreeNodes(children);
        }

        /// <summary>
        /// Creates a node labelled with the item's text and recurses depth-first into its child
        /// menu items, so the tree mirrors the nesting; for File &gt; Open the File node gets one
        /// child, Open.
        /// </summary>
        protected ITestDataTreeNode GetNode(MenuItemProxy item, ITestDataTreeNode parent)
        {
            TestDataMenu menu = new TestDataMenu(item.GetText());

            ITestDataTreeNode menuData = new TestDataTreeNode(menu);
            ArrayList children = new ArrayList(20);

            ProxyTestObject[] childMenus = item.GetMenuChildrenArray();
            if (childMenus != null)
            {
                for (int ctr = 0; ctr < childMenus.Length; ctr++)
                {
                    if (childMenus[ctr] is MenuItemProxy)
                    {
                        children.Add(this.GetNode((MenuItemProxy)childMenus[ctr], menuData));
                    }
                }
            }

            int count = children.Count;

            // Leaf items never have SetChildren called, so they keep the child state a fresh
            // TestDataTreeNode starts with.
            if (count > 0)
            {
                ITestDataTreeNode[] childrenData;
                childrenData = new TestDataTreeNode[count];
                for (int ctr = 0; ctr < count; ctr++)
                {
                    childrenData[ctr] = (ITestDataTreeNode)children[ctr];
                }

                menuData.SetChildren(childrenData);
            }

            return menuData;
        }

        /// <summary>
        /// Returns one proxy per entry in the control's Items, in item order, or null when there
        /// are no items, so callers must check for null as well as for length.
        /// </summary>
        protected virtual ProxyTestObject[] GetMenuChildrenArray()
        {
            ItemCollection items = null;
            if (this.myMenuBaseObject.HasItems)
            {
                items = this.myMenuBaseObject.Items;
                int numItems;
                if (items != null && (numItems = items.Count) > 0)
                {
                    ProxyTestObject[] children = new ProxyTestObject[numItems];
                    for (int ctr = 0; ctr < numItems; ctr++)
                    {
                        debug.Debug("item[" + ctr + "] is: " + items[ctr]);
                        children[ctr] = domain.GetProxy(items[ctr], channel);
                    }

                    return children;
                }
            }

            return null;
        }

        /// <summary>
        /// A List subitem is a path of Text or Index steps; a step that matches nothing, an empty
        /// path or any other subitem type ends in UnsupportedSubitemException, while a negative
        /// count returns null.
        /// </summary>
        protected override WpfSubitemInfo FindSubitem(Subitem subitem)
        {
            Rectangle subRect = Rectangle.Empty;

            MenuItem curMenuObject = null;
            WpfSubitemInfo info = new WpfSubitemInfo();

            if (subitem is List)
            {
                List list = (List)subitem;
                int numSubitems = list.GetSubitemCount();
                if (numSubitems < 0)
                    return null;

                Subitem[] subitems = list.GetSubitems();
                {
                    ItemsControl parent;
                    for (int ctr = 0; ctr < numSubitems; ctr++)
                    {
                        Subitem subitem1 = subitems[ctr];
                        // The first step is searched in this menu, and each later step in the item
                        // matched by the previous step.
                        if (ctr == 0)
                        {
                            parent = myMenuBaseObject;
                        }
                        else
                        {
                            parent = curMenuObject;
                        }

                        curMenuObject = FindMenuItem(subitem1, parent);
                        if (curMenuObject == null)
                        {
                            break;
                        }

                        // For the last step the result is a 2x2 rectangle centered on the item's
                        // text point; a point that maps to (40, 12) gives corners (39, 11) and
                        // (41, 13).
                        if (ctr == numSubitems - 1)
                        {
                            ItemsControlProxy parentProxy = (ItemsControlProxy)domain.GetProxy(parent, channel);
                            Point pt = getTextClickablePoint(curMenuObject);
                            // The automation point is in screen space, so it is mapped into
                            // the menu element's coordinates before the rectangle is built.
                            Point ptInCorrectVirtualScreen = ((UIElement)theTestObject).PointFromScreen(pt);

                            info.SetSubitemRect(new Rect(new Point(ptInCorrectVirtualScreen.X - 1, ptInCorrectVirtualScreen.Y - 1), new Point(ptInCorrectVirtualScreen.X + 1, ptInCorrectVirtualScreen.Y + 1)));
                            return info;
                        }
                        else
                        {
                            // An intermediate item whose submenu is closed cannot be descended
                            // into, so a ChannelSwitchException carrying the original subitem and
                            // that item's clickable point is thrown instead.
                            if (curMenuObject.IsSubmenuOpen == false)
                            {
                                Point pt = getTextClickablePoint(curMenuObject);
                                throw new ChannelSwitchException(new SubItemNotFoundRunnable(subitem,pt));
                            }
                        }
                    }
                }

            }
            else if (subitem is Text || subitem is Index)
            {
                // A single Text or Index step is wrapped as a one-step List and handled by the
                // path walk above.
                return FindSubitem(new List(subitem));
            }

            throw new UnsupportedSubitemException(subitem);
        }

        /// <summary>
        /// Asks a MenuItemAutomationPeer for the item's clickable point, which UI Automation
        /// reports in screen coordinates.
        /// </summary>
        private Point getTextClickablePoint(MenuItem nodeItem)
        {
            Point clickablePoint = new Point();
            MenuItemAutomationPeer menuAP = new MenuItemAutomationPeer(nodeItem);
            clickablePoint = menuAP.GetClickablePoint();
            return clickablePoint;
        }

        protected override string GetTextContent(object element)
        {
            string s = base.GetTextContent(element);
            // GetMnemonicIndex returns the underscore position plus one, so zero means no
            // underscore; for "_File" it returns 1, and removing the character at 0 gives "File".
            // Only the first underscore is removed.
            int mnemonicIndex = this.GetMnemonicIndex(s);
            if (mnemonicIndex > 0)
            {
                s = s.Remove(mnemonicIndex - 1, 1);
            }

            return s;
        }

        /// <summary>
        /// Returns -1 for an empty string, 0 when there is no underscore, and otherwise the
        /// one-based position of the first underscore.
        /// </summary>
        private int GetMnemonicIndex(string str)
        {
            int mnemonicIndex = -1;
            if (String.Empty.Equals(str) == false)
            {
                mnemonicIndex = str.IndexOf("_") + 1;
            }

            return mnemonicIndex;
        }

        /// <summary>
        /// For a Text step, returns the first MenuItem under parent whose header text, with its
        /// first underscore removed, equals the step's text; for an Index step, returns the item at
        /// that position; otherwise, or when no text matches, returns null.
        /// </summary>
        protected MenuItem FindMenuItem(Subitem subitem, ItemsControl parent)
        {
            MenuItem curMenuObject = null;

            ItemCollection items = null;

            items = parent.Items;

            if (parent != null)
            {
                if (subitem is Text)
                {
                    string name = ((Text)subitem).GetText();
                    for (int itemCtr = 0; itemCtr < items.Count; itemCtr++)
                    {
                        if (items[itemCtr] is MenuItem)
                        {
                            MenuItem theItem = (MenuItem)items[itemCtr];
                            if ((name.Equals(this.GetTextContent(theItem.Header))) == true)
                            {
                                curMenuObject = theItem;
                                break;
                            }
                        }
                    }
                }
                else if (subitem is Index)
                {
                    // The entry at the index is cast directly, so an out-of-range index or a
                    // non-MenuItem entry there throws instead of returning null.
                    curMenuObject = (MenuItem)items[((Index)subitem).GetIndex()];
                }
            }

            return curMenuObject;
        }
    }
}
