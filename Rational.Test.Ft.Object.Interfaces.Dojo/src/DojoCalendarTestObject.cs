using System;
using Rational.Test.Ft;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;


namespace Rational.Test.Ft.Object.Interfaces.Dojo
{
	/// <summary>
	/// The DojoCalendarTestObject class wraps and provides access to an Calendar in a Dojo based UI. <br>
	/// </summary>
	/// <seealso cref="GuiTestObject"></seealso>
	public class DojoCalendarTestObject : GuiTestObject
	{
		// Constructors

		public DojoCalendarTestObject(SpyMappedTestObject mappedObject) : 
				base(mappedObject)
		{
		}

		public DojoCalendarTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : 
				base(mappedObject, anchor)
		{
		}

		public DojoCalendarTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
				base(mappedObject, anchor, scriptCommandFlags)
		{
		}
		public DojoCalendarTestObject(TestObjectReference ref_Renamed) : base(ref_Renamed)
		{
		}
		public DojoCalendarTestObject(TestObject obj) : base(obj)
		{
		}
		
		/// <summary>
		/// Hides the calendar by sending the proxy's "Hide" command; the command name is
		/// case-sensitive text and must keep its capital H.
		/// </summary>
		public virtual void  Hide()
		{
			// A command that takes no arguments passes null for both the descriptor and the
			// argument array rather than an empty signature.
			InvokeProxyWithGuiDelay("Hide", null, null);
		}
	} // End of class
} // End of namespace
