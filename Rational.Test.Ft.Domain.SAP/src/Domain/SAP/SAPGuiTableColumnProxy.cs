/*
 * Exposes a SAP table column to the test framework by casting the wrapped object to GuiTableColumn
 * and then to ISapTableColumnTarget. Title, Fixed, Selected and Width are read through that
 * interface and added to the base property table. Other names go to the container base class, and
 * every result passes through ConvertProperty. Selected and Width can be written after parsing the
 * value's text, while Title and Fixed refuse writes.
 */
using System;
using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using Rational;

namespace Rational.Test.Ft.Domain.SAP
{
	public class SAPGuiTableColumnProxy : SAPGuiVContainerProxy
	{
        protected const string PROPERTY_TITLE = "Title";
        protected const string PROPERTY_FIXED = "Fixed";
        protected const string PROPERTY_SELECTED = "Selected";
        protected const string PROPERTY_WIDTH = "Width";

        public SAPGuiTableColumnProxy( SAPTestDomainImplementation domain, IChannel channel, object theTestObject ) : base( domain, channel, theTestObject ) {}

        public override string GetRole()
        {
            return "TableTree";
        }
        
        public override object GetProperty( string propertyName )
        {
            object obtainedValue = null;

            // Unknown names go to the base class GetProperty, and each case leaves its raw
            // interface value for ConvertProperty.
            switch (propertyName) 
            {
                case PROPERTY_TITLE : 
                    obtainedValue = ((Interop.SAPScripting.ISapTableColumnTarget)((Interop.SAPScripting.GuiTableColumn) theTestObject)).Title;
                    break;
                case PROPERTY_FIXED :
                    obtainedValue = ((Interop.SAPScripting.ISapTableColumnTarget)((Interop.SAPScripting.GuiTableColumn)theTestObject)).Fixed;
                    break;
                case PROPERTY_SELECTED :
                    obtainedValue = ((Interop.SAPScripting.ISapTableColumnTarget)((Interop.SAPScripting.GuiTableColumn)theTestObject)).Selected;
                    break;
                case PROPERTY_WIDTH :
                    obtainedValue = ((Interop.SAPScripting.ISapTableColumnTarget)((Interop.SAPScripting.GuiTableColumn)theTestObject)).Width;
                    break;
                default :
                    obtainedValue = base.GetProperty(propertyName);
                    break;
            }
            return ConvertProperty(obtainedValue);
        }

        public override System.Collections.Hashtable GetProperties()
		{
			System.Collections.Hashtable htResult = base.GetProperties();

            // Hashtable.Add throws if the base table already reported any of these four names.
            htResult.Add( PROPERTY_TITLE, GetPropertyInternal( PROPERTY_TITLE ) );
            htResult.Add( PROPERTY_FIXED, GetPropertyInternal( PROPERTY_FIXED) );
            htResult.Add( PROPERTY_SELECTED, GetPropertyInternal( PROPERTY_SELECTED) );
            htResult.Add( PROPERTY_WIDTH, GetPropertyInternal( PROPERTY_WIDTH) );

			return htResult;
		}

        public override void SetProperty( string propertyName, object val )
        {
            switch ( propertyName )
            {
                // The value's text is parsed with Boolean.Parse, which accepts "true" or "false"
                // in any letter case and with surrounding whitespace, so both the string "True"
                // and a boxed bool work. Other text throws FormatException, and a null value fails
                // on ToString before parsing.
                case PROPERTY_SELECTED :
                    ((Interop.SAPScripting.ISapTableColumnTarget)((Interop.SAPScripting.GuiTableColumn) theTestObject)).Selected = Boolean.Parse( val.ToString() );
                    break;
                // Width uses Int32.Parse on the value's text. "120" sets a width of 120, "12.5"
                // throws FormatException, and a number beyond the Int32 range throws
                // OverflowException.
                case PROPERTY_WIDTH :
                    ((Interop.SAPScripting.ISapTableColumnTarget)((Interop.SAPScripting.GuiTableColumn) theTestObject)).Width = Int32.Parse( val.ToString() );
                    break;
                // Title and Fixed refuse writes and throw a PropertyAccessException that names the
                // class and the property.
                case PROPERTY_TITLE :
                case PROPERTY_FIXED :
                    throw new PropertyAccessException(string.Format("{0}.{1}", GetObjectClassName(), propertyName));
                default :
                    base.SetProperty( propertyName, val );
                    break;
            }
        }
    }
}
