/*
 * Item selection on a subitem control: both select methods call the proxy's select through
 * GuiTestObject.InvokeProxyWithGuiDelay, so they get its retry on not-found and the GUI delay
 * afterwards.
 */
using Rational.Test.Ft.Object.Map;

namespace Rational.Test.Ft.Object
{
	/// <summary>
	/// A subitem test object whose items are selected.
	/// </summary>
	public class SelectGuiSubitemTestObject : GuiSubitemTestObject
	{
		public SelectGuiSubitemTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{
		}

		public SelectGuiSubitemTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{
		}

		public SelectGuiSubitemTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		public SelectGuiSubitemTestObject(TestObjectReference reference) : base(reference)
		{
		}

		public SelectGuiSubitemTestObject(TestObject obj) : base(obj)
		{
		}

		public void select(string item)
		{
			InvokeProxyWithGuiDelay("select", "(L.String;)", new object[] { item });
		}

		/// <summary>
		/// The "(I)" signature picks the proxy overload that takes an int, so an index and an item
		/// string reach different overloads of the same name.
		/// </summary>
		public void select(int index)
		{
			InvokeProxyWithGuiDelay("select", "(I)", new object[] { index });
		}
	}
}
