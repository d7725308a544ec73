/*
 * Adds SetState to the WPF sub-item hierarchy. It hands the proxy's setState call an Action alone,
 * an Action with one Subitem, or an Action with a start and an end Subitem.
 */
using System;
using Rational.Test.Ft;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Object.Interfaces.WPF {
public class WpfGuiSubitemTestObject : WpfStatelessGuiSubitemTestObject, ISubitem {
		public WpfGuiSubitemTestObject(SpyMappedTestObject mappedObject) : base(mappedObject) {}
		public WpfGuiSubitemTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor) {}
		public WpfGuiSubitemTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags) {}
		public WpfGuiSubitemTestObject(TestObjectReference reference) : base(reference) {}
		public WpfGuiSubitemTestObject(TestObject obj) : base(obj) {}

		public virtual void SetState(Rational.Test.Ft.Script.Action action, Subitem item) {
				// The descriptor lists one type for each array entry, so the array must keep
				// action before item.
				object[] args={action, item};
				InvokeProxyWithGuiDelay("setState", "(L.script.Action;L.script.Subitem;)", args);
			}
			
		public virtual void SetState(Rational.Test.Ft.Script.Action action) {
				InvokeProxyWithGuiDelay("setState", "(L.script.Action;)", new object[]{action});
			}
			
		public virtual void SetState(Rational.Test.Ft.Script.Action action, Subitem start, Subitem end) {
				// Start and end stay in the same order in the array and in the descriptor,
				// matching its two Subitem entries.
				object[] args={action, start, end};
				InvokeProxyWithGuiDelay("setState", "(L.script.Action;L.script.Subitem;L.script.Subitem;)", args);
			}
		}
}
