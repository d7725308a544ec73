/*
 * Clicks a WPF trackbar at a subitem through three ClickTo overloads, each sending a "clickTo"
 * proxy call through InvokeProxyWithGuiDelay. Unlike the subitem classes that convert points, the
 * point overload here passes the System.Drawing.Point as it is, with no DPoint conversion.
 */
using System;
using System.Drawing;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Script;
namespace Rational.Test.Ft.Object.Interfaces.WPF
{
	
	
	/// <summary>
	/// The ClickTo methods are not virtual, so a subclass can hide them with new but cannot
	/// override them.
	/// </summary>
	public class WpfTrackbarTestObject:WpfGuiSubitemTestObject, IClickTo
	{
		
		public WpfTrackbarTestObject(SpyMappedTestObject mappedObject):base(mappedObject)
		{
		}
		public WpfTrackbarTestObject(SpyMappedTestObject mappedObject, TestObject anchor):base(mappedObject, anchor)
		{
		}
		public WpfTrackbarTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags):base(mappedObject, anchor, scriptCommandFlags)
		{
		}
		public WpfTrackbarTestObject(TestObjectReference ref_Renamed):base(ref_Renamed)
		{
		}
		public WpfTrackbarTestObject(TestObject obj):base(obj)
		{
		}
		
		public  void  ClickTo(Rational.Test.Ft.Script.Subitem subitem)
		{
			InvokeProxyWithGuiDelay("clickTo", "(L.script.Subitem;)", new System.Object[]{subitem});
		}
		
		public  void  ClickTo(Rational.Test.Ft.Script.MouseModifiers modifiers, Rational.Test.Ft.Script.Subitem subitem)
		{
			InvokeProxyWithGuiDelay("clickTo", "(L.MouseMods;L.script.Subitem;)", new System.Object[]{modifiers, subitem});
		}
		
		public  void  ClickTo(Rational.Test.Ft.Script.MouseModifiers modifiers, Rational.Test.Ft.Script.Subitem subitem, System.Drawing.Point pt)
		{
			// The Point is boxed and sent directly with a Point descriptor, so it reaches the
			// proxy as a System.Drawing.Point rather than a DPoint.
			InvokeProxyWithGuiDelay("clickTo", "(L.MouseMods;L.script.Subitem;L.Point;)", new System.Object[]{modifiers, subitem, pt});
		}
	}
}
