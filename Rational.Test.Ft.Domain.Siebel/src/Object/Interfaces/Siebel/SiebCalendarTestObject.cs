using System;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Object.Interfaces;

namespace Rational.Test.Ft.Object.Interfaces.Siebel
{
	#region Class SiebCalendarTestObject
	/// <summary>
	/// SiebCalendarTestObject is a type of SiebTestObject used for working with SiebCalendar controls.
	/// </summary>
	public class SiebCalendarTestObject : SiebTestObject
	{
		/// <summary>
		/// The class name of the SiebCalendar test object.
		/// </summary>
		public const string CLASSNAME = "SiebCalendar";

		#region Public Constructors
		/// <summary>
		/// Constructs an SiebCalendarTestObject, using a mapped object as a template.
		/// </summary>
		/// <param name="mappedObject">a SpyMappedTestObject specifying the properties by which to find the SiebCalendar.</param>
		public SiebCalendarTestObject(SpyMappedTestObject mappedObject)
		: base(mappedObject)
		{
		}

		/// <summary>
		/// Constructs an SiebCalendarTestObject, using a mapped object as a template.
		/// </summary>
		/// <param name="mappedObject">a SpyMappedTestObject specifying the properties by which to find the SiebCalendar.</param>
		/// <param name="anchor">A TestObject used to limit search for the SiebCalendar.</param>
		public SiebCalendarTestObject(SpyMappedTestObject mappedObject, TestObject anchor)
		: base(mappedObject, anchor)
		{
		}

		/// <summary>
		/// Constructs an SiebCalendarTestObject, using a mapped object as a template.
		/// </summary>
		/// <param name="mappedObject">a SpyMappedTestObject specifying the properties by which to find the SiebCalendar.</param>
		/// <param name="anchor">A TestObject used to limit search for the SiebCalendar.</param>
		/// <param name="scriptCommandFlags">Flags that affect how commands are performed in the SiebCalendar.</param>
		public SiebCalendarTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
		: base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		/// <summary>
		/// Constructs an SiebCalendarTestObject given a TestObjectReference.
		/// </summary>
		/// <param name="ref">TestObjectreference used to create the SiebCalendarTestObject.</param>
		public SiebCalendarTestObject(TestObjectReference ref_Renamed)
		: base(ref_Renamed)
		{
		}

		/// <summary>
		/// Constructs an SiebCalendarTestObject, using an existing SiebTestObject.
		/// </summary>
		/// <param name="obj">SiebTestObject to construct an SiebCalendarTestObject from.</param>
		public SiebCalendarTestObject(TestObject obj)
		: base(obj)
		{
		}

		#endregion Public Constructors

		#region Proxy Methods

		#region Method SetText
		/// <summary>
		/// Calls the <b>SetText</b> method in the <b>SiebCalendar</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void SetText(	string Text	)
		{
			// The text is sent unchanged, with no date parsing here.
			object[] parameters = new object[]{Text};
			InvokeProxyWithGuiDelay("SetText", "(L.String;)", parameters);
		}
		#endregion Method SetText

		#region Method SetTime
		/// <summary>
		/// Calls the <b>SetTime</b> method in the <b>SiebCalendar</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void SetTime(	string Time	)
		{
			// The time is sent as a string, not as a DateTime.
			object[] parameters = new object[]{Time};
			InvokeProxyWithGuiDelay("SetTime", "(L.String;)", parameters);
		}
		#endregion Method SetTime

		#region Method SetDay
		/// <summary>
		/// Calls the <b>SetDay</b> method in the <b>SiebCalendar</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void SetDay(	int Day	)
		{
			// The day is boxed as an int to match the "(I;)" signature. No range check is made
			// here.
			object[] parameters = new object[]{Day};
			InvokeProxyWithGuiDelay("SetDay", "(I;)", parameters);
		}
		#endregion Method SetDay

		#region Method SetMonth
		/// <summary>
		/// Calls the <b>SetMonth</b> method in the <b>SiebCalendar</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void SetMonth(	int Month	)
		{
			// The month is an int and is not range-checked here.
			object[] parameters = new object[]{Month};
			InvokeProxyWithGuiDelay("SetMonth", "(I;)", parameters);
		}
		#endregion Method SetMonth

		#region Method SetYear
		/// <summary>
		/// Calls the <b>SetYear</b> method in the <b>SiebCalendar</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void SetYear(	int Year	)
		{
			// The year is an int and is not range-checked here.
			object[] parameters = new object[]{Year};
			InvokeProxyWithGuiDelay("SetYear", "(I;)", parameters);
		}
		#endregion Method SetYear

		#region Method SelectTimeZone
		/// <summary>
		/// Calls the <b>SelectTimeZone</b> method in the <b>SiebCalendar</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void SelectTimeZone(	string ItemName	)
		{
			// The time zone is chosen by its item name as a string.
			object[] parameters = new object[]{ItemName};
			InvokeProxyWithGuiDelay("SelectTimeZone", "(L.String;)", parameters);
		}
		#endregion Method SelectTimeZone

		#region Method NextMonth
		/// <summary>
		/// Calls the <b>NextMonth</b> method in the <b>SiebCalendar</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void NextMonth(		)
		{
			// Takes no arguments.
			InvokeProxyWithGuiDelay("NextMonth");
		}
		#endregion Method NextMonth

		#region Method PrevMonth
		/// <summary>
		/// Calls the <b>PrevMonth</b> method in the <b>SiebCalendar</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void PrevMonth(		)
		{
			// Takes no arguments.
			InvokeProxyWithGuiDelay("PrevMonth");
		}
		#endregion Method PrevMonth

		#region Method OpenPopup
		/// <summary>
		/// Calls the <b>OpenPopup</b> method in the <b>SiebCalendar</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void OpenPopup(		)
		{
			// Takes no arguments.
			InvokeProxyWithGuiDelay("OpenPopup");
		}
		#endregion Method OpenPopup

		#region Method CancelPopup
		/// <summary>
		/// Calls the <b>CancelPopup</b> method in the <b>SiebCalendar</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void CancelPopup(		)
		{
			// Takes no arguments; CancelPopup and ClosePopup are separate remote methods.
			InvokeProxyWithGuiDelay("CancelPopup");
		}
		#endregion Method CancelPopup

		#region Method ClosePopup
		/// <summary>
		/// Calls the <b>ClosePopup</b> method in the <b>SiebCalendar</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void ClosePopup(		)
		{
			// Takes no arguments.
			InvokeProxyWithGuiDelay("ClosePopup");
		}
		#endregion Method ClosePopup

		#region Method ProcessKey
		/// <summary>
		/// Calls the <b>ProcessKey</b> method in the <b>SiebCalendar</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void ProcessKey(	string KeyName	)
		{
			// The key name is passed through as given.
			object[] parameters = new object[]{KeyName};
			InvokeProxyWithGuiDelay("ProcessKey", "(L.String;)", parameters);
		}
		#endregion Method ProcessKey

		#endregion Proxy Methods

	}
	#endregion Class SiebCalendarTestObject
}
