/*
 * Reads text or selection from a WPF subitem and selects items in it, each method forwarding one
 * named call through InvokeProxyWithGuiDelay. The two Select overloads share a proxy name and are
 * told apart only by their descriptors.
 */
using System;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Script;
namespace Rational.Test.Ft.Object.Interfaces.WPF
{
	
	/// <summary> {@link WpfTextSelectGuiSubitemTestObject WpfTextSelectGuiSubitemTestObject}  
	/// supports functional test actions on read and select WPF GUI subitems 
	/// that correspond to Windows Forms Text/SelectItem items.
	/// 
	/// </summary>
	public class WpfTextSelectGuiSubitemTestObject:WpfGuiSubitemTestObject, IText, ISelect
	{
		
		public WpfTextSelectGuiSubitemTestObject(SpyMappedTestObject mappedObject):base(mappedObject)
		{
		}
		public WpfTextSelectGuiSubitemTestObject(SpyMappedTestObject mappedObject, TestObject anchor):base(mappedObject, anchor)
		{
		}
		public WpfTextSelectGuiSubitemTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags):base(mappedObject, anchor, scriptCommandFlags)
		{
		}
		public WpfTextSelectGuiSubitemTestObject(TestObjectReference ref_Renamed):base(ref_Renamed)
		{
		}
		public WpfTextSelectGuiSubitemTestObject(TestObject obj):base(obj)
		{
		}
		
		public  virtual System.String GetSelectedText()
		{
			// Cast to String: a null result stays null, and any other type throws.
			return (System.String) InvokeProxyWithGuiDelay("getSelectedText");
		}
		
		public  virtual System.String GetText()
		{
			return (System.String) InvokeProxyWithGuiDelay("getText");
		}
		
		public  virtual void  Select(System.String item)
		{
			// The string overload sends the item text under a String descriptor.
			InvokeProxyWithGuiDelay("select", "(L.String;)V", new System.Object[]{item});
		}
		
		public  virtual void  Select(int index)
		{
			// The index is boxed as an int, and an int descriptor is sent under the same "select"
			// name; no range check happens here.
			InvokeProxyWithGuiDelay("select", "(I)V", new System.Object[]{index});
		}
		
		public  virtual void  SetText(System.String text)
		{
			InvokeProxyWithGuiDelay("setText", "(L.String;)V", new System.Object[]{text});
		}
	}
}
