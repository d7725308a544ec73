/*
 * Wraps a Flex text area for test scripts, extending FlexScrollBaseTestObject so it also has the
 * scroll actions. Typing, clicking and selection go through InvokeProxyWithGuiDelay and so pause
 * for the Flex delay first. getText, setText and getSelectedText instead call InvokeProxy,
 * bypassing that overridden method and its sleep.
 */
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Script;
using System.Drawing;

namespace Rational.Test.Ft.Object.Interfaces.Flex
{
	public class FlexTextAreaTestObject : FlexScrollBaseTestObject
	{
		public FlexTextAreaTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject):
			base(mappedObject)
		{
		}

		public FlexTextAreaTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject , Rational.Test.Ft.Object.TestObject anchor):
			base(mappedObject , anchor)
		{}

		public FlexTextAreaTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject , 
			Rational.Test.Ft.Object.TestObject anchor , 
			long scriptCommandFlags):
			base(mappedObject , anchor , scriptCommandFlags)
		{}

		public FlexTextAreaTestObject(Rational.Test.Ft.Object.TestObjectReference ref_Renamed):
			base(ref_Renamed)
		{}

		public FlexTextAreaTestObject(Rational.Test.Ft.Object.TestObject obj):
			base(obj)
		{}

		public virtual void inputChars(System.String text)
		{
			InvokeProxyWithGuiDelay("inputChars", "(L.String;)", new System.Object[]{text});
		}

		public virtual void selectText(System.Drawing.Point point)
		{
			InvokeProxyWithGuiDelay("selectText", "(L.Point;)", new System.Object[]{point});
		}

		public virtual void inputKeys(System.String keyCode)
		{
			InvokeProxyWithGuiDelay("inputKeys", "(L.String;)", new System.Object[]{keyCode});
		}

		public virtual void inputKeys(System.String keyCode, int keyModifier)
		{
			InvokeProxyWithGuiDelay("inputKeys", "(L.String;I)", new System.Object[]{keyCode, keyModifier });
		}
		
		/// <summary>
		/// type sends the same "inputKeys" call as inputKeys. Likewise, input sends the same
		/// "inputChars" call as inputChars.
		/// </summary>
		public virtual void type(System.String keyCode)
		{
			InvokeProxyWithGuiDelay("inputKeys", "(L.String;)", new System.Object[]{keyCode});
		}

		public virtual void type(System.String keyCode, int keyModifier)
		{
			InvokeProxyWithGuiDelay("inputKeys", "(L.String;I)", new System.Object[]{keyCode, keyModifier });
		}

		/// <summary>
		/// Declared virtual without override, so it hides FlexObjectTestObject.click rather than
		/// overriding it. A call through a FlexObjectTestObject reference runs the base version,
		/// which sends the same name-only "click" call.
		/// </summary>
		public virtual void click()
		{
			InvokeProxyWithGuiDelay("click");
		}

		public virtual void click(System.Drawing.Point pt)
		{
			InvokeProxyWithGuiDelay("click", "(L.Point;)", new System.Object[]{pt});
		}

		public virtual System.String getText()
		{
			// The proxy result is cast to String. Null passes through as null, and any other
			// non-string result throws InvalidCastException.
			return (System.String) InvokeProxy("getText");
		}

		public virtual void setText(System.String text)
		{
			InvokeProxy("setText", "(L.String;)", new System.Object[]{text});
		}

		public virtual System.String getSelectedText()
		{
			return (System.String) InvokeProxy("getSelectedText");
		}

		public virtual void input(System.String text)
		{
			InvokeProxyWithGuiDelay("inputChars", "(L.String;)", new System.Object[]{text});
		}
	}
}
