/*
 * Shared base for list-like controls. It sends click, key input and change actions through
 * InvokeProxyWithGuiDelay. select and the type overloads are aliases: select wraps its text in a
 * Text subitem and sends "click", and type sends "inputKeys".
 */
using System;

namespace Rational.Test.Ft.Object.Interfaces.Flex
{
    //2005-09-01
    //2005-10-19
	///<summary> 
	///Provides access methods for the ListBase testobject.
	///@since   September 2005
	///</summary>
	using Rational.Test.Ft.Object;
	using Rational.Test.Ft.Object.Map;
	using Rational.Test.Ft.Script;

	/// <summary>
	/// Data grid and list handles derive from this class and inherit these actions.
	/// </summary>
	public class FlexListBaseTestObject : FlexScrollBaseTestObject
	{
		public FlexListBaseTestObject(SpyMappedTestObject mappedObject)
			: base(mappedObject)
		{
		}

		public FlexListBaseTestObject(SpyMappedTestObject mappedObject, TestObject anchor)
			: base(mappedObject, anchor)
		{
		}

		public FlexListBaseTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
			: base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		public FlexListBaseTestObject(TestObjectReference ref_Renamed)
			: base(ref_Renamed)
		{
		}

		public FlexListBaseTestObject(TestObject obj) : base(obj)
		{
		}

		public virtual void click(Subitem path)
		{
			// path is forwarded as one subitem argument under "click".
			InvokeProxyWithGuiDelay("click", "(L.script.Subitem;)",
				 new object[] {path}
			);
		}

		//2005-09-09
		public virtual void click(MouseModifiers modifiers, Subitem path)
		{
			// Modifiers come before the path in both the descriptor and the array.
			InvokeProxyWithGuiDelay("click", "(L.MouseMods;L.script.Subitem;)",
				 new object[] {modifiers, path}
			);
		}

		public virtual void select(String textClicked)
		{
			// select("Row A") is sent exactly as click(new Text("Row A")) would be: the same
			// "click" action and descriptor.
			Subitem path = new Text (textClicked);
			InvokeProxyWithGuiDelay("click", "(L.script.Subitem;)",
				 new object[] {path}
			);
		}

		//2005-09-09
		public virtual void inputKeys(String keyCode)
		{
			// The keystroke string is sent alone, without a target path.
			InvokeProxyWithGuiDelay("inputKeys", "(L.String;)",
				 new object[] {keyCode}
			);
		}

		//2005-09-09
		public virtual void inputKeys(String keyCode, Subitem path)
		{
			// The target path follows the keystroke in both the descriptor and the array.
			InvokeProxyWithGuiDelay("inputKeys", "(L.String;L.script.Subitem;)",
				 new object[] {keyCode, path}
			);
		}

        //2005-12-07
        public virtual void type(String keyCode)
        {
            // type sends "inputKeys", so it matches inputKeys(keyCode).
            InvokeProxyWithGuiDelay("inputKeys", "(L.String;)",
                                                new object[] {keyCode}
            );
        }

        public virtual void type(String keyCode, Subitem path)
        {
            InvokeProxyWithGuiDelay("inputKeys", "(L.String;L.script.Subitem;)",
                                                new object[] {keyCode, path}
            );
        }

        //2005-12-07
        public virtual void change(String itemname)
		{
			// itemname is forwarded as the single string argument of "change".
			InvokeProxyWithGuiDelay("change", "(L.String;)",
				 new object[] {itemname}
			);
		}
	}
}
