using Rational.Test.Ft.Object.Map;

namespace Rational.Test.Ft.Object
{
	/// <summary>
	/// A test object whose parts (subitems) a script acts on.
	/// </summary>
	public class GuiSubitemTestObject : GuiTestObject
	{
		public GuiSubitemTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{
		}

		public GuiSubitemTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{
		}

		public GuiSubitemTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		public GuiSubitemTestObject(TestObjectReference reference) : base(reference)
		{
		}

		public GuiSubitemTestObject(TestObject obj) : base(obj)
		{
		}
	}
}
