/*
 * Wraps a SAP GUI status bar for the test framework with a fixed test object class name and the
 * StatusBar role. It adds message type, id, number and the popup flag to the base property table.
 * It refuses writes to those four and to the inherited Text property. Message parameters are
 * fetched one index at a time through Invoke.
 */
using System.Collections;

using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using Rational;

namespace Rational.Test.Ft.Domain.SAP
{
	public class SAPGuiStatusbarProxy : SAPGuiVComponentProxy
	{
		protected const string PROPERTY_MESSAGETYPE = "MessageType";
		protected const string PROPERTY_MESSAGEID = "MessageId";
		protected const string PROPERTY_MESSAGENUMBER = "MessageNumber";
		protected const string PROPERTY_MESSAGEASPOPUP = "MessageAsPopup";

		public SAPGuiStatusbarProxy( SAPTestDomainImplementation domain, IChannel channel, object theTestObject ) : base( domain, channel, theTestObject ) { }

		public override string GetTestObjectClassName()
		{
			return "SAPGuiStatusbarTestObject";
		}

		public override string GetRole()
		{
			return "StatusBar";
		}
        
        public override Hashtable GetProperties()
        {
            Hashtable htResult = base.GetProperties();

            // Each added value is read through GetPropertyInternal, and Hashtable.Add throws if
            // the base table already contains one of these names.
            htResult.Add( PROPERTY_MESSAGETYPE, GetPropertyInternal(PROPERTY_MESSAGETYPE) );
            htResult.Add( PROPERTY_MESSAGEID, GetPropertyInternal(PROPERTY_MESSAGEID) );
            htResult.Add( PROPERTY_MESSAGENUMBER, GetPropertyInternal(PROPERTY_MESSAGENUMBER) );
            htResult.Add( PROPERTY_MESSAGEASPOPUP, GetPropertyInternal(PROPERTY_MESSAGEASPOPUP) );
            
            return htResult;
        }
        
        public override void SetProperty( string propertyName, object val )
        {
            switch ( propertyName )
            {
                case PROPERTY_MESSAGETYPE :
                // PROPERTY_TEXT comes from the base class, and because this case throws first,
                // base.SetProperty is never reached for Text. The exception message joins the
                // class name and the property with a dot.
                case PROPERTY_TEXT :
                case PROPERTY_MESSAGEID :
                case PROPERTY_MESSAGENUMBER :
                case PROPERTY_MESSAGEASPOPUP :
                    throw new PropertyAccessException(string.Format("{0}.{1}", GetObjectClassName(), propertyName));
                default :
                    base.SetProperty( propertyName, val );
                    break;
            }
        }       

        /// <summary>
        /// The message parameter at that index (SAP's indexed property MessageParameter).
        /// </summary>
        public string get_MessageParameter( int index )
        {
            // The index is boxed into the argument array and the result is cast to string. A null
            // result stays null, but a result that is not a string makes the cast throw
            // InvalidCastException.
            return (string)Invoke( "get_MessageParameter", null, new object[] { index } );
        }
        
    }
}
