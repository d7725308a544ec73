/*
 * Turns a tree item found through UI Automation into a recordable proxy, so that actions on it are
 * recorded against the enclosing tree. The target is the tree, and the arguments are a path of
 * header-text subitems. A mouse press on an item's expander button is recorded as a setState
 * expand or collapse call. That call takes its direction from the button's current toggle state.
 * Otherwise recording falls through to the base class, with getTreeViewParent and GetActionArgs
 * supplying the target and the path. For tree-hierarchy test data, the item builds one node that
 * holds its expanded descendants, and the tree proxy merges these nodes.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows;
using System.Windows.Automation;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Action = Rational.Test.Ft.Script.Action;
using Point = System.Drawing.Point;

namespace Rational.Test.Ft.Domain.UIA
{
	/// <summary>
	/// TreeItems are the internal items in TreeViews
	/// </summary>
	public class TreeViewItemProxy : HeaderedItemsControlProxy
	{
		/// <summary>
		/// The same element as the one passed to the base constructor, kept typed as an
		/// AutomationElement for the test-data walk.
		/// </summary>
		private AutomationElement myTreeViewItemObject;

        public TreeViewItemProxy(UIATestDomainImplementation domain, object theTestObject) : base(domain, theTestObject)
		{    
      myTreeViewItemObject = (AutomationElement)theTestObject;
		}                                                  
    
    /// <summary>
    /// Recorded methods are attributed to the nearest tree ancestor's proxy rather than to the
    /// item. If no ancestor is found, this returns null.
    /// </summary>
    protected override ProxyTestObject GetTestObjectForMethodSpec()
    {
      ProxyTestObject parentObject = null;
      AutomationElement parent = null;
      parent = getTreeViewParent();
      if (parent != null)
      {
        parentObject = domain.GetProxy(parent);
      }
      return parentObject;
    }

    /// <summary>
    /// Walks up parent links until it reaches a Tree-typed element. The walk stops at the desktop
    /// window or at a null parent, and that element or null is returned. So the result is not
    /// always a tree.
    /// </summary>
    private AutomationElement getTreeViewParent()
    {
      debug.Debug(string.Format("GetParent called for ClassName={0}, Name={1}",myTestObject.Current.ClassName, myTestObject.Current.Name));
      // In an XBAP application, a root browser window has no tree parent to look for, and a
      // Silverlight host is treated the same way.
      if (NetInfest.IsXBAPApp())
      {
        if (UIAHelper.IsRootBrowserWindow(myTestObject))
        {
          return null;
        }
      }
      if (UIAHelper.IsSilverlightHost(myTestObject))
      {
        return null;
      }

      AutomationElement parent = UIAHelper.GetParent(myTestObject);
      // Each iteration costs one UI Automation parent lookup. Deep trees therefore mean one call
      // per level.
      while (parent != null && !UIAHelper.IsDesktopWindow(parent) && !parent.Current.ControlType.Equals(ControlType.Tree))
      {
        parent = UIAHelper.GetParent(parent);
      }
      return parent;
    }

    /// <summary>
    /// Builds the item path from the tree down. The entry under the mouse comes last, and each
    /// ancestor item's header is put in front of it. For example, clicking the header of C under B
    /// under A gives [A, B, C], wrapped in a List. When nothing is found, the result is an empty
    /// List.
    /// </summary>
    protected override ArrayList GetActionArgs(Point pt)
    {
      ArrayList args = new ArrayList();
      ArrayList args2 = new ArrayList();

      //add point level subitem
      Subitem subitem = GetSubitemAtPoint(pt);
      if (subitem != null)
      {
        // Entries are inserted at index 0 throughout, so ancestors found later end up before
        // nearer ones, giving root-first order.
        args2.Insert(0, subitem);
      }

      //add parent subitems
      AutomationElement current = null;
      AutomationElement previous = null;
      current = UIAHelper.GetParent(myTestObject);
      while (current != null && !current.Current.ControlType.Equals(ControlType.Tree))
      {
        previous = current;
        subitem = GetHeaderSubitem(previous);
        args2.Insert(0, subitem);
        current = UIAHelper.GetParent(current);
      }
      // A single-element path is recorded as a bare subitem rather than a one-entry List, so a
      // top-level item yields just its Text.
      if (args2.Count == 1)
      {
        args.Add((Subitem)args2[0]);
        return args;
      }
      Subitem[] subitems = new Subitem[args2.Count];
      args2.CopyTo(subitems);
      args.Add(new List(subitems));
      return args;
    }

    /// <summary>
    /// Hit-tests the screen point. A header element yields its content text, while the expander
    /// button or any other element yields null, so expander clicks add no point-level entry.
    /// </summary>
    protected Subitem GetSubitemAtPoint(Point pt)
    {
      Subitem subitem = null;
      AutomationElement element = AutomationElement.FromPoint(new System.Windows.Point(pt.X,pt.Y));

        if (element.Current.AutomationId.Equals("ExpanderButton"))
        {
            return subitem;
        }
        else  if (element.Current.AutomationId.Equals("Header"))
        {
            subitem = new Text(GetContentData(element));
        }
      return subitem;
    }

    /// <summary>
    /// When the press is on the expander button, this method records a 'SetState' method that expands or collapses the item. 
    /// Otherwise it delegates to the base class.
    /// </summary>
    /// <param name="action">the set of the events since the last mouse action</param>
    protected override void ProcessPreDownMouseEvent(IMouseActionInfo action)
    {
      //grabs the point from the action
      IMouseEventInfo info = action.GetEventInfo(0);
      Point pt = new Point(info.GetX(), info.GetY());

      // The expander branch records setState and returns without calling the base class, so no
      // click is recorded for the same press.
      if (isPointInExpandCollapseRegion(pt))
      {
        ArrayList subitems = new ArrayList();
        int size = action.GetEventCount();
        IMouseEventInfo lastEvent = action.GetEventInfo(size - 1);

        SetRecordCache();

        // **** setting subitems to include parent items up to the top element ***
        AutomationElement current = null;
        AutomationElement previous = null;
        current = UIAHelper.GetParent(myTestObject);

        //add the header item as last item
        Subitem subitem = null;
        ArrayList args = new ArrayList();
        // Unlike GetActionArgs, the item's own header starts the path, because the press is on its
        // expander, not on its header.
        subitem = GetHeaderSubitem(myTestObject);
        args.Insert(0, subitem);

        // Ancestors are prepended up to, but not including, the Tree, as in GetActionArgs.
        while (current != null && !current.Current.ControlType.Equals(ControlType.Tree))
        {
          previous = current;
          subitem = GetHeaderSubitem(previous);
          args.Insert(0, subitem);
          current = UIAHelper.GetParent(current);
        }
        if (args.Count == 1)
        {
          subitems.Add((Subitem)args[0]);
        }
        else
        {
          Subitem[] subitemArray = new Subitem[args.Count];
          args.CopyTo(subitemArray);
          subitems.Add(new List(subitemArray));
        }
        // **** ends setting parent subitems *****


        preDownState = GetScriptCommandFlags();
        currentMethod = "setState";
        ArrayList uArgs = new ArrayList();
        // The recorded action is the opposite of the current state. A toggle that is On (expanded)
        // records Collapse, and anything else records Expand.
        Action actionToDo = (isExpanded(pt)) ? Action.Collapse() : Action.Expand();
        uArgs.Add(actionToDo);
        uArgs.AddRange(subitems);
        SetMethodSpecification(action, currentMethod, uArgs, preDownState);
        return;
      }
      base.ProcessPreDownMouseEvent(action);
    }

    /// <summary>
    /// Reads the toggle state of whatever element is at the point, which the caller has already
    /// confirmed to be an expander button.
    /// </summary>
    private bool isExpanded(Point pt)
    {
      bool expandedState = false;
      AutomationElement element = AutomationElement.FromPoint(new System.Windows.Point(pt.X, pt.Y));
      TogglePattern pattern = AutomationHelper.GetControlPattern(element, TogglePattern.Pattern) as TogglePattern;
      if (pattern.Current.ToggleState.Equals(ToggleState.On))
      {
        expandedState = true;
      }
      return expandedState;
    }
      


    /// <summary>
    /// True only for a Button whose AutomationId is "ExpanderButton" and whose direct parent is a
    /// TreeItem or a Tree.
    /// </summary>
    private bool isPointInExpandCollapseRegion(Point pt)
    {
      bool inRegion = false;
      AutomationElement element = null;
      element = AutomationElement.FromPoint(new System.Windows.Point(pt.X, pt.Y));
      if (element != null)
      {
        if (element.Current.ControlType.Equals(ControlType.Button))
        {
          if (element.Current.AutomationId.Equals("ExpanderButton"))
          {
            //check for parents
            AutomationElement parent = UIAHelper.GetParent(element);
            ControlType parentControl = parent.Current.ControlType;
            if (parentControl.Equals(ControlType.TreeItem) || parentControl.Equals(ControlType.Tree))
            {
              inRegion = true;
            }
          }
        }
      }
      return inRegion;
    }

    #region Table Testing
    /// <summary>
    /// Offers only the tree-hierarchy data type. Anything else requested in GetTestData goes to the
    /// base class.
    /// </summary>
    public override Hashtable GetTestDataTypes()
    {
      Hashtable htable = new HashtableEx();
      htable.Add(TESTDATA_TREE_HIERARCHY, TESTDATA_TREE_HIERARCHY_DESCRIPTION);
      return htable;
    }

    public override ITestData GetTestData(string testDataType)
    {
      ITestData testData = null;
      debug.Debug("getting testdata: " + testDataType);
      if (testDataType == TESTDATA_TREE_HIERARCHY)
      {
        testData = new TestDataTree(GetRootNodes());
      }
      else
      {
        testData = base.GetTestData(testDataType);
      }
      return testData;
    }

    /// <summary>
    /// The item itself is the single root. Its subtree comes from GetNode.
    /// </summary>
    private ITestDataTreeNodes GetRootNodes()
    {
      ArrayList rootNodesList = new ArrayList();

      ITestDataTreeNode rootNode = GetNode(myTreeViewItemObject);
      if (rootNode != null)
      {
        rootNodesList.Add(rootNode);
      }

      ITestDataTreeNode[] treeNodes = new TestDataTreeNode[rootNodesList.Count];
      foreach (object node in rootNodesList.ToArray())
      {
        treeNodes[rootNodesList.IndexOf(node)] = (ITestDataTreeNode)node;
      }
      return new TestDataTreeNodes(treeNodes);
    }

    private ArrayList getTreeviewItems()
    {
      return UIAHelper.GetChildren(myTreeViewItemObject);
    }

    /// <summary>
    /// Builds a node from the item's header text and recurses into child elements of type TreeItem.
    /// Collapsed items get no children, so the data reflects only what is currently expanded.
    /// </summary>
    private ITestDataTreeNode GetNode(AutomationElement treeViewItem)
    {
      string headerData = GetHeaderText(treeViewItem);
      ITestDataTreeNode node = new TestDataTreeNode(null, headerData, null, false);
       
      if (isExpanded(treeViewItem))
      {
        ArrayList children = new ArrayList(20);
        ArrayList items = UIAHelper.GetChildren(treeViewItem);
        int count = items.Count;
        if (count > 0)
        {
          for (int i = 0; i < count; i++)
          {
            // Children of other control types, such as the header or expander parts, are skipped.
            if (ControlType.TreeItem.Equals(((AutomationElement)items[i]).Current.ControlType))
            {
              children.Add(GetNode(((AutomationElement)items[i])));
            }
          }
          int itemsCount = children.Count;
          if (itemsCount > 0)
          {
            ITestDataTreeNode[] nodes = new ITestDataTreeNode[itemsCount];
            Array itemArray = children.ToArray();
            for (int i = 0; i < itemsCount; i++)
            {
              nodes[i] = (ITestDataTreeNode)itemArray.GetValue(i);
            }
            node.SetChildren(nodes);
          }
        }
      }
      return node;
    }

    /// <summary>
    /// If the element has child items, the text comes from the child whose AutomationId is
    /// "Header". When there are several, the last one wins, and when there are none, the result is
    /// null. An element with no children is treated as a leaf and its own content is used.
    /// </summary>
    public string GetHeaderText(AutomationElement element)
    {
      string name = null;
      ArrayList children = GetChildItems(element);
      //TreeViewItem header will contain the header node and child nodes.
      if (children.Count > 0)
      {
        for (int i = 0; i < children.Count; i++)
        {
          AutomationElement child = (AutomationElement)children[i];
          if (child != null)
          {
            if (child.Current.AutomationId.Equals("Header"))
            {
              name = GetContentData(child);
            }
          }
        }
      }
      else //no child node found, return the name of the current leaf node
      {
        name = GetContentData(element);
      }
      return name;
    }
    #endregion
  }
}
