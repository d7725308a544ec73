/*
 * Exposes a tab container's items to the test framework. It lists the container's selection items
 * through UIAHelper and reports their count, their texts, the selected text and the selected
 * positions as verification-point data. It resolves an Index or Text subitem to one tab element
 * and selects a tab through that lookup. Every query re-reads the item collection from
 * myTestObject, so nothing about the tabs is kept between calls. When UIA reports invalid bounds
 * for a tab item, the screen rectangle falls back to that tab's first child with non-empty bounds.
 */
using System;
using System.Collections;
using System.Drawing;

using System.Windows.Automation;

using Rational.Test.Ft;
using Rational.Test.Ft.Domain.UIA;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Domain.UIA
{
	/// <summary>
	///   Represents a UIA TabControl.
	/// </summary>
 	public class TabControlProxy : ControlWithSubobjectsProxy {
		protected const string TESTDATA_SELECTED_ITEM_TEXT = "selecteditemtext";
		protected const string TESTDATA_SELECTED_INDEX = "selectedindex";
		protected const string TESTDATA_ALL_ITEMS_TEXT = "allitemstext";

		/// <summary>
		/// Descriptions are resolved through Message.Fmt once per instance. The two selection keys
		/// share the selector prefix, while the all-items key uses the items-control prefix.
		/// </summary>
		protected readonly string TESTDATA_SELECTED_ITEM_TEXT_DESCRIPTION = Message.Fmt("wpf.selector.datavp_"+TESTDATA_SELECTED_ITEM_TEXT);
		protected readonly string TESTDATA_SELECTED_INDEX_DESCRIPTION = Message.Fmt("wpf.selector.datavp_"+TESTDATA_SELECTED_INDEX); 
		protected readonly string TESTDATA_ALL_ITEMS_TEXT_DESCRIPTION = Message.Fmt("wpf.itemscontrol.datavp_"+TESTDATA_ALL_ITEMS_TEXT);
		
	  public TabControlProxy(UIATestDomainImplementation domain, object theTestObject) : base(domain, theTestObject) {
	  }

		#region AutomationElementProxy

		  /// <summary>
		  ///   Comparable to ControlType in AE.
		  /// </summary>
		  public override string GetRole() {
			  return "PageTabList";
		  }

		#endregion

		override public Hashtable GetTestDataTypes() {
		  // Hashtable.Add throws ArgumentException on a duplicate key, so none of these four keys
		  // may already be in the base table.
		  Hashtable testDataTypes = base.GetTestDataTypes();

		  testDataTypes.Add(TESTDATA_SELECTED_ITEM_TEXT, TESTDATA_SELECTED_ITEM_TEXT_DESCRIPTION);
	 	  testDataTypes.Add(TESTDATA_SELECTED_INDEX, TESTDATA_SELECTED_INDEX_DESCRIPTION);
		  testDataTypes.Add(TESTDATA_ALL_ITEMS_TEXT, TESTDATA_ALL_ITEMS_TEXT_DESCRIPTION);
		  testDataTypes.Add(TESTDATA_ITEM_COUNT, TESTDATA_ITEM_COUNT_DESCRIPTION);
		  return testDataTypes;
	  }

		override public ITestData GetTestData(String testDataType) {
		  ITestData testData = null;
		  debug.debug("TabControlProxy, getting testdata: " + testDataType);
		  // Item count is returned as plain text, while the three list kinds are wrapped as
		  // element lists. A control with no selection yields a one-element list holding an empty
		  // string for the selected text.
		  if (TESTDATA_ITEM_COUNT.Equals(testDataType)) {
			  testData = new TestDataText(""+GetItemsCount());
		  } else if (TESTDATA_ALL_ITEMS_TEXT.Equals(testDataType)) {
			  object[] itemsText = GetAllItemsData();
			  testData = new TestDataList(new TestDataElementList(itemsText));
		  } else if (TESTDATA_SELECTED_ITEM_TEXT.Equals(testDataType)) {
			  String selItemText = GetSelectedItemText();
			  testData = new TestDataList(new TestDataElementList(new object[] {selItemText}));
		  } else if (TESTDATA_SELECTED_INDEX.Equals(testDataType)) {
			  testData = new TestDataList(new TestDataElementList(GetSelectedIndices()));
		  } else {
		    testData = base.GetTestData(testDataType);
		  }
		  return testData;
		}

		protected int GetItemsCount() {
		  AutomationElementCollection elements = UIAHelper.GetSelectionItemsFromContainer(myTestObject);
		  return elements.Count;
		}

		protected object[] GetSelectedIndices() {
			debug.debug("TabControlProxy, get selected indices");
			ArrayList selectionIndices = new ArrayList();
			IEnumerator enumerator = UIAHelper.GetSelectionItemsFromContainer(myTestObject).GetEnumerator();
			// Starting at -1 and incrementing before the pattern test keeps index equal to the
			// element's position, even for items that lack SelectionItemPattern. With three tabs
			// and the second one selected, the result is [1].
			int index = -1;
		  while (enumerator.MoveNext()) {
				index++;
				object pattern = null;
				if (((AutomationElement)enumerator.Current).TryGetCurrentPattern(SelectionItemPattern.Pattern, out pattern)) {
 				  if (((SelectionItemPattern)pattern).Current.IsSelected) {
 				  	selectionIndices.Add(index);
  				}
 				}
			}
			return selectionIndices.ToArray();
		}

		protected String GetSelectedItemText() {
			object pattern = null;
			String selItemText = "";
			// Only the first selected element is read. Without a SelectionPattern, or with an
			// empty selection, the empty string is returned.
			if (myTestObject.TryGetCurrentPattern(SelectionPattern.Pattern, out pattern)) {
		   	AutomationElement[] selectedElements = ((SelectionPattern)pattern).Current.GetSelection();
   			if (selectedElements != null && selectedElements.Length > 0 && selectedElements[0] != null) {
 	  			selItemText = UIAHelper.GetConcatenatedTextData(selectedElements[0]);
 	  		}
 	  	}
		  return selItemText;
		}

		protected String[] GetAllItemsData() {
		  AutomationElementCollection elements = UIAHelper.GetSelectionItemsFromContainer(myTestObject);
		  String[] items = new String[elements.Count];
		  for (int i=0; i<elements.Count; i++) {
				String elementData = UIAHelper.GetConcatenatedTextData(elements[i]);
				items[i] = elementData;
		  }
		  return items;
		}

		#region IItemsControl

		public virtual void SetState(Rational.Test.Ft.Script.Action action) {
		  throw new UnsupportedActionException(action);
		}

		public virtual void SetState(Rational.Test.Ft.Script.Action action, Subitem item) {
		  // Selects the tab found by FindSubItemElement, which throws on its own when no tab
		  // matches. A false result from selectItem becomes UnsupportedActionException.
		  if (!UIAHelper.selectItem(FindSubItemElement(item))) {
				throw new UnsupportedActionException(action);
		  }
		}

		public void SetState(Rational.Test.Ft.Script.Action action, Subitem start, Subitem end) {
		  throw new UnsupportedActionException(action);
		}

		/// <summary>
		///   Get TabItem element for a given subitem.
		/// </summary>
		/// <param name="subitem">tabitem name, -index or -type</param>
		/// <returns></returns>
      protected override AutomationElement FindSubItemElement(Subitem subitem) {
          if (FtDebug.DEBUG) {
            debug.debug("TabControlProxy, findSubItemElement : " + subitem);
		  }
			AutomationElementCollection elements = UIAHelper.GetSelectionItemsFromContainer(myTestObject);

				if (elements != null && elements.Count > 0) {
				  int index = -1;
				  String text = null;
				  int knownIndex = -1;
				  if (subitem is Index) {
					  index = ((Index)subitem).GetIndex();
						if (FtDebug.DEBUG) {
					    debug.debug("TabControlProxy, findSubItemElement subitem is index: " + index);
						}
					  // Out-of-range indexes fail here rather than falling through the loop below
					  // unmatched.
					  if (index < 0 || index >= elements.Count) {
						  throw new SubitemNotFoundException(subitem);
					  }
				  } else if (subitem is Text) {
				  	knownIndex = ((Text)subitem).GetIndex();
						text = ((Text)subitem).GetText();
						if (FtDebug.DEBUG) {
					    debug.debug("TabControlProxy, findSubItemElement subitem is text: " + knownIndex + " - " + text);
						}
				  }
				  IEnumerator enumerator = elements.GetEnumerator();
	  			for (int i=0; i<elements.Count && enumerator.MoveNext(); i++) {
	  			  AutomationElement element = enumerator.Current as AutomationElement;
	  			  // For an Index subitem, text stays null, so only the position test can match. A
	  			  // subitem of any other type leaves index at -1 and text at null, matches
	  			  // nothing, and reaches the final throw.
	  			  if (text == null && index == i) {
							if (FtDebug.DEBUG) {
						    debug.debug("TabControlProxy, findSubItemElement return: " + element);
							}
	  			    return element;
	  			  } else if (UIAHelper.GetConcatenatedTextData(element).Equals(text)) {
	  			    // Here knownIndex is compared with the absolute position, and 0 accepts the
	  			    // first text match. With tabs A, B, A, Text("A", 2) returns the third tab and
	  			    // Text("A", 0) returns the first. Text("A", 1) matches neither test and
	  			    // throws.
	  			    if (knownIndex == i || knownIndex == 0) {
							if (FtDebug.DEBUG) {
						    debug.debug("TabControlProxy, findSubItemElement return2 : " + element);
								}
	  			      return element;
	  			    }
	  			  }
				  }
				}

		  throw new SubitemNotFoundException(subitem);
		}

		private int GetIndexForSubitem(Subitem subitem) {
			AutomationElementCollection elements = UIAHelper.GetSelectionItemsFromContainer(myTestObject);
			if (elements!=null && elements.Count > 0) {
				if (subitem is Index) {
					int index = ((Index)subitem).GetIndex();
					if (index < 0 || index >= elements.Count) {
						throw new SubitemNotFoundException(subitem);
					}
					return index;
				} else if (subitem is Text) {
				  int knownIndex = ((Text)subitem).GetIndex();
					String text = ((Text)subitem).GetText();
					IEnumerator enumerator = elements.GetEnumerator();
					for (int i=0; i<elements.Count && enumerator.MoveNext(); i++) {
						if (UIAHelper.GetConcatenatedTextData(enumerator.Current as AutomationElement).Equals(text)) {
							// Unlike in FindSubItemElement, knownIndex counts matches down here.
							// With tabs A, B, A, Text("A", 1) skips the match at 0 and returns 2.
							if (knownIndex == 0) {
								return i;
							}
							knownIndex--;
						}
					}
				}
			}
			// An empty collection, an unmatched text or a subitem of another type ends here with
			// UnsupportedSubitemException, not SubitemNotFoundException.
			throw new UnsupportedSubitemException(subitem);
		}
		#endregion IItemsControl

		protected override Rectangle GetScreenRectangle(AutomationElement element) {
			Rectangle newRect = UIAHelper.GetNetRectangle(element.Current.BoundingRectangle);
		  if (FtDebug.DEBUG) {
				debug.debug("TabControlProxy, GetScreenRectangle, Tab, Rect : " + newRect + ", " + element.Current.ControlType.ProgrammaticName);
			}	
            if (UIAHelper.IsInvalidBoundingRectangle(element)) {
              if (FtDebug.DEBUG) {
                debug.error("TabControlProxy, GetScreenRectangle, Tab, (UIA ERROR)Wrong bounding rectangle for : " + element.Current.ControlType.ProgrammaticName + " : " + newRect);
              }
            	// Only tab items get the fallback. Other elements keep the rectangle computed from
            	// their own bounds, even when those bounds are invalid.
            	if (ControlType.TabItem.Equals(element.Current.ControlType)) {
            		AutomationElement child = TreeWalker.RawViewWalker.GetFirstChild(element);
            		// Raw-view children with empty bounds are skipped. The first child with bounds
            		// is measured through this same method, so an invalid nested tab item is
            		// resolved again one level deeper.
            		while (child != null && child.Current.BoundingRectangle.IsEmpty) {
            			child = TreeWalker.RawViewWalker.GetNextSibling(child);
            		}
            		if (child != null) {
              	newRect = GetScreenRectangle(child);
              	if (FtDebug.DEBUG) {
              		debug.warning("TabControlProxy, GetScreenRectangle, Tab, (calc)new Rect : " + newRect + " from tabitem child " + child.Current.ControlType.ProgrammaticName);
              	}
            		}
            	}
            }
			return newRect;
 	    }


	} //end of CLASS TabControlProxy

} //end of NAMESPACE Rational.Test.Ft.Domain.UIA
