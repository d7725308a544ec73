using System;
using Rational.Test.Ft;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;


namespace Rational.Test.Ft.Object.Interfaces.Dojo
{
	/// <summary>
	/// The DojoGridTestObject class wraps and provides access to an Grid in a Dojo based UI. <br>
	/// </summary>
	/// <seealso cref="StatelessGuiSubitemTestObject"></seealso>
	public class DojoGridTestObject : StatelessGuiSubitemTestObject
	{
		// Constructors

		public DojoGridTestObject(SpyMappedTestObject mappedObject) : 
				base(mappedObject)
		{
		}

		public DojoGridTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : 
				base(mappedObject, anchor)
		{
		}

		public DojoGridTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
				base(mappedObject, anchor, scriptCommandFlags)
		{
		}
		public DojoGridTestObject(TestObjectReference ref_Renamed) : base(ref_Renamed)
		{
		}
		public DojoGridTestObject(TestObject obj) : base(obj)
		{
		}
		
		/// <summary>
		/// Scrolls the grid by dragging from fromPt to toPt, with both given as System.Drawing
		/// points.
		/// </summary>
		public virtual void  scroll(System.Drawing.Point fromPt, System.Drawing.Point toPt)
		{
			// Both points go to the proxy in from-then-to order as the descriptor declares, so
			// swapping them reverses the scroll.
			this.InvokeProxyWithGuiDelay("scroll", "(L.Point;L.Point;)V", new object[]{fromPt, toPt});
		}
	} // End of class
} // End of namespace
