using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Object
{
	/// <summary>
	/// A control with a checked state: a check box, toggle or radio button.
	/// </summary>
	public class ToggleGUITestObject : ToggleTestObject
	{
		public ToggleGUITestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{
		}

		public ToggleGUITestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{
		}

		public ToggleGUITestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		public ToggleGUITestObject(TestObjectReference reference) : base(reference)
		{
		}

		public ToggleGUITestObject(TestObject obj) : base(obj)
		{
		}

		/// <summary>
		/// Clicks the control until it shows the state, as recorded for a click that changed it.
		/// </summary>
		public void clickToState(State state)
		{
			InvokeProxyWithGuiDelay("clickToState", "(L.script.State;)", new object[] { state });
		}
	}
}
