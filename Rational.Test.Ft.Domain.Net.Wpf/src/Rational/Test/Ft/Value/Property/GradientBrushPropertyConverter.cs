/*
 * Converts WPF gradient brushes into arrays of System.Drawing.Color, one entry per gradient stop
 * in collection order. Stop offsets and alpha are not carried over, so the result records only
 * which opaque colours the gradient passes through. The linear-gradient subclass produces the same
 * output under its own source class name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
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
	/// Summary description for GradientBrushPropertyConverter.
	/// </summary>
	public class GradientBrushPropertyConverter : IConvertPropertyClass
	{
		protected static FtDebug debug = new FtDebug("WPFPropertyConverter");					  
		private const string SOURCE_CLASSNAME="System.Windows.Media.GradientBrush";
		private const string TARGET_CLASSNAME="System.Object[]";

		public GradientBrushPropertyConverter()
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
		/// Virtual so a subclass can change which colours are collected; an empty GradientStops
		/// collection yields an empty list.
		/// </summary>
		protected virtual ArrayList GetProperties(object theObject)
		{
			System.Windows.Media.GradientBrush brush=(System.Windows.Media.GradientBrush)theObject;
			ArrayList retList=new ArrayList();
			foreach(System.Windows.Media.GradientStop ggg in brush.GradientStops)
			{
				System.Windows.Media.Color myColor=ggg.Color;
				// FromArgb with three components makes an opaque colour: a stop with A=128, R=255,
				// G=0, B=0 becomes alpha 255 red.
				System.Drawing.Color netColor=System.Drawing.Color.FromArgb(myColor.R,myColor.G,myColor.B);
				retList.Add(netColor);
			}
			return retList;
		}

		public object Convert(object theObject)
		{
			debug.Debug("Convert Called for "+theObject);
			ArrayList propertiesArray=GetProperties(theObject);
			// Each list element must be a System.Drawing.Color for CopyTo into the typed array to
			// succeed.
			System.Drawing.Color[] arr=new System.Drawing.Color[propertiesArray.Count];
			propertiesArray.CopyTo(arr);
			return arr;
		}
	}

	/// <summary>
	/// Summary description for LinearGradientBrushPropertyConverter.
	/// </summary>
	public class LinearGradientBrushPropertyConverter : GradientBrushPropertyConverter,IConvertPropertyClass
	{
		protected static new FtDebug debug = new FtDebug("WPFPropertyConverter");
		private const string SOURCE_CLASSNAME="System.Windows.Media.LinearGradientBrush";
		private const string TARGET_CLASSNAME="System.Object[]";

		public LinearGradientBrushPropertyConverter()
		{
		}

		/// <summary>
		/// Because this class lists IConvertPropertyClass again, calls through the interface map to
		/// these new members rather than the hidden base ones.
		/// </summary>
		public new string GetSourceClassName()
		{
			return SOURCE_CLASSNAME;
		}

		public new string GetTargetClassName()
		{
			return TARGET_CLASSNAME;
		}

		/// <summary>
		/// Only delegates, so a linear brush converts exactly as the base does.
		/// </summary>
		protected override ArrayList GetProperties(object theObject)
		{
			ArrayList retList=base.GetProperties(theObject);
			return retList;
		}

		public new object Convert(object theObject)
		{
			debug.Debug("Convert Called for "+theObject);
			ArrayList propertiesArray=GetProperties(theObject);
			System.Drawing.Color[] arr=new System.Drawing.Color[propertiesArray.Count];
			propertiesArray.CopyTo(arr);
			return arr;
		}
	}
}
