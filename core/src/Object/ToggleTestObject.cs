/*
 * Changes a toggle control's state through its proxy. setState sends a State together with a
 * signature string naming that parameter. select sends only the method name. Both go through the
 * inherited InvokeProxyWithGuiDelay, and the five constructors forward to GuiTestObject.
 */
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Object
{
	/// <summary>
	/// A control with a state (selected, not selected, indeterminate), such as a radio button.
	/// </summary>
	public class ToggleTestObject : GuiTestObject
	{
		public ToggleTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{
		}

		public ToggleTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{
		}

		public ToggleTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		public ToggleTestObject(TestObjectReference reference) : base(reference)
		{
		}

		public ToggleTestObject(TestObject obj) : base(obj)
		{
		}

		public void setState(State state)
		{
			// The argument array must match the signature: one State, in the one slot it declares.
			InvokeProxyWithGuiDelay("setState", "(L.script.State;)", new object[] { state });
		}

		public void select()
		{
			// Uses the name-only form: it sends no signature and no argument array.
			InvokeProxyWithGuiDelay("select");
		}
	}
}
