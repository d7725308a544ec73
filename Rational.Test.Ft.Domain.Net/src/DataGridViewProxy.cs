/*
 * Records and replays user actions on a WinForms DataGridView for a functional-testing framework,
 * and supplies the grid's data for verification. Mouse events arrive through ProcessMouseEvent:
 * MyOnMouseDown and MyOnMouseUp hit-test the grid and snapshot header sizes and display indexes
 * into shared fields. The resize and reorder checks compare those snapshots with live sizes and
 * fill dgVwResizeInfo or dgVwReorderInfo, which GetActionArgs turns into script arguments in place
 * of the subitem under the pointer. For playback, script subitems (Cell, Row, Column and the three
 * header kinds) are resolved back to grid indices, measured, scrolled into view and clipped before
 * Drag or SetState act on screen points. GetTestData builds test-data tables either from the
 * grid's formatted cell values or from the bound DataTable.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using Rational.Test.Ft.Domain.Pdf;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Value;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft.Sys.Graphical;
using Action = Rational.Test.Ft.Script.Action;
using ColumnHeader = Rational.Test.Ft.Script.ColumnHeader;
using Point = System.Drawing.Point;

namespace Rational.Test.Ft.Domain.Net
{
    /// <summary>
    /// Proxy for a DataGridView that overrides subitem lookup, scrolling, dragging and mouse
    /// recording for cells, row headers, column headers and the top-left header. Its fields hold
    /// the state of the gesture being recorded, from the press that resets it in MyOnMouseDown to
    /// the after-up stage that reads it, so a press must be processed before the release it belongs
    /// to.
    /// </summary>
    [ThreadingModelAttribute(ThreadingModel.STA)]
    public class DataGridViewProxy : ControlWithSubobjectsProxy, ISubitem
    {
        /// <summary>
        /// Describes one detected resize: the kind of header, the edge that moved, the size after
        /// the move in pixels, the grid index of the column or row and a name that only ToString
        /// reads. CheckForColumnResize, CheckForRowResize and CheckForTopLeftHeaderResize create
        /// it, and GetSubitemForResize turns it into the List subitem that Drag replays.
        /// </summary>
        internal class DataGridViewResizeInfo
        {
            public enum ResizeComponent
            {
                ColumnHeader,
                RowHeader,
                TopLeftHeader
            }
            public enum ResizeDirection
            {
                RightEdge,
                BottomEdge
            }
            /// <summary>
            /// New width for a RightEdge resize or new height for a BottomEdge resize; it becomes
            /// the Position in the recorded List, and Drag later moves the edge by the difference
            /// between this value and the current clipped size.
            /// </summary>
            public int resizeValue;
            public ResizeComponent resizeComponent;
            public ResizeDirection resizeDirection;
            /// <summary>
            /// Index into Columns for a ColumnHeader resize, into Rows for a RowHeader resize, and
            /// -1 for the top-left header.
            /// </summary>
            public int resizeComponentIndex;
            public string resizeComponentName = string.Empty;

            public DataGridViewResizeInfo()
            {
            }
            public DataGridViewResizeInfo(ResizeComponent elementToResize,ResizeDirection direction,
                                            int resizeValue, int resizeComponentIndex,string elementName)
            {
                this.resizeComponent = elementToResize;
                this.resizeComponentIndex = resizeComponentIndex;
                this.resizeComponentName = elementName;
                this.resizeDirection = direction;
                this.resizeValue = resizeValue;
            }
            /// <summary>
            /// The placeholders are not in argument order: {4} is the name, {2} the direction and
            /// {3} the value, so editing the argument list means renumbering the format string too.
            /// </summary>
            public override string ToString()
            {
                return string.Format("{0} at index {1} and header name = {4} is Resized in {2} direction with value = {3}",
                this.resizeComponent, this.resizeComponentIndex, this.resizeDirection, this.resizeValue, this.resizeComponentName);
            }
        }
        /// <summary>
        /// Wraps a read of the control's AccessibleChildren in a ChannelRunnable so that a channel
        /// can perform the read by calling Send.
        /// </summary>
        class AccChildrenRunnable : ChannelRunnable
        {
            IWinControl ctrl;
            public AccChildrenRunnable(IWinControl ctrl)
            {
                this.ctrl = ctrl;
            }

            public override object Send()
            {
                return ctrl.AccessibleChildren;
            }
        }
        /// <summary>
        /// Describes one column move as positions counted among visible columns in display order,
        /// before and after the drag, plus the moved column's header text and its index into
        /// Columns. GetActionArgsForReorder reads it to build the source and target ColumnHeader
        /// arguments.
        /// </summary>
        internal class DataGridViewReorderInfo
       {
           int sourceIndex;
           int targetIndex;
           string componentName = string.Empty;
           /// <summary>
           /// -1 until a reorder is detected; IsColumnReorder fills it with the moved column's
           /// Columns index.
           /// </summary>
           int sourceColumnIndex = -1;
           public DataGridViewReorderInfo()
            {
            }

            public DataGridViewReorderInfo(int srcIndex, int trgIndex,string elementName,int srcColIndex)
            {
                this.sourceIndex = srcIndex;
                this.targetIndex = trgIndex;
                this.componentName = elementName;
                this.sourceColumnIndex = srcColIndex;
            }

            public int SourceDisplayIndex
            {
                get
                {
                    return sourceIndex;
                }
                set
                {
                    this.sourceIndex = value;
                }
            }
            public int SourceColumnIndex
            {
                get
                {
                    return this.sourceColumnIndex;
                }
                set
                {
                    this.sourceColumnIndex = value;
                }
            }
            public int TargetDisplayIndex
            {
                get
                {
                    return this.targetIndex;
                }
                set
                {
                    this.targetIndex = value;
                }
            }

            public string ComponentName
            {
                get
                {
                    return this.componentName;
                }
                set
                {
                    this.componentName = value;
                }
            }
        }

        private const string LEFT = "left";
        private const string RIGHT = "right";
        private const string UP = "up";
        private const string DOWN = "down";
        /// <summary>
        /// The wrapped grid, cast once in the constructor and used by most members for hit tests,
        /// rectangles and cell values.
        /// </summary>
        DataGridView myTestObject;
        private FtDebug debug = new FtDebug("DataGridView");

        /// <summary>
        /// Test-data type keys, each paired with a description key. The view types read formatted
        /// values from the grid itself; the source types read the bound DataTable and are offered
        /// only for data sources GetCurrentDataTable can resolve.
        /// </summary>
        protected const string TESTDATA_VIEW_CONTENTS = "viewcontents";
        protected const string TESTDATA_VIEW_CONTENTS_DESCRIPTION = "net.whidbey.datagridview.datavp_viewcontents";
        protected const string TESTDATA_SOURCE_CONTENTS = "sourcecontents";
        protected const string TESTDATA_SOURCE_CONTENTS_DESCRIPTION = "net.whidbey.datagridview.datavp_sourcecontents";
        protected const string TESTDATA_SELECTED_ROWS_VIEW = "viewselectedrow";
        protected const string TESTDATA_SELECTED_ROWS_VIEW_DESCRIPTION = "net.whidbey.datagridview.datavp_viewselectedrow";
        protected const string TESTDATA_CURRENT_ROW_VIEW = "viewcurrentrow";
        protected const string TESTDATA_CURRENT_ROW_VIEW_DESCRIPTION = "net.whidbey.datagridview.datavp_viewcurrentrow";
        protected const string TESTDATA_SELECTED_ROWS_SOURCE = "sourceselectedrow";
        protected const string TESTDATA_SELECTED_ROWS_SOURCE_DESCRIPTION = "net.whidbey.datagridview.datavp_sourceselectedrow";
        protected const string TESTDATA_CURRENT_ROW_SOURCE = "sourcecurrentrow";
        protected const string TESTDATA_CURRENT_ROW_SOURCE_DESCRIPTION = "net.whidbey.datagridview.datavp_sourcecurrentrow";
        /// <summary>
        /// Where the last press landed relative to a check-box, link or combo-box cell. NONE covers
        /// every other target, INSIDE_CONTENT_BOUNDS means on the check box or link itself, and
        /// INSIDE_CELL_BOUNDS means elsewhere in such a cell, which is always the case for combo
        /// cells.
        /// </summary>
        private enum HitInsideCheckOrLinkOrComboCell { NONE, INSIDE_CONTENT_BOUNDS, INSIDE_CELL_BOUNDS };
        /// <summary>
        /// Set by MyOnMouseDown and read by ProcessMouseEvent and the recording stages to decide
        /// whether a single click is recorded at pre-down as a plain click or at after-up as
        /// setState or a click with an offset.
        /// </summary>
        private HitInsideCheckOrLinkOrComboCell hitInCheckOrLinkOrComboCell;
        /// <summary>
        /// Header sizes captured at the press and at the release. The prev fields hold the size of
        /// the displayed neighbour before the hit column or row, or the top-left header when there
        /// is none, so that a drag of the border between two headers can be attributed to the right
        /// one.
        /// </summary>
        Size mouseDownprevColumnElementSize = Size.Empty;
        Size mouseDownprevRowElementSize = Size.Empty;
        Size mouseDownprevTopLeftHeaderElementSize = Size.Empty;
        Size mouseDownColumnElementSize = Size.Empty;
        Size mouseDownRowElementSize = Size.Empty;
        Size mouseUpColumnElementSize = Size.Empty;
        Size mouseUpRowElementSize = Size.Empty;
        /// <summary>
        /// DisplayIndex of the pressed column, compared by IsColumnReorder with its DisplayIndex at
        /// release to detect a move; the Real field is the same column's position among visible
        /// columns, the numbering scripts use for headers.
        /// </summary>
        int mouseDownColumnDisplayIndex = -1;
        int mouseDownColumnDisplayIndexReal = -1;
        /// <summary>
        /// Set by MyOnMouseUp and read by GetActionArgs and ProcessPostUpMouseEvent to choose
        /// between a reorder comment, a resize drag and the ordinary action on the subitem under
        /// the pointer.
        /// </summary>
        bool isOrderChanged = false;
        bool isResizeHeader = false;
        /// <summary>
        /// Filled only when the matching flag above is set; InitializeMembers clears both at every
        /// press.
        /// </summary>
        DataGridViewReorderInfo dgVwReorderInfo = null;
        DataGridViewResizeInfo dgVwResizeInfo = null;
        /// <summary>
        /// Hit tests of the press and the release in client coordinates; the resize helpers choose
        /// between them to find the row or column that carries a resized border.
        /// </summary>
        DataGridView.HitTestInfo mouseDownInfo = null;
        DataGridView.HitTestInfo mouseUpInfo = null;
        /// <summary>
        /// True when the press hit a scroll bar; the pre-down, pre-up and post-up stages then
        /// return early and nothing is recorded for the gesture.
        /// </summary>
        bool hitInScrollBar = false;

        public DataGridViewProxy(NetTestDomainImplementation domain,
                               IChannel channel,
                               object theTestObject)
                               
            : base (domain,
                    channel,
                    theTestObject)
        {
            // The cast throws InvalidCastException when the object is not a DataGridView.
            this.myTestObject = (DataGridView)theTestObject;
        }
        private string GetColHeaderText(DataGridViewColumn col)
        {
            string colHeader = col.HeaderText;
            if (colHeader.Trim().Length == 0)
                colHeader = col.Name;

            return colHeader;
        }

        /// <summary>
        /// Turns recorded resize info into the script subitem List(target, edge Location,
        /// Position(new size)) that Drag replays. Of the two hit tests, one whose column or row
        /// equals the resized index is preferred; otherwise one whose index is one past it, because
        /// the border between two columns or rows may be grabbed on the later one. When neither
        /// matches it throws, and for a hit type other than header or cell the result is null.
        /// </summary>
        private Subitem GetSubitemForResize(DataGridViewResizeInfo dgVwResizeInfo)
        {
            Subitem resizeSubitem = null;
            Subitem hdSubitem = null;
            DataGridView.HitTestInfo hitinfo = null;
            switch (dgVwResizeInfo.resizeComponent)
            {
                case DataGridViewResizeInfo.ResizeComponent.ColumnHeader:
                     // Example: column 2 was widened by dragging while both press and release
                     // reported column 3. Neither equals 2, but the press gives 3 - 1 = 2, so the
                     // press hit test supplies the type and row used below.
                     if(this.mouseDownInfo.ColumnIndex == dgVwResizeInfo.resizeComponentIndex)
                            hitinfo = this.mouseDownInfo;
                     else if(this.mouseUpInfo.ColumnIndex == dgVwResizeInfo.resizeComponentIndex)
                            hitinfo = this.mouseUpInfo;
                     else if(this.mouseDownInfo.ColumnIndex -1== dgVwResizeInfo.resizeComponentIndex)
                            hitinfo = this.mouseDownInfo;
                     else if(this.mouseUpInfo.ColumnIndex -1 == dgVwResizeInfo.resizeComponentIndex)
                            hitinfo = this.mouseUpInfo;
                     else
                         throw new RationalTestException(" Unhandled exception.Calculated Resize column index doesn't match with mouse up and mouse down DataGridView.HitTestInfo.");
                            // For a column resize found through a Cell hit, the resized column's
                            // cell in the hit row is the target. Drag resolves a Cell with the
                            // right edge through the same path as a column header.
                            if (hitinfo.Type == DataGridViewHitTestType.ColumnHeader)
                            {
                                // A named header gives Text, possibly with an occurrence number
                                // among same-named visible headers; an untitled one gives Index
                                // holding a Columns index, which is replaced by the column's
                                // position among visible columns because
                                // FindSubitemForColumnHeader reads an Index header as such a
                                // position.
                                hdSubitem = this.GetSubitemForColumn(dgVwResizeInfo.resizeComponentIndex);
                                if (hdSubitem is Index)
                                    hdSubitem = new Index(getRealDisplayIndexForColumnIndex(dgVwResizeInfo.resizeComponentIndex));
                                resizeSubitem = new List(
                                                new ColumnHeader(hdSubitem),
                                                Location.GetRightEdge(),
                                                new Position(dgVwResizeInfo.resizeValue));
                            }
                            else if (hitinfo.Type == DataGridViewHitTestType.Cell)
                            {
                                // The target is the resized column's cell in the hit row, so
                                // replay drags that cell's right border; Drag accepts a Cell with
                                // RightEdge for this.
                                hdSubitem = GetSubitemForCell(dgVwResizeInfo.resizeComponentIndex, hitinfo.RowIndex);
                                resizeSubitem = new List(
                                    hdSubitem,
                                    Location.GetRightEdge(),
                                    new Position(dgVwResizeInfo.resizeValue));
                            }
                    break;
                case DataGridViewResizeInfo.ResizeComponent.RowHeader:
                    // Same choice of hit test as for columns, on row indices: an exact match
                    // first, then the row one past the resized one.
                    if (this.mouseDownInfo.RowIndex == dgVwResizeInfo.resizeComponentIndex)
                        hitinfo = this.mouseDownInfo;
                    else if (this.mouseUpInfo.RowIndex == dgVwResizeInfo.resizeComponentIndex)
                        hitinfo = this.mouseUpInfo;
                    else if (this.mouseDownInfo.RowIndex - 1 == dgVwResizeInfo.resizeComponentIndex)
                        hitinfo = this.mouseDownInfo;
                    else if (this.mouseUpInfo.RowIndex - 1 == dgVwResizeInfo.resizeComponentIndex)
                        hitinfo = this.mouseUpInfo;
                    else
                        throw new RationalTestException(" Unhandled exception.Calculated Resize row index doesn't match with mouse up and mouse down DataGridView.HitTestInfo.");
                    if (hitinfo.Type == DataGridViewHitTestType.RowHeader)
                    {
                        // The row header is named like any row: by its key-column values when the
                        // bound table has unique columns, otherwise by its index.
                        hdSubitem = this.GetSubitemForRow(dgVwResizeInfo.resizeComponentIndex);
                        resizeSubitem = new List(
                                        new RowHeader(hdSubitem),
                                        Location.GetBottomEdge(),
                                        new Position(dgVwResizeInfo.resizeValue));
                    }
                    else if (hitinfo.Type == DataGridViewHitTestType.Cell)
                    {
                        // A row resize found through a Cell hit is emitted with the bottom edge of
                        // the resized row's cell in the hit column, so replay drags vertically
                        // from that row's bottom border.
                        hdSubitem = GetSubitemForCell(hitinfo.ColumnIndex, dgVwResizeInfo.resizeComponentIndex);
                        resizeSubitem = new List(
                            hdSubitem,
                            Location.GetBottomEdge(),
                            new Position(dgVwResizeInfo.resizeValue));
                    }
                    break;
                case DataGridViewResizeInfo.ResizeComponent.TopLeftHeader:
                    // The recorded direction picks the edge: RightEdge for a width change of the
                    // top-left header, BottomEdge for a height change.
                    hdSubitem = GetSubItemForTopLeftHeader();
                    if (hdSubitem != null)
                    {
                        if (dgVwResizeInfo.resizeDirection == DataGridViewResizeInfo.ResizeDirection.RightEdge)
                        {
                            resizeSubitem = new List(
                                            hdSubitem,
                                            Location.GetRightEdge(),
                                            new Position(dgVwResizeInfo.resizeValue));
                        }
                        else if (dgVwResizeInfo.resizeDirection == DataGridViewResizeInfo.ResizeDirection.BottomEdge)
                        {
                            resizeSubitem = new List(
                                            hdSubitem,
                                            Location.GetBottomEdge(),
                                            new Position(dgVwResizeInfo.resizeValue));
                        }
                    }
                    break;
            }
            return resizeSubitem;
        }
        /// <summary>
        /// Resolves a script row subitem to an index into Rows. RowHeader and Row wrappers are
        /// unwrapped recursively until an Index or a key-value list remains. The result is -1 when
        /// no row matches, when an index is not below Rows.Count, or when the subitem is of any
        /// other type.
        /// </summary>
        private int FindRowIndex(Subitem subitem)
        {
            int rowIndex = -1;
            if(subitem is RowHeader)
            {
                return FindRowIndex(((RowHeader)subitem).GetHeader());
            }
            else if(subitem is Row)
            {
                if(((Row)subitem).IsSubitem())
                {
                    return FindRowIndex(((Row)subitem).GetSubitem());
                }
                else if (((Row)subitem).IsIndex())
                {
                    return FindRowIndex(((Row)subitem).GetIndex());
                }
                else if (((Row)subitem).IsKeyValuePairs())
                {
                    // The pairs alternate header text and expected value: {"ID", "7", "Name",
                    // "Ann"} gives two pairs, columns {"ID", "Name"} and values {"7", "Ann"}. An
                    // odd number of entries cannot form pairs and throws SubitemNotFoundException.
                    object[] keyValuePairs = ((Row)subitem).GetKeyValuePairs();
                    int numPairs = keyValuePairs.Length / 2;
                    if (numPairs * 2 != keyValuePairs.Length)
                    {
                        throw new SubitemNotFoundException(subitem);
                    }
                    object[] columns = new object[numPairs];
                    object[] values = new object[numPairs];
                    for (int idx = 0; idx < numPairs; ++idx)
                    {
                        columns[idx] = keyValuePairs[2 * idx];
                        values[idx] = keyValuePairs[2 * idx + 1];
                    }
                    int[] ordinals = new int[numPairs];
                    int matched = 0;
                    // Maps each pair's header text to an index into Columns, looking only at
                    // visible columns; headers are matched by exact, case-sensitive equality with
                    // HeaderText, and a later matching column overwrites an earlier one's ordinal.
                    for (int colIdx = 0; colIdx < myTestObject.Columns.Count; ++colIdx)
                    {
                        if (myTestObject.Columns[colIdx].Visible)
                        {
                            for (int outerIdx = 0; outerIdx < numPairs; ++outerIdx)
                            {
                                if (myTestObject.Columns[colIdx].HeaderText.Equals(columns[outerIdx]))
                                {
                                    ordinals[outerIdx] = colIdx;
                                    matched++;
                                }
                            }
                        }
                    }
                    // Fewer matches than pairs means at least one pair names a header that no
                    // visible column carries.
                    if (matched < numPairs)
                    {
                        throw new SubitemNotFoundException(subitem);
                    }
                    // Rows are scanned in Rows order and the first whose cells' Value strings
                    // equal every expected value is returned; values are compared exactly, so "7"
                    // does not match "07". With no such row the index stays -1.
                    for (int rowIdx = 0; rowIdx < myTestObject.Rows.Count; ++rowIdx)
                    {
                        int count = 0;
                        for (int outerIdx = 0; outerIdx < numPairs; ++outerIdx)
                        {
                            if (!myTestObject.Rows[rowIdx].Cells[ordinals[outerIdx]].Value.ToString().Equals(values[outerIdx]))
                            {
                                break;
                            }
                            count++;
                        }
                        if (count == numPairs)
                        {
                            rowIndex = rowIdx;
                            break;
                        }
                    }
                    return rowIndex;
                }
            }
            else if(subitem is Index)
            {
                // Only the upper bound is checked: Index(3) on a grid with 3 rows gives -1,
                // Index(2) gives 2.
                int index = ((Index)subitem).GetIndex();
                DataGridView _myTestObject = (DataGridView)this.theTestObject;
                if (_myTestObject.Rows.Count > index)
                        return index;

                return -1;
            }
            return -1;
        }
        /// <summary>
        /// Resolves a script column subitem to an index into Columns. An Index is taken as a
        /// Columns index directly and throws when not below the column count, while a Text is
        /// looked up by header text among visible columns in display order. Unhandled types give
        /// -1.
        /// </summary>
        private int FindColumnIndex(Subitem subitem)
        {
            int colIndex = -1;
            if (subitem is ColumnHeader)
            {
                return FindColumnIndex(((ColumnHeader)subitem).GetHeader());
            }
            else if(subitem is Column)
            {
                if (((Column)subitem).IsSubitem())
                {
                    return FindColumnIndex(((Column)subitem).GetSubitem());
                }
                else if(((Column)subitem).IsIndex())
                {
                    return FindColumnIndex(((Column)subitem).GetIndex());
                }
            }
            else if (subitem is Index)
            {
                int index = ((Index)subitem).GetIndex();
                if (myTestObject.Columns.Count > index)
                    colIndex = index;
                else throw new InvalidSubitemException(String.Format("Visible Column count is less than Column Index passed"));
            }
            else if (subitem is Text)
            {
                // The Text's index is the occurrence among visible columns sharing that header, 0
                // for the first: Text("Qty", 1) picks the second visible "Qty" column in display
                // order.
                string text = ((Text)subitem).GetText();
                int index = ((Text)subitem).GetIndex();
                if (index < 0)
                    throw new InvalidSubitemException(subitem.ToString());
                DataGridView _myTestObject = (DataGridView)this.theTestObject;
                // When no visible column carries the text, the occurrence number itself is used as
                // the Columns index.
                DataGridViewColumn column = getDataGridViewColumnForHeader(text,index);
                if (column != null)
                    colIndex = column.Index;
                else
                    colIndex = index;
            }
            return colIndex;
        }
        /// <summary>
        /// Walks visible columns in display order, counting only those whose HeaderText equals the
        /// text, and returns the one at occurrence headerIndex, or null when there are fewer.
        /// Example: visible headers A, B, A with headerIndex 1 returns the third column.
        /// </summary>
        private DataGridViewColumn getDataGridViewColumnForHeader(string headerText, int headerIndex)
        {
            DataGridViewColumn dgColumn = null;
            int count = 0;
            DataGridViewColumn currColumn = GetFirstColumn(DataGridViewElementStates.Visible);
            while (currColumn != null)
            {
                if (currColumn.HeaderText.Equals(headerText))
                {
                    if (count == headerIndex)
                    {
                        dgColumn = currColumn;
                        break;
                    }
                    count++;
                }
                currColumn = GetNextColumn(currColumn, DataGridViewElementStates.Visible, DataGridViewElementStates.None);
            }
            return dgColumn;
        }

        /// <summary>
        /// Returns the DataGridViewCell object for a Cell subitem and defers every other subitem to
        /// the base. A row or column that cannot be resolved comes back as -1, on which the Rows
        /// and Cells indexers throw.
        /// </summary>
        public override object GetSubitem(Subitem subitem)
        {
            if(FtDebug.DEBUG)
                debug.verbose("GetSubitem called for "+subitem);

            DataGridView _myTestObject = (DataGridView)this.theTestObject;

            if (subitem is Cell)
            {
                Cell cell = (Cell)subitem;
                Row rowsubitem = cell.GetRow();
                Column colsubitem = cell.GetColumn();
                int columnIndex = FindColumnIndex(colsubitem);
                int rowIndex = FindRowIndex(rowsubitem);
                if(FtDebug.DEBUG)
                    debug.verbose("Cell is at " + rowIndex + "," + columnIndex);
                DataGridViewRow rowObj = _myTestObject.Rows[rowIndex];
                DataGridViewCell cellObj = rowObj.Cells[columnIndex];
                debug.debug("Returning cell");
                return cellObj;
            }
             return base.GetSubitem(subitem);
        }

        /// <summary>
        /// Maps a screen point to the subitem a script would name: a Cell, a ColumnHeader, a
        /// RowHeader or the TopLeftHeader. Scroll bars and empty area give null, and GetActionArgs
        /// then falls back to the base arguments.
        /// </summary>
        private Subitem GetSubitemAtPoint(Point point)
        {
            Subitem subitem = null;
            // HitTest works in client coordinates, so the screen point is converted first.
            Point pt = myTestObject.PointToClient(point);
            DataGridView.HitTestInfo htInfo = myTestObject.HitTest(pt.X, pt.Y);
            if(FtDebug.DEBUG )
                debug.Debug("hittestinfo type: " + htInfo.Type, new object[0]);
            
            switch (htInfo.Type)
            {
                case DataGridViewHitTestType.None :
                    break;
                case DataGridViewHitTestType.Cell :
                    subitem = GetSubitemForCell(htInfo.ColumnIndex, htInfo.RowIndex);
                    break;
                case DataGridViewHitTestType.ColumnHeader :
                    Subitem colSubitem = GetSubitemForColumn(htInfo.ColumnIndex);
                    // A header is named by its position among the visible columns, as
                    // FindSubitemForColumnHeader reads it.
                    if (colSubitem is Index)
                        colSubitem = new Index(getRealDisplayIndexForColumnIndex(htInfo.ColumnIndex));
                    if (colSubitem != null)
                        subitem = new ColumnHeader(colSubitem);
                    break;
                case DataGridViewHitTestType.RowHeader :
                    Subitem rowSubitem = GetSubitemForRow(htInfo.RowIndex);
                    if (rowSubitem != null)
                        subitem = new RowHeader(rowSubitem);
                    break;
                case DataGridViewHitTestType.TopLeftHeader :
                    subitem = new TopLeftHeader(null);
                    break;
                case DataGridViewHitTestType.HorizontalScrollBar :
                    break;
                case DataGridViewHitTestType.VerticalScrollBar:
                    break;
            }
            return subitem;
        }

        /// <summary>
        /// Builds the SubitemInfo for the four grid subitem kinds and defers every other subitem to
        /// the base. A cell info carries only indices and the control; header infos also carry a
        /// rectangle measured at this moment, which GetSubitemRect returns as long as it is not
        /// empty.
        /// </summary>
        override protected SubitemInfo FindSubitem(Subitem subitem)
        {
            DataGridSubitemInfo result = null;
            if (subitem is Cell)
            {
                result = FindSubitemForCell((Cell)subitem);
            }
            else if (subitem is ColumnHeader)
            {
                result = FindSubitemForColumnHeader((ColumnHeader)subitem);
            }
            else if (subitem is RowHeader)
            {
                result = FindSubitemForRowHeader((RowHeader)subitem);
            }
            else if (subitem is TopLeftHeader)
            {
                result = FindSubitemForTopLeftHeader();
            }
            else
            {
                return base.FindSubitem(subitem);
            }

            if (FtDebug.DEBUG)
            {
                debug.Debug(String.Format("FindSubitem called for subitem = {0},return value = {1}",
                        subitem, result.GetSubitemRect()), new object[0]);
            }
            return result;
        }

        /// <summary>
        /// Column and row -1 together address the top-left header in GetCellDisplayRectangle;
        /// cutOverflow true limits the rectangle to the part currently displayed.
        /// </summary>
        private TopLeftHeaderSubitemInfo FindSubitemForTopLeftHeader()
        {
            DataGridView _myTestObject = (DataGridView ) theTestObject;
            TopLeftHeaderSubitemInfo info = new TopLeftHeaderSubitemInfo();
            info.SetNetControl(_myTestObject);
            info.SetSubitemRect(_myTestObject.GetCellDisplayRectangle(-1,-1, true));
            return info;
        }

        /// <summary>
        /// Column -1 with a row index addresses that row's header cell; a row that cannot be
        /// resolved gives -1 and so the top-left header's rectangle.
        /// </summary>
        private RowHeaderSubitemInfo FindSubitemForRowHeader(RowHeader header)
        {
            RowHeaderSubitemInfo info = new RowHeaderSubitemInfo();
            int rowIndex = FindRowIndex(header);
            Rectangle rectClient = myTestObject.GetCellDisplayRectangle(-1, rowIndex, true);
            info.SetRowIndex(rowIndex);
            info.SetNetControl(myTestObject);
            info.SetSubitemRect(rectClient);
            return info;
        }

        /// <summary>
        /// Collects indices into Columns, hidden columns included, of grid columns whose
        /// DataPropertyName names a Unique column of the current DataTable, in the source table's
        /// column order. The list is empty when no DataTable can be resolved, which makes rows fall
        /// back to Index names.
        /// </summary>
        private ArrayList GetKeyColumns()
        {
            ArrayList pos = new ArrayList();
            DataTable table = GetCurrentDataTable();
            if (table != null)
            {
                for (int colIdx = 0; colIdx < table.Columns.Count; ++colIdx)
                {
                    if (table.Columns[colIdx].Unique)
                    {
                        for (int i = 0; i < myTestObject.Columns.Count; i++)
                        {
                            if (myTestObject.Columns[i].DataPropertyName.Equals(table.Columns[colIdx].ColumnName))
                                pos.Add(i);
                        }
                    }
                }
            }
            return pos;
        }
        private Subitem GetSubItemForTopLeftHeader()
        {
            return new TopLeftHeader(null);
        }
        /// <summary>
        /// Names a grid column for a script. An empty header gives Index(columnIndex); otherwise
        /// Text(header), or Text(header, n) where n counts the visible columns before it in display
        /// order with the same header. Example: visible headers Qty, Price, Qty make the third
        /// column Text("Qty", 1). An index at or past the column count throws.
        /// </summary>
        private Subitem GetSubitemForColumn(int columnIndex)
        {
            Subitem returnResult = null;
            string str = string.Empty;
            int NRealDisplayIndex = 0;
            if (columnIndex < this.myTestObject.Columns.Count)
            {
                DataGridViewColumn objColumn = this.myTestObject.Columns[columnIndex];
                NRealDisplayIndex = objColumn.DisplayIndex;
                str = objColumn.HeaderText;
            }
            else
                throw new InvalidSubitemException(String.Format("Column count is less than Column Index passed"));

            if (str.Equals(string.Empty))
                return new Index(columnIndex);

            else
            {
                int x = 0;
                DataGridViewColumn dgColumn = GetFirstColumn(DataGridViewElementStates.Visible);
                // The walk starts at the first visible column and stops at the target, so the
                // target must itself be visible to be reached.
                while (dgColumn.Index != columnIndex)
                {
                    if (dgColumn.HeaderText.Equals(str))
                    {
                        x++;
                    }
                    dgColumn = GetNextColumn(dgColumn,
                                                                       DataGridViewElementStates.Visible,
                                                                       DataGridViewElementStates.None);
                }
                if (x == 0)
                    return new Text(str);
                else
                    return new Text(str, x);
            }
        }

        /** For the given column index in DataGridView record(Columns),
         *  returns the external display index
         */
        private int getRealDisplayIndexForColumnIndex(int colIndex)
        {
            // Steps through visible columns in display order until the given column; the step
            // count is its position. Example: display order A, hidden B, C gives 1 for C. The
            // column must be visible for the walk to reach it.
            int realDisplayIndex = 0;
            DataGridViewColumn dgColumn = GetFirstColumn(DataGridViewElementStates.Visible);
            while (dgColumn.Index != colIndex)
            {
                dgColumn = GetNextColumn(dgColumn,
                                                                    DataGridViewElementStates.Visible,
                                                                    DataGridViewElementStates.None);
                realDisplayIndex++;
            }
            return realDisplayIndex;
        }
        /** For the given displayIndex in Column Header of DataGridView, 
         *  returns the DataGridViewColumn object 
         */
        private DataGridViewColumn getColumnForRealDisplayIndex(int realDisplayIndex)
        {
            int count = 0;
            DataGridViewColumn currColumn = GetFirstColumn(DataGridViewElementStates.Visible);
            while (realDisplayIndex != count)
            {
                currColumn = GetNextColumn(currColumn, DataGridViewElementStates.Visible, DataGridViewElementStates.None);
                count++;
            }
            return currColumn;
        }
        /// <summary>
        /// Returns the visible column at the given position in display order, or null past the end;
        /// it is the inverse of getRealDisplayIndexForColumnIndex.
        /// </summary>
        private DataGridViewColumn getDataGridViewColumnForDisplayIndex(int displayIndex)
        {
            DataGridViewColumn dgColumn = null;
            int count = 0;
            DataGridViewColumn currColumn = GetFirstColumn(DataGridViewElementStates.Visible);
            while (currColumn != null)
            {
                if (count == displayIndex)
                {
                    dgColumn = currColumn;
                    break;
                }
                count++;
                currColumn = GetNextColumn(currColumn, DataGridViewElementStates.Visible, DataGridViewElementStates.None);
            }
            return dgColumn;
        }
        /// <summary>
        /// Resolves a ColumnHeader to its grid column. A Text header is looked up by text and
        /// occurrence; an Index header is a position among visible columns, unlike FindColumnIndex
        /// where Index is a Columns index. When no column matches, the info comes back with no
        /// control, index or rectangle set.
        /// </summary>
        private ColumnHeaderSubitemInfo FindSubitemForColumnHeader(ColumnHeader header)
        {
            ColumnHeaderSubitemInfo info = new ColumnHeaderSubitemInfo();
            DataGridViewColumn dgColumn = null;
            Subitem colHeader = header.GetHeader();

            if (colHeader is Text)
            {
                Text textSubitem = (Text)colHeader;
                string headerText = textSubitem.GetText();
                int headerIndex = textSubitem.GetIndex();
                if (headerIndex < 0)
                    throw new InvalidSubitemException(colHeader.ToString());
                dgColumn = getDataGridViewColumnForHeader(headerText, headerIndex);

            }
            else if (colHeader is Index)
            {
                Index indSubitem = (Index)colHeader;
                int index = indSubitem.GetIndex();
                // Range check against the visible column count: with 4 visible columns, Index
                // values 0 to 3 are accepted and 4 throws.
                if (GetColumnCount(DataGridViewElementStates.Visible) > index)
                {
                    dgColumn = getDataGridViewColumnForDisplayIndex(index);
                }
                else
                    throw new InvalidSubitemException(String.Format("Visible Column count is less than Column Index passed"));
            }
            
            if(dgColumn !=null)
            {
                info.SetNetControl(myTestObject);
                info.SetColumnIndex(dgColumn.Index);
                info.SetSubitemRect(myTestObject.GetCellDisplayRectangle(dgColumn.Index, -1, true));
            }
            return info;
        }

        /// <summary>
        /// Returns the cached rectangle when it is not empty; otherwise measures it again from the
        /// control and indices stored on the info and caches the result. A subitem scrolled fully
        /// out of view measures as empty and so is measured again on every call.
        /// </summary>
        private Rectangle GetDataGridSubitemRect(DataGridSubitemInfo info)
        {
            Rectangle rectSubitem = info.GetSubitemRect();
            DataGridView myDataGridView = null;
            if (!rectSubitem.IsEmpty)
                return rectSubitem;

            else
            {
                if (info is RowHeaderSubitemInfo)
                {
                    RowHeaderSubitemInfo rowHdr = (RowHeaderSubitemInfo)info;
                    myDataGridView = (DataGridView)rowHdr.GetNetControl();
                    rectSubitem = myDataGridView.GetCellDisplayRectangle(-1, rowHdr.GetRowIndex(), true);
                }
                else if (info is ColumnHeaderSubitemInfo)
                {
                    ColumnHeaderSubitemInfo colHdr = (ColumnHeaderSubitemInfo)info;
                    myDataGridView = (DataGridView)colHdr.GetNetControl();
                    int index = colHdr.GetColumnIndex();
                    rectSubitem = myDataGridView.GetCellDisplayRectangle(colHdr.GetColumnIndex(), -1, true);
                }
                else if (info is TopLeftHeaderSubitemInfo)
                {
                    TopLeftHeaderSubitemInfo topHdr = (TopLeftHeaderSubitemInfo)info;
                    myDataGridView = (DataGridView)topHdr.GetNetControl();
                    rectSubitem = myDataGridView.GetCellDisplayRectangle(-1, -1, true);
                }
                else if (info is CellSubitemInfo)
                {
                    CellSubitemInfo cell = (CellSubitemInfo)info;
                    myDataGridView = (DataGridView)cell.GetNetControl();
                    rectSubitem = myDataGridView.GetCellDisplayRectangle(cell.GetColumnIndex(),
                                                                            cell.GetRowIndex(), true);
                }
                info.SetSubitemRect(rectSubitem);
                return rectSubitem;
            }
        }


        /// <summary>
        /// For check-box and link cells, narrows the displayed cell rectangle to the cell's
        /// ContentBounds, which are relative to the cell, by adding their offset to the cell
        /// origin. Example: a cell at (100, 40) with content bounds (5, 3, 13, 13) gives (105, 43,
        /// 13, 13). Other cells keep the whole displayed rectangle.
        /// </summary>
        private Rectangle GetCellItemRect(DataGridViewCell cell)
        {
            Rectangle rect = myTestObject.GetCellDisplayRectangle(cell.ColumnIndex,cell.RowIndex,true);
            if (cell is DataGridViewCheckBoxCell)
            {
                rect.X = rect.X + cell.ContentBounds.X;
                rect.Y = rect.Y + cell.ContentBounds.Y;
                rect.Width = cell.ContentBounds.Width;
                rect.Height = cell.ContentBounds.Height;
            }
            else if (cell is DataGridViewLinkCell)
            {
                rect.X = rect.X + cell.ContentBounds.X;
                rect.Y = rect.Y + cell.ContentBounds.Y;
                rect.Width = cell.ContentBounds.Width;
                rect.Height = cell.ContentBounds.Height;
            }
            return rect;
        }
        private RowSubitemInfo FindSubitemForRow(Row row)
        {
            int rowIndex = FindRowIndex(row);
            if (rowIndex < 0)
                return null;
            else
            {
                RowSubitemInfo rowInfo = new RowSubitemInfo();
                rowInfo.SetRowIndex(rowIndex);
                DataGridView dataGridView = (DataGridView)theTestObject;
                rowInfo.SetNetControl(dataGridView);
                return rowInfo;
            }
        }
        /// <summary>
        /// Builds a one-row table from a DataRow, with one column per column of the row's own
        /// table, placed by ordinal. Values of types that have a registered converter are written
        /// as empty strings, and a column header is set only when the column name is not empty.
        /// </summary>
        private TestDataTable GetRowDataFromDataSource(string dataType,string dataTypeDesc,DataRow row)
        {
            TestDataTable tdt = new TestDataTable("Table", dataType, dataTypeDesc);
            DataTable datasourceTable = GetCurrentDataTable();
            DataRow dr = row;
            int columnCount = dr.Table.Columns.Count;
            object[] values = new object[columnCount];
            DataColumnCollection drcc = dr.Table.Columns;
            
            string s = string.Empty;
            foreach (DataColumn dc in drcc)
            {
                s = string.Empty;
                object o = dr[dc];
                // Non-null values become their ToString text; DBNull yields the empty string this
                // way.
                if (o != null && !RegisteredConverters.IsRegisteredClassName(dc.DataType))
                    s = o.ToString();
                
                string headerText = dc.ColumnName;
                if ((headerText != null) && ! headerText.Equals(string.Empty))
                    tdt.SetColumnHeader(dc.Ordinal, headerText);
                values[dc.Ordinal] = s;
            }
            tdt.Add(values);
            // Key columns come from GetKeyColumns and are passed on as key positions for the
            // comparison.
            ArrayList al = GetKeyColumns();
            int[] tempArr = new int[al.Count];
            for (int i = 0; i < al.Count; i++)
            {
                tempArr[i] = (int)al[i];
            }
            tdt.SetKeyColumns(tempArr);
            tdt.AddComparisonRegion(TestDataTableRegion.AllCells());
            tdt.SetCompareBothByLeftRegions(true);
            return tdt;
        }
        /// <summary>
        /// Maps each selected grid row to its underlying DataRow through DataBoundItem, which must
        /// be a DataRowView or a DataRow, and builds one table from them in SelectedRows order.
        /// With no selected rows an empty table with the same type keys is returned; a bound item
        /// of any other kind throws.
        /// </summary>
        private ITestDataTable GetSelectedRowsDataFromDataSource()
        {
            ITestDataTable tdt;
            if (myTestObject.SelectedRows.Count == 0)
            {
                tdt = new TestDataTable("Table", TESTDATA_SELECTED_ROWS_SOURCE, TESTDATA_SELECTED_ROWS_SOURCE_DESCRIPTION);
            }
            else
            {
                DataRow[] rows = new DataRow[myTestObject.SelectedRows.Count];

                for (int i = 0; i < rows.Length; i++)
                {
                    DataGridViewRow dgRow = myTestObject.SelectedRows[i];
                    object dataBoundItem = dgRow.DataBoundItem;
                    DataRow row = null;
                    if (dataBoundItem is DataRowView)
                    {
                        DataRowView rowView = (DataRowView)dataBoundItem;
                        row = rowView.Row;
                    }
                    else if (dataBoundItem is DataRow)
                    {
                        row = (DataRow)dataBoundItem;
                    }
                    else
                        throw new RationalTestException(String.Format("Unsupported DataBoundItem Exception",dataBoundItem));
                    rows[i] = row;
                }
                tdt = GetRowsDataFromDataSource(TESTDATA_SELECTED_ROWS_SOURCE, TESTDATA_SELECTED_ROWS_SOURCE_DESCRIPTION, rows);
            }
            return tdt;
        }
        /// <summary>
        /// Same as the selected-rows version for the single current row; with no current row an
        /// empty table is returned.
        /// </summary>
        private ITestDataTable GetCurrentRowDataFromDataSource()
        {
            TestDataTable tdt;
            if (myTestObject.CurrentRow == null)
            {
                tdt = new TestDataTable("Table", TESTDATA_CURRENT_ROW_SOURCE, TESTDATA_CURRENT_ROW_SOURCE_DESCRIPTION);
            }
            else
            {
                DataGridViewRow dgRow = myTestObject.CurrentRow;
                object dataBoundItem = dgRow.DataBoundItem;
                DataRow row = null;
                if (dataBoundItem is DataRowView)
                {
                    DataRowView rowView = (DataRowView)dataBoundItem;
                    row = rowView.Row;
                }
                else if (dataBoundItem is DataRow)
                {
                    row = (DataRow)dataBoundItem;
                }
                else
                    throw new RationalTestException(String.Format("Unsupported DataBoundItem Exception", dataBoundItem));
                tdt = GetRowDataFromDataSource(TESTDATA_CURRENT_ROW_SOURCE, TESTDATA_CURRENT_ROW_SOURCE_DESCRIPTION, row);
            }
            return tdt;
        }

        /// <summary>
        /// Builds a table of the selected rows' values over the visible columns, numbering columns
        /// by their position among visible columns. Headers are set while the first row is read
        /// only. With no selected rows the table stays empty and no key columns or comparison
        /// regions are set.
        /// </summary>
        private ITestDataTable GetSelectedRowsDataFromGrid()
        {
            TestDataTable tdt = new TestDataTable("Table", TESTDATA_SELECTED_ROWS_VIEW, TESTDATA_SELECTED_ROWS_VIEW_DESCRIPTION);

            int selRowCount = myTestObject.Rows.GetRowCount(DataGridViewElementStates.Selected);

            if (selRowCount > 0)
            {
                int numColsVisible = GetColumnCount(DataGridViewElementStates.Visible);
                object[] values;
                string s, colHeader;
                bool showHeader = false;
                DataGridViewCell cell;
                int colCounter;
                foreach (DataGridViewRow row in myTestObject.SelectedRows)
                {
                    {
                        colCounter = -1;
                        values = new object[numColsVisible];
                        foreach (DataGridViewColumn col in myTestObject.Columns)
                        {
                            if (col.Visible)
                            {
                                colCounter++;
                                try
                                {
                                    cell = null;
                                    s = string.Empty;
                                    colHeader = string.Empty;
                                    cell = row.Cells[col.Index];
                                    // EditedFormattedValue includes an edit still in progress;
                                    // formatted types with a registered converter are left as
                                    // empty strings.
                                    if (cell != null && cell.EditedFormattedValue != null
                                        && !RegisteredConverters.IsRegisteredClassName(cell.FormattedValueType))
                                        s = cell.EditedFormattedValue.ToString();
                                    values[colCounter] = s;
                                    if (!showHeader)
                                    {
                                        if (col.HeaderText != null)
                                            colHeader = col.HeaderText;
                                        tdt.SetColumnHeader(colCounter, colHeader);
                                    }
                                }
                                catch (Exception rte)
                                {
                                    debug.Debug(rte.StackTrace);
                                    throw rte;
                                }
                            }
                        }
                        showHeader = true;
                        tdt.Add(values);
                    }
                }
                // Key columns are visible positions, matching how this table numbers its columns.
                ArrayList al = GetGridKeyColumns();
                int[] tempArr = new int[al.Count];
                for (int i = 0; i < al.Count; i++)
                {
                    tempArr[i] = (int)al[i];
                }
                tdt.SetKeyColumns(tempArr);
                tdt.AddComparisonRegion(TestDataTableRegion.AllCells());
                tdt.SetCompareBothByLeftRegions(true);
            }
            return tdt;
        }

        /// <summary>
        /// Single-row version of the grid read: the current row's values over visible columns, with
        /// headers set for every visible column. With no current row the table stays empty.
        /// </summary>
        private ITestDataTable GetCurrentRowDataFromGrid()
        {
            TestDataTable tdt = new TestDataTable("Table", TESTDATA_CURRENT_ROW_VIEW, TESTDATA_CURRENT_ROW_VIEW_DESCRIPTION);
            if (myTestObject.CurrentRow != null)
            {
                DataGridViewRow row = myTestObject.CurrentRow;
                int numColsVisible = GetColumnCount(DataGridViewElementStates.Visible);
                object[] values = new object[numColsVisible];
                int colCounter = 0;
                foreach (DataGridViewColumn col in myTestObject.Columns)
                {
                    DataGridViewCell cell = null;
                    string s = string.Empty;
                    string colHeader = string.Empty;
                    try
                    {
                        if (col.Visible)
                        {
                            cell = row.Cells[col.Index];
                            if (cell != null && cell.EditedFormattedValue != null
                            && !RegisteredConverters.IsRegisteredClassName(cell.FormattedValueType))
                                s = cell.EditedFormattedValue.ToString();
                            values[colCounter] = s;
                            if (col.HeaderText != null)
                                colHeader = col.HeaderText;
                            tdt.SetColumnHeader(colCounter, colHeader);
                            colCounter++;
                        }
                    }
                    catch (Exception rte)
                    {
                        debug.Debug(rte.StackTrace);
                        throw;
                    }
                }
                tdt.Add(values);
                ArrayList al = GetGridKeyColumns();
                int[] tempArr = new int[al.Count];
                for (int i = 0; i < al.Count; i++)
                {
                    tempArr[i] = (int)al[i];
                }
                tdt.SetKeyColumns(tempArr);
                tdt.AddComparisonRegion(TestDataTableRegion.AllCells());
                tdt.SetCompareBothByLeftRegions(true);
            }

            return tdt;
        }

        /// <summary>
        /// Builds a table over every column of the current DataTable for the given rows, setting
        /// headers while the first row is read. When no DataTable resolves, no rows are added but
        /// key columns and the comparison region are still set.
        /// </summary>
        private ITestDataTable GetRowsDataFromDataSource(string dataType, string dataTypeDesc, DataRow[] rows)
        {
            TestDataTable tdt = new TestDataTable("Table", dataType, dataTypeDesc);
            DataTable datasourceTable = GetCurrentDataTable();
            if (datasourceTable != null)
            {
                int columnCount = datasourceTable.Columns.Count;
                int numRows = rows.Length;
                object[] values = new object[columnCount];
                bool showHeader = false;
                string s = string.Empty;
                foreach (DataRow dr in rows)
                {
                    foreach (DataColumn dc in datasourceTable.Columns)
                    {
                        s = string.Empty;
                        object o = dr[dc];
                        if (o != null && !RegisteredConverters.IsRegisteredClassName(dc.DataType))
                            s = o.ToString();
                        values[dc.Ordinal] = s;
                        if (!showHeader)
                        {
                            string headerText = dc.ColumnName;
                            if ((headerText != null) && !headerText.Equals(string.Empty))
                                tdt.SetColumnHeader(dc.Ordinal, headerText);
                            else
                                tdt.SetColumnHeader(dc.Ordinal, string.Empty);
                        }
                    }
                    showHeader = true;
                    tdt.Add(values);
                }
            }
            // Key columns are set even for an empty table; the list is empty when no DataTable
            // resolves.
            ArrayList al = GetKeyColumns();
            int[] tempArr = new int[al.Count];
            for (int i = 0; i < al.Count; i++)
            {
                tempArr[i] = (int)al[i];
            }
            tdt.SetKeyColumns(tempArr);
            tdt.AddComparisonRegion(TestDataTableRegion.AllCells());
            tdt.SetCompareBothByLeftRegions(true);
            return tdt;
        }

        /// <summary>
        /// Grid key columns are the visible grid columns bound (DataPropertyName) to a unique source
        /// column. Each is given as its position among the visible columns, as the view tables
        /// number their columns.
        /// </summary>
        private ArrayList GetGridKeyColumns()
        {
            ArrayList pos = new ArrayList();
            DataTable table = GetCurrentDataTable();
            if (table != null)
            {
                for (int colIdx = 0; colIdx < table.Columns.Count; ++colIdx)
                {
                    if (table.Columns[colIdx].Unique)
                    {
                        int visibleIdx = 0;
                        foreach (DataGridViewColumn col in myTestObject.Columns)
                        {
                            if (!col.Visible)
                                continue;
                            if (col.DataPropertyName.Equals(table.Columns[colIdx].ColumnName))
                                pos.Add(visibleIdx);
                            visibleIdx++;
                        }
                    }
                }
            }
            return pos;
        }
        
        /// <summary>
        /// Reads every row of the resolved DataTable; for a DataView source that means the view's
        /// underlying table, not the view's filter or sort order.
        /// </summary>
        private ITestDataTable GetAllDataFromDataSource()
        {
            ITestDataTable testDataTable = null;
            DataTable table = GetCurrentDataTable();
            if (table != null)
            {
                DataRow[] rows = new DataRow[table.Rows.Count];
                table.Rows.CopyTo(rows,0);
                testDataTable = GetRowsDataFromDataSource(TESTDATA_SOURCE_CONTENTS, TESTDATA_SOURCE_CONTENTS_DESCRIPTION, rows);

            }
            else
            {
                testDataTable = new TestDataTable("Table", TESTDATA_SOURCE_CONTENTS, TESTDATA_SOURCE_CONTENTS_DESCRIPTION);
            }
            return testDataTable;
        }

        /// <summary>
        /// Builds a table of all rows that are Visible, in Rows order, over visible columns, with
        /// headers set from the first row read and key columns given as visible positions.
        /// </summary>
        private ITestDataTable GetAllDataFromGrid()
        {
            TestDataTable tdt = new TestDataTable("Table", TESTDATA_VIEW_CONTENTS, TESTDATA_VIEW_CONTENTS_DESCRIPTION);
            int numColsVisible = GetColumnCount(DataGridViewElementStates.Visible);
            object[] values;
            string s, colHeader;
            bool showHeader = false;
            DataGridViewCell cell;
            int colCounter;
            foreach (DataGridViewRow row in myTestObject.Rows)
            {
                if (row.Visible)
                {
                    colCounter = -1;
                    values = new object[numColsVisible];
                    foreach (DataGridViewColumn col in myTestObject.Columns)
                    {
                        if (col.Visible)
                        {
                            colCounter++;
                            try
                            {
                                cell = null;
                                s = string.Empty;
                                colHeader = string.Empty;
                                cell = row.Cells[col.Index];
                                if (cell != null && cell.EditedFormattedValue != null
                                    && !RegisteredConverters.IsRegisteredClassName(cell.FormattedValueType))
                                    s = cell.EditedFormattedValue.ToString();
                                values[colCounter] = s;
                                if (!showHeader)
                                {
                                    if (col.HeaderText != null)
                                       colHeader = col.HeaderText;
                                    tdt.SetColumnHeader(colCounter, colHeader);
                                }
                            }
                            catch (Exception rte)
                            {
                                debug.Debug(rte.StackTrace);
                                throw rte;
                            }
                        }
                    }
                    showHeader = true;
                    tdt.Add(values);
                }
            }
            ArrayList al = GetGridKeyColumns();
            int[] tempArr = new int[al.Count];
            for (int i = 0; i < al.Count; i++)
            {
                tempArr[i] = (int)al[i];
            }
            tdt.SetKeyColumns(tempArr);
            tdt.AddComparisonRegion(TestDataTableRegion.AllCells());
            tdt.SetCompareBothByLeftRegions(true);
            return tdt;
        }

        /// <summary>
        /// Offers the three view types for every grid; the source types are added only for data
        /// sources GetCurrentDataTable can resolve, so a grid bound to a BindingSource or a plain
        /// list gets only the view types.
        /// </summary>
        public override Hashtable GetTestDataTypes()
        {
            Hashtable ht = new HashtableEx();
            object obj = myTestObject.DataSource;
            ht.Add(TESTDATA_SELECTED_ROWS_VIEW, TESTDATA_SELECTED_ROWS_VIEW_DESCRIPTION);
            ht.Add(TESTDATA_CURRENT_ROW_VIEW, TESTDATA_CURRENT_ROW_VIEW_DESCRIPTION);
            ht.Add(TESTDATA_VIEW_CONTENTS, TESTDATA_VIEW_CONTENTS_DESCRIPTION);
            if ((obj is DataSet) || (obj is DataView) || (obj is DataViewManager) || (obj is DataTable))
            {
                ht.Add(TESTDATA_SELECTED_ROWS_SOURCE, TESTDATA_SELECTED_ROWS_SOURCE_DESCRIPTION);
                ht.Add(TESTDATA_CURRENT_ROW_SOURCE, TESTDATA_CURRENT_ROW_SOURCE_DESCRIPTION);
                ht.Add(TESTDATA_SOURCE_CONTENTS, TESTDATA_SOURCE_CONTENTS_DESCRIPTION);
            }
            return ht;
        }

        /// <summary>
        /// Dispatches on the type key; any key not defined here goes to the base proxy.
        /// </summary>
        public override ITestData GetTestData(string testDataType)
        {
            ITestData testData = null;
            switch (testDataType)
            {
                case TESTDATA_VIEW_CONTENTS:
                    testData = GetAllDataFromGrid();
                    break;
                case TESTDATA_SELECTED_ROWS_VIEW:
                    testData = GetSelectedRowsDataFromGrid();
                    break;
                case TESTDATA_CURRENT_ROW_VIEW:
                    testData = GetCurrentRowDataFromGrid();
                    break;
                case TESTDATA_SELECTED_ROWS_SOURCE:
                    testData = GetSelectedRowsDataFromDataSource();
                    break;
                case TESTDATA_CURRENT_ROW_SOURCE:
                    testData = GetCurrentRowDataFromDataSource();
                    break;
                case TESTDATA_SOURCE_CONTENTS:
                    testData = GetAllDataFromDataSource();
                    break;
                default:
                    testData = base.GetTestData(testDataType);
                    break;
            }
            return testData;
        }

        /// <summary>
        /// Client-area subitems are first cut to the data area below the column header band, or to
        /// the client rectangle for non-grid subitems, then converted to screen coordinates and cut
        /// to the control's clipped screen rectangle. A result with zero width or height is
        /// replaced by NullRectangle.
        /// </summary>
        public override Rectangle GetClippedSubitemRect(SubitemInfo info)
        {
            Rectangle rect = GetSubitemRect(info);
            if (info.IsClientSubitem())
            {
                if (info is DataGridSubitemInfo)
                {
                    rect.Intersect(GetDataClientArea(info));
                }
                else
                {
                    rect.Intersect(this.GetClientRectangle());
                }
            }

            rect = this.RectangleToScreen(rect);
            rect.Intersect(this.GetClippedScreenRectangle());

            if (rect.Height == 0 || rect.Width == 0)
                rect = NullRectangle;

            return rect;
        }
        /// <summary>
        /// Scrolls the grid so the subitem is shown, then measures its rectangle again and returns
        /// it in screen coordinates, clipped to the data area and the control. Only grid subitem
        /// infos are accepted; any other info throws UnsupportedSubitemException.
        /// </summary>
        override public Rectangle ScrollIntoView(SubitemInfo info)   
        {
            Rectangle rectClient = System.Drawing.Rectangle.Empty;
            DataGridView _myTestObject = (DataGridView)theTestObject;
            if (info is DataGridSubitemInfo)
            {
                if (info is CellSubitemInfo)
                {
                    CellSubitemInfo cellSubInfo = (CellSubitemInfo)info;
                    if (FtDebug.DEBUG)
                    {
                        debug.Debug(String.Format("ScrollIntoView Called For Cell,col= {0},row= {1}",
                                cellSubInfo.GetColumnIndex(), cellSubInfo.GetRowIndex()), new object[0]);
                    }
                   
                    // Making the cell current scrolls it into view; this also changes the grid's
                    // current cell.
                    _myTestObject.CurrentCell = _myTestObject.Rows[cellSubInfo.GetRowIndex()].Cells[cellSubInfo.GetColumnIndex()];
                }
                else if (info is ColumnHeaderSubitemInfo)
                {
                    ColumnHeaderSubitemInfo colSubInfo = (ColumnHeaderSubitemInfo)info;
                    if (FtDebug.DEBUG)
                    {
                        debug.Debug(String.Format("ScrollIntoView Called For ColumnHeader,col= {0}",
                                colSubInfo.GetColumnIndex()), new object[0]);
                    }
                    // Frozen columns stay in place while the rest scroll, so only unfrozen ones
                    // are made the first scrolling column.
                    if(!_myTestObject.Columns[colSubInfo.GetColumnIndex()].Frozen)
                        _myTestObject.FirstDisplayedScrollingColumnIndex = colSubInfo.GetColumnIndex();
                }
                else if (info is TopLeftHeaderSubitemInfo)
                {
                    TopLeftHeaderSubitemInfo topLhdrInfo = (TopLeftHeaderSubitemInfo)info;
                    if (FtDebug.DEBUG)
                    {
                        debug.Debug(String.Format("ScrollIntoView Called For TopLeftHeader,col"), new object[0]);
                    }
                    _myTestObject.FirstDisplayedCell = _myTestObject.TopLeftHeaderCell;
                }
                else if (info is RowHeaderSubitemInfo)
                {
                    RowHeaderSubitemInfo rowInfo = (RowHeaderSubitemInfo)info;
                    if (FtDebug.DEBUG)
                    {
                        debug.Debug(String.Format("ScrollIntoView Called For RowHeader,row= {0}", rowInfo.GetRowIndex()), new object[0]);
                    }
                    // Frozen rows stay in place while the rest scroll, so only unfrozen ones are
                    // made the first scrolling row.
                    if (!_myTestObject.Rows[rowInfo.GetRowIndex()].Frozen)
                        _myTestObject.FirstDisplayedScrollingRowIndex = rowInfo.GetRowIndex();
                }
                else
                    throw new UnsupportedSubitemException(info.ToString());

                // The cached rectangle was measured before scrolling, so it is cleared to make
                // GetDataGridSubitemRect measure the new position.
                info.SetSubitemRect(Rectangle.Empty);
                rectClient = GetDataGridSubitemRect((DataGridSubitemInfo)info);
            }
            else
                throw new UnsupportedSubitemException(info.ToString());

            Rectangle rectClientArea = GetDataClientArea(info);
            rectClient.Intersect(rectClientArea);
            rectClient = this.RectangleToScreen(rectClient);
            rectClient.Intersect(this.GetClippedScreenRectangle());
            if (FtDebug.DEBUG)
            {
                debug.Debug(String.Format("ScrollIntoView Returned rectangle = {0},ClientArea={1}",
                                            rectClient,rectClientArea), new object[0]);
            }

            return rectClient; 
        }
        /// <summary>
        /// Any pair that involves a grid subitem is reported as scrollable; other pairs are left to
        /// the base.
        /// </summary>
        override protected bool CanScrollIntoView(SubitemInfo info1, SubitemInfo info2)
        {
            if (info1 is DataGridSubitemInfo || info2 is DataGridSubitemInfo)
                return true;

            return base.CanScrollIntoView(info1, info2);
        }

        override protected bool CanScrollIntoView(SubitemInfo info1, Point pt1,
                                                 SubitemInfo info2, Point pt2)
        {
            if (info1 is DataGridSubitemInfo || info2 is DataGridSubitemInfo)
                return true;
            return base.CanScrollIntoView(info1, pt1, info2, pt2);
        }

        /// <summary>
        /// Treats pt as an offset inside the subitem's client rectangle. After scrolling, the
        /// matching screen point is returned only if it lies inside the visible rectangle, else
        /// Point.Empty. Example: subitem at screen (300, 200) with offset (5, 4) gives (305, 204)
        /// when the visible rectangle starts at (300, 200) and is larger than the offset.
        /// </summary>
        override protected Point ScrollIntoView(SubitemInfo info, Point pt)
        {
            if (FtDebug.DEBUG)
            {
                debug.Debug(String.Format("ScrollIntoView enter info as {0} and point as {1}",
                            info, pt), new object[0]);
            }
            Point hitPoint = Point.Empty;

            if (info is DataGridSubitemInfo)
            {
                Rectangle scrollRectScreen = ScrollIntoView(info);
                if (scrollRectScreen != Rectangle.Empty)
                {
                    // ScrollIntoView cached the post-scroll rectangle on the info, so this reads
                    // that client rectangle rather than measuring again.
                    Rectangle rect = GetSubitemRect(info);
                    Rectangle _rectScreen = myTestObject.RectangleToScreen(rect);
                    if (scrollRectScreen.X <= _rectScreen.X + pt.X
                        && scrollRectScreen.X + scrollRectScreen.Width
                        > _rectScreen.X + pt.X
                        && _rectScreen.Y + pt.Y >= scrollRectScreen.Y
                        &&  scrollRectScreen.Y + scrollRectScreen.Height
                        > _rectScreen.Y + pt.Y)
                        hitPoint = new Point(_rectScreen.X + pt.X, _rectScreen.Y + pt.Y);
                }
            }
            if (FtDebug.DEBUG)
            {
                debug.Debug(String.Format("ScrollIntoView returned hitPoint as {0}", hitPoint), new object[0]);
            }

            return hitPoint;
        }
        
        /// <summary>
        /// Returns client coordinates: the cached rectangle when it is not empty, else a fresh
        /// measure for grid infos, else the base result.
        /// </summary>
        public override Rectangle GetSubitemRect(SubitemInfo subitemInfo)
        {
            if (!subitemInfo.GetSubitemRect().IsEmpty)
                return subitemInfo.GetSubitemRect();

            else if (subitemInfo is DataGridSubitemInfo)
            {
                DataGridSubitemInfo subInfo = (DataGridSubitemInfo)subitemInfo;
                return GetDataGridSubitemRect(subInfo);
            }
            else
                return base.GetSubitemRect(subitemInfo);
        }

        protected override Rectangle GetSubitemRect(Subitem subitem)
        {
            SubitemInfo subitemInfo = FindSubitem(subitem);
            return GetSubitemRect(subitemInfo);
        }
        /// <summary>
        /// Routes each stage of a recorded mouse action. A single non-drag click on an ordinary
        /// target is recorded only at pre-down. Pre-up handles multi-clicks and drags, except
        /// non-drag multi-clicks in check, link or combo cells. After-up handles every drag, every
        /// non-drag action whose press hit such a cell, and double clicks that started on a header.
        /// </summary>
        public override void ProcessMouseEvent(IMouseActionInfo action)
        {
            debug.Verbose("Process Mouse Event: event=" + action.GetEventState(), new object[0]);
            // The method name is cleared at each stage; a stage that records something sets it
            // again before calling SetMethodSpecification.
            currentMethod = null;
            switch (action.GetEventState())
            {
                case MouseActionInfo.MOUSE_EVENT_DOWN:
                    // Only the first press hit-tests and resets the gesture state; later presses
                    // of a double click reuse what it left.
                    if (action.GetClickCount() == 1)
                        ProcessPreDownMouseEvent(action);
                    break;
                case MouseActionInfo.MOUSE_EVENT_UP:
                    //in case of singleClick on cell,pre-up shouldn't be recorded
                    if ((action.GetClickCount() != 1 || action.IsDrag())
                        && (hitInCheckOrLinkOrComboCell == HitInsideCheckOrLinkOrComboCell.NONE || action.IsDrag()))
                        ProcessPreUpMouseEvent(action);
                    break;
                case MouseActionInfo.MOUSE_EVENT_AFTER_UP:
                    // The first part reduces to: any drag, or a non-drag action whose press hit a
                    // check, link or combo cell. The second part adds double clicks that started
                    // on a column, row or top-left header.
                    if (!(!action.IsDrag()
                            && (hitInCheckOrLinkOrComboCell == HitInsideCheckOrLinkOrComboCell.NONE
                                || action.IsDrag())
                            && (action.GetClickCount() != 1 || !action.IsDrag()))
                        || (action.GetClickCount() == 2
                            && (mouseDownInfo.Type == DataGridViewHitTestType.ColumnHeader
                                || mouseDownInfo.Type == DataGridViewHitTestType.RowHeader
                                || mouseDownInfo.Type == DataGridViewHitTestType.TopLeftHeader)))
                        ProcessPostUpMouseEvent(action);
                    break;
                case MouseActionInfo.MOUSE_EVENT_HOVER:
                    ProcessHoverMouseEvent(action);
                    break;
                case MouseActionInfo.MOUSE_EVENT_INDETERMINATE:
                    break;
            }
        }

        /// <summary>
        /// Replays a resize recorded as List(target, edge, Position(size)) by dragging from just
        /// inside the target's edge by the difference between the wanted size and the current
        /// clipped size. Column headers require RightEdge and row headers BottomEdge; the top-left
        /// header and cells accept either edge. Any other subitem goes to the base Drag.
        /// </summary>
        public override void Drag(MouseModifiers modifiers, Subitem subitem)
        {
            if (subitem is List)
            {
              List list = (List)subitem;
              if (list.GetSubitemCount() != 3)
                base.Drag(modifiers, subitem);
              int myValue = 0;
              this.GetObjectReadyForAction();
  
              Point columnResizedPoint = Point.Empty, scrollbarPoint = Point.Empty;
              if(list.GetFirstSubitem() is ColumnHeader)
              {
                    if(list.GetSubitem(1) is Location)
                    {
                        if (!((Location)list.GetSubitem(1)).IsRightEdge())
                            throw new  UnsupportedSubitemException(subitem);
                    }
                    else
                        throw new  UnsupportedSubitemException(subitem);
                    if(list.GetLastSubitem() is Position)
                        myValue = ((Position)list.GetLastSubitem()).GetPosition();
                    
                    SubitemInfo columnInfo = FindSubitem(list.GetFirstSubitem());
                    if (columnInfo == null)
                        throw new SubitemNotFoundException(subitem);
                    // The clipped rectangle is in screen coordinates, so both drag points are
                    // screen points.
                    Rectangle rect = GetClippedSubitemRect(columnInfo);

                    // Right - 1 keeps the start point on the column's last pixel column, inside the
                    // header's clipped rectangle, as for rows (Mono resizes only from there).
                    // Worked example: a clipped rect with Right = 200, Width = 80 and a target of
                    // 120 drags from x = 199 to x = 239 at the vertical middle. A smaller target
                    // drags left.
                    columnResizedPoint = new Point(rect.Right - 1, rect.Top + rect.Height / 2);
                    scrollbarPoint = new Point(rect.Right - 1 + (myValue - rect.Width), rect.Top + rect.Height / 2);
                    
                    // Point.IsEmpty holds only at (0, 0), so this rejects a start or end point
                    // exactly at the screen origin.
                    if (columnResizedPoint.IsEmpty || scrollbarPoint.IsEmpty)
                    {
                        throw new Rational.Test.Ft.UnableToPerformActionException("no point found");
                    }
   
                    Rational.Test.Ft.Sys.Graphical.Screen.Get().Drag(modifiers, columnResizedPoint, scrollbarPoint);
                }
                else if(list.GetFirstSubitem() is RowHeader)
                {
                    if(list.GetSubitem(1) is Location)
                    {
                        if (!((Location)list.GetSubitem(1)).IsBottomEdge())
                            throw new  UnsupportedSubitemException(subitem);
                    }
                    else
                        throw new  UnsupportedSubitemException(subitem);
                    if(list.GetLastSubitem() is Position)
                        myValue = ((Position)list.GetLastSubitem()).GetPosition();
                    
                    SubitemInfo rowInfo = FindSubitem(list.GetFirstSubitem());
                    if (rowInfo == null)
                        throw new SubitemNotFoundException(subitem);
                    Rectangle rect = GetClippedSubitemRect(rowInfo);

                    // Vertical mirror of the column case: a clipped rectangle with Bottom 120,
                    // Height 22 and a target of 30 drags from y 119 to y 127 at the horizontal
                    // middle.
                    columnResizedPoint = new Point(rect.Left + rect.Width / 2,rect.Bottom - 1);
                    scrollbarPoint = new Point(rect.Left + rect.Width/2, rect.Bottom - 1 + (myValue - rect.Height));
                    
                    if (columnResizedPoint.IsEmpty || scrollbarPoint.IsEmpty)
                    {
                        throw new Rational.Test.Ft.UnableToPerformActionException("no point found");
                    }

                    Rational.Test.Ft.Sys.Graphical.Screen.Get().Drag(modifiers, columnResizedPoint, scrollbarPoint);
                }
                else if (list.GetFirstSubitem() is TopLeftHeader)
                {
                    if (list.GetSubitem(1) is Location)
                    {
                        if (((Location)list.GetSubitem(1)).IsBottomEdge())
                        {
                            if (list.GetLastSubitem() is Position)
                                myValue = ((Position)list.GetLastSubitem()).GetPosition();

                            SubitemInfo rowInfo = FindSubitem(list.GetFirstSubitem());
                            if (rowInfo == null)
                                throw new SubitemNotFoundException(subitem);
                            Rectangle rect = GetClippedSubitemRect(rowInfo);

                            columnResizedPoint = new Point(rect.Left + rect.Width / 2, rect.Bottom - 1);
                            scrollbarPoint = new Point(rect.Left + rect.Width / 2, rect.Bottom - 1 + (myValue - rect.Height));

                            if (columnResizedPoint.IsEmpty || scrollbarPoint.IsEmpty)
                            {
                                throw new Rational.Test.Ft.UnableToPerformActionException("no point found");
                            }

                            Rational.Test.Ft.Sys.Graphical.Screen.Get().Drag(modifiers, columnResizedPoint, scrollbarPoint);
                        }
                        else if (((Location)list.GetSubitem(1)).IsRightEdge())
                        {
                            if (list.GetLastSubitem() is Position)
                                myValue = ((Position)list.GetLastSubitem()).GetPosition();

                            SubitemInfo rowInfo = FindSubitem(list.GetFirstSubitem());
                            if (rowInfo == null)
                                throw new SubitemNotFoundException(subitem);
                            Rectangle rect = GetClippedSubitemRect(rowInfo);

                            // Here the start x is rect.Right itself rather than Right - 1: with
                            // Right 40, Width 40 and a target of 60 the drag goes from x 40 to x
                            // 60.
                            columnResizedPoint = new Point(rect.Right, rect.Top + rect.Height / 2);
                            scrollbarPoint = new Point(rect.Right + (myValue - rect.Width), rect.Top + rect.Height / 2);

                            if (columnResizedPoint.IsEmpty || scrollbarPoint.IsEmpty)
                            {
                                throw new Rational.Test.Ft.UnableToPerformActionException("no point found");
                            }

                            Rational.Test.Ft.Sys.Graphical.Screen.Get().Drag(modifiers, columnResizedPoint, scrollbarPoint);
                        }
                        else
                            throw new UnsupportedSubitemException(subitem);
                    }
                    else
                        throw new UnsupportedSubitemException(subitem);
                }
                else if (list.GetFirstSubitem() is Cell)
                {
                    // A Cell target comes from a resize recorded through a cell hit: BottomEdge
                    // resizes that cell's row and RightEdge its column, both measured on the
                    // cell's clipped rectangle.
                    if (list.GetSubitem(1) is Location)
                    {
                        if (((Location)list.GetSubitem(1)).IsBottomEdge())
                        {
                            if (list.GetLastSubitem() is Position)
                                myValue = ((Position)list.GetLastSubitem()).GetPosition();

                            SubitemInfo columnInfo = FindSubitem(list.GetFirstSubitem());
                            if (columnInfo == null)
                                throw new SubitemNotFoundException(subitem);
                            Rectangle rect = GetClippedSubitemRect(columnInfo);

                            columnResizedPoint = new Point(rect.Left + rect.Width / 2,rect.Bottom - 1);
                            scrollbarPoint = new Point(rect.Left + rect.Width / 2, rect.Bottom - 1 + (myValue - rect.Height ));

                            if (columnResizedPoint.IsEmpty || scrollbarPoint.IsEmpty)
                            {
                                throw new Rational.Test.Ft.UnableToPerformActionException("no point found");
                            }

                            Rational.Test.Ft.Sys.Graphical.Screen.Get().Drag(modifiers, columnResizedPoint, scrollbarPoint);
                        }
                        else if (((Location)list.GetSubitem(1)).IsRightEdge())
                        {
                            if (list.GetLastSubitem() is Position)
                                myValue = ((Position)list.GetLastSubitem()).GetPosition();

                            SubitemInfo columnInfo = FindSubitem(list.GetFirstSubitem());
                            if (columnInfo == null)
                                throw new SubitemNotFoundException(subitem);
                            Rectangle rect = GetClippedSubitemRect(columnInfo);

                            columnResizedPoint = new Point(rect.Right, rect.Top + rect.Height / 2);
                            scrollbarPoint = new Point(rect.Right + (myValue - rect.Width), rect.Top + rect.Height / 2);

                            if (columnResizedPoint.IsEmpty || scrollbarPoint.IsEmpty)
                            {
                                throw new Rational.Test.Ft.UnableToPerformActionException("no point found");
                            }

                            Rational.Test.Ft.Sys.Graphical.Screen.Get().Drag(modifiers, columnResizedPoint, scrollbarPoint);
                        }
                        else
                            throw new UnsupportedSubitemException(subitem);
                    }
                    else
                        throw new UnsupportedSubitemException(subitem);
                }
                else
                    throw new UnsupportedSubitemException(subitem);
            }
            else
                base.Drag(modifiers,subitem);
        }

        /// <summary>
        /// Reports the grid to the framework with the "Table" role.
        /// </summary>
        public override string GetRole()
        {
            return "Table";
        }

        /// <summary>
        /// A scroll-bar child found at the point is reported as no child, so points over scroll
        /// bars do not map to a scroll-bar object.
        /// </summary>
        public override object GetChildAtPoint(Point pt)
        {
            ProxyTestObject child = (ProxyTestObject)base.GetChildAtPoint(pt);
            if (child is ScrollBarProxy)
                return null;
            else
                return child;

        }
        /// <summary>
        /// Collects children that should be mapped, skipping scroll bars and taking the mappable
        /// descendants of children that should not be. When this grid is itself mapped, each result
        /// gets a .classIndex recognition property (weight 50) counting earlier results with the
        /// same class name. Example: TextBox, Button, TextBox get indices 0, 0 and 1. Returns null
        /// when nothing qualifies.
        /// </summary>
        public override ProxyTestObject[] GetMappableChildren()
        {
            ProxyTestObject[] mappableChildren = null;

            ProxyTestObject[] children = this.GetChildren();
            if (children != null)
            {
                ArrayList validChildren = new ArrayList(children.Length);
                for (int i = 0; i < children.Length; i++)
                {
                    if (children[i].ShouldBeMapped())
                    {
                        if (!(children[i] is ScrollBarProxy))
                            validChildren.Add(children[i]);
                    }
                    else
                    {
                        ProxyTestObject[] subChildren = children[i].GetMappableChildren();
                        if (subChildren != null)
                        {
                            for (int j = 0; subChildren != null && j < subChildren.Length; j++)
                            {
                                validChildren.Add(subChildren[j]);
                            }
                        }
                    }
                }
                if (validChildren.Count > 0)
                {
                    mappableChildren = new ProxyTestObject[validChildren.Count];
                    for (int i = 0; i < validChildren.Count; i++)
                    {
                        mappableChildren[i] = (ProxyTestObject)validChildren[i];
                    }
                }
            }

            //Add RecognitionIndexes
            if (mappableChildren != null && ShouldBeMapped())
            {
                Hashtable classIndices = new Hashtable();
                for (int j = 0; j < mappableChildren.Length; j++)
                {

                    string className = mappableChildren[j].GetObjectClassName();
                    if (classIndices.Contains(className))
                    {
                        classIndices[className] = new RecognitionIndex(((RecognitionIndex)classIndices[className]).GetRecognitionIndex() + 1);
                    }
                    else
                    {
                        classIndices[className] = new RecognitionIndex(0);
                    }

                    mappableChildren[j].AddRecognitionProperty(".classIndex", classIndices[className], 50);
                }
            }


            return mappableChildren;
        }

        /// <summary>
        /// Names a row for a script: a key-value Row built from the row's values in key columns, or
        /// Index(rowIndex) for the new-row placeholder and for grids without resolvable key
        /// columns. Key columns with a null header or an empty value are left out of the pairs.
        /// Example: key column "ID" holding 7 gives Row("ID", "7").
        /// </summary>
        private Subitem GetSubitemForRow(int rowIndex)
        {
            if (!myTestObject.Rows[rowIndex].IsNewRow)
            {
                ArrayList keyArray = GetKeyColumns();
                if (keyArray.Count > 0)
                {
                    String[] roValues = new String[keyArray.Count];
                    ArrayList list = new ArrayList(20);
                    string header;
                    for (int i = 0; i < keyArray.Count; i++)
                    {
                        header = myTestObject.Columns[(int)keyArray[i]].HeaderText;

                        if (header != null)
                        {
                            // A DBNull value has an empty ToString and so is skipped by the test
                            // below.
                            string strValue = myTestObject.Rows[rowIndex].Cells[(int)keyArray[i]].Value.ToString();
                            if (!strValue.Equals(string.Empty) && strValue.Length > 0)
                            {
                                list.Add(header);
                                list.Add(strValue);
                                roValues[i] = strValue;
                            }
                        }
                    }
                    int arraySize = list.Count;
                    object[] keyValuePair = new object[arraySize];
                    for (int j = 0; j < arraySize; j++)
                        keyValuePair[j] = list[j];

                    int[] tempArr = new int[keyArray.Count];
                    keyArray.CopyTo(tempArr);

                    // tempArr holds grid column indices from GetKeyColumns. TestKeysForUniqueness
                    // finds their source columns by DataPropertyName for the Unique test.
                    if (TestKeysForUniqueness(rowIndex, tempArr.Length, tempArr, roValues))
                        return new Row(keyValuePair);
                }
            }
            return new Index(rowIndex);
        }
        /// <summary>
        /// Resolves both indices of a Cell and returns null when either is -1, which FindSubitem
        /// then passes on to its callers.
        /// </summary>
        private CellSubitemInfo FindSubitemForCell(Cell cell)
        {
            CellSubitemInfo info = new CellSubitemInfo();
            int rowIndex = -1;
            int columnIndex = -1;
            FindCellIndex(cell, ref columnIndex, ref rowIndex);
            if (columnIndex == -1 ||  rowIndex == -1)
                return null;
            else
            {
                info.SetIndices(columnIndex, rowIndex);
                info.SetNetControl(myTestObject);
                return info;
            }
        }

        /// <summary>
        /// Combines column and row naming into Cell(Column(...), Row(...)), the form GetSubitem and
        /// FindSubitemForCell resolve back to indices.
        /// </summary>
        private Cell GetSubitemForCell(int columnIndex, int rowIndex)
        {
            Subitem colSubitem = GetSubitemForColumn(columnIndex);
            Subitem rowSubitem = GetSubitemForRow(rowIndex);
            if (colSubitem == null || rowSubitem == null)
                return null;
            return new Cell(new Column(colSubitem), new Row(rowSubitem));
        }
        /// <summary>
        /// Resolves the DataTable behind DataSource. A DataTable is used as is and a DataView gives
        /// its underlying table. For a DataSet or DataViewManager, the table whose name equals
        /// DataMember wins, else the child table of the first relation whose name ends DataMember,
        /// as in "Customers.FK_Orders" for relation "FK_Orders". Any other source gives null.
        /// </summary>
        private System.Data.DataTable GetCurrentDataTable()
        {
            DataTable table = null;
            DataGridView _testObject = (DataGridView)this.theTestObject;
            string dataMember = _testObject.DataMember;
            object obj = _testObject.DataSource;
            if (obj is DataTable) {
                table = (DataTable)obj;
                return table;
            } else if (obj is DataSet)
            {
                DataTableCollection dtc = ((DataSet)obj).Tables;
                for (int i = 0; i < dtc.Count; ++i)
                {
                    if (dtc[i].TableName.Equals(dataMember))
                        return dtc[i];
                }
                DataRelationCollection drc = ((DataSet)obj).Relations;
                for (int i = 0; i < drc.Count; ++i)
                {
                    if (dataMember.EndsWith(drc[i].RelationName))
                        return drc[i].ChildTable;
                }
            }
            else if (obj is System.Data.DataView)
            {
                DataView dView = (DataView)obj;
                return dView.Table;
            }
            else if (obj is DataViewManager)
            {
                DataViewManager mgr = (DataViewManager)obj;
                DataTableCollection dtc = mgr.DataSet.Tables;
                for (int i = 0; i < dtc.Count; ++i)
                {
                    if (dtc[i].TableName.Equals(dataMember))
                        return dtc[i];
                }
                DataRelationCollection drc = mgr.DataSet.Relations;
                for (int i = 0; i < drc.Count; ++i)
                {
                    if (dataMember.EndsWith(drc[i].RelationName))
                        return drc[i].ChildTable;
                }
            }
            return null;
        }

        /// <summary>
        /// Both outputs are reset to -1 first, then filled from the column and row resolvers;
        /// either may remain -1 when it cannot be resolved.
        /// </summary>
        private void FindCellIndex(Cell cell, ref int columnIndex, ref int rowIndex)
        {
            columnIndex = -1;
            rowIndex = -1;
            Column colSubitem = cell.GetColumn();
            Row rowSubitem = cell.GetRow();
            columnIndex = FindColumnIndex(colSubitem);
            rowIndex = FindRowIndex(rowSubitem);
        }

        /// <summary>
        /// Gets the client rectangle minus the column header band when headers are shown, so cells
        /// scrolled under the header are not treated as visible. Column header and top-left header
        /// subitems keep the full area, since they live in that band.
        /// </summary>
        private Rectangle GetDataClientArea(SubitemInfo info)
        {
            Rectangle rect = this.GetClientRectangle();
            DataGridView dataGridView = (DataGridView)theTestObject;
            if (dataGridView.ColumnHeadersVisible)
            {
                // only needed if we were not called for a column header or the top-left header
                if (!(info is ColumnHeaderSubitemInfo) && !(info is TopLeftHeaderSubitemInfo))
                {
                    SubitemInfo colInfo = FindSubitemForColumnHeader(new ColumnHeader(new Index(0)));
                    if (colInfo != null)
                    {
                        Rectangle sub = colInfo.GetSubitemRect();
                        if (sub.IsEmpty)
                            sub = GetDataGridSubitemRect((DataGridSubitemInfo)colInfo);

                        if (!sub.IsEmpty)
                        {
                            rect.Y += sub.Height;
                            rect.Height -= sub.Height;
                        }
                    }
                }
            }
            return rect;
        }
        private ThreadChannel GetUsableChannel()
        {
            return NetTestDomainImplementation.GetUsableChannel(((Control)theTestObject).Handle);
        }

        /// <summary>
        /// Decides whether the key values name the given row alone. It returns true at once when
        /// any key column is bound to a Unique source column. Otherwise it scans the source rows
        /// before this one and returns false when one equals it on the first key column and, when
        /// given, the second and third. Example: values ("7", "A") return false if an earlier row
        /// also holds 7 and A.
        /// </summary>
        protected bool TestKeysForUniqueness(int row, int roCol, int[] roCols, string[] roValues)
        {
            bool uniqueKeyExists = false;
            DataTable dataSource = GetCurrentDataTable();
            for (int j = 0; j < roCol; j++)
            {
                if (dataSource.Columns[myTestObject.Columns[roCols[j]].DataPropertyName].Unique)
                {
                    uniqueKeyExists = true;
                    break;
                }
            }
            if (uniqueKeyExists)
                return true;

            string s0 = roValues[0];
            string s1 = null;
            string s2 = null;
            if (roCol >= 2)
                s1 = roValues[1];
            if (roCol >= 3)
                s2 = roValues[2];

            for (int i = 0; i < row; ++i)
            {
                string txt = dataSource.Rows[i][roCols[0]].ToString();
                if (s0.Equals(txt))
                {
                    if (s1 != null)
                    {
                        txt = dataSource.Rows[i][roCols[1]].ToString();
                        if (s1.Equals(txt.ToString()))
                        {
                            if (s2 != null)
                            {
                                txt = dataSource.Rows[i][roCols[2]].ToString();
                                if (s2.Equals(txt.ToString()))
                                {
                                    return false;
                                }
                            }
                            else return false;
                        }
                    }
                    else return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Handles the first press: hit-tests and snapshots the gesture state, then, unless a
        /// scroll bar was hit, records a click on the subitem under the press with the last event's
        /// modifiers. Later stages may set a different method specification for double clicks,
        /// drags and special cells.
        /// </summary>
        protected override void ProcessPreDownMouseEvent(IMouseActionInfo action)
        {
            IMouseEventInfo firstEvent = action.GetEventInfo(0);
            if (FtDebug.DEBUG)
            {
                debug.Debug(this.GetType().FullName + ".ProcessPreDownMouseEvent() entered");
            }

            int lastIndex = action.GetEventCount() - 1;

            IMouseEventInfo lastEvent = action.GetEventInfo(lastIndex);

            Point firstPoint = new Point(firstEvent.GetX(), firstEvent.GetY());

            MyOnMouseDown(firstPoint);

            if (hitInScrollBar)
                return;

            // The arguments are kept in clickArgs so the pre-up double-click path can reuse them
            // without hit-testing again.
            clickArgs = GetActionArgs(firstPoint);

            SetRecordCache(clickArgs, firstPoint);
            
            currentMethod = "click";
            preDownState = GetScriptCommandFlags();
            if (FtDebug.DEBUG)
                PrintArgs(clickArgs);
            if (FtDebug.DEBUG)
            {
                debug.Debug(this.GetType().FullName + ".ProcessPreDownMouseEvent() exited");
            }
            this.SetMethodSpecification(action, currentMethod, SetClickArgs(lastEvent.GetModifiers()), preDownState);

        }

        /// <summary>
        /// Records N-clicks, N-click drags and plain double clicks at the release; single clicks
        /// and single drags return without recording and are left to the pre-down and after-up
        /// stages.
        /// </summary>
        protected override void ProcessPreUpMouseEvent(IMouseActionInfo action)
        {
            if (FtDebug.DEBUG)
            {
                debug.Debug(this.GetType().FullName + ".ProcessPreUpMouseEvent() entered");                
            }
            if (hitInScrollBar)
                return;
            ArrayList args = null;

            int lastIndex = action.GetEventCount() - 1;
            IMouseEventInfo firstEvent = action.GetEventInfo(0);
            IMouseEventInfo lastEvent = action.GetEventInfo(lastIndex);
            int modifiers = lastEvent.GetModifiers();
            Point firstPoint = new Point(firstEvent.GetX(), firstEvent.GetY());
            Point lastPoint = new Point(lastEvent.GetX(), lastEvent.GetY());
            int clickCount = action.GetClickCount();

            // Example: a triple click, or a double click followed by a drag, goes to
            // SetMultiClickAction; a plain double click goes to the next branch.
            if (clickCount > 2 || action.IsDrag() && clickCount > 1)
            {
                debug.Verbose("Recording NClick or NClickDrag");
                args = this.SetMultiClickAction(action, clickCount, modifiers, action.IsDrag(), firstPoint, lastPoint);
            }
            else if (clickCount == 2 && !action.IsDrag())
            {
                // clickArgs normally comes from pre-down and is rebuilt from the press point only
                // when missing.
                if (clickArgs == null)
                    clickArgs = GetActionArgs(firstPoint);
                args = SetClickArgs(modifiers);
                currentMethod = "doubleClick";
            }
            else if (hitInCheckOrLinkOrComboCell != HitInsideCheckOrLinkOrComboCell.NONE && !action.IsDrag())
            {
                return;
            }
            else
            {
                return;
            }

            if (currentMethod != null)
            {
                if (FtDebug.DEBUG)
                    PrintArgs(args);
                this.SetMethodSpecification(action, currentMethod, args, preDownState);
            }


            if (FtDebug.DEBUG)
            {
                debug.Debug(this.GetType().FullName + ".ProcessPreUpMouseEvent() exited");
            }
        }

        /// <summary>
        /// Finalises drags and special-cell clicks after the release. For a single drag or a header
        /// double click it hit-tests the release to detect a resize or reorder. A reorder is
        /// recorded as a script comment instead of an action, a resize as drag with the List from
        /// GetSubitemForResize, any other drag through SetDrag, and a non-drag click in a check,
        /// link or combo cell as setState, click, doubleClick or nClick.
        /// </summary>
        protected void ProcessPostUpMouseEvent(IMouseActionInfo action)
        {
            if (FtDebug.DEBUG)
            {
                debug.Debug(this.GetType().FullName + ".ProcessPostUpMouseEvent() entered");
            }

            if (hitInScrollBar)
                return;
            

            int lastIndex = action.GetEventCount() - 1;
            ArrayList args = null;

            IMouseEventInfo firstEvent = action.GetEventInfo(0);
            IMouseEventInfo lastEvent = action.GetEventInfo(lastIndex);
            int modifiers = lastEvent.GetModifiers();
            Point firstPoint = new Point(firstEvent.GetX(), firstEvent.GetY());
            Point lastPoint = new Point(lastEvent.GetX(), lastEvent.GetY());
            int clickCount = action.GetClickCount();

            try
            {
                if ((action.IsDrag() && clickCount == 1)
                    || (action.GetClickCount() == 2 && 
                    (mouseDownInfo.Type == DataGridViewHitTestType.ColumnHeader 
                    || mouseDownInfo.Type == DataGridViewHitTestType.RowHeader 
                    || mouseDownInfo.Type == DataGridViewHitTestType.TopLeftHeader)))
                    MyOnMouseUp(lastPoint);
                    
                // MyOnMouseUp has just set the flags; they are read here in the same call.
                if ((action.IsDrag() && isOrderChanged) || isResizeHeader)
                {
                    if (FtDebug.DEBUG)
                    {
                        debug.Debug(" Came under (action.IsDrag() && this.isOrderChanged || this.isResizeHeader) ");
                    }

                    // With a flag set, GetActionArgs returns the resize List or the reorder
                    // headers instead of the subitem under the press.
                    clickArgs = GetActionArgs(firstPoint);
                    args = SetClickArgs(modifiers); //set modifiers
                    //if reordering is happening , dont record drag
                    if ( isOrderChanged )
                    {
                        MethodSpecification blockMethodSpec = MethodSpecification.Comment("Reordering of columns is not supported in 7.0 release");
                        action.SetActionMethodSpecification(blockMethodSpec);
                        return;
                    }
                    //if only resizing of header happens, record drag
                    else if (isResizeHeader)
                    {
                        args = new System.Collections.ArrayList(20);
                        args.AddRange(clickArgs);
                        currentMethod = "drag";
                    }
                }
                else if (action.GetClickCount() == 2
                    && isResizeHeader)
                {
                    args = new System.Collections.ArrayList(20);
                    args.AddRange(clickArgs);
                    currentMethod = "drag";
                }
                else if (action.IsDrag())
                {
                    if (FtDebug.DEBUG)
                    {
                        debug.Debug(" Came under (action.IsDrag() ");
                    }
                    args = SetDrag(action, modifiers, firstPoint, lastPoint);
                }
                else if (!action.IsDrag() && hitInCheckOrLinkOrComboCell != HitInsideCheckOrLinkOrComboCell.NONE)
                {
                    if (FtDebug.DEBUG)
                    {
                        debug.Debug(" Came under (!action.IsDrag() && hitInCheckOrLinkOrComboCell != HitInsideCheckOrLinkOrComboCell.NONE) ");
                    }

                    // GetActionArgsForCellSingleClick may set the method to setState, which this
                    // block then keeps; otherwise the click count picks click, doubleClick or
                    // nClick. For nClick the count goes first, then the modifiers when non-zero,
                    // then the click arguments.
                    clickArgs = GetActionArgsForCellSingleClick(firstPoint);
                    args = SetClickArgs(modifiers); //set modifiers
                    if (!currentMethod.Equals("setState"))
                    {
                        if (clickCount > 2)
                        {
                            currentMethod = "nClick";
                            debug.Verbose("Recording NClick inside check/combo/link cell");

                            if (modifiers != 0)
                            {
                                args.Insert(0, new MouseModifiers(modifiers));
                            }
                            args.Insert(0, clickCount);
                        }
                        else if (clickCount == 2)
                            currentMethod = "doubleClick";
                        else currentMethod = "click";
                    }
                }
                if (currentMethod != null)
                {
                    if (FtDebug.DEBUG)
                        PrintArgs(args);
                    this.SetMethodSpecification(action, currentMethod, args, preDownState);
                }
            }
            catch (Exception rte)
            {
                string s = rte.Message;
                throw;
            }

            if (FtDebug.DEBUG)
            {
                debug.Debug(this.GetType().FullName + ".ProcessPostUpMouseEvent() exit");
            }
        }
        private void PrintArgs(ArrayList args)
        {
            if (FtDebug.DEBUG)
            {
                for (int i = 0; i < args.Count; i++)
                    debug.Debug(string.Format("Args[{0}] = {1}", i, args[i]));
            }
        }
        private void CheckForResize()
        {
           if(mouseDownInfo.Type == DataGridViewHitTestType.ColumnHeader)
            { 
            
            }

        }
        /// <summary>
        /// Builds the source and target ColumnHeader arguments for a column move. The source keeps
        /// its Text name unless the Text carries an occurrence index above 0; then, and for
        /// untitled columns, it is named by its visible position before the move. The target is
        /// always the visible position after the move.
        /// </summary>
        private ArrayList GetActionArgsForReorder(DataGridViewReorderInfo dgreorderInfo)
        {
            ArrayList args = new System.Collections.ArrayList();
            Subitem sourceHeader = GetSubitemForColumn(dgreorderInfo.SourceColumnIndex);
            Subitem targetHeader;
            if (sourceHeader is Text)
            {
                Text textSubitem = (Text)sourceHeader;
                int headerIndex = textSubitem.GetIndex();
                if (headerIndex > 0)
                {
                    sourceHeader = new ColumnHeader(new Index(dgreorderInfo.SourceDisplayIndex));
                }
                else
                {
                    sourceHeader = new ColumnHeader(sourceHeader);
                }
            }
            else if (sourceHeader is Index)
            {
                sourceHeader = new ColumnHeader(new Index(dgreorderInfo.SourceDisplayIndex));
            }
            args.Add(sourceHeader);

            targetHeader = new ColumnHeader(new Index(dgreorderInfo.TargetDisplayIndex));
            if (targetHeader != null)
                args.Add(targetHeader);
            return args;
        }
        /// <summary>
        /// Picks the recorded subject: the resize List while a resize is pending, the reorder
        /// headers while a reorder is pending, else the subitem at the point; when no subitem is
        /// found the base arguments are used.
        /// </summary>
        override protected ArrayList GetActionArgs(Point point)
        {
            ArrayList args = new System.Collections.ArrayList();
            Subitem subitem = null;
            
                if (isResizeHeader)
                {
                    subitem = GetSubitemForResize(dgVwResizeInfo);
                }
                else if (isOrderChanged)
                {
                    return GetActionArgsForReorder(dgVwReorderInfo);
                }
                else
                {
                        subitem = GetSubitemAtPoint(point);
                }
            
            if (subitem != null)
            {
                args.Add(subitem);
                return args;
            }
            return base.GetActionArgs(point);

        }

        /// <summary>
        /// Builds arguments for a non-drag click in a check, link or combo cell. A press on the
        /// check box itself records setState with the state read now, after the release. A press on
        /// the link itself records click on the cell. Elsewhere in such a cell, or anywhere in a
        /// combo cell, it records click on the cell plus the press point's offset inside the cell.
        /// </summary>
        private ArrayList GetActionArgsForCellSingleClick(Point point)
        {
            ArrayList args = new System.Collections.ArrayList();
            Point relativePoint = Point.Empty;

            Subitem subitem = GetSubitemAtPoint(point);
            if (subitem != null && subitem is Cell)
            {
                // The cell is taken from the press hit test, which the subitem at the point is
                // expected to match.
                DataGridViewCell dgc = myTestObject.Rows[mouseDownInfo.RowIndex]
                                        .Cells[mouseDownInfo.ColumnIndex];
                if (dgc is DataGridViewCheckBoxCell
                    || dgc is DataGridViewLinkCell)
                {
                    if (hitInCheckOrLinkOrComboCell == HitInsideCheckOrLinkOrComboCell.INSIDE_CONTENT_BOUNDS)
                    {
                        if (dgc is DataGridViewCheckBoxCell)
                        {
                            // For performing setState, method sets as check or uncheck 
                            // depending upon cell checked state
                            switch (getCellCheckedState((DataGridViewCheckBoxCell)myTestObject.Rows[mouseDownInfo.RowIndex]
                                                        .Cells[mouseDownInfo.ColumnIndex]))
                            {
                                case CheckState.Checked:
                                    args.Add(Action.Check());
                                    break;
                                case CheckState.Unchecked:
                                    args.Add(Action.Uncheck());
                                    break;
                                case CheckState.Indeterminate:
                                    args.Add(Action.Undetermined());
                                    break;
                            }
                            currentMethod = "setState";
                            args.Add(subitem);
                            return args;
                        }
                        else if (dgc is DataGridViewLinkCell)
                        {
                            currentMethod = "click";
                            args.Add(subitem);
                            return args;
                        }
                    }
                    else
                    {
                        //Subitem for this Checkbox or link cell is its parent cell
                        currentMethod = "click";
                        args.Add(subitem);
                        Point screenPointToClient = myTestObject.PointToClient(point);
                        Rectangle rect = myTestObject.GetCellDisplayRectangle(dgc.ColumnIndex,
                            dgc.RowIndex, true);
                        // Example: a press converted to client (150, 62) in a cell whose displayed
                        // rectangle starts at (120, 50) records the offset (30, 12).
                        args.Add(new Point(screenPointToClient.X - rect.Left, screenPointToClient.Y - rect.Top));
                        return args;
                    }
                }
                else if (dgc is DataGridViewComboBoxCell)
                {
                    //since combo cell is not editable ,just single click on cell will do
                    currentMethod = "click";
                    args.Add(subitem);
                    Point screenPointToClient = myTestObject.PointToClient(point);
                    Rectangle rect = myTestObject.GetCellDisplayRectangle(dgc.ColumnIndex,
                        dgc.RowIndex, true);
                    args.Add(new Point(screenPointToClient.X - rect.Left, screenPointToClient.Y - rect.Top));
                    return args;
                }
            }
            return base.GetActionArgs(point);
        }
        /// <summary>
        /// The grid adds no data-driven commands for itself or its children.
        /// </summary>
        protected override void AddDataDrivableCommands(ProxyTestObject proxy, ArrayList commands, int includeChildren)
        {
        }

        #region New Methods
        /// <summary>
        /// setState is supported only with a Cell subitem; this overload and the range overload
        /// below throw.
        /// </summary>
        public virtual void SetState(Action action )
        {
            throw new UnsupportedMethodException(this.GetType().Name, "SetState(Action action)");
        }

        /// <summary>
        /// Finds a screen point on a cell's content for playback: the clipped content rectangle is
        /// used when visible, else the cell is scrolled into view and the point is looked for
        /// again. ScrollIntoView clears and measures the rectangle again as the whole cell, so the
        /// retry looks inside the cell rather than its content bounds. When still not visible it
        /// throws unless IsScrollSubitem accepts the info, in which case Point.Empty is returned.
        /// </summary>
        private Point GetContentBoundsCenterPointForCellSubitem(DataGridViewCell cellItem)
        {
            if(FtDebug.DEBUG)
            {
                debug.Debug(String.Format("Entered GetContentBoundsCenterPointForCellSubitem"+
                                " with subitem = {0}",cellItem));
            }
            Point pt = Point.Empty;
            Rectangle rect = GetCellItemRect(cellItem);
            CellSubitemInfo info = new CellSubitemInfo();
            info.SetSubitemRect(rect);
            info.SetNetControl(myTestObject);
            info.SetIndices(cellItem.ColumnIndex, cellItem.RowIndex);
            Rectangle visRect = GetClippedSubitemRect(info);
            
            if (visRect.Width != 0 && visRect.Height != 0)
            {
                pt = FindSubitemPoint(info, visRect);
            }
            else
            {
                visRect = ScrollIntoView(info);
                if (visRect.Width != 0 && visRect.Height != 0)
                {
                    pt = FindSubitemPoint(info, visRect);
                }
                else
                {
                    //Check scroll subitem
                    if(!IsScrollSubitem(info))
                        throw new UnableToPerformActionException("No point found for subobject");
                }
            }
            if (FtDebug.DEBUG)
            {
                debug.Debug(String.Format("Exit GetContentBoundsCenterPointForCellSubitem with point = {0}", pt));
            }
            return pt;
        }

        /// <summary>
        /// Reads the displayed state from EditedFormattedValue: a CheckState is used as is, bool
        /// true gives Checked and false Unchecked. Any other value type throws
        /// UnsupportedSubitemException.
        /// </summary>
        private CheckState getCellCheckedState(DataGridViewCheckBoxCell chkCell)
        {
            bool threeState = true;
            CheckState chkState = CheckState.Indeterminate;
            object o = chkCell.EditedFormattedValue;
            if (o is CheckState)
                chkState = (CheckState)o;
            else if (o is bool)
            {
                bool b=(bool)o;
                if (b == false)
                    chkState = CheckState.Unchecked;
                else if(b == threeState)
                    chkState = CheckState.Checked;
            }
            else
                throw new UnsupportedSubitemException(o.ToString());
            return chkState;
        }

        /// <summary >
        /// returns how cell need to be clicked to achieve the required state for the cell
        /// action could be check/uncheck/undetermined
        /// cell state is neccessarily the given cell which need to be altered(is cell state <tt>Indetermined</tt> or <tt>Checked</tt>)
        /// isThreeState boolean is true,if the cell checkstate type is Checked,Unchecked or Indetermined.
        /// if checkbox type is not tristatecheckbox, then neccessary clickCount is just 1 except when action is check and the given
        /// state itself is checked
        /// </summary>
        /// <returns>  
        /// 0 -- no click 
        /// 1 -- single click
        /// 2 -- double click </returns>
        private int GetClickCount(Action action,
                            CheckState chkState, bool threeState)
        {

            // For three-state cells the counts follow the click cycle Checked, Indeterminate,
            // Unchecked, back to Checked: Unchecked to Indeterminate takes two clicks, Checked to
            // Indeterminate one. A target equal to the current state leaves the count at 0.
            int nClickCount = 0;
            if (threeState)
            {
                switch (chkState)
                {
                    case CheckState.Checked:
                        if (action.IsUndetermined())
                        {
                            nClickCount = 1;
                        }
                        else if (action.IsUncheck())
                        {
                            nClickCount = 2;
                        }
                        break;
                    case CheckState.Indeterminate:
                        if (action.IsCheck())
                        {
                            nClickCount = 2;
                        }
                        else if (action.IsUncheck())
                        {
                            nClickCount = 1;
                        }
                        break;
                    case CheckState.Unchecked:
                        if (action.IsUndetermined())
                        {
                            nClickCount = 2;
                        }
                        else if (action.IsCheck())
                        {
                            nClickCount = 1;
                        }
                        break;
                }
            }
            else
            {
                if (action.IsCheck()
                    && chkState == CheckState.Checked
                    ||
                    action.IsUncheck()
                    && chkState == CheckState.Unchecked)
                    nClickCount = 0;
                else
                    nClickCount = 1;
            }

            return nClickCount;
        }


        /// <summary>
        /// Replays setState on a check-box cell: reads its current state, works out 0, 1 or 2
        /// clicks to reach the wanted state, and clicks or double-clicks a point on the check box.
        /// Actions other than check, uncheck or undetermined do nothing; a non-Cell subitem or a
        /// non-check-box cell throws.
        /// </summary>
        public virtual void SetState(Action action, Subitem item)
        {
            if (action.IsCheck()
                || action.IsUncheck()
                || action.IsUndetermined())
            {
                if (item is Cell)
                {
                    Cell cellSubitem = (Cell)item;
                    int columnIndex = -1;
                    int rowIndex = -1;
                    FindCellIndex(cellSubitem, ref columnIndex, ref rowIndex);
                    DataGridViewCell cell = myTestObject.Rows[rowIndex].Cells[columnIndex];
                    if (cell is DataGridViewCheckBoxCell)
                    {
                        DataGridViewCheckBoxCell chkCell = (DataGridViewCheckBoxCell)cell;
                        bool threeState = chkCell.ThreeState;
                        // A two-state cell has no indeterminate state, so asking for one throws
                        // before any click.
                        if (!threeState && action.IsUndetermined())
                        {
                            throw new UnsupportedActionException("Cannot Set Indetermined state as this is not ThreeState checkbox cell");
                        }
                        CheckState chkState = getCellCheckedState((DataGridViewCheckBoxCell)cell);
                        Point screenpoint = Point.Empty;
                        Rectangle rect = GetCellItemRect(chkCell);
                        int nClickCount = GetClickCount(action, chkState, threeState);

                        // The point is looked up even when no click is needed, so the cell may be
                        // scrolled into view in that case too.
                        screenpoint = GetContentBoundsCenterPointForCellSubitem(chkCell);
                        if (nClickCount == 1)
                        {
                            BaseChannelScreen.Click(MouseModifiers.Left(), screenpoint);
                        }
                        else if (nClickCount == 2)
                        {
                            BaseChannelScreen.DoubleClick(MouseModifiers.Left(), screenpoint);
                        }
                    }
                    else
                    {
                        throw new UnsupportedActionException("Cannot perform action on non check box cell type");
                    }
                }
                else
                {
                    throw new UnsupportedSubitemException(item);
                }
            }
        }

        public virtual void SetState(Action action, Subitem start, Subitem end)
        {
            throw new UnsupportedMethodException(this.GetType().Name, "SetState(Action action, Subitem start, Subitem end)");
        }

        #endregion

        /// <summary>
        /// Starts a gesture: resets the per-gesture fields, hit-tests the press and snapshots the
        /// sizes and display indexes that the release checks compare against. A cell press also
        /// snapshots neighbours on both axes, since a drag starting in a cell can move a column or
        /// a row border, and classifies check, link and combo cells.
        /// </summary>
        private void MyOnMouseDown(Point pt)
        {
            InitializeMembers();
            Point _pt = myTestObject.PointToClient(pt);
            mouseDownInfo = myTestObject.HitTest(_pt.X, _pt.Y);

            if (mouseDownInfo.Type == DataGridViewHitTestType.HorizontalScrollBar
                || mouseDownInfo.Type == DataGridViewHitTestType.VerticalScrollBar)
            {
                hitInScrollBar = true;
            }
            else if (mouseDownInfo.Type == DataGridViewHitTestType.ColumnHeader)
            {
                mouseDownprevColumnElementSize = GetPrevColumnElementSize();
                mouseDownColumnElementSize = ColumnHeaderSize(myTestObject.Columns[mouseDownInfo.ColumnIndex]);
                mouseDownColumnDisplayIndex = myTestObject.Columns[mouseDownInfo.ColumnIndex].DisplayIndex;
                mouseDownColumnDisplayIndexReal = getRealDisplayIndexForColumnIndex(mouseDownInfo.ColumnIndex);
                mouseDownprevTopLeftHeaderElementSize = (myTestObject.TopLeftHeaderCell.Size);
            }
            else if (mouseDownInfo.Type == DataGridViewHitTestType.TopLeftHeader)
            {
                mouseDownprevTopLeftHeaderElementSize = myTestObject.TopLeftHeaderCell.Size;
            }
            else if (mouseDownInfo.Type == DataGridViewHitTestType.RowHeader)
            {
                mouseDownprevRowElementSize = GetPrevRowElementSize();
                mouseDownRowElementSize = myTestObject.Rows[mouseDownInfo.RowIndex].HeaderCell.Size;
                mouseDownprevTopLeftHeaderElementSize = (myTestObject.TopLeftHeaderCell.Size);
            }
            else if (mouseDownInfo.Type == DataGridViewHitTestType.Cell)
            {
                mouseDownprevColumnElementSize = GetPrevColumnElementSize();
                mouseDownprevRowElementSize = GetPrevRowElementSize();
                mouseDownprevTopLeftHeaderElementSize = (myTestObject.TopLeftHeaderCell.Size);
                if (mouseDownInfo.ColumnIndex == -1)
                    mouseDownColumnElementSize = myTestObject.TopLeftHeaderCell.Size;
                else
                {
                    mouseDownColumnElementSize = ColumnHeaderSize(myTestObject.Columns[mouseDownInfo.ColumnIndex]);
                }
                if (mouseDownInfo.RowIndex == -1)
                    mouseDownRowElementSize = myTestObject.TopLeftHeaderCell.Size;
                else
                {
                    mouseDownRowElementSize = myTestObject.Rows[mouseDownInfo.RowIndex].HeaderCell.Size;
                }

                DataGridViewCell dgc = myTestObject.Rows[mouseDownInfo.RowIndex].
                                        Cells[mouseDownInfo.ColumnIndex];
                if (dgc is DataGridViewCheckBoxCell
                    || dgc is DataGridViewLinkCell)
                {
                    Rectangle cellItemRect = GetCellItemRect(dgc);
                    // GetCellItemRect gives client coordinates, so it is converted to screen
                    // before testing the screen point of the press.
                    if (myTestObject.RectangleToScreen(cellItemRect).Contains(pt))
                    {
                        hitInCheckOrLinkOrComboCell = HitInsideCheckOrLinkOrComboCell.INSIDE_CONTENT_BOUNDS;
                    }
                    else
                        hitInCheckOrLinkOrComboCell = HitInsideCheckOrLinkOrComboCell.INSIDE_CELL_BOUNDS;
                }
                else if (dgc is DataGridViewComboBoxCell)
                {
                    hitInCheckOrLinkOrComboCell = HitInsideCheckOrLinkOrComboCell.INSIDE_CELL_BOUNDS;
                }
            } 
        }

        /// <summary>
        /// Header size of the displayed, visible row before the pressed row, or of the top-left
        /// header when the pressed row is the first displayed one.
        /// </summary>
        private Size GetPrevRowElementSize()
        {
            Size prevSize = Size.Empty;

            int rowIndex = myTestObject.Rows.GetPreviousRow(mouseDownInfo.RowIndex, DataGridViewElementStates.Displayed | DataGridViewElementStates.Visible);
            if (rowIndex == -1)
                prevSize = myTestObject.TopLeftHeaderCell.Size;
            else
            {
                prevSize = myTestObject.Rows[rowIndex].HeaderCell.Size;
            }
            return prevSize;
        }


        /// <summary>
        /// Header size of the displayed, visible column before the pressed column in display order,
        /// or of the top-left header when there is none.
        /// </summary>
        private Size GetPrevColumnElementSize()
        {
            Size prevSize = Size.Empty;
            DataGridViewColumn dgColumn = GetPreviousColumn(
                        myTestObject.Columns[mouseDownInfo.ColumnIndex],
                        DataGridViewElementStates.Displayed | DataGridViewElementStates.Visible, 
                        DataGridViewElementStates.None);
            if (dgColumn == null)
                prevSize = myTestObject.TopLeftHeaderCell.Size;
            else
                prevSize = ColumnHeaderSize(dgColumn);
            return prevSize;
        }
        /// <summary>
        /// A column moved when its DisplayIndex differs between press and release. The move is
        /// recorded as visible positions, before from the press snapshot and after computed now.
        /// Example: the column at visible position 0 dropped after two visible columns is recorded
        /// as 0 to 2.
        /// </summary>
        private bool IsColumnReorder()
        {
            bool result = false;
            if(mouseDownColumnDisplayIndex == this.myTestObject.Columns[mouseDownInfo.ColumnIndex].DisplayIndex)
            {
                if(FtDebug.DEBUG)
                    debug.Debug("......No Reordering of Columns......");
                
            }
            else
            {
                int sourceColIndex = mouseDownInfo.ColumnIndex;
                int realDisplayIndex = getRealDisplayIndexForColumnIndex(mouseDownInfo.ColumnIndex);
                dgVwReorderInfo = new DataGridViewReorderInfo(mouseDownColumnDisplayIndexReal, realDisplayIndex,
                                myTestObject.Columns[mouseDownInfo.ColumnIndex].HeaderText, sourceColIndex);
                if(FtDebug.DEBUG)
                    debug.Debug(String.Format("......Column {0} reordered from display index ={1} to {2}......",
                    this.myTestObject.Columns[mouseDownInfo.ColumnIndex].HeaderText,mouseDownColumnDisplayIndexReal,
                    realDisplayIndex));
                result = true;
            }
            return result;
        }
        /// <summary>
        /// Detects which column border was dragged and fills dgVwResizeInfo with the new width.
        /// With the same column at press and release, a width change makes that column the resized
        /// one; otherwise the neighbour before it is checked against its width at the press. With
        /// different columns only the pressed column's width change counts. Returns false when
        /// either hit lies outside a column.
        /// </summary>
        private bool CheckForColumnResize()
        {
            if (mouseUpInfo.ColumnIndex == -1
                || mouseDownInfo.ColumnIndex == -1)
                return false;
            else
            {
                bool result = true;
                if (mouseUpInfo.ColumnIndex == mouseDownInfo.ColumnIndex)
                {
                    if (mouseDownColumnElementSize.Width == mouseUpColumnElementSize.Width)
                    {
                        Size prevSize = Size.Empty;
                        DataGridViewCell c = null;
                        // A column at display index 0 has the top-left header as its left
                        // neighbour.
                        if (myTestObject.Columns[mouseUpInfo.ColumnIndex].DisplayIndex == 0)
                        {
                            prevSize = myTestObject.TopLeftHeaderCell.Size;
                            c = myTestObject.TopLeftHeaderCell;
                        }
                        else
                        {
                            DataGridViewColumn column = GetPreviousColumn(
                                        myTestObject.Columns[mouseUpInfo.ColumnIndex],
                                        DataGridViewElementStates.Displayed | DataGridViewElementStates.Visible,
                                        DataGridViewElementStates.None);
                            prevSize = ColumnHeaderSize(column);
                            c = column.HeaderCell;
                        }
                        // Example: press and release on column 3 whose width stayed 80, while
                        // neighbour column 2 was 100 at the press and is 130 now, records
                        // ColumnHeader, RightEdge, 130, index 2.
                        if (prevSize.Width == mouseDownprevColumnElementSize.Width)
                        {
                            if(FtDebug.DEBUG)
                                debug.Debug("......No Resizing of Columns......");
                            result = false;
                        }
                        else
                        {
                            if(c.ColumnIndex == -1)
                            {
                                dgVwResizeInfo = new DataGridViewResizeInfo(DataGridViewResizeInfo.ResizeComponent.TopLeftHeader,
                                                DataGridViewResizeInfo.ResizeDirection.RightEdge,prevSize.Width,
                                                -1,"TopLeftHeaderCell");
                                if (FtDebug.DEBUG)
                                    debug.Debug(String.Format("......TopLeftHeader Cell resized from width ={0} to {1}......",
                                                mouseDownprevColumnElementSize.Width,
                                                prevSize.Width));
                            }
                            else
                            {
                                dgVwResizeInfo = new DataGridViewResizeInfo(DataGridViewResizeInfo.ResizeComponent.ColumnHeader,
                                                DataGridViewResizeInfo.ResizeDirection.RightEdge, prevSize.Width,
                                                c.ColumnIndex, myTestObject.Columns[c.ColumnIndex].HeaderText);
                                if (FtDebug.DEBUG)
                                    debug.Debug(String.Format("......Column {0} resized from width ={1} to {2}......",
                                                    myTestObject.Columns[c.ColumnIndex].HeaderText,
                                                    mouseDownprevColumnElementSize.Width,
                                                    prevSize.Width));
                            }
                        }
                    }
                    else
                    {
                        dgVwResizeInfo = new DataGridViewResizeInfo(DataGridViewResizeInfo.ResizeComponent.ColumnHeader,
                                            DataGridViewResizeInfo.ResizeDirection.RightEdge, mouseUpColumnElementSize.Width,
                                             mouseDownInfo.ColumnIndex, myTestObject.Columns[mouseDownInfo.ColumnIndex].HeaderText);
                        if (FtDebug.DEBUG)
                            debug.Debug(String.Format("......Column {0} resized from width ={1} to {2}......",
                                                    myTestObject.Columns[mouseDownInfo.ColumnIndex].HeaderText,
                                            mouseDownColumnElementSize.Width, mouseUpColumnElementSize.Width));
                    }
                }
                else
                {
                    if (FtDebug.DEBUG)
                        debug.Debug("......Column Index differs for MouseUp and MouseDownInfo......");
                    // The release column is ignored here; the pressed column's live width is
                    // compared with its width at the press.
                    if (mouseDownColumnElementSize.Width == ColumnHeaderSize(myTestObject.Columns[mouseDownInfo.ColumnIndex]).Width)
                    {
                        result = false;
                        if (FtDebug.DEBUG)
                            debug.Debug("......No Resizing of Columns......");
                    }
                    else
                    {
                        dgVwResizeInfo = new DataGridViewResizeInfo(DataGridViewResizeInfo.ResizeComponent.ColumnHeader, 
                                        DataGridViewResizeInfo.ResizeDirection.RightEdge,
                                        ColumnHeaderSize(myTestObject.Columns[mouseDownInfo.ColumnIndex]).Width,
                                        mouseDownInfo.ColumnIndex, myTestObject.Columns[mouseDownInfo.ColumnIndex].HeaderText);
                        if (FtDebug.DEBUG)
                            debug.Debug(String.Format("3......Column {0} resized from width ={1} to {2}......",
                                                        mouseDownInfo.ColumnIndex, mouseDownColumnElementSize.Width,
                                                        ColumnHeaderSize(myTestObject.Columns[mouseDownInfo.ColumnIndex]).Width));
                    }
                }
                return result;
            }
        }
        private bool IsRowReorder()
        {
            return false;
        }
        /// <summary>
        /// Row counterpart of CheckForColumnResize. It returns false when either hit test lies
        /// outside a row. When the hit row kept its height, the previous displayed and visible row,
        /// or the top-left header when none is, is compared against its mouse-down height.
        /// </summary>
        private bool CheckForRowResize()
        {
            if (mouseDownInfo.RowIndex == -1 ||  mouseUpInfo.RowIndex == -1)
                return false;
            else
            {
                bool result = true;
                if (mouseUpInfo.RowIndex == mouseDownInfo.RowIndex)
                {
                    if (mouseDownRowElementSize.Height == mouseUpRowElementSize.Height)
                    {
                        DataGridViewCell c = null;
                        if (mouseUpInfo.RowIndex == 0)
                        {
                            c = myTestObject.TopLeftHeaderCell;
                        }
                        else
                        {
                            // The neighbour is the previous displayed and visible row, or the
                            // top-left header when none is, as GetPrevRowElementSize took it at
                            // mouse-down.
                            int prevRow = myTestObject.Rows.GetPreviousRow(mouseUpInfo.RowIndex, DataGridViewElementStates.Displayed | DataGridViewElementStates.Visible);
                            c = prevRow == -1 ? (DataGridViewCell)myTestObject.TopLeftHeaderCell : myTestObject.Rows[prevRow].HeaderCell;
                        }
                        if (c.Size.Height == mouseDownprevRowElementSize.Height)
                        {
                            if (FtDebug.DEBUG)
                            {
                                debug.Debug("......No Resizing of Rows......");
                                debug.Debug(String.Format("Row{0}: mouseDownHeight={1},mouseUpHeight={2}", 
                                                mouseUpInfo.RowIndex, mouseDownRowElementSize.Height,mouseUpRowElementSize.Height));
                                debug.Debug(String.Format("Row{0}: mouseDownHeight={2},mouseUpHeight={1}",
                                                c.RowIndex, c.Size.Height, mouseDownprevRowElementSize.Height));
                            }
                            result = false;
                        }
                        else
                        {
                            if (c.RowIndex == -1)
                            {
                                dgVwResizeInfo = new DataGridViewResizeInfo(DataGridViewResizeInfo.ResizeComponent.TopLeftHeader,
                                                    DataGridViewResizeInfo.ResizeDirection.BottomEdge,
                                                    c.Size.Height, -1, "TopLeftHeaderCell");
                                if (FtDebug.DEBUG)
                                    debug.Debug(String.Format("......TopLeftHeader Cell resized from height ={0} to {1}......",
                                                    mouseDownprevRowElementSize.Height,c.Size.Height));
                            }
                            else
                            {
                                // The component name is the row index as text, such as "4", and is
                                // read only by ToString.
                                dgVwResizeInfo = new DataGridViewResizeInfo(DataGridViewResizeInfo.ResizeComponent.RowHeader,
                                                    DataGridViewResizeInfo.ResizeDirection.BottomEdge,
                                                    c.Size.Height, c.RowIndex , c.RowIndex.ToString());
                                if (FtDebug.DEBUG)
                                    debug.Debug(String.Format("1......Row {0} resized from height ={1} to {2}......",
                                              c.RowIndex,mouseDownprevRowElementSize.Height,c.Size.Height));
                            }
                        }
                    }
                    else
                    {
                        // The pressed row's own height changed, so it is the resized row; its
                        // release height is the recorded value, e.g. a height from 22 to 40
                        // records RowHeader, BottomEdge, 40.
                        dgVwResizeInfo = new DataGridViewResizeInfo(DataGridViewResizeInfo.ResizeComponent.RowHeader,
                                                    DataGridViewResizeInfo.ResizeDirection.BottomEdge,
                                                    mouseUpRowElementSize.Height, mouseDownInfo.RowIndex, mouseDownInfo.RowIndex.ToString());
                        if (FtDebug.DEBUG)
                            debug.Debug(String.Format("2......Row {0} resized from height ={1} to {2}......",mouseDownInfo.RowIndex, 
                                mouseDownRowElementSize.Height,mouseUpRowElementSize.Height));
                    }
                }
                else
                {
                    if (FtDebug.DEBUG)
                        debug.Debug("......Row Index differs for MouseUp and MouseDownInfo......");
                    // With different rows at press and release, only the pressed row's live height
                    // is compared with its height at the press.
                    if (mouseDownRowElementSize.Height == myTestObject.Rows[mouseDownInfo.RowIndex].
                                                HeaderCell.Size.Height)
                    {
                        result = false;
                        if (FtDebug.DEBUG)
                            debug.Debug("......No Resizing of Rows......");
                    }
                    else
                    {
                        dgVwResizeInfo = new DataGridViewResizeInfo(DataGridViewResizeInfo.ResizeComponent.RowHeader,
                                            DataGridViewResizeInfo.ResizeDirection.BottomEdge,
                                            myTestObject.Rows[mouseDownInfo.RowIndex].HeaderCell.Size.Height,
                                            mouseDownInfo.RowIndex, mouseDownInfo.RowIndex.ToString());
                        if (FtDebug.DEBUG)
                            debug.Debug(String.Format("3......Row {0} resized from height ={1} to {2}......",mouseDownInfo.RowIndex, 
                                mouseDownRowElementSize.Height,
                                myTestObject.Rows[mouseDownInfo.RowIndex].HeaderCell.Size.Height));
                    }
                }
                return result;
            }
        }
        /// <summary>
        /// Compares the top-left header's live size with its size at the press. Width is checked
        /// first, so when both changed only the width is recorded, as a RightEdge resize.
        /// </summary>
        private bool CheckForTopLeftHeaderResize()
        {
            bool result = true;
            if (mouseDownprevTopLeftHeaderElementSize.Width != myTestObject.TopLeftHeaderCell.Size.Width)
            {
                dgVwResizeInfo = new DataGridViewResizeInfo(DataGridViewResizeInfo.ResizeComponent.TopLeftHeader,
                                    DataGridViewResizeInfo.ResizeDirection.RightEdge,
                                    myTestObject.TopLeftHeaderCell.Size.Width, -1, "TopLeftHeaderCell");
                if (FtDebug.DEBUG)
                    debug.Debug(String.Format("......TopLeftHeader Cell resized from width ={0} to {1}......",
                                                    mouseDownprevTopLeftHeaderElementSize.Width,
                                                myTestObject.TopLeftHeaderCell.Size.Width));
            }
            else if (mouseDownprevTopLeftHeaderElementSize.Height != myTestObject.TopLeftHeaderCell.Size.Height)
            {
                dgVwResizeInfo = new DataGridViewResizeInfo(DataGridViewResizeInfo.ResizeComponent.TopLeftHeader,
                                    DataGridViewResizeInfo.ResizeDirection.BottomEdge,
                                    myTestObject.TopLeftHeaderCell.Size.Height, -1, "TopLeftHeaderCell");
                if (FtDebug.DEBUG)
                    debug.Debug(String.Format("......TopLeftHeader Cell resized from height ={0} to {1}......",
                                                    mouseDownprevTopLeftHeaderElementSize.Height,
                                                    myTestObject.TopLeftHeaderCell.Size.Height));
            }
            else
            {
                if (FtDebug.DEBUG) 
                    debug.Debug("......No Resizing of TopLeftHeaderCell......");
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Resets the per-gesture fields at each press so values from the previous gesture cannot
        /// reach this gesture's checks.
        /// </summary>
        private void InitializeMembers()
        {
            this.currentMethod = null;
            this.mouseDownInfo = null;
            this.mouseUpInfo = null;
            this.dgVwReorderInfo = null;
            this.dgVwResizeInfo = null;
            this.isOrderChanged = false;
            this.isResizeHeader = false;
            this.hitInScrollBar = false;
            mouseDownprevColumnElementSize = Size.Empty;
            mouseDownprevRowElementSize = Size.Empty;
            mouseDownprevTopLeftHeaderElementSize = Size.Empty;
            mouseDownColumnElementSize = Size.Empty;
            mouseDownRowElementSize = Size.Empty;
            mouseUpColumnElementSize = Size.Empty;
            mouseUpRowElementSize = Size.Empty;
            this.hitInCheckOrLinkOrComboCell = HitInsideCheckOrLinkOrComboCell.NONE;
            mouseDownColumnDisplayIndex = -1;
        }
        /// <summary>
        /// Ends a gesture: hit-tests the release and decides whether it was a column reorder or a
        /// header resize, setting isOrderChanged, isResizeHeader and the matching info. A press
        /// outside cells and headers leaves both flags false.
        /// </summary>
        private void MyOnMouseUp(Point pt)
        {
            Point _pt = myTestObject.PointToClient(pt);
            mouseUpInfo = myTestObject.HitTest(_pt.X, _pt.Y);
            if(FtDebug.DEBUG)
            {
                debug.Debug(String.Format("......Mouse Down Info :{0}......",mouseDownInfo));
                debug.Debug(String.Format("......Mouse Up Info :{0}......",mouseUpInfo));
            }
            if (mouseDownInfo.Type != DataGridViewHitTestType.Cell
                && mouseDownInfo.Type != DataGridViewHitTestType.ColumnHeader
                && mouseDownInfo.Type != DataGridViewHitTestType.RowHeader
                && mouseDownInfo.Type != DataGridViewHitTestType.TopLeftHeader)
            {
                if (FtDebug.DEBUG)
                    debug.Debug(String.Format("......isOrderedChange = {0}, isResizeHeader = {1}......",this.isOrderChanged,this.isResizeHeader));
                return;

            }
            // A reorder is checked only when both press and release are on column headers; a
            // detected reorder skips every resize check below.
            if(mouseDownInfo.Type == DataGridViewHitTestType.ColumnHeader
                && mouseUpInfo.Type == DataGridViewHitTestType.ColumnHeader)
            {
                this.isOrderChanged = IsColumnReorder();
            }
            if(!this.isOrderChanged)
            {
                if(mouseUpInfo.ColumnIndex == -1)
                    mouseUpColumnElementSize = myTestObject.TopLeftHeaderCell.Size;
                else
                {
                    mouseUpColumnElementSize = ColumnHeaderSize(myTestObject.Columns[mouseUpInfo.ColumnIndex]);
                }

                if(mouseUpInfo.RowIndex == -1)    
                    mouseUpRowElementSize = myTestObject.TopLeftHeaderCell.Size;
                else
                {
                    mouseUpRowElementSize = myTestObject.Rows[mouseUpInfo.RowIndex].HeaderCell.Size;
                }

                // Checked first: the top-left header shares its width with the row-header column
                // and its height with the column-header band, so resizing either band is recorded
                // against the top-left header.
                isResizeHeader = CheckForTopLeftHeaderResize();
                if (!isResizeHeader)
                {
                    // Same hit type at press and release: dispatch on it. A cell-to-cell drag may
                    // have moved either kind of border, so columns are tried first and rows
                    // second.
                    if (mouseDownInfo.Type == mouseUpInfo.Type)
                    {
                        switch (mouseUpInfo.Type)
                        {
                            case DataGridViewHitTestType.ColumnHeader:
                                this.isResizeHeader = CheckForColumnResize();
                                break;
                            case DataGridViewHitTestType.RowHeader:
                                this.isResizeHeader = CheckForRowResize();
                                break;
                            case DataGridViewHitTestType.TopLeftHeader:
                                this.isResizeHeader = CheckForTopLeftHeaderResize();
                                break;
                            case DataGridViewHitTestType.Cell:
                                this.isResizeHeader = CheckForColumnResize();
                                if (!isResizeHeader)
                                    this.isResizeHeader = CheckForRowResize();
                                break;
                        }
                    }
                    else if (mouseDownInfo.Type == DataGridViewHitTestType.TopLeftHeader)
                    {
                        this.isResizeHeader = CheckForTopLeftHeaderResize();
                    }
                    else if (mouseDownInfo.ColumnIndex == mouseUpInfo.ColumnIndex
                        && mouseDownInfo.RowIndex == mouseUpInfo.RowIndex)
                    {
                        if(FtDebug.DEBUG)
                            debug.Debug("......Resizing of both can happen......");
                        this.isResizeHeader = CheckForColumnResize();
                        if (!isResizeHeader)
                        {
                            this.isResizeHeader = CheckForRowResize();
                        }
                    }
                    else if (mouseDownInfo.ColumnIndex == mouseUpInfo.ColumnIndex)
                    {
                        if (FtDebug.DEBUG)
                            debug.Debug("......Resizing of only Column can happen......");
                        this.isResizeHeader = CheckForColumnResize();
                    }
                    else if (mouseDownInfo.RowIndex == mouseUpInfo.RowIndex)
                    {
                        if (FtDebug.DEBUG)
                            debug.Debug("......Resizing of only Row can happen......");
                        this.isResizeHeader = CheckForRowResize();
                    }
                    else
                    {
                        if (FtDebug.DEBUG)
                            debug.Debug("......No Resizing or Reordering,Simple Drag can happen......");
                    }
                }
            }

            if(FtDebug.DEBUG)
                debug.Debug(String.Format("......isOrderedChange = {0}, isResizeHeader = {1}......",this.isOrderChanged,this.isResizeHeader));
        }


        // The size of a column's header cell (Mono's HeaderCell.Size keeps the size the column
        // had first).
        private Size ColumnHeaderSize(DataGridViewColumn column)
        {
            // Width comes from the column and height from the shared header band: a column 80 wide
            // with headers 23 high gives 80 by 23.
            return new Size(column.Width, myTestObject.ColumnHeadersHeight);
        }

        // The column collection's GetColumnCount, GetFirstColumn, GetNextColumn and
        // GetPreviousColumn, which Mono leaves unimplemented (they give 0 and null): columns in
        // display order whose states hold all of include and none of exclude. Mono's State keeps
        // Visible for a hidden column, so Visible is read from the column itself.
        private bool HasStates(DataGridViewColumn column, DataGridViewElementStates include, DataGridViewElementStates exclude)
        {
            // Example: a hidden column whose State still holds Visible loses that flag here, and a
            // column scrolled fully out of view gets no Displayed flag because its displayed
            // rectangle has zero width.
            DataGridViewElementStates states = column.Visible ? column.State : column.State & ~DataGridViewElementStates.Visible;
            if (myTestObject.GetColumnDisplayRectangle(column.Index, true).Width > 0)
                states |= DataGridViewElementStates.Displayed;
            // Every include flag must be present and no exclude flag may be; None as include
            // always passes.
            return (states & include) == include && (states & exclude) == 0;
        }

        private int GetColumnCount(DataGridViewElementStates include)
        {
            int count = 0;
            foreach (DataGridViewColumn column in myTestObject.Columns)
                if (HasStates(column, include, DataGridViewElementStates.None))
                    count++;
            return count;
        }

        private DataGridViewColumn GetFirstColumn(DataGridViewElementStates include)
        {
            return GetNextColumn(-1, include, DataGridViewElementStates.None);
        }

        private DataGridViewColumn GetNextColumn(DataGridViewColumn column, DataGridViewElementStates include, DataGridViewElementStates exclude)
        {
            return GetNextColumn(column.DisplayIndex, include, exclude);
        }

        /// <summary>
        /// Linear scan for the smallest DisplayIndex above the given one among matching columns; -1
        /// starts from the beginning. Example: matching display indexes 0, 2 and 5 with a start of
        /// 2 give the column at 5. Returns null when none follows.
        /// </summary>
        private DataGridViewColumn GetNextColumn(int displayIndex, DataGridViewElementStates include, DataGridViewElementStates exclude)
        {
            DataGridViewColumn next = null;
            foreach (DataGridViewColumn column in myTestObject.Columns)
                if (column.DisplayIndex > displayIndex && HasStates(column, include, exclude) && (next == null || column.DisplayIndex < next.DisplayIndex))
                    next = column;
            return next;
        }

        /// <summary>
        /// Linear scan for the largest DisplayIndex below the given column's among matching
        /// columns; returns null when none precedes it.
        /// </summary>
        private DataGridViewColumn GetPreviousColumn(DataGridViewColumn column, DataGridViewElementStates include, DataGridViewElementStates exclude)
        {
            DataGridViewColumn previous = null;
            foreach (DataGridViewColumn other in myTestObject.Columns)
                if (other.DisplayIndex < column.DisplayIndex && HasStates(other, include, exclude) && (previous == null || other.DisplayIndex > previous.DisplayIndex))
                    previous = other;
            return previous;
        }

        private Subitem GetScrollbarSubitem(Point screenPoint, bool bHorizontal)
        {
            Subitem result = null;
            for(int i=0;i<myTestObject.Controls.Count;i++)
            {
                if (bHorizontal)
                {
                    if (myTestObject.Controls[i] is HScrollBar)
                    {
                        HScrollBar bar = (HScrollBar)myTestObject.Controls[i];
                        result = new  Position(bar.Value);
                        break;
                    }
                }
                else
                {
                    if (myTestObject.Controls[i] is VScrollBar)
                    {
                        VScrollBar bar = (VScrollBar)myTestObject.Controls[i];
                        result = new  Position(bar.Value);
                        break;
                    }
                }
            }
            return result;
        }
    }
}
