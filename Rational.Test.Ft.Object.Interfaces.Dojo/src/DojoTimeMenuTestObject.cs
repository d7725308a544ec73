using System;
using Rational.Test.Ft;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;


namespace Rational.Test.Ft.Object.Interfaces.Dojo
{
	/// <summary>
	/// The DojoTimeMenuTestObject class wraps and provides access to an TimeMenu in a Dojo based UI. <br>
	/// </summary>
	/// <seealso cref="GuiTestObject"></seealso>
	public class DojoTimeMenuTestObject : GuiTestObject
	{
		// Constructors
		
		public DojoTimeMenuTestObject(SpyMappedTestObject mappedObject) : 
				base(mappedObject)
		{
		}

		public DojoTimeMenuTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : 
				base(mappedObject, anchor)
		{
		}

		public DojoTimeMenuTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
				base(mappedObject, anchor, scriptCommandFlags)
		{
		}
		public DojoTimeMenuTestObject(TestObjectReference ref_Renamed) : base(ref_Renamed)
		{
		}
		public DojoTimeMenuTestObject(TestObject obj) : base(obj)
		{
		}
		
		/// <summary>
		/// Hides the time menu through its proxy.
		/// </summary>
		public virtual void  Hide()
		{
			// Hide takes no arguments; the command name keeps the capital H, as in the calendar.
			InvokeProxyWithGuiDelay("Hide", null, null);
		}
	} // End of class
} // End of namespace
