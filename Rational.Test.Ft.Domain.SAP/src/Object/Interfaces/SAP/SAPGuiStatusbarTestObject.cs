/*
 * Wraps a status bar as a test object that reads message parameters and can focus, dump or
 * visualize the control. Every member forwards a method name, a signature string and boxed
 * arguments through InvokeProxyWithGuiDelay, and the class keeps no state.
 */
using System;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Interfaces;


namespace Rational.Test.Ft.Object.Interfaces.SAP
{
	public class SAPGuiStatusbarTestObject : GuiTestObject
	{
		public SAPGuiStatusbarTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject) : base(mappedObject)
			    {}	
		
		public SAPGuiStatusbarTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
			    {}	
		
		public SAPGuiStatusbarTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
			    {}	
		
		public SAPGuiStatusbarTestObject(Rational.Test.Ft.Object.TestObjectReference obj) : base(obj) 
			    {}	
		
		public SAPGuiStatusbarTestObject(TestObject obj) : base(obj) 
			    {}	
		
		/// <summary>Invokes the specified method</summary>
		public  override object Invoke(System.String method)
		{
			return InvokeProxyWithGuiDelay("Invoke", "(L.String;)", new object[] {method});
		}

		/// <summary>Invokes the specified method with arguments</summary>
		public  override object Invoke(System.String method, System.String methodSignature, object[] args)
		{
			return InvokeProxyWithGuiDelay("Invoke", "(L.String;L.String;[L.Object;)", new object[] {method, methodSignature, args});
		}

		/// <summary>Message parameter based on an index (0-3)</summary>
		public virtual    System.String GetMessageParameter(System.Int32 index)
		{
			// The proxy method name is get_MessageParameter, not GetMessageParameter, so renaming
			// this C# method does not change what the proxy runs. The hard cast throws
			// InvalidCastException on a reply that is not a string.
			return (System.String)InvokeProxyWithGuiDelay("get_MessageParameter", "(I)", new object[] {index} );
		}

		/// <summary>Sets the focus to the object.</summary>
		public virtual    void SetFocus()
		{
			InvokeProxyWithGuiDelay("SetFocus");
			
		}

		/// <summary>Dump the internals of an object</summary>
		public    Rational.Test.Ft.Object.TestObject[] DumpState(System.String innerObject)
		{
			// A null reply passes the array cast as null; any other reply that is not an array
			// throws.
			return (Rational.Test.Ft.Object.TestObject[])InvokeProxyWithGuiDelay("DumpState", "(L.String;)", new object[] {innerObject});
		}

		/// <summary>Visualize the control to the user at runtime.</summary>
		public    System.Boolean Visualize(System.Boolean on, System.String innerObject)
		{
			// Unboxing to Boolean throws NullReferenceException when the proxy returns null, and
			// InvalidCastException for any other type.
			return (System.Boolean)InvokeProxyWithGuiDelay("Visualize", "(ZL.String;)", new object[] {on, innerObject});
		}

	}
} // namespace
