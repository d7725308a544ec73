/*
 * Converts a WPF Point into the test DPoint value, keeping both coordinates as doubles.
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
	/// Summary description for WpfPointPropertyConverter.
	/// </summary>
	public class WpfPointPropertyConverter : IConvertPropertyClass
	{
		/// <summary>
		/// Same log tag as the other property converters here.
		/// </summary>
		protected static FtDebug debug = new FtDebug("WPFPropertyConverter");							  
		private const string SOURCE_CLASSNAME="System.Windows.Point";
		private const string TARGET_CLASSNAME="Rational.Test.Ft.Value.DPoint";

		public WpfPointPropertyConverter()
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
			// Unboxing requires a boxed System.Windows.Point; null throws NullReferenceException
			// and any other type InvalidCastException.
			System.Windows.Point point=(System.Windows.Point)theObject;
			// Fractions survive the copy: (12.5, 3.25) becomes DPoint(12.5, 3.25), with no
			// rounding to whole pixels.
			Rational.Test.Ft.Value.DPoint myPoint=new Rational.Test.Ft.Value.DPoint(point.X,point.Y);
			return myPoint;
		}
	}
}
