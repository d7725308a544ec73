using System;
using System.Collections;
using Rational.Test.Ft;
using Rational.Test.Ft.Log;
using Rational.Test.Ft.Map;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Script.Internal;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Domain.SAP;
using Rational.Test.Ft.Domain.SAP.Constants;
using Rational.Test.Ft.Sys;

namespace Rational.Test.Ft.Domain.SAP
{
	/// <summary>
	/// Proxy for a toolbar shell; always mapped, with the role "ToolBar".
	/// </summary>
	public class SAPGuiCtrlToolbarProxy : SAPGuiShellProxy
	{
		protected const string PROPERTY_BUTTONCOUNT				= "ButtonCount" ;

		/// datapool types
		protected const string TESTDATA_LIST					= "list" ;
		protected readonly string TESTDATA_LIST_DESCRIPTION		= Rational.Test.Ft.Util.Message.Fmt	( "sap.control.datavp_list" );


		public SAPGuiCtrlToolbarProxy( SAPTestDomainImplementation domain, IChannel channel, Object theTestObject  ):base( domain, channel, theTestObject )
		{
		}

		public override bool ShouldBeMapped()
		{
			return true ;
		}

		public override string GetTestObjectClassName()
		{
			return "SAPGuiCtrlToolbarTestObject" ;
		}

		public override string GetRole()
		{
			return "ToolBar" ;
		}


		#region Properties

        public override Hashtable GetProperties()
        {
			Hashtable b;

			b							= base.GetProperties ();

			b.Add( PROPERTY_BUTTONCOUNT, GetPropertyInternal( PROPERTY_BUTTONCOUNT ) );

			return b;
        }

        public override void SetProperty( String propertyName, Object propertyValue )
        {
            // ButtonCount can be read but never written.
            if ( propertyName == PROPERTY_BUTTONCOUNT )
            {
		        throw new Rational.Test.Ft.PropertyAccessException ( string.Format ( "{0}.{1}", GetObjectClassName (), propertyName ) );
            }

            base.SetProperty ( propertyName, propertyValue );
        }
		#endregion Properties


		#region Methods

		/// <summary>
		/// Offers a single "list" data type for verification, described by a localized message.
		/// </summary>
		public override Hashtable GetTestDataTypes()
		{
			return new HashtableEx() {
										{ TESTDATA_LIST, TESTDATA_LIST_DESCRIPTION },
			} ;
		}
		#endregion Methods
	}
}
