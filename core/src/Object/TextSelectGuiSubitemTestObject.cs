/*
 * Gives a combo box-like test object a way to type text on top of the selection it inherits from
 * SelectGuiSubitemTestObject. setText forwards through InvokeProxyWithGuiDelay, and the
 * constructors only pass their arguments to the base.
 */
using Rational.Test.Ft.Object.Map;

namespace Rational.Test.Ft.Object
{
	/// <summary>
	/// A control whose text is typed or whose item is selected: a combo box.
	/// </summary>
	public class TextSelectGuiSubitemTestObject : SelectGuiSubitemTestObject
	{
		public TextSelectGuiSubitemTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{
		}

		public TextSelectGuiSubitemTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{
		}

		public TextSelectGuiSubitemTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		public TextSelectGuiSubitemTestObject(TestObjectReference reference) : base(reference)
		{
		}

		public TextSelectGuiSubitemTestObject(TestObject obj) : base(obj)
		{
		}

		public void setText(string text)
		{
			// Sends the same method name and signature as TextGuiSubitemTestObject.setText. The
			// text fills the single argument slot that the signature string declares.
			InvokeProxyWithGuiDelay("setText", "(L.String;)", new object[] { text });
		}
	}
}
