using System;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Interfaces;


namespace Rational.Test.Ft.Object.Interfaces.SAP
{
	/// <summary>
	/// Checkbox wrapper built on ToggleGUITestObject. Invoke skips the delay, and the actions use
	/// it.
	/// </summary>
	public class SAPGuiToggleTestObject : ToggleGUITestObject
	{
		public SAPGuiToggleTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject) : base(mappedObject)
			    {}	
		
		public SAPGuiToggleTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
			    {}	
		
		public SAPGuiToggleTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
			    {}	
		
		public SAPGuiToggleTestObject(Rational.Test.Ft.Object.TestObjectReference obj) : base(obj) 
			    {}	
		
		public SAPGuiToggleTestObject(TestObject obj) : base(obj) 
			    {}	
		
		/// <summary>Invokes the specified method</summary>
		public  override object Invoke(System.String method)
		{
			return this.InvokeProxy("Invoke", "(L.String;)", new object[] {method});
		}

		/// <summary>Invokes the specified method with arguments</summary>
		public  override object Invoke(System.String method, System.String methodSignature, object[] args)
		{
			return this.InvokeProxy("Invoke", "(L.String;L.String;[L.Object;)", new object[] {method, methodSignature, args});
		}

		/// <summary>Toggles the checkbox ON/OFF by clicking on it</summary>
		public virtual    void Press()
		{
			// Press flips the current state, so calling it twice returns the box to its original
			// state. To reach a known state, use SetSelected.
			this.InvokeProxyWithGuiDelay("Press");
			
		}

		/// <summary>Sets the focus to the object.</summary>
		public virtual    void SetFocus()
		{
			this.InvokeProxyWithGuiDelay("SetFocus");
			
		}

		/// <summary>Set checkbox if it is selected or not</summary>
		public virtual    void SetSelected(System.Boolean select)
		{
			// The Boolean overload sends "(Z)".
			this.InvokeProxyWithGuiDelay("SetSelected", "(Z)", new object[] {select});
			
		}

		/// <summary>Set checkbox if it is selected or not</summary>
		public virtual    void SetSelected(Rational.Test.Ft.Script.State select)
		{
			// The State overload shares the proxy name but has its own signature. The signature
			// string is what selects the overload.
			this.InvokeProxyWithGuiDelay("SetSelected", "(L.script.State;)", new object[] {select});
			
		}

		/// <summary>Dump the internals of an object</summary>
		public    Rational.Test.Ft.Object.TestObject[] DumpState(System.String innerObject)
		{
			// A direct cast, which throws on an unexpected type.
			return (Rational.Test.Ft.Object.TestObject[])this.InvokeProxyWithGuiDelay("DumpState", "(L.String;)", new object[] {innerObject});
		}

		/// <summary>Visualize the control to the user at runtime.</summary>
		public    System.Boolean Visualize(System.Boolean on, System.String innerObject)
		{
			// Unboxing throws on null.
			return (System.Boolean)this.InvokeProxyWithGuiDelay("Visualize", "(ZL.String;)", new object[] {on, innerObject});
		}

	}
} // namespace
