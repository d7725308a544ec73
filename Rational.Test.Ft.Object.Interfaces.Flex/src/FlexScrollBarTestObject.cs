/*
 * Wraps a Flex scroll bar for test scripts. The scroll and change actions take a Subitem and
 * forward it, with any direction or detail strings, to InvokeProxyWithGuiDelay. The
 * FlexObjectTestObject version of that method pauses for the configured Flex delay before making
 * the proxy call.
 */
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Object.Interfaces.Flex
{
	public class FlexScrollBarTestObject : FlexObjectTestObject
	{
		public FlexScrollBarTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject):
			base(mappedObject)
		{
		}
		
		public FlexScrollBarTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject , Rational.Test.Ft.Object.TestObject anchor):
			base(mappedObject , anchor)
		{}

		public FlexScrollBarTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject , 
			Rational.Test.Ft.Object.TestObject anchor , 
			long scriptCommandFlags):
			base(mappedObject , anchor , scriptCommandFlags)
		{}

		public FlexScrollBarTestObject(Rational.Test.Ft.Object.TestObject obj):
			base(obj)
		{}
		public FlexScrollBarTestObject(Rational.Test.Ft.Object.TestObjectReference obj):
			base(obj)
		{}

		public virtual void scroll(Rational.Test.Ft.Script.Subitem subitem , System.String scrollDirection)
		{
			// "L.script.Subitem;" comes first in the signature because the Subitem is first in the
			// argument array; the direction string follows it.
			InvokeProxyWithGuiDelay("scroll", "(L.script.Subitem;L.String;)", new System.Object[]{subitem, scrollDirection});
		}

		/// <summary>
		/// Appends scrollDetails as a third entry to both the signature and the array, keeping the
		/// order Subitem, direction, details.
		/// </summary>
		public virtual void scroll(Rational.Test.Ft.Script.Subitem subitem , System.String scrollDirection , System.String scrollDetails)
		{
			InvokeProxyWithGuiDelay("scroll", "(L.script.Subitem;L.String;L.String;)", new System.Object[]{subitem, scrollDirection, scrollDetails});
		}

		public virtual void change(Rational.Test.Ft.Script.Subitem itemname)
		{
			InvokeProxyWithGuiDelay("change", "(L.script.Subitem;)", new System.Object[]{itemname});
		}
	}
}
