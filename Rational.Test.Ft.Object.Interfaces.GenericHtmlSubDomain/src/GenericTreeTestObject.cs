/*
 * Wraps a tree control for scripted tests. Click, expand and collapse act on one node given by a
 * Subitem path, while expandAllNodes and collapseAllNodes take no path. Path-based calls send a
 * name, a fixed signature string and a one-element argument array to the inherited
 * InvokeProxyWithGuiDelay.
 */
using System;
using Rational.Test.Ft;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Vp;

namespace Rational.Test.Ft.Object.Interfaces.GenericHtmlSubDomain
{
	public class GenericTreeTestObject : GuiSubitemTestObject
	{
		public GenericTreeTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{
		}

		public GenericTreeTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{
		}

		public GenericTreeTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject,anchor,scriptCommandFlags)
		{
		}

		public GenericTreeTestObject(TestObjectReference ref_Renamed) : base(ref_Renamed)
		{
		}

		public GenericTreeTestObject(TestObject obj) : base(obj)
		{
		}

		public virtual void Click(Subitem Path)
		{
			object returnValue = InvokeProxyWithGuiDelay("Click", "(L.script.Subitem;)", new object[]{Path});
		}

		public virtual void expand(Subitem path)
		{
			// The string sent is "Expand" with a capital E, which differs from this method's name,
			// so renaming the method does not change the invoked name; collapse does the same with
			// "Collapse".
			InvokeProxyWithGuiDelay("Expand", "(L.script.Subitem;)", new object[]{path});
		}

		public virtual void collapse(Subitem path)
		{
			InvokeProxyWithGuiDelay("Collapse", "(L.script.Subitem;)", new object[]{path});
		}

		public virtual void expandAllNodes()
		{
			InvokeProxyWithGuiDelay("expandAllNodes");
		}

		public virtual void collapseAllNodes()
		{
			InvokeProxyWithGuiDelay("collapseAllNodes");
		}
	}
}
