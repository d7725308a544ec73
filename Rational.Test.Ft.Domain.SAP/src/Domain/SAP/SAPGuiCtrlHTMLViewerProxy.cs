/*
 * Wraps an SAP HTML viewer control as a mapped proxy with the role "Html". It offers no test data
 * types, and SapEvent forwards its three strings to the control through Invoke.
 */
using System;
using System.Collections;
using Rational.Test.Ft;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Domain.SAP;
using Rational.Test.Ft.Sys;

namespace Rational.Test.Ft.Domain.SAP
{
	public class SAPGuiCtrlHTMLViewerProxy : SAPGuiShellProxy
	{
		public SAPGuiCtrlHTMLViewerProxy( SAPTestDomainImplementation domain, IChannel channel, object theTestObject  ):base( domain, channel, theTestObject )
		{
		}

		public override bool ShouldBeMapped()
		{
			return true ;
		}

		public override string GetTestObjectClassName()
		{
			return "SAPGuiCtrlHTMLViewerTestObject" ;
		}

		public override string GetRole()
		{
			return "Html" ;
		}

		public override Hashtable GetTestDataTypes()
		{
			// Returns null rather than an empty table, so callers must check for null before
			// listing data types.
			return null ;
		}

		/// <summary>
		/// Raises the page's sapevent: the frame name, the post data and the URL of the event.
		/// </summary>
		public void SapEvent( string frameName, string postData, string url )
		{
			// The arguments go in the order frame name, post data, URL.
			Invoke( "SapEvent", null, new object[] { frameName, postData, url } );
		}
	}
}
