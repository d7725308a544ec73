using System;
using System.Drawing;

namespace Rational.Test.Ft.Object.Interfaces.Flex
{
	using Rational.Test.Ft.Object;
	using Rational.Test.Ft.Object.Map;
	using Rational.Test.Ft.Script;
	using Rational.Test.Ft.Vp;
	
    //2005-08-30
    //2005-10-19
	///<summary> 
	///Provides access methods for ComboBaseTestObject testobject.
	///@since   April 2005
	///</summary>    
	public class FlexComboBaseTestObject : FlexObjectTestObject
    {
		/// <summary>
		/// Base class for combo-like controls. Its subclasses (ComboBox, ColorPicker and DateField)
		/// take their open, close, scroll and key input actions from here.
		/// </summary>
		public FlexComboBaseTestObject(SpyMappedTestObject mappedObject)
			: base(mappedObject)
		{
		}

		public FlexComboBaseTestObject(SpyMappedTestObject mappedObject, TestObject anchor)
			: base(mappedObject, anchor)
		{
		}

		public FlexComboBaseTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
			: base(mappedObject, anchor, scriptCommandFlags)
		{
		}

        public FlexComboBaseTestObject(TestObjectReference ref_Renamed)
            : base(ref_Renamed)
        {
        }

		public FlexComboBaseTestObject(TestObject obj) : base(obj)
		{
		}

		public virtual void close()
		{
			InvokeProxyWithGuiDelay("close");
		}

		public virtual void close(string triggerEvent)
		{
			// The trigger event name is turned into a key number and sent as text, because the
			// proxy signature takes a string. Unknown names give whatever getKeyNumber returns.
			string closeFrame = FlexTriggerEvents.getKeyNumber(triggerEvent).ToString();
			InvokeProxyWithGuiDelay("close", "(L.String;)",
				 new object []{closeFrame}
			);
		}

		public virtual void open()
		{
			InvokeProxyWithGuiDelay("open");
		}

		public virtual void open(string triggerEvent)
		{
			// This follows the same conversion as close: the event name becomes its key number and
			// is then sent as a string.
			string openFrame = FlexTriggerEvents.getKeyNumber(triggerEvent).ToString();
			InvokeProxyWithGuiDelay("open", "(L.String;)",
				 new object[] {openFrame}
			);
		}

		//2005-09-09
		public virtual void input(String itemName)
		{
			InvokeProxyWithGuiDelay("input", "(L.String;)",
				 new object[] {itemName}
			);
		}

		//2005-09-09
//2005-10-19
		public virtual void scroll(int position, String scrollDirection)
		{
			// The signature "(IL.String;)" means an int followed by a string, matching the
			// position and the direction in that order.
			InvokeProxyWithGuiDelay("scroll", "(IL.String;)",
				 new object[] {position, scrollDirection}
			);
		}

		//2005-09-09
//2005-10-19
		public virtual void scroll(int position, String scrollDirection, String scrollDetails)
		{
			// The third string adds scroll details; it is sent after the direction to keep the
			// order the signature declares.
			InvokeProxyWithGuiDelay("scroll", "(IL.String;L.String;)",
				 new object[] {position, scrollDirection, scrollDetails}
			);
		}

		//2005-09-09
		public virtual void selectText(Point point)
		{
			// The point is sent as a System.Drawing.Point, which matches the "L.Point;" entry in
			// the signature.
			InvokeProxyWithGuiDelay("selectText", "(L.Point;)",
				 new object[] {point}
			);
		}

		//2005-09-09
		public virtual void inputKeys(String keyCode)
		{
			InvokeProxyWithGuiDelay("inputKeys", "(L.String;)",
				 new object[] {keyCode}
			);
		}

		//2005-09-09
		public virtual void inputKeys(String keyCode, int keyModifier)
		{
			InvokeProxyWithGuiDelay("inputKeys", "(L.String;I)",
				 new object[] {keyCode, keyModifier}
			);
		}

		//2005-12-07
		public virtual void type(String keyCode)
		{
			// type calls the proxy's inputKeys action, so type and inputKeys do the same thing.
			InvokeProxyWithGuiDelay("inputKeys", "(L.String;)",
				 new object[] {keyCode}
			);
		}

		public virtual void type(String keyCode, int keyModifier)
		{
			InvokeProxyWithGuiDelay("inputKeys", "(L.String;I)",
				 new object[] {keyCode, keyModifier}
			);
		}

		//2005-10-19
		///<summary> Scrolls the on-list at position of subitem in the specified scroll direction.
		///@param subitem Item may be one of the following types:
		///Name: as a positional index. For example, "Item[0]", "[0]", "Cell(0)", or simply "0" would refer to the first item.Regular expressions are not supported.
		///Position: specifies horizontal x-coordinate with symbol "." and vertical y-coordinate. The coordinates are in pixels and are relative to the top-left corner of the object. For example, "Point(10,20)", "xy(10.20)", or simply: "10.20" would refer to position at ten pixels to the right and twenty pixels below the upper-left corner of the object.
		///@param scrollDirection  Describes the scrollbar movement using text strings or integers. Pick from among the following: scrollUP, scrollDOWN, pageUP, or pageDOWN.
		///@since 2005-10-19
		///</summary>
		public virtual void scroll(Subitem subitem, String scrollDirection)
		{
			// This overload places the scroll at a Subitem instead of an int position; the proxy
			// tells the two apart by their signatures.
			InvokeProxyWithGuiDelay("scroll", "(L.script.Subitem;L.String;)",
				 new object[] {subitem, scrollDirection}
			);
		}

		//2005-10-19
		public virtual void scroll(Subitem subitem, String scrollDirection, String scrollDetails)
		{
			InvokeProxyWithGuiDelay("scroll", "(L.script.Subitem;L.String;L.String;)",
				 new object[] {subitem, scrollDirection, scrollDetails}
			);
		}
	}
}
