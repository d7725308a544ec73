/*
 * Has no members of its own. Each of the five constructors passes its arguments unchanged to
 * FrameSubitemTestObject, so a top window with a caption behaves wholly as that base does.
 */
using Rational.Test.Ft.Object.Map;

namespace Rational.Test.Ft.Object
{
	/// <summary>
	/// An application's top window with a caption.
	/// </summary>
	public class TopLevelSubitemTestObject : FrameSubitemTestObject
	{
		public TopLevelSubitemTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{
		}

		public TopLevelSubitemTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{
		}

		/// <summary>
		/// Anchor and flags reach the base untouched.
		/// </summary>
		public TopLevelSubitemTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		public TopLevelSubitemTestObject(TestObjectReference reference) : base(reference)
		{
		}

		public TopLevelSubitemTestObject(TestObject obj) : base(obj)
		{
		}
	}
}
