using System;
using Rational.Test.Ft;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;


namespace Rational.Test.Ft.Object.Interfaces.Dojo
{
	/// <summary>
	/// The DojoSpinnerTestObject class wraps and provides access to an Spinner in a Dojo based UI. <br>
	/// </summary>
	/// <seealso cref="GuiTestObject"></seealso>
	public class DojoSpinnerTestObject : GuiTestObject
	{
		// Constructors

		public DojoSpinnerTestObject(SpyMappedTestObject mappedObject) : 
				base(mappedObject)
		{
		}

		public DojoSpinnerTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : 
				base(mappedObject, anchor)
		{
		}

		public DojoSpinnerTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
				base(mappedObject, anchor, scriptCommandFlags)
		{
		}
		public DojoSpinnerTestObject(TestObjectReference ref_Renamed) : base(ref_Renamed)
		{
		}
		public DojoSpinnerTestObject(TestObject obj) : base(obj)
		{
		}
		
		/// <summary>
		/// Increase the text value of the dojo spinner to the next step.</summary>
		public virtual void  increment()
		{
			// Each call moves the spinner one step; to move several steps, call it repeatedly.
			InvokeProxyWithGuiDelay("increment", null, null);
		}
		
		/// <summary>
		/// Decrease the text value of the dojo spinner to the previous value.</summary>
		public virtual void  decrement()
		{
			// decrement is the counterpart of increment and also moves the value by exactly one
			// step per call.
			InvokeProxyWithGuiDelay("decrement", null, null);
		}
	} // End of class
} // End of namespace
