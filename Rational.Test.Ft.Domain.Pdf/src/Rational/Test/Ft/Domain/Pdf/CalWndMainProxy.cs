/*
 * Maps a calendar window's screen area onto a grid of 6 week rows by 7 day columns, finds cells by
 * pixel arithmetic, and exposes the window's text as a date property and as selected test data.
 * GetActionArgs and GetCellScreenRectangle both take their geometry from
 * GetCalendarScreenRectangle, which cuts the day-of-week header off the control's screen
 * rectangle. The date property, the properties table and the test-data types all depend on the
 * text property. Setting state is rejected.
 */
namespace Rational.Test.Ft.Domain.Pdf
{
	using System.Collections;
	using Rational.Test.Ft.Domain.Swing.Impl;
	using Rational.Test.Ft.Script;
	using Rational.Test.Ft.Vp;
	using Rational.Test.Ft.Vp.Impl;
	
	[Supports(ControlType.Calendar)]
	public class CalWndMainProxy : CalendarProxy
	{
		public CalWndMainProxy(PdfTestDomainImplementation domain, IChannel channel, IWinControl theTestObject) : base(domain, channel, theTestObject)
		{
		}
		protected override System.Collections.ArrayList GetActionArgs(System.Drawing.Point point)
		{
            System.IntPtr hWnd = theTestObject.HWND;
            System.Collections.ArrayList args = null;
			// The override ignores the handle. When it yields an empty rectangle, the base class
			// computes the arguments instead.
			System.Drawing.Rectangle calendarRectangle = GetCalendarScreenRectangle(hWnd);
			if (!calendarRectangle.IsEmpty)
			{
				args = SetActionArgs(point, calendarRectangle);
			}
			else
			{
				return base.GetActionArgs(point);
			}
			return args;
		}
        public override System.Drawing.Rectangle GetCalendarScreenRectangle(System.IntPtr hWnd)
		{
			System.Drawing.Rectangle calendarRectangle = GetScreenRectangle();
			// The header is taken as one seventh of the height, plus a small margin. For example,
			// a height of 140 gives dowHeight 20, so Y moves down by 22 and the height shrinks by
			// 23 to 117.
			int dowHeight = calendarRectangle.Height/7;
			calendarRectangle.Y += (dowHeight+2);
			calendarRectangle.Height -= (dowHeight+3);
			return calendarRectangle;
		}
		public override System.Object GetCellScreenRectangle(Cell cell)
		{
			System.Object result = null;
			
			System.Drawing.Rectangle rect = System.Drawing.Rectangle.Empty;
            System.Drawing.Rectangle calendarRectangle = GetCalendarScreenRectangle(System.IntPtr.Zero);
			
			// A row outside 0–5 or a column outside 0–6 returns null rather than a rectangle.
			if ((!calendarRectangle.IsEmpty) && (cell.GetRow().GetIndex().GetIndex() >= 0 && cell.GetRow().GetIndex().GetIndex() < 6 && cell.GetColumn().GetIndex().GetIndex() >= 0 && cell.GetColumn().GetIndex().GetIndex() < 7))
			{
				// Integer division drops the remainder. With a height of 117, rowHeight is 19, so
				// row 2 starts 38 pixels down and, after the 2-pixel inset, is 15 high.
				int rowHeight = calendarRectangle.Height / 6;
				int rowY = calendarRectangle.Y;
				
				for (int i = 0; i < cell.GetRow().GetIndex().GetIndex(); i++)
				{
					rowY += rowHeight;
				}
				
				rect.Y = rowY + 2;
				rect.Height = rowHeight - 4;
				
				// With a width of 140, colWidth is 20, so column 3 starts 62 pixels from the left
				// and is 16 wide.
				int colWidth = calendarRectangle.Width / 7;
				int colX = calendarRectangle.X;
				for (int i = 0; i < cell.GetColumn().GetIndex().GetIndex(); i++)
				{
					colX += colWidth;
				}
				rect.X = colX + 2;
				rect.Width = colWidth - 4;
				result = rect;
			}
			return result;
		}
		public override System.Object GetProperty(System.String propertyName)
		{
			if (propertyName.Equals(CalWndMainProxy.PROPERTY_DATE))
			{
				// The date is the text property itself. Null text throws, and a non-string value
				// fails the cast.
				System.Object propertyValue = base.GetProperty(PropertyNames.PROPERTY_TEXT);
				if (propertyValue != null)
				{
					return (string) propertyValue;
				}
				else
				{
					throw new PropertyNotFoundException(propertyName);
				}
			}
			else
			{
				return base.GetProperty(propertyName);
			}
		}
		public override System.Collections.Hashtable GetProperties()
		{
			System.Collections.Hashtable propertiesTable = base.GetProperties();
			// The date is added only when the text property exists, and Hashtable.Add throws if the
			// base already holds this key.
			if (GetProperty(PropertyNames.PROPERTY_TEXT) != null)
			{
				propertiesTable.Add(CalWndMainProxy.PROPERTY_DATE, GetProperty(CalWndMainProxy.PROPERTY_DATE));
			}
			return propertiesTable;
		}
		public override void  SetState(Rational.Test.Ft.Script.Action action, Subitem start, Subitem end)
		{
			throw new UnsupportedMethodException(GetObjectClassName(), "setState");
		}
		public override System.Collections.Hashtable GetTestDataTypes()
		{
			System.Collections.Hashtable testDataTypes = new Rational.Test.Ft.Sys.HashtableEx();
			
			if (GetProperty(PropertyNames.PROPERTY_TEXT) != null)
			{
				// Selected test data is offered only when text exists.
				testDataTypes.Add(TESTDATA_SELECTED, TESTDATA_SELECTED_DESCRIPTION);
			}
			
			return testDataTypes;
		}
		public override ITestData GetTestData(System.String testDataType)
		{
			ITestData testData = null;
			
			switch (testDataType)
			{
				
				case TESTDATA_SELECTED: 
					// The selected data wraps the date string, so a missing text property throws
					// here.
					testData = new TestDataText((System.String) GetProperty(PROPERTY_DATE));
					break;
				
				default: 
					testData = base.GetTestData(testDataType);
					break;
				
			}
			return testData;
		}
	}
}
