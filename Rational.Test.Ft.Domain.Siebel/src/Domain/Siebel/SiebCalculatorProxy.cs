/*
 * Wraps a calculator control for test recording and replay. Each action method casts the held test
 * object to a SiebelWrapperObject and submits a named call with its arguments through Submit; if
 * the cast fails, the method logs and returns without acting. GetMethodSpecification renames
 * recorded ClickKey and ClickKeys calls before the base class builds the script command, so
 * scripts call PerformAction and PerformActions. Those methods then send the old names on to the
 * wrapper. Property names and the Text data method come from static tables.
 */
using System;

using Rational.Test.Ft;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Domain;

namespace Rational.Test.Ft.Domain.Siebel
{
	/// <summary>
	/// Proxy for a calculator field; recorded ClickKey and ClickKeys go to PerformAction and
	/// PerformActions.
	/// </summary>
	public class SiebCalculatorProxy : SiebelObjectProxy
	{
		public SiebCalculatorProxy( SiebelTestDomainImplementation domain, IChannel channel, object theObject ) : base( domain, channel, theObject )
		{

			Log( "SiebCalculatorProxy created:" + GetObjectClassName() );
		}

		public override string GetTestObjectClassName()
		{
			return SIEBCALCULATOROBJECT_CLASSNAME;
		}

		public override bool IsEnabled()
		{
			// This is an unboxing cast, so the IsEnabled property must come back as a boxed bool.
			return (bool)GetProperty("IsEnabled");
		}

		public override bool IsShowing()
		{
			// The control always reports itself as showing, without asking the control.
			return true;
		}

		/// <summary>
		/// When data-driven, the current Text becomes the datapool value for SetText; a null or
		/// non-string Text is recorded as "".
		/// </summary>
		public override MethodSpecification GetDataDrivableCommand()
		{
			string Text							= GetProperty("Text") as string;
			if ( Text == null ) 
			{
				Text							= "";
			}
			return MethodSpecification.ProxyMethod( this, "SetText", new object[] { MethodSpecification.DatapoolRef( Text ) } );
		}

		protected override MethodSpecification GetMethodSpecification( string method, object[] args, Rational.Test.Ft.Script.ScriptCommandFlags flags )
		{
			// The match is exact and case-sensitive, so any other name, including a differently
			// cased one, passes through unchanged.
			if ( method == "ClickKey" )
				method							= "PerformAction";
			if ( method == "ClickKeys" )
				method							= "PerformActions";
			// Only the name changes; the arguments and flags pass through as they are. For
			// example, ClickKey with {"5"} becomes PerformAction with {"5"}.
			return base.GetMethodSpecification( method, args, flags );
		}

		public void SetText( string Text )
		{
			SiebelWrapperObject theObj			= theTestObject as SiebelWrapperObject;
			// The as cast also yields null when theTestObject is some other type, so a wrong type
			// is handled the same as a missing object.
			if ( theObj == null )
			{
				Log ( "SiebCalculator::SetText testObj is null. returning" );
				return;
			}
			// Submit sends the call by name to the wrapper's ODS member, with Text as the only
			// argument.
			Submit( theObj.ODS, "SetText", new object[] { Text } );
		}

		public void OpenPopup()
		{
			SiebelWrapperObject testObj			= theTestObject as SiebelWrapperObject;
			if ( testObj == null )
			{
				Log ( "SiebCalculator::OpenPopup testObj is null. returning" );
				return;
			}
			// The arguments are null because OpenPopup takes none.
			Submit( testObj.ODS, "OpenPopup", null );
		}

		public void PerformAction( string Key )
		{
			SiebelWrapperObject testObj			= theTestObject as SiebelWrapperObject;
			if ( testObj == null )
			{
				Log ( "SiebCalculator::ClickKey testObj is null. returning" );
				return;
			}
			// The wrapper is still sent the original ClickKey name, even though the recorded
			// method is PerformAction.
			Submit( testObj.ODS, "ClickKey", new object[] { Key } );
		}

		public void PerformActions( string Keys )
		{
			SiebelWrapperObject testObj			= theTestObject as SiebelWrapperObject;
			if ( testObj == null )
			{
				Log ( "SiebCalculator::ClickKeys testObj is null. returning" );
				return;
			}
			// Keys goes to the wrapper as a single string argument and is not split here.
			Submit( testObj.ODS, "ClickKeys", new object[] { Keys } );
		}

		public void ProcessKey( string KeyName )
		{
			string		CurrentVersion				= SiebelWrapperObject.GetVersion();
			// Only supported after Siebel 7.7; 7.7 or older throws before the wrapper object is
			// checked.
			if ( compareVersion( CurrentVersion, siebel77Version ) <= 0 )
			{
				throw new SiebelInvalidMethodException(string.Format("ProcessKey() API is supported only from Siebel 7.8 onwards for SiebCalculator Control"));
			}
			
			SiebelWrapperObject testObj			= theTestObject as SiebelWrapperObject;
			if ( testObj == null )
			{
				Log ( "SiebCalculator::ProcessKey testObj is null. returning" );
				return;
			}
			Submit( testObj.ODS, "ProcessKey", new object[] { KeyName } );
		}

		protected override object[] GetPropertyNames()
		{
			// The shared static array is returned as it is, not as a copy.
			return m_properties;
		}

		protected override string[,] GetDataMethods()
		{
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
				"IsOpen",
				"Text"
			};

	}; // SiebCalculator

}
