/*
 * Exposes a UI Automation list as a select-style test object whose items are the elements returned
 * by getChildListItems. Test data covers the item texts, the selected items and the item count.
 * The data-drivable command records Select with the current selection text, checked against a
 * datapool of item texts. Selection goes through each item's SelectionItemPattern.
 * FindSubItemElement maps Index and Text subitems back to item elements.
 */
using Rational.Test.Ft.Domain;
using System;
using System.Collections;
using System.Windows;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using System.Windows.Automation;
using System.Collections.Generic;
using System.Text;

namespace Rational.Test.Ft.Domain.UIA
{
	/// <summary>
	/// Provides the list test object functionality.
	/// </summary>
	public class ListProxy : ItemsControlProxy, ISelect
	{
		private const string ROW_COUNT = "rowCount";
		public ListProxy(UIATestDomainImplementation domain,  object theTestObject)
			: base(domain, theTestObject)
			{
			}

		public override string GetRole()
		{
			return "List";
		}

		public override string GetTestObjectClassName()
		{
			return "SelectGuiSubitemTestObject";
		}

		public override Hashtable GetTestDataTypes()
		{
			HashtableEx standardDataTypes = new HashtableEx()
			{
				{TESTDATA_LIST,TESTDATA_LIST_DESCRIPTION},
				{TESTDATA_SELECTED,TESTDATA_SELECTED_DESCRIPTION},
				{TESTDATA_ITEM_COUNT, TESTDATA_ITEM_COUNT_DESCRIPTION}
			};

			return standardDataTypes;
		}

		public override ITestData GetTestData(string testDataType)
		{
			ITestData td = null;
			object[] text = null;			
			switch(testDataType)
			{
				case TESTDATA_SELECTED:
					text = getSelecteditemsTextData();
					td = new TestDataList(new TestDataElementList(text));
					break;
				case TESTDATA_LIST:
					// int.MaxValue asks for every item, because getItems clamps the request to the
					// real count.
					text = getItems(int.MaxValue);
					td = new TestDataList(new TestDataElementList(text));
					break;
				case TESTDATA_ITEM_COUNT:					
					int count = GetItemsCount();
					td = new TestDataText(count.ToString());
					break;
				default:
					td = base.GetTestData(testDataType);
					break;
			}
			return td;
		}

		public override MethodSpecification GetDataDrivableCommand()
		{
			// The datapool reference pairs the newline-joined selection text with up to
			// GetMaxDatapoolItemCount item texts as the known values.
			return MethodSpecification.ProxyMethod(this, "Select", new object[] { MethodSpecification.DatapoolRef(GetSelectedText(), getItems(ProxyUtilities.GetMaxDatapoolItemCount())) });
		}

		/// <summary>
		/// Clamps maxItem to the number of items; for example, 5 items with maxItem 3 yields 3
		/// texts.
		/// </summary>
		public override String[] getItems(Int32 maxItem)
		{
			int itemsCount = maxItem;
			string[] itemText = null;
			AutomationElementCollection innerListItems = getChildListItems();
			if (itemsCount > innerListItems.Count)
			{
				itemsCount =innerListItems.Count;
			}
			itemText = new string[itemsCount];
			for (int i = 0; i < itemsCount; i++)
			{
				AutomationElement item = innerListItems[i];
				// Scroll the current item into the default viewing area
				ScrollItemPattern sit = AutomationHelper.GetControlPattern(item, ScrollItemPattern.Pattern) as ScrollItemPattern;
				if (sit != null)
				{
					// A failed scroll is logged and ignored, so the item's text is still read.
					try
					{
						sit.ScrollIntoView();
					}
					catch (InvalidOperationException)
					{
						if (Rational.Test.Ft.Util.FtDebug.DEBUG)
						{
							debug.debug("In ScrollIntoView of list item : "+item);
						}
					}
				}				
				itemText[i] = getItemText(item);			
			}
			return itemText;
		}

		/// <summary>
		/// Joins the selected texts with "\n"; for example, ["a","b"] becomes "a\nb". A null or
		/// empty selection gives an empty string.
		/// </summary>
		public string GetSelectedText()
		{
			string[] selectedItemText = getSelecteditemsTextData();
			int itemCount = selectedItemText != null ? selectedItemText.Length : 0;
			if (itemCount == 0) { return string.Empty; }
			StringBuilder sb = new StringBuilder();
			for (int i=0; i< itemCount;i++)
			{
				if (i!= 0) { sb.Append("\n"); }
				sb.Append(selectedItemText[i]);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Only Index subitems are resolved, to the names of that item's raw-view children in
		/// order. A Text subitem, or an item without children, returns null. An index at or past
		/// the item count throws.
		/// </summary>
		public object GetSubitem(Subitem subitem)
		{
			ArrayList itemText = new ArrayList();
			string[] result = null;
			AutomationElementCollection items = getChildListItems();
			
		     if(subitem is Index)
			{
			 int val = ((Index)subitem).GetIndex();
                if (items.Count <= val)
                {
                    throw new InvalidOperationException("Index value greater than child items count");
                }
				AutomationElement item = items[val];
				AutomationElement child = TreeWalker.RawViewWalker.GetFirstChild(item);				
				while (child != null)
                    {
                        itemText.Add(child.Current.Name);
						child = TreeWalker.RawViewWalker.GetNextSibling(child);
                    }

			}
			if (itemText.Count > 0)
            {
                result = new string[itemText.Count];
                itemText.CopyTo(result);
            }
			return result;
			
		}
            
		
		/// <summary>
		/// A null or blank name returns null. "rowCount" returns the number of child list items as
		/// a boxed int, and any other name goes to the base class.
		/// </summary>
		public override object GetProperty(String propertyName)
		{
			object result = null;
			if ((propertyName == null) || (propertyName.Trim().Length == 0))
			{
				return result;
			}

			if (propertyName.Equals(ROW_COUNT))
			{
				return getChildListItems().Count;
			}

			return base.GetProperty(propertyName);
		}

		/// <summary>
		/// Reads the list's ValuePattern value. If the pattern is missing, the result is an empty
		/// string; if reading it throws InvalidOperationException, the error is logged and the
		/// result is also an empty string.
		/// </summary>
		public string GetText()
		{            
			string result = string.Empty;
			ValuePattern vp = AutomationHelper.GetControlPattern(myTestObject, ValuePattern.Pattern) as ValuePattern;
			if (vp != null)
			{
                try
                {
                    result = vp.Current.Value;
                }
                catch (InvalidOperationException ioex)
                {
                    debug1.Error(ioex.Message);
                }
			}
			return result;
		}    
		
		/// <summary>
		/// Select replaces any existing selection with the item at the given index.
		/// </summary>
		public void Select(Int32 index)
		{
			AutomationElementCollection items = getChildListItems();
            // Indexes at or past the item count are rejected before the collection is indexed.
            if (items.Count <= index)
            {
                throw new InvalidOperationException("Index value greater than child items count");
            }
			SelectionItemPattern sip = AutomationHelper.GetControlPattern(items[index], SelectionItemPattern.Pattern) as SelectionItemPattern;
			sip.Select();
			
		}

		public void Select(string text)
		{
			AutomationElementCollection items = getChildListItems();
			// The first item whose name matches exactly replaces the selection. No match does nothing.
			foreach(AutomationElement child in items)
			{
				if (string.Equals(child.Current.Name, text))
				{
					SelectionItemPattern sip = AutomationHelper.GetControlPattern(child, SelectionItemPattern.Pattern) as SelectionItemPattern;
					sip.Select();
					return;
				}
			}
		}

        /// <summary>
        /// Index subitems resolve by position. Text subitems resolve to the first item whose
        /// getItemText matches exactly, whereas Select(string) compares Current.Name. Anything
        /// else, or no match, yields null.
        /// </summary>
        protected override AutomationElement FindSubItemElement(Subitem subitem)
        {
            AutomationElementCollection items = getChildListItems();
            if (subitem is Index)
            {
                int val = ((Index)subitem).GetIndex();
                if (items.Count <= val)
                {
                    throw new InvalidOperationException("Index value greater than child items count");
                }
                return items[val];
            }
            if (subitem is Text)
            {
                string text = ((Text)subitem).GetText();
                foreach(AutomationElement child in items)
                {
                    if (string.Equals(getItemText(child), text))
                        return child;
                }                
            }
            return null;
        }

	}
}
