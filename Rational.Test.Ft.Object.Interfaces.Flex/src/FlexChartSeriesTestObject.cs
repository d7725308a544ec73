/*
 * Wraps one series of a chart. Both of its actions pass a single hit-data string through
 * InvokeProxyWithGuiDelay, under the names "itemRollOver" and "click".
 */
using System;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp;

namespace Rational.Test.Ft.Object.Interfaces.Flex
{
	//2005-10-19
	///<summary> 
	///Provides access methods for the Chart Series component testobject.
	///@since   May 2005
	///</summary>
	public class FlexChartSeriesTestObject : FlexObjectTestObject
	{
		/// <summary>
		/// The constructors only forward their arguments to FlexObjectTestObject.
		/// </summary>
		public FlexChartSeriesTestObject(SpyMappedTestObject mappedObject): base(mappedObject)
		{
		}

		public FlexChartSeriesTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{
		}

		public FlexChartSeriesTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
			: base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		public FlexChartSeriesTestObject(TestObjectReference ref_Renamed) : base(ref_Renamed)
		{
		}

		public FlexChartSeriesTestObject(TestObject obj) : base(obj)
		{
		}

		/// <summary>
		/// hitdata is passed through as the only string argument; this method neither inspects nor
		/// validates it.
		/// </summary>
		public virtual void itemRollOver(String hitdata)
		{
			InvokeProxyWithGuiDelay("itemRollOver", "(L.String;)", 
				new object[] {hitdata}
			);
		}

		/// <summary>
		/// Uses the same descriptor and argument shape as itemRollOver and differs only in the
		/// action name "click".
		/// </summary>
		public virtual void click(String hitdata)
		{
			InvokeProxyWithGuiDelay("click", "(L.String;)", 
				new object[] {hitdata}
			);
		}
	}
}
