/*
 * Wraps a Spark rich editable text control. click and selectText address characters by Subitem and
 * go through the delayed InvokeProxyWithGuiDelay of FlexObjectTestObject. getText and setText call
 * InvokeProxy instead, bypassing that pause.
 */
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Object.Interfaces.Flex
{
	public class SparkRichEditableTextTestObject : FlexObjectTestObject
	{
		public SparkRichEditableTextTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject):
			base(mappedObject)
		{
		}
		public SparkRichEditableTextTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject , Rational.Test.Ft.Object.TestObject anchor):
			base(mappedObject , anchor)
		{}

		public SparkRichEditableTextTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject , 
			Rational.Test.Ft.Object.TestObject anchor , 
			long scriptCommandFlags):
			base(mappedObject , anchor , scriptCommandFlags)
		{}

		public SparkRichEditableTextTestObject(Rational.Test.Ft.Object.TestObjectReference ref_Renamed):
			base(ref_Renamed)
		{}

		public SparkRichEditableTextTestObject(Rational.Test.Ft.Object.TestObject obj):
			base(obj)
		{}

		public virtual void click(Rational.Test.Ft.Script.Subitem characterIndex)
		{
			InvokeProxyWithGuiDelay("click", "(L.script.Subitem;)", new System.Object[]{characterIndex});
		}
		
		public virtual void selectText(Rational.Test.Ft.Script.Subitem beginIndex , Rational.Test.Ft.Script.Subitem endIndex)
		{
			// Both Subitems are sent in order, begin then end, matching the two entries of the
			// signature string.
			InvokeProxyWithGuiDelay("selectText", "(L.script.Subitem;L.script.Subitem;)", new System.Object[]{beginIndex, endIndex});
		}

		public virtual System.String getText()
		{
			// Casts the proxy result to String. Null comes back as null, and any other non-string
			// result throws InvalidCastException.
			return (System.String) InvokeProxy("getText");
		}

		public virtual void setText(System.String text)
		{
			InvokeProxy("setText", "(L.String;)", new System.Object[]{text});
		}
	}
}
