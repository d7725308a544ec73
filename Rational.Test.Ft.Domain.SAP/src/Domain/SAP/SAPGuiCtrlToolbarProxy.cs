/*
 * Wraps an SAP toolbar control as a mapped proxy with the role "ToolBar". ButtonCount is added as
 * a read-only value property. A single "list" data type is offered whose data is the button texts,
 * read one position at a time through GetButtonText. The other members forward a position from
 * zero, or a button id, to the control through Invoke and cast the result back.
 */
using System;
using System.Collections;
using Rational.Test.Ft;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Domain.SAP;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;

namespace Rational.Test.Ft.Domain.SAP
{
	public class SAPGuiCtrlToolbarProxy : SAPGuiShellProxy
	{
		/// <summary>
		/// Used both to report the count in GetProperties and to refuse writes in SetProperty.
		/// </summary>
		protected const string PROPERTY_BUTTONCOUNT				= "ButtonCount" ;

		/// datapool types
		protected const string TESTDATA_LIST					= "list" ;
		/// <summary>
		/// The readable label comes from the message table under this key, and is paired with
		/// TESTDATA_LIST in GetTestDataTypes.
		/// </summary>
		protected readonly string TESTDATA_LIST_DESCRIPTION		= Rational.Test.Ft.Util.Message.Fmt	( "sap.control.datavp_list" );


		public SAPGuiCtrlToolbarProxy( SAPTestDomainImplementation domain, IChannel channel, object theTestObject  ):base( domain, channel, theTestObject )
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

			// Hashtable.Add throws ArgumentException if the base table already holds ButtonCount.
			b.Add( PROPERTY_BUTTONCOUNT, GetPropertyInternal( PROPERTY_BUTTONCOUNT ) );

			return b;
        }

        public override void SetProperty( String propertyName, object propertyValue )
        {
            // ButtonCount is read-only. The message is the class name, a dot and "ButtonCount".
            if ( propertyName == PROPERTY_BUTTONCOUNT )
            {
		        throw new Rational.Test.Ft.PropertyAccessException ( string.Format ( "{0}.{1}", GetObjectClassName (), propertyName ) );
            }

            base.SetProperty ( propertyName, propertyValue );
        }
		#endregion Properties


		#region Methods

		public override Hashtable GetTestDataTypes()
		{
			// Only one data type is offered, so any other type name given to GetTestData goes to
			// the base class.
			return new HashtableEx() {
										{ TESTDATA_LIST, TESTDATA_LIST_DESCRIPTION },
			} ;
		}

		/// <summary>
		/// The "list" is the texts of the buttons, in their order.
		/// </summary>
		public override ITestData GetTestData( string testDataType )
		{
			// Any type other than "list" is left to the base proxy, which decides what it returns.
			if ( testDataType != TESTDATA_LIST )
			{
				return base.GetTestData( testDataType );
			}
			ArrayList texts = new ArrayList();
			// The loop condition calls get_ButtonCount again on every pass, so the count is read
			// before each button. With no buttons, the list is empty.
			for ( int pos = 0; pos < (int)Invoke( "get_ButtonCount" ); pos++ )
			{
				texts.Add( GetButtonText( pos ) );
			}
			// Button texts keep their toolbar order, position 0 first.
			return new TestDataList( new TestDataElementList( texts.ToArray() ) );
		}

		/// <summary>
		/// Whether the button at that position, from zero, is checked.
		/// </summary>
		public bool GetButtonChecked( int pos )
		{
			// The (bool) cast throws unless the control returns a boolean.
			return (bool)Invoke( "GetButtonChecked", null, new object[] { pos } );
		}

		public bool GetButtonEnabled( int pos )
		{
			return (bool)Invoke( "GetButtonEnabled", null, new object[] { pos } );
		}

		public string GetButtonIcon( int pos )
		{
			// The string getters use direct casts, so a null result passes through but any other
			// non-string result throws InvalidCastException.
			return (string)Invoke( "GetButtonIcon", null, new object[] { pos } );
		}

		public string GetButtonId( int pos )
		{
			return (string)Invoke( "GetButtonId", null, new object[] { pos } );
		}

		public string GetButtonText( int pos )
		{
			return (string)Invoke( "GetButtonText", null, new object[] { pos } );
		}

		public string GetButtonTooltip( int pos )
		{
			return (string)Invoke( "GetButtonTooltip", null, new object[] { pos } );
		}

		public string GetButtonType( int pos )
		{
			return (string)Invoke( "GetButtonType", null, new object[] { pos } );
		}

		/// <summary>
		/// The id of the context menu item at that position, from zero.
		/// </summary>
		public string GetMenuItemIdFromPosition( int pos )
		{
			return (string)Invoke( "GetMenuItemIdFromPosition", null, new object[] { pos } );
		}

		public void PressButton( string id )
		{
			// Buttons are pressed by id, not by position. The id for a position can be read with
			// GetButtonId.
			Invoke( "PressButton", null, new object[] { id } );
		}

		/// <summary>
		/// Presses the button with that id in the context menu.
		/// </summary>
		public void PressContextButton( string id )
		{
			Invoke( "PressContextButton", null, new object[] { id } );
		}
		#endregion Methods
	}
}
