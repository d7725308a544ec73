using System;
using Rational.Test.Ft;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;


namespace Rational.Test.Ft.Object.Interfaces.Dojo
{
	/// <summary>
	/// The DojoAccordionTestObject class wraps and provides access to an AccordionContainer in a Dojo based UI. <br>
	/// </summary>
	/// <seealso cref="GuiTestObject"></seealso>
	public class DojoAccordionTestObject : GuiTestObject
	{
		// Constructors

		public DojoAccordionTestObject(SpyMappedTestObject mappedObject) : 
				base(mappedObject)
		{
		}

		public DojoAccordionTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : 
				base(mappedObject, anchor)
		{
		}

		public DojoAccordionTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
				base(mappedObject, anchor, scriptCommandFlags)
		{
		}
		public DojoAccordionTestObject(TestObjectReference ref_Renamed) : base(ref_Renamed)
		{
		}
		public DojoAccordionTestObject(TestObject obj) : base(obj)
		{
		}
		
		/// <summary>
		/// Selects the accordion pane whose label equals paneLabel by sending a single "select"
		/// command through the GUI delay path.
		/// </summary>
		public virtual void  Select(string paneLabel)
		{
			// The proxy command name and the type descriptor must match what the page-side proxy
			// expects, so renaming this method is fine but changing either string changes which
			// proxy method runs.
			InvokeProxyWithGuiDelay("select", "(L.String;)V", new object[]{paneLabel});
		}
		
		// Select 
		// Additional signature that allows one to select an accordion pane with mouse modifiers applied.
		// For example, to select a pane with the Shift key down use the statement 
		// Accordion.Select(MouseModifiers.Shift, "Accordion pane #3");
		public virtual void  Select(Rational.Test.Ft.Script.MouseModifiers modifiers, string paneLabel)
		{
			// The argument array order must follow the descriptor, with modifiers first and then
			// the label, because arguments are matched by position.
			InvokeProxyWithGuiDelay("select", "(L.MouseMods;L.String;)V", new object[]{modifiers, paneLabel});
		}
		
	} // End of class
} // End of namespace
