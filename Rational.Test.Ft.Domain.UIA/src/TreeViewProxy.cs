/*
 * Lets a UI Automation tree be driven and queried by paths of subitems. The paths are built from
 * header texts, either as a single Text or as a List naming each level from the top. The shared
 * helper FindTextItem finds the child tree item with matching header text. SetState expands or
 * collapses items by such a path, and FindSubItemElement expands every level above the target so
 * it can return the target's header element. For tree-hierarchy test data, each top-level item's
 * proxy is asked for its own tree and the root nodes are merged. A small helper maps a walker kind
 * to one of three static UI Automation tree walkers.
 */
using System;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Util;
using System.Windows.Automation;
using Rational.Test.Ft.Vp;
using System.Collections;
using System.Windows;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft.Sys;
using Action = Rational.Test.Ft.Script.Action;

namespace Rational.Test.Ft.Domain.UIA
{
  /// <summary>
  /// A domain control proxy for a treeview
  /// </summary>
  public class TreeViewProxy : ItemsControlProxy
	{
    	public TreeViewProxy(UIATestDomainImplementation domain, object theTestObject) : base(domain, theTestObject)
		{
			myTestObject = (AutomationElement)theTestObject;
		}
    
    public override String GetRole()
    {
      return "Tree";
    }

		/// <summary>
		/// Scripts see the tree as a select-by-subitem GUI test object.
		/// </summary>
		public override string GetTestObjectClassName()
		{
		  return "SelectGuiSubitemTestObject";
		}

    /// <summary>
    /// Overload without a subitem; it always throws.
    /// </summary>
    public void SetState(Action action)
    {
      throw new Exception("The method or operation is not implemented.");
    }

    /// <summary>
    /// Only Expand and Collapse actions act; any other action returns without effect. Text applies
    /// to top-level items, and List walks a path from the tree downward.
    /// </summary>
    public void SetState(Action action, Subitem subitem)
    {	

      if (action.IsCollapse() || action.IsExpand())
      {
				if (subitem is Text)
				{
					string items = ((Text)subitem).GetText();
					ArrayList children = UIAHelper.GetChildren(myTestObject);
					for (int i = 0; i < children.Count; i++)
					{
						// Every top-level item with matching header text is acted on, not just the
						// first, so duplicate headers all change.
						if (((AutomationElement)children[i]).Current.ControlType.ProgrammaticName.Equals("ControlType.TreeItem") && GetHeaderText((AutomationElement)children[i]).Equals(items))
						{
							ExpandCollapsePattern exPattern = AutomationHelper.GetControlPattern((AutomationElement)children[i], ExpandCollapsePattern.Pattern) as ExpandCollapsePattern;
							ExpandCollapseState state = exPattern.Current.ExpandCollapseState;
					

							if (action.IsExpand())
							{
								exPattern.Expand();
							}
							else if(action.IsCollapse())
							{
								exPattern.Collapse();
							}

						}
					}
					return;
				}
				// Subitem kinds other than Text and List throw UnsupportedSubitemException.
				if (subitem is List)
				{
					Subitem[] selectionContents = ((List)subitem).GetSubitems();
					AutomationElement currentItem = myTestObject;
					for (int i = 0; i <= selectionContents.Length - 1; i++)
					{
						// Non-Text entries in the List are skipped without moving down a level.
						if (selectionContents[i] is Text)
						{
							AutomationElement item_temp = FindTextItem((Text)selectionContents[i], currentItem);
							bool expandStatus = isExpanded(item_temp);

							// On expand, every level on the path is opened if closed. With [A, B],
							// A is expanded and then B under it is expanded.
							if (action.IsExpand())
							{
								if (!expandStatus)
								{
									expandTreeItem(item_temp);
								}
							}
							else if (i == selectionContents.Length-1)
							{
								// On collapse, only the last item of the path is collapsed, and
								// its ancestors are left open.
								collapseTreeItem(item_temp);
							}
							currentItem = item_temp;
						}
					}
				}
				else
					throw new UnsupportedSubitemException(subitem);
			}
    }

    protected virtual Net.SubitemInfo FindSubitem(Subitem subitem)
    {
			UIASubitemInfo info = new UIASubitemInfo();
			SelectionPattern sPattern = AutomationHelper.GetControlPattern(myTestObject, SelectionPattern.Pattern) as SelectionPattern;

			if (subitem is Text)
			{
				string items = ((Text)subitem).GetText();
				ArrayList children = UIAHelper.GetChildren(myTestObject);
				for (int i = 0; i < children.Count; i++)
				{
					if (((AutomationElement)children[i]).Current.ControlType.ProgrammaticName.Equals("ControlType.TreeItem") && GetHeaderText((AutomationElement)children[i]).Equals(items))
					{
						domain.GetProxy(children[i]);
					}
				}
			}

			else if (subitem is Index)
			{
				return info;
			}
	    
			return info;
    }

    /// <summary>
    /// Resolves a subitem to the header element of the tree item it names. That header is the
    /// element to act on, not the item itself.
    /// </summary>
    protected override AutomationElement FindSubItemElement(Subitem subitem)
    {
			if (FtDebug.DEBUG)
			{
				debug.debug("TreeViewProxy, findSubItemElement : " + subitem);
			}
			AutomationElement resultItem = null;

			if (subitem is Text)
			{
				// A Text resolves only among top-level items. If there is no match,
				// getHeaderButton returns null.
				AutomationElement item_temp = FindTextItem((Text)subitem, myTestObject);
				return getHeaderButton( item_temp);
			}

			else if (subitem is List)
			{
				Subitem[] selectionContents = ((List)subitem).GetSubitems();
				AutomationElement currentItem = myTestObject;
				// Every level except the last is expanded so its children exist to be searched.
				// For [A, B, C], A and B are expanded, then C is looked up under B.
				for (int i = 0; i <= selectionContents.Length - 2; i++)
				{
					if (selectionContents[i] is Text)
					{
						AutomationElement item_temp = FindTextItem((Text)selectionContents[i], currentItem);
						bool expandStatus = isExpanded(item_temp);

						if (!expandStatus)
						{
							expandTreeItem(item_temp);
						}
						currentItem = item_temp;
					}
				}

				// If the last entry is not Text, nothing is returned here and the method yields
				// null.
				if (selectionContents[selectionContents.Length -1] is Text)
				{
					AutomationElement item_temp = FindTextItem((Text)selectionContents[selectionContents.Length-1], currentItem);
					return getHeaderButton(item_temp);
				}
	  } 
	  else
	  {
				throw new UnsupportedSubitemException(subitem);
	  }
	  return resultItem;
    }

		/// <summary>
		/// Items without an ExpandCollapsePattern are left untouched, and collapseTreeItem behaves
		/// the same way.
		/// </summary>
		private void expandTreeItem(AutomationElement treeElement)
		{
			ExpandCollapsePattern pattern = AutomationHelper.GetControlPattern(treeElement, System.Windows.Automation.ExpandCollapsePattern.Pattern) as ExpandCollapsePattern;
			if (pattern != null)
			{
				pattern.Expand();
			}
		}

		private void collapseTreeItem(AutomationElement treeElement)
		{
			ExpandCollapsePattern pattern = AutomationHelper.GetControlPattern(treeElement, System.Windows.Automation.ExpandCollapsePattern.Pattern) as ExpandCollapsePattern;
			if (pattern != null)
			{
				pattern.Collapse();
			}
		}
    
    
    /// <summary>
    /// Looks only at direct children of the parent and returns the first TreeItem whose header text
    /// matches exactly. Returns null if none matches.
    /// </summary>
    private AutomationElement FindTextItem(Text subitem, AutomationElement parent)
    {
      AutomationElement result = null;

      string items = subitem.GetText();
      ArrayList children = UIAHelper.GetChildren(parent);
      for (int i = 0; i < children.Count; i++)
      {
			  if (((AutomationElement)children[i]).Current.ControlType.ProgrammaticName.Equals("ControlType.TreeItem") && GetHeaderText((AutomationElement)children[i]).Equals(items))
			  {
          return (AutomationElement)children[i];
			  }
      }
      return result;
    }
    
		/// <summary>
		/// Returns the first child item with AutomationId "Header", or null for a null item or when
		/// no such child exists.
		/// </summary>
		private AutomationElement getHeaderButton(AutomationElement parentTreeItem)
		{
			AutomationElement headerButton = null;
			if (parentTreeItem != null)
			{
				ArrayList children = GetChildItems(parentTreeItem);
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
								return child;
							}
						}
					}
				}
			}
			return headerButton;

		}

	/// <summary>
	/// returns the clicked string at a 'top-level' node. 
	/// this is the same method used in tableview proxy to get the header of the table
	/// </summary>
	/// <param name="element"></param>
	/// <returns></returns>
	public string GetHeaderText(AutomationElement element)
	{
	  // Same rule as the item proxy: the last "Header" child's content, or null if there is none.
	  // A childless element uses its own content.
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

	/// <summary>
	/// Concatenates the Names of all raw-view children in order, with no separator. For example,
	/// children named "Item" and "1" give "Item1".
	/// </summary>
	protected string GetContentData(AutomationElement element)
	{
	  if (element == null)
	  {
		return null;
	  }
	  ArrayList list = new ArrayList();
	  // The raw view is used so that children hidden from the control view also contribute their
	  // names.
	  AutomationElement child = TreeWalker.RawViewWalker.GetFirstChild(element);
	  if (child != null)
	  {
		list.Add(child.Current.Name);
	  }
	  else
	  {
		// With no children, the name of this proxy's own tree element is used rather than the
		// element passed in.
		list.Add(myTestObject.Current.Name);
	  }

	  while (child != null)
	  {
		child = TreeWalker.RawViewWalker.GetNextSibling(child);
		if (child != null)
		{
		  list.Add(child.Current.Name);
		}
	  }

	  int length = list != null ? list.Count: 0;
	  if (length == 0)
	  {
		return string.Empty;
	  }
	  else
	  {
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		for (int i = 0; i < length; i++)
		{
		  sb.Append(list[i]);
		}
		return sb.ToString();
	  }
	}

    #region Table Testing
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
		testData = new TestDataTree(GetRootNodes(testDataType));
	  }
	  else
	  {
		testData = base.GetTestData(testDataType);
	  }
	  return testData;
	}

	/// <summary>
	/// Each top-level TreeItem contributes the root nodes of its own proxy's tree-hierarchy data.
	/// With TreeViewItemProxy, that is one node per item.
	/// </summary>
	private ITestDataTreeNodes GetRootNodes(string testDataType)
	{
	  ArrayList children = UIAHelper.GetChildren(myTestObject);
	  ArrayList rootNodesList = new ArrayList();
	  for (int i = 0; i < children.Count; i++)
	  {
		if (((AutomationElement)children[i]).Current.ControlType.ProgrammaticName.Equals("ControlType.TreeItem"))
		{  
		  // The cast requires every item proxy to return an ITestDataTree for this data type.
		  ITestDataTreeNode[] nodes = ((ITestDataTree)domain.GetProxy(children[i]).GetTestData(testDataType)).GetTreeNodes().GetRootNodes();
		  rootNodesList.AddRange(nodes);
		}
	  }
	  ITestDataTreeNode[] treeNodes = new TestDataTreeNode[rootNodesList.Count];
	  Array list = rootNodesList.ToArray();
	  for (int i = 0; i < list.Length; i++)
	  {
		treeNodes[i] = (ITestDataTreeNode)list.GetValue(i);
	  }
	  return new TestDataTreeNodes(treeNodes);
	}


    #endregion
  }

    /// <summary>
    /// Holds the three standard UI Automation walkers in static fields shared by all callers.
    /// </summary>
    public class TreeWalkerHelper
    {
        private static System.Windows.Automation.TreeWalker controlTreeWalker = TreeWalker.ControlViewWalker;
        private static System.Windows.Automation.TreeWalker contentViewTreeWalker = TreeWalker.ContentViewWalker;
        private static System.Windows.Automation.TreeWalker rawViewTreeWalker = TreeWalker.RawViewWalker;

    /// <summary>
    /// Returns the walker for the given kind. A value not covered by the switch returns null.
    /// </summary>
    public static System.Windows.Automation.TreeWalker GetTreeWalker(TreeWalkerType type)
    {
      System.Windows.Automation.TreeWalker walker = null;

      switch (type)
      {
        case TreeWalkerType.Content:
          walker = contentViewTreeWalker;
          break;

        case TreeWalkerType.Control:
          walker = controlTreeWalker;
          break;

        case TreeWalkerType.Raw:
          walker = rawViewTreeWalker;
          break;

      }
      return walker;
    }

  }
}
