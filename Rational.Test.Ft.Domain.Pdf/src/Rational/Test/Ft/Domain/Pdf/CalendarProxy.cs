using System;
using System.Collections;
using System.Drawing;

using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Sys.Graphical;
using Point = System.Drawing.Point;

namespace Rational.Test.Ft.Domain.Pdf
{
    /// <summary>
    /// A test object proxy class for a Calendar, a subclass of GenericProxy.
    /// </summary>
    public class CalendarProxy : BaseProxy
    {
        #region constants
        protected const string PROPERTY_DATE = ".date";

        protected const string TESTDATA_SELECTED = "selected";
        protected const string TESTDATA_SELECTED_DESCRIPTION = "Selected Date";

        /// <summary>
        /// The calendar is treated as a fixed grid of 6 rows by 7 columns laid over
        /// GetCalendarScreenRectangle.
        /// </summary>
        protected const int ROWS = 6;
        protected const int COLS = 7;
        #endregion

        /// <summary>
        /// Create a Calendar proxy for an IWinControl object.
        /// </summary>
        public CalendarProxy(PdfTestDomainImplementation domain, IChannel channel, IWinControl theTestObject)
            : base(domain, channel, theTestObject)
        {
        }

        /// <summary>
        /// Not supported for calendar proxy.
        /// </summary>
        /// <returns>null</returns>
        public override object GetChildAtPoint(Point pt)
        {
            // Returning null means no child proxies are ever found by hit-testing inside the
            // calendar.
            return null;
        }

        /// <summary>
        /// Returns the Xrole for this test object.
        /// </summary>
        /// <returns>The method by which to generate the object name</returns>
        public override string GetRole()
        {
            return "Calendar";
        }

        /// <summary>
        /// Gets the automation name for the object instead of the name attribute.
        /// </summary>
        /// <returns>The automation name for the test object.</returns>
        public override String GetDescriptiveName()
        {
            return ProxyUtilities.GetIdentifier(GetObjectClassName(), 128);
        }

        /// <summary>
        /// Returns the value of the test object, one of the properties associated with the test object.
        /// This getProperty implementation is specific to the calendarProxy to account for the
        /// fact that name is a subitem and not a test object property.
        /// </summary>
        /// <param name="propertyName">The name of the property</param>
        /// <returns>The property value</returns>        
        public override object GetProperty(string propertyName)
        {
            // Required for verification points.
            if (propertyName.Equals(PropertyNames.PROPERTY_NAME))
                return String.Empty;
            return base.GetProperty(propertyName);
        }

        /// <summary>
        /// Returns the property collection for the test object.
        /// </summary>
        /// <returns>A Hashtable containing the test object's properties</returns>		
        public override Hashtable GetProperties()
        {
            // Remove the name property because you can't access it for this proxy.
            Hashtable propertyCollection = base.GetProperties();
            // Name is removed only if present, since this proxy has no accessible name.
            if (propertyCollection.Contains(PropertyNames.PROPERTY_NAME))
                propertyCollection.Remove(PropertyNames.PROPERTY_NAME);
            return propertyCollection;
        }

        /// <summary>
        /// Return the screen click Point object to where a command will next be issued
        /// </summary>
        /// <param name="screenPoint">Screen point to the where to next issue a command</param>
        /// <returns>The screen click point</returns>
        protected override object GetClickPoint(object screenPoint)
        {
            object clickPoint = screenPoint;
            // If the x,y point isn't specified, use the center point of the object.
            if (null == clickPoint)
            {
                Rectangle r = theTestObject.Rectangle;
                clickPoint = new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
            }
            return clickPoint;
        }

        /// <summary>
        /// Gets the rectangle bounding the >CALENDAR_CONTROL< class.
        /// </summary>
        public virtual Rectangle GetCalendarScreenRectangle(IntPtr hWnd)
        {
            Rectangle rect = Rectangle.Empty;
            // Returns Rectangle.Empty here. GetCellScreenRectangle then returns null, and cell
            // lookups throw SubitemNotFoundException unless a subclass overrides this method.
            return rect;
        }

        /// <summary>
        /// Creates the cell subitem a the specified point.
        /// </summary>
        /// <param name="point">gets the row,column from the point </param>
        /// <param name="screenRect">gets the rows height and column widthfrom rect </param>
        public ArrayList SetActionArgs(Point point, Rectangle screenRect)
        {
            ArrayList retVal = new ArrayList();

            int row = GetRow(point, screenRect);
            int column = GetColumn(point, screenRect);

            // Both indices are zero-based. A point outside the grid yields null rather than an
            // empty list.
            if (row > -1 && column > -1)
            {
                retVal.Add(new Cell(new Row(row), new Column(column)));
            }
            else
            {
                retVal = null;
            }
            return retVal;
        }

        /// <summary>
        ///  return row for the specified point.
        /// </summary>
        /// <param name="point">row of the point </param>
        /// <param name="screenRect">rows height from rect </param>	
        public int GetRow(Point point, Rectangle screenRect)
        {
            int row = -1;

            if (!screenRect.IsEmpty)
            {
                // Row height rounds down, so leftover pixels at the bottom match no row. For
                // example, Y = 100 and height 125 give rows of 20 covering 100 to 219, so Y = 222
                // gives -1.
                int height = screenRect.Height / ROWS;
                int startY = screenRect.Y;

                // An empty rectangle, or one under 6 pixels high (row height 0), gives -1.
                for (int j = 0; j < ROWS; j++)
                {
                    if (point.Y >= startY && point.Y < startY + height)
                    {
                        row = j;
                        break;
                    }

                    startY += height;
                }
            }

            return row;
        }

        /// <summary>
        ///  return column for the specified point.
        /// </summary>
        /// <param name="point">using the column of the point </param>
        /// <param name="screenRect">using the width from rect</param>
        public int GetColumn(Point point, Rectangle screenRect)
        {
            int column = -1;

            if (!screenRect.IsEmpty)
            {
                // Column width rounds down the same way. For example, width 150 gives columns of
                // 21 covering offsets 0 to 146, and the last 3 pixels give -1.
                int width = screenRect.Width / COLS;
                int startX = screenRect.X;

                for (int j = 0; j < COLS; j++)
                {
                    if (point.X >= startX && point.X < startX + width)
                    {
                        column = j;
                        break;
                    }

                    startX += width;
                }
            }

            return column;
        }

        /// <summary>
        /// Returns child proxy object at the specified point.
        /// </summary>
        /// <param name="item">SubItem object</param>
        /// <returns>Sub item object Proxy for the child.</returns>
        /// <exception cref="SubitemNotFoundException"></exception>
        /// <exception cref="UnsupportedSubitemException"></exception>
        public override object GetSubitem(Rational.Test.Ft.Script.Subitem item)
        {
            if (item is Rational.Test.Ft.Script.Name)
                return base.GetSubitem(item);

            // Get the sub item's screen point using GetSubitemScreenPoint(sub item).
            Rectangle rect = (Rectangle)GetSubitemRectangle(item);
            Point pt = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);

            // If a location is given, return the point.
            if (item is Rational.Test.Ft.Script.Location)
            {
                return pt;
            }

            // Returns the particular proxy from the calendar object.
            GuiProxy proxy = this;
            SubitemObjectProxy objectSubitem = new SubitemObjectProxy(domain, channel, (IWinControl)proxy.GetObject());
            objectSubitem.SetSubitem(item);
            objectSubitem.SetMappableParent(this);
            return objectSubitem;
        }
      
        /// <inheritdoc/>		
        protected override object GetSubitemRectangle(Rational.Test.Ft.Script.Subitem item)
        {
            object obj = null;

            // Note that this implementation only supports Cells right now.
            if (item is Cell)
            {
                obj = GetCellScreenRectangle((Cell)item);
            }
            else
                throw new UnsupportedSubitemException(item);

            if (obj == null)
            {
                throw new SubitemNotFoundException(item);
            }

            return obj;
        }

        /// <summary>
        /// Gets the rect for the subitem.
        /// </summary>
        /// <param name="cell">his cell.</param>		
        public virtual object GetCellScreenRectangle(Cell cell)
        {
            IntPtr window = theTestObject.HWND;

            object rectObj = null;

            Rectangle screenRect = Rectangle.Empty;
            Rectangle rect = GetCalendarScreenRectangle(window);

            // Row must be 0 to 5 and column 0 to 6, otherwise the method returns null.
            if ((!rect.IsEmpty) && (cell.GetRow().GetIndex().GetIndex() >= 0) && cell.GetRow().GetIndex().GetIndex() < ROWS && cell.GetColumn().GetIndex().GetIndex() >= 0 && cell.GetColumn().GetIndex().GetIndex() < COLS)
            {
                int height = rect.Height / ROWS;
                int startY = rect.Y;

                // Equivalent to rect.Y + row * height. For example, rect (100, 200, 140, 120) with
                // cell row 2, column 3 gives (160, 240, 20, 20).
                for (int j = 0; j < cell.GetRow().GetIndex().GetIndex(); j++)
                {
                    startY += height;
                }

                screenRect.Y = startY;
                screenRect.Height = height;

                int width = rect.Width / COLS;
                int startX = rect.X;

                for (int j = 0; j < cell.GetColumn().GetIndex().GetIndex(); j++)
                {
                    startX += width;
                }

                screenRect.X = startX;
                screenRect.Width = width;
                rectObj = screenRect;
            }

            return rectObj;
        }

        /// <summary>
        /// Returns the screen cordinates of the particular <see cref="Subitem"/>.
        /// </summary>
        /// <param name="subitem"><see cref="Subitem"/> object.</param>
        /// <returns>screen cordinates of the <see cref="Subitem"/></returns>	
        public override Point GetScreenPoint(Subitem subitem)
        {
            if (subitem is Rational.Test.Ft.Script.Name)
                return base.GetScreenPoint(subitem);

            // Cell rectangles are already in screen coordinates, so no client-to-screen conversion
            // is applied, unlike in BaseProxy.
            Rectangle rect = (Rectangle)GetSubitemRectangle(subitem);
            Point pt = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
            return pt;
        }

        /// <summary>
        /// Returns the screen rectangle of the particular <see cref="Subitem"/>.
        /// </summary>
        /// <param name="subitem"><see cref="Subitem"/> object.</param>
        /// <param name="pt">The point within the <see cref="Subitem"/>. If null the absolute point is taken as reference.</param>
        /// <returns>screen rectangle of the <see cref="Subitem"/></returns>	
        public override Point GetScreenPoint(Subitem subitem, Point pt)
        {
            if (subitem is Rational.Test.Ft.Script.Name)
                return base.GetScreenPoint(subitem, pt);

            Rectangle rect = (Rectangle)GetSubitemRectangle(subitem);
            Point ptVal = new Point(rect.X + pt.X, rect.Y + pt.Y);
            // An offset outside the cell falls back to the cell centre, with the right and bottom
            // edges excluded.
            if (!rect.Contains(ptVal))
                ptVal = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
            return ptVal;
        }
        
        /// <summary>
        /// Gets the screen rectangle of the sub item.
        /// </summary>
        /// <param name="subitem">SubItem object.</param>
        /// <returns>Screen rectangle of the SubItem.</returns>	
        public override Rectangle GetScreenRectangle(Subitem subitem)
        {
            if (subitem is Rational.Test.Ft.Script.Name)
                return base.GetScreenRectangle(subitem);

            // Returns the cell rectangle directly, without the corner conversion done in
            // BaseProxy.
            return (Rectangle)GetSubitemRectangle(subitem);           
        }
        
    }
}
