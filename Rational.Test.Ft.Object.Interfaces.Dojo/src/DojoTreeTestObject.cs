/*
 * Wraps a tree so a script can click, expand, collapse or multi-click nodes named by a Subitem
 * path. The constructors only pass through to the base class. Every action method forwards a
 * single command through InvokeProxyWithGuiDelay with a command name, a descriptor string and an
 * argument array, and nothing is stored between calls.
 */
using System;
using Rational.Test.Ft;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;


namespace Rational.Test.Ft.Object.Interfaces.Dojo
{
	/// <summary>
	/// The DojoTreeTestObject class wraps and provides access to an Tree in a Dojo based UI. <br>
	/// </summary>
	/// <seealso cref="GuiTestObject"></seealso>
	public class DojoTreeTestObject : GuiTestObject
	{
		// Constructors

		public DojoTreeTestObject(SpyMappedTestObject mappedObject) : 
				base(mappedObject)
		{
		}

		public DojoTreeTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : 
				base(mappedObject, anchor)
		{
		}

		public DojoTreeTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
				base(mappedObject, anchor, scriptCommandFlags)
		{
		}
		public DojoTreeTestObject(TestObjectReference ref_Renamed) : base(ref_Renamed)
		{
		}
		public DojoTreeTestObject(TestObject obj) : base(obj)
		{
		}
		
		/// <summary>
		/// The descriptor has one entry for each element of the argument array, in the same order.
		/// An overload that adds a parameter, like the modifier version below, must extend both
		/// together.
		/// </summary>
		public virtual void  Click(Rational.Test.Ft.Script.Subitem Path)
		{
			InvokeProxyWithGuiDelay("Click", "(L.script.Subitem;)", new object[]{Path});
		}
		
		public virtual void  Click(Rational.Test.Ft.Script.MouseModifiers modifiers, Rational.Test.Ft.Script.Subitem Path)
		{
			InvokeProxyWithGuiDelay("Click", "(L.MouseMods;L.script.Subitem;)", new object[]{modifiers, Path});
		}
		
		public virtual void  expand(Rational.Test.Ft.Script.Subitem path)
		{
			// The command sent is "Expand" with a capital letter while this method's name is
			// lowercase. The sent string, not the C# name, is what the proxy receives.
			InvokeProxyWithGuiDelay("Expand", "(L.script.Subitem;)", new object[]{path});
		}
		
		public virtual void  collapse(Rational.Test.Ft.Script.Subitem path)
		{
			InvokeProxyWithGuiDelay("Collapse", "(L.script.Subitem;)", new object[]{path});
		}
		
		public virtual void  nClick(int count, Rational.Test.Ft.Script.Subitem path)
		{
			InvokeProxyWithGuiDelay("nClick", "(IL.script.Subitem;)", new object[]{count, path});
		}
		
		
		public virtual void  nClick(int count, Rational.Test.Ft.Script.MouseModifiers modifiers, Rational.Test.Ft.Script.Subitem path)
		{
			InvokeProxyWithGuiDelay("nClick", "(IL.MouseMods;L.script.Subitem;)", new object[]{count, modifiers, path});
		}
		
		
		public virtual void  doubleClick(Rational.Test.Ft.Script.Subitem path)
		{
			InvokeProxyWithGuiDelay("doubleClick", "(L.script.Subitem;)", new object[]{path});
		}
		
		
		public virtual void  doubleClick(Rational.Test.Ft.Script.MouseModifiers modifiers, Rational.Test.Ft.Script.Subitem path)
		{
			InvokeProxyWithGuiDelay("doubleClick", "(L.MouseMods;L.script.Subitem;)", new object[]{modifiers, path});
		}
		
	} // End of class
} // End of namespace
