/*
 * Window actions for a framed window: each method passes the proxy method name, plus a signature
 * and argument array for move and resize, to GuiTestObject.InvokeProxyWithGuiDelay. That method
 * calls the proxy, retrying while the object is not found, and then sleeps for the GUI delay
 * option; a value of 0.5 becomes 500 ms.
 */
using System.Drawing;
using Rational.Test.Ft.Object.Map;

namespace Rational.Test.Ft.Object
{
	/// <summary>
	/// A window with a caption, whose caption buttons and edges a script uses.
	/// </summary>
	public class FrameSubitemTestObject : GuiSubitemTestObject
	{
		public FrameSubitemTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{
		}

		public FrameSubitemTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{
		}

		public FrameSubitemTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		public FrameSubitemTestObject(TestObjectReference reference) : base(reference)
		{
		}

		public FrameSubitemTestObject(TestObject obj) : base(obj)
		{
		}

		public void Maximize()
		{
			InvokeProxyWithGuiDelay("Maximize");
		}

		public void Minimize()
		{
			InvokeProxyWithGuiDelay("Minimize");
		}

		public void Restore()
		{
			InvokeProxyWithGuiDelay("Restore");
		}

		public void Close()
		{
			InvokeProxyWithGuiDelay("Close");
		}

		public void move(Point screenPt)
		{
			InvokeProxyWithGuiDelay("move", "(L.Point;)", new object[] { screenPt });
		}

		public void resize(int width, int height)
		{
			InvokeProxyWithGuiDelay("resize", "(II)", new object[] { width, height });
		}

		public void clickDisabled()
		{
			InvokeProxyWithGuiDelay("clickDisabled");
		}
	}
}
