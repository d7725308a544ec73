/*
 * Wraps an SAP picture control as a mapped proxy with the role "Image". DisplayMode, Icon and Url
 * are added to the value properties and are read-only. The click, double-click and context-menu
 * actions each forward an x, y point to the control through Invoke.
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
	public class SAPGuiCtrlPictureProxy : SAPGuiShellProxy
	{
		/// <summary>
		/// These names serve both GetProperties and the read-only check in SetProperty, so the two
		/// lists stay in step.
		/// </summary>
		protected const string PROPERTY_DISPLAYMODE = "DisplayMode" ;
		protected const string PROPERTY_ICON = "Icon" ;
		protected const string PROPERTY_URL = "Url" ;

		public SAPGuiCtrlPictureProxy( SAPTestDomainImplementation domain, IChannel channel, object theTestObject  ):base( domain, channel, theTestObject )
		{
		}

		public override bool ShouldBeMapped()
		{
			return true ;
		}

		public override string GetTestObjectClassName()
		{
			return "SAPGuiPictureTestObject" ;
		}

		public override string GetRole()
		{
			return "Image" ;
		}


		#region Properties

        public override Hashtable GetProperties()
        {
			Hashtable b;

			b							= base.GetProperties ();

			// Hashtable.Add throws ArgumentException if the base table already holds any of these
			// names. Each value is read through GetPropertyInternal.
			b.Add( PROPERTY_DISPLAYMODE, GetPropertyInternal( PROPERTY_DISPLAYMODE ) );
			b.Add( PROPERTY_ICON, GetPropertyInternal( PROPERTY_ICON ) );
			b.Add( PROPERTY_URL, GetPropertyInternal( PROPERTY_URL ) );

			return b;
       }

        public override void SetProperty( String propertyName, object propertyValue )
        {
            // Only these three names are refused, with the message "<class name>.<property>".
            // Every other name goes to the base proxy.
            if (   ( propertyName == PROPERTY_DISPLAYMODE )
				|| ( propertyName == PROPERTY_ICON )
				|| ( propertyName == PROPERTY_URL ) )
            {
                throw new Rational.Test.Ft.PropertyAccessException (string.Format ("{0}.{1}", GetObjectClassName(), propertyName));
            }
            base.SetProperty (propertyName, propertyValue);
        }
		#endregion Properties


		#region Methods
		public void ClickControlArea( int x, int y )
		{
			// The control-area and picture-area actions all pass x before y.
			Invoke( "ClickControlArea", null, new object[] { x, y } );
		}

		public void ClickPictureArea( int x, int y )
		{
			Invoke( "ClickPictureArea", null, new object[] { x, y } );
		}

		/// <summary>
		/// Opens the context menu at that point.
		/// </summary>
		public void ContextMenu( int x, int y )
		{
			Invoke( "ContextMenu", null, new object[] { x, y } );
		}

		public void DoubleClickControlArea( int x, int y )
		{
			Invoke( "DoubleClickControlArea", null, new object[] { x, y } );
		}

		public void DoubleClickPictureArea( int x, int y )
		{
			Invoke( "DoubleClickPictureArea", null, new object[] { x, y } );
		}
		#endregion Methods

	}
}
