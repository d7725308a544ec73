/*
 * Adds no members to GuiTestObject. Each of the five constructors hands its arguments unchanged to
 * the matching base constructor, so all behavior of a text field or area comes from that base.
 */
using Rational.Test.Ft.Object.Map;

namespace Rational.Test.Ft.Object
{
	/// <summary>
	/// A control with text: a text field or text area.
	/// </summary>
	public class TextGuiTestObject : GuiTestObject
	{
		public TextGuiTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{
		}

		public TextGuiTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{
		}

		/// <summary>
		/// The flags go to the base as given; nothing here reads or checks them.
		/// </summary>
		public TextGuiTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		public TextGuiTestObject(TestObjectReference reference) : base(reference)
		{
		}

		public TextGuiTestObject(TestObject obj) : base(obj)
		{
		}
	}
}
