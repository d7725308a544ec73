namespace Rational.Test.Ft.Domain.UIA {
	using System;
	using System.Diagnostics;
	using System.Windows;
	using System.Windows.Automation;
	using Rational.Test.Ft.Util;
	using Forms = System.Drawing;
	using System.Collections;
	using Rational.Test.Ft;
	using Rational.Test.Ft.Script;

	/// <summary>
	/// This class has UIAutomation core intilization information and helper functions.
	/// </summary>
	public class UIAHelper {
        
		/// <summary>
		/// Gets top-level element from process id.
		/// 
		/// </summary>
		/// <param name="pid">process id for the given testobject</param>
		/// <returns>the top-level element of the given process
		/// 
		/// </returns>
		public static AutomationElement FindElementByProcessId(int pid) {
			// Polls with no delay or timeout until a top-level window of the process appears, so
			// the call blocks forever if the process never shows one.
			AutomationElement element = null;
			PropertyCondition pc = new PropertyCondition(AutomationElement.ProcessIdProperty, pid);
			// Only direct children of the desktop root are searched, so the result is a top-level
			// window, not a nested control.
			while (element == null) {
				element = AutomationElement.RootElement.FindFirst(TreeScope.Children, pc);
			}
			return element;
		}

        /// <summary>
        /// Find the automation element of the given process
        /// </summary>
        /// <param name="processName">name of the processs</param>
        /// <returns>the found automation element</returns>
        public static AutomationElement FindElementByProcessName(String processName)
        {
            // Stays null when no process has the name or none of its processes has a top-level
            // window yet.
            AutomationElement targetElement = null;

            Process[] processes = Process.GetProcessesByName(processName);
            if (processes.Length > 0)
            {
                // Several processes can share a name; the first one in the returned order that
                // owns a top-level window wins.
                for(int i=0; i<processes.Length ; i++)
                {
                    int processId = processes[i].Id;
                    PropertyCondition pc = new PropertyCondition(AutomationElement.ProcessIdProperty, processId);
                    targetElement = AutomationElement.RootElement.FindFirst(TreeScope.Children, pc);
                    if (targetElement != null)
                    {
                        break;
                    }
                }
            }
            
            return targetElement;
        }

        /// <summary>
		/// Gets all elements with the given class name.
		/// </summary>
		/// <param name="classname">the class name of the elements to search for</param>
		/// <returns>the collection of matching elements</returns>
		public static AutomationElementCollection FindElementByClassName(String classname) {
			AutomationElementCollection collection = null;
			PropertyCondition pc = new PropertyCondition(AutomationElement.ClassNameProperty, classname);
			// Repeats the search until FindAll returns a collection; an empty collection is not
			// null, so a search that finds nothing still ends the loop.
			while (collection == null) {
				// Walks every descendant of the desktop, which can be slow on a busy desktop.
				collection = AutomationElement.RootElement.FindAll(TreeScope.Descendants, pc);
			}
			return collection;
		}
        
		/// <summary>
		/// Allows to search for elements with specified property value among the descendants of the parent
		/// 
		/// </summary>
		/// <param name="parent">the parent on which all search is based (not included)</param>
		/// <param name="property">the property of the element to search for</param>
		/// <param name="propVal">property value of the element to seach for</param>
		/// <param name="treeSearchCondition">condition for which the search will be performed</param>
		/// <returns>the elements with the given property value
		/// 
		/// </returns>
		public static AutomationElementCollection FindChildrenByIntProperty(AutomationElement parent, AutomationProperty property, int propVal, Condition treeSearchCondition) {
			PropertyCondition pc = new PropertyCondition(property, propVal);
			return CommonFind(parent, TreeScope.Descendants, treeSearchCondition, pc);
		}

		/// <summary>
		/// Searches the descendants of the parent for elements with the given name and control type
		/// </summary>
		/// <param name="parent">the parent on which the search is based on (not included)</param>
		/// <param name="name">the name of the element to be searched for</param>
		/// <param name="type">the type of the element to be searched for</param>
		/// <param name="treeSearchCondition">condition for which the search will be performed</param>
		/// <returns>the matching elements</returns>
		public static AutomationElementCollection FindChildrenByName(AutomationElement parent, String name, ControlType type, Condition treeSearchCondition) {
			// An empty name is rejected like null, so callers cannot search for unnamed elements
			// through this method.
			if (String.IsNullOrEmpty(name)) {
				throw new ArgumentNullException("name", ParamIsNull);
			}
			if (type == null) {
				throw new ArgumentNullException("type", ParamIsNull);
			}

			// The name is logged twice because both the first and second placeholders take the
			// same value.
			debug.Verbose(String.Format("findchild: '{0}' '{1}' '{2}'", name, name, type.LocalizedControlType));

			// The control type is always part of the condition, so a name match of a different
			// type is never returned.
			PropertyCondition pc = new PropertyCondition(AutomationElement.ControlTypeProperty, type);
			return FindByName(parent, name, TreeScope.Descendants, treeSearchCondition, pc);
		}


        /// <summary>
        /// Searches the descendants of the parent for elements with the given class name and control type
        /// </summary>
        /// <param name="parent">the parent on which the search is based on (not included)</param>
        /// <param name="classname">the classname of the element to be searched for</param>
        /// <param name="type">the type of the element to be searched for</param>
        /// <param name="treeSearchCondition">condition for which the search will be performed</param>
        /// <returns>the matching elements</returns>
        public static AutomationElementCollection FindChildrenByClassName(AutomationElement parent, String classname, ControlType type, Condition treeSearchCondition)
        {
            // An empty class name is rejected like null, matching FindChildrenByName.
            if (String.IsNullOrEmpty(classname))
            {
                throw new ArgumentNullException("classname", ParamIsNull);
            }
            if (type == null)
            {
                throw new ArgumentNullException("type", ParamIsNull);
            }

            debug.Verbose(String.Format("findchild: '{0}' '{1}' '{2}'", classname, classname, type.LocalizedControlType));

            PropertyCondition pc = new PropertyCondition(AutomationElement.ControlTypeProperty, type);
            return FindByClassName(parent, classname, TreeScope.Descendants, treeSearchCondition, pc);
        }
		/// <summary>
		/// Utility method that searches for . Depending on the TreeScope, one must exclude rootelement from search
		/// </summary>
		/// <param name="rootElement">root element on which search is based</param>
		/// <param name="name">name of the element to search for</param>
		/// <param name="scope">eg., if TreeScope.Children, search on just the immediate child of rootElement will be done (not including rootelement)</param>
		/// <param name="treeSearchCondition">condition for which the search will be performed</param>
		/// <param name="conditions">additional conditions to add for use in AndCondition</param>
		/// <returns>the matching elements</returns>
		private static AutomationElementCollection FindByName(AutomationElement rootElement, string name, TreeScope scope, Condition treeSearchCondition, params Condition[] conditions) {
			// The name condition is appended after the caller's conditions, so the result holds
			// the given conditions and the name, which compares ignoring case.
			Condition[] cn = new Condition[conditions.Length + 1];
			conditions.CopyTo(cn, 0);cn[cn.Length - 1] = new PropertyCondition(AutomationElement.NameProperty, name, PropertyConditionFlags.IgnoreCase);
			return CommonFind(rootElement, scope, treeSearchCondition, cn);
		}

        private static AutomationElementCollection FindByClassName(AutomationElement rootElement, string classname, TreeScope scope, Condition treeSearchCondition, params Condition[] conditions)
        {
            // Same layout as FindByName: the caller's conditions first, then a case-insensitive
            // class name condition last.
            Condition[] cn = new Condition[conditions.Length + 1];
            conditions.CopyTo(cn, 0); 
            cn[cn.Length - 1] = new PropertyCondition(AutomationElement.ClassNameProperty, classname, PropertyConditionFlags.IgnoreCase);
           
            return CommonFind(rootElement, scope, treeSearchCondition, cn);
        }

		/// <summary>
		/// All searches end here; the given conditions are ANDed with treeSearchCondition, which
		/// therefore must not be null.
		/// </summary>
		private static AutomationElementCollection CommonFind(AutomationElement rootElement, TreeScope scope, Condition treeSearchCondition, params Condition[] conditions) {
			Condition condition = null;
			// A single condition is used as is, because AndCondition needs at least two operands.
			if (1 == conditions.Length)
				condition = conditions[0];
			else
				condition = new AndCondition(conditions);

			// treeSearchCondition restricts the view searched, for example to control or content
			// elements, on top of the property match.
			AndCondition sc = new AndCondition(condition, treeSearchCondition);
			return rootElement.FindAll(scope, sc);
		}
        
		/// <summary>
		/// This method determines if you can search and find 'element' (given) in anyway so that you end up with the same element. This will be used to add the parameter
		/// searchProperties to the proxy.
		/// 
		/// </summary>
		/// <param name="element">the element to look for among its parent's children</param>
		/// <returns>true if the element is found among its parent's children</returns>
		public static bool CanFindThisFromParent(AutomationElement element) {
			bool ret = false;
			// The desktop root has no parent, so it is reported as not findable.
			if (element != null && element != AutomationElement.RootElement) {
				AutomationElement parent = GetParent(element);

				// Uses the control view walker directly, not ControlTreeWalker, so this answer
				// does not change when ControlTreeWalker is replaced.
				AutomationElement child = TreeWalker.ControlViewWalker.GetFirstChild(parent);
				while (child != null) {
					if (child.Equals(element)) {
						ret = true;
						break;
					}
					child = TreeWalker.ControlViewWalker.GetNextSibling(child);
				}
			}
			if (FtDebug.DEBUG) {
				debug.debug("CanFindThisFromParent : " + ret + " : " + (element == null ? "null" : element.Current.ControlType.ProgrammaticName));
			}
			return ret;
		}
        
		/// <summary>
		/// Shared by every caller in the process; setting ControlTreeWalker changes how
		/// GetChildren(parent) and GetParent(element) walk for all of them.
		/// </summary>
		private static TreeWalker controlTreeWalker = TreeWalker.ControlViewWalker;
		public static TreeWalker ControlTreeWalker {
			get {
				return controlTreeWalker;
			}

			set {
				controlTreeWalker = value;
			}
		}


		/// <summary>
		/// Gets the children of the given element
		/// </summary>
		/// <param name="parent">the parent element on which the search will be done</param>
		/// <returns>ArrayList of children elements</returns>
		public static ArrayList GetChildren(AutomationElement parent) {
			// Children come in sibling order from the current ControlTreeWalker; an element
			// without children gives an empty list.
			AutomationElement element = controlTreeWalker.GetFirstChild(parent);
			ArrayList children = new ArrayList();
			while (element != null) {
				children.Add(element);
				element = controlTreeWalker.GetNextSibling(element);
			}
			return children;
		}

		/// <summary>
		/// Gets the children of the given element with the given treewalker type
		/// </summary>
		/// <param name="parent">the parent element on which the search will be done</param>
		/// <param name="type">the automation tree walker type</param>
		/// <returns>ArrayList of children elements</returns>
		public static ArrayList GetChildren(AutomationElement parent, TreeWalkerType type) {
			TreeWalker tw = TreeWalkerHelper.GetTreeWalker(type);
			AutomationElement element = tw.GetFirstChild(parent);
			ArrayList children = new ArrayList();
			while (element != null) {
				children.Add(element);
				element = tw.GetNextSibling(element);
			}
			return children;
		}

		/// <summary>
		/// Get the immediate parent of the given element
		/// </summary>
		public static AutomationElement GetParent(AutomationElement element) {
			return controlTreeWalker.GetParent(element);
		}

		/// <summary>
		/// Get the immediate parent of the given element with the tree walker type
		/// </summary>
		public static AutomationElement GetParent(AutomationElement element, TreeWalkerType type) {
			TreeWalker tw = TreeWalkerHelper.GetTreeWalker(type);
			return tw.GetParent(element);
		}

		/// <summary>
		/// Gets the immediate parent which is a selection item container from the given element
		/// </summary>
		public static AutomationElement GetSelectionItemContainer(AutomationElement selectionItem) {
			object selPattern = null;
			if (selectionItem.TryGetCurrentPattern(SelectionItemPattern.Pattern, out selPattern)) {
				return ((SelectionItemPattern)selPattern).Current.SelectionContainer;
			}
			else {
				return null;
			}
		}

		/// <summary>
		/// Gets all of the selection items from container
		/// </summary>
		public static AutomationElementCollection GetSelectionItemsFromContainer(AutomationElement selectionContainer) {
			PropertyCondition pc = new PropertyCondition(SelectionItemPattern.SelectionContainerProperty, selectionContainer);
			return selectionContainer.FindAll(TreeScope.Descendants, pc);
		}

		/// <summary>
		/// Gets the index of the given element in the given collection item
		/// </summary>
		public static int GetSelectionIndexInCollection(AutomationElement element, AutomationElementCollection items) {
			// Returns -1 when the collection is null, empty or does not contain the element;
			// otherwise returns the zero-based position in enumeration order.
			int index = -1;
			if ((items != null) && items.Count > 0) {
				debug.debug("items : " + items.Count);
				IEnumerator enumerator = items.GetEnumerator();
				index = 0;
				while (enumerator.MoveNext()) {
					if (element.Equals(enumerator.Current))
						return index;
					index++;
				}
				// Reached only when the loop ends without a match, so a full scan with no hit
				// gives -1, not the count.
				index = -1;
			}
			return index;
		}

		/// <summary>
		/// Gets the index of the given element in the parent container
		/// </summary>
		public static int GetSelectionIndexFromContainer(AutomationElement element, AutomationElement container) {
			debug.debug("get selection index for " + element.Current.ControlType.ProgrammaticName + " in " + container.Current.ControlType.ProgrammaticName);
			return GetSelectionIndexInCollection(element, GetSelectionItemsFromContainer(container));
		}

		/// <summary>
		/// Gets the index of the given automation element amongst its siblings
		/// </summary>
		public static int GetSelectionIndexFromContainer(AutomationElement element) {
			debug.debug("get selection index for " + element.Current.ControlType.ProgrammaticName);
			// The container is null when the element has no SelectionItemPattern, and -1 is
			// returned then.
			AutomationElement container = GetSelectionItemContainer(element);
			if (container == null) {
				return -1;
			}
			debug.debug("got container for the item " + container.Current.ControlType.ProgrammaticName);
			return GetSelectionIndexInCollection(element, GetSelectionItemsFromContainer(container));
		}

		/// <summary>
		/// Gets the parent element of a certain type
		/// </summary>
		/// <param name="element">the child</param>
		/// <param name="type">the parent's controltype that needs to be searched for</param>
		/// <returns>the nearest ancestor of the given type, or null</returns>
		public static AutomationElement GetParentElementOfType(AutomationElement element, ControlType type) {
			AutomationElement parent = null;
			TreeWalker controlWalker = TreeWalker.ControlViewWalker;
			parent = controlWalker.GetParent(element);
			// The starting element itself is never tested, only its ancestors; the result is null
			// when no ancestor has the type.
			while (parent != null && !type.Equals(parent.Current.ControlType))
				parent = controlWalker.GetParent(parent);

			return parent;
		}

		/// <summary>
		/// Get all of the text data from the given element
		/// </summary>
		public static string[] GetTextData(AutomationElement myTestObject) {
			// The default reads the content view and skips the bounds check, so any visible text
			// child counts.
			return GetTextData(myTestObject, TreeWalker.ContentViewWalker, false);
		}

		/// <summary>
		/// Get all of the text data from the given element
		/// </summary>
		public static string[] GetTextData(AutomationElement myTestObject, TreeWalker walker, bool checkBounds) {
			if (FtDebug.DEBUG) {
				debug.debug("get text data : " + myTestObject.Current.ControlType.ProgrammaticName + ", " + checkBounds);
			}
			ArrayList textItems = new ArrayList();
			String itemName = myTestObject.Current.Name;
			if (FtDebug.DEBUG) {
				debug.debug("get text data, name : " + itemName);
			}
			// The element's own name comes first in the result, before any child text.
			if (itemName != null && !"".Equals(itemName)) {
				textItems.Add(itemName);
			}
			AutomationElement child = walker.GetFirstChild(myTestObject);
			if (FtDebug.DEBUG) {
				debug.debug("get text data, child : " + child);
			}
			while (child != null) {
				if (FtDebug.DEBUG) {
					debug.debug("get text data, childType : " + child.Current.ControlType.ProgrammaticName);
				}
				// Only direct Text children are read; text nested deeper is ignored.
				if (ControlType.Text.Equals(child.Current.ControlType)) {
					if (!child.Current.IsOffscreen) {
						// With checkBounds, a child whose rectangle lies outside the parent's is
						// skipped, unless the parent has no usable rectangle.
						if (!checkBounds || myTestObject.Current.BoundingRectangle.Contains(child.Current.BoundingRectangle)) {
							String childname = child.Current.Name;
							if (FtDebug.DEBUG) {
								debug.debug("get text data, childname : " + childname);
							}
							if (childname != null && !"".Equals(childname)) {
								textItems.Add(childname);
							}
						}
						else if (checkBounds && IsInvalidBoundingRectangle(myTestObject)) {
							String childname = child.Current.Name;
							if (FtDebug.DEBUG) {
								debug.debug("get text data3, childname : " + childname);
							}
							if (childname != null && !"".Equals(childname)) {
								textItems.Add(childname);
							}
							break;
						}
					}
				}		
				child = walker.GetNextSibling(child);
				if (FtDebug.DEBUG) debug.debug("get text data, child2 : " + child);
			}
			if (FtDebug.DEBUG) {
				debug.debug("get text data ret : " + textItems.Count);
			}
			string[] ret = null;
			if (textItems.Count > 0) {
				ret = new string[textItems.Count];
				textItems.CopyTo(ret);
			}
			else {
				// Never returns an empty array; with no text the result is one empty string, so
				// callers can index [0].
				ret = new string[] {	
					""	
				};
			}
			return ret;
		}

		/// <summary>
		/// Gets the concatenated text data from the element
		/// </summary>
		public static string GetConcatenatedTextData(AutomationElement myTestObject) {
			// Unlike GetTextData, the default here checks bounds.
			return GetConcatenatedTextData(myTestObject, true);
		}

		/// <summary>
		/// Gets the concatenated text data from the element
		/// </summary>
		public static string GetConcatenatedTextData(AutomationElement myTestObject, bool checkBounds) {
			String textstr = "";
			// Uses the raw view, so text children hidden from the control and content views are
			// also read.
			for (AutomationElement child = TreeWalker.RawViewWalker.GetFirstChild(myTestObject); child != null; child = TreeWalker.RawViewWalker.GetNextSibling(child)) {
				if (ControlType.Text.Equals(child.Current.ControlType)) {
					if (!child.Current.IsOffscreen) {
						if (!checkBounds || myTestObject.Current.BoundingRectangle.Contains(child.Current.BoundingRectangle)) {
							String childname = child.Current.Name;
							if (childname != null && !"".Equals(childname)) {
								// Each name is followed by a space and the final Trim removes the
								// trailing one, so "Save" and "As" give "Save As".
								textstr += childname + " ";
							}
						}
						else if (checkBounds && IsInvalidBoundingRectangle(myTestObject)) {
							String childname = child.Current.Name;
							if (childname != null && !"".Equals(childname))
								textstr += childname;
							break;
						}
					}
				}
			}
			return textstr.Trim();
		}

		/// <summary>
		/// checks if the given element has no usable bounding rectangle
		/// </summary>
		public static bool IsInvalidBoundingRectangle(AutomationElement element) {
			// A rectangle counts as usable when it is not empty and at least one side is non-zero;
			// a null element counts as invalid.
			if (element != null && !element.Current.BoundingRectangle.IsEmpty && (element.Current.BoundingRectangle.Height != 0 || element.Current.BoundingRectangle.Width != 0)) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// Gets the subitems of the given element
		/// </summary>
		public static ArrayList GetChildItems(AutomationElement element) {
			AutomationElement child = TreeWalker.RawViewWalker.GetFirstChild(element);
			ArrayList children = new ArrayList();
			while (child != null) {
				children.Add(child);
				child = TreeWalker.RawViewWalker.GetNextSibling(child);
			}
			return children;
		}

		/// <summary>
		/// Concatenates the names of child elements into a string
		/// </summary>
		public static string GetChildrenItemsText(AutomationElement element) {
			ArrayList children = GetChildItems(element);
			string ret = string.Empty;
			for (int i = 0, iMax = children.Count; i < iMax; i++) {
				// Names are joined with no separator, so "a" and "b" give "ab".
				ret += ((AutomationElement)children[i]).Current.Name;
			}
			return ret;
		}

		/// <summary>
		/// Does the /fake/ of clicking on the UI Element
		/// </summary>
		/// <param name="selectItem">the element to select</param>
		/// <returns>true if the element supports selection and was selected</returns>
		public static bool selectItem(AutomationElement selectItem) {
			object objSelectionItem = AutomationHelper.GetControlPattern(selectItem, SelectionItemPattern.Pattern);
			if (objSelectionItem != null) {
				((SelectionItemPattern)objSelectionItem).Select();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Checks if the given element is contained in a datagrid cell contrlol and gets that particular parent element.
		/// </summary>
		public static AutomationElement IsContainedInDataGridCell(AutomationElement element) {
			AutomationElement current = element;
			GridItemPattern gridItemPattern = null;
			// Stops at the desktop root or at the grid itself, so a grid never reports itself as
			// its own cell.
			while (current != null && !AutomationElement.RootElement.Equals(current) && !ControlType.DataGrid.Equals(current.Current.ControlType)) {
				gridItemPattern = AutomationHelper.GetGridOrTableItemPattern(current);
				if (gridItemPattern != null) {
					break;
				}
				current = GetParent(current);
			}
			// The loop can also end at the root or a DataGrid, where gridItemPattern stays null
			// and null is returned.
			if (gridItemPattern != null)
				return current;
			else
				return null;
		}

		/// <summary>
		/// Checks if the given element is contained in a dataagrid control and gets that particular parent element.
		/// </summary>
		public static AutomationElement IsContainedInDataGrid(AutomationElement element) {
			return IsContainedInElement(element, ControlType.DataGrid);
		}

		/// <summary>
		/// Checks if the given element is contained in a particular control of a given controltype and gets that particular parent element.
		/// 
		/// </summary>
		public static AutomationElement IsContainedInElement(AutomationElement element, ControlType controlType) {
			if (element == null || controlType == null)
				return null;
			AutomationElement current = element;
			ControlType currentControlType = current.Current.ControlType;
			if (FtDebug.DEBUG) {
				debug.debug("Helper, IsContainedInElement, element, contorltype : " + currentControlType.ProgrammaticName + " : " + controlType.ProgrammaticName);
			}
			// The climb also stops at the first Window, so a match is only found inside the
			// element's own window; the element itself can match.
			while (current != null && !AutomationElement.RootElement.Equals(current) && !ControlType.Window.Equals(currentControlType) && !controlType.Equals(currentControlType)) {
				if (FtDebug.DEBUG) {
					debug.debug("Helper, IsContainedInElement, getting parent to find element : " + currentControlType.ProgrammaticName);
				}
				current = GetParent(current);
				// GetParent can return null at the top of the tree; reading its Current here then
				// throws before the loop test.
				currentControlType = current.Current.ControlType;
			}
			if (FtDebug.DEBUG) {
				debug.debug("Helper, IsContainedInElement, getting parent to find element1 : " + currentControlType.ProgrammaticName);
			}

			if (controlType.Equals(currentControlType)) {
				return current;
			}
			else {
				return null;
			}

		}

		/// <summary>
		/// Gets the element at the given screenposition
		/// </summary>
		public static AutomationElement GetElementAtPoint(Forms.Point screentPt) {
			return AutomationElement.FromPoint(GetWpfPoint(screentPt));
		}

		/// <summary>
		/// Checks if the given element is a Silverlight host window
		/// </summary>
		public static bool IsSilverlightHost(AutomationElement element) {
			if (FtDebug.DEBUG) {
				debug.debug("IsSilverlightHost:" + element.Current.ControlType + " -> " + element.Current.ClassName + " -> " + element.Current.Name);
			}
            // A match on either the window name or the class name is enough, but only for Window
            // elements.
            return element.Current.ControlType == ControlType.Window && ((("Silverlight Control".Equals(element.Current.Name))) || (("MicrosoftSilverlight".Equals(element.Current.ClassName))));
        }

        /// <summary>
        /// Checks if the given element is a browser root window
        /// </summary>
        public static bool IsRootBrowserWindow(AutomationElement element)
        {
            if (element.Current.ControlType == ControlType.Window)
            {
                return element.Current.ClassName.Equals("RootBrowserWindow");
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Checks if the given element is the desktop window
        /// </summary>
        public static bool IsDesktopWindow(AutomationElement element)
        {
            // The desktop is matched by its Pane control type together with its window class name.
            if (element.Current.ControlType == ControlType.Pane)
            {
                return element.Current.ClassName.Equals("#32769");
            }
            else
            {
                return false;
            }
        }

		/// <summary>
		/// Gets the parent process of the given element
		/// </summary>
		public static Process GetParentProcess(AutomationElement element) {
			// The walk goes up until it reaches an ancestor with a different process id from the
			// element, starting above the element itself.
			AutomationElement parent = GetParent(element);
			while (parent != null && element.Current.ProcessId == parent.Current.ProcessId) {
				parent = GetParent(parent);
			}
			return parent == null ? null : Process.GetProcessById(parent.Current.ProcessId);
		}

		/// <summary>
		/// Gets the Forms rectangle from Wpf rect
		/// </summary>
		public static Forms.Rectangle GetNetRectangle(System.Windows.Rect rect) {
			if (rect.IsEmpty) {
				return Forms.Rectangle.Empty;
			}
            // Coordinates are truncated toward zero, so 10.9 becomes 10 and -0.5 becomes 0.
            return new Forms.Rectangle((int)rect.X, (int)rect.Y, (int)rect.Width, (int)rect.Height);
		}

		/// <summary>
		/// Gets the Forms point from Wpf point
		/// </summary>
		public static Forms.Point GetNetPoint(System.Windows.Point rect) {
			// Truncates like GetNetRectangle, so fractional screen positions lose their fraction.
			return new Forms.Point((int)rect.X, (int)rect.Y);
		}

		/// <summary>
		/// Gets the Wpf point
		/// </summary>
		public static System.Windows.Point GetWpfPoint(Forms.Point rect) {
			return new System.Windows.Point(rect.X, rect.Y);
		}
            
		private static FtDebug debug = new FtDebug("SilverlightHelper");
        private static String ParamIsNull = "The parameter cannot be null/Nothing.";
    }
}
