using System;
using Rational.Test.Ft;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;


namespace Rational.Test.Ft.Object.Interfaces.Dojo
{
	/// <summary>
	/// The DojoSplitContainerTestObject class wraps and provides access to an SplitContainer in a Dojo based UI. <br>
	/// </summary>
	/// <seealso cref="GuiTestObject"></seealso>
	public class DojoSplitContainerTestObject : GuiTestObject
	{
		// Constructors

		public DojoSplitContainerTestObject(SpyMappedTestObject mappedObject) : 
				base(mappedObject)
		{
		}

		public DojoSplitContainerTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : 
				base(mappedObject, anchor)
		{
		}

		public DojoSplitContainerTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
				base(mappedObject, anchor, scriptCommandFlags)
		{
		}
		public DojoSplitContainerTestObject(TestObjectReference ref_Renamed) : base(ref_Renamed)
		{
		}
		public DojoSplitContainerTestObject(TestObject obj) : base(obj)
		{
		}
		
		public virtual void  SetSizerPosition(int sizerPosition)
		{
			// The one-argument form leaves the choice of sizer to the proxy; use the two-argument
			// overload to pick one by index.
			InvokeProxyWithGuiDelay("SetSizerPosition", "(I)", new object[]{sizerPosition});
		}
		
		/// <summary>
		/// Moves the sizer at sizerIndex to sizerPosition. The valid range of both values is
		/// decided by the page-side proxy.
		/// </summary>
		public virtual void  SetSizerPosition(int sizerIndex, int sizerPosition)
		{
			// The index comes before the position in both the descriptor "(II)" and the argument
			// array, and they must stay in that order.
			InvokeProxyWithGuiDelay("SetSizerPosition", "(II)", new object[]{sizerIndex, sizerPosition});
		}
	} // End of class
} // End of namespace
