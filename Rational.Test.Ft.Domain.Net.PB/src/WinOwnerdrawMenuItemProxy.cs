/*
 * A MenuItemProxy whose constructor also casts the test object to MenuItem and keeps it. The cast
 * throws InvalidCastException for any other object, so construction fails for non-MenuItem
 * objects; all behaviour comes from MenuItemProxy.
 */
using System;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Domain.Net.PB
{
	using System.Windows.Forms;
	using Rational.Test.Ft.Script;
	using Rational.Test.Ft.Vp;
	using Rational.Test.Ft;
	using Rational.Test.Ft.Sys;
	using Rational.Test.Ft.Sys.Graphical;
	using Rational.Test.Ft.Domain;

	/// <summary>
	/// Summary description for WinOwnerDrawMenuItemProxy.
	/// </summary>
	[ThreadingModelAttribute(ThreadingModel.DEDICATED)]
	public class WinOwnerdrawMenuItemProxy : MenuItemProxy
	{
		private MenuItem myTestObject;

        public WinOwnerdrawMenuItemProxy(NetTestDomainImplementation domain,IChannel channel,object theTestObject) : base(domain,channel,theTestObject)
		{
			myTestObject = (MenuItem)theTestObject;
		}
	}
}
