/*
 * Proxy for list-like controls, always mapped. Item texts are built by joining the names of each
 * item's raw-view children. It offers two verification data types: the full item list, read
 * through getItems, and the selected text, read through SelectionPattern. Items are looked up
 * again on each call, from a nested List child if there is one and from the control itself
 * otherwise. Pattern failures are logged and give empty or null results rather than exceptions.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Security.Permissions;


using System.Windows.Automation;

using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;


namespace Rational.Test.Ft.Domain.UIA
{
	[ThreadingModel(ThreadingModel.Free)]
	public class ItemsControlProxy: ControlWithSubobjectsProxy
	{
		
		public ItemsControlProxy(UIATestDomainImplementation domain, object theTestObject): base(domain, theTestObject)
		{
			debug.debug("ItemsControlProxy:" + myTestObject.Current.ControlType.ProgrammaticName);
		}

		public override bool ShouldBeMapped()
		{
			return true;
		}
        
		/// <summary>
		/// Only one level is searched. ListItems come from the first direct List child when
		/// present, otherwise from the control's own direct children. Items nested deeper are not
		/// found.
		/// </summary>
		public AutomationElementCollection  getChildListItems()
		{
			AutomationElement listchild = myTestObject.FindFirst(TreeScope.Children, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.List ));
			
			AutomationElementCollection children = null;

			if (listchild != null)
			{
				children = listchild.FindAll(TreeScope.Children, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.ListItem ));
			}
			else
			{
				children = myTestObject.FindAll(TreeScope.Children, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.ListItem ));
			}
			
			return children;
		
		}

		public int GetItemsCount()
		{
		  return this.getChildListItems().Count;
		}

		/// <summary>
		/// maxItem is clamped to the item count, so asking for 10 when 4 items exist gives an array
		/// of 4. Off-screen items are scrolled into view before their text is read, if they support
		/// ScrollItemPattern.
		/// </summary>
		public virtual String[] getItems(int maxItem)
		{
			int endindex = maxItem;
			
			AutomationElementCollection list = this.getChildListItems();

			if (endindex > list.Count)
			{
				endindex = list.Count;
			}
			String[] texts = new String[endindex];
			for (int i = 0; i < endindex; ++i)
			{
				AutomationElement item = list[i];
				// An item without ScrollItemPattern is read while still off screen.
				if (item.Current.IsOffscreen)
				{
					ScrollItemPattern patternObj = AutomationHelper.GetControlPattern(item, System.Windows.Automation.ScrollItemPattern.Pattern) as System.Windows.Automation.ScrollItemPattern;
					if (patternObj != null)
					{
						patternObj.ScrollIntoView();
					}
				}
				texts[i] = getItemText(item);
			}
			return texts;
		}

		/// <summary>
		/// Names of all raw-view children are joined in order with no separator. An item with no
		/// children uses its own name, and a null item gives null.
		/// </summary>
		public string getItemText( AutomationElement listItem )
		{
			
			if (listItem == null)
				return null;
			
			AutomationElement child = TreeWalker.RawViewWalker.GetFirstChild(listItem);
			
			string itemdata = string.Empty;
			
			if (child != null)
			{
				itemdata +=  child.Current.Name;
				
				while (child != null)
				{
					child = TreeWalker.RawViewWalker.GetNextSibling(child);
					if (child != null)
					{
						itemdata +=  child.Current.Name;
					}
				}
			}
			else
			{
				itemdata +=  listItem.Current.Name;
			}
			
			return itemdata;
		}

		/// <summary>
		/// Null when the control has no SelectionPattern or the query fails. Otherwise there is one
		/// text per selected element, in the order the pattern returns them, and an empty selection
		/// gives an empty array.
		/// </summary>
		public String[] getSelecteditemsTextData()
		{
			String[] text = null;
			SelectionPattern selectionPattern = AutomationHelper.GetControlPattern(myTestObject, System.Windows.Automation.SelectionPattern.Pattern) as System.Windows.Automation.SelectionPattern;
			if (selectionPattern != null)
			{
				try
				{
					AutomationElement[] children = selectionPattern.Current.GetSelection();
					if (children != null)
					{
						int childmaxcount = children.Length;
						text = new string[childmaxcount];

						for (int i = 0; i < childmaxcount; i++)
						    text[i] = getItemText(children[i]);
					}
				}
				catch (System.InvalidOperationException e)
				{
					debug1.Error(e.Message);
				}
			}
			return text;
		}
		
		/// <summary>
		/// Only the first selected element is used. With no selection, no pattern or a failed
		/// query, the result is String.Empty.
		/// </summary>
		public string GetSelectedText()
		{
			string value = String.Empty;
			SelectionPattern selectionPattern = AutomationHelper.GetControlPattern(myTestObject, System.Windows.Automation.SelectionPattern.Pattern) as System.Windows.Automation.SelectionPattern;
			if (selectionPattern != null)
			{
				try
				{
					AutomationElement[] children = selectionPattern.Current.GetSelection();
					if (children != null && children.Length!= 0)
						  value = getItemText(children[0]);
				}
				catch (System.InvalidOperationException e)
				{
					debug1.Error(e.Message);
				}
			}
			return value;
		}
		
		/// <summary>
		/// Gives the ValuePattern value, or String.Empty when the pattern is missing or the read
		/// fails.
		/// </summary>
		public string GetText()
		{
			string text = String.Empty;
			ValuePattern vpattern = AutomationHelper.GetControlPattern(myTestObject, System.Windows.Automation.ValuePattern.Pattern) as System.Windows.Automation.ValuePattern;
			
			if (vpattern != null)
			{
			try
				{
					text = vpattern.Current.Value;
				}
				catch (System.InvalidOperationException e)
				{
					debug1.Error(e.Message);
				}
			}
			
			return text;
		}

		public override Hashtable GetTestDataTypes() 
		{
			// A new table is built rather than extending the base table, so only these two types
			// are offered, even though GetTestData still forwards other types to the base.
			Hashtable testDataTypes = new HashtableEx();
			testDataTypes.Add(TESTDATA_LIST, TESTDATA_LIST_DESCRIPTION);
			testDataTypes.Add(TESTDATA_SELECTED, TESTDATA_SELECTED_DESCRIPTION);
			return testDataTypes;
		}
		
		public override ITestData GetTestData( string testDataType )
		{

			ITestData data = null;
			
			switch ( testDataType )
			{
				case TESTDATA_SELECTED:
					String selectedText = GetSelectedText();
					data = new TestDataText(selectedText);
					break;

				case TESTDATA_LIST:
					// int.MaxValue disables the clamp, so the list holds every item found.
					object[] items = getItems(int.MaxValue);
					data = new TestDataList(new TestDataElementList(items));
					break;
				
				default:
					data = base.GetTestData(testDataType);
					break;
			}

			return data;
		}

		/// <summary>
		/// True only for Expanded. Collapsed, partly expanded, leaf nodes and elements without
		/// ExpandCollapsePattern all give false.
		/// </summary>
		protected bool isExpanded(AutomationElement child)
		{
			bool bIsExpanded = false;
			ExpandCollapsePattern expandCollapsePattern = AutomationHelper.GetControlPattern(child, System.Windows.Automation.ExpandCollapsePattern.Pattern) as System.Windows.Automation.ExpandCollapsePattern;
			if (expandCollapsePattern != null)
			{
				ExpandCollapseState value = expandCollapsePattern.Current.ExpandCollapseState;
				if (value.Equals(ExpandCollapseState.Expanded))
				{
					bIsExpanded = true;
				}
			}
			return bIsExpanded;
		}
		
	}

}
