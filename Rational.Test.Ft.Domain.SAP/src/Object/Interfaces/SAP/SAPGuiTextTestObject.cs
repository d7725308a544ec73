/*
 * Wraps a text field, adding caret placement, text entry, focus, context-menu and diagnostic calls
 * to the TextGuiTestObject base. Every member, including both Invoke overrides, forwards through
 * this.InvokeProxyWithGuiDelay. Each call passes a proxy method name, a signature string and an
 * argument array built from its parameters.
 */
using System;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Interfaces;


namespace Rational.Test.Ft.Object.Interfaces.SAP
{
	public class SAPGuiTextTestObject : TextGuiTestObject
	{
		public SAPGuiTextTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject) : base(mappedObject)
			    {}	
		
		public SAPGuiTextTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
			    {}	
		
		public SAPGuiTextTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
			    {}	
		
		public SAPGuiTextTestObject(Rational.Test.Ft.Object.TestObjectReference obj) : base(obj) 
			    {}	
		
		public SAPGuiTextTestObject(TestObject obj) : base(obj) 
			    {}	
		
		/// <summary>Invokes the specified method</summary>
		public  override object Invoke(System.String method)
		{
			return this.InvokeProxyWithGuiDelay("Invoke", "(L.String;)", new object[] {method});
		}

		/// <summary>Invokes the specified method with arguments</summary>
		public  override object Invoke(System.String method, System.String methodSignature, object[] args)
		{
			return this.InvokeProxyWithGuiDelay("Invoke", "(L.String;L.String;[L.Object;)", new object[] {method, methodSignature, args});
		}

		/// <summary>Set the caret position in the text field</summary>
		public virtual    void SetCaretPosition(System.Int32 position)
		{
			// position is boxed as one Int32 to fit "(I)". No range check happens here, so any
			// value reaches the proxy.
			this.InvokeProxyWithGuiDelay("SetCaretPosition", "(I)", new object[] {position});
			
		}

		/// <summary>Sets the focus to the object.</summary>
		public virtual    void SetFocus()
		{
			this.InvokeProxyWithGuiDelay("SetFocus");
			
		}

		/// <summary>Set text value</summary>
		public virtual    void SetText(System.String text)
		{
			// The text travels as a single String argument; null is passed on as is, since nothing
			// here checks it.
			this.InvokeProxyWithGuiDelay("SetText", "(L.String;)", new object[] {text});
			
		}

		/// <summary>Dump the internals of an object</summary>
		public    Rational.Test.Ft.Object.TestObject[] DumpState(System.String innerObject)
		{
			// A null reply yields null; any reply that is not a TestObject array makes the cast
			// throw.
			return (Rational.Test.Ft.Object.TestObject[])this.InvokeProxyWithGuiDelay("DumpState", "(L.String;)", new object[] {innerObject});
		}

		/// <summary>Visualize the control to the user at runtime.</summary>
		public    System.Boolean Visualize(System.Boolean on, System.String innerObject)
		{
			// on comes first as Z and innerObject second as L.String;, so the argument order must
			// match "(ZL.String;)".
			return (System.Boolean)this.InvokeProxyWithGuiDelay("Visualize", "(ZL.String;)", new object[] {on, innerObject});
		}

		/// <summary>ShowsContextMenu of the Text Field</summary>
		public virtual    void ShowContextMenu()
		{
			this.InvokeProxyWithGuiDelay("ShowContextMenu");
			
		}

	}
} // namespace
