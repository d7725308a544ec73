/*
 * Wraps one table row as a proxy with role "TableTree". It adds a single Selected property that is
 * read from and written to the underlying GuiTableRow. Every other property is left to the base
 * class.
 */
using System.Collections;

using Interop.SAPScripting;

using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;

namespace Rational.Test.Ft.Domain.SAP
{
	public class SAPGuiTableRowProxy : SAPGuiVContainerProxy
	{
		protected const string PROPERTY_SELECTED = "Selected";
		
		public SAPGuiTableRowProxy(SAPTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
		{
		}
		
		public override string GetRole()
		{
			return "TableTree";
		}

		public override object GetProperty(string propertyName)
		{
			object prop = null;

			if(propertyName == PROPERTY_SELECTED)
			{
				prop = ((GuiTableRow)theTestObject).Selected;
			}
			else
			{
				prop = base.GetProperty(propertyName);
			}
			
			return ConvertProperty(prop);
		}
		
		public override Hashtable GetProperties()
		{
			Hashtable props = base.GetProperties();
			props.Add(PROPERTY_SELECTED, GetPropertyInternal(PROPERTY_SELECTED));			
			return props;
		}

		public override void SetProperty(string propertyName, object val)
		{
			// The value is parsed from its string form, so true, "True" and "false" work; anything
			// else makes bool.Parse throw.
			if(propertyName == PROPERTY_SELECTED)
			{
				((GuiTableRow)theTestObject).Selected = bool.Parse(val.ToString());
			}
			else
			{
				base.SetProperty(propertyName, val);	
			}
		}
		
		
		
	}
}
