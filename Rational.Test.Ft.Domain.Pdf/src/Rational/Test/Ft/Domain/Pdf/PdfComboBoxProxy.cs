using System;
using System.Collections;
using System.Drawing;

using Rational.Test.Ft;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Script;

using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;

using ITestData = Rational.Test.Ft.Vp.ITestData;
using Rectangle = System.Drawing.Rectangle;
using String = System.String;

namespace Rational.Test.Ft.Domain.Pdf
{
	/// <summary>
	/// This class is for the Acrobat page number combobox. It inherits from the
	/// GenericProxy class. There's a lot of overriding here to ignore the combobox
	/// and go to its child.
	/// </summary>
	public class PdfComboBoxProxy : GenericProxy 
	{
		
		# region Constructors
		/// <summary>
		/// Proxy for the page-number box; it hands interaction to its inner "ComboBox" window.
		/// </summary>
		public PdfComboBoxProxy( PdfTestDomainImplementation domain,IChannel channel,
			IWinControl theTestObject ) : base( domain,channel,theTestObject )
		{
		}
		
		# endregion Constructors
		
		# region GenericProxyMethodsToOverride
        /// <summary>
        /// Returns the first descendent window of class "ComboBox" as the only child,
        /// so that the Click method acts on it instead of this object.
        /// </summary>
        /// <returns></returns>
		public override ProxyTestObject[] GetChildren()
		{
			IWinControl thisWinControl = theTestObject;
			IntPtr hwnd = thisWinControl.GetWindow();
			// Only the first matching descendant is used. The returned ArrayList is assumed
			// non-null.
			ArrayList l = Win32Layer.FindDescendentWindowMatchingClass( hwnd,"ComboBox",false );

			if ( l.Count >= 1 )
			{
				IWinControl thisWin32Obj = new Win32Object( (IntPtr)l[0] );
                // A null channel is passed, unlike the other proxies in this domain.
                ProxyTestObject thisProxyTestObj = this.domain.GetProxy(thisWin32Obj, null);

                ProxyTestObject[] retVal = new ProxyTestObject[1];
                retVal[0]= thisProxyTestObj;

                return retVal;
			}
			// Returns null rather than an empty array when no inner combobox exists; callers must
			// check for null.
			return null;
		}
		
		/// <summary>
		/// This is added to pass back the child proxy to the click method.
		/// </summary>
		/// <param name="pt"></param>
		/// <returns></returns>
		public override object GetChildAtPoint( System.Drawing.Point pt )
		{
			ProxyTestObject[] childrenPosibilities = this.GetChildren();

			if ( ( childrenPosibilities != null )
                && ( childrenPosibilities.Length >= 1 ) )
			{
				// Every point maps to the inner combobox, whatever the coordinates.
				return childrenPosibilities[0];
			}
			return null;
		}

		/// <summary>
		/// We don't want to publish the combobox because we don't need it,
		/// not the test object.
		/// </summary>
		/// <returns></returns>
		public override bool ShouldBeMapped()
		{
			// This wrapper is never mapped; only its inner combobox child is.
			return false;
		}

	
		# endregion GenericProxyMethodsToOverride
		
	}
	
}
