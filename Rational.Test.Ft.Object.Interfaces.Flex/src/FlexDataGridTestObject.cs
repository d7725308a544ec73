using System;
using System.Drawing;

namespace Rational.Test.Ft.Object.Interfaces.Flex
{
    //2005-10-19
	///<summary> 
	///Provides access methods for the DataGrid component testobject.
	///@since   May 2005
	///</summary>

	using Rational.Test.Ft.Object;
	using Rational.Test.Ft.Object.Map;
	using Rational.Test.Ft.Script;
	using Rational.Test.Ft.Vp;

    //2005-10-19
	public class FlexDataGridTestObject : FlexListBaseTestObject
	{
		/// <summary>
		/// The DataGrid adds header, column and double-click actions to the list base class.
		/// </summary>
		public FlexDataGridTestObject(SpyMappedTestObject mappedObject)
			: base(mappedObject)
		{
		}

		public FlexDataGridTestObject(SpyMappedTestObject mappedObject, TestObject anchor)
			: base(mappedObject, anchor)
		{
		}

		public FlexDataGridTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
			: base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		public FlexDataGridTestObject(TestObjectReference ref_Renamed)
			: base(ref_Renamed)
		{
		}

		public FlexDataGridTestObject(TestObject obj) : base(obj)
		{
		}

		//2005-09-09
		public virtual void headerClick(Subitem index)
		{
			InvokeProxyWithGuiDelay("headerClick", "(L.script.Subitem;)",
				 new object[] {index}
			);
		}

		//2005-09-09
		public virtual void headerShift(Subitem newIndex, Subitem oldIndex)
		{
			InvokeProxyWithGuiDelay("headerShift", "(L.script.Subitem;L.script.Subitem;)",
				 new object[] {newIndex, oldIndex}
			);
		}

		//2005-09-09
		public virtual void resizeColumns(Subitem index, Subitem position)
		{
			InvokeProxyWithGuiDelay("resizeColumns", "(L.script.Subitem;L.script.Subitem;)",
				 new object[] {index, position}
			);
		}

		//2005-09-19
		public virtual void columnStretch(int index, int position)
		{
			// The integers are wrapped as Index and Position subitems so they fit the proxy's
			// resizeColumns signature.
			InvokeProxyWithGuiDelay("resizeColumns", "(L.script.Subitem;L.script.Subitem;)",
				 new object[] {new Index(index), new Position(position)}
			);
		}

		public virtual void changeFocus()
		{
			// This call takes no arguments, so no signature string is given.
			InvokeProxyWithGuiDelay("changeFocus");
		}

		//2005-10-19
		///<summary> Generates a mouse double-click relative to the specifed coordinates.
		///@param path works as a refenrence for the object tree, to reach the node in the tree which will be double clicked. The format is: NodeNameCodeID. Path may be one of the followng:
		///Name: as a positional index. For example, "Item[0]", "[0]", "Cell(0)", or simply "0" would refer to the first item.Regular expressions are not supported.
		///Position: specifies horizontal x-coordinate with symbol "." and vertical y-coordinate. The coordinates are in pixels and are relative to the top-left corner of the object. For example, "Point(10,20)", "xy(10.20)", or simply: "10.20" would refer to position at ten pixels to the right and twenty pixels below the upper-left corner of the object.
		///@since 2005-10-19
		///</summary>
		public virtual void doubleClick(Subitem path)
		{
			// The path is sent as one Subitem; it can be a positional index or a pixel position
			// within the control.
			InvokeProxyWithGuiDelay("doubleClick", "(L.script.Subitem;)",
				 new object[] {path}
			);
		}
	}
}
