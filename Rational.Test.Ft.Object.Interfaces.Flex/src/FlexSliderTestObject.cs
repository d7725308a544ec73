/*
 * Wraps a Flex slider for test scripts with four change overloads, each adding one argument to the
 * previous one: the Subitem, then a thumb index, a click target and a trigger event. All of them
 * send "change" through the delayed InvokeProxyWithGuiDelay of FlexObjectTestObject.
 * SparkVolumeBarTestObject inherits them.
 */
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Object.Interfaces.Flex
{
	public class FlexSliderTestObject : FlexObjectTestObject
	{
		public FlexSliderTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject):
			base(mappedObject)
		{
		}
		
		public FlexSliderTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject , Rational.Test.Ft.Object.TestObject anchor):
			base(mappedObject , anchor)
		{}

		public FlexSliderTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject , 
			Rational.Test.Ft.Object.TestObject anchor , 
			long scriptCommandFlags):
			base(mappedObject , anchor , scriptCommandFlags)
		{}

		public FlexSliderTestObject(Rational.Test.Ft.Object.TestObjectReference ref_Renamed):
			base(ref_Renamed)
		{}

		public FlexSliderTestObject(Rational.Test.Ft.Object.TestObject obj):
			base(obj)
		{}

		public virtual void change(Rational.Test.Ft.Script.Subitem itemName)
		{
			InvokeProxyWithGuiDelay("change", "(L.script.Subitem;)", new System.Object[]{itemName});
		}

		public virtual void change(Rational.Test.Ft.Script.Subitem subitem , int thumbIndex)
		{
			// The int thumbIndex is boxed into the array and appears as "I" in the signature,
			// right after the Subitem entry.
			InvokeProxyWithGuiDelay("change", "(L.script.Subitem;I)", new System.Object[]{subitem, thumbIndex });
		}

		public virtual void change(Rational.Test.Ft.Script.Subitem subitem , int thumbIndex , System.String clickTarget)
		{
			// "(L.script.Subitem;IL.String;)" lists Subitem, int and String in the same order as
			// the array {subitem, thumbIndex, clickTarget}.
			InvokeProxyWithGuiDelay("change", "(L.script.Subitem;IL.String;)", new System.Object[]{subitem, thumbIndex, clickTarget});
		}

		public virtual void change(Rational.Test.Ft.Script.Subitem subitem , int thumbIndex , System.String clickTarget , System.String triggerEvent)
		{
			InvokeProxyWithGuiDelay("change", "(L.script.Subitem;IL.String;L.String;)", new System.Object[]{subitem, thumbIndex, clickTarget, triggerEvent});
		}

	}
}
