/*
 * Exposes an SAP GUI scripting connection to the test framework as a proxy. It adds the
 * connection's DisabledByServer, Description and ConnectionString to the value properties, and
 * Sessions to the non-value properties, on top of what the container proxy already reports. Reads
 * of these four names go straight to the wrapped GuiConnection, and any other name falls back to
 * the base proxy. Writes to any of the four are refused, and CloseSession passes the id to the
 * connection.
 */
using System;
using System.Collections;
using System.Resources;
using Rational.Test.Ft;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Domain.SAP;
using Rational.Test.Ft.Util;
using Interop.SAPScripting;


namespace Rational.Test.Ft.Domain.SAP
{
	public class SAPGuiConnectionProxy : SAPGuiContainerProxy
	{
		/// <summary>
		/// Property names shared by GetProperties, GetNonValueProperties, GetProperty and
		/// SetProperty, so all four must use the same spelling.
		/// </summary>
		protected const string PROPERTY_SESSIONS = "Sessions" ;
		protected const string PROPERTY_DISABLEDBYSERVER = "DisabledByServer" ;
		protected const string PROPERTY_DESCRIPTION = "Description" ;
		protected const string PROPERTY_CONNECTIONSTRING = "ConnectionString" ;


		public SAPGuiConnectionProxy(
			SAPTestDomainImplementation domain, IChannel channel, object theTestObject  ):base( domain, channel, theTestObject )
		{
		}

        public override Hashtable GetProperties()
        {
			Hashtable b;

			b							= base.GetProperties ();

			// Hashtable.Add throws ArgumentException on a duplicate key, so the table returned by
			// the base class must not already hold any of these three names.
			b.Add( PROPERTY_DISABLEDBYSERVER, GetPropertyInternal( PROPERTY_DISABLEDBYSERVER ) );
			b.Add( PROPERTY_DESCRIPTION, GetPropertyInternal( PROPERTY_DESCRIPTION ) );
			b.Add( PROPERTY_CONNECTIONSTRING, GetPropertyInternal( PROPERTY_CONNECTIONSTRING ) );

			return b;
       }

        public override Hashtable GetNonValueProperties()
        {
			Hashtable b;

			b							= base.GetNonValueProperties ();

			// Sessions goes in the non-value table because its value is an array of proxies rather
			// than a plain value.
			b.Add( PROPERTY_SESSIONS, GetPropertyInternal( PROPERTY_SESSIONS ) );

			return b;
		}


        public override object GetProperty( String propertyName )
        {
			object			val					= null;
			GuiComponentCollection sessions		= null;
			ProxyTestObject [] proxiedSessions	= null;

			switch ( propertyName )
			{
				case PROPERTY_SESSIONS :
					sessions					= ( (GuiConnection) theTestObject ).Sessions ;
					// The array is sized from the collection, so a connection with no sessions
					// yields an empty array, not null.
					proxiedSessions				= new ProxyTestObject[ sessions.Length ];

					for ( int i = 0; i < sessions.Length; i++ )
					{
						// Each COM session is wrapped by the domain as a proxy on this proxy's
						// channel, and the sessions keep their collection order.
						proxiedSessions[i]			= this.domain.GetProxy( sessions.ElementAt( i ), (IChannel)GetChannel() );
					}
					val							= proxiedSessions;
					break;

				case PROPERTY_DISABLEDBYSERVER :
					val 						= ( (GuiConnection) theTestObject ).DisabledByServer;
					break;

				case PROPERTY_DESCRIPTION :
					val 						= ( (GuiConnection) theTestObject ).Description;
					break;

				case PROPERTY_CONNECTIONSTRING :
					val 						= ( (GuiConnection) theTestObject ).ConnectionString;
					break;

				default :
					val 						= base.GetProperty (propertyName);
					break;
			}

			return val;
		}


        public override void SetProperty( String propertyName, object val )
        {
            // All four names are read-only here. The exception text is the class name, a dot and
            // the property, for example "<class name>.Description".
            if (   ( propertyName == PROPERTY_SESSIONS )
				|| ( propertyName == PROPERTY_DISABLEDBYSERVER )
				|| ( propertyName == PROPERTY_DESCRIPTION )
				|| ( propertyName == PROPERTY_CONNECTIONSTRING ) )
            {
                throw new Rational.Test.Ft.PropertyAccessException (string.Format ("{0}.{1}", GetObjectClassName(), propertyName));
            }

			base.SetProperty (propertyName, val);
        }

		public override string GetTestObjectClassName()
		{
			return "SAPGuiConnectionTestObject";
		}


		public void CloseSession ( string sessionId )
		{
			( (GuiConnection)theTestObject ).CloseSession( sessionId );
		}
	}
}
