/*
 * Sends key input, character input, activation and clicks on disabled items to a WPF top-level
 * subitem, each through InvokeProxyWithGuiDelay. Both input methods reject a null string by
 * throwing BadArgumentException before any proxy call. The four methods match those of
 * WpfTopLevelSubitemTestObject's counterpart WpfTopLevelTestObject, but this class builds on
 * WpfFrameSubitemTestObject.
 */
using System;
using Rational.Test.Ft;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Util;
namespace Rational.Test.Ft.Object.Interfaces.WPF
{
	
	/// <summary> {@link WpfTopLevelSubitemTestObject WpfTopLevelSubitemTestObject} supports functional
	/// test actions for WPF GUI subitems that are also WPF menu items. 
	/// 
	/// </summary>
	/// <seealso cref="Rational.Test.Ft.Object.Interfaces.WPF.WpfGuiSubitemTestObject">
	/// </seealso>
	/// <seealso cref="Rational.Test.Ft.Object.Interfaces.WPF.WpfMenu">
	/// </seealso>
	public class WpfTopLevelSubitemTestObject:WpfFrameSubitemTestObject, ITopWindow
	{
		
		public WpfTopLevelSubitemTestObject(SpyMappedTestObject mappedObject):base(mappedObject)
		{
		}
		public WpfTopLevelSubitemTestObject(SpyMappedTestObject mappedObject, TestObject anchor):base(mappedObject, anchor)
		{
		}
		public WpfTopLevelSubitemTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags):base(mappedObject, anchor, scriptCommandFlags)
		{
		}
		public WpfTopLevelSubitemTestObject(TestObjectReference ref_Renamed):base(ref_Renamed)
		{
		}
		public WpfTopLevelSubitemTestObject(TestObject obj):base(obj)
		{
		}
		
		public  virtual void  InputKeys(System.String keys)
		{
			// Only null is rejected; an empty string passes the check and is sent to the proxy.
			if (keys == null)
			{
				// The message text comes from Message.Fmt with a fixed key, and that same key is
				// used again in InputChars.
				throw new BadArgumentException(Message.Fmt("toplevel.inputkeys.can_not_be_null"));
			}
			InvokeProxyWithGuiDelay("inputKeys", "(L.String;)", new System.Object[]{keys});
			return ;
		}
		
		public  virtual void  InputChars(System.String keys)
		{
			if (keys == null)
			{
				throw new BadArgumentException(Message.Fmt("toplevel.inputkeys.can_not_be_null"));
			}
			// Same argument shape as InputKeys, but under the proxy name "inputChars".
			InvokeProxyWithGuiDelay("inputChars", "(L.String;)", new System.Object[]{keys});
			return ;
		}
		
		public  virtual void  Activate()
		{
			// Takes no arguments, so only the method name is sent.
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
