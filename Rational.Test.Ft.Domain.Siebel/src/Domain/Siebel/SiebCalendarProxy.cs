/*
 * Wraps a calendar control as a test-object proxy, where each setter submits a same-named method
 * and its argument through Submit against the wrapped object's ODS string. GetMethodSpecification
 * keeps a static flag that SetMonth sets and SetYear clears. When SetDay or ClosePopup arrives
 * with the flag set, it prepends a SetYear carrying the current Year property. Because the flag is
 * static, it is shared by every calendar proxy. CancelPopup and ClosePopup sync the top-level
 * application proxy and clear focus after submitting, and data-driven playback goes through
 * SetText with the current Text property.
 */
using System;
using System.Collections;

using Rational.Test.Ft;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Domain;

namespace Rational.Test.Ft.Domain.Siebel
{
	public class SiebCalendarProxy : SiebelObjectProxy
	{
		/// <summary>
		/// True after a SetMonth specification with no SetYear since; being static, it is shared by
		/// all calendar proxies, so interleaved calendars influence each other's sequences.
		/// </summary>
		private static bool	 isYearAtTheEnd = false;

		public SiebCalendarProxy( SiebelTestDomainImplementation domain, IChannel channel, object theObject ) : base( domain, channel, theObject )
		{

			Log( "SiebCalendarProxy created:" + GetObjectClassName() );
		}

		public override string GetTestObjectClassName()
		{
			return SIEBCALENDAROBJECT_CLASSNAME;
		}

		public override string GetRole()
		{
			return "Calendar";
		}

		public override bool IsEnabled()
		{
			// Unboxes the IsEnabled property; throws if it is not a boxed bool.
			return (bool)GetProperty("IsEnabled");
		}

		public override bool IsShowing()
		{
			return true;
		}

		public override MethodSpecification GetDataDrivableCommand()
		{
			// A missing or non-string Text property becomes an empty string, so the datapool
			// reference is built from a non-null string.
			string	Text						= GetProperty("Text") as string;
			if ( Text == null ) 
			{
				Text							= "";
			}
			return MethodSpecification.ProxyMethod( this, "SetText", new object[] { MethodSpecification.DatapoolRef( Text ) } );
		}

		protected override MethodSpecification GetMethodSpecification( string method, object[] args, Rational.Test.Ft.Script.ScriptCommandFlags flags )
		{
			// Method names are compared case-insensitively here, unlike the button proxy's exact
			// match.
			if ( String.Compare( method, "SetMonth", true ) == 0 )
			{
				isYearAtTheEnd				= true;
			}
        
			// Siebel needs the Year to be set on the screen ( or Repr ) before the
			// Day is set. Bug in Siebel Calendar control as it will reset the month
			// back to old value. Only supported from Siebel7.5 GA ( S7.5F5 ) 
			//
			if ( String.Compare( method, "SetYear", true ) == 0 )
			{
				isYearAtTheEnd				= false;
			}

			ArrayList methods				= new ArrayList();

			// SetDay requires the year to be available
			//
			if ( ( ( String.Compare( method, "SetDay", true ) == 0 ) && isYearAtTheEnd ) ||
				 ( ( String.Compare( method, "ClosePopup", true ) == 0 ) && isYearAtTheEnd ) )
			{
				isYearAtTheEnd				= false;
				// Year is read from the live control when the specification is built;
				// Convert.ToInt32 throws on a non-numeric value.
				int Year					= Convert.ToInt32( GetProperty( "Year" ) );

				methods.Add( base.GetMethodSpecification( "SetYear", new object[] { Year }, flags ) );
			}

			methods.Add( base.GetMethodSpecification( method, args, flags ) );

			// Always wrapped in a sequence, even when it holds a single specification.
			return MethodSpecification.Sequence( methods );
		}

		public void SetText( string Text )
		{
			SiebelWrapperObject theObj					= theTestObject as SiebelWrapperObject;
			if ( theObj == null )
			{
				Log ( "SiebCalendar::SetText testObj is null. returning" );
				return;
			}
			Submit( theObj.ODS, "SetText", new object[] { Text } );
		}

		public void SetTime( string Time )
		{
			SiebelWrapperObject theObj					= theTestObject as SiebelWrapperObject;
			if ( theObj == null )
			{
				Log ( "SiebCalendar::SetTime testObj is null. returning" );
				return;
			}
			Submit( theObj.ODS, "SetTime", new object[] { Time } );
		}

		public void SetDay( int Day )
		{
			SiebelWrapperObject theObj					= theTestObject as SiebelWrapperObject;
			if ( theObj == null )
			{
				Log ( "SiebCalendar::SetDay testObj is null. returning" );
				return;
			}
			// Day goes to the control without range checking; Month and Year below are likewise
			// forwarded as given.
			Submit( theObj.ODS, "SetDay", new object[] { Day } );
		}

		public void SetMonth( int Month )
		{
			SiebelWrapperObject theObj					= theTestObject as SiebelWrapperObject;
			if ( theObj == null )
			{
				Log ( "SiebCalendar::SetMonth testObj is null. returning" );
				return;
			}
			Submit( theObj.ODS, "SetMonth", new object[] { Month } );
		}

		public void SetYear( int Year )
		{
			SiebelWrapperObject theObj					= theTestObject as SiebelWrapperObject;
			if ( theObj == null )
			{
				Log ( "SiebCalendar::SetYear testObj is null. returning" );
				return;
			}
			Submit( theObj.ODS, "SetYear", new object[] { Year } );
		}

		public void SelectTimeZone( string ItemName )
		{
			SiebelWrapperObject theObj					= theTestObject as SiebelWrapperObject;
			if ( theObj == null )
			{
				Log ( "SiebCalendar::SelectTimeZone testObj is null. returning" );
				return;
			}
			Submit( theObj.ODS, "SelectTimeZone", new object[] { ItemName } );
		}

		public void NextMonth()
		{
			SiebelWrapperObject theObj					= theTestObject as SiebelWrapperObject;
			if ( theObj == null )
			{
				Log ( "SiebCalendar::NextMonth testObj is null. returning" );
				return;
			}
			Submit( theObj.ODS, "NextMonth", null );
		}

		public void PrevMonth()
		{
			SiebelWrapperObject theObj					= theTestObject as SiebelWrapperObject;
			if ( theObj == null )
			{
				Log ( "SiebCalendar::PrevMonth testObj is null. returning" );
				return;
			}
			Submit( theObj.ODS, "PrevMonth", null );
		}

		public void OpenPopup()
		{
			SiebelWrapperObject theObj					= theTestObject as SiebelWrapperObject;
			if ( theObj == null )
			{
				Log ( "SiebCalendar::OpenPopup testObj is null. returning" );
				return;
			}
			Submit( theObj.ODS, "OpenPopup", null );
		}

		public void CancelPopup()
		{
			SiebelWrapperObject theObj					= theTestObject as SiebelWrapperObject;
			if ( theObj == null )
			{
				Log ( "SiebCalendar::CancelPopup testObj is null. returning" );
				return;
			}
			// After cancelling, the application proxy at the top of the parent chain is synced
			// (skipped if the top parent is of another type) and focus is cleared; ClosePopup
			// follows the same steps.
			Submit( theObj.ODS, "CancelPopup", null );

			// sync SiebApplication object
			SiebApplicationProxy app					= GetTopParent() as SiebApplicationProxy;
			if ( app != null )
			{
				app.Sync();
			}
			ClearFocus();
		}

		public void ClosePopup()
		{
			
			SiebelWrapperObject theObj					= theTestObject as SiebelWrapperObject;
			if ( theObj == null )
			{
				Log ( "SiebCalendar::ClosePopup testObj is null. returning" );
				return;
			}
			Submit( theObj.ODS, "ClosePopup", null );

			// sync SiebApplication object
			SiebApplicationProxy app					= GetTopParent() as SiebApplicationProxy;
			if ( app != null )
			{
				app.Sync();
			}
			ClearFocus();
		}

		public void ProcessKey( string KeyName )
		{
			string		CurrentVersion						= SiebelWrapperObject.GetVersion();
			// The version gate runs before the null check, so older versions throw even when no
			// wrapped object is present.
			if ( compareVersion( CurrentVersion, siebel77Version ) <= 0 )
			{
				throw new SiebelInvalidMethodException(string.Format("ProcessKey() API is supported only from Siebel 7.8 onwards for SiebCalendar  Control"));
			}
			
			SiebelWrapperObject theObj					= theTestObject as SiebelWrapperObject;
			if ( theObj == null )
			{
				Log ( "SiebCalendar::ProcessKey testObj is null. returning" );
				return;
			}
			Submit( theObj.ODS, "ProcessKey", new object[] { KeyName } );
		}

		protected override object[] GetPropertyNames()
		{
			// Static list of names shared by all calendar proxies; it covers the Year and Text
			// properties that GetMethodSpecification and GetDataDrivableCommand read.
			return m_properties;
		}

		protected override string[,] GetDataMethods()
		{
			// Hands the base class a single-row table that ties the Text property to text data.
			return m_defaultTextDataMethods;
		}

		// Proxy Control Specific 
		static protected string[,] m_defaultTextDataMethods = new string[,]	{
															{ "Text", "Text", "text", "Visible Text", "0" },
														};

		// Proxy Control Specific Data
		static private object[] m_properties = new object[] 
			{ 
				"ClassName",
				"RepositoryName",
				"UIName",
				"IsEnabled",
				"IsRequired",
				"Text",
				"Day",
				"Month",
				"Year",
				"Time",
				"TimeZone",
				"TimeZoneCount",
				"IsOpen",
				"CalendarType"
			};
	}; // SiebCalendar
}
