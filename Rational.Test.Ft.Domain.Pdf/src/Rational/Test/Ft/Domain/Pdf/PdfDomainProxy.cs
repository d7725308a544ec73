/*
 * Acts as the domain-level proxy for the PDF domain but exposes nothing of its own. It answers
 * test data, recognition property and property queries with null, passes updated test data back
 * unchanged, and throws for any named property lookup, property write or mapping question.
 */
using System;
using System.Collections;
using System.Drawing;

using Rational.Test.Ft;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Script;

using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;

using ITestData = Rational.Test.Ft.Vp.ITestData;
using Rectangle = System.Drawing.Rectangle;
using String = System.String;

namespace Rational.Test.Ft.Domain.Pdf
{
	/// <summary>
	/// For the most part, this class, PdfDomainProxy is the DomainProxy object
	/// that has pretty much empty implementation for all the overriden methods.
	/// </summary>
	public class PdfDomainProxy : DomainProxy
	{
		# region Constructors
		public PdfDomainProxy( object theObjectInTheSUT ) :
			base( theObjectInTheSUT )
		{
		}
		# endregion Constructors

		# region DomainProxyMethodsToOverride

		public override Hashtable GetTestDataTypes()
		{
		    // Null rather than an empty table, so callers must check for null before enumerating
		    // test data types.
		    return null;
		}

        public override ITestData GetTestData( string testDataType )
        {
            return null;
        }

        public override ITestData UpdateTestData( string testDataType, ITestData testData )
        {
            // Hands the caller's test data straight back, so an update never changes anything.
            return testData;
        }

        public override Hashtable GetRecognitionProperties()
        {
            return null;
        }

        public override int GetRecognitionPropertyWeight( string propertyName )
        {
            // No property carries a weight here, so every name, known or not, ends in
            // PropertyNotFoundException.
            throw new Rational.Test.Ft.PropertyNotFoundException( propertyName );
        }

        public override Hashtable GetProperties()
        {
            return null;
        }

        public override Hashtable GetStandardProperties()
        {
            return null;
        }

        public override object GetProperty( string propertyName )
        {
            throw new Rational.Test.Ft.PropertyNotFoundException( propertyName );
        }

        public override void SetProperty( string propertyName, object Value )
        {
            throw new PropertyAccessException( Message.Fmt( "PdfDomainProxy.setproperty" ) );
        }

        public override bool ShouldBeMapped()
		{
			// Throws on every call, so mapping decisions must never be routed to this proxy.
			throw new ApplicationException( "NetDomainProxy.shouldBeMapped was called?" );
		}
		
		# endregion DomainProxyMethodsToOverride

	}


}
