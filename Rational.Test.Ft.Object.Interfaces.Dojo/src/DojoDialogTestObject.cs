using System;
using Rational.Test.Ft;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;


namespace Rational.Test.Ft.Object.Interfaces.Dojo
{
	/// <summary>
	/// The DojoDialogTestObject class wraps and provides access to an Dialog in a Dojo based UI. <br>
	/// </summary>
	/// <seealso cref="GuiTestObject"></seealso>
	public class DojoDialogTestObject : GuiTestObject
	{
		// Constructors

		public DojoDialogTestObject(SpyMappedTestObject mappedObject) : 
				base(mappedObject)
		{
		}

		public DojoDialogTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : 
				base(mappedObject, anchor)
		{
		}

		public DojoDialogTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
				base(mappedObject, anchor, scriptCommandFlags)
		{
		}
		public DojoDialogTestObject(TestObjectReference ref_Renamed) : base(ref_Renamed)
		{
		}
		public DojoDialogTestObject(TestObject obj) : base(obj)
		{
		}
		
		/// <summary>
		/// Closes the dialog through its proxy; the lowercase method name is part of the public
		/// script API and callers depend on it.
		/// </summary>
		public virtual void  close()
		{
			// "close" takes no arguments, so both the descriptor and the argument array are null.
			InvokeProxyWithGuiDelay("close", null, null);
		}
	} // End of class
} // End of namespace
