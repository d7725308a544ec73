/*
 * Base wrapper for scrollable Flex controls, adding two scroll overloads on top of
 * FlexObjectTestObject; FlexTextAreaTestObject inherits them. Each overload sends a "scroll" proxy
 * call through the delayed InvokeProxyWithGuiDelay.
 */
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Object.Interfaces.Flex
{
 	public class FlexScrollBaseTestObject : FlexObjectTestObject
	{

		public FlexScrollBaseTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject):
			base(mappedObject)
		{
		}

		public FlexScrollBaseTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject , Rational.Test.Ft.Object.TestObject anchor):
			base(mappedObject , anchor)
		{}

		public FlexScrollBaseTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject , 
			Rational.Test.Ft.Object.TestObject anchor , 
			long scriptCommandFlags):
			base(mappedObject , anchor , scriptCommandFlags)
		{}

		public FlexScrollBaseTestObject(Rational.Test.Ft.Object.TestObjectReference ref_Renamed):
			base(ref_Renamed)
		{}

		public FlexScrollBaseTestObject(Rational.Test.Ft.Object.TestObject obj):
			base(obj)
		{}

		/// <summary>
		/// Both overloads send the same proxy method name, and their signature strings tell them
		/// apart. This one has two entries; the next has three, ending in scrollDetails.
		/// </summary>
		public virtual void scroll(Rational.Test.Ft.Script.Subitem subitem , System.String scrollDirection)
		{
			InvokeProxyWithGuiDelay("scroll", "(L.script.Subitem;L.String;)", new System.Object[]{subitem, scrollDirection});
		}

		public virtual void scroll(Rational.Test.Ft.Script.Subitem subitem , System.String scrollDirection , System.String scrollDetails)
		{
			InvokeProxyWithGuiDelay("scroll", "(L.script.Subitem;L.String;L.String;)", new System.Object[]{subitem, scrollDirection, scrollDetails});
		}
	}
}
