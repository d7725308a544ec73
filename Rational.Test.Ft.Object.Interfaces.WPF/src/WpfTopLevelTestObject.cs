/*
 * Offers the same four top-level operations as WpfTopLevelSubitemTestObject, key input, character
 * input, activation and clicking disabled items, but derives from WpfFrameTestObject. Each
 * operation forwards through InvokeProxyWithGuiDelay. The two input methods throw
 * BadArgumentException on a null string before reaching the proxy.
 */
using System;
using Rational.Test.Ft;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Util;
namespace Rational.Test.Ft.Object.Interfaces.WPF
{
	
	/// <summary>
	/// Refactored as the superclass for {@link WpfWindowTestObject WpfWindowTestObject} and {@link WpfDialogTestObject DialogTestObject}.  Windows and
	/// Dialogs share the exact same API.
	/// 
	/// </summary>
	/// <seealso cref="Rational.Test.Ft.Object.Interfaces.WPF.WpfWindowTestObject">
	/// </seealso>
	/// <seealso cref="Rational.Test.Ft.Object.Interfaces.WPF.WpfDialogTestObject">
	/// 
	/// </seealso>
	public class WpfTopLevelTestObject:WpfFrameTestObject, ITopWindow
	{
		
		public WpfTopLevelTestObject(SpyMappedTestObject mappedObject):base(mappedObject)
		{
		}
		public WpfTopLevelTestObject(SpyMappedTestObject mappedObject, TestObject anchor):base(mappedObject, anchor)
		{
		}
		public WpfTopLevelTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags):base(mappedObject, anchor, scriptCommandFlags)
		{
		}
		public WpfTopLevelTestObject(TestObjectReference ref_Renamed):base(ref_Renamed)
		{
		}
		public WpfTopLevelTestObject(TestObject obj):base(obj)
		{
		}
		
		public  virtual void  InputKeys(System.String keys)
		{
			// The null check runs first, so no proxy call is made for null input; an empty string
			// is still sent.
			if (keys == null)
			{
				throw new BadArgumentException(Message.Fmt("toplevel.inputkeys.can_not_be_null"));
			}
			InvokeProxyWithGuiDelay("inputKeys", "(L.String;)", new System.Object[]{keys});
			return ;
		}
		
		public  virtual void  InputChars(System.String keys)
		{
			if (keys == null)
			{
				// The error uses the same message key as InputKeys, so both methods report a null
				// input identically.
				throw new BadArgumentException(Message.Fmt("toplevel.inputkeys.can_not_be_null"));
			}
			InvokeProxyWithGuiDelay("inputChars", "(L.String;)", new System.Object[]{keys});
			return ;
		}
		
		public  virtual void  Activate()
		{
			// Activate and ClickDisabled send only a method name with no arguments.
			InvokeProxyWithGuiDelay("activate");
			return ;
		}
		
		public  virtual void  ClickDisabled()
		{
			InvokeProxyWithGuiDelay("clickDisabled");
			return ;
		}
	}
}
