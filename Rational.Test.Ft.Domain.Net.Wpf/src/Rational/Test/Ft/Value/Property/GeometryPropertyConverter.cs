/*
 * Converts any WPF Geometry into a test value built only from its bounding box, so the shape
 * itself is reduced to X, Y, Width and Height.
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
	/// Summary description for GeometryPropertyConverter.
	/// </summary>
	public class GeometryPropertyConverter : IConvertPropertyClass
	{
		protected static FtDebug debug = new FtDebug("WPFPropertyConverter");							  
		private const string SOURCE_CLASSNAME="System.Windows.Media.Geometry";
		private const string TARGET_CLASSNAME="Rational.Test.Ft.Value.Geometry";

		public GeometryPropertyConverter()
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
			// Bounds includes the geometry's Transform; an ellipse centred at (10, 20) with radius
			// 5 gives (5, 15, 10, 10). An empty geometry's Bounds is Rect.Empty, whose infinite
			// values pass through unchanged.
			System.Windows.Media.Geometry src_geom=(System.Windows.Media.Geometry)theObject;
			Rational.Test.Ft.Value.Geometry dest_Geom=new Rational.Test.Ft.Value.Geometry(src_geom.Bounds.X,src_geom.Bounds.Y,src_geom.Bounds.Width,src_geom.Bounds.Height);
			return dest_Geom;
		}
	}
}
