using System;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Script;
namespace Rational.Test.Ft.Object.Interfaces.WPF
{
	
	/// <summary> {@link WpfToggleTestObject WpfToggleTestObject} supports functional test actions on 
	/// stateful WPF GUI subitems that correspond to Windows Forms Toggle/TriState items.  
	/// Subitems that support this interface can also support either 
	/// {@link WpfGuiSubitemTestObject WpfGuiSubitemTestObject} or {@link WpfTopLevelSubitemTestObject WpfTopLevelSubitemTestObject}
	/// interface actions.
	/// 
	/// </summary>
	/// <seealso cref="Rational.Test.Ft.Object.Interfaces.WPF.WpfGuiSubitemTestObject">
	/// </seealso>
	/// <seealso cref="Rational.Test.Ft.Object.Interfaces.WPF.WpfTopLevelSubitemTestObject">
	/// </seealso>
	public class WpfToggleTestObject:WpfGuiTestObject, IToggle
	{
		
		public WpfToggleTestObject(SpyMappedTestObject mappedObject):base(mappedObject)
		{
		}
		public WpfToggleTestObject(SpyMappedTestObject mappedObject, TestObject anchor):base(mappedObject, anchor)
		{
		}
		public WpfToggleTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags):base(mappedObject, anchor, scriptCommandFlags)
		{
		}
		public WpfToggleTestObject(TestObjectReference ref_Renamed):base(ref_Renamed)
		{
		}
		public WpfToggleTestObject(TestObject obj):base(obj)
		{
		}
		
		/// <summary>
		/// These state calls use plain InvokeProxy and capitalised method names, so no GUI delay
		/// follows them.
		/// </summary>
		public  virtual void  SetState(Rational.Test.Ft.Script.State state)
		{
			InvokeProxy("SetState", "(L.script.State;)", new System.Object[]{state});
		}
		
		public  virtual Rational.Test.Ft.Script.State GetState()
		{
			// Unboxes the proxy result directly; a result of another type throws
			// InvalidCastException.
			return (Rational.Test.Ft.Script.State) InvokeProxy("GetState");
		}
		
		public  virtual void  Select()
		{
			InvokeProxy("Select");
		}
		
		public  virtual void  Deselect()
		{
			InvokeProxy("Deselect");
		}
		
		public  virtual void  Indeterminate()
		{
			InvokeProxy("Indeterminate");
		}
	}
}
