using System;

namespace Rational.Test.Ft.Object.Interfaces.Flex
{
	using Rational.Test.Ft.Object;
	using Rational.Test.Ft.Object.Map;
	using Rational.Test.Ft.Script;
	using Rational.Test.Ft.Vp;

	//2005-10-19 creation date
	///<summary> 
	///Provides access methods for the Button component testobject.
	///@since   May 2005
	///</summary>
	public class FlexButtonTestObject : FlexObjectTestObject
	{
		public FlexButtonTestObject(SpyMappedTestObject mappedObject)
			: base(mappedObject)
		{
		}

		public FlexButtonTestObject(SpyMappedTestObject mappedObject, TestObject anchor)
			: base(mappedObject, anchor)
		{
		}

		public FlexButtonTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
			: base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		public FlexButtonTestObject(TestObjectReference ref_Renamed)
			: base(ref_Renamed)
		{
		}

		public FlexButtonTestObject(TestObject obj) : base(obj)
		{
		}

		//2005-09-09
		///<summary>
		///Performs a key stroke at the current caret position.
		///@param keyCode Keystroke to be performed. You may also use any of the predefined constants defined in Key object.
		///@since 1.1.0.2
		///</summary>
		public virtual void inputKeys(String keyCode)
		{
			// The key code goes to the proxy unchanged as a single string argument.
			InvokeProxyWithGuiDelay("inputKeys", "(L.String;)",
				 new object[] {keyCode}
			);
		}

		//2005-09-09
		///<summary>
		///Performs a key stroke, with the indicated keyboard modifiers, at the current caret position.
		///@param keyCode Keystroke to be performed. You may also use any of the predefined constants defined in Key object.
		///@param keyModifier Numeric value which determines which modifier keys must be pressed to invoke the objectvoids default behavior. You may also use any of the predefined constants defined in KeyModifiers object. When only a specific key is required \(for example, the SHIFT key\), you can use Key objectvoids modifier constants such as Key.SHIFT.
		///@since 1.1.0.2
		///</summary>
		public virtual void inputKeys(String keyCode, int keyModifier)
		{
			// The "I" in the signature marks an int argument, so keyModifier must stay an int to
			// match it.
			InvokeProxyWithGuiDelay("inputKeys", "(L.String;I)",
				 new object[] {keyCode, keyModifier}
			);
		}

		//2005-12-07
		public virtual void type(String keyCode)
		{
			// type is another name for inputKeys: it calls the same proxy action with the same
			// signature.
			InvokeProxyWithGuiDelay("inputKeys", "(L.String;)",
																new object[] {keyCode}
			);
		}

		public virtual void type(String keyCode, int keyModifier)
		{
		
			// This overload matches inputKeys with a modifier and sends the same "(L.String;I)"
			// call.
			InvokeProxyWithGuiDelay("inputKeys", "(L.String;I)",
																new object[] {keyCode, keyModifier}
			);
		}
	}
}
