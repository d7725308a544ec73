/*
 * Wraps an SAP GUI calendar control for the test tool. It reports and sets the focus date, first
 * visible date, selection interval and today, offers the first two kinds of date as verification
 * data, and passes the control's own date helpers through by late-bound calls. Recorded commands
 * arrive through GetProxyMethodInfo, which turns a set-property command for a date into a call of
 * one of the Set methods here with Date arguments. On replay those methods turn the Date back into
 * the control's year-month-day digit string and write the property through SetProperty and Invoke.
 * The private dateToString and stringToDate are the two halves of that conversion and must keep
 * the same layout.
 */
using System;
using System.Collections;

using Rational.Test.Ft;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Value;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;

using Interop.SAPScripting;

namespace Rational.Test.Ft.Domain.SAP {
	public class SAPGuiCalendarProxy : SAPGuiShellProxy {
		// properties
		protected const string PROPERTY_FOCUSDATE = "FocusDate";
		protected const string PROPERTY_FIRSTVISIBLEDATE = "FirstVisibleDate";
		protected const string PROPERTY_SELECTIONINTERVAL = "SelectionInterval";
		protected const string PROPERTY_TODAY = "Today";
		
		// test data
		protected const string TESTDATA_FOCUSDATE = "focusDate";
		protected const string TESTDATA_SELECTIONINTERVAL = "selectionInterval";
		
		protected readonly string TESTDATA_FOCUSDATE_DESCRIPTION
			= Message.Fmt("sap.calendar.datavp_focusdate");
		protected readonly string TESTDATA_SELECTIONINTERVAL_DESCRIPTION
			= Message.Fmt("sap.calendar.datavp_selectioninterval");
		//----------------------------------------------------------------

		public SAPGuiCalendarProxy(SAPTestDomainImplementation domain, IChannel channel, System.Object theTestObject)
		: base(domain, channel, theTestObject) {
		}

		public override String GetTestObjectClassName() {
			return "SAPGuiCalendarTestObject";
		}

		// SAPGuiShellProxy overrides
		public override bool ShouldBeMapped() {
			return true;
		}
		
		public override String GetRole() {
			return "Calendar";
		}
		protected override SAPMethodInfo GetProxyMethodInfo(Interop.SAPScripting.GuiComponent component, object[] commandArray){
			// Element 0 is the command type and element 1 the property name; only "SP" commands
			// that name one of the three date properties are handled here, and everything else
			// goes to the base.
			if(commandArray[0].Equals("SP")){
				//SetProperty is being called - this takes precedence over the
				//generic command processing
				String strParm1=commandArray[1] as String;
				// Uppercasing the first letter with a fixed culture turns a recorded name such as
				// selectionInterval into SelectionInterval, so it matches the constants below and
				// forms the Set method name.
				strParm1=strParm1.Substring(0,1).ToUpper(new System.Globalization.CultureInfo("en-US")) +strParm1.Substring(1);
				
				//Check for selection interval
				if(strParm1.Equals(PROPERTY_SELECTIONINTERVAL)){
					SAPMethodInfo sapMI=new SAPMethodInfo();
					//method is Set+Property_name
					sapMI.component =component;
					sapMI.method="Set"+strParm1;
					//method has 2 parameters - date1 and date2
					String[] sdates=((String)(commandArray[2])).Split(',');
					Date start =stringToDate(sdates[0]);
					Date end =stringToDate(sdates[1]);
					// isDataDrivable is left at its default of false, unlike the base, which marks
					// a SetText command as data-drivable.
					sapMI.args =new object[]{start,end};
						
					return sapMI;
				}
				if(strParm1.Equals(PROPERTY_FOCUSDATE)||
					strParm1.Equals(PROPERTY_FIRSTVISIBLEDATE)){
					//Check for focus date or first visible date
					SAPMethodInfo sapMI=new SAPMethodInfo();
					//method is Set+Property_name
					sapMI.component =component;
					sapMI.method="Set"+strParm1;
					//method has 1 parameter date
					String sdate=(String)(commandArray[2]);
					// The single date string becomes a Date, so the recorded call matches the
					// parameter of SetFocusDate or SetFirstVisibleDate.
					sapMI.args =new object[]{stringToDate(sdate)};
						
						return sapMI;
				}
				
			}
			return base.GetProxyMethodInfo(component,commandArray);	
		}
		// ProxyTestObject overrides
		public override Hashtable GetProperties() {
			Hashtable parentProps = base.GetProperties();

			// GetPropertyInternal logs a failed read and stores null, so one unreadable date still
			// leaves the others in the table.
			parentProps.Add(PROPERTY_FOCUSDATE, GetPropertyInternal(PROPERTY_FOCUSDATE));
			parentProps.Add(PROPERTY_FIRSTVISIBLEDATE, GetPropertyInternal(PROPERTY_FIRSTVISIBLEDATE));
			parentProps.Add(PROPERTY_SELECTIONINTERVAL, GetPropertyInternal(PROPERTY_SELECTIONINTERVAL));
			parentProps.Add(PROPERTY_TODAY, GetPropertyInternal(PROPERTY_TODAY));

			return parentProps;
		}

		/// <summary>
		/// The dates, all but Today, are set on the calendar itself, as the Set methods below do.
		/// </summary>
		public override void SetProperty(String propertyName, object propertyValue) {
			// Invoke strips the set_ prefix and writes the property of that name on the SAP object
			// by late binding; the value is passed as given, so it must already be in the
			// control's date string form.
			if (propertyName == PROPERTY_FOCUSDATE || propertyName == PROPERTY_FIRSTVISIBLEDATE || propertyName == PROPERTY_SELECTIONINTERVAL)
				Invoke("set_" + propertyName, null, new object[] { propertyValue });
			else
				base.SetProperty(propertyName, propertyValue);
		}
		
		public override Hashtable GetTestDataTypes() {
			// Only these two types are offered; the base proxy's test data types are not merged
			// in.
			return new HashtableEx {
				{TESTDATA_FOCUSDATE, TESTDATA_FOCUSDATE_DESCRIPTION},
				{TESTDATA_SELECTIONINTERVAL, TESTDATA_SELECTIONINTERVAL_DESCRIPTION}
			};
		}

		public override ITestData GetTestData(String testDataType)
		{
			ITestData td = null;
			
			switch (testDataType) 
			{
				case TESTDATA_FOCUSDATE:
					td = new TestDataText((String)GetPropertyInternal(PROPERTY_FOCUSDATE));
					break;
				case TESTDATA_SELECTIONINTERVAL:
					String datestr = (String)GetPropertyInternal(PROPERTY_SELECTIONINTERVAL);
					// A calendar with no selection interval yields empty text rather than a
					// property set.
					if (datestr == null)
					{
						return new TestDataText("");
					}
					// The part before the comma is the start and the part after it the end, stored
					// as SelectionStart and SelectionEnd.
					String[] dates = datestr.Split(',');
					
					MaskedPropertySet mps = new MaskedPropertySet();
					mps.AddProperty("SelectionStart", dates[0], false);
					mps.AddProperty("SelectionEnd", dates[1], false);
					td =  new TestData();
					td.SetData(mps);
					break;
				default:
					td = base.GetTestData(testDataType);
					break;
			}
			return td;
		}

		/// <summary>
		/// Read-only calendars offer no data-driven command. The datapool is seeded with the
		/// current focus date, and replay goes through SetDate, which writes the focus date.
		/// </summary>
		public override MethodSpecification GetDataDrivableCommand() {
			if (!IsChangeable())
				return null;
			
			String focusDate = (String)GetPropertyInternal(PROPERTY_FOCUSDATE);
			
			return MethodSpecification.ProxyMethod(this, "SetDate", MethodSpecification.DatapoolRef(focusDate));
		}
		
		public void SetFocusDate(Date focusDate) {
			// The Date is converted to the control's string before the write, so a recorded
			// SetFocusDate call ends on the same path as SetDate.
			String dateStr = dateToString(focusDate);

			SetProperty(PROPERTY_FOCUSDATE, dateStr);
		}
		
		/// <summary>
		/// The string goes straight to the focus date, so it must already be in the
		/// control's own date format.
		/// </summary>
		public void SetDate(String focusDate) {
			SetProperty(PROPERTY_FOCUSDATE, focusDate);
		}
		
		public void SetFirstVisibleDate(Date visibleDate) {
			String dateStr = dateToString(visibleDate);

			SetProperty(PROPERTY_FIRSTVISIBLEDATE, dateStr);
		}
		public void SetSelectionInterval(Date start,Date end) {
			// Joining with a comma gives the same layout that GetTestData and GetProxyMethodInfo
			// split apart.
			String dateStr = dateToString(start)+","+dateToString(end);
			SetProperty(PROPERTY_SELECTIONINTERVAL, dateStr);
		}

		public void SetSelectionInterval(String selectionInterval) {
			SetProperty(PROPERTY_SELECTIONINTERVAL, selectionInterval);
		}

		/// <summary>
		/// Opens the context menu with that id on the cell at that row and column, for the dates
		/// from dateBegin to dateEnd.
		/// </summary>
		public void ContextMenu(int ctxMenuId, int ctxMenuCellRow, int ctxMenuCellCol, String dateBegin, String dateEnd) {
			Invoke("ContextMenu", null, new object[] { ctxMenuId, ctxMenuCellRow, ctxMenuCellCol, dateBegin, dateEnd });
		}

		public String CreateDate(int day, int month, int year) {
			// Arguments go in day, month, year order; a result that is not a string comes back as
			// null.
			return Invoke("CreateDate", null, new object[] { day, month, year }) as String;
		}

		public int GetDay(String date) {
			// The result is unboxed as int, as are those of GetMonth, GetYear and GetWeekNumber.
			return (int)Invoke("GetDay", null, new object[] { date });
		}

		public int GetMonth(String date) {
			return (int)Invoke("GetMonth", null, new object[] { date });
		}

		public int GetYear(String date) {
			return (int)Invoke("GetYear", null, new object[] { date });
		}

		public int GetWeekNumber(String date) {
			return (int)Invoke("GetWeekNumber", null, new object[] { date });
		}

		public String GetWeekday(String date) {
			return Invoke("GetWeekday", null, new object[] { date }) as String;
		}

		public int IsWeekend(String date) {
			// The control's flag is returned as its int and is not turned into a bool.
			return (int)Invoke("IsWeekend", null, new object[] { date });
		}

		public String GetToday() {
			// The get_ prefix makes Invoke read the Today property instead of calling a method.
			return Invoke("get_Today", null, new object[0]) as String;
		}

		public void SelectMonth(int month, int year) {
			Invoke("SelectMonth", null, new object[] { month, year });
		}

		public void SelectWeek(int week, int year) {
			Invoke("SelectWeek", null, new object[] { week, year });
		}

		public void SelectRange(String from, String to) {
			Invoke("SelectRange", null, new object[] { from, to });
		}

		/// <summary>
		/// Builds the year digits, with zero written as 0000, then the month and the day, each
		/// padded to two digits; month 3 and day 7 end the string with 0307.
		/// </summary>
		private String dateToString(Date theDate) {
			String s="";
			int year=theDate.GetYear();
			if(year==0){
				s+="0000";
			}
			else{
				s+=year.ToString();
			}
		String month=theDate.GetMonth().ToString();
		if(month.Length==1){
			month="0"+month;
		}
		s+=month;
		String day=theDate.GetDay().ToString();
		if(day.Length==1){
			day="0"+day;
		}	
		s+=day;
		
		return s;		
	}
		private Date stringToDate(String theDate) {
			// Reads fixed positions: four year digits, then two of month and two of day, so the
			// text must be at least eight characters; Date takes month, day and year in that
			// order.
			int year=Int32.Parse(theDate.Substring(0,4));
			int day=Int32.Parse(theDate.Substring(6,2));
			int month=Int32.Parse(theDate.Substring(4,2));
			Date d=new Date(month,day,year);
			return d;		
	}
	}
}
