/*
 * Connects a UI Automation data grid to the test framework. It records mouse clicks as script
 * arguments, finds header, cell and group subitems again during playback, and builds table test
 * data. When recording, ProcessMouseEvent calls InitBeforeAction at mouse-down to take a snapshot
 * of what is under the pointer. At mouse-up, ProcessPostUpMouseEvent calls GetActionArgs, which
 * uses GetTableSubItemInfo and a GetActionArgsOn* helper to build the arguments. During playback,
 * FindSubItemElement and SetState turn those subitems back into elements. GetTestData reads rows
 * through the grid or table pattern, and it restores scroll position, group expansion and
 * selection afterwards.
 */
using System;
using System.Windows.Automation;
using Rational.Test.Ft;
using System.Collections;
using Rational.Test.Ft.Object.Interfaces;
using System.Drawing;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using System.Text;
using Action = Rational.Test.Ft.Script.Action;


namespace Rational.Test.Ft.Domain.UIA {

	/// <summary>
	/// Reports the role "Table". Of the three SetState overloads, only the one that takes a single
	/// subitem does any work; the other two always throw.
	/// </summary>
	public class DataGridProxy : ControlWithSubobjectsProxy, ISubitem {

		/// <summary>
		/// These flags carry state from the mouse-down to the mouse-up of one click.
		/// InitBeforeAction sets them and ProcessPostUpMouseEvent reads them. InitBeforeAction
		/// clears all four at the start of each new single click.
		/// </summary>
		private bool isActionOnGroup = false;
		private bool isActionOnCheckBoxCell = false;
		/// <summary>
		/// Holds whether the group under the pointer was Expanded at mouse-down. Any other state,
		/// or a click that is not on a group, leaves it false. hasGroupStateChanged compares the
		/// state after the click against this value.
		/// </summary>
		private bool isGroupExpanded = false;
		/// <summary>
		/// Only GetActionArgsOnGroup sets this to true, and ProcessPostUpMouseEvent reaches that
		/// method through GetActionArgs just before it tests the flag.
		/// </summary>
		private bool isGroupStateChanged = false;

		/// <summary>
		/// The two keys are constants because GetTestData uses them as case labels in its switch.
		/// </summary>
		protected const string TESTDATA_CONTENTS = "contents";
		protected const string TESTDATA_SELECTED = "selected";

		/// <summary>
		/// The descriptions are looked up through Message.Fmt for each proxy instance. GetTestData
		/// treats a non-null description as the sign that a table should be built.
		/// </summary>
		protected String TESTDATA_CONTENTS_DESCRIPTION = Message.Fmt("wpf.listview.datavp_tablecontents");
		protected String TESTDATA_SELECTED_DESCRIPTION = Message.Fmt("flex.datagridproxy.datavp_selected");

		public DataGridProxy(UIATestDomainImplementation domain, object theTestObject) : base(domain, theTestObject) {
			ResetDataGridHierarchy(myTestObject);
		}

		public override String GetRole() {
			return "Table";
		}

		/// <summary>
		/// Wraps each raw element from GetChildren in a proxy through domain.GetProxy. A proxy that
		/// should be mapped is kept. A proxy that should not be mapped is replaced by its own
		/// mappable children, so unmapped wrappers are flattened away. The method returns null when
		/// nothing qualifies.
		/// </summary>
		public override ProxyTestObject[] GetMappableChildren() {
			if (FtDebug.DEBUG) {
				debug.debug("DataGridProxy, GetMappableChildren.");
			}

			ProxyTestObject[] mappableChildren = null;


			ArrayList proxyElements = new ArrayList();
			GetChildren(myTestObject, proxyElements);

			if (FtDebug.DEBUG) {
				debug.debug("DataGridProxy, GetMappableChildren, proxyElements : " + proxyElements.Count + " " + myTestObject.Current.ControlType.ProgrammaticName);
			}

			if (proxyElements.Count > 0) {
				ArrayList pte = new ArrayList(proxyElements.Count);
				for (int i = 0; i < proxyElements.Count; i++) {
					ProxyTestObject pto = domain.GetProxy(proxyElements[i]);
					if (pto.ShouldBeMapped()) {
						pte.Add(pto);
					}
					else {
						ProxyTestObject[] ptoChildren = pto.GetMappableChildren();
						for (int j = 0; ptoChildren != null && j < ptoChildren.Length; j++) {
							pte.Add(ptoChildren[j]);
						}

					}
				}
				if (pte.Count > 0) {
					mappableChildren = new ProxyTestObject[pte.Count];
					for (int i = 0; i < pte.Count; i++) {
						mappableChildren[i] = (ProxyTestObject)pte[i];
					}
				}
			}

			// This runs even when mappableChildren is still null, that is, when the grid gave no
			// elements or none of them were mappable.
			CalculateProperties(mappableChildren);

			return mappableChildren;
		}


		/// <summary>
		/// Walks the control view one level at a time and collects elements into proxyElements,
		/// recursing into some container types. Header, HeaderItem, DataItem and Custom elements
		/// are descended into but are never added themselves. Text, Image and CheckBox elements are
		/// added only when the element being walked has no grid or table item pattern, so content
		/// inside a cell is skipped. Every other control type is added as it is.
		/// </summary>
		private void GetChildren(AutomationElement element, ArrayList proxyElements) {
			AutomationElement child = TreeWalker.ControlViewWalker.GetFirstChild(element);
			while (child != null) {
				ControlType type = child.Current.ControlType;
				// A Group is descended into only when its first child is a List that has at least
				// one child; otherwise the whole group is dropped. Recursion starts at the group,
				// so the List itself falls to the final else branch and is added.
				if (type.Equals(ControlType.Group)) {
					AutomationElement groupChild = TreeWalker.ControlViewWalker.GetFirstChild(child);
					if (groupChild != null) {
						if (ControlType.List.Equals(groupChild.Current.ControlType)) {
							groupChild = TreeWalker.ControlViewWalker.GetFirstChild(groupChild);
							if (groupChild != null) {
								GetChildren(child, proxyElements);
							}
						}
					}
				}
				else if (type.Equals(ControlType.Header) || type.Equals(ControlType.HeaderItem)
						|| type.Equals(ControlType.DataItem) || type.Equals(ControlType.Custom)) {
					GetChildren(child, proxyElements);
				}
				else if (type.Equals(ControlType.Text) || type.Equals(ControlType.Image)
						|| type.Equals(ControlType.CheckBox)) {
					if (AutomationHelper.GetGridOrTableItemPattern(element) == null) {
						proxyElements.Add(child);
					}
				}

				else {
					proxyElements.Add(child);
				}
				child = TreeWalker.ControlViewWalker.GetNextSibling(child);
			}
		}


		/// <summary>
		/// Called only at the start of a single click. It resolves the element under the first
		/// event's point, and the four flags it sets are read after mouse-up.
		/// </summary>
		private void InitBeforeAction(IMouseActionInfo action) {
			if (FtDebug.DEBUG) {
				debug.debug("DataGridProxy, InitBeforeAction : " + action.GetEventState() + " " + action.GetClickCount() + " " + action.IsDrag());
			}

			IMouseEventInfo mei = action.GetEventInfo(0);
			int mouseUpIndex = action.GetEventCount() - 1;
			IMouseEventInfo mep = action.GetEventInfo(mouseUpIndex);

			Point point = new Point(mei.GetX(), mei.GetY());
			// Runs at mouse-down, before the click has any effect, so the group state stored below
			// is the state before the click.
			TableSubitemInfo tsi = GetTableSubItemInfo(point);

			AutomationElement subitem = tsi.controlAtPoint;
			AutomationElement table = tsi.tableControl;
			// All flags are cleared before any early return, so a checkbox or group flag from an
			// earlier click cannot carry over into this one.
			isGroupExpanded = false;
			isActionOnCheckBoxCell = false;
			isActionOnGroup = false;
			isGroupStateChanged = false;

			if (table != null) {
				if (FtDebug.DEBUG) {
					debug.debug("DataGridProxy, InitBeforeAction : " + subitem.Current.ControlType.ProgrammaticName + " " + table.Current.ControlType.ProgrammaticName + " " + table.Current.Name + " " + tsi.row + "," + tsi.column);
				}

				// A CheckBox counts as a cell checkbox only when the ancestor where
				// GetTableSubItemInfo stopped has a grid or table item pattern. The early return
				// skips the group checks below.
				if (ControlType.CheckBox.Equals(subitem.Current.ControlType)) {
					if (AutomationHelper.GetGridOrTableItemPattern(table) != null) {
						isActionOnCheckBoxCell = true;
						return;
					}
				}

				// tableControl is the element where the upward walk stopped. When that is a Group,
				// the click landed on a group row rather than on a cell.
				if (ControlType.Group.Equals(table.Current.ControlType)) {
					if (FtDebug.DEBUG) {
						debug.debug("DataGridProxy, InitBeforeAction, Group : " + table.Current.Name);
					}

					isActionOnGroup = true;
					// GetTheGroup may swap an unnamed group that has no ExpandCollapsePattern for
					// a matching element nearby, so that the state can be read.
					AutomationElement theGroup = GetTheGroup(table);
					object pattern;
					if (theGroup.TryGetCurrentPattern(ExpandCollapsePattern.Pattern, out pattern)) {
						ExpandCollapseState state = ((ExpandCollapsePattern)pattern).Current.ExpandCollapseState;
						if (FtDebug.DEBUG) {
							debug.debug("DataGridProxy, InitBeforeAction, Group, state : " + state);
						}
						if (ExpandCollapseState.Expanded.Equals(state)) {
							isGroupExpanded = true;
						}
					}
				}
			}
		}

		/// <summary>
		/// Clears currentMethod on every event, so only a path that assigns it again, such as
		/// ProcessPostUpMouseEvent, can leave a method to record. Event-state values other than the
		/// five cases do nothing.
		/// </summary>
		public override void ProcessMouseEvent(IMouseActionInfo action) {
			if (FtDebug.DEBUG) {
				debug.debug("DataGridProxy, Process Mouse Event: event : " + action.GetEventState() + " " + action.GetClickCount() + " " + action.IsDrag());
			}

			currentMethod = null;

			switch (action.GetEventState()) {
				// For state 1 with a single click, the snapshot is taken first. A click on a cell
				// checkbox skips the base mouse-down handling because it is recorded later as
				// setState.
				case 1:
					if (action.GetClickCount() == 1) {
						InitBeforeAction(action);
						if (!isActionOnCheckBoxCell) {
							base.ProcessPreDownMouseEvent(action);
						}
					}
					return;

				case 2:
					// State 2 is passed to the base only for multi-clicks or drags. A plain single
					// click on an ordinary cell therefore gets only the base handling from state
					// 1.
					if (action.GetClickCount() != 1 || action.IsDrag()) {
						base.ProcessPreUpMouseEvent(action);
					}
					return;

				case 3:
					return;

				case 4:
					// State 4 does extra work only when InitBeforeAction marked the click as a
					// group or checkbox-cell click.
					if (isActionOnGroup || isActionOnCheckBoxCell) {
						ProcessPostUpMouseEvent(action);
					}
					return;

				case 8:
					ProcessHoverMouseEvent(action);
					return;
			}
		}


		/// <summary>
		/// Rebuilds the arguments at the mouse-down point after the click has finished, so a
		/// checkbox or group records the state that results from the click.
		/// </summary>
		protected void ProcessPostUpMouseEvent(IMouseActionInfo action) {
			if (FtDebug.DEBUG) {
				debug.debug("DataGridProxy, ProcessPostUpMouseEvent : " + action);
			}

			int eventCount = action.GetEventCount();
			IMouseEventInfo mei = action.GetEventInfo(0);
			Point point1 = new Point(mei.GetX(), mei.GetY());
			int clickCount = action.GetClickCount();

			// This call must come before the test below. For a group it reaches
			// GetActionArgsOnGroup, which is the only place that sets isGroupStateChanged.
			clickArgs = GetActionArgs(point1);

			// A group click that left the expand state unchanged records nothing here, because
			// currentMethod is still null from ProcessMouseEvent.
			if (isGroupStateChanged || isActionOnCheckBoxCell) {
				currentMethod = "setState";
				SetMethodSpecification(action, currentMethod, clickArgs, preDownState);
			}
		}

		/// <summary>
		/// Returns null for every point after the debug trace, so this proxy offers no child object
		/// by hit test.
		/// </summary>
		public override object GetChildAtPoint(Point pt) {
			if (FtDebug.DEBUG) {
				debug.Debug("DataGridProxy, GetChildAtPoint, called for : " + myTestObject.Current.ControlType.ProgrammaticName + " at point " + pt);
			}
			return null;
		}


		/// <summary>
		/// Chooses an argument builder from where GetTableSubItemInfo stopped, and the order of the
		/// checks matters. Header gives nothing of its own and falls back to the base. HeaderItem
		/// and Group have dedicated builders. Row and column both -1 go to the base through
		/// GetActionArgsOnRowDetails. A CheckBox inside a cell becomes a state action plus a cell.
		/// Any other hit with both indices at zero or above becomes a plain cell. For example, a
		/// text cell at row 2, column 3 gives Cell(Column(3), Row(2)).
		/// </summary>
		protected override ArrayList GetActionArgs(Point point) {
			if (FtDebug.DEBUG) {
				debug.debug("DataGridProxy, GetActionArgs");
			}

			ArrayList args = new ArrayList();
			TableSubitemInfo tsi = GetTableSubItemInfo(point);
			AutomationElement ctrlAtP = tsi.controlAtPoint;
			AutomationElement table = tsi.tableControl;

			if (table != null) {
				ControlType ct = table.Current.ControlType;

				if (FtDebug.DEBUG) {
					debug.debug("DataGridProxy, GetSubitemAtPoint : " + ct.ProgrammaticName + " " + table.Current.Name + " " + tsi.row + "," + tsi.column);
				}


				if (ControlType.Header.Equals(ct)) {
				// the model contains header cells, but nothing at the place where the table header is (col/row/...)
					// ignore
					if (FtDebug.DEBUG) {
						debug.debug("DataGridProxy, GetSubitemAtPoint, Header ?? : " + table.Current.Name);
					}
				}
				else if (ControlType.HeaderItem.Equals(ct)) {
					return GetActionArgsOnHeaderItem(tsi);
				}
				else if (ControlType.Group.Equals(ct)) {
					return GetActionArgsOnGroup(tsi);
				}

				else if (tsi.row == -1 && tsi.column == -1) {
					// Could be RowDetails Collapsed/Expanded
					return GetActionArgsOnRowDetails(tsi);
				}

				else if (ctrlAtP != null && tsi.row > -1 && tsi.column > -1) {
					if (ControlType.CheckBox.Equals(ctrlAtP.Current.ControlType)) {
						return GetActionArgsOnCheckBox(tsi);
					}
				}

				// Reached by a cell that is not a checkbox, or by a cell whose controlAtPoint is
				// null. If only one of row and column is at zero or above, this is skipped and the
				// base handles the point.
				if (!ControlType.Header.Equals(ct) && tsi.row > -1 && tsi.column > -1) {
					return GetActionArgsOnCell(tsi);
				}


			}
			return base.GetActionArgs(point);
		}

		/// <summary>
		/// Result of one hit test. row and column stay at -1 unless a grid or table item pattern
		/// was found. tableControl is the element where the upward walk stopped, which may be a
		/// row, header, group or window rather than the grid. controlAtPoint may have been replaced
		/// by a checkbox inside a selected row.
		/// </summary>
		class TableSubitemInfo {
			public AutomationElement tableControl;
			public AutomationElement controlAtCell;
			public Point point;
			public int row = -1;
			public int column = -1;
			public AutomationElement controlAtPoint;
		}

		/// <summary>
		/// Row-details clicks need no special arguments, so this only traces and passes the
		/// original point to the base.
		/// </summary>
		private ArrayList GetActionArgsOnRowDetails(TableSubitemInfo tsi) {
			if (FtDebug.DEBUG) {
				AutomationElementProxy.debug.debug("DataGridProxy, GetActionArgsOnRowDetails, Row Details.");
			}
			return base.GetActionArgs(tsi.point);
		}
		/// <summary>
		/// Reads the checkbox state after the click. Selected records Check, not-selected records
		/// Uncheck, and indeterminate records Undetermined. The action comes first and the Cell
		/// second, the order SetState(Action, Subitem) expects. If the proxy is not a
		/// CheckBoxProxy, only the cell is added.
		/// </summary>
		private ArrayList GetActionArgsOnCheckBox(TableSubitemInfo tsi) {
			if (FtDebug.DEBUG) {
				AutomationElementProxy.debug.debug("DataGridProxy, GetActionArgsOnCheckBox, Cell : " + tsi.row + ", " + tsi.column);
			}
			ArrayList args = new ArrayList();

			AutomationElement cb;
			cb = tsi.controlAtPoint;
			ProxyTestObject ptoCb = domain.GetProxy(cb);
			if (ptoCb is CheckBoxProxy) {
				State state = ((CheckBoxProxy)ptoCb).GetState();
				if (state.IsSelected()) {
					args.Add(Action.Check());
				}
				else if (state.IsNotSelected()) {
					args.Add(Action.Uncheck());
				}
				else if (state.IsIndeterminate()) {
					args.Add(Action.Undetermined());
				}
			}

			Subitem si = null;
			// Cell takes the column first and then the row, which is the reverse of the
			// row-then-column order in GridPattern.GetItem.
			si = new Cell(new Column(tsi.column), new Row(tsi.row));

			args.Add(si);
			return args;
		
		}

		private ArrayList GetActionArgsOnCell(TableSubitemInfo tsi) {
			if (FtDebug.DEBUG) {
				AutomationElementProxy.debug.debug("DataGridProxy, GetActionArgsOnCell, Cell : " + tsi.row + ", " + tsi.column);
			}

			ArrayList args = new ArrayList();

			Subitem si = null;
			si = new Cell(new Column(tsi.column), new Row(tsi.row));

			args.Add(si);
			return args;
		}

		/// <summary>
		/// Classifies the header item by its nearest DataItem or DataGrid ancestor. Under the
		/// DataGrid it is a column header. Under a DataItem it is a row header. If neither text nor
		/// index can be found, the list is returned empty.
		/// </summary>
		private ArrayList GetActionArgsOnHeaderItem(TableSubitemInfo tsi) {
			ArrayList args = new ArrayList();
			AutomationElement ctrlAtP = tsi.controlAtPoint;

			AutomationElement hi = tsi.tableControl;
			String headerItemText = UIAHelper.GetConcatenatedTextData(hi);

			if (FtDebug.DEBUG) {
				debug.debug("DataGridProxy, GetActionArgsOnHeaderItem, HeaderItem : " + headerItemText);
			}
			
			AutomationElement hicell = GetParentOfHeaderItemCell(hi);

			// A column header prefers its text, for example "Price" gives
			// ColumnHeader(Text("Price")). When the text is empty, the method falls back to the
			// header's position among the TablePattern column headers, found by element equality.
			if (ControlType.DataGrid.Equals(hicell.Current.ControlType)) {
				if (headerItemText != null && !"".Equals(headerItemText)) {
					args.Add(new ColumnHeader(new Text(headerItemText)));
				}
				else {
					TablePattern tp = GetTablePattern();
					if (tp != null) {
						int headerIndex = -1;

						AutomationElement[] headers = tp.Current.GetColumnHeaders();
						for (int i = 0; i < headers.Length; i++) {
							if (hi.Equals(headers[i])) {
								headerIndex = i;
								break;
							}
						}
						if (headerIndex != -1) {
							args.Add(new ColumnHeader(new Index(headerIndex)));
						}
						else if (FtDebug.DEBUG) {
							debug.warning("DataGridProxy, GetActionArgsOnHeaderItem, HeaderItem no index/text");
						}
					}
					else if (FtDebug.DEBUG) {
						debug.warning("DataGridProxy, GetActionArgsOnHeaderItem, HeaderItem no index/text");

					}
				}
			}
			else if (ControlType.DataItem.Equals(hicell.Current.ControlType)) {
				// The row index is taken from the first on-screen cell of the row that has a grid
				// or table item pattern, because the header item itself carries no index here.
				int rowindex = -1;

				AutomationElement cell = hicell.FindFirst(TreeScope.Children, GetPropertyConditionForCells());
				if (cell != null) {
					GridItemPattern gip = AutomationHelper.GetGridOrTableItemPattern(cell);
					if (gip != null) {
						rowindex = gip.Current.Row;
					}
				}
				else if (FtDebug.DEBUG) {
					debug.warning("DataGridProxy, GetActionArgsOnHeaderItem, rowheader, nocells.");

				}
				
				// Text and index together form a Text that carries both. For example, header "3"
				// on row 2 gives RowHeader(Text("3", 2)). Either value alone is used on its own
				// when the other is missing.
				if (headerItemText != null && !"".Equals(headerItemText) && rowindex != -1) {
					args.Add(new RowHeader(new Text(headerItemText,rowindex)));
				}
                else if (headerItemText != null && !"".Equals(headerItemText)) {
					args.Add(new RowHeader(new Text(headerItemText)));
				}
				else if (rowindex != -1) {
					args.Add(new RowHeader(new Index(rowindex)));
				}
            }

			return args;
		}

		/// <summary>
		/// Builds the arguments for a group click. When the expand state has changed since
		/// mouse-down, Collapse or Expand comes first. The group's path follows as a List of Text
		/// names, outermost first. If the group has no ExpandCollapsePattern, an empty list is
		/// returned.
		/// </summary>
		private ArrayList GetActionArgsOnGroup(TableSubitemInfo tsi) {
			ArrayList args = new ArrayList();
			AutomationElement table = tsi.tableControl;

			if (FtDebug.DEBUG) {
				debug.debug("DataGridProxy, GetActionArgsOnGroup, Group : " + table.Current.Name);
			}

			AutomationElement theGroup = GetTheGroup(table);
			String groupName = GetGroupName(theGroup);

			object pattern;
			if (theGroup.TryGetCurrentPattern(ExpandCollapsePattern.Pattern, out pattern)) {
				ExpandCollapseState state = ((ExpandCollapsePattern)pattern).Current.ExpandCollapseState;
				if (FtDebug.DEBUG) {
					debug.debug("DataGridProxy, GetActionArgsOnGroup, Group, state : " + state);
				}

				// A change marks isGroupStateChanged so that ProcessPostUpMouseEvent records
				// setState. A change to a state other than Collapsed or Expanded sets the flag but
				// adds no action.
				if (hasGroupStateChanged(state)) {
					if (FtDebug.DEBUG) {
						debug.debug("DataGridProxy, GetActionArgsOnGroup, Group, state changed from " + (isGroupExpanded ? "Expanded" : "Collapsed") + " to " + state);
					}
					isGroupStateChanged = true;
					if (ExpandCollapseState.Collapsed.Equals(state)) {
						args.Add(Rational.Test.Ft.Script.Action.Collapse());
					}
					else if (ExpandCollapseState.Expanded.Equals(state)) {
						args.Add(Rational.Test.Ft.Script.Action.Expand());
					}
				}

				AutomationElement current = theGroup;
				string currentName = groupName;

				ArrayList pathnames = new ArrayList();
				// Walks up while ancestors are Groups and inserts each name at the front. For
				// example, inner group "B" inside outer group "A" gives List(Text("A"),
				// Text("B")). The walk stops at the first ancestor that is not a Group.
				while (ControlType.Group.Equals(current.Current.ControlType)) {
					if (FtDebug.DEBUG) {
						debug.debug("DataGridProxy, GetActionArgsOnGroup, create path : " + currentName);
					}
					pathnames.Insert(0, new Text(currentName));
					current = UIAHelper.GetParent(current);
					currentName = GetGroupName(current);
				}
				Subitem[] subitems = new Subitem[pathnames.Count];
				pathnames.CopyTo(subitems);
				args.Add(new Rational.Test.Ft.Script.List(subitems));

				return args;
			}
			return args;
		}

		/// <summary>
		/// Returns false only when the state matches the one remembered at mouse-down. For example,
		/// with isGroupExpanded false, Collapsed gives false, while Expanded or PartiallyExpanded
		/// gives true.
		/// </summary>
		private bool hasGroupStateChanged(ExpandCollapseState state) {
			if (isGroupExpanded) {
				if (ExpandCollapseState.Expanded.Equals(state)) {
					return false;
				}
			}
			else {
				if (ExpandCollapseState.Collapsed.Equals(state)) {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Hit-tests the screen point, then walks up from the element found until it reaches one
		/// that has a grid or table item pattern, or one of the stop types. It records the row and
		/// column from that pattern and, when both are valid, the element that the grid reports for
		/// that cell.
		/// </summary>
		private TableSubitemInfo GetTableSubItemInfo(Point point) {
			if (FtDebug.DEBUG) {
				debug.debug("DataGridProxy, GetTableSubItemInfo, point : " + point);
			}

			System.Windows.Point pt = new System.Windows.Point(point.X, point.Y);
			AutomationElement elementAtPoint = AutomationElement.FromPoint(pt);
			if (FtDebug.DEBUG) {
				debug.Debug("DataGridProxy, GetTableSubItemInfo, subitemElementAtPoint : " + elementAtPoint.Current.ControlType.ProgrammaticName);
			}

			AutomationElement parent = UIAHelper.GetParent(elementAtPoint);
			// When the hit element sits directly in a DataItem, a selected row can report the cell
			// wrapper rather than the checkbox inside it. The checkbox is used instead only when
			// its bounds contain the point.
			if ((ControlType.DataItem).Equals(parent.Current.ControlType)) {

				object pattern1 = AutomationHelper.GetControlPattern(elementAtPoint, SelectionItemPattern.Pattern);
				object pattern2 = AutomationHelper.GetControlPattern(parent, SelectionItemPattern.Pattern);

				if (	((pattern1 != null) && (((SelectionItemPattern)pattern1).Current.IsSelected))
						|| ((pattern2 != null) && (((SelectionItemPattern)pattern2).Current.IsSelected))	) {
					// the row element is selected, we are clicking on the child of the DataItem
					AutomationElement child = TreeWalker.ControlViewWalker.GetFirstChild(elementAtPoint);
					if (child != null) {
						if (ControlType.CheckBox.Equals(child.Current.ControlType)) {

							if (child.Current.BoundingRectangle.Contains(pt)) {

								if (FtDebug.DEBUG) {
									debug.Debug("DataGridProxy, GetTableSubItemInfo, proxy at point is checkbox");
								}

								elementAtPoint = child;
							}
						}
					}
				}
			}


			AutomationElement subitemElementAtPoint = elementAtPoint;

			if (FtDebug.DEBUG) {
				debug.debug("DataGridProxy, GetSubItemInfo : " + subitemElementAtPoint.Current.ControlType.ProgrammaticName + " " + subitemElementAtPoint.Current.Name);
			}

			GridItemPattern gridItemPattern = null;
			// The pattern is tested before the walk moves up, so the hit element itself can be the
			// item that carries the row and column. The walk also ends at DataItem, Window,
			// Header, HeaderItem, DataGrid or Group, or when no parent remains.
			while (subitemElementAtPoint != null
					&& !((ControlType.DataItem).Equals(subitemElementAtPoint.Current.ControlType)
					|| (ControlType.Window).Equals(subitemElementAtPoint.Current.ControlType)
					|| (ControlType.Header).Equals(subitemElementAtPoint.Current.ControlType)
					|| (ControlType.HeaderItem).Equals(subitemElementAtPoint.Current.ControlType)
					|| (ControlType.DataGrid).Equals(subitemElementAtPoint.Current.ControlType)
					|| (ControlType.Group).Equals(subitemElementAtPoint.Current.ControlType)
				)
			) {
				gridItemPattern = AutomationHelper.GetGridOrTableItemPattern(subitemElementAtPoint);
				if (gridItemPattern != null) {
					break;
				}
				subitemElementAtPoint = UIAHelper.GetParent(subitemElementAtPoint);
				if (FtDebug.DEBUG) {
					debug.debug("DataGridProxy, GetSubItemInfo, getting parent : " + subitemElementAtPoint.Current.ControlType.ProgrammaticName);
				}
			}

			GridPattern gp = GetGridOrTablePattern();
			if (FtDebug.DEBUG) {
				debug.debug("DataGridProxy, GetSubItemInfo, got patterns : " + gridItemPattern + " ; " + gp);
				if (gp != null) {
					debug.debug("DataGridProxy, GetSubItemInfo, column count g : " + gp.Current.ColumnCount );
					debug.debug("DataGridProxy, GetSubItemInfo, row count g : " + gp.Current.RowCount);
				}
				if (gridItemPattern != null) {
					debug.debug("DataGridProxy, GetSubItemInfo, column g : " + gridItemPattern.Current.Column);
					debug.debug("DataGridProxy, GetSubItemInfo, row g : " + gridItemPattern.Current.Row);
				}

			}

			// Missing patterns are only traced. The result then keeps row and column at -1, which
			// GetActionArgs sends to the base or to a header or group builder.
			if (gp == null || gridItemPattern == null) {
				if (FtDebug.DEBUG) {
					debug.warning("DataGridProxy, GetSubItemInfo, table/grid patterns not available, down goes the Black Pearl.");
				}
			}

			TableSubitemInfo tsi = new TableSubitemInfo();
			tsi.point = point;
			tsi.tableControl = subitemElementAtPoint;
			tsi.controlAtPoint = elementAtPoint;
			if (gridItemPattern != null) {
				tsi.column = gridItemPattern.Current.Column;
				tsi.row = gridItemPattern.Current.Row;

				// controlAtCell is filled only when the grid pattern exists and both indices are
				// zero or above.
				if (gp != null && tsi.row > -1 && tsi.column > -1) {
					tsi.controlAtCell = gp.GetItem(tsi.row, tsi.column);
				}
			}

			return tsi;
		}

		/// <summary>
		/// Tries GridPattern first and then TablePattern. TablePattern derives from GridPattern, so
		/// either can be returned as a GridPattern.
		/// </summary>
		private GridPattern GetGridOrTablePattern() {
			GridPattern gridPattern = GetGridPattern();
			if (gridPattern == null) {
				gridPattern = GetTablePattern();
			}
			return gridPattern;
		}

		/// <summary>
		/// GetCurrentPattern throws InvalidOperationException when the element does not support the
		/// pattern. That case becomes null, so callers only need a null test.
		/// </summary>
		private TablePattern GetTablePattern() {
			TablePattern pattern = null;
			try {
				pattern = myTestObject.GetCurrentPattern(TablePattern.Pattern) as TablePattern;
			}
			catch (System.InvalidOperationException ioe) {
				AutomationElementProxy.debug.debug("GetTablePattern, exception : " + ioe.Message);
				return null;
			}
			return pattern;
		}

		private GridPattern GetGridPattern() {
			GridPattern pattern = null;
			try {
				pattern = myTestObject.GetCurrentPattern(GridPattern.Pattern) as GridPattern;
			}
			catch (System.InvalidOperationException ioe) {
				AutomationElementProxy.debug.debug("GetGridPattern, exception : " + ioe.Message);
				return null;
			}
			return pattern;
		}



		/// <summary>
		/// When a Group has no ExpandCollapsePattern and an empty name, the method searches the
		/// descendants of its control-view parent. It returns the first on-screen Group there with
		/// the same bounding rectangle and enabled flag. In every other case, and when nothing
		/// matches, the input element is returned unchanged.
		/// </summary>
		private AutomationElement GetTheGroup(AutomationElement group) {
			if (FtDebug.DEBUG) {
				debug.debug("DataGridProxy, GetTheGroup, " + group.Current.ControlType.ProgrammaticName + " : " + group.Current.Name);
			}
			if (ControlType.Group.Equals(group.Current.ControlType)) {
				object pattern;
				String gpname = group.Current.Name;
				if (!group.TryGetCurrentPattern(ExpandCollapsePattern.Pattern, out pattern)) {
					if (gpname == null || "".Equals(gpname)) {
						if (FtDebug.DEBUG) {
							debug.debug("DataGridProxy, GetTheGroup, getting the parent of the group.");
						}

						AutomationElement parent = TreeWalker.ControlViewWalker.GetParent(group);
						if (parent != null) {
							if (FtDebug.DEBUG) {
								debug.debug("DataGridProxy, GetTheGroup, got parent, finding the group:" + parent.Current.ControlType.ProgrammaticName);
							}
							AutomationElement foundGroup = parent.FindFirst(TreeScope.Descendants,
								new AndCondition(
									new PropertyCondition(AutomationElement.ControlTypeProperty, group.Current.ControlType),
									new PropertyCondition(AutomationElement.BoundingRectangleProperty, group.Current.BoundingRectangle),
									new PropertyCondition(AutomationElement.IsEnabledProperty, group.Current.IsEnabled),
										new PropertyCondition(AutomationElement.IsOffscreenProperty, false)
								)
							);
							if (foundGroup != null) {
								if (FtDebug.DEBUG) {
									debug.debug("DataGridProxy, GetTheGroup, got parent, found:" + foundGroup.Current.ControlType.ProgrammaticName + " : " + foundGroup.Current.Name);
								}
								return foundGroup;
							}
						}
					}
				}
			}
			return group;
		}

		/// <summary>
		/// Joins the names of the on-screen Text children in the raw view with spaces and trims the
		/// result. For example, visible texts "Category" and "Fruit" give "Category Fruit". With no
		/// such children the result is an empty string. Both recording, through
		/// GetActionArgsOnGroup, and playback, through FindGroupInPath, compare group names built
		/// by this method.
		/// </summary>
		private String GetGroupName(AutomationElement group) {
			if (FtDebug.DEBUG) {
				AutomationElementProxy.debug.debug("DataGridProxy, GetGroupName.");
			}

			string name;
			StringBuilder sb = new StringBuilder();
			AutomationElement child = TreeWalker.RawViewWalker.GetFirstChild(group);
			while (child != null) {
				if (ControlType.Text.Equals(child.Current.ControlType)) {
					if (!child.Current.IsOffscreen) {
						sb.Append(child.Current.Name + " ");
					}
				}
				child = TreeWalker.RawViewWalker.GetNextSibling(child);
			}
			name = sb.ToString().Trim();

			if (FtDebug.DEBUG) {
				AutomationElementProxy.debug.debug("DataGridProxy, GetGroupName, name:" + name);
			}

			return name;
		}

		/// <summary>
		/// Sends each recorded subitem type to its finder. ColumnHeader and RowHeader are tested
		/// before Text. A bare Text is only traced and then reaches the throw, as does any type not
		/// listed here.
		/// </summary>
		protected override AutomationElement FindSubItemElement(Subitem subitem) {
			if (FtDebug.DEBUG) {
				AutomationElementProxy.debug.debug("DataGridProxy, findSubItemElement : " + subitem);
			}
			if (subitem is ColumnHeader) {
				return FindColumnHeader((ColumnHeader)subitem);
			}
			else if (subitem is RowHeader) {
				return FindRowHeader((RowHeader)subitem);
			}
			else if (subitem is Text) {
				int index = ((Text)subitem).GetIndex();
				String text = ((Text)subitem).GetText();
				if (FtDebug.DEBUG) {
					AutomationElementProxy.debug.debug("DataGridProxy, findSubItemElement subitem is text: " + index + " - " + text);
				}
			}
			else if (subitem is Rational.Test.Ft.Script.List) {
				return FindGroupInPath((Rational.Test.Ft.Script.List)subitem);
			}
			else if (subitem is Cell) {
				return FindControlInCell((Cell)subitem);
			}
			throw new UnsupportedSubitemException(subitem);
		}


		/// <summary>
		/// Compares the text exactly, using case-sensitive string equality, with each TablePattern
		/// column header's concatenated text and returns the first match. Without a table pattern,
		/// or with a null text, the result is null.
		/// </summary>
		private AutomationElement FindColumnHeaderAtText(string text) {
			if (text == null) {
				return null;
			}
			TablePattern tp = GetTablePattern();
			if (tp != null) {
				AutomationElement[] headers = tp.Current.GetColumnHeaders();
				if (FtDebug.DEBUG) {
					AutomationElementProxy.debug.debug("DataGridProxy, FindColumnHeaderAtText, text : " + text + " : " + (headers == null ? "null" : ""+headers.Length));
				}

				for (int i = 0; headers != null && i < headers.Length; i++) {
					String headertext = UIAHelper.GetConcatenatedTextData(headers[i]);
					if (text.Equals(headertext)) {
						return headers[i];
					}
				}
			}
			else if (FtDebug.DEBUG) {
				AutomationElementProxy.debug.warning("DataGridProxy, FindColumnHeaderAtText, text, no table pattern.");
			}
			return null;
		}

		/// <summary>
		/// Returns null for a negative index, for an index past the last header, or when there is
		/// no table pattern.
		/// </summary>
		private AutomationElement FindColumnHeaderAtIndex(int index) {
			TablePattern tp = GetTablePattern();
			if (tp != null) {
				AutomationElement[] headers = tp.Current.GetColumnHeaders();
				if (headers != null && index > -1 && index < headers.Length) {
					return headers[index];
				}
				else {
					if (FtDebug.DEBUG) {
						AutomationElementProxy.debug.debug("DataGridProxy, FindColumnHeader, index : " + index + " : " + (headers == null ? "null" : ""+headers.Length));
					}
				}
			}
			else if (FtDebug.DEBUG) {
				AutomationElementProxy.debug.warning("DataGridProxy, FindColumnHeader, index, no table pattern.");
			}
			return null;
		}

		/// <summary>
		/// For a Text header, the method first tries the recorded index and accepts it only if the
		/// text there still matches. It then searches the column headers by text. Last, it searches
		/// every HeaderItem descendant whose nearest DataItem or DataGrid ancestor is the DataGrid.
		/// For example, Text("Price", 2) still finds "Price" after the columns have been reordered.
		/// An Index header is looked up by position only, and any other header type gives null.
		/// </summary>
		private AutomationElement FindColumnHeader(ColumnHeader subitem) {			
			if (FtDebug.DEBUG) {
				AutomationElementProxy.debug.debug("DataGridProxy, FindColumnHeader, subitem is column header.");
			}

			Rational.Test.Ft.Script.Subitem headerSubitem = subitem.GetHeader();
			if (headerSubitem is Rational.Test.Ft.Script.Text) {

				Rational.Test.Ft.Script.Text h = (Rational.Test.Ft.Script.Text)headerSubitem;
				int index = h.GetIndex();
				AutomationElement headerAtIndex = FindColumnHeaderAtIndex(index);
				if (headerAtIndex != null) {
					String headerText = UIAHelper.GetConcatenatedTextData(headerAtIndex);
					if (h.GetText().Equals(headerText)) {
						return headerAtIndex;
					}
				}

				headerAtIndex = FindColumnHeaderAtText(h.GetText());
				if (headerAtIndex != null) {
					return headerAtIndex;
				}

				if (FtDebug.DEBUG) {
					AutomationElementProxy.debug.debug("DataGridProxy, FindColumnHeader, manual search.");
				}
				AutomationElementCollection headers = myTestObject.FindAll(TreeScope.Descendants, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.HeaderItem));

				for (int i = 0; i < headers.Count; i++) {
					AutomationElement headerCell = GetParentOfHeaderItemCell(headers[i]);
					String hctext = UIAHelper.GetConcatenatedTextData(headers[i]);
					if (ControlType.DataGrid.Equals(headerCell.Current.ControlType)) {
						if (((Rational.Test.Ft.Script.Text) headerSubitem).GetText().Equals(hctext)) {
							return headers[i];
						}
					}
				}
			}
			else if (headerSubitem is Index) {
				int index = ((Index)headerSubitem).GetIndex();
				return FindColumnHeaderAtIndex(index);
			}
			return null;
		}

		/// <summary>
		/// Reaches the row header through cell (index, 0): it takes the parent of that cell, which
		/// is its row, and returns the row's first HeaderItem child. That child may be null. The
		/// GetRowHeaders list is used only when GetItem returns null or the row or column counts
		/// rule GetItem out.
		/// </summary>
		private AutomationElement FindRowHeaderAtIndex(int index) {
			TablePattern tp = GetTablePattern();

			if (tp != null) {
				if (tp.Current.RowCount > 0) {
					if (tp.Current.RowCount > index) {
						if (tp.Current.ColumnCount > 0) {
							AutomationElement ae = tp.GetItem(index, 0);
							if (ae != null) {
								AutomationElement aep = UIAHelper.GetParent(ae);
								AutomationElement rh = aep.FindFirst(TreeScope.Children, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.HeaderItem));
								// These trace lines are written whether FtDebug is on or not. Any
								// exception they raise, such as one from a missing sibling, is
								// swallowed so that the return below is still reached.
								try {
									debug.debug("_*" + TreeWalker.ControlViewWalker.GetPreviousSibling(ae).Current.ControlType.ProgrammaticName);
									debug.debug("_*" + TreeWalker.ControlViewWalker.GetFirstChild(aep).Current.ControlType.ProgrammaticName);
									debug.debug("_*" + aep.FindFirst(TreeScope.Children, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.HeaderItem)).Current.ControlType.ProgrammaticName);
									debug.debug("_*" + rh.Current.ControlType.ProgrammaticName);
								}
								catch (Exception) {
								}

								return rh;
							}
						}
					}
				}
				if (FtDebug.DEBUG) {
					AutomationElementProxy.debug.warning("DataGridProxy, FindRowAtIndex, no luck with tp getitem.");
				}

				AutomationElement[] headers = tp.Current.GetRowHeaders();
				if (index > -1 && headers != null && index < headers.Length) {
					return headers[index];
				}
			}
			return null;
		}
		/// <summary>
		/// For a Text header, the method first tries the header at the recorded index and checks
		/// its text. Otherwise it walks all HeaderItem descendants and counts only those under a
		/// DataItem, which are row headers. It returns the header whose position in that count
		/// equals the index and whose text matches. An Index header is looked up by position only.
		/// </summary>
		private AutomationElement FindRowHeader(RowHeader subitem) {
			if (FtDebug.DEBUG) {
				AutomationElementProxy.debug.debug("DataGridProxy, FindRowHeader, subitem is row header : " + subitem);
			}

			Rational.Test.Ft.Script.Subitem headerSubitem = subitem.GetHeader();
			if (headerSubitem is Rational.Test.Ft.Script.Text) {

				Rational.Test.Ft.Script.Text h = (Rational.Test.Ft.Script.Text) headerSubitem;
				int index = h.GetIndex();
				AutomationElement headerAtIndex = FindRowHeaderAtIndex(index);
				if (headerAtIndex != null) {
					String headerText = UIAHelper.GetConcatenatedTextData(headerAtIndex);
					if (h.GetText().Equals(headerText)) {
						return headerAtIndex;
					}
				}

				if (FtDebug.DEBUG) {
					AutomationElementProxy.debug.warning("DataGridProxy, FindRowHeader, no tp, fetching manually, iceberg ");
				}
				AutomationElementCollection rowheaders = myTestObject.FindAll(TreeScope.Descendants, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.HeaderItem));
				if (rowheaders != null) {
					// The counter i starts at -1, so the first row header counts as 0. The loop
					// stops once i has passed the index. For example, Text("3", 2) matches only
					// the third row header, and only if its text is "3".
					for (int i = -1, j = 0; j < rowheaders.Count && i <= index; j++) {
						AutomationElement rowHeader = GetParentOfHeaderItemCell(rowheaders[j]);
						String rhtext = UIAHelper.GetConcatenatedTextData(rowheaders[j]);
						if (ControlType.DataItem.Equals(rowHeader.Current.ControlType)) {
							i++;
							if (h.GetText().Equals(rhtext)) {
								if (i == index) {
									return rowheaders[j];
								}
							}
						}
					}
				}
			}
			else if (headerSubitem is Index) {
				int index = ((Index)headerSubitem).GetIndex();
				return FindRowHeaderAtIndex(index);
			}
			return null;
		}

		/// <summary>
		/// Uses GridPattern first and TablePattern second. The Row and Column of the Cell must each
		/// hold an Index, which is read through the nested GetIndex calls. GetItem takes the row
		/// before the column.
		/// </summary>
		private AutomationElement FindControlInCell(Cell cell) {
			if (FtDebug.DEBUG) {
				AutomationElementProxy.debug.debug("DataGridProxy, FindControlInCell, cell : " + cell.GetRow() + " : " + cell.GetColumn());
			}

			GridPattern gridPattern = GetGridPattern();

			if (gridPattern == null) {
				gridPattern = GetTablePattern();
			}

			if (gridPattern == null) {
				if (FtDebug.DEBUG) {
					AutomationElementProxy.debug.warning("DataGridProxy, FindControlInCell, No table patterns, remember the Black Pearl ?");
				}
				return null;
			}


			AutomationElement ae = gridPattern.GetItem(cell.GetRow().GetIndex().GetIndex(), cell.GetColumn().GetIndex().GetIndex());

			if (FtDebug.DEBUG) {
				AutomationElementProxy.debug.debug("DataGridProxy, FindControlInCell, control : " + ae.Current.ControlType.ProgrammaticName + " : " + ae.Current.Name);
			}

			return ae;
		}

		/// <summary>
		/// Resolves a group path level by level. The first name is matched against the first Group
		/// descendant and that group's control-view siblings. Each later name is matched against
		/// the direct Group children of the previous match. For example, List(Text("A"), Text("B"))
		/// finds A, expands A, and then returns its child B. An Index part is traced and skipped,
		/// and the current group stays the same. An empty list, or a list whose last part is not a
		/// Text, ends in SubitemNotFoundException.
		/// </summary>
		private AutomationElement FindGroupInPath(Rational.Test.Ft.Script.List list) {

			if (FtDebug.DEBUG) {
				AutomationElementProxy.debug.debug("DataGridProxy, GetSubitemInGroup, subitem is List.");
			}
			AutomationElement parent = myTestObject;
			for (int i = 0; i < list.GetSubitemCount(); i++) {
				Subitem path = list.GetSubitem(i);
				if (path is Rational.Test.Ft.Script.Text) {
					if (FtDebug.DEBUG) {
						AutomationElementProxy.debug.debug("DataGridProxy, GetSubitemInGroup, subitem is List, text " + i + " : " + ((Rational.Test.Ft.Script.Text)path).GetText());
					}
					String groupname = ((Rational.Test.Ft.Script.Text)path).GetText();
					if (i == 0) {
						parent = parent.FindFirst(TreeScope.Descendants, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Group));
						while (parent != null) {
							if (ControlType.Group.Equals(parent.Current.ControlType)) {
								String current = GetGroupName(parent);
								if ((current != null) && current.Equals(groupname)) {
									break;
								}
							}
							parent = TreeWalker.ControlViewWalker.GetNextSibling(parent);
						}
					}
					else {
						AutomationElementCollection childGroups = parent.FindAll(TreeScope.Children, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Group));
						parent = null;
						System.Collections.IEnumerator enumerator = childGroups.GetEnumerator();
						while (enumerator.MoveNext()) {
							AutomationElement group = (AutomationElement) enumerator.Current;
							String gpname = GetGroupName(group);
							if ((gpname != null) && gpname.Equals(groupname)) {
								parent = group;
								break;
							}
						}
					}
					if (parent == null) {
						throw new SubitemNotFoundException(list);
					}
					if (i == list.GetSubitemCount() - 1) {
						return parent;
					}
					else {
						// Every group above the last one in the path is expanded before its
						// children are searched. The state of the final group is left as it is for
						// the caller.
						SetGroupState(ExpandCollapseState.Expanded, parent);
					}
				}
				else if (path is Rational.Test.Ft.Script.Index) {
					if (FtDebug.DEBUG) {
						AutomationElementProxy.debug.debug("DataGridProxy, findSubItemElement, subitem is List, index " + i + " : " + ((Rational.Test.Ft.Script.Index)path).GetIndex());
					}
				}
				else {
					throw new UnsupportedSubitemException(path);
				}
			}
			throw new SubitemNotFoundException(list);
		}


		/// <summary>
		/// Calls GetObjectReadyForAction before acting, then calls Expand or Collapse only when the
		/// current state differs from the one asked for. A target state other than Expanded or
		/// Collapsed, or a group without ExpandCollapsePattern, leaves the group unchanged.
		/// </summary>
		private void SetGroupState(ExpandCollapseState state, AutomationElement group) {
			if (FtDebug.DEBUG) {
				AutomationElementProxy.debug.debug("DataGridProxy, SetGroupState, set to : " + state);
			}

			GetObjectReadyForAction();
			object pattern;
			if (group.TryGetCurrentPattern(ExpandCollapsePattern.Pattern, out pattern)) {
				ExpandCollapseState currentState = ((ExpandCollapsePattern)pattern).Current.ExpandCollapseState;
				if (FtDebug.DEBUG) {
					AutomationElementProxy.debug.debug("DataGridProxy, SetGroupState, current : " + currentState);
				}

				if (!state.Equals(currentState)) {
					if (ExpandCollapseState.Expanded.Equals(state)) {
						((ExpandCollapsePattern)pattern).Expand();
					}
					else if (ExpandCollapseState.Collapsed.Equals(state)) {
						((ExpandCollapsePattern)pattern).Collapse();
					}
				}
			}
		}

		public void SetState(Action action, Subitem start, Subitem end) {
			throw new UnsupportedMethodException(GetType().Name, "SetState(Action action, Subitem start, Subitem end)");
		}

		public void SetState(Action action) {
			throw new UnsupportedMethodException(GetType().Name, "SetState(Action action)");
		}
		/// <summary>
		/// Accepts only Collapse, Expand, Check, Uncheck or Undetermined. A List path takes only
		/// Collapse or Expand. A Cell takes only the three checkbox actions and acts on the cell's
		/// first control-view child, so a cell whose first child is not a CheckBox is left
		/// unchanged. For example, Check with Cell(Column(1), Row(0)) clicks that checkbox until it
		/// is selected. Any other subitem type throws.
		/// </summary>
		public void SetState(Action action, Subitem item) {
			if (FtDebug.DEBUG) {
				AutomationElementProxy.debug.debug("DataGridProxy, SetState : " + action.GetActionImage() + " : " + item);
			}

			if (!action.IsCollapse() && !action.IsExpand() && !action.IsCheck() && !action.IsUncheck() && !action.IsUndetermined()) {
				throw new UnsupportedActionException(action);
			}
			if (item is Rational.Test.Ft.Script.List) {
				AutomationElement group = FindGroupInPath((Rational.Test.Ft.Script.List)item); 
				if (action.IsCollapse()) {
					SetGroupState(ExpandCollapseState.Collapsed, group);
				}
				else if (action.IsExpand()) {
					SetGroupState(ExpandCollapseState.Expanded, group);
				}
				else {
					throw new UnsupportedActionException(action);
				}
			}

			else if (item is Cell) {
				AutomationElement cell = FindControlInCell((Rational.Test.Ft.Script.Cell)item);
				AutomationElement c = TreeWalker.ControlViewWalker.GetFirstChild(cell);
				if (ControlType.CheckBox.Equals(c.Current.ControlType)) {
					CheckBoxProxy cb = (CheckBoxProxy)domain.GetProxy(c);
					if (action.IsCheck()) {
						cb.ClickToState(State.Selected());
					}
					else if (action.IsUncheck()) {
						cb.ClickToState(State.NotSelected());
					}
					else if (action.IsUndetermined()) {
						cb.ClickToState(State.Indeterminate());
					}
					else {
						throw new UnsupportedActionException(action);
					}
				}
			}
			else {
				throw new UnsupportedSubitemException(item);
			}

		}

		/// <summary>
		/// Builds a new table on each call. GetTestData uses it both to list the types and to look
		/// up a type's description.
		/// </summary>
		public override Hashtable GetTestDataTypes() {
			return new HashtableEx() {
				{TESTDATA_SELECTED, TESTDATA_SELECTED_DESCRIPTION},
				{TESTDATA_CONTENTS, TESTDATA_CONTENTS_DESCRIPTION},
			};
		}
		/// <summary>
		/// An unknown type has no description, so no table is built and the default branch returns
		/// the base result. "selected" collects only the selected rows, while "contents" collects
		/// every row.
		/// </summary>
		public override ITestData GetTestData(String testDataType) {
			TestDataTable data = null;
			object description = GetTestDataTypes()[testDataType];
			if (description != null) {
				data = new TestDataTable("Table",description.ToString(),testDataType);
				data.AddComparisonRegion(TestDataTableRegion.AllCells());
				data.SetCompareBothByLeftRegions(true);
				SetTestDataColumnHeaders(data);
			}
			switch (testDataType) {
				case TESTDATA_SELECTED:
					SetTestDataAll(data, true);
					break;
				case TESTDATA_CONTENTS:
					SetTestDataAll(data, false);
					break;
				default: return base.GetTestData(testDataType);
			}
			return data;
		}

		/// <summary>
		/// Column i of the test data takes the Name of the i-th header, from the table pattern when
		/// there is one, or else from the direct HeaderItem children of the grid.
		/// </summary>
		private void SetTestDataColumnHeaders(TestDataTable data) {
			TablePattern tp = GetTablePattern();
			if (tp != null) {
				AutomationElement[] headers = tp.Current.GetColumnHeaders();
				for (int i = 0; i < headers.Length; i++) {
					data.SetColumnHeader(i, headers[i].Current.Name);
				}
			}
			else {
				AutomationElementCollection headers = myTestObject.FindAll(TreeScope.Children, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.HeaderItem));
				for (int i = 0; i < headers.Count; i++) {
					data.SetColumnHeader(i, headers[i].Current.Name);
				}
			}
		}

		/// <summary>
		/// Reading rows can scroll, expand groups and change the selection. The method therefore
		/// saves the scroll percentages and the group states first, and restores groups, selection
		/// and scroll in that order after the rows are read. The scroll is restored last, after the
		/// group restore has scrolled each group into view. A failure to save or restore the scroll
		/// is only traced.
		/// </summary>
		private void SetTestDataAll(TestDataTable data, bool selectedRowsOnly) {
			if (FtDebug.DEBUG) {
				AutomationElementProxy.debug.debug("DataGridProxy, SetTestDataAll, selected : " + selectedRowsOnly);
			}
			double scrollHoriz = 0;
			double scrollVert = 0;
			ScrollPattern sp = AutomationHelper.GetControlPattern(myTestObject, ScrollPattern.Pattern) as ScrollPattern; 
			try {
				if (FtDebug.DEBUG) {
					AutomationElementProxy.debug.debug("DataGridProxy, SetTestDataAll, saving scroll info.");
				}
				if (sp != null) {
					scrollHoriz = sp.Current.HorizontalScrollPercent;
					scrollVert = sp.Current.VerticalScrollPercent;
					if (FtDebug.DEBUG) {
						AutomationElementProxy.debug.debug("DataGridProxy, SetTestDataAll, saved info : " + scrollHoriz + " " + scrollVert);
					}
				}
			}
			catch (Exception e) {
				if (FtDebug.DEBUG) {
					AutomationElementProxy.debug.debug("DataGridProxy, SetTestDataAll, exception while saving scroll info : " + e.ToString() + " " + e.Message);
				}
			}


			Hashtable groupState = SaveGroupState();
			if (FtDebug.DEBUG) {
				AutomationElementProxy.debug.debug("DataGridProxy, SetTestDataAll, test data begin.");
			}

			GridPattern gp = GetGridPattern();
			if (gp == null) {
				gp = GetTablePattern();
			}

			if (gp != null) {
				AutomationElement[] selectedRows = SetTestdataUsingSelectPattern(data, selectedRowsOnly, gp);
				// When selectedRowsOnly is true and the selection pattern returned rows, those
				// rows were already added and this loop is skipped. The loop also runs for all
				// rows, or for selected rows when there is no selection pattern or the selection
				// is empty. In that case each row's own selection state is checked.
				if (!selectedRowsOnly || selectedRows == null || selectedRows.Length == 0) {
					// get all rows since no selection pattern exists
					if (FtDebug.DEBUG) {
						AutomationElementProxy.debug.debug("DataGridProxy, SetTestDataAll, in selected/all rows add : " + selectedRowsOnly);
					}

					// RowCount is read again on every pass, so rows that appear while cells are
					// read are included as well.
					for (int i = 0; i < gp.Current.RowCount; i++) {
						ArrayList al = new ArrayList();

						bool itemsPreviouslySelected = false;
						if (selectedRowsOnly) {
							AutomationElement firstColumnOfRow = gp.GetItem(i, 0);
							// The row element is found as the nearest DataItem or DataGrid
							// ancestor of the row's first cell, and its SelectionItemPattern
							// decides whether the row counts as selected.
							AutomationElement rowItem = GetParentOfHeaderItemCell(firstColumnOfRow);
							SelectionItemPattern sip = AutomationHelper.GetControlPattern(rowItem, SelectionItemPattern.Pattern) as SelectionItemPattern; 
							if (sip != null) {
								if (sip.Current.IsSelected) {
									itemsPreviouslySelected = true;
								}
							}
						}

						if (itemsPreviouslySelected || !selectedRowsOnly) {
							for (int j = 0; j < gp.Current.ColumnCount; j++) {
								AutomationElement backuptest = gp.GetItem(i, j);
								AutomationElement cell = gp.GetItem(i, j);
								al.Add(GetCellTextData(cell));
							}
							data.Add(al.ToArray());
						}
					}
				}
				// The restores run only when a grid or table pattern was found. Without one, the
				// saved group states and scroll position are not used.
				RestoreGroupState(groupState);
				RestoreSelections(selectedRows);
				if (sp != null) {
					try {
						sp.SetScrollPercent(scrollHoriz, scrollVert);
						if (FtDebug.DEBUG) {
							AutomationElementProxy.debug.debug("DataGridProxy, SetTestDataAll, Scroll reset");
						}
					}
					catch (Exception e) {
						if (FtDebug.DEBUG) {
							AutomationElementProxy.debug.warning("DataGridProxy, SetTestDataAll, exception in Scroll reset : " + e.ToString() + " " + e.Message);
						}
					}

				}
			}
			else if (FtDebug.DEBUG) {
				AutomationElementProxy.debug.warning("DataGridProxy, SetTestDataAll, no grid pattern.");
			}
			if (FtDebug.DEBUG) {
				AutomationElementProxy.debug.debug("DataGridProxy, SetTestDataAll, Done.");
			}
		}

		/// <summary>
		/// The first row calls Select, which replaces the current selection, and each later row
		/// calls AddToSelection. Rows without a SelectionItemPattern are skipped; if the first one
		/// has none, Select is never called.
		/// </summary>
		private void RestoreSelections(object[] selectedRows) {
			if (FtDebug.DEBUG) {
				AutomationElementProxy.debug.debug("DataGridProxy, RestoreSelections.");
			}

			if (selectedRows == null || selectedRows.Length == 0) {
				return;
			}

			for (int i = 0; i < selectedRows.Length; i++) {
				SelectionItemPattern sip = AutomationHelper.GetControlPattern((AutomationElement)selectedRows[i], SelectionItemPattern.Pattern) as SelectionItemPattern; 
				if (sip != null) {
					if (i == 0) {
						sip.Select();
					}
					else {
						sip.AddToSelection();
					}
				}
			}
			if (FtDebug.DEBUG) {
				AutomationElementProxy.debug.debug("DataGridProxy, RestoreSelections, selected : " + selectedRows.Length);
			}

		}

		/// <summary>
		/// Maps each Group descendant that has an ExpandCollapsePattern to its current state.
		/// RestoreGroupState depends on the group element it finds later comparing equal to the
		/// element stored here. An exception, such as one from a duplicate key in Add, ends the
		/// save, and the entries stored so far are returned.
		/// </summary>
		private Hashtable SaveGroupState() {
			Hashtable groupState = new Hashtable();
			try {
				if (FtDebug.DEBUG) {
					AutomationElementProxy.debug.debug("DataGridProxy, SaveGroupState, Saving group state.");
				}
				AutomationElementCollection groups = myTestObject.FindAll(TreeScope.Descendants, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Group));
				if (groups != null && groups.Count > 0) {
					System.Collections.IEnumerator enumerator = groups.GetEnumerator();
					while (enumerator.MoveNext()) {
						AutomationElement group = (AutomationElement) enumerator.Current;
						ExpandCollapsePattern ecp = AutomationHelper.GetControlPattern(group, ExpandCollapsePattern.Pattern) as ExpandCollapsePattern; 
						if (ecp != null) {
							ExpandCollapseState state = ecp.Current.ExpandCollapseState;
							groupState.Add(group, state);
						}
					}
				}
				if (FtDebug.DEBUG) {
					AutomationElementProxy.debug.debug("DataGridProxy, SaveGroupState, Saved group state.");
				}
			}
			catch (Exception e) {
				if (FtDebug.DEBUG) {
					AutomationElementProxy.debug.warning("DataGridProxy, SaveGroupState, exception while saving group state : " + e.ToString() + " " + e.Message);
				}
			}
			return groupState;

		}
		/// <summary>
		/// Finds the groups again and goes from the last one to the first. FindAll lists
		/// descendants with each ancestor before its children, so inner groups are handled before
		/// the groups that contain them. Each group is scrolled into view, then collapsed or
		/// expanded to its saved state only when it differs.
		/// </summary>
		private void RestoreGroupState(Hashtable groupState) {
			try {
				if (groupState != null) {
					if (FtDebug.DEBUG) {
						AutomationElementProxy.debug.debug("DataGridProxy, RestoreGroupState, Restoring group state.");
					}
					AutomationElementCollection groups = myTestObject.FindAll(TreeScope.Descendants, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Group));
					if (groups != null && groups.Count > 0) {
						for (int i = groups.Count - 1; i >= 0; i--) {
							AutomationElement group = groups[i];
							ScrollItemPattern sip = AutomationHelper.GetControlPattern(group, ScrollItemPattern.Pattern) as ScrollItemPattern; 
							if (sip != null) {
								try {
									sip.ScrollIntoView();
								}
								catch (Exception e) {
									if (FtDebug.DEBUG) {
										AutomationElementProxy.debug.warning("DataGridProxy, RestoreGroupState, exception while scrolling group : " + e.ToString() + " " + e.Message + " " + group.Current.Name);
									}
								}
							}
							ExpandCollapsePattern ecp = AutomationHelper.GetControlPattern(group, ExpandCollapsePattern.Pattern) as ExpandCollapsePattern; 
							if (ecp != null) {
								try {
									// A group with no saved entry gives null here, and the cast to
									// the enum throws. That exception is caught for this group
									// alone, so it is left as it is.
									ExpandCollapseState restoreState = (ExpandCollapseState)groupState[group];
									if (ExpandCollapseState.Collapsed.Equals(restoreState)) {
										if (!ExpandCollapseState.Collapsed.Equals(ecp.Current.ExpandCollapseState)) {
											ecp.Collapse();
											// After a collapse, the Expanded check would not match
											// anyway, so the loop moves on to the next group.
											continue;
										}
									}
									if (ExpandCollapseState.Expanded.Equals(restoreState)) {
										if (!ExpandCollapseState.Expanded.Equals(ecp.Current.ExpandCollapseState)) {
											ecp.Expand();
										}
									}
								}
								catch (Exception e) {
									if (FtDebug.DEBUG) {
										AutomationElementProxy.debug.warning("DataGridProxy, RestoreGroupState, exception while saving group state : " + e.ToString() + " " + e.Message + " " + group.Current.Name);
									}
								}
							}
						}
					}
					if (FtDebug.DEBUG) {
						AutomationElementProxy.debug.debug("DataGridProxy, RestoreGroupState, Restored group state.");
					}
				}

			}
			catch (Exception e) {
				if (FtDebug.DEBUG) {
					AutomationElementProxy.debug.warning("DataGridProxy, RestoreGroupState, exception while saving group state1 : " + e.ToString() + " " + e.Message);
				}
			}

		}

		/// <summary>
		/// Returns the current selection whenever a SelectionPattern exists, even when only all
		/// rows are wanted, so that SetTestDataAll can restore it afterwards. When selectedRowsOnly
		/// is true, each selected element is first scrolled into view; a failure there is only
		/// traced. The element's children are then walked, and each child with valid row and column
		/// adds its text to one data row. Without a SelectionPattern the result is null.
		/// </summary>
		private AutomationElement[] SetTestdataUsingSelectPattern(TestDataTable data, bool selectedRowsOnly, GridPattern gp) {
			SelectionPattern sp = AutomationHelper.GetControlPattern(myTestObject, SelectionPattern.Pattern) as SelectionPattern; 
			if (FtDebug.DEBUG) {
				AutomationElementProxy.debug.debug("DataGridProxy, SetTestdataUsingSelectPattern, sel pat : " + sp);
			}
			if (sp != null) {
				AutomationElement[] sel = sp.Current.GetSelection();

				if (selectedRowsOnly) {
					if (FtDebug.DEBUG) {
						AutomationElementProxy.debug.debug("DataGridProxy, SetTestdataUsingSelectPattern, sel rows : " + (sel != null ? "" + sel.Length : "null"));
					}

					for (int i = 0; i < sel.Length; i++) {
						ArrayList al = new ArrayList();

						AutomationElement mainEl = sel[i];
						try {
							(AutomationHelper.GetControlPattern(mainEl, ScrollItemPattern.Pattern) as ScrollItemPattern).ScrollIntoView();
						}
						catch (Exception e) {
							if (FtDebug.DEBUG) {
								AutomationElementProxy.debug.warning("DataGridProxy, SetTestdataUsingSelectPattern, Could not scroll into view while gettestdata : " + e.Message);
							}
						}
						AutomationElement child = TreeWalker.ControlViewWalker.GetFirstChild(mainEl);
						
						while (child != null) {
							GridItemPattern gip = AutomationHelper.GetGridOrTableItemPattern(child);

							if (gip != null) {
								if(gip.Current.Row > -1) {
									if (gip.Current.Column > -1) {
										if (FtDebug.DEBUG) {
											AutomationElementProxy.debug.debug("DataGridProxy, SetTestdataUsingSelectPattern, row, col : " + gip.Current.Row + " " + gip.Current.Column);
										}

										// The child is replaced by the element the grid reports
										// for the same row and column, and the sibling walk
										// continues from that element.
										child = gp.GetItem(gip.Current.Row, gip.Current.Column);

										al.Add(GetCellTextData(child));
										
									}
								}
							}

							child = TreeWalker.ControlViewWalker.GetNextSibling(child);
						}
						if (FtDebug.DEBUG) {
							AutomationElementProxy.debug.debug("DataGridProxy, SetTestdataUsingSelectPattern, add row to data.");
						}
						data.Add(al.ToArray());
					}
				}
				return sel;
			}
			return null;
		}

		/// <summary>
		/// Uses the cell's Name when it is not empty. Otherwise it joins the cell's children with
		/// spaces: a value, the selected items' text, a range value, the toggle state name, or the
		/// child's Name, tried in that order. For example, a child with value "12" followed by a
		/// toggle in state On gives "12 On". A null cell gives an empty string.
		/// </summary>
		private String GetCellTextData(AutomationElement cell) {
			String text = string.Empty;
			if (cell == null)
				return text;

			if (cell.Current.Name == null || "".Equals(cell.Current.Name)) {
				AutomationElement child = TreeWalker.ControlViewWalker.GetFirstChild(cell);
                while (child != null) {
					object pattern;
					if (child.TryGetCurrentPattern(ValuePattern.Pattern, out pattern)) {
						text += ((ValuePattern)pattern).Current.Value;
					}
					else if (child.TryGetCurrentPattern(SelectionPattern.Pattern, out pattern)) {
						// Each selected item contributes the names of its raw-view children joined
						// by spaces, or its own name when it has no children. Items are separated
						// by commas, for example "Red,Blue".
						AutomationElement[] selected = ((SelectionPattern)pattern).Current.GetSelection();
						String rowdata = string.Empty;
						for (int i = 0; i < selected.Length && selected != null; i++) {
							AutomationElement j = TreeWalker.RawViewWalker.GetFirstChild(selected[i]);
							if (j != null) {
								rowdata = rowdata + j.Current.Name;
							}
							else {
								rowdata = rowdata + selected[i].Current.Name;
							}
							while (j != null) {
								j = TreeWalker.RawViewWalker.GetNextSibling(j);
								if (j != null) {
									rowdata = rowdata + " " + j.Current.Name;
								}
							}
							if (i < selected.Length - 1) {
								rowdata = rowdata + ",";
							}
						}
						text = text + rowdata;
					}
					else if (child.TryGetCurrentPattern(RangeValuePattern.Pattern, out pattern)) {
						text += ((RangeValuePattern) pattern).Current.Value;
					}
					else if (child.TryGetCurrentPattern(TogglePattern.Pattern, out pattern)) {
						text += ((TogglePattern)pattern).Current.ToggleState.ToString();
					}
					else {
						text = text + child.Current.Name;
					}
					child = TreeWalker.ControlViewWalker.GetNextSibling(child);
					if (child != null) {
						text += " ";
					}
				}
			}
			else {
				text = cell.Current.Name;
			}
			return text.Trim();
		}

		/// <summary>
		/// Matches on-screen elements that expose a grid or table item pattern.
		/// GetActionArgsOnHeaderItem uses this condition to find the first real cell in a row.
		/// </summary>
		private Condition GetPropertyConditionForCells() {
			return	new AndCondition(
					new PropertyCondition(AutomationElement.IsOffscreenProperty, false),
					new OrCondition(
						new PropertyCondition(AutomationElement.IsGridItemPatternAvailableProperty, true),
						new PropertyCondition(AutomationElement.IsTableItemPatternAvailableProperty, true)
					)
					);

		}

		/// <summary>
		/// Starts at the parent, so the element itself is never returned. It climbs to the nearest
		/// DataItem, which is a row, or DataGrid ancestor, and returns null if there is none. It is
		/// used for header items and also for cells, to find their row.
		/// </summary>
		private AutomationElement GetParentOfHeaderItemCell(AutomationElement headerItemCell) {
			AutomationElement parent = UIAHelper.GetParent(headerItemCell);
			while (parent != null
					&& !(ControlType.DataItem).Equals(parent.Current.ControlType)
					&& !(ControlType.DataGrid).Equals(parent.Current.ControlType)) {
				parent = UIAHelper.GetParent(parent);
			}
			return parent;
		}

	}

}
