/*
 * Wraps a checkbox as a test-object proxy. SetOn, SetOff, SetIndeterminate and ProcessKey submit
 * same-named methods against the wrapped object's ODS string, the last two only when the client
 * version compares above siebel77Version. Test data offers the UIName text and a selected or
 * not-selected state taken from the IsChecked property. PreProcessAction rewrites a pending action
 * into SetOn or SetOff from the current IsChecked value, returning 0 on success and -1 if reading
 * the property fails.
 */
using System;
using System.Collections;

using Rational.Test.Ft;
using Rational.Test.Ft.Sys;
using System.Drawing;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Domain;

namespace Rational.Test.Ft.Domain.Siebel
{
	public class SiebCheckboxProxy : SiebelObjectProxy
	{
		protected const string CHECKBOX_STATE				= "state";
		protected const string CHECKBOX_TEXT				= "text";
		protected readonly string CHECKBOX_STATE_DESCRIPTION= Rational.Test.Ft.Util.Message.Fmt("siebel.checkbox.datavp_state");
		/// <summary>
		/// The text description reuses the button's message key.
		/// </summary>
		protected readonly string CHECKBOX_TEXT_DESCRIPTION = Rational.Test.Ft.Util.Message.Fmt("siebel.button.datavp_text");

		public SiebCheckboxProxy( SiebelTestDomainImplementation domain, IChannel channel, object theObject ) : base( domain, channel, theObject )
		{

			Log( "SiebCheckboxProxy created:" + GetObjectClassName() );
		}

		public override string GetTestObjectClassName()
		{
			return SIEBCHECKBOXOBJECT_CLASSNAME;
		}

		public override string GetRole()
		{
			return "CheckBox";
		}

		public override bool IsEnabled()
		{
			// Unboxes the IsEnabled property, which throws if the property is not a boxed bool.
			return (bool)GetProperty("IsEnabled");
		}

		public override bool IsShowing()
		{
			return true;
		}

		public void SetOn()
		{
			SiebelWrapperObject testObj			= theTestObject as SiebelWrapperObject;
			if ( testObj == null )
			{
				Log ( "SiebCheckbox::SetOn testObj is null. returning" );
				return;
			}
			Submit( testObj.ODS, "SetOn", null );
		}

		public void SetOff()
		{
			SiebelWrapperObject testObj			= theTestObject as SiebelWrapperObject;
			if ( testObj == null )
			{
				Log ( "SiebCheckbox::SetOff testObj is null. returning" );
				return;
			}
			Submit( testObj.ODS, "SetOff", null );
		}

		public void SetIndeterminate()
		{
			string		CurrentVersion				= SiebelWrapperObject.GetVersion();
			// Older versions at or below siebel77Version throw before the wrapped object is
			// checked.
			if ( compareVersion( CurrentVersion, siebel77Version ) <= 0 )
			{
				throw new SiebelInvalidMethodException(string.Format("SetIndeterminate() API is supported only from Siebel 7.8 onwards for SiebCheckbox Control"));
			}
			
			SiebelWrapperObject testObj			= theTestObject as SiebelWrapperObject;
			if ( testObj == null )
			{
				Log ( "SiebCheckbox::SetIndeterminate testObj is null. returning" );
				return;
			}
			Submit( testObj.ODS, "SetIndeterminate", null );
		}

		public void ProcessKey( string KeyName )
		{
			string		CurrentVersion				= SiebelWrapperObject.GetVersion();
			if ( compareVersion( CurrentVersion, siebel77Version ) <= 0 )
			{
				throw new SiebelInvalidMethodException(string.Format("ProcessKey() API is supported only from Siebel 7.8 onwards for SiebCheckbox  Control"));
			}
			
			SiebelWrapperObject testObj			= theTestObject as SiebelWrapperObject;
			if ( testObj == null )
			{
				Log ( "SiebCheckbox::ProcessKey testObj is null. returning" );
				return;
			}
			Submit( testObj.ODS, "ProcessKey", new object[] { KeyName } );
		}

		// DataVP support methods
		private State GetState()
		{
			// Compares the property's string form with "True" exactly, so a boolean true, whose
			// ToString gives "True", counts as selected; any other text, including "true", reads
			// as not selected.
			if ( GetProperty("IsChecked").ToString().CompareTo( "True" ) == 0 )
			{
				return State.Selected();
			}
			return State.NotSelected();
		}

		public override Hashtable GetTestDataTypes()
		{
			// A new table on each call with two entries, text and state.
			Hashtable _dataTypes = new HashtableEx();
			_dataTypes.Add(CHECKBOX_TEXT, CHECKBOX_TEXT_DESCRIPTION);
			_dataTypes.Add(CHECKBOX_STATE, CHECKBOX_STATE_DESCRIPTION);
			return _dataTypes;
		}

		public override ITestData GetTestData(string testDataType)
		{
			ITestData data = null;
			switch (testDataType)
			{
				case CHECKBOX_TEXT:
					data = new TestDataText(GetProperty("UIName").ToString());
					break;
				case CHECKBOX_STATE:
				{
					// The state branch returns directly, which gives the same result as breaking
					// out.
					data = new TestData();
					State state = GetState();
					data.SetData(state);
					return data;
				}
				default:
					data = base.GetTestData(testDataType);
					break;
			}
			return data;
		}

		protected override int PreProcessAction( ref string casODS, ref string eventName, ref object pargs, ref System.Drawing.Point point )
		{
			int retval = -1;
			try
			{
				// Arguments are dropped and the event name is replaced by SetOn or SetOff from the
				// live IsChecked value, so the action replays the state read at this moment.
				pargs = null;
				// get current state
				eventName = ( bool )GetProperty( "IsChecked" ) ? "SetOn":"SetOff";
				// Reached only after the read and cast succeed; on an exception -1 stays and the
				// message is logged, though pargs has already been set to null.
				retval = 0;
			}
			catch( Exception ex )
			{
				Log( "Exception when trying to determine the state of checkbox : " + ex.Message );
			}
			
			return retval;
		}
		
		protected override object[] GetPropertyNames()
		{
			// Static list shared by every checkbox proxy, including IsChecked, which GetState and
			// PreProcessAction read.
			return m_properties;
		}

		// Proxy Control Specific Data
		static private object[] m_properties = new object[] 
					{ 
						"ClassName",
						"RepositoryName",
						"UIName",
						"IsChecked",
						"IsEnabled",
						"IsRequired"
					};

	}; // SiebCheckbox
}
