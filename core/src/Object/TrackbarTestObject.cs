/*
 * Moves a track bar's thumb through its proxy. Both clickTo overloads send the name "clickTo", a
 * signature string and an argument array through the inherited InvokeProxyWithGuiDelay. The five
 * constructors only hand their arguments to GuiSubitemTestObject.
 */
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Object
{
	/// <summary>
	/// A track bar or slider, whose thumb a click moves to a position.
	/// </summary>
	public class TrackbarTestObject : GuiSubitemTestObject
	{
		public TrackbarTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{
		}

		public TrackbarTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{
		}

		public TrackbarTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		public TrackbarTestObject(TestObjectReference reference) : base(reference)
		{
		}

		public TrackbarTestObject(TestObject obj) : base(obj)
		{
		}

		public void clickTo(Subitem subitem)
		{
			// One Subitem in the array, as the signature declares.
			InvokeProxyWithGuiDelay("clickTo", "(L.script.Subitem;)", new object[] { subitem });
		}

		public void clickTo(MouseModifiers modifiers, Subitem subitem)
		{
			// The modifiers come first in both the signature and the array; changing the order in
			// one without the other breaks the match between them.
			InvokeProxyWithGuiDelay("clickTo", "(L.MouseMods;L.script.Subitem;)", new object[] { modifiers, subitem });
		}
	}
}
