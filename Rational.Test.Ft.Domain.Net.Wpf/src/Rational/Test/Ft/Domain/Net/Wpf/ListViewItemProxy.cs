/*
 * Records and verifies a WPF ListViewItem as a cell or row of its parent ListView when that
 * ListView has a View; in every other case the ListBoxItemProxy behavior applies. The parent is
 * found first through the logical parent, then up the visual tree. A click point's horizontal
 * offset is matched against running column widths to pick a column, and the item's position gives
 * the row. Recorded actions belong to the parent's proxy, and test data is one table row built
 * from the item's automation peer children.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Automation.Peers;

using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
    /// <summary>
    /// <para>Child Controls: <see cref="ListBoxItemProxy"/></para>
    /// </summary>
    public class ListViewItemProxy : ListBoxItemProxy
    {
        /// <summary>
        /// Typed copy of the wrapped item, cast once in the constructor and used by every helper
        /// here.
        /// </summary>
        ListViewItem myTestObject;

        /// <summary>
        /// ListViewItemProxy constructor for attaching to TestObjects
        /// </summary>
        /// <param name="domain"></param>
        /// <param name="channel"></param>
        /// <param name="theTestObject"></param>
        public ListViewItemProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
            : base(domain, channel, theTestObject)
        {
            this.myTestObject = (ListViewItem)theTestObject;
        }

        #region Proxy Implementation
        /// <summary>
        /// Turns a click into a Cell made of the item's row index and the column under the point's
        /// X offset.
        /// </summary>
        protected override System.Collections.ArrayList GetActionArgs(System.Drawing.Point pt)
        {
            // Set before the early returns, so the base path also marks the action as belonging to
            // the parent proxy that GetTestObjectForMethodSpec returns.
            methodSpecBelongToOtherProxy = true;
            ArrayList result = new ArrayList();
            Selector listViewParent = GetListViewParent();
            ListView listview = null;
            if (listViewParent is ListView)
            {
                listview = (ListView)listViewParent;
                if (listview.View == null)
                    return base.GetActionArgs(pt);
            }
            else
                return base.GetActionArgs(pt);

            // A negative index means the item could not be located in the ListView, and recording
            // stops with IndexOutOfRangeException.
            int index = getItemIndex(listview);
            if (index < 0)
            {
                debug.Error("Item Index is negative");
                throw new IndexOutOfRangeException();
            }
            Row row = new Row(new Index(index));
            ListViewAutomationPeer listviewPeer = new ListViewAutomationPeer(listview);
            Rect bounds = listviewPeer.GetBoundingRectangle();
            double[] columnWidth = GetColumnWidth(listview);
            // The X offset is measured from the left edge of the ListView's automation bounding
            // rectangle.
            double relativeX = WpfConverter.GetWpfPoint(pt).X - bounds.TopLeft.X;
            int subItemIndex = 0;
            // Column edges are running sums: widths 50 and 80 give edges 50 and 130, so an offset
            // of 70 picks column 1; an offset past 130 gives index 2, which has no header.
            for (subItemIndex = 0; subItemIndex < columnWidth.Length; subItemIndex++)
            {
                if (columnWidth[subItemIndex] > relativeX)
                    break;
            }
            string headerText = GetColumnHeaderForIndex(listview, subItemIndex);
            Column column = null;
            // A column is named by its header text when there is one; otherwise, or past the last
            // column, its numeric index is used.
            if (!headerText.Equals(String.Empty))
                column = new Column(headerText);
            else
                column = new Column(new Index(subItemIndex));
            Cell cell = new Cell(row, column);
            result.Add(cell);

            return result;
        }


        /// <summary>
        /// Returns the proxy of the enclosing ListBox or ComboBox for method specifications, or
        /// null when there is none.
        /// </summary>
        protected override ProxyTestObject GetTestObjectForMethodSpec()
        {
            ProxyTestObject parentProxy = null;
            Selector listViewParent = GetListViewParent();
            if (listViewParent != null)
                parentProxy = domain.GetProxy(listViewParent, this.channel);
            return parentProxy;
        }
        #endregion

        #region ITestData Implementation

        /// <summary>
        /// Without a ListView parent with a View, the base class gives the data, as in
        /// GetActionArgs.
        /// </summary>
        public override ITestData GetTestData(string testDataType)
        {
            // Only a ListView with a View gets row data; anything else uses the base class, as
            // GetActionArgs does.
            ListView listview = null;
            Selector listViewParent = GetListViewParent();
            if (listViewParent is ListView)
            {
                listview = (ListView)listViewParent;
                if (listview.View == null)
                    return base.GetTestData(testDataType);
            }
            else
                return base.GetTestData(testDataType);
            switch (testDataType)
            {
                case TESTDATA_CONTENT:
                    {
                        return CreateRowForListViewItem(listview, false);
                    }
                case TESTDATA_TEXT_CONTENT:
                    {
                        return CreateRowForListViewItem(listview, true);
                    }
                default:
                    {
                        return base.GetTestData(testDataType);
                    }
            }
        }

        /// <summary>
        /// Builds a one-row table, one cell per child peer of the item: a TextBlock gives its name;
        /// any other peer gives an empty string for text-only data, an image tag for images, or its
        /// class name.
        /// </summary>
        private ITestData CreateRowForListViewItem(ListView listView, bool textOnly)
        {
            TestDataTable testData = new TestDataTable();
            object[] values = null;

            // Only GridView views are read cell by cell; for any other view the row added holds
            // null values.
            if (listView.View is GridView)
            {
                ListBoxItemAutomationPeer listboxItemPeer = new ListBoxItemAutomationPeer(myTestObject, new ListViewAutomationPeer(listView));
                List<AutomationPeer> childList = listboxItemPeer.GetChildren();
                values = new object[childList.Count];
                int count = 0;
                foreach (AutomationPeer peer in childList)
                {
                    if (peer is TextBlockAutomationPeer)
                    {
                        values[count] = peer.GetName();
                    }
                    else
                    {
                        if (textOnly)
                            values[count] = String.Empty;
                        else if (peer is ImageAutomationPeer)
                        {
                            values[count] = GetTagForImage(((ImageAutomationPeer)peer).Owner as System.Windows.Controls.Image);
                        }
                        else
                            values[count] = peer.GetClassName();
                    }
                    count++;
                }
            }

            testData.Add(values);
            // All cells are compared, and comparison by left regions is turned on for both sides.
            testData.AddComparisonRegion(TestDataTableRegion.AllCells());
            testData.SetCompareBothByLeftRegions(true);
            return testData;
        }
        #endregion

        #region Private Helper Methods

        /// <summary>
        /// Finds the row position through three lookups in turn: the container generator, the item
        /// itself in Items, then the item's content in Items; logs an error and returns -1 if all
        /// fail.
        /// </summary>
        private int getItemIndex(ListView parent)
        {
            int index = parent.ItemContainerGenerator.IndexFromContainer(myTestObject);
            if (index == -1) // ListBoxParent
            {
                index = parent.Items.IndexOf(myTestObject);
                if (index == -1 && myTestObject.HasContent) // ComboBoxParent
                {
                    index = parent.Items.IndexOf(myTestObject.Content);
                }
            }
            if (index == -1)
            {
                debug.Error("Error situation:" + "child = " + myTestObject + ", parent = " + parent);
            }
            return index;
        }

        /// <summary>
        /// Returns the logical parent when it is a ListBox or ComboBox, otherwise the nearest such
        /// visual ancestor, or null; a ListView counts here because it derives from ListBox.
        /// </summary>
        private Selector GetListViewParent()
        {
            if (myTestObject.Parent != null)
            {
                if (myTestObject.Parent is ListBox || myTestObject.Parent is ComboBox)
                    return (Selector)myTestObject.Parent;
            }

            DependencyObject parent = VisualTreeHelper.GetParent(myTestObject);
            while (parent != null)
            {
                if ((parent is ListBox || parent is ComboBox))
                {
                    break;
                }
                parent = VisualTreeHelper.GetParent(parent);
            }

            if (parent != null)
            {
                return (Selector)parent;
            }
            return null;
        }

        /// <summary>
        /// Returns cumulative right edges of the GridView columns from their ActualWidth, or an
        /// empty array for any other view.
        /// </summary>
        private double[] GetColumnWidth(ListView listView)
        {
            double[] result = null;

            ArrayList arrayResult = new ArrayList();

            ViewBase viewBase = listView.View;
            if (viewBase is GridView)
            {
                GridViewColumnCollection gridColumnCollection = ((GridView)viewBase).Columns;
                IEnumerator<GridViewColumn> viewColumnEnumerator = gridColumnCollection.GetEnumerator();
                double width = 0.0;
                while (viewColumnEnumerator.MoveNext())
                {
                    GridViewColumn gridColumn = viewColumnEnumerator.Current;
                    width += gridColumn.ActualWidth;
                    arrayResult.Add(width);
                }
            }

            result = new double[arrayResult.Count];
            arrayResult.CopyTo(result);
            return result;
        }

        /// <summary>
        /// Returns the header text of the column at index: a string header as is, a
        /// FrameworkElement header through its text content, and an empty string otherwise or when
        /// the index is past the last column.
        /// </summary>
        private string GetColumnHeaderForIndex(ListView listView, int index)
        {
            string result = String.Empty;
            ViewBase viewBase = listView.View;
            if (viewBase is GridView)
            {
                GridViewColumnCollection gridColumnCollection = ((GridView)viewBase).Columns;
                IEnumerator<GridViewColumn> viewColumnEnumerator = gridColumnCollection.GetEnumerator();
                GridViewColumn[] gridColumnsArr = new GridViewColumn[gridColumnCollection.Count];
                gridColumnCollection.CopyTo(gridColumnsArr, 0);

                if (index < gridColumnsArr.Length)
                {
                    object header = gridColumnsArr[index].Header;
                    if (header != null)
                    {
                        if (header is String)
                        {
                            result = header.ToString();
                        }
                        else if (header is FrameworkElement)
                        {
                            result = GetTextContent((FrameworkElement)header);
                        }
                    }
                }
            }
            return result;
        }
        #endregion

    }
}
