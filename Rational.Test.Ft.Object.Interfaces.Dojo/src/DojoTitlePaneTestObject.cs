using System;
using Rational.Test.Ft;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;


namespace Rational.Test.Ft.Object.Interfaces.Dojo
{
	/// <summary>
	/// The DojoTitlePaneTestObject class wraps and provides access to an TitlePane in a Dojo based UI. <br>
	/// </summary>
	/// <seealso cref="GuiTestObject"></seealso>
	public class DojoTitlePaneTestObject : GuiTestObject
	{
		// Constructors
		
		public DojoTitlePaneTestObject(SpyMappedTestObject mappedObject) : 
				base(mappedObject)
		{
		}

		public DojoTitlePaneTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : 
				base(mappedObject, anchor)
		{
		}

		public DojoTitlePaneTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
				base(mappedObject, anchor, scriptCommandFlags)
		{
		}
		public DojoTitlePaneTestObject(TestObjectReference ref_Renamed) : base(ref_Renamed)
		{
		}
		public DojoTitlePaneTestObject(TestObject obj) : base(obj)
		{
		}
		
		public virtual void  Close()
		{
			// Close and Open are separate commands rather than one toggle, so calling either one
			// twice leaves the pane in that same state.
			InvokeProxyWithGuiDelay("Close", null, null);
		}
		
		public virtual void  Open()
		{
			InvokeProxyWithGuiDelay("Open", null, null);
		}
	} // End of class
} // End of namespace
