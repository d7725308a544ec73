/*
 * Lets a script put text into a control that has parts. setText is the one method of its own. It
 * sends "setText", a signature string and a one-element argument array through the inherited
 * InvokeProxyWithGuiDelay. The five constructors pass their arguments unchanged to
 * GuiSubitemTestObject.
 */
using Rational.Test.Ft.Object.Map;

namespace Rational.Test.Ft.Object
{
	/// <summary>
	/// A control with text and parts: an edit, a rich edit or a document.
	/// </summary>
	public class TextGuiSubitemTestObject : GuiSubitemTestObject
	{
		public TextGuiSubitemTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{
		}

		public TextGuiSubitemTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{
		}

		public TextGuiSubitemTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		public TextGuiSubitemTestObject(TestObjectReference reference) : base(reference)
		{
		}

		public TextGuiSubitemTestObject(TestObject obj) : base(obj)
		{
		}

		public void setText(string text)
		{
			// The signature lists one string parameter, so the array holds just the text, null
			// included, in that single slot.
			InvokeProxyWithGuiDelay("setText", "(L.String;)", new object[] { text });
		}
	}
}
