/*
 * Adapts a WPF ListView for a GUI test tool, adding grid cells and column headers on top of the
 * list-box behaviour it inherits. When recording, GetActionArgs hit-tests a screen point, walks up
 * the visual tree to a row container or column header, and turns the click's horizontal offset
 * into a column using the cumulative edges from GetColumnWidth. During playback, FindSubitem
 * reverses this: it finds the row container by index and the column by header text or index, then
 * builds a rectangle from the same column edges and the automation-peer bounds. Table test data
 * and cell lookup work only when the View is a GridView; otherwise calls fall through to
 * ListBoxProxy. Row lookups read item containers, so rows without a realized container are not
 * seen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;

using System.Windows.Automation.Provider;
using System.Windows.Media;

using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;


using Rational.Test.Ft.Util;

using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;

using System.Windows.Controls;

namespace Rational.Test.Ft.Domain.Net.Wpf {
	/// <summary>
	/// Extends ListBoxProxy, which still handles points and subitems that are not grid cells or
	/// headers.
	/// </summary>
	public class ListViewProxy : ListBoxProxy {
		/// <summary>
		/// Holds the same object as theTestObject, cast once in the constructor; a non-ListView
		/// argument throws InvalidCastException there.
		/// </summary>
		private ListView myTestObject;
		/// <summary>
		/// These keys must stay constants because GetTestData switches on them. GetTestDataTypes
		/// advertises them only when a GridView is present.
		/// </summary>
		protected const String TESTDATA_TABLE_CONTENTS = "tablecontents";
		protected const String TESTDATA_TABLE_CONTENTS_SELECTED = "tablecontents_selected";
		protected const String TESTDATA_TABLE_CONTENTS_TEXT = "tablecontents_text";
		protected const String TESTDATA_TABLE_CONTENTS_SELECTED_TEXT = "tablecontents_selectedtext";
		/// <summary>
		/// Localized descriptions are read through Message.Fmt when each instance is created.
		/// </summary>
		protected readonly String TESTDATA_TABLE_CONTENTS_DESCRIPTION = Message.Fmt("wpf.listview.datavp_tablecontents");
		protected readonly String TESTDATA_TABLE_CONTENTS_SELECTED_DESCRIPTION = Message.Fmt("wpf.listview.datavp_tablecontents_selected");
		protected readonly String TESTDATA_TABLE_CONTENTS_TEXT_DESCRIPTION = Message.Fmt("wpf.listview.datavp_tablecontents_text");
		protected readonly String TESTDATA_TABLE_CONTENTS_SELECTED_TEXT_DESCRIPTION = Message.Fmt("wpf.listview.datavp_tablecontents_selectedtext");


		public ListViewProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject) {
			myTestObject = (ListView) theTestObject;
		}

		public override String GetTestObjectClassName() {
			// Returns the same class name whether or not a GridView is present.
			return WPFSELECTGUISUBITEMTESTOBJECT_CLASSNAME;
		}

		public override String GetRole() {
			// The role is "Grid" even for a ListView with no GridView.
			return "Grid";
		}


		protected override ArrayList GetActionArgs(System.Drawing.Point pt) {
			ArrayList actionArgs = new ArrayList();

			DependencyObject dependancyTestObject = null;
			// pt is in screen coordinates, but HitTest needs coordinates local to the list.
			System.Windows.Point ptest = ((UIElement) theTestObject).PointFromScreen(new System.Windows.Point(pt.X, pt.Y));
			HitTestResult hitResult = VisualTreeHelper.HitTest((Visual) theTestObject, ptest);
			debug.Debug(theTestObject + "->GetActionArgs HitTest = " + hitResult, new object[0]);
			if (hitResult != null) {
				dependancyTestObject = hitResult.VisualHit;
				// Climbs parents until it reaches a row or a header. If neither is an ancestor,
				// the walk ends at null and the point is passed to the base class.
				while ((dependancyTestObject != null) && ((!(dependancyTestObject is ListViewItem) && (!(dependancyTestObject is GridViewColumnHeader))))) {
					debug.Debug(theTestObject + "->GetActionArgs Visual Parent = " + dependancyTestObject, new object[0]);
					dependancyTestObject = VisualTreeHelper.GetParent(dependancyTestObject);
				}
				if ((dependancyTestObject is ListViewItem)) {
					// If the generator status is not ContainersGenerated, this array is empty, no
					// cell is recorded, and the base class handles the point.
					ListViewItem[] items = GetItemsOfListView();
					for (int rowNumber = 0; rowNumber < items.Length; rowNumber++) {
						// The recorded row is the container's item index, which is what
						// GetItemsOfListViewAtIndex looks up later.
						if (items[rowNumber].Equals(dependancyTestObject)) {
							Index rowId = new Rational.Test.Ft.Script.Index(myTestObject.ItemContainerGenerator.IndexFromContainer(items[rowNumber]));
							Row row = new Row(rowId);
							ListViewAutomationPeer peer = new ListViewAutomationPeer(myTestObject);
							Rect bounds = peer.GetBoundingRectangle();
							// Get columns of the ListView
							double[] columns = GetColumnWidth();
							// This is the offset from the list's left edge. It is compared against
							// GetColumnWidth edges, which start at 0 at that same edge.
							double indexToSearch = WpfConverter.GetWpfPoint(pt).X - bounds.TopLeft.X;
							int columnNumber = 0;
							// Stop at the first edge that lies beyond the offset; the column is the
							// one before that edge. If the click is past every edge, columnNumber
							// ends equal to the column count.
							for (columnNumber = 0; columnNumber < columns.Length; columnNumber++) {
								if (columns[columnNumber] > indexToSearch) {
									break;
								}
							}
							// Example: widths 100 and 50 give edges [0,100,150]. An offset of 120
							// stops at index 2 (150 > 120), which becomes column 1. An offset of
							// 160 runs to 3 and becomes 2, one past the last column.
							columnNumber--;
							// Returns a name only for string headers. For other headers, or an
							// index past the last column, it returns an empty string and the cell
							// is recorded by index.
							String columnHeader = GetColumnHeaderForIndex(columnNumber);
							Column column = null;
							if (!columnHeader.Equals(String.Empty)) {
								column = new Column(columnHeader);
							} else {
								column = new Column(new Rational.Test.Ft.Script.Index(columnNumber));
							}
							Cell t = new Cell(row, column);

							actionArgs.Add(t);
							return actionArgs;
						}
					}
				}
			}

			// Reached when the walk stopped at a header. A header with no text is recorded by its
			// position, and GetColumnIndexForColumn gives -1 if the column is not in the
			// collection.
			if ((dependancyTestObject is GridViewColumnHeader)) {
				ColumnHeader col = null;
				String cellText = GetTextContent((GridViewColumnHeader) dependancyTestObject);
				if ((cellText != null) && !(cellText.Equals(string.Empty))) {
					col = new ColumnHeader(new Column(cellText));
				} else {
					int columnNumber = GetColumnIndexForColumn(((GridViewColumnHeader) dependancyTestObject).Column);

					col = new ColumnHeader(new Column(new Rational.Test.Ft.Script.Index(columnNumber)));
				}

				actionArgs.Add(col);
			}

			// Nothing was recorded: there was no hit, no row or header ancestor, or no matching
			// realized row.
			if (actionArgs.Count == 0) {
				actionArgs = base.GetActionArgs(pt);
			}
			return actionArgs;
		}


		/// <summary>
		/// Turns a recorded Cell or ColumnHeader back into a rectangle local to the list. It
		/// returns null when a header name matches no column, or when the column is neither a
		/// header nor an index.
		/// </summary>
		protected override WpfSubitemInfo FindSubitem(Subitem subitem) {
			WpfSubitemInfo info = null;
			if (subitem is Cell) {
				// find cell of the list view
				if (HasGridView()) {
					Column column = ((Cell) subitem).GetColumn();
					// The recorded row is an item index. GetItemsOfListViewAtIndex resolves it
					// only while containers are generated.
					int row = ((Cell) subitem).GetRow().GetIndex().GetIndex();

					ListViewItem item = GetItemsOfListViewAtIndex(row);
					ListViewAutomationPeer lvPeer = new ListViewAutomationPeer(myTestObject);
					ListBoxItemAutomationPeer itemPeer = new ListBoxItemAutomationPeer(item, lvPeer);

					// The first column whose header text equals the recorded name wins, and count
					// is its position. If no name matches, the loop ends and the method returns
					// null.
					if (column.IsHeader()) {
						// find the column
						GridViewColumnCollection columns = ((GridView) myTestObject.View).Columns;
						IEnumerator<GridViewColumn> enumeration = columns.GetEnumerator();

						String columnMatch = ((Cell) subitem).GetColumn().GetHeader();
						int count = 0;
						while (enumeration.MoveNext()) {
							GridViewColumn currentColumn = enumeration.Current;
							String headerText = GetTextContent(currentColumn.Header);
							if (String.Equals(headerText, columnMatch)) {
								//found the column
								return FindSubitemInfoForListViewItem(lvPeer, itemPeer, count);
							}
							count++;
						}
					} else if (column.IsIndex()) {
						// The recorded index must be below the column count, because
						// FindSubitemInfoForListViewItem reads the edge at count + 1.
						int count = ((Cell) subitem).GetColumn().GetIndex().GetIndex();
						return FindSubitemInfoForListViewItem(lvPeer, itemPeer, count);
					}
				} else {
					// Without a GridView there are no columns, so no cell can be located.
					throw new SubitemNotFoundException(subitem.ToString());
				}
			} else if (subitem is ColumnHeader) {
				// The header subitem wraps a Column. Its Column may carry a name or an index.
				Subitem col = ((ColumnHeader) subitem).GetHeader();

				ListViewAutomationPeer lvPeer = new ListViewAutomationPeer(myTestObject);
				// Row 0 is needed even for a header, because the top of the first row marks the
				// bottom of the header strip. An empty list, or one whose row 0 is not realized,
				// has no row peer.
				ListViewItem item = GetItemsOfListViewAtIndex(0);

				ListBoxItemAutomationPeer itemPeer = item == null ? null : new ListBoxItemAutomationPeer(item, lvPeer);

				// Matching by name needs GridView columns. Matching by index does not check for a
				// GridView here.
				if (((Column) col).IsHeader()) {
					// find the column
					String columnMatch = ((Column) col).GetHeader();
					if (HasGridView()) {
						GridViewColumnCollection columns = ((GridView) myTestObject.View).Columns;
						IEnumerator<GridViewColumn> enumeration = columns.GetEnumerator();

						int count = 0;
						while (enumeration.MoveNext()) {
							GridViewColumn currentColumn = enumeration.Current;
							String headerText = GetTextContent(currentColumn.Header);
							if (String.Equals(headerText, columnMatch)) {
								//found the column
								return FindSubitemInfoForColumnHeader(lvPeer, itemPeer, count);
							}
							count++;
						}
					} else {
						throw new SubitemNotFoundException(subitem.ToString());
					}
				} else if (((Column) col).IsIndex()) {
					int count = ((Column) col).GetIndex().GetIndex();
					return FindSubitemInfoForColumnHeader(lvPeer, itemPeer, count);
				}
			} else {
				// Subitems other than cells and headers use the list-box lookup.
				info = base.FindSubitem(subitem);
			}
			return info;
		}

		public override MethodSpecification GetDataDrivableCommand() {
			// Only a ListView with no View at all gets the base command. Any View, GridView or
			// not, yields null.
			if (myTestObject.View == null) {
				return base.GetDataDrivableCommand();
			}
			return null;
		}

		public override Hashtable GetTestDataTypes() {
			// The base types are always present. The four table types are added only for a
			// GridView.
			Hashtable types = base.GetTestDataTypes();
			if (HasGridView()) {
				types.Add(TESTDATA_TABLE_CONTENTS, TESTDATA_TABLE_CONTENTS_DESCRIPTION);
				types.Add(TESTDATA_TABLE_CONTENTS_SELECTED, TESTDATA_TABLE_CONTENTS_SELECTED_DESCRIPTION);
				types.Add(TESTDATA_TABLE_CONTENTS_TEXT, TESTDATA_TABLE_CONTENTS_TEXT_DESCRIPTION);
				types.Add(TESTDATA_TABLE_CONTENTS_SELECTED_TEXT, TESTDATA_TABLE_CONTENTS_SELECTED_TEXT_DESCRIPTION);
			}
			return types;
		}

		public override ITestData GetTestData(String testDataType) {

			// Without a GridView, even the table keys go to the base class.
			if (!HasGridView()) {
				return base.GetTestData(testDataType);
			}
			ITestData result = null;

			switch (testDataType) {
				case TESTDATA_TABLE_CONTENTS:
					result = CreateTestDataTable(false);
					break;
				case TESTDATA_TABLE_CONTENTS_TEXT:
					result = CreateTestDataTable(true);
					break;
				case TESTDATA_TABLE_CONTENTS_SELECTED:
					result = CreateSelectedTestDataTable(false);
					break;
				case TESTDATA_TABLE_CONTENTS_SELECTED_TEXT:
					result = CreateSelectedTestDataTable(true);
					break;
				default:
					result = base.GetTestData(testDataType);
					break;
			}

			return result;
		}

		/// <summary>
		/// Returns one header text per column, in column order, with null text replaced by an empty
		/// string so positions stay aligned. It returns null when there is no GridView or the read
		/// throws.
		/// </summary>
		private String[] GetColumnHeaders() {
			String[] headers = null;
			if (HasGridView()) {
				try {
					GridViewColumnCollection columns = ((GridView) myTestObject.View).Columns;
					headers = new String[columns.Count];
					IEnumerator<GridViewColumn> enumeration = columns.GetEnumerator();
					int index = 0;
					while (enumeration.MoveNext() == true) {
						GridViewColumn current = enumeration.Current;
						String headerText = GetTextContent(current.Header);
						if (headerText != null) {
							headers[index++] = headerText;
						} else {
							headers[index++] = String.Empty;
						}
					}
				} catch (Exception ex) {
					debug.Error("Unexpected exception" + ex.Message, new object[0]);
				}
			}
			return headers;
		}

		/// <summary>
		/// Builds one table row for each realized ListViewItem in container order. For each item,
		/// it asks that item's proxy for its content table and copies row 0 of it. textOnly selects
		/// the text-content form. Without a GridView, the table is empty and has no comparison
		/// region.
		/// </summary>
		private ITestData CreateTestDataTable(bool textOnly) {
			TestDataTable data = new TestDataTable();
			int columnCount = 0;
			if (HasGridView()) {
				String[] headers = GetColumnHeaders();
				if (headers != null) {
					columnCount = headers.Length;
					for (int i = 0; i < headers.Length; i++) {
						data.SetColumnHeader(i, headers[i]);
					}
				}

				ArrayList items = GetItemContainers();
				for (int j = 0; j < items.Count; j++) {
					if (items[j] is ListViewItem) {
						ListViewItem item = (ListViewItem) items[j];
						ProxyTestObject itemProxyTestObject = domain.GetProxy(item, channel);
						ITestDataTable itemData = null;
						if (textOnly == true) {
							itemData = (ITestDataTable) itemProxyTestObject.GetTestData(TESTDATA_TEXT_CONTENT);
						} else {
							itemData = (ITestDataTable) itemProxyTestObject.GetTestData(TESTDATA_CONTENT);
						}
						// Row width comes from the table being built, so each copied row has as
						// many cells as the table has columns. For example, three headers give
						// rows of three cells.
						columnCount = data.GetColumnCount();
						object[] row = new object[columnCount];
						for (int k = 0; k < columnCount; k++) {
							row[k] = itemData.GetCell(0, k);
						}
						data.Add(row);
					}
				}
				// The comparison region covers every cell of the table.
				data.AddComparisonRegion(TestDataTableRegion.AllCells());
				data.SetCompareBothByLeftRegions(true);
			}
			return data;
		}

		/// <summary>
		/// Same as CreateTestDataTable, but it keeps only containers whose IsSelected is true.
		/// Selected items with no realized container are left out.
		/// </summary>
		private ITestData CreateSelectedTestDataTable(bool textOnly) {
			TestDataTable data = new TestDataTable();
			int columnCount = 0;
			if (HasGridView()) {
				String[] headers = GetColumnHeaders();
				if (headers != null) {
					columnCount = headers.Length;
					for (int i = 0; i < headers.Length; i++) {
						data.SetColumnHeader(i, headers[i]);
					}
				}

				ArrayList items = GetItemContainers();
				for (int j = 0; j < items.Count; j++) {
					if (items[j] is ListViewItem) {
						ListViewItem item = (ListViewItem) items[j];
						if (item.IsSelected == true) {
							ProxyTestObject itemProxyTestObject = domain.GetProxy(item, channel);
							ITestDataTable itemData = null;
							if (textOnly == true) {
								itemData = (ITestDataTable) itemProxyTestObject.GetTestData(TESTDATA_TEXT_CONTENT);
							} else {
								itemData = (ITestDataTable) itemProxyTestObject.GetTestData(TESTDATA_CONTENT);
							}
							columnCount = data.GetColumnCount();
							object[] row = new object[columnCount];
							for (int k = 0; k < columnCount; k++) {
								row[k] = itemData.GetCell(0, k);
							}
							data.Add(row);
						}
					}
				}
				data.AddComparisonRegion(TestDataTableRegion.AllCells());
				data.SetCompareBothByLeftRegions(true);
			}
			return data;
		}

		/// <summary>
		/// Collects realized row containers, skipping indices whose container is missing or not a
		/// ListViewItem. Array positions can then differ from item indices, which is why
		/// GetActionArgs uses IndexFromContainer.
		/// </summary>
		private ListViewItem[] GetItemsOfListView() {
			ArrayList items = new ArrayList();
			if ((myTestObject.Items != null) && (myTestObject.Items.Count > 0)) {
				ItemCollection ic = myTestObject.Items;
				for (int row = 0; row < ic.Count; row++) {
					if (myTestObject.ItemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated) {
						DependencyObject container = myTestObject.ItemContainerGenerator.ContainerFromIndex(row);
						if (container is ListViewItem) {
							items.Add(container as ListViewItem);
						}
					}
				}
			}
			ListViewItem[] itemsArray = new ListViewItem[items.Count];
			items.CopyTo(itemsArray);
			return itemsArray;
		}

		/// <summary>
		/// Returns null when the list is empty, containers are not generated, index is not below
		/// Items.Count, or that row has no realized container.
		/// </summary>
		private ListViewItem GetItemsOfListViewAtIndex(int index) {
			ListViewItem item = null;
			if ((myTestObject.HasItems) &&
				 (myTestObject.ItemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated) &&
				 (myTestObject.Items.Count > index)) {
				DependencyObject container = myTestObject.ItemContainerGenerator.ContainerFromIndex(index);
				if ((container != null) && (container is ListViewItem)) {
					item = (ListViewItem) container;
				}
			}
			return item;
		}

		/// <summary>
		/// With a GridView, proxies for headers that are Visual objects come first, then the base
		/// children. String headers get no proxy of their own.
		/// </summary>
		public override ProxyTestObject[] GetChildren() {
			ProxyTestObject[] children = null;
			if ((myTestObject.View != null) && (myTestObject.View is GridView)) {
				ArrayList base_children = new ArrayList();

				GridViewColumnCollection columns = ((GridView) myTestObject.View).Columns;
				IEnumerator<GridViewColumn> enumeration = columns.GetEnumerator();

				while (enumeration.MoveNext()) {
					GridViewColumn col = enumeration.Current;
					object header = col.Header;
					if (header is System.Windows.Media.Visual) {
						base_children.Add(domain.GetProxy(header, channel));
					}
				}
				ProxyTestObject[] base_items = base.GetChildren();
				if (base_items != null) {
					base_children.AddRange(base_items);
				}
				children = new ProxyTestObject[base_children.Count];
				base_children.CopyTo(children);
			} else {
				children = base.GetChildren();
			}
			return children;
		}

		/// <summary>
		/// Returns boxed item indices of selected rows. Only realized containers are checked, and
		/// it returns an empty array when containers are not generated.
		/// </summary>
		protected override object[] GetSelectedIndices() {
			ArrayList selectedItems = new ArrayList();
			if ((myTestObject.Items != null) && (myTestObject.Items.Count > 0)) {
				ItemCollection ic = myTestObject.Items;
				for (int row = 0; row < ic.Count; row++) {
					if (myTestObject.ItemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated) {
						DependencyObject container = myTestObject.ItemContainerGenerator.ContainerFromIndex(row);
						if ((container is ListViewItem) && ((ListViewItem) container).IsSelected) {
							selectedItems.Add(row);
						}
					}
				}
			}

			object[] objArray = new object[selectedItems.Count];
			selectedItems.CopyTo(objArray);
			return objArray;
		}



		// Finds the width of the column in terms of the upper left corner of the ListView
		private double[] GetColumnWidth() {
			// The result holds cumulative right edges after a leading 0, so it has column count +
			// 1 entries. For example, widths 80 and 120 give [0,80,200]. Without a GridView it is
			// just [0]. ActualWidth gives the rendered widths.
			double[] widthColumnCount = null;
			ArrayList columns = new ArrayList();
			if (HasGridView()) {
				GridViewColumnCollection gvc = ((GridView) myTestObject.View).Columns;
				IEnumerator<GridViewColumn> enumeration = gvc.GetEnumerator();
				double count = 0;
				while (enumeration.MoveNext() == true) {
					GridViewColumn current = enumeration.Current;
					count = count + current.ActualWidth;
					columns.Add(count);
				}
			}
			widthColumnCount = new double[columns.Count + 1];
			widthColumnCount[0] = 0;
			columns.CopyTo(widthColumnCount, 1);

			return widthColumnCount;
		}

		/// <summary>
		/// A header is named only when it is a string. Object headers and indices at or past the
		/// column count give an empty string.
		/// </summary>
		private String GetColumnHeaderForIndex(int index) {
			String columnHeader = String.Empty;
			if (HasGridView()) {
				GridViewColumnCollection gvc = ((GridView) myTestObject.View).Columns;
				GridViewColumn[] gvcArray = new GridViewColumn[gvc.Count];
				gvc.CopyTo(gvcArray, 0);

				if (index < gvcArray.Length) {
					object header = gvcArray[index].Header;
					if ((header is String) && (header != null)) {
						columnHeader = header.ToString();
					}
				}

			}
			return columnHeader;
		}

		/// <summary>
		/// Returns the column's position in the GridView, or -1 when there is no GridView or the
		/// column is absent.
		/// </summary>
		private int GetColumnIndexForColumn(GridViewColumn column) {
			if (HasGridView()) {
				GridViewColumnCollection gvc = ((GridView) myTestObject.View).Columns;
				IEnumerator<GridViewColumn> enumeration = gvc.GetEnumerator();
				int count = 0;
				while (enumeration.MoveNext() == true) {
					GridViewColumn current = enumeration.Current;
					if (current.Equals(column)) {
						return count;
					}
					count++;

				}
			}
			return -1;
		}

		/// <summary>
		/// count must be between 0 and the column count minus 1. The column strip spans the list's
		/// full height and is cut to the row's bounds, then converted to local coordinates.
		/// Example: a list at screen X 300 with edges [0,80,200] and count 1 gives X 380 and width
		/// 120. Intersecting with a row spanning screen Y 340 to 360 gives a 120 by 20 cell.
		/// </summary>
		private WpfSubitemInfo FindSubitemInfoForListViewItem(ListViewAutomationPeer listViewPeer, ListBoxItemAutomationPeer itemPeer, int count) {
			Rect instancebounds = itemPeer.GetBoundingRectangle();
			Rect bounds = listViewPeer.GetBoundingRectangle();
			double[] columns = GetColumnWidth();
			Rect cellBounds = new Rect(bounds.X + columns[count], bounds.Y,
				 columns[count + 1] - columns[count], bounds.Height);

			Rect intersect = Rect.Intersect(instancebounds, cellBounds);
			System.Windows.Point newTopLeft = ((FrameworkElement) theTestObject).PointFromScreen(intersect.TopLeft);

			WpfSubitemInfo result = new WpfSubitemInfo();
			result.SetSubitemRect(new Rect(newTopLeft.X, newTopLeft.Y, intersect.Width, intersect.Height));
			return result;
		}

		/// <summary>
		/// The itemPeer is null when row 0 has no realized container. In that case the header row
		/// presenter sets the height instead.
		/// </summary>
		private WpfSubitemInfo FindSubitemInfoForColumnHeader(ListViewAutomationPeer listViewPeer, ListBoxItemAutomationPeer itemPeer, int count) {
			Rect instancebounds = itemPeer == null ? Rect.Empty : itemPeer.GetBoundingRectangle();
			Rect bounds = listViewPeer.GetBoundingRectangle();
			double[] columns = GetColumnWidth();

			// The header strip runs from the top of the list down to the top of the given row.
			// With row 0, that is the header row height. Without a row peer, the strip ends at
			// the bottom of the header row presenter.
			FrameworkElement presenter = itemPeer == null ? (FrameworkElement) WpfUtil.GetDescendantByType(myTestObject, typeof(GridViewHeaderRowPresenter)) : null;
			// Example: a list top of 100 and a row 0 top of 125 give a header height of 25.
			double height = (presenter == null ? instancebounds.Y : presenter.PointToScreen(new System.Windows.Point(0, presenter.ActualHeight)).Y) - bounds.Y;
			Rect entryBounds = new Rect(bounds.X + columns[count], bounds.Y,
				 columns[count + 1] - columns[count], height);

			// The rectangle is computed in screen coordinates and returned relative to the list.
			System.Windows.Point newTopLeft = ((FrameworkElement) theTestObject).PointFromScreen(entryBounds.TopLeft);

			WpfSubitemInfo result = new WpfSubitemInfo();
			result.SetSubitemRect(new Rect(newTopLeft.X, newTopLeft.Y, entryBounds.Width, entryBounds.Height));
			return result;
		}

		private Boolean HasGridView() {
			// This is the gate for all table features. Any other view type, or no view, counts as
			// false.
			return ((myTestObject.View != null) && (myTestObject.View is GridView));
		}
	}
}
