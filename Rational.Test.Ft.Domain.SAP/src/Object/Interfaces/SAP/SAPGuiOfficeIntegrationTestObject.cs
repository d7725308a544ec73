/*
 * Exposes document and table operations on an office-integration control as thin proxy calls. Each
 * method boxes its parameters into an object array in declaration order. It pairs that array with
 * a signature string whose entries line up with it, and sends both with the method name through
 * InvokeProxyWithGuiDelay. Only GetSubType returns a value; the rest discard the proxy result.
 */
using System;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Interfaces;


namespace Rational.Test.Ft.Object.Interfaces.SAP
{
	public class SAPGuiOfficeIntegrationTestObject : GuiTestObject
	{
		public const System.String CLASSNAME = "SAPGuiOfficeIntegration";

		public SAPGuiOfficeIntegrationTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject) : base(mappedObject)
			    {}	
		
		public SAPGuiOfficeIntegrationTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
			    {}	
		
		public SAPGuiOfficeIntegrationTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
			    {}	
		
		public SAPGuiOfficeIntegrationTestObject(TestObject obj) : base(obj) 
			    {}	
		
		public SAPGuiOfficeIntegrationTestObject(Rational.Test.Ft.Object.TestObjectReference obj) : base(obj) 
			    {}	
		
		/// <summary>Add a table after last row of existing table</summary>
		public virtual    void AppendRow(System.String Name, System.String Row)
		{
			object[] args = new object[] {Name, Row};
			System.String signature = "(L.String;L.String;)";
			 InvokeProxyWithGuiDelay("AppendRow", signature, args); 
			
		}

		/// <summary>Close document</summary>
		public virtual    void CloseDocument(System.Int32 Cookie, System.Boolean EverChanged, System.Boolean ChangedAfterSave)
		{
			object[] args = new object[] {Cookie, EverChanged, ChangedAfterSave};
			// For CloseDocument(5, true, false) the args array is {5, true, false}, and the
			// signature "(IZZ)" describes them as one Int32 followed by two Booleans; the array
			// and the signature must change together if a parameter is added.
			System.String signature = "(IZZ)";
			 InvokeProxyWithGuiDelay("CloseDocument", signature, args); 
			
		}

		/// <summary>Custom event</summary>
		public virtual    void CustomEvent(System.Int32 Cookie, System.String EventName, System.Int32 ParamCount, System.Object Par1, System.Object Par2, System.Object Par3, System.Object Par4, System.Object Par5, System.Object Par6, System.Object Par7, System.Object Par8, System.Object Par9, System.Object Par10, System.Object Par11, System.Object Par12)
		{
			// All twelve Par values are packed every time, unset ones included; ParamCount travels
			// as its own argument and does not shorten the array.
			object[] args = new object[] {Cookie, EventName, ParamCount, Par1, Par2, Par3, Par4, Par5, Par6, Par7, Par8, Par9, Par10, Par11, Par12};
			System.String signature = "(IL.String;IL.Object;L.Object;L.Object;L.Object;L.Object;L.Object;L.Object;L.Object;L.Object;L.Object;L.Object;L.Object;)";
			 InvokeProxyWithGuiDelay("CustomEvent", signature, args); 
			
		}

		/// <summary>Remove a table located in 'Name'</summary>
		public virtual    void RemoveContent(System.String Name)
		{
			object[] args = new object[] {Name};
			System.String signature = "(L.String;)";
			 InvokeProxyWithGuiDelay("RemoveContent", signature, args); 
			
		}

		/// <summary>Save document</summary>
		public virtual    void SaveDocument(System.Int32 Cookie, System.Boolean Changed)
		{
			// This follows the same pattern as CloseDocument with one Boolean fewer, hence the
			// signature "(IZ)".
			object[] args = new object[] {Cookie, Changed};
			System.String signature = "(IZ)";
			 InvokeProxyWithGuiDelay("SaveDocument", signature, args); 
			
		}

		/// <summary>Set document</summary>
		public virtual    void SetDocument(System.Int32 Index, System.String Document)
		{
			object[] args = new object[] {Index, Document};
			System.String signature = "(IL.String;)";
			 InvokeProxyWithGuiDelay("SetDocument", signature, args); 
			
		}

		/// <summary>Returns type of OfficeIntegration instance</summary>
		public virtual    System.String GetSubType()
		{
			// This uses the overload with no signature or arguments. The as cast yields null when
			// the proxy returns anything other than a string, so callers must handle null.
			return InvokeProxyWithGuiDelay("GetSubType") as System.String;
		}
	}
} // namespace
