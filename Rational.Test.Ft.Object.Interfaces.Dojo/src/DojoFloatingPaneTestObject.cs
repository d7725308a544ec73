using System;
using Rational.Test.Ft;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;


namespace Rational.Test.Ft.Object.Interfaces.Dojo
{
	/// <summary>
	/// The DojoFloatingPaneTestObject class wraps and provides access to an FloatingPane in a Dojo based UI. <br>
	/// </summary>
	/// <seealso cref="TopLevelTestObject"></seealso>
	public class DojoFloatingPaneTestObject : TopLevelTestObject
	{
		// Constructors

		public DojoFloatingPaneTestObject(SpyMappedTestObject mappedObject) : 
				base(mappedObject)
		{
		}

		public DojoFloatingPaneTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : 
				base(mappedObject, anchor)
		{
		}

		public DojoFloatingPaneTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
				base(mappedObject, anchor, scriptCommandFlags)
		{
		}
		public DojoFloatingPaneTestObject(TestObjectReference ref_Renamed) : base(ref_Renamed)
		{
		}
		public DojoFloatingPaneTestObject(TestObject obj) : base(obj)
		{
		}
		
		/// <summary>
		/// Selects an entry inside the floating pane, which is handled as a top-level object rather
		/// than a plain GUI object.
		/// </summary>
		public virtual void  Select(string item)
		{
			// The item string is forwarded as given; which entry it matches inside the floating
			// pane is decided on the page side.
			this.InvokeProxyWithGuiDelay("select", "(L.String;)V", new object[]{item});
		}
	} // End of class
} // End of namespace
