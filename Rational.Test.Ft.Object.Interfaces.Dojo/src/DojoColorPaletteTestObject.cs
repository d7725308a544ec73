using System;
using Rational.Test.Ft;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;


namespace Rational.Test.Ft.Object.Interfaces.Dojo
{
	/// <summary>
	/// The DojoColorPaletteTestObject class wraps and provides access to an ColorPalette in a Dojo based UI. <br>
	/// </summary>
	/// <seealso cref="GuiTestObject"></seealso>
	public class DojoColorPaletteTestObject : GuiTestObject
	{
		// Constructors

		public DojoColorPaletteTestObject(SpyMappedTestObject mappedObject) : 
				base(mappedObject)
		{
		}

		public DojoColorPaletteTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : 
				base(mappedObject, anchor)
		{
		}

		public DojoColorPaletteTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
				base(mappedObject, anchor, scriptCommandFlags)
		{
		}
		public DojoColorPaletteTestObject(TestObjectReference ref_Renamed) : base(ref_Renamed)
		{
		}
		public DojoColorPaletteTestObject(TestObject obj) : base(obj)
		{
		}
		
		/// <summary>
		/// Selects one colour in the palette by name through a single proxy call.
		/// </summary>
		public virtual void  SelectColor(string colorName)
		{
			// The colour name is passed through as text, so its accepted form is whatever the
			// page-side proxy recognises.
			InvokeProxyWithGuiDelay("selectColor", "(L.String;)V", new object[]{colorName});
		}
	} // End of class
} // End of namespace
