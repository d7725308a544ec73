/*
 * Adds window commands to a top-level test object. Maximize, Restore and Close each send only a
 * method name through the inherited InvokeProxyWithGuiDelay, with no signature or arguments. The
 * constructors pass straight to GuiTestObject.
 */
using Rational.Test.Ft.Object.Map;

namespace Rational.Test.Ft.Object
{
	/// <summary>
	/// A top-level window of the application.
	/// </summary>
	public class TopLevelTestObject : GuiTestObject
	{
		public TopLevelTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{
		}

		public TopLevelTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{
		}

		public TopLevelTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		public TopLevelTestObject(TestObjectReference reference) : base(reference)
		{
		}

		public TopLevelTestObject(TestObject obj) : base(obj)
		{
		}

		public void Maximize()
		{
			// The name goes to the proxy exactly as written, capital first, so it must match the
			// proxy's method name as spelled.
			InvokeProxyWithGuiDelay("Maximize");
		}

		public void Restore()
		{
			InvokeProxyWithGuiDelay("Restore");
		}

		public void Close()
		{
			InvokeProxyWithGuiDelay("Close");
		}
	}
}
