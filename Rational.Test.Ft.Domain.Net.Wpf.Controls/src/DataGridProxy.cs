/*
 * Records and replays user actions on a WPF DataGrid, and captures its contents for data
 * verification. During recording, a mouse press goes through ProcessMouseEvent to
 * ProcessPreDownMouseEvent. That resets the per-gesture flags, hit-tests the grid and turns the
 * point into a cell, column header, row header, resize grip or group expander description.
 * ProcessPreUpMouseEvent then picks the script method (click, doubleClick, drag or setState) from
 * those flags. During playback, FindSubitem turns such descriptions back into live visuals,
 * GetClippedSubitemRect scrolls them into view and measures them, and Drag replays column and row
 * resizes. GetTestData builds tables from realized rows, the selected item or the selected cells.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Automation.Peers;
using System.Windows.Controls.Primitives;
using System.Windows;
using System.Windows.Data;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Domain.Net;
using Rational.Test.Ft;
using Rational.Test.Ft.Sys.Graphical;
using System.Reflection;
using Rational.Test.Ft.Util;
using System.Windows.Media;
using Rect = System.Windows.Rect;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
    /// <summary>
    /// Declares the single-threaded apartment model for this proxy; WPF elements may only be
    /// touched from the thread that owns them.
    /// </summary>
    [ThreadingModelAttribute(ThreadingModel.STA)]
    class DataGridProxy : ControlWithSubobjectsProxy
    {
        /// <summary>
        /// Holds the same object as theTestObject, cast once to DataGrid; the methods below use
        /// both names interchangeably.
        /// </summary>
        public DataGrid myTestObject;

        private const string LEFT = "left";
        private const string RIGHT = "right";
        private const string UP = "up";
        private const string DOWN = "down";

        private String initDataTable = string.Empty;
        /// <summary>
        /// Drives a two-pass expander gesture. The first hit on a group Expander during a press
        /// only sets this to true. Because it is true, the matching single-click release is not
        /// discarded in ProcessMouseEvent. The second hit test in ProcessPreUpMouseEvent then
        /// records expand or collapse.
        /// </summary>
        private bool initExpandState = false;
        private bool initExpandStateSet = false;
        private bool initDataTableSet = false;
        private bool initParentRowVisible = false;
        private bool initParentRowVisibleSet = false;
        /// <summary>
        /// Hit-test result at the press point, set by GetInitStates and replaced by
        /// GetSubitemAtPoint when a resize Thumb is hit; GetSubitemForResize climbs the visual tree
        /// from its VisualHit.
        /// </summary>
        private HitTestResult initHitTestInfo;
        /// <summary>
        /// The column headers presenter, stored only when a left-aligned column header grip is hit,
        /// so that GetSubitemForResize can reach the header of the previous column.
        /// </summary>
        DependencyObject headerobj = null;

        /// <summary>
        /// Set by the second pass of GetSubitemAtPoint from the expander's current IsExpanded
        /// value; ProcessPreUpMouseEvent turns them into a Collapse or Expand setState call.
        /// </summary>
        bool isExpand = false;
        bool isCollapse = false;
        bool isInsideBoolCell = false;
        bool isSelectButton = false;
        /// <summary>
        /// Set when the press lands on a header resize grip; they route GetActionArgs to
        /// GetSubitemForResize and make ProcessPreUpMouseEvent record a "drag".
        /// </summary>
        bool isColumnResize = false;
        bool isRowResize = false;
        /// <summary>
        /// A left-aligned column grip sits on the boundary with the previous column, and a
        /// top-aligned row grip on the boundary with the row above, so these flags shift the resize
        /// target back by one.
        /// </summary>
        bool isLeftedge = false;
        bool isBottomedge = false;
        /// <summary>
        /// Realized row containers in visual order, captured when a top row grip is hit;
        /// GetSubitemForResize indexes it with the decremented row number.
        /// </summary>
        List<DataGridRow> dataGridRows = null;

        /// <summary>
        /// Scroll bar cache filled at most once by FindChildScrollBars until InitializeMembers
        /// clears it at the next recorded press.
        /// </summary>
        private bool scrollSearchFinished = false;
        private NCScrollBar vScrollBar;
        private NCScrollBar hScrollBar;
        private bool hScrollFound = false;
        private bool vScrollFound = false;

        private FtDebug debug = new FtDebug("Net4Controls:DataGridProxy");

        public DataGridProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
            : base(domain, channel, theTestObject)
        {
            // A test object that is not a DataGrid makes this cast throw InvalidCastException.
            this.myTestObject = (DataGrid)theTestObject;
        }

        public override string GetRole()
        {
            // Reports the grid to the recorder as a table-like control.
            return "Table";
        }

        public override void ProcessMouseEvent(IMouseActionInfo action)
        {
            debug.Verbose("Process Mouse Event: event=" + action.GetEventState());
            // Cleared first, so a method chosen for an earlier gesture is never reused when this
            // event records nothing.
            this.currentMethod = null;
            switch (action.GetEventState())
            {
                case MouseEventArgs.PRE_DOWN:
                    // Only the first press of a gesture captures state; the second press of a
                    // double click keeps the flags and clickArgs from the first.
                    if (action.GetClickCount() == 1)
                        this.ProcessPreDownMouseEvent(action);
                    break;
                case MouseEventArgs.PRE_UP:
                    // A plain single click was already fully recorded at press time, so its
                    // release is skipped. The exception is a press on an expander header, which
                    // needs the release pass to record expand or collapse.
                    if (action.GetClickCount() == 1 && !action.IsDrag() && !this.initExpandState)
                        break;
                    this.ProcessPreUpMouseEvent(action);
                    break;
                case MouseEventArgs.HOVER:
                    this.ProcessHoverMouseEvent(action);
                    break;

            }
        }

        protected override void ProcessPreDownMouseEvent(IMouseActionInfo action)
        {
            // The first event holds the press position; the last event holds the modifier keys
            // that were active when the gesture ended.
            IMouseEventInfo firstEvent = action.GetEventInfo(0);
            int eventCount = action.GetEventCount();
            IMouseEventInfo lastEvent = action.GetEventInfo(eventCount - 1);
            System.Drawing.Point downPoint = new System.Drawing.Point(firstEvent.GetX(), firstEvent.GetY());

            // Must run before GetActionArgs, because InitializeMembers clears the flags that
            // GetSubitemAtPoint is about to set.
            this.GetInitStates(downPoint);

            // Stored in a field so the double-click branch of ProcessPreUpMouseEvent can reuse the
            // subitem found at the first press.
            this.clickArgs = this.GetActionArgs(downPoint);

            this.SetRecordCache(clickArgs, downPoint);

            this.currentMethod = "click";
            // Captured at press time and passed unchanged to the spec written on release, so both
            // phases describe the gesture with the same script flags.
            this.preDownState = GetScriptCommandFlags();
            // Records a provisional click, which is the final recording for a plain single click
            // because its release is discarded in ProcessMouseEvent.
            this.SetMethodSpecification(action,
                                        this.currentMethod,
                                        SetClickArgs(lastEvent.GetModifiers()),
                                        preDownState);

        }

        /// <summary>
        /// Replaces the press-time recording with the method that fits the whole gesture. The
        /// branch order matters: multi-click, then double click, then resize, then plain drag, then
        /// single click.
        /// </summary>
        protected override void ProcessPreUpMouseEvent(IMouseActionInfo action)
        {

            debug.Verbose(this.GetType().FullName + ".ProcessPreUpMouseEvent()");

            ArrayList args = null;
            int eventCount = action.GetEventCount();
            IMouseEventInfo firstEvent = action.GetEventInfo(0);
            IMouseEventInfo lastEvent = action.GetEventInfo(eventCount - 1);
            int modifiers = lastEvent.GetModifiers();
            System.Drawing.Point downPoint = new System.Drawing.Point(firstEvent.GetX(), firstEvent.GetY());
            System.Drawing.Point upPoint = new System.Drawing.Point(lastEvent.GetX(), lastEvent.GetY());

            int clickCount = action.GetClickCount();

            // For example, a triple click (count 3), or a double click followed by a drag (count 2
            // with IsDrag), is recorded as an N-click action.
            if (clickCount > 2 || (action.IsDrag() && clickCount > 1))
            {
                debug.Verbose("Recording NClick or NClickDrag");
                args = SetMultiClickAction(action, clickCount, modifiers, action.IsDrag(), downPoint, upPoint);
            }
            else if (clickCount == 2 && !action.IsDrag())
            {
                // clickArgs is normally left over from the press and is recomputed only when
                // missing.
                if (this.clickArgs == null)
                {
                    this.clickArgs = GetActionArgs(downPoint);
                }
                args = SetClickArgs(modifiers);
                this.currentMethod = "doubleClick";
            }
            else if ((action.IsDrag() && isColumnResize) || isRowResize)
            {
                // With a resize flag set, GetActionArgs yields a List of header, edge and current
                // size, which Drag replays later.
                this.clickArgs = GetActionArgs(downPoint);
                args = SetClickArgs(modifiers);
                this.currentMethod = "drag";
            }
            else if (action.IsDrag())
            {
                debug.Verbose("Recording drag");
                args = SetDrag(action, modifiers, downPoint, upPoint);
            }

            else
            {
                // Runs a fresh hit test; for an expander this is the second pass, which sets
                // isCollapse or isExpand and returns the group name.
                this.clickArgs = GetActionArgs(downPoint);
                if (isSelectButton)
                {
                    args = new ArrayList(20);
                    args.Add(Rational.Test.Ft.Script.Action.Select());
                    args.AddRange(this.clickArgs);
                    this.currentMethod = "setState";
                }
                else if (isCollapse || isExpand)
                {
                    this.currentMethod = "setState";
                    args = new ArrayList(20);
                    if (isCollapse)
                    {
                        args.Add(Rational.Test.Ft.Script.Action.Collapse());
                    }
                    else
                    {
                        args.Add(Rational.Test.Ft.Script.Action.Expand());
                    }
                    args.AddRange(this.clickArgs);
                }
                else
                {
                    args = SetClickArgs(modifiers);
                    this.currentMethod = "click";
                }
            }
            // The multi-click and plain drag branches do not assign currentMethod here, so a spec
            // is written for them only when it is non-null at this point.
            if (this.currentMethod != null)
            {
                this.SetMethodSpecification(action, this.currentMethod, args, preDownState);
            }
        }

        #region datatable

        #region testDataSupport

        public override bool ShouldBeMapped()
        {
            bool result = base.ShouldBeMapped();
            return result;
        }

        /// <summary>
        /// Wraps the detected subitem in a one-element list. When nothing is recognized, such as a
        /// scroll bar, a resize grip on the point path, or empty space, it falls back to the base
        /// description of the point.
        /// </summary>
        protected override ArrayList GetActionArgs(System.Drawing.Point point)
        {
            ArrayList subitems = new ArrayList();
            Subitem subItem = null;
            if (isColumnResize || isRowResize)
            {
                subItem = GetSubitemForResize(isColumnResize);
            }
            else
            {
                subItem = GetSubitemAtPoint(point);
            }
            if (subItem != null)
            {
                subitems.Add(subItem);
                return subitems;
            }
            else
            {
                return base.GetActionArgs(point);
            }
        }

        /// <summary>
        /// Builds a List(header, edge, Position(size)) from the press hit. Column example: a header
        /// "Name" with ActualWidth 120.6 gives List(ColumnHeader(Text "Name"), RightEdge,
        /// Position(120)). It returns null when no hit was stored, or when a column resize finds no
        /// column header above the hit.
        /// </summary>
        private Subitem GetSubitemForResize(bool isColumnResize)
        {
            if (this.initHitTestInfo == null)
            {
                return null;
            }
            Subitem sub = null;
            DependencyObject info = this.initHitTestInfo.VisualHit;
            // Climbs from the hit visual to the nearest column or row header that contains it.
            while (info != null && !(info is DataGridColumnHeader) && !(info is DataGridRowHeader))
            {
                info = VisualTreeHelper.GetParent(info);
            }
            if (isColumnResize)
            {
                if (info is DataGridColumnHeader)
                {
                    if (this.isLeftedge)
                    {
                        // Left-edge grip: the header at the previous display index is the one
                        // whose width changes.
                        int columnDisplayIndex = ((DataGridColumnHeader)info).Column.DisplayIndex;
                        info = ((DataGridColumnHeadersPresenter)this.headerobj).ItemContainerGenerator.ContainerFromIndex(columnDisplayIndex - 1) as DataGridColumnHeader;
                    }
                    sub = new Text(((DataGridColumnHeader)info).Column.Header.ToString());
                    // Truncated to int, so fractional widths lose their fraction.
                    int width = (int)((DataGridColumnHeader)info).ActualWidth;
                    return new List(new ColumnHeader(sub), Location.GetRightEdge(), new Position(width));
                }
            }
            else
            {
                int row = -1;
                DependencyObject rowObject = info;
                // Row headers live inside their DataGridRow, so climbing reaches the row and its
                // item index.
                while (!(rowObject is DataGridRow))
                {
                    rowObject = VisualTreeHelper.GetParent(rowObject);
                }
                if (rowObject is DataGridRow)
                {
                    row = ((DataGridRow)rowObject).GetIndex();
                }

                if (this.isBottomedge)
                {
                    // Top-edge grip: the resize applies to the row above, for example a press on
                    // row 3's top grip targets row 2 and its header.
                    row--;
                    rowObject = this.dataGridRows.ElementAt(row);
                    info = WpfUtil.GetVisualChild<DataGridRowHeader>(rowObject as DataGridRow);
                }
                sub = new Index(row);
                if (sub == null)
                {
                    return null;
                }
                // The current height is recorded as the Position that Drag later treats as the
                // target size.
                int height = (int)((DataGridRowHeader)info).ActualHeight;
                return new List(new RowHeader(sub), Location.GetBottomEdge(), new Position(height));
            }
            return sub;
        }

        /// <summary>
        /// Converts the screen point into grid coordinates, hit-tests, and climbs the visual tree
        /// to the first element type this proxy understands. Along the way it sets the resize and
        /// expander flags and may replace initHitTestInfo. Only cells, column headers and row
        /// headers produce a subitem here; expanders produce one only on the second pass.
        /// </summary>
        private Subitem GetSubitemAtPoint(System.Drawing.Point pt)
        {
            DependencyObject targetObject = null;
            DataGrid dgrid = this.theTestObject as DataGrid;
            Subitem subItem = null;
            System.Windows.Point myPoint = ((UIElement)this.theTestObject).PointFromScreen(new System.Windows.Point(pt.X, pt.Y));
            HitTestResult result = VisualTreeHelper.HitTest((Visual)this.theTestObject, myPoint);
            if (result != null)
            {
                targetObject = result.VisualHit;

                // A Thumb stops the climb only when its templated parent is a column or row
                // header, which are the resize grips. Other thumbs, such as a scroll bar thumb,
                // keep climbing until they reach the ScrollBar.
                while (targetObject != null && !(targetObject is DataGridCell) && !(targetObject is DataGridColumnHeader) && !(targetObject is DataGridRowHeader) && !(((targetObject is Thumb) && (((FrameworkElement)targetObject).TemplatedParent is DataGridColumnHeader || ((FrameworkElement)targetObject).TemplatedParent is DataGridRowHeader))) && !(targetObject is ScrollBar) && !(targetObject is Expander))
                {
                    debug.Debug(this.theTestObject + "->GetActionArgs Visual Parent = " + targetObject);

                    targetObject = VisualTreeHelper.GetParent(targetObject);
                }
            }

            if (targetObject is DataGridCell)
            {
                subItem = this.GetSubitemInsideCell(pt, targetObject);
            }
            if (targetObject is DataGridColumnHeader)
            {
                // Columns are identified by their header text; a header object is rendered through
                // ToString.
                Subitem txt = new Text(((DataGridColumnHeader)targetObject).Column.Header.ToString());
                if (txt != null)
                {
                    subItem = new ColumnHeader(txt);
                }
            }
            if (targetObject is DataGridRowHeader)
            {
                int row = -1;
                DependencyObject rowObject = targetObject;
                while (!(rowObject is DataGridRow))
                {
                    rowObject = VisualTreeHelper.GetParent(rowObject);
                }
                if (rowObject is DataGridRow)
                {
                    row = ((DataGridRow)rowObject).GetIndex();
                }

                // A row header is identified by the item index of its row.
                subItem = new RowHeader(new Index(row));
            }
            // A grip leaves subItem null. The flags set here make the next GetActionArgs call,
            // made in ProcessPreUpMouseEvent, use GetSubitemForResize instead.
            if (targetObject is Thumb)
            {

                // Stores the grip's hit result so that GetSubitemForResize climbs from the grip,
                // not from the original press hit.
                this.initHitTestInfo = result;
                if (((FrameworkElement)targetObject).TemplatedParent is DataGridColumnHeader)
                {
                    DataGridColumnHeadersPresenter headerpresenter = null;
                    // A left-aligned grip marks the left edge of the header; the presenter is kept
                    // to look up the previous column.
                    if (((Thumb)targetObject).HorizontalAlignment == HorizontalAlignment.Left)
                    {
                        this.isLeftedge = true;
                        headerpresenter = WpfUtil.GetVisualChild<DataGridColumnHeadersPresenter>(this.theTestObject as DataGrid);
                        this.headerobj = headerpresenter;
                    }
                    this.isColumnResize = true;
                }
                else
                {
                    // Any row grip that is not top-aligned counts as the bottom edge of its own
                    // row.
                    if (((Thumb)targetObject).VerticalAlignment == VerticalAlignment.Top)
                    {
                        this.isBottomedge = true;
                        List<DataGridRow> childCollection = WpfUtil.GetVisualChildCollection<DataGridRow>(this.theTestObject as DataGrid); ;
                        this.dataGridRows = childCollection;
                    }
                    this.isRowResize = true;
                }
            }
            if (targetObject is ScrollBar)
            {
                // Returning null sends scroll bar presses to the base point description.
                return null;
            }
            if (targetObject is Expander)
            {
                // The second pass reports the action that the click will perform: an expanded
                // group is recorded as Collapse and a collapsed group as Expand.
                if (this.initExpandState)
                {
                    if (((Expander)targetObject).IsExpanded)
                    {
                        this.isCollapse = true;
                    }
                    else
                    {
                        this.isExpand = true;
                    }
                    return this.GetSubitemInsideexpander(targetObject);
                }
                else
                {
                    this.initExpandState = true;
                }
            }
            return subItem;
        }
        private Subitem GetSubitemInsideexpander(DependencyObject info)
        {
            // A group header's toggle button carries the CollectionViewGroup as DataContext; its
            // Name text is the identifier that SetState matches on replay.
            ToggleButton headButton = WpfUtil.GetVisualChild<ToggleButton>(info as Expander);
            string name = ((CollectionViewGroup)(headButton.DataContext)).Name.ToString();
            return new Text(name);
        }

        private Subitem GetSubitemInsideCell(System.Drawing.Point point, DependencyObject info)
        {
            Subitem subItem = null;
            // Cells are identified only through their row and column; the point is not consulted
            // here.
            subItem = this.GetSubitemForCell(info);

            return subItem;
        }

        private Cell GetSubitemForCell(DependencyObject info)
        {
            // Element 0 is the row and element 1 is the column; a missing part yields no cell
            // subitem.
            Subitem[] sub = this.GetSubitemForRowAndColumn(info);
            Subitem col = sub[1];
            Subitem row = sub[0];
            if (col == null || row == null)
            {
                return null;
            }
            return new Cell(new Column(col), new Row(row));
        }

        /// <summary>
        /// Row is the item index of the enclosing DataGridRow. Column is the cell's header text,
        /// or, when that text is empty, the display index of the grid's CurrentColumn.
        /// </summary>
        private Subitem[] GetSubitemForRowAndColumn(DependencyObject info)
        {
            Subitem[] cellSubitem = new Subitem[2];
            string columnHeaderText = string.Empty;
            string rowHeaderText = string.Empty;
            int temprow = -1;
            columnHeaderText = ((DataGridCell)info).Column.Header.ToString();
            DependencyObject rowObject = info;
            while (!(rowObject is DataGridRow))
            {
                rowObject = VisualTreeHelper.GetParent(rowObject);
            }
            if (rowObject is DataGridRow)
            {
                temprow = ((DataGridRow)rowObject).GetIndex();
            }
            cellSubitem[0] = new Index(temprow);
            if (columnHeaderText != string.Empty)
            {
                cellSubitem[1] = new Text(columnHeaderText);
            }
            else
            {
                cellSubitem[1] = new Index(this.myTestObject.CurrentColumn.DisplayIndex);
            }
            return cellSubitem;
        }

        /// <summary>
        /// Starts each recorded press from a clean state and stores the press-point hit result for
        /// resize handling.
        /// </summary>
        private void GetInitStates(System.Drawing.Point pt)
        {
            DataGrid dgrid = this.theTestObject as DataGrid;
            this.InitializeMembers();
            System.Windows.Point myPoint = ((UIElement)this.theTestObject).PointFromScreen(new System.Windows.Point(pt.X, pt.Y));
            this.initHitTestInfo = VisualTreeHelper.HitTest((Visual)this.theTestObject, myPoint);
        }

        /// <summary>
        /// Resets every per-gesture flag and the scroll bar cache; it is called only from
        /// GetInitStates, at the first press of a gesture.
        /// </summary>
        private void InitializeMembers()
        {
            this.initHitTestInfo = null;
            this.initExpandState = false;
            this.initExpandStateSet = false;
            this.initDataTable = string.Empty;
            this.initDataTableSet = false;
            this.initParentRowVisible = false;
            this.initParentRowVisibleSet = false;
            this.isExpand = false;
            this.isCollapse = false;
            this.isInsideBoolCell = false;
            this.isSelectButton = false;
            this.isColumnResize = false;
            this.isRowResize = false;
            this.scrollSearchFinished = false;
            this.vScrollBar = null;
            this.hScrollBar = null;
            this.hScrollFound = false;
            this.vScrollFound = false;
        }


        #endregion

        /// <summary>
        /// Localized descriptions shown next to the data type keys; the "alldata" pair is not
        /// offered by GetTestDataTypes nor handled by GetTestData, so such a request goes to the
        /// base proxy.
        /// </summary>
        protected string TESTDATA_CONTENTS_DESCRIPTION = Rational.Test.Ft.Util.Message.Fmt("wpf.listview.datavp_tablecontents");
        protected string TESTDATA_SELECTED_DESCRIPTION = Rational.Test.Ft.Util.Message.Fmt("pb.dotnet.datawindow.datavp_currentrow");
        protected string TESTDATA_CURRENT_DESCRIPTION = Rational.Test.Ft.Util.Message.Fmt("net.datagrid.datavp_current");
        protected string TESTDATA_ALLDATA_DESCRIPTION = Rational.Test.Ft.Util.Message.Fmt("pb.dotnet.datawindow.datavp_alldata");
        protected const string TESTDATA_CONTENTS = "contents";
        protected const string TESTDATA_SELECTED = "selected";
        protected const string TESTDATA_CURRENT = "current";
        protected const string TESTDATA_ALLDATA = "alldata";

        public override Hashtable GetTestDataTypes()
        {
            // Offers three data types: full contents, the selected row, and the selected cells
            // (keyed "current").
            Hashtable testDataTypes = new HashtableEx();
            testDataTypes.Add(TESTDATA_CONTENTS, TESTDATA_CONTENTS_DESCRIPTION);
            testDataTypes.Add(TESTDATA_SELECTED, TESTDATA_SELECTED_DESCRIPTION);
            testDataTypes.Add(TESTDATA_CURRENT, TESTDATA_CURRENT_DESCRIPTION);

            return testDataTypes;
        }

        public override ITestData GetTestData(string testDataType)
        {
            ITestData data = null;
            // Unknown keys fall through to the base proxy's test data.
            switch (testDataType)
            {
                case TESTDATA_CONTENTS:
                    data = CreateTestDataTable(TESTDATA_CONTENTS, TESTDATA_CONTENTS_DESCRIPTION);
                    break;
                case TESTDATA_SELECTED:
                    data = CreateTestDataTable(TESTDATA_SELECTED, TESTDATA_SELECTED_DESCRIPTION);
                    break;
                case TESTDATA_CURRENT:
                    data = CreateTestDataTable(TESTDATA_CURRENT, TESTDATA_CURRENT_DESCRIPTION);
                    break;
                default:
                    data = base.GetTestData(testDataType);
                    break;
            }
            return data;
        }

        /// <summary>
        /// The key chooses the table builder: "selected" gives the SelectedItem row, "contents"
        /// gives every realized row, and "current" gives the selected cells. Any other key returns
        /// the empty table.
        /// </summary>
        private ITestDataTable CreateTestDataTable(string type, string description)
        {
            Rational.Test.Ft.Vp.Impl.TestDataTable data = new Rational.Test.Ft.Vp.Impl.TestDataTable("Table", description, type);
            DataGrid dgrid = this.theTestObject as DataGrid;
            if (type.Equals(TESTDATA_SELECTED))
            {
                return GetTestDataSelected(data);
            }
            if (type.Equals(TESTDATA_CONTENTS))
            {
                return GetTestAllData(data);
            }

            if (type.Equals(TESTDATA_CURRENT))
            {
                return GetSelectedCells(data);
            }

            return data;
        }

        /// <summary>
        /// Builds a grid-shaped table whose size is the realized row count by the column count.
        /// Only selected cells get values, placed at [item index, display index]; every other
        /// position stays null. Example: 3 realized rows, 2 columns and one selected cell "x" at
        /// row 1, display column 0 give [[null,null],["x",null],[null,null]].
        /// </summary>
        private ITestDataTable GetSelectedCells(Rational.Test.Ft.Vp.Impl.TestDataTable data)
        {
            DataGrid dgrid = (DataGrid)this.theTestObject;
            ArrayList columnHeaderArray = new ArrayList();
            int nrcols = 0;
            int nrrows = 0;
            IEnumerator enumCol = dgrid.Columns.GetEnumerator();
            object[,] result;
            string columnHeader;
            int index = 0;
            while (enumCol.MoveNext())
            {
                // Column headers are set for every column, including empty ones, in Columns
                // collection order.
                columnHeader = ((DataGridColumn)enumCol.Current).Header.ToString();
                columnHeaderArray.Add(columnHeader);
                data.SetColumnHeader(index, columnHeader);
                nrcols++;
                index++;
            }
            // Only rows whose containers exist in the visual tree are counted, so with row
            // virtualization the table covers the realized rows.
            List<DataGridRow> rowList = WpfUtil.GetVisualChildCollection<DataGridRow>(this.theTestObject as DataGrid);
            nrrows = rowList.Count;
            IList<DataGridCellInfo> selectedCells = dgrid.SelectedCells;
            if (FtDebug.DEBUG)
            {
                this.debug.verbose("SelectedCells: " + selectedCells.Count);
            }
            result = new object[rowList.Count, nrcols];
            IEnumerator enumInfo = selectedCells.GetEnumerator();
            int pos = 0;
            while (enumInfo.MoveNext())
            {
                DataGridCellInfo cInfo = (DataGridCellInfo)enumInfo.Current;
                // GetCellContent returns the generated element, such as a TextBlock or a ComboBox,
                // and its parent is the hosting DataGridCell.
                FrameworkElement element = cInfo.Column.GetCellContent(cInfo.Item);
                DataGridCell dgc = (DataGridCell)element.Parent;
                int columnIndex = cInfo.Column.DisplayIndex;
                int rowIndex = this.GetRowIndex(dgc);
                object cellValue = null;
                // Each column type stores its value in a different element: text, combo text, the
                // hyperlink target URI, the check state, or the first TextBlock in a template. An
                // exception leaves the cell null and is logged only in debug builds.
                try
                {
                    if (cInfo.Column is DataGridTextColumn)
                    {
                        cellValue = ((TextBlock)element).Text;

                    }
                    if (cInfo.Column is DataGridComboBoxColumn)
                    {
                        cellValue = ((ComboBox)element).Text;
                    }
                    if (cInfo.Column is DataGridHyperlinkColumn)
                    {
                        cellValue = ((System.Windows.Documents.Hyperlink)((TextBlock)element).Inlines.FirstInline).NavigateUri.ToString();
                    }
                    if (cInfo.Column is DataGridCheckBoxColumn)
                    {
                        cellValue = ((ToggleButton)element).IsChecked;
                    }
                    if (cInfo.Column is DataGridTemplateColumn)
                    {
                        TextBlock text = WpfUtil.GetVisualChild<TextBlock>(element);
                        if (text != null)
                        {
                            cellValue = text.Text;
                        }
                    }
                }
                catch (Exception e)
                {
                    if (FtDebug.DEBUG)
                    {
                        this.debug.warning("Exception  " + e.Message + "  occured while parsing datagrid element  " + element + " at row,col: " + rowIndex + " ," + columnIndex);
                    }

                }
                // Values whose type has no registered converter are stored as strings; a null
                // value stays null.
                if (cellValue != null && !RegisteredConverters.IsRegisteredClassName(cellValue.GetType()))
                {
                    cellValue = cellValue.ToString();
                }
                result[rowIndex, columnIndex] = cellValue;
                pos++;
            }
            object[] rowObj = new object[nrcols];
            for (int i = 0; i < nrrows; i++)
            {
                for (int j = 0; j < nrcols; j++)
                {
                    rowObj[j] = result[i, j];
                }
                data.Add(rowObj);
            }
            // The whole table takes part in comparisons, and comparison regions are taken from the
            // baseline side.
            data.AddComparisonRegion(Rational.Test.Ft.Vp.Impl.TestDataTableRegion.AllCells());
            data.SetCompareBothByLeftRegions(true);

            return data;
        }

        /// <summary>
        /// Reads the non-public RowDataItem property through reflection to get the cell's data
        /// item, then returns that item's position in Items, or -1 when Items does not contain it.
        /// </summary>
        private int GetRowIndex(DataGridCell dataGridCell)
        {
            PropertyInfo pinfo = dataGridCell.GetType().GetProperty("RowDataItem", BindingFlags.Instance | BindingFlags.NonPublic);
            return myTestObject.Items.IndexOf(pinfo.GetValue(dataGridCell, null));
        }

        /// <summary>
        /// Produces one table row per realized DataGridRow, with one value per column in Columns
        /// order. Values are extracted per column type in the same way as for the selected cells,
        /// and a failing cell stays null. Headers are applied after the rows, and empty header
        /// texts are skipped.
        /// </summary>
        private ITestDataTable GetTestAllData(Rational.Test.Ft.Vp.Impl.TestDataTable data)
        {
            DataGrid dgrid = (DataGrid)this.theTestObject;
            ArrayList columnHeaderArray = new ArrayList();
            int i;
            object[] rowObj;
            int nrcols = 0;
            ObservableCollection<DataGridColumn> columns = dgrid.Columns;
            IEnumerator enumCol = columns.GetEnumerator();
            IEnumerator enumRow;
            IEnumerator enumColAux;
            int l = 0;
            string columnHeader;
            while (enumCol.MoveNext())
            {
                columnHeader = ((DataGridColumn)enumCol.Current).Header.ToString();
                columnHeaderArray.Add(columnHeader);
                nrcols++;
                l++;
            }
            rowObj = new object[nrcols];
            // Realized visual rows are read instead of Items, so rows without containers do not
            // appear.
            enumRow = (WpfUtil.GetVisualChildCollection<DataGridRow>(this.theTestObject as DataGrid)).GetEnumerator();
            i = 0;
            while (enumRow.MoveNext())
            {
                enumColAux = columns.GetEnumerator();
                int j = 0;
                while (enumColAux.MoveNext())
                {
                    object cellValue = null;
                    DataGridRow current = (DataGridRow)enumRow.Current;
                    object currentAux = null;
                    currentAux = enumColAux.Current;
                    try
                    {
                        if (currentAux is DataGridTextColumn)
                        {
                            // GetCellContent is given the row container here, whereas the
                            // selected-row variant passes the data item.
                            cellValue = ((TextBlock)((DataGridTextColumn)currentAux).GetCellContent(current)).Text;
                        }
                        if (currentAux is DataGridComboBoxColumn)
                        {
                            cellValue = ((ComboBox)((DataGridComboBoxColumn)currentAux).GetCellContent(current)).Text;
                        }
                        if (currentAux is DataGridHyperlinkColumn)
                        {
                            cellValue = ((System.Windows.Documents.Hyperlink)((TextBlock)((DataGridHyperlinkColumn)currentAux).GetCellContent(current)).Inlines.FirstInline).NavigateUri.ToString();
                        }
                        if (currentAux is DataGridCheckBoxColumn)
                        {
                            cellValue = ((ToggleButton)((DataGridCheckBoxColumn)currentAux).GetCellContent(current)).IsChecked;
                        }
                        if (currentAux is DataGridTemplateColumn)
                        {
                            TextBlock text = WpfUtil.GetVisualChild<TextBlock>(((DataGridTemplateColumn)currentAux).GetCellContent(current));
                            if (text != null)
                            {
                                cellValue = text.Text;
                            }
                        }
                        if (cellValue != null && !RegisteredConverters.IsRegisteredClassName(cellValue.GetType()))
                        {
                            cellValue = cellValue.ToString();
                        }
                    }
                    catch (System.SystemException e)
                    {
                        debug.Debug(e.StackTrace);
                    }
                    rowObj[j] = cellValue;
                    j++;
                }
                data.Add(rowObj);
                i++;
            }

            // Index i matches the column order used for the row values, so each header lands above
            // its own column.
            for (i = 0; i < nrcols; i++)
            {
                string headerText = columnHeaderArray[i].ToString();
                if (headerText != null && !headerText.Equals(string.Empty))
                {
                    data.SetColumnHeader(i, headerText);
                }
            }

            data.AddComparisonRegion(Rational.Test.Ft.Vp.Impl.TestDataTableRegion.AllCells());
            data.SetCompareBothByLeftRegions(true);
            return data;

        }

        /// <summary>
        /// Builds a one-row table from the grid's SelectedItem, filling each column with the same
        /// per-type extraction used elsewhere. When several rows are selected, only SelectedItem
        /// contributes. A failing extraction leaves that cell null.
        /// </summary>
        private ITestDataTable GetTestDataSelected(Rational.Test.Ft.Vp.Impl.TestDataTable data)
        {
            DataGrid dgrid = (DataGrid)this.theTestObject;
            ArrayList columnHeaderArray = new ArrayList();
            int nrcols = 0;
            int nrrows = 0;
            IEnumerator enumCol = dgrid.Columns.GetEnumerator();
            object[] rowObj;
            IEnumerator enumColAux;
            Subitem sub = null;
            int l = 0;
            string columnHeader;
            while (enumCol.MoveNext())
            {
                columnHeader = ((DataGridColumn)enumCol.Current).Header.ToString();
                columnHeaderArray.Add(columnHeader);
                nrcols++;
                l++;
            }
            nrrows = dgrid.Items.Count;
            IList SelectedItems = dgrid.SelectedItems;
            rowObj = new object[nrcols];
            enumColAux = dgrid.Columns.GetEnumerator();
            int j = 0;
            while (enumColAux.MoveNext())
            {
                object cellValue = null;
                object currentAux = null;
                currentAux = enumColAux.Current;
                try
                {
                    if (currentAux is DataGridTextColumn)
                    {
                        // SelectedItem is a data item; GetCellContent resolves it to the generated
                        // element of its row for this column.
                        cellValue = ((TextBlock)((DataGridTextColumn)currentAux).GetCellContent(dgrid.SelectedItem)).Text;
                    }
                    if (currentAux is DataGridComboBoxColumn)
                    {

                        cellValue = ((ComboBox)((DataGridComboBoxColumn)currentAux).GetCellContent(dgrid.SelectedItem)).Text;
                    }
                    if (currentAux is DataGridHyperlinkColumn)
                    {
                        cellValue = ((System.Windows.Documents.Hyperlink)((TextBlock)((DataGridHyperlinkColumn)currentAux).GetCellContent(dgrid.SelectedItem)).Inlines.FirstInline).NavigateUri.ToString();
                    }
                    if (currentAux is DataGridCheckBoxColumn)
                    {
                        cellValue = ((ToggleButton)((DataGridCheckBoxColumn)currentAux).GetCellContent(dgrid.SelectedItem)).IsChecked;
                    }
                    if (currentAux is DataGridTemplateColumn)
                    {
                        TextBlock text = WpfUtil.GetVisualChild<TextBlock>(((DataGridTemplateColumn)currentAux).GetCellContent(dgrid.SelectedItem));
                        if (text != null)
                        {
                            cellValue = text.Text;
                        }
                    }
                    if (cellValue != null && !RegisteredConverters.IsRegisteredClassName(cellValue.GetType()))
                    {
                        cellValue = cellValue.ToString();
                    }


                }
                catch (System.SystemException e)
                {
                    debug.Debug(e.StackTrace);
                }
                rowObj[j] = cellValue;
                j++;
            }
            data.Add(rowObj);
            for (int i = 0; i < nrcols; i++)
            {
                string headerText = columnHeaderArray[i].ToString();
                if (headerText != null && !headerText.Equals(string.Empty))
                {
                    data.SetColumnHeader(i, headerText);
                }
            }
            // The whole one-row table is used as the comparison region.
            sub = new Index(dgrid.SelectedIndex);
            if (sub != null)
            {
                Row row = new Row(sub);
                data.AddComparisonRegion(Rational.Test.Ft.Vp.Impl.TestDataTableRegion.AllCells());
            }
            data.SetCompareBothByLeftRegions(true);
            return data;
        }

        #endregion

        #region finding and clicking

        /// <summary>
        /// Dispatches playback lookups by description type; each helper returns info objects
        /// holding live visuals, which GetClippedSubitemRect later measures.
        /// </summary>
        protected override WpfSubitemInfo FindSubitem(Subitem subitem)
        {
            DataGrid dgrid = this.theTestObject as DataGrid;
            if (subitem is Cell)
            {
                return FindSubitemForCell((Cell)subitem);

            }
            if (subitem is ColumnHeader)
            {
                return FindSubitemforColumnHeader((ColumnHeader)subitem);
            }
            if (subitem is RowHeader)
            {
                return FindSubitemforRowHeader((RowHeader)subitem);
            }
            if (subitem is Location)
            {
                return FindSubitemforLocation((Location)subitem);
            }
            return base.FindSubitem(subitem);
        }

        /// <summary>
        /// Replays a header resize described as List(header, edge, Position(size)) by dragging the
        /// grip on screen. Column: a drag from the right edge at mid-height, moved by (size -
        /// width); for example Right 180, width 80 and size 120 drag to x 220. Row: a drag from one
        /// pixel above the bottom, moved by (size - height); height 20 and size 30 drag down 10
        /// pixels.
        /// </summary>
        public override void Drag(MouseModifiers modifiers, Subitem subitem)
        {
            if (subitem is List)
            {
                List subitems = (List)subitem;
                if (subitems.GetSubitemCount() != 3)
                {
                    base.Drag(modifiers, subitem);
                }
                int size = 0;
                // Prepares the control before its rectangles are measured, so the drag coordinates
                // match what is on screen.
                this.GetObjectReadyForAction();
                System.Drawing.Point fromPoint = System.Drawing.Point.Empty;
                System.Drawing.Point toPoint = System.Drawing.Point.Empty;
                if (subitems.GetFirstSubitem() is ColumnHeader)
                {
                    // For a column header, only a Location that is not RightEdge is rejected here.
                    if (subitems.GetSubitem(1) is Location && !((Location)subitems.GetSubitem(1)).IsRightEdge())
                    {
                        throw new UnsupportedSubitemException(subitem);
                    }
                    if (subitems.GetLastSubitem() is Position)
                    {
                        size = ((Position)subitems.GetLastSubitem()).GetPosition();
                    }
                    // Resolves the header to its current on-screen rectangle, scrolling it into
                    // view if needed.
                    WpfSubitemInfo columnHeaderSubitemInfo = this.FindSubitem(subitems.GetFirstSubitem());
                    if (columnHeaderSubitemInfo == null)
                    {
                        throw new SubitemNotFoundException(subitem);
                    }
                    System.Drawing.Rectangle rectangleConverted = this.GetClippedSubitemRect(columnHeaderSubitemInfo);
                    fromPoint = new System.Drawing.Point(rectangleConverted.Right, rectangleConverted.Top + (rectangleConverted.Height / 2));
                    toPoint = new System.Drawing.Point(rectangleConverted.Right + (size - rectangleConverted.Width), rectangleConverted.Top + (rectangleConverted.Height / 2));
                    // System.Drawing.Point.IsEmpty is true only for (0,0).
                    if (fromPoint.IsEmpty || toPoint.IsEmpty)
                        throw new UnableToPerformActionException("no point found");
                    Screen.Get().Drag(modifiers, fromPoint, toPoint);
                    return;
                }
                else if (subitems.GetFirstSubitem() is RowHeader)
                {
                    // A row header requires a BottomEdge Location in the second position; anything
                    // else is rejected.
                    if (subitems.GetSubitem(1) is Location)
                    {
                        if (!((Location)subitems.GetSubitem(1)).IsBottomEdge())
                        {
                            throw new UnsupportedSubitemException(subitem);
                        }
                    }
                    else
                    {
                        throw new UnsupportedSubitemException(subitem);
                    }
                    if (subitems.GetLastSubitem() is Position)
                    {
                        size = ((Position)subitems.GetLastSubitem()).GetPosition();
                    }
                    WpfSubitemInfo rowHeaderSubitemInfo = this.FindSubitem(subitems.GetFirstSubitem());
                    if (rowHeaderSubitemInfo == null)
                    {
                        throw new SubitemNotFoundException(subitem);
                    }
                    System.Drawing.Rectangle rectangleConverted = this.GetClippedSubitemRect(rowHeaderSubitemInfo);
                    fromPoint = new System.Drawing.Point(rectangleConverted.Left + rectangleConverted.Width / 2, rectangleConverted.Bottom - 1);
                    toPoint = new System.Drawing.Point(rectangleConverted.Left + rectangleConverted.Width / 2, (rectangleConverted.Bottom - 1) + (size - rectangleConverted.Height));
                    if (fromPoint.IsEmpty || toPoint.IsEmpty)
                        throw new UnableToPerformActionException("no point found");
                    Screen.Get().Drag(modifiers, fromPoint, toPoint);
                    return;
                }
                else
                {
                    throw new UnsupportedSubitemException(subitem);
                }
            }
            else
            {
                base.Drag(modifiers, subitem);
            }
        }

        /// <summary>
        /// Replays a recorded group expand or collapse. It finds the Expander whose group name
        /// equals the Text subitem and toggles it only when its state differs from the requested
        /// one, so replaying an Expand on an open group changes nothing. Any action whose IsExpand
        /// is false counts as collapse, and a subitem that is not Text makes the cast throw.
        /// </summary>
        public void SetState(Rational.Test.Ft.Script.Action action, Subitem item)
        {
            IEnumerator enumExpComp = (WpfUtil.GetVisualChildCollection<Expander>(this.myTestObject)).GetEnumerator();
            int k = 0;
            while (enumExpComp.MoveNext())
            {
                Expander exp = (Expander)enumExpComp.Current;
                if (((CollectionViewGroup)(WpfUtil.GetVisualChild<ToggleButton>(exp).DataContext)).Name.ToString().Equals(((Text)item).GetText()))
                {
                    if (exp != null)
                    {
                        bool currentstate = exp.IsExpanded;
                        if (((action.IsExpand() && !currentstate) || (!action.IsExpand() && currentstate)))
                        {
                            exp.IsExpanded = (!currentstate);
                        }
                        break;
                    }
                }
                k++;
            }
        }
        /// <summary>
        /// Handles only scroll locations and returns null for any other Location. Up and down
        /// locations, their buttons and the vertical elevator use the vertical bar; all other
        /// scroll locations use the horizontal bar. When the grid has no scroll bars at all, it
        /// returns null.
        /// </summary>
        private WpfScrollSubitemInfo FindSubitemforLocation(Location loc)
        {

            FrameworkElement item = myTestObject;
            LocationSubitemInfo locationInfo = new LocationSubitemInfo();
            WpfScrollSubitemInfo scrollInfo = null;
            if (loc.IsScrollLocation())
            {
                if (!this.scrollSearchFinished)
                {
                    this.FindChildScrollBars();
                }
                if (!this.vScrollFound && !this.hScrollFound)
                {
                    return null;
                }
                bool vertical = loc.IsScrollDown() || loc.IsScrollDownButton() || loc.IsScrollUp() || loc.IsScrollUpButton() || loc.IsVerticalScrollElevator();
                if (vertical)
                {
                    scrollInfo = new WpfScrollSubitemInfo(this.vScrollBar, vertical, loc.GetLocation());
                }
                else
                {
                    scrollInfo = new WpfScrollSubitemInfo(this.hScrollBar, vertical, loc.GetLocation());
                }
                scrollInfo.SetClientSubitem(false);

            }
            return scrollInfo;
        }

        /// <summary>
        /// Scans the scroll bars in the grid's visual tree and stops once both orientations are
        /// seen. Until then, a later bar of an orientation replaces an earlier one. The search is
        /// marked finished even when none was found.
        /// </summary>
        private void FindChildScrollBars()
        {
            List<ScrollBar> childCollection = WpfUtil.GetVisualChildCollection<ScrollBar>(myTestObject);
            for (int i = 0; i < childCollection.Count; i++)
            {
                ScrollBar current = childCollection.ElementAt(i);
                if (current.Orientation == System.Windows.Controls.Orientation.Horizontal)
                {
                    this.hScrollBar = new NCScrollBar(current, false);
                    this.hScrollFound = true;
                }
                else if (current.Orientation == System.Windows.Controls.Orientation.Vertical)
                {
                    this.vScrollBar = new NCScrollBar(current, true);
                    this.vScrollFound = true;
                }
                if (this.vScrollFound && this.hScrollFound)
                {
                    break;
                }
            }
            this.scrollSearchFinished = true;
        }

        /// <summary>
        /// Resolves a RowHeader to the realized row at the requested position, counting realized
        /// DataGridRow containers from 0. When no realized row has that position, the info keeps
        /// row index -1 and no rectangle.
        /// </summary>
        private RowHeaderSubitemInfo FindSubitemforRowHeader(RowHeader header)
        {
            RowHeaderSubitemInfo info = new DataGridProxy.RowHeaderSubitemInfo();

            int row = this.FindRowIndex(header);
            int rowCount = -1;
            List<DataGridRow> rowList = WpfUtil.GetVisualChildCollection<DataGridRow>(this.theTestObject as DataGrid);
            for (int i = 0; i < rowList.Count; i++)
            {
                DataGridRow current = rowList.ElementAt(i);
                rowCount++;

                if (row == rowCount)
                {
                    info.SetRowIndex(row);
                    info.SetCurrentRow(current);
                    DataGridRowHeader rowHeader = WpfUtil.GetVisualChild<DataGridRowHeader>(current);
                    // The automation peer reports the header's bounding rectangle in screen
                    // coordinates, which is the form the click code uses.
                    DataGridRowHeaderAutomationPeer peer = new DataGridRowHeaderAutomationPeer(rowHeader);
                    info.SetSubitemRect(peer.GetBoundingRectangle());
                    info.SetCurrentRowHeader(rowHeader);

                    break;
                }
            }
            return info;
        }

        /// <summary>
        /// Finds the Nth column whose header text matches. For example, headers ["A","B","A"] with
        /// Text("A", index 1) resolve to the third column, index 2. A negative occurrence index
        /// throws, and a header that is not Text yields an info with no column.
        /// </summary>
        private ColumnHeaderSubitemInfo FindSubitemforColumnHeader(ColumnHeader header)
        {
            ColumnHeaderSubitemInfo info = new ColumnHeaderSubitemInfo();
            int columncountbef = -1;
            if (header.GetHeader() is Text)
            {
                string headerText = ((Text)header.GetHeader()).GetText();
                int headerTextOccurrenceIndex = ((Text)header.GetHeader()).GetIndex();
                if (headerTextOccurrenceIndex < 0)
                    throw new InvalidSubitemException(header.ToString());

                IEnumerator enumerator = ((DataGrid)this.theTestObject).Columns.GetEnumerator();
                int i = 0;
                while (enumerator.MoveNext())
                {
                    object current = enumerator.Current;
                    string columnName = ((DataGridColumn)current).Header.ToString();
                    columncountbef++;

                    if (columnName != null && columnName.Equals(headerText))
                    {
                        if (headerTextOccurrenceIndex == 0)
                        {
                            info.SetCurrentColumn(((DataGridColumn)current));
                            info.SetColumnIndex(columncountbef);
                            DataGridColumnHeader columnHeader = GetColumnHeaderFromColumn((DataGridColumn)current);
                            // When the header visual does not exist, the column is still recorded
                            // but the rectangle stays unset, so GetClippedSubitemRect falls back
                            // to the base measurement.
                            if (columnHeader == null)
                                break;
                            DataGridColumnHeaderAutomationPeer peer = new DataGridColumnHeaderAutomationPeer(columnHeader);
                            info.SetSubitemRect(peer.GetBoundingRectangle());
                            info.SetCurrentColumnHeader(columnHeader);
                            break;
                        }
                        headerTextOccurrenceIndex--;
                    }
                    i++;
                }
            }
            return info;
        }

        /// <summary>
        /// Scans the column header visuals for the one bound to the given column; returns null when
        /// none is realized.
        /// </summary>
        private DataGridColumnHeader GetColumnHeaderFromColumn(DataGridColumn column)
        {
            {
                List<DataGridColumnHeader> childCollection = WpfUtil.GetVisualChildCollection<DataGridColumnHeader>(this.theTestObject as DataGrid);
                foreach (DataGridColumnHeader current in childCollection.OfType<DataGridColumnHeader>())
                {
                    if (current.Column == column)
                        return current;
                }
                return null;
            }
        }

        /// <summary>
        /// Returns null unless both the row and column indices resolve. It then realizes the row
        /// and cell containers so the info holds a live DataGridCell, which may still be null.
        /// </summary>
        private CellSubitemInfo FindSubitemForCell(Cell cell)
        {
            CellSubitemInfo info = new CellSubitemInfo();
            int columnIndex = -1;
            int rowIndex = -1;
            this.FindCellIndex(cell, ref columnIndex, ref rowIndex, info);

            if (columnIndex == -1 || rowIndex == -1)
            {
                return null;
            }
            info.SetIndices(columnIndex, rowIndex);
            DataGridRow row = this.GetRow(this.theTestObject as DataGrid, rowIndex);
            DataGridCell dataGridCell = this.FindCell(this.theTestObject as DataGrid, row, columnIndex);

            info.SetCurrentCell(dataGridCell);

            return info;
        }

        /// <summary>
        /// The column argument is a Columns collection index and is used directly as a container
        /// index in the row's cells presenter. When the presenter is not yet generated, the row is
        /// scrolled into view once before retrying.
        /// </summary>
        private DataGridCell FindCell(DataGrid grid, DataGridRow row, int column)
        {
            if (row != null)
            {
                DataGridCellsPresenter cellsPresenter = WpfUtil.GetVisualChild<DataGridCellsPresenter>(row);
                if (cellsPresenter == null)
                {
                    grid.ScrollIntoView(row.Item, grid.Columns[column]);
                    cellsPresenter = WpfUtil.GetVisualChild<DataGridCellsPresenter>(row);
                }
                return (DataGridCell)cellsPresenter.ItemContainerGenerator.ContainerFromIndex(column);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// With virtualization, an off-screen row has no container; a layout pass plus
        /// ScrollIntoView generates it before the second lookup, which can still return null.
        /// </summary>
        private DataGridRow GetRow(DataGrid grid, int index)
        {
            DataGridRow row = (DataGridRow)grid.ItemContainerGenerator.ContainerFromIndex(index);
            if (row == null)
            {
                grid.UpdateLayout();
                grid.ScrollIntoView(grid.Items[index]);
                row = (DataGridRow)grid.ItemContainerGenerator.ContainerFromIndex(index);
            }
            return row;
        }

        private void FindCellIndex(Cell cell, ref int columnIndex, ref int rowIndex, CellSubitemInfo info)
        {
            columnIndex = -1;
            rowIndex = -1;
            Column column = cell.GetColumn();
            Row row = cell.GetRow();
            columnIndex = this.FindColumnIndex(column, info);
            rowIndex = this.FindRowIndex(row);
        }

        /// <summary>
        /// Unwraps nested descriptions (RowHeader to header, Row to subitem or index) down to an
        /// Index, whose value is used directly as the row number. Any other form, such as Text,
        /// yields -1.
        /// </summary>
        private int FindRowIndex(Subitem subitem)
        {
            if (subitem is RowHeader)
            {
                return FindRowIndex(((RowHeader)subitem).GetHeader());
            }
            if (subitem is Row)
            {
                if (((Row)subitem).IsSubitem())
                {
                    return FindRowIndex(((Row)subitem).GetSubitem());
                }
                if (((Row)subitem).IsIndex())
                {
                    return FindRowIndex(((Row)subitem).GetIndex());
                }
            }
            else if (subitem is Index)
            {
                return ((Index)subitem).GetIndex();
            }
            return -1;
        }

        /// <summary>
        /// Returns the column index if the subitem will is found
        /// </summary>
        /// <param name="subitem"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        private int FindColumnIndex(Subitem subitem, CellSubitemInfo info)
        {
            // Text columns resolve by occurrence index, in the same way as
            // FindSubitemforColumnHeader.
            int columnIndex = -1;
            if (subitem is Column)
            {
                if (((Column)subitem).IsSubitem())
                {
                    return FindColumnIndex(((Column)subitem).GetSubitem(), info);
                }
                if (((Column)subitem).IsIndex())
                {
                    return FindColumnIndex(((Column)subitem).GetIndex(), info);
                }
            }
            else if (subitem is Index)
            {
                int subItemIndex = ((Index)subitem).GetIndex();
                int columnCount = this.myTestObject.Columns.Count;
                // An index at or beyond the column count is not accepted and leaves -1.
                if (subItemIndex < columnCount)
                {
                    columnIndex = subItemIndex;
                }
            }
            else if (subitem is Text)
            {
                string headerText = ((Text)subitem).GetText();
                int headerTextOccurrenceIndex = ((Text)subitem).GetIndex();
                if (headerTextOccurrenceIndex < 0)
                    throw new InvalidSubitemException(subitem.ToString());
                IEnumerator enumerator = ((DataGrid)this.theTestObject).Columns.GetEnumerator();
                int i = 0;
                while (enumerator.MoveNext())
                {
                    object current = enumerator.Current;
                    string columnName = ((DataGridColumn)current).Header.ToString();
                    if (columnName != null && columnName.Equals(headerText))
                    {
                        if (headerTextOccurrenceIndex == 0)
                        {
                            columnIndex = i;
                            break;
                        }
                        headerTextOccurrenceIndex--;
                    }
                    i++;
                }
            }
            return columnIndex;
        }

        /// <summary>
        /// Decides how to measure a subitem. A non-empty rectangle is used as is when the header is
        /// on screen, while scroll subitems go to the base. An off-screen column header is first
        /// scrolled horizontally into view and re-measured. Cells receive no rectangle from
        /// FindSubitemForCell, so they always reach the cell branch. Other cases fall back to the
        /// base.
        /// </summary>
        public override System.Drawing.Rectangle GetClippedSubitemRect(WpfSubitemInfo info)
        {
            System.Drawing.Rectangle retRect = base.NullRectangle;
            if ((!info.GetSubitemRect().IsEmpty))
            {
                if (info is WpfScrollSubitemInfo)
                {
                    return base.GetClippedSubitemRect(info);
                }
                if (IsObejectInView(info))
                {
                    return WpfConverter.GetNetRectangle(info.GetSubitemRect());
                }
                if (info is ColumnHeaderSubitemInfo)
                {
                    DataGridColumnHeader header = ((ColumnHeaderSubitemInfo)info).GetCurretColumnHeader();
                    header.BringIntoView();
                    // A null item scrolls only horizontally, to the header's column.
                    this.myTestObject.ScrollIntoView(null, header.Column);
                    DataGridColumnHeaderAutomationPeer horPeer = new DataGridColumnHeaderAutomationPeer(header);
                    return WpfConverter.GetNetRectangle(horPeer.GetBoundingRectangle());
                }
            }
            if (info is CellSubitemInfo)
            {
                DataGridCellAutomationPeer peer = new DataGridCellAutomationPeer(((CellSubitemInfo)info).GetCurrentCell());
                Rect rect = peer.GetBoundingRectangle();
                // An off-screen cell is scrolled into view and then measured again with a new
                // peer, because the first rectangle describes its old position.
                if (peer.IsOffscreen())
                {
                    DataGridCell currentCell = ((CellSubitemInfo)info).GetCurrentCell();
                    currentCell.BringIntoView();
                    this.myTestObject.ScrollIntoView(currentCell, currentCell.Column);
                    DataGridCellAutomationPeer pe = new DataGridCellAutomationPeer(((CellSubitemInfo)info).GetCurrentCell());
                    return WpfConverter.GetNetRectangle(pe.GetBoundingRectangle());
                }
                else
                {
                    return WpfConverter.GetNetRectangle(rect);

                }

            }
            return base.GetClippedSubitemRect(info);
        }

        /// <summary>
        /// Only column and row headers are tested for visibility through their automation peers;
        /// any other info counts as in view.
        /// </summary>
        private bool IsObejectInView(WpfSubitemInfo info)
        {
            if (info is ColumnHeaderSubitemInfo)
            {
                if (new DataGridColumnHeaderAutomationPeer(((ColumnHeaderSubitemInfo)info).GetCurretColumnHeader()).IsOffscreen())
                    return false;
            }
            else if (info is RowHeaderSubitemInfo)
            {
                if (new DataGridRowHeaderAutomationPeer(((RowHeaderSubitemInfo)info).GetCurretRowHeader()).IsOffscreen())
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Common base that marks the subitem infos created by this proxy.
        /// </summary>
        public class DataGridSubitemInfo : WpfSubitemInfo
        {
            public DataGridSubitemInfo()
            {
            }
        }

        /// <summary>
        /// Filled by FindSubitemforRowHeader; rowIndex stays -1 when no realized row matched.
        /// </summary>
        public class RowHeaderSubitemInfo : DataGridSubitemInfo
        {
            private DataGridRow currentrow;
            private DataGridRowHeader curretRowHeader;
            private int rowIndex = -1;

            public RowHeaderSubitemInfo()
            {
            }

            public void SetRowIndex(int rowIndex)
            {
                this.rowIndex = rowIndex;
            }

            public int GetRowIndex()
            {
                return this.rowIndex;
            }

            public void SetCurrentRow(DataGridRow row)
            {
                this.currentrow = row;
            }

            public DataGridRow GetCurretRow()
            {
                return this.currentrow;
            }

            public void SetCurrentRowHeader(DataGridRowHeader rowheader)
            {
                this.curretRowHeader = rowheader;
            }

            public DataGridRowHeader GetCurretRowHeader()
            {
                return this.curretRowHeader;
            }

        }

        /// <summary>
        /// Filled by FindSubitemforColumnHeader; GetClippedSubitemRect reads the header to test
        /// visibility and to scroll it into view.
        /// </summary>
        public class ColumnHeaderSubitemInfo : DataGridSubitemInfo
        {
            private DataGridColumn currentcolumn;
            private DataGridColumnHeader currentHeader;
            private int columnIndex = -1;

            public ColumnHeaderSubitemInfo()
            {
            }

            public void SetColumnIndex(int columnIndex)
            {
                this.columnIndex = columnIndex;
            }

            public int GetColumnIndex()
            {
                return this.columnIndex;
            }

            public void SetCurrentColumn(DataGridColumn column)
            {
                this.currentcolumn = column;
            }

            public DataGridColumn GetCurretColumn()
            {
                return this.currentcolumn;
            }

            public void SetCurrentColumnHeader(DataGridColumnHeader column)
            {
                this.currentHeader = column;
            }

            public DataGridColumnHeader GetCurretColumnHeader()
            {
                return this.currentHeader;
            }
        }

        /// <summary>
        /// Filled by FindSubitemForCell; GetClippedSubitemRect reads the cell to measure it through
        /// its automation peer.
        /// </summary>
        public class CellSubitemInfo : DataGridSubitemInfo
        {
            private DataGridCell currentCell;
            private int rowIndex = -1;

            private int columnIndex = -1;

            public CellSubitemInfo()
            {
            }

            /// <summary>
            /// Takes the column first and the row second, which is the reverse of how the two are
            /// named in FindSubitemForCell.
            /// </summary>
            public void SetIndices(int columnIndex, int rowIndex)
            {
                this.columnIndex = columnIndex;
                this.rowIndex = rowIndex;
            }

            public void SetColumnIndex(int columnIndex)
            {
                this.columnIndex = columnIndex;
            }

            public int GetColumnIndex()
            {
                return this.columnIndex;
            }

            public void SetCurrentCell(DataGridCell cell)
            {
                this.currentCell = cell;
            }

            public DataGridCell GetCurrentCell()
            {
                return this.currentCell;
            }

            public void SetRowIndex(int rowIndex)
            {
                this.rowIndex = rowIndex;
            }

            public int GetRowIndex()
            {
                return this.rowIndex;
            }
        }

        #endregion
    }
}
