/*
 * Drives a toggle subitem into a given State by clicking or dragging, on top of the state
 * accessors inherited from WpfToggleTestObject. Each overload sends its arguments through
 * InvokeProxy, not InvokeProxyWithGuiDelay, using capitalized method names. The modifier overloads
 * put modifiers before the state in both the array and the descriptor.
 */
using System;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Script;
namespace Rational.Test.Ft.Object.Interfaces.WPF
{
	
	/// <summary> {@link WpfToggleGUITestObject WpfToggleGUITestObject} supports functional test 
	/// actions on stateful WPF GUI subitems that correspond to Windows Forms Toggle/TriState items. 
	/// 
	/// </summary>
	public class WpfToggleGUITestObject:WpfToggleTestObject, IToggleGUI
	{
		
		public WpfToggleGUITestObject(SpyMappedTestObject mappedObject):base(mappedObject)
		{
		}
		public WpfToggleGUITestObject(SpyMappedTestObject mappedObject, TestObject anchor):base(mappedObject, anchor)
		{
		}
		public WpfToggleGUITestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags):base(mappedObject, anchor, scriptCommandFlags)
		{
		}
		public WpfToggleGUITestObject(TestObjectReference ref_Renamed):base(ref_Renamed)
		{
		}
		public WpfToggleGUITestObject(TestObject obj):base(obj)
		{
		}
		
		public  virtual void  ClickToState(Rational.Test.Ft.Script.State state)
		{
			// The name "ClickToState" is sent exactly as written; the proxy call is matched by
			// this string and the descriptor.
			InvokeProxy("ClickToState", "(L.script.State;)", new System.Object[]{state});
		}
		
		public  virtual void  ClickToState(Rational.Test.Ft.Script.MouseModifiers modifiers, Rational.Test.Ft.Script.State state)
		{
			System.Object[] args_Renamed = new System.Object[]{modifiers, state};
			// The modifiers go first and the state second, mirroring the descriptor.
			InvokeProxy("ClickToState", "(L.MouseMods;L.script.State;)", args_Renamed);
		}
		
		public  virtual void  DragToState(Rational.Test.Ft.Script.State state)
		{
			// Same shape as ClickToState, but under the name "DragToState".
			InvokeProxy("DragToState", "(L.script.State;)", new System.Object[]{state});
		}
		
		public  virtual void  DragToState(Rational.Test.Ft.Script.MouseModifiers modifiers, Rational.Test.Ft.Script.State state)
		{
			System.Object[] args_Renamed = new System.Object[]{modifiers, state};
			// Same argument order as ClickToState with modifiers.
			InvokeProxy("DragToState", "(L.MouseMods;L.script.State;)", args_Renamed);
		}
	}
}
