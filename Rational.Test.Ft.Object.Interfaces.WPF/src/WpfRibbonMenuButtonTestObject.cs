/*
 * Adds a single clickDropDown action to a WPF sub-item. The action is forwarded by name through
 * InvokeProxyWithGuiDelay, with no arguments and no descriptor.
 */
using System;
using Rational.Test.Ft;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Object.Interfaces.WPF {
public class WpfRibbonMenuButtonTestObject : WpfGuiSubitemTestObject {
		public WpfRibbonMenuButtonTestObject(SpyMappedTestObject mappedObject) : base(mappedObject) {}
		public WpfRibbonMenuButtonTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor) {}
		public WpfRibbonMenuButtonTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags) {}
		public WpfRibbonMenuButtonTestObject(TestObjectReference reference) : base(reference) {}
		public WpfRibbonMenuButtonTestObject(TestObject obj) : base(obj) {}

		/// <summary>
		/// Unlike the other actions in these classes, this method is not virtual, so subclasses can
		/// hide it but cannot override it.
		/// </summary>
		public void clickDropDown() {
				InvokeProxyWithGuiDelay("clickDropDown");
			}
		}
}
