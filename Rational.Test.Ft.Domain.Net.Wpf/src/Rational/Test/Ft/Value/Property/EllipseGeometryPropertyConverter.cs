/*
 * Converts a WPF EllipseGeometry property value into the test value type of the same name, keeping
 * its centre and two radii.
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
	/// Summary description for EllipseGeometryPropertyConverter.
	/// </summary>
	public class EllipseGeometryPropertyConverter : IConvertPropertyClass
	{
		/// <summary>
		/// The tag WPFPropertyConverter is shared by the other converters here, so their log lines
		/// are grouped together.
		/// </summary>
		protected static FtDebug debug = new FtDebug("WPFPropertyConverter");
		private const string SOURCE_CLASSNAME="System.Windows.Media.EllipseGeometry";
		private const string TARGET_CLASSNAME="Rational.Test.Ft.Value.EllipseGeometry";

		public EllipseGeometryPropertyConverter()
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
			// The cast throws InvalidCastException for any other type; a circle centred at (10,
			// 20) with radius 5 becomes (10, 20, 5, 5), and any Transform on the geometry is not
			// applied.
			System.Windows.Media.EllipseGeometry ellipSeGeom=(System.Windows.Media.EllipseGeometry)theObject;
			Rational.Test.Ft.Value.EllipseGeometry retGeom=new Rational.Test.Ft.Value.EllipseGeometry(ellipSeGeom.Center.X,ellipSeGeom.Center.Y,ellipSeGeom.RadiusX,ellipSeGeom.RadiusY);
			return retGeom;
		}
	}
}
