/*
 * Menu bar handle whose one action sends a subitem path under "click" through
 * InvokeProxyWithGuiDelay.
 */
using System;

namespace Rational.Test.Ft.Object.Interfaces.Flex
{
	using Rational.Test.Ft.Object;
	using Rational.Test.Ft.Object.Map;
	using Rational.Test.Ft.Script;

	//2005-08-25
	///<summary> 
	///Provides access methods for the menu bar interface testobject.
	///@since   April 2005
	///</summary>
	public class FlexMenuBarTestObject : FlexObjectTestObject
	{
		/// <summary>
		/// Constructors forward their arguments to FlexObjectTestObject and keep no state.
		/// </summary>
		public FlexMenuBarTestObject(SpyMappedTestObject mappedObject)
			: base(mappedObject)
		{
		}

		public FlexMenuBarTestObject(SpyMappedTestObject mappedObject, TestObject anchor)
			: base(mappedObject, anchor)
		{
		}

		public FlexMenuBarTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
			: base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		public FlexMenuBarTestObject(TestObjectReference ref_Renamed)
			: base(ref_Renamed)
		{
		}

		public FlexMenuBarTestObject(TestObject obj) : base(obj)
		{
		}

		public virtual void click(Subitem path)
		{
			// path is sent as the only argument, matched by the "(L.script.Subitem;)" descriptor.
			InvokeProxyWithGuiDelay("click", "(L.script.Subitem;)",
				 new object[] {path}
			);
		}
	}
}
