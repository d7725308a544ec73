/*
 * Wraps a Flex numeric stepper for test scripts. Every action method packs its arguments into an
 * object array and hands it, with a proxy method name and a signature string, to
 * InvokeProxyWithGuiDelay. Because the class derives from FlexObjectTestObject, each of these
 * calls first sleeps for the configured Flex GUI delay and only then makes the base proxy call.
 */
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Script;
using System.Drawing;

namespace Rational.Test.Ft.Object.Interfaces.Flex
{
	public class FlexNumericStepperTestObject : FlexObjectTestObject
	{
		public FlexNumericStepperTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject):
			base(mappedObject)
		{
		}
		public FlexNumericStepperTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject , Rational.Test.Ft.Object.TestObject anchor):
			base(mappedObject , anchor)
		{}

		public FlexNumericStepperTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject , 
			Rational.Test.Ft.Object.TestObject anchor , 
			long scriptCommandFlags):
			base(mappedObject , anchor , scriptCommandFlags)
		{}

		public FlexNumericStepperTestObject(Rational.Test.Ft.Object.TestObjectReference ref_Renamed):
			base(ref_Renamed)
		{}

		public FlexNumericStepperTestObject(Rational.Test.Ft.Object.TestObject obj):
			base(obj)
		{}

		public virtual void change(System.String itemName)
		{
			InvokeProxyWithGuiDelay("change", "(L.String;)", new System.Object[]{itemName});
		}


		public virtual void input(System.String itemName)
		{
			InvokeProxyWithGuiDelay("input", "(L.String;)", new System.Object[]{itemName});
		}

		public virtual void selectText(System.Drawing.Point selectPoint)
		{
			InvokeProxyWithGuiDelay("selectText", "(L.Point;)", new System.Object[]{selectPoint});
		}

		public virtual void inputKeys(System.String keyCode)
		{
			InvokeProxyWithGuiDelay("inputKeys", "(L.String;)", new System.Object[]{keyCode});
		}

		/// <summary>
		/// The int keyModifier is boxed into the array and appears as "I" in the signature, after
		/// the string entry for keyCode.
		/// </summary>
		public virtual void inputKeys(System.String keyCode, int keyModifier)
		{
			InvokeProxyWithGuiDelay("inputKeys", "(L.String;I)", new System.Object[]{keyCode, keyModifier });
		}
		
		/// <summary>
		/// type sends "inputKeys" with the same signature and arguments as inputKeys, so both names
		/// produce the same proxy call.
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
