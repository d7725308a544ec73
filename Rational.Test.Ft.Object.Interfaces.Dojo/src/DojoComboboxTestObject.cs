using System;
using Rational.Test.Ft;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;


namespace Rational.Test.Ft.Object.Interfaces.Dojo
{
	/// <summary>
	/// The DojoComboboxTestObject class wraps and provides access to an Combobox in a Dojo based UI. <br>
	/// </summary>
	/// <seealso cref="SelectGuiSubitemTestObject"></seealso>
	public class DojoComboboxTestObject : SelectGuiSubitemTestObject
	{
		// Constructors

		public DojoComboboxTestObject(SpyMappedTestObject mappedObject) : 
				base(mappedObject)
		{
		}

		public DojoComboboxTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : 
				base(mappedObject, anchor)
		{
		}

		public DojoComboboxTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
				base(mappedObject, anchor, scriptCommandFlags)
		{
		}
		public DojoComboboxTestObject(TestObjectReference ref_Renamed) : base(ref_Renamed)
		{
		}
		public DojoComboboxTestObject(TestObject obj) : base(obj)
		{
		}
		
		/// <summary>
		/// Set the specified combobox or text-editor value.</summary>
		/// <param name="textValue">String value to set into the combobox or text-editor.</param>
		public virtual void SetText(string textValue)
		{
			// The call goes through the GUI delay path like the other commands, so scripts do not
			// need their own wait after setting the text.
			this.InvokeProxyWithGuiDelay("setText", "(L.String;)V", new object[]{textValue});
		}
		
	} // End of class
} // End of namespace
