/*
 * Wraps a Flex navigation bar for test scripts. Each action method forwards a proxy method name, a
 * signature string and an argument array to the InvokeProxyWithGuiDelay it inherits from
 * FlexContainerTestObject. The constructors only pass their arguments to the matching base
 * constructors.
 */
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Object.Interfaces.Flex
{
	public class FlexNavigationBarTestObject : FlexContainerTestObject
	{
		public FlexNavigationBarTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject)
			: base(mappedObject)
		{
		}

		public FlexNavigationBarTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject,Rational.Test.Ft.Object.TestObject anchor)
			: base(mappedObject, anchor)
		{
		}

		public FlexNavigationBarTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject,Rational.Test.Ft.Object.TestObject anchor,long scriptCommandFlags)
			: base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		public FlexNavigationBarTestObject(Rational.Test.Ft.Object.TestObjectReference ref_Renamed)
			: base(ref_Renamed)
		{
		}

		public FlexNavigationBarTestObject(Rational.Test.Ft.Object.TestObject obj)
			: base(obj)
		{
		}

		public void change(System.String objectRelated)
		{
			InvokeProxyWithGuiDelay("change", "(L.String;)", new System.Object[]{objectRelated});
		}

		public virtual void inputKeys(System.String keyCode)
		{
			InvokeProxyWithGuiDelay("inputKeys", "(L.String;)", new System.Object[]{keyCode});
		}

		/// <summary>
		/// The signature string describes the argument array in order, so "(L.String;I)" must stay
		/// paired with the two-element array {keyCode, keyModifier}, with the string first and the
		/// int second.
		/// </summary>
		public virtual void inputKeys(System.String keyCode, int keyModifier)
		{
			InvokeProxyWithGuiDelay("inputKeys", "(L.String;I)", new System.Object[]{keyCode, keyModifier });
		}
		
		/// <summary>
		/// Sends the same proxy method name and signature as inputKeys, so type and inputKeys issue
		/// identical calls for the same arguments.
		/// </summary>
		public virtual void type(System.String keyCode)
		{
			InvokeProxyWithGuiDelay("inputKeys", "(L.String;)", new System.Object[]{keyCode});
		}

		public virtual void type(System.String keyCode, int keyModifier)
		{
			InvokeProxyWithGuiDelay("inputKeys", "(L.String;I)", new System.Object[]{keyCode, keyModifier });
		}
	}
}
