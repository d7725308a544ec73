/*
 * Wraps a top-level WPF frame, sending each window operation to the proxy by name through
 * InvokeProxyWithGuiDelay and keeping no state of its own. Its members match
 * WpfFrameSubitemTestObject one for one, and only the base class differs, so an edit to a call in
 * one class does not reach the other.
 */
using System;
using System.Drawing;
using Rational.Test.Ft;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Value;

namespace Rational.Test.Ft.Object.Interfaces.WPF {
public class WpfFrameTestObject : WpfGuiTestObject, IFrame, IWpfGraphical {
		public WpfFrameTestObject(SpyMappedTestObject mappedObject) : base(mappedObject) {}
		public WpfFrameTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor) {}
		public WpfFrameTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags) {}
		public WpfFrameTestObject(TestObjectReference reference) : base(reference) {}
		public WpfFrameTestObject(TestObject obj) : base(obj) {}

		public virtual void Maximize() {
				InvokeProxyWithGuiDelay("maximize");
			}
			
		public virtual void ContextHelp() {
				InvokeProxyWithGuiDelay("contextHelp");
			}
			
		public virtual Boolean IsIconified() {
				// The proxy result is unboxed straight to bool: a null result throws
				// NullReferenceException, and a result of any other type throws
				// InvalidCastException.
				object returnValue = InvokeProxyWithGuiDelay("isIconified");
				return (System.Boolean)returnValue;
			}
			
		public virtual void Minimize() {
				InvokeProxyWithGuiDelay("minimize");
			}
			
		public virtual void Close() {
				try {
					InvokeProxyWithGuiDelay("close");
				} catch (Rational.Test.Ft.TargetGoneException) {
				}
			}
			
		public virtual void Resize(Int32 width, Int32 height) {
				// The descriptor "(II)" marks two int arguments, in the same order as width and
				// then height in the array.
				object[] args={width, height};
				InvokeProxyWithGuiDelay("resize", "(II)", args);
			}
			
		public virtual void Restore() {
				InvokeProxyWithGuiDelay("restore");
			}
			
		public virtual void Move(Point screenPt) {
				InvokeProxyWithGuiDelay("move", "(L.Point;)", new object[]{screenPt});
			}
		}
}
