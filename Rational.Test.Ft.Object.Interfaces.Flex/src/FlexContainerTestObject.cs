using System;
using System.Drawing;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp;

namespace Rational.Test.Ft.Object.Interfaces.Flex
{
	//2005-06-06
	//2005-09-09
	//2005-10-2
	///<summary> 
	///Provides access methods for the Container component testobject.
	///@since   05 juni 2005 ~ 2005-10-02
	///</summary>
	public class FlexContainerTestObject : FlexObjectTestObject
	{
		/// <summary>
		/// Base class for container controls, with drag, mouse wheel and Subitem scroll actions.
		/// </summary>
		public FlexContainerTestObject(SpyMappedTestObject mappedObject)
			: base(mappedObject)
		{
		}

		public FlexContainerTestObject(SpyMappedTestObject mappedObject, TestObject anchor)
			: base(mappedObject, anchor)
		{
		}

		public FlexContainerTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
			: base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		public FlexContainerTestObject(TestObjectReference ref_Renamed)
			: base(ref_Renamed)
		{
		}

		public FlexContainerTestObject(TestObject obj) : base(obj)
		{
		}

		public virtual void dragCancel()
		{
			InvokeProxyWithGuiDelay("dragCancel");
		}

		public virtual void dragCancel(String keyModifier)
		{
			// Here the key modifier is a string, unlike the int modifier used by inputKeys.
			InvokeProxyWithGuiDelay("dragCancel", "(L.String;)", 
				new object[] {keyModifier}
			);
		}

		public void dragDrop()
		{
			InvokeProxyWithGuiDelay("dragDrop");
		}

		public virtual void dragDrop(String dragAction)
		{
			InvokeProxyWithGuiDelay("dragDrop", "(L.String;)", 
				new object[] {dragAction}
			);
		}

		public virtual void dragDrop(String dragAction, String draggedItem)
		{
			// The dragged item is sent after the drag action, in the order the signature string
			// gives.
			InvokeProxyWithGuiDelay("dragDrop", "(L.String;L.String;)", 
				new object[] {dragAction, draggedItem}
			);
		}

		public virtual void dragDrop(String dragAction, String draggedItem, String keyModifier)
		{
			// The three strings keep the order action, item and then modifier; swapping two of
			// them would still match the signature but would send the wrong values.
			InvokeProxyWithGuiDelay("dragDrop", "(L.String;L.String;L.String;)", 
				new object[] {dragAction, draggedItem, keyModifier}
			);
		}

		public virtual void dragStart()
		{
			InvokeProxyWithGuiDelay("dragStart");
		}

		public virtual void dragStart(String draggedItem)
		{
			InvokeProxyWithGuiDelay("dragStart", "(L.String;)", 
				new object[] {draggedItem}
			);
		}

		public virtual void dragStart(String draggedItem, String keyModifier)
		{
			// The modifier follows the dragged item, as the signature requires.
			InvokeProxyWithGuiDelay("dragStart", "(L.String;L.String;)", 
				new object[] {draggedItem, keyModifier}
			);
		}

		public virtual void mouseScroll(int delta)
		{
			InvokeProxyWithGuiDelay("mouseScroll", "(I)",
				 new object[] {delta}
			);
		}

		//2005-10-19
		///<summary> Scrolls the on-list at position of subitem in the specified scroll direction.</summary>
		///<param name="subitem">Item may be one of the following types:
		///Name: as a positional index. For example, "Item[0]", "[0]", "Cell (0)", or simply "0" would refer to the first item.Regular expressions are not supported.
		///Position: specifies horizontal x-coordinate with symbol "." and vertical y-coordinate. The coordinates are in pixels and are relative to the top-left corner of the object. For example, "Point (10,20)", "xy (10.20)", or simply: "10.20" would refer to position at ten pixels to the right and twenty pixels below the upper-left corner of the object.
		///</param>
		///<param name="scrollDirection">Describes the scrollbar movement using text strings or integers. Pick from among the following: scrollUP, scrollDOWN, pageUP, or pageDOWN.
		///</param>
		public virtual void scroll(Subitem subitem, String scrollDirection)
		{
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
