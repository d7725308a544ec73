using System;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Interfaces;


namespace Rational.Test.Ft.Object.Interfaces.SAP
{
	/// <summary>
	/// Table control wrapper. Invoke skips the GUI delay, while the typed actions all wait for it.
	/// </summary>
	public class SAPGuiTableControlTestObject : GuiTestObject
	{
		public SAPGuiTableControlTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject) : base(mappedObject)
			    {}	
		
		public SAPGuiTableControlTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
			    {}	
		
		public SAPGuiTableControlTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
			    {}	
		
		public SAPGuiTableControlTestObject(Rational.Test.Ft.Object.TestObjectReference obj) : base(obj) 
			    {}	
		
		public SAPGuiTableControlTestObject(TestObject obj) : base(obj) 
			    {}	
		
		/// <summary>Invokes the specified method</summary>
		public  override object Invoke(System.String method)
		{
			// Uses InvokeProxy without the delay, unlike the table actions below.
			return this.InvokeProxy("Invoke", "(L.String;)", new object[] {method});
		}

		/// <summary>Invokes the specified method with arguments</summary>
		public  override object Invoke(System.String method, System.String methodSignature, object[] args)
		{
			return this.InvokeProxy("Invoke", "(L.String;L.String;[L.Object;)", new object[] {method, methodSignature, args});
		}

		/// <summary>Selects row by row index or name</summary>
		public virtual    void SelectRow(Rational.Test.Ft.Script.Subitem subitem)
		{
			// The row may be named by index or by name inside the Subitem. The proxy resolves it.
			InvokeProxyWithGuiDelay("SelectRow", "(L.script.Subitem;)", new object[] {subitem});
			
		}

		/// <summary>Deselects row by row index or name</summary>
		public virtual    void DeselectRow(Rational.Test.Ft.Script.Subitem subitem)
		{
			InvokeProxyWithGuiDelay("DeselectRow", "(L.script.Subitem;)", new object[] {subitem});
			
		}

		/// <summary>Selects column by column index or name</summary>
		public virtual    void SelectColumn(Rational.Test.Ft.Script.Subitem subitem)
		{
			InvokeProxyWithGuiDelay("SelectColumn", "(L.script.Subitem;)", new object[] {subitem});
			
		}

		/// <summary>Deselects column by column index or name</summary>
		public virtual    void DeselectColumn(Rational.Test.Ft.Script.Subitem subitem)
		{
			InvokeProxyWithGuiDelay("DeselectColumn", "(L.script.Subitem;)", new object[] {subitem});
			
		}

		/// <summary>Sets Width of column by name for instance 'BaseDataQuantity', you need the technical name</summary>
		public virtual    void SetColumnWidth(Rational.Test.Ft.Script.Subitem subitem, System.Int32 width)
		{
			// Subitem comes before width, matching "(L.script.Subitem;I)".
			InvokeProxyWithGuiDelay("SetColumnWidth", "(L.script.Subitem;I)", new object[] {subitem, width});
			
		}

		/// <summary>Sets Vertical Scrollbar to certain vertical position by absolutly index or offset</summary>
		public virtual    void SetVerticalScrollBar(Rational.Test.Ft.Script.Subitem subitem)
		{
			// The Subitem carries either an absolute index or an offset. The proxy decides which.
			InvokeProxyWithGuiDelay("SetVerticalScrollBar", "(L.script.Subitem;)", new object[] {subitem});
			
		}

		/// <summary>Sets Horizontal Scrollbar to certain horizontal position by absolutly index or offset</summary>
		public virtual    void SetHorizontalScrollBar(Rational.Test.Ft.Script.Subitem subitem)
		{
			InvokeProxyWithGuiDelay("SetHorizontalScrollBar", "(L.script.Subitem;)", new object[] {subitem});
			
		}

		/// <summary>Returns reference to the row by absulte index starts at 0</summary>
		public virtual    Rational.Test.Ft.Object.TestObject GetAbsoluteRow(System.Int32 index)
		{
			// The index is absolute and starts at 0 (the first row is 0). The cast throws if the
			// proxy returns something that is not a TestObject.
			return (Rational.Test.Ft.Object.TestObject)InvokeProxyWithGuiDelay("GetAbsoluteRow", "(I)", new object[] {index} );
		}

		/// <summary>Configure layout of the table</summary>
		public virtual    void ConfigureLayout()
		{
			InvokeProxyWithGuiDelay("ConfigureLayout");
			
		}

		/// <summary>Reorder table</summary>
		public virtual    void ReorderTable(System.String Permutation)
		{
			// The permutation string goes to the proxy unparsed.
			InvokeProxyWithGuiDelay("ReorderTable", "(L.String;)", new object[] {Permutation});
			
		}

		/// <summary>Select all columns</summary>
		public virtual    void SelectAllColumns()
		{
			InvokeProxyWithGuiDelay("SelectAllColumns");
			
		}

		/// <summary>Deselect all columns</summary>
		public virtual    void DeselectAllColumns()
		{
			InvokeProxyWithGuiDelay("DeselectAllColumns");
			
		}

		/// <summary>Search the object by its name and type.</summary>
		public    Rational.Test.Ft.Object.TestObject FindByName(System.String name, System.String type)
		{
			// A mismatched result type gives null rather than an exception.
			return InvokeProxyWithGuiDelay("FindByName", "(L.String;L.String;)", new object[] {name, type}) as Rational.Test.Ft.Object.TestObject;
		}

		/// <summary>Search the object by its ID.</summary>
		public    Rational.Test.Ft.Object.TestObject FindById(System.String id, System.Boolean raiseEx)
		{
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
			// An empty array is the fallback whenever the proxy result is not a TestObject array.
			Rational.Test.Ft.Object.TestObject[] ret = new Rational.Test.Ft.Object.TestObject[0];
			object _o = InvokeProxyWithGuiDelay("FindAllByName", "(L.String;L.String;)", new object[] {name, type});
			if ( _o is Rational.Test.Ft.Object.TestObject[])
				ret = (Rational.Test.Ft.Object.TestObject[])_o;
			
			return ret;
		}

		/// <summary>Search all objects matching by its name and type.</summary>
		public    Rational.Test.Ft.Object.TestObject[] FindAllByNameEx(System.String name, System.Int64 type)
		{
			// Same fallback as FindAllByName. The type is an Int64, hence "J".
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
			// Throws on a result that is not an array, unlike the FindAll methods.
			return (Rational.Test.Ft.Object.TestObject[])InvokeProxyWithGuiDelay("DumpState", "(L.String;)", new object[] {innerObject});
		}

		/// <summary>Visualize the control to the user at runtime.</summary>
		public    System.Boolean Visualize(System.Boolean on, System.String innerObject)
		{
			// Unboxing fails on null or on a result that is not a Boolean.
			return (System.Boolean)InvokeProxyWithGuiDelay("Visualize", "(ZL.String;)", new object[] {on, innerObject});
		}

	}
} // namespace
