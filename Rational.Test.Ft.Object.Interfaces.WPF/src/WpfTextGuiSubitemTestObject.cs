/*
 * Reads and sets the text of a WPF GUI subitem through the inherited proxy calls. GetText sends no
 * arguments, and SetText sends one string under its descriptor.
 */
using System;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Value;
using Rational.Test.Ft.Util;
namespace Rational.Test.Ft.Object.Interfaces.WPF
{
	/// <summary> {@link WpfTextGuiSubitemTestObject WpfTextGuiSubitemTestObject} supports functional test 
	/// actions on read-only, non-editable WPF GUI text/value subitems.  
	/// 
	/// </summary>
	/// <seealso cref="Rational.Test.Ft.Object.Interfaces.WPF.WpfGuiSubitemTestObject">
	/// </seealso>
	/// <seealso cref="Rational.Test.Ft.Object.Interfaces.IText">
	/// </seealso>
	public class WpfTextGuiSubitemTestObject:WpfGuiSubitemTestObject, IWpfGraphical, IText
	{
		
		public WpfTextGuiSubitemTestObject(SpyMappedTestObject mappedObject):base(mappedObject)
		{
		}
		public WpfTextGuiSubitemTestObject(SpyMappedTestObject mappedObject, TestObject anchor):base(mappedObject, anchor)
		{
		}
		public WpfTextGuiSubitemTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags):base(mappedObject, anchor, scriptCommandFlags)
		{
		}
		public WpfTextGuiSubitemTestObject(TestObjectReference ref_Renamed):base(ref_Renamed)
		{
		}
		public WpfTextGuiSubitemTestObject(TestObject obj):base(obj)
		{
		}
		
		public  virtual System.String GetText()
		{
			// The result is cast to String, so a null result is returned as null, while a
			// non-string result throws InvalidCastException.
			return (System.String) InvokeProxyWithGuiDelay("getText");
		}
		
		public  virtual void  SetText(System.String text)
		{
			// The text is passed as given, with no null check in this method.
			InvokeProxyWithGuiDelay("setText", "(L.String;)V", new System.Object[]{text});
		}
	}
}
