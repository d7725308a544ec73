/*
 * Converts a WPF Rect into the test DRectangle value, copying its origin and size as doubles.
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
	/// Summary description for WpfRectPropertyConverter.
	/// </summary>
	public class WpfRectPropertyConverter : IConvertPropertyClass
	{
		protected static FtDebug debug = new FtDebug("WPFPropertyConverter");							  
		private const string SOURCE_CLASSNAME="System.Windows.Rect";
		private const string TARGET_CLASSNAME="Rational.Test.Ft.Value.DRectangle";

		public WpfRectPropertyConverter()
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
			// Unboxing requires a boxed System.Windows.Rect; null or any other type throws.
			System.Windows.Rect rectangle=(System.Windows.Rect)theObject;
			// A Rect at (5, 15) of size 10 by 10 becomes DRectangle(5, 15, 10, 10); Rect.Empty
			// carries positive-infinity X and Y and negative-infinity Width and Height through
			// unchanged.
			Rational.Test.Ft.Value.DRectangle myRect=new Rational.Test.Ft.Value.DRectangle(rectangle.X,rectangle.Y,rectangle.Width,rectangle.Height);
			return myRect;
		}
	}
}
