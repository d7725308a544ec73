/*
 * Wraps a Flex tree for test scripts, adding expand, collapse and mouseScroll to what
 * FlexListTestObject provides. Each of these forwards one argument, with its signature, to
 * InvokeProxyWithGuiDelay.
 */
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Object.Interfaces.Flex
{
	public class FlexTreeTestObject : FlexListTestObject
	{
		public FlexTreeTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject):
			base(mappedObject)
		{
		}

		public FlexTreeTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject , Rational.Test.Ft.Object.TestObject anchor):
			base(mappedObject , anchor)
		{}

		public FlexTreeTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject , 
			Rational.Test.Ft.Object.TestObject anchor , 
			long scriptCommandFlags):
			base(mappedObject , anchor , scriptCommandFlags)
		{}

		public FlexTreeTestObject(Rational.Test.Ft.Object.TestObjectReference ref_Renamed):
			base(ref_Renamed)
		{}

		public FlexTreeTestObject(Rational.Test.Ft.Object.TestObject obj):
			base(obj)
		{}

		/// <summary>
		/// expand and collapse both send the Subitem path as their sole argument, under the
		/// signature "(L.script.Subitem;)".
		/// </summary>
		public virtual void expand(Rational.Test.Ft.Script.Subitem path)
		{
			InvokeProxyWithGuiDelay("expand", "(L.script.Subitem;)", new System.Object[]{path});
		}

		public virtual void collapse(Rational.Test.Ft.Script.Subitem path)
		{
			InvokeProxyWithGuiDelay("collapse", "(L.script.Subitem;)", new System.Object[]{path});
		}

		public virtual void mouseScroll(int delta)
		{
			// delta is boxed as an int and described by the signature "(I)"; its value is passed
			// through unchanged.
			InvokeProxyWithGuiDelay("mouseScroll", "(I)", new System.Object[]{delta});
		}
	}
}
