/*
 * Wraps a calendar-like control for scripted tests as a GuiSubitemTestObject and adds two
 * month-navigation calls. Each constructor passes its arguments unchanged to the base class. Each
 * action hands a fixed name string, with no arguments, to the inherited InvokeProxyWithGuiDelay.
 */
using System;
using Rational.Test.Ft;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Vp;

namespace Rational.Test.Ft.Object.Interfaces.GenericHtmlSubDomain
{
	public class GenericCalenderTestObject : GuiSubitemTestObject
	{
		public GenericCalenderTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{
		}

		public GenericCalenderTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{
		}

		public GenericCalenderTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject,anchor,scriptCommandFlags)
		{
		}

		public GenericCalenderTestObject(TestObjectReference reference) : base(reference)
		{
		}

		public GenericCalenderTestObject(TestObject obj) : base(obj)
		{
		}

		/// <summary>
		/// Passes only the name "nextMonth", with no argument list; prevMonth follows the same
		/// pattern.
		/// </summary>
		public void nextMonth()
		{
			InvokeProxyWithGuiDelay("nextMonth");
		}

		public void prevMonth()
		{
			InvokeProxyWithGuiDelay("prevMonth");
		}
	}
}
