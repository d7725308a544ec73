/*
 * Wraps a menu bar as a test object that adds no state and no logic: the Invoke overrides and
 * SelectMenuItem each forward a proxy method name, a signature string and an argument array
 * through InvokeProxyWithGuiDelay and return whatever comes back.
 */
using System;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Interfaces;


namespace Rational.Test.Ft.Object.Interfaces.SAP
{
	public class SAPGuiMenubarTestObject : GuiTestObject
	{
		public SAPGuiMenubarTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject) : base(mappedObject)
			    {}	
		
		public SAPGuiMenubarTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
			    {}	
		
		public SAPGuiMenubarTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
			    {}	
		
		public SAPGuiMenubarTestObject(TestObject obj) : base(obj) 
			    {}	
		
		public SAPGuiMenubarTestObject(Rational.Test.Ft.Object.TestObjectReference obj) : base(obj) 
			    {}	
		
		/// <summary>Invokes the specified method</summary>
		public  override object Invoke(System.String method)
		{
			return InvokeProxyWithGuiDelay("Invoke", "(L.String;)", new object[] {method});
		}

		/// <summary>Invokes the specified method with arguments</summary>
		public  override object Invoke(System.String method, System.String methodSignature, object[] args)
		{
			// The proxy receives three entries: the target name, its signature, and the caller's
			// argument array nested whole as the third entry, matching the [L.Object; element of
			// the outer signature.
			return InvokeProxyWithGuiDelay("Invoke", "(L.String;L.String;[L.Object;)", new object[] {method, methodSignature, args});
		}

		/// <summary>Interface method to select menu entry by its menu hierarchy</summary>
		public    void SelectMenuItem(Rational.Test.Ft.Script.Subitem menuHierarchy)
		{
			// The Subitem is sent as one object, so the whole menu hierarchy reaches the proxy in
			// a single call.
			InvokeProxyWithGuiDelay("SelectMenuItem", "(L.script.Subitem;)", new object[] {menuHierarchy});
			
		}

	}
} // namespace
