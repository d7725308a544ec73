/*
 * Wraps one menu entry as a script-facing test object whose methods add no logic of their own.
 * Each one packs its arguments into an object array and hands the proxy a method name, a type
 * signature string and that array through InvokeProxyWithGuiDelay.
 */
using System;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Interfaces;


namespace Rational.Test.Ft.Object.Interfaces.SAP
{
	public class SAPGuiMenuTestObject : GuiTestObject
	{
		/// <summary>
		/// Each constructor only forwards to the base, so this class holds no state of its own.
		/// </summary>
		public SAPGuiMenuTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject) : base(mappedObject)
			    {}	
		
		public SAPGuiMenuTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
			    {}	
		
		public SAPGuiMenuTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
			    {}	
		
		public SAPGuiMenuTestObject(TestObject obj) : base(obj) 
			    {}	
		
		public SAPGuiMenuTestObject(Rational.Test.Ft.Object.TestObjectReference obj) : base(obj) 
			    {}	
		
		/// <summary>Select this menu entry</summary>
		public virtual    void Select()
		{
			InvokeProxyWithGuiDelay("Select");
			
		}

		/// <summary>Invokes the specified method</summary>
		public  override object Invoke(System.String method)
		{
			// The caller's method name becomes the single argument of a proxy call named Invoke,
			// so the signature string lists just one String.
			return InvokeProxyWithGuiDelay("Invoke", "(L.String;)", new object[] {method});
		}

		/// <summary>Invokes the specified method with arguments</summary>
		public  override object Invoke(System.String method, System.String methodSignature, object[] args)
		{
			return InvokeProxyWithGuiDelay("Invoke", "(L.String;L.String;[L.Object;)", new object[] {method, methodSignature, args});
		}

	}
} // namespace
