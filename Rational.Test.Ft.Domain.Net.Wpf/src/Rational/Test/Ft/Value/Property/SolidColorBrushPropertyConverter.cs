/*
 * Turns a WPF solid-colour brush into a System.Drawing.Color by reading the brush's colour and
 * rebuilding it from its red, green and blue channels. The two getters report the fixed source and
 * target type names for this converter.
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
	/// Summary description for SolidColorBrushPropertyConverter.
	/// </summary>
	public class SolidColorBrushPropertyConverter : IConvertPropertyClass
	{
		/// <summary>
		/// Uses the same debug tag as the other WPF property converters, so their log lines share
		/// one channel.
		/// </summary>
		protected static FtDebug debug = new FtDebug("WPFPropertyConverter");					  
		private const string SOURCE_CLASSNAME="System.Windows.Media.SolidColorBrush";
		private const string TARGET_CLASSNAME="System.Drawing.Color";

		public SolidColorBrushPropertyConverter()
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
			// A non-brush argument throws InvalidCastException here, and a null one passes the
			// cast but throws when Color is read.
			System.Windows.Media.SolidColorBrush solidbrush=(System.Windows.Media.SolidColorBrush)theObject;
			System.Windows.Media.Color wpfColor=solidbrush.Color;
			// Alpha is discarded here, so a transparent brush and an opaque one of the same RGB
			// convert to the same colour.
			System.Drawing.Color netColor=System.Drawing.Color.FromArgb(wpfColor.R,wpfColor.G,wpfColor.B);
			return netColor;
		}
	}
}
