/*
 * A UI Automation proxy for combo boxes. It reads items, selection and text through the
 * Expand/Collapse, Value, Selection and SelectionItem patterns. Whether the Value pattern reports
 * the box as read-only decides several paths: which test data types are offered, whether
 * data-driven commands call SetText or Select, and how SetText works. Item lookups in getItems,
 * GetProperty, FindSubItemElement, Select and SetText all go through the inherited child list
 * items. Select(int) and SetText expand the combo before touching items and collapse it
 * afterwards.
 */
using System;
using System.Collections;
using System.Windows.Automation;

using Rational.Test.Ft;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Domain.UIA;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;
using System.Drawing;
using ScriptSubitem = Rational.Test.Ft.Script.Subitem;
using UIAHelper = Rational.Test.Ft.Domain.UIA.UIAHelper;

namespace Rational.Test.Ft.Domain.UIA
{
	/// <summary>
	/// Summary description for ComboBoxProxy.
	/// </summary>
    public class ComboBoxProxy : ItemsControlProxy, ISelect, IText
	{
		/// <summary>
		/// These are the property names that GetProperty answers itself. Any other name is passed
		/// on to the base class.
		/// </summary>
		private const string SELECTED_ROW_INDEX = "selectedRowIndex";
		private const string SELECTED_VISIBLE_TEXT = "selectedVisibleText";

		public ComboBoxProxy(UIATestDomainImplementation domain, object theTestObject): base(domain, theTestObject)
		{
		}

		#region implementation of base proxy methods

		/// <summary>
		/// Clicks record no arguments. The point is ignored.
		/// </summary>
		protected override System.Collections.ArrayList GetActionArgs(Point point)
		{
			return new System.Collections.ArrayList();
		}

		// overriding role cause the AP we have tested with uses the same role for combobox.
		public override string GetRole()
		{
			return "ComboBox";
		}

		// overriding test object class name cause the AP we have tested with uses the same test object class name for combobox.
		public override string GetTestObjectClassName()
		{
			return "TextSelectGuiSubitemTestObject";
		}

		/// <summary>
		/// Returns the text of at most maxItem child list items, in child order.
		/// </summary>
		public override string[] getItems(int maxItem)
		{
            int itemCount = maxItem;
            // Hit-tests the centre of the combo's screen rectangle. For example, a rectangle at
            // (100,50) sized 200x30 gives the point (200,65).
            Rectangle rect = GetScreenRectangle();
            Point point = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
            AutomationElement element = AutomationElement.FromPoint(new System.Windows.Point(point.X, point.Y));
            if (myTestObject.Equals(element))
            {
                //this is not happening correctly so expanding and collapsing the combo!!
                //Currently, only for combobox, this is done
                ExpandCollapsePattern expCollPat = AutomationHelper.GetControlPattern(
                    myTestObject, ExpandCollapsePattern.Pattern) as ExpandCollapsePattern;

                // The expand-then-collapse pair runs only when the combo itself is the element at
                // its centre and it is not already expanded. The combo ends up collapsed.
                if (null != expCollPat)
                {
                    ExpandCollapseState curState = ExpandCollapseState.Expanded;
                    if (!curState.Equals(expCollPat.Current.ExpandCollapseState))
                    {
                        if (FtDebug.DEBUG)
                        {
                            debug.debug("ComboBoxProxy, Expand collapsing combo.");
                        }
                        expCollPat.Expand();
                        expCollPat.Collapse();
                    }
                }
            }

            AutomationElementCollection childItems = getChildListItems();

            // The count is clamped to the real item count. For example, GetTestData passes
            // int.MaxValue, and with 5 children the result is an array of 5 strings.
            if (itemCount > childItems.Count)
            {
                itemCount = childItems.Count;
            }

            string[] str = new string[itemCount];
            for (int i = 0; i < itemCount; i++)
            {
                AutomationElement childElem = childItems[i];

                str[i] = getItemText(childElem);
            }

            return str;
		}

		#endregion

		/// <summary>
		/// Gets the test data list available on this proxy.
		/// </summary>
		/// <returns>A <see cref="HashTable"/> of test data labels ids supported by this proxy and the corresponding <see cref="ObjectVerificationTestDataDescription"/> for the testdata id.</returns>
		public override Hashtable GetTestDataTypes()
		{
			// The list and selected-text data are always offered. Current text is offered only
			// when the combo is editable.
			Hashtable ht = new HashtableEx();
			ht.Add(TESTDATA_LIST, TESTDATA_LIST_DESCRIPTION);
			ht.Add(TESTDATA_SELECTED, TESTDATA_SELECTED_DESCRIPTION);
			if (isEditable())
			{
				ht.Add(TESTDATA_TEXT, TESTDATA_CURRENT_TEXT_DESCRIPTION);
			}
			return ht;
		}

		public override ITestData GetTestData(String testDataType)
		{
			ITestData ret = null;

			switch (testDataType)
			{
				case TESTDATA_TEXT:
					ret = new TestDataText(GetText());
					break;
				case TESTDATA_SELECTED:
					ret = new TestDataText(GetSelectedText());
					break;
				case TESTDATA_LIST:
                    // int.MaxValue removes the cap, so every child item goes into the list.
                    object[] list = getItems(int.MaxValue);
					ret = new TestDataList(new TestDataElementList(list));
					break;
				default:
					ret = base.GetTestData(testDataType);
					break;
			}
			return ret;
		}

		// checks if the combo box is editable, i.e. its value is not read-only.
		private bool isEditable()
		{
			// Returns false when the element has no Value pattern, so a combo without one counts
			// as non-editable.
			bool isEditable = false;
			ValuePattern customPattern = AutomationHelper.GetControlPattern(
					myTestObject, ValuePattern.Pattern) as ValuePattern;

			if (null != customPattern)
			{
				isEditable = !customPattern.Current.IsReadOnly;
			}
			return isEditable;
		}

		// we generate a useful select command for a combo box.
		public override MethodSpecification GetDataDrivableCommand()
		{
            // An editable combo records SetText with its current text as the datapool value.
            // Otherwise it records Select with the selected text, plus item texts up to the
            // datapool item limit.
            if (isEditable())
            {
                return MethodSpecification.ProxyMethod(this, "SetText",
                    new object[]{MethodSpecification.DatapoolRef(GetText())});
            }
            else
            {
                return MethodSpecification.ProxyMethod(this, "Select",
                    new object[] { MethodSpecification.DatapoolRef(GetSelectedText(), getItems(ProxyUtilities.GetMaxDatapoolItemCount())) });                
            }
		}

		#region ISelect_Members

		/// <summary>
		/// Get the text on the first selected row.
		/// </summary>
		/// <returns>Text of the first selected item.</returns>
		public string GetSelectedText()
		{
            // Returns the empty string when there is no selected-item text.
            string ret = string.Empty;
            string[] textData = getSelecteditemsTextData();
            if (null != textData && (0 != textData.Length))
            {
                ret = textData[0];
            }
			return ret;
		}

		#endregion

		#region IText member

		public string GetText()
		{
			string ret = string.Empty;

			ValuePattern customPattern = AutomationHelper.GetControlPattern(
					myTestObject, ValuePattern.Pattern) as ValuePattern;

			// Returns the empty string when there is no Value pattern. An
			// InvalidOperationException from reading the value is logged and also yields the empty
			// string.
			if (null != customPattern)
			{
				try
				{
					ret = customPattern.Current.Value;
				}
				catch (InvalidOperationException ex)
				{
					debug1.Error(ex.Message);
				}
			}
			return ret;
		}

		#endregion

		#region override

		/// <summary>
		/// Gets properties for this control
		/// </summary>
		/// <param name="propertyName">propery name</param>
		/// <returns>property value</returns>
		public override object GetProperty(string propertyName)
		{
			object ret = null;
			int index = 0;
			// A null or blank property name returns null without reaching the base class.
			if ((propertyName == null) || (propertyName.Trim().Length == 0))
				return ret;

			// Returns the zero-based position of the first selected child, or -1 when no child is
			// selected.
			if (propertyName.Equals(SELECTED_ROW_INDEX))
			{
				AutomationElementCollection childItems = getChildListItems();
				foreach (AutomationElement childItem in childItems)
				{
					SelectionItemPattern comboPat = AutomationHelper.GetControlPattern(
						childItem, SelectionItemPattern.Pattern) as SelectionItemPattern;
					if (comboPat.Current.IsSelected)
					{
						return index;
					}
					index++;
				}
				return -1;
			}
			else if (propertyName.Equals(SELECTED_VISIBLE_TEXT))
			{
				string selectedItemText = string.Empty;
				// The first selected item's Name is split on commas and square brackets. With one
				// piece, the Name is returned unchanged. Otherwise the second-to-last piece is
				// returned, trimmed. For example, "Item[1, Red]" splits into "Item", "1", " Red"
				// and "", which gives "Red".
				char[] charSplitter = { ',', '[', ']' };
                SelectionPattern selPat = AutomationHelper.GetControlPattern(
                    myTestObject, SelectionPattern.Pattern) as SelectionPattern;
                // Returns the empty string when there is no Selection pattern or nothing is
                // selected. An InvalidOperationException is logged and whatever text was read so
                // far is returned.
                if (null != selPat)
                {
                    try
                    {
                        AutomationElement[] currentlySelItemArr = selPat.Current.GetSelection();
                        if (null != currentlySelItemArr && (0 != currentlySelItemArr.Length))
                        {
                            selectedItemText = currentlySelItemArr[0].Current.Name;
                            string[] selItemTextArr = selectedItemText.Split(charSplitter);
                            if ((selItemTextArr.Length == 0) || (selItemTextArr.Length == 1))
                            {
                                return selectedItemText;
                            }
                            else
                            {
                                int selItemTextArrLen = selItemTextArr.Length;
                                return selItemTextArr[selItemTextArrLen - 2].Trim();
                            }
                        }
                    }
                    catch (InvalidOperationException ex)
                    {
                        debug1.Error(ex.Message);
                    }
                }
				return selectedItemText;
			}
            return base.GetProperty(propertyName);
		}

		protected override AutomationElement FindSubItemElement(ScriptSubitem subitem)
		{
            AutomationElementCollection childItems = getChildListItems();

			// An Index subitem selects a child by position. A Text subitem selects the first child
			// whose item text matches exactly, including case.
			if (subitem is Index)
			{
				int itemLocation = ((Index)subitem).GetIndex();

				if (childItems.Count < itemLocation)
				{
					throw new InvalidOperationException("Index value greater than child items count");
				}

				return childItems[itemLocation];
			}
			else if (subitem is Text)
			{
				string itemText = ((Text)subitem).GetText();

				foreach (AutomationElement childItem in childItems)
				{
                    if (string.Equals(getItemText(childItem), itemText))
                    {
                        return childItem;
                    }
				}
			}

            // A Text subitem with no match, or any other kind of subitem, resolves to the combo
            // itself.
            return myTestObject;
		}

		#endregion

		#region ISelect member

		public void Select(int index)
		{
			ExpandCollapsePattern expColPat = AutomationHelper.GetControlPattern(
					myTestObject, ExpandCollapsePattern.Pattern) as ExpandCollapsePattern;
			// The combo is expanded before the children are read, and it is collapsed again after
			// the selection.
			expColPat.Expand();

            AutomationElementCollection childItems = getChildListItems();

			if (childItems.Count < index)
			{
				throw new InvalidOperationException("Index value greater than child items count");
			}

            SelectionItemPattern selItemPat = AutomationHelper.GetControlPattern(
                childItems[index], SelectionItemPattern.Pattern) as SelectionItemPattern;
            selItemPat.Select();

			expColPat.Collapse();
		}

		/// <summary>
		/// Expand failures are logged and ignored. The item is then chosen by clicking a Text
		/// subitem, and the combo is not collapsed here.
		/// </summary>
		public void Select(string text)
		{
			//expand the combo before selecting a row.
			ExpandCollapsePattern expColPat = AutomationHelper.GetControlPattern(
				myTestObject, ExpandCollapsePattern.Pattern) as ExpandCollapsePattern;
			if (null != expColPat)
			{
				try
				{
					expColPat.Expand();
				}
				catch (InvalidOperationException ex)
				{
					debug1.Error(ex.Message);
				}
			}

			Click(new Text(text));
		}

		#endregion

		#region Text member

		public void SetText(string text)
		{
			ExpandCollapsePattern expColPat = AutomationHelper.GetControlPattern(
					myTestObject, ExpandCollapsePattern.Pattern) as ExpandCollapsePattern;
			expColPat.Expand();

			// An editable combo gets its value set directly. A read-only combo has its children
			// searched by Name instead.
			if (isEditable())
			{
				ValuePattern customPattern = AutomationHelper.GetControlPattern(
					myTestObject, ValuePattern.Pattern) as ValuePattern;
				if (null != customPattern)
				{
					customPattern.SetValue(text);
				}
			}
			else
			{
				foreach (object listItemElem in getChildListItems())
				{
					AutomationElement childItem = listItemElem as AutomationElement;
					// The loop does not stop at a match, so every child whose Name equals the text
					// is selected in turn.
					if (string.Equals(childItem.Current.Name, text))
					{
						SelectionItemPattern itemsPattern = AutomationHelper.GetControlPattern(
							childItem, SelectionItemPattern.Pattern) as SelectionItemPattern;
						itemsPattern.Select();
					}
				}
			}

			expColPat.Collapse();
		}

		#endregion

        public override Rectangle GetClippedScreenRectangle(AutomationElement element)
        {
            if (FtDebug.DEBUG)
            {
                debug.debug("GetClippedScreenRectangle2 : " + element.Current.ControlType.ProgrammaticName + " -- " +
                    myTestObject.Current.ControlType.ProgrammaticName);
            }
            Rectangle rect = Rectangle.Empty;
            // List items use their full screen rectangle instead of the clipped one. All other
            // elements use the base class's clipped rectangle.
            if (!ControlType.ListItem.Equals(element.Current.ControlType))
            {
                rect = base.GetClippedScreenRectangle(element);
            }
            else
            {
                rect = base.GetScreenRectangle(element);
            }
            if (FtDebug.DEBUG)
            {
                debug.debug("GetClippedScreenRectangle2 end : " + rect);
            }
            return rect;
        }
    }
}
