/*
 * Click and hover on subitems, for a class that extends GuiTestObject directly, so the subitem
 * drag, state and n-click actions of GuiSubitemTestObject are absent here.
 */
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Object
{
	/// <summary>
	/// A test object whose parts (subitems) a script clicks and hovers.
	/// </summary>
	public class StatelessGuiSubitemTestObject : GuiTestObject
	{
		public StatelessGuiSubitemTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{
		}

		public StatelessGuiSubitemTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{
		}

		public StatelessGuiSubitemTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		public StatelessGuiSubitemTestObject(TestObjectReference reference) : base(reference)
		{
		}

		public StatelessGuiSubitemTestObject(TestObject obj) : base(obj)
		{
		}

		/// <summary>
		/// These virtual methods have capitalized C# names, but each sends lowercase "click" or
		/// "hover" with the same signatures GuiSubitemTestObject uses, so overrides must still
		/// reach those proxy methods.
		/// </summary>
		public virtual void Click(Subitem subitem)
		{
			InvokeProxyWithGuiDelay("click", "(L.script.Subitem;)", new object[] { subitem });
		}

		public virtual void Click(MouseModifiers modifiers, Subitem subitem)
		{
			InvokeProxyWithGuiDelay("click", "(L.MouseMods;L.script.Subitem;)", new object[] { modifiers, subitem });
		}

		public virtual void Hover(Subitem subitem)
		{
			InvokeProxyWithGuiDelay("hover", "(L.script.Subitem;)", new object[] { subitem });
		}
	}
}
