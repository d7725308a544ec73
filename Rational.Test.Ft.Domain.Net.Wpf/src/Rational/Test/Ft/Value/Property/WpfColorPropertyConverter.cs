/*
 * Converts a WPF Color into a System.Drawing.Color for use as a property value, keeping red, green
 * and blue.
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
	/// Summary description for WpfColorPropertyConverter.
	/// </summary>
	public class WpfColorPropertyConverter : IConvertPropertyClass
	{
		protected static FtDebug debug = new FtDebug("WPFPropertyConverter");					  
		private const string SOURCE_CLASSNAME="System.Windows.Media.Color";
		private const string TARGET_CLASSNAME="System.Drawing.Color";

		public WpfColorPropertyConverter()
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

		public object Convert(object theObject)
		{
			debug.Debug("Convert Called for "+theObject);
			// Unboxing requires exactly a boxed System.Windows.Media.Color; null or another type
			// throws.
			System.Windows.Media.Color wpfColor=(System.Windows.Media.Color)theObject;
			// The three-argument FromArgb sets alpha to 255, so A=0, R=10, G=20, B=30 becomes an
			// opaque (255, 10, 20, 30).
			System.Drawing.Color netColor=System.Drawing.Color.FromArgb(wpfColor.R,wpfColor.G,wpfColor.B);
			return netColor;
		}
	}
}
