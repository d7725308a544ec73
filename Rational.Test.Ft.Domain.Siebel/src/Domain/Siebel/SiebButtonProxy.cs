/*
 * Wraps a button as a test-object proxy. A method name of Click passed to GetMethodSpecification
 * is swapped for PerformAction before the base builds the specification, so a Click runs through
 * PerformAction. PerformAction submits Click asynchronously when a registry value equals "1";
 * otherwise it submits synchronously, then calls Sync on the application proxy at the top of the
 * parent chain and clears focus. Enablement comes from the IsEnabled property except while
 * recording, and text test data comes from the UIName property.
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
using System.Xml;

namespace Rational.Test.Ft.Domain.Siebel
{
	public partial class SiebButtonProxy : SiebelObjectProxy
	{
		public const string OBJECT_CLASSNAME	= "SiebButtonTestObject";	// per ODL

		/// <summary>
		/// Key of the single test data type this proxy offers; its description is looked up by
		/// message key for each instance.
		/// </summary>
		protected const string TESTDATA_TEXT	= "text";
		protected readonly string TESTDATA_TEXT_DESCRIPTION = Rational.Test.Ft.Util.Message.Fmt("siebel.button.datavp_text");
		/// <summary>
		/// Shared logger, used only for the verbose note on the asynchronous registry branch.
		/// </summary>
		private static Rational.Test.Ft.Util.FtDebug debug = new Rational.Test.Ft.Util.FtDebug("SiebButtonProxy");

		public SiebButtonProxy( SiebelTestDomainImplementation domain, IChannel channel, object theObject ) : base( domain, channel, theObject )
		{
			Log( "SiebButtonProxy created:" + GetObjectClassName() );
		}

		public override string GetTestObjectClassName()
		{
			return OBJECT_CLASSNAME;
		}

		public override string GetRole()
		{
			return "Button";
		}
		
		public override bool IsEnabled()
		{
			// While recording, the button counts as enabled without a property read; otherwise the
			// IsEnabled property is unboxed, which throws if it is not a boxed bool.
			if (SiebelInfoProviderHelper.GetSiebelCASInfoProvider().IsRecording())
				return true;
			return (bool) GetProperty("IsEnabled");
		}

		public override bool IsShowing()
		{
			return true;
		}

		protected override MethodSpecification GetMethodSpecification( string method, object[] args, Rational.Test.Ft.Script.ScriptCommandFlags flags )
		{
			// Exact, case-sensitive match, so "click" in any other casing passes through
			// unchanged.
			if ( method == "Click" )
				method = "PerformAction";
			return base.GetMethodSpecification( method, args, flags );
		}

		public void PerformAction( string mode )
		{
			Log("SiebButton::PerformActionAsync->Start");
			// Any mode other than exactly "sync" submits Click asynchronously with no Sync or
			// ClearFocus afterwards; mode must be non-null because Equals is called on it.
			if ( mode.Equals("sync") )
			{
				Log("SiebButton::PerformActionAsync Call to go sync... fall back to default");
				PerformAction();
				return;
			}

			SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
			if ( testObj == null )
			{
				Log ( "SiebButton::Click testObj is null. returning" );
				return;
			}

			Log("SiebButton::PerformActionAsync->SubmitAsync");

			SubmitAsync( testObj.ODS, "Click", null );

			Log("SiebButton::PerformActionAsync->End");			
		}

		public void PerformAction()
		{
			Log("SiebButton::PerformAction->Start");
			SiebelWrapperObject testObj			= theTestObject as SiebelWrapperObject;
			if ( testObj == null )
			{
				Log ( "SiebButton::Click testObj is null. returning" );
				return;
			}

			Log("SiebButton::PerformAction->Submit( testObj.ODS, Click, null )");

			// The registry setting picks the mode: only the exact string "1" turns on asynchronous
			// submit, and a missing key is caught and treated like any other value, meaning
			// synchronous.
			string regKey		= "HKEY_LOCAL_MACHINE\\SOFTWARE\\Rational Software\\Rational Test\\8\\Custom\\EnableSiebelSubmitAsync";
			string registryEnebleAsyncSubmit	= null;
			
			try 
			{
				registryEnebleAsyncSubmit		= Rational.Test.Ft.Sys.OperatingSystem.GetRegistryValue( regKey );
			}
			catch (NoSuchRegistryKeyException)
			{
				registryEnebleAsyncSubmit		= null;
			}
			if ( registryEnebleAsyncSubmit != null && registryEnebleAsyncSubmit.CompareTo( "1" ) == 0 )
			{
				debug.Verbose("SiebButton::Click  registryEnebleAsyncSubmit = TRUE");
				SubmitAsync( testObj.ODS, "Click", null );
			}
			else
			{
				// Synchronous path: submit Click, sync the top parent if it is an application
				// proxy, then clear focus; a top parent of another type skips only the sync.
				Submit( testObj.ODS, "Click", null );

				// sync SiebApplication object
				SiebApplicationProxy app	= GetTopParent() as SiebApplicationProxy;
				if ( app != null )
				{
					app.Sync();
				}
				ClearFocus();
			}

			Log("SiebButton::PerformAction->End");
		}

		public override Hashtable GetTestDataTypes()
		{
			// A new table on each call, holding just the text entry.
			Hashtable _dataTypes = new HashtableEx();
			_dataTypes.Add( TESTDATA_TEXT, TESTDATA_TEXT_DESCRIPTION );
			return _dataTypes;
		}

		public override ITestData GetTestData( String testDataType )
		{
			ITestData data = null;
			if (testDataType == TESTDATA_TEXT)
			{
				// Text data is the string form of the UIName property; a null property value would
				// throw here.
				data = new TestDataText(GetProperty("UIName").ToString());
			}
			else
			{
				// Any other type is delegated to the base class unchanged.
				data = base.GetTestData(testDataType);
			}
			return data;
		}

		private bool NeedsAsync( string ods )
		{
			if ( ods == null )
			{
				return false;
			}

			bool asyncSubmit						= false;

			try
			{
				XmlDocument xmldoc					= new XmlDocument();
				xmldoc.XmlResolver					= null;
				xmldoc.LoadXml( ods );
				XmlElement e						= xmldoc.LastChild as XmlElement;
				while ( e.HasChildNodes )
				{
					e								= e.LastChild as XmlElement;
				}
				if ( string.Compare( e.GetAttribute( REPOSITORY_NAME ), "DeleteRecord" ) == 0 )
				{
					asyncSubmit					= true;
				}
			}
			catch (Exception ex)
			{
				Log( "SiebButton::NeedsAsync() - Exception caught : " + ex.ToString() );
			}

			return asyncSubmit;
        }     

		// Proxy Control Specific 
		static private object[] m_properties = new object[] 
					{ 
						"ClassName",
						"RepositoryName",
						"UIName",
						"IsEnabled"
					};

		protected override object[] GetPropertyNames()
		{
			// The list includes IsEnabled, the same property IsEnabled reads outside recording.
			return m_properties;
		}
	}; // SiebButton

}
