/*
 * Proxies a DataWindow control for recording and playback, turning screen points into subitems and
 * subitems back into rectangles. While recording, GetSubitemAtPoint asks the wrapped control which
 * band and graphic object lie under the mouse, and maps them to a header, a cell or a scroll-bar
 * location; ProcessPreDownMouseEvent stores the result as the click arguments. During playback
 * FindSubitem builds each subitem's rectangle from Describe queries in DataWindow units. It
 * subtracts the horizontal scroll position and converts the result to pixels. ScrollIntoView first
 * scrolls the needed row or column into sight. Test data is taken by saving the control as
 * tab-separated text to a temporary file and reading it back.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Security.Permissions;
using System.Text;

using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;
using Rational.Test.Ft;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Domain.Pdf;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using System.IO;

using Point = System.Drawing.Point;

namespace Rational.Test.Ft.Domain.Net.PB
{
    [ThreadingModel(ThreadingModel.AVOID_RECORD_PLAYBACK)]
    public class DataWindowControlProxy : ControlWithSubobjectsProxy
    {
        // Data members --------------------------------------------------------------

        private DataWindowWrapper myTestObject;

        /// <summary>
        /// Selects which DataWindow attribute the private Describe method reads; Detail_Width has
        /// no case there and yields null.
        /// </summary>
        public enum DWObject
        {
            Detail_Height,
            Detail_Width,
            Header_Height,
            Horizontal_Scroll_Position
        }

        private FtDebug debug = new FtDebug("DataWindow");
        private readonly string TESTDATA_ALL_DATA_DESCRIPTION = Rational.Test.Ft.Util.Message.Fmt("pb.dotnet.datawindow.datavp_alldata");
        private readonly string TESTDATA_CURRENT_ROW_DESCRIPTION = Rational.Test.Ft.Util.Message.Fmt("pb.dotnet.datawindow.datavp_currentrow");
        /// <summary>
        /// Keys shared by GetTestDataTypes and the switch in GetTestData, so both must use the same
        /// strings.
        /// </summary>
        const string TESTDATA_ALL_DATA = "alldata";
        const string TESTDATA_CURRENT_ROW = "currentrow";

        #region ProxyTestObject
        private ArrayList DataWindowData = null;
        public DataWindowControlProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
            : base(domain, channel, theTestObject)
        {
            // The wrapper is built from the same object that the base class keeps as
            // theTestObject, so both refer to one control.
            myTestObject = new DataWindowWrapper(theTestObject);
        }

        public override bool ShouldBeMapped()
        {
            return true;
        }
        #endregion

        #region Description & Role
        /// <summary>
        /// Prefers the control's text, then its Name; the base description is used only when both
        /// are missing or the Name is null.
        /// </summary>
        public override string GetDescriptiveName()
        {
            string name = myTestObject.GetText();

            // If GetText() returns null or an empty string, use our own name
            if (name == null || name.Length == 0)
            {
                name = ((Control)theTestObject).Name;
            }


            if (name == null)
            {
                return base.GetDescriptiveName();
            }
            else
            {
                // The chosen text is passed with 128 to ProxyUtilities.GetIdentifier to form the
                // recorded name.
                return ProxyUtilities.GetIdentifier(name, 128);
            }
        }

        public override String GetRole()
        {
            return "Net";
        }

        #endregion

        #region Mouse Events

        /// <summary>
        /// Records a single click. The point comes from the first event and the modifier keys from
        /// the last, so keys pressed during the action are still captured.
        /// </summary>
        protected override void ProcessPreDownMouseEvent(IMouseActionInfo action)
        {
            IMouseEventInfo eventInfo = action.GetEventInfo(0);
            int eventCount = action.GetEventCount() - 1;
            IMouseEventInfo lastEventInfo = action.GetEventInfo(eventCount);
            Point point = new Point(eventInfo.GetX(), eventInfo.GetY());

            // clickArgs and the record cache are set before the method specification, so that the
            // specification refers to the subitem found at this point.
            clickArgs = GetActionArgs(point);
            SetRecordCache(clickArgs, point);

            currentMethod = "click";

            preDownState = GetScriptCommandFlags();
            SetMethodSpecification(action, currentMethod, base.SetClickArgs(lastEventInfo.GetModifiers()), preDownState);
        }

        /// <summary>
        /// Returns the subitem under the point, followed by an offset inside it when it is an
        /// editable-column cell, or only the client point when no subitem is found. For example, a
        /// miss at screen (500, 300) on a control whose client origin sits at screen (400, 200)
        /// records (100, 100).
        /// </summary>
        protected override ArrayList GetActionArgs(Point point)
        {
            ArrayList PlaybackArgs = new ArrayList();
            Point pointWrtTarget;
            pointWrtTarget = new Point();

            Subitem currentSubitem = GetSubitemAtPoint(point);
            if (currentSubitem != null)
            {
                PlaybackArgs.Add(currentSubitem);

                if (currentSubitem is Cell)
                {
                    pointWrtTarget = getPointWrtCell(point);
                    // getPointWrtCell gives Point.Empty for objects that are not editable columns,
                    // so no offset is added for those.
                    if (!(pointWrtTarget.IsEmpty))
                    {
                        PlaybackArgs.Add(new Point(pointWrtTarget.X, pointWrtTarget.Y));
                    }
                }
            }
            else
            {
                Point ptInClient = ((Control)theTestObject).PointToClient(point);
                PlaybackArgs.Add(new Point(ptInClient.X, ptInClient.Y));
            }
            return PlaybackArgs;
        }

        /// <summary>
        /// currentMethod is cleared first so that event states with no match here leave no method
        /// from an earlier action.
        /// </summary>
        public override void ProcessMouseEvent(IMouseActionInfo action)
        {
            if (FtDebug.DEBUG)
                debug.Verbose("Process Mouse Event: event=" + action.GetEventState(), new object[0]);
            currentMethod = null;

            switch (action.GetEventState())
            {
                // In state 1 only a single click is handled; it is recorded at once and the method
                // returns.
                case 1:
                    if (action.GetClickCount() == 1)
                    {
                        ProcessPreDownMouseEvent(action);
                        return;
                    }
                    break;

                case 2:
                    // A plain single click in state 2 is skipped because state 1 already recorded
                    // it, while drags and multiple clicks go on to ProcessPreUpMouseEvent.
                    if (action.GetClickCount() == 1 && !action.IsDrag())
                    {
                        break;
                    }
                    ProcessPreUpMouseEvent(action);
                    break;

                case 8:
                    ProcessHoverMouseEvent(action);
                    break;
            }
        }

        #endregion

        #region Children
        /// <summary>
        /// Queries the DataWindow attributes and its processing state, ignoring any failure of the
        /// second query, and then returns only the base class properties.
        /// </summary>
        public override Hashtable GetProperties()
        {
            string[] attributes = myTestObject.Describe("DataWindow.Attributes").Split('\t');

            try
            {
                myTestObject.Describe("DataWindow.processing");
            }
            catch (Exception e)
            {
                string m = e.Message;
            }

            return base.GetProperties();
        }

        /// <summary>
        /// Fetches and stores subitem info for Header band.
        /// </summary>
        /// <param name="header">Header subitem.</param>
        /// <returns>SubitemInfo</returns>
        private SubitemInfo findSubitemForHeader(Header header)
        {
            // The header must hold a Name; any other subitem inside it raises an exception with a
            // localized message.
            DataWindowSubitemInfo sInfo = new DataWindowSubitemInfo();
            Subitem headerName = header.GetHeader();
            Name headerBand = new Name("");
            if (headerName is Name)
                headerBand = (Name)header.GetHeader();
            else
                throw new Exception(Rational.Test.Ft.Util.Message.Fmt("pb.dotnet.datawindow.headernotname.exception"));

            // A name unknown to the DataWindow throws SubitemNotFoundException, so no rectangle is
            // built for it.
            dwObjectWrapper dwObj = myTestObject.Get_dwObject(headerBand.GetName());
            if (dwObj == null)
                throw new SubitemNotFoundException(header);
            // The header rectangle comes from the object's x, y, width and height, shifted by the
            // horizontal scroll position as the cells are, then is converted to pixels.
            Rectangle cellRect = GetCellRect(dwObj.Name);
            cellRect.X -= int.Parse(Describe(DWObject.Horizontal_Scroll_Position));
            Rectangle rect = ConverRectFromUnitToPixel(cellRect);

            sInfo.SetSubitemRect(rect);
            sInfo.SetNetControl((Control)theTestObject);
            sInfo.SetSubitem(header);
            return sInfo;
        }

        /// <summary>
        /// Builds the client rectangle of one scroll-bar part. The vertical flag is set for any
        /// vertical location, and every other scroll location uses the horizontal bar. The track
        /// areas between an arrow and the thumb are derived from the two rectangles. For example, a
        /// thumb ending at Y 60 and a bottom arrow starting at Y 100 give a scroll-down area 40
        /// pixels high.
        /// </summary>
        private SubitemInfo findSubitemforScrollBar(Location loc)
        {
            DataWindowSubitemInfo sInfo = new DataWindowSubitemInfo();
            bool vertical = (loc.IsScrollDown() ||
                 loc.IsScrollDownButton() ||
                 loc.IsScrollUp() ||
                 loc.IsScrollUpButton() ||
                 loc.IsVerticalScrollElevator());

            NCScrollBar scrollbar = new NCScrollBar((Control)theTestObject, vertical);

            // Scroll-bar parts lie outside the client area, so the info is marked as not a client
            // subitem.
            sInfo.SetClientSubitem(false);

            // Stays all zero when the location matches none of the branches, and GetSubitemRect
            // then refuses it.
            Rectangle rectContainingNCSubitem = new Rectangle(0, 0, 0, 0);

            if (loc.IsScrollDownButton())//<Down Button>
            {
                rectContainingNCSubitem = scrollbar.BottomArrow;
            }
            else if (loc.IsScrollUpButton()) //<Up Button>
            {
                rectContainingNCSubitem = scrollbar.TopArrow;
            }
            else if (loc.IsVerticalScrollElevator()) //VerticalScrollElevator
            {
                rectContainingNCSubitem = scrollbar.Thumb;
            }
            else if (loc.IsScrollDown()) //Down
            {
                Rectangle bottomArrow = scrollbar.BottomArrow;
                Rectangle thumb = scrollbar.Thumb;
                rectContainingNCSubitem =
                    new Rectangle(bottomArrow.Left, thumb.Bottom, bottomArrow.Width, bottomArrow.Top - thumb.Bottom);
            }
            else if (loc.IsScrollUp()) //SCROLL_UP
            {
                Rectangle topArrow = scrollbar.TopArrow;
                Rectangle thumb = scrollbar.Thumb;
                rectContainingNCSubitem =
                    new Rectangle(topArrow.Left, topArrow.Bottom, topArrow.Width, thumb.Top - topArrow.Bottom);
            }
            else if (loc.IsScrollRightButton()) //<Right Button>
            {
                rectContainingNCSubitem = scrollbar.RightArrow;
            }
            else if (loc.IsScrollLeftButton()) //<Left Button>
            {
                rectContainingNCSubitem = scrollbar.LeftArrow;
            }
            else if (loc.IsHorizontalScrollElevator()) //<Left Elevator>
            {
                rectContainingNCSubitem = scrollbar.Thumb;
            }
            else if (loc.IsScrollRight()) //Right
            {
                Rectangle rightArrow = scrollbar.RightArrow;
                Rectangle thumb = scrollbar.Thumb;
                rectContainingNCSubitem =
                    new Rectangle(thumb.Right, rightArrow.Top, rightArrow.Left - thumb.Right, rightArrow.Height);
            }
            else if (loc.IsScrollLeft()) //Left
            {
                Rectangle leftArrow = scrollbar.LeftArrow;
                Rectangle thumb = scrollbar.Thumb;
                rectContainingNCSubitem =
                    new Rectangle(leftArrow.Right, leftArrow.Top, thumb.Left - leftArrow.Right, leftArrow.Height);
            }

            // Set sub item rect

            Rectangle rect = ((Control)theTestObject).RectangleToClient(rectContainingNCSubitem);

            sInfo.SetSubitemRect(rect);
            sInfo.SetNetControl((Control)theTestObject);
            sInfo.SetSubitem(loc);
            return sInfo;
        }
        /// <summary>
        /// Converts position and size from DataWindow units to pixels, using the X axis for X and
        /// Width and the Y axis for Y and Height, since the two axes may scale differently.
        /// </summary>
        private Rectangle ConverRectFromUnitToPixel(Rectangle unitRect)
        {
            Rectangle tempPixelRect = new Rectangle();
            tempPixelRect.X = UtilityWrapper.UnitsToPixels(unitRect.X, Axis.X);
            tempPixelRect.Y = UtilityWrapper.UnitsToPixels(unitRect.Y, Axis.Y);
            tempPixelRect.Width = UtilityWrapper.UnitsToPixels(unitRect.Width, Axis.X);
            tempPixelRect.Height = UtilityWrapper.UnitsToPixels(unitRect.Height, Axis.Y);
            return tempPixelRect;
        }

        /**
	 * @pre subitemInfo != null
	 * @post $none
	 * @exception Exception if the rectangle for the subitem has not been computed when the method is called.
	 **/
        public override Rectangle GetSubitemRect(SubitemInfo subitemInfo)
        {
            // Rectangle.IsEmpty is true only when X, Y, Width and Height are all zero, so only an
            // unset rectangle is rejected.
            if (!(subitemInfo.GetSubitemRect().IsEmpty))
            {
                return subitemInfo.GetSubitemRect();
            }
            else
            {
                throw new Exception(Rational.Test.Ft.Util.Message.Fmt("pb.dotnet.datawindow.norectangle.exception"));
            }
        }

        /**
         * Sets the scroll position if required and finds the visible screen rectangle of the specified invisible subitem.
         * @param info - Information about the subitem.
         * @return Rectangle
         **/
        public override Rectangle ScrollIntoView(SubitemInfo info)
        {
            // Only infos created by this proxy carry the subitem, so any other SubitemInfo type
            // throws.
            DataWindowSubitemInfo subitemInfo = new DataWindowSubitemInfo();
            if (info is DataWindowSubitemInfo)
                subitemInfo = (DataWindowSubitemInfo)info;
            else
                throw new Exception(Rational.Test.Ft.Util.Message.Fmt("pb.dotnet.datawindow.subitemtype.exception"));

            Subitem sw = subitemInfo.GetSubitem();

            Rectangle rectan = Rectangle.Empty;
            // A header is scrolled sideways to its left edge. Otherwise only cells are accepted
            // here; a scroll location stored in the info makes this cast throw.
            if (sw is Header)
            {
                // Sets the horizontal scroll position to the header's X in DataWindow units,
                // bringing its left edge to the view's left edge, and then recomputes the
                // rectangle with the new scroll.
                myTestObject.Modify("DataWindow.HorizontalScrollPosition = " + GetCellRect(((Name)((Header)sw).GetHeader()).GetName()).X);
                return GetClippedSubitemRect(FindSubitem(sw));
            }
            Cell subItem = (Cell)sw;
            int cellRow = subItem.GetRow().GetIndex().GetIndex();
            int firstRowOnPage = myTestObject.FirstRowOnPage;
            int lastRowOnPage = myTestObject.LastRowOnPage;
            // Scrolls only when the row lies outside the rows currently shown, so a visible row
            // keeps the current vertical position.
            if (cellRow < firstRowOnPage || cellRow > lastRowOnPage)
            {
                myTestObject.ScrollToRow(cellRow);
            }
            // FindSubitem also moves the horizontal scroll when the cell's column is not wholly
            // visible, so the rectangle is computed after both scrolls.
            rectan = GetClippedSubitemRect(FindSubitem(subItem));

            return rectan;
        }

        /**
         * @pre subitem != null
         * @post $none
         **/
        protected override SubitemInfo FindSubitem(Subitem subitem)
        {
            // Dispatches on the subitem type. Headers, cells and scroll locations get a
            // DataWindowSubitemInfo; other locations throw; every other type goes to the base
            // class.
            SubitemInfo info = null;
            if (subitem is Header)
            {
                //Handle Header
                info = findSubitemForHeader((Header)subitem);
            }
            else if (subitem is Cell)
            {
                //Handle Cell
                info = findSubitemForCell((Cell)subitem);
            }
            else if (subitem is Location)
            {
                Location location = (Location)subitem;
                if (location.IsScrollLocation())
                {
                    info = findSubitemforScrollBar(location);
                }
                else
                {
                    throw new Exception(Rational.Test.Ft.Util.Message.Fmt("pb.dotnet.datawindow.locationnotscroll.exception"));
                }
            }
            else
            {
                return base.FindSubitem(subitem);
            }

            if (FtDebug.DEBUG)
                debug.Debug(string.Format("FindSubitem called for subitem = {0},return value = {1}", subitem, info.GetSubitemRect()));
            return info;
        }

        public override object GetChildAtPoint(Point pt)
        {
            // Finds the native window under the screen point and compares it with the control's
            // own handle before falling back to the base lookup.
            IntPtr hWnd = Win32Layer.WindowFromPoint(new Rational.Test.Ft.Sys.Graphical.Point() { x = pt.X, y = pt.Y });
            if (hWnd != ((Control)theTestObject).Handle)
            {
                new Win32DescribedObject((long)hWnd);
            }
            return base.GetChildAtPoint(pt);
        }

        /// <summary>
        /// Wraps each native child window of the control in a Win32DescribedObject. Returns null,
        /// not an empty array, when there are no children.
        /// </summary>
        public override ProxyTestObject[] GetChildren()
        {
            ProxyTestObject[] children = null;

            ArrayList ac = Win32Layer.GetChildren(((Control)theTestObject).Handle);
            if (ac != null && ac.Count != 0)
            {
                children = new ProxyTestObject[ac.Count];
                for (int i = 0; i < ac.Count; i++)
                {
                    children[i] = new Win32DescribedObject((long)(IntPtr)ac[i]);
                }
            }
            return children;
        }

        private Column getSubitemForColumn(GraphicObjectWrapper gobCol)
        {

            return new Column(new Name(gobCol.Name));
        }

        /// <summary>
        /// Returns Subitem object for the Row with index = rowIndex
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <returns></returns>
        private Row getSubitemForRow(Int32 rowIndex)
        {
            return new Row(rowIndex);
        }

        /// <summary>
        /// Only the FormLine and FormGrid styles produce a cell here, and every other style gives
        /// null. The row comes from the object under the mouse, and both branches build the column
        /// from the graphic object's name.
        /// </summary>
        private Subitem getSubitemForDetailsBand(GraphicObjectWrapper gob)
        {
            Subitem cell = null;
            switch (myTestObject.Style)
            {
                case DataWindowStyle.FormLine:
                case DataWindowStyle.FormGrid:
                    {
                        Row row = getSubitemForRow(myTestObject.ObjectUnderMouse.RowNumber);
                        Column columnObject = null;
                        if (gob.GetType().Name.CompareTo("GraphicObjectColumn") == 0)
                        {
                            columnObject = getSubitemForColumn(gob);
                        }
                        else
                        {
                            columnObject = new Column(new Name(gob.Name));
                        }
                        cell = new Cell(columnObject, row);
                        break;
                    }
                default:
                    cell = null;
                    break;
            }

            return cell;
        }

        /// <summary>
        /// Returns the click offset inside an editable-column cell in pixels, or Point.Empty for
        /// any other object. The cell's top is found from the header height plus whole detail rows
        /// above it. For example, with row 7, first row 5, a 20-pixel detail, a 30-pixel header and
        /// the object at Y 10, a client Y of 90 gives 90 - 10 - (2 * 20 + 30) = 10.
        /// </summary>
        private Point getPointWrtCell(Point point)
        {
            Point pointWrtCell = new Point(0, 0);
            ObjectAtPointerWrapper oop = myTestObject.ObjectUnderMouse;
            GraphicObjectWrapper gob = oop.Gob;
            if (gob.graphicObject != null && gob.graphicObject.GetType().Name.CompareTo("GraphicObjectEditableColumn") == 0)
            {
                Point ptClient = ((Control)theTestObject).PointToClient(point);

                // The object's X is taken relative to the horizontal scroll position before
                // conversion, so the offset matches what is on screen.
                int ptGobX = UtilityWrapper.UnitsToPixels(gob.X.Value - int.Parse(Describe(DWObject.Horizontal_Scroll_Position)), Axis.X);
                int ptGobY = UtilityWrapper.UnitsToPixels(gob.Y.Value, Axis.Y);

                pointWrtCell.X = ptClient.X - ptGobX;
                int rowNum = myTestObject.ObjectUnderMouse.RowNumber;

                int detailHeight = 0;
                String desc = Describe(DWObject.Detail_Height);
                // TryParse leaves zero when the described value is not a number, so such a value
                // adds no height.
                int.TryParse(desc, out detailHeight);
                int detailHeightInPixels = UtilityWrapper.UnitsToPixels(detailHeight, Axis.Y);
                int headerHeight = 0;
                String desc2 = Describe(DWObject.Header_Height);
                int.TryParse(desc2, out headerHeight);
                int headerHeightInPixels = UtilityWrapper.UnitsToPixels(headerHeight, Axis.Y);

                int firstRow = myTestObject.FirstRowOnPage;
                int rowOffset = (rowNum - firstRow) * detailHeightInPixels + headerHeightInPixels;
                pointWrtCell.Y = ptClient.Y - ptGobY - rowOffset;
            }
            else
            {
                pointWrtCell = Point.Empty;
            }
            return pointWrtCell;
        }

        /// <summary>
        /// Footer and summary bands produce no subitem, so clicks there are recorded as client
        /// points.
        /// </summary>
        private Subitem getSubitemForFooterBand(GraphicObjectWrapper gob)
        {
            return null;
        }

        /// <summary>
        /// Uses the accessibility hit test on the parent to decide which scroll bar the point is
        /// on; any other hit returns null. On a vertical bar the arrows are tested before the track
        /// areas and the thumb last. A point on the thumb's bottom or right edge matches nothing
        /// and leaves the location null.
        /// </summary>
        private Subitem getSubitemForBackground(Point point)
        {
            Subitem location = null;
            string hitName = ((Control)theTestObject).AccessibilityObject.Parent.HitTest(point.X, point.Y).Name;
            NCScrollBar scrollbar;
            if (hitName == "Vertical")
            {
                scrollbar = new NCScrollBar((Control)theTestObject, true);
            }
            else if (hitName == "Horizontal")
            {
                scrollbar = new NCScrollBar((Control)theTestObject, false);
            }
            else
            {
                return null;
            }

            if (scrollbar != null)
            {
                if (scrollbar.IsVertical)
                {
                    if (scrollbar.TopArrow.Contains(point))
                    {
                        location = new Location("SCROLL_UPBUTTON");
                    }
                    else if (point.Y < scrollbar.Thumb.Top)
                    {
                        location = new Location("SCROLL_UP");
                    }
                    else if (scrollbar.BottomArrow.Contains(point))
                    {
                        location = new Location("SCROLL_DOWNBUTTON");
                    }
                    else if (point.Y > scrollbar.Thumb.Bottom)
                    {
                        location = new Location("SCROLL_DOWN");
                    }
                    else if (scrollbar.Thumb.Contains(point))
                    {
                        location = new Location("SCROLL_VERTICAL_ELEVATOR");
                    }
                }
                else if (scrollbar.LeftArrow.Contains(point))
                {
                    location = new Location("SCROLL_LEFTBUTTON");
                }
                else if (point.X < scrollbar.Thumb.Left)
                {
                    location = new Location("SCROLL_LEFT");
                }
                else if (scrollbar.RightArrow.Contains(point))
                {
                    location = new Location("SCROLL_RIGHTBUTTON");
                }
                else if (point.X > scrollbar.Thumb.Right)
                {
                    location = new Location("SCROLL_RIGHT");
                }
                else if (scrollbar.Thumb.Contains(point))
                {
                    location = new Location("SCROLL_HORIZONTAL_ELEVATOR");
                }
            }
            return location;
        }

        private Subitem getSubitemForHeaderBand(GraphicObjectWrapper gob)
        {
            return new Header(new Name(gob.Name));
        }

        private Subitem getSubitemForSummaryBand(GraphicObjectWrapper gob)
        {
            return null;
        }

        /// <summary>
        /// Relies on the wrapper's ObjectUnderMouse rather than on the point, except in the
        /// background band, where the point goes to the scroll-bar hit test.
        /// </summary>
        private Subitem GetSubitemAtPoint(Point point)
        {
            ObjectAtPointerWrapper oop = myTestObject.ObjectUnderMouse;
            GraphicObjectWrapper gob = oop.Gob;
            DataWindowBand band = oop.Band;
            Subitem subitem = null;
            debug.Debug("Band Type= " + band.Type);

            // An empty graphic object gives no subitem, except in the background band, where the
            // scroll bars may still be hit.
            if (gob.Empty && band.Type != BandType.Background)
            {
                subitem = null;
                return subitem;
            }

            switch (band.Type)
            {
                case BandType.Background:
                    subitem = getSubitemForBackground(point);
                    break;

                case BandType.Header:
                // Foreground objects are recorded as headers, the same way as header-band objects.
                case BandType.Foreground:
                    subitem = getSubitemForHeaderBand(gob);
                    break;

                case BandType.Detail:
                    subitem = getSubitemForDetailsBand(gob);
                    break;

                case BandType.Footer:
                    subitem = getSubitemForFooterBand(gob);
                    break;

                case BandType.Summary:
                    subitem = getSubitemForSummaryBand(gob);
                    break;

                case BandType.TreeLevel:
                    subitem = null;
                    break;
            }
            return subitem;
        }

        /// <summary>
        /// Reads the named object's x, y, width and height in DataWindow units. int.Parse throws if
        /// Describe returns anything other than an integer.
        /// </summary>
        private Rectangle GetCellRect(string colName)
        {
            Rectangle rt;
            rt = new Rectangle();
            rt.X = int.Parse(myTestObject.Describe(colName + ".x"));
            rt.Y = int.Parse(myTestObject.Describe(colName + ".y"));
            rt.Width = int.Parse(myTestObject.Describe(colName + ".width"));
            rt.Height = int.Parse(myTestObject.Describe(colName + ".height"));
            debug.Debug(colName + " rectangle = " + rt);
            return rt;
        }

        /// <summary>
        /// Reads the attribute chosen by dwObj through the wrapper's Describe and logs it; the
        /// value is returned as text.
        /// </summary>
        private string Describe(DWObject dwObj)
        {
            string attrib = null;
            switch (dwObj)
            {
                case DWObject.Detail_Height:
                    attrib = myTestObject.Describe("DataWindow.detail.height");
                    debug.Debug(" DataWindow.detail.height= " + attrib);
                    break;

                case DWObject.Header_Height:
                    attrib = myTestObject.Describe("DataWindow.header.height");
                    debug.Debug("DataWindow.header.height" + attrib);
                    break;

                case DWObject.Horizontal_Scroll_Position:
                    attrib = myTestObject.Describe("DataWindow.HorizontalScrollPosition");
                    debug.Debug("DataWindow.HorizontalScrollPostion" + attrib);
                    break;
            }
            return attrib;
        }

        private SubitemInfo findSubitemForTreelevel(Subitem treelev)
        {
            return null;
        }
        /// <summary>
        /// Computes a cell's pixel rectangle in client coordinates. The flag is set when the column
        /// lies wholly inside the visible span in units; only when it is not set is the horizontal
        /// scroll moved to the column's left edge. The scroll position is then read again, so the X
        /// offset reflects where the control actually ended up.
        /// </summary>
        private SubitemInfo findSubitemForCell(Cell cell)
        {
            bool pointInvisible = false;
            DataWindowSubitemInfo sInfo = new DataWindowSubitemInfo();
            Row rowNum = cell.GetRow();
            Name colName = cell.GetColumn().GetName();
            dwObjectWrapper dwObj = myTestObject.Get_dwObject(colName.GetName());
            if (dwObj == null)
                throw new SubitemNotFoundException(cell);
            String dwObjName = String.Format("{0}.x,{0}.y,{0}.width,{0}.height", colName.GetName());
            String dwObjNameX = dwObj.Name + ".X";
            String cellX = myTestObject.Describe(dwObjNameX);
            Int32 colMinX = 0;
            Int32.TryParse(cellX, out colMinX);
            String dwObjNameWidth = dwObj.Name + ".Width";
            String cellWidth = myTestObject.Describe(dwObjNameWidth);
            Int32 colWidth = 0;
            Int32.TryParse(cellWidth, out colWidth);
            Int32 colMaxX = colMinX + colWidth;
            // The control width is converted to DataWindow units so it can be compared with the
            // column extents.
            Int32 scrollableWindowWidth = UtilityWrapper.PixelsToUnits(((Control)theTestObject).Width, Axis.X);
            String describeHorizontalScrollPosition = myTestObject.Describe("DataWindow.HorizontalScrollPosition");
            int horizontalScrollPosition = 0;
            int.TryParse(describeHorizontalScrollPosition, out horizontalScrollPosition);

            if (colMinX > horizontalScrollPosition && colMaxX < horizontalScrollPosition + scrollableWindowWidth)
            {
                pointInvisible = true;
            }

            if (!pointInvisible)
            {
                String modStr = "DataWindow.HorizontalScrollPosition = " + colMinX;
                myTestObject.Modify(modStr);
            }
            String describeScrolledPosition = myTestObject.Describe("DataWindow.HorizontalScrollPosition");
            int scrolledPosition = 0;
            int.TryParse(describeScrolledPosition, out scrolledPosition);

            //Set Sub Item Rect

            Rectangle colRect = GetCellRect(dwObj.Name);

            Int32 rowNumIndex = rowNum.GetIndex().GetIndex();

            String descDetailHeight = Describe(DWObject.Detail_Height);
            Int32 detailHeight = 0;
            Int32.TryParse(descDetailHeight, out detailHeight);

            String descHeaderHeight = Describe(DWObject.Header_Height);
            Int32 headerHeight = 0;
            Int32.TryParse(descHeaderHeight, out headerHeight);
            Int32 firstRow = myTestObject.FirstRowOnPage;
            // The row top is the header height plus the object's Y plus whole detail bands for the
            // rows above it on the page. For example, header 100, object Y 4, detail 80, row 7 and
            // first row 5 give 100 + 4 + 160 = 264 units.
            Int32 row_Y = headerHeight + colRect.Y + ((rowNumIndex - firstRow) * detailHeight);
            Int32 row_X = colRect.X - scrolledPosition;

            Rectangle rect = new Rectangle(row_X, row_Y, colRect.Width, colRect.Height);

            debug.Debug(colName.GetName() + " Client Rectangle for row Index= " + rowNumIndex + " = " + rect);

            Rectangle tempRect = ConverRectFromUnitToPixel(rect);
            debug.Debug(colName.GetName() + " Converted Rectangle FromUnitToPixel= " + tempRect);

            sInfo.SetSubitemRect(tempRect);
            sInfo.SetNetControl((Control)theTestObject);
            sInfo.SetSubitem(cell);

            return sInfo;
        }
        /// <summary>
        /// Extends DataGridSubitemInfo so the original subitem can be read back later, which
        /// ScrollIntoView needs to choose between header and cell handling.
        /// </summary>
        public class DataWindowSubitemInfo : DataGridSubitemInfo
        {
            private Subitem subitem;
            public void SetSubitem(Subitem subitem)
            {
                this.subitem = subitem;
            }
            public Subitem GetSubitem()
            {
                return subitem;
            }
        }
        /// <summary>
        /// Channel action that clicks the left button numClicks times at the stored screen point
        /// and then always throws SubitemNotFoundException for the subitem.
        /// </summary>
        private class SubItemNotFoundRunnable : ChannelRunnable
        {
            private static FtDebug debugChannel = new FtDebug("channel");
            private static FtDebug debugProxy = new FtDebug("proxy");

            private Subitem subitem;
            private Point itemRect;
            private int numClicks = 1;

            public SubItemNotFoundRunnable(Subitem subitem, Point itemRect, int numClicks)
            {
                this.subitem = subitem;
                this.itemRect = itemRect;
                this.numClicks = numClicks;
            }

            override public object Send()
            {
                if (FtDebug.DEBUG)
                {
                    debugChannel.Debug("DataWindowControl proxy running PostActionRequest: SetPositionRunnable");
                    debugProxy.Debug("DataWindowControl proxy running PostActionRequest: SetPositionRunnable");
                }
                Rational.Test.Ft.Sys.Graphical.Screen.Get().NClick(numClicks,
                    MouseModifiers.Left(),
                    new Point(itemRect.X, itemRect.Y));
                throw new SubitemNotFoundException(subitem);
            }
        }

        public override Hashtable GetTestDataTypes()
        {
            return new HashtableEx()
            {
                { TESTDATA_CURRENT_ROW, TESTDATA_CURRENT_ROW_DESCRIPTION },
                { TESTDATA_ALL_DATA, TESTDATA_ALL_DATA_DESCRIPTION },
            };
        }

        public override ITestData GetTestData(string testDataType)
        {
            ITestData data = null;
            TestDataTable table = new TestDataTable("Table data", "Table data", "TESTDATA_TABLE");
            StringBuilder sb = new StringBuilder(512);
            string filename = System.IO.Path.GetTempPath() + "DataWindow.dat";

            sb.Append(filename);
            myTestObject.SaveAs(filename.ToString(), FileSaveAsType.Text, true);
            ParseDataWindowDataFile(filename);
            int totalrows = DataWindowData.Count - 1;
            int totalcols = ((string[])DataWindowData[0]).Length;
            System.IO.File.Delete(filename); //clean up
            object[] header = getDataWindowRowAt(0);
            switch (testDataType)
            {
                case TESTDATA_ALL_DATA:
                    {
                        for (int i = 0; i < totalcols; i++)
                            //add the first row as columns
                            table.SetColumnHeader(i, header[i]);


                        for (int i = 1; i <= totalrows; i++)
                        {
                            table.Add(getDataWindowRowAt(i));
                        }

                        table.AddComparisonRegion(TestDataTableRegion.AllCells());

                        table.SetCompareBothByLeftRegions(true);
                        data = table;
                        break;
                    }

                case TESTDATA_CURRENT_ROW:
                    {
                        for (int i = 0; i < totalcols; i++)
                            //add the first row as columns
                            table.SetColumnHeader(i, header[i]);
                        table.Add(getDataWindowRowAt(myTestObject.CurrentRow));

                        table.AddComparisonRegion(TestDataTableRegion.AllCells());

                        table.SetCompareBothByLeftRegions(true);

                        data = table;
                        break;
                    }
            }

            return data;
        }

        /// <summary>
        /// Splits each line on tabs. A read error is logged, and the list keeps any lines read
        /// before the error.
        /// </summary>
        private void ParseDataWindowDataFile(string szDataFile)
        {
            DataWindowData = new ArrayList();
            try
            {
                using (StreamReader dwdatafile = new StreamReader(szDataFile))
                {
                    string line;
                    // Read lines from the file until the end of 
                    // the file is reached.
                    while ((line = dwdatafile.ReadLine()) != null)
                    {
                        string[] col = line.Split('\t');
                        DataWindowData.Add(col);
                    }
                    dwdatafile.Close();
                }
            }
            catch (Exception e)
            {
                new Util.FtDebug("text_log").Error("Error reading Datafile: " + e.ToString());
            }
        }

        private object[] getDataWindowRowAt(int nIndex)
        {
            int totalcols = ((string[])DataWindowData[0]).Length;
            object[] colvalue = new object[totalcols];
            for (int i = 0; i < totalcols; i++)
            {
                colvalue[i] = ((string[])DataWindowData[nIndex])[i];
            }
            return colvalue;
        }

        /// <summary>
        /// Builds a table directly from the wrapper's primary data. Column headers come from the
        /// first row's width, with column objects numbered from 1. A column whose lookup throws
        /// gets a null header.
        /// </summary>
        private ITestData GetAllDataFromDataWindow()
        {
            TestDataTable data = new TestDataTable("Table",
            TESTDATA_ALL_DATA,
            TESTDATA_ALL_DATA_DESCRIPTION);

            for (int rows = myTestObject.RowCount, i = 0; i < rows; i++)
            {
                object[] arr = (object[])myTestObject.PrimaryData.Rows[i];
                if (i == 0)
                {
                    for (short j = 0; j < arr.Length; j++)
                    {
                        try
                        {
                            data.SetColumnHeader(j, myTestObject.GetColumnObjectByNumber((short)(j + 1)).Name);
                        }
                        catch
                        {
                            data.SetColumnHeader(j, null);
                        }
                    }
                }
                data.Add(arr);
            }

            data.AddComparisonRegion(TestDataTableRegion.AllCells());

            data.SetCompareBothByLeftRegions(true);

            return data;
        }
        /// <summary>
        /// Returns an empty table carrying the current-row type and description.
        /// </summary>
        private ITestData GetCurrentRowFromDataWindow()
        {
            debug.Trace("TODO : GetCurrentRowFromDataWindow");
            return new TestDataTable("Table", TESTDATA_CURRENT_ROW,
                                                TESTDATA_CURRENT_ROW_DESCRIPTION);
        }
        #endregion
    }
}
