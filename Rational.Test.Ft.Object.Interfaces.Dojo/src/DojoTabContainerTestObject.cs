/*
 * Wraps a tab container so a script can drive it. The constructors only pass their arguments to
 * the base class, and each action method sends one named command, with a descriptor string and an
 * argument array, through InvokeProxyWithGuiDelay. No state is kept here, so the calls may come in
 * any order.
 */
using System;
using Rational.Test.Ft;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;


namespace Rational.Test.Ft.Object.Interfaces.Dojo
{
	/// <summary>
	/// The DojoTabContainerTestObject class wraps and provides access to an TabContainer in a Dojo based UI. <br>
	/// </summary>
	/// <seealso cref="GuiTestObject"></seealso>
	public class DojoTabContainerTestObject : GuiTestObject
	{
		// Constructors
		
		public DojoTabContainerTestObject(SpyMappedTestObject mappedObject) : 
				base(mappedObject)
		{
		}

		public DojoTabContainerTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : 
				base(mappedObject, anchor)
		{
		}

		public DojoTabContainerTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
				base(mappedObject, anchor, scriptCommandFlags)
		{
		}
		public DojoTabContainerTestObject(TestObjectReference ref_Renamed) : base(ref_Renamed)
		{
		}
		public DojoTabContainerTestObject(TestObject obj) : base(obj)
		{
		}
		
		/// <summary>
		/// The tab is chosen by its label text. The proxy receives the string "select", not this
		/// method's name, so renaming the C# method leaves the command that is sent unchanged.
		/// </summary>
		public virtual void  Select(string tabLabel)
		{
			InvokeProxyWithGuiDelay("select", "(L.String;)V", new object[]{tabLabel});
		}

		public virtual void  close(string tabLabel)
		{
			InvokeProxyWithGuiDelay("close", "(L.String;)V", new object[]{tabLabel});
		}
		
		/// <summary>
		/// Commands with no arguments pass null for both the descriptor and the argument array, not
		/// an empty array.
		/// </summary>
		public virtual void  next()
		{
			InvokeProxyWithGuiDelay("next", null, null);
		}
		
		public virtual void  prev()
		{
			InvokeProxyWithGuiDelay("prev", null, null);
		}
		
		public virtual void  launchMenu()
		{
			InvokeProxyWithGuiDelay("launchMenu", null, null);
		}
	} // End of class
} // End of namespace
