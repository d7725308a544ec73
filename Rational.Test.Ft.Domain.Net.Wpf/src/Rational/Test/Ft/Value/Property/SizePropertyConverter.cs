/*
 * Converts a WPF Size property value into the test Size value, copying width and height as given.
 */
using System;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Value;
using Value = Rational.Test.Ft.Value;
using Rational.Test.Ft;
using System.Diagnostics;
using Rational.Test.Ft.Domain;
using System.Windows.Automation;
using System.Windows.Forms;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Domain.Net.Wpf;

namespace Rational.Test.Ft.Value.Property
{
	/// <summary>
	/// Summary description for SizePropertyConverter.
	/// </summary>
	public class SizePropertyConverter : IConvertPropertyClass
	{
		protected static FtDebug debug = new FtDebug("WPFPropertyConverter");					  
		private const string SOURCE_CLASSNAME="System.Windows.Size";
		private const string TARGET_CLASSNAME="Rational.Test.Ft.Value.Size";

		public SizePropertyConverter()
		{
		}

		public string GetSourceClassName()
		{
			return SOURCE_CLASSNAME;
		}

		public string GetTargetClassName()
		{
			return TARGET_CLASSNAME;
		}

		/// <summary>
		/// Logs each call unconditionally, unlike the proxies, which guard their logging with
		/// FtDebug.DEBUG.
		/// </summary>
		public object Convert(object theObject)
		{
			debug.Debug("Convert Called for "+theObject);
			// Unboxing throws NullReferenceException for null and InvalidCastException for any
			// other boxed type; Size.Empty, with negative-infinity width and height, passes
			// through as those values.
			System.Windows.Size mySize=(System.Windows.Size)theObject;
			Rational.Test.Ft.Value.Size retSize=new Rational.Test.Ft.Value.Size(mySize.Width,mySize.Height);
			return retSize;
		}
	}
}
