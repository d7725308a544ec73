/*
 * Generic proxy whose naming depends on the install option
 * rational.test.ft.pb.datawindow.freeform.usenewproxyonly, which is off by default. With the
 * option on, the name property is the window's PB object class name and the descriptive name
 * follows it; with it off, both defer to GenericProxy.
 */
using System;
using Rational.Test.Ft;
using Rational.Test.Ft.Services;
using Rational.Test.Ft.Domain.Pdf;
using Rational.Test.Ft.Sys.Graphical;

namespace Rational.Test.Ft.Domain.PBWin32
{
	public class PBGenericProxy : GenericProxy
	{
		public PBGenericProxy(PdfTestDomainImplementation domain, 
			IChannel channel, 
			IWinControl  theTestControl) :
			base (domain, channel, theTestControl)
		{
		}

		public override string GetDescriptiveName()
		{
			if ( FtInstallOptions.GetBooleanOption( "rational.test.ft.pb.datawindow.freeform.usenewproxyonly",
				false ) )
			{
				// Goes through GetProperty below, so with the option on this is the class name.
				// Null passes through when that name is null.
				object name=GetProperty(PropertyNames.PROPERTY_NAME);		
				if(name != null)
					return name.ToString();
				return null;
			}
			return base.GetDescriptiveName ();
		}
		
		public override object GetProperty( string propertyName )
		{
			if ( PropertyNames.PROPERTY_NAME.Equals(propertyName) 
				&& FtInstallOptions.GetBooleanOption( "rational.test.ft.pb.datawindow.freeform.usenewproxyonly",
				false ) )
			{
				return PBUtils.PBNGetObjectClassName(this.theTestObject.HWND); 
			}
			return base.GetProperty(propertyName);
		}

	}
		
}
