/*
 * Drives a Windows month-calendar control for the test tool by hit-testing pixels.
 * CalendarLayer.HitTest reports which part of the control lies under a client point, and the
 * scanning helpers FindX and FindY walk a row or column of pixels until that part begins or ends.
 * From these scans the class works out and caches the date grid's rectangle, its row and column
 * sizes, and the pieces of the title area. It then turns cells, named locations and dates into
 * screen rectangles for GetSubitemRectangle, and GetActionArgs turns recorded clicks into dates or
 * named locations. Properties, test data and selection go through CalendarLayer getters and
 * setters, and the single- or multi-select style is read from the window style on each call.
 */
using System;
using System.Drawing;
using System.Collections;

using Rational.Test.Ft;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Action = Rational.Test.Ft.Script.Action;
using Point = System.Drawing.Point;

namespace Rational.Test.Ft.Domain.Pdf
{
	/// <summary>
	/// Proxy for a month-calendar window that also implements ITopWindow, though only InputChars
	/// and InputKeys do any work; the other window operations throw. The geometry it computes is
	/// kept in the fields below for the proxy's lifetime.
	/// </summary>
	[Supports(JavaWorld.Swing)]
	public class SysMonthCalProxy : CalendarProxy, ITopWindow
	{
		/// <summary>
		/// Property names start with a dot and are used as keys by GetProperty and GetProperties.
		/// The first/last pair is answered only when the control is multi-select.
		/// </summary>
		protected const string PROPERTY_DATE_FIRST = ".firstSelectedDate";

		protected const string PROPERTY_DATE_LAST = ".lastSelectedDate";

		protected const string PROPERTY_MAX_SEL_COUNT = ".maxSelCount";

		protected const string PROPERTY_FIRST_DAY_OF_WEEK = ".firstDayOfWeek";

		protected const string PROPERTY_MONTH_RANGE = ".monthRange";

		protected const string PROPERTY_DATE_MIN = ".dateRangeMin";

		protected const string PROPERTY_DATE_MAX = ".dateRangeMax";

		protected const string PROPERTY_TODAY = ".today";

		/// <summary>
		/// Test data key offered by GetTestDataTypes only for multi-select controls; single-select
		/// controls use the inherited TESTDATA_SELECTED key instead.
		/// </summary>
		protected const string TESTDATA_SELECTED_RANGE = "selectedDateRange";

		protected const string TESTDATA_SELECTED_RANGE_DESCRIPTION = "Selected Date Range";

		/// <summary>
		/// Client-relative rectangle of the date grid, filled by GetCalendarRectangle and reused
		/// afterwards. Rectangle.Empty means it has not been measured yet.
		/// </summary>
		private Rectangle calendarRectangle = Rectangle.Empty;

		/// <summary>
		/// Cached grid metrics in pixels, with -1 meaning not yet measured. Once set, they are not
		/// recomputed for the life of this proxy.
		/// </summary>
		private int COL_WIDTH = -1;

		private int ROW_HEIGHT = -1;

		private int SPACE_BETWEEN_ROWS = -1;

		private int SPACE_BETWEEN_COLS = -1;

		public SysMonthCalProxy(PdfTestDomainImplementation domain, IChannel channel, IWinControl theTestObject)
			: base(domain, channel, theTestObject)
		{
		}
		public override string GetTestObjectClassName()
		{
			// Popup month calendars report the top-level subitem class; all others keep the base
			// class name.
			if (theTestObject.IsPopup)
			{
				return "TopLevelSubitemTestObject";
			}
		
			return base.GetTestObjectClassName();
		}

		protected override ArrayList GetActionArgs(Point point)
		{
			IntPtr hWnd = theTestObject.HWND;
			ArrayList actionArgs = null;
			actionArgs = base.GetActionArgs(point); // this just puts the point in the arraylist
			
            // Only the point is kept. The base list is dropped, and a new list is built that holds
            // the recorded subitem instead.
            Point pointg = (Point)actionArgs[0];

            actionArgs = null;
			Rectangle rectangle = Rectangle.Empty;
			// The hit test finds which part of the control lies under the point. The method
			// returns null when the result is not an MCHITTESTINFO or its uHit is 0, so no action
			// arguments are produced for such a point.
			object obj = CalendarLayer.HitTest(hWnd, pointg);
			if (obj is MCHITTESTINFO)
			{
				MCHITTESTINFO mci = (MCHITTESTINFO)obj;
				if (mci.uHit != 0)
				{
					actionArgs = new ArrayList();
					switch (mci.uHit)
					{
						// All three date hit codes build a Date from the hit SYSTEMTIME in month,
						// day, year order, so each records the exact date under the point.
						case CalendarLayer.MCHT_CALENDARDATE:
						case CalendarLayer.MCHT_CALENDARDATENEXT:
						case CalendarLayer.MCHT_CALENDARDATEPREV:
						{
							Date sdDate = new Date(mci.st.wMonth, mci.st.wDay, mci.st.wYear);
							actionArgs.Add(sdDate);
							break;
						}
						// These two hit codes map to the scroll-left and scroll-right named
						// locations. GetLocationRectangle maps those same names back to rectangles
						// found by scanning for the same codes, so recording and playback meet.
						case 0x02010003:
						{
							actionArgs.Add(new Location("SCROLL_LEFTBUTTON"));
							break;
						}
						case 0x01010003:
						{
							actionArgs.Add(new Location("SCROLL_RIGHTBUTTON"));
							break;
						}
						case CalendarLayer.MCHT_TODAYLINK:
						{
							actionArgs.Add(new Location("TODAY"));
							break;
						}					
						case CalendarLayer.MCHT_TITLEMONTH:
						{							
							actionArgs.Add(new Location("MONTH"));
							break;
						}
						case CalendarLayer.MCHT_TITLEYEAR:
						{							
							actionArgs.Add(new Location("YEAR"));
							break;
						}
						// For this hit code the up-down rectangle is split into equal top and
						// bottom halves. Example: with Top 100 and Height 20, points at y 100 to
						// 109 give SCROLL_UPBUTTON and 110 to 119 give SCROLL_DOWNBUTTON. A point
						// in neither half, or an empty up-down rectangle, falls back to the raw
						// point.
						case 0x00010000:
						{
							Rectangle udRectangle = CalendarLayer.GetUpDownClientRectangle(hWnd);
							if (!udRectangle.IsEmpty)
							{
								Rectangle scrollupRectangle = new Rectangle(udRectangle.Left, udRectangle.Top, udRectangle.Width, (udRectangle.Height / 2));
								Rectangle scrolldownRectangle = new Rectangle(udRectangle.Left, udRectangle.Top + (udRectangle.Height / 2), udRectangle.Width, (udRectangle.Height / 2));
								actionArgs = new ArrayList();
								if (scrollupRectangle.Contains(pointg))
								{
									actionArgs.Add(new Location("SCROLL_UPBUTTON"));
								}
								else if (scrolldownRectangle.Contains(pointg))
								{
									actionArgs.Add(new Location ("SCROLL_DOWNBUTTON"));
								}
								else
								{
									actionArgs.Add(pointg);
								}
							}
							else
							{
								actionArgs.Add(pointg);
							}
							break;
						}

						// Any other nonzero hit code records the raw point, as the base class did.
						default:
						{
							actionArgs.Add(pointg);
							break;
						}
					} //switch
				} //if uhit
			}// mchittest

			return actionArgs;
		}

		/// <summary>
		/// Turns the client-relative grid rectangle into screen coordinates by offsetting it by the
		/// control's screen origin. It returns Rectangle.Empty when the grid cannot be measured.
		/// Example: a grid at (10, 40) in a control at screen (500, 300) becomes (510, 340),
		/// keeping the grid's size.
		/// </summary>
		public override Rectangle  GetCalendarScreenRectangle(IntPtr hWnd)
		{
			Rectangle screenRectangle = Rectangle.Empty;
			object obj = GetCalendarRectangle(hWnd);

			if (obj is Rectangle)
			{
				Rectangle rectangle = (Rectangle)obj;
				screenRectangle = GetScreenRectangle();

				screenRectangle.X += rectangle.X;
                screenRectangle.Y += rectangle.Y;
				screenRectangle.Width = rectangle.Width;
				screenRectangle.Height = rectangle.Height;
			}
			
			return screenRectangle;
		}

		/// <summary>
		/// Measures the date grid by pixel scans and stores it in calendarRectangle. It returns the
		/// boxed rectangle, or null when no title bottom is found. Once the field is non-empty,
		/// later calls return it without scanning.
		/// </summary>
		private object GetCalendarRectangle(IntPtr hWnd)
		{
			object rectangle = null;
			
			if (!calendarRectangle.IsEmpty)
			{
				rectangle = calendarRectangle;
			}
			else
			{
				int titleBottom = GetTitleBottom(hWnd);
				
				if (titleBottom > 0)
				{
					Rectangle screenRectangle = GetScreenRectangle(); 
                    
					// Left edge: scanning rightwards at half the control height, the first x whose
					// hit code is a calendar date.
					calendarRectangle.X = FindX(hWnd, 0, screenRectangle.Width, screenRectangle.Height / 2, CalendarLayer.MCHT_CALENDARDATE, false);
					// Top edge: below the title, the first y at that left edge whose hit code
					// differs from the code that GetTitleBottom ends its scan on.
					calendarRectangle.Y = FindY(hWnd, calendarRectangle.X, titleBottom + 1, screenRectangle.Height, 0x00020002, true);
					// Width: scanning leftwards from the right edge, the first x that still hits a
					// date, minus the left edge. FindX stops before -1, so x 0 is the last pixel
					// tested.
					calendarRectangle.Width = FindX(hWnd, screenRectangle.Width, -1, screenRectangle.Height / 2, CalendarLayer.MCHT_CALENDARDATE, false) - calendarRectangle.X;
					int bottom = -1;
					// With a today link, the bottom edge is the first y at or below mid-height, at
					// the grid's horizontal centre, that hits the link.
					if (HasTodayLink())
					{
						bottom = FindY(hWnd, calendarRectangle.X + (calendarRectangle.Width / 2), (screenRectangle.Height / 2), screenRectangle.Height, CalendarLayer.MCHT_TODAYLINK, false);
					}
					else
					{
						bottom = FindY(hWnd, calendarRectangle.X + (calendarRectangle.Width / 2), (screenRectangle.Height / 2), screenRectangle.Height, 0, true);
					}

					// Height is bottom minus top. Example: a link found at y 170 with a top of 40
					// gives 130.
					calendarRectangle.Height = bottom - calendarRectangle.Y;
                    

					if (!calendarRectangle.Equals(Rectangle.Empty))
					{
						rectangle = calendarRectangle;
					} 
				} 
			} 

			return rectangle;
		}

		/// <summary>
		/// Picks the lookup by subitem kind: cells, named locations and dates each have their own
		/// screen-rectangle routine. Unknown kinds throw UnsupportedSubitemException. A known kind
		/// whose rectangle cannot be found throws SubitemNotFoundException, so callers never
		/// receive null.
		/// </summary>
		protected override object GetSubitemRectangle(Subitem item)
		{
			object rectangle = null;
			
			if (item is Cell)
			{
				rectangle = GetCellScreenRectangle((Cell)item);
			}
			else if (item is Location)
			{
				rectangle = GetLocationScreenRectangle((Location)item);
			}
			else if (item is Date)
			{
				rectangle = GetDateScreenRectangle((Date)item);
			}
			else
			{
				throw new UnsupportedSubitemException(item);
			} 
			
			if (rectangle == null)
			{
				throw new SubitemNotFoundException(item);
			} 

			return rectangle;
		}

		/// <summary>
		/// Works out a grid cell's screen rectangle from the measured row and column pitch, not by
		/// hit testing. It returns null for rows outside 0..5, columns outside 0..6, an unmeasured
		/// grid, or a cell that starts past the grid's edge.
		/// </summary>
		public override object GetCellScreenRectangle(Cell cell)
		{
			IntPtr hWnd = theTestObject.HWND;
			object rectangle = null;
			Rectangle cellRectangle = Rectangle.Empty;
            
			Rectangle screenRectangle = GetCalendarScreenRectangle(hWnd);
			
           
			if (!screenRectangle.IsEmpty && cell.GetRow().GetIndex().GetIndex() >= 0 && cell.GetRow().GetIndex().GetIndex() < 6 && cell.GetColumn().GetIndex().GetIndex() >= 0 && cell.GetColumn().GetIndex().GetIndex() < 7)
			{
				int rowHeight = GetRowHeight(hWnd);
				int spaceBetweenRows = GetSpaceBetweenRows(hWnd);
				int cellTop = screenRectangle.Y;
				
				// Each row step adds one row height plus the row gap. Example: a grid top of 340,
				// row height 15 and gap 1 give row index 2 a top of 372.
				for (int i = 0; i < cell.GetRow().GetIndex().GetIndex(); i++)
				{
					cellTop += rowHeight + spaceBetweenRows;
				} 
                
				if (cellTop < screenRectangle.Y + screenRectangle.Height)
				{
					cellRectangle.Y = cellTop;
					// A cell that would cross the grid's bottom is clipped to it. Example: a grid
					// at 340 with height 90 ends at 430, so a cell top of 420 with row height 15
					// gets height 10.
					cellRectangle.Height = (cellTop + rowHeight < screenRectangle.Y + screenRectangle.Height) ? rowHeight : screenRectangle.Y + screenRectangle.Height - cellTop;
					
					
					int colWidth = GetColumnWidth(hWnd);
					int spaceBetweenCols = GetSpaceBetweenColumns(hWnd);
					int cellLeft = screenRectangle.X;
					
					for (int i = 0; i < cell.GetColumn().GetIndex().GetIndex(); i++)
					{
						cellLeft += colWidth + spaceBetweenCols;
					} 

					if (cellLeft < screenRectangle.X + screenRectangle.Width)
					{
						cellRectangle.X = cellLeft;
						// The same clipping applies on the right, so the last column never reaches
						// past the grid's right edge.
						cellRectangle.Width = (cellLeft + colWidth < screenRectangle.X + screenRectangle.Width) ? colWidth : screenRectangle.X + screenRectangle.Width - cellLeft;

						
						rectangle = cellRectangle;
					} 
				} 
			} 

			return rectangle;
		}

		/// <summary>
		/// Finds the row height by walking down from the grid's top-left pixel until the hit-tested
		/// date changes; the distance travelled is the height. Example: a grid top of 40 and the
		/// first different date at y 55 give 15. If no change is seen, the field stays -1 and the
		/// next call scans again.
		/// </summary>
		private int GetRowHeight(IntPtr hWnd)
		{
			if (ROW_HEIGHT == -1)
			{
				object obj = GetCalendarRectangle(hWnd);

				if (obj != null)
				{
					Rectangle rectangle = (Rectangle)obj;
					MCHITTESTINFO hitTestInfo = new MCHITTESTINFO();
					Point pt = new Point(rectangle.X,rectangle.Y);
					SYSTEMTIME st = new SYSTEMTIME();

					do
					{
						obj = CalendarLayer.HitTest(hWnd, pt);
						if (obj is MCHITTESTINFO)
						{
							hitTestInfo = (MCHITTESTINFO)obj;
                            
							// An all-zero SYSTEMTIME marks that no date has been recorded yet. The
							// first hit result fills it, and later results are compared against
							// it.
							if (st.wMonth == 0 && st.wDay == 0 && st.wYear == 0)
							{
								st = hitTestInfo.st;
							}
							else if (hitTestInfo.st.wMonth != st.wMonth || hitTestInfo.st.wDay != st.wDay || hitTestInfo.st.wYear != st.wYear)
							{
								ROW_HEIGHT = pt.Y - rectangle.Y;
								break;
							}
						}
						pt.Y++;
					} while (pt.Y < rectangle.Y + rectangle.Height);
				} 
			} 

			return ROW_HEIGHT;
		}

		/// <summary>
		/// Counts the rows of pixels with hit code 0 directly below the first row, at the grid's
		/// left edge, stopping at the first nonzero code. The field is set to 0 before scanning, so
		/// it is computed at most once, even when the grid cannot be measured.
		/// </summary>
		private int GetSpaceBetweenRows(IntPtr hWnd)
		{
			if (SPACE_BETWEEN_ROWS == -1)
			{
				SPACE_BETWEEN_ROWS = 0;
				object obj = GetCalendarRectangle(hWnd);
				
				if (obj != null)
				{
					Rectangle r = (Rectangle)obj;
					int rowHeight = GetRowHeight(hWnd);
					MCHITTESTINFO hti;
					Point pt = new Point(r.X, r.Y + rowHeight);
					
					do
					{
						obj = CalendarLayer.HitTest(hWnd, pt);
						if (obj is MCHITTESTINFO)
						{
							hti = (MCHITTESTINFO)obj;
							
							if (hti.uHit != 0)
							{
								break;
							}
							else
							{
								SPACE_BETWEEN_ROWS++;
							} 
						} 
						
						pt.Y++;
					} while (pt.Y < r.Y + r.Height);
				} 
			} 
			
			return SPACE_BETWEEN_ROWS;
		}

		/// <summary>
		/// Mirrors GetRowHeight along x: it walks right from the grid's top-left pixel until the
		/// hit-tested date changes, and the distance is the column width.
		/// </summary>
		private int GetColumnWidth(IntPtr hWnd)
		{
			if (COL_WIDTH == -1)
			{
				object obj = GetCalendarRectangle(hWnd);
                
				if (obj != null)
				{
					Rectangle rectangle = (Rectangle)obj;
					MCHITTESTINFO hitTestInfo = new MCHITTESTINFO();
					Point pt = new Point(rectangle.X, rectangle.Y);
					SYSTEMTIME st = new SYSTEMTIME();

					do
					{
						obj = CalendarLayer.HitTest(hWnd, pt);
						if (obj is MCHITTESTINFO)
						{
							hitTestInfo = (MCHITTESTINFO)obj;
                            
							if (st.wMonth == 0 && st.wDay == 0 && st.wYear == 0)
							{
								st = hitTestInfo.st;
							}
							else if (hitTestInfo.st.wMonth != st.wMonth || hitTestInfo.st.wDay != st.wDay || hitTestInfo.st.wYear != st.wYear)
							{
								COL_WIDTH = pt.X - rectangle.X;
								break;
							}
						}
						pt.X++;
					} while (pt.X < rectangle.X + rectangle.Width);
				} 
			} 
            
			return COL_WIDTH;
		}

		/// <summary>
		/// Mirrors GetSpaceBetweenRows along x: it counts pixels with hit code 0 to the right of
		/// the first column, along the grid's top edge.
		/// </summary>
		private int GetSpaceBetweenColumns(IntPtr hWnd)
		{
			if (SPACE_BETWEEN_COLS == -1)
			{
				SPACE_BETWEEN_COLS = 0;
				object obj = GetCalendarRectangle(hWnd);
				
				if (obj != null)
				{
					Rectangle r = (Rectangle)obj;
					int colWidth = GetColumnWidth(hWnd);
					MCHITTESTINFO hti;
					Point pt = new Point(r.X + colWidth, r.Y);
					
					do
					{
						obj = CalendarLayer.HitTest(hWnd, pt);
						if (obj is MCHITTESTINFO)
						{
							hti = (MCHITTESTINFO)obj;
							
							if (hti.uHit != 0)
							{
								break;
							}
							else
							{
								SPACE_BETWEEN_COLS++;
							} 
						} 
						
						pt.X++;
					} while (pt.X < r.X + r.Width);
				} 
			} 
			
			return SPACE_BETWEEN_COLS;
		}

		/// <summary>
		/// Applies the same offsetting as GetCalendarScreenRectangle to a named location's client
		/// rectangle. It returns null when the location cannot be found.
		/// </summary>
		public object GetLocationScreenRectangle(Location location)
		{
			object rectangle = null;
			IntPtr hWnd = theTestObject.HWND;
			object obj = GetLocationRectangle(hWnd, location);
            
			if (obj is Rectangle)
			{
				Rectangle r = (Rectangle)obj;
				Rectangle screenR = GetScreenRectangle();
				screenR.X += r.X;
				screenR.Y += r.Y;
				screenR.Width = r.Width;
				screenR.Height = r.Height;
				
				rectangle = screenR;
			} 
			
			return rectangle;
		}

		/// <summary>
		/// Maps each named location to its measuring routine. These are the same names
		/// GetActionArgs records, and a location matching none of them throws
		/// UnsupportedSubitemException.
		/// </summary>
		private object GetLocationRectangle(IntPtr hWnd, Location location)
		{
			if (location.IsScrollLeftButton())
			{
				return GetPrevButtonRectangle(hWnd);
			} 
			else if (location.IsScrollRightButton())
			{
				return GetNextButtonRectangle(hWnd);
			} 
			else if (location.IsToday())
			{
				return GetTodayRectangle(hWnd);
			} 
			else if (location.IsMonth())
			{
				return GetMonthRectangle(hWnd);
			} 
			else if (location.IsYear())
			{
				return GetYearRectangle(hWnd);
			} 
			else if (location.IsScrollDownButton())
			{
				return GetScrollDownButtonRectangle(hWnd);
			} 
			else if (location.IsScrollUpButton())
			{
				return GetScrollUpButtonRectangle(hWnd);
			} 
            
			throw new UnsupportedSubitemException(location);
		}

		/// <summary>
		/// Finds the region for the scroll-left hit code by scanning the title band at half its
		/// height. Left is the first matching x from the control's left, and top is the first
		/// matching y from the control's top at that x. Width runs to one short of the first
		/// non-matching x, and height to the first match found scanning up from the title bottom.
		/// Returns null if the title bottom is missing or the result is all zero.
		/// </summary>
		private object GetPrevButtonRectangle(IntPtr hWnd)
		{
			object rectangle = null;
			int titleBottom = GetTitleBottom(hWnd);
			
			if (titleBottom > 0)
			{
				Rectangle screenRectangle = GetScreenRectangle();
                
				Rectangle rightArrowButtonRectangle = Rectangle.Empty;

				if (rightArrowButtonRectangle.X >= 0)
				{
                    
					rightArrowButtonRectangle.X = FindX(hWnd, 0, screenRectangle.Width, titleBottom / 2, 0x02010003, false);
					rightArrowButtonRectangle.Y = FindY(hWnd, rightArrowButtonRectangle.X, 0, screenRectangle.Height, 0x02010003, false);
					rightArrowButtonRectangle.Width = FindX(hWnd, rightArrowButtonRectangle.X, screenRectangle.Width, titleBottom / 2, 0x02010003, true) -1 - rightArrowButtonRectangle.X;
					rightArrowButtonRectangle.Height = FindY(hWnd, rightArrowButtonRectangle.X, titleBottom, -1, 0x02010003, false) - rightArrowButtonRectangle.Y;
                    
					if (!rightArrowButtonRectangle.IsEmpty)
					{
						rectangle = rightArrowButtonRectangle;
					} 
				} 
			} 

			return rectangle;
		}

		/// <summary>
		/// Uses the same scan pattern for the title month text: its left edge is the first month
		/// pixel at half the title height, and its right edge lies just before the first non-month
		/// pixel after it. Returns null when no month pixel is found on that line.
		/// </summary>
		private object GetMonthRectangle(IntPtr hWnd)
		{
			object rectangle = null;
			int titleBottom = GetTitleBottom(hWnd);
			
			if (titleBottom > 0)
			{
				Rectangle screenRectangle = GetScreenRectangle();
                
				Rectangle monthRectangle = Rectangle.Empty;

				monthRectangle.X = FindX(hWnd, 0, screenRectangle.Width, titleBottom / 2, CalendarLayer.MCHT_TITLEMONTH, false);
				if (monthRectangle.X >= 0)
				{
					monthRectangle.Y = FindY(hWnd, monthRectangle.X, 0, titleBottom, CalendarLayer.MCHT_TITLEMONTH, false);
					monthRectangle.Width = FindX(hWnd, monthRectangle.X, screenRectangle.Width, titleBottom / 2, CalendarLayer.MCHT_TITLEMONTH, true) -1 - monthRectangle.X;
					monthRectangle.Height = FindY(hWnd, monthRectangle.X, titleBottom, -1, CalendarLayer.MCHT_TITLEMONTH, false) - monthRectangle.Y;
                    
					if (!monthRectangle.IsEmpty)
					{
						rectangle = monthRectangle;
					} 
				} 
			} 

			return rectangle;
		}

		/// <summary>
		/// Scans the title band from the right for the year text: right is the first year pixel
		/// from the right edge, and left is one past the first non-year pixel further left.
		/// Example: year pixels at x 120..150 give right 150, left 120 and width 30. Top and bottom
		/// come from vertical scans at the left edge within the title band.
		/// </summary>
		private object GetYearRectangle(IntPtr hWnd)
		{
			object rectangle = null;
			int titleBottom = GetTitleBottom(hWnd);
			
			if (titleBottom > 0)
			{
				Rectangle screenRectangle = GetScreenRectangle();
                
				Rectangle yearRectangle = Rectangle.Empty;
				int right = FindX(hWnd, screenRectangle.Width, -1, titleBottom / 2, CalendarLayer.MCHT_TITLEYEAR, false);
				if (right >= 0)
				{
					yearRectangle.X = FindX(hWnd, right, -1, titleBottom / 2, CalendarLayer.MCHT_TITLEYEAR, true) + 1;
					yearRectangle.Y = FindY(hWnd, yearRectangle.X, 0, titleBottom, CalendarLayer.MCHT_TITLEYEAR, false);
					yearRectangle.Width = right - yearRectangle.X;
					yearRectangle.Height = FindY(hWnd, yearRectangle.X, yearRectangle.Y, titleBottom, CalendarLayer.MCHT_TITLEYEAR, true) - 1 - yearRectangle.Y;
					
					if (!yearRectangle.IsEmpty)
					{
						rectangle = yearRectangle;
					} 
				} 
			} 
            
			return rectangle;
		}

		/// <summary>
		/// The scroll-down button is the lower half of the up-down rectangle, measured up from its
		/// bottom. Example: Top 100 and Height 21 give a rectangle starting at y 111 with height
		/// 10.
		/// </summary>
		private object GetScrollDownButtonRectangle(IntPtr hWnd)
		{
			object rectangle = null;
			Rectangle udRectangle = CalendarLayer.GetUpDownClientRectangle(hWnd);

			if (!udRectangle.IsEmpty)
			{
				rectangle = new Rectangle(udRectangle.Left, udRectangle.Bottom - (udRectangle.Height / 2), udRectangle.Width, (udRectangle.Height / 2));
			}

			return rectangle;
		}

		/// <summary>
		/// The scroll-up button is the upper half of the up-down rectangle, its height rounded
		/// down.
		/// </summary>
		private object GetScrollUpButtonRectangle(IntPtr hWnd)
		{
			object rectangle = null;
			Rectangle udRectangle = CalendarLayer.GetUpDownClientRectangle(hWnd);

			if (!udRectangle.IsEmpty)
			{
				rectangle = new Rectangle(udRectangle.Left, udRectangle.Top, udRectangle.Width, (udRectangle.Height / 2));
			}

			return rectangle;
		}

		/// <summary>
		/// Finds the bottom of the title area along the control's vertical centre line. It first
		/// finds the y where hit code 0x00010000 begins, then searches from there for the first y
		/// with hit code 0x00020002. Returns -1 when the second scan finds nothing; callers screen
		/// that out with their titleBottom &gt; 0 checks.
		/// </summary>
		private int GetTitleBottom(IntPtr hWnd)
		{
			Rectangle screenRectangle = GetScreenRectangle();
			int horzScrollUpDownComboBottom = FindY(hWnd, screenRectangle.Width/2, 0, screenRectangle.Height, 0x00010000, false);
			int vertTitleBottom = FindY(hWnd, screenRectangle.Width/2, horzScrollUpDownComboBottom, screenRectangle.Height, 0x00020002, false);

			return vertTitleBottom;
		}

		/// <summary>
		/// Finds the region for the scroll-right hit code the way GetYearRectangle does. The right
		/// edge is the first matching x from the right, and the left edge is one past the first
		/// non-matching x further left. Height comes from a scan up from the title bottom.
		/// </summary>
		private object GetNextButtonRectangle(IntPtr hWnd)
		{
			object rectangle = null;
			int titleBottom = GetTitleBottom(hWnd);
			
			if (titleBottom > 0)
			{
				Rectangle screenRectangle = GetScreenRectangle();
                
				Rectangle leftArrowRectangle = Rectangle.Empty;
				int right = FindX(hWnd, screenRectangle.Width, -1, titleBottom / 2, 0x01010003, false);
				
				if (right >= 0)
				{
					leftArrowRectangle.X = FindX(hWnd, right, -1, titleBottom / 2, 0x01010003, true) + 1;
					leftArrowRectangle.Y = FindY(hWnd, leftArrowRectangle.X, 0, screenRectangle.Height, 0x01010003, false);
					leftArrowRectangle.Width = right - leftArrowRectangle.X;
					leftArrowRectangle.Height = FindY(hWnd, leftArrowRectangle.X, titleBottom, -1, 0x01010003, false) - leftArrowRectangle.Y;
                    
					if (!leftArrowRectangle.IsEmpty)
					{
						rectangle = leftArrowRectangle;
					} 
				} 
			} 
            
			return rectangle;
		}

		/// <summary>
		/// Finds the today link by scanning up the control's vertical centre line from the bottom
		/// edge. Returns null when the style hides the link, the title bottom is missing, or no
		/// link pixel is found.
		/// </summary>
		private object GetTodayRectangle(IntPtr hWnd)
		{
			object rectangle = null;

			if (HasTodayLink())
			{
				int titleBottom = GetTitleBottom(hWnd);

				if (titleBottom > 0)
				{
					Rectangle screenRectangle = GetScreenRectangle();
                    
					Rectangle todayRectangle = Rectangle.Empty;
					int bottom = FindY(hWnd, screenRectangle.Width / 2, screenRectangle.Height, -1, CalendarLayer.MCHT_TODAYLINK, false);

					if (bottom >= 0)
					{
						// The link's top is one below the first non-link pixel above its bottom,
						// so Height spans the matched rows. X and Width then come from horizontal
						// scans along that top row, one from the left and one from the right.
						todayRectangle.Y = FindY(hWnd, screenRectangle.Width / 2, bottom, -1, CalendarLayer.MCHT_TODAYLINK, true) + 1;
						todayRectangle.Height = bottom - todayRectangle.Y;
						todayRectangle.X = FindX(hWnd, 0, screenRectangle.Width, todayRectangle.Y, CalendarLayer.MCHT_TODAYLINK, false);
						todayRectangle.Width = FindX(hWnd, screenRectangle.Width, -1, todayRectangle.Y, CalendarLayer.MCHT_TODAYLINK, false) - todayRectangle.X;
                        
						if (!todayRectangle.IsEmpty)
						{
							rectangle = todayRectangle;
						} 
					} 
				} 
			} 

			return rectangle;
		}

		/// <summary>
		/// Walks along row y from startX toward stopX, with stopX excluded, hit-testing each pixel
		/// in whichever direction reaches it. It returns the first x whose hit code equals
		/// htiStopMask, or differs from it when notCondition is true, and -1 when none does. The
		/// mask is compared for equality, not as bits. Example: startX 200 and stopX -1 test x 200
		/// down to 0.
		/// </summary>
		private int FindX(IntPtr hWnd, int startX, int stopX, int y, uint htiStopMask, bool notCondition)
		{
			bool bDebug = false;
			
			if (bDebug)
			{
				Hover(1);
			}
            
			int x = -1;
			MCHITTESTINFO hti = new MCHITTESTINFO();
			object obj = null;
			Point pt = new Point(startX, y);
			int step = (((startX <= stopX)) ? 1 : -1);
            
			for (int i = startX; ((step > 0 && i < stopX) || (step < 0 && i > stopX)); i += step)
			{
				pt.X = i;
				
				if (bDebug)
				{
					Click(pt);
				}

				obj = CalendarLayer.HitTest(hWnd, pt);
				if (obj is MCHITTESTINFO)
				{
					hti = (MCHITTESTINFO)obj;
					
					if ((!notCondition && (hti.uHit == htiStopMask)) || (notCondition && (hti.uHit != htiStopMask)))
					{
						x = pt.X;
						break;
					}
				}
			}

			return x;
		}

		/// <summary>
		/// FindY is the same scan along column x, returning the first matching y or -1.
		/// </summary>
		private int FindY(IntPtr hWnd, int x, int startY, int stopY, uint htiStopMask, bool notCondition)
		{
			bool bDebug = false;

			if (bDebug)
			{
				Hover(1);
			}
			
            
			int y = -1;
			MCHITTESTINFO hti = new MCHITTESTINFO();
			object obj = null;
			Point pt = new Point(x, startY);
			int step = (((startY <= stopY)) ? 1 : -1);
            
			// Equal start and stop give a step of 1 and no iterations, so the result is -1.
			for (int i = startY; ((step > 0 && i < stopY) || (step < 0 && i > stopY)); i += step)
			{
				pt.Y = i;
				
				if (bDebug)
				{
					Click(pt);
				}

				obj = CalendarLayer.HitTest(hWnd, pt);
				if (obj is MCHITTESTINFO)
				{
					hti = (MCHITTESTINFO)obj;
					
					if ((!notCondition && (hti.uHit == htiStopMask)) || (notCondition && (hti.uHit != htiStopMask)))
					{
						y = pt.Y;
						break;
					}
				}
			}

			return y;
		}

		/// <summary>
		/// Applies the same offsetting as GetCalendarScreenRectangle to a date's client rectangle.
		/// It returns null when the date is not found in the grid.
		/// </summary>
		public object GetDateScreenRectangle(Date date)
		{
			object rectangle = null;
			IntPtr hWnd = theTestObject.HWND;
			object obj = GetDateRectangle(hWnd, date);
            
			if (obj is Rectangle)
			{
				Rectangle r = (Rectangle)obj;
				Rectangle screenR = GetScreenRectangle();
				screenR.X += r.X;
				screenR.Y += r.Y;
				screenR.Width = r.Width;
				screenR.Height = r.Height;
				rectangle = screenR;
			} 
            
			return rectangle;
		}

		/// <summary>
		/// Looks for a date by hit-testing the centre of each of the 42 grid cells. Each centre is
		/// converted from screen to client coordinates by subtracting the control's origin, and a
		/// null cell ends that row's column loop. The returned rectangle is client-relative, as
		/// GetDateScreenRectangle expects.
		/// </summary>
		private object GetDateRectangle(IntPtr hWnd, Date date)
		{
			object rectangle = null;
			Rectangle screenRectangle = Rectangle.Empty;
			Rectangle cellRectangle = Rectangle.Empty;
			Rectangle screenR = GetScreenRectangle();
			MCHITTESTINFO hti = new MCHITTESTINFO();
			object obj = null;
            
			for (int i = 0; i < 6; i++)
			{
				for (int j = 0; j < 7; j++)
				{
					Cell cell = new Cell(new Row(i), new Column(j));
					obj = GetCellScreenRectangle(cell);
					
					if (obj == null)
					{
						break;
					} 

					cellRectangle = (Rectangle)obj;
					// Example: a cell at screen (520, 372), sized 20 by 15, in a control at (500,
					// 300) is tested at client point (30, 79).
					Point pt = new Point(cellRectangle.X - screenR.X + (cellRectangle.Width / 2), cellRectangle.Y - screenR.Y + (cellRectangle.Height / 2));
					obj = CalendarLayer.HitTest(hWnd, pt);
					
					if (obj is MCHITTESTINFO)
					{
						hti = (MCHITTESTINFO)obj;
                        
						if (hti.st.wMonth == date.GetMonth() && hti.st.wDay == date.GetDay() && hti.st.wYear == date.GetYear())
						{
							rectangle = new Rectangle(cellRectangle.X - screenR.X, cellRectangle.Y - screenR.Y, cellRectangle.Width, cellRectangle.Height);
							break;
						} 
					} 
				} 
			} 

			return rectangle;
		}

		/// <summary>
		/// Answers calendar properties from CalendarLayer queries. Dates come back as
		/// DateTime.ToLongDateString text, so the wording follows the current culture. A failed
		/// query leaves the result null, and names not handled here go to the base class.
		/// </summary>
		public override object GetProperty(string propertyName)
		{
			IntPtr hWnd = theTestObject.HWND;
			object property = null;

			// For single-select controls, both the date and the text property report the current
			// selection. For multi-select controls, text reports the start of the range instead.
			if (!IsMultiSelect() && (propertyName.Equals(PROPERTY_DATE) || propertyName.Equals(PropertyNames.PROPERTY_TEXT)))
			{
				SYSTEMTIME selectedDate = new SYSTEMTIME();
				if (CalendarLayer.GetCurrentSelectedDate(hWnd, ref selectedDate) != 0)
				{
					DateTime ssDate = new DateTime(selectedDate.wYear, selectedDate.wMonth, selectedDate.wDay, 0, 0, 0);
					
						property = ssDate.ToLongDateString();
					
				} 
			}
			else 
			{
				if (IsMultiSelect() && (propertyName.Equals(PROPERTY_DATE_FIRST) || propertyName.Equals(PropertyNames.PROPERTY_TEXT)))
				{
					SYSTEMTIME[] dateRange = new SYSTEMTIME[2];
					if (CalendarLayer.GetSelectedDateRange(hWnd, dateRange) != 0)
					{
						DateTime ssDate = new DateTime(
                            dateRange[0].wYear,
                            dateRange[0].wMonth,
                            dateRange[0].wDay,
							0, 0, 0);
						
						property = ssDate.ToLongDateString();
					} 
				} 
				else if (IsMultiSelect() && propertyName.Equals(PROPERTY_DATE_LAST))
				{
					SYSTEMTIME[] dateRange = new SYSTEMTIME[2];
					if (CalendarLayer.GetSelectedDateRange(hWnd, dateRange) != 0)
					{
						DateTime ssDate = new DateTime(
                            dateRange[1].wYear,
                            dateRange[1].wMonth,
                            dateRange[1].wDay,
							0, 0, 0);
						
						property = ssDate.ToLongDateString();
					} 
				}
				else if (propertyName.Equals(PROPERTY_FIRST_DAY_OF_WEEK))
				{
					string day = CalendarLayer.GetFirstDayOfWeek(hWnd);
					
					// An empty first-day string becomes null.
					if (!day.Equals(string.Empty))
						property = day;
				}
				else if (propertyName.Equals(PropertyNames.PROPERTY_TEXT_COLOR))
				{
					property = CalendarLayer.GetTextColor(hWnd);
				}
				else if (propertyName.Equals(PropertyNames.PROPERTY_BACKGROUND_COLOR))
				{
					property = CalendarLayer.GetBackGroundColor(hWnd);
				}
				else if (propertyName.Equals(PROPERTY_MONTH_RANGE))
				{
					SYSTEMTIME[] rgDateRanges = new SYSTEMTIME[2];
					// Returns GetMonthRange's result directly, not a date string.
					property = CalendarLayer.GetMonthRange(hWnd, rgDateRanges);
				}
				else if (propertyName.Equals(PROPERTY_DATE_MIN) || propertyName.Equals(PROPERTY_DATE_MAX))
				{
					SYSTEMTIME[] rgDateRanges = new SYSTEMTIME[2];
					// Flag 0x0001 must be set for element 0 to be read as the minimum, and 0x0002
					// for element 1 as the maximum. Otherwise the literal "value not set" is
					// returned, not null.
					int flags = CalendarLayer.GetRange(hWnd, rgDateRanges); 
					DateTime dTime;
					
					if (propertyName.Equals(PROPERTY_DATE_MIN) && ((flags & 0x0001) == 0x0001))
					{
						dTime = new DateTime(rgDateRanges[0].wYear, rgDateRanges[0].wMonth, rgDateRanges[0].wDay, 0, 0, 0);
						property = dTime.ToLongDateString();
					}
					else if (propertyName.Equals(PROPERTY_DATE_MAX) && ((flags & 0x0002) == 0x0002))
					{
						dTime = new DateTime(rgDateRanges[1].wYear, rgDateRanges[1].wMonth, rgDateRanges[1].wDay, 0, 0, 0);
						property = dTime.ToLongDateString();
					}
					else
					{
						property = "value not set";
					}
				}
				else if (propertyName.Equals(PROPERTY_TODAY))
				{
					SYSTEMTIME monthCalToday = new SYSTEMTIME();
					if (CalendarLayer.GetToday(hWnd, ref monthCalToday) != 0)
					{
						DateTime dTime;
						dTime = new DateTime(monthCalToday.wYear, monthCalToday.wMonth, monthCalToday.wDay, 0, 0, 0);
						property = dTime.ToLongDateString();
					}
				}
				else if (propertyName.Equals(PROPERTY_MAX_SEL_COUNT))
				{
					property = CalendarLayer.GetMaxSelCount(hWnd);
				}
				else
				{
					property = base.GetProperty(propertyName);
				}
            
			} 
            
			return property;
		}

		/// <summary>
		/// Starts from the base properties and adds this control's values. Hashtable.Add throws
		/// ArgumentException on a duplicate key, and the selected-date keys depend on the select
		/// style, so one or two of them appear.
		/// </summary>
		public override Hashtable GetProperties()
		{
			IntPtr hWnd = theTestObject.HWND;
			Hashtable properties = base.GetProperties();
            
			if (!IsMultiSelect())
			{
				properties.Add(PROPERTY_DATE, GetProperty(PROPERTY_DATE));
			}
			else
			{
				properties.Add(PROPERTY_DATE_FIRST, GetProperty(PROPERTY_DATE_FIRST));
				properties.Add(PROPERTY_DATE_LAST, GetProperty(PROPERTY_DATE_LAST));
			}

			properties.Add(PROPERTY_FIRST_DAY_OF_WEEK, GetProperty(PROPERTY_FIRST_DAY_OF_WEEK));
			
			//		The following 2 properties are Text and TextColor, respectively - the CalendarProxy has defined these
			//		attributes so that they come back as empty strings - since it is rarely useful information for a 
			//		calendar control.  In this MonthCalProxy however, we actually want to always compare the Text attribute - since
			//		this is actually very significant - most importanly it can serve as a unique identifier for a single MonthCalProxy
			//		after we have done a verification - that is, we can record a verification of the date, let the user modify the date
			//		and then -after such a modification - verify that the Text attribute in the properties still reflects the recorded
			//		verification date - if it doesn't - we should throw a compareproperty exception and therefore catch the users 
			//		modified verification on playback
			
			if (properties.Contains(PropertyNames.PROPERTY_TEXT))
			{
				//Necessary because it will not override the existing one
				properties.Remove(PropertyNames.PROPERTY_TEXT);
			}
			properties.Add(PropertyNames.PROPERTY_TEXT, GetProperty(PropertyNames.PROPERTY_TEXT));
			
			if (properties.Contains(PropertyNames.PROPERTY_TEXT_COLOR))
			{
				//Necessary because it will not override the existing one
				properties.Remove(PropertyNames.PROPERTY_TEXT_COLOR);
			}

			properties.Add(PropertyNames.PROPERTY_TEXT_COLOR, GetProperty(PropertyNames.PROPERTY_TEXT_COLOR));
			
			if (properties.Contains(PropertyNames.PROPERTY_BACKGROUND_COLOR))
			{
				//Necessary because it will not override the existing one
				properties.Remove(PropertyNames.PROPERTY_BACKGROUND_COLOR);
			}

			properties.Add(PropertyNames.PROPERTY_BACKGROUND_COLOR, GetProperty(PropertyNames.PROPERTY_BACKGROUND_COLOR));
			// Values may be null where a query failed; Hashtable accepts null values, so those
			// keys are still present.
			properties.Add(PROPERTY_MONTH_RANGE, GetProperty(PROPERTY_MONTH_RANGE));
			properties.Add(PROPERTY_DATE_MIN, GetProperty(PROPERTY_DATE_MIN));
			properties.Add(PROPERTY_DATE_MAX, GetProperty(PROPERTY_DATE_MAX));
			properties.Add(PROPERTY_TODAY, GetProperty(PROPERTY_TODAY));
			properties.Add(PROPERTY_MAX_SEL_COUNT, GetProperty(PROPERTY_MAX_SEL_COUNT));

			return properties;
		}

		/// <summary>
		/// Only the select action is supported, and only with a Date start. Other actions throw
		/// UnsupportedActionException and other subitems UnsupportedSubitemException. A zero return
		/// from the CalendarLayer setter throws UnableToPerformActionException.
		/// </summary>
		public override void SetState(Action action, Subitem start, Subitem end)
		{
			IntPtr hWnd = theTestObject.HWND;

			if (action.IsSelect())
			{
				if (!IsMultiSelect() && start is Date)
				{
					Date date = (Date)start;
					SYSTEMTIME selectDate = new SYSTEMTIME();
					// Date parts are narrowed to ushort to fit the SYSTEMTIME fields; the
					// remaining fields stay zero.
					selectDate.wMonth = (ushort)date.GetMonth();
					selectDate.wDay = (ushort)date.GetDay();
					selectDate.wYear = (ushort)date.GetYear();

					
					if (CalendarLayer.SetCurrentSelectedDate(hWnd, selectDate) == 0)
					{
						throw new UnableToPerformActionException();
					} 
				}
				else if (IsMultiSelect() && start is Date)
				{
					Date date = (Date)start;
					SYSTEMTIME[] selectDateRange = new SYSTEMTIME[2];
					selectDateRange[0].wMonth = (ushort)date.GetMonth();
					selectDateRange[0].wDay = (ushort)date.GetDay();
					selectDateRange[0].wYear = (ushort)date.GetYear();

					if (end is Date)
					{
						date = (Date)end;
						selectDateRange[1].wMonth = (ushort)date.GetMonth();
						selectDateRange[1].wDay = (ushort)date.GetDay();
						selectDateRange[1].wYear = (ushort)date.GetYear();
					}
					else
					{
						// Without an end date, the range collapses to the single start day.
						selectDateRange[1] = selectDateRange[0];
					}

					if (CalendarLayer.SetSelectedDateRange(hWnd, selectDateRange) == 0)
					{
						throw new UnableToPerformActionException();
					} 
				}
				else
				{
					throw new UnsupportedSubitemException(start);
				} 
			}
			else
			{
				throw new UnsupportedActionException(action);
			} 
		}

		/// <summary>
		/// Offers exactly one test data type, chosen by the select style, so verification records
		/// either a single date or a range.
		/// </summary>
		public override Hashtable GetTestDataTypes()
		{
			Hashtable testDataTypes = new HashtableEx();

			if (IsMultiSelect())
			{
				testDataTypes.Add(TESTDATA_SELECTED_RANGE, TESTDATA_SELECTED_RANGE_DESCRIPTION);
			}
			else
			{
				testDataTypes.Add(TESTDATA_SELECTED, TESTDATA_SELECTED_DESCRIPTION);
			} 

			return testDataTypes;
		}

		private bool IsMultiSelect()
		{
			IntPtr hWnd = theTestObject.HWND;
			// The style is read from the window on every call, so a change to the control's style
			// is seen by the next property or selection call.
			long style = Win32Layer.GetWindowLongPtr(hWnd, GetWindowLong.GWL_STYLE);
            
			return (((style & CalendarLayer.MCS_MULTISELECT)) == CalendarLayer.MCS_MULTISELECT);
		}

		private bool HasTodayLink()
		{
			IntPtr hWnd = theTestObject.HWND;
			long style = Win32Layer.GetWindowLongPtr(hWnd, GetWindowLong.GWL_STYLE);

			// The today link counts as present unless the MCS_NOTODAY bit is set.
			return (((style & CalendarLayer.MCS_NOTODAY)) != CalendarLayer.MCS_NOTODAY);
		}

		/// <summary>
		/// Single-date data is a text holding the long date string. Range data is a masked property
		/// set with first and last entries. Both return null when CalendarLayer reports failure,
		/// and other types go to the base class.
		/// </summary>
		public override ITestData GetTestData(string testDataType)
		{
			ITestData testData = null;
			IntPtr hWnd = theTestObject.HWND;
			switch (testDataType)
			{
				case TESTDATA_SELECTED:
				{
					SYSTEMTIME selectedDate = new SYSTEMTIME();
					if (CalendarLayer.GetCurrentSelectedDate(hWnd, ref selectedDate) != 0)
					{
						DateTime dTime = new DateTime(selectedDate.wYear, selectedDate.wMonth, selectedDate.wDay, 0, 0, 0);
						testData = new TestDataText(dTime.ToLongDateString());
					}
					
					break;
				}

				case TESTDATA_SELECTED_RANGE:
				{
					SYSTEMTIME[] range = new SYSTEMTIME[2];
					if (CalendarLayer.GetSelectedDateRange(hWnd, range) != 0)
					{
						MaskedPropertySet maskedPropertySet = new MaskedPropertySet();
						DateTime dTime = new DateTime(range[0].wYear, range[0].wMonth, range[0].wDay, 0, 0, 0);
						maskedPropertySet.AddProperty(PROPERTY_DATE_FIRST, dTime.ToLongDateString(), false);
						dTime = new DateTime(range[1].wYear, range[1].wMonth, range[1].wDay, 0, 0, 0);
						maskedPropertySet.AddProperty(PROPERTY_DATE_LAST, dTime.ToLongDateString(), false);
						testData = new TestData();
						testData.SetData(maskedPropertySet);
					}
					break;
				}
						
				default:
				{
					testData = base.GetTestData(testDataType);
					break;
				}
			}//switch
            
			return testData;
		}

		/// <summary>
		/// These ITopWindow operations are not supported here; each throws with the object class
		/// name and the method name.
		/// </summary>
		public void Close()
		{
			throw new UnsupportedMethodException(GetObjectClassName(), "Close");
		}

		public bool IsIconified()
		{
			throw new UnsupportedMethodException(GetObjectClassName(), "IsIconified");
		}

		public void Maximize()
		{
			throw new UnsupportedMethodException(GetObjectClassName(), "Maximize");
		}

		public void Minimize()
		{
			throw new UnsupportedMethodException(GetObjectClassName(), "Minimize");
		}

		public void Move(Point screenPt)
		{
			throw new UnsupportedMethodException(GetObjectClassName(), "Move");
		}

		public void Resize(int width, int height)
		{
			throw new UnsupportedMethodException(GetObjectClassName(), "Resize");
		}

		public void Restore()
		{
			throw new UnsupportedMethodException(GetObjectClassName(), "Restore");
		}

		public void Activate()
		{
			throw new UnsupportedMethodException(GetObjectClassName(), "Activate");
		}

		public void ClickDisabled()
		{
			throw new UnsupportedMethodException(GetObjectClassName(), "ClickDisabled");
		}

		public void ContextHelp()
		{
			throw new UnsupportedMethodException(GetObjectClassName(), "ContextHelp");
		}

		public void InputChars(string characters)
		{
			// Keyboard input is handed to a new TopLevelWindowProxy built on the same domain,
			// channel and test object, so it reaches this same window.
			TopLevelWindowProxy proxy = new TopLevelWindowProxy(domain, channel, theTestObject);
			proxy.InputChars(characters);
		}

		public void InputKeys(string keys)
		{
			TopLevelWindowProxy proxy = new TopLevelWindowProxy(domain, channel, theTestObject);
			proxy.InputKeys(keys);
		}
	}
}
