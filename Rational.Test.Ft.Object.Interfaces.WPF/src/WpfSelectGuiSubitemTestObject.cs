/*
 * Reads text from and selects items in a WPF selectable sub-item. Each call is forwarded by name
 * through InvokeProxyWithGuiDelay, and text results are cast to string.
 */
using System;
using Rational.Test.Ft;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Object.Interfaces.WPF {
public class WpfSelectGuiSubitemTestObject : WpfGuiSubitemTestObject, ISelect {
		public WpfSelectGuiSubitemTestObject(SpyMappedTestObject mappedObject) : base(mappedObject) {}
		public WpfSelectGuiSubitemTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor) {}
		public WpfSelectGuiSubitemTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags) {}
		public WpfSelectGuiSubitemTestObject(TestObjectReference reference) : base(reference) {}
		public WpfSelectGuiSubitemTestObject(TestObject obj) : base(obj) {}

		public virtual String GetSelectedText() {
				// The cast passes a null result through and throws InvalidCastException for any
				// value that is not a string.
				return (System.String)InvokeProxyWithGuiDelay("getSelectedText");
			}
			
		public virtual String GetText() {
				return (System.String)InvokeProxyWithGuiDelay("getText");
			}
			
		public virtual void Select(System.String item) {
				// These select descriptors end with a V after the parameter list, unlike the other
				// descriptors in these classes. The string and int overloads send different
				// descriptors, so each argument type goes to its own select variant.
				InvokeProxyWithGuiDelay("select", "(L.String;)V", new object[]{item});
			}
			
		public virtual void Select(System.Int32 index) {
				InvokeProxyWithGuiDelay("select", "(I)V", new object[]{index});
			}
		}
}
