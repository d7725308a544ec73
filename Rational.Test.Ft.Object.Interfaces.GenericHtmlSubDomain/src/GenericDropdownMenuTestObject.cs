/*
 * Wraps a dropdown menu for scripted tests and adds Click and Hover on one entry chosen by a
 * Subitem path. Constructors only pass their arguments to the base class. Each action sends its
 * name, a fixed signature string and the path to the inherited InvokeProxyWithGuiDelay.
 */
using System;
using Rational.Test.Ft;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Vp;

namespace Rational.Test.Ft.Object.Interfaces.GenericHtmlSubDomain
{
	public class GenericDropdownMenuTestObject : GuiSubitemTestObject
	{
		public GenericDropdownMenuTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{
		}

		public GenericDropdownMenuTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{
		}

		public GenericDropdownMenuTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject,anchor,scriptCommandFlags)
		{
		}

		public GenericDropdownMenuTestObject(TestObjectReference ref_Renamed) : base(ref_Renamed)
		{
		}

		public GenericDropdownMenuTestObject(TestObject obj) : base(obj)
		{
		}

		public virtual void Click(Subitem Path)
		{
			// The path goes in a one-element object array to match the single entry in the
			// signature string; Hover builds the same call.
			object returnValue = InvokeProxyWithGuiDelay("Click", "(L.script.Subitem;)", new object[]{Path});
		}

		public virtual void Hover(Subitem Path)
		{
			object returnValue = InvokeProxyWithGuiDelay("Hover", "(L.script.Subitem;)", new object[]{Path});
		}
	}
}
