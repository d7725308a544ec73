/*
 * Wraps a Flex rich text editor. Its only action, setText, sends the text as the single argument
 * of a "setText" proxy call, through the InvokeProxyWithGuiDelay it inherits from
 * FlexContainerTestObject.
 */
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Object.Interfaces.Flex
{
	public class FlexRichTextEditorTestObject : FlexContainerTestObject
	{
		public FlexRichTextEditorTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject):
			base(mappedObject)
		{
		}

		public FlexRichTextEditorTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject , Rational.Test.Ft.Object.TestObject anchor):
			base(mappedObject , anchor)
		{}

		public FlexRichTextEditorTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject , 
			Rational.Test.Ft.Object.TestObject anchor , 
			long scriptCommandFlags):
			base(mappedObject , anchor , scriptCommandFlags)
		{}

		/// <summary>
		/// This constructor and the next each take one argument, a TestObject or a
		/// TestObjectReference. Overload resolution picks between them by the argument's static
		/// type.
		/// </summary>
		public FlexRichTextEditorTestObject(Rational.Test.Ft.Object.TestObject obj):
			base(obj)
		{}
		public FlexRichTextEditorTestObject(Rational.Test.Ft.Object.TestObjectReference obj):
			base(obj)
		{}

		public void setText(System.String text)
		{
			InvokeProxyWithGuiDelay("setText", "(L.String;)", new System.Object[]{text});
		}
	}
}
