/*
 * Wraps the application root as a test-object proxy. Each public method casts the held object to
 * SiebelWrapperObject, submits a named method through Submit against its ODS string, and maps a
 * missing object or null reply to a fallback: -1 for integers, null or an empty string for
 * strings. Sync is the call that the button and calendar proxies in this document make on their
 * top parent after submitting an action. GetRepositoryNameByIndex calls GetClassCount first, so it
 * makes two round trips and can throw before the second.
 */
using System;

using Rational.Test.Ft;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Domain;
using System.Drawing;
using Point = System.Drawing.Point;

namespace Rational.Test.Ft.Domain.Siebel
{
	// SiebApplication class
	public partial class SiebApplicationProxy : SiebelObjectProxy
	{
		public const string OBJECT_CLASSNAME = "SiebApplicationTestObject";	// per ODL
		public SiebApplicationProxy( SiebelTestDomainImplementation domain, IChannel channel, object theObject ) : base( domain, channel, theObject )
		{
			Log( "SiebApplicationProxy created:" + GetObjectClassName() );
		}

		// abstract methods implementation from SiebelObjectProxy
		public override string GetTestObjectClassName()
		{
			return OBJECT_CLASSNAME;
		}

		/// <summary>
		/// Reported enabled and showing without sending any query.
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
		
		public void ProcessKeyboardAccelerator( string Keys )
		{
			// Keys is forwarded exactly as given; no parsing or validation happens here.
			SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
			if ( testObj == null )
			{
				Log ( "SiebApplication::ProcessKeyboardAccelerator testObj is null. returning" );
				return;
			}
			Submit( testObj.ODS, "ProcessKeyboardAccelerator", new object[] {Keys} );
		}

		/// <summary>
		/// Sends a no-argument Sync and ignores any reply; the button's PerformAction and the
		/// calendar's CancelPopup and ClosePopup call this on their top parent right after their
		/// own submit.
		/// </summary>
		public void Sync()
		{
			SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
			if ( testObj == null )
			{
				Log ( "SiebApplication::Sync testObj is null. returning" );
				return;
			}
			Submit( testObj.ODS, "Sync", null );
		}

		/// <summary>
		/// Returns -1 when the wrapped object is missing or the reply is null;
		/// GetRepositoryNameByIndex depends on this count for its range check.
		/// </summary>
		public int GetClassCount( string ClassName )
		{
			SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
			if ( testObj == null )
			{
				Log ( "SiebApplication::GetClassCount testObj is null. returning" );
				return -1;
			}
			object res							= Submit( testObj.ODS, "GetClassCount", new object[] { ClassName } );
			if ( res == null )
			{
				return -1;
			}
			return (int) res;
		}

		public string GetRepositoryNameByIndex( string ClassName, int Index )
		{
			SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
			if ( testObj == null )
			{
				Log ( "SiebApplication::GetRepositoryNameByIndex testObj is null. returning" );
				return null;
			}
			// The range check uses a freshly fetched count. Example: with iCount 3, indices 0 to 2
			// pass and Index 3 throws with range [0..2]. If the count comes back -1, every index
			// fails, because negatives fail the first test and all others satisfy Index >= -1, and
			// the message shows [0..-2].
			int iCount = GetClassCount( ClassName );
			if ( Index < 0 || Index >= iCount )
			{
				// In the format string {0} is Index, {1} the last valid index and {2} the class
				// name; the placeholders appear out of order in the text.
				throw new SiebelItemNotFoundException( string.Format( "SiebApplication.GetRepositoryNameByIndex(\"{2}\", {0}), Index {0} is not valid for \"{2}\" class; Valid range is [0..{1}];", Index, iCount - 1, ClassName ) );
			}

			object res							= Submit( testObj.ODS, "GetRepositoryNameByIndex", new object[] { ClassName, Index } );
			if ( res == null )
			{
				// A null reply becomes an empty string, while a missing wrapped object still
				// yields null, so the two cases stay distinguishable to the caller.
				return "";
			}
			return (string) res;
		}

		public string GetRepositoryName( string ClassName, string UIName )
		{
			SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
			if ( testObj == null )
			{
				Log ( "SiebApplication::GetRepositoryName testObj is null. returning" );
				return null;
			}
			object res							= Submit( testObj.ODS, "GetRepositoryName", new object[] { ClassName,  UIName } );
			if ( res == null )
			{
				return "";
			}
			return (string) res;
		}

		public int GetLastErrorCode()
		{
			SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
			if ( testObj == null )
			{
				Log ( "SiebApplication::GetLastErrorCode testObj is null. returning" );
				return -1;
			}
			// -1 covers both a missing object and a null reply; any other integer is returned as
			// the application sent it.
			object res							= Submit( testObj.ODS, "GetLastErrorCode", null );
			if ( res == null )
			{
				return -1;
			}
			return (int) res;
		}

		public string GetLastErrorMessage()
		{
			SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
			if ( testObj == null )
			{
				Log ( "SiebApplication::GetLastErrorMessage testObj is null. returning" );
				return null;
			}
			object res							= Submit( testObj.ODS, "GetLastErrorMessage", null );
			if ( res == null )
			{
				return "";
			}
			return (string) res;
		}

		/// <summary>
		/// The seconds value is passed on without a range check; the integer reply is returned as
		/// is, or -1 when there is no object or no reply.
		/// </summary>
		public int SetTimeOut( int NewTimeOutInSecs )
		{
			SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
			if ( testObj == null )
			{
				Log ( "SiebApplication::SetTimeOut testObj is null. returning" );
				return -1;
			}
			object res							= Submit( testObj.ODS, "SetTimeOut", new object[] { NewTimeOutInSecs } );
			if ( res == null )
			{
				return -1;
			}
			return (int) res;
		}

		/// <summary>
		/// The timing getters return the integer the application reports, with no unit conversion,
		/// and -1 as the fallback.
		/// </summary>
		public int GetLastOpTime()
		{
			SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
			if ( testObj == null )
			{
				Log ( "SiebApplication::GetLastOpTime testObj is null. returning" );
				return -1;
			}
			object res							= Submit( testObj.ODS, "GetLastOpTime", null );
			if ( res == null )
			{
				return -1;
			}
			return (int) res;
		}

		public int GetBusyTime()
		{
			SiebelWrapperObject testObj			= theTestObject as SiebelWrapperObject;
			if ( testObj == null )
			{
				Log ( "SiebApplication::GetBusyTime testObj is null. returning" );
				return -1;
			}
			object res							= Submit( testObj.ODS, "GetBusyTime", null );
			if ( res == null )
			{
				return -1;
			}
			return (int) res;
		}

		/// <summary>
		/// As with the other string getters here, a missing object yields null but a null reply
		/// yields an empty string.
		/// </summary>
		public string GetLastOpId()
		{
			SiebelWrapperObject testObj			= theTestObject as SiebelWrapperObject;
			if ( testObj == null )
			{
				Log ( "SiebApplication::GetLastOpId testObj is null. returning" );
				return null;
			}
			object res							= Submit( testObj.ODS, "GetLastOpId", null );
			if ( res == null )
			{
				return "";
			}
			return (string) res;
		}

		public string GetSessionId()
		{
			SiebelWrapperObject testObj			= theTestObject as SiebelWrapperObject;
			if ( testObj == null )
			{
				Log ( "SiebApplication::GetSessionId testObj is null. returning" );
				return null;
			}
			object res							= Submit( testObj.ODS, "GetSessionId", null );
			if ( res == null )
			{
				return "";
			}
			return (string) res;
		}
		
		private void Click( Point pt )
		{
			Interop.Shdocvw.IWebBrowser2 browser = SiebelInfoProviderHelper.GetSiebelCASInfoProvider().GetConnectedBrowser() as Interop.Shdocvw.IWebBrowser2;
			pt.X += browser.Left;
			pt.Y += browser.Top;
			Screen.Get().Click( pt );
		}

		protected override object[] GetPropertyNames()
		{
			// One static list of three names shared by all application proxies.
			return m_properties;
		}

		// Proxy Control Specific 
		static private object[] m_properties = new object[] 
													{ 
														"ClassName",
														"RepositoryName",
														"UIName"
													};

	}; // SiebApplication
}
