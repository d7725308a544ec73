/*
 * Wraps an applet on the page as a test-object proxy. Each query casts the held object to
 * SiebelWrapperObject, submits a named method with its arguments against that object's ODS string
 * through the base class's Submit, and turns a null reply into a fixed fallback value. Enablement
 * and visibility are reported as true without asking the application. The property list handed to
 * the base class is one static array shared by every instance.
 */
using System;

using Rational.Test.Ft;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Domain;

namespace Rational.Test.Ft.Domain.Siebel
{
	// SiebApplet class
	public partial class SiebAppletProxy : SiebelObjectProxy
	{
		/// <summary>
		/// Returned by GetTestObjectClassName for every applet proxy.
		/// </summary>
		public const string OBJECT_CLASSNAME = "SiebAppletTestObject";	// per ODL
		/// <summary>
		/// Passes domain, channel and wrapped object straight to the base constructor, then logs
		/// the object class name.
		/// </summary>
		public SiebAppletProxy( SiebelTestDomainImplementation domain, IChannel channel, object theObject ) : base( domain, channel, theObject )
		{
			Log( "SiebAppletProxy created:" + GetObjectClassName() );
		}

		// abstract methods implementation from SiebelObjectProxy
		public override string GetTestObjectClassName()
		{
			return OBJECT_CLASSNAME;
		}

		public override string GetRole()
		{
			return "Applet";
		}
		
		/// <summary>
		/// Applets report enabled and showing unconditionally, with no query sent.
		/// </summary>
		public override bool IsEnabled()
		{
			return true;
		}

		public override bool IsShowing()
		{
			return true;
		}

		// Pure Proxy methods
		public string GetActiveControlName()
		{
			// The as-cast gives null when the wrapped object is not a SiebelWrapperObject; the
			// method then logs and returns null instead of throwing.
			SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
			if ( testObj == null )
			{
				Log ( "SiebApplet::GetActiveControlName testObj is null. returning" );
				return null;
			}
			object res							= Submit( testObj.ODS, "GetActiveControlName", null );
			// A null reply becomes an empty string here, while the repository-name methods below
			// pass null through, so callers see different empty values per method.
			if ( res == null )
			{
				return String.Empty;
			}
			return (string) res;
		}

		public string GetRepositoryNameByIndex( string ClassName, int Index )
		{
			SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
			if ( testObj == null )
			{
				Log ( "SiebApplet::GetRepositoryNameByIndex testObj is null. returning" );
				return null;
			}
			// Index is forwarded as given; unlike the application proxy, no range check against
			// GetClassCount is made before submitting.
			object res							= Submit( testObj.ODS, "GetRepositoryNameByIndex", new object[] { ClassName, Index } );
			if ( res == null )
			{
				return null;
			}
			return (string) res;
		}

		public string GetRepositoryName( string ClassName, string UIName )
		{
			SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
			if ( testObj == null )
			{
				Log ( "SiebApplet::GetRepositoryName testObj is null. returning" );
				return null;
			}
			object res							= Submit( testObj.ODS, "GetRepositoryName", new object[] { ClassName,  UIName } );
			if ( res == null )
			{
				return null;
			}
			return (string) res;
		  
		}

		public bool IsControlExists( string ControlName )
		{
			SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
			if ( testObj == null )
			{
				Log ( "SiebApplet::IsControlExists testObj is null. returning" );
				return false;
			}
			object res							= Submit( testObj.ODS, "IsControlExists", new object[] { ControlName } );
			if ( res == null )
			{
				return false;
			}
			// The unboxing cast throws InvalidCastException if the reply is anything other than a
			// boxed bool.
			return (bool) res;
		}

		public int GetClassCount( string ClassName )
		{
			SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
			if ( testObj == null )
			{
				Log ( "SiebApplet::GetClassCount testObj is null. returning" );
				// -1 stands for both a missing wrapped object and a null reply, so a caller can
				// only tell failure from a real count by its sign.
				return -1;
			}
			object res							= Submit( testObj.ODS, "GetClassCount", new object[] { ClassName } );
			if ( res == null )
			{
				return -1;
			}
			return (int) res;
		}

		public void SetActiveControl( string ControlRepName )
		{
			string CurrentVersion = SiebelWrapperObject.GetVersion();
			// The version gate runs first: when the current version compares at or below
			// siebel77Version, SiebelInvalidMethodException is thrown before the wrapped object is
			// even checked.
			if ( compareVersion( CurrentVersion, siebel77Version ) <= 0 )
			{
				throw new SiebelInvalidMethodException(string.Format("SetActiveControl() API is supported only from Siebel 7.8 onwards for SiebApplet Control"));
			}
			
			SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
			if ( testObj == null )
			{
				Log ( "SiebView::GetRepositoryName testObj is null. returning" );
				return;
			}
			// The reply is discarded; nothing is returned to the caller.
			Submit( testObj.ODS, "SetActiveControl", new object[] { ControlRepName } );
		}

		protected override object[] GetPropertyNames()
		{
			// The base class reads property names from this static array, so editing it changes
			// every applet proxy at once.
			return m_properties;
		}

		// Proxy Control Specific 
		static private object[] m_properties = new object[] 
					{ 
						"ClassName",
						"RepositoryName",
						"UIName",
						"IsPopupApplet",
						"RecordCounter"
					};

	}; //SiebApplet
}
