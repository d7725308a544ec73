using System;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Interfaces;


namespace Rational.Test.Ft.Object.Interfaces.SAP
{
	/// <summary>
	/// Wrapper for a picture control. Coordinates are passed through untouched as two Int32 values.
	/// </summary>
	public class SAPGuiPictureTestObject : GuiTestObject
	{
		public SAPGuiPictureTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject) : base(mappedObject)
			    {}	
		
		public SAPGuiPictureTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
			    {}	
		
		public SAPGuiPictureTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
			    {}	
		
		public SAPGuiPictureTestObject(TestObject obj) : base(obj) 
			    {}	
		
		public SAPGuiPictureTestObject(Rational.Test.Ft.Object.TestObjectReference obj) : base(obj) 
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

		/// <summary>Single-clicks on the control area.</summary>
		public virtual    void ClickControlArea(System.Int32 x, System.Int32 y)
		{
			// The x, y order must match "(II)". The proxy cannot tell the two values apart.
			object[] args = new object[] {x, y};
			System.String signature = "(II)";
			 InvokeProxyWithGuiDelay("ClickControlArea", signature, args); 
			
		}

		/// <summary>Single-clicks on the picture area.</summary>
		public virtual    void ClickPictureArea(System.Int32 x, System.Int32 y)
		{
			object[] args = new object[] {x, y};
			System.String signature = "(II)";
			 InvokeProxyWithGuiDelay("ClickPictureArea", signature, args); 
			
		}

		/// <summary>Opens the context menu at the specified point.</summary>
		public virtual    void ContextMenu(System.Int32 x, System.Int32 y)
		{
			object[] args = new object[] {x, y};
			System.String signature = "(II)";
			 InvokeProxyWithGuiDelay("ContextMenu", signature, args); 
			
		}

		/// <summary>Double-clicks on the control area.</summary>
		public virtual    void DoubleClickControlArea(System.Int32 x, System.Int32 y)
		{
			object[] args = new object[] {x, y};
			System.String signature = "(II)";
			 InvokeProxyWithGuiDelay("DoubleClickControlArea", signature, args); 
			
		}

		/// <summary>Double-clicks on the picture area.</summary>
		public virtual    void DoubleClickPictureArea(System.Int32 x, System.Int32 y)
		{
			object[] args = new object[] {x, y};
			System.String signature = "(II)";
			 InvokeProxyWithGuiDelay("DoubleClickPictureArea", signature, args); 
			
		}

		/// <summary>Selects the specified menu item using the item text.</summary>
		public virtual    void SelectMenuItemByText(System.String text)
		{
			 InvokeProxyWithGuiDelay("SelectMenuItemByText", "(L.String;)", new object[] {text});
			
		}

		/// <summary>Selects the specified menu item using the item function code.</summary>
		public virtual    void SelectContextMenuItem(System.String functionCode)
		{
			 InvokeProxyWithGuiDelay("SelectContextMenuItem", "(L.String;)", new object[] {functionCode});
			
		}

		/// <summary>Selects the specified menu item using the menu item position.</summary>
		public    void SelectContextMenuByPosition(System.String positionDesc)
		{
			 // The proxy method name differs from this method's name and ends in "ItemByPosition".
			 // Keep it as written so the lookup still matches.
			 InvokeProxyWithGuiDelay("SelectContextMenuItemByPosition", "(L.String;)", new object[] {positionDesc});
			
		}

		/// <summary>Search the object by its name and type.</summary>
		public    Rational.Test.Ft.Object.TestObject FindByName(System.String name, System.String type)
		{
			// A result that is not a TestObject comes back as null rather than throwing.
			return InvokeProxyWithGuiDelay("FindByName", "(L.String;L.String;)", new object[] {name, type}) as Rational.Test.Ft.Object.TestObject;
		}

		/// <summary>Search the object by its ID.</summary>
		public    Rational.Test.Ft.Object.TestObject FindById(System.String id, System.Boolean raiseEx)
		{
			// raiseEx is sent to the proxy. What happens when nothing is found depends on the
			// proxy.
			return InvokeProxyWithGuiDelay("FindById", "(L.String;Z)", new object[] {id, raiseEx}) as Rational.Test.Ft.Object.TestObject;
		}

		/// <summary>Search the object by its name and type ID.</summary>
		public    Rational.Test.Ft.Object.TestObject FindByNameEx(System.String name, System.Int64 type)
		{
			// The type is an Int64 here, so the signature uses "J" rather than a string type.
			return InvokeProxyWithGuiDelay("FindByNameEx", "(L.String;J)", new object[] {name, type}) as Rational.Test.Ft.Object.TestObject;
		}

		/// <summary>Search all objects matching by its name and type.</summary>
		public    Rational.Test.Ft.Object.TestObject[] FindAllByName(System.String name, System.String type)
		{
			// Starts as an empty array, so callers get zero elements instead of null when the
			// proxy returns no array.
			Rational.Test.Ft.Object.TestObject[] ret = new Rational.Test.Ft.Object.TestObject[0];
			object _o = InvokeProxyWithGuiDelay("FindAllByName", "(L.String;L.String;)", new object[] {name, type});
			if ( _o is Rational.Test.Ft.Object.TestObject[])
				ret = (Rational.Test.Ft.Object.TestObject[])_o;
			
			return ret;
		}

		/// <summary>Search all objects matching by its name and type.</summary>
		public    Rational.Test.Ft.Object.TestObject[] FindAllByNameEx(System.String name, System.Int64 type)
		{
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
			// A direct cast, unlike the Find methods, so a result of the wrong type throws
			// InvalidCastException.
			return (Rational.Test.Ft.Object.TestObject[])InvokeProxyWithGuiDelay("DumpState", "(L.String;)", new object[] {innerObject});
		}

		/// <summary>Visualize the control to the user at runtime.</summary>
		public    System.Boolean Visualize(System.Boolean on, System.String innerObject)
		{
			// Unboxing to Boolean throws if the proxy returns null or a value that is not a
			// Boolean.
			return (System.Boolean)InvokeProxyWithGuiDelay("Visualize", "(ZL.String;)", new object[] {on, innerObject});
		}

	}
} // namespace
