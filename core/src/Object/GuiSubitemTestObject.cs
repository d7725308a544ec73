using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Object
{
	/// <summary>
	/// A test object whose parts (subitems) a script acts on.
	/// </summary>
	public class GuiSubitemTestObject : GuiTestObject
	{
		public GuiSubitemTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{
		}

		public GuiSubitemTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{
		}

		public GuiSubitemTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		public GuiSubitemTestObject(TestObjectReference reference) : base(reference)
		{
		}

		public GuiSubitemTestObject(TestObject obj) : base(obj)
		{
		}

		public void click(Subitem subitem)
		{
			InvokeProxyWithGuiDelay("click", "(L.script.Subitem;)", new object[] { subitem });
		}

		public void doubleClick(Subitem subitem)
		{
			InvokeProxyWithGuiDelay("doubleClick", "(L.script.Subitem;)", new object[] { subitem });
		}

		public void drag(Subitem subitem)
		{
			InvokeProxyWithGuiDelay("drag", "(L.MouseMods;L.script.Subitem;)", new object[] { MouseModifiers.Left(), subitem });
		}

		public void drag(Subitem subitem1, Subitem subitem2)
		{
			InvokeProxyWithGuiDelay("drag", "(L.MouseMods;L.script.Subitem;L.script.Subitem;)", new object[] { MouseModifiers.Left(), subitem1, subitem2 });
		}

		public void setState(Action action, Subitem subitem)
		{
			InvokeProxyWithGuiDelay("setState", "(L.script.Action;L.script.Subitem;)", new object[] { action, subitem });
		}
	}
}
