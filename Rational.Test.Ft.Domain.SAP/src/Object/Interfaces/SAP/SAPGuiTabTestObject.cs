using System;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Interfaces;


namespace Rational.Test.Ft.Object.Interfaces.SAP
{
	/// <summary>
	/// Wrapper for a single tab. Only the two Invoke overloads skip the GUI delay.
	/// </summary>
	public class SAPGuiTabTestObject : GuiTestObject
	{
		public SAPGuiTabTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject) : base(mappedObject)
			    {}	
		
		public SAPGuiTabTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
			    {}	
		
		public SAPGuiTabTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
			    {}	
		
		public SAPGuiTabTestObject(Rational.Test.Ft.Object.TestObjectReference obj) : base(obj) 
			    {}	
		
		public SAPGuiTabTestObject(TestObject obj) : base(obj) 
			    {}	
		
		/// <summary>Scroll to left</summary>
		public virtual    void ScrollToLeft()
		{
			// A parameterless call, so the proxy's no-argument "ScrollToLeft" is used.
			InvokeProxyWithGuiDelay("ScrollToLeft");
			
		}

		/// <summary>Select this tab</summary>
		public virtual    void Select()
		{
			// Selects this tab itself. To pick a tab by its text, use
			// SAPGuiTabStripTestObject.SelectTab.
			InvokeProxyWithGuiDelay("Select");
			
		}

		/// <summary>Invokes the specified method</summary>
		public  override object Invoke(System.String method)
		{
			// Forwarded without the GUI delay.
			return this.InvokeProxy("Invoke", "(L.String;)", new object[] {method});
		}

		/// <summary>Invokes the specified method with arguments</summary>
		public  override object Invoke(System.String method, System.String methodSignature, object[] args)
		{
			return this.InvokeProxy("Invoke", "(L.String;L.String;[L.Object;)", new object[] {method, methodSignature, args});
		}

		/// <summary>Search the object by its name and type.</summary>
		public    Rational.Test.Ft.Object.TestObject FindByName(System.String name, System.String type)
		{
			// A result of the wrong type yields null.
			return InvokeProxyWithGuiDelay("FindByName", "(L.String;L.String;)", new object[] {name, type}) as Rational.Test.Ft.Object.TestObject;
		}

		/// <summary>Search the object by its ID.</summary>
		public    Rational.Test.Ft.Object.TestObject FindById(System.String id, System.Boolean raiseEx)
		{
			// What happens when nothing is found depends on raiseEx in the proxy.
			return InvokeProxyWithGuiDelay("FindById", "(L.String;Z)", new object[] {id, raiseEx}) as Rational.Test.Ft.Object.TestObject;
		}

		/// <summary>Search the object by its name and type ID.</summary>
		public    Rational.Test.Ft.Object.TestObject FindByNameEx(System.String name, System.Int64 type)
		{
			return InvokeProxyWithGuiDelay("FindByNameEx", "(L.String;J)", new object[] {name, type}) as Rational.Test.Ft.Object.TestObject;
		}

		/// <summary>Search all objects matching by its name and type.</summary>
		public    Rational.Test.Ft.Object.TestObject[] FindAllByName(System.String name, System.String type)
		{
			// Never returns null. The fallback is an empty array.
			Rational.Test.Ft.Object.TestObject[] ret = new Rational.Test.Ft.Object.TestObject[0];
			object _o = InvokeProxyWithGuiDelay("FindAllByName", "(L.String;L.String;)", new object[] {name, type});
			if ( _o is Rational.Test.Ft.Object.TestObject[])
				ret = (Rational.Test.Ft.Object.TestObject[])_o;
			
			return ret;
		}

		/// <summary>Search all objects matching by its name and type.</summary>
		public    Rational.Test.Ft.Object.TestObject[] FindAllByNameEx(System.String name, System.Int64 type)
		{
			// Empty-array fallback, with an Int64 type ID.
			Rational.Test.Ft.Object.TestObject[] ret = new Rational.Test.Ft.Object.TestObject[0];
			object _o = InvokeProxyWithGuiDelay("FindAllByNameEx", "(L.String;J)", new object[] {name, type});
			if ( _o is Rational.Test.Ft.Object.TestObject[])
				ret = (Rational.Test.Ft.Object.TestObject[])_o;
			
			return ret;
		}

		/// <summary>Sets the focus to the object.</summary>
		public virtual    void SetFocus()
		{
			InvokeProxyWithGuiDelay("SetFocus");
			
		}

		/// <summary>Dump the internals of an object</summary>
		public    Rational.Test.Ft.Object.TestObject[] DumpState(System.String innerObject)
		{
			// A direct cast, which throws on an unexpected type.
			return (Rational.Test.Ft.Object.TestObject[])InvokeProxyWithGuiDelay("DumpState", "(L.String;)", new object[] {innerObject});
		}

		/// <summary>Visualize the control to the user at runtime.</summary>
		public    System.Boolean Visualize(System.Boolean on, System.String innerObject)
		{
			// A null result throws on unboxing.
			return (System.Boolean)InvokeProxyWithGuiDelay("Visualize", "(ZL.String;)", new object[] {on, innerObject});
		}

	}
} // namespace
