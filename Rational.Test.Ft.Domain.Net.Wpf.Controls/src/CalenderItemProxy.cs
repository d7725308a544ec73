/*
 * Turns mouse hits on a WPF CalendarItem into script subitems for recording, and finds the element
 * for a subitem again on playback. GetActionArgs hit-tests the point and climbs to the day,
 * month/year or navigation button under it. It maps that button to a Date, a "MONTH …"/"YEAR …"
 * Text, or a SCROLL_LEFT/SCROLL_RIGHT/CAPTION Location. FindSubitem reverses the mapping through
 * the findSubitemInfoForSubitem overloads, which fill a wpfCalendarSubitemInfo with the element
 * and a small rectangle to click. Date and Text lookups set the owning Calendar's DisplayDate, so
 * playback can change what the calendar shows. GetTestData reads the selection from that same
 * Calendar ancestor.
 */
using System;
using System.Collections;
using System.Diagnostics;

using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Domain.Net;
using Rational.Test.Ft.Script;
using Button = System.Windows.Controls.Button;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;

using System.Windows;
using System.Media;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Automation;
using System.Windows.Shapes;
using System.Windows.Automation.Peers;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	[ThreadingModel(ThreadingModel.STA)]
	internal class CalenderItemProxy : ControlWithSubobjectsProxy
	{
		/// <summary>
		/// The wrapped CalendarItem; the constructor casts theTestObject to it, so any other object
		/// type throws InvalidCastException there.
		/// </summary>
		public CalendarItem myTestObject;

		public CalenderItemProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
		{
			this.myTestObject = (CalendarItem) theTestObject; 
		}

		public override string GetTestObjectClassName()
		{
			// Script-side test object class, which exposes the calendar's days, months and buttons
			// as selectable subitems.
			return "WpfSelectGuiSubitemTestObject";
		}

		public override string GetRole()
		{
			return "Calendar";
		}

		/// <summary>
		/// Return the names of the subitems over which the point is clicked--we deliberately
		/// don't store this in 'clickArgs' because this should only be called once.
		/// </summary>
		protected override ArrayList GetActionArgs(System.Drawing.Point pt)
		{
			ArrayList args = new ArrayList();
			DependencyObject ancestor = null;
			FrameworkElement visual = null;
			
			CalendarItem testObject = (CalendarItem) this.theTestObject;
			Point ptScreen = new Point(pt.X, pt.Y);
			// The recorded point is in screen pixels; hit testing needs coordinates relative to
			// this CalendarItem.
			Point ptLocation = myTestObject.PointFromScreen(ptScreen);
			HitTestResult hitRes = VisualTreeHelper.HitTest((Visual) this.theTestObject, ptLocation);

			if(hitRes != null)
			{
				ancestor = hitRes.VisualHit;

				visual = (FrameworkElement)ancestor;

				// Climbs templated or logical parents from the hit element until it reaches a
				// Calendar or a calendar button. Any Button also ends the climb, so the navigation
				// buttons stop here too.
				while((visual != null) && !(visual is Calendar || visual is CalendarDayButton || visual is CalendarButton))
				{
					if(visual is Button)
						break;
					debug.Debug(this.theTestObject + "->GetActionArgs Visual Parent = " + visual);
					if(visual.TemplatedParent != null)
						visual = (FrameworkElement) visual.TemplatedParent;
					else if(visual.Parent != null)
						visual = (FrameworkElement) visual.Parent;
				} //End of while

				// Separately walks the visual tree from the hit element to find the owning
				// Calendar, whose DisplayMode decides the meaning of a CalendarButton hit.
				while((ancestor != null) && !(ancestor is Calendar))
					ancestor = VisualTreeHelper.GetParent(ancestor);

				// In Month mode a CalendarButton hit is swapped for the CalendarDayButton whose
				// automation bounding rectangle (in screen pixels) contains the raw point. If none
				// contains it, the CalendarButton stays.
				if(ancestor != null && ((Calendar)ancestor).DisplayMode == CalendarMode.Month && (visual is CalendarButton))
				{
					IEnumerator e = WpfUtil.GetVisualChildCollection<CalendarDayButton>((Calendar)ancestor).GetEnumerator();
					int i = 0;
					while(e.MoveNext())
					{
						CalendarDayButton item = (CalendarDayButton) e.Current;
						CalendarButtonAutomationPeer ap = new CalendarButtonAutomationPeer(item);
						if(ap.GetBoundingRectangle().Contains(WpfConverter.GetWpfPoint(pt)))
						{
							visual = item;
							break;
						}
						i++;
					}
				}

				// Calendar day and month buttons are Buttons too, so they reach this check. Only
				// Left, Right or Center alignment returns here; any other alignment falls through
				// to the type checks below.
				if(visual is Button)
				{
					HorizontalAlignment align = ((Button)visual).HorizontalAlignment;
					if(align == HorizontalAlignment.Left)
					{
						args.Add(new Location("SCROLL_LEFT"));
						return args;
					}
					else if(align == HorizontalAlignment.Right)
					{
						args.Add(new Location("SCROLL_RIGHT"));
						return args;
					}
					else if(align == HorizontalAlignment.Center)
					{
						args.Add(new Location("CAPTION"));
						return args;
					}
				}

				if(visual is CalendarDayButton)
				{
					if(((CalendarDayButton)visual).IsVisible)
					{
						// The day button's DataContext holds its DateTime. For example, 7 March
						// 2011 is recorded as Date(3, 7, 2011), with the month first.
						DateTime date = (DateTime)((CalendarDayButton)visual).DataContext; 
						int day = date.Day;
						int month = date.Month;
						int year = date.Year;
						args.Add(new Date(month, day, year));
						return args;
					}

					// A hidden day button yields no Date and falls back to the base arguments.
					return base.GetActionArgs(pt);
				}

				if(visual is CalendarButton)
				{
					DateTime date = (DateTime)((CalendarButton)visual).DataContext;
					TextBlock txtBlck = WpfUtil.GetVisualChild<TextBlock>((CalendarButton)visual);
					string loc;
					// In Year mode the month name comes from the button's TextBlock and the year
					// from its DataContext, e.g. "MONTH Mar 2011". FindSubitem's Text branch
					// parses this form back.
					if(((Calendar)ancestor).DisplayMode == CalendarMode.Year)
					{
						loc = "MONTH " + txtBlck.Text + " " +   date.Year.ToString();
						args.Add(new Text(loc));
						return args;
					}
					else if(((Calendar)ancestor).DisplayMode == CalendarMode.Decade)
					{
						// In Decade mode only the year is kept, e.g. "YEAR 2015". In any other
						// mode this branch adds nothing and falls through to the base arguments.
						loc = "YEAR " + date.Year.ToString(); 
						args.Add(new Text(loc));
						return args;
					}
				}
			}
			return base.GetActionArgs(pt);
		} //End of getActionArgs

		protected override void ProcessPreDownMouseEvent(IMouseActionInfo action)
		{
			IMouseEventInfo evt = action.GetEventInfo(0);
			int index = action.GetEventCount()-1;
			action.GetEventInfo(index);
			System.Drawing.Point pt = new System.Drawing.Point(evt.GetX(), evt.GetY());
			// Uses the base class's arguments for the pressed point and stores them in clickArgs.
			// When the base returns null, the base pre-down processing is skipped entirely.
			clickArgs = base.GetActionArgs(pt);
			if(clickArgs == null)
				return;
			base.ProcessPreDownMouseEvent(action);
		}

		protected override void ProcessPreUpMouseEvent(IMouseActionInfo action)
		{
			IMouseEventInfo evt = action.GetEventInfo(0);
			System.Drawing.Point pt = new System.Drawing.Point(evt.GetX(), evt.GetY());
			// For a multi-click that is not a drag, the release is ignored when the base finds no
			// arguments at the first event's point.
			if(action.GetClickCount() >= 2 && !action.IsDrag() && base.GetActionArgs(pt)==null)
				return;
			base.ProcessPreUpMouseEvent(action);
		}

		protected override WpfSubitemInfo FindSubitem(Subitem subitem)
		{
			// Starts as an empty info so callers get a non-null result even when no branch
			// matches; a match replaces it.
			WpfSubitemInfo result = new wpfCalendarSubitemInfo();
			CalendarItem root = this.myTestObject;

			if(subitem is Date)
			{	
				System.Collections.ArrayList childControlList;
				
				// Date lookup first scans the siblings of the first CalendarDayButton found under
				// this item, which are the currently shown day cells.
				childControlList = getListitemsForcontrol(typeof(CalendarDayButton));

				for(int i = 0 ; i < childControlList.Count ; i++){
					if(childControlList[i] is CalendarDayButton)
					{
						result = findSubitemInfoForSubitem((CalendarDayButton)childControlList[i], subitem);
						if(result != null && result.GetUIElement()!= null)
							break;
					}
				}
				
				//If its not been able to find the control with requested date , then try to find it searching from all 
				//childs of displaydate of calenderitem.

				if(result.GetUIElement() == null)
				{
					// No shown day cell matched. The owning Calendar's DisplayDate is set to the
					// requested date so its month gets rendered, then the day cells are scanned
					// again. new DateTime throws for an impossible date such as 31 February.
					int year = ((Date)subitem).GetYear();
					int month = ((Date)subitem).GetMonth();
					int day = ((Date)subitem).GetDay();
					DependencyObject parent = root;
					while (parent != null)
					{
						parent = VisualTreeHelper.GetParent(parent);
						if (parent is Calendar)
							break;
					}
					if (parent is Calendar)
					{
						((Calendar)parent).DisplayDate =  new DateTime(year , month , day);
						System.Collections.ArrayList childs = WpfUtil.GetChildren(WpfUtil.GetParent(WpfUtil.GetDescendantByType((Visual)parent , typeof(CalendarDayButton))));

						for(int i=0 ; i < childs.Count ; i++)
						{
							if(childs[i] is CalendarDayButton)
							{
								result = findSubitemInfoForSubitem((CalendarDayButton)childs[i] , subitem);
								if(result != null && result.GetUIElement()!= null)
									break;
							}
						} 
					}
				} 
			}
			else if(subitem is Location)
			{
				// Location lookup tries each Button under this item until one's alignment matches
				// the stored name.
				IEnumerator e = WpfUtil.GetVisualChildCollection<Button>(myTestObject).GetEnumerator();
				int i = 0;
				while(e.MoveNext())
				{
					Button item = (Button) e.Current;
					result = findSubitemInfoForSubitem(item , subitem);
					if(result!= null && result.GetUIElement()!= null)
						break;
					i++;
				}
			}
			else if(subitem is Text)
			{				
				DependencyObject parent = this.myTestObject;

				//MONTH <Month-name> <Year-number> / YEAR <Year-number>

				String[] text = ((Text)subitem).GetText().Split(new char[]{' '});
				String monthName;
				int month=0, year, result_month=0;
				// The first word, "MONTH" or "YEAR", selects both how DisplayDate is set and how
				// buttons are compared later. With any other word, DisplayDate stays at DateTime's
				// default value and result_month stays 0.
				String searchCriteria = text[0];
				DateTime displayDate = new DateTime();
				if(text[0].Equals("MONTH"))
				{
					monthName = text[1];
					month = WpfUtil.GetMonth(monthName);
					year = Int32.Parse(text[2]);
					result_month = month;
					// "MONTH Mar 2011" sets DisplayDate to 1 March 2011. result_month keeps only the
					// month number, and buttons are matched by month alone.
					displayDate = new DateTime(year ,month , 1);
				}
				// "YEAR 2015" shows 1 January 2015 and sets result_month to 2015. Buttons are then
				// compared by their year, not their month.
				if(text[0].Equals("YEAR"))
				{
					year = Int32.Parse(text[1]);
					displayDate = new DateTime(year ,1 , 1);
					result_month = year;
				}
							
				while(parent != null)
				{
					parent = VisualTreeHelper.GetParent(parent);
					if(parent is Calendar)
						break;
				}
				// The Calendar ancestor must exist to set DisplayDate. Without it the info
				// returned keeps no element.
				if(parent is Calendar)
				{
					((Calendar)parent).DisplayDate = displayDate;
					System.Collections.ArrayList childControlList = getListitemsForcontrol(typeof(CalendarButton));
				
					for(int i = 0 ; i < childControlList.Count ; i++){
						if(childControlList[i] is CalendarButton)
						{
							result = findSubitemInfoForSubitem((CalendarButton) childControlList[i], subitem , result_month , text[0]);
							if(result != null && result.GetUIElement()!= null)
								break;
						}
					}
				}
			
			} // End of else .. if subitem is Text

			return result;
		} //End of FindSubitem

		private System.Collections.ArrayList getListitemsForcontrol(Type descendantType)
		{
			// Takes the first descendant of the requested type and returns all children of its
			// parent, so the result may hold other element types. That is why every caller checks
			// each item's type.
			System.Collections.ArrayList itemsList = WpfUtil.GetChildren(WpfUtil.GetParent(WpfUtil.GetDescendantByType(this.myTestObject , descendantType)));
			return itemsList;
		}

		private WpfSubitemInfo findSubitemInfoForSubitem(System.Windows.Controls.Button btnctrl , Subitem subitem)
		{
			wpfCalendarSubitemInfo result = new wpfCalendarSubitemInfo();
			String name = ((Location) subitem).GetLocation();
			
			// Matching is by the button's horizontal alignment only: Left is SCROLL_LEFT, Right is
			// SCROLL_RIGHT, Center is CAPTION. The same mapping is used by GetActionArgs.
			if(btnctrl.HorizontalAlignment == HorizontalAlignment.Left || btnctrl.HorizontalAlignment == HorizontalAlignment.Right || btnctrl.HorizontalAlignment == HorizontalAlignment.Center)
			{
				if((name.Equals("SCROLL_LEFT") && btnctrl.HorizontalAlignment == HorizontalAlignment.Left) || name.Equals("SCROLL_RIGHT") && btnctrl.HorizontalAlignment == HorizontalAlignment.Right || name.Equals("CAPTION") && btnctrl.HorizontalAlignment == HorizontalAlignment.Center)
				{
					result.SetUIElement(btnctrl);

					ButtonAutomationPeer btnpr = new ButtonAutomationPeer(btnctrl);

					Point ptScreen = btnpr.GetClickablePoint();
					Point ptLocation = this.myTestObject.PointFromScreen(ptScreen);
					// A 2×2 rectangle centred on the clickable point, in this item's coordinates.
					// A point mapped to (40,10) gives (39,9)–(41,11).
					result.SetSubitemRect(new Rect(new Point(ptLocation.X - 1 , ptLocation.Y - 1) , new Point(ptLocation.X + 1 , ptLocation.Y + 1)));
				}
			}

			return result;
		}

		private WpfSubitemInfo findSubitemInfoForSubitem(CalendarButton clnbtnctrl , Subitem subitem , int month , String srchCrit)
		{
			wpfCalendarSubitemInfo result = new wpfCalendarSubitemInfo();
			if(clnbtnctrl.HasContent)
			{
				object o = clnbtnctrl.DataContext;

				// For "MONTH" the parameter is a month number and is compared with the button
				// date's Month. For "YEAR" it holds a year and is compared with the date's Year.
				if((srchCrit.Equals("MONTH") && month == ((DateTime) o).Month) || (srchCrit.Equals("YEAR") && month == ((DateTime) o).Year))
				{
					result.SetUIElement(clnbtnctrl);

					CalendarButtonAutomationPeer cbp = new CalendarButtonAutomationPeer(clnbtnctrl);

					// Keeps the automation bounding rectangle, which is in screen pixels.
					// GetClippedSubitemRect returns it unchanged for CalendarButtons.
					result.SetSubitemRect(cbp.GetBoundingRectangle());
				}
			}

			return result;
		}

		private WpfSubitemInfo findSubitemInfoForSubitem(CalendarDayButton clndrItmsctrl , Subitem subitem)
		{
			wpfCalendarSubitemInfo result = new wpfCalendarSubitemInfo();

			if(clndrItmsctrl.HasContent)
			{
				object o = clndrItmsctrl.DataContext;
				
				int day = ((Date) subitem).GetDay();
				int month = ((Date) subitem).GetMonth();
				int year = ((Date) subitem).GetYear();

				DateTime subitemDate = new DateTime(year , month , day);

				int itemDay = ((DateTime) o).Day;
			
				// Requires the full DateTime to be equal, including the time of day, so a
				// DataContext date with a nonzero time never matches.
				if(subitemDate == (DateTime) o)
				{
					result.SetUIElement(clndrItmsctrl);
					
					CalendarButtonAutomationPeer cbp = new CalendarButtonAutomationPeer(clndrItmsctrl);

					Point ptScreen = cbp.GetClickablePoint();
					Point ptLocation = this.myTestObject.PointFromScreen(ptScreen);
					result.SetSubitemRect(new Rect(new Point(ptLocation.X - 1 , ptLocation.Y - 1) , new Point(ptLocation.X + 1 , ptLocation.Y + 1)));
				}
			}

			return result;
		}//End of findSubitemInfo

		protected override Rect GetClickableRect(FrameworkElement frameworkElem)
		{
			// Defaults to the element's whole render area. A TextBlock child's area takes
			// precedence, then the first Image child's area.
			Rect clickableRect = new Rect(0, 0, frameworkElem.RenderSize.Width, frameworkElem.RenderSize.Height);
			Rect clickedText = Rect.Empty;
			Rect clickedImage = Rect.Empty;
			FrameworkElementAutomationPeer peer1 = new FrameworkElementAutomationPeer(frameworkElem);

			// GetChildren can return null for an element with no automation children; the empty
			// list keeps the loop valid.
			foreach (AutomationPeer peer2 in peer1.GetChildren() ?? new System.Collections.Generic.List<AutomationPeer>())
			{
				if (peer2 is TextBlockAutomationPeer)
				{
					clickedText = peer2.GetBoundingRectangle();
					// The peer's rectangle is in screen pixels; only its location is converted,
					// and its size is kept as is.
					clickedText = new Rect(frameworkElem.PointFromScreen(clickedText.Location), clickedText.Size);
					break;
				}
				else if (clickedImage == Rect.Empty && peer2 is ImageAutomationPeer)
				{
					clickedImage = peer2.GetBoundingRectangle();
					clickedImage = new Rect(frameworkElem.PointFromScreen(clickedImage.Location), clickedImage.Size);
				}
			}
			if (clickedText != Rect.Empty)
			{
				clickableRect = clickedText;
			}
			else if (clickedImage != Rect.Empty)
			{
				clickableRect = clickedImage;
			}
			return clickableRect;
		} //End of GetClickableRect

		public override System.Drawing.Rectangle GetClippedSubitemRect(WpfSubitemInfo info)
		{
			// CalendarButton rectangles skip the base clipping and are only converted to a
			// System.Drawing rectangle.
			if(info.GetUIElement() is CalendarButton)
			{
				return WpfConverter.GetNetRectangle(info.GetSubitemRect());
			}
			else
				return base.GetClippedSubitemRect(info);
		}

		public override Hashtable GetTestDataTypes()
		{
			Hashtable ht = new HashtableEx();
			// Only one verification point type is offered, chosen by whether the owning Calendar
			// allows selecting more than one date.
			if(isMultiSelectable())
				ht.Add("selectedDateRange" , TESTDATA_SELECTED_RANGE_DESCRIPTION);
			else
				ht.Add("selectedDate" , TESTDATA_SELECTED_DESCRIPTION);
			return ht;
		} // End of GetTestDataTypes

		public override ITestData GetTestData(string testDataType)
		{
			ITestData oTestData = null;
			
			CalendarItem root = this.myTestObject;
			DependencyObject parent = root;

			while(parent != null)
			{
				parent = VisualTreeHelper.GetParent(parent);
				if(parent is Calendar)
					break;
			}
			String tempData = String.Empty;
			switch(testDataType)
			{
				case "selectedDate":
				{
					DateTime child;
					try
					{
						// With nothing selected, the date currently displayed is reported instead.
						// The value is formatted as a long date in the current culture.
						if(((Calendar)parent).SelectedDate != null)
							child = (DateTime)((Calendar)parent).SelectedDate;
						else 
						child = ((Calendar)parent).DisplayDate;
					}
					catch(Exception e)
					{
						// Any failure, including a missing Calendar ancestor, is rethrown as
						// UnableToPerformActionException with the original message appended.
						throw new UnableToPerformActionException("MonthCalendarProxy.SetState" + e.Message);
					}
					oTestData = new TestDataText(child.ToLongDateString());
					break;
				}
				case "selectedDateRange":
				{
					SelectedDatesCollection dateCollection = ((Calendar)parent).SelectedDates;

					MaskedPropertySet dates = new MaskedPropertySet();
					IEnumerator e = dateCollection.GetEnumerator();
					int j =0;
					while(e.MoveNext())
					{
						// Each selected date becomes a property named Date0, Date1, … in
						// enumeration order, holding the DateTime's default string form.
						dates.AddProperty("Date" + j.ToString() , e.Current.ToString() , false);
						j++;
					}
					oTestData = new TestData();
					oTestData.SetData(dates);
					break;
				} // End of case SELECTED_DATE_RANGE

				default:
				{
					oTestData = base.GetTestData(testDataType);
					break;
				} // End of default
			} // End of switch

			return oTestData;
		} // End of GetTestData

		private Boolean isMultiSelectable()
		{
			CalendarItem root = this.myTestObject;
			DependencyObject parent = root;

			while(parent != null)
			{
				parent = VisualTreeHelper.GetParent(parent);
				if(parent is Calendar)
					break;
			}
			// Every selection mode other than SingleDate counts as multi-selectable, so the range
			// form of the test data is used.
			if(((Calendar)parent).SelectionMode == CalendarSelectionMode.SingleDate)
				return false;
			else
				return true;
		}

		/// <summary>
		/// Shared trace logger tagged with this class name; GetActionArgs writes each parent it
		/// climbs through to it.
		/// </summary>
		private static FtDebug debug = new FtDebug("CalenderItemProxy");
	} // End of class CalenderItemProxy

	/// <summary>
	/// Subitem info returned by this proxy's FindSubitem. Within this file only the parameterless
	/// constructor and the base's element and rectangle setters are used; the extra flags and
	/// numbers keep their defaults.
	/// </summary>
	public class wpfCalendarSubitemInfo:WpfSubitemInfo 
	{
		protected bool isMoreThanOneMonthDisplay = false;
		protected int monthColumn;
		protected int monthRow;
		protected int dateCellWidth;
		protected int dateCellHeight;
		protected int plyYear;
		protected int plyMonth;
		protected int plyDay;
		protected bool isScrollLeftButton = false;
		protected bool isScrollRightButton = false;
		protected bool isScrollUpButton = false;
		protected bool isScrollDownButton = false;
		protected bool isToday =  false;
		protected bool isMonth = false;
		protected bool isYear = false;
		protected bool isDate = false;

		public wpfCalendarSubitemInfo() : base()
		{}

		/// <summary>
		/// Stores a year, month and day as given, without checking that they form a valid date.
		/// </summary>
		public wpfCalendarSubitemInfo(int year , int month , int day) : base()
		{
			this.plyYear = year;
			this.plyMonth = month;
			this.plyDay = day;
		}

		public void SetMoreThanOneMonthDisplay(bool multi){this.isMoreThanOneMonthDisplay = multi;}
		public void SetMonthColumn(int column){this.monthColumn = column;}
		public void SetMonthRow(int row){this.monthRow = row;}
		public void SetDateCellWidth(int width){this.dateCellWidth = width;}
		public void SetDateCellHeight(int height){this.dateCellHeight = height;}
		public void SetScrollLeftButton(bool LeftButton){this.isScrollLeftButton = LeftButton;}
		public void SetScrollRightButton(bool RightButton){this.isScrollRightButton = RightButton;}
		public void SetScrollUpButton(bool UpButton){this.isScrollUpButton = UpButton;}
		public void SetScrollDownButton(bool DownButton){this.isScrollDownButton = DownButton;}
		public void SetMonth(bool month){this.isMonth = month;}
		public void SetYear(bool year){this.isYear = year;}
		public void SetToday(bool today){ this.isToday = today;}
		public void SetDate(bool date){this.isDate = date;}

		public bool IsScrollLeftButton(){return this.isScrollLeftButton;}
		public bool IsScrollRightButton(){return this.isScrollRightButton;}
		public bool IsScrollUpButton(){return this.isScrollUpButton;}
		public bool IsScrollDownButton(){return this.isScrollDownButton;}
		public bool IsToday(){return this.isToday;}
		public bool IsMonth(){return this.isMonth;}
		public bool IsYear(){return this.isYear;}
		public bool IsDate(){return this.isDate;}
		public bool IsMoreThanOneMonthDisplay(){return this.isMoreThanOneMonthDisplay;}

		public int GetMonthColumn(){return this.monthColumn;}
		public int GetMonthRow(){return this.monthRow;}
		public int GetDateCellWidth(){return this.dateCellWidth;}
		public int GetDateCellHeight(){return this.dateCellHeight;}
		public int GetPlyYear(){return this.plyYear;}
		public int GetPlyMonth(){return this.plyMonth;}
		public int GetPlyDay(){return this.plyDay;}
	}
} //End of namespace Rational.Test.Ft.Domain.Net.Wpf
